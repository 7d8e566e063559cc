using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A status change of a request or request line: when, by whom, and to whom it was routed.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class RequestStatusHistory : PersistBase<RequestStatusHistory>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// The name of the employee who made the change.
        /// </summary>
        [Browsable(false)]
        public string ReqStatEmployeeName
        {
            get { return EmployeeName(ReqStatEmployeeID); }
        }

        /// <summary>
        /// The name of the employee the request was routed to.
        /// </summary>
        [Browsable(false)]
        public string ReqStatAssignedToName
        {
            get { return EmployeeName(ReqStatAssignedToID); }
        }

        private static string EmployeeName(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            EMPLOYEE e = EMPLOYEE.Get(id);
            return e == null ? null : e.Name;
        }

        #region ReqStatHistoryNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqStatHistoryNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqStatHistoryNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ReqStatHistoryNo
        {
            get { return _reqStatHistoryNo; }
            set
            {
                if (_reqStatHistoryNo != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQSTATHISTORYNO_PROP, _reqStatHistoryNo, "_reqStatHistoryNo");
                    _reqStatHistoryNo = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQSTATHISTORYNO_PROP);
                }
            }
        }

        #endregion

        #region ReqNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReqNo
        {
            get { return _reqNo; }
            set
            {
                if (_reqNo != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQNO_PROP, _reqNo, "_reqNo");
                    _reqNo = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQNO_PROP);
                }
            }
        }

        #endregion

        #region ReqDetNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqDetNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReqDetNo
        {
            get { return _reqDetNo; }
            set
            {
                if (_reqDetNo != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQDETNO_PROP, _reqDetNo, "_reqDetNo");
                    _reqDetNo = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQDETNO_PROP);
                }
            }
        }

        #endregion

        #region ReqStatusNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqStatusNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqStatusNo"/>.
        /// </summary>
        [DataMember]
        public Byte? ReqStatusNo
        {
            get { return _reqStatusNo; }
            set
            {
                if (_reqStatusNo != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQSTATUSNO_PROP, _reqStatusNo, "_reqStatusNo");
                    _reqStatusNo = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQSTATUSNO_PROP);
                }
            }
        }

        #endregion

        #region ReqDetStatusNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetStatusNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqDetStatusNo"/>.
        /// </summary>
        [DataMember]
        public Byte? ReqDetStatusNo
        {
            get { return _reqDetStatusNo; }
            set
            {
                if (_reqDetStatusNo != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQDETSTATUSNO_PROP, _reqDetStatusNo, "_reqDetStatusNo");
                    _reqDetStatusNo = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQDETSTATUSNO_PROP);
                }
            }
        }

        #endregion

        #region ReqStatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="ReqStatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqStatusDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? ReqStatusDate
        {
            get { return _reqStatusDate; }
            set
            {
                if (_reqStatusDate != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQSTATUSDATE_PROP, _reqStatusDate, "_reqStatusDate");
                    _reqStatusDate = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQSTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region ReqStatEmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="ReqStatEmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqStatEmployeeID"/>.
        /// </summary>
        [DataMember]
        public String ReqStatEmployeeID
        {
            get { return _reqStatEmployeeID; }
            set
            {
                if (_reqStatEmployeeID != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQSTATEMPLOYEEID_PROP, _reqStatEmployeeID, "_reqStatEmployeeID");
                    _reqStatEmployeeID = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQSTATEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region ReqStatAssignedToID

        /// <summary>
        /// Gets or sets the value for <see cref="ReqStatAssignedToID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.RequestStatusHistorySchema.ReqStatAssignedToID"/>.
        /// </summary>
        [DataMember]
        public String ReqStatAssignedToID
        {
            get { return _reqStatAssignedToID; }
            set
            {
                if (_reqStatAssignedToID != value)
                {
                    OnPropertyChanging(RequestStatusHistorySchema.FIELDREQSTATASSIGNEDTOID_PROP, _reqStatAssignedToID, "_reqStatAssignedToID");
                    _reqStatAssignedToID = value;
                    PropertyHasChanged(RequestStatusHistorySchema.FIELDREQSTATASSIGNEDTOID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _reqStatHistoryNo;//: IntegerField;
        private Int32? _reqNo;//: IntegerField;
        private Int32? _reqDetNo;//: IntegerField;
        private Byte? _reqStatusNo;//: ByteField;
        private Byte? _reqDetStatusNo;//: ByteField;
        private DateTime? _reqStatusDate;//: AnsiDateTimeField;
        private String _reqStatEmployeeID;//: StringField;
        private String _reqStatAssignedToID;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _reqStatHistoryNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_reqStatHistoryNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reqStatHistoryNo":
                        return _reqStatHistoryNo;
                    case "_reqNo":
                        return _reqNo;
                    case "_reqDetNo":
                        return _reqDetNo;
                    case "_reqStatusNo":
                        return _reqStatusNo;
                    case "_reqDetStatusNo":
                        return _reqDetStatusNo;
                    case "_reqStatusDate":
                        return _reqStatusDate;
                    case "_reqStatEmployeeID":
                        return _reqStatEmployeeID;
                    case "_reqStatAssignedToID":
                        return _reqStatAssignedToID;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_reqStatHistoryNo":
                        _reqStatHistoryNo = Convert.ToInt32(value);
                        break;
                    case "_reqNo":
                        _reqNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reqDetNo":
                        _reqDetNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reqStatusNo":
                        _reqStatusNo = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_reqDetStatusNo":
                        _reqDetStatusNo = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_reqStatusDate":
                        _reqStatusDate = (DateTime?)value;
                        break;
                    case "_reqStatEmployeeID":
                        _reqStatEmployeeID = (String)value;
                        break;
                    case "_reqStatAssignedToID":
                        _reqStatAssignedToID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public RequestStatusHistory()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="RequestStatusHistory"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class RequestStatusHistorySchema
    {
        public const string FIELDREQSTATHISTORYNO_PROP = "ReqStatHistoryNo";
        public const string FIELDREQNO_PROP = "ReqNo";
        public const string FIELDREQDETNO_PROP = "ReqDetNo";
        public const string FIELDREQSTATUSNO_PROP = "ReqStatusNo";
        public const string FIELDREQDETSTATUSNO_PROP = "ReqDetStatusNo";
        public const string FIELDREQSTATUSDATE_PROP = "ReqStatusDate";
        public const string FIELDREQSTATEMPLOYEEID_PROP = "ReqStatEmployeeID";
        public const string FIELDREQSTATASSIGNEDTOID_PROP = "ReqStatAssignedToID";
    }
}
