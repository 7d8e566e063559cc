/*
 * Changes the status of one serialized item (gauge, kit or other) inside a caller's transaction,
 * optionally moving it between bins and raising the related transfers. Callers build the object
 * through a Create overload or one of the static SetStatus shortcuts. Saving it runs Update, which
 * calls SetStatus: a chain of refusal checks first, then writes to the item, the gauge and the
 * status history, then transfers and bin-quantity resets. Any refusal is reported through
 * ErrorMessage, which Update turns into an exception. The validation rules added in
 * AddBusinessRules repeat several of the same checks before saving, using PreviousStatus against
 * Status to tell whether a change is pending.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Core;
using Csla.Validation;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Properties;
using TransferTypes = ValviVik.PrireZa.Data.Transfers.TransferTypes;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// A transactional business object holding the request (target status, bin, parent, flags,
    /// reason codes) and the loaded ItemSerial it applies to. SetStatus applies the request to that
    /// item.
    /// </summary>
    [Serializable]
    public class StatusSetter : TransactionableObject<StatusSetter>, IItemSerialStatusSetter
    {
        private static PropertyInfo<string> SerialIdProperty = RegisterProperty(new PropertyInfo<string>("SerialId"));
        private static PropertyInfo<GaugeStatuses> StatusProperty = RegisterProperty(new PropertyInfo<GaugeStatuses>("Status"));
        /// <summary>
        /// Defaults to Unknown. SetStatus treats Unknown as "not captured yet" and fills it from
        /// the item's stored status before any check runs.
        /// </summary>
        private static PropertyInfo<GaugeStatuses> PreviousStatusProperty = RegisterProperty(new PropertyInfo<GaugeStatuses>("PreviousStatus", "Previous Status", GaugeStatuses.Unknown));
        private static PropertyInfo<string> StatusReasonCodeProperty = RegisterProperty(new PropertyInfo<string>("StatusReasonCode"));
        private static PropertyInfo<string> CribBinProperty = RegisterProperty(new PropertyInfo<string>("CribBin"));
        private static PropertyInfo<short> SequenceProperty = RegisterProperty(new PropertyInfo<short>("Sequence"));
        private static PropertyInfo<string> ParentIdProperty = RegisterProperty(new PropertyInfo<string>("ParentId"));
        private static PropertyInfo<TransferTypes> TransferTypeProperty = RegisterProperty(new PropertyInfo<TransferTypes>("TransferType"));
        private static PropertyInfo<SerialStatusTransitionFlags> FlagsProperty = RegisterProperty(new PropertyInfo<SerialStatusTransitionFlags>("Flags"));
        private static PropertyInfo<string> ErrorMessageProperty = RegisterProperty(new PropertyInfo<string>("ErrorMessage"));
        private static PropertyInfo<DateTime> StatusChangeDateProperty = RegisterProperty(new PropertyInfo<DateTime>("StatusChangeDate"));
        private static PropertyInfo<string> TransReasonCodeProperty = RegisterProperty(new PropertyInfo<string>("TransReasonCode"));
        private static PropertyInfo<string> EmployeeIDProperty = RegisterProperty(new PropertyInfo<string>("EmployeeID"));
        private static PropertyInfo<string> SerialIDEmployeeProperty = RegisterProperty(new PropertyInfo<string>("SerialIDEmployee"));
        /// <summary>
        /// Loaded lazily from SerialId through the dependency accessor further down. Every check in
        /// SetStatus reads the item's current bin, parent and status through it.
        /// </summary>
        private static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty = (DependencyPropertyInfo<ItemSerial, string>)RegisterProperty(new DependencyPropertyInfo<ItemSerial, string>("ItemSerialObject"));

        /// <summary>
        /// When Sequence holds -1, SetStatus leaves the item's own sequence alone, because it only
        /// copies Sequence when it is zero or more.
        /// </summary>
        public const int CURRENTSEQUENCE = -1;
        /// <summary>
        /// With a null bin, SetStatus keeps the item's current bin unless the transition or the
        /// flags clear it.
        /// </summary>
        public const string DEFAULTBIN = null;
        /// <summary>
        /// With a null parent, moving to Installed or Useable keeps the item's existing parent
        /// instead of replacing it.
        /// </summary>
        public const string DEFAULTPARENT = null;

        // Restrict Inactive Status option values
        private const int STF_OPT_INACTIVEALWAYS = 0;		// Always allow to set status to inactive
        /// <summary>
        /// This is also the fallback passed to the RestrictInactiveStatus lookup, so an unset
        /// option behaves as this value.
        /// </summary>
        private const int STF_OPT_INACTIVEUNUSED = 1;		// Set to inactive only if unused (forever)
        private const int STF_OPT_INACTIVEINCALIBRATION = 2;// Set to inactive only if previous status is checked out.

        //***********************************************
        // Methods
        protected override bool OnCacheProperty(string propertyName)
        {
            return true;
        }

        /// <summary>
        /// Does nothing when no property has changed since creation or loading. A false from
        /// SetStatus becomes an InvalidOperationException carrying ErrorMessage, or a generic text
        /// when no message was set.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            if (!IsDirty)
                return;

            if (!SetStatus(transaction))
            {
                string sMsg = ErrorMessage;
                // Some false returns, such as a missing item or a failed gauge-issue check, leave
                // ErrorMessage empty, which is why a default is needed here.
                if (string.IsNullOrEmpty(sMsg))
                    sMsg = "Unable to set gauge status";

                throw new InvalidOperationException( sMsg );
            }
        }

        /// <summary>
        /// Returns false without a message when the item cannot be loaded. Every refusal check runs
        /// before anything is written, so a refused request leaves the item and gauge untouched.
        /// Afterwards the item, gauge and history are written and transfers are made, and a failing
        /// transfer can still return false at that late stage.
        /// </summary>
        public bool SetStatus(TransactionContext transaction)
        {
            // Collects transfer options as the old status is examined. They are only used by the
            // bin-move transfer built near the end.
            TransferFlags trOptions = TransferFlags.SerialStatus;

            Gauge gauge = null;
            INVENTRY itemObject = null;
            // Works on a local copy so a copied reason code can replace an empty request without
            // changing the StatusReasonCode property itself.
            string statusReasonCode = StatusReasonCode;

            ItemSerial itemSerial = ItemSerialObject;
            if (itemSerial != null)
            {
                itemObject = ItemObject;
                // The gauge stays null for other item types, so the gauge-date, out-of-service and
                // inactive-day steps below are skipped for them.
                if (itemObject.IsItemType(ItemTypes.Gauge))
                    gauge = GaugeObject;

                DateTime activityDate = StatusChangeDate;
                GaugeStatuses previousParts = PreviousStatus;

                if (previousParts == GaugeStatuses.Unknown)
                {
                    // This also writes the property, so later comparisons of Status against
                    // PreviousStatus use the item's real prior status.
                    previousParts = (GaugeStatuses)itemSerial.Status.GetValueOrDefault();
                    PreviousStatus = previousParts;
                }

                SerialStatusTransition transition = GetStatusTransition();
                // Caller-level suppression lets privileged transitions through and skips the
                // bin-change refusal below.
                bool bSuppressMsgs = (Flags & SerialStatusTransitionFlags.SupressAllMessages) != 0;

                // A null transition means no allowed path from the item's current status to the
                // target. Privileged transitions are only accepted when messages are suppressed.
                if (transition == null || (transition.IsPrivileged && !bSuppressMsgs))
                {
                    // The SerialID/Asset ID XXXX cannot be changed to status YYYY. You do not have sufficient privilege to set 
                    // the status of <gauge, workpiece, assembly>.
                    ErrorMessage = string.Format(Resources.IDS_SERIALIDSCANNOTBECHANGEDTOSTATUSS,
                        SerialId,
                        ItemSerial.GetStatusDescription(Status));
                    return false;
                }

                // The request's raw CribBin is compared with the item's bin before the fallback
                // further down fills an empty request. A null request against an item that has a
                // bin therefore counts as a change here.
                if (transition.IsFlagSet(SerialStatusTransitionFlags.BinCanNotChange) &&
                    !bSuppressMsgs && (
                    !string.Equals(CribBin, itemSerial.CribBin)))
                {
                    // The bin cannot be changed for SerialID/AssetID [XXXXXX] because its status is being set to [YYYY]
                    ErrorMessage = string.Format(Resources.IDS_BINCANNOTBECHANGEDFORSERIALIDSSTATUSS,
                        SerialId,
                        ItemSerial.GetStatusDescription(Status));
                    return false;
                }

                // Satisfied if either the item already has a bin or the request supplies one.
                if (transition.IsFlagSet(SerialStatusTransitionFlags.MustHaveBin) &&
                    string.IsNullOrEmpty(itemSerial.CribBin) &&
                    string.IsNullOrEmpty(CribBin))
                {
                    // You must specify a destination bin to set/change SerialID/Asset ID's XXXX' status to 'YYYY'
                    ErrorMessage = string.Format(Resources.IDS_YOUMUSTSPECIFYADESTINATIONBINTOSETCHANGESERIALIDSTOSTATUSS,
                        SerialId, ItemSerial.GetStatusDescription(Status));
                    return false;
                }

                // Satisfied if either the item already has a parent or the request supplies one.
                if (transition.IsFlagSet(SerialStatusTransitionFlags.MustHaveParent) &&
                    string.IsNullOrEmpty(itemSerial.ParentID) &&
                    string.IsNullOrEmpty(ParentId))
                {
                    ErrorMessage = string.Format(Resources.IDS_YOUCANNOTSETCHANGESERAILIDSTOSTATUSSPARENTKIT,
                        SerialId, ItemSerial.GetStatusDescription(Status));
                    return false;
                }

                // Refuses the change when the item is currently assigned to a parent.
                if (transition.IsFlagSet(SerialStatusTransitionFlags.OrphanMustHaveParent) &&
                    !string.IsNullOrEmpty(itemSerial.ParentID))
                {
                    ErrorMessage = string.Format(Resources.IDS_YOUCANNOTSETCHANGESERIALIDSTOSTATUSSERIALISISASSIGNEDTOAKIT,
                        SerialId, ItemSerial.GetStatusDescription(Status));
                    return false;
                }

                // The gauge has a calibration record and failed calibration.
                // All others can go into service after being fixed.
                if (itemObject.IsItemType(ItemTypes.Gauge) && transition.IsFlagSet(SerialStatusTransitionFlags.StatusOptInServiceGauge) &&
                    (Status != GaugeStatuses.CalibrationFailure))
                {
                    // Only gauges moving into a status whose transition carries
                    // StatusOptInServiceGauge reach this check, and a move to CalibrationFailure
                    // skips it.
                    if (!GaugeObject.CanReturnToService())
                    {
                        // The SerialID/AssetID XXXXXX cannot be changed to status YYYY because the Gauge Record indicates it
                        // previously failed calibration. Only the calibration status can be changed.
                        ErrorMessage = string.Format(Resources.IDS_GAUGESPREVIOUSLYFAILEDCALIBRATIONANDCANNOTBECHANGEDTOSTATUSS,
                            SerialId, ItemSerial.GetStatusDescription(Status));
                        return false;
                    }

                    // If the gauge is returning to service we will check its calibration history.
                    if (!itemSerial.IsStatus(Status))
                    {
                        // If service is restore as useable 
                        if (Status == GaugeStatuses.Serviceable || Status == GaugeStatuses.Useable)
                        {
                            // This refusal sets no ErrorMessage on this object, so Update reports
                            // its default text.
                            if (!SerialItemManager.CanIssueGauge(itemSerial))
                                return false;
                        }
                    }
                }

                // Checks leaving CheckedOut against the CHECKOUT rows. If rows exist, only
                // Serviceable is allowed, since the gauge must be returned. If none exist, every
                // target except Serviceable is allowed.
                if (itemSerial.IsStatus(GaugeStatuses.CheckedOut) && !itemSerial.IsStatus(Status))
                {
                    int coCount = CHECKOUT.Count("SERIALID = {0}", new object[] { SerialId });
                    if (coCount == 0)
                    {
                        if (Status == GaugeStatuses.Serviceable)
                        {
                            // The SerialID/AssetID 'XXX' cannot be changed to status 'YYYY' because no check-out record could be found.
                            ErrorMessage = string.Format(Resources.IDS_CHECKOUTRECORDREQUIREDTOCHANGEGAUGESTOSTATUSS,
                                SerialId, ItemSerial.GetStatusDescription(Status));
                            return false;
                        }
                    }
                    else
                    {
                        if (Status != GaugeStatuses.Serviceable)
                        {
                            // A check-out record was found for SerialID/AssetID XXXX and the gauge must be returned before setting status to YYYY.
                            ErrorMessage = string.Format(Resources.IDS_CHECKOUTRECORDFOUNDFORGAUGESGAUGEMUSTBERETURNEDBEFORESETTINGSTATUSTOS,
                                SerialId, ItemSerial.GetStatusDescription(Status));
                            return false;
                        }
                    }
                }

                // Deny privilege to set inactive status based on option.
                if (itemObject.IsItemType(ItemTypes.Gauge))
                {
                    if (Status == GaugeStatuses.Inactive && !itemSerial.IsStatus(Status))
                    {
                        // STF_OPT_INACTIVEALWAYS, or any other value, matches no case, so the move
                        // to Inactive goes ahead unchecked.
                        switch (GlobalSettingsCache.Get("Options", "RestrictInactiveStatus", STF_OPT_INACTIVEUNUSED))
                        {
                            case STF_OPT_INACTIVEUNUSED:
                                // set the status to Inactive only if the gauge has never been calibrated/used.
                                // If the gauge has been calibrated/used at least once it will not be parmitted to
                                // set the status to Inactive.
                                if (SerialStatusHistory.Count( "SERIALID={0} AND STATUSDATE > {1} AND STATUS NOT IN (1, 3, 7)", 
                                    new object[] { SerialId, gauge.CertifyIntervalBaseDate }) > 0)
                                {
                                    // You can not change the SerialID XXXXX to inactive status [since it has been used].
                                    ErrorMessage = string.Format(Resources.IDS_MSG_INVALIDSTATUSGAUGEHASBEENUSED,
                                        SerialId, ItemSerial.GetStatusDescription(Status));
                                    return false;
                                }
                                break;
                            case STF_OPT_INACTIVEINCALIBRATION:
                                // set the status to Inactive only if the current status is checked out.
                                // NOTE: This is for backward compatibility with PrireZa 8. 
                                if ( itemSerial.IsStatus(GaugeStatuses.CheckedOut) )
                                    break;
                                // You can not change the SerialID XXXXX to inactive status from status 'zzzzzzz'.
                                ErrorMessage = string.Format(Resources.IDS_MSG_INVALIDSTATUSFROMSTATUSTOSTATUS,
                                    SerialId, ItemSerial.GetStatusDescription( (GaugeStatuses)itemSerial.Status.GetValueOrDefault() ), 
                                    ItemSerial.GetStatusDescription(Status));
                                return false;
                        }
                    }
                }

                if( itemObject.IsItemType( ItemTypes.KitAssembly ) )
                {
                    // A certified kit (CertifiedSystem 1) may only go to Serviceable or Installed
                    // while locked and unexpired. For example, Locked 1 with an expiration date
                    // the day before activityDate is refused, and so is Locked 0 with no
                    // expiration date.
                    if( ( Status == GaugeStatuses.Serviceable || Status == GaugeStatuses.Installed ) && (itemObject.CertifiedSystem == 1) && (itemSerial.Locked != 1 || (itemSerial.ExpirationDate.HasValue && itemSerial.ExpirationDate < activityDate )) )
                    {
                        // The kit SerialID/AssetID XXXXX is a certified kit that is not locked or has expired and cannot be returned to status 'YYYYY'.
                        ErrorMessage = string.Format( Resources.IDS_MSG_INVALIDSTATUSFORCERTIFIEDKIT, 
                            SerialId, ItemSerial.GetStatusDescription( Status ) );
                        return false;
                    }
                }

                // fix for DR# 6620
                if (string.IsNullOrEmpty(statusReasonCode) && (Flags & SerialStatusTransitionFlags.CopyStatusReasonCode) == SerialStatusTransitionFlags.CopyStatusReasonCode)
                {
                    // The item's existing code is reused only if it is also valid for the new
                    // status. Otherwise the status is saved with no reason code.
                    if (!string.IsNullOrEmpty(itemSerial.StatusReasonCode) && IsReasonCodeValid(Status, itemSerial.StatusReasonCode))
                        statusReasonCode = itemSerial.StatusReasonCode;
                }

                bool binCleared = false;
                // The bin is cleared when the transition demands it, or when the caller asks for
                // it and the transition does not require a bin. KeepBin on the transition cancels
                // both. Clearing also resets Sequence to 0, so the item's sequence is overwritten
                // with 0.
                if (transition.IsFlagSet(SerialStatusTransitionFlags.BinNull) ||
                    (((Flags & SerialStatusTransitionFlags.BinNull) == SerialStatusTransitionFlags.BinNull) &&
                        !transition.IsFlagSet(SerialStatusTransitionFlags.MustHaveBin)))
                {
                    if (!transition.IsFlagSet(SerialStatusTransitionFlags.KeepBin))
                    {
                        CribBin = null;
                        Sequence = 0;
                        binCleared = true;
                    }
                }
                // An empty request keeps the item where it is, unless the bin was cleared on
                // purpose just above.
                if (!binCleared && string.IsNullOrEmpty(CribBin))
                    CribBin = itemSerial.CribBin;

                // Captured before the item's bin is overwritten further down. Every later "did the
                // bin move" test compares against this value.
                string oldCribBin = itemSerial.CribBin;
                string replenishmentCribBin = string.Empty;
                string replenishmentParent = string.Empty;
                string replenishmentParentCribBin = string.Empty;

                // Replenishment applies only to items under a parent, with a real transfer type
                // and a transition flagged DoReplenishment. It schedules a replacement from a
                // station bin in the parent's crib to the parent's located position.
                if (TransferType > TransferTypes.Undefined && transition.IsFlagSet(SerialStatusTransitionFlags.DoReplenishment) && !string.IsNullOrEmpty(itemSerial.ParentID))
                {
                    replenishmentParent = SerialItemManager.WxLocateSerialId(itemSerial.ParentID);
                    if (!string.IsNullOrEmpty(replenishmentParent))
                    {
                        int cribNbr = STATION.CribOf(replenishmentParent);
                        // The item number is quoted with doubled single quotes by EscapeSqlValue.
                        // The crib number is formatted as an integer.
                        replenishmentParentCribBin = (string)transaction.ExecuteScalar(
                            string.Format("SELECT CRIBBIN FROM STATION WHERE ITEM='{0}' AND CRIB={1}",
                            EscapeSqlValue(itemSerial.ItemNumber), cribNbr));

                        // Falls back to the requested, or kept, bin when the parent's crib has no
                        // station row for this item.
                        if (string.IsNullOrEmpty(replenishmentParentCribBin))
                            replenishmentParentCribBin = CribBin;
                    }

                    if (!string.IsNullOrEmpty(replenishmentParent) && !string.IsNullOrEmpty(replenishmentParentCribBin))
                    {
                        TransferRequest trRequest = TransferRequest.Create();
                        trRequest.CribBinFrom = replenishmentParentCribBin;
                        trRequest.CribBinTo = replenishmentParent;
                        trRequest.Quantity = 1;
                        trRequest.TransferType = TransferTypes.Scheduled;
                        trRequest.Serialized = true;
                        trRequest.ItemNumber = itemSerial.ItemNumber;
                        trRequest.KitSerialId = itemSerial.ParentID;
                        trRequest.DateOrdered = activityDate;
                        trRequest.Why = string.Format(Resources.IDS_ASSEMBLYREBUILDREPLACESERIALIDS, itemSerial.SerialID);

                        // Scheduling adds an open transfer for the kit, so the assembly status is
                        // rechecked right away and can move to TransferPending.
                        trRequest.ScheduleTransfer(transaction, true);
                        CheckSerialIDAssemblyStatus(transaction, itemSerial.ParentID);
                    }
                    else
                    {
                        // The parent's position could not be found, so the parent ID is kept and
                        // its assembly status is rechecked after the item is saved.
                        replenishmentCribBin = itemSerial.ParentID;
                    }
                }

                // From here on the item carries the new bin, while its status is still the old one
                // until the assignment further down.
                itemSerial.CribBin = CribBin;
                if (Sequence >= 0)
                    itemSerial.Sequence = Sequence;

                // Order matters: these IsStatus calls still test the old status. Entering
                // OutOfService stamps the date, and leaving it clears the date.
                if (gauge != null && Status == GaugeStatuses.OutOfService && !itemSerial.IsStatus(Status))
                    gauge.DateOutOfService = StatusChangeDate;
                else if (gauge != null && Status != GaugeStatuses.OutOfService && itemSerial.IsStatus(GaugeStatuses.OutOfService))
                    gauge.DateOutOfService = null;
                else if (gauge != null)
                {
                    // Inactive time is added when leaving Inactive, or when staying Inactive but
                    // with a different reason code or bin, which closes one inactive stretch. For
                    // example, 12 days in the current status added to InactiveDays of 30 gives 42,
                    // and a null total counts as 0.
                    if (((Status != GaugeStatuses.Inactive) && itemSerial.IsStatus(GaugeStatuses.Inactive)) ||
                        ((Status == GaugeStatuses.Inactive) && itemSerial.IsStatus(GaugeStatuses.Inactive) &&
                            (!string.IsNullOrEmpty(statusReasonCode) && !statusReasonCode.Equals(itemSerial.StatusReasonCode)  // status reason codes don't match.
                               || !string.Equals(oldCribBin, itemSerial.CribBin))))  // Bins don't match.
                    {
                        int  dDays = SerialItemManager.GetStatusDuration(itemSerial).Days;
                        gauge.InactiveDays = gauge.InactiveDays.GetValueOrDefault() + dDays;
                    }
                }

                /* Handle other Status Change Logic */
                if (itemSerial.IsStatus(GaugeStatuses.Serviceable))
                {
                    if (!itemSerial.IsStatus(Status))
                    {
                        switch (Status)
                        {
                            case GaugeStatuses.Serviceable:
                            case GaugeStatuses.Scrapped:
                            case GaugeStatuses.OutForService:
                                // Leaving Serviceable for Scrapped or OutForService removes all
                                // checkout rows for the serial and clears the holder. The transfer
                                // then skips bin quantities.
                                CHECKOUT.Delete(transaction, "SerialID={0}", new object[] { SerialId });
                                trOptions |= TransferFlags.NoBinQuantity;
                                itemSerial.SerialIDEmployee = string.Empty;
                                break;
                            case GaugeStatuses.CheckedOut:
                                trOptions |= TransferFlags.NoBinQuantity;
                                break;
                        }
                    }
                }
                else if (itemSerial.IsStatus(GaugeStatuses.CheckedOut))
                {
                    // Any move out of CheckedOut sends the bin transfer without bin quantities.
                    trOptions |= TransferFlags.NoBinQuantity;
                    if (Status == GaugeStatuses.Serviceable)
                    {
                        // Returning a checked-out gauge to Serviceable ends the check-out. The
                        // check-out rows and the holder are cleared together.
                        CHECKOUT.Delete(transaction, "SerialID={0}", new object[] { SerialId });
                        itemSerial.SerialIDEmployee = string.Empty;
                    }
                }
                else if (itemSerial.IsStatus(GaugeStatuses.Inactive))
                {
                    if (!itemSerial.IsStatus(Status) || (!string.Equals(oldCribBin, itemSerial.CribBin)))
                    {
                        // Bin quantities are skipped unless issuing inactive gauges is allowed
                        // globally.
                        if (!ItemSerial.AllowIssueInactiveGauge())
                        {
                            trOptions |= TransferFlags.NoBinQuantity;
                        }
                    }
                }
                else if (itemSerial.IsStatus(GaugeStatuses.CalibrationFailure))
                {
                    // Bin quantities are skipped when leaving CalibrationFailure, or when staying
                    // in it but moving out of an empty old bin.
                    if (!itemSerial.IsStatus(Status) ||
                        (!string.Equals(oldCribBin, itemSerial.CribBin) && string.IsNullOrEmpty(oldCribBin)))
                    {
                        // Not allowing issue if he came from blank to other bin. He will have to issue it as a bin transfer.
                        trOptions |= TransferFlags.NoBinQuantity;
                    }
                }

                // The holder is revisited when the status changes while the item has a holder, or
                // when the caller names one. The target status's null transition decides the
                // outcome: without NullSerialIDEmployee the holder is cleared. With it, the holder
                // is cleared for a CheckedOut move from anything but Serviceable or Useable, and
                // otherwise the caller's holder is copied if given.
                if ((!itemSerial.IsStatus(Status) && !string.IsNullOrEmpty( itemSerial.SerialIDEmployee)) ||
                    !string.IsNullOrEmpty(this.SerialIDEmployee))
                {
                    if (!SerialStatusTransition.SerialStatusNullTrans[(int)Status].IsFlagSet(SerialStatusTransitionFlags.NullSerialIDEmployee))
                    {
                        itemSerial.SerialIDEmployee = null;
                    }
                    else if (Status == GaugeStatuses.CheckedOut && !itemSerial.IsStatus(GaugeStatuses.Serviceable) && !itemSerial.IsStatus(GaugeStatuses.Useable))
                    {
                        // Blow out the SerialID Employee
                        itemSerial.SerialIDEmployee = null;
                    }
                    else
                    {
                        if( !string.IsNullOrEmpty(SerialIDEmployee ))
                            itemSerial.SerialIDEmployee = SerialIDEmployee;
                    }
                }

                // StatusDate is stamped only on a status, bin or reason-code change. DateLastCount
                // follows it unless the bin's cycle-count settings turn auto count off, or the
                // target is OutForService, Scrapped or OutOfService. An item with no bin counts as
                // auto-counted.
                if (!itemSerial.IsStatus(Status) || (!string.Equals(oldCribBin, itemSerial.CribBin)) || (!string.IsNullOrEmpty(statusReasonCode) && !statusReasonCode.Equals(itemSerial.StatusReasonCode)))
                {
                    itemSerial.StatusDate = StatusChangeDate;

                    CycleCountStatisticsObj binInfo = null;
                    if (!string.IsNullOrEmpty(itemSerial.CribBin))
                    {
                        binInfo = STATION.GetCycleCountStatisticsObject(itemSerial.CribBin, false);
                    }
                    if ((binInfo == null) || (binInfo.CacheObject.AutoCountSerialIDBinOption.GetValueOrDefault() != 0))
                    {
                        if (Status != GaugeStatuses.OutForService &&
                            Status != GaugeStatuses.Scrapped &&
                            Status != GaugeStatuses.OutOfService)
                        {
                            itemSerial.DateLastCount = itemSerial.StatusDate;
                        }
                    }
                }
                // Uses the machine clock instead of StatusChangeDate, and only on a fresh entry
                // into Used.
                if (Status == GaugeStatuses.Used && PreviousStatus != GaugeStatuses.Used)
                    itemSerial.DateLastCount = DateTime.Now;

                // A null cycle count is treated as 0, so the first entry into Repair stores 1.
                if (!itemSerial.IsStatus(Status) && (Status == GaugeStatuses.Repair))
                    itemSerial.RepairCalCycle = (short)(itemSerial.RepairCalCycle.GetValueOrDefault() + 1);

                // Installed and Useable take the requested parent if one is given. Other statuses
                // drop the parent unless the transition has KeepParent and the item has no bin, so
                // KeepParent alone does not keep a parent for an item sitting in a bin.
                if ((Status == GaugeStatuses.Installed) ||
                    (Status == GaugeStatuses.Useable))
                {
                    if (!string.IsNullOrEmpty(ParentId))
                        itemSerial.ParentID = ParentId;
                }
                else if (!transition.IsFlagSet(SerialStatusTransitionFlags.KeepParent) ||
                    !string.IsNullOrEmpty(itemSerial.CribBin))
                {
                    itemSerial.ParentID = null;
                }

                // History is written on a status change, a reason or bin change, or whenever the
                // caller sets ChangeBin, using the item's post-change bin and parent.
                if (!itemSerial.IsStatus(Status) || ((Flags & SerialStatusTransitionFlags.ChangeBin) == SerialStatusTransitionFlags.ChangeBin) || (!string.IsNullOrEmpty(statusReasonCode) && !statusReasonCode.Equals(itemSerial.StatusReasonCode)
                    || !string.Equals(oldCribBin, itemSerial.CribBin)))
                {
                    SerialItemManager.RecordStatusHistory( itemSerial.SerialID, (int)Status, EmployeeID, 
                        itemSerial.StatusDate.Value, itemSerial.SerialIDEmployee, statusReasonCode, itemSerial.CribBin, itemSerial.ParentID );
                }
                // The status is written only after every comparison against the old status. Moving
                // this earlier would make all the IsStatus(Status) tests above true.
                itemSerial.Status = (int)Status;
                itemSerial.StatusReasonCode = statusReasonCode;

                /* Recalculate Gauge Calibration Dates */
                if (gauge != null)
                {
                    // Clock flags start from the transition. A gauge newly installed into a kit
                    // also takes the top-level kit's clock flags. If there are still none, the
                    // target status's own null-transition clock flags are used, and the result
                    // drives RecalcGaugeDates.
                    SerialStatusTransitionFlags gsfFlags = transition.Flags;
                    if (Status == GaugeStatuses.Installed && Status != previousParts)
                    {
                        ItemSerial kit = itemSerial.GetTopLevelParent();
                        if (kit != null)
                        {
                            SerialStatusTransition opt = SerialStatusTransition.SerialStatusNullTrans[(int)(kit.Status.GetValueOrDefault())];
                            if (opt.IsClockFlagSet())
                            {
                                // if this gauge is being installed we need to search the transitions as if it 
                                // were part of the gauge set and determine whether the date_inservice should be changed.
                                gsfFlags |= opt.GetClockFlags();
                            }
                        }
                    }
                    if (!SerialStatusTransition.IsClockFlagSet(gsfFlags))
                        gsfFlags |= SerialStatusTransition.SerialStatusNullTrans[(int)Status].GetClockFlags();

                    SerialItemManager.RecalcGaugeDates(gauge, itemSerial , -1, SerialStatusTransition.GetClockFlags(gsfFlags));

                    // The gauge is saved before the item, and both go through the caller's
                    // transaction.
                    gauge.Update(transaction);
                }

                itemSerial.Update(transaction);

                // On a status change with our without SerialID should we send a transfer msg?
                if (TransferType != TransferTypes.Undefined)
                {
                    if (!string.Equals(oldCribBin, itemSerial.CribBin))
                    {
                        if (((Flags & SerialStatusTransitionFlags.ForceTransfer) != 0)
                            || ((Flags | transition.Flags) & SerialStatusTransitionFlags.SupressAllMessages) == 0
                            || (Status == GaugeStatuses.Scrapped))
                        {
                            if (Status == GaugeStatuses.Scrapped)
                                trOptions |= TransferFlags.ScrapOut;

                            // When moving between two statuses that both disallow a crib bin, the
                            // transfer carries no bin quantity.
                            if (Status != PreviousStatus)
                            {
                                if (!SerialStatusTransition.StatusAllowsCribBin(PreviousStatus) && !SerialStatusTransition.StatusAllowsCribBin(Status))
                                {
                                    trOptions |= TransferFlags.NoBinQuantity;
                                }
                            }
                            TransferRequest trFlow = TransferRequest.Create();
                            trFlow.Flags = trOptions;
                            trFlow.CribBinFrom = oldCribBin;
                            trFlow.CribBinTo = itemSerial.CribBin;
                            trFlow.OrderingEmployee = EmployeeID;
                            trFlow.Quantity = 1;
                            trFlow.TransferType = TransferType;
                            trFlow.Serialized = true;
                            trFlow.SerialId = SerialId;
                            trFlow.ItemNumber = itemSerial.ItemNumber;
                            trFlow.DateOrdered = activityDate;
                            trFlow.TransReasonCode = TransReasonCode;
                            trFlow.Why = Resources.IDS_INTERNALLYGENERATEDSERIALIZEDITEMNUMBER;

                            // A failed transfer reports its own message after the item and gauge
                            // were already written in this transaction.
                            if (!trFlow.TransferNow(transaction))
                            {
                                string sTmpStr = "Unable to complete Serial ID transfer";
                                if (!string.IsNullOrEmpty(trFlow.ErrorMessage))
                                    sTmpStr += ": " + trFlow.ErrorMessage;

                                ErrorMessage = sTmpStr;
                                return false;
                            }
                        }
                    }
                }

                #region - Set the bin quantity for our replenishment bin
                // Holds a parent ID only when the replenishment above could not locate the parent.
                if (!string.IsNullOrEmpty(replenishmentCribBin))
                {
                    CheckSerialIDAssemblyStatus(transaction, replenishmentCribBin);
                }

                // Bin quantities are recomputed for the bin left behind and for the current bin.
                if (!string.IsNullOrEmpty(oldCribBin) && !oldCribBin.Equals(itemSerial.CribBin))
                    STATION.ResetBinQuantity(oldCribBin);

                if (!string.IsNullOrEmpty(itemSerial.CribBin))
                {
                    STATION.ResetBinQuantity(itemSerial.CribBin);

                    if (itemObject.IsItemType(ItemTypes.KitAssembly))
                    {
                        if (!string.IsNullOrEmpty(oldCribBin) && !oldCribBin.Equals(itemSerial.CribBin))
                        {
                            // A kit that moved bins drags its open transfers along: one transfer
                            // type has its destination repointed to the new bin, and the other has
                            // its source repointed.
                            transaction.ExecuteCommand(string.Format("UPDATE TRANSFERS SET CRIBBINTO='{0}' WHERE KITSERIALID='{1}' AND TRANSFERTYPE=3",
                                EscapeSqlValue(itemSerial.CribBin), EscapeSqlValue(itemSerial.SerialID)));
                            transaction.ExecuteCommand(string.Format("UPDATE TRANSFERS SET CRIBBINFROM='{0}' WHERE KITSERIALID='{1}' AND TRANSFERTYPE=4",
                                EscapeSqlValue(itemSerial.CribBin), EscapeSqlValue(itemSerial.SerialID)));
                        }
                    }
                }
            // Unless the caller set CopyStatusReasonCode, an open transfer that would send this
            // serial to the bin it now occupies is deleted, using TransReasonCode.
            if ((this.Flags & SerialStatusTransitionFlags.CopyStatusReasonCode) != SerialStatusTransitionFlags.CopyStatusReasonCode){
                if (TransferManager.IsSerialIDScheduledForTransfer(itemSerial.SerialID))
                {
                    // Is the SerialID already scheduled to transfer to CribBin?
                    Transfers trDestination = Transfers.GetFirst("CribbinTo = {0} AND SerialID = {1}", "", CribBin, itemSerial.SerialID);
                    if (trDestination != null)
                    {
                        // Delete the open transfer.
                        TransferDeleter.Create(TransferRequest.Create(trDestination, TransferFlags.SerialStatus), true, TransReasonCode).Update(transaction);
                    }
                }
            }

                #endregion
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Doubles each single quote for string-built SQL. For example, AB'C becomes AB''C, and
        /// null stays null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return (value == null) ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Uses the null transition for the target when the item is missing or already has that
        /// status, and the from-to transition otherwise. SetStatus and ValidateReplenishmentBin
        /// both rely on this choice.
        /// </summary>
        private SerialStatusTransition GetStatusTransition()
        {
            ItemSerial itemSerial = ItemSerialObject;
            return (itemSerial == null || itemSerial.IsStatus(Status))
                ? SerialStatusTransition.GetNullStatusTransition(Status) : SerialStatusTransition.GetStatusTransition(itemSerial.Status.GetValueOrDefault(), (int)Status);
        }

        //*************************************
        // Constructors
        protected StatusSetter()
        {
            // Do not allow IEditableObject interface to prevent cancel from reverting
            // any changes to the object graph.
            DisableIEditableObject = true;
        }

        /// <summary>
        /// Fills StatusChangeDate and the current user's EmployeeID. The Create overloads later
        /// overwrite the date, and EmployeeID satisfies the required-string rule.
        /// </summary>
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            StatusChangeDate = Csla.WORMapper.Util.DateTimeHelper.Now;
            EmployeeID = EMPLOYEE.GetCurrentUserId();
        }

        /// <summary>
        /// Keeps the item's bin, sequence and parent, uses a Misc transfer type and no flags.
        /// </summary>
        public static StatusSetter Create(string serialId, GaugeStatuses status)
        {
            return Create(serialId, status, DEFAULTBIN, CURRENTSEQUENCE, DEFAULTPARENT,
                TransferTypes.Misc, (SerialStatusTransitionFlags)0);
        }

        public static StatusSetter Create(string serialId, GaugeStatuses status, string cribBin)
        {
            return Create(serialId, status, cribBin, CURRENTSEQUENCE, DEFAULTPARENT,
                TransferTypes.Misc, (SerialStatusTransitionFlags)0);
        }

        /// <summary>
        /// PreviousStatus is set equal to Status, so the change-driven rules stay quiet until
        /// Status is assigned again. The timestamp is refreshed with CurrentTime.
        /// </summary>
        public static StatusSetter Create(string serialId, GaugeStatuses status, string cribBin,
            short sequence, string parentId, TransferTypes transferType, SerialStatusTransitionFlags flags)
        {
            StatusSetter statusHistory = Create();
            statusHistory.Flags = flags;
            statusHistory.SerialId = serialId;
            statusHistory.PreviousStatus = status;
            statusHistory.Status = status;
            statusHistory.CribBin = cribBin;
            statusHistory.Sequence = sequence;
            statusHistory.ParentId = parentId;
            statusHistory.TransferType = transferType;
            statusHistory.StatusChangeDate = Csla.WORMapper.Util.DateTimeHelper.CurrentTime;
            return statusHistory;
        }

        /// <summary>
        /// Mirrors the item's current status, bin, reason code and non-zero sequence. MarkOld makes
        /// it count as existing, which enables WarnForOpenTransfers. A caller then edits Status or
        /// other properties before saving.
        /// </summary>
        public static StatusSetter Create(ItemSerial itemSerial)
        {
            StatusSetter statusHistory = Create(itemSerial.SerialID, (GaugeStatuses)itemSerial.Status.GetValueOrDefault(), itemSerial.CribBin);
            statusHistory.StatusReasonCode = itemSerial.StatusReasonCode;
            if (itemSerial.Sequence.GetValueOrDefault() != 0)
                statusHistory.Sequence = itemSerial.Sequence.Value;
            statusHistory.PreviousStatus = statusHistory.Status;
            statusHistory.MarkOld();
            return statusHistory;
        }

        /// <summary>
        /// These shortcuts build a request and save it at once with Save(true), returning the saved
        /// instance. A refusal surfaces as the exception thrown from Update.
        /// </summary>
        public static StatusSetter SetStatus(string serialId, GaugeStatuses status, string cribBin,
            short sequence, string parentId, TransferTypes transferType, SerialStatusTransitionFlags flags)
        {
            return Create(serialId, status, cribBin, sequence, parentId, transferType, flags).Save(true);
        }

        public static StatusSetter SetStatus(string serialId, GaugeStatuses status)
        {
            return Create(serialId, status).Save(true);
        }

        public static StatusSetter SetStatus(string serialId, GaugeStatuses status, string cribBin)
        {
            return Create(serialId, status, cribBin).Save(true);
        }

        public string SerialId
        {
            get { return GetProperty( SerialIdProperty ); }
            set { SetProperty(SerialIdProperty, value); }
        }

        public GaugeStatuses Status
        {
            get { return GetProperty(StatusProperty); }
            set { SetProperty(StatusProperty, value); }
        }

        public GaugeStatuses PreviousStatus
        {
            get { return GetProperty(PreviousStatusProperty); }
            set { SetProperty(PreviousStatusProperty, value); }
        }

        /// <summary>
        /// Indexes the status list by the numeric status. The setter converts the pair's key back
        /// to a status.
        /// </summary>
        public NameValueListBase<int, string>.NameValuePair StatusNameValuePair
        {
            get { return SerialStatusList.GetList()[(int)Status]; }
            set { Status = (GaugeStatuses)value.Key; }
        }

        public string StatusReasonCode
        {
            get { return GetProperty( StatusReasonCodeProperty ); }
            set { SetProperty(StatusReasonCodeProperty, value); }
        }

        public string StatusReasonCodeDescription
        {
            get
            {
                return ValviVik.PrireZa.Data.StatusReasonCode.GetReasonCodeDescription(StatusReasonCode);
            }
        }

        public string CribBin
        {
            get { return GetProperty( CribBinProperty ); }
            set { SetProperty(CribBinProperty, value); }
        }

        public short Sequence
        {
            get { return GetProperty( SequenceProperty ); }
            set { SetProperty(SequenceProperty, value); }
        }

        public string ParentId
        {
            get { return GetProperty( ParentIdProperty ); }
            set { SetProperty(ParentIdProperty, value); }
        }

        public TransferTypes TransferType
        {
            get { return GetProperty( TransferTypeProperty ); }
            set { SetProperty(TransferTypeProperty, value); }
        }

        public SerialStatusTransitionFlags Flags
        {
            get { return GetProperty( FlagsProperty ); }
            set { SetProperty(FlagsProperty, value); }
        }

        public string ErrorMessage
        {
            get { return GetProperty( ErrorMessageProperty ); }
            set { SetProperty(ErrorMessageProperty, value); }
        }

        /// <summary>
        /// Looks the display text up from SerialStatusList by the numeric status, after a
        /// read-permission check on the property name.
        /// </summary>
        public string StatusDescription
        {
            get
            {
                CanReadProperty("StatusDescription", true);
                return SerialStatusList.GetList()[(int)Status].Value;
            }
        }
        public DateTime StatusChangeDate
        {
            get { return GetProperty( StatusChangeDateProperty ); }
            set { SetProperty(StatusChangeDateProperty, value); }
        }

        public string TransReasonCode
        {
            get { return GetProperty( TransReasonCodeProperty ); }
            set { SetProperty(TransReasonCodeProperty, value); }
        }
        public string EmployeeID
        {
            get { return GetProperty(EmployeeIDProperty); }
            set { SetProperty(EmployeeIDProperty, value); }
        }

        public string SerialIDEmployee
        {
            get { return GetProperty(SerialIDEmployeeProperty); }
            set { SetProperty(SerialIDEmployeeProperty, value); }
        }
        #region Dependency Property Accessors

        [Browsable(false)]
        public ItemSerial ItemSerialObject
        {
            // The item is fetched by SerialId. The setter links the supplied item to
            // SerialIdProperty.
            get { return GetDependencyProperty(ItemSerialObjectProperty, SerialId); }
            set { SetDependencyProperty(ItemSerialObjectProperty, value, SerialIdProperty); }
        }

        #endregion

        /* Additional Accessors below are here in an attempt to remove redundant
         * business logic from other areas of the software and put it in this
         * class for resuse. */

        /// <summary>
        /// Allow dependency property access to the Gauge if it exists.
        /// </summary>
        public Gauge GaugeObject
        {
            get
            {
                // CheckGaugeRecordRequired is called before the item's Gauge is read. This
                // property is read more than once by SetStatus for gauge items.
                if (ItemSerialObject == null)
                    return null;
                ItemSerialObject.CheckGaugeRecordRequired();
                return ItemSerialObject.Gauge;
            }
        }

        public INVENTRY ItemObject
        {
            get { return (ItemSerialObject == null) ? null : ItemSerialObject.Item; }
        }

        public string ItemNumber
        {
            get
            {
                CanReadProperty("ItemNumber", true);
                return (ItemObject == null) ? null : ItemObject.ItemNumber;
            }
        }

        public string ItemDescription
        {
            get
            {
                CanReadProperty("ItemDescription", true);
                return (ItemObject == null) ? null : ItemObject.Description1;
            }
        }

        /// <summary>
        /// Sequences of 0 and CURRENTSEQUENCE (-1) both show as blank. Clearing the field stores
        /// -1, which SetStatus then leaves off the item.
        /// </summary>
        public short? DisplaySequence
        {
            get
            {
                if (Sequence <= 0)
                    return null;
                return Sequence;
            }
            set
            {
                if (value.HasValue && (value.Value != Sequence))
                {
                    Sequence = value.Value;
                }
                else
                    Sequence = CURRENTSEQUENCE;
            }
        }

        /// <summary>
        /// Checks the ItemSerial AssemblyStatus of the parent Assembly and determines if the AssemblyStatus 
        /// needs to change (due to transfers)
        /// </summary>
        /// <param name="context"></param>
        /// <param name="KitSerialID"></param>
        /// <returns>true if a status change has been made, or false if no changes made</returns>
        public static bool CheckSerialIDAssemblyStatus(TransactionContext context, string KitSerialID)
        {
            // Skips an empty ID and kits marked Building. Otherwise a kit with no open transfers
            // becomes VerifyRequired or Completed, depending on missing components, and a kit with
            // open transfers becomes TransferPending.
            bool changed = false;
            if (!string.IsNullOrEmpty(KitSerialID))
            {
                if ((ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus)ItemSerial.GetField<Int32>("AssemblyStatus", KitSerialID) != ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus.Building)
                {
                    // We have to recheck the AssemblyStatus for that item
                    if (Transfers.Count("KITSERIALID={0}", new object[] { KitSerialID }) == 0)
                    {
                        // no open transfers for that assembly, set its status based on whether it HasMissingComponents:
                        SerialItemManager.SetSerialIDAssemblyStatus(context, KitSerialID, (ValviVik.PrireZa.BOL.Managers.KitManager.KitBOM.HasMissingComponents(KitSerialID)) ?
                            ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus.VerifyRequired : ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus.Completed);
                    }
                    else
                    {
                        // see if it needs to go into transfer pending?:
                        SerialItemManager.SetSerialIDAssemblyStatus(context, KitSerialID, ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus.TransferPending);
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Only marks the given kit TransferPending in memory when it is not Building and has open
        /// transfers. Nothing is saved here.
        /// </summary>
        private void CheckSerialIdAssemblyStatus( ItemSerial kitSerial )
        {
            // See if we have a kit that we work with:
            if (kitSerial != null)
            {
                // If Kit is building, it is in progress, so do not mess with it:
                if(kitSerial.AssemblyStatus.HasValue)
                {
                    if(kitSerial.AssemblyStatus.Value != (Int32) ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus.Building)
                    {
                        if(Transfers.Count( "KitSerialId={0}", new object[] { kitSerial.SerialID }) > 0)
                            kitSerial.AssemblyStatus = (byte)ValviVik.PrireZa.BOL.Managers.KitManager.AssemblyStatus.TransferPending;
                    }
                }
            }
        }

        

        /// <summary>
        /// An empty or null code counts as valid. Otherwise the code must be a key in the cached
        /// reason codes of that status.
        /// </summary>
        protected static bool IsReasonCodeValid( GaugeStatuses status, string reasonCode )
        {
            bool isValid = true;
            if (!string.IsNullOrEmpty(reasonCode))
                isValid = SerialStatus.SerialStatusCache.ReadCache((int)status).StatusReasonCodes.ContainsKey(reasonCode);
            return isValid;
        }

        /// <summary>
        /// Any property change other than ErrorMessage itself clears the message, so
        /// StatusErrorMessage stops failing on a stale refusal once the request is edited.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            if( !string.IsNullOrEmpty( propertyName ) && !propertyName.Equals( "ErrorMessage" ) )
                ErrorMessage = string.Empty;
        }

        /// <summary>
        /// The dependent-property links make edits to one property re-run the rules of another. The
        /// pairs chosen tie Status to the reason codes, the bin and the error message.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(CommonRules.StringRequired, SerialIdProperty);
            ValidationRules.AddRule(CommonRules.StringRequired, EmployeeIDProperty);

            // For now we are implementing is ErrorMessage decipher in the Validation rules.
            ValidationRules.AddRule<StatusSetter>(StatusErrorMessage, "Status");
            // Lets a new ErrorMessage re-run the Status rules, where StatusErrorMessage turns it
            // into a broken rule.
            ValidationRules.AddDependentProperty("ErrorMessage", "Status");

            // use Setter's dependency on Status and StatusReasonCode to get ReasonCodeRequired rule executed.
            ValidationRules.AddDependentProperty("PreviousStatus", "Status");
            ValidationRules.AddDependentProperty("PreviousStatus", "StatusReasonCode");
            ValidationRules.AddRule<StatusSetter>(ReasonCodeRequired, "StatusReasonCode");

            ValidationRules.AddRule<StatusSetter>(ReasonCodeReference, "StatusReasonCode");

            ValidationRules.AddDependentProperty("StatusReasonCode", "Status", true);

            ValidationRules.AddRule<StatusSetter>(HasStatusPermission, StatusProperty);
            ValidationRules.AddRule<StatusSetter>(OutOfServiceWarning, StatusProperty);

            ValidationRules.AddRule<StatusSetter>(CribBinRequired, CribBinProperty);
            // A status change re-runs CribBinRequired and WarnForOpenTransfers, since bin
            // requirements depend on the target status.
            ValidationRules.AddDependentProperty(StatusProperty, CribBinProperty);

            ValidationRules.AddRule<StatusSetter>(WarnForOpenTransfers, CribBinProperty);

            // Sequence is the friendly name shown for the minimum-value check on DisplaySequence.
            ValidationRules.AddRule(CustomRules.NullableMinValue<Int32>,
                new CommonRules.MinValueRuleArgs<int>("DisplaySequence", "Sequence", 0));

            ValidationRules.AddRule<StatusSetter>(TransReasonCodeRequired, "TransReasonCode");
            ValidationRules.AddRule<StatusSetter>(TransReasonCodeReference, "TransReasonCode");
            ValidationRules.AddDependentProperty("TransReasonCode", "Status", true);

            ValidationRules.AddRule<StatusSetter>(ValidateReplenishmentBin, StatusProperty);
        }


        /// <summary>
        /// Turns a pending refusal text from SetStatus into a broken Status rule.
        /// </summary>
        protected static bool StatusErrorMessage(StatusSetter target, RuleArgs e)
        {
            if (!string.IsNullOrEmpty(target.ErrorMessage))
            {
                e.Description = target.ErrorMessage;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies only while neither the request nor the item has a bin and Status or CribBin was
        /// edited. It uses the target's null transition, not the from-to transition SetStatus
        /// checks.
        /// </summary>
        protected static bool CribBinRequired(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            if ((target.ItemSerialObject != null) &&
                string.IsNullOrEmpty(target.ItemSerialObject.CribBin) &&
                string.IsNullOrEmpty(target.CribBin))
            {
                if (target.IsDirtyProperty("Status") || target.IsDirtyProperty("CribBin"))
                {
                    if (SerialStatusTransition.GetNullStatusTransition(target.Status).IsFlagSet(
                        SerialStatusTransitionFlags.MustHaveBin))
                    {
                        // You must specify a destination bin to set/change SerialID/Asset ID's XXXX' status to 'YYYY'
                        e.Description = string.Format(Resources.IDS_YOUMUSTSPECIFYADESTINATIONBINTOSETCHANGESERIALIDSTOSTATUSS,
                            target.SerialId, ItemSerial.GetStatusDescription(target.Status));
                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Warn if the Serial ID has any open transfers.
        /// </summary>
        protected static bool WarnForOpenTransfers(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;

            if (!target.IsNew && TransferManager.IsSerialIDScheduledForTransfer(target.SerialId))
            {
                e.Severity = RuleSeverity.Warning;
                e.Description = string.Format(Resources.IDS_SERIALIDISINTRANSFER2, target.SerialId);
                    
                isValid = false;
            }
            return isValid;
        }

        // Implement client-side logic to determine whether the privilege check
        // should be omitted.
        protected static bool HasStatusPermission(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            if (((target.Flags & SerialStatusTransitionFlags.SupressAllMessages) == 0)
                    && (Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Client)
                    && (target.ItemSerialObject != null)
                    && !target.ItemSerialObject.IsStatus(target.Status))
            {
                SerialStatusTransition trans = SerialStatusTransition.GetNullStatusTransition(target.Status);
                if (!target.ItemSerialObject.HasStatusPermission(trans))
                {
                    //You cannot change the status to %s.
                    e.Description = string.Format(Resources.IDS_YOUCANNOTCHANGETHESTATUSTO, ItemSerial.GetStatusDescription(target.Status));


                    isValid = false;
                }
            }
            return isValid;
        }

        /// <summary>
        /// A warning, not an error, raised only when a known prior status changes to OutOfService.
        /// </summary>
        protected static bool OutOfServiceWarning(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            if (target.PreviousStatus != GaugeStatuses.Unknown &&
                target.PreviousStatus != target.Status &&
                target.Status == GaugeStatuses.OutOfService)
            {
                e.Description = string.Format(Resources.IDS_YOUAREABOUTTORETIREGAUGESONCEA,
                    target.SerialId);
                e.Severity = RuleSeverity.Warning;
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// The option name is built from the numeric target status, for example "PromptForStatusRC"
        /// plus 5 gives "PromptForStatusRC5". A missing code is only a warning on the server when
        /// messages are suppressed, and an error otherwise.
        /// </summary>
        protected static bool ReasonCodeRequired(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            if (target.PreviousStatus != target.Status)
            {
                string s = "PromptForStatusRC" + (int)target.Status;
                if (GlobalSettingsCache.Get("Options", s, false) && string.IsNullOrEmpty(target.StatusReasonCode))
                {
                    e.Description = Resources.IDS_REASONCODEREQUIRED;
                        
                    if ((target.Flags & SerialStatusTransitionFlags.SupressAllMessages) != 0
                        && Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Server)
                    {
                        e.Severity = RuleSeverity.Warning;
                    }
                    else
                    {
                        e.Severity = RuleSeverity.Error;
                    }
                    isValid = false;
                }
            }
            return isValid;
        }

        // This is not really a business rule since the value will be corrected
        // either to a valid value or a null value.
        protected static bool ReasonCodeReference(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            if (target.Status != target.PreviousStatus)
            {
                if (!string.IsNullOrEmpty(target.StatusReasonCode) && !IsReasonCodeValid(target.Status, target.StatusReasonCode))
                    target.StatusReasonCode = null;
            }
            return isValid;
        }

        /// <summary>
        /// Applies only to a new move into Scrapped with no reason code and the ReasonCode_SCRPR
        /// option on. A configured default code is filled in, and without one the rule fails.
        /// </summary>
        protected static bool TransReasonCodeRequired(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            if (target.PreviousStatus != target.Status &&
                target.Status == GaugeStatuses.Scrapped && string.IsNullOrEmpty(target.TransReasonCode))
            {
                // Check Reason/Memo code option.
                if (GlobalSettingsCache.Get("Options", "ReasonCode_SCRPR", false))
                {
                    // Prompt for code enabled
                    // Check for default code.
                    string sDefault = GlobalSettingsCache.Get("Options", "ReasonCode_SCRAP_Def", string.Empty);
                    if (!string.IsNullOrEmpty(sDefault))
                        target.TransReasonCode = sDefault;
                    else
                    {
                        // No default code so prompt for code.
                        e.Description = Resources.IDS_TRANSREASONCODEREQUIRED;
                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        protected static bool TransReasonCodeReference(StatusSetter target, RuleArgs e)
        {
            return true;
        }

        /// <summary>
        /// Repeats the replenishment lookup from SetStatus ahead of saving, reporting as warnings
        /// when the parent cannot be located or no source bin can be found. The station query here
        /// passes its values as parameters.
        /// </summary>
        protected static bool ValidateReplenishmentBin(StatusSetter target, RuleArgs e)
        {
            bool isValid = true;
            SerialStatusTransition transition = target.GetStatusTransition();
            if (transition != null)
            {
                ItemSerial itemSerial = target.ItemSerialObject;
                if (itemSerial != null &&
                    target.TransferType > TransferTypes.Undefined &&
                    transition.IsFlagSet(SerialStatusTransitionFlags.DoReplenishment) && 
                    !string.IsNullOrEmpty(itemSerial.ParentID))
                {
                    string replenishmentParent = string.Empty;
                    string replenishmentParentCribBin = string.Empty;

                    replenishmentParent = SerialItemManager.WxLocateSerialId(itemSerial.ParentID);
                    if (string.IsNullOrEmpty(replenishmentParent))
                    {
                        // We were unable to locate the bin for [kit SerialID] so the transfer
                        // back to replenishment bin will need to be done manually.
                        e.Description = string.Format(Resources.IDS_COULDNOTLOCATEBINFORPARENT,
                            itemSerial.ParentID);
                        e.Severity = RuleSeverity.Warning;
                        isValid = false;
                    }
                    else
                    {
                        int cribNbr = STATION.CribOf(replenishmentParent);
                        replenishmentParentCribBin = SQLCommandScalarStringParams.Execute("SELECT CRIBBIN FROM STATION WHERE ITEM={0} AND CRIB={1}",
                            new object[] { itemSerial.ItemNumber, cribNbr });

                        // Uses the same fallback as SetStatus, so the warning below only appears
                        // when the request has no bin either.
                        if (string.IsNullOrEmpty(replenishmentParentCribBin))
                            replenishmentParentCribBin = target.CribBin;

                        if (string.IsNullOrEmpty(replenishmentParentCribBin))
                        {
                            // We were unable to locate bin [kit CribBin] for [gauge SerialId] because its kit was removed.
                            e.Description = string.Format(Resources.IDS_COULDNOTLOCATEABINFROMWHICH,
                                target.SerialId, itemSerial.ParentID);
                            e.Severity = RuleSeverity.Warning;
                            isValid = false;
                        }
                    }
                }
            }
            return isValid;
        }
    }
}
