/*
 * Holds Transfers rows and saves each one through TRANS.UpdateAndSetBatchId when some ancestor
 * object implements IBatchId, or through the base list save when none does.
 */
using System;
using System.Data.Common;

using Csla;
using Csla.WORMapper;
using Csla.Data;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
    [Serializable()]
    public class KitComponentTransferList : WORMapperBusinessListBase<Transfers>
    {
        #region Factory methods

        public static KitComponentTransferList Create()
        {
            return DataPortal.Create<KitComponentTransferList>();
        }

        #endregion // Factory methods

        protected override void SaveObject(TransactionContext transaction, Transfers businessObject)
        {
            // Yields null when no ancestor implements IBatchId, which selects the plain save
            // below.
            IBatchId parentWithBatchId = Csla.WORMapper.Internals.CslaHelper.GetAncestor(this, typeof(IBatchId)) as IBatchId;

            if (parentWithBatchId != null)
                TRANS.UpdateAndSetBatchId(transaction, businessObject, parentWithBatchId);
            else
                base.SaveObject(transaction, businessObject);
        }

    }
}
