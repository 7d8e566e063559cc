using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// One entry of the event log: when, what type, the action and key it concerns, its message, and the computer, program and user that wrote it.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EventLog : PersistBase<EventLog>,
        WelsaZa.IObjectHelper
    {
        #region LogNo

        /// <summary>
        /// Gets or sets the value for <see cref="LogNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.LogNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 LogNo
        {
            get { return _logNo; }
            set
            {
                if (_logNo != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDLOGNO_PROP, _logNo, "_logNo");
                    _logNo = value;
                    PropertyHasChanged(EventLogSchema.FIELDLOGNO_PROP);
                }
            }
        }

        #endregion

        #region EventLogDate

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? EventLogDate
        {
            get { return _eventLogDate; }
            set
            {
                if (_eventLogDate != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGDATE_PROP, _eventLogDate, "_eventLogDate");
                    _eventLogDate = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGDATE_PROP);
                }
            }
        }

        #endregion

        #region EventLogType

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogType"/>.
        /// </summary>
        [DataMember]
        public Int32? EventLogType
        {
            get { return _eventLogType; }
            set
            {
                if (_eventLogType != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGTYPE_PROP, _eventLogType, "_eventLogType");
                    _eventLogType = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGTYPE_PROP);
                }
            }
        }

        #endregion

        #region EventLogAction

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogAction"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogAction"/>.
        /// </summary>
        [DataMember]
        public String EventLogAction
        {
            get { return _eventLogAction; }
            set
            {
                if (_eventLogAction != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGACTION_PROP, _eventLogAction, "_eventLogAction");
                    _eventLogAction = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGACTION_PROP);
                }
            }
        }

        #endregion

        #region EventLogKey

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogKey"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogKey"/>.
        /// </summary>
        [DataMember]
        public String EventLogKey
        {
            get { return _eventLogKey; }
            set
            {
                if (_eventLogKey != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGKEY_PROP, _eventLogKey, "_eventLogKey");
                    _eventLogKey = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGKEY_PROP);
                }
            }
        }

        #endregion

        #region EventLogMessage

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogMessage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogMessage"/>.
        /// </summary>
        [DataMember]
        public String EventLogMessage
        {
            get { return _eventLogMessage; }
            set
            {
                if (_eventLogMessage != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGMESSAGE_PROP, _eventLogMessage, "_eventLogMessage");
                    _eventLogMessage = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGMESSAGE_PROP);
                }
            }
        }

        #endregion

        #region EventLogComputerName

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogComputerName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogComputerName"/>.
        /// </summary>
        [DataMember]
        public String EventLogComputerName
        {
            get { return _eventLogComputerName; }
            set
            {
                if (_eventLogComputerName != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGCOMPUTERNAME_PROP, _eventLogComputerName, "_eventLogComputerName");
                    _eventLogComputerName = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGCOMPUTERNAME_PROP);
                }
            }
        }

        #endregion

        #region EventLogProgramName

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogProgramName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogProgramName"/>.
        /// </summary>
        [DataMember]
        public String EventLogProgramName
        {
            get { return _eventLogProgramName; }
            set
            {
                if (_eventLogProgramName != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGPROGRAMNAME_PROP, _eventLogProgramName, "_eventLogProgramName");
                    _eventLogProgramName = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGPROGRAMNAME_PROP);
                }
            }
        }

        #endregion

        #region EventLogUserID

        /// <summary>
        /// Gets or sets the value for <see cref="EventLogUserID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EventLogSchema.EventLogUserID"/>.
        /// </summary>
        [DataMember]
        public String EventLogUserID
        {
            get { return _eventLogUserID; }
            set
            {
                if (_eventLogUserID != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGUSERID_PROP, _eventLogUserID, "_eventLogUserID");
                    _eventLogUserID = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGUSERID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _logNo;
        private DateTime? _eventLogDate;
        private Int32? _eventLogType;
        private String _eventLogAction;
        private String _eventLogKey;
        private String _eventLogMessage;
        private String _eventLogComputerName;
        private String _eventLogProgramName;
        private String _eventLogUserID;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _logNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_logNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_logNo":
                        return _logNo;
                    case "_eventLogDate":
                        return _eventLogDate;
                    case "_eventLogType":
                        return _eventLogType;
                    case "_eventLogAction":
                        return _eventLogAction;
                    case "_eventLogKey":
                        return _eventLogKey;
                    case "_eventLogMessage":
                        return _eventLogMessage;
                    case "_eventLogComputerName":
                        return _eventLogComputerName;
                    case "_eventLogProgramName":
                        return _eventLogProgramName;
                    case "_eventLogUserID":
                        return _eventLogUserID;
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
                    case "_logNo":
                        _logNo = (Int32)value;
                        break;
                    case "_eventLogDate":
                        _eventLogDate = (DateTime?)value;
                        break;
                    case "_eventLogType":
                        _eventLogType = (Int32?)value;
                        break;
                    case "_eventLogAction":
                        _eventLogAction = (String)value;
                        break;
                    case "_eventLogKey":
                        _eventLogKey = (String)value;
                        break;
                    case "_eventLogMessage":
                        _eventLogMessage = (String)value;
                        break;
                    case "_eventLogComputerName":
                        _eventLogComputerName = (String)value;
                        break;
                    case "_eventLogProgramName":
                        _eventLogProgramName = (String)value;
                        break;
                    case "_eventLogUserID":
                        _eventLogUserID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public EventLog()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EventLog"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class EventLogSchema
    {
        public const string FIELDLOGNO_PROP = "LogNo";
        public const string FIELDEVENTLOGDATE_PROP = "EventLogDate";
        public const string FIELDEVENTLOGTYPE_PROP = "EventLogType";
        public const string FIELDEVENTLOGACTION_PROP = "EventLogAction";
        public const string FIELDEVENTLOGKEY_PROP = "EventLogKey";
        public const string FIELDEVENTLOGMESSAGE_PROP = "EventLogMessage";
        public const string FIELDEVENTLOGCOMPUTERNAME_PROP = "EventLogComputerName";
        public const string FIELDEVENTLOGPROGRAMNAME_PROP = "EventLogProgramName";
        public const string FIELDEVENTLOGUSERID_PROP = "EventLogUserID";
        public const string LogNo = "LOGNO";
        public const string EventLogDate = "EVENTLOGDATE";
        public const string EventLogType = "EVENTLOGTYPE";
        public const string EventLogAction = "EVENTLOGACTION";
        public const string EventLogKey = "EVENTLOGKEY";
        public const string EventLogMessage = "EVENTLOGMESSAGE";
        public const string EventLogComputerName = "EVENTLOGCOMPUTERNAME";
        public const string EventLogProgramName = "EVENTLOGPROGRAMNAME";
        public const string EventLogUserID = "EVENTLOGUSERID";
    }
}
