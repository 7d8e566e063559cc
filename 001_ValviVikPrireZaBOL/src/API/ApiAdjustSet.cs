/*
 * Applies a batch of bin-quantity changes, one BinQuantityChanger per entry in ApiAdjustList, and
 * logs failures rather than stopping the batch. Create builds the set with an empty list, which
 * callers fill before Update runs. When Update gets a context whose transaction is already open,
 * every item joins that transaction and any exception reaches the caller. Otherwise each item is
 * cloned and saved in its own transaction. A failed item is rolled back, written to the batch log
 * as a Count or Adjust entry, and left unchanged in the list while the loop moves on.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers;
using Csla;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.ATR;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using Csla.Validation;


namespace ValviVik.PrireZa.BOL.API
{
    [Serializable]
    public class ApiAdjustSet : TransactionableObject<ApiAdjustSet>
    {
        #region Property Fields
        private static PropertyInfo<ApiAdjustList> ApiAdjustListProperty = RegisterProperty<ApiAdjustList>(new PropertyInfo<ApiAdjustList>("ApiAdjustList"));
        #endregion

        #region Property Accessors
        public ApiAdjustList ApiAdjustList
        {
            get { return GetProperty(ApiAdjustListProperty); }
            set { SetProperty(ApiAdjustListProperty, value); }
        }
        #endregion
        /// <summary>
        /// Always true, so the set itself never blocks a save; item validity is checked only on the
        /// standalone-transaction path inside Update.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }
        protected ApiAdjustSet()
        {
            /* Require use of factory method */
            DisableIEditableObject = true;
            AutoBeginTrans = false;
        }

        #region Validation Rules
        #region Business Rules
        #endregion
        #region Object-Level Rules
        #endregion
        #endregion

        #region Factory methods

        public static ApiAdjustSet Create()
        {
            ApiAdjustSet pObject = new ApiAdjustSet();
            // LoadProperty fills the list without the rule and change checks that SetProperty
            // runs.
            pObject.LoadProperty<ApiAdjustList>(ApiAdjustListProperty, ApiAdjustList.Create());
            return pObject;
        }
        #endregion


        #region Business methods

        #endregion // Business methods




        #region Data access

        public override void Update(TransactionContext context)
        {
            for (int i = 0; i < this.ApiAdjustList.Count; i++)
            {
                BinQuantityChanger item = this.ApiAdjustList[i];

                if (context.TransactionInProgress)
                {
                    // Don't clone when we are in an open transaction -- we are just adding to the transaction
                    item.Update(context);
                }
                else
                {
                    #region Handle Transient Errors
                    // Work is done on a clone so that a failure leaves the listed item untouched;
                    // only a committed clone replaces it at index i.
                    BinQuantityChanger clonedItem = item.Clone();
                    using (TransactionContext utCtx = BeginTransaction())
                    {
                        try
                        {
                            // An invalid item takes the same catch path as a failed update, so it
                            // is logged, not thrown.
                            if (!clonedItem.IsValid)
                                throw new ValidationExceptionEx(clonedItem);

                            clonedItem.Update(utCtx);  
                            utCtx.Commit(); // Success
                            this.ApiAdjustList[i] = clonedItem;

                        }
                        catch (Exception ex)
                        {
                            utCtx.Rollback(ex);

                            string errorMessage = WxException.GetErrorMessageWithSource(ex);

                            // Main error condition path, must catch 
                            var transType = (clonedItem.CountOptions == InventoryManager.CountFlags.fRecordCounted) ? ATRTransType.Count : ATRTransType.Adjust;
                            // This call is not tied to utCtx and runs after the rollback; if it
                            // throws, the exception leaves Update and later items are not
                            // processed. No DeviceId or crib is passed and UseCMAgentProcessing
                            // stays false, so the entry is stored with the error status and this
                            // message.
                            ApiBatchHandler.WriteToBatchLog(
                                                helper: new BatchLogHelper()
                                                {
                                                    type = transType,
                                                    CribBin = clonedItem.CribBin,
                                                    LotNo = clonedItem.LotNo,
                                                    Quantity = clonedItem.NewBinQuantity,
                                                    TransDate = DateTimeHelper.CurrentTime,
                                                    ErrorMessage = errorMessage
                                                },
                                                batchlogbatchid: null);

                        }
                    }
                    #endregion
                }
            }
        }
        #endregion // Data access
    }


    [Serializable]
    public class ApiAdjustList : ManagedRootList<BinQuantityChanger>
    {
        internal static ApiAdjustList Create()
        {
            return new ApiAdjustList();
        }
    }
}
