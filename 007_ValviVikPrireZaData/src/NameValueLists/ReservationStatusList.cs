using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Reservation statuses, as <see cref="ReservationStatusTypes"/> numbers them. Rows of SYSTEMVALUE with LISTNAME 'ReservationStatus'.
    /// </summary>
    [Serializable]
    public class ReservationStatusList : WORMapperNameValueListBase<int, string, SystemValue, ReservationStatusList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'ReservationStatus'"; }
        }

        /// <summary>
        /// The description of code, or an empty string for a code not in the list.
        /// </summary>
        public static string GetDescription(int code)
        {
            NameValuePair p = GetList().GetItemByKey(code);
            return p == null ? string.Empty : p.Value;
        }

        /// <summary>
        /// As above; an empty string for no code.
        /// </summary>
        public static string GetDescription(int? code)
        {
            return code.HasValue ? GetDescription(code.Value) : string.Empty;
        }

        private ReservationStatusList()
        {
        }
    }

    /// <summary>
    /// Reservation status codes (RESERVATION.RESERVATIONSTATUS).
    /// </summary>
    public enum ReservationStatusTypes
    {
        Reserved = 0,
        PartiallyFilled = 1,
        Filled = 2,
        Cancelled = 3
    }
}
