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
    /// One status change of a serial ID: status, date, employee and bin.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SerialStatusHistory : PersistBase<SerialStatusHistory>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region SerialId

        /// <summary>
        /// Gets or sets the value for <see cref="SerialId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.SerialId"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Serial ID", 0)]
        public String SerialId
        {
            get { return _serialId; }
            set
            {
                if (_serialId != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDSERIALID_PROP, _serialId, "_serialId");
                    _serialId = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets or sets the value for <see cref="Status"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.Status"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Status", 1)]
        public Int32? Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDSTATUS_PROP, _status, "_status");
                    _status = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDSTATUS_PROP);
                }
            }
        }

        #endregion

        #region StatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="StatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.StatusDate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Date", 2)]
        public DateTime? StatusDate
        {
            get { return _statusDate; }
            set
            {
                if (_statusDate != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDSTATUSDATE_PROP, _statusDate, "_statusDate");
                    _statusDate = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDSTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region EmployeeId

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.EmployeeId"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Employee", 3)]
        public String EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (_employeeId != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDEMPLOYEEID_PROP, _employeeId, "_employeeId");
                    _employeeId = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.CribBin"/>.
        /// </summary>
        [DataMember]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region ParentId

        /// <summary>
        /// Gets or sets the value for <see cref="ParentId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.ParentId"/>.
        /// </summary>
        [DataMember]
        public String ParentId
        {
            get { return _parentId; }
            set
            {
                if (_parentId != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDPARENTID_PROP, _parentId, "_parentId");
                    _parentId = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDPARENTID_PROP);
                }
            }
        }

        #endregion

        #region SerialIdEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="SerialIdEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.SerialIdEmployee"/>.
        /// </summary>
        [DataMember]
        public String SerialIdEmployee
        {
            get { return _serialIdEmployee; }
            set
            {
                if (_serialIdEmployee != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDSERIALIDEMPLOYEE_PROP, _serialIdEmployee, "_serialIdEmployee");
                    _serialIdEmployee = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDSERIALIDEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region StatusReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="StatusReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusHistorySchema.StatusReasonCode"/>.
        /// </summary>
        [DataMember]
        public String StatusReasonCode
        {
            get { return _statusReasonCode; }
            set
            {
                if (_statusReasonCode != value)
                {
                    OnPropertyChanging(SerialStatusHistorySchema.FIELDSTATUSREASONCODE_PROP, _statusReasonCode, "_statusReasonCode");
                    _statusReasonCode = value;
                    PropertyHasChanged(SerialStatusHistorySchema.FIELDSTATUSREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _serialId;//: StringField;
        private Int32? _status;//: IntegerField;
        private DateTime? _statusDate;//: AnsiDateTimeField;
        private String _employeeId;//: StringField;
        private String _cribBin;//: StringField;
        private String _parentId;//: StringField;
        private String _serialIdEmployee;//: StringField;
        private String _statusReasonCode;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_id";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
                    case "_serialId":
                        return _serialId;
                    case "_status":
                        return _status;
                    case "_statusDate":
                        return _statusDate;
                    case "_employeeId":
                        return _employeeId;
                    case "_cribBin":
                        return _cribBin;
                    case "_parentId":
                        return _parentId;
                    case "_serialIdEmployee":
                        return _serialIdEmployee;
                    case "_statusReasonCode":
                        return _statusReasonCode;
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
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_serialId":
                        _serialId = (String)value;
                        break;
                    case "_status":
                        _status = (Int32?)value;
                        break;
                    case "_statusDate":
                        _statusDate = (DateTime?)value;
                        break;
                    case "_employeeId":
                        _employeeId = (String)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_parentId":
                        _parentId = (String)value;
                        break;
                    case "_serialIdEmployee":
                        _serialIdEmployee = (String)value;
                        break;
                    case "_statusReasonCode":
                        _statusReasonCode = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public SerialStatusHistory()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="SerialStatusHistory"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table SERIALSTATUSHISTORY.
    /// </summary>
    public static class SerialStatusHistorySchema
    {
        public const string TableName = "SERIALSTATUSHISTORY";

        public const string FIELDID_PROP = "Id";
        public const string FIELDSERIALID_PROP = "SerialId";
        public const string FIELDSTATUS_PROP = "Status";
        public const string FIELDSTATUSDATE_PROP = "StatusDate";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeId";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDPARENTID_PROP = "ParentId";
        public const string FIELDSERIALIDEMPLOYEE_PROP = "SerialIdEmployee";
        public const string FIELDSTATUSREASONCODE_PROP = "StatusReasonCode";

        public const string Id = "ID";
        public const string SerialId = "SERIALID";
        public const string Status = "STATUS";
        public const string StatusDate = "STATUSDATE";
        public const string EmployeeId = "EMPLOYEEID";
        public const string CribBin = "CRIBBIN";
        public const string ParentId = "PARENTID";
        public const string SerialIdEmployee = "SERIALIDEMPLOYEE";
        public const string StatusReasonCode = "STATUSREASONCODE";
    }
}
