using System;
using System.Collections.Generic;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A serial status (GaugeStatuses number) with the reason codes that may be given when a
    /// serial ID is set to it: STATUSREASONCODE rows whose SERIALSTATUS is the status or null.
    /// </summary>
    public class SerialStatus
    {
        /// <summary>The statuses a serial ID in stock may be in, as GaugeStatuses numbers them.</summary>
        public enum InventoryStatuses
        {
            // A new serial ID waits for qualification before it is used.
            PendingQualification = GaugeStatuses.New,
            Available = GaugeStatuses.Available
        }

        /// <summary>A serial ID held in its crib bin (ITEMSERIAL.STATUS of a serial there to be had).</summary>
        public const int InPossession = (int)GaugeStatuses.Available;

        private readonly int _status;
        private readonly StatusReasonCodeList _reasonCodes = new StatusReasonCodeList();

        private SerialStatus(int status)
        {
            _status = status;
            foreach (StatusReasonCode code in StatusReasonCode.GetReadOnlyList("SERIALSTATUS IS NULL OR SERIALSTATUS = {0}", StatusReasonCodeSchema.ReasonCode, (short)status))
            {
                _reasonCodes.Add(new StatusReasonCodeExt(code.ReasonCode, code.ReasonDescription));
            }
        }

        public int Status
        {
            get { return _status; }
        }

        /// <summary>The reason codes that may be given with this status, by code.</summary>
        public StatusReasonCodeList StatusReasonCodes
        {
            get { return _reasonCodes; }
        }

        /// <summary>
        /// The serial statuses read so far, each read once; dropped after a database reset.
        /// </summary>
        [DatabaseReset("OnDatabaseReset", "Base", ResetPriority.Finance)]
        public static class SerialStatusCache
        {
            private static readonly object _lock = new object();
            private static Dictionary<int, SerialStatus> _cache = new Dictionary<int, SerialStatus>();

            public static SerialStatus ReadCache(int status)
            {
                lock (_lock)
                {
                    SerialStatus s;
                    if (!_cache.TryGetValue(status, out s))
                    {
                        s = new SerialStatus(status);
                        _cache[status] = s;
                    }
                    return s;
                }
            }

            public static void OnDatabaseReset(string databaseKey)
            {
                lock (_lock)
                {
                    _cache = new Dictionary<int, SerialStatus>();
                }
            }
        }
    }

    /// <summary>A reason code and its description, as offered with a serial status.</summary>
    public class StatusReasonCodeExt
    {
        public StatusReasonCodeExt(string reasonCode, string reasonDescription)
        {
            ReasonCode = reasonCode;
            ReasonDescription = reasonDescription;
        }

        public string ReasonCode { get; private set; }
        public string ReasonDescription { get; private set; }

        public override string ToString()
        {
            return ReasonCode;
        }
    }

    /// <summary>Reason codes in code order; ContainsKey looks a code up.</summary>
    public class StatusReasonCodeList : List<StatusReasonCodeExt>
    {
        public bool ContainsKey(string reasonCode)
        {
            return Exists(x => string.Equals(x.ReasonCode, reasonCode, StringComparison.Ordinal));
        }
    }
}
