using System;
using System.Globalization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Kinds of event log entries (EVENTLOG.EVENTLOGTYPE).
    /// </summary>
    public enum EventLogTypes
    {
        Information = 0,
        Warning = 1,
        Error = 2,
        MessageEvent = 3,
        DatabaseUpdate = 4,
        PortalEvent = 5,
        BatchInfo = 6,
        BatchError = 7,
        Transactions = 8,
        UserTransaction = 9,
        Storage = 10,
        RemoveFromCrib = 11,
        Quantity = 12,
        Data = 13,
        PO = 14,
        RFIDReader = 15,
        SFPMerge = 16
    }

    /// <summary>
    /// Writing event log entries. The message is the format filled with the arguments; the
    /// action (or category) and the key say what the entry concerns; the computer, program and
    /// user are those of the running process.
    /// </summary>
    public partial class EventLog
    {
        /// <summary>
        /// A new, unsaved entry (the caller saves it, e.g. with Update(transaction)).
        /// </summary>
        public static EventLog Create(string format, EventLogTypes type, string action, string key, params object[] args)
        {
            EventLog e = Create();
            e.EventLogDate = DateTime.Now;
            e.EventLogType = (int)type;
            e.EventLogAction = TrimToFitDatabaseField(action, EventLogSchema.FIELDEVENTLOGACTION_PROP);
            e.EventLogKey = TrimToFitDatabaseField(key, EventLogSchema.FIELDEVENTLOGKEY_PROP);
            e.EventLogMessage = TrimToFitDatabaseField(FormatMessage(format, args), EventLogSchema.FIELDEVENTLOGMESSAGE_PROP);
            e.EventLogComputerName = TrimToFitDatabaseField(Environment.MachineName, EventLogSchema.FIELDEVENTLOGCOMPUTERNAME_PROP);
            e.EventLogProgramName = TrimToFitDatabaseField(ProgramName(), EventLogSchema.FIELDEVENTLOGPROGRAMNAME_PROP);
            e.EventLogUserID = TrimToFitDatabaseField(CurrentUserName(), EventLogSchema.FIELDEVENTLOGUSERID_PROP);
            return e;
        }

        /// <summary>Writes an entry with no key.</summary>
        public static void LogAnEvent(string format, EventLogTypes type, string action)
        {
            LogAnEvent(format, type, action, null, new object[0]);
        }

        /// <summary>
        /// Writes an entry, in the transaction in progress on the entries' database when there
        /// is one, otherwise on its own.
        /// </summary>
        public static void LogAnEvent(string format, EventLogTypes type, string action, string key, params object[] args)
        {
            Write(Create(format, type, action, key, args));
        }

        /// <summary>
        /// As LogAnEvent, with the user the entry is written for (the current user when null).
        /// </summary>
        public static void LogAnEventWithUserX(string format, EventLogTypes type, string action, string key, object userId, params object[] args)
        {
            EventLog e = Create(format, type, action, key, args);
            if (userId != null)
            {
                e.EventLogUserID = TrimToFitDatabaseField(Convert.ToString(userId, CultureInfo.InvariantCulture), EventLogSchema.FIELDEVENTLOGUSERID_PROP);
            }
            Write(e);
        }

        private static void Write(EventLog e)
        {
            if (TransactionContext.IsTransactionInProgress(DatabaseKey))
            {
                e.Update(TransactionContext.GetTransactionContext(DatabaseKey));
            }
            else
            {
                e.Save();
            }
        }

        private static string FormatMessage(string format, object[] args)
        {
            if (format == null)
            {
                return string.Empty;
            }
            if (args == null || args.Length == 0)
            {
                return format;
            }
            try
            {
                return string.Format(CultureInfo.CurrentCulture, format, args);
            }
            catch (FormatException)
            {
                // A format that names more arguments than given keeps its text.
                return format;
            }
        }

        private static string ProgramName()
        {
            string name = AppDomain.CurrentDomain.FriendlyName ?? string.Empty;
            return System.IO.Path.GetFileNameWithoutExtension(name);
        }

        private static string CurrentUserName()
        {
            System.Security.Principal.IPrincipal p = Csla.ApplicationContext.User;
            return p == null || p.Identity == null ? null : p.Identity.Name;
        }
    }
}
