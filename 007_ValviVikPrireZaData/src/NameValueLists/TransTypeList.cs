using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Transaction types: the rows of TRANSTYPE (code and description).
    /// </summary>
    [Serializable]
    public class TransTypeList : WORMapperNameValueListBase<string, string, TransType, TransTypeList>
    {
        /// <summary>
        /// The description of code, or an empty string for a code not in the list.
        /// </summary>
        public static string GetDescription(string code)
        {
            NameValuePair p = GetList().GetItemByKey(code);
            return p == null ? string.Empty : p.Value;
        }

        private TransTypeList()
        {
        }
    }
}
