/*
 * Holds Transfers rows as an editable CSLA list with an optional BatchId. When the list is saved,
 * each row goes to TRANS.UpdateAndSetBatchId together with the transaction and the list itself,
 * passed as IBatchId.
 */
using System;

using Csla;
using Csla.WORMapper;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class GroupedTransferList : WORMapperBusinessListBase<ValviVik.PrireZa.Data.Transfers>, IBatchId
    {
        public int? BatchId { get; set; }

        /// <summary>
        /// RunLocal makes CSLA run this create in the calling process instead of sending it through
        /// a remote data portal.
        /// </summary>
        [RunLocal]
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();

        }

        public static GroupedTransferList Create()
        {
            return DataPortal.Create<GroupedTransferList>();
        }

        protected override void SaveObject(Csla.WORMapper.TransactionContext transaction, ValviVik.PrireZa.Data.Transfers businessObject)
        {
            TRANS.UpdateAndSetBatchId(transaction, businessObject, this);
        }
    }
}
