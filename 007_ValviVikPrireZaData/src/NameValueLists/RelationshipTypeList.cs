using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Item relationship types; codes start at 1. Rows of SYSTEMVALUE with LISTNAME 'RelationshipType'.
    /// </summary>
    [Serializable]
    public class RelationshipTypeList : WORMapperNameValueListBase<int, string, SystemValue, RelationshipTypeList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'RelationshipType'"; }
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

        /// <summary>
        /// The codes in the list.
        /// </summary>
        public IEnumerable<int> Keys
        {
            get { return this.Select(p => p.Key); }
        }

        private RelationshipTypeList()
        {
        }
    }
}
