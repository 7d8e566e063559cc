using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// PO types (PO.TYPE), as <see cref="ValviVik.PrireZa.Data.PoType.Types"/> numbers them. Rows of SYSTEMVALUE with LISTNAME 'POType'.
    /// </summary>
    [Serializable]
    public class POTypeList : WORMapperNameValueListBase<int, string, SystemValue, POTypeList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'POType'"; }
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

        private POTypeList()
        {
        }
    }
}
