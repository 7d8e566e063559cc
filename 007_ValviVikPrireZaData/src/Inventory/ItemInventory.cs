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
    /// Count request of a bin (one per bin): when it was asked for, when it is due and what was counted.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ItemInventory : PersistBase<ItemInventory>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.CribBin"/>.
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
                    OnPropertyChanging(ItemInventorySchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.Crib"/>.
        /// </summary>
        [DataMember]
        public Int16? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region BinCount

        /// <summary>
        /// Gets or sets the value for <see cref="BinCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.BinCount"/>.
        /// </summary>
        [DataMember]
        public Int32? BinCount
        {
            get { return _binCount; }
            set
            {
                if (_binCount != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDBINCOUNT_PROP, _binCount, "_binCount");
                    _binCount = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDBINCOUNT_PROP);
                }
            }
        }

        #endregion

        #region BinQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="BinQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.BinQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? BinQuantity
        {
            get { return _binQuantity; }
            set
            {
                if (_binQuantity != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDBINQUANTITY_PROP, _binQuantity, "_binQuantity");
                    _binQuantity = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDBINQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region ExpectedCount

        /// <summary>
        /// Gets or sets the value for <see cref="ExpectedCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.ExpectedCount"/>.
        /// </summary>
        [DataMember]
        public Int32? ExpectedCount
        {
            get { return _expectedCount; }
            set
            {
                if (_expectedCount != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDEXPECTEDCOUNT_PROP, _expectedCount, "_expectedCount");
                    _expectedCount = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDEXPECTEDCOUNT_PROP);
                }
            }
        }

        #endregion

        #region CycleCountSettingsNo

        /// <summary>
        /// Gets or sets the value for <see cref="CycleCountSettingsNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.CycleCountSettingsNo"/>.
        /// </summary>
        [DataMember]
        public Int32? CycleCountSettingsNo
        {
            get { return _cycleCountSettingsNo; }
            set
            {
                if (_cycleCountSettingsNo != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDCYCLECOUNTSETTINGSNO_PROP, _cycleCountSettingsNo, "_cycleCountSettingsNo");
                    _cycleCountSettingsNo = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDCYCLECOUNTSETTINGSNO_PROP);
                }
            }
        }

        #endregion

        #region DateRequested

        /// <summary>
        /// Gets or sets the value for <see cref="DateRequested"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.DateRequested"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateRequested
        {
            get { return _dateRequested; }
            set
            {
                if (_dateRequested != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDDATEREQUESTED_PROP, _dateRequested, "_dateRequested");
                    _dateRequested = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDDATEREQUESTED_PROP);
                }
            }
        }

        #endregion

        #region DateDue

        /// <summary>
        /// Gets or sets the value for <see cref="DateDue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.DateDue"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateDue
        {
            get { return _dateDue; }
            set
            {
                if (_dateDue != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDDATEDUE_PROP, _dateDue, "_dateDue");
                    _dateDue = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDDATEDUE_PROP);
                }
            }
        }

        #endregion

        #region DateCounted

        /// <summary>
        /// Gets or sets the value for <see cref="DateCounted"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.DateCounted"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateCounted
        {
            get { return _dateCounted; }
            set
            {
                if (_dateCounted != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDDATECOUNTED_PROP, _dateCounted, "_dateCounted");
                    _dateCounted = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDDATECOUNTED_PROP);
                }
            }
        }

        #endregion

        #region DateLastCount

        /// <summary>
        /// Gets or sets the value for <see cref="DateLastCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.DateLastCount"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateLastCount
        {
            get { return _dateLastCount; }
            set
            {
                if (_dateLastCount != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDDATELASTCOUNT_PROP, _dateLastCount, "_dateLastCount");
                    _dateLastCount = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDDATELASTCOUNT_PROP);
                }
            }
        }

        #endregion

        #region EmployeeNumber

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemInventorySchema.EmployeeNumber"/>.
        /// </summary>
        [DataMember]
        public String EmployeeNumber
        {
            get { return _employeeNumber; }
            set
            {
                if (_employeeNumber != value)
                {
                    OnPropertyChanging(ItemInventorySchema.FIELDEMPLOYEENUMBER_PROP, _employeeNumber, "_employeeNumber");
                    _employeeNumber = value;
                    PropertyHasChanged(ItemInventorySchema.FIELDEMPLOYEENUMBER_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _cribBin;//: StringField;
        private Int16? _crib;//: ShortField;
        private String _itemNumber;//: StringField;
        private Int32? _binCount;//: IntegerField;
        private Int32? _binQuantity;//: IntegerField;
        private Int32? _expectedCount;//: IntegerField;
        private Int32? _cycleCountSettingsNo;//: IntegerField;
        private DateTime? _dateRequested;//: AnsiDateTimeField;
        private DateTime? _dateDue;//: AnsiDateTimeField;
        private DateTime? _dateCounted;//: AnsiDateTimeField;
        private DateTime? _dateLastCount;//: AnsiDateTimeField;
        private String _employeeNumber;//: StringField;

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
                    case "_itemNumber":
                        return _itemNumber;
                    case "_binCount":
                        return _binCount;
                    case "_binQuantity":
                        return _binQuantity;
                    case "_expectedCount":
                        return _expectedCount;
                    case "_cycleCountSettingsNo":
                        return _cycleCountSettingsNo;
                    case "_dateRequested":
                        return _dateRequested;
                    case "_dateDue":
                        return _dateDue;
                    case "_dateCounted":
                        return _dateCounted;
                    case "_dateLastCount":
                        return _dateLastCount;
                    case "_employeeNumber":
                        return _employeeNumber;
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
                        _crib = (Int16?)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_binCount":
                        _binCount = (Int32?)value;
                        break;
                    case "_binQuantity":
                        _binQuantity = (Int32?)value;
                        break;
                    case "_expectedCount":
                        _expectedCount = (Int32?)value;
                        break;
                    case "_cycleCountSettingsNo":
                        _cycleCountSettingsNo = (Int32?)value;
                        break;
                    case "_dateRequested":
                        _dateRequested = (DateTime?)value;
                        break;
                    case "_dateDue":
                        _dateDue = (DateTime?)value;
                        break;
                    case "_dateCounted":
                        _dateCounted = (DateTime?)value;
                        break;
                    case "_dateLastCount":
                        _dateLastCount = (DateTime?)value;
                        break;
                    case "_employeeNumber":
                        _employeeNumber = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ItemInventory()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ItemInventory"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMINVENTORY.
    /// </summary>
    public static class ItemInventorySchema
    {
        public const string TableName = "ITEMINVENTORY";

        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDBINCOUNT_PROP = "BinCount";
        public const string FIELDBINQUANTITY_PROP = "BinQuantity";
        public const string FIELDEXPECTEDCOUNT_PROP = "ExpectedCount";
        public const string FIELDCYCLECOUNTSETTINGSNO_PROP = "CycleCountSettingsNo";
        public const string FIELDDATEREQUESTED_PROP = "DateRequested";
        public const string FIELDDATEDUE_PROP = "DateDue";
        public const string FIELDDATECOUNTED_PROP = "DateCounted";
        public const string FIELDDATELASTCOUNT_PROP = "DateLastCount";
        public const string FIELDEMPLOYEENUMBER_PROP = "EmployeeNumber";

        public const string CribBin = "CRIBBIN";
        public const string Crib = "CRIB";
        public const string ItemNumber = "ITEMNUMBER";
        public const string BinCount = "BINCOUNT";
        public const string BinQuantity = "BINQUANTITY";
        public const string ExpectedCount = "EXPECTEDCOUNT";
        public const string CycleCountSettingsNo = "CYCLECOUNTSETTINGSNO";
        public const string DateRequested = "DATEREQUESTED";
        public const string DateDue = "DATEDUE";
        public const string DateCounted = "DATECOUNTED";
        public const string DateLastCount = "DATELASTCOUNT";
        public const string EmployeeNumber = "EMPLOYEENUMBER";
    }
}
