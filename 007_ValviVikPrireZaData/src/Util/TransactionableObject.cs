using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The business layer's base for objects that are not mapped but save their work in a
    /// transaction (managers, report selections, ...); the saving is in the mapper's
    /// TransactionableObjectBase.
    /// </summary>
    [Serializable]
    public abstract class TransactionableObject<T> : TransactionableObjectBase<T>, IBusinessObject
        where T : TransactionableObject<T>
    {
        protected TransactionableObject()
        {
        }

        /// <summary>
        /// The fetch of an object that is not mapped: the subclass loads its own parts, then calls
        /// this, which has nothing more to read.
        /// </summary>
        protected override void DataPortal_Fetch(object criteria)
        {
        }

        /// <summary>Whether the object's transactions need a valid client token (TokenProxy).</summary>
        protected virtual bool TokenRequired
        {
            get { return true; }
        }

        /// <summary>
        /// The business object this one belongs to: its nearest parent that is a business object
        /// (for example the ReportSchedule that holds a report selection); null for a root.
        /// </summary>
        public Csla.Core.BusinessBase GetBaseObject()
        {
            return GetAncestor(typeof(Csla.Core.BusinessBase)) as Csla.Core.BusinessBase;
        }

        /// <summary>The nearest parent of the given type, or null.</summary>
        public object GetAncestor(Type findType)
        {
            return Csla.WORMapper.Internals.CslaHelper.GetAncestor(this, findType);
        }
    }
}
