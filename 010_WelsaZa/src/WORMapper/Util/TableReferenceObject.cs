using System;

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// Deletes one mapped object together with what its referential-integrity rules say about
    /// the rows that refer to it: rows that cascade go with it, rows that are set to NULL are,
    /// and rows of a restrict rule make the delete fail (ReferentialIntegrityException) with
    /// nothing written.
    /// </summary>
    public class TableReferenceObject
    {
        private readonly object _businessObject;

        public TableReferenceObject(object businessObject)
        {
            if (businessObject == null) throw new ArgumentNullException("businessObject");
            if (!(businessObject is IWORMapperEntity))
                throw new ArgumentException(businessObject.GetType().Name + " is not a mapped entity.", "businessObject");
            _businessObject = businessObject;
        }

        public object BusinessObject
        {
            get { return _businessObject; }
        }

        /// <summary>Whether no restrict rule finds rows that still refer to the object.</summary>
        public bool CanDelete()
        {
            IWORMapperEntity e = (IWORMapperEntity)_businessObject;
            return e.CanDeleteRow(TransactionContext.GetTransactionContext(e.EntityDatabaseKey));
        }

        /// <summary>Deletes the object's row (and applies its rules) in one transaction.</summary>
        public void DeleteObject()
        {
            IWORMapperEntity e = (IWORMapperEntity)_businessObject;
            TransactionContext.ExecuteInTransaction(e.EntityDatabaseKey, e.DeleteRow);
        }
    }
}
