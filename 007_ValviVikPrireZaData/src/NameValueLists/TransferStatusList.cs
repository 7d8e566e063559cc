using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Statuses of a transfer, as <see cref="ValviVik.PrireZa.Data.TransferStatuses"/> numbers them; callers index the list by status, so every code up to the last has a row. Rows of SYSTEMVALUE with LISTNAME 'TransferStatus'.
    /// </summary>
    [Serializable]
    public class TransferStatusList : WORMapperNameValueListBase<int, string, SystemValue, TransferStatusList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'TransferStatus'"; }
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

        private TransferStatusList()
        {
        }
    }
}
