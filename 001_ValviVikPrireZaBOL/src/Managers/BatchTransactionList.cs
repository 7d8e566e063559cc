using Csla.WORMapper;
using System.Collections.Generic;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Class Batch Transaction List
    /// </summary>
    [System.Serializable]
    public class BatchTransactionList : TransactionalObjectEditableRootList<BatchTransactionList,BatchAssistant,BatchLog>
    {
        /// <summary>One BatchAssistant per BATCHLOG row that matches the filter, in sort order.</summary>
        public static BatchTransactionList GetList(string filter, string sort, params object[] parameters)
        {
            return GetAll(filter, sort, parameters);
        }

        /// <summary>
        /// Returns the item at the given index without saving it.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public override BatchAssistant SaveItem(int index)
        {
            return this[index];

        }

        public override BatchAssistant CreateChild(BatchLog source)
        {
            return BatchAssistant.Create(source);
        }
    }
}
