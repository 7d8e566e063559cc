using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of INVENTRY: the item's kind, its bins and kit rows, and the usage totals.
    /// </summary>
    public partial class INVENTRY : ValviVik.PrireZa.Data.Util.ILinkedFiles
    {
        #region Linked files

        /// <summary>
        /// Item files are LINKEDFILES rows of TableType 0 whose KeyName is the item number.
        /// </summary>
        public int LinkedTableType
        {
            get { return 0; }
        }

        private static PropertyInfo<WORMapperBusinessListBase<LinkedFiles>> LinkedFilesListProperty =
            RegisterProperty<WORMapperBusinessListBase<LinkedFiles>>(new PropertyInfo<WORMapperBusinessListBase<LinkedFiles>>("LinkedFilesList"));

        [Browsable(false)]
        public WORMapperBusinessListBase<LinkedFiles> LinkedFilesList
        {
            get { return GetRelatedChildList<LinkedFiles>(LinkedFilesListProperty); }
        }

        protected override void AddReferentialIntegrityRules()
        {
            base.AddReferentialIntegrityRules();
            // The "\nTableType=0" suffix keeps the rule to the item rows; it matches LinkedTableType.
            IMPLEMENT_RELATEDTABLEEX("LinkedFiles", "KeyName\nTableType=0", Csla.WORMapper.Util.IntegrityRule.Cascade);
        }

        #endregion

        #region Item kinds

        public bool IsItemType(ItemTypes itemType)
        {
            return _itemType.GetValueOrDefault() == (short)itemType;
        }

        public ItemTypes GetItemType()
        {
            return (ItemTypes)_itemType.GetValueOrDefault();
        }

        public bool IsPriceType(PriceTypes priceType)
        {
            return _priceType.GetValueOrDefault() == (short)priceType;
        }

        /// <summary>
        /// Serialized 1 marks an item whose units are tracked by serial ID.
        /// </summary>
        [Browsable(false)]
        public bool IsSerialized
        {
            get { return _serialized.GetValueOrDefault() == 1; }
        }

        /// <summary>
        /// Serialized items, tools and gauges come back to the crib, so their issues are checked
        /// out.
        /// </summary>
        [Browsable(false)]
        public bool IsReturnable
        {
            get { return IsSerialized || IsItemType(ItemTypes.Tool) || IsItemType(ItemTypes.Gauge); }
        }

        [Browsable(false)]
        public bool IsCertifiedSystem
        {
            get { return _certifiedSystem.GetValueOrDefault() == 1; }
        }

        /// <summary>
        /// An item that has a reworked item number can be sent to rework.
        /// </summary>
        public bool IsNewReworkableItem()
        {
            return !string.IsNullOrEmpty(_reworkedItemNumber);
        }

        public bool IsReworkedItem()
        {
            return IsItemType(ItemTypes.Reworked);
        }

        /// <summary>
        /// The gauge settings of this item, or null for an item without them.
        /// </summary>
        [Browsable(false)]
        public InventryGauge InventoryGauge
        {
            get { return string.IsNullOrEmpty(_itemNumber) ? null : InventryGauge.Get(_itemNumber); }
        }

        public bool IsReceiveNewAsRework()
        {
            return _receiveNewAsRework.GetValueOrDefault() == 1;
        }

        /// <summary>
        /// The item's ItemType as its name, or the empty string when no type is set.
        /// </summary>
        [Browsable(false)]
        public string ItemTypeDescription
        {
            get { return _itemType.HasValue ? EnumNames.FirstName(typeof(ItemTypes), _itemType.Value) : string.Empty; }
        }

        /// <summary>
        /// The price a unit is issued at: Price, or 0 when it is not set.
        /// </summary>
        [Browsable(false)]
        public decimal IssuePrice
        {
            get { return _price.GetValueOrDefault(); }
        }

        /// <summary>
        /// An item may be returned to any bin of the crib when it has no single bin there, unless
        /// the item is serialized.
        /// </summary>
        public bool GetAllowReturnIfNoUniqueBinOption()
        {
            return !IsSerialized;
        }

        #endregion

        #region Related rows

        /// <summary>
        /// The item's bins in every crib, by crib bin.
        /// </summary>
        [Browsable(false)]
        public IList<STATION> BinCollection
        {
            get { return STATION.GetList("ITEM={0}", "CRIBBIN", _itemNumber); }
        }

        public IList<STATION> GetBinsInCrib(int crib)
        {
            return STATION.GetList("ITEM={0} AND CRIB={1}", "CRIBBIN", _itemNumber, crib);
        }

        /// <summary>
        /// The item's serial IDs.
        /// </summary>
        [Browsable(false)]
        public IList<ItemSerial> SerialIDCollection
        {
            get { return ItemSerial.GetList("ITEMNUMBER={0}", "SERIALID", _itemNumber); }
        }

        /// <summary>
        /// The component rows of this kit item.
        /// </summary>
        [Browsable(false)]
        public IList<KIT> KitDetails
        {
            get { return KIT.GetList("KITNUMBER={0}", "ITEMNUMBER", _itemNumber); }
        }

        #endregion

        #region Vendors

        private static PropertyInfo<WORMapperBusinessListBase<AltVendor>> AltVendorsProperty =
            RegisterProperty<WORMapperBusinessListBase<AltVendor>>(new PropertyInfo<WORMapperBusinessListBase<AltVendor>>("AltVendors"));

        /// <summary>
        /// The vendors of this item (ALTVENDOR rows); new rows are saved with the item.
        /// </summary>
        [Browsable(false)]
        public WORMapperBusinessListBase<AltVendor> AltVendors
        {
            get { return GetRelatedChildList<AltVendor>(AltVendorsProperty); }
        }

        /// <summary>
        /// The item's vendor row for vendor, added to AltVendors when the item has none yet.
        /// </summary>
        public AltVendor AddVendor(VENDOR vendor)
        {
            foreach (AltVendor av in AltVendors)
            {
                if (string.Equals(av.VendorNumber, vendor.VendorNumber))
                {
                    return av;
                }
            }
            AltVendor added = AltVendors.AddNew();
            added.ItemNumber = _itemNumber;
            added.VendorNumber = vendor.VendorNumber;
            return added;
        }

        /// <summary>
        /// The vendor row that AltVendorNo names, else the row of VendorNumber. Setting it sets
        /// both columns (AltVendorNo only once the row has its number).
        /// </summary>
        [Browsable(false)]
        public AltVendor PrimaryVendor
        {
            get
            {
                if (_altVendorNo.GetValueOrDefault() > 0)
                {
                    AltVendor av = AltVendor.Get(_altVendorNo.Value);
                    if (av != null)
                    {
                        return av;
                    }
                }
                if (!string.IsNullOrEmpty(_vendorNumber))
                {
                    foreach (AltVendor av in AltVendors)
                    {
                        if (string.Equals(av.VendorNumber, _vendorNumber))
                        {
                            return av;
                        }
                    }
                }
                return null;
            }
            set
            {
                VendorNumber = value == null ? null : value.VendorNumber;
                if (value == null)
                {
                    AltVendorNo = null;
                }
                else if (value.RecNumber > 0)
                {
                    AltVendorNo = value.RecNumber;
                }
            }
        }

        #endregion

        #region Totals

        /// <summary>
        /// Adds the cost to the week, month and year totals; with bSave the item is written in the
        /// caller's transaction. A null total counts as 0.
        /// </summary>
        public void UpdateTotals(TransactionContext context, decimal totalCost, bool bSave)
        {
            this.WeekToDate = this.WeekToDate.GetValueOrDefault(0) + totalCost;
            this.MonthToDate = this.MonthToDate.GetValueOrDefault(0) + totalCost;
            this.YearToDate = this.YearToDate.GetValueOrDefault(0) + totalCost;
            if (bSave)
            {
                this.Update(context);
            }
        }

        public void UpdateTotals(TransactionContext context, decimal totalCost)
        {
            UpdateTotals(context, totalCost, true);
        }

        #endregion

        /// <summary>
        /// An item may be deleted when no bin, serial ID or transaction refers to it.
        /// </summary>
        public static bool CanDeleteKey(string itemNumber)
        {
            return STATION.Count("ITEM={0}", itemNumber) == 0
                && ItemSerial.Count("ITEMNUMBER={0}", itemNumber) == 0
                && TRANS.Count("ITEM={0}", itemNumber) == 0;
        }
    }
}
