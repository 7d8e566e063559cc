/*
 * Presents station records that are waiting to be restocked from another crib bin as rows, and
 * turns a chosen transfer quantity into a manual transfer. StationForBuddiesList builds one
 * StationForBuddies per fetched STATION through CreateChild and Initialize. Quantity and CaseSize
 * are filled in lazily, the first time each is read. ChooseAll can preset every row's transfer
 * quantity. Update then saves a transfer and the station in the caller's transaction and reloads
 * the row.
 */
using System;
using System.Collections.Generic;



using Csla;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Util;

using ValviVik.PrireZa.Util.Logger;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class StationForBuddies : TransactionableObject<StationForBuddies>, IActiveRecord
    {
        internal StationForBuddies()
        {
            DisableIEditableObject = true;
        }

        private static PropertyInfo<string> StockFromCribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("StockFromCribBin"));
        public string StockFromCribBin { get { return GetProperty<string>(StockFromCribBinProperty); } }

        private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
        public int Quantity
        {
            get
            {
                // Loaded on first read only. The source bin counts only if it holds this same
                // item, and a null bin quantity counts as 0. Otherwise the quantity is 0 and
                // StationComments is overwritten with a message saying whether the bin is missing
                // or holds another item. So reading Quantity can replace the comments copied by
                // Initialize.
                if (FieldManager.FieldExists(QuantityProperty) == false)
                {
                    STATION stockTo = STATION.Get(StockFromCribBin);

                    if (stockTo != null && stockTo.Item == ItemNumber)
                    {
                        LoadProperty<int>(QuantityProperty, stockTo.BinQuantity ?? 0);
                    }
                    else
                    {
                        LoadProperty<int>(QuantityProperty, 0);
                        LoadProperty<string>(StationCommentsProperty, stockTo == null ? Resources.IDS_FROMCRIBBINDOESNTEXIST : Resources.IDS_WRONGITEMINFROMBIN);
                    }
                }

                return GetProperty<int>(QuantityProperty);
            }
        }

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        public string CribBin { get { return GetProperty<string>(CribBinProperty); } }

        private static PropertyInfo<int?> CaseSizeProperty = RegisterProperty<int?>(new PropertyInfo<int?>("CaseSize"));
        public int? CaseSize
        {
            get
            {
                // Falls back to 1 when the item is not in inventory, has no primary vendor, or
                // that vendor's case size is null. A vendor case size of 12 gives 12.
                if (!FieldManager.FieldExists(CaseSizeProperty))
                {
                    INVENTRY inventory = INVENTRY.Get(ItemNumber);
                    AltVendor altVendor = null;

                    if (inventory != null)
                        altVendor = inventory.PrimaryVendor;

                    LoadProperty(CaseSizeProperty, altVendor != null ? (altVendor.CaseSize ?? 1) : 1);
                }
                return GetProperty(CaseSizeProperty);
            }
        }

        private static PropertyInfo<int> OrderNowQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("OrderNowQuantity"));
        public int OrderNowQuantity { get { return GetProperty<int>(OrderNowQuantityProperty); } }

        private static PropertyInfo<int?> TsfQuantityProperty = RegisterProperty<int?>(new PropertyInfo<int?>("TsfQuantity"));
        public int? TsfQuantity
        {
            get { return GetProperty<int?>(TsfQuantityProperty); }
            set { SetProperty<int?>(TsfQuantityProperty, value); }
        }

        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
        public string ItemNumber { get { return GetProperty<string>(ItemNumberProperty); } }

        private static PropertyInfo<string> Description1Property = RegisterProperty<string>(new PropertyInfo<string>("Description1"));
        public string Description1 { get { return GetProperty<string>(Description1Property); } }

        private static PropertyInfo<string> StationCommentsProperty = RegisterProperty<string>(new PropertyInfo<string>("StationComments"));
        public string StationComments { get { return GetProperty<string>(StationCommentsProperty); } }

        private static PropertyInfo<string> ItemCommentsProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemComments"));
        public string ItemComments { get { return GetProperty<string>(ItemCommentsProperty); } }


        public static StationForBuddiesList Fetch()
        {
            return TransactionalObjectBusinessList<StationForBuddiesList, StationForBuddies, STATION>.GetAll("CRIBBIN");
        }




        /// <summary>
        /// Copies the display fields from the station record. OrderNowQuantity.Value throws if it
        /// is null. Rows from the list's filter always have it, and Update sets it to 0 before
        /// calling this. Quantity and CaseSize are not set here and keep any value already loaded.
        /// </summary>
        internal void Initialize(STATION item)
        {
            LoadProperty<string>(CribBinProperty, item.CribBin);
            LoadProperty<string>(Description1Property, item.Description1);
            LoadProperty<string>(ItemCommentsProperty, item.InvComments);
            LoadProperty<string>(ItemNumberProperty, item.Item);
            LoadProperty<int>(OrderNowQuantityProperty, item.OrderNowQuantity.Value);
            LoadProperty<string>(StationCommentsProperty, item.Comments);
            LoadProperty<string>(StockFromCribBinProperty, item.StockFromCribBin);
        }

        /// <summary>
        /// Each row's transfer quantity becomes its full order-now quantity. If no quantity is
        /// edited afterwards, Update transfers everything outstanding.
        /// </summary>
        public static void ChooseAll(StationForBuddiesList StationList)
        {
            foreach (StationForBuddies station in StationList)
            {
                //settings tsf qty = order qty por default
                station.TsfQuantity = station.OrderNowQuantity;
            }
        }

        public override void Update(TransactionContext transaction)
        {
            //if qty is not provided, then bail
            if (TsfQuantity.GetValueOrDefault() < 1)
                return;

            // The station is taken from the transaction, so its later Update is saved together
            // with the transfer.
            STATION stationItem = transaction.GetObject<STATION>(CribBin);

            Transfers transfer = null;

            // With this setting on (it defaults to false), an existing manual transfer in Created
            // status is looked up. It must have the same destination, source and item, and the
            // quantity is added to it instead of starting a second transfer.
            if(GlobalSettingsCache.Get("Purchasing", "AutoUpdateSatelliteTransfQty", false))
            {
                transfer = Transfers.GetFirst("CribBinTo={0} AND CribBinFrom={1} AND Transfers.ItemNumber={2} AND TransferType={3} AND TransferStatus={4}", string.Empty
                    , CribBin, StockFromCribBin, ItemNumber, Transfers.TransferTypes.Manual, TransferStatuses.Created);
            }

            //if a transfer already exists, then just add qty otherwise create a new transfer
            if (transfer == null)
            {
                transfer = Transfers.Create();
                transfer.CribBinFrom = StockFromCribBin;
                transfer.CribBinTo = CribBin;
                transfer.ItemNumber = ItemNumber;
                transfer.Why = Resources.IDS_SATELLITESTOCKING;
                transfer.TransferType = (int)Transfers.TransferTypes.Manual;
            }

            transfer.DateOrdered = DateTimeHelper.CurrentTime;
            transfer.TimeOrdered = transfer.DateOrdered.Value.ToShortTimeString();
            // Quantities add up. An existing transfer holding 5 with TsfQuantity 3 ends at 8, and
            // a new transfer starts from 0.
            transfer.Quantity = (transfer.Quantity ?? 0) + TsfQuantity;

            //check for any station force order
            if(stationItem.ForceOrder.HasValue)
            {
                transfer.SaveForceOrder=stationItem.ForceOrder.Value;
            }

            // The transfer is saved first; only after that is the station reset, all within the
            // same transaction.
            transfer.Update(transaction);

            //once the transfer is saved, then update the station record
            stationItem.ForceOrder = null;
            // Order-now quantity is zeroed before ComputeOrderNeed runs, so the recomputation
            // starts from the cleared station.
            stationItem.OrderNowQuantity = 0;
            stationItem.ComputeOrderNeed();
            stationItem.Update(transaction);


            // The row is refreshed from the saved station, and its transfer quantity is cleared. A
            // repeated Update then returns early until a new quantity is entered.
            Initialize(stationItem);
            TsfQuantity = null;
        }


        bool IActiveRecord.IsActiveRecord
        {
            // A row is active only while it still has a positive order-now quantity. After a
            // successful Update this becomes false.
            get { return OrderNowQuantity > 0; }
        }
    }

    [Serializable]
    public class StationForBuddiesList : TransactionalObjectBusinessList<StationForBuddiesList, StationForBuddies, STATION>
    {
        /// <summary>
        /// Only Criteria is accepted; anything else throws ArgumentException. The fixed filter
        /// keeps stations with a source bin and a positive order-now quantity. A caller clause is
        /// added inside parentheses: "Item='A' OR Item='B'" becomes "... &gt; 0 AND (Item='A' OR
        /// Item='B')", so its OR cannot bypass the filter. Sort and paging settings are carried
        /// over unchanged.
        /// </summary>
        protected override void DataPortal_Fetch(object criteria)
        {
            if (criteria is Criteria)
            {
                Criteria pCriteria = (Criteria)criteria;

                string where = "Station.StockFromCribBin IS NOT NULL AND Station.OrderNowQuantity IS NOT NULL AND Station.OrderNowQuantity > 0";

                if (!String.IsNullOrEmpty(pCriteria.WhereClause))
                    where = String.Format("{0} AND ({1})", where, pCriteria.WhereClause);

                pCriteria = new Criteria(where, pCriteria.SortClause, pCriteria.PageSize, pCriteria.PageIndex, pCriteria.SkipCounts);

                base.DataPortal_Fetch(pCriteria);
            }
            else
                throw new ArgumentException("Unsupported criteria type");
        }

        /// <summary>
        /// Each fetched STATION becomes a row through the internal constructor and Initialize.
        /// </summary>
        public override StationForBuddies CreateChild(STATION source)
        {
            StationForBuddies sfb = new StationForBuddies();
            sfb.Initialize(source);
            return sfb;
        }

    }
}
