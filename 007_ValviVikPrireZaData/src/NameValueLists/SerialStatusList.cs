using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Statuses of a serial ID, as <see cref="ValviVik.PrireZa.Data.GaugeStatuses"/> numbers them. Rows of SYSTEMVALUE with LISTNAME 'SerialStatus'.
    /// </summary>
    [Serializable]
    public class SerialStatusList : WORMapperNameValueListBase<int, string, SystemValue, SerialStatusList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'SerialStatus'"; }
        }

        /// <summary>
        /// The description of code, or an empty string for a code not in the list.
        /// </summary>
        public static string GetDescription(int code)
        {
            NameValuePair p = GetList().GetItemByKey(code);
            return p == null ? string.Empty : p.Value;
        }

        private SerialStatusList()
        {
        }
    }
}
