using System;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// A transactionable business object whose values are loaded from a mapped entity row (as
    /// TransferRequest from a TRANSFERS row) and written back by its manager in a transaction.
    /// </summary>
    [Serializable]
    public abstract class MappedTransactionableObject<T> : TransactionableObject<T>
        where T : MappedTransactionableObject<T>
    {
        protected MappedTransactionableObject()
        {
        }
    }
}
