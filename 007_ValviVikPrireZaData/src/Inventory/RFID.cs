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
    /// RFID tag and what it is assigned to (bin, item, serial ID or employee), with where it was last seen.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class RFID : PersistBase<RFID>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region RFIDNo

        /// <summary>
        /// Gets or sets the value for <see cref="RFIDNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.RFIDNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 RFIDNo
        {
            get { return _rFIDNo; }
            set
            {
                if (_rFIDNo != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDRFIDNO_PROP, _rFIDNo, "_rFIDNo");
                    _rFIDNo = value;
                    PropertyHasChanged(RfidSchema.FIELDRFIDNO_PROP);
                }
            }
        }

        #endregion

        #region RFIDMember

        /// <summary>
        /// Gets or sets the value for <see cref="RFIDMember"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.RFIDMember"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("RFID", 0)]
        public String RFIDMember
        {
            get { return _rFIDMember; }
            set
            {
                if (_rFIDMember != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDRFIDMEMBER_PROP, _rFIDMember, "_rFIDMember");
                    _rFIDMember = value;
                    PropertyHasChanged(RfidSchema.FIELDRFIDMEMBER_PROP);
                }
            }
        }

        #endregion

        #region TagType

        /// <summary>
        /// Gets or sets the value for <see cref="TagType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.TagType"/>.
        /// </summary>
        [DataMember]
        public TagTypes TagType
        {
            get { return (TagTypes)_tagType.GetValueOrDefault(); }
            set
            {
                Byte? newValue = (Byte?)(Byte)value;
                if (_tagType != newValue)
                {
                    OnPropertyChanging(RfidSchema.FIELDTAGTYPE_PROP, _tagType, "_tagType");
                    _tagType = newValue;
                    PropertyHasChanged(RfidSchema.FIELDTAGTYPE_PROP);
                }
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets or sets the value for <see cref="Status"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.Status"/>.
        /// </summary>
        [DataMember]
        public Int16? Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDSTATUS_PROP, _status, "_status");
                    _status = value;
                    PropertyHasChanged(RfidSchema.FIELDSTATUS_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 1)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(RfidSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 2)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(RfidSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region SerialID

        /// <summary>
        /// Gets or sets the value for <see cref="SerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.SerialID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Serial ID", 3)]
        public String SerialID
        {
            get { return _serialID; }
            set
            {
                if (_serialID != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDSERIALID_PROP, _serialID, "_serialID");
                    _serialID = value;
                    PropertyHasChanged(RfidSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(RfidSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region LotNo

        /// <summary>
        /// Gets or sets the value for <see cref="LotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.LotNo"/>.
        /// </summary>
        [DataMember]
        public Int32? LotNo
        {
            get { return _lotNo; }
            set
            {
                if (_lotNo != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDLOTNO_PROP, _lotNo, "_lotNo");
                    _lotNo = value;
                    PropertyHasChanged(RfidSchema.FIELDLOTNO_PROP);
                }
            }
        }

        #endregion

        #region LastCrib

        /// <summary>
        /// Gets or sets the value for <see cref="LastCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.LastCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? LastCrib
        {
            get { return _lastCrib; }
            set
            {
                if (_lastCrib != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDLASTCRIB_PROP, _lastCrib, "_lastCrib");
                    _lastCrib = value;
                    PropertyHasChanged(RfidSchema.FIELDLASTCRIB_PROP);
                }
            }
        }

        #endregion

        #region LastEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="LastEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.LastEmployee"/>.
        /// </summary>
        [DataMember]
        public String LastEmployee
        {
            get { return _lastEmployee; }
            set
            {
                if (_lastEmployee != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDLASTEMPLOYEE_PROP, _lastEmployee, "_lastEmployee");
                    _lastEmployee = value;
                    PropertyHasChanged(RfidSchema.FIELDLASTEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region LastTransaction

        /// <summary>
        /// Gets or sets the value for <see cref="LastTransaction"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.LastTransaction"/>.
        /// </summary>
        [DataMember]
        public DateTime? LastTransaction
        {
            get { return _lastTransaction; }
            set
            {
                if (_lastTransaction != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDLASTTRANSACTION_PROP, _lastTransaction, "_lastTransaction");
                    _lastTransaction = value;
                    PropertyHasChanged(RfidSchema.FIELDLASTTRANSACTION_PROP);
                }
            }
        }

        #endregion

        #region OverrideCrib

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RfidSchema.OverrideCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideCrib
        {
            get { return _overrideCrib; }
            set
            {
                if (_overrideCrib != value)
                {
                    OnPropertyChanging(RfidSchema.FIELDOVERRIDECRIB_PROP, _overrideCrib, "_overrideCrib");
                    _overrideCrib = value;
                    PropertyHasChanged(RfidSchema.FIELDOVERRIDECRIB_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _rFIDNo;//: IntegerField;
        private String _rFIDMember;//: StringField;
        private Byte? _tagType;//: ByteField;
        private Int16? _status;//: ShortField;
        private String _cribBin;//: StringField;
        private String _itemNumber;//: StringField;
        private String _serialID;//: StringField;
        private String _employeeID;//: StringField;
        private Int32? _lotNo;//: IntegerField;
        private Int32? _lastCrib;//: IntegerField;
        private String _lastEmployee;//: StringField;
        private DateTime? _lastTransaction;//: AnsiDateTimeField;
        private Int32? _overrideCrib;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _rFIDNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_rFIDNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_rFIDNo":
                        return _rFIDNo;
                    case "_rFIDMember":
                        return _rFIDMember;
                    case "_tagType":
                        return _tagType;
                    case "_status":
                        return _status;
                    case "_cribBin":
                        return _cribBin;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_serialID":
                        return _serialID;
                    case "_employeeID":
                        return _employeeID;
                    case "_lotNo":
                        return _lotNo;
                    case "_lastCrib":
                        return _lastCrib;
                    case "_lastEmployee":
                        return _lastEmployee;
                    case "_lastTransaction":
                        return _lastTransaction;
                    case "_overrideCrib":
                        return _overrideCrib;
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
                    case "_rFIDNo":
                        _rFIDNo = (Int32)value;
                        break;
                    case "_rFIDMember":
                        _rFIDMember = (String)value;
                        break;
                    case "_tagType":
                        _tagType = (Byte?)value;
                        break;
                    case "_status":
                        _status = (Int16?)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_serialID":
                        _serialID = (String)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_lotNo":
                        _lotNo = (Int32?)value;
                        break;
                    case "_lastCrib":
                        _lastCrib = (Int32?)value;
                        break;
                    case "_lastEmployee":
                        _lastEmployee = (String)value;
                        break;
                    case "_lastTransaction":
                        _lastTransaction = (DateTime?)value;
                        break;
                    case "_overrideCrib":
                        _overrideCrib = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public RFID()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="RFID"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table RFID.
    /// </summary>
    public static class RfidSchema
    {
        public const string TableName = "RFID";

        public const string FIELDRFIDNO_PROP = "RFIDNo";
        public const string FIELDRFIDMEMBER_PROP = "RFIDMember";
        public const string FIELDTAGTYPE_PROP = "TagType";
        public const string FIELDSTATUS_PROP = "Status";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDSERIALID_PROP = "SerialID";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDLOTNO_PROP = "LotNo";
        public const string FIELDLASTCRIB_PROP = "LastCrib";
        public const string FIELDLASTEMPLOYEE_PROP = "LastEmployee";
        public const string FIELDLASTTRANSACTION_PROP = "LastTransaction";
        public const string FIELDOVERRIDECRIB_PROP = "OverrideCrib";

        public const string RFIDNo = "RFIDNO";
        public const string RFIDMember = "RFID";
        public const string TagType = "TAGTYPE";
        public const string Status = "STATUS";
        public const string CribBin = "CRIBBIN";
        public const string ItemNumber = "ITEMNUMBER";
        public const string SerialID = "SERIALID";
        public const string EmployeeID = "EMPLOYEEID";
        public const string LotNo = "LOTNO";
        public const string LastCrib = "LASTCRIB";
        public const string LastEmployee = "LASTEMPLOYEE";
        public const string LastTransaction = "LASTTRANSACTION";
        public const string OverrideCrib = "OVERRIDECRIB";
    }
}
