using System;
using Csla;
using Csla.WORMapper;
using Csla.Data;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.ATR
{
    /// <summary>
    /// Set of various <see cref="ATRCountTransaction"/> transactions with server side granularity.
    /// </summary>
    /// <remarks>
    /// </remarks>
    [Serializable]
    public class ATRCountTransactionSet : TransactionableObject<ATRCountTransactionSet>
    {
        private static PropertyInfo<ATRCountTransactionList> ATRCountTransactionListProperty = RegisterProperty<ATRCountTransactionList>(new PropertyInfo<ATRCountTransactionList>("ATRCountTransactionList"));
        private static PropertyInfo<string> EmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));

        /// <summary>
        /// Csla restricts creation of new objects by any means other than the data portal.
        /// </summary>
        protected ATRCountTransactionSet()
        {
            // this type is set up for object initialization, not
            // use of new semantics
            DisableIEditableObject = true;
            // Transactions are not started automatically, so that Update can open one for each
            // count item.
            AutoBeginTrans = false;
        }

        /// <summary>
        /// Create a new set for transaction.
        /// </summary>
        /// <returns></returns>
        public static ATRCountTransactionSet Create()
        {
            ATRCountTransactionSet mgr = Csla.DataPortal.Create<ATRCountTransactionSet>();
            // load the counted transaction.  
            mgr.LoadProperty<ATRCountTransactionList>(ATRCountTransactionListProperty, (ATRCountTransactionList.Create()) as ATRCountTransactionList);
            return mgr;
        }

        /// <summary>
        /// Gets or sets the ATRCountTransactionList.
        /// </summary>
        /// <value></value>
        public ATRCountTransactionList ATRCountTransactionList
        {
            get { return GetProperty<ATRCountTransactionList>(ATRCountTransactionListProperty); }
            set { SetProperty<ATRCountTransactionList>(ATRCountTransactionListProperty, value); }
        }

        /// <summary>
        /// Gets or sets the employee ID.
        /// </summary>
        /// <value></value>
        public String EmployeeID
        {
            get { return GetProperty<String>(EmployeeIDProperty); }
            set { SetProperty<String>(EmployeeIDProperty, value); }
        }

        /// <summary>
        /// Perform the counting of the transactions.  Individual transaction set stuff is done in the base.
        /// </summary>
        /// <param name="context"></param>
        public override void Update(TransactionContext context)
        {
            for (int index = 0; index < this.ATRCountTransactionList.Count; index++)
            {
                ATRCountTransaction atrTrans = this.ATRCountTransactionList[index];

                // When an outer transaction already exists, the items share it. A failure then
                // propagates, and no per-item error message is recorded.
                if (context.TransactionInProgress)
                {
                    atrTrans.Update(context, this);
                    continue;
                }

                // The clone is what gets updated, so a failed item leaves the original in the
                // list, unchanged apart from its error message.
                ATRCountTransaction newTrans = atrTrans.Clone() as ATRCountTransaction;
                using (TransactionContext transaction = this.BeginTransaction())
                {
                    try
                    {
                        newTrans.Update(transaction, this);
                        transaction.Commit();
                        // Only after the commit succeeds is the updated clone, with CountSuccess
                        // set, swapped into the list.
                        this.ATRCountTransactionList[index] = newTrans;
                        continue;
                    }
                    catch (Exception e)
                    {
                        transaction.Rollback(e);
                        // The error is stored on the original item and the loop continues, so one
                        // failing count does not stop the others.
                        atrTrans.ErrorMessage = WxException.GetErrorMessageWithSource(e);
                        continue;
                    }
                }
            }
        }
    }
}
