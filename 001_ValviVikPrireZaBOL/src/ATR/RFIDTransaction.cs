/*
 * Turns one RFID tag scan into inventory bookkeeping as a CSLA business object: TRANS rows, bin
 * and plant quantities, checkout records, serial item and gauge status, lot numbers and work-order
 * billing. Update is called with an enclosing transaction context and the owning
 * RFIDTransactionSet. It does nothing once TransNumber or BatchLogNo is set, and otherwise
 * dispatches on TransType; the issue and return paths hand off to lighter stale variants when
 * IsStale is set. The parent set's TransactionBatchId is shared state: the first TRANS row saved
 * supplies it for every later row. CreateBatchLogRecord and LoadFromBatchLog convert between this
 * object and a BatchLog row, and CreateBatchLogRecord reuses the bin GetBinObject cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Csla;
using Csla.Validation;

using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using WORMapper = ValviVik.PrireZa.Data;


namespace ValviVik.PrireZa.BOL.ATR
{
    /// <summary>
    /// This is the business class representation of the ValviVik "RFID Transaction" concept.
    /// </summary>
    [Serializable]
    public class RFIDTransaction : TransactionableObject<RFIDTransaction>, IUserValuePrefix
    {
        /// <summary>
        /// Bin found by the latest GetBinObject call, kept so CreateBatchLogRecord can read the
        /// bin's default quantity without a second lookup. It is not serialized, so on a copy that
        /// crossed a serialization boundary it starts as null and the lookup runs again.
        /// </summary>
        [NonSerialized]
        private STATION _lastStation = null;

        #region BO Constructor

        //Constructor
        protected RFIDTransaction()
        {
            // Turns off the inherited IEditableObject handling for this object; the constructor is
            // protected, so instances come only from the factory and the data portal.
            DisableIEditableObject = true;
        }

        #region BO Factory Methods

        //Factory for creating a new RFIDTransacion object instance
        public static RFIDTransaction Create()
        {
            // Creates the instance through the CSLA data portal, then runs every rule once, so a
            // fresh object already lists as broken whichever required values (employee, crib,
            // device, RFID) are not yet set.
            var item = DataPortal.Create<RFIDTransaction>();
            item.ValidationRules.CheckRules();
            return item;
        }

        #endregion

        #endregion

        #region Data Access

        /// <summary>
        /// Child-create path: the rules are checked first and InitDefaults then fills in the
        /// employee, crib and date from the current session.
        /// </summary>
        protected override void Child_Create()
        {
            ValidationRules.CheckRules();
            InitDefaults();
        }

        /// <summary>
        /// Stamps the defaults from the current session: the logged-in employee's id, the current
        /// crib number and the current time. Callers can overwrite any of the three afterwards, as
        /// LoadFromBatchLog does with the stored values.
        /// </summary>
        internal void InitDefaults()
        {
            EmployeeID = EMPLOYEE.GetCurrentUserId();
            Crib = WORMapper.Crib.CurrentCribNo;
            TransDate = DateTimeHelper.CurrentTime;
        }

        #endregion

        #region IUserValuePrefix Members

        string IUserValuePrefix.UserValuePrefix
        {
            // The prefix is empty for every instance of this type.
            get { return string.Empty; }
        }

        #endregion

        #region Properties

        #region DeviceID

        //Define the PropertyInfo<> for the DeviceID property
        static PropertyInfo<string> DeviceIDProperty = RegisterProperty<string>(new PropertyInfo<string>("DeviceID"));

        //Property: DeviceID
        public string DeviceID
        {
            // Required by a StringRequired rule; written to BatchDeviceId by CreateBatchLogRecord
            // and read back from it by LoadFromBatchLog.
            get { return GetProperty(DeviceIDProperty); }
            set { SetProperty(DeviceIDProperty, value); }
        }
        #endregion

        #region DeviceSequenceNo

        //Define the PropertyInfo<> for the DeviceSequenceNo property
        static PropertyInfo<int> DeviceSequenceNoProperty = RegisterProperty<int>(new PropertyInfo<int>("DeviceSequenceNo"));

        //Property: DeviceSequenceNo
        public int DeviceSequenceNo
        {
            // Device-side sequence number, carried to and from BatchSequenceNo of the batch log
            // record.
            get { return GetProperty(DeviceSequenceNoProperty); }
            set { SetProperty(DeviceSequenceNoProperty, value); }
        }
        #endregion

        #region RFIDNo

        //Define the PropertyInfo<> for the RFIDNo property
        static PropertyInfo<int> RFIDNoProperty = RegisterProperty<int>(new PropertyInfo<int>("RFIDNo"));

        //Property: RFIDNo
        public int RFIDNo
        {
            // Key of the scanned RFID row. RFIDObject is looked up with this key, and two rules
            // require that an RFID row with this key exists and that it resolves to a batch item
            // qualifier.
            get { return GetProperty(RFIDNoProperty); }
            set { SetProperty(RFIDNoProperty, value); }
        }
        #endregion

        #region TransType

        private static PropertyInfo<RFIDTransType> TransTypeProperty = RegisterProperty<RFIDTransType>(new PropertyInfo<RFIDTransType>("TransType"));

        /// <summary>
        /// Selects the processing path in Update and the BatchMode code written by
        /// CreateBatchLogRecord; LoadFromBatchLog only ever produces ISSUE or RETURN_USED.
        /// </summary>
        public RFIDTransType TransType
        {
            get { return GetProperty(TransTypeProperty); }
            set { SetProperty(TransTypeProperty, value); }
        }

        #endregion

        #region TransDate

        //Define the PropertyInfo<> for the TransDate property
        static PropertyInfo<System.DateTime> TransDateProperty = RegisterProperty<System.DateTime>(new PropertyInfo<System.DateTime>("TransDate"));

        /// <summary>
        /// When the scan happened. It becomes the date of every TRANS row this object books and the
        /// status date used on the stale and transfer paths.
        /// </summary>
        public System.DateTime TransDate
        {
            get { return GetProperty(TransDateProperty); }
            set { SetProperty(TransDateProperty, value); }
        }
        #endregion

        #region Crib

        //Define the PropertyInfo<> for the Crib property
        static PropertyInfo<int> CribProperty = RegisterProperty<int>(new PropertyInfo<int>("Crib"));

        //Property: Crib
        public int Crib
        {
            // Crib where the scan is processed. Rules require it to be at least 1 and to exist,
            // and any bin whose crib differs from it counts as foreign in
            // IsForeignCribTransaction.
            get { return GetProperty(CribProperty); }
            set { SetProperty(CribProperty, value); }
        }
        #endregion

        #region EmployeeID

        //Define the PropertyInfo<> for the EmployeeID property
        static PropertyInfo<string> EmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));

        //Property: EmployeeID
        public string EmployeeID
        {
            // Scanning employee, validated as required and existing; written as both Employee and
            // IssuedTo on TRANS rows and as BatchEmployee and BatchIssuedTo on the batch log row.
            get { return GetProperty(EmployeeIDProperty); }
            set { SetProperty(EmployeeIDProperty, value); }
        }
        #endregion

        #region User1

        //Define the PropertyInfo<> for the User1 property
        static PropertyInfo<string> User1Property = RegisterProperty<string>(new PropertyInfo<string>("User1"));

        //Property: User1
        public string User1
        {
            // User1 through User6 are copied one to one into BatchUser1 to BatchUser6 when a batch
            // log record is built, and UserTableInfo copies them onto TRANS and checkout rows.
            get { return GetProperty(User1Property); }
            set { SetProperty(User1Property, value); }
        }
        #endregion

        #region User2

        //Define the PropertyInfo<> for the User2 property
        static PropertyInfo<string> User2Property = RegisterProperty<string>(new PropertyInfo<string>("User2"));

        //Property: User2
        public string User2
        {
            get { return GetProperty(User2Property); }
            set { SetProperty(User2Property, value); }
        }
        #endregion

        #region User3

        //Define the PropertyInfo<> for the User3 property
        static PropertyInfo<string> User3Property = RegisterProperty<string>(new PropertyInfo<string>("User3"));

        //Property: User3
        public string User3
        {
            get { return GetProperty(User3Property); }
            set { SetProperty(User3Property, value); }
        }
        #endregion

        #region User4

        //Define the PropertyInfo<> for the User4 property
        static PropertyInfo<string> User4Property = RegisterProperty<string>(new PropertyInfo<string>("User4"));

        //Property: User4
        public string User4
        {
            get { return GetProperty(User4Property); }
            set { SetProperty(User4Property, value); }
        }
        #endregion

        #region User5

        //Define the PropertyInfo<> for the User5 property
        static PropertyInfo<string> User5Property = RegisterProperty<string>(new PropertyInfo<string>("User5"));

        //Property: User5
        public string User5
        {
            get { return GetProperty(User5Property); }
            set { SetProperty(User5Property, value); }
        }
        #endregion

        #region User6

        //Define the PropertyInfo<> for the User6 property
        static PropertyInfo<string> User6Property = RegisterProperty<string>(new PropertyInfo<string>("User6"));

        //Property: User6
        public string User6
        {
            get { return GetProperty(User6Property); }
            set { SetProperty(User6Property, value); }
        }
        #endregion

        #region BatchItemQualifier

        //Define the PropertyInfo<> for the BatchItemQualifier property
        static PropertyInfo<string> BatchItemQualifierProperty = RegisterProperty<string>(new PropertyInfo<string>("BatchItemQualifier"));

        //Property: BatchItemQualifier
        public string BatchItemQualifier
        {
            // Filled as a side effect of the ValidRFID rule from
            // BatchManager.GetBatchItemQualifier, then copied into the batch log record.
            get { return GetProperty(BatchItemQualifierProperty); }
            set { SetProperty(BatchItemQualifierProperty, value); }
        }

        #endregion

        #region IsStale

        //Define the PropertyInfo<> for the IsStale property
        static PropertyInfo<bool> IsStaleProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsStale"));

        //Property: IsStale
        public bool IsStale
        {
            // When true, Update sends issues to StaleIssueTransaction and returns to
            // StaleReturnTransaction. Those write STALE_COMPLETED rows and touch the serial item
            // only through status history, not through its own record.
            get { return GetProperty(IsStaleProperty); }
            set { SetProperty(IsStaleProperty, value); }
        }
        #endregion

        #region OtherRFIDNo

        //Define the PropertyInfo<> for the OtherRFIDNo property
        static PropertyInfo<int?> OtherRFIDNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("OtherRFIDNo"));

        //Property: OtherRFIDNo
        public int? OtherRFIDNo
        {
            // Second tag of a two-tag scan; a nonzero value makes Update save an RFIDTagExchange
            // between RFIDNo and this tag before the type-specific processing runs, whatever the
            // TransType.
            get { return GetProperty(OtherRFIDNoProperty); }
            set { SetProperty(OtherRFIDNoProperty, value); }
        }
        #endregion

        #region TransReasonCode

        private static PropertyInfo<string> TransReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("TransReasonCode"));

        public string TransReasonCode
        {
            // Optional reason code; ReturnTransaction saves it as a TRANSDETAIL row for the return
            // record when it is not empty.
            get { return GetProperty(TransReasonCodeProperty); }
            set { SetProperty(TransReasonCodeProperty, value); }
        }

        #endregion

        #region RFIDObject

        /// <summary>
        /// RFID object tied to RFIDNo through a dependency property; every processing method reads
        /// the tag through it.
        /// </summary>
        static DependencyPropertyInfo<RFID, int> RFIDObjectProperty =
            (DependencyPropertyInfo<RFID, int>)RegisterProperty<RFID>(new DependencyPropertyInfo<RFID, int>("RFIDObject"));

        [System.ComponentModel.Browsable(false)]
        public RFID RFIDObject
        {
            // The current RFIDNo is passed as the key of the dependency lookup.
            get { return GetDependencyProperty<RFID, int>(RFIDObjectProperty, RFIDNo); }
            protected set
            {
                // Stores the object with RFIDNoProperty as its key property. Only this class and
                // subclasses can set it, as Reset does.
                SetDependencyProperty(RFIDObjectProperty, value, RFIDNoProperty);
            }
        }

        #endregion

        #region BatchLogNo

        private static PropertyInfo<int?> BatchLogNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatchLogNo"));
        public int? BatchLogNo
        {
            // Key of the BatchLog row for this scan. Once it has a value WriteToBatchLog writes no
            // second row, and a nonzero value makes Update skip processing.
            get { return GetProperty(BatchLogNoProperty); }
            set { SetProperty(BatchLogNoProperty, value); }
        }

        #endregion

        #region TransNumber

        private static PropertyInfo<int?> TransNumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("TransNumber"));
        public int? TransNumber
        {
            // Number of the last TRANS row booked for this scan. A nonzero value means processing
            // is done: Update skips the object and CreateBatchLogRecord writes an OK status.
            get { return this.GetProperty(TransNumberProperty); }
            set { this.SetProperty(TransNumberProperty, value); }
        }

        #endregion

        #region ErrorMessage

        private static PropertyInfo<string> ErrorMessageProperty = RegisterProperty<string>(new PropertyInfo<string>("ErrorMessage"));
        public string ErrorMessage
        {
            // Processing error text, settable only inside the assembly. When TransNumber is zero
            // and this text is not empty, it becomes the batch log message, trimmed to the column
            // width.
            get { return this.GetProperty(ErrorMessageProperty); }
            internal set { this.SetProperty(ErrorMessageProperty, value); }
        }

        #endregion

        #region WO Properties

        #region WoNo

        private static PropertyInfo<int?> WoNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("WoNo"));

        //Property: WoNo
        public int? WoNo
        {
            // Work order to bill on issue. When set, IssueTransaction adds the cost to the order
            // and records the item on its task lines.
            get { return GetProperty(WoNoProperty); }
            set { SetProperty(WoNoProperty, value); }
        }

        #endregion

        #endregion

        #endregion

        #region Business Methods

        /// <summary>
        /// Get the related bin object to update if one can be determined from the combination of the RFIDObject property
        /// and (optionally) the Crib/CribBin request fields.
        /// </summary>
        /// <returns>The StationObject object to update if successful, otherwise null</returns>
        private STATION GetBinObject()
        {
            // Bin resolution by tag type: a STATION tag names its bin directly, an ITEM_SERIAL tag
            // uses the bin of its serial item, and an ITEM tag asks BinLocator for the unique bin
            // holding that item in Crib. Any other tag type leaves the result null.
            STATION station = null;
            RFID rfid = RFIDObject;
            if (rfid.TagType == RFID.TagTypes.STATION)
            {
                station = rfid.BinObject;
            }
            else if (rfid.TagType == RFID.TagTypes.ITEM_SERIAL)
            {
                station = rfid.ItemSerialObject.Station;
            }
            else if (rfid.TagType == RFID.TagTypes.ITEM)
            {
                station = BinLocator.GetUniqueCribBinForItem(Crib, rfid.ItemNumber, false);
            }
            // Cached even when null; CreateBatchLogRecord treats a null cache as empty and calls
            // this method again.
            _lastStation = station;
            return station;
        }

        /// <summary>
        /// Refresh the RFIDObject instance
        /// </summary>
        internal void Reset()
        {
            // Reloads the tag from the database by RFIDNo and replaces the object RFIDObject
            // holds, so later processing sees current tag data.
            RFIDObject = RFID.Get(RFIDNo);
        }

        /// <summary>
        /// Update the transaction set to database record(s)
        /// </summary>
        internal void Update(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet parent)
        {
            // Processing happens only for a scan with no booked TRANS row, so calling Update twice
            // on the same object books nothing the second time.
            bool doUpdate = true;
            if (TransNumber.GetValueOrDefault() != 0)
            {
                // there's already an associated server transaction record,
                // no further updating required
                doUpdate = false;
            }
            if (doUpdate)
            {
                // A nonzero BatchLogNo also stops processing. WriteToBatchLog and LoadFromBatchLog
                // both set it, so scans written to or read from the batch log pass through
                // untouched.
                if (BatchLogNo.GetValueOrDefault() == 0)
                {
                    // there's not an associated batch log record,
                    // we can at least process the transaction directly on the DB server
                    if (OtherRFIDNo.GetValueOrDefault() != 0)
                    {
                        //we have a scan of 2 items in the return_new case
                        RFIDTagExchange exchange = RFIDTagExchange.Create(RFIDNo, OtherRFIDNo.Value);
                        // The tag exchange is saved in the same enclosing transaction as the
                        // records booked by the switch below.
                        exchange.Update(transaction);
                    }
                    // Dispatch on the transaction type. A value with no case here books nothing
                    // and TransNumber stays empty. The three RETURN_USED, RETURN_UNSERVICEABLE and
                    // RETURN_SCRAPPED cases share one method that branches on the type internally.
                    switch (TransType)
                    {
                        case RFIDTransType.ISSUE:
                            IssueTransaction(transaction, parent);
                            break;
                        case RFIDTransType.RETURN_USED:
                        case RFIDTransType.RETURN_UNSERVICEABLE:
                        case RFIDTransType.RETURN_SCRAPPED:
                            ReturnTransaction(transaction, parent);
                            break;
                        case RFIDTransType.RETURN_NEW_FOR_OLD:
                            ReturnNew(transaction, parent);
                            break;
                        case RFIDTransType.TRANSFER:
                            // CompleteTransfer falls back to ReturnTransaction when it finds no
                            // matching open transfer for the serial item.
                            CompleteTransfer(transaction, parent);
                            break;
                    }
                }
            }
        }

        public RFIDTransaction WriteToBatchLog()
        {
            // Writes this scan's batch log row in a transaction of its own through
            // WriteToBatchLogCommand and returns the RFIDTransaction the command yields.
            return TransactionalCommand<WriteToBatchLogCommand, RFIDTransaction>.Execute(this);
        }

        //Wrap this call in its own transaction to ensure it's committed
        [Serializable]
        private class WriteToBatchLogCommand : TransactionalCommand<WriteToBatchLogCommand, RFIDTransaction>
        {
            protected override void Execute(TransactionContext context)
            {
                // Runs inside the command's own transaction context with no parent set, so the
                // batch log row is saved directly rather than through TRANS.UpdateAndSetBatchId.
                _arg.WriteToBatchLog(context, null);
            }
        }

        internal void WriteToBatchLog(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet parent)
        {
            // Writes at most once per object: once BatchLogNo has a value, even zero, nothing is
            // written.
            if (!this.BatchLogNo.HasValue)
            {
                WORMapper.BatchLog batchLog = this.CreateBatchLogRecord();
                if (null != parent)
                {
                    // With a parent set, the row is saved through TRANS.UpdateAndSetBatchId
                    // together with the parent.
                    TRANS.UpdateAndSetBatchId(transaction, batchLog, parent);
                }
                else
                {
                    // Without a parent the row is saved on its own in the given transaction.
                    batchLog.Update(transaction);
                }
                // Read after the save, so the key the row holds once saved is what gets stored.
                this.BatchLogNo = batchLog.BatchLogNo;
            }
        }
        /// <summary>
        /// Create and initialize a new RFIDTransaction instance from the provided BatchLog record
        /// </summary>
        /// <param name="b">The source BatchLog instance</param>
        /// <returns>The new RFIDTransaction instance</returns>
        public static RFIDTransaction LoadFromBatchLog(WORMapper.BatchLog b)
        {
            // Starts from Create, so the rules have already run once before the fields below are
            // filled in.
            RFIDTransaction rfidTran = RFIDTransaction.Create();
            // BatchRFIDNo and BatchTransDate must have values; reading Value on an empty nullable
            // throws InvalidOperationException.
            rfidTran.RFIDNo = b.BatchRFIDNo.Value;
            // Only BatchMode 'ISSUE' maps back to ISSUE. Every other mode, including the 'RETNE',
            // 'RETUN' and 'TRANS' codes written by CreateBatchLogRecord, comes back as
            // RETURN_USED.
            if (b.BatchMode == "ISSUE")
            {
                rfidTran.TransType = RFIDTransType.ISSUE;
            }
            else
            {
                rfidTran.TransType = RFIDTransType.RETURN_USED;
            }
            rfidTran.EmployeeID = b.BatchIssuedTo;
            // A leading '/E' on the stored issued-to value is stripped, so '/E1234' becomes
            // '1234'. BatchIssuedTo must not be null, because StartsWith is called on it.
            if (rfidTran.EmployeeID.StartsWith("/E"))
            {
                rfidTran.EmployeeID = rfidTran.EmployeeID.Substring(2);
            }
            // A missing home crib becomes 0, which the crib rule (minimum 1) reports as broken.
            rfidTran.Crib = b.BatchHomeCrib.GetValueOrDefault();
            rfidTran.DeviceID = b.BatchDeviceId;
            rfidTran.DeviceSequenceNo = b.BatchSequenceNo;
            rfidTran.TransDate = b.BatchTransDate.Value;
            // A nonzero BatchLogNo means Update will not process the rebuilt object and
            // WriteToBatchLog will not write it again.
            rfidTran.BatchLogNo = b.BatchLogNo;
            return rfidTran;
        }
        /// <summary>
        /// Convert this RFIDTransaction instance into a new BatchLog record instance without persisting it
        /// </summary>
        /// <returns>The new BatchLog instance</returns>
        public BatchLog CreateBatchLogRecord()
        {
            // Builds a BatchLog row that mirrors this scan without saving it. The crib is narrowed
            // to short and also used as the home crib.
            BatchLog batchLogRecord = BatchLog.Create();
            batchLogRecord.BatchDeviceId = DeviceID;
            batchLogRecord.BatchSequenceNo = DeviceSequenceNo;
            batchLogRecord.BatchCrib = (short)Crib;
            batchLogRecord.BatchHomeCrib = batchLogRecord.BatchCrib;
            batchLogRecord.BatchRFIDNo = RFIDNo;
            // The quantity starts null and is filled from the bin's default quantity when a bin
            // can be found.
            batchLogRecord.BatchQuantity = null;
            try
            {
                // Reuses the bin cached by GetBinObject when there is one. Any exception during
                // the lookup is caught and discarded, leaving BatchQuantity null, so a record can
                // still be built for a scan whose tag cannot be resolved.
                STATION station = _lastStation;
                if (null == station)
                {
                    station = GetBinObject();
                }
                if (null != station)
                {
                    batchLogRecord.BatchQuantity = station.EffectiveDefaultQty;
                }
            }
            catch (Exception) { }
            batchLogRecord.BatchDeviceId = DeviceID;
            batchLogRecord.BatchEmployee = EmployeeID;
            batchLogRecord.BatchIssuedTo = batchLogRecord.BatchEmployee;
            // BatchStatusDate is the time the record is built, while BatchTransDate below is the
            // scan time.
            batchLogRecord.BatchStatusDate = DateTimeHelper.CurrentTime;
            // Status rules: a booked TRANS row gives OK. Otherwise the row is ERROR, and its
            // message is, in order of preference, the ErrorMessage text, the first broken
            // validation rule, or the processing-pending resource text.
            if (TransNumber.GetValueOrDefault() != 0)
            {
                batchLogRecord.BatchStatusCode = (int)BatchLogStatusCode.OK;
                batchLogRecord.BatchLogMsg = Properties.Resources.IDS_OK;
            }
            else if (String.IsNullOrEmpty(ErrorMessage))
            {
                batchLogRecord.BatchStatusCode = (int)BatchLogStatusCode.ERROR;
                string reason;
                // The broken-rule text is looked up only when the object is invalid and is cut to
                // the width of the BatchLogMsg column.
                if (!IsValid && Csla.WORMapper.Validation.BrokenRulesAnalyzer.GetFirstBrokenRule(this, out reason))
                {
                    batchLogRecord.BatchLogMsg = BatchLog.TrimToFitDatabaseField(reason, "BatchLogMsg");
                }
                if (String.IsNullOrEmpty(batchLogRecord.BatchLogMsg))
                {
                    // Reached when the object is valid or no rule text was found, so a record that
                    // is not yet processed still carries a message.
                    batchLogRecord.BatchLogMsg = Properties.Resources.IDS_PROCESSINGPENDING;
                }
            }
            else
            {
                batchLogRecord.BatchStatusCode = (int)BatchLogStatusCode.ERROR;
                // The stored error text is trimmed to the BatchLogMsg column width before it is
                // written.
                batchLogRecord.BatchLogMsg = BatchLog.TrimToFitDatabaseField(ErrorMessage, "BatchLogMsg");
            }
            // BatchMode code per type. RETURN_SCRAPPED has no case, so its row keeps whatever
            // BatchMode BatchLog.Create left.
            switch (TransType)
            {
                case RFIDTransType.ISSUE:
                    batchLogRecord.BatchMode = "ISSUE";
                    break;
                case RFIDTransType.RETURN_USED:
                    batchLogRecord.BatchMode = "RETUR";
                    break;
                case RFIDTransType.RETURN_NEW_FOR_OLD:
                    batchLogRecord.BatchMode = "RETNE";
                    break;
                case RFIDTransType.RETURN_UNSERVICEABLE:
                    batchLogRecord.BatchMode = "RETUN";
                    break;
                case RFIDTransType.TRANSFER:
                    batchLogRecord.BatchMode = "TRANS";
                    break;

            }
            // The qualifier set by ValidRFID, the six user fields and the scan time are copied
            // last.
            batchLogRecord.BatchItemQualifier = BatchItemQualifier;
            batchLogRecord.BatchUser1 = User1;
            batchLogRecord.BatchUser2 = User2;
            batchLogRecord.BatchUser3 = User3;
            batchLogRecord.BatchUser4 = User4;
            batchLogRecord.BatchUser5 = User5;
            batchLogRecord.BatchUser6 = User6;
            batchLogRecord.BatchTransDate = TransDate;
            return batchLogRecord;
        }
        /// <summary>
        /// Perform a transaction based on current RFIDtransaction field values
        /// </summary>
        /// <param name="transaction">The enclosing transaction context</param>
        private void IssueTransaction(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet mgr)
        {
            // A stale scan takes the reduced path in StaleIssueTransaction and returns without
            // running any of the steps below.
            if (IsStale)
            {
                StaleIssueTransaction(transaction, mgr);
                return;
            }

            RFID rfid = RFIDObject;
            EMPLOYEE employee = EMPLOYEE.Get(EmployeeID);
            INVENTRY item = rfid.ItemObject;
            // The item number is empty when the tag has no item, which keeps the work-order task
            // lookup from running before the null-item check below throws.
            string itemNo = null != item ? item.ItemNumber : string.Empty;
            CHECKOUT checkOutRecord = null;
            ItemSerial serializedItem = rfid.ItemSerialObject;
            TRANS transaction_rec = null;
            STATION station = GetBinObject();
            string origBin = null == station ? string.Empty : station.CribBin;
            decimal price;
            bool issuedFromTemporaryBin = false;
            WORMapper.WOTaskItem taskItem = null;
            WORMapper.WO wo = null;
            // A work order is loaded only when WoNo is set. Its first task line for this item,
            // ordered by WOTASKITEMNO, is kept for updating later; when there is none, a new line
            // is created in the loop.
            if (null != (wo = GetWo()) && !string.IsNullOrEmpty(itemNo))
            {
                taskItem = WORMapper.WOTaskItem.GetFirst
                    ("WOTASKITEM.WONo = {0} AND WOTASKITEM.ItemNumber = {1}", "WOTASKITEMNO", WoNo, itemNo);
            }

            if (null == item)
            {
                // Thrown before this method has written any record.
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            /* Do we have a serialized item? If so, get the serial ID if available... */
            string serialID = rfid.SerialID;
            // A serialized item whose tag carries no serial ID gets one from the tag's resolver,
            // and the matching ItemSerial then replaces the one read from the tag.
            if (string.IsNullOrEmpty(serialID) && item.IsSerialized)
            {
                serialID = rfid.ResolveSerialID();
                if (!String.IsNullOrEmpty(serialID))
                {
                    serializedItem = WORMapper.ItemSerial.Get(serialID);
                }
            }
            if (item.IsSerialized && null == serializedItem)
            {
                // A serialized item cannot be issued without its serial record.
                throw new WxException(string.Format("Cannot resolve valid Serial ID for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }
            if (item.IsSerialized)
            {
                // With no bin, or when this crib is not the item's effective home crib, a
                // return-to-home-crib transfer is created and the issue is booked from the
                // transfer's CribBinFrom. The out flag reports whether a temporary bin was used,
                // which later skips the bin and plant quantity changes.
                if (null == station || Crib != serializedItem.GetEffectiveHomeCrib())
                {
                    WORMapper.Transfers transfer = TransferManager.CreateReturnToHomeCribTransfer
                        (
                            transaction, serializedItem, Crib, false, out WORMapper.STATION tempStation, out issuedFromTemporaryBin
                        );
                    station = WORMapper.STATION.Get(transfer.CribBinFrom);
                }
                else if (station.Crib != Crib)
                {
                    //Delete any serialized tracking tranfers for this serial ID (if any are pending)
                    TransferManager.DeleteSerializedTrackingTransfers(transaction, serializedItem.SerialID);
                    //Move the item registration to the previous bin to consolidate bin quantities
                    string previousBinCribBin = serializedItem.LocatePreviousBin(Crib);
                    // This crib is the home crib but the bin lies in another crib: pending
                    // tracking transfers are deleted and the item is re-registered to the last bin
                    // it used in this crib, or to a new temporary bin when there is none.
                    if (!String.IsNullOrEmpty(previousBinCribBin))
                    {
                        station = WORMapper.STATION.Get(previousBinCribBin);
                    }
                    else
                    {
                        station = Managers.BinManager.BinManager.CreateTemporaryBin(transaction, Crib, item.ItemNumber);
                        issuedFromTemporaryBin = true;
                    }
                }
            }
            // An ITEM tag whose item has no unique bin is still issued, from a temporary bin
            // created in this crib.
            if (null == station && rfid.TagType == RFID.TagTypes.ITEM)
            {
                station = Managers.BinManager.BinManager.CreateTemporaryBin(transaction, Crib, item.ItemNumber);
                issuedFromTemporaryBin = true;
            }
            if (null == station)
            {
                // Any other tag type that ends up without a bin cannot be issued.
                throw new WxException(string.Format("Cannot resolve valid CribBin location for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            // A bin in another crib marks the issue as foreign: bin quantity is left alone, and
            // ForceForeignCribTransaction later moves the TRANS row to this crib.
            bool foreignCribTransaction = IsForeignCribTransaction(station.CribBin);

            LotNumberManager lotNumberManager = null;

            string cribBin = station.CribBin;
            string origStationBin = station.CribBin;
            string itemNumber = rfid.GetEffectiveItemNumber();
            if (null == item)
            {
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }
            // The issue goes onto a checkout record when the crib applies FOD control to this item
            // and employee, or when the item is returnable. Otherwise it is treated as
            // consumption.
            bool isFOD = station.CribObject.IsFODControl(item, employee);
            bool addToCheckOut = isFOD || item.IsReturnable;
            // The quantity issued is the bin's default quantity, not a scanned count. Each loop
            // pass books one price segment of it as its own TRANS row.
            int quantity = station.EffectiveDefaultQty;
            int transQty = 0;

            // A nonzero lot number on the tag brings in a LotNumberManager, which adjusts lot
            // quantities for each TRANS row.
            if (rfid.LotNo.GetValueOrDefault() != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(rfid.LotNo.Value);
            }

            // Type code 'ISSUE' for SUPPLY items and 'ISSRT' for every other item type.
            var type_description = station.InventoryItem.IsItemType(ItemTypes.SUPPLY) ? "ISSUE" : "ISSRT";

            // With scheduled price changes enabled, the first pending price entry caps how much is
            // issued at the current price.
            bool scheduledPriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

            DelayedUpdateFlags delayedUpdateFlags = 0;
            // Worked example: a default quantity of 10 and a pending entry of 4 give a first pass
            // of 4 at the current IssuePrice. That uses up the entry, so ApplyPriceChange runs.
            // The remaining 6 go in a second pass after the station is refreshed, at the
            // IssuePrice the refreshed station reports.
            while (quantity > 0)
            {
                PendingPrice nextPriceChange = null;
                if (scheduledPriceChange && station.PendingPriceList.Count > 0)
                {
                    nextPriceChange = station.PendingPriceList[0];
                }
                // The split happens only when the remaining quantity exceeds the entry's quantity.
                // An entry of 10 or more against 10 remaining lets the whole amount go in a single
                // pass.
                if (null != nextPriceChange && null != nextPriceChange.Quantity && nextPriceChange.Quantity.Value > 0 && (quantity > nextPriceChange.Quantity.Value))
                {
                    quantity -= nextPriceChange.Quantity.Value;
                    transQty = nextPriceChange.Quantity.Value;
                }
                else
                {
                    transQty = quantity;
                    quantity = 0;
                }
                price = station.IssuePrice;
                // Cost of this pass, e.g. 4 units at 2.50 give 10.00. The item's and the
                // employee's running totals both grow by it.
                decimal transCost = transQty * price;

                item.UpdateTotals(transaction, transCost);
                employee.UpdateTotals(transaction, transCost);

                // The bin quantity drops only for a bin that is neither temporary nor foreign, and
                // AdjustBinQuantity may recount it from tags instead of applying the delta.
                if (false == issuedFromTemporaryBin && false == foreignCribTransaction)
                {
                    AdjustBinQuantity(transaction, station, -transQty, mgr);
                }

                transaction_rec = TRANS.Create(station, type_description, TransDate);
                transaction_rec.Cost = transCost;
                transaction_rec.Employee = EmployeeID;
                transaction_rec.IssuedTo = EmployeeID;
                transaction_rec.Quantity = transQty;

                // sanity
                if (station.BinQuantity < 0)
                {
                    // A negative bin quantity is clamped to zero, and the TRANS row then carries
                    // no bin quantity.
                    station.BinQuantity = 0;
                    transaction_rec.Binqty = null;
                }
                // Consumes the pending entry: 4 pending and 3 issued leave 1. Once the issued
                // quantity reaches the pending quantity, the new price is applied to the station.
                if (null != nextPriceChange)
                {
                    if (nextPriceChange.Quantity > transaction_rec.Quantity)
                    {
                        nextPriceChange.Quantity = nextPriceChange.Quantity - transaction_rec.Quantity;
                    }
                    else
                    {
                        nextPriceChange.ApplyPriceChange(station);
                    }
                }
                // Consumption without a checkout: the plant quantity drops unless a temporary bin
                // was used, and the row counts toward this month's usage, with a null usage
                // starting from 0.
                if (!addToCheckOut)
                {
                    if (!issuedFromTemporaryBin)
                    {
                        station.Quantity = station.Quantity - transaction_rec.Quantity;
                    }

                    /* If qty <> none for the purpose then consider that a usage for the bin. */
                    transaction_rec.UsageType = (byte)TRANS.TransactionUsageTypes.USAGE_COUNT;
                    station.UsageThisMonth = (null == station.UsageThisMonth ? 0 : station.UsageThisMonth) + transaction_rec.Quantity;
                }

                // The last-issue date is updated and the station saved on every pass, before the
                // serial, checkout and delayed bin updates.
                station.UpdateDateLastIssue(transaction_rec.Transdate);
                station.Update(transaction);

                // The serial item becomes IN_USE, is assigned to the employee and moved to this
                // bin, and gets a status history row and recalculated gauge dates.
                if (serializedItem != null)
                {
                    transaction_rec.RepairCalCycle = serializedItem.RepairCalCycle;

                    int inactiveDays = 0;
                    // A MISSING item accrues inactive days: a status date 10 days before TransDate
                    // adds 10 to the gauge's InactiveDays. Without a status date, the TRANS row's
                    // date is used instead.
                    if (serializedItem.IsStatus(GaugeStatuses.MISSING))
                    {
                        DateTime inProgressDate = serializedItem.StatusDate ?? transaction_rec.Transdate.Value;
                        TimeSpan inProgress = TransDate - inProgressDate.Date;
                        inactiveDays = inProgress.Days;
                    }
                    serializedItem.Status = (int)GaugeStatuses.IN_USE;
                    serializedItem.StatusDate = transaction_rec.Transdate;
                    
                    serializedItem.DateLastIssue = transaction_rec.Transdate;

                    transaction_rec.SerialID = serializedItem.SerialID;

                    // Any nonzero auto-update option in the bin's cycle count statistics also
                    // marks the serial item as counted at its new status date.
                    byte? autoRecordCount = station.GetCycleCountStatisticsObject(false).CacheObject.AutoUpdateSerialIDOption;
                    if (autoRecordCount.GetValueOrDefault() != 0)
                    {
                        serializedItem.DateLastCount = serializedItem.StatusDate;
                    }

                    serializedItem.SerialIDEmployee = transaction_rec.IssuedTo;
                    serializedItem.CribBin = station.CribBin;
                    // History is written with the serial item's new status, date, employee and
                    // bin, before the item itself is saved.
                    SerialItemManager.RecordStatusHistory
                    (
                        serializedItem.SerialID,
                        serializedItem.Status.Value,
                        transaction_rec.Employee,
                        serializedItem.StatusDate.Value,
                        serializedItem.SerialIDEmployee,
                        string.Empty,
                        serializedItem.CribBin,
                        serializedItem.ParentID
                    );

                    if (null != serializedItem.Gauge)
                    {
                        serializedItem.Gauge.InactiveDays = (serializedItem.Gauge.InactiveDays ?? 0) + inactiveDays;
                        // Gauge dates are recalculated with a direction of -1, keeping the last
                        // certification date, and the gauge is saved before the serial item.
                        SerialItemManager.RecalcGaugeDates(serializedItem.Gauge, serializedItem, -1, SerialStatusTransitionFlags.PreserveLastCertificationDate);

                        serializedItem.Gauge.Update(transaction);
                    }
                    serializedItem.Update(transaction);
                }

                // Any existing checkout record for the tag is purged on every pass before a new
                // one may be created.
                rfid.PurgeCheckOutRecord(transaction);
                if (addToCheckOut)
                {
                    // New checkout: cost, item, issue date and quantity (narrowed to short) come
                    // from the TRANS row, the serial ID from the resolved value, and the
                    // RFID-context user fields from this object.
                    checkOutRecord = CHECKOUT.Create();
                    checkOutRecord.CheckOutRFIDNo = RFIDNo;
                    checkOutRecord.Consignment = transaction_rec.Consignment;
                    checkOutRecord.Employee = transaction_rec.IssuedTo;
                    UserTableInfo.CopyUserFields(this, checkOutRecord, UserTableInfo.context.RFID);
                    checkOutRecord.Cost = transaction_rec.Cost;
                    checkOutRecord.Item = transaction_rec.Item;
                    checkOutRecord.Quantity = (short)transaction_rec.Quantity.Value;
                    checkOutRecord.SerialID = serialID;
                    checkOutRecord.DateIssued = transaction_rec.Transdate;
                    checkOutRecord.CribBin = cribBin;
                    if (String.Compare(origStationBin, cribBin) != 0)
                    {
                        transaction_rec.OtherCribBin = cribBin;
                    }
                    // Due date is the issue date plus the bin's checkout time limit, if there is
                    // one, and an earlier gauge certification date takes precedence. Issued on the
                    // 1st with a 14-day limit makes it due on the 15th, but a certification due on
                    // the 10th makes it the 10th.
                    TimeSpan? limit = station.ComputeCheckOutTimeLimit(-1);
                    if (limit.HasValue)
                    {
                        checkOutRecord.DATEDUE = ((DateTime)checkOutRecord.DateIssued).Add(limit.Value);
                    }
                    if (null != serializedItem && serializedItem.Gauge != null)
                    {
                        if (serializedItem.Gauge.NextCertifyDate != null &&
                            (checkOutRecord.DATEDUE == null || serializedItem.Gauge.NextCertifyDate < checkOutRecord.DATEDUE))
                        {
                            checkOutRecord.DATEDUE = serializedItem.Gauge.NextCertifyDate;
                        }

                    }
                    if (null != lotNumberManager)
                    {
                        checkOutRecord.LotNo = lotNumberManager.LotNo;
                    }
                    if (isFOD)
                    {
                        // FOD-controlled checkouts are flagged as on-tool.
                        checkOutRecord.CheckoutFODControl = (byte)CHECKOUT.CheckoutFODControlType.OnTool;
                    }
                    // Saved before the TRANS row, so the checkout's Id can be stored as the row's
                    // RelatedKey.
                    checkOutRecord.Update(transaction);

                    transaction_rec.RelatedKey = string.Format("{0}", checkOutRecord.Id);

                    byte? autoScrapOption = station.InventoryItem.AutoScrapOption;
                    // An auto-scrap option of 2 adds the turn-in-after-update flag. The flag
                    // variable is declared outside the loop, so once set it also applies to every
                    // later pass.
                    if (2 == (int?)autoScrapOption)
                    {
                        delayedUpdateFlags |= DelayedUpdateFlags.TurnInAfterUpdateAutomatically;
                    }
                }

                // Queues aggregate, plant and bin quantity refreshes for the bin the issue was
                // booked against.
                station.DelayedUpdateBin(DelayedUpdateFlags.UpdateAggregateQuantities |
                                         DelayedUpdateFlags.Quantity |
                                         DelayedUpdateFlags.BinQuantity |
                                         delayedUpdateFlags
                );

                if (!string.IsNullOrEmpty(cribBin) && !cribBin.Equals(origStationBin))
                {
                    STATION.DelayedUpdateBin(cribBin,
                                              DelayedUpdateFlags.UpdateAggregateQuantities |
                                              DelayedUpdateFlags.Quantity |
                                              DelayedUpdateFlags.BinQuantity |
                                              delayedUpdateFlags
                    );
                }
                // When GetBinObject's original bin differs from the bin actually used (after a
                // transfer, a previous-bin move or a temporary bin), that original bin is queued
                // for refresh too.
                if (!string.IsNullOrEmpty(origBin) && !origBin.Equals(origStationBin))
                {
                    STATION.DelayedUpdateBin(origBin,
                                              DelayedUpdateFlags.UpdateAggregateQuantities |
                                              DelayedUpdateFlags.Quantity |
                                              DelayedUpdateFlags.BinQuantity |
                                              delayedUpdateFlags
                    );
                }
                // User fields are copied onto the TRANS row, and their running totals grow by this
                // pass's cost.
                UserTableInfo.CopyUserFields(this, transaction_rec);
                UserTableInfo.UpdateUserFieldTotals(transaction, this, transCost);

                // update W/O fields when billing a W/O.
                if (null != wo)
                {
                    // Work-order billing: the row carries the WO number, WOCost grows by each
                    // pass's cost unless WOCostOvr holds a manual value, and ADD_ITEM orders raise
                    // RequestedQuantity by the issued amount.
                    transaction_rec.WONo = wo.WONo;
                    // in this case we're billing for a W/O,
                    // if cost is not manually specificed,
                    // compute appropriate W/O cost here...
                    if (!wo.WOCostOvr.HasValue)
                    {
                        wo.WOCost = (wo.WOCost ?? 0) + transCost;
                    }
                    if (wo.IsWOType(WOTypes.ADD_ITEM))
                    {
                        wo.RequestedQuantity = (wo.RequestedQuantity ?? 0) + transaction_rec.Quantity;
                    }
                    wo.Update(transaction);
                    // With no task line, a new one is created already complete with the issued
                    // quantity. An existing line's ActualQuantity grows and the line completes
                    // once it reaches TaskQuantity: task 5, actual 3 and an issue of 2 give 5,
                    // which completes it.
                    if (null == taskItem)
                    {
                        taskItem = WORMapper.WOTaskItem.Create();
                        taskItem.WONo = wo.WONo;
                        taskItem.ItemNumber = itemNumber;
                        taskItem.ActualQuantity = transaction_rec.Quantity;
                        taskItem.WOTIComplete = true;
                        taskItem.WOTIStatusDate = transaction_rec.Transdate;
                        taskItem.Update(transaction);
                    }
                    else
                    {
                        taskItem.ActualQuantity = (taskItem.ActualQuantity ?? 0) + transaction_rec.Quantity;
                        if (taskItem.ActualQuantity >= (taskItem.TaskQuantity ?? 0))
                        {
                            taskItem.WOTIComplete = true;
                            taskItem.WOTIStatusDate = transaction_rec.Transdate;
                        }
                        taskItem.Update(transaction);
                    }
                }

                if (null != lotNumberManager)
                {
                    // Lot quantities are adjusted against this row before its final save.
                    lotNumberManager.AdjustLotNumber(transaction, transaction_rec);
                }

                // The first row booked for the whole RFIDTransactionSet is saved early to get a
                // Transnumber, which becomes TransactionBatchId. That row and every later row of
                // the set carry it as BatchId, so the first row points at itself.
                if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
                {
                    transaction_rec.Update(transaction);
                    mgr.TransactionBatchId = transaction_rec.Transnumber;
                }

                transaction_rec.TransRFIDNo = RFIDNo;
                transaction_rec.BatchId = mgr.TransactionBatchId;

                // Foreign-crib rows are rewritten to this crib just before the final save.
                ForceForeignCribTransaction(transaction_rec);

                transaction_rec.Update(transaction);

                // Issuing a serialized KIT also books member transactions for the serialized
                // components of the exploded kit BOM.
                if (!string.IsNullOrEmpty(serialID) && item.IsItemType(ItemTypes.KIT))
                {
                    KitBOM.Criteria kitBomCriteria = new KitBOM.Criteria(itemNumber, origStationBin, 1, serialID)
                    {
                        ExplodeFlags = ExplodeFlags.fAllSerialID
                    };
                    KitBOM kitBOM = KitBOM.Get(kitBomCriteria);

                    IssueManager.IssueBin.RecordKitMemberTransactions(transaction, transaction_rec, kitBOM, null, true);
                }

                /* If quantity remains to be issued, reload station in preparation
                 * for the next sub-transaction for multiple prices.
                 */
                if (quantity > 0)
                {
                    // Refreshed so the next pass sees the price and quantities this pass saved.
                    station = station.Refresh();
                }
            }

            // Only the last pass's row number is kept; with split pricing the earlier rows share
            // its BatchId.
            TransNumber = transaction_rec.Transnumber;
        }
        private WORMapper.WO GetWo()
        {
            // Null when no work order is set; otherwise the order is loaded by WoNo.
            return WoNo.HasValue ? WORMapper.WO.Get(WoNo) : null;
        }
        private void StaleIssueTransaction(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet mgr)
        {
            // Reduced issue for a stale scan: no serial ID resolution, transfers, temporary bins,
            // checkout or work-order billing. The serial item gets only a status history row.
            RFID rfid = RFIDObject;
            EMPLOYEE employee = EMPLOYEE.Get(EmployeeID);
            INVENTRY item = rfid.ItemObject;
            ItemSerial serializedItem = rfid.ItemSerialObject;
            TRANS transaction_rec = null;
            STATION station = GetBinObject();
            string origBin = null == station ? string.Empty : station.CribBin;

            if (null == item)
            {
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            if (null == station)
            {
                // A bin is mandatory here, because this path never creates one.
                throw new WxException(string.Format("Cannot resolve valid CribBin location for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            decimal price;
            LotNumberManager lotNumberManager = null;

            string cribBin = station.CribBin;
            string origStationBin = station.CribBin;
            string serialID = rfid.SerialID;
            string itemNumber = rfid.GetEffectiveItemNumber();
            // On this path only returnability decides whether the issue counts as consumption; FOD
            // control is not consulted.
            bool isReturnable = item.IsReturnable;
            int quantity = null == station ? 0 : station.EffectiveDefaultQty;
            int transQty = 0;

            if (rfid.LotNo.GetValueOrDefault() != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(rfid.LotNo.Value);
            }

            // The same type-code rule as the regular issue, read from the tag's item rather than
            // the bin's item.
            var type_description = item.IsItemType(ItemTypes.SUPPLY) ? "ISSUE" : "ISSRT";

            bool scheduledPriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

            DelayedUpdateFlags delayedUpdateFlags = 0;
            // Splits the quantity into price segments exactly as the regular issue does, one TRANS
            // row per pass.
            while (quantity > 0)
            {
                PendingPrice nextPriceChange = null;
                if (scheduledPriceChange && station.PendingPriceList.Count > 0)
                {
                    nextPriceChange = station.PendingPriceList[0];
                }
                if (null != nextPriceChange && null != nextPriceChange.Quantity && nextPriceChange.Quantity.Value > 0 && (quantity > nextPriceChange.Quantity.Value))
                {
                    quantity -= nextPriceChange.Quantity.Value;
                    transQty = nextPriceChange.Quantity.Value;
                }
                else
                {
                    transQty = quantity;
                    quantity = 0;
                }
                price = station.IssuePrice;
                decimal transCost = transQty * price;

                // Item and employee totals are still updated per price segment.
                item.UpdateTotals(transaction, transCost);
                employee.UpdateTotals(transaction, transCost);

                transaction_rec = TRANS.Create(station, type_description, TransDate);
                transaction_rec.Cost = transCost;
                transaction_rec.Employee = EmployeeID;
                transaction_rec.IssuedTo = EmployeeID;
                transaction_rec.Quantity = transQty;
                // Rows on this path never carry a bin quantity, and no delta is applied to the bin
                // quantity.
                transaction_rec.Binqty = null;

                if (null != nextPriceChange)
                {
                    if (nextPriceChange.Quantity > transaction_rec.Quantity)
                    {
                        nextPriceChange.Quantity = nextPriceChange.Quantity - transaction_rec.Quantity;
                    }
                    else
                    {
                        nextPriceChange.ApplyPriceChange(station);
                    }
                }
                if (!isReturnable)
                {
                    station.Quantity = station.Quantity - transaction_rec.Quantity;

                    /* If qty <> none for the purpose then consider that a usage for the bin. */
                    transaction_rec.UsageType = (byte)TRANS.TransactionUsageTypes.USAGE_COUNT;
                    station.UsageThisMonth = (null == station.UsageThisMonth ? 0 : station.UsageThisMonth) + transaction_rec.Quantity;
                }

                station.UpdateDateLastIssue(transaction_rec.Transdate);
                station.Update(transaction);

                if (serializedItem != null)
                {
                    transaction_rec.SerialID = serializedItem.SerialID;
                    // Status history records IN_USE at TransDate for the serial ID, while the
                    // ItemSerial row itself is left unchanged.
                    SerialItemManager.RecordStatusHistory
                    (
                        serializedItem.SerialID,
                        (int)GaugeStatuses.IN_USE,
                        transaction_rec.Employee,
                        TransDate,
                        transaction_rec.Employee,
                        string.Empty,
                        serializedItem.CribBin,
                        serializedItem.ParentID
                    );
                }

                // When the set computes bin quantities from tags for this crib, the bin is
                // recounted from tag rows on every pass.
                if (mgr.ComputeBinQuantityFromTags(Crib))
                {
                    ResetBinQuantity(transaction, station);
                }
                station.DelayedUpdateBin(DelayedUpdateFlags.UpdateAggregateQuantities |
                                         DelayedUpdateFlags.Quantity |
                                         DelayedUpdateFlags.BinQuantity |
                                         delayedUpdateFlags
                );

                if (!string.IsNullOrEmpty(cribBin) && !cribBin.Equals(origStationBin))
                {
                    STATION.DelayedUpdateBin(cribBin,
                                              DelayedUpdateFlags.UpdateAggregateQuantities |
                                              DelayedUpdateFlags.Quantity |
                                              DelayedUpdateFlags.BinQuantity |
                                              delayedUpdateFlags
                    );
                }
                if (!string.IsNullOrEmpty(origBin) && !origBin.Equals(origStationBin))
                {
                    STATION.DelayedUpdateBin(origBin,
                                              DelayedUpdateFlags.UpdateAggregateQuantities |
                                              DelayedUpdateFlags.Quantity |
                                              DelayedUpdateFlags.BinQuantity |
                                              delayedUpdateFlags
                    );
                }
                UserTableInfo.CopyUserFields(this, transaction_rec);
                UserTableInfo.UpdateUserFieldTotals(transaction, this, transCost);

                if (null != lotNumberManager)
                {
                    lotNumberManager.AdjustLotNumber(transaction, transaction_rec);
                }

                if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
                {
                    transaction_rec.Update(transaction);
                    mgr.TransactionBatchId = transaction_rec.Transnumber;
                }

                transaction_rec.TransRFIDNo = RFIDNo;
                transaction_rec.BatchId = mgr.TransactionBatchId;
                // Every row from this path is marked STALE_COMPLETED.
                transaction_rec.Status = (short)TRANS.TransactionStatusStatuses.STALE_COMPLETED;

                ForceForeignCribTransaction(transaction_rec);

                transaction_rec.Update(transaction);

                if (!string.IsNullOrEmpty(serialID) && item.IsItemType(ItemTypes.KIT))
                {
                    KitBOM.Criteria kitBomCriteria = new KitBOM.Criteria(itemNumber, origStationBin, 1, serialID)
                    {
                        ExplodeFlags = ExplodeFlags.fAllSerialID
                    };
                    // Kit members go through RecordStaleKitMemberTransactions, which books
                    // STALE_COMPLETED member rows and status history.
                    RecordStaleKitMemberTransactions(transaction, transaction_rec, KitBOM.Get(kitBomCriteria), true);
                }

                /* If quantity remains to be issued, reload station in preparation
                 * for the next sub-transaction for multiple prices.
                 */
                if (quantity > 0)
                {
                    station = station.Refresh();
                }
            }

            TransNumber = transaction_rec.Transnumber;
        }

        public void ReturnTransaction(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet mgr)
        {
            // A stale scan takes StaleReturnTransaction and returns without running any of the
            // steps below.
            if (IsStale)
            {
                StaleReturnTransaction(transaction, mgr);
                return;
            }

            RFID rfid = RFIDObject;
            EMPLOYEE employee = EMPLOYEE.Get(EmployeeID);
            INVENTRY item = rfid.ItemObject;
            CHECKOUT checkOutRecord = null;
            ItemSerial serializedItem = rfid.ItemSerialObject;
            TRANS transaction_rec = null;
            STATION station = GetBinObject();
            string origBin = null == station ? string.Empty : station.CribBin;
            bool createdTemporaryStation = false;

            // The checkout being returned is looked up by tag, crib and employee. Without one, the
            // return is priced at the bin's issue price and no checkout is changed.
            checkOutRecord = rfid.ResolveCheckOutRecord(Crib, EmployeeID);
            string itemNumber = rfid.GetEffectiveItemNumber();

            if (null == item)
            {
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            /* Do we have a serialized item? If so, get the serial ID if available... */
            string serialID = rfid.SerialID;
            if (string.IsNullOrEmpty(serialID) && item.IsSerialized)
            {
                serialID = rfid.ResolveSerialID();
                if (!string.IsNullOrEmpty(serialID))
                {
                    serializedItem = WORMapper.ItemSerial.Get(serialID);
                }
            }
            if (item.IsSerialized && null == serializedItem)
            {
                throw new WxException(string.Format("Cannot resolve valid Serial ID for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }
    
            if (item.IsSerialized)
            {
                // A serialized item with no bin, or outside its home crib: an ITEM_SERIAL tag
                // whose item uses RETURN_TO_HOME_BY_QTY goes back into an item bin in this crib
                // instead of being transferred.
                if (null == station || Crib != serializedItem.GetEffectiveHomeCrib())
                {
                    if (rfid.TagType == RFID.TagTypes.ITEM_SERIAL
                        && serializedItem.GetHomeCribReturnOption() == ItemSerial.ReturnOptions.RETURN_TO_HOME_BY_QTY)
                    {
                        //Return to the home bin
                        bool bAllowNonUniqueBin = item.GetAllowReturnIfNoUniqueBinOption();
                        // Limit 1 requires a unique bin for the item. When the item allows returns
                        // without a unique bin, -1 accepts any bin, and if there is still none a
                        // temporary bin is created and saved.
                        station = BinLocator.GetCribBinForItem(Crib, itemNumber, false, bAllowNonUniqueBin ? -1 : 1);
                        if (null == station && bAllowNonUniqueBin)
                        {
                            station = Managers.BinManager.BinManager.CreateTemporaryBin(Crib, item.ItemNumber);
                            station.Update(transaction);
                            createdTemporaryStation = true;
                        }
                        if (null != station)
                        {
                            // HomeCrib moves to this crib only when the item already has a nonzero
                            // home crib.
                            if ((serializedItem.HomeCrib ?? 0) != 0)
                            {
                                serializedItem.HomeCrib = Crib;
                            }
                        }
                    }
                    // A transfer to the home crib is created when no bin was found, when the
                    // item's option is not return-by-quantity, or when a STATION tag's bin lies in
                    // another crib. The return is then booked against the transfer's source bin.
                    if ((null == station) || (serializedItem.GetHomeCribReturnOption() != ItemSerial.ReturnOptions.RETURN_TO_HOME_BY_QTY)
                        || (rfid.TagType == RFID.TagTypes.STATION && Crib != station.Crib))
                    {
                        Transfers transfer = TransferManager.CreateReturnToHomeCribTransfer(transaction, serializedItem, Crib, true, out STATION tempStation, out createdTemporaryStation);
                        station = WORMapper.STATION.Get(transfer.CribBinFrom);
                        // A STATION tag points the transfer's destination at the tag's own bin and
                        // that bin's crib when the two differ.
                        if (rfid.TagType == RFID.TagTypes.STATION && !String.Equals(rfid.CribBin, transfer.CribBinTo))
                        {
                            transfer.CribBinTo = rfid.CribBin;
                            transfer.CribTo = (short)STATION.CribOf(rfid.CribBin);
                        }
                    }
                }
                else if (station.Crib != Crib)
                {
                    //Delete any serialized tracking tranfers for this serial ID (if any are pending)
                    TransferManager.DeleteSerializedTrackingTransfers(transaction, serializedItem.SerialID);
                    //Move the item registration to the previous bin to consolidate bin quantities
                    string previousBinCribBin = serializedItem.LocatePreviousBin(Crib);
                    // This crib is home but the bin is elsewhere: pending tracking transfers are
                    // deleted and the return goes into the item's previous bin in this crib, or
                    // into a new temporary bin that is saved at once.
                    if (!String.IsNullOrEmpty(previousBinCribBin))
                    {
                        station = WORMapper.STATION.Get(previousBinCribBin);
                    }
                    else
                    {
                        station = Managers.BinManager.BinManager.CreateTemporaryBin(transaction, Crib, item.ItemNumber);
                        station.Update(transaction);
                        createdTemporaryStation = true;
                    }
                }
            }
            if (null == station && rfid.TagType == RFID.TagTypes.ITEM)
            {
                // An ITEM tag without a unique bin is returned into a temporary bin created and
                // saved in this crib.
                station = Managers.BinManager.BinManager.CreateTemporaryBin(transaction, Crib, item.ItemNumber);
                station.Update(transaction);
                createdTemporaryStation = true;
            }
            if (null == station)
            {
                throw new WxException(string.Format("Cannot resolve valid CribBin location for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            // Foreign bins keep their bin quantity, and the TRANS row is moved to this crib before
            // its final save.
            bool foreignCribTransaction = IsForeignCribTransaction(station.CribBin);

            bool fod = (null != station ? station.CribObject : WORMapper.Crib.Get(Crib)).IsFODControl(item, employee);
            string cribBin = station.CribBin;
            // The returned quantity is the bin's default quantity, not a scanned count.
            int quantity = (null == station) ? 0 : station.EffectiveDefaultQty;

            Gauge alt = (null == serializedItem) ? null : serializedItem.Gauge;

            string type_description;
            // Type code 'SCRPR' for scrapping, 'RETNW' for a non-returnable item under FOD
            // control, and 'RETN' otherwise.
            if (TransType == RFIDTransType.RETURN_SCRAPPED)
            {
                type_description = "SCRPR";
            }
            else
            {
                if (!station.InventoryItem.IsReturnable && fod)
                {
                    type_description = "RETNW";
                }
                else
                {
                    type_description = "RETN";
                }
            }

            decimal totalIssuedCost;

            transaction_rec = TRANS.Create(station, type_description, TransDate);
            if (null != checkOutRecord)
            {
                // The returned cost is prorated from the checkout: a cost of 30 for 3 units with a
                // default quantity of 1 gives 10. Without a checkout it is the bin's IssuePrice,
                // not multiplied by the quantity.
                totalIssuedCost = (checkOutRecord.Cost ?? 0) * quantity / checkOutRecord.Quantity.Value;
                transaction_rec.Consignment = checkOutRecord.Consignment;
            }
            else
            {
                totalIssuedCost = station.IssuePrice;
            }

            transaction_rec.Employee = EmployeeID;
            transaction_rec.IssuedTo = EmployeeID;
            transaction_rec.SerialID = serialID;

            if (null != serializedItem)
            {
                if (null != alt)
                {
                    // Gauge dates are recalculated with a direction of 1, ignoring the next
                    // certify date for inactive qualifiers, and the gauge is saved.
                    SerialItemManager.TypedRecalcGaugeDates(alt, alt.InventryGauge, serializedItem, 1, SerialStatusTransitionFlags.IgnoreNextCertifyDateForInactiveQualifier);
                    alt.Update(transaction);
                }

                transaction_rec.RepairCalCycle = serializedItem.RepairCalCycle;
                serializedItem.CribBin = cribBin;

                int prevStatus = serializedItem.Status ?? 0;

                // Status rules: UNSERVICEABLE sets REPAIR_PENDING and SCRAPPED sets SCRAPPED. Any
                // other return of an item that is not AVAILABLE restores a pending repair,
                // maintenance or calibration status from history, keeps a current pending status,
                // and otherwise makes the item AVAILABLE.
                if (TransType == RFIDTransType.RETURN_UNSERVICEABLE)
                {
                    serializedItem.Status = (int)GaugeStatuses.REPAIR_PENDING;
                }
                else if (TransType == RFIDTransType.RETURN_SCRAPPED)
                {
                    serializedItem.Status = (int)GaugeStatuses.SCRAPPED;
                }
                else if (!serializedItem.IsStatus(GaugeStatuses.AVAILABLE))
                {
                    GaugeStatuses previousStatus = serializedItem.GetPreviousStatus();
                    if (previousStatus == GaugeStatuses.REPAIR_PENDING
                     || previousStatus == GaugeStatuses.MAINTENANCE_PENDING
                     || previousStatus == GaugeStatuses.CALIBRATION_PENDING)
                    {
                        // restore serializedItem as recorded in history...
                        serializedItem.Status = (int)previousStatus;
                    }
                    else if (serializedItem.Status != (int)GaugeStatuses.REPAIR_PENDING
                        && serializedItem.Status != (int)GaugeStatuses.MAINTENANCE_PENDING
                        && serializedItem.Status != (int)GaugeStatuses.CALIBRATION_PENDING)
                    {
                        serializedItem.Status = (int)GaugeStatuses.AVAILABLE;
                    }
                    
                }

                // must do next to support record status validations
                if (prevStatus != serializedItem.Status)
                {
                    serializedItem.StatusReasonCode = String.Empty;
                }
                serializedItem.StatusDate = transaction_rec.Transdate;

                // The item is no longer assigned to any employee.
                serializedItem.SerialIDEmployee = string.Empty;

                byte? autoRecordCount = station.GetCycleCountStatisticsObject(false).CacheObject.AutoUpdateSerialIDOption;
                // Option value 1 in the bin's cycle count statistics marks the item as counted at
                // the return time.
                if (autoRecordCount.GetValueOrDefault() == 1)
                {
                    serializedItem.DateLastCount = transaction_rec.Transdate;
                }
                serializedItem.Update(transaction);

                // Status history is recorded after the serial item is saved.
                serializedItem.RecordStatusHistory(transaction, EmployeeID, transaction_rec.Transdate.Value);
            }

            // User fields come from the checkout when there is one, so the return row carries the
            // values recorded at issue; otherwise they come from this scan.
            if (null != checkOutRecord)
            {
                UserTableInfo.CopyUserFields(checkOutRecord, transaction_rec, UserTableInfo.context.RFID);
            }
            else
            {
                UserTableInfo.CopyUserFields(this, transaction_rec, UserTableInfo.context.RFID);
            }

            if (null != checkOutRecord)
            {
                transaction_rec.RelatedKey = string.Format("{0}", checkOutRecord.Id);
                // IssuedTo becomes the employee on the checkout, who can differ from the scanning
                // employee.
                transaction_rec.IssuedTo = checkOutRecord.Employee;

                // Returning at least the checked-out quantity deletes the checkout. A partial
                // return keeps the rest at a prorated cost: 3 units costing 30 with 1 returned
                // leave 2 units costing 20.
                if (quantity >= checkOutRecord.Quantity)
                {
                    checkOutRecord.Delete(transaction);
                }
                else
                {
                    int BackQty = (int)checkOutRecord.Quantity.Value - quantity;
                    checkOutRecord.Cost = checkOutRecord.Cost.HasValue ? checkOutRecord.Cost * BackQty / checkOutRecord.Quantity : null;
                    checkOutRecord.Quantity = (short)BackQty;
                    checkOutRecord.Update(transaction);
                }
            }

            // Update the transaction bin quantity.
            if (TransType == RFIDTransType.RETURN_SCRAPPED)
            {
                // If we are scrapping a reusable item we need to decrement the quantity.
                if(station.InventoryItem.IsReturnable)
                { 
                    // Scrapping a returnable item removes it from the plant quantity and counts as
                    // usage. Scrapping never changes the bin quantity.
                    station.Quantity = (station.Quantity??0) - quantity;
                    transaction_rec.UsageType = (byte)TRANS.TransactionUsageTypes.USAGE_COUNT;
                }
            }
            else if (createdTemporaryStation)
            {
                // A temporary bin starts with the item's default quantity, at least 1, as both
                // plant and bin quantity.
                station.BinQuantity = station.Quantity = Math.Max(item.DefaultQty ?? 1, 1);
            }
            else if (false == foreignCribTransaction)
            {
                // Other returns add the quantity back to a bin in this crib, unless
                // AdjustBinQuantity recounts it from tags.
                AdjustBinQuantity(transaction, station, quantity, mgr);
            }
            station.Update(transaction);

            // Scrap rows carry a positive quantity and all other return rows a negative one, while
            // the cost is negated in both cases.
            if (TransType == RFIDTransType.RETURN_SCRAPPED)
            {
                transaction_rec.Quantity = quantity;
            }
            else
            {
                transaction_rec.Quantity = -quantity;
            }
            transaction_rec.Cost = -totalIssuedCost;
            // The bin quantity is read after the station was saved above.
            transaction_rec.Binqty = station.BinQuantity;

            // The same batch id rule as the issue path: the set's first saved row supplies
            // TransactionBatchId.
            if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
            {
                transaction_rec.Update(transaction);
                mgr.TransactionBatchId = transaction_rec.Transnumber;
            }
            
            transaction_rec.TransRFIDNo = RFIDNo;
            transaction_rec.BatchId = mgr.TransactionBatchId;

            ForceForeignCribTransaction(transaction_rec);
            transaction_rec.Update(transaction);

            if (!String.IsNullOrEmpty(TransReasonCode))
            {
                // The reason code, if any, is saved as a detail row tied to the return row.
                TRANSDETAIL.CreateAndSave(transaction, transaction_rec, TransReasonCode);
            }

            // Only aggregate and plant quantities are queued for refresh here, not the bin
            // quantity.
            station.DelayedUpdateBin(DelayedUpdateFlags.UpdateAggregateQuantities |
                                     DelayedUpdateFlags.Quantity
                                    );
            if (!string.IsNullOrEmpty(origBin) && !origBin.Equals(cribBin))
            {
                STATION.DelayedUpdateBin(origBin,
                                          DelayedUpdateFlags.UpdateAggregateQuantities |
                                          DelayedUpdateFlags.Quantity
                );
            }

            if (!string.IsNullOrEmpty(serialID) && item.IsItemType(ItemTypes.KIT))
            {
                KitBOM.Criteria kitBomCriteria = new KitBOM.Criteria(itemNumber, cribBin, 1, serialID) 
                {
                    ExplodeFlags = ExplodeFlags.fAllSerialID
                };
                // Kit member rows for a serialized KIT, called with false where the issue path
                // passes true.
                IssueManager.IssueBin.RecordKitMemberTransactions(transaction, transaction_rec, KitBOM.Get(kitBomCriteria), null, false);
            }

            // Records the return row's number, so Update skips this object from now on.
            TransNumber = transaction_rec.Transnumber;
        }
        public void StaleReturnTransaction(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet mgr)
        {
            // Reduced return for a stale scan: no checkout, transfer or serial record changes. The
            // new serial status goes only into status history.
            RFID rfid = RFIDObject;
            EMPLOYEE employee = EMPLOYEE.Get(EmployeeID);
            INVENTRY item = rfid.ItemObject;
            ItemSerial serializedItem = rfid.ItemSerialObject;
            TRANS transaction_rec = null;
            STATION station = GetBinObject();
            string origBin = null == station ? string.Empty : station.CribBin;
            decimal price = 0;
            string itemNumber = rfid.GetEffectiveItemNumber();

            if (null == item)
            {
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            //Do we need to create a temporary bin?
            if (null == station && rfid.TagType == RFID.TagTypes.ITEM)
            {
                // Temporary bin for an ITEM tag without a unique bin; it is saved by the station
                // update further down.
                station = Managers.BinManager.BinManager.CreateTemporaryBin(transaction, Crib, item.ItemNumber);
            }

            if (null == station)
            {
                throw new WxException(string.Format("Cannot resolve valid CribBin location for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            bool foreignCribTransaction = IsForeignCribTransaction(station.CribBin);

            bool fod = station.CribObject.IsFODControl(item, employee);
            string serialID = rfid.SerialID;
            string cribBin = station.CribBin;
            int quantity = (null == station) ? 0 : station.EffectiveDefaultQty;

            Gauge alt = (null == serializedItem) ? null : serializedItem.Gauge;

            string type_description;
            if (TransType == RFIDTransType.RETURN_SCRAPPED)
            {
                type_description = "SCRPR";
            }
            else
            {
                if (!station.InventoryItem.IsReturnable && fod)
                {
                    type_description = "RETNW";
                }
                else
                {
                    type_description = "RETN";
                }
            }

            transaction_rec = TRANS.Create(station, type_description, TransDate);
            // Consignment comes from the bin, because this path reads no checkout record.
            transaction_rec.Consignment = station.Consignment;
            transaction_rec.Employee = EmployeeID;
            transaction_rec.IssuedTo = EmployeeID;
            transaction_rec.SerialID = serialID;

            price = station.IssuePrice;

            if (null != serializedItem)
            {
                transaction_rec.SerialID = serializedItem.SerialID;
                // Status written to history: SCRAPPED for scrapping, REPAIR_PENDING for
                // unserviceable, and AVAILABLE for any other type.
                GaugeStatuses newState;
                if (TransType == RFIDTransType.RETURN_SCRAPPED)
                {
                    newState = GaugeStatuses.SCRAPPED;
                }
                else if(TransType == RFIDTransType.RETURN_UNSERVICEABLE)
                {
                    newState = GaugeStatuses.REPAIR_PENDING;
                }
                else
                {
                    newState = GaugeStatuses.AVAILABLE;
                }
                SerialItemManager.RecordStatusHistory
                (
                    serializedItem.SerialID,
                    (int)newState,
                    transaction_rec.Employee,
                    TransDate,
                    transaction_rec.Employee,
                    string.Empty,
                    cribBin,
                    serializedItem.ParentID
                );
            }

            UserTableInfo.CopyUserFields(this, transaction_rec, UserTableInfo.context.RFID);

            // A tag recount runs only for non-scrap returns to a bin in this crib when the set
            // computes quantities from tags. Otherwise bin quantities stay as they are.
            if (TransType != RFIDTransType.RETURN_SCRAPPED && mgr.ComputeBinQuantityFromTags(Crib) && false == foreignCribTransaction)
            {
                ResetBinQuantity(transaction, station);
            }
            station.Update(transaction);

            transaction_rec.Quantity = -quantity;
            // The cost is the bin's IssuePrice negated.
            transaction_rec.Cost = -price;
            transaction_rec.Binqty = station.BinQuantity;

            if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
            {
                transaction_rec.Update(transaction);
                mgr.TransactionBatchId = transaction_rec.Transnumber;
            }

            transaction_rec.TransRFIDNo = RFIDNo;
            transaction_rec.BatchId = mgr.TransactionBatchId;

            // Marked STALE_COMPLETED like every row on the stale paths.
            transaction_rec.Status = (short)TRANS.TransactionStatusStatuses.STALE_COMPLETED;

            ForceForeignCribTransaction(transaction_rec);
            transaction_rec.Update(transaction);

            if (!string.IsNullOrEmpty(origBin) && !origBin.Equals(cribBin))
            {
                // Only the scan's original bin, when it differs from the bin used, is queued for
                // refresh.
                STATION.DelayedUpdateBin(origBin, DelayedUpdateFlags.UpdateAggregateQuantities | DelayedUpdateFlags.Quantity | DelayedUpdateFlags.BinQuantity);
            }

            if (!string.IsNullOrEmpty(serialID) && item.IsItemType(ItemTypes.KIT))
            {
                KitBOM.Criteria kitBomCriteria = new KitBOM.Criteria(itemNumber, cribBin, 1, serialID)
                {
                    ExplodeFlags = ExplodeFlags.fAllSerialID
                };

                RecordStaleKitMemberTransactions(transaction, transaction_rec, KitBOM.Get(kitBomCriteria), false);
            }

            // Records the return row's number, so Update skips this object from now on.
            TransNumber = transaction_rec.Transnumber;
        }

        public void CompleteTransfer(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet mgr)
        {
            // The tag must have a serial item. Its SerialID selects the newest transfer to this
            // crib with TRANSFERSTATUS 1, ordered by DATEORDERED descending.
            RFID rfid = RFIDObject;
            ItemSerial serializedItem = rfid.ItemSerialObject;
            STATION station = null;
            Transfers transfer = WORMapper.Transfers.GetFirst
            (
                "SERIALID = {0} AND CRIBTO = {1} AND TRANSFERSTATUS = 1",
                "DATEORDERED DESC",
                serializedItem.SerialID,
                Crib
            );
            if (null != transfer)
            {
                // Captured before the transfer is completed and used afterwards to find the TRANS
                // row the completion booked.
                DateTime transDateWindow = DateTimeHelper.Now;
                TransferRequest transferRequest = TransferRequest.Create(transfer, TransferFlags.CompleteTransfer);
                int quantity = 1;

                // The destination bin comes from the request. Without one, the first bin in this
                // crib for the item (by CRIBBIN) is used and written back to the request. In that
                // query {1} takes Crib and {0} the item number, matching the argument order.
                if (!string.IsNullOrEmpty(transferRequest.CribBinTo))
                {
                    station = WORMapper.STATION.Get(transferRequest.CribBinTo);
                }
                else if(string.IsNullOrEmpty(transferRequest.CribBinTo))
                {
                    station = WORMapper.STATION.GetFirst("CRIB = {1} AND ITEM = {0}", "CRIBBIN", transferRequest.ItemNumber, Crib);
                    transferRequest.CribBinTo = (null == station) ? string.Empty : station.CribBin;
                }

                if (null != station)
                {
                    // The quantity moved is the destination bin's default quantity; without a
                    // destination bin the transfer cannot be completed.
                    quantity = station.EffectiveDefaultQty;
                }
                else
                {
                    throw new WxException(string.Format("Cannot resolve valid CribBin location for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
                }
                transferRequest.TsfQuantity = quantity;
                TransferManager tm = TransferManager.Create();
                tm.AddTransfer(transferRequest);
                // The transfer manager books the completion inside the enclosing transaction.
                tm.Update(transaction);

                rfid.PurgeCheckOutRecord(transaction);

                // Reloaded after the transfer completion so later changes start from the record as
                // it now stands.
                serializedItem = serializedItem.Refresh();
                Gauge gauge = serializedItem.Gauge;
                if (null != gauge)
                {
                    // Gauge dates are recalculated as on a return and saved.
                    SerialItemManager.TypedRecalcGaugeDates(gauge, gauge.InventryGauge, serializedItem, 1, SerialStatusTransitionFlags.IgnoreNextCertifyDateForInactiveQualifier);
                    gauge.Update(transaction);
                }
                serializedItem.CribBin = station.CribBin;

                // The same status rule as a regular return: restore a pending status from history,
                // keep a current pending one, otherwise make the item AVAILABLE.
                if (!serializedItem.IsStatus(GaugeStatuses.AVAILABLE))
                {
                    GaugeStatuses prevHistoryStatus = serializedItem.GetPreviousStatus();
                    if (prevHistoryStatus == GaugeStatuses.REPAIR_PENDING
                     || prevHistoryStatus == GaugeStatuses.MAINTENANCE_PENDING
                     || prevHistoryStatus == GaugeStatuses.CALIBRATION_PENDING)
                    {
                        serializedItem.Status = (int)prevHistoryStatus;
                    }
                    else if (serializedItem.Status != (int)GaugeStatuses.REPAIR_PENDING
                        && serializedItem.Status != (int)GaugeStatuses.MAINTENANCE_PENDING
                        && serializedItem.Status != (int)GaugeStatuses.CALIBRATION_PENDING)
                    {
                        serializedItem.Status = (int)GaugeStatuses.AVAILABLE;
                    }
                }

                /* Record the status history for the transfer. */
                serializedItem.StatusDate = TransDate;
                // Status date is the scan time, and the item is no longer assigned to an employee.
                serializedItem.SerialIDEmployee = String.Empty;

                byte? autoRecordCount = station.GetCycleCountStatisticsObject(false).CacheObject.AutoUpdateSerialIDOption;
                // Option value 1 in the bin's cycle count statistics marks the item as counted at
                // the scan time.
                if (autoRecordCount.GetValueOrDefault() == 1)
                {
                    serializedItem.DateLastCount = TransDate;
                }
                serializedItem.Update(transaction);

                serializedItem.RecordStatusHistory(transaction, EmployeeID, TransDate);

                // TransNumber becomes the newest TRANS row for this serial ID dated at or after
                // the captured time. If there is none, it stays empty and Update would process the
                // object again.
                TRANS transaction_rec = WORMapper.TRANS.GetFirst("SERIALID={0} AND TRANSDATE >= {1}", "TRANSDATE DESC", serializedItem.SerialID, transDateWindow);
                if (null != transaction_rec)
                {
                    TransNumber = transaction_rec.Transnumber;
                }
            }
            else
            {
                // With no open transfer to this crib, the scan is booked as a return.
                ReturnTransaction(transaction, mgr);
            }
        }

        internal bool ForceForeignCribTransaction(TRANS t)
        {
            // For a row whose bin lies in another crib, the bin moves to OtherCribBin, the bin
            // fields and bin quantity are cleared and the crib becomes this scan's crib; the
            // result tells whether that happened. With Crib 3 and a bin in crib 7, the row ends up
            // in crib 3 and names the bin only as OtherCribBin.
            bool foreignCrib;
            if (IsForeignCribTransaction(t.CribBin))
            {
                t.OtherCribBin = t.CribBin;
                t.Bin = null;
                t.CribBin = null;
                t.Crib = (short)Crib;
                t.Binqty = null;
                foreignCrib = true;
            }
            else
            {
                foreignCrib = false;
            }
            return foreignCrib;
        }
        private bool IsForeignCribTransaction(String cribBin)
        {
            // An empty bin id is never foreign. Otherwise the bin's crib, taken from
            // STATION.CribOf, is compared with Crib.
            return (!string.IsNullOrEmpty(cribBin) && (WORMapper.STATION.CribOf(cribBin) != Crib));
        }
        internal bool ResetBinQuantity(Csla.WORMapper.TransactionContext context, STATION station)
        {
            // Recounts a bin from tag rows according to the scanned tag's type. The result is
            // false when no recount was possible, and in that case the plant quantity is reset
            // instead.
            bool computed = false;
            switch (RFIDObject.TagType)
            {
                case RFID.TagTypes.STATION:
                    // STATION tags: the plant quantity counts all tags on the bin, the bin
                    // quantity only those with STATUS=1 last seen in the bin's crib, both times
                    // the default quantity. 5 tags, 3 of them matching, and a default quantity of
                    // 2 give 10 and 6.
                    station.Quantity = WORMapper.RFID.Count("CRIBBIN={0}", station.CribBin) * station.EffectiveDefaultQty;
                    station.BinQuantity = WORMapper.RFID.Count("CRIBBIN={0} AND STATUS=1 AND LASTCRIB={1}", station.CribBin, station.Crib) * station.EffectiveDefaultQty;
                    computed = true;
                    break;

                case RFID.TagTypes.ITEM:
                    // ITEM tags are counted per item, and only when the crib has exactly one bin
                    // for that item.
                    if (1 == WORMapper.STATION.Count("CRIB={0} AND ITEM={1}", station.Crib, station.Item))
                    {
                        station.Quantity = WORMapper.RFID.Count("ITEMNUMBER={0} AND LASTCRIB={1}", station.Item, station.Crib) * station.EffectiveDefaultQty;
                        station.BinQuantity = WORMapper.RFID.Count("ITEMNUMBER={0} AND LASTCRIB={1} AND STATUS=1", station.Item, station.Crib) * station.EffectiveDefaultQty;
                        computed = true;
                    }
                    else
                    {
                        computed = false;
                    }
                    break;

                case RFID.TagTypes.ITEM_SERIAL:
                    // ITEM_SERIAL tags count one unit per tag whose serial item sits in this bin,
                    // without the default-quantity factor.
                    station.Quantity = WORMapper.RFID.Count("EXISTS (SELECT * FROM ITEMSERIAL WHERE SERIALID=RFID.SERIALID AND CRIBBIN={0})", station.CribBin);
                    station.BinQuantity = WORMapper.RFID.Count("STATUS=1 AND LASTCRIB={1} AND EXISTS (SELECT * FROM ITEMSERIAL WHERE SERIALID=RFID.SERIALID AND CRIBBIN={0})", station.CribBin, station.Crib);
                    computed = true;
                    break;
            }
            if (!computed)
            {
                // A tag type with no recount, including an ITEM whose crib has several bins for
                // it, falls back to ResetPlantQuantity.
                station.ResetPlantQuantity();
            }
            return computed;
        }
        internal void AdjustBinQuantity(Csla.WORMapper.TransactionContext context, STATION station, int nDelta, RFIDTransactionSet mgr)
        {
            // Applies nDelta to the bin quantity unless the set computes bin quantities from tags
            // for the bin's crib and the recount succeeded. A bin of 8 with a delta of -2 gives 6;
            // after a successful recount the delta is ignored.
            bool update = true;
            if (mgr.ComputeBinQuantityFromTags(station.Crib))
            {
                update = !ResetBinQuantity(context, station);
            }
            if (update)
            {
                station.BinQuantity = station.BinQuantity + nDelta;
            }
        }
        internal void RecordStaleKitMemberTransactions
        (
            Csla.WORMapper.TransactionContext context,
            WORMapper.TRANS TransactionMember,
            KitBOM KitBOM,
            bool bIssue
        )
        {
            bool bRecordTransaction = false;
            // Three settings decide which serialized components get their own row: inspected
            // tools, other tools, and components that are not tools. All three default to off.
            bool includeGauges = GlobalSettingsCache.Get("Options", "AssemblyTransGauge", false);
            bool includeSerialized = GlobalSettingsCache.Get("Options", "AssemblyTransSerialized", false);
            bool includeInspected = GlobalSettingsCache.Get("Options", "AssemblyTransInspected", false);

            foreach (KitEssence essence in KitBOM.GetSerializedComponents())
            {
                // Reset for each component, so one component's decision never carries over to the
                // next.
                bRecordTransaction = false;

                if (essence.ItemType == ItemTypes.TOOL)
                {
                    if (essence.InspectedTool)
                    {
                        if (includeInspected)
                        {
                            bRecordTransaction = true;
                        }
                    }
                    else if (includeGauges)
                    {
                        bRecordTransaction = true;
                    }
                }
                else
                {
                    if (includeSerialized)
                    {
                        bRecordTransaction = true;
                    }
                }
                // A component with no serial ID is dropped when AssemblyTransIncludeMissing is
                // off; that setting defaults to on.
                if (string.IsNullOrEmpty(essence.SerialId) && false == GlobalSettingsCache.Get("Options", "AssemblyTransIncludeMissing", true))
                {
                    bRecordTransaction = false;
                }

                // Status history, IN_KIT on issue and RETURNED_FROM_KIT on return, is recorded for
                // every component with a serial ID, whether or not a row is booked for it.
                if (!string.IsNullOrEmpty(essence.SerialId))
                {
                    SerialItemManager.RecordStatusHistory
                    (
                        essence.SerialId,
                        bIssue ? (int)GaugeStatuses.IN_KIT : (int)GaugeStatuses.RETURNED_FROM_KIT,
                        TransactionMember.Employee,
                        TransDate,
                        TransactionMember.Employee,
                        string.Empty,
                        KitBOM.CribBin,
                        KitBOM.KitSerialId
                    );
                }

                if (bRecordTransaction)
                {
                    /* Clone trans object */
                    TRANS kitTransaction = TransactionMember.CloneForCreate();
                    // The member row is cloned from the kit's TRANS row and becomes 'ISSKT' or
                    // 'RETKT' with quantity 1, zero cost and bin quantity, and the component's
                    // item and serial ID.
                    if (bIssue)
                    {
                        kitTransaction.TypeDescription = "ISSKT";
                    }
                    else
                    {
                        kitTransaction.TypeDescription = "RETKT";
                    }
                    kitTransaction.Item = essence.ItemNumber;
                    kitTransaction.Quantity = 1;
                    kitTransaction.Binqty = 0;
                    kitTransaction.Cost = 0;
                    kitTransaction.SerialID = essence.SerialId;

                    /* Stale transaction type is 'Completed'. This will allow for additional required aggregate processing
                     * at the shift rollover.
                     */
                    kitTransaction.Status = (short)TRANS.TransactionStatusStatuses.STALE_COMPLETED;
                    kitTransaction.Update(context);
                }
            }
        }

        private void ReturnNew(Csla.WORMapper.TransactionContext transaction, RFIDTransactionSet mgr)
        {
            // Return of an unused, non-serialized item: credits the cost back, restores the bin
            // quantity, reduces this month's usage and purges the tag's checkout.
            RFID rfid = RFIDObject;
            EMPLOYEE employee = EMPLOYEE.Get(EmployeeID);
            INVENTRY item = rfid.ItemObject;
            TRANS transaction_rec = null;
            STATION station = GetBinObject();

            if (null == item)
            {
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            if (item.IsSerialized)
            {
                // Serialized items are refused on this path.
                throw new WxException("Transaction not allowed on serialized item");
            }

            if (null == station)
            {
                // A missing bin is replaced by a temporary bin, which is saved at once.
                station = Managers.BinManager.BinManager.CreateTemporaryBin(Crib, item.ItemNumber);
                station.Update(transaction);
            }

            if (null == station)
            {
                throw new WxException(string.Format("Cannot resolve valid CribBin location for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            bool foreignCribTransaction = IsForeignCribTransaction(station.CribBin);

            decimal price;
            LotNumberManager lotNumberManager = null;

            string cribBin = station.CribBin;
            string itemNumber = rfid.GetEffectiveItemNumber();

            if (null == item)
            {
                throw new WxException(string.Format("Cannot resolve valid item number for RFID tag '{0}' ({1})", rfid.RFIDMember, rfid.RFIDNo));
            }

            // The returned quantity is the bin's default quantity.
            int quantity = station.EffectiveDefaultQty;

            if (rfid.LotNo.GetValueOrDefault() != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(rfid.LotNo.Value);
            }

            // This path always uses type code 'RETNW'.
            var type_description = "RETNW";

            bool scheduledPriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

            /*
             * If the price is still scheduled to change, reverse the qty booked at the previous price. 
             */
            if (scheduledPriceChange)
            {
                /*
                 * If price change is scheduled, reduce the qty booked at that price.
                 * Note: On this transaction qty will be returned against either the current
                 * or previous price, which based on the assumption that 'most' returns occur
                 * the same day qty was issued, will (assuming an active price change) result
                 * the original qty issued being adjusted downwards and the qty returned
                 * being adjusted upwards.
                 */
                PendingPrice priceChange = null;
                // The returned quantity is added back to the first pending price entry: 4 pending
                // and a return of 2 leave 6 units at the current price before the change applies.
                if (scheduledPriceChange && station.PendingPriceList.Count > 0)
                {
                    priceChange = station.PendingPriceList[0];
                }
                if (null != priceChange)
                {
                    priceChange.Quantity = priceChange.Quantity + quantity;
                }
            }

            price = station.IssuePrice;
            // The credit is the quantity times the current IssuePrice, e.g. 2 at 5.00 gives 10.00,
            // and it is subtracted from the item, employee and user-field totals.
            decimal totalIssuedCost = quantity * price;

            item.UpdateTotals(transaction, -totalIssuedCost);
            employee.UpdateTotals(transaction, -totalIssuedCost);

            if (false == foreignCribTransaction)
            {
                // The bin quantity grows by the returned amount for a bin in this crib, unless
                // AdjustBinQuantity recounts it from tags.
                AdjustBinQuantity(transaction, station, quantity, mgr);
            }

            transaction_rec = TRANS.Create(station, type_description, TransDate);
            transaction_rec.Cost = -totalIssuedCost;
            transaction_rec.Employee = EmployeeID;
            transaction_rec.IssuedTo = EmployeeID;
            transaction_rec.Quantity = -quantity;
            transaction_rec.UsageType = (byte)TRANS.TransactionUsageTypes.USAGE_COUNT;
            // Usage this month drops by the returned quantity, with a null value counted as 0.
            station.UsageThisMonth = station.UsageThisMonth.GetValueOrDefault() - quantity;

            station.Update(transaction);
            // The tag's checkout record is purged in the same transaction.
            rfid.PurgeCheckOutRecord(transaction);

            station.DelayedUpdateBin(DelayedUpdateFlags.UpdateAggregateQuantities |
                                     DelayedUpdateFlags.Quantity
            );

            UserTableInfo.CopyUserFields(this, transaction_rec);
            UserTableInfo.UpdateUserFieldTotals(transaction, this, -totalIssuedCost);

            if (null != lotNumberManager)
            {
                lotNumberManager.AdjustLotNumber(transaction, transaction_rec);
            }

            // The same batch id rule as the other paths: the set's first saved row supplies
            // TransactionBatchId.
            if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
            {
                transaction_rec.Update(transaction);
                mgr.TransactionBatchId = transaction_rec.Transnumber;
            }
            
            transaction_rec.TransRFIDNo = RFIDNo;
            transaction_rec.BatchId = mgr.TransactionBatchId;

            ForceForeignCribTransaction(transaction_rec);
            transaction_rec.Update(transaction);

            // Records the row's number, so Update skips this object from now on.
            TransNumber = transaction_rec.Transnumber;
        }
        public void UpdateRFIDToMatch(RFID rfid)
        {
            // RETURN_USED makes the tag AVAILABLE and every other type makes it IN_USE.
            if (TransType == RFIDTransType.RETURN_USED)
            {
                rfid.Status = (short)RFID.BinCheckInStatus.AVAILABLE;
            }
            else
            {
                rfid.Status = (short)RFID.BinCheckInStatus.IN_USE;
            }
            // Stamps the tag with this scan's crib, time and employee.
            rfid.LastCrib = Crib;
            rfid.LastTransaction = TransDate;
            rfid.LastEmployee = EmployeeID;
            // Saved through the tag's own Save, not through a TransactionContext from the caller.
            rfid.Save();
        }

        #endregion

        #region BO ValidationRules

        /// <summary>
        /// Add validation rules for this BO type
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Rules: the employee is required and must exist, the crib must be at least 1 and
            // exist, the device id is required, the RFID key must exist, and ValidRFID runs on the
            // RFID key. Broken rules surface through IsValid and GetFirstBrokenRule in
            // CreateBatchLogRecord.
            base.AddBusinessRules();

            ValidationRules.AddRule(CommonRules.StringRequired, EmployeeIDProperty);
            ValidationRules.AddRule(WORMapper.EMPLOYEE.KeyValueExists, EmployeeIDProperty);
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(CribProperty, 1));
            ValidationRules.AddRule(WORMapper.Crib.KeyValueExists, CribProperty);
            ValidationRules.AddRule(CommonRules.StringRequired, DeviceIDProperty);
            ValidationRules.AddRule(WORMapper.RFID.KeyValueExists, RFIDNoProperty);
            ValidationRules.AddRule<RFIDTransaction>(ValidRFID, RFIDNoProperty);
        }
        /// <summary>
        /// Validate an instance of the RFIDtransaction class
        /// </summary>
        protected static bool ValidRFID(RFIDTransaction target, Csla.Validation.RuleArgs e)
        {
            // Besides checking the tag, this rule stores the batch item qualifier on the target,
            // so evaluating the rules also fills BatchItemQualifier.
            bool valid = true;
            // A null RFIDObject means no tag was found for RFIDNo.
            if (null == target.RFIDObject)
            {
                e.Description = "Existing RFID record value required";
                valid = false;
            }
            else
            {
                string itemQualifier;
                // The tag must yield a qualifier from BatchManager. A tag that does not fails with
                // the bin, serial ID or item message, and BatchItemQualifier keeps its earlier
                // value.
                if (BatchManager.GetBatchItemQualifier(target.RFIDObject, out itemQualifier))
                {
                    target.BatchItemQualifier = itemQualifier;
                }
                else
                {
                    e.Description = "RFID must correspond to existing CribBin, Serial ID, or Item Number";
                    valid = false;
                }
            }
            return valid;
        }

        #endregion
    }
}
