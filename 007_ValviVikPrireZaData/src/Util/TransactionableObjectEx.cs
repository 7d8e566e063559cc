using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// A transactionable object that is also a child of an editable list (a line of a receiving
    /// or similar batch): the list and the line are Csla business objects saved in one
    /// transaction.
    /// </summary>
    [Serializable]
    public abstract class TransactionableObjectEx<T> : TransactionableObject<T>
        where T : TransactionableObjectEx<T>
    {
        protected TransactionableObjectEx()
        {
        }
    }
}
