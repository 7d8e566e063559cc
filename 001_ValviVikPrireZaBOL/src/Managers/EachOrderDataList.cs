/*
 * Keeps an editable list of pending orders built from VPendingWithAltVendor rows. Saving a
 * changed, valid item gives it the parent's nonzero batch id and the Portable order type. It then
 * copies the batch id returned by the base save back to the parent, which happens only when the
 * parent is an IPendingOrderSelector.
 */
using System;

using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Util;


namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable()]
    public class EachOrderDataList : TransactionalObjectEditableRootList<EachOrderDataList, EachOrderData, VPendingWithAltVendor>
    {
        /// <summary>The object that holds this list (the purchaser that selected its pending orders), or null.</summary>
        public object GetParent()
        {
            return Parent;
        }

        /// <summary>One EachOrderData per VPENDINGWITHALTVENDOR row that matches the filter, in sort order.</summary>
        public static EachOrderDataList GetList(string filter, string sort, params object[] parameters)
        {
            return GetAll(filter, sort, parameters);
        }

        #region // Overrides to children classes or other core behaviours 

        public override EachOrderData CreateChild(VPendingWithAltVendor source)
        {
            // Init runs right after Create, so every child built from a source row starts
            // initialized.
            EachOrderData newDest = EachOrderData.Create(source);
            newDest.Init();
            return newDest;
        }

        public override EachOrderData SaveItem(int index)
        {
            // An out-of-range index returns null instead of throwing.
            if (index < 0 || index >= this.Count)
            { return null; }
            if (this[index].IsValid)
            {
                // An unchanged item is saved without reading or writing the parent's batch id.
                bool toUpdateBatchId = this[index].IsDirty;
                IPendingOrderSelector context = null;
                if (toUpdateBatchId)
                {
                    // assumptions: same context 
                    context = GetParent() as IPendingOrderSelector;
                    if (context != null)
                    {
                        if (context.BatchId != null)
                        {
                            // A null or zero parent batch leaves the item's BatchId and
                            // PendingOrderType unchanged.
                            if (context.BatchId != 0)
                            {
                                this[index].BatchId = context.BatchId;
                                this[index].PendingOrderType = (int)PendingOrderType.Types.Portable;
                            }
                        }
                    }
                }
                EachOrderData result = base.SaveItem(index);   // save to server 
                if (toUpdateBatchId)
                {
                    // The batch id from the save is written back to the parent, so the next
                    // changed item saved here gets the same batch.
                    if (result.BatchId != null)
                    {
                        if (context != null)
                        {
                            context.BatchId = result.BatchId;
                        }
                    }
                }
                return result;
            }
            // An invalid item is not saved and is returned as it is.
            return this[index];
        }
        #endregion

    }
}
