using System;
using System.Collections.Generic;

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

        /// <summary>
        /// The custom field names the object shows: those of the table its
        /// CustomFieldsTableAttribute names (none without the attribute).
        /// </summary>
        protected virtual IEnumerable<string> GetCustomFieldNames()
        {
            object[] attrs = GetType().GetCustomAttributes(typeof(CustomFieldsTableAttribute), true);
            if (attrs.Length == 0)
                return new string[0];
            return CustomFieldStore.GetCustomFieldNames(((CustomFieldsTableAttribute)attrs[0]).Table);
        }
    }
}
