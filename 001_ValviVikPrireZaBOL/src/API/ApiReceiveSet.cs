/*
 * Receives a batch of items, one ReceiveOneItem per entry in ApiReceiveList. Inside an already
 * open transaction, each item's Update runs in that transaction and any failure propagates.
 * Otherwise each item is cloned, validated and received in its own transaction. On success the
 * clone replaces the list entry. On failure the transaction is rolled back and a Receive entry
 * with the error text goes to the batch log before the next item is tried.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers.Receiving;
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
    public class ApiReceiveSet : TransactionableObject<ApiReceiveSet>
    {
        #region Property Fields
        private static PropertyInfo<ApiReceiveList> ApiReceiveListProperty = RegisterProperty<ApiReceiveList>(new PropertyInfo<ApiReceiveList>("ApiReceiveList"));
        #endregion

        #region Property Accessors
        public ApiReceiveList ApiReceiveList
        {
            get { return GetProperty(ApiReceiveListProperty); }
            set { SetProperty(ApiReceiveListProperty, value); }
        }
        #endregion
        /// <summary>
        /// Always true; validity is checked per item, and only on the standalone path.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }
        #region Constructors
        protected ApiReceiveSet()
        {
            /* Require use of factory method */
            DisableIEditableObject = true;
            AutoBeginTrans = false;
        }

        #endregion

        #region Validation Rules
        #region Business Rules
        #endregion
        #region Object-Level Rules
        #endregion
        #endregion

        #region Factory methods

        public static ApiReceiveSet Create()
        {
            ApiReceiveSet pObject = new ApiReceiveSet();
            pObject.LoadProperty<ApiReceiveList>(ApiReceiveListProperty, ApiReceiveList.Create());
            return pObject;
        }
        #endregion




        #region Data access

        public override void Update(TransactionContext context)
        {
            for (int i = 0; i < this.ApiReceiveList.Count; i++)
            {
                ReceiveOneItem item = this.ApiReceiveList[i];

                // This path calls Update on the original item, while the path below calls Receive
                // on a clone, so the two routes go through different methods of ReceiveOneItem.
                if (context.TransactionInProgress)
                {
                    // Don't clone when we are in an open transaction -- we are just adding to the transaction
                    item.Update(context);
                }
                else
                {
                    #region Handle Transient Errors
                    // The clone keeps partial changes off the listed item; it replaces entry i
                    // only after Commit succeeds.
                    ReceiveOneItem clonedItem = item.Clone();
                    using (TransactionContext utCtx = BeginTransaction())
                    {
                        try
                        {
                            if (!clonedItem.IsValid)
                                throw new ValidationExceptionEx(clonedItem);

                            clonedItem.Receive(utCtx);  // Throw on error 
                            utCtx.Commit(); // Success
                            this.ApiReceiveList[i] = clonedItem;

                        }
                        catch (Exception ex)
                        {
                            utCtx.Rollback(ex);

                            // The purchase-order detail id is passed as DeviceSequenceNo. No
                            // device id, bin or agent-processing flag is set, so the entry gets
                            // the error status and the bare qualifier '/B'. If logging throws,
                            // Update stops and later items are not processed.
                            string errorMessage = WxException.GetErrorMessageWithSource(ex);

                            // Main error condition path, must catch 
                            ApiBatchHandler.WriteToBatchLog(
                                        helper: new BatchLogHelper()
                                        {
                                            type = ATRTransType.Receive,
                                            ErrorMessage = errorMessage,
                                            DeviceSequenceNo = clonedItem.PODetailID,
                                            Quantity = clonedItem.Quantity,
                                            Crib = clonedItem.Crib,
                                            LotNo = clonedItem.LotNo,
                                            TransDate = DateTimeHelper.CurrentTime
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
    public class ApiReceiveList : ManagedRootList<ReceiveOneItem>
    {
        internal static ApiReceiveList Create()
        {
            return new ApiReceiveList();
        }
    }
}
