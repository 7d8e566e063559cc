using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// FIFO record types of a bin. Rows of SYSTEMVALUE with LISTNAME 'BinFIFOType'.
    /// </summary>
    [Serializable]
    public class BinFIFOTypeList : WORMapperNameValueListBase<int, string, SystemValue, BinFIFOTypeList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'BinFIFOType'"; }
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

        private BinFIFOTypeList()
        {
        }
    }
}
