/*
 * Builds and persists event log entries (EVENTLOG rows). Each persistent field has a property that
 * raises change notifications through the base class, keyed by the EventLogSchema names. Create
 * fills a new, unsaved entry from the message format and its arguments and from the runtime
 * context: the time, machine name, app domain name and the CSLA principal's name. Text is cut to
 * the column lengths. The LogAnEvent overloads and LogAnEventWithUserX build an entry with Create
 * and save it at once, without returning it. EventLogTypes gives the numbers stored in the type
 * column.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// An entry of the event log (EVENTLOG): what happened, of which type, to which key, where and by whom.
    /// </summary>
    [Serializable()]
    [DataContract]
    public partial class EventLog : PersistBase<EventLog>,
        WelsaZa.IObjectHelper
    {
        [DataMember]
        public Int32 LogNo
        {
            get { return _logNo; }
            set
            {
                // The setter only does work when the value differs, so assigning the current value
                // raises no change notification.
                if (_logNo != value)
                {
                    // OnPropertyChanging must run before the assignment because it is passed the
                    // old value in _logNo; after the write it would receive the new one.
                    OnPropertyChanging(EventLogSchema.FIELDLOGNO_PROP, _logNo, "_logNo");
                    _logNo = value;
                    PropertyHasChanged(EventLogSchema.FIELDLOGNO_PROP);
                }
            }
        }

        [DataMember]
        public DateTime? EventLogDate
        {
            get { return _eventLogDate; }
            set
            {
                // With a nullable DateTime, != is lifted: null versus a date counts as a change,
                // and two nulls compare equal, so they raise nothing.
                if (_eventLogDate != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGDATE_PROP, _eventLogDate, "_eventLogDate");
                    _eventLogDate = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGDATE_PROP);
                }
            }
        }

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

        [DataMember]
        public String EventLogMessage
        {
            get { return _eventLogMessage; }
            set
            {
                // String != compares the text, so assigning an equal but separate string instance
                // raises no notification.
                if (_eventLogMessage != value)
                {
                    OnPropertyChanging(EventLogSchema.FIELDEVENTLOGMESSAGE_PROP, _eventLogMessage, "_eventLogMessage");
                    _eventLogMessage = value;
                    PropertyHasChanged(EventLogSchema.FIELDEVENTLOGMESSAGE_PROP);
                }
            }
        }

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

        /// <summary>
        /// Backing fields; their names must match the third argument each setter passes to
        /// OnPropertyChanging.
        /// </summary>
        private Int32 _logNo;
        private DateTime? _eventLogDate;
        private Int32? _eventLogType;
        private String _eventLogMessage;
        private String _eventLogComputerName;
        private String _eventLogKey;
        private String _eventLogProgramName;
        private String _eventLogAction;
        private String _eventLogUserID;

        /// <summary>
        /// The key is the LogNo field, returned boxed as an int.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _logNo;
        }

        /// <summary>The mapper reads and writes the persistent fields by their names.</summary>
        object WelsaZa.IObjectHelper.this[string memberName]
        {
            // No member is matched by name here, unlike GlobalSetting's indexer; every read and
            // write is passed to the base class's unknown-member handlers.
            get { return IObjectHelperUnknownGet(memberName); }
            set { IObjectHelperUnknownSet(memberName, value); }
        }

        public EventLog()
        {
        }

        /// <summary>
        /// A new entry (not saved): the message is format filled with args, dated now, from this
        /// computer and program, for the signed-in user.
        /// </summary>
        public static EventLog Create(string format, EventLogTypes type, string action, string key, params object[] args)
        {
            // The entry comes from the mapper factory, and every field is then set through its
            // property, so each assignment goes through the change notifications.
            EventLog e = WORMapperBusinessBase<EventLog>.Create();
            e.EventLogDate = DateTime.Now;
            e.EventLogType = (int)type;
            e.EventLogAction = Truncate(action, 64);
            e.EventLogKey = Truncate(key, 64);
            // With null or no args the format is stored as written, so braces in it are kept;
            // otherwise string.Format fills it in. For example, "Bin {0} emptied" with args "B7"
            // becomes "Bin B7 emptied". The result is then cut to 1024 characters.
            e.EventLogMessage = Truncate(args == null || args.Length == 0 ? format : string.Format(format, args), 1024);
            // The machine and program names come from the running process, not from the caller,
            // and are cut to 64 characters.
            e.EventLogComputerName = Truncate(Environment.MachineName, 64);
            e.EventLogProgramName = Truncate(AppDomain.CurrentDomain.FriendlyName, 64);
            System.Security.Principal.IPrincipal user = Csla.ApplicationContext.User;
            // The user is null when there is no principal or identity. A name longer than 32
            // characters keeps its first 32.
            e.EventLogUserID = user != null && user.Identity != null ? Truncate(user.Identity.Name, 32) : null;
            return e;
        }

        /// <summary>Writes an entry in a transaction of its own.</summary>
        public static void LogAnEvent(string format, EventLogTypes type, string action, string key, params object[] args)
        {
            // The entry is built and saved in one step; the caller gets nothing back.
            Create(format, type, action, key, args).Save();
        }

        /// <summary>Writes an entry without a key.</summary>
        public static void LogAnEvent(string format, EventLogTypes type, string action, params object[] args)
        {
            // Overload resolution prefers the keyed overload when the fourth argument is a string.
            // LogAnEvent("Done", type, "Import", "X") binds "X" as the key with no args, so this
            // overload only takes effect when a non-string or no fourth argument is given.
            Create(format, type, action, null, args).Save();
        }

        /// <summary>Writes an entry for the given user (the signed-in user when null).</summary>
        public static void LogAnEventWithUserX(string format, EventLogTypes type, string action, string key, string userId, params object[] args)
        {
            EventLog e = Create(format, type, action, key, args);
            // A null userId keeps the signed-in user that Create set. An empty string replaces it
            // with an empty user id.
            if (userId != null)
                e.EventLogUserID = Truncate(userId, 32);
            e.Save();
        }

        private static string Truncate(string value, int length)
        {
            // Null and short strings pass through unchanged. A 70-character action keeps its first
            // 64 characters.
            return value != null && value.Length > length ? value.Substring(0, length) : value;
        }
    }

    public static partial class EventLogSchema
    {
        /// <summary>
        /// These are the property names passed to OnPropertyChanging and PropertyHasChanged, so
        /// renaming a property means changing its constant too.
        /// </summary>
        public const string FIELDLOGNO_PROP = "LogNo";
        public const string FIELDEVENTLOGDATE_PROP = "EventLogDate";
        public const string FIELDEVENTLOGTYPE_PROP = "EventLogType";
        public const string FIELDEVENTLOGMESSAGE_PROP = "EventLogMessage";
        public const string FIELDEVENTLOGCOMPUTERNAME_PROP = "EventLogComputerName";
        public const string FIELDEVENTLOGKEY_PROP = "EventLogKey";
        public const string FIELDEVENTLOGPROGRAMNAME_PROP = "EventLogProgramName";
        public const string FIELDEVENTLOGACTION_PROP = "EventLogAction";
        public const string FIELDEVENTLOGUSERID_PROP = "EventLogUserID";
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The type of an event log entry (EVENTLOG.EVENTLOGTYPE; SYSTEMVALUE list 'EventLogType').
    /// </summary>
    public enum EventLogTypes
    {
        /// <summary>
        /// Create stores these through (int)type, so rows already saved keep their meaning only
        /// while each number stays with its name.
        /// </summary>
        Information = 0,
        Warning = 1,
        Error = 2,
        MessageEvent = 3,
        BatchInfo = 4,
        BatchError = 5,
        Data = 6,
        DatabaseUpdate = 7,
        PO = 8,
        PortalEvent = 9,
        Quantity = 10,
        RFIDReader = 11,
        RemoveFromCrib = 12,
        SFPMerge = 13,
        Storage = 14,
        Transactions = 15,
        UserTransaction = 16
    }
}
