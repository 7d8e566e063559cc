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
    /// One serialized unit of an item: where it is (CribBin, HomeCrib), who has it, its status and its gauge data.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ItemSerial : RetrieveBase<ItemSerial>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region SerialID

        /// <summary>
        /// Gets or sets the value for <see cref="SerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.SerialID"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Serial ID", 0)]
        public String SerialID
        {
            get { return _serialID; }
            set
            {
                if (_serialID != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSERIALID_PROP, _serialID, "_serialID");
                    _serialID = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 1)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 2)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region HomeCrib

        /// <summary>
        /// Gets or sets the value for <see cref="HomeCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.HomeCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? HomeCrib
        {
            get { return _homeCrib; }
            set
            {
                if (_homeCrib != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDHOMECRIB_PROP, _homeCrib, "_homeCrib");
                    _homeCrib = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDHOMECRIB_PROP);
                }
            }
        }

        #endregion

        #region SerialIDEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="SerialIDEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.SerialIDEmployee"/>.
        /// </summary>
        [DataMember]
        public String SerialIDEmployee
        {
            get { return _serialIDEmployee; }
            set
            {
                if (_serialIDEmployee != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSERIALIDEMPLOYEE_PROP, _serialIDEmployee, "_serialIDEmployee");
                    _serialIDEmployee = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSERIALIDEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region SerialNumber

        /// <summary>
        /// Gets or sets the value for <see cref="SerialNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.SerialNumber"/>.
        /// </summary>
        [DataMember]
        public String SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                if (_serialNumber != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSERIALNUMBER_PROP, _serialNumber, "_serialNumber");
                    _serialNumber = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSERIALNUMBER_PROP);
                }
            }
        }

        #endregion

        #region AltScanCode

        /// <summary>
        /// Gets or sets the value for <see cref="AltScanCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.AltScanCode"/>.
        /// </summary>
        [DataMember]
        public String AltScanCode
        {
            get { return _altScanCode; }
            set
            {
                if (_altScanCode != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDALTSCANCODE_PROP, _altScanCode, "_altScanCode");
                    _altScanCode = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDALTSCANCODE_PROP);
                }
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets or sets the value for <see cref="Status"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.Status"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Status", 3)]
        public Int32? Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSTATUS_PROP, _status, "_status");
                    _status = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSTATUS_PROP);
                }
            }
        }

        #endregion

        #region StatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="StatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.StatusDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? StatusDate
        {
            get { return _statusDate; }
            set
            {
                if (_statusDate != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSTATUSDATE_PROP, _statusDate, "_statusDate");
                    _statusDate = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region StatusReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="StatusReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.StatusReasonCode"/>.
        /// </summary>
        [DataMember]
        public String StatusReasonCode
        {
            get { return _statusReasonCode; }
            set
            {
                if (_statusReasonCode != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSTATUSREASONCODE_PROP, _statusReasonCode, "_statusReasonCode");
                    _statusReasonCode = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSTATUSREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region AssemblyStatus

        /// <summary>
        /// Gets or sets the value for <see cref="AssemblyStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.AssemblyStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? AssemblyStatus
        {
            get { return _assemblyStatus; }
            set
            {
                if (_assemblyStatus != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDASSEMBLYSTATUS_PROP, _assemblyStatus, "_assemblyStatus");
                    _assemblyStatus = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDASSEMBLYSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ParentID

        /// <summary>
        /// Gets or sets the value for <see cref="ParentID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.ParentID"/>.
        /// </summary>
        [DataMember]
        public String ParentID
        {
            get { return _parentID; }
            set
            {
                if (_parentID != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDPARENTID_PROP, _parentID, "_parentID");
                    _parentID = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDPARENTID_PROP);
                }
            }
        }

        #endregion

        #region Sequence

        /// <summary>
        /// Gets or sets the value for <see cref="Sequence"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.Sequence"/>.
        /// </summary>
        [DataMember]
        public Int16? Sequence
        {
            get { return _sequence; }
            set
            {
                if (_sequence != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDSEQUENCE_PROP, _sequence, "_sequence");
                    _sequence = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDSEQUENCE_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region DateInService

        /// <summary>
        /// Gets or sets the value for <see cref="DateInService"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.DateInService"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateInService
        {
            get { return _dateInService; }
            set
            {
                if (_dateInService != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDDATEINSERVICE_PROP, _dateInService, "_dateInService");
                    _dateInService = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDDATEINSERVICE_PROP);
                }
            }
        }

        #endregion

        #region DateLastCount

        /// <summary>
        /// Gets or sets the value for <see cref="DateLastCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.DateLastCount"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateLastCount
        {
            get { return _dateLastCount; }
            set
            {
                if (_dateLastCount != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDDATELASTCOUNT_PROP, _dateLastCount, "_dateLastCount");
                    _dateLastCount = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDDATELASTCOUNT_PROP);
                }
            }
        }

        #endregion

        #region DateLastIssue

        /// <summary>
        /// Gets or sets the value for <see cref="DateLastIssue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.DateLastIssue"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateLastIssue
        {
            get { return _dateLastIssue; }
            set
            {
                if (_dateLastIssue != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDDATELASTISSUE_PROP, _dateLastIssue, "_dateLastIssue");
                    _dateLastIssue = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDDATELASTISSUE_PROP);
                }
            }
        }

        #endregion

        #region ExpirationDate

        /// <summary>
        /// Gets or sets the value for <see cref="ExpirationDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.ExpirationDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? ExpirationDate
        {
            get { return _expirationDate; }
            set
            {
                if (_expirationDate != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDEXPIRATIONDATE_PROP, _expirationDate, "_expirationDate");
                    _expirationDate = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDEXPIRATIONDATE_PROP);
                }
            }
        }

        #endregion

        #region ItemSerialCost

        /// <summary>
        /// Gets or sets the value for <see cref="ItemSerialCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.ItemSerialCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? ItemSerialCost
        {
            get { return _itemSerialCost; }
            set
            {
                if (_itemSerialCost != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDITEMSERIALCOST_PROP, _itemSerialCost, "_itemSerialCost");
                    _itemSerialCost = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDITEMSERIALCOST_PROP);
                }
            }
        }

        #endregion

        #region Locked

        /// <summary>
        /// Gets or sets the value for <see cref="Locked"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.Locked"/>.
        /// </summary>
        [DataMember]
        public Int32? Locked
        {
            get { return _locked; }
            set
            {
                if (_locked != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDLOCKED_PROP, _locked, "_locked");
                    _locked = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDLOCKED_PROP);
                }
            }
        }

        #endregion

        #region LotNo

        /// <summary>
        /// Gets or sets the value for <see cref="LotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.LotNo"/>.
        /// </summary>
        [DataMember]
        public Int32? LotNo
        {
            get { return _lotNo; }
            set
            {
                if (_lotNo != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDLOTNO_PROP, _lotNo, "_lotNo");
                    _lotNo = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDLOTNO_PROP);
                }
            }
        }

        #endregion

        #region Manufacturer

        /// <summary>
        /// Gets or sets the value for <see cref="Manufacturer"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.Manufacturer"/>.
        /// </summary>
        [DataMember]
        public String Manufacturer
        {
            get { return _manufacturer; }
            set
            {
                if (_manufacturer != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDMANUFACTURER_PROP, _manufacturer, "_manufacturer");
                    _manufacturer = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDMANUFACTURER_PROP);
                }
            }
        }

        #endregion

        #region MfrNumber

        /// <summary>
        /// Gets or sets the value for <see cref="MfrNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.MfrNumber"/>.
        /// </summary>
        [DataMember]
        public String MfrNumber
        {
            get { return _mfrNumber; }
            set
            {
                if (_mfrNumber != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDMFRNUMBER_PROP, _mfrNumber, "_mfrNumber");
                    _mfrNumber = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDMFRNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ReturnOption

        /// <summary>
        /// Gets or sets the value for <see cref="ReturnOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.ReturnOption"/>.
        /// </summary>
        [DataMember]
        public Byte? ReturnOption
        {
            get { return _returnOption; }
            set
            {
                if (_returnOption != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDRETURNOPTION_PROP, _returnOption, "_returnOption");
                    _returnOption = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDRETURNOPTION_PROP);
                }
            }
        }

        #endregion

        #region RepairCalCycle

        /// <summary>
        /// Gets or sets the value for <see cref="RepairCalCycle"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.RepairCalCycle"/>.
        /// </summary>
        [DataMember]
        public Int16? RepairCalCycle
        {
            get { return _repairCalCycle; }
            set
            {
                if (_repairCalCycle != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDREPAIRCALCYCLE_PROP, _repairCalCycle, "_repairCalCycle");
                    _repairCalCycle = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDREPAIRCALCYCLE_PROP);
                }
            }
        }

        #endregion

        #region RunUnits

        /// <summary>
        /// Gets or sets the value for <see cref="RunUnits"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.RunUnits"/>.
        /// </summary>
        [DataMember]
        public Int32? RunUnits
        {
            get { return _runUnits; }
            set
            {
                if (_runUnits != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDRUNUNITS_PROP, _runUnits, "_runUnits");
                    _runUnits = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDRUNUNITS_PROP);
                }
            }
        }

        #endregion

        #region UsageSinceLastCertify

        /// <summary>
        /// Gets or sets the value for <see cref="UsageSinceLastCertify"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemSerialSchema.UsageSinceLastCertify"/>.
        /// </summary>
        [DataMember]
        public Int32? UsageSinceLastCertify
        {
            get { return _usageSinceLastCertify; }
            set
            {
                if (_usageSinceLastCertify != value)
                {
                    OnPropertyChanging(ItemSerialSchema.FIELDUSAGESINCELASTCERTIFY_PROP, _usageSinceLastCertify, "_usageSinceLastCertify");
                    _usageSinceLastCertify = value;
                    PropertyHasChanged(ItemSerialSchema.FIELDUSAGESINCELASTCERTIFY_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _serialID;//: StringField;
        private String _itemNumber;//: StringField;
        private String _cribBin;//: StringField;
        private Int32? _homeCrib;//: IntegerField;
        private String _serialIDEmployee;//: StringField;
        private String _serialNumber;//: StringField;
        private String _altScanCode;//: StringField;
        private Int32? _status;//: IntegerField;
        private DateTime? _statusDate;//: AnsiDateTimeField;
        private String _statusReasonCode;//: StringField;
        private Byte? _assemblyStatus;//: ByteField;
        private String _parentID;//: StringField;
        private Int16? _sequence;//: ShortField;
        private String _comments;//: StringField;
        private DateTime? _dateInService;//: AnsiDateTimeField;
        private DateTime? _dateLastCount;//: AnsiDateTimeField;
        private DateTime? _dateLastIssue;//: AnsiDateTimeField;
        private DateTime? _expirationDate;//: AnsiDateTimeField;
        private Decimal? _itemSerialCost;//: DecimalField;
        private Int32? _locked;//: IntegerField;
        private Int32? _lotNo;//: IntegerField;
        private String _manufacturer;//: StringField;
        private String _mfrNumber;//: StringField;
        private Byte? _returnOption;//: ByteField;
        private Int16? _repairCalCycle;//: ShortField;
        private Int32? _runUnits;//: IntegerField;
        private Int32? _usageSinceLastCertify;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _serialID;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_serialID";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_serialID":
                        return _serialID;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_cribBin":
                        return _cribBin;
                    case "_homeCrib":
                        return _homeCrib;
                    case "_serialIDEmployee":
                        return _serialIDEmployee;
                    case "_serialNumber":
                        return _serialNumber;
                    case "_altScanCode":
                        return _altScanCode;
                    case "_status":
                        return _status;
                    case "_statusDate":
                        return _statusDate;
                    case "_statusReasonCode":
                        return _statusReasonCode;
                    case "_assemblyStatus":
                        return _assemblyStatus;
                    case "_parentID":
                        return _parentID;
                    case "_sequence":
                        return _sequence;
                    case "_comments":
                        return _comments;
                    case "_dateInService":
                        return _dateInService;
                    case "_dateLastCount":
                        return _dateLastCount;
                    case "_dateLastIssue":
                        return _dateLastIssue;
                    case "_expirationDate":
                        return _expirationDate;
                    case "_itemSerialCost":
                        return _itemSerialCost;
                    case "_locked":
                        return _locked;
                    case "_lotNo":
                        return _lotNo;
                    case "_manufacturer":
                        return _manufacturer;
                    case "_mfrNumber":
                        return _mfrNumber;
                    case "_returnOption":
                        return _returnOption;
                    case "_repairCalCycle":
                        return _repairCalCycle;
                    case "_runUnits":
                        return _runUnits;
                    case "_usageSinceLastCertify":
                        return _usageSinceLastCertify;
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
                    case "_serialID":
                        _serialID = (String)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_homeCrib":
                        _homeCrib = (Int32?)value;
                        break;
                    case "_serialIDEmployee":
                        _serialIDEmployee = (String)value;
                        break;
                    case "_serialNumber":
                        _serialNumber = (String)value;
                        break;
                    case "_altScanCode":
                        _altScanCode = (String)value;
                        break;
                    case "_status":
                        _status = (Int32?)value;
                        break;
                    case "_statusDate":
                        _statusDate = (DateTime?)value;
                        break;
                    case "_statusReasonCode":
                        _statusReasonCode = (String)value;
                        break;
                    case "_assemblyStatus":
                        _assemblyStatus = (Byte?)value;
                        break;
                    case "_parentID":
                        _parentID = (String)value;
                        break;
                    case "_sequence":
                        _sequence = (Int16?)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_dateInService":
                        _dateInService = (DateTime?)value;
                        break;
                    case "_dateLastCount":
                        _dateLastCount = (DateTime?)value;
                        break;
                    case "_dateLastIssue":
                        _dateLastIssue = (DateTime?)value;
                        break;
                    case "_expirationDate":
                        _expirationDate = (DateTime?)value;
                        break;
                    case "_itemSerialCost":
                        _itemSerialCost = (Decimal?)value;
                        break;
                    case "_locked":
                        _locked = (Int32?)value;
                        break;
                    case "_lotNo":
                        _lotNo = (Int32?)value;
                        break;
                    case "_manufacturer":
                        _manufacturer = (String)value;
                        break;
                    case "_mfrNumber":
                        _mfrNumber = (String)value;
                        break;
                    case "_returnOption":
                        _returnOption = (Byte?)value;
                        break;
                    case "_repairCalCycle":
                        _repairCalCycle = (Int16?)value;
                        break;
                    case "_runUnits":
                        _runUnits = (Int32?)value;
                        break;
                    case "_usageSinceLastCertify":
                        _usageSinceLastCertify = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ItemSerial()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ItemSerial"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMSERIAL.
    /// </summary>
    public static class ItemSerialSchema
    {
        public const string TableName = "ITEMSERIAL";

        public const string FIELDSERIALID_PROP = "SerialID";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDHOMECRIB_PROP = "HomeCrib";
        public const string FIELDSERIALIDEMPLOYEE_PROP = "SerialIDEmployee";
        public const string FIELDSERIALNUMBER_PROP = "SerialNumber";
        public const string FIELDALTSCANCODE_PROP = "AltScanCode";
        public const string FIELDSTATUS_PROP = "Status";
        public const string FIELDSTATUSDATE_PROP = "StatusDate";
        public const string FIELDSTATUSREASONCODE_PROP = "StatusReasonCode";
        public const string FIELDASSEMBLYSTATUS_PROP = "AssemblyStatus";
        public const string FIELDPARENTID_PROP = "ParentID";
        public const string FIELDSEQUENCE_PROP = "Sequence";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDDATEINSERVICE_PROP = "DateInService";
        public const string FIELDDATELASTCOUNT_PROP = "DateLastCount";
        public const string FIELDDATELASTISSUE_PROP = "DateLastIssue";
        public const string FIELDEXPIRATIONDATE_PROP = "ExpirationDate";
        public const string FIELDITEMSERIALCOST_PROP = "ItemSerialCost";
        public const string FIELDLOCKED_PROP = "Locked";
        public const string FIELDLOTNO_PROP = "LotNo";
        public const string FIELDMANUFACTURER_PROP = "Manufacturer";
        public const string FIELDMFRNUMBER_PROP = "MfrNumber";
        public const string FIELDRETURNOPTION_PROP = "ReturnOption";
        public const string FIELDREPAIRCALCYCLE_PROP = "RepairCalCycle";
        public const string FIELDRUNUNITS_PROP = "RunUnits";
        public const string FIELDUSAGESINCELASTCERTIFY_PROP = "UsageSinceLastCertify";

        public const string SerialID = "SERIALID";
        public const string ItemNumber = "ITEMNUMBER";
        public const string CribBin = "CRIBBIN";
        public const string HomeCrib = "HOMECRIB";
        public const string SerialIDEmployee = "SERIALIDEMPLOYEE";
        public const string SerialNumber = "SERIALNUMBER";
        public const string AltScanCode = "ALTSCANCODE";
        public const string Status = "STATUS";
        public const string StatusDate = "STATUSDATE";
        public const string StatusReasonCode = "STATUSREASONCODE";
        public const string AssemblyStatus = "ASSEMBLYSTATUS";
        public const string ParentID = "PARENTID";
        public const string Sequence = "SEQUENCE";
        public const string Comments = "COMMENTS";
        public const string DateInService = "DATEINSERVICE";
        public const string DateLastCount = "DATELASTCOUNT";
        public const string DateLastIssue = "DATELASTISSUE";
        public const string ExpirationDate = "EXPIRATIONDATE";
        public const string ItemSerialCost = "ITEMSERIALCOST";
        public const string Locked = "LOCKED";
        public const string LotNo = "LOTNO";
        public const string Manufacturer = "MANUFACTURER";
        public const string MfrNumber = "MFRNUMBER";
        public const string ReturnOption = "RETURNOPTION";
        public const string RepairCalCycle = "REPAIRCALCYCLE";
        public const string RunUnits = "RUNUNITS";
        public const string UsageSinceLastCertify = "USAGESINCELASTCERTIFY";
    }
}
