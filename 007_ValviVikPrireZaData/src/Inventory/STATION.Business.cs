using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.Validation;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of STATION: the bin's kinds, its item and crib, and values worked out from its
    /// columns and its item's.
    /// </summary>
    public partial class STATION
    {
        /// <summary>
        /// Stored as a byte in BinType. New bins are made with 1; a machine's primary slot gets
        /// 2 and its other slots 3.
        /// </summary>
        public enum BinTypes
        {
            Undefined = 0,
            Standard = 1,
            PrimaryBin = 2,
            AlternateBin = 3,
            TrackingCribBin = 4,
            TRACKING = TrackingCribBin,
            TemporaryBin = 5,
            Temporary = TemporaryBin,
            TruckPrimaryBin = 6,
            TruckBin = 7,
            ReworkStockItem = 8,
            InProcess = 9,
            DisassemblyBin = 10
        }

        /// <summary>
        /// Which bins GetBinsForItem lists. Controlled and NoLowLow both leave out the tracking,
        /// temporary and in-process bins that hold stock only on its way somewhere.
        /// </summary>
        public enum AreaOption
        {
            All = 0,
            Controlled = 1,
            NoLowLow = 2
        }

        #region Crib bin key

        /// <summary>
        /// The crib number in front of the first dash of a crib bin: "01-A12" gives 1. A key
        /// without a dash or number gives 0.
        /// </summary>
        public static int CribOf(string cribBin)
        {
            int nCrib = 0;
            if (!string.IsNullOrEmpty(cribBin))
            {
                int nDash = cribBin.IndexOf('-');
                string strCrib = nDash < 0 ? cribBin : cribBin.Substring(0, nDash);
                int.TryParse(strCrib.Trim(), out nCrib);
            }
            return nCrib;
        }

        /// <summary>
        /// The bin after the first dash of a crib bin: "01-A12" gives "A12". A key without a dash
        /// gives the empty string.
        /// </summary>
        public static string BinOf(string cribBin)
        {
            if (string.IsNullOrEmpty(cribBin))
            {
                return string.Empty;
            }
            int nDash = cribBin.IndexOf('-');
            return nDash < 0 ? string.Empty : cribBin.Substring(nDash + 1);
        }

        #endregion

        #region Creating

        /// <summary>
        /// A new bin in the given crib, not yet saved.
        /// </summary>
        public static STATION Create(int crib)
        {
            STATION s = STATION.Create();
            s.Crib = (short)crib;
            return s;
        }

        #endregion

        #region Validation rules

        /// <summary>
        /// Crib: the bin's crib has a CRIB row. PrimaryCribBin: the primary bin is empty, this bin
        /// itself or a bin that exists. The import manager reads these two broken rules by
        /// property: it creates the missing crib and checks the rules again.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<STATION>(CribExists, StationSchema.FIELDCRIB_PROP);
            ValidationRules.AddRule<STATION>(PrimaryCribBinExists, StationSchema.FIELDPRIMARYCRIBBIN_PROP);
        }

        private static bool CribExists(STATION target, RuleArgs e)
        {
            if (ValviVik.PrireZa.Data.Crib.Exists(target.Crib))
            {
                return true;
            }
            e.Description = string.Format("Crib {0} does not exist", target.Crib);
            return false;
        }

        private static bool PrimaryCribBinExists(STATION target, RuleArgs e)
        {
            if (string.IsNullOrEmpty(target.PrimaryCribBin) || string.Equals(target.PrimaryCribBin, target.CribBin) || Exists(target.PrimaryCribBin))
            {
                return true;
            }
            e.Description = string.Format("Primary bin {0} does not exist", target.PrimaryCribBin);
            return false;
        }

        #endregion

        #region Related objects

        [NonSerialized]
        [NotUndoable]
        private INVENTRY _inventoryItem;

        /// <summary>
        /// The item master row of Item, loaded on first use and again when Item changes. Null when
        /// the item does not exist.
        /// </summary>
        [Browsable(false)]
        public INVENTRY InventoryItem
        {
            get
            {
                if (string.IsNullOrEmpty(_item))
                {
                    return null;
                }
                if (_inventoryItem == null || !string.Equals(_inventoryItem.ItemNumber, _item))
                {
                    _inventoryItem = INVENTRY.Get(_item);
                }
                return _inventoryItem;
            }
        }

        /// <summary>
        /// The crib of this bin, from the crib cache.
        /// </summary>
        [Browsable(false)]
        public ValviVik.PrireZa.Data.Crib CribObject
        {
            get { return ValviVik.PrireZa.Data.Crib.GetCachedCrib(_crib); }
        }

        /// <summary>
        /// The serial IDs stored in this bin.
        /// </summary>
        [Browsable(false)]
        public IList<ItemSerial> SerialIDCollection
        {
            get { return ItemSerial.GetList("CRIBBIN={0}", "SERIALID", _cribBin); }
        }

        /// <summary>
        /// The bin's transactions, newest first.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.ReadOnly(true)]
        public WORMapperReadOnlyListBase<TRANS> TransactionList
        {
            get { return TRANS.GetReadOnlyList("CRIBBIN={0}", "TRANSNUMBER DESC", _cribBin); }
        }

        /// <summary>
        /// The primary bin that this bin stands in for (PrimaryCribBin), or null.
        /// </summary>
        [Browsable(false)]
        public STATION PrimaryBin
        {
            get
            {
                if (string.IsNullOrEmpty(_primaryCribBin) || string.Equals(_primaryCribBin, _cribBin))
                {
                    return null;
                }
                return STATION.Get(_primaryCribBin);
            }
        }

        /// <summary>
        /// The bin's own vendor row (OvrAltVendorNo) when set, else the item's primary vendor.
        /// </summary>
        [Browsable(false)]
        public AltVendor PrimaryVendor
        {
            get
            {
                if (_ovrAltVendorNo.GetValueOrDefault() > 0)
                {
                    AltVendor av = AltVendor.Get(_ovrAltVendorNo.Value);
                    if (av != null)
                    {
                        return av;
                    }
                }
                return InventoryItem == null ? null : InventoryItem.PrimaryVendor;
            }
        }

        public string GetSiteID()
        {
            ValviVik.PrireZa.Data.Crib c = CribObject;
            return c == null ? null : c.SiteID;
        }

        #endregion

        #region Values from the item

        [Browsable(false)]
        public string Description1
        {
            get { return InventoryItem == null ? null : InventoryItem.Description1; }
        }

        [Browsable(false)]
        public string Description2
        {
            get { return InventoryItem == null ? null : InventoryItem.Description2; }
        }

        [Browsable(false)]
        public string InvComments
        {
            get { return InventoryItem == null ? null : InventoryItem.Comments; }
        }

        [Browsable(false)]
        public string ItemClass
        {
            get { return InventoryItem == null ? null : InventoryItem.ItemClass; }
        }

        [Browsable(false)]
        public Int16? ItemType
        {
            get { return InventoryItem == null ? null : InventoryItem.ItemType; }
        }

        [Browsable(false)]
        public bool IsSerialized
        {
            get { return InventoryItem != null && InventoryItem.IsSerialized; }
        }

        [Browsable(false)]
        public bool IsTrackLotNumber
        {
            get { return InventoryItem != null && InventoryItem.TrackLotNumber; }
        }

        [Browsable(false)]
        public bool IsReturnable
        {
            get { return InventoryItem != null && InventoryItem.IsReturnable; }
        }

        public bool ItemIsType(ItemTypes itemType)
        {
            return InventoryItem != null && InventoryItem.IsItemType(itemType);
        }

        /// <summary>
        /// The bin's own price type when set, otherwise the item's.
        /// </summary>
        public bool IsPriceType(PriceTypes priceType)
        {
            if (_priceType.HasValue)
            {
                return _priceType.Value == (short)priceType;
            }
            return InventoryItem != null && InventoryItem.IsPriceType(priceType);
        }

        /// <summary>
        /// The quantity issued at a time: the bin's override, else the item's default, else 1.
        /// </summary>
        [Browsable(false)]
        public int EffectiveDefaultQty
        {
            get
            {
                if (_overrideDefaultQty.HasValue && _overrideDefaultQty.Value > 0)
                {
                    return _overrideDefaultQty.Value;
                }
                if (InventoryItem != null && InventoryItem.DefaultQty.GetValueOrDefault() > 0)
                {
                    return InventoryItem.DefaultQty.Value;
                }
                return 1;
            }
        }

        /// <summary>
        /// The bin's override order point when set, otherwise its computed order point.
        /// </summary>
        [Browsable(false)]
        public int EffectiveOrderPoint
        {
            get { return _overrideOrderPoint ?? _orderPoint ?? 0; }
        }

        /// <summary>
        /// The price one unit is issued at: the bin's override, else the item's price, else 0.
        /// </summary>
        [Browsable(false)]
        public decimal IssuePrice
        {
            get
            {
                if (_overrideIssuePrice.HasValue)
                {
                    return _overrideIssuePrice.Value;
                }
                return InventoryItem == null ? 0m : InventoryItem.Price.GetValueOrDefault();
            }
        }

        #endregion

        #region Bin kinds and quantities

        public bool IsBinType(BinTypes binType)
        {
            return _binType.GetValueOrDefault() == (byte)binType;
        }

        /// <summary>
        /// A Consignment value other than 0 marks consigned stock.
        /// </summary>
        [Browsable(false)]
        public bool IsConsignment
        {
            get { return _consignment.GetValueOrDefault() != 0; }
        }

        /// <summary>
        /// ConsignmentOption 1 marks a bin whose consigned stock is billed on recovery.
        /// </summary>
        [Browsable(false)]
        public bool IsRecoveryManaged
        {
            get { return _consignmentOption.GetValueOrDefault() == 1; }
        }

        /// <summary>
        /// The part of the bin quantity that is not consigned.
        /// </summary>
        [Browsable(false)]
        public int OwnedQuantity
        {
            get { return Math.Max(0, _binQuantity.GetValueOrDefault() - _consignedQuantity.GetValueOrDefault()); }
        }

        /// <summary>
        /// True when the bin holds nothing. With bCheckSerials, serial IDs stored in the bin count
        /// as contents too.
        /// </summary>
        public bool IsEmpty(bool bCheckSerials)
        {
            if (_binQuantity.GetValueOrDefault() != 0 || _quantity.GetValueOrDefault() != 0)
            {
                return false;
            }
            if (bCheckSerials && ItemSerial.Count("CRIBBIN={0}", _cribBin) > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the latest issue date.
        /// </summary>
        public void UpdateDateLastIssue(DateTime? issueDate)
        {
            if (issueDate.HasValue && (_dateLastIssue == null || _dateLastIssue < issueDate))
            {
                DateLastIssue = issueDate;
            }
        }

        /// <summary>
        /// Recounts OnOrder from the open transfers into this bin.
        /// </summary>
        public void ResetOnOrder()
        {
            OnOrder = Transfers.Sum<int>("QUANTITY", "CRIBBINTO={0} AND TRANSFERSTATUS < 3", _cribBin);
        }

        /// <summary>
        /// A filter for the bins that name this bin as their primary bin.
        /// </summary>
        public SQLFilterBuilder GetPrimaryCribBinFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            filter.AppendFormat("PRIMARYCRIBBIN={0} AND CRIBBIN<>{1}", _cribBin, _cribBin);
            return filter;
        }

        #endregion

        #region Finding bins

        /// <summary>
        /// The bins of an item in a crib, by crib bin. Controlled and NoLowLow leave out the
        /// tracking, temporary and in-process bins.
        /// </summary>
        public static IList<STATION> GetBinsForItem(string itemNumber, int crib)
        {
            return GetBinsForItem(itemNumber, crib, AreaOption.All, false);
        }

        /// <summary>
        /// With bStockedOnly, only bins holding stock are listed.
        /// </summary>
        public static IList<STATION> GetBinsForItem(string itemNumber, int crib, AreaOption option, bool bStockedOnly)
        {
            List<STATION> result = new List<STATION>();
            foreach (STATION s in STATION.GetList("ITEM={0} AND CRIB={1}", "CRIBBIN", itemNumber, crib))
            {
                if (option != AreaOption.All
                    && (s.IsBinType(BinTypes.TrackingCribBin) || s.IsBinType(BinTypes.TemporaryBin) || s.IsBinType(BinTypes.InProcess)))
                {
                    continue;
                }
                if (bStockedOnly && s.BinQuantity.GetValueOrDefault() <= 0)
                {
                    continue;
                }
                result.Add(s);
            }
            return result;
        }

        /// <summary>
        /// The item's bins in the crib that this crib is stocked from (the item's stock-from crib
        /// first, then the crib's). nCrib reports that crib, or 0 when there is none.
        /// </summary>
        public static WORMapperReadOnlyListBase<STATION> FindStockFromCribBin(string itemNumber, int crib, out int nCrib)
        {
            nCrib = 0;
            INVENTRY inv = INVENTRY.Get(itemNumber);
            if (inv != null && inv.ItemStockFromCrib.HasValue && inv.ItemStockFromCrib.Value != crib)
            {
                nCrib = inv.ItemStockFromCrib.Value;
            }
            else
            {
                ValviVik.PrireZa.Data.Crib c = ValviVik.PrireZa.Data.Crib.GetCachedCrib(crib);
                if (c != null && c.CribStockFromCrib.HasValue && c.CribStockFromCrib.Value != crib)
                {
                    nCrib = c.CribStockFromCrib.Value;
                }
            }
            return STATION.GetReadOnlyList("ITEM={0} AND CRIB={1} AND (BINTYPE IS NULL OR BINTYPE NOT IN ({2},{3},{4}))", "CRIBBIN",
                itemNumber, nCrib, (byte)BinTypes.TrackingCribBin, (byte)BinTypes.TemporaryBin, (byte)BinTypes.InProcess);
        }

        /// <summary>
        /// A bin may be deleted when no serial ID, check-out or open transfer refers to it.
        /// </summary>
        public static bool CanDeleteKey(string cribBin)
        {
            return ItemSerial.Count("CRIBBIN={0}", cribBin) == 0
                && CHECKOUT.Count("CRIBBIN={0}", cribBin) == 0
                && Transfers.Count("(CRIBBINFROM={0} OR CRIBBINTO={1}) AND TRANSFERSTATUS < 3", cribBin, cribBin) == 0;
        }

        /// <summary>
        /// Sets BinQuantity of the bin to the number of serial IDs stored in it and saves it.
        /// </summary>
        public static void ResetBinQuantity(string cribBin)
        {
            STATION s = STATION.Get(cribBin);
            if (s != null && s.IsSerialized)
            {
                s.BinQuantity = ItemSerial.Count("CRIBBIN={0}", cribBin);
                s.Save();
            }
        }

        #endregion
    }
}
