using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Statuses of an assembly (serialized kit), as ItemSerial.AssemblyStatuses numbers them. Rows of SYSTEMVALUE with LISTNAME 'AssemblyStatus'.
    /// </summary>
    [Serializable]
    public class AssemblyStatusList : WORMapperNameValueListBase<int, string, SystemValue, AssemblyStatusList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'AssemblyStatus'"; }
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

        private AssemblyStatusList()
        {
        }
    }
}
