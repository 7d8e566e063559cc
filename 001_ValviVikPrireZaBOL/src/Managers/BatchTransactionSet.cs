/*
 * Runs a batch of batch-log transactions, each wrapped in a BatchAssistant, and saves the results.
 * The factory methods or CompleteOneTrans fill TransactionList, and Save then persists the set.
 * Update goes through the list and processes each entry whose status is Started. If the caller
 * already has a database transaction, each entry joins it. Otherwise each entry gets its own
 * transaction, with retries set by the two cached configuration settings.
 */
using System;
using Csla;
using WelsaZa;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik;
using System.Data.OleDb;
using System.Data.SqlClient;
using Csla.Validation;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable()]
    public class BatchTransactionSet : TransactionableObject<BatchTransactionSet>, IBatchId
    {
        #region Retry Settings
        private const int DEFAULT_RETRIES = 3;
        /// <summary>
        /// Cached after the first read; zero means the configuration has not been read yet.
        /// </summary>
        private static int _nMaxRetryCount = 0;
        /// <summary>
        /// Null until the first read of RetrySQLExceptions, then holds the cached result.
        /// </summary>
        private static bool? _bRetrySQLExceptions = null;
        #endregion

        #region Business Methods

        #region Properties

        /// <summary>
        /// Reads BatchMaxTransRetry once and caches it. A positive value is capped at 3, and a
        /// missing, non-numeric or non-positive value gives 3. For example, "5" gives 3, "2" gives
        /// 2, and "0" or "abc" gives 3. The result is therefore always between 1 and 3.
        /// </summary>
        public static int MaxRetryCount
        {
            get
            {
                if (_nMaxRetryCount == 0)
                {
                    int nRetries;
                    string sConfigValue = System.Configuration.ConfigurationManager.AppSettings["BatchMaxTransRetry"];
                    if (!string.IsNullOrEmpty(sConfigValue) && int.TryParse(sConfigValue, out nRetries) && nRetries > 0)
                    {
                        nRetries = Math.Min(3, nRetries);
                    }
                    else
                    {
                        nRetries = 3;
                    }
                    _nMaxRetryCount = nRetries;
                }
                return _nMaxRetryCount;
            }
        }

        /// <summary>
        /// True only when BatchTransRetrySQLExceptions equals "True" in any letter case. A missing
        /// or other value gives false. The result is cached after the first read.
        /// </summary>
        public static bool RetrySQLExceptions
        {
            get
            {
                if (!_bRetrySQLExceptions.HasValue)
                {
                    string sConfigValue = System.Configuration.ConfigurationManager.AppSettings["BatchTransRetrySQLExceptions"];
                    _bRetrySQLExceptions = Boolean.TrueString.Equals(sConfigValue, StringComparison.InvariantCultureIgnoreCase);
                }
                return _bRetrySQLExceptions.Value;
            }
        }

        private static PropertyInfo<string> DeviceIDProperty = RegisterProperty<string>(new PropertyInfo<string>("DeviceID"));
        public string DeviceID
        {
            get { return GetProperty(DeviceIDProperty); }
            set { SetProperty(DeviceIDProperty, value); }
        }

        /// <summary>
        /// Has no setter. The list is supplied through LoadProperty by the factory methods, and its
        /// entries are replaced through the indexer or SingleTransaction.
        /// </summary>
        private static PropertyInfo<BatchTransactionList> TransactionListProperty = RegisterProperty<BatchTransactionList>(new PropertyInfo<BatchTransactionList>("TransactionList"));
        public BatchTransactionList TransactionList
        {
            get { return GetProperty(TransactionListProperty); }
        }

        private static PropertyInfo<int?> BatchIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatchId"));
        public int? BatchId
        {
            get { return GetProperty(BatchIdProperty); }
            set { SetProperty(BatchIdProperty, value); }
        }

        private static PropertyInfo<int?> TransactionBatchIdProperty = RegisterProperty<int?>(new PropertyInfo<int?>("TransactionBatchId"));
        public int? TransactionBatchId
        {
            get { return GetProperty(TransactionBatchIdProperty); }
            set { SetProperty(TransactionBatchIdProperty, value); }
        }

        /// <summary>
        /// Uses only this object's own rules, so invalid child transactions do not make the set
        /// invalid.
        /// </summary>
        public override bool IsValid
        {
            get { return IsSelfValid; }
        }
        #endregion

        #region Factory Actions

        /// <summary>
        /// Protected constructor used by factory method to prevent direct creation of objects.
        /// </summary>
        protected BatchTransactionSet()
        { 
            /* Require use of factory methods */
            DisableIEditableObject = true;
            AutoBeginTrans = false;
        }

        /// <summary>
        /// Factory method. Creates a new <see cref="BatchTransactionSet" /> object.
        /// </summary>
        /// <returns>A reference to the newly created <see cref="BatchTransactionSet" /> object.</returns>
        public static BatchTransactionSet Create()
        {
            BatchTransactionSet obj = DataPortal.Create<BatchTransactionSet>();
            obj.LoadProperty(TransactionListProperty, BatchTransactionList.Create());
            
            return obj;
        }
        
        /// <summary>
        /// Factory method. Loads the batch log entries matching the filter passed in and processes them.
        /// </summary>
        /// <returns>A reference to the saved <see cref="BatchTransactionSet" /> object.</returns>
        public static BatchTransactionSet ProcessBatchLog(SQLFilterBuilder filter)
        {
            BatchTransactionSet obj = DataPortal.Create<BatchTransactionSet>();
            // Ordering by BATCHTRANSDATE and then BATCHLOGNO sets the order in which Update walks
            // the entries.
            obj.LoadProperty(TransactionListProperty, BatchTransactionList.GetList(filter.GetFilterString(), "BATCHTRANSDATE, BATCHLOGNO", filter.Parameters));
            return obj.Save();
        }
#endregion

        public BatchAssistant SingleTransaction
        {
            // Returns null when the list is empty instead of throwing.
            get { return ( TransactionList.Count > 0 ) ? TransactionList[0] : null; }
            set
            {
                // Clearing first means assigning this property always leaves exactly one entry,
                // the assigned value.
                TransactionList.Clear();
                TransactionList.Add(value);
            }
        }

        public BatchTransactionSet CompleteOneTrans(BatchAssistant bass)
        {
            SingleTransaction = bass;
            return this.Save();
        }

        public BatchTransactionSet CompleteOneTrans(BatchLog b)
        {
            // Works on a freshly loaded copy, so status checks see the stored state rather than
            // the state of the passed-in instance.
            b = b.Refresh();
            // A previously failed entry is reset to Started with a pending message, so Update will
            // pick it up again.
            if(b.IsStatus(BatchStatusCode.Failed))
            {
                b.BatchStatusCode = (int)BatchStatusCode.Started;
                b.BatchLogMsg = Properties.Resources.IDS_PROCESSINGPENDING;
            }
            try
            {
                SingleTransaction = BatchAssistant.Create(b);
            }
            catch (Exception ex)
            {
                // If the wrapper cannot be built, the failure is written back to the batch log
                // before rethrowing. The innermost message is trimmed to fit the BatchLogMsg
                // column.
                b.BatchLogMsg = BatchLog.TrimToFitDatabaseField(ex.GetInnermostMessage(), "BatchLogMsg");
                b.BatchStatusCode = (int)BatchStatusCode.Failed;
                b = b.Save();
                throw;
            }

            return this.Save();
        }
        #endregion

        #region Internal Methods

        public override void Update(TransactionContext context)
        {
            // Indexes by position so that a successful retry can replace the entry in place.
            // Entries whose status is not Started are skipped.
            for (int i = 0; i < TransactionList.Count; i++)
            {
                BatchAssistant transaction = TransactionList[i];
                if (transaction.IsStatus(BatchStatusCode.Started))
                {
                    BatchAssistant.Logger.LogDebug("BatchTransactionSet: Processing transaction: Device: '{0}', Sequence {1}, RFIDNo {2}, type {3}",
                        transaction.DeviceID, transaction.DeviceSequenceNo, transaction.RFIDNo, transaction.BatchMode);
                    // With an outer transaction, the entry runs once inside it. There is no retry
                    // here, because rolling back one attempt would affect the caller's
                    // transaction.
                    if (context.TransactionInProgress)
                    {
                        transaction.Update(context, this);
                    }
                    else
                    {
                        BatchAssistant workingCopy = null;
                        // Because MaxRetryCount is at least 1, this loop runs at least once and
                        // workingCopy is never null after it.
                        for (int nRetry = 0; nRetry < MaxRetryCount; nRetry++)
                        {
                            // Each attempt works on a clone, so changes from a failed attempt
                            // never reach the list entry. Only a committed clone replaces it.
                            workingCopy = transaction.Clone();
                            using (TransactionContext fallbackTransContext = BeginTransaction())
                            {
                                try
                                {
                                    workingCopy.Update(fallbackTransContext, this);
                                    fallbackTransContext.Commit();
                                    // when successful, replace existing BatchAssistant with newly-cloned copy
                                    TransactionList[i] = workingCopy;
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    fallbackTransContext.Rollback(ex);
                                    // A retry happens only when attempts remain and the exception
                                    // qualifies. With MaxRetryCount 3, attempts 1 and 2 can retry,
                                    // but a failure on attempt 3 goes straight to recording the
                                    // message.
                                    if (nRetry < MaxRetryCount - 1 && IsRetryException(context, ex))
                                    {
                                        BatchAssistant.Logger.LogDebug("BatchTransactionSet: Attempt #{0} failed, retrying: Device: '{1}', Sequence {2}, RFIDNo {3}, type {4}, Message {5}",
                                            nRetry + 1, workingCopy.DeviceID, workingCopy.DeviceSequenceNo, workingCopy.RFIDNo, workingCopy.BatchMode, WxException.GetErrorMessageWithSource(ex));
                                        try
                                        {
                                            // reload the BatchLog record from the database, erasing any changes that were made on this attempt
                                            transaction = BatchAssistant.Create(BatchLog.Get(transaction.BatchLogNo));
                                            continue;
                                        }
                                        catch (Exception restoreEx)
                                        {
                                            BatchAssistant.Logger.LogDebugException("BatchTransactionSet: Exception during reset attempt", restoreEx.GetInnermostException());
                                        }
                                    }
                                    // keep the error message for reporting
                                    transaction.Message = WxException.GetErrorMessageWithSource(ex);
                                    BatchAssistant.Logger.LogDebugException("BatchTransactionSet: Exception occurred", ex.GetInnermostException());
                                }
                            }
                        }
                        // make sure we tell Batch Sender when transaction failed
                        if (!workingCopy.IsStatus(BatchStatusCode.Failed) && !workingCopy.IsStatus(BatchStatusCode.BatchProcessDone))
                        {
                            BatchAssistant.Logger.LogDebug("BatchTransactionSet: Transaction failed: Device: '{0}', Sequence {1}, RFIDNo {2}, type {3}, Message {4}",
                                transaction.DeviceID, transaction.DeviceSequenceNo, transaction.RFIDNo, transaction.BatchMode, transaction.Message);
                            using (TransactionContext logMessageContext = BeginTransaction())
                            {
                                transaction.WriteToBatchLog(logMessageContext, this);
                                logMessageContext.Commit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determine whether the given exception should be considered safe for retry.
        /// </summary>
        internal static bool IsRetryException(TransactionContext context, Exception e)
        {
            // Unwraps to the innermost exception, so wrapper exceptions are classified by their
            // root cause.
            e = e.GetInnermostException();
            bool bRetryable = false;
            // PersistenceException always qualifies for a retry. Database driver exceptions
            // qualify only when RetrySQLExceptions is enabled.
            if (e is PersistenceException)
            {
                bRetryable = true;
            }
            else if (RetrySQLExceptions)
            {
                // Covers ADO.NET providers whose exceptions derive from DbException, such as
                // SqlException and OleDbException.
                if (e is System.Data.Common.DbException)
                {
                    bRetryable = true;
                }
                else if (context.IsOracleDatabase() && e.GetType().FullName.StartsWith("Oracle.DataAccess"))
                {
                    bRetryable = true;
                }
            }
            return bRetryable;
        }
        #endregion

        #region ValidationRules
        /// <summary>
        /// Adds no rules beyond those registered by the base class.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
        }
        #endregion
    }
}
