using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Csla;
using Csla.Validation;

using WelsaZa;

using System.ComponentModel;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Bin (crib location) of one item in one crib. CribBin is the key, written as the crib number, a dash and the bin, e.g. \"01-A12\".
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class STATION : PersistBase<STATION>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.CribBin"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 0)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(StationSchema.FIELDCRIBBIN_PROP);
                    // a crib bin names its crib in front of the dash ("01-A12" is in crib 1)
                    if (CribOf(value) != 0) Crib = (short)CribOf(value);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Crib"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 1)]
        public Int16 Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(StationSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region Bin

        /// <summary>
        /// Gets or sets the value for <see cref="Bin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Bin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Bin", 2)]
        public String Bin
        {
            get { return _bin; }
            set
            {
                if (_bin != value)
                {
                    OnPropertyChanging(StationSchema.FIELDBIN_PROP, _bin, "_bin");
                    _bin = value;
                    PropertyHasChanged(StationSchema.FIELDBIN_PROP);
                }
            }
        }

        #endregion

        #region Item

        /// <summary>
        /// Gets or sets the value for <see cref="Item"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Item"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 3)]
        public String Item
        {
            get { return _item; }
            set
            {
                if (_item != value)
                {
                    OnPropertyChanging(StationSchema.FIELDITEM_PROP, _item, "_item");
                    _item = value;
                    PropertyHasChanged(StationSchema.FIELDITEM_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 4)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(StationSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region BinQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="BinQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.BinQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Bin Qty", 5)]
        public Int32? BinQuantity
        {
            get { return _binQuantity; }
            set
            {
                if (_binQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDBINQUANTITY_PROP, _binQuantity, "_binQuantity");
                    _binQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDBINQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region BinCapacity

        /// <summary>
        /// Gets or sets the value for <see cref="BinCapacity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.BinCapacity"/>.
        /// </summary>
        [DataMember]
        public Int32? BinCapacity
        {
            get { return _binCapacity; }
            set
            {
                if (_binCapacity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDBINCAPACITY_PROP, _binCapacity, "_binCapacity");
                    _binCapacity = value;
                    PropertyHasChanged(StationSchema.FIELDBINCAPACITY_PROP);
                }
            }
        }

        #endregion

        #region BinType

        /// <summary>
        /// Gets or sets the value for <see cref="BinType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.BinType"/>.
        /// </summary>
        [DataMember]
        public Byte? BinType
        {
            get { return _binType; }
            set
            {
                if (_binType != value)
                {
                    OnPropertyChanging(StationSchema.FIELDBINTYPE_PROP, _binType, "_binType");
                    _binType = value;
                    PropertyHasChanged(StationSchema.FIELDBINTYPE_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Comments"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Comments", 6)]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(StationSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region Consignment

        /// <summary>
        /// Gets or sets the value for <see cref="Consignment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Consignment"/>.
        /// </summary>
        [DataMember]
        public Int32? Consignment
        {
            get { return _consignment; }
            set
            {
                if (_consignment != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCONSIGNMENT_PROP, _consignment, "_consignment");
                    _consignment = value;
                    PropertyHasChanged(StationSchema.FIELDCONSIGNMENT_PROP);
                }
            }
        }

        #endregion

        #region ConsignmentOption

        /// <summary>
        /// Gets or sets the value for <see cref="ConsignmentOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ConsignmentOption"/>.
        /// </summary>
        [DataMember]
        public Byte? ConsignmentOption
        {
            get { return _consignmentOption; }
            set
            {
                if (_consignmentOption != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCONSIGNMENTOPTION_PROP, _consignmentOption, "_consignmentOption");
                    _consignmentOption = value;
                    PropertyHasChanged(StationSchema.FIELDCONSIGNMENTOPTION_PROP);
                }
            }
        }

        #endregion

        #region ConsignedQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ConsignedQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ConsignedQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? ConsignedQuantity
        {
            get { return _consignedQuantity; }
            set
            {
                if (_consignedQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCONSIGNEDQUANTITY_PROP, _consignedQuantity, "_consignedQuantity");
                    _consignedQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDCONSIGNEDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region CountType

        /// <summary>
        /// Gets or sets the value for <see cref="CountType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.CountType"/>.
        /// </summary>
        [DataMember]
        public Int32? CountType
        {
            get { return _countType; }
            set
            {
                if (_countType != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCOUNTTYPE_PROP, _countType, "_countType");
                    _countType = value;
                    PropertyHasChanged(StationSchema.FIELDCOUNTTYPE_PROP);
                }
            }
        }

        #endregion

        #region CribSpaceId

        /// <summary>
        /// Gets or sets the value for <see cref="CribSpaceId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.CribSpaceId"/>.
        /// </summary>
        [DataMember]
        public Int32? CribSpaceId
        {
            get { return _cribSpaceId; }
            set
            {
                if (_cribSpaceId != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCRIBSPACEID_PROP, _cribSpaceId, "_cribSpaceId");
                    _cribSpaceId = value;
                    PropertyHasChanged(StationSchema.FIELDCRIBSPACEID_PROP);
                }
            }
        }

        #endregion

        #region CriticalPoint

        /// <summary>
        /// Gets or sets the value for <see cref="CriticalPoint"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.CriticalPoint"/>.
        /// </summary>
        [DataMember]
        public Int32? CriticalPoint
        {
            get { return _criticalPoint; }
            set
            {
                if (_criticalPoint != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCRITICALPOINT_PROP, _criticalPoint, "_criticalPoint");
                    _criticalPoint = value;
                    PropertyHasChanged(StationSchema.FIELDCRITICALPOINT_PROP);
                }
            }
        }

        #endregion

        #region DateLastCount

        /// <summary>
        /// Gets or sets the value for <see cref="DateLastCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.DateLastCount"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateLastCount
        {
            get { return _dateLastCount; }
            set
            {
                if (_dateLastCount != value)
                {
                    OnPropertyChanging(StationSchema.FIELDDATELASTCOUNT_PROP, _dateLastCount, "_dateLastCount");
                    _dateLastCount = value;
                    PropertyHasChanged(StationSchema.FIELDDATELASTCOUNT_PROP);
                }
            }
        }

        #endregion

        #region DateLastIssue

        /// <summary>
        /// Gets or sets the value for <see cref="DateLastIssue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.DateLastIssue"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateLastIssue
        {
            get { return _dateLastIssue; }
            set
            {
                if (_dateLastIssue != value)
                {
                    OnPropertyChanging(StationSchema.FIELDDATELASTISSUE_PROP, _dateLastIssue, "_dateLastIssue");
                    _dateLastIssue = value;
                    PropertyHasChanged(StationSchema.FIELDDATELASTISSUE_PROP);
                }
            }
        }

        #endregion

        #region DateLastReceipt

        /// <summary>
        /// Gets or sets the value for <see cref="DateLastReceipt"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.DateLastReceipt"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateLastReceipt
        {
            get { return _dateLastReceipt; }
            set
            {
                if (_dateLastReceipt != value)
                {
                    OnPropertyChanging(StationSchema.FIELDDATELASTRECEIPT_PROP, _dateLastReceipt, "_dateLastReceipt");
                    _dateLastReceipt = value;
                    PropertyHasChanged(StationSchema.FIELDDATELASTRECEIPT_PROP);
                }
            }
        }

        #endregion

        #region ExcessQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ExcessQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ExcessQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? ExcessQuantity
        {
            get { return _excessQuantity; }
            set
            {
                if (_excessQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDEXCESSQUANTITY_PROP, _excessQuantity, "_excessQuantity");
                    _excessQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDEXCESSQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region ExcessFloor

        /// <summary>
        /// Gets or sets the value for <see cref="ExcessFloor"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ExcessFloor"/>.
        /// </summary>
        [DataMember]
        public Int32? ExcessFloor
        {
            get { return _excessFloor; }
            set
            {
                if (_excessFloor != value)
                {
                    OnPropertyChanging(StationSchema.FIELDEXCESSFLOOR_PROP, _excessFloor, "_excessFloor");
                    _excessFloor = value;
                    PropertyHasChanged(StationSchema.FIELDEXCESSFLOOR_PROP);
                }
            }
        }

        #endregion

        #region FIFOTrackingOption

        /// <summary>
        /// Gets or sets the value for <see cref="FIFOTrackingOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.FIFOTrackingOption"/>.
        /// </summary>
        [DataMember]
        public Byte? FIFOTrackingOption
        {
            get { return _fIFOTrackingOption; }
            set
            {
                if (_fIFOTrackingOption != value)
                {
                    OnPropertyChanging(StationSchema.FIELDFIFOTRACKINGOPTION_PROP, _fIFOTrackingOption, "_fIFOTrackingOption");
                    _fIFOTrackingOption = value;
                    PropertyHasChanged(StationSchema.FIELDFIFOTRACKINGOPTION_PROP);
                }
            }
        }

        #endregion

        #region ForceOrder

        /// <summary>
        /// Gets or sets the value for <see cref="ForceOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ForceOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? ForceOrder
        {
            get { return _forceOrder; }
            set
            {
                if (_forceOrder != value)
                {
                    OnPropertyChanging(StationSchema.FIELDFORCEORDER_PROP, _forceOrder, "_forceOrder");
                    _forceOrder = value;
                    PropertyHasChanged(StationSchema.FIELDFORCEORDER_PROP);
                }
            }
        }

        #endregion

        #region Maximum

        /// <summary>
        /// Gets or sets the value for <see cref="Maximum"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Maximum"/>.
        /// </summary>
        [DataMember]
        public Int32? Maximum
        {
            get { return _maximum; }
            set
            {
                if (_maximum != value)
                {
                    OnPropertyChanging(StationSchema.FIELDMAXIMUM_PROP, _maximum, "_maximum");
                    _maximum = value;
                    PropertyHasChanged(StationSchema.FIELDMAXIMUM_PROP);
                }
            }
        }

        #endregion

        #region MinOrder

        /// <summary>
        /// Gets or sets the value for <see cref="MinOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.MinOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? MinOrder
        {
            get { return _minOrder; }
            set
            {
                if (_minOrder != value)
                {
                    OnPropertyChanging(StationSchema.FIELDMINORDER_PROP, _minOrder, "_minOrder");
                    _minOrder = value;
                    PropertyHasChanged(StationSchema.FIELDMINORDER_PROP);
                }
            }
        }

        #endregion

        #region MonthlyUsage

        /// <summary>
        /// Gets or sets the value for <see cref="MonthlyUsage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.MonthlyUsage"/>.
        /// </summary>
        [DataMember]
        public Int32? MonthlyUsage
        {
            get { return _monthlyUsage; }
            set
            {
                if (_monthlyUsage != value)
                {
                    OnPropertyChanging(StationSchema.FIELDMONTHLYUSAGE_PROP, _monthlyUsage, "_monthlyUsage");
                    _monthlyUsage = value;
                    PropertyHasChanged(StationSchema.FIELDMONTHLYUSAGE_PROP);
                }
            }
        }

        #endregion

        #region OnOrder

        /// <summary>
        /// Gets or sets the value for <see cref="OnOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OnOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? OnOrder
        {
            get { return _onOrder; }
            set
            {
                if (_onOrder != value)
                {
                    OnPropertyChanging(StationSchema.FIELDONORDER_PROP, _onOrder, "_onOrder");
                    _onOrder = value;
                    PropertyHasChanged(StationSchema.FIELDONORDER_PROP);
                }
            }
        }

        #endregion

        #region OrderNowQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="OrderNowQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OrderNowQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? OrderNowQuantity
        {
            get { return _orderNowQuantity; }
            set
            {
                if (_orderNowQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDORDERNOWQUANTITY_PROP, _orderNowQuantity, "_orderNowQuantity");
                    _orderNowQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDORDERNOWQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region OrderPoint

        /// <summary>
        /// Gets or sets the value for <see cref="OrderPoint"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OrderPoint"/>.
        /// </summary>
        [DataMember]
        public Int32? OrderPoint
        {
            get { return _orderPoint; }
            set
            {
                if (_orderPoint != value)
                {
                    OnPropertyChanging(StationSchema.FIELDORDERPOINT_PROP, _orderPoint, "_orderPoint");
                    _orderPoint = value;
                    PropertyHasChanged(StationSchema.FIELDORDERPOINT_PROP);
                }
            }
        }

        #endregion

        #region OrderQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="OrderQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OrderQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? OrderQuantity
        {
            get { return _orderQuantity; }
            set
            {
                if (_orderQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDORDERQUANTITY_PROP, _orderQuantity, "_orderQuantity");
                    _orderQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDORDERQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region SafetyStock

        /// <summary>
        /// Gets or sets the value for <see cref="SafetyStock"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.SafetyStock"/>.
        /// </summary>
        [DataMember]
        public Int32? SafetyStock
        {
            get { return _safetyStock; }
            set
            {
                if (_safetyStock != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSAFETYSTOCK_PROP, _safetyStock, "_safetyStock");
                    _safetyStock = value;
                    PropertyHasChanged(StationSchema.FIELDSAFETYSTOCK_PROP);
                }
            }
        }

        #endregion

        #region AvgLeadTime

        /// <summary>
        /// Gets or sets the value for <see cref="AvgLeadTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.AvgLeadTime"/>.
        /// </summary>
        [DataMember]
        public Int32? AvgLeadTime
        {
            get { return _avgLeadTime; }
            set
            {
                if (_avgLeadTime != value)
                {
                    OnPropertyChanging(StationSchema.FIELDAVGLEADTIME_PROP, _avgLeadTime, "_avgLeadTime");
                    _avgLeadTime = value;
                    PropertyHasChanged(StationSchema.FIELDAVGLEADTIME_PROP);
                }
            }
        }

        #endregion

        #region OverrideAvgLeadTime

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideAvgLeadTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideAvgLeadTime"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideAvgLeadTime
        {
            get { return _overrideAvgLeadTime; }
            set
            {
                if (_overrideAvgLeadTime != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEAVGLEADTIME_PROP, _overrideAvgLeadTime, "_overrideAvgLeadTime");
                    _overrideAvgLeadTime = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEAVGLEADTIME_PROP);
                }
            }
        }

        #endregion

        #region OverrideDefaultQty

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideDefaultQty"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideDefaultQty"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideDefaultQty
        {
            get { return _overrideDefaultQty; }
            set
            {
                if (_overrideDefaultQty != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEDEFAULTQTY_PROP, _overrideDefaultQty, "_overrideDefaultQty");
                    _overrideDefaultQty = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEDEFAULTQTY_PROP);
                }
            }
        }

        #endregion

        #region OverrideExcessFloor

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideExcessFloor"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideExcessFloor"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideExcessFloor
        {
            get { return _overrideExcessFloor; }
            set
            {
                if (_overrideExcessFloor != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEEXCESSFLOOR_PROP, _overrideExcessFloor, "_overrideExcessFloor");
                    _overrideExcessFloor = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEEXCESSFLOOR_PROP);
                }
            }
        }

        #endregion

        #region OverrideIssuePrice

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideIssuePrice"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideIssuePrice"/>.
        /// </summary>
        [DataMember]
        public Decimal? OverrideIssuePrice
        {
            get { return _overrideIssuePrice; }
            set
            {
                if (_overrideIssuePrice != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEISSUEPRICE_PROP, _overrideIssuePrice, "_overrideIssuePrice");
                    _overrideIssuePrice = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEISSUEPRICE_PROP);
                }
            }
        }

        #endregion

        #region OverrideMaxLeadTime

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideMaxLeadTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideMaxLeadTime"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideMaxLeadTime
        {
            get { return _overrideMaxLeadTime; }
            set
            {
                if (_overrideMaxLeadTime != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEMAXLEADTIME_PROP, _overrideMaxLeadTime, "_overrideMaxLeadTime");
                    _overrideMaxLeadTime = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEMAXLEADTIME_PROP);
                }
            }
        }

        #endregion

        #region OverrideMonthlyUsage

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideMonthlyUsage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideMonthlyUsage"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideMonthlyUsage
        {
            get { return _overrideMonthlyUsage; }
            set
            {
                if (_overrideMonthlyUsage != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEMONTHLYUSAGE_PROP, _overrideMonthlyUsage, "_overrideMonthlyUsage");
                    _overrideMonthlyUsage = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEMONTHLYUSAGE_PROP);
                }
            }
        }

        #endregion

        #region OverrideOrderPoint

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideOrderPoint"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideOrderPoint"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideOrderPoint
        {
            get { return _overrideOrderPoint; }
            set
            {
                if (_overrideOrderPoint != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEORDERPOINT_PROP, _overrideOrderPoint, "_overrideOrderPoint");
                    _overrideOrderPoint = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEORDERPOINT_PROP);
                }
            }
        }

        #endregion

        #region OverrideOrderQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideOrderQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideOrderQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideOrderQuantity
        {
            get { return _overrideOrderQuantity; }
            set
            {
                if (_overrideOrderQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDEORDERQUANTITY_PROP, _overrideOrderQuantity, "_overrideOrderQuantity");
                    _overrideOrderQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDEORDERQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region OverrideSafetyStock

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideSafetyStock"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OverrideSafetyStock"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideSafetyStock
        {
            get { return _overrideSafetyStock; }
            set
            {
                if (_overrideSafetyStock != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVERRIDESAFETYSTOCK_PROP, _overrideSafetyStock, "_overrideSafetyStock");
                    _overrideSafetyStock = value;
                    PropertyHasChanged(StationSchema.FIELDOVERRIDESAFETYSTOCK_PROP);
                }
            }
        }

        #endregion

        #region OvrAltVendorNo

        /// <summary>
        /// Gets or sets the value for <see cref="OvrAltVendorNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OvrAltVendorNo"/>.
        /// </summary>
        [DataMember]
        public Int32? OvrAltVendorNo
        {
            get { return _ovrAltVendorNo; }
            set
            {
                if (_ovrAltVendorNo != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVRALTVENDORNO_PROP, _ovrAltVendorNo, "_ovrAltVendorNo");
                    _ovrAltVendorNo = value;
                    PropertyHasChanged(StationSchema.FIELDOVRALTVENDORNO_PROP);
                }
            }
        }

        #endregion

        #region OvrCycleCountClassNo

        /// <summary>
        /// Gets or sets the value for <see cref="OvrCycleCountClassNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.OvrCycleCountClassNo"/>.
        /// </summary>
        [DataMember]
        public Int32? OvrCycleCountClassNo
        {
            get { return _ovrCycleCountClassNo; }
            set
            {
                if (_ovrCycleCountClassNo != value)
                {
                    OnPropertyChanging(StationSchema.FIELDOVRCYCLECOUNTCLASSNO_PROP, _ovrCycleCountClassNo, "_ovrCycleCountClassNo");
                    _ovrCycleCountClassNo = value;
                    PropertyHasChanged(StationSchema.FIELDOVRCYCLECOUNTCLASSNO_PROP);
                }
            }
        }

        #endregion

        #region PendingRework

        /// <summary>
        /// Gets or sets the value for <see cref="PendingRework"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.PendingRework"/>.
        /// </summary>
        [DataMember]
        public Int32? PendingRework
        {
            get { return _pendingRework; }
            set
            {
                if (_pendingRework != value)
                {
                    OnPropertyChanging(StationSchema.FIELDPENDINGREWORK_PROP, _pendingRework, "_pendingRework");
                    _pendingRework = value;
                    PropertyHasChanged(StationSchema.FIELDPENDINGREWORK_PROP);
                }
            }
        }

        #endregion

        #region PriceType

        /// <summary>
        /// Gets or sets the value for <see cref="PriceType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.PriceType"/>.
        /// </summary>
        [DataMember]
        public Int16? PriceType
        {
            get { return _priceType; }
            set
            {
                if (_priceType != value)
                {
                    OnPropertyChanging(StationSchema.FIELDPRICETYPE_PROP, _priceType, "_priceType");
                    _priceType = value;
                    PropertyHasChanged(StationSchema.FIELDPRICETYPE_PROP);
                }
            }
        }

        #endregion

        #region PrimaryCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="PrimaryCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.PrimaryCribBin"/>.
        /// </summary>
        [DataMember]
        public String PrimaryCribBin
        {
            get { return _primaryCribBin; }
            set
            {
                if (_primaryCribBin != value)
                {
                    OnPropertyChanging(StationSchema.FIELDPRIMARYCRIBBIN_PROP, _primaryCribBin, "_primaryCribBin");
                    _primaryCribBin = value;
                    PropertyHasChanged(StationSchema.FIELDPRIMARYCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.CINo"/>.
        /// </summary>
        [DataMember]
        public Int32? CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(StationSchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region Serialized

        /// <summary>
        /// Gets or sets the value for <see cref="Serialized"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.Serialized"/>.
        /// </summary>
        [DataMember]
        public Int32? Serialized
        {
            get { return _serialized; }
            set
            {
                if (_serialized != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSERIALIZED_PROP, _serialized, "_serialized");
                    _serialized = value;
                    PropertyHasChanged(StationSchema.FIELDSERIALIZED_PROP);
                }
            }
        }

        #endregion

        #region StationAutoPurchase

        /// <summary>
        /// Gets or sets the value for <see cref="StationAutoPurchase"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StationAutoPurchase"/>.
        /// </summary>
        [DataMember]
        public Boolean? StationAutoPurchase
        {
            get { return _stationAutoPurchase; }
            set
            {
                if (_stationAutoPurchase != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTATIONAUTOPURCHASE_PROP, _stationAutoPurchase, "_stationAutoPurchase");
                    _stationAutoPurchase = value;
                    PropertyHasChanged(StationSchema.FIELDSTATIONAUTOPURCHASE_PROP);
                }
            }
        }

        #endregion

        #region StationCheckOutTimeLimit

        /// <summary>
        /// Gets or sets the value for <see cref="StationCheckOutTimeLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StationCheckOutTimeLimit"/>.
        /// </summary>
        [DataMember]
        public Int16? StationCheckOutTimeLimit
        {
            get { return _stationCheckOutTimeLimit; }
            set
            {
                if (_stationCheckOutTimeLimit != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTATIONCHECKOUTTIMELIMIT_PROP, _stationCheckOutTimeLimit, "_stationCheckOutTimeLimit");
                    _stationCheckOutTimeLimit = value;
                    PropertyHasChanged(StationSchema.FIELDSTATIONCHECKOUTTIMELIMIT_PROP);
                }
            }
        }

        #endregion

        #region StationLotNo

        /// <summary>
        /// Gets or sets the value for <see cref="StationLotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StationLotNo"/>.
        /// </summary>
        [DataMember]
        public Int32? StationLotNo
        {
            get { return _stationLotNo; }
            set
            {
                if (_stationLotNo != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTATIONLOTNO_PROP, _stationLotNo, "_stationLotNo");
                    _stationLotNo = value;
                    PropertyHasChanged(StationSchema.FIELDSTATIONLOTNO_PROP);
                }
            }
        }

        #endregion

        #region StockFromCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="StockFromCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StockFromCribBin"/>.
        /// </summary>
        [DataMember]
        public String StockFromCribBin
        {
            get { return _stockFromCribBin; }
            set
            {
                if (_stockFromCribBin != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTOCKFROMCRIBBIN_PROP, _stockFromCribBin, "_stockFromCribBin");
                    _stockFromCribBin = value;
                    PropertyHasChanged(StationSchema.FIELDSTOCKFROMCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region StopIssue

        /// <summary>
        /// Gets or sets the value for <see cref="StopIssue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StopIssue"/>.
        /// </summary>
        [DataMember]
        public Boolean? StopIssue
        {
            get { return _stopIssue; }
            set
            {
                if (_stopIssue != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTOPISSUE_PROP, _stopIssue, "_stopIssue");
                    _stopIssue = value;
                    PropertyHasChanged(StationSchema.FIELDSTOPISSUE_PROP);
                }
            }
        }

        #endregion

        #region StopOrdering

        /// <summary>
        /// Gets or sets the value for <see cref="StopOrdering"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StopOrdering"/>.
        /// </summary>
        [DataMember]
        public Boolean? StopOrdering
        {
            get { return _stopOrdering; }
            set
            {
                if (_stopOrdering != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTOPORDERING_PROP, _stopOrdering, "_stopOrdering");
                    _stopOrdering = value;
                    PropertyHasChanged(StationSchema.FIELDSTOPORDERING_PROP);
                }
            }
        }

        #endregion

        #region StorageSpace

        /// <summary>
        /// Gets or sets the value for <see cref="StorageSpace"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.StorageSpace"/>.
        /// </summary>
        [DataMember]
        public Int16? StorageSpace
        {
            get { return _storageSpace; }
            set
            {
                if (_storageSpace != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSTORAGESPACE_PROP, _storageSpace, "_storageSpace");
                    _storageSpace = value;
                    PropertyHasChanged(StationSchema.FIELDSTORAGESPACE_PROP);
                }
            }
        }

        #endregion

        #region UsageThisMonth

        /// <summary>
        /// Gets or sets the value for <see cref="UsageThisMonth"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.UsageThisMonth"/>.
        /// </summary>
        [DataMember]
        public Int32? UsageThisMonth
        {
            get { return _usageThisMonth; }
            set
            {
                if (_usageThisMonth != value)
                {
                    OnPropertyChanging(StationSchema.FIELDUSAGETHISMONTH_PROP, _usageThisMonth, "_usageThisMonth");
                    _usageThisMonth = value;
                    PropertyHasChanged(StationSchema.FIELDUSAGETHISMONTH_PROP);
                }
            }
        }

        #endregion

        #region TransfersIn

        /// <summary>
        /// Gets or sets the value for <see cref="TransfersIn"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.TransfersIn"/>.
        /// </summary>
        [DataMember]
        public Int32? TransfersIn
        {
            get { return _transfersIn; }
            set
            {
                if (_transfersIn != value)
                {
                    OnPropertyChanging(StationSchema.FIELDTRANSFERSIN_PROP, _transfersIn, "_transfersIn");
                    _transfersIn = value;
                    PropertyHasChanged(StationSchema.FIELDTRANSFERSIN_PROP);
                }
            }
        }

        #endregion

        #region TransfersOut

        /// <summary>
        /// Gets or sets the value for <see cref="TransfersOut"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.TransfersOut"/>.
        /// </summary>
        [DataMember]
        public Int32? TransfersOut
        {
            get { return _transfersOut; }
            set
            {
                if (_transfersOut != value)
                {
                    OnPropertyChanging(StationSchema.FIELDTRANSFERSOUT_PROP, _transfersOut, "_transfersOut");
                    _transfersOut = value;
                    PropertyHasChanged(StationSchema.FIELDTRANSFERSOUT_PROP);
                }
            }
        }

        #endregion

        #region ReservationAddQty

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationAddQty"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ReservationAddQty"/>.
        /// </summary>
        [DataMember]
        public Int32? ReservationAddQty
        {
            get { return _reservationAddQty; }
            set
            {
                if (_reservationAddQty != value)
                {
                    OnPropertyChanging(StationSchema.FIELDRESERVATIONADDQTY_PROP, _reservationAddQty, "_reservationAddQty");
                    _reservationAddQty = value;
                    PropertyHasChanged(StationSchema.FIELDRESERVATIONADDQTY_PROP);
                }
            }
        }

        #endregion

        #region ReservationMinQty

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationMinQty"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ReservationMinQty"/>.
        /// </summary>
        [DataMember]
        public Int32? ReservationMinQty
        {
            get { return _reservationMinQty; }
            set
            {
                if (_reservationMinQty != value)
                {
                    OnPropertyChanging(StationSchema.FIELDRESERVATIONMINQTY_PROP, _reservationMinQty, "_reservationMinQty");
                    _reservationMinQty = value;
                    PropertyHasChanged(StationSchema.FIELDRESERVATIONMINQTY_PROP);
                }
            }
        }

        #endregion

        #region AutoDelete

        /// <summary>
        /// Gets or sets the value for <see cref="AutoDelete"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.AutoDelete"/>.
        /// </summary>
        [DataMember]
        public Boolean? AutoDelete
        {
            get { return _autoDelete; }
            set
            {
                if (_autoDelete != value)
                {
                    OnPropertyChanging(StationSchema.FIELDAUTODELETE_PROP, _autoDelete, "_autoDelete");
                    _autoDelete = value;
                    PropertyHasChanged(StationSchema.FIELDAUTODELETE_PROP);
                }
            }
        }

        #endregion

        #region IsSurplus

        /// <summary>
        /// Gets or sets the value for <see cref="IsSurplus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.IsSurplus"/>.
        /// </summary>
        [DataMember]
        public Boolean? IsSurplus
        {
            get { return _isSurplus; }
            set
            {
                if (_isSurplus != value)
                {
                    OnPropertyChanging(StationSchema.FIELDISSURPLUS_PROP, _isSurplus, "_isSurplus");
                    _isSurplus = value;
                    PropertyHasChanged(StationSchema.FIELDISSURPLUS_PROP);
                }
            }
        }

        #endregion

        #region SensorCapacity

        /// <summary>
        /// Gets or sets the value for <see cref="SensorCapacity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.SensorCapacity"/>.
        /// </summary>
        [DataMember]
        public Int32? SensorCapacity
        {
            get { return _sensorCapacity; }
            set
            {
                if (_sensorCapacity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSENSORCAPACITY_PROP, _sensorCapacity, "_sensorCapacity");
                    _sensorCapacity = value;
                    PropertyHasChanged(StationSchema.FIELDSENSORCAPACITY_PROP);
                }
            }
        }

        #endregion

        #region ApproximateQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ApproximateQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StationSchema.ApproximateQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? ApproximateQuantity
        {
            get { return _approximateQuantity; }
            set
            {
                if (_approximateQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDAPPROXIMATEQUANTITY_PROP, _approximateQuantity, "_approximateQuantity");
                    _approximateQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDAPPROXIMATEQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _cribBin;//: StringField;
        private Int16 _crib;//: ShortField;
        private String _bin;//: StringField;
        private String _item;//: StringField;
        private Int32? _quantity;//: IntegerField;
        private Int32? _binQuantity;//: IntegerField;
        private Int32? _binCapacity;//: IntegerField;
        private Byte? _binType;//: ByteField;
        private String _comments;//: StringField;
        private Int32? _consignment;//: IntegerField;
        private Byte? _consignmentOption;//: ByteField;
        private Int32? _consignedQuantity;//: IntegerField;
        private Int32? _countType;//: IntegerField;
        private Int32? _cribSpaceId;//: IntegerField;
        private Int32? _criticalPoint;//: IntegerField;
        private DateTime? _dateLastCount;//: AnsiDateTimeField;
        private DateTime? _dateLastIssue;//: AnsiDateTimeField;
        private DateTime? _dateLastReceipt;//: AnsiDateTimeField;
        private Int32? _excessQuantity;//: IntegerField;
        private Int32? _excessFloor;//: IntegerField;
        private Byte? _fIFOTrackingOption;//: ByteField;
        private Int32? _forceOrder;//: IntegerField;
        private Int32? _maximum;//: IntegerField;
        private Int32? _minOrder;//: IntegerField;
        private Int32? _monthlyUsage;//: IntegerField;
        private Int32? _onOrder;//: IntegerField;
        private Int32? _orderNowQuantity;//: IntegerField;
        private Int32? _orderPoint;//: IntegerField;
        private Int32? _orderQuantity;//: IntegerField;
        private Int32? _safetyStock;//: IntegerField;
        private Int32? _avgLeadTime;//: IntegerField;
        private Int32? _overrideAvgLeadTime;//: IntegerField;
        private Int32? _overrideDefaultQty;//: IntegerField;
        private Int32? _overrideExcessFloor;//: IntegerField;
        private Decimal? _overrideIssuePrice;//: DecimalField;
        private Int32? _overrideMaxLeadTime;//: IntegerField;
        private Int32? _overrideMonthlyUsage;//: IntegerField;
        private Int32? _overrideOrderPoint;//: IntegerField;
        private Int32? _overrideOrderQuantity;//: IntegerField;
        private Int32? _overrideSafetyStock;//: IntegerField;
        private Int32? _ovrAltVendorNo;//: IntegerField;
        private Int32? _ovrCycleCountClassNo;//: IntegerField;
        private Int32? _pendingRework;//: IntegerField;
        private Int16? _priceType;//: ShortField;
        private String _primaryCribBin;//: StringField;
        private Int32? _cINo;//: IntegerField;
        private Int32? _serialized;//: IntegerField;
        private Boolean? _stationAutoPurchase;//: FlagField;
        private Int16? _stationCheckOutTimeLimit;//: ShortField;
        private Int32? _stationLotNo;//: IntegerField;
        private String _stockFromCribBin;//: StringField;
        private Boolean? _stopIssue;//: FlagField;
        private Boolean? _stopOrdering;//: FlagField;
        private Int16? _storageSpace;//: ShortField;
        private Int32? _usageThisMonth;//: IntegerField;
        private Int32? _transfersIn;//: IntegerField;
        private Int32? _transfersOut;//: IntegerField;
        private Int32? _reservationAddQty;//: IntegerField;
        private Int32? _reservationMinQty;//: IntegerField;
        private Boolean? _autoDelete;//: FlagField;
        private Boolean? _isSurplus;//: FlagField;
        private Int32? _sensorCapacity;//: IntegerField;
        private Int32? _approximateQuantity;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _cribBin;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_cribBin";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_cribBin":
                        return _cribBin;
                    case "_crib":
                        return _crib;
                    case "_bin":
                        return _bin;
                    case "_item":
                        return _item;
                    case "_quantity":
                        return _quantity;
                    case "_binQuantity":
                        return _binQuantity;
                    case "_binCapacity":
                        return _binCapacity;
                    case "_binType":
                        return _binType;
                    case "_comments":
                        return _comments;
                    case "_consignment":
                        return _consignment;
                    case "_consignmentOption":
                        return _consignmentOption;
                    case "_consignedQuantity":
                        return _consignedQuantity;
                    case "_countType":
                        return _countType;
                    case "_cribSpaceId":
                        return _cribSpaceId;
                    case "_criticalPoint":
                        return _criticalPoint;
                    case "_dateLastCount":
                        return _dateLastCount;
                    case "_dateLastIssue":
                        return _dateLastIssue;
                    case "_dateLastReceipt":
                        return _dateLastReceipt;
                    case "_excessQuantity":
                        return _excessQuantity;
                    case "_excessFloor":
                        return _excessFloor;
                    case "_fIFOTrackingOption":
                        return _fIFOTrackingOption;
                    case "_forceOrder":
                        return _forceOrder;
                    case "_maximum":
                        return _maximum;
                    case "_minOrder":
                        return _minOrder;
                    case "_monthlyUsage":
                        return _monthlyUsage;
                    case "_onOrder":
                        return _onOrder;
                    case "_orderNowQuantity":
                        return _orderNowQuantity;
                    case "_orderPoint":
                        return _orderPoint;
                    case "_orderQuantity":
                        return _orderQuantity;
                    case "_safetyStock":
                        return _safetyStock;
                    case "_avgLeadTime":
                        return _avgLeadTime;
                    case "_overrideAvgLeadTime":
                        return _overrideAvgLeadTime;
                    case "_overrideDefaultQty":
                        return _overrideDefaultQty;
                    case "_overrideExcessFloor":
                        return _overrideExcessFloor;
                    case "_overrideIssuePrice":
                        return _overrideIssuePrice;
                    case "_overrideMaxLeadTime":
                        return _overrideMaxLeadTime;
                    case "_overrideMonthlyUsage":
                        return _overrideMonthlyUsage;
                    case "_overrideOrderPoint":
                        return _overrideOrderPoint;
                    case "_overrideOrderQuantity":
                        return _overrideOrderQuantity;
                    case "_overrideSafetyStock":
                        return _overrideSafetyStock;
                    case "_ovrAltVendorNo":
                        return _ovrAltVendorNo;
                    case "_ovrCycleCountClassNo":
                        return _ovrCycleCountClassNo;
                    case "_pendingRework":
                        return _pendingRework;
                    case "_priceType":
                        return _priceType;
                    case "_primaryCribBin":
                        return _primaryCribBin;
                    case "_cINo":
                        return _cINo;
                    case "_serialized":
                        return _serialized;
                    case "_stationAutoPurchase":
                        return _stationAutoPurchase;
                    case "_stationCheckOutTimeLimit":
                        return _stationCheckOutTimeLimit;
                    case "_stationLotNo":
                        return _stationLotNo;
                    case "_stockFromCribBin":
                        return _stockFromCribBin;
                    case "_stopIssue":
                        return _stopIssue;
                    case "_stopOrdering":
                        return _stopOrdering;
                    case "_storageSpace":
                        return _storageSpace;
                    case "_usageThisMonth":
                        return _usageThisMonth;
                    case "_transfersIn":
                        return _transfersIn;
                    case "_transfersOut":
                        return _transfersOut;
                    case "_reservationAddQty":
                        return _reservationAddQty;
                    case "_reservationMinQty":
                        return _reservationMinQty;
                    case "_autoDelete":
                        return _autoDelete;
                    case "_isSurplus":
                        return _isSurplus;
                    case "_sensorCapacity":
                        return _sensorCapacity;
                    case "_approximateQuantity":
                        return _approximateQuantity;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Nulls are ignored while loading, so fields keep the defaults set at construction
                // or creation instead of being cleared.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_crib":
                        _crib = (Int16)value;
                        break;
                    case "_bin":
                        _bin = (String)value;
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_binQuantity":
                        _binQuantity = (Int32?)value;
                        break;
                    case "_binCapacity":
                        _binCapacity = (Int32?)value;
                        break;
                    case "_binType":
                        _binType = (Byte?)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_consignment":
                        _consignment = (Int32?)value;
                        break;
                    case "_consignmentOption":
                        _consignmentOption = (Byte?)value;
                        break;
                    case "_consignedQuantity":
                        _consignedQuantity = (Int32?)value;
                        break;
                    case "_countType":
                        _countType = (Int32?)value;
                        break;
                    case "_cribSpaceId":
                        _cribSpaceId = (Int32?)value;
                        break;
                    case "_criticalPoint":
                        _criticalPoint = (Int32?)value;
                        break;
                    case "_dateLastCount":
                        _dateLastCount = (DateTime?)value;
                        break;
                    case "_dateLastIssue":
                        _dateLastIssue = (DateTime?)value;
                        break;
                    case "_dateLastReceipt":
                        _dateLastReceipt = (DateTime?)value;
                        break;
                    case "_excessQuantity":
                        _excessQuantity = (Int32?)value;
                        break;
                    case "_excessFloor":
                        _excessFloor = (Int32?)value;
                        break;
                    case "_fIFOTrackingOption":
                        _fIFOTrackingOption = (Byte?)value;
                        break;
                    case "_forceOrder":
                        _forceOrder = (Int32?)value;
                        break;
                    case "_maximum":
                        _maximum = (Int32?)value;
                        break;
                    case "_minOrder":
                        _minOrder = (Int32?)value;
                        break;
                    case "_monthlyUsage":
                        _monthlyUsage = (Int32?)value;
                        break;
                    case "_onOrder":
                        _onOrder = (Int32?)value;
                        break;
                    case "_orderNowQuantity":
                        _orderNowQuantity = (Int32?)value;
                        break;
                    case "_orderPoint":
                        _orderPoint = (Int32?)value;
                        break;
                    case "_orderQuantity":
                        _orderQuantity = (Int32?)value;
                        break;
                    case "_safetyStock":
                        _safetyStock = (Int32?)value;
                        break;
                    case "_avgLeadTime":
                        _avgLeadTime = (Int32?)value;
                        break;
                    case "_overrideAvgLeadTime":
                        _overrideAvgLeadTime = (Int32?)value;
                        break;
                    case "_overrideDefaultQty":
                        _overrideDefaultQty = (Int32?)value;
                        break;
                    case "_overrideExcessFloor":
                        _overrideExcessFloor = (Int32?)value;
                        break;
                    case "_overrideIssuePrice":
                        _overrideIssuePrice = (Decimal?)value;
                        break;
                    case "_overrideMaxLeadTime":
                        _overrideMaxLeadTime = (Int32?)value;
                        break;
                    case "_overrideMonthlyUsage":
                        _overrideMonthlyUsage = (Int32?)value;
                        break;
                    case "_overrideOrderPoint":
                        _overrideOrderPoint = (Int32?)value;
                        break;
                    case "_overrideOrderQuantity":
                        _overrideOrderQuantity = (Int32?)value;
                        break;
                    case "_overrideSafetyStock":
                        _overrideSafetyStock = (Int32?)value;
                        break;
                    case "_ovrAltVendorNo":
                        _ovrAltVendorNo = (Int32?)value;
                        break;
                    case "_ovrCycleCountClassNo":
                        _ovrCycleCountClassNo = (Int32?)value;
                        break;
                    case "_pendingRework":
                        _pendingRework = (Int32?)value;
                        break;
                    case "_priceType":
                        _priceType = (Int16?)value;
                        break;
                    case "_primaryCribBin":
                        _primaryCribBin = (String)value;
                        break;
                    case "_cINo":
                        _cINo = (Int32?)value;
                        break;
                    case "_serialized":
                        _serialized = (Int32?)value;
                        break;
                    case "_stationAutoPurchase":
                        _stationAutoPurchase = (Boolean?)value;
                        break;
                    case "_stationCheckOutTimeLimit":
                        _stationCheckOutTimeLimit = (Int16?)value;
                        break;
                    case "_stationLotNo":
                        _stationLotNo = (Int32?)value;
                        break;
                    case "_stockFromCribBin":
                        _stockFromCribBin = (String)value;
                        break;
                    case "_stopIssue":
                        _stopIssue = (Boolean?)value;
                        break;
                    case "_stopOrdering":
                        _stopOrdering = (Boolean?)value;
                        break;
                    case "_storageSpace":
                        _storageSpace = (Int16?)value;
                        break;
                    case "_usageThisMonth":
                        _usageThisMonth = (Int32?)value;
                        break;
                    case "_transfersIn":
                        _transfersIn = (Int32?)value;
                        break;
                    case "_transfersOut":
                        _transfersOut = (Int32?)value;
                        break;
                    case "_reservationAddQty":
                        _reservationAddQty = (Int32?)value;
                        break;
                    case "_reservationMinQty":
                        _reservationMinQty = (Int32?)value;
                        break;
                    case "_autoDelete":
                        _autoDelete = (Boolean?)value;
                        break;
                    case "_isSurplus":
                        _isSurplus = (Boolean?)value;
                        break;
                    case "_sensorCapacity":
                        _sensorCapacity = (Int32?)value;
                        break;
                    case "_approximateQuantity":
                        _approximateQuantity = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public STATION()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="STATION"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table STATION.
    /// </summary>
    public static class StationSchema
    {
        public const string TableName = "STATION";

        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDBIN_PROP = "Bin";
        public const string FIELDITEM_PROP = "Item";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDBINQUANTITY_PROP = "BinQuantity";
        public const string FIELDBINCAPACITY_PROP = "BinCapacity";
        public const string FIELDBINTYPE_PROP = "BinType";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDCONSIGNMENT_PROP = "Consignment";
        public const string FIELDCONSIGNMENTOPTION_PROP = "ConsignmentOption";
        public const string FIELDCONSIGNEDQUANTITY_PROP = "ConsignedQuantity";
        public const string FIELDCOUNTTYPE_PROP = "CountType";
        public const string FIELDCRIBSPACEID_PROP = "CribSpaceId";
        public const string FIELDCRITICALPOINT_PROP = "CriticalPoint";
        public const string FIELDDATELASTCOUNT_PROP = "DateLastCount";
        public const string FIELDDATELASTISSUE_PROP = "DateLastIssue";
        public const string FIELDDATELASTRECEIPT_PROP = "DateLastReceipt";
        public const string FIELDEXCESSQUANTITY_PROP = "ExcessQuantity";
        public const string FIELDEXCESSFLOOR_PROP = "ExcessFloor";
        public const string FIELDFIFOTRACKINGOPTION_PROP = "FIFOTrackingOption";
        public const string FIELDFORCEORDER_PROP = "ForceOrder";
        public const string FIELDMAXIMUM_PROP = "Maximum";
        public const string FIELDMINORDER_PROP = "MinOrder";
        public const string FIELDMONTHLYUSAGE_PROP = "MonthlyUsage";
        public const string FIELDONORDER_PROP = "OnOrder";
        public const string FIELDORDERNOWQUANTITY_PROP = "OrderNowQuantity";
        public const string FIELDORDERPOINT_PROP = "OrderPoint";
        public const string FIELDORDERQUANTITY_PROP = "OrderQuantity";
        public const string FIELDSAFETYSTOCK_PROP = "SafetyStock";
        public const string FIELDAVGLEADTIME_PROP = "AvgLeadTime";
        public const string FIELDOVERRIDEAVGLEADTIME_PROP = "OverrideAvgLeadTime";
        public const string FIELDOVERRIDEDEFAULTQTY_PROP = "OverrideDefaultQty";
        public const string FIELDOVERRIDEEXCESSFLOOR_PROP = "OverrideExcessFloor";
        public const string FIELDOVERRIDEISSUEPRICE_PROP = "OverrideIssuePrice";
        public const string FIELDOVERRIDEMAXLEADTIME_PROP = "OverrideMaxLeadTime";
        public const string FIELDOVERRIDEMONTHLYUSAGE_PROP = "OverrideMonthlyUsage";
        public const string FIELDOVERRIDEORDERPOINT_PROP = "OverrideOrderPoint";
        public const string FIELDOVERRIDEORDERQUANTITY_PROP = "OverrideOrderQuantity";
        public const string FIELDOVERRIDESAFETYSTOCK_PROP = "OverrideSafetyStock";
        public const string FIELDOVRALTVENDORNO_PROP = "OvrAltVendorNo";
        public const string FIELDOVRCYCLECOUNTCLASSNO_PROP = "OvrCycleCountClassNo";
        public const string FIELDPENDINGREWORK_PROP = "PendingRework";
        public const string FIELDPRICETYPE_PROP = "PriceType";
        public const string FIELDPRIMARYCRIBBIN_PROP = "PrimaryCribBin";
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDSERIALIZED_PROP = "Serialized";
        public const string FIELDSTATIONAUTOPURCHASE_PROP = "StationAutoPurchase";
        public const string FIELDSTATIONCHECKOUTTIMELIMIT_PROP = "StationCheckOutTimeLimit";
        public const string FIELDSTATIONLOTNO_PROP = "StationLotNo";
        public const string FIELDSTOCKFROMCRIBBIN_PROP = "StockFromCribBin";
        public const string FIELDSTOPISSUE_PROP = "StopIssue";
        public const string FIELDSTOPORDERING_PROP = "StopOrdering";
        public const string FIELDSTORAGESPACE_PROP = "StorageSpace";
        public const string FIELDUSAGETHISMONTH_PROP = "UsageThisMonth";
        public const string FIELDTRANSFERSIN_PROP = "TransfersIn";
        public const string FIELDTRANSFERSOUT_PROP = "TransfersOut";
        public const string FIELDRESERVATIONADDQTY_PROP = "ReservationAddQty";
        public const string FIELDRESERVATIONMINQTY_PROP = "ReservationMinQty";
        public const string FIELDAUTODELETE_PROP = "AutoDelete";
        public const string FIELDISSURPLUS_PROP = "IsSurplus";
        public const string FIELDSENSORCAPACITY_PROP = "SensorCapacity";
        public const string FIELDAPPROXIMATEQUANTITY_PROP = "ApproximateQuantity";

        public const string CribBin = "CRIBBIN";
        public const string Crib = "CRIB";
        public const string Bin = "BIN";
        public const string Item = "ITEM";
        public const string Quantity = "QUANTITY";
        public const string BinQuantity = "BINQUANTITY";
        public const string BinCapacity = "BINCAPACITY";
        public const string BinType = "BINTYPE";
        public const string Comments = "COMMENTS";
        public const string Consignment = "CONSIGNMENT";
        public const string ConsignmentOption = "CONSIGNMENTOPTION";
        public const string ConsignedQuantity = "CONSIGNEDQUANTITY";
        public const string CountType = "COUNTTYPE";
        public const string CribSpaceId = "CRIBSPACEID";
        public const string CriticalPoint = "CRITICALPOINT";
        public const string DateLastCount = "DATELASTCOUNT";
        public const string DateLastIssue = "DATELASTISSUE";
        public const string DateLastReceipt = "DATELASTRECEIPT";
        public const string ExcessQuantity = "EXCESSQUANTITY";
        public const string ExcessFloor = "EXCESSFLOOR";
        public const string FIFOTrackingOption = "FIFOTRACKINGOPTION";
        public const string ForceOrder = "FORCEORDER";
        public const string Maximum = "MAXIMUM";
        public const string MinOrder = "MINORDER";
        public const string MonthlyUsage = "MONTHLYUSAGE";
        public const string OnOrder = "ONORDER";
        public const string OrderNowQuantity = "ORDERNOWQUANTITY";
        public const string OrderPoint = "ORDERPOINT";
        public const string OrderQuantity = "ORDERQUANTITY";
        public const string SafetyStock = "SAFETYSTOCK";
        public const string AvgLeadTime = "AVGLEADTIME";
        public const string OverrideAvgLeadTime = "OVERRIDEAVGLEADTIME";
        public const string OverrideDefaultQty = "OVERRIDEDEFAULTQTY";
        public const string OverrideExcessFloor = "OVERRIDEEXCESSFLOOR";
        public const string OverrideIssuePrice = "OVERRIDEISSUEPRICE";
        public const string OverrideMaxLeadTime = "OVERRIDEMAXLEADTIME";
        public const string OverrideMonthlyUsage = "OVERRIDEMONTHLYUSAGE";
        public const string OverrideOrderPoint = "OVERRIDEORDERPOINT";
        public const string OverrideOrderQuantity = "OVERRIDEORDERQUANTITY";
        public const string OverrideSafetyStock = "OVERRIDESAFETYSTOCK";
        public const string OvrAltVendorNo = "OVRALTVENDORNO";
        public const string OvrCycleCountClassNo = "OVRCYCLECOUNTCLASSNO";
        public const string PendingRework = "PENDINGREWORK";
        public const string PriceType = "PRICETYPE";
        public const string PrimaryCribBin = "PRIMARYCRIBBIN";
        public const string CINo = "CINO";
        public const string Serialized = "SERIALIZED";
        public const string StationAutoPurchase = "STATIONAUTOPURCHASE";
        public const string StationCheckOutTimeLimit = "STATIONCHECKOUTTIMELIMIT";
        public const string StationLotNo = "STATIONLOTNO";
        public const string StockFromCribBin = "STOCKFROMCRIBBIN";
        public const string StopIssue = "STOPISSUE";
        public const string StopOrdering = "STOPORDERING";
        public const string StorageSpace = "STORAGESPACE";
        public const string UsageThisMonth = "USAGETHISMONTH";
        public const string TransfersIn = "TRANSFERSIN";
        public const string TransfersOut = "TRANSFERSOUT";
        public const string ReservationAddQty = "RESERVATIONADDQTY";
        public const string ReservationMinQty = "RESERVATIONMINQTY";
        public const string AutoDelete = "AUTODELETE";
        public const string IsSurplus = "ISSURPLUS";
        public const string SensorCapacity = "SENSORCAPACITY";
        public const string ApproximateQuantity = "APPROXIMATEQUANTITY";
    }
}
