using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// What a change of serial status does, stored as a long in SerialStatusTransition.Flags.
    /// </summary>
    [Flags]
    public enum SerialStatusTransitionFlags : long
    {
        None = 0,
        BinNull = 1L << 0,
        MustHaveBin = 1L << 1,
        BinCanNotChange = 1L << 2,
        ChangeBin = 1L << 3,
        KeepBin = 1L << 4,
        MustHaveParent = 1L << 5,
        KeepParent = 1L << 6,
        OrphanMustHaveParent = 1L << 7,
        NullSerialIDEmployee = 1L << 8,
        StartClock = 1L << 9,
        StopClock = 1L << 10,
        CLOCKINSTOPPED = 1L << 11,
        DATE_CLOCK_STOP_NOW = 1L << 12,
        Issue = 1L << 13,
        EXPECT_OUT = 1L << 14,
        TransitionFromIssued = 1L << 15,
        TransitionToReturned = 1L << 16,
        ForceCheckInOnClosed = 1L << 17,
        ForceKeepOpenStatus = 1L << 18,
        ForceTransfer = 1L << 19,
        DoReplenishment = 1L << 20,
        CopyStatusReasonCode = 1L << 21,
        GENERATETRANSFERMSGS = 1L << 22,
        SupressAllMessages = 1L << 23,
        NoGaugeRecertify = 1L << 24,
        NoGaugeUndue = 1L << 25,
        PreserveLastCertificationDate = 1L << 26,
        REUSECURRENTLASTCERTIFYDATE = 1L << 27,
        IgnoreNextCertifyDateForInactiveQualifier = 1L << 28,
        MASKUSAGEWHILEPROJECTINGDATE = 1L << 29,
        StatusOptInServiceGauge = 1L << 30,
        PrimaryByPass = 1L << 31,
        TO_SITETRANSFER = 1L << 32,
        UpdateDotNetObject = 1L << 33,
        ValidateSerialStatusTransition = 1L << 34,
        fBatchIssue = 1L << 35,
        fBatchReturn = 1L << 36
    }

    /// <summary>
    /// The rest of SerialStatusTransition: the transition table read from SERIALSTATUSTRANSITION
    /// and the questions asked of it.
    /// </summary>
    public partial class SerialStatusTransition
    {
        private const SerialStatusTransitionFlags ClockFlags = SerialStatusTransitionFlags.StartClock
            | SerialStatusTransitionFlags.StopClock | SerialStatusTransitionFlags.CLOCKINSTOPPED
            | SerialStatusTransitionFlags.DATE_CLOCK_STOP_NOW;

        public bool IsFlagSet(SerialStatusTransitionFlags flag)
        {
            return (Flags & flag) != 0;
        }

        public SerialStatusTransitionFlags GetClockFlags()
        {
            return GetClockFlags(Flags);
        }

        public bool IsClockFlagSet()
        {
            return IsClockFlagSet(Flags);
        }

        public static SerialStatusTransitionFlags GetClockFlags(SerialStatusTransitionFlags flags)
        {
            return flags & ClockFlags;
        }

        public static bool IsClockFlagSet(SerialStatusTransitionFlags flags)
        {
            return (flags & (SerialStatusTransitionFlags.StartClock | SerialStatusTransitionFlags.StopClock)) != 0;
        }

        #region Transition table

        private static readonly object _tableLock = new object();
        private static List<SerialStatusTransition> _table;

        /// <summary>
        /// Every row of SERIALSTATUSTRANSITION, read once.
        /// </summary>
        public static IList<SerialStatusTransition> SerialStatusTrans
        {
            get
            {
                lock (_tableLock)
                {
                    if (_table == null)
                    {
                        _table = new List<SerialStatusTransition>(SerialStatusTransition.GetReadOnlyList(null, "ID"));
                    }
                    return _table;
                }
            }
        }

        /// <summary>
        /// Drops the table read, so the next question reads it again.
        /// </summary>
        public static void InvalidateTable()
        {
            lock (_tableLock)
            {
                _table = null;
            }
        }

        /// <summary>
        /// The row for changing from one status to another, or null when that change is not
        /// allowed. With requiredFlags other than 0 the row must carry all of them.
        /// </summary>
        public static SerialStatusTransition GetStatusTransition(int fromStatus, int toStatus, int requiredFlags)
        {
            foreach (SerialStatusTransition t in SerialStatusTrans)
            {
                if ((int)t.FromStatus == fromStatus && (int)t.ToStatus == toStatus
                    && ((long)t.Flags & requiredFlags) == requiredFlags)
                {
                    return t;
                }
            }
            return null;
        }

        public static SerialStatusTransition GetStatusTransition(int fromStatus, int toStatus)
        {
            return GetStatusTransition(fromStatus, toStatus, 0);
        }

        /// <summary>
        /// The row that describes a status as such (FromStatus Empty). A status without one gets
        /// a row without flags, so its questions answer "no".
        /// </summary>
        public static SerialStatusTransition GetNullStatusTransition(int status)
        {
            SerialStatusTransition t = GetStatusTransition((int)GaugeStatuses.Empty, status, 0);
            if (t == null)
            {
                t = new SerialStatusTransition();
                t._toStatus = status;
                t._flags = (long)SerialStatusTransitionFlags.None;
            }
            return t;
        }

        public static SerialStatusTransition GetNullStatusTransition(GaugeStatuses status)
        {
            return GetNullStatusTransition((int)status);
        }

        /// <summary>
        /// The rows of GetNullStatusTransition by status number.
        /// </summary>
        public class NullTransitionTable
        {
            public SerialStatusTransition this[int status]
            {
                get { return GetNullStatusTransition(status); }
            }
        }

        private static readonly NullTransitionTable _nullTrans = new NullTransitionTable();

        public static NullTransitionTable SerialStatusNullTrans
        {
            get { return _nullTrans; }
        }

        /// <summary>
        /// A serial of this status may sit in a bin unless its row says the bin is emptied
        /// (BinNull).
        /// </summary>
        public static bool StatusAllowsCribBin(int status)
        {
            return !GetNullStatusTransition(status).IsFlagSet(SerialStatusTransitionFlags.BinNull);
        }

        public static bool StatusAllowsCribBin(GaugeStatuses status)
        {
            return StatusAllowsCribBin((int)status);
        }

        #endregion
    }
}
