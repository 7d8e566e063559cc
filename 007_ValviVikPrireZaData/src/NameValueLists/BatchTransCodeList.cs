using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.NameValueLists
{
    /// <summary>
    /// Batch transaction codes (BATCHLOG.BATCHMODE) that batch processing handles. Rows of SYSTEMVALUE with LISTNAME 'BatchTransCode', keyed by VALUECODE.
    /// </summary>
    [Serializable]
    public class BatchTransCodeList : WORMapperNameValueListBase<string, string, SystemValue, BatchTransCodeList>
    {
        protected override string Filter
        {
            get { return "LISTNAME = 'BatchTransCode'"; }
        }

        private BatchTransCodeList()
        {
        }
    }
}
