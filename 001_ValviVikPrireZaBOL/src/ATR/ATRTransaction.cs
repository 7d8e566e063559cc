/*
 * Holds one pending inventory movement against a crib bin and posts it to the database: an issue,
 * one of several return kinds, a scrap, a stock receipt or a bulk issue. The owning
 * ATRTransactionSet calls Update inside a TransactionContext. Update dispatches on TransType to a
 * posting routine that adjusts bin, item, employee, serial, checkout, work-order and lot records
 * and writes TRANS rows. The first TRANS row saved in the set supplies a TransactionBatchId that
 * later rows reuse. WriteToBatchLog records the outcome once per object. The station, item and
 * serial objects resolve lazily, and the item is found through the station's item number.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.WORMapper;
using Csla.Validation;
using System.Security.Principal;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data.Properties;
using System.ComponentModel;
using Csla.WORMapper.Util;
using System.Data.SqlClient;
using ValviVik.PrireZa.BOL.Managers;
using System.Diagnostics;
using System.IO;
using ValviVik.PrireZa.BOL.Managers.BinManager;
using ValviVik.PrireZa.BOL.Managers.IssueManager;
using System.Linq;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.BOL.Managers.Rework;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;

namespace ValviVik.PrireZa.BOL.ATR
{
    /// <summary>
    /// Business object for one queued transaction. Its public properties are backed by registered
    /// PropertyInfo fields declared at the end of the class, so reads and writes go through the
    /// framework's GetProperty and SetProperty and the validation rules attached to them.
    /// </summary>
    [Serializable]
    public class ATRTransaction : ValviVik.PrireZa.Data.Util.TransactionableObject<ATRTransaction>,IUserValuePrefix
    {
        /// <summary>
        /// Shared rule arguments for the quantity checks. They are static and are rebuilt each time
        /// AddBusinessRules runs, so every instance reads the same pair.
        /// </summary>
        private static CommonRules.IntegerMinValueRuleArgs _minOneQuantityArgs;
        /// <summary>
        /// Minimum-zero variant. NonZeroQuantityRequired uses it only when TransType is BulkIssue.
        /// </summary>
        private static CommonRules.IntegerMinValueRuleArgs _minZeroQuantityArgs;

        /// <summary>
        /// The constructor is protected, so new instances come from Create or from the data
        /// portal's child creation rather than from callers.
        /// </summary>
        protected ATRTransaction()
        {
            // Switches off the framework's IEditableObject handling for this object, so the
            // BeginEdit/CancelEdit snapshots that such binding would trigger are not taken.
            base.DisableIEditableObject = true;
        }

        /// <summary>
        /// Root factory. It builds the object through the data portal and then runs every rule, so
        /// the returned object already reports its broken rules (for example an empty EmployeeID or
        /// CribBin) before any field is set.
        /// </summary>
        public static ATRTransaction Create()
        {
            ATRTransaction retv = DataPortal.Create<ATRTransaction>();
            // Without this call a freshly created object could report IsValid before its
            // required-field rules had ever run.
            retv.ValidationRules.CheckRules();
            return retv;
        }
 
        /// <summary>
        /// Child creation path. Rules are checked first and the defaults are applied afterwards, so
        /// the employee, crib and date values are assigned through SetProperty on an object whose
        /// rule state has already been computed once.
        /// </summary>
        protected override void Child_Create()
        {
            base.ValidationRules.CheckRules();
            // Fills the employee, crib and timestamp that every posting routine reads.
            InitDefaults();
        }

        /// <summary>
        /// Seeds the three context values from the current user, the current crib and the helper
        /// clock. A caller can still overwrite them before Update.
        /// </summary>
        internal void InitDefaults()
        {
            // EmployeeID is later used as the fallback for IssuedTo and as the employee whose
            // totals change.
            EmployeeID = EMPLOYEE.GetCurrentUserId();
            Crib = ValviVik.PrireZa.Data.Crib.CurrentCribNo;
            TransDate = DateTimeHelper.CurrentTime;
        }

        /// <summary>
        /// Re-reads the cached station, item and serial objects so that a retried or re-queued
        /// posting works on current database state. Each object is refreshed only if it was already
        /// loaded.
        /// </summary>
        internal void Reset()
        {
            // The station goes first because ItemNumber, the key of ItemObject, is read from
            // StationObject.Item.
            if (StationObject != null)
            {
                StationObject = StationObject.Refresh();
            }
            if (ItemObject != null)
            {
                ItemObject = ItemObject.Refresh();
            }
            if (ItemSerialObject != null)
            {
                ItemSerialObject = ItemSerialObject.Refresh();
            }
        }

        /// <summary>
        /// Splits this transaction in two when only part of the quantity is on hand. This object
        /// keeps nAvailable and a clone carries the remainder. For example, Quantity 10 with
        /// nAvailable 6 leaves this object at 6 and returns a clone with Quantity 4.
        /// </summary>
        internal ATRTransaction Split(int nAvailable)
        {
            // compute remaining
            int nRemaining = this.Quantity - nAvailable;
            // The clone copies the other fields (bin, employee, type and so on) from this object
            // before its quantity is overwritten.
            ATRTransaction outOfStockTransaction = CloneForCreate();
            outOfStockTransaction.Quantity = nRemaining;
            // The remainder is computed from the old Quantity before this line changes it, so the
            // two values always add up to the original.
            Quantity = nAvailable;
            return outOfStockTransaction;
        }

        /// <summary>
        /// Explicit interface member that returns an empty prefix for this object.
        /// </summary>
        string IUserValuePrefix.UserValuePrefix
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Per-device sequence number. WriteToBatchLog copies it into BatchSequenceNo alongside the
        /// set's DeviceID.
        /// </summary>
        public int DeviceSequenceNo
        {
            get { return GetProperty(DeviceSequenceNoProperty); }
            set { SetProperty(DeviceSequenceNoProperty, value); }
        }

        /// <summary>
        /// Key of the bin the transaction acts on. StationObject is looked up by this value, and
        /// ForceForeignCribTransaction compares the crib it belongs to with Crib.
        /// </summary>
        public string CribBin
        {
            get { return GetProperty(CribBinProperty); }
            set { SetProperty(CribBinProperty, value); }
        }

        /// <summary>
        /// Number of units. Validation requires at least 1 unless TransType is BulkIssue, and
        /// BulkIssueTransaction overwrites it with the available amount.
        /// </summary>
        public int Quantity
        {
            get { return GetProperty(QuantityProperty); }
            set { SetProperty(QuantityProperty, value); }
        }

        /// <summary>
        /// When set, ReturnTransaction saves it as a TRANSDETAIL reason row for the posted TRANS.
        /// </summary>
        public string TransReasonCode
        {
            get { return GetProperty(TransReasonCodeProperty); }
            set { SetProperty(TransReasonCodeProperty, value); }
        }

        /// <summary>
        /// Serial key used to resolve ItemSerialObject. It is also the first choice for the batch
        /// item qualifier and the trigger for kit-member recording.
        /// </summary>
        public string SerialID
        {
            get { return GetProperty(SerialIDProperty); }
            set { SetProperty(SerialIDProperty, value); }
        }

        /// <summary>
        /// A non-zero value makes the posting routines create a LotNumberManager and adjust the lot
        /// for each TRANS written. Null and 0 both mean no lot.
        /// </summary>
        public int? LotNo
        {
            get { return GetProperty(LotNoProperty); }
            set { SetProperty(LotNoProperty, value); }
        }

        /// <summary>
        /// Chooses the posting routine in Update and the BatchMode text in WriteToBatchLog.
        /// Changing it re-runs the Quantity rule through the dependent-property link set in
        /// AddBusinessRules.
        /// </summary>
        public ATRTransType TransType
        {
            get { return GetProperty(TransTypeProperty); }
            set { SetProperty(TransTypeProperty, value); }
        }

        /// <summary>
        /// Posting date passed to TRANS.Create. It is also used for status-history entries and for
        /// the certification day count in IssueTransaction.
        /// </summary>
        public DateTime TransDate
        {
            get { return GetProperty(TransDateProperty); }
            set { SetProperty(TransDateProperty, value); }
        }

        /// <summary>
        /// Crib number the transaction is posted under. Any bin whose crib differs from it is moved
        /// to OtherCribBin by ForceForeignCribTransaction.
        /// </summary>
        public int Crib
        {
            get { return GetProperty(CribProperty); }
            set { SetProperty(CribProperty, value); }
        }

        public string EmployeeID
        {
            get { return GetProperty(EmployeeIDProperty); }
            set { SetProperty(EmployeeIDProperty, value); }
        }

        /// <summary>
        /// User1 through User6 are copied into BatchLog. UserTableInfo.CopyUserFields also copies
        /// user fields from this object onto TRANS and CHECKOUT rows.
        /// </summary>
        public string User1
        {
            get { return GetProperty(User1Property); }
            set { SetProperty(User1Property, value); }
        }

        public string User2
        {
            get { return GetProperty(User2Property); }
            set { SetProperty(User2Property, value); }
        }

        public string User3
        {
            get { return GetProperty(User3Property); }
            set { SetProperty(User3Property, value); }
        }

        public string User4
        {
            get { return GetProperty(User4Property); }
            set { SetProperty(User4Property, value); }
        }

        public string User5
        {
            get { return GetProperty(User5Property); }
            set { SetProperty(User5Property, value); }
        }

        public string User6
        {
            get { return GetProperty(User6Property); }
            set { SetProperty(User6Property, value); }
        }

        /// <summary>
        /// An explicit qualifier wins over the one GetBatchItemQualifier would build from serial,
        /// bin or item.
        /// </summary>
        public string BatchItemQualifier
        {
            get { return GetProperty(BatchItemQualifierProperty); }
            set { SetProperty(BatchItemQualifierProperty, value); }
        }

        /// <summary>
        /// Person receiving the goods. Wherever it is empty, EmployeeID is used instead.
        /// </summary>
        public string IssuedTo
        {
            get { return GetProperty(IssuedToProperty); }
            set { SetProperty(IssuedToProperty, value); }
        }

        /// <summary>
        /// Selects the stale variants of issue and return. Those post by the bin's
        /// EffectiveDefaultQty, mark the TRANS OUTOFSTOCK and skip checkout handling.
        /// </summary>
        public bool IsStale
        {
            get { return GetProperty(IsStaleProperty); }
            set { SetProperty(IsStaleProperty, value); }
        }

        /// <summary>
        /// Non-null once WriteToBatchLog has saved a log row. A non-zero value also stops Update
        /// from posting again.
        /// </summary>
        public int? BatchLogNo
        {
            get { return GetProperty(BatchLogNoProperty); }
            set { SetProperty(BatchLogNoProperty, value); }
        }

        /// <summary>
        /// Set by the posting routines to the last TRANS number written. A non-zero value both
        /// blocks reposting and marks the batch log complete.
        /// </summary>
        public int? TransNumber
        {
            get { return GetProperty(TransNumberProperty); }
            set { SetProperty(TransNumberProperty, value); }
        }

        /// <summary>
        /// Only this assembly can set it. BulkIssueTransaction writes it when nothing is available,
        /// and a non-empty value makes WriteToBatchLog record an error status.
        /// </summary>
        public string ErrorMessage
        {
            get { return GetProperty(ErrorMessageProperty); }
            internal set { SetProperty(ErrorMessageProperty, value); }
        }

        /// <summary>
        /// Free text saved as a TRANSDETAIL row when an issue or a non-rework return is posted.
        /// </summary>
        public string TransactionDetails
        {
            get { return GetProperty(TransactionDetailsProperty); }
            set { SetProperty(TransactionDetailsProperty, value); }
        }

        #region Children

        /// <summary>
        /// Bin record resolved from CribBin. It is hidden from designers and property grids.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ValviVik.PrireZa.Data.STATION StationObject
        {
            get
            {
                // Looked up by the current CribBin value each time, so changing CribBin changes
                // the station returned here.
                return GetDependencyProperty(STATIONObjectProperty, CribBin);
            }
            protected set
            {
                // The setter is tied to CribBinProperty as the dependent key.
                SetDependencyProperty(STATIONObjectProperty, value, CribBinProperty);
            }

        }

        /// <summary>
        /// Single accessor that the posting routines use to fetch the bin before they may replace
        /// it locally with a transfer bin or a temporary bin.
        /// </summary>
        private ValviVik.PrireZa.Data.STATION GetBinObject()
        {
            return this.StationObject;
        }

        /// <summary>
        /// Item number taken from the resolved bin. It is empty when CribBin does not resolve,
        /// which also leaves ItemObject keyed by an empty string.
        /// </summary>
        public string ItemNumber
        {
            get
            {
                if (StationObject != null)
                {
                    return StationObject.Item;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Inventory record for ItemNumber. Because its key comes from StationObject, it cannot
        /// resolve without a valid bin.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ValviVik.PrireZa.Data.INVENTRY ItemObject
        {
            get
            {
                return GetDependencyProperty(INVENTRYObjectProperty, ItemNumber);
            }
            // The key name returned by the setter is discarded.
            protected set { string keyName; SetDependencyProperty(INVENTRYObjectProperty, value, out keyName); }

        }

        /// <summary>
        /// Serial record for SerialID, used for serialized items and gauges.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ValviVik.PrireZa.Data.ItemSerial ItemSerialObject
        {
            get
            {
                return GetDependencyProperty(ItemSerialObjectProperty, SerialID);
            }
            protected set
            {
                SetDependencyProperty(ItemSerialObjectProperty, value, SerialIDProperty);
            }

        }

        #endregion

        #region used by update

        /// <summary>
        /// Explicit checkout to return against. ResolveCheckOutRecord reads it first, and a zero
        /// value counts as not given.
        /// </summary>
        public int? CheckOutNo
        {
            get { return GetProperty(CheckOutNoProperty); }
            set { SetProperty(CheckOutNoProperty, value); }
        }

        /// <summary>
        /// When non-empty, it becomes the serial's StatusReasonCode on issue and on return.
        /// </summary>
        public string StatusChangeReasonCode
        {
            get { return GetProperty(StatusChangeReasonCodeProperty); }
            set { SetProperty(StatusChangeReasonCodeProperty, value); }
        }
        #endregion

        /// <summary>
        /// Entry point called by the owning set inside its database transaction. The object posts
        /// only when both TransNumber and BatchLogNo are zero or null, so an object already posted
        /// or already logged is skipped and calling Update twice does not double the stock
        /// movement.
        /// </summary>
        internal void Update(TransactionContext transaction, ATRTransactionSet parent)
        {
            if (TransNumber.GetValueOrDefault() == 0 && BatchLogNo.GetValueOrDefault() == 0)
            {
                // Plain Return and the usable, scrap, rework, repair and calibration returns all
                // share ReturnTransaction, which branches on TransType internally. TransType
                // values not listed here post nothing.
                switch (TransType)
                {
                    case ATRTransType.Issue:
                        IssueTransaction(transaction, parent);
                        break;
                    case ATRTransType.Return:
                        ReturnTransaction(transaction, parent);
                        break;
                    case ATRTransType.ReturnNew:
                        ReturnNew(transaction, parent);
                        break;
                    case ATRTransType.ReturnUsuable:
                    case ATRTransType.Scrap:
                    case ATRTransType.ReturnRework:
                    case ATRTransType.ReturnRepair:
                    case ATRTransType.ReturnCalibration:
                        ReturnTransaction(transaction, parent);
                        break;
                    case ATRTransType.Stock:
                        StockTransaction(transaction, parent);
                        break;
                    // BulkIssue recomputes Quantity from the bin before delegating to the normal
                    // issue path.
                    case ATRTransType.BulkIssue:
                        BulkIssueTransaction(transaction, parent);
                        break;
                }
            }
        }

        /// <summary>
        /// Saves one BatchLog row describing this transaction and keeps its number in BatchLogNo,
        /// so later calls do nothing. The status depends on state: a non-zero TransNumber means
        /// complete, no error message means started (with a rule message or a pending note), and
        /// any error message means error.
        /// </summary>
        public void WriteToBatchLog(TransactionContext transaction, ATRTransactionSet parent)
        {
            if (!BatchLogNo.HasValue)
            {
                ValviVik.PrireZa.Data.BatchLog log = ValviVik.PrireZa.Data.BatchLog.Create();
                // Device, sequence, crib, quantity and the two employee fields identify the entry
                // for the set that produced it.
                log.BatchDeviceId = parent.DeviceID;
                log.BatchSequenceNo = DeviceSequenceNo;
                log.BatchCrib = (short)Crib;
                log.BatchHomeCrib = (short)Crib;
                log.BatchQuantity = Quantity;
                log.BatchDeviceId = parent.DeviceID;
                log.BatchEmployee = EmployeeID;
                // Same fallback as the posting routines: an empty IssuedTo logs the acting
                // employee.
                log.BatchIssuedTo = string.IsNullOrEmpty(IssuedTo) ? EmployeeID : IssuedTo;
                log.BatchStatusDate = DateTimeHelper.CurrentTime;
                if (this.TransNumber.GetValueOrDefault() != 0)
                {
                    log.BatchStatusCode = (int)BatchStatusCode.StatusComplete;
                    log.BatchLogMsg = Properties.Resources.IDS_OK;
                }
                else if (string.IsNullOrEmpty(ErrorMessage))
                {
                    log.BatchStatusCode = (int)BatchStatusCode.Started;
                    string reason;
                    // For an unposted but invalid object, the first broken rule's text is used as
                    // the message, trimmed to fit the BatchLogMsg column.
                    if (!base.IsValid)
                    {
                        if (Csla.WORMapper.Validation.BrokenRulesAnalyzer.GetFirstBrokenRule(this, out reason))
                        {
                            log.BatchLogMsg = ValviVik.PrireZa.Data.BatchLog.TrimToFitDatabaseField(reason, "BatchLogMsg");
                        }
                    }
                    // A valid unposted object, or one whose broken rule yields no text, gets the
                    // processing-pending message.
                    if (string.IsNullOrEmpty(log.BatchLogMsg))
                    {
                        log.BatchLogMsg = Properties.Resources.IDS_PROCESSINGPENDING;
                    }
                }
                else
                {
                    // The error text is trimmed to the column size so that a long message does not
                    // exceed the BatchLogMsg field.
                    log.BatchStatusCode = (int)BatchStatusCode.StatusError;
                    log.BatchLogMsg = ValviVik.PrireZa.Data.BatchLog.TrimToFitDatabaseField(this.ErrorMessage, "BatchLogMsg");
                }
                // Maps each type to a fixed BatchMode string. ReturnRework, ReturnRepair and
                // ReturnCalibration have no case, so their log rows keep whatever BatchMode the
                // created log starts with.
                switch (TransType)
                {
                    case ATRTransType.Issue:
                        log.BatchMode = "ISSUE";
                        break;
                    case ATRTransType.Return:
                        log.BatchMode = "RETUR";
                        break;
                    case ATRTransType.ReturnNew:
                        log.BatchMode = "RETNE";
                        break;
                    case ATRTransType.ReturnUsuable:
                        log.BatchMode = "RETUN";
                        break;
                    case ATRTransType.Scrap:
                        log.BatchMode = "RETSC";
                        break;
                    case ATRTransType.BulkIssue:
                        log.BatchMode = "BULK";
                        break;
                    case ATRTransType.Stock:
                        log.BatchMode = "STOCK";
                        break;
                }
                log.BatchItemQualifier = GetBatchItemQualifier();
                log.BatchUser1 = User1;
                log.BatchUser2 = User2;
                log.BatchUser3 = User3;
                log.BatchUser4 = User4;
                log.BatchUser5 = User5;
                log.BatchUser6 = User6;
                log.BatchTransDate = TransDate;
                // The TRANS helper saves the log within the same transaction and receives the
                // parent set. BatchLogNo is read back only after that save.
                ValviVik.PrireZa.Data.TRANS.UpdateAndSetBatchId(transaction, log, parent);
                BatchLogNo = log.BatchLogNo;
            }
        }

        /// <summary>
        /// Builds the item qualifier for the batch log. An explicit BatchItemQualifier is used as
        /// is. Otherwise the first non-empty of SerialID, CribBin and ItemNumber is prefixed with
        /// "/S", "/B" or "/I". For example, SerialID empty and CribBin "A-12" gives "/BA-12". If
        /// all are empty the result stays null or empty.
        /// </summary>
        private string GetBatchItemQualifier()
        {
            string retv = BatchItemQualifier;
            if (string.IsNullOrEmpty(retv))
            {
                if (!string.IsNullOrEmpty(SerialID))
                {
                    retv = "/S" + SerialID;
                }
                else if (!string.IsNullOrEmpty(CribBin))
                {
                    retv = "/B" + CribBin;
                }
                else if (!string.IsNullOrEmpty(ItemNumber))
                {
                    retv = "/I" + ItemNumber;
                }
            }
            return retv;
        }

        /// <summary>
        /// Chooses the bin a checked-out item should come back to, starting from this bin. The
        /// ReworkConsignment option (0 by default) selects the rule. Option 2 with a new-reworkable
        /// item, or option 1 with a consignment bin, looks for a non-consignment bin in the return
        /// crib. Otherwise, for returnable or FOD-controlled items, the crib's ReturnToCrib setting
        /// redirects the return.
        /// </summary>
        internal string GetReturnToCribBin(bool bFODControl)
        {
            ATRTransaction atr = this;
            string retv = atr.CribBin;
            // The crib is looked up from the cache by this transaction's Crib, not by the crib of
            // the bin.
            int reworkConsignmentOption = GlobalSettingsCache.Get("Options", "ReworkConsignment", 0);
            ValviVik.PrireZa.Data.Crib crib = ValviVik.PrireZa.Data.Crib.GetCachedCrib(atr.Crib);
            // New/Reworkable support
            if (((atr.ItemObject != null && atr.ItemObject.IsNewReworkableItem()) && reworkConsignmentOption == 2) || (reworkConsignmentOption == 1 && atr.StationObject.IsConsignment))
            {
                // find the reworked item in the return crib - or the 
                // designated return crib
                int returnCrib = (crib.ReturnToCrib.GetValueOrDefault(0) != 0) ? crib.ReturnToCrib.Value : atr.Crib;
                // The return crib is the crib's ReturnToCrib when that is non-zero, otherwise this
                // transaction's crib. For option 1 the same item is searched there first, ordered
                // by CRIBBIN.
                ValviVik.PrireZa.Data.STATION station = null;
                if (reworkConsignmentOption == 1)
                {
                    station = ValviVik.PrireZa.Data.STATION.GetFirst("ITEM={0} AND CRIB={1} AND (CONSIGNMENT IS null OR CONSIGNMENT = 0)",
                        "CRIBBIN", atr.ItemNumber, returnCrib);
                }
                // Option 2, or option 1 when no matching bin was found, searches instead for the
                // item's ReworkedItemNumber in the return crib.
                if (reworkConsignmentOption == 2 || station == null)
                {
                    station = ValviVik.PrireZa.Data.STATION.GetFirst("ITEM={0} AND CRIB={1} AND (CONSIGNMENT IS null OR CONSIGNMENT = 0)",
                        "CRIBBIN", atr.ItemObject.ReworkedItemNumber, returnCrib);
                }
                // If neither search finds a bin, the original CribBin is kept.
                if (station != null)
                {
                    retv = station.CribBin;
                }
            }
            // return-crib option
            else if (null != crib &&
                null != atr.ItemObject && (atr.ItemObject.IsReturnable || bFODControl))
            {
                // Only a non-zero ReturnToCrib changes the result in this branch. A zero or null
                // value returns the original bin.
                if ((crib.ReturnToCrib.GetValueOrDefault(0) != 0))
                {
                    // if the issue was a stock transfer to the transit cribbin, just return to where you came from
                    if (ValviVik.PrireZa.Data.STATION.CribOf(atr.StationObject.StockFromCribBin) == crib.ReturnToCrib)
                    {
                        // When the bin was stocked from a bin in the return crib, the item goes
                        // back to that source bin.
                        retv = atr.StationObject.StockFromCribBin;
                    }
                    else if (crib.ReturnToCrib != atr.StationObject.Crib)
                    {
                        // order by cribbin
                        ValviVik.PrireZa.Data.STATION station = ValviVik.PrireZa.Data.STATION.GetFirst("ITEM={0} AND CRIB={1}", "CRIBBIN", atr.ItemNumber, crib.ReturnToCrib);
                        // When the return crib holds no bin for this item, an error event is
                        // logged and the original bin is kept, so the checkout still gets a
                        // destination.
                        if (null == station)
                        {
                            ValviVik.PrireZa.Data.EventLog.LogAnEvent(Resources.IDS_BINCOULDNOTBEFOUNDINDESIGNATEDRETURNCRIBFORS, EventLogTypes.Error,
                                "ISSUE", atr.CribBin, new object[] { atr.CribBin });
                        }
                        else
                        {
                            // The first bin for the item in the return crib, ordered by CRIBBIN,
                            // becomes the destination.
                            retv = station.CribBin;
                        }
                    }
                }
            }
            return retv;
        }

        /// <summary>
        /// Posts an issue. It validates the item, serial and bin, then splits the quantity across
        /// pending price changes so that each chunk is costed at the bin's current IssuePrice. For
        /// each chunk it writes one TRANS row and updates totals, the bin, the serial, the
        /// checkout, the reservation, the work order and the lot. TransNumber ends as the last
        /// TRANS number.
        /// </summary>
        private void IssueTransaction(TransactionContext transaction, ATRTransactionSet mgr)
        {
            // Stale issues take a separate path that ignores Quantity and uses the bin's default
            // quantity.
            if (this.IsStale)
            {
                StaleIssueTransaction(transaction, mgr);
                return;
            }
            //// get objects needed for transaction
            ValviVik.PrireZa.Data.EMPLOYEE employee = ValviVik.PrireZa.Data.EMPLOYEE.Get(EmployeeID);
            ValviVik.PrireZa.Data.INVENTRY item = ItemObject;
            ValviVik.PrireZa.Data.CHECKOUT checkoutRecord = null;
            ValviVik.PrireZa.Data.ItemSerial itemSerial = ItemSerialObject;
            ValviVik.PrireZa.Data.TRANS t = null;
            ValviVik.PrireZa.Data.WOTaskItem woti = null;
            ValviVik.PrireZa.Data.WO wo = null;
            // When WoNo is set, the work order and the task item matching this item are loaded
            // once, before the loop, and the same task item is updated on every chunk.
            if ((wo = GetWo()) != null)
            {
                woti = ValviVik.PrireZa.Data.WOTaskItem.GetFirst("WOTASKITEM.WONo = {0} AND WOTASKITEM.ItemNumber = {1}", "WOTASKITEMNO", WoNo, ItemNumber);
            }

            // The original bin key is kept in fromBin because serialized items may switch bin
            // below. fromBin then gets its own delayed update.
            ValviVik.PrireZa.Data.STATION bin = GetBinObject();
            string fromBin = bin == null ? string.Empty : bin.CribBin;
            bool movedToHomeCrib = false;
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            if (string.IsNullOrEmpty(SerialID) && item.IsSerialized)
            {
                itemSerial = ItemSerialObject;
            }
            // A serialized item cannot be issued unless SerialID resolves to a serial record.
            if (item.IsSerialized && itemSerial == null)
            {
                throw new WxException(String.Format(Resources.IDS_SERIALIDREQUIREDFORITEM_0, ItemNumber));
            }
            if (item.IsSerialized)
            {
                // A serialized item whose bin is missing, or whose effective home crib differs
                // from Crib, is first moved to the home crib by a transfer, and the transfer's
                // source bin is used from then on. movedToHomeCrib then stops the loop from
                // decrementing bin quantities and moves the serial's CribBin to that bin.
                if (bin == null || this.Crib != itemSerial.GetEffectiveHomeCrib())
                {
                    // we need a station object to call estatus
                    // artificially move it to the home crib
                    Transfers xfer = TransferManager.CreateReturnToHomeCribTransfer(transaction, itemSerial, this.Crib);
                    bin = ValviVik.PrireZa.Data.STATION.Get(xfer.CribBinFrom);
                    movedToHomeCrib = true;
                }
            }
            // Non-serialized items with no resolvable bin fail here. Serialized ones already
            // obtained a bin from the transfer.
            if (bin == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
            }

            //// If lot-number entered, open the LotMaster table
            LotNumberManager lotNumberManager = null;
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, this.CribBin));
            }
            //// Determine the TransType and price of the item
            //// New-item-issue is issue non-returnable trans if the fODLimitStoresChecking setting is on.
            string transTypeCode;
            // FOD control comes from the bin's crib for this item and employee. Either FOD control
            // or a returnable item means a checkout is created and the bin's Quantity is not
            // decremented.
            var bFODControlled = bin.CribObject.IsFODControl(item, employee);
            var bCreateCheckout = bFODControlled || item.IsReturnable;

            // Destination bin recorded on the checkout so the later return knows where the item
            // belongs.
            string toCrib = GetReturnToCribBin(bFODControlled);

            // neededQuantity counts down across the loop, and thisBinQuantity is the size of the
            // current chunk.
            int neededQuantity = Quantity, thisBinQuantity = 0;
            if (LotNo.GetValueOrDefault() != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(LotNo.Value);
            }
            // Consumable items post as ISSUE and all other item types as ISSRT.
            if (bin.InventoryItem.IsItemType(ItemTypes.Consumable))
            {
                transTypeCode = "ISSUE";
            }
            else
            {
                transTypeCode = "ISSRT";
            }
            // In case price issue is modified, modify. Only do this is price-change-schedule-option is turned on for efficency.
            // Will cause customer to wonder why price occasionally varies from what the specified value is.
            bool bSchedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

            // Issue-all support
            DelayedUpdateFlags dflags = DelayedUpdateFlags.None;
            // Loop runs at least once for any positive Quantity. For example, Quantity 10 with a
            // pending price holding 3 units gives a first chunk of 3 at the current price. The
            // price change is then applied, the bin is refreshed, and the next pass handles the
            // remaining 7.
            while (neededQuantity > 0)
            {
                decimal cost;
                Data.PendingPrice pendingPrice = null;
                if (bSchedulePriceChange && bin.PendingPriceList.Count > 0)
                {
                    pendingPrice = bin.PendingPriceList[0];
                }
                // A chunk is cut only when the pending quantity is positive and smaller than what
                // is still needed. Otherwise the whole remainder is taken in one chunk.
                if (pendingPrice != null && pendingPrice.Quantity > 0 && neededQuantity > pendingPrice.Quantity)
                {
                    neededQuantity -= pendingPrice.Quantity.Value;
                    thisBinQuantity = pendingPrice.Quantity.Value;
                }
                else
                {
                    thisBinQuantity = neededQuantity;
                    neededQuantity = 0;
                }

                // Cost is chunk quantity times the bin's IssuePrice at this moment. For example, 3
                // units at 2.50 gives 7.50, added to both the item and employee totals.
                cost = bin.IssuePrice;
                decimal theCost = thisBinQuantity * cost;
                item.UpdateTotals(transaction, theCost);
                employee.UpdateTotals(transaction, theCost);
                // Only BinQuantity drops for every issue. The bin's Quantity drops further down,
                // and only when no checkout is created.
                if (!movedToHomeCrib)
                {
                    //Msg file: TransType: BINRE 268
                    bin.BinQuantity -= thisBinQuantity;
                }

                // TRANS.Create takes its bin-derived fields from the bin as it stands after the
                // quantity change above.
                t = Data.TRANS.Create(bin, transTypeCode, TransDate);

                t.Cost = theCost;
                t.Employee = EmployeeID;
                t.IssuedTo = string.IsNullOrEmpty(IssuedTo) ? EmployeeID : IssuedTo;
                t.Quantity = thisBinQuantity;
                // The pending price is reduced by the units just issued. When they use it up
                // exactly, the new price is applied to the bin, which the refresh at the end of
                // the loop then exposes to the next chunk.
                if (pendingPrice != null)
                {
                    if (pendingPrice.Quantity > t.Quantity)
                    {
                        pendingPrice.Quantity -= t.Quantity;
                    }
                    else
                    {
                        pendingPrice.ApplyPriceChange(bin);
                    }
                }
                // Non-returnable issues count as usage: TRANS usage type 1 and the monthly usage
                // total are increased.
                if (!bCreateCheckout)
                {
                    if (!movedToHomeCrib)
                    {
                        bin.Quantity -= t.Quantity;
                    }
                    t.UsageType = 1;
                    bin.UsageThisMonth = (bin.UsageThisMonth ?? 0) + t.Quantity;
                }

                // The last-issue date and all the quantity changes are saved before the serial and
                // the checkout are written.
                bin.UpdateDateLastIssue(t.Transdate);

                bin.Update(transaction);
                // Serialized issue: the serial moves to Issued and takes the TRANS date, the
                // issued-to person and, after a home-crib transfer, the new bin. Its gauge
                // inactive days and dates are updated and a status-history row is added.
                if (itemSerial != null)
                {
                    t.RepairCalCycle = itemSerial.RepairCalCycle;

                    // Number of days between the serial's certification date and the transaction
                    // date. It is counted only while the serial is Certified. For example, an
                    // issue seven days after StatusDate adds 7 to the gauge's InactiveDays.
                    int daysOverCertified = 0;
                    if (itemSerial.IsStatus(GaugeStatuses.Certified))
                    {
                        DateTime dtE = (itemSerial.StatusDate ?? t.Transdate.Value).Date;
                        DateTime dtT = TransDate;
                        TimeSpan diffTD = dtT - dtE;
                        daysOverCertified = diffTD.Days;
                    }


                    //// New issue automatically serializes item.  Calhot, serial moves from certif to issued
                    itemSerial.Status = (int)GaugeStatuses.Issued;
                    itemSerial.StatusDate = t.Transdate;
                    itemSerial.DateLastIssue = t.Transdate;
                    t.SerialID = itemSerial.SerialID;
                    // A non-zero AutoUpdateSerialIDOption in the bin's cycle-count settings treats
                    // the issue as a count and stamps DateLastCount.
                    if (bin.GetCycleCountStatisticsObject(false).CacheObject.AutoUpdateSerialIDOption.GetValueOrDefault((byte)0) != 0)
                    {
                        itemSerial.DateLastCount = itemSerial.StatusDate;
                    }

                    itemSerial.SerialIDEmployee = t.IssuedTo;
                    if (movedToHomeCrib)
                    {
                        itemSerial.CribBin = bin.CribBin;
                    }
                    if (!string.IsNullOrEmpty(StatusChangeReasonCode))
                    {
                        itemSerial.StatusReasonCode = StatusChangeReasonCode;
                    }

                    //Record the number of days beyond the recert date the gauge has been used
                    if (itemSerial.Gauge != null)
                    {
                        // CALHOT
                        itemSerial.Gauge.InactiveDays = (itemSerial.Gauge.InactiveDays ?? 0) + daysOverCertified;
                        SerialItemManager.RecalcGaugeDates(itemSerial.Gauge, itemSerial, -1, SerialStatusTransitionFlags.NoGaugeUndue);
                        itemSerial.Gauge.Update(transaction);
                    }
                    itemSerial.Update(transaction);

                    // Update serial history
                    itemSerial.RecordStatusHistory(transaction, t.IssuedTo, itemSerial.StatusDate.Value);
                }


                // Returnable or FOD-controlled issues open a checkout for the issued person. The
                // checkout records cost, quantity, serial, the return bin from GetReturnToCribBin,
                // an optional due date and the lot. Its Id is stored in the TRANS RelatedKey so
                // the return can find it.
                if (bCreateCheckout)
                {
                    checkoutRecord = CHECKOUT.Create();
                    checkoutRecord.Consignment = t.Consignment;
                    checkoutRecord.Employee = t.IssuedTo;
                    Data.Util.UserTableInfo.CopyUserFields(this, checkoutRecord, Data.Util.UserTableInfo.context.COPY_EMPTY_ONLY);
                    checkoutRecord.Cost = t.Cost;
                    checkoutRecord.Item = t.Item;
                    checkoutRecord.Quantity = (short)t.Quantity;
                    checkoutRecord.SerialID = SerialID;
                    checkoutRecord.DateIssued = t.Transdate;
                    checkoutRecord.CribBin = toCrib;
                    // When the return bin differs from the issuing bin, the TRANS also records it
                    // as OtherCribBin.
                    if (string.Compare(this.CribBin, toCrib) != 0)
                    {
                        t.OtherCribBin = toCrib;
                    }
                    // Due date is the issue date plus the bin's checkout time limit. A gauge's
                    // NextCertifyDate replaces it when that is earlier or when there is no limit.
                    // For example, a 30-day limit with certification due in 10 days gives a due
                    // date 10 days out.
                    TimeSpan? timeLimit = bin.ComputeCheckOutTimeLimit(-1);
                    if (timeLimit != null)
                    {
                        checkoutRecord.DATEDUE = checkoutRecord.DateIssued.Value.Add(timeLimit.Value);
                    }
                    if (itemSerial != null && itemSerial.Gauge != null && itemSerial.Gauge.NextCertifyDate != null)
                    {
                        if (checkoutRecord.DATEDUE == null ||
                            itemSerial.Gauge.NextCertifyDate < checkoutRecord.DATEDUE)
                        {
                            checkoutRecord.DATEDUE = itemSerial.Gauge.NextCertifyDate;
                        }
                    }
                    if (lotNumberManager != null)
                    {
                        checkoutRecord.LotNo = lotNumberManager.LotNo;
                    }
                    if (bFODControlled)
                    {
                        checkoutRecord.CheckoutFODControl = 1;
                    }
                    checkoutRecord.Update(transaction);
                    t.RelatedKey = string.Format("{0}", checkoutRecord.Id);

                    // autoscrap logic
                    if (bin.InventoryItem.AutoScrapOption == 2)
                    {
                        dflags |= DelayedUpdateFlags.BinUpdateOnlyOnIssue;
                    }
                }
                // Queues recalculation for the issuing bin and, when they differ from CribBin, for
                // the return bin and the original bin. For serialized items the original bin can
                // differ after the home-crib transfer.
                bin.DelayedUpdateBin(DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity | dflags);
                if (!String.IsNullOrEmpty(toCrib) && !toCrib.Equals(CribBin))
                {
                    ValviVik.PrireZa.Data.STATION.DelayedUpdateBin(toCrib, DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity | dflags);
                }
                if (!String.IsNullOrEmpty(fromBin) && !fromBin.Equals(CribBin))
                {
                    ValviVik.PrireZa.Data.STATION.DelayedUpdateBin(fromBin, DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity | dflags);
                }
                // User fields are copied onto the TRANS, and the user-field totals are increased
                // by this chunk's cost.
                Data.Util.UserTableInfo.CopyUserFields(this, t);
                Data.Util.UserTableInfo.UpdateUserFieldTotals(transaction, this, theCost);

                // A positive reservation detail gets this chunk's quantity as its actual quantity,
                // links the TRANS to its reservation and lets the reservation check whether it is
                // complete. With several chunks, the last chunk's quantity is what remains stored.
                if (ReservationDetailNo.GetValueOrDefault(0) > 0)
                {
                    ValviVik.PrireZa.Data.ReservationDetail rd = ValviVik.PrireZa.Data.ReservationDetail.Get(ReservationDetailNo);
                    if (rd != null)
                    {
                        rd.ReservationActualQuantity = t.Quantity.GetValueOrDefault(0);
                        rd.Update(transaction);
                        t.ReservationNo = rd.ReservationNo;
                        rd.ReservationObject.CheckReservationComplete(transaction);
                    }
                }
                // Work-order posting: cost is added unless WOCostOvr is set, and ownership orders
                // also grow RequestedQuantity. The task item is created as complete, or its
                // ActualQuantity is increased and it is marked complete once ActualQuantity
                // reaches TaskQuantity. For example, task 5 with actual 3 plus an issue of 2
                // completes it.
                if (wo != null)
                {
                    t.WONo = wo.WONo;
                    if (!wo.WOCostOvr.HasValue)
                    {
                        wo.WOCost = (decimal)(wo.WOCost.GetValueOrDefault(0)) + theCost;
                    }
                    if (wo.IsWOType(WOTypes.Ownership))
                    {
                        wo.RequestedQuantity = wo.RequestedQuantity.GetValueOrDefault(0) + t.Quantity;
                    }
                    wo.Update(transaction);

                    // create a task item if one doesn't exist
                    if (woti == null)
                    {
                        woti = ValviVik.PrireZa.Data.WOTaskItem.Create();
                        woti.WONo = wo.WONo;
                        woti.ItemNumber = ItemNumber;
                        woti.ActualQuantity = t.Quantity;
                        woti.WOTIComplete = true;
                        woti.WOTIStatusDate = t.Transdate;
                        woti.Update(transaction);
                    }
                    else
                    {
                        woti.ActualQuantity = woti.ActualQuantity.GetValueOrDefault(0) + t.Quantity;
                        if (woti.ActualQuantity >= woti.TaskQuantity.GetValueOrDefault(0))
                        {
                            woti.WOTIComplete = true;
                            woti.WOTIStatusDate = t.Transdate;
                        }
                        woti.Update(transaction);
                    }
                }
                if (lotNumberManager != null)
                {
                    lotNumberManager.AdjustLotNumber(transaction, t);
                }

                // The first TRANS posted by the set is saved early so its number becomes the set's
                // TransactionBatchId. Every later TRANS, and this one, stores that id in BatchId.
                if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
                {
                    t.Update(transaction);
                    mgr.TransactionBatchId = t.Transnumber;
                }
                t.BatchId = mgr.TransactionBatchId;

                // Must run before the final save so that a bin from another crib is written as
                // OtherCribBin under this Crib.
                ForceForeignCribTransaction(t);
                t.Update(transaction);
                // Checked after the save because the TRANS number is needed.
                bin.CheckCribOutOfStock(t.Transnumber);
                if (!string.IsNullOrEmpty(this.TransactionDetails))
                {
                    ValviVik.PrireZa.Data.TRANSDETAIL.CreateAndSave(transaction, t, null, TransactionDetails);
                }

                // Issuing a serialized kit also records transactions for its serialized members,
                // exploded by serial.
                if (!string.IsNullOrEmpty(SerialID) && item.IsItemType(ItemTypes.Kit))
                {
                    KitBOM.Criteria criteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID) 
                    {
                        ExplodeFlags = ExplodeFlags.fAllSerialID 
                    };
                    IssueBin.RecordKitMemberTransactions(transaction, t,
                        KitBOM.Get(criteria), null, true);
                }

                // A bin reloaded from the database supplies the next pending price and the new
                // IssuePrice for the next chunk.
                if (neededQuantity > 0)
                {
                    bin = bin.Refresh();
                }
            }
            // After the loop, t is the last chunk's TRANS. The loop always ran at least once
            // because positive Quantity is required here.
            TransNumber = t.Transnumber;
        }

        /// <summary>
        /// Loads the work order for WoNo, or returns null when no number is set.
        /// </summary>
        private ValviVik.PrireZa.Data.WO GetWo()
        {
            if (WoNo != null)
            {
                return ValviVik.PrireZa.Data.WO.Get(WoNo);
            }
            else
            {
                return null;
            }
        }

        public int? WoNo
        {
            get { return GetProperty(WoNoProperty); }
            set { SetProperty(WoNoProperty, value); }
        }

        public int? ReservationDetailNo
        {
            get { return GetProperty(ReservationDetailNoProperty); }
            set { SetProperty(ReservationDetailNoProperty, value); }
        }

        /// <summary>
        /// Posts a stale issue. The amount is the bin's EffectiveDefaultQty rather than Quantity.
        /// Both bin quantities always drop, each TRANS is marked OUTOFSTOCK, and no checkout or
        /// work-order posting is done. The serial status is not changed, though a status-history
        /// row is written through SerialItemManager.
        /// </summary>
        private void StaleIssueTransaction(TransactionContext transaction, ATRTransactionSet mgr)
        {
            //// get objects needed for transaction
            ValviVik.PrireZa.Data.EMPLOYEE employee = ValviVik.PrireZa.Data.EMPLOYEE.Get(EmployeeID);
            ValviVik.PrireZa.Data.INVENTRY item = ItemObject;
            ValviVik.PrireZa.Data.ItemSerial itemSerial = ItemSerialObject;
            ValviVik.PrireZa.Data.TRANS t = null;

            ValviVik.PrireZa.Data.STATION bin = GetBinObject();
            string fromBin = bin == null ? string.Empty : bin.CribBin;
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            if (bin == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
            }

            //// If lot-number entered, open the LotMaster table
            decimal cost;
            LotNumberManager lotNumberManager = null;
            // toBin starts as the bin itself, so its delayed update below only fires if the key
            // differs from CribBin.
            string toBin = bin.CribBin, transTypeCode;
            // Returnability decides only where the Quantity decrement happens and whether usage is
            // counted. Both paths decrement Quantity once per chunk.
            bool isReturnable = item.IsReturnable;
            // The bin is already known to be non-null here. If EffectiveDefaultQty is 0 the loop
            // never runs and t stays null, so TransNumber is left unset.
            int neededQuantity = bin == null ? 0 : bin.EffectiveDefaultQty, thisBinQuantity = 0;
            if (LotNo.GetValueOrDefault() != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(LotNo.Value);
            }
            //// Determine the TransType and price of the item
            //// New-item-issue is issue non-returnable trans if the fODLimitStoresChecking setting is on.
            if (item.IsItemType(ItemTypes.Consumable))
            {
                transTypeCode = "ISSUE";
            }
            else
            {
                transTypeCode = "ISSRT";
            }
            bool bSchedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);

            DelayedUpdateFlags dflags = DelayedUpdateFlags.None;
            // Same pending-price chunking as the normal issue. For example, default quantity 4
            // with 1 unit left at the old price gives chunks of 1 and 3.
            while (neededQuantity > 0)
            {
                Data.PendingPrice pendingPrice = null;
                if (bSchedulePriceChange && bin.PendingPriceList.Count > 0)
                {
                    pendingPrice = bin.PendingPriceList[0];
                }
                if (pendingPrice != null && pendingPrice.Quantity > 0 && neededQuantity > pendingPrice.Quantity)
                {
                    neededQuantity -= pendingPrice.Quantity.Value;
                    thisBinQuantity = pendingPrice.Quantity.Value;
                }
                else
                {
                    thisBinQuantity = neededQuantity;
                    neededQuantity = 0;
                }

                cost = bin.IssuePrice;
                decimal theCost = thisBinQuantity * cost;
                item.UpdateTotals(transaction, theCost);
                employee.UpdateTotals(transaction, theCost);

                //Msg file: TransType: BINRE 268
                // issued means stock goes negative
                if (isReturnable)
                {
                    // Returnable items lose Quantity here and non-returnable ones lose it after
                    // the TRANS is created. BinQuantity drops in both cases.
                    bin.Quantity -= thisBinQuantity;
                }
                bin.BinQuantity -= thisBinQuantity;

                t = Data.TRANS.Create(bin, transTypeCode, TransDate);

                t.Cost = theCost;
                t.Employee = EmployeeID;
                t.IssuedTo = string.IsNullOrEmpty(IssuedTo) ? EmployeeID : IssuedTo;
                t.Quantity = thisBinQuantity;
                if (pendingPrice != null)
                {
                    if (pendingPrice.Quantity > t.Quantity)
                    {
                        pendingPrice.Quantity -= t.Quantity;
                    }
                    else
                    {
                        pendingPrice.ApplyPriceChange(bin);
                    }
                }

                // Non-returnable stale issues count as usage, the same way as in IssueTransaction.
                if (!isReturnable)
                {
                    bin.Quantity -= t.Quantity;
                    t.UsageType = 1;
                    bin.UsageThisMonth = (bin.UsageThisMonth ?? 0) + t.Quantity;
                }

                bin.UpdateDateLastIssue(t.Transdate);

                bin.Update(transaction);
                //// New issue automatically serializes item.  Calhot, serial moves from certif to issued
                if (itemSerial != null)
                {
                    // The serial only tags the TRANS and gets a history entry. Its own status and
                    // bin are left as they are.
                    t.SerialID = itemSerial.SerialID;
                    SerialItemManager.RecordStatusHistory(itemSerial.SerialID, 2, t.Employee, TransDate, t.Employee, string.Empty, itemSerial.CribBin, itemSerial.ParentID);
                }

                bin.DelayedUpdateBin(DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity | dflags);
                if (!String.IsNullOrEmpty(toBin) && !toBin.Equals(CribBin))
                {
                    ValviVik.PrireZa.Data.STATION.DelayedUpdateBin(toBin, DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity | dflags);
                }
                if (!String.IsNullOrEmpty(fromBin) && !fromBin.Equals(CribBin))
                {
                    ValviVik.PrireZa.Data.STATION.DelayedUpdateBin(fromBin, DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity | dflags);
                }
                Data.Util.UserTableInfo.CopyUserFields(this, t);
                Data.Util.UserTableInfo.UpdateUserFieldTotals(transaction, this, theCost);

                if (lotNumberManager != null)
                {
                    lotNumberManager.AdjustLotNumber(transaction, t);
                }

                // Shares the set's batch id in the same way as IssueTransaction: the first TRANS
                // saved provides TransactionBatchId.
                if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
                {
                    t.Update(transaction);
                    mgr.TransactionBatchId = t.Transnumber;
                }
                t.BatchId = mgr.TransactionBatchId;

                // Stale postings are flagged OUTOFSTOCK on the TRANS itself.
                t.Status = (short)TransStati.OUTOFSTOCK;
                ForceForeignCribTransaction(t);
                t.Update(transaction);

                if (!string.IsNullOrEmpty(SerialID) && item.IsItemType(ItemTypes.Kit))
                {
                    KitBOM.Criteria criteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID)
                    {
                        ExplodeFlags = ExplodeFlags.fAllSerialID 
                    };
                    // Kit members are recorded through this class's stale variant, which writes
                    // zero-cost OUTOFSTOCK rows.
                    this.RecordStaleKitMemberTransactions(transaction, t,
                        KitBOM.Get(criteria), true);
                }
                if (neededQuantity > 0)
                {
                    bin = bin.Refresh();
                }
            }
            if (t != null)
            {
                TransNumber = t.Transnumber;
            }
        }

        /// <summary>
        /// Finds the checkout a return applies to. An explicit CheckOutNo is tried first. If a
        /// serial record resolves, the oldest checkout for that SerialID (by ID) is used, replacing
        /// any result from CheckOutNo. Otherwise, when nothing was found, a match by bin and then
        /// by item is tried, or by item alone when no bin resolves. The result can be null.
        /// </summary>
        public ValviVik.PrireZa.Data.CHECKOUT ResolveCheckOutRecord()
        {
            ValviVik.PrireZa.Data.CHECKOUT checkoutRecord = null;
            if (this.CheckOutNo.GetValueOrDefault(0) != 0)
            {
                checkoutRecord = ValviVik.PrireZa.Data.CHECKOUT.Get(CheckOutNo);
            }
            if (null != ItemSerialObject)
            {
                checkoutRecord = ValviVik.PrireZa.Data.CHECKOUT.GetFirst("SerialID={0}", "ID", SerialID);
            }
            else if (checkoutRecord == null)
            {
                if (null != GetBinObject())
                {
                    MatchCheckoutRecord("CribBin", ref checkoutRecord);
                    if (checkoutRecord == null)
                    {
                        MatchCheckoutRecord("Item", ref checkoutRecord);
                    }
                }
                else if(null != ItemObject)
                {
                    MatchCheckoutRecord("Item", ref checkoutRecord);
                }
            }
            return checkoutRecord;
        }

        /// <summary>
        /// Matches a checkout for the issued person (IssuedTo, else EmployeeID) on the given field.
        /// It tries, in order: the newest record with exactly Quantity; the smallest record whose
        /// quantity covers Quantity, from a list ordered by Quantity; and the newest record of any
        /// quantity. For example, checkouts of 1, 4 and 9 with Quantity 3 pick the one holding 4.
        /// </summary>
        private void MatchCheckoutRecord(string byField, ref ValviVik.PrireZa.Data.CHECKOUT co)
        {
            string employee = string.IsNullOrEmpty(IssuedTo) ? EmployeeID : IssuedTo;
            if (byField == "Item")
            {
                // first try to match on quantity
                co = ValviVik.PrireZa.Data.CHECKOUT.GetFirst("Item={0} AND Employee={1} AND Quantity={2}", "ID DESC",
                   ItemNumber, employee, Quantity);
                if (co == null)
                {
                    // The fallback searches only run when the list is non-empty, so with no
                    // checkouts at all co stays null.
                    WORMapperBusinessListBase<ValviVik.PrireZa.Data.CHECKOUT> col = ValviVik.PrireZa.Data.CHECKOUT.GetList("Item={0} AND Employee={1}", "Quantity",
                        ItemNumber, employee);
                    if (col != null && col.Count > 0)
                    {
                        int checkoutQuantity;
                        foreach (ValviVik.PrireZa.Data.CHECKOUT c in col)
                        {
                            checkoutQuantity = c.Quantity ?? 0;
                            // Records with a null quantity are skipped here but can still be
                            // returned by the newest-record fallback.
                            if (c.Quantity.HasValue && checkoutQuantity >= Quantity)
                            {
                                co = c;
                                break;
                            }
                        }
                        if (null == co)
                        {
                            co = ValviVik.PrireZa.Data.CHECKOUT.GetFirst("Item={0} AND Employee={1}", "ID DESC", ItemNumber, employee);
                        }
                    }
                }
            }
            else if (byField == "CribBin")
            {
                // first try to match on quantity
                co = ValviVik.PrireZa.Data.CHECKOUT.GetFirst("CribBin={0} AND Employee={1} AND Quantity={2}", "ID DESC", CribBin, employee, Quantity);
                if (co == null)
                {
                    WORMapperBusinessListBase<ValviVik.PrireZa.Data.CHECKOUT> col = ValviVik.PrireZa.Data.CHECKOUT.GetList("CribBin={0} AND Employee={1}", "Quantity",
                        CribBin, employee);
                    if (col != null && col.Count > 0)
                    {
                        int checkoutQuantity;
                        foreach (ValviVik.PrireZa.Data.CHECKOUT c in col)
                        {
                            checkoutQuantity = c.Quantity ?? 0;
                            if (c.Quantity.HasValue && checkoutQuantity >= Quantity)
                            {
                                co = c;
                                break;
                            }
                        }
                        if (null == co)
                        {
                            co = ValviVik.PrireZa.Data.CHECKOUT.GetFirst("CribBin={0} AND Employee={1}", "ID DESC", CribBin, employee);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts a return, a scrap or one of the status returns. Rework returns are handed to
        /// ItemToRework and nothing else is done. The other returns resolve the checkout and price
        /// the return from it, move a serialized item home and set its status, then shrink or
        /// delete the checkout, restore bin stock (scrap reduces it) and write a negative TRANS.
        /// </summary>
        public void ReturnTransaction(TransactionContext transaction, ATRTransactionSet mgr)
        {
            if (IsStale)
            {
                StaleReturnTransaction(transaction, mgr);
                return;
            }
            //// get objects needed for transaction
            ValviVik.PrireZa.Data.EMPLOYEE employee = ValviVik.PrireZa.Data.EMPLOYEE.Get(EmployeeID);
            ValviVik.PrireZa.Data.INVENTRY item = ItemObject;
            ValviVik.PrireZa.Data.CHECKOUT checkoutRecord = null;
            ValviVik.PrireZa.Data.ItemSerial itemSerial = ItemSerialObject;
            ValviVik.PrireZa.Data.TRANS t = null;

            ValviVik.PrireZa.Data.STATION bin = GetBinObject();
            string fromBin = bin == null ? string.Empty : bin.CribBin;
            decimal cost = 0;
            checkoutRecord = ResolveCheckOutRecord();
            // Rework returns create an ItemToRework entry for the bin and quantity, linked to the
            // checkout Id (0 when none) and the set's BatchId. They take its TransNumber and never
            // reach the item, serial or bin checks.
            if (TransType == ATRTransType.ReturnRework)
            {
                ItemToRework itr = ItemToRework.Create(bin, Quantity, "7", "RTOPN", 
                    checkoutRecord == null ? 0 : checkoutRecord.Id, mgr.BatchId);
                itr.Update(transaction);
                TransNumber = itr.TransNumber;
                // Rework entries use the set's BatchId, not TransactionBatchId, seeding it from
                // the first rework posted.
                if (mgr.BatchId == 0)
                {
                    mgr.BatchId = TransNumber;
                }
                return;
            }
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            if (!string.IsNullOrEmpty(SerialID) && item.IsSerialized)
            {
                itemSerial = ItemSerialObject;
            }
            if (item.IsSerialized && itemSerial == null)
            {
                throw new WxException(String.Format(Resources.IDS_VALIDSERIALIDREQUIREDFORITEM_0, ItemNumber));
            }
            // Same home-crib transfer as on issue, so a serialized item returned away from its
            // effective home crib is first moved there. There is no movedToHomeCrib flag here, so
            // the bin quantities below still change.
            if (item.IsSerialized)
            {
                if (null == bin || this.Crib != itemSerial.GetEffectiveHomeCrib())
                {
                    // we need a station object to call estatus
                    // artificially move it to the home crib
                    Transfers xfer = TransferManager.CreateReturnToHomeCribTransfer(transaction, itemSerial, this.Crib);
                    bin = ValviVik.PrireZa.Data.STATION.Get(xfer.CribBinFrom);
                }
            }
            if (bin == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
            }
            var fodControlled = bin == null ? ValviVik.PrireZa.Data.Crib.Get(this.Crib).IsFODControl(item, employee) : bin.CribObject.IsFODControl(item, employee);
            var gauge = itemSerial == null ? null : itemSerial.Gauge;
            //// Determine the TransType and price of the item
            string transType;
            // Scrap posts SCRPR. A non-returnable item under FOD control posts RETNW. Everything
            // else posts RETN.
            if (TransType == ATRTransType.Scrap)
            {
                transType = "SCRPR";
            }
            else if (bin.InventoryItem.IsReturnable == false && fodControlled)
            {
                transType = "RETNW";
            }
            else
            {
                transType = "RETN";
            }

            //The following code attempts to find the price of the item to the point where it was
            //issued.  This will be present if the record was found in the checked out table.
            //Otherwise, the current price is fetched.
            t = Data.TRANS.Create(bin, transType, TransDate);
            // With a checkout, the cost is the issued cost prorated to the returned units and the
            // issued person and consignment come from it. For example, cost 50 for 5 units with 2
            // returned gives 20. Without a checkout, the cost is the bin's current IssuePrice
            // times Quantity.
            if (null != checkoutRecord)
            {
                cost = (checkoutRecord.Cost ?? 0) * Quantity / (int)checkoutRecord.Quantity;
                t.IssuedTo = checkoutRecord.Employee;
                t.Consignment = checkoutRecord.Consignment;
            }
            else
            {
                cost = bin.IssuePrice * Quantity;
            }

            t.Employee = EmployeeID;
            // IssuedTo falls back to the transaction's own IssuedTo or EmployeeID only when the
            // checkout did not supply one.
            if (string.IsNullOrEmpty(t.IssuedTo))
            {
                t.IssuedTo = string.IsNullOrEmpty(IssuedTo) ? EmployeeID : IssuedTo;
            }
            t.SerialID = SerialID;
            if (itemSerial != null)
            {
                // A gauge gets its dates recalculated for the return before the serial is updated.
                if (gauge != null)
                {
                    SerialItemManager.TypedRecalcGaugeDates(gauge, gauge.InventryGauge, itemSerial,
                        1, SerialStatusTransitionFlags.NoGaugeRecertify);
                    gauge.Update(transaction);
                }
                t.RepairCalCycle = itemSerial.RepairCalCycle;
                // The serial is placed in this transaction's bin.
                itemSerial.CribBin = CribBin;

                // The old status is kept so the reason code can be cleared whenever the status
                // actually changes.
                int eNum = itemSerial.Status ?? 0;
                if (TransType == ATRTransType.ReturnUsuable)
                {
                    itemSerial.Status = (int)GaugeStatuses.Usable;
                }
                else if (TransType == ATRTransType.ReturnCalibration)
                {
                    itemSerial.Status = (int)GaugeStatuses.InCal;
                }
                else if (TransType == ATRTransType.ReturnRepair)
                {
                    itemSerial.Status = (int)GaugeStatuses.InRepair;
                }
                else if (TransType == ATRTransType.Scrap)
                {
                    itemSerial.Status = (int)GaugeStatuses.Scrapped;
                }
                else if (!itemSerial.IsStatus(GaugeStatuses.Available))
                {
                    GaugeStatuses prevStatus = itemSerial.GetPreviousStatus();
                    if (prevStatus == GaugeStatuses.Usable ||
                        prevStatus == GaugeStatuses.InRepair ||
                        prevStatus == GaugeStatuses.Secure)
                    {
                        itemSerial.Status = (int)prevStatus;
                    }
                    else if (itemSerial.Status != (int)GaugeStatuses.Usable &&
                        itemSerial.Status != (int)GaugeStatuses.InRepair &&
                        itemSerial.Status != (int)GaugeStatuses.Secure)
                    {
                        itemSerial.Status = (int)GaugeStatuses.Available;
                    }
                }
                if (eNum != itemSerial.Status)
                {
                    itemSerial.StatusReasonCode = string.Empty;
                }
                itemSerial.StatusDate = t.Transdate;
                itemSerial.SerialIDEmployee = string.Empty;
                // Only option value 1 stamps DateLastCount on return. The issue path stamps it for
                // any non-zero value.
                if (bin.GetCycleCountStatisticsObject(false).CacheObject.AutoUpdateSerialIDOption.GetValueOrDefault((byte)0) == 1)
                {
                    itemSerial.DateLastCount = t.Transdate;
                }
                // An explicit reason code is applied after the clearing above, so it wins.
                if (!string.IsNullOrEmpty(StatusChangeReasonCode))
                {
                    itemSerial.StatusReasonCode = StatusChangeReasonCode;
                }
                itemSerial.Update(transaction);
                itemSerial.RecordStatusHistory(transaction, EmployeeID, t.Transdate.Value);
            }

            // Empty user fields on the TRANS are filled from the checkout when there is one,
            // otherwise from this transaction.
            if (null != checkoutRecord)
            {
                Data.Util.UserTableInfo.CopyUserFields(checkoutRecord, t, Data.Util.UserTableInfo.context.COPY_EMPTY_ONLY);
            }
            else
            {
                Data.Util.UserTableInfo.CopyUserFields(this, t, Data.Util.UserTableInfo.context.COPY_EMPTY_ONLY);
            }
            {
                if (null != checkoutRecord)
                {
                    t.RelatedKey = string.Format("{0}", checkoutRecord.Id);
                    if (!string.Equals(t.CribBin, checkoutRecord.CribBin))
                    {
                        t.OtherCribBin = checkoutRecord.CribBin;
                    }
                    // Returning at least the checked-out quantity deletes the checkout. Otherwise
                    // its quantity and cost shrink in proportion. For example, cost 50 for 5 units
                    // with 2 returned leaves 3 units at cost 30.
                    if (Quantity >= (int)(checkoutRecord.Quantity ?? 0) && checkoutRecord.Quantity.HasValue)
                    {
                        checkoutRecord.Delete(transaction);
                    }
                    else
                    {
                        // Previously issued quantity, decrement; otherwise calculations do not work out.
                        int nNewCoQty;
                        nNewCoQty = checkoutRecord.Quantity.Value - Quantity;
                        checkoutRecord.Cost = checkoutRecord.Cost * nNewCoQty / checkoutRecord.Quantity;
                        checkoutRecord.Quantity = (short)nNewCoQty;
                        checkoutRecord.Update(transaction);
                    }
                }

                // CCMC is decrement quantity returned to bin
                if (TransType == ATRTransType.Scrap)
                {
                    // Scrap removes the units from the bin's Quantity and counts as usage.
                    // BinQuantity is not touched.
                    bin.Quantity = bin.Quantity.GetValueOrDefault(0) - Quantity;
                    t.UsageType = 1;
                }
                else
                {
                    // Ordinary returns put the units back into both Quantity and BinQuantity.
                    bin.Quantity = bin.Quantity + Quantity;
                    bin.BinQuantity = bin.BinQuantity + Quantity;
                }
                bin.Update(transaction);
                // Returns are stored as negative quantity and negative cost, and Binqty snapshots
                // the bin after the change.
                t.Quantity = -Quantity;
                t.Cost = -cost;
                t.Binqty = bin.BinQuantity;
                // Shares the set's batch id as the issue path does.
                if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
                {
                    t.Update(transaction);
                    mgr.TransactionBatchId = t.Transnumber;
                }
                t.BatchId = mgr.TransactionBatchId;

                ForceForeignCribTransaction(t);
                t.Update(transaction);

                // The reason code and the free-text details are saved as separate TRANSDETAIL
                // rows.
                if (!string.IsNullOrEmpty(TransReasonCode))
                {
                    ValviVik.PrireZa.Data.TRANSDETAIL.CreateAndSave(transaction, t, TransReasonCode);
                }
                if (!string.IsNullOrEmpty(TransactionDetails))
                {
                    ValviVik.PrireZa.Data.TRANSDETAIL.CreateAndSave(transaction, t, null, TransactionDetails);
                }

                // Only the original bin gets a delayed update here, and only with CBREC, when it
                // differs from CribBin.
                if (!String.IsNullOrEmpty(fromBin) && !fromBin.Equals(CribBin))
                {
                    ValviVik.PrireZa.Data.STATION.DelayedUpdateBin(fromBin, DelayedUpdateFlags.CBREC);
                }

                // Serialized kits also record their members, with the issue flag false.
                if (!string.IsNullOrEmpty(SerialID) && item.IsItemType(ItemTypes.Kit))
                {
                    KitBOM.Criteria criteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID)
                    {
                        ExplodeFlags = ExplodeFlags.fAllSerialID
                    };
                    IssueBin.RecordKitMemberTransactions(transaction, t,
                        KitBOM.Get(criteria), null, false);
                }
                TransNumber = t.Transnumber;
            }
        }


        /// <summary>
        /// StaleReturnTransaction: Posts a stale return with status OUTOFSTOCK. It resets the bin's plant quantity instead
        /// of adding Quantity, and it logs EffectiveDefaultQty as the returned amount. No checkout
        /// is looked up, and the serial status is not changed.
        /// </summary>
        public void StaleReturnTransaction(TransactionContext transaction, ATRTransactionSet mgr)
        {
            //// get objects needed for transaction
            ValviVik.PrireZa.Data.EMPLOYEE employee = ValviVik.PrireZa.Data.EMPLOYEE.Get(EmployeeID);
            ValviVik.PrireZa.Data.INVENTRY item = ItemObject;
            ValviVik.PrireZa.Data.ItemSerial itemSerial = ItemSerialObject;
            ValviVik.PrireZa.Data.TRANS t = null;

            // fromBin is empty only if no bin resolves, but the null check below throws in that
            // case anyway.
            ValviVik.PrireZa.Data.STATION bin = GetBinObject();
            string fromBin = bin == null ? string.Empty : bin.CribBin;
            decimal cost = 0;
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            if (bin == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
            }
            bool bFODControlled = bin.CribObject.IsFODControl(item, employee);
            // slotQuantity is the quantity written on the TRANS, negated below. Quantity is not
            // used in this method.
            int slotQuantity = bin == null ? 0 : bin.EffectiveDefaultQty;
            Gauge gauge = itemSerial == null ? null : itemSerial.Gauge;
            //// Determine the TransType and price of the item
            string transType;
            if (bin.InventoryItem.IsReturnable == false && bFODControlled)
            {
                transType = "RETNW";
            }
            else
            {
                transType = "RETN";
            }

            //The following code attempts to find the price of the item to the point where it was
            //issued.  This will be present if the record was found in the checked out table.
            //Otherwise, the current price is fetched.
            t = Data.TRANS.Create(bin, transType, TransDate);
            // The consignment flag comes from the bin, since no checkout is consulted.
            t.Consignment = bin.Consignment;
            t.Employee = t.IssuedTo = EmployeeID;
            //Msg file: 452 for PRVIS
            t.SerialID = SerialID;
            // The cost is one unit's IssuePrice and is not multiplied by slotQuantity.
            cost = bin.IssuePrice;
            if (itemSerial != null)
            {
                t.SerialID = itemSerial.SerialID;
                SerialItemManager.RecordStatusHistory(itemSerial.SerialID, 1, t.Employee, TransDate, t.Employee, string.Empty, CribBin, itemSerial.ParentID);
            }
            // move after serial check due to stations and kit components.
            Data.Util.UserTableInfo.CopyUserFields(this, t, Data.Util.UserTableInfo.context.COPY_EMPTY_ONLY);
            {
                // The bin's quantity is reset through ResetPlantQuantity instead of adding the
                // returned units, then saved.
                ResetBinQuantity(transaction, bin);
                bin.Update(transaction);

                t.Quantity = -slotQuantity;
                t.Cost = -cost;
                t.Binqty = bin.BinQuantity;
                if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
                {
                    t.Update(transaction);
                    mgr.TransactionBatchId = t.Transnumber;
                }
                t.BatchId = mgr.TransactionBatchId;
                // Stale returns are flagged OUTOFSTOCK like stale issues.
                t.Status = (short)TransStati.OUTOFSTOCK;

                ForceForeignCribTransaction(t);
                t.Update(transaction);

                if (!String.IsNullOrEmpty(fromBin) && !fromBin.Equals(CribBin))
                {
                    ValviVik.PrireZa.Data.STATION.DelayedUpdateBin(fromBin, DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity);
                }

                if (!string.IsNullOrEmpty(SerialID) && item.IsItemType(ItemTypes.Kit))
                {
                    KitBOM.Criteria criteria = new KitBOM.Criteria(ItemNumber, CribBin, 1, SerialID)
                    {
                        ExplodeFlags = ExplodeFlags.fAllSerialID 
                    };
                    // Kit members get RETKT rows through the stale recorder.
                    this.RecordStaleKitMemberTransactions(transaction, t,
                        KitBOM.Get(criteria), false);
                }
                TransNumber = t.Transnumber;
            }
        }

        /// <summary>
        /// Saves a card-payment receipt for this transaction's TransNumber, so it is meaningful
        /// only after posting. Only the last four card digits are kept, behind a fixed mask, and
        /// the type is always Purchase. The saved object returned by Save is what the caller
        /// receives.
        /// </summary>
        public ValviVik.PrireZa.Data.TransReceipt CreateReceipt(string recipientName, string emailAddress,
            DateTime transDate, DateTime postDate, string last4Digits, string cardType,
            string taxLabel1, string taxLabel2, string taxLabel3,
            decimal? salesTax1, decimal? salesTax2, decimal? salesTax3, decimal? total,
            string authRefCode, bool bSend)
        {
            ValviVik.PrireZa.Data.TransReceipt receipt = ValviVik.PrireZa.Data.TransReceipt.Create();
            receipt.TransactionDate = transDate;
            receipt.PostDate = postDate;
            receipt.RecipientName = recipientName;
            receipt.EmailAddress = emailAddress;
            receipt.SalesTax1 = salesTax1;
            receipt.SalesTax2 = salesTax2;
            receipt.SalesTax3 = salesTax3;
            receipt.Total = total;
            receipt.TransNo = TransNumber;
            receipt.AutoSend = bSend;
            receipt.CardNumber = string.Format("****{0}", last4Digits);
            receipt.CardType = cardType;
            receipt.AuthorizationType = "Purchase";
            receipt.Tax1Label = taxLabel1;
            receipt.Tax2Label = taxLabel2;
            receipt.Tax3Label = taxLabel3;
            receipt.OrderID = authRefCode;
            return receipt.Save();
        }


        /// <summary>
        /// Moves a TRANS whose bin belongs to another crib onto this transaction's crib. The bin
        /// key goes to OtherCribBin and Bin and CribBin are cleared. The return value tells whether
        /// that happened. For example, Crib 3 with a bin in crib 5 posts under crib 3 with the bin
        /// only as OtherCribBin.
        /// </summary>
        internal bool ForceForeignCribTransaction(ValviVik.PrireZa.Data.TRANS t)
        {
            bool retv;
            if (!string.IsNullOrEmpty(t.CribBin) && STATION.CribOf(t.CribBin) != this.Crib)
            {
                t.OtherCribBin = t.CribBin;
                t.Bin = null;
                t.CribBin = null;
                t.Crib = (short)this.Crib;
                retv = true;
            }
            else
            {
                retv = false;
            }
            return retv;
        }

        /// <summary>
        /// Wrapper used by the stale return. It always returns true.
        /// </summary>
        internal bool ResetBinQuantity(TransactionContext context, ValviVik.PrireZa.Data.STATION station)
        {
            station.ResetPlantQuantity();
            return true;
        }

        /// <summary>
        /// Writes status history for each serialized kit component and, where the AssemblyTrans
        /// options allow, a related TRANS row per component. Gauges depend on the inspected or
        /// gauge option according to InspectedTool, and other items on the serialized option.
        /// Components with no serial are excluded when AssemblyTransIncludeMissing is false.
        /// </summary>
        internal void RecordStaleKitMemberTransactions(TransactionContext context, ValviVik.PrireZa.Data.TRANS t,
            KitBOM KitBOM, bool bIssue)
        {
            bool bRecord = false;

            bool recordGauges = GlobalSettingsCache.Get("Options", "AssemblyTransGauge", false) == true;
            bool recordSerialized = GlobalSettingsCache.Get("Options", "AssemblyTransSerialized", false) == true;
            bool recordInspected = GlobalSettingsCache.Get("Options", "AssemblyTransInspected", false) == true;

            foreach (KitEssence kitEssence in KitBOM.GetSerializedComponents())
            {
                bRecord = false;
                if (kitEssence.ItemType == ItemTypes.Gauge)
                {
                    if (kitEssence.InspectedTool)
                    {
                        if (recordInspected)
                        {
                            bRecord = true;
                        }
                    }
                    else if (recordGauges)
                    {
                        bRecord = true;
                    }
                }
                else if (recordSerialized)
                {
                    bRecord = true;
                }

                // The missing-serial check runs after the type checks so it can override them.
                if (string.IsNullOrEmpty(kitEssence.SerialId) && !GlobalSettingsCache.Get("Options", "AssemblyTransIncludeMissing", true))
                {
                    bRecord = false;
                }
                // History is written for every component with a serial, whether or not a TRANS row
                // is recorded.
                if (!string.IsNullOrEmpty(kitEssence.SerialId))
                {
                    // calhot - use the same employee number as the original like old x8 and ccas
                    SerialItemManager.RecordStatusHistory(kitEssence.SerialId, (bIssue) ? 12 : 6,
                        t.Employee, TransDate, t.Employee, string.Empty, KitBOM.CribBin, KitBOM.KitSerialId);
                }
                if (bRecord)
                {
                    // Each related row is cloned from the kit TRANS and then set to one unit, zero
                    // bin quantity and zero cost, so the kit's own cost is not counted again.
                    TRANS rel = t.CloneForCreate();
                    if (bIssue)
                    {
                        rel.TypeDescription = "ISSKT";
                    }
                    else
                    {
                        rel.TypeDescription = "RETKT";
                    }
                    rel.Item = kitEssence.ItemNumber;
                    rel.Quantity = 1;
                    rel.Binqty = 0;
                    decimal zero = 0;
                    rel.Cost = zero;
                    rel.SerialID = kitEssence.SerialId;
                    rel.Status = (short)TransStati.OUTOFSTOCK;
                    rel.Update(context);
                }
            }
        }

        /// <summary>
        /// Posts a return of new stock, which behaves as a negative issue. It is refused for
        /// serialized items and creates a temporary bin when none resolves. It increases both bin
        /// quantities and the pending price quantity, and reverses item, employee, usage and
        /// user-field totals. For example, 3 units at 2.00 give totals of -6 and a TRANS of -3
        /// units costing -6.
        /// </summary>
        private void ReturnNew(TransactionContext transaction, ATRTransactionSet mgr)
        {
            //// get objects needed for transaction
            ValviVik.PrireZa.Data.EMPLOYEE employee = ValviVik.PrireZa.Data.EMPLOYEE.Get(EmployeeID);
            ValviVik.PrireZa.Data.INVENTRY item = ItemObject;
            ValviVik.PrireZa.Data.TRANS t = null;
            ValviVik.PrireZa.Data.STATION bin = GetBinObject();
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            if (item.IsSerialized) {
                throw new WxException(Resources.IDS_TRANSACTIONNOTALLOWEDONSERIALIZEDITEM);
            }
            if (bin == null)
            {
                // A temporary bin is created and saved for the item in this crib so that the
                // return has a bin.
                bin = Managers.BinManager.BinManager.CreateTemporaryBin(Crib, item.ItemNumber);
                bin.Update(transaction);
            }
            if (bin == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
            }
            decimal cost;
            LotNumberManager lotNumberManager = null;
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            //// If lot-number entered, open the LotMaster table
            if (LotNo.GetValueOrDefault() != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(LotNo.Value);
            }
            //// Determine the TransType and price of the item
            string transType = "RETNW";
            // decrement if configured to schedule price change
            bool bSchedulePriceChange = GlobalSettingsCache.Get("Options", "SchedulePriceChange", false);
            // The returned units go back onto the oldest pending price, so they will be reissued
            // at the old price first.
            if (bSchedulePriceChange)
            {
                Data.PendingPrice pendingPrice = null;
                // decrement if configured to schedule price change
                if (bSchedulePriceChange && bin.PendingPriceList.Count > 0)
                {
                    pendingPrice = bin.PendingPriceList[0];
                }

                if (bSchedulePriceChange && pendingPrice != null)
                {
                    pendingPrice.Quantity += Quantity;
                }

            }

            cost = bin.IssuePrice;
            decimal theCost = Quantity * cost;
            item.UpdateTotals(transaction, -theCost);
            employee.UpdateTotals(transaction, -theCost);
            //Msg file: TransType: BINRE 268
            // accounting always match stock 1:1
            bin.BinQuantity = bin.BinQuantity.GetValueOrDefault(0) + Quantity;
            bin.Quantity = bin.Quantity.GetValueOrDefault(0) + Quantity;

            t = Data.TRANS.Create(bin, transType, TransDate);
            t.Cost = -theCost;
            t.Employee = t.IssuedTo = EmployeeID;
            //Msg file: 452 for PRVIS
            t.Quantity = -Quantity;
            t.UsageType = 1;
            // Usage this month decreases by the returned units, so it can go below zero.
            bin.UsageThisMonth = bin.UsageThisMonth.GetValueOrDefault() - Quantity;
            bin.Update(transaction);
            bin.DelayedUpdateBin(DelayedUpdateFlags.CBREC);

            ValviVik.PrireZa.Data.Util.UserTableInfo.CopyUserFields(this, t);
            Data.Util.UserTableInfo.UpdateUserFieldTotals(transaction, this, -theCost);

            if (lotNumberManager != null)
            {
                lotNumberManager.AdjustLotNumber(transaction, t);
            }

            // Shares the set's batch id as the other postings do.
            if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
            {
                t.Update(transaction);
                mgr.TransactionBatchId = t.Transnumber;
            }
            t.BatchId = mgr.TransactionBatchId;

            ForceForeignCribTransaction(t);
            t.Update(transaction);
            TransNumber = t.Transnumber;
        }

        /// <summary>
        /// Posts a stock receipt for a non-serialized item. It adds Quantity to both bin quantities
        /// and writes a positive-cost STOCK TRANS with usage type 0. Like ReturnNew, it creates a
        /// temporary bin when none resolves. No employee, item or user-field totals change and
        /// IssuedTo is not set.
        /// </summary>
        private void StockTransaction(TransactionContext transaction, ATRTransactionSet mgr)
        {
            //// get objects needed for transaction
            ValviVik.PrireZa.Data.INVENTRY item = ItemObject;
            ValviVik.PrireZa.Data.TRANS t = null;
            ValviVik.PrireZa.Data.STATION bin = GetBinObject();
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            if (item.IsSerialized) {
                throw new WxException(Resources.IDS_TRANSACTIONNOTALLOWEDONSERIALIZEDITEM);
            }
            if (bin == null)
            {
                bin = Managers.BinManager.BinManager.CreateTemporaryBin(Crib, item.ItemNumber);
                bin.Update(transaction);
            }
            if (bin == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDCRIBBINLOCATIONFOR_0, this.CribBin));
            }
            decimal cost;
            LotNumberManager lotNumberManager = null;
            if (item == null)
            {
                throw new WxException(String.Format(Resources.IDS_CANNOTRESOLVEVALIDITEMNUMBERFORCRIBBIN_0, CribBin));
            }
            //// If lot-number entered, open the LotMaster table
            if (LotNo.GetValueOrDefault(0) != 0)
            {
                lotNumberManager = new LotNumberManager();
                lotNumberManager.SetLotNumber(LotNo.Value);
            }
            //// Determine the TransType and price of the item
            string transType = "STOCK";
            cost = bin.IssuePrice;
            decimal theCost = Quantity * cost;

            bin.BinQuantity = bin.BinQuantity.GetValueOrDefault(0) + Quantity;
            bin.Quantity = bin.Quantity.GetValueOrDefault(0) + Quantity;

            t = Data.TRANS.Create(bin, transType, TransDate);
            t.Cost = theCost;
            t.Employee = EmployeeID;
            t.Quantity = Quantity;
            t.UsageType = (byte)0;
            bin.Update(transaction);
            bin.DelayedUpdateBin(DelayedUpdateFlags.CBREC);

            Data.Util.UserTableInfo.CopyUserFields(this, t);

            if (lotNumberManager != null)
            {
                lotNumberManager.AdjustLotNumber(transaction, t);
            }

            // Shares the set's batch id as the other postings do.
            if (mgr.TransactionBatchId.GetValueOrDefault() == 0)
            {
                t.Update(transaction);
                mgr.TransactionBatchId = t.Transnumber;
            }
            t.BatchId = mgr.TransactionBatchId;

            ForceForeignCribTransaction(t);
            t.Update(transaction);
            TransNumber = t.Transnumber;
        }
        /// <summary>
        /// Issues whatever is above the order point. For example, BinQuantity 12 with an order
        /// point of 5 issues 7. A result of zero or less stores an error message and posts nothing,
        /// so TransNumber stays unset and WriteToBatchLog logs the error.
        /// </summary>
        private void BulkIssueTransaction(TransactionContext transaction, ATRTransactionSet mgr)
        {
            var station = StationObject;
            int alreadyAvailable = station.BinQuantity.GetValueOrDefault(0) - station.EffectiveOrderPoint;
            if(alreadyAvailable <= 0)
            {
                ErrorMessage = Resources.IDS_BULKNOTPROCESSEDALREADYATORBELOWORDERPOINT;
                return;
            }
            // Replaces the caller's quantity, which is why validation accepts 0 for bulk issues.
            Quantity = alreadyAvailable;
            IssueTransaction(transaction, mgr);
        }

        /// <summary>
        /// Copies this transaction's crib, date and employee onto the RFID record and saves it.
        /// Only TransType Return sets status 1. Every other type, including the other return kinds,
        /// sets 2.
        /// </summary>
        public void UpdateRFIDToMatch(ValviVik.PrireZa.Data.RFID rfid)
        {
            if (TransType == ATRTransType.Return)
            {
                rfid.Status = 1; // returned
            }
            else
            {
                rfid.Status = (short)2; // checked out
            }
            rfid.LastCrib = Crib;
            rfid.LastTransaction = TransDate;
            rfid.LastEmployee = EmployeeID;
            rfid.Save();
        }

        #region Validation Rules

        /// <summary>
        /// Add object-specific business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Registers the required-field rules, the key-existence checks for employee and crib,
            // and the quantity rule.
            base.AddBusinessRules();
            base.ValidationRules.AddRule(CommonRules.StringRequired, ATRTransaction.EmployeeIDProperty);
            base.ValidationRules.AddRule(WORMapperBusinessBase<ValviVik.PrireZa.Data.EMPLOYEE>.KeyValueExists, ATRTransaction.EmployeeIDProperty);

            base.ValidationRules.AddRule(WORMapperBusinessBase<Data.Crib>.KeyValueExists, ATRTransaction.CribProperty);
            base.ValidationRules.AddRule(CommonRules.StringRequired, ATRTransaction.CribBinProperty);
            // The two static argument objects are created here before the rule that reads them is
            // added.
            _minOneQuantityArgs = new CommonRules.IntegerMinValueRuleArgs(ATRTransaction.QuantityProperty, 1);
            _minZeroQuantityArgs = new CommonRules.IntegerMinValueRuleArgs(ATRTransaction.QuantityProperty, 0);
            base.ValidationRules.AddRule<ATRTransaction>(NonZeroQuantityRequired, ATRTransaction.QuantityProperty);

            // Changing TransType re-runs the Quantity rule, since the minimum depends on the type.
            base.ValidationRules.AddDependentProperty(TransTypeProperty, QuantityProperty);
        }


        /// <summary>
        /// checks that quantity is at least one, or at least zero for bulk issues
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool NonZeroQuantityRequired(ATRTransaction target, RuleArgs e)
        {
            // Non-bulk types need Quantity of at least 1 and copy that rule's description for the
            // message. BulkIssue accepts 0 or more.
            bool bRet = true;
            if (target.TransType != ATRTransType.BulkIssue)
            {
                e.Description = _minOneQuantityArgs.Description;
                bRet = Csla.Validation.CommonRules.IntegerMinValue(target, _minOneQuantityArgs);
            }
            else
            {
                bRet = Csla.Validation.CommonRules.IntegerMinValue(target, _minZeroQuantityArgs);
            }
            return bRet;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Registered property definitions backing the public properties above. Their names must
        /// match the property names for the framework's property lookup.
        /// </summary>
        private static readonly PropertyInfo<int> DeviceSequenceNoProperty = RegisterProperty<int>(new PropertyInfo<int>("DeviceSequenceNo"));
        private static readonly PropertyInfo<String> CribBinProperty = RegisterProperty<String>(new PropertyInfo<String>("CribBin"));
        private static readonly PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
        private static readonly PropertyInfo<String> TransReasonCodeProperty = RegisterProperty<String>(new PropertyInfo<String>("TransReasonCode"));
        private static readonly PropertyInfo<String> SerialIDProperty = RegisterProperty<String>(new PropertyInfo<String>("SerialID"));
        private static readonly PropertyInfo<int?> LotNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("LotNo"));
        private static readonly PropertyInfo<ATRTransType> TransTypeProperty = RegisterProperty<ATRTransType>(new PropertyInfo<ATRTransType>("TransType"));
        private static readonly PropertyInfo<DateTime> TransDateProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("TransDate"));
        private static readonly PropertyInfo<int> CribProperty = RegisterProperty<int>(new PropertyInfo<int>("Crib"));
        private static readonly PropertyInfo<String> EmployeeIDProperty = RegisterProperty<String>(new PropertyInfo<String>("EmployeeID"));
        private static readonly PropertyInfo<String> User1Property = RegisterProperty<String>(new PropertyInfo<String>("User1"));
        private static readonly PropertyInfo<String> User2Property = RegisterProperty<String>(new PropertyInfo<String>("User2"));
        private static readonly PropertyInfo<String> User3Property = RegisterProperty<String>(new PropertyInfo<String>("User3"));
        private static readonly PropertyInfo<String> User4Property = RegisterProperty<String>(new PropertyInfo<String>("User4"));
        private static readonly PropertyInfo<String> User5Property = RegisterProperty<String>(new PropertyInfo<String>("User5"));
        private static readonly PropertyInfo<String> User6Property = RegisterProperty<String>(new PropertyInfo<String>("User6"));
        private static readonly PropertyInfo<String> BatchItemQualifierProperty = RegisterProperty<String>(new PropertyInfo<String>("BatchItemQualifier"));
        private static readonly PropertyInfo<String> IssuedToProperty = RegisterProperty<String>(new PropertyInfo<String>("IssuedTo"));
        private static readonly PropertyInfo<bool> IsStaleProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsStale"));
        private static readonly PropertyInfo<int?> BatchLogNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatchLogNo"));
        private static readonly PropertyInfo<int?> TransNumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("TransNumber"));
        private static readonly PropertyInfo<string> ErrorMessageProperty = RegisterProperty<string>(new PropertyInfo<string>("ErrorMessage"));
        private static readonly PropertyInfo<string> TransactionDetailsProperty = RegisterProperty<string>(new PropertyInfo<string>("TransactionDetails"));

        /// <summary>
        /// Dependency properties for the lazily resolved station, item and serial objects, each
        /// keyed by a string value.
        /// </summary>
        private static readonly DependencyPropertyInfo<ValviVik.PrireZa.Data.STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<ValviVik.PrireZa.Data.STATION, string>)RegisterProperty<ValviVik.PrireZa.Data.STATION>(
            new DependencyPropertyInfo<ValviVik.PrireZa.Data.STATION, string>("StationObject"));
        private static readonly DependencyPropertyInfo<ValviVik.PrireZa.Data.INVENTRY, string> INVENTRYObjectProperty = (DependencyPropertyInfo<ValviVik.PrireZa.Data.INVENTRY, string>)RegisterProperty<ValviVik.PrireZa.Data.INVENTRY>(
            new DependencyPropertyInfo<ValviVik.PrireZa.Data.INVENTRY, string>("ItemObject"));
        private static readonly DependencyPropertyInfo<ValviVik.PrireZa.Data.ItemSerial, string> ItemSerialObjectProperty = (DependencyPropertyInfo<ValviVik.PrireZa.Data.ItemSerial, string>)RegisterProperty<ValviVik.PrireZa.Data.ItemSerial>(
            new DependencyPropertyInfo<ValviVik.PrireZa.Data.ItemSerial, string>("ItemSerialObject"));
        /// <summary>
        /// Extra inputs read while posting: the explicit checkout, the status reason, the work
        /// order and the reservation detail.
        /// </summary>
        private static readonly PropertyInfo<int?> CheckOutNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("CheckOutNo"));
        private static readonly PropertyInfo<string> StatusChangeReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusChangeReasonCode"));
        private static readonly PropertyInfo<int?> WoNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("WoNo"));
        private static readonly PropertyInfo<int?> ReservationDetailNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("ReservationDetailNo"));
        #endregion

    }
}
