/*
 * Loads transfer requests, splits one TRANSFERS row into two, and wraps a single request for
 * moving it to another tracking crib. TransferRequestList.GetList fetches the matching rows, and
 * CreateChild turns each one into a TransferRequest. TransferSplitter is filled through its Create
 * factories and does all of its work in Update. Update clones the source row, moves the quantity
 * above the kept amount onto the clone, and splits the linked inventory, pending order, PO detail,
 * tracking bin and site transfer records within one transaction. TransferTracker exposes the
 * request's fields read-only, adds an editable quantity, lot and new tracking crib, and runs its
 * rules as soon as it is created.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Transactions;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using DPUruNet;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers
{
    #region TransferRequestList
    /// <summary>
    /// Editable root list of TransferRequest items, each built from a Transfers data row.
    /// </summary>
    [Serializable]
    public class TransferRequestList : TransactionalObjectEditableRootList<TransferRequestList, TransferRequest, ValviVik.PrireZa.Data.Transfers>
    {
        #region Constructors
        public TransferRequestList() { }

        /// <summary>The transfer requests of the TRANSFERS rows that match the filter, in sort order.</summary>
        public static TransferRequestList GetList(string filter, string sort, params object[] parameters)
        {
            // The filter, sort and parameters go unchanged to the base GetAll, which builds each
            // item through CreateChild.
            return GetAll(filter, sort, parameters);
        }

        #endregion


        #region Protected/Private methods

        public override TransferRequest CreateChild(ValviVik.PrireZa.Data.Transfers source)
        {
            // Items start with TransferFlags.Null and carry no flags until later code sets them.
            return TransferRequest.Create(source, TransferFlags.Null);
        }

        public override TransferRequest SaveItem(int index)
        {
            TransferRequest request = this[index];
            return request;
        }
        #endregion

        #region Custom property

        /// <summary>
        /// True when every request has the Complete flag set. An empty list also gives true,
        /// because the loop never runs.
        /// </summary>
        public bool AllItemsCommitted
        {
            get
            {
                foreach (TransferRequest tr in this)
                {
                    if (!tr.IsFlagSet(TransferFlags.Complete))
                        return false;
                }
                return true;
            }
        }

        #endregion
    }
    #endregion

    #region TransferSplitter
    /// <summary>
    /// Holds the inputs for one split; nothing is split until Update runs inside a transaction.
    /// </summary>
    [Serializable]
    public class TransferSplitter : TransactionableObject<TransferSplitter>
    {
        #region Registered properties

        static PropertyInfo<ValviVik.PrireZa.Data.Transfers> SourceTransferProperty = RegisterProperty<ValviVik.PrireZa.Data.Transfers>(new PropertyInfo<ValviVik.PrireZa.Data.Transfers>("SourceTransfer"));

        static PropertyInfo<TransferRequest> TransferRequestProperty = RegisterProperty<TransferRequest>(new PropertyInfo<TransferRequest>("TransferRequest"));

        static PropertyInfo<bool> IncludeInBatchProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IncludeInBatch"));

        /// <summary>
        /// Quantity the source row keeps; the rest of the source quantity goes to the new row.
        /// </summary>
        static PropertyInfo<int> NewQuantityForCurrentTransferProperty = RegisterProperty<int>(new PropertyInfo<int>("NewQuantityForCurrentTransfer"));

        /// <summary>
        /// When empty, the new row copies the source's from-bin and crib; otherwise this bin
        /// overrides them.
        /// </summary>
        static PropertyInfo<string> NewCribBinFromProperty = RegisterProperty<string>(new PropertyInfo<string>("NewCribBinFrom"));

        static PropertyInfo<ValviVik.PrireZa.Data.Transfers> NewTransferProperty = RegisterProperty<ValviVik.PrireZa.Data.Transfers>(new PropertyInfo<ValviVik.PrireZa.Data.Transfers>("NewTransfer"));

        /// <summary>
        /// Copied onto the new row only when non-empty.
        /// </summary>
        static PropertyInfo<string> SerialIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialID"));

        /// <summary>
        /// Decides whether Update also writes the changed source row.
        /// </summary>
        static PropertyInfo<bool> AutoSaveProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AutoSave"));

        #endregion

        #region Properties and Methods

        public ValviVik.PrireZa.Data.Transfers SourceTransfer
        {
            get { return GetProperty<ValviVik.PrireZa.Data.Transfers>(SourceTransferProperty); }
            set { SetProperty<ValviVik.PrireZa.Data.Transfers>(SourceTransferProperty, value); }
        }

        public TransferRequest TransferRequest
        {
            get { return GetProperty<TransferRequest>(TransferRequestProperty); }
            set { SetProperty<TransferRequest>(TransferRequestProperty, value); }
        }

        public bool IncludeInBatch
        {
            get { return GetProperty<bool>(IncludeInBatchProperty); }
            set { SetProperty<bool>(IncludeInBatchProperty, value); }
        }

        public int NewQuantityForCurrentTransfer
        {
            get { return GetProperty<int>(NewQuantityForCurrentTransferProperty); }
            set { SetProperty<int>(NewQuantityForCurrentTransferProperty, value); }
        }

        public string NewCribBinFrom
        {
            get { return GetProperty<string>(NewCribBinFromProperty); }
            set { SetProperty<string>(NewCribBinFromProperty, value); }
        }

        public ValviVik.PrireZa.Data.Transfers NewTransfer
        {
            get { return GetProperty<ValviVik.PrireZa.Data.Transfers>(NewTransferProperty); }
            set { SetProperty<ValviVik.PrireZa.Data.Transfers>(NewTransferProperty, value); }
        }

        public string SerialID
        {
            get { return GetProperty<string>(SerialIDProperty); }
            set { SetProperty<string>(SerialIDProperty, value); }
        }

        public bool AutoSave
        {
            get { return GetProperty<bool>(AutoSaveProperty); }
            set { SetProperty<bool>(AutoSaveProperty, value); }
        }

        public static TransferSplitter Create(ValviVik.PrireZa.Data.Transfers Tsfs, TransferRequest p,
            int NewQuantityForCurrentTransfer)
        {
            // Short form: the new row does not join the source's batch, and it keeps the source's
            // from-bin.
            return Create(Tsfs, p, NewQuantityForCurrentTransfer, false, string.Empty);
        }

        public static TransferSplitter Create(ValviVik.PrireZa.Data.Transfers Tsfs, TransferRequest p,
            int NewQuantityForCurrentTransfer, bool bIncludeInBatch, string NewCribBinFrom)
        {
            return new TransferSplitter
            {
                SourceTransfer = Tsfs,
                TransferRequest = p,
                NewQuantityForCurrentTransfer = NewQuantityForCurrentTransfer,
                IncludeInBatch = bIncludeInBatch,
                NewCribBinFrom = NewCribBinFrom
            };
        }

        /// <summary>
        /// Builds a splitter and saves it at once; the object that Save returns replaces the local
        /// instance, as is usual with CSLA.
        /// </summary>
        public static TransferSplitter AssignSerialID(ValviVik.PrireZa.Data.Transfers Tsfs, TransferRequest p, string SerialID)
        {
            TransferSplitter newRequest = CreateForSerialIDAssignment(Tsfs, p, SerialID);
            newRequest = newRequest.Save();
            return newRequest;
        }

        private static TransferSplitter CreateForSerialIDAssignment(ValviVik.PrireZa.Data.Transfers Tsfs, TransferRequest p, string SerialID)
        {
            // Peels off exactly one unit: a source of 5 keeps 4, and the new row gets 1 plus the
            // serial id. It joins the source batch, and AutoSave makes Update write the source as
            // well.
            TransferSplitter newTransferSplitter = Create(Tsfs, p, (Tsfs.Quantity ?? 0) - 1, true, string.Empty);
            newTransferSplitter.SerialID = SerialID;
            newTransferSplitter.AutoSave = true;
            return newTransferSplitter;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Protected, so instances come only from the static factories.
        /// </summary>
        protected TransferSplitter()
        {
        }

        #endregion

        #region Methods respected to CSLA

        /// <summary>
        /// Nothing happens unless the source quantity (null counts as 0) is greater than the kept
        /// quantity. For example, a source of 10 with 3 kept gives a new row of 7, and the source
        /// becomes 3. Every write in here uses the given transaction.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            int newCounter = 0;

            if ((SourceTransfer.Quantity ?? 0) > NewQuantityForCurrentTransfer)
            {
                // The clone starts as a copy of the source, and the fields that must differ are
                // overwritten below.
                this.NewTransfer = SourceTransfer.CloneForCreate();
                if (string.IsNullOrEmpty(this.NewCribBinFrom))
                {
                    //Leave any user selected value to override this.
                    this.NewTransfer.CribBinFrom = SourceTransfer.CribBinFrom;
                    this.NewTransfer.CribFrom = SourceTransfer.CribFrom;
                }
                else
                {
                    // With an override bin, the crib comes from STATION.CribOf, the ordering
                    // employee becomes the current user, and the bin is queued for a delayed
                    // update with the Un and Available flags.
                    this.NewTransfer.CribBinFrom = this.NewCribBinFrom;
                    //Crib is a derived property.
                    this.NewTransfer.CribFrom = (short?)STATION.CribOf(NewTransfer.CribBinFrom);
                    this.NewTransfer.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                    STATION.DelayedUpdateBin(this.NewTransfer.CribBinFrom, DelayedUpdateFlags.Un | DelayedUpdateFlags.Available);
                }

                this.NewTransfer.CribBinTo = SourceTransfer.CribBinTo;
                this.NewTransfer.CribTo = SourceTransfer.CribTo;

                // Remainder of the split, e.g. 10 - 3 = 7.
                this.NewTransfer.Quantity = SourceTransfer.Quantity - NewQuantityForCurrentTransfer;
                if (this.IncludeInBatch)
                {
                    // The batch id is copied only when the source's is non-zero; otherwise the
                    // clone keeps whatever CloneForCreate gave it.
                    if ((SourceTransfer.TransferBatchId ?? 0) != 0)
                    {
                        this.NewTransfer.TransferBatchId = SourceTransfer.TransferBatchId;
                    }
                }
                // First write of the new row, which gives it the Counter needed below for the "$T"
                // item number and the tracking bin name. The later changes are written by the
                // second Update near the end.
                NewTransfer.Update(transaction);
                newCounter = NewTransfer.Counter;

                // Item numbers starting with '$' have their own INVENTRY record. It is cloned as
                // "$T" plus the new counter (counter 4512 gives "$T4512"), and the new row points
                // at the clone. A missing record throws and stops the split.
                if (SourceTransfer.ItemNumber[0] == '$')
                {
                    //Split stores transfer
                    INVENTRY ivt = INVENTRY.Get(SourceTransfer.ItemNumber);
                    if (ivt != null)
                    {
                        INVENTRY newIvt = ivt.CloneForCreate();
                        newIvt.ItemNumber = "$T" + newCounter.ToString();
                        NewTransfer.ItemNumber = newIvt.ItemNumber;
                        newIvt.Update(transaction);
                    }
                    else
                    {
                        throw new InvalidOperationException(
                          string.Format(Properties.Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS,
                          "TRANSFERS", "ITEM", SourceTransfer.ItemNumber));
                    }
                }

                // split PENDING_ORDER
                if ((SourceTransfer.PendingOrderID ?? 0) != 0)
                {
                    // The pending order is split the same way as the quantity: the clone gets the
                    // new row's quantity (7) with need and minimum order zeroed, and the original
                    // is cut to the kept quantity (3).
                    PendingOrder po = PendingOrder.Get(SourceTransfer.PendingOrderID);
                    if (po != null)
                    {
                        PendingOrder newPo = po.CloneForCreate();
                        newPo.Quantity = NewTransfer.Quantity;
                        newPo.NeedQuantity = 0;
                        newPo.MinOrderQuantity = 0;
                        newPo.Update(transaction);
                        NewTransfer.PendingOrderID = newPo.Id;

                        po.Quantity = NewQuantityForCurrentTransfer;
                        po.Update(transaction);
                    }
                }
                //split PODETAIL
                if ((SourceTransfer.PODetailID ?? 0) != 0)
                {
                    // The PO detail is split the same way, with quantities cast to short: the
                    // clone gets the new row's quantity and the original keeps the kept amount.
                    PODETAIL poDetail = SourceTransfer.GetPODetail();
                    if (poDetail != null)
                    {
                        PODETAIL newPoDetail = poDetail.CloneForCreate();
                        newPoDetail.Quantity = (short?)(NewTransfer.Quantity ?? 0);
                        newPoDetail.Update(transaction);
                        NewTransfer.PODetailID = newPoDetail.Id;

                        poDetail.Quantity = (short?)NewQuantityForCurrentTransfer;
                        poDetail.Update(transaction);
                    }
                }
                NewTransfer.LastModifiedTime = DateTimeHelper.CurrentTime;
                // Source SaveForceOrder minus the kept quantity, floored at zero. For example, 5 -
                // 3 = 2, while 2 - 3 = -1 becomes 0.
                this.NewTransfer.SaveForceOrder = (this.SourceTransfer.SaveForceOrder ?? 0) - NewQuantityForCurrentTransfer;
                if (this.NewTransfer.SaveForceOrder < 0)
                {
                    this.NewTransfer.SaveForceOrder = 0;
                }
                // A source status of 1 is carried over; any other status makes the new row
                // Available.
                if ((int?)SourceTransfer.TransferStatus == 1)
                {
                    NewTransfer.TransferStatus = SourceTransfer.TransferStatus;
                }
                else
                {
                    NewTransfer.TransferStatus = (byte)TransferStatuses.Available;
                }

                // Appends "Split" and the source's from-bin to the new row's Why, unless the
                // source text already has "Split"; in that case the cloned text stays as it is.
                // The result is trimmed to fit the Why column.
                if (string.IsNullOrEmpty(SourceTransfer.Why) || !SourceTransfer.Why.Contains("Split"))
                {
                    if (!string.IsNullOrEmpty(SourceTransfer.Why))
                    {
                        NewTransfer.Why = SourceTransfer.Why + " Split " + SourceTransfer.CribBinFrom;
                    }
                    else
                    {
                        NewTransfer.Why = "Split " + SourceTransfer.CribBinFrom;
                    }

                    NewTransfer.Why = WORMapperBusinessBase<Transfers>.TrimToFitDatabaseField(NewTransfer.Why, "Why");
                }

                // Records the pre-split quantity once, e.g. "Rush" with 10 becomes "Rush Orig Qty
                // 10". This must run before the quantity is reduced on the next step, or the wrong
                // number would be written.
                if (string.IsNullOrEmpty(SourceTransfer.Why) || !SourceTransfer.Why.Contains("Orig Qty"))
                {
                    if (!string.IsNullOrEmpty(SourceTransfer.Why))
                    {
                        SourceTransfer.Why += " ";
                    }
                    else
                    {
                        SourceTransfer.Why = string.Empty;
                    }
                    SourceTransfer.Why = WORMapperBusinessBase<Transfers>.TrimToFitDatabaseField(SourceTransfer.Why + "Orig Qty " + (SourceTransfer.Quantity??0).ToString(), "Why");
                }

                SourceTransfer.Quantity = NewQuantityForCurrentTransfer;

                // A tracking bin is cut down to the kept quantity, and its surplus moves to a new
                // bin. A bin holding 10 with 3 kept becomes 3, and 7 goes to a new bin. A missing
                // bin throws.
                if (!string.IsNullOrEmpty(SourceTransfer.TrackingCribBin))
                {
                    STATION binFrom = STATION.Get(SourceTransfer.TrackingCribBin);
                    int transferFromBinQuantity = 0;

                    if (binFrom != null)
                    {
                        transferFromBinQuantity = (binFrom.BinQuantity ?? 0) - (SourceTransfer.Quantity ?? 0);
                        binFrom.Quantity = binFrom.BinQuantity = SourceTransfer.Quantity;
                        binFrom.Update(transaction);
                    }
                    else
                    {
                        throw new InvalidOperationException(
                          string.Format(Properties.Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS,
                          "TRANSFERS", "TRACKINGCRIBBIN", SourceTransfer.TrackingCribBin));
                    }

                    // The new bin is made only for a positive surplus. It is named from the new
                    // counter, sits in the same crib, and takes the new row's time and Why.
                    if (transferFromBinQuantity > 0)
                    {
                        STATION newBin = STATION.Create();
                        this.TransferRequest.InitTrackingCribBin(newBin, transferFromBinQuantity, false);
                        newBin.Crib = binFrom.Crib;
                        newBin.Bin = TransferRequest.GenerateTrackingBin(newCounter);
                        newBin.DateLastReceipt = NewTransfer.LastModifiedTime;
                        newBin.Comments = NewTransfer.Why;
                        newBin.Update(transaction);
                        NewTransfer.TrackingCribBin = newBin.CribBin;
                    }
                }

                // UpdateSiteTransfer with UST_SPLIT returns the old site transfer. If there is
                // one, a new site transfer is built from the new row with its sync generation
                // raised by one and the old record's site and statuses copied. The new row is then
                // linked to it and given the source's status.
                if ((SourceTransfer.SiteTransferNo ?? 0) != 0)
                {
                    //Creating new site transfers
                    SiteTransfers oldSiteTransfers = SiteTransfersSynchronizer.UpdateSiteTransfer(transaction, SourceTransfer, SiteTransferFlags.UST_SPLIT);
                    if (oldSiteTransfers != null)
                    {
                        SiteTransfers newSiteTransfers = SiteTransfers.Create();
                        Transfers newTransfers = NewTransfer;
                        newSiteTransfers.CINo = newTransfers.CINo ?? 0;
                        newSiteTransfers.SyncGeneration = (newTransfers.SyncGeneration ?? 0) + 1;
                        newSiteTransfers.DateCreated = DateTimeHelper.CurrentTime;
                        newSiteTransfers.FromCribBin = newTransfers.CribBinFrom;
                        newSiteTransfers.ToCribBin = newTransfers.CribBinTo;
                        newSiteTransfers.QtyRequested = newTransfers.Quantity;
                        newSiteTransfers.FromCrib = newTransfers.CribFrom.HasValue ? (int?)newTransfers.CribFrom.GetValueOrDefault() : null;
                        newSiteTransfers.ToCrib = newTransfers.CribTo.HasValue ? (int?)newTransfers.CribTo.GetValueOrDefault() : null;
                        newSiteTransfers.FromSiteNo = newTransfers.FromSiteNo.HasValue ? (int?)newTransfers.FromSiteNo.GetValueOrDefault() : null;
                        newSiteTransfers.ToSiteNo = newTransfers.ToSiteNo.HasValue ? (int?)newTransfers.ToSiteNo.GetValueOrDefault() : null;
                        newSiteTransfers.OriginatingSiteNo = oldSiteTransfers.OriginatingSiteNo;
                        newSiteTransfers.ToSiteTransferStatus = oldSiteTransfers.ToSiteTransferStatus;
                        newSiteTransfers.FromSiteTransferStatus = oldSiteTransfers.FromSiteTransferStatus;
                        newSiteTransfers.Update(transaction);

                        newTransfers.SiteTransferNo = newSiteTransfers.SiteTransferNo;
                        newTransfers.TransferStatus = SourceTransfer.TransferStatus;
                    }
                }

                // The serial id is applied after the other fields, just before the final write.
                if (!string.IsNullOrEmpty(this.SerialID))
                {
                    this.NewTransfer.SerialId = this.SerialID;
                }

                // Second write of the new row, saving the item number, links, status, Why and
                // tracking bin set above.
                NewTransfer.Update(transaction);
                // Without AutoSave, the changes to SourceTransfer (Why, Quantity) stay only in
                // memory here.
                if (AutoSave)
                {
                    SourceTransfer.Update(transaction);
                }

            }
        }

        #endregion

    }
    #endregion

    #region TransferTracker
    /// <summary>
    /// Wraps one TransferRequest for display and for choosing a new tracking crib. Only
    /// TsfQuantity, NewTrackingCrib and LotNo are editable CSLA properties.
    /// </summary>
    public class TransferTracker : TransactionableObject<TransferTracker>
    {
        #region Registered properties
        static PropertyInfo<int> TsfQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("TsfQuantity"));
        /// <summary>
        /// The second argument is the CSLA friendly name, "New Location", which rule messages use
        /// in place of the property name.
        /// </summary>
        static PropertyInfo<int?> NewTrackingCribProperty = RegisterProperty<int?>(new PropertyInfo<int?>("NewTrackingCrib", "New Location"));
        static PropertyInfo<int> LotNoProperty = RegisterProperty<int>(new PropertyInfo<int>("LotNo"));

        #endregion

        #region Properties and methods

        /// <summary>
        /// NotUndoable keeps the wrapped request out of CSLA undo snapshots, so undo never swaps or
        /// reverts this reference.
        /// </summary>
        [NotUndoable]
        private TransferRequest _transferRequest = null;

        public TransferRequest TransferRequest { get { return _transferRequest; } }

        /// <summary>
        /// These pass-throughs read the wrapped request directly, so they need the reference that
        /// Create assigns.
        /// </summary>
        public int Counter { get { return _transferRequest.Counter; } }

        public int Quantity { get { return _transferRequest.Quantity; } }

        public string SerialId { get { return _transferRequest.SerialId; } }

        public string ItemNumber { get { return _transferRequest.ItemNumber; } }

        public string Description1 { get { return _transferRequest.Description1; } }

        public string Why { get { return _transferRequest.Why; } }

        public int CribFrom { get { return _transferRequest.CribFrom; } }

        /// <summary>
        /// Description lookups go through Crib's cached descriptions, keyed by crib number.
        /// </summary>
        public string CribFromDescription { get { return ValviVik.PrireZa.Data.Crib.GetCachedCribDescription(CribFrom); } }

        public int CribTo { get { return _transferRequest.CribTo; } }

        public string CribToDescription { get { return ValviVik.PrireZa.Data.Crib.GetCachedCribDescription(CribTo); } }

        public int TrackingCrib { get { return _transferRequest.TrackingCrib; } }

        public string TrackingCribDescription { get { return ValviVik.PrireZa.Data.Crib.GetCachedCribDescription(TrackingCrib); } }

        /// <summary>
        /// An unset new tracking crib is looked up as crib 0.
        /// </summary>
        public string NewTrackingCribDescription { get { return ValviVik.PrireZa.Data.Crib.GetCachedCribDescription(NewTrackingCrib ?? 0); } }

        public int TransferBatchId { get { return _transferRequest.TransferBatchId; } }

        public int TsfQuantity
        {
            get { return GetProperty<int>(TsfQuantityProperty); }
            set { SetProperty<int>(TsfQuantityProperty, value); }
        }

        public int? NewTrackingCrib
        {
            get { return GetProperty<int?>(NewTrackingCribProperty); }
            set { SetProperty<int?>(NewTrackingCribProperty, value); }
        }

        public int LotNo
        {
            get { return GetProperty<int>(LotNoProperty); }
            set { SetProperty<int>(LotNoProperty, value); }
        }

        #endregion
        #region Business rules

        /// <summary>
        /// Two rules check NewTrackingCrib: a value is required and the crib must exist. A warning
        /// rule is attached under the name "CribFrom".
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            this.ValidationRules.AddRule(CustomRules.ValueRequiredForNullableField<int>, NewTrackingCribProperty);
            this.ValidationRules.AddRule(CustomRules.CribExists, NewTrackingCribProperty);
            this.ValidationRules.AddRule<TransferTracker>(WarnTransferSourceIsNotCurrentCrib, "CribFrom");
        }


        /// <summary>
        /// Fails, with Warning severity, for an Available transfer whose non-zero source crib is
        /// outside the current crib's area. In CSLA a warning-level broken rule is reported but
        /// does not make the object invalid.
        /// </summary>
        protected static bool WarnTransferSourceIsNotCurrentCrib(TransferTracker target, RuleArgs e)
        {
            bool retValue = true;

            if (target.TransferRequest.TransferStatus == TransferStatuses.Available &&
                target.CribFrom != 0 &&
                !Crib.CurrentCrib.InSameArea(target.CribFrom))
            {
                e.Description = string.Format(Resources.IDS_MSG_TRANSFERSOURCECRIBISDIFFERENT, target.CribFrom, target.Counter, Crib.CurrentCribNo);
                e.Severity = RuleSeverity.Warning;
                retValue = false;
            }
            return retValue;
        }
        #endregion


        #region Creation

        protected TransferTracker()
        {
            // Turns off CSLA's IEditableObject handling for this object.
            DisableIEditableObject = true;
        }

        public static TransferTracker Create(TransferRequest tr)
        {
            TransferTracker newTr = new TransferTracker
            {
                _transferRequest = tr
            };
            // LoadProperty sets the initial values without marking the object dirty or running
            // rules per property.
            newTr.LoadProperty<int>(TsfQuantityProperty, tr.TsfQuantity);
            newTr.LoadProperty<int>(LotNoProperty, tr.LotNo);

            // Rules run once after loading, so their results are available as soon as the tracker
            // is returned.
            newTr.ValidationRules.CheckRules();
            return newTr;
        }

        #endregion
    }
    #endregion
}
