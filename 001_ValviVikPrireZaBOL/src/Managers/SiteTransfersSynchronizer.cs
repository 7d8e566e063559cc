/*
 * Keeps a shared site-transfer record in the WH database and each site's local transfer rows in
 * step. UpdateSiteTransfer pushes a local transfer's state into the shared record. It stamps this
 * site's side (To or From) with a sync time and status, and bumps the sync generation.
 * SynchronizeIntersiteTransfers runs a merge of the shared records involving this site against
 * local transfers that carry a site transfer number. The merge creates, updates or deletes local
 * transfers, using FindStatusTransition and the two transition tables to derive local status from
 * the other site's status. A shared record is deleted once both its sides are deleted or
 * offsite-completed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Diagnostics;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Handles synchronization of site transfers on an intersite basis.
    /// </summary>
    [Serializable]
    public class SiteTransfersSynchronizer : TransactionableObject<SiteTransfersSynchronizer>
    {
        /// <summary>
        /// Compute the new local transfer status
        /// </summary>
        internal static ISTransferStatusTransition[] ToSiteStatusTransition = new ISTransferStatusTransition[]
        {
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_TRANSFERPENDING, TransferStatuses.SYSTEM_SHIPPING,
                TransferStatuses.SYSTEM_TRANSFERPENDING, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_PENDING, TransferStatuses.SYSTEM_TRANSFERPENDING,
                TransferStatuses.SYSTEM_SHIPPING, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_SHIPPING, TransferStatuses.SYSTEM_TRANSFERPENDING,
                TransferStatuses.SYSTEM_SHIPPING, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_RECVDTOSTOCK, TransferStatuses.SYSTEM_TRANSFERPENDING,
                TransferStatuses.SYSTEM_DELETED, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_DELETED, null,
                TransferStatuses.SYSTEM_DELETED, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_OFFSITECOMPLETED, null,
                TransferStatuses.SYSTEM_OFFSITECOMPLETED, ISTransferTransitionFlags.None)
        };

        /// <summary>
        /// Compute the local transfer status for the transfer on the from site.
        /// </summary>
        internal static ISTransferStatusTransition[] FromSiteStatusTransition = new ISTransferStatusTransition[]
        {
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_PENDING, TransferStatuses.SYSTEM_TRANSFERPENDING,
                TransferStatuses.SYSTEM_SHIPPING, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_PENDING, TransferStatuses.SYSTEM_PENDING,
                TransferStatuses.SYSTEM_SHIPPING, ISTransferTransitionFlags.IST_DELETETRACK | ISTransferTransitionFlags.IST_SETSERIALIDOFFSITE),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_OFFSITECOMPLETED, null,
                TransferStatuses.SYSTEM_OFFSITECOMPLETED, ISTransferTransitionFlags.IST_DELETETRACK | ISTransferTransitionFlags.IST_SETSERIALIDOFFSITE),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_RECVDTOSTOCK, TransferStatuses.SYSTEM_TRANSFERPENDING,
                TransferStatuses.SYSTEM_DELETED, ISTransferTransitionFlags.None),
            new ISTransferStatusTransition(TransferStatuses.SYSTEM_DELETED, null,
                TransferStatuses.SYSTEM_DELETED, ISTransferTransitionFlags.None)
        };

        /// <summary>
        /// Returns the ISTransferStatusTransition record describing the new status based on the remote status and the
        /// current local status.  Generally, there is not a great need for the current local status for FromSite, but in 
        /// the normal case, where the ToSite has completed the transfer (received it), there is a need to update the From
        /// site with the qty received.
        /// </summary>
        /// <param name="aStatus">Array of ISTransferStatusTransition structures that describe state transitions.</param>
        /// <param name="nOtherSiteStatus">OtherSite (and potentially stale) status.</param>
        /// <param name="nFromStatus">Nullable current status in the database.</param>
        /// <returns>ISTransferStatusTransition that describes the transition to take with local status.</returns>
        internal static ISTransferStatusTransition FindStatusTransition(ISTransferStatusTransition[] aStatus,
            Byte nOtherSiteStatus, Byte? nFromStatus )
        {
            // Stays null when no row matches, and callers then leave the local status unchanged.
            ISTransferStatusTransition status = null;
            
            // Rows are scanned in table order and the first match wins, so where two rows share an
            // other-site status, the one listed first takes priority.
            for (int ids = 0 ; ids < aStatus.GetLength(0);ids++)
            {
                // Only rows for the other site's reported status are considered; every other row
                // is skipped.
                if ((Byte)aStatus[ids].OtherSiteStatus == nOtherSiteStatus)
                {
                    // A null FromStatus in a row acts as a wildcard that matches any current local
                    // status, including null.
                    if (aStatus[ids].FromStatus != null)
                    {
                        // A row with a FromStatus must equal the current status exactly; when
                        // nFromStatus is null, the lifted comparison is true and the row is
                        // skipped, so a null local status can only hit wildcard rows.
                        if ((Byte)aStatus[ids].FromStatus != nFromStatus)
                            continue;
                    }

                    status = aStatus[ids];
                    break;
                }
            }
            return status;
        }

        /// <summary>
        /// Update the SiteTransfers table.
        /// </summary>
        /// <param name="context">Context in which to perform the transaction</param>
        /// <param name="pT">The corresponding transfer</param>
        /// <param name="nFlags">Special processing flags</param>
        /// <returns>Updated or inserted SiteTransfer</returns>
        internal static SiteTransfers UpdateSiteTransfer(TransactionContext context, Transfers pT,
            SiteTransferFlags nFlags)
        {
            SiteTransfers pST;

            // A null or zero SiteTransferNo means the transfer is purely local, so null is
            // returned before any context is enlisted or record fetched.
            if ((pT.SiteTransferNo ?? 0) == 0)
                return null;        // Not a site transfer

            // The shared record lives in the WH database, so the context is enlisted there to keep
            // this write in the caller's transaction.
            if (context.DatabaseKey != SchemaCategory.WH.ToString())
                context = TransactionContext.Enlist(SchemaCategory.WH.ToString(), context);

            // Comparing this number with the record's ToSiteNo below decides which half of the
            // shared record this site owns.
            int nSiteNo = SiteProfile.GetCurrentSiteNo();

            pST = SiteTransfers.Get(pT.SiteTransferNo);
            DateTime syncTime = DateTimeHelper.Now;

            // Every non-delete call stamps the transfer and raises both generations to max+1. For
            // example, shared 4 and local 6 both become 7, so the other site's merge sees a
            // differing generation and pulls the change.
            if ((nFlags & SiteTransferFlags.UST_DELETE) != SiteTransferFlags.UST_DELETE)
            {
                pT.SiteTransferSyncTime = syncTime;
                IncrementSyncGeneration(pST, pT);

                // A transfer with no batch clears the shared record's batch, so the record cannot
                // keep pointing at a batch the transfer has left.
                if ((pT.SiteTransferBatchID ?? 0) == 0)
                {
                    // Site Transfers remembers underlying batch until all items choose a new batch 
                    // Avoid cases where a moved transfer leaves behind a batch
                    pST.SiteTransferBatchID = null;
                }
            }
            
            // Any site other than the ToSite is treated as the From side.
            if (nSiteNo == pST.ToSiteNo)
            {
                pST.ToSiteSyncTime = syncTime;
                
                // COMPLETE is tested before DELETE, so when both flags are passed the status
                // becomes OFFSITECOMPLETED.
                if ((nFlags & SiteTransferFlags.UST_COMPLETE) == SiteTransferFlags.UST_COMPLETE)
                {
                    pST.ToSiteTransferStatus = (Byte)TransferStatuses.SYSTEM_OFFSITECOMPLETED;
                }
                else if ((nFlags & SiteTransferFlags.UST_DELETE) == SiteTransferFlags.UST_DELETE)
                {
                    pST.ToSiteTransferStatus = (Byte)TransferStatuses.SYSTEM_DELETED;
                    // On the ToSite, a delete bumps only the shared generation by one, which makes
                    // it differ from the local transfer's generation.
                    pST.SyncGeneration = (pST.SyncGeneration ?? 0) + 1;
                }

                else
                    pST.ToSiteTransferStatus = pT.TransferStatus;

                // SPLIT is applied after the status choice whatever it was, copying the transfer's
                // quantity as the actual quantity and bumping the shared generation once more.
                if ((nFlags & SiteTransferFlags.UST_SPLIT) == SiteTransferFlags.UST_SPLIT)
                {
                    pST.QtyActual = pT.Quantity;
                    pST.SyncGeneration = (pST.SyncGeneration ?? 0) + 1;
                }
            }
            else
            {
                pST.FromSiteSyncTime = syncTime;

                if ((nFlags & SiteTransferFlags.UST_COMPLETE) == SiteTransferFlags.UST_COMPLETE)
                {
                    pST.FromSiteTransferStatus = (Byte)TransferStatuses.SYSTEM_OFFSITECOMPLETED;
                }
                else if ((nFlags & SiteTransferFlags.UST_DELETE) == SiteTransferFlags.UST_DELETE)
                {
                    pST.FromSiteTransferStatus = (Byte)TransferStatuses.SYSTEM_DELETED;
                    IncrementSyncGeneration(pST, pT);
                }
                else
                {
                    // Modified from current to add, then allow change of date initiated once
                    if (pT.TransferStatus == (Byte)TransferStatuses.SYSTEM_SHIPPING || 
                            pT.TransferStatus == (Byte)TransferStatuses.SYSTEM_PENDING)
                    {
                        // This compares with the previous From status before the assignment below
                        // overwrites it, so DateInitiated resets only when the status first moves
                        // into SHIPPING or PENDING, not on repeat updates.
                        if ((Byte?)pST.FromSiteTransferStatus != pT.TransferStatus)
                            pST.DateInitiated = syncTime;
                    }
                    // On the From side, the transfer's quantity always replaces the actual
                    // quantity unless the call is a delete or complete.
                    pST.QtyActual = pT.Quantity;

                    pST.FromSiteTransferStatus = pT.TransferStatus;
                    pST.SerialID = pT.SerialId;  // Update serial
                }
            }

            // Dirty function marks LastModifiedTime field dirty even if
            // no changes have been made.  Could conceivably generate
            // an infinite loop in which LMT is always changing and
            // changing... so only mark it dirty if it's really dirty.
            if (pST.IsDirty)
                pST.LastModifiedTime = syncTime;

            // Saved through the WH-enlisted context, so the write commits or rolls back with the
            // caller's transaction.
            pST.Update(context);

            return pST;
        }

        /// <summary>
        /// Force or bump the sync generation count for comparison in MergeEngine.
        /// </summary>
        /// <param name="pST">The site transfers</param>
        /// <param name="pT">And the corresponding transfers.</param>
        public static void IncrementSyncGeneration(SiteTransfers pST, Transfers pT)
        {
            // Choose the larger, and then bump
            pT.SyncGeneration = pST.SyncGeneration = Math.Max(pST.SyncGeneration ?? 0, pT.SyncGeneration ?? 0) + 1;
        }

        /// <summary>
        /// Update a local transfer from a site transfer
        /// </summary>
        /// <param name="context">Context used for any updates, including LOT method calls</param>
        /// <param name="pST">Site Transfer used for updates</param>
        /// <param name="pT">The local transfer to update</param>
        /// <param name="bUpdate">If true, update the transfer in the db in local transfer.</param>
        /// <returns>0 if not written, 1 if updated, -1 if deleted</returns>
        private static int UpdateLocalTransfer(TransactionContext context, SiteTransfers pST, Transfers pT, bool bUpdate)
        {
            // Decides below whether the local transfer is the To or From end of the shared record.
            long nSiteNo = SiteProfile.GetCurrentSiteNo();
            DateTime syncTime = DateTimeHelper.Now;
            INVENTRY pInventory = null;
            // Stays 0 when bUpdate is false, so the caller can fill a transfer without writing it.
            int nRetVal = 0;

            // Only a brand-new transfer is seeded from the shared record; an existing one keeps
            // its own item, location and type fields.
            if (pT.IsNew)
            {
                pT.SiteTransferNo = pST.SiteTransferNo;
                pT.DateOrdered = pST.DateCreated;

                // If the item exists in local inventory use the local inventory number.  If it doesn't,
                // report the missing item.
                if ((pInventory = INVENTRY.GetFirst("CINo={0}", string.Empty, pST.CINo)) != null)
                {
                    // The shared record names the item only by its CINo, so the local inventory
                    // row supplies this site's item number.
                    pT.ItemNumber = pInventory.ItemNumber;
                }
                else
                {
                    // With no local item, the CINumber is looked up only for the message, with
                    // "<Unknown>" as the fallback. The exception aborts this record, and the merge
                    // engine's handler counts it as an error.
                    string sItemNumber = CommonItem.GetField<String>("CINumber", pST.CINo);
                    if (String.IsNullOrEmpty(sItemNumber))
                        sItemNumber = "<Unknown>";
                    throw new System.InvalidOperationException(
                        String.Format(Properties.Resources.IDS_NOLOCALITEMFORSITETRANSFER,
                        pST.SiteTransferNo, sItemNumber, pST.CINo));
                }

                // Each end fills only its own location: the ToSite gets the destination crib and
                // bin, the From site the source ones.
                if (nSiteNo == pST.ToSiteNo)
                {
                    pT.CribBinTo = pST.ToCribBin;
                    pT.CribTo = (Int16)(pST.ToCrib ?? 0);
                    pT.SiteTransferSyncTime = syncTime;
                }
                else
                {
                    pT.CribBinFrom = pST.FromCribBin;
                    pT.CribFrom = (Int16)(pST.FromCrib ?? 0);
                    // This early value is replaced at the From-side branch below, after the
                    // transfer's sync time has been stamped with syncTime.
                    pST.FromSiteSyncTime = pT.SiteTransferSyncTime;
                }

                pT.Why = "Intersite transfer";
                // DateOrdered was just copied from DateCreated; if that is null, .Value throws and
                // the record is counted as an error.
                pT.TimeOrdered = pT.DateOrdered.Value.ToLongTimeString();
                // A null RecordType falls back to a normal transfer.
                pT.TransferType = (int?)pST.RecordType ?? (int)Transfers.TransferTypes.NormalTransfer;
                pT.ToSiteNo = (Int16)(pST.ToSiteNo ?? 0);
                pT.FromSiteNo = (Int16)(pST.FromSiteNo ?? 0);
                pT.CINo = pST.CINo;
                // A new transfer starts as TRANSFERPENDING, and this value is the current local
                // status passed to FindStatusTransition below.
                pT.TransferStatus = (Byte)TransferStatuses.SYSTEM_TRANSFERPENDING;
            }
            // These three copies happen for new and existing transfers alike. Copying the
            // generation makes the pair compare equal on the next merge unless one side changes
            // again.
            pT.SiteTransferSyncTime = syncTime;
            pT.SyncGeneration = pST.SyncGeneration;
            pT.SiteTransferBatchID = pST.SiteTransferBatchID;

            if (nSiteNo == pST.ToSiteNo)
            {
                // The ToSite maps the From site's status through ToSiteStatusTransition, with a
                // null other-site status treated as 0.
                pST.ToSiteSyncTime = pT.SiteTransferSyncTime;

                // Transition state from remote site with local site status:
                ISTransferStatusTransition pStatus = FindStatusTransition(ToSiteStatusTransition, 
                    pST.FromSiteTransferStatus ?? 0, pT.TransferStatus);
                // When no transition row matches, the local status is kept as is.
                if (pStatus != null)
                    pT.TransferStatus = (Byte)pStatus.ToStatus;

                // The local status, or 0 when null, is written back as this site's half of the
                // shared record.
                pST.ToSiteTransferStatus = pT.TransferStatus ?? 0;
            }
            else
            {
                // The From site maps the To site's status through FromSiteStatusTransition
                // instead.
                pST.FromSiteSyncTime = pT.SiteTransferSyncTime;

                ISTransferStatusTransition pStatus = FindStatusTransition(FromSiteStatusTransition, 
                    pST.ToSiteTransferStatus ?? 0, pT.TransferStatus);
                // A matched row sets the same new status on both the shared record and the local
                // transfer.
                if (pStatus != null)
                {
                    // Update both with new status
                    pST.FromSiteTransferStatus = pT.TransferStatus =
                        (Byte)pStatus.ToStatus;

                    // Special case, mark other site's serial status readable after transfer is posted
                    if (!String.IsNullOrEmpty(pT.SerialId) && (pStatus.Flags & ISTransferTransitionFlags.IST_SETSERIALIDOFFSITE) == ISTransferTransitionFlags.IST_SETSERIALIDOFFSITE)
                    {
                        // Runs only when the transfer has a serial ID and the row carries
                        // IST_SETSERIALIDOFFSITE, setting that serial's status to OUT as a site
                        // transfer.
                        SerialItemManager.StatusSetter.SetStatus(pT.SerialId, GaugeStatuses.OUT, null,
                            -1, null, Transfers.TransferTypes.NormalTransfer, SerialStatusTransitionFlags.TO_SITETRANSFER |
                            SerialStatusTransitionFlags.EXPECT_OUT);
                    }

                    
                    // Rows flagged IST_DELETETRACK remove the tracking crib bin and its item, but
                    // only when a station exists for the transfer's tracking bin.
                    if ((pStatus.Flags & ISTransferTransitionFlags.IST_DELETETRACK) == ISTransferTransitionFlags.IST_DELETETRACK)
                    {
                        STATION station = STATION.Get(pT.TrackingCribBin);
                        if (station != null)
                            TransferRequest.DeleteTrackingBinAndItem(context, station);
                    }
                }

                // No local serial ID, so take the one from the site transfer record
                if (String.IsNullOrEmpty(pT.SerialId))
                    pT.SerialId = pST.SerialID;

                // Written again unconditionally, so the shared record's From status matches the
                // local one even when no row matched.
                pST.FromSiteTransferStatus = pT.TransferStatus ?? 0;
            }

            // The actual quantity wins over the requested quantity once any site has recorded one.
            if (pST.QtyActual != null)
                pT.Quantity = pST.QtyActual;
            else
                pT.Quantity = pST.QtyRequested;

            if (pST.SiteTransferBatchID == null)
                pT.SiteTransferBatchID = null;

            // A status that ended as DELETED removes the local row and returns -1; any other
            // status is saved and returns 1.
            if (bUpdate)
            {
                if (pT.TransferStatus == (Byte)TransferStatuses.SYSTEM_DELETED)
                {
                    Transfers.Delete(context, pT.Counter);
                    nRetVal = -1;
                }
                else
                {
                    pT.Update(context);
                    nRetVal = 1;
                }
            }

            return nRetVal;
        }

        /// <summary>
        /// For site transfers where another user may have created the site transfer, and we have
        /// a local transfer in a sync state, sync up the records.
        /// </summary>
        [Serializable]
        class SynchronizeIntersizeTransfersCommand : TransactionalCommand<SynchronizeIntersizeTransfersCommand, String>
        {
            /// <summary>
            /// Builds a one-sentence summary of the merge counters into the command's result
            /// string.
            /// </summary>
            protected override void Execute(TransactionContext context)
            {
                SiteTransfersMergeEngine pME = new SiteTransfersMergeEngine();

                // The merge uses the contexts the engine opened in its constructor, not the
                // context passed to Execute.
                pME.DoMerge();

                StringBuilder sb = new StringBuilder();

                if (pME.AddCount > 0)
                    sb.AppendFormat("{0} local transfers added, ", pME.AddCount);
                if (pME.UpdateCount > 0)
                    sb.AppendFormat("{0} local transfers updated, ", pME.UpdateCount);
                if (pME.DeleteCount > 0)
                    sb.AppendFormat("{0} local transfers removed, ", pME.DeleteCount);
                if (pME.SiteTransferDeleteCount > 0)
                    sb.AppendFormat("{0} site transfers removed, ", pME.SiteTransferDeleteCount); 
                if (pME.ErrorCount > 0)
                {
                    // When only errors occurred, a lead-in sentence is added so the message does
                    // not start with the error count.
                    if (sb.Length == 0)
                        sb.Append("No site transfers synchronized.  ");
                    sb.AppendFormat("{0} errors occurred - check logs, ", pME.ErrorCount);
                }

                if (sb.Length > 0)
                {
                    // Each part ends with ", ", so the last two characters are swapped for a
                    // period. For example, 2 adds and 1 error give "2 local transfers added, 1
                    // errors occurred - check logs."
                    sb.Remove(sb.Length - 2, 2);
                    sb.Append('.');
                    // The summary is stored in _arg, the command's String result.
                    _arg = sb.ToString();
                }
                else
                    _arg = "No local or site transfer synchronization required.";
            }

            /// <summary>
            /// Walks the shared records as the left list and the local transfers as the right list,
            /// matching them on site transfer number.
            /// </summary>
            class SiteTransfersMergeEngine : SimpleMergeEngine<SiteTransfers, Transfers>
            {
                public SiteTransfersMergeEngine()
                {
                    // Cached once so every item is judged against the same site number.
                    SiteNo = SiteProfile.GetCurrentSiteNo();
                    // Local transfers are written through the Base context, and the WH context is
                    // enlisted into it so shared-record writes join the same transaction.
                    Context = TransactionContext.GetTransactionContext("Base");    // For updating local transfers
                    WHContext = TransactionContext.Enlist("WH", Context);   //  For updating or deleting site transfer records.
                    // Loads shared records where this site is either end; both lists use
                    // SITETRANSFERNO as their ordering argument so the comparer can match them.
                    LeftList = SiteTransfers.GetEditableRootList(
                        "FromSiteNo = {0} or ToSiteNo = {1}", "SITETRANSFERNO", -1, 
                        StatisticsMode.DataPortal, SiteNo, SiteNo);
                    // Only local transfers that belong to a site transfer take part in the merge.
                    RightList = Transfers.GetEditableRootList("SITETRANSFERNO IS NOT NULL", "SITETRANSFERNO");
                    // A null local number compares as 0, although the right-hand query already
                    // excludes null numbers.
                    Comparer = (left, right) => { return left.SiteTransferNo.CompareTo(right.SiteTransferNo ?? 0); };
                }

                private int SiteNo
                {
                    get;
                    set;
                }

                private TransactionContext Context
                {
                    get;
                    set;
                }

                private TransactionContext WHContext
                {
                    get;
                    set;
                }

                /// <summary>
                /// These counters are read by Execute after DoMerge to build the summary.
                /// </summary>
                public int AddCount { get; protected set; }
                public int UpdateCount { get; protected set; }
                public int DeleteCount { get; protected set; }
                public int SiteTransferDeleteCount { get; protected set; }
                public int ErrorCount { get; protected set; }

                /// <summary>
                /// Handles a shared record with no local transfer on this site.
                /// </summary>
                protected override AdvanceFlag UnmatchedLeftItem(SiteTransfers pST)
                {
                    try
                    {
                        int status;
                        // The status checked is this site's own half of the shared record.
                        if (SiteNo == pST.ToSiteNo)
                        {
                            status = pST.ToSiteTransferStatus ?? (Byte)0;
                        }
                        else
                        {
                            status = pST.FromSiteTransferStatus ?? (Byte)0;
                        }

                        // A local transfer is created only if this site's side is not yet
                        // finished, that is, neither OFFSITECOMPLETED nor DELETED.
                        if (status != (Byte)TransferStatuses.SYSTEM_OFFSITECOMPLETED && 
                            status != (Byte)TransferStatuses.SYSTEM_DELETED)
                        {
                            // Create a new transfer and insert
                            Transfers pT = Transfers.Create();

                            // UpdateLocalTransfer changes the shared record's status and sync time
                            // too, so the record is saved to WH right after the local insert.
                            UpdateLocalTransfer(Context, pST, pT, true);
                            pST.Update(WHContext);
                            ++AddCount;
                        }
                        else
                        {
                            // When this side is finished, the shared record is removed only if
                            // both sides are deleted or completed; otherwise it is left for the
                            // other site.
                            if (pST.IsFromSiteStatus(TransferStatuses.SYSTEM_DELETED) ||
                                pST.IsFromSiteStatus(TransferStatuses.SYSTEM_OFFSITECOMPLETED))
                            {
                                if (pST.IsToSiteStatus(TransferStatuses.SYSTEM_DELETED) ||
                                    pST.IsToSiteStatus(TransferStatuses.SYSTEM_OFFSITECOMPLETED))
                                {
                                    SiteTransfers.Delete(WHContext, pST.SiteTransferNo);
                                    ++SiteTransferDeleteCount;
                                }
                            }
                        }
                    }
                    catch( Exception ex )
                    {
                        // Each failure is counted and logged, and the merge continues with the
                        // next record instead of stopping.
                        this.ErrorCount++;
                        EventLog.LogAnEvent("Error synchronizing Site Transfer #{0}: {1}", EventLogTypes.Error,
                            "Inter-Site Transfers", "Site Transfer", pST.SiteTransferNo, ex.Message);

                        StaticLogger<Debug>.LogErrorException(String.Format("Error synchronizing Site Transfer #{0}",
                            pST.SiteTransferNo), ex);
                    }

                    return AdvanceFlag.Left;
                }

                /// <summary>
                /// A local transfer whose number has no shared record involving this site is
                /// deleted through TransferDeleter.
                /// </summary>
                protected override AdvanceFlag UnmatchedRightItem(Transfers pT)
                {
                    try
                    {
                        TransferDeleter.Create(pT.Counter, true, string.Empty).Save();
                        ++DeleteCount;
                    }
                    catch( Exception ex )
                    {
                        this.ErrorCount++;
                        EventLog.LogAnEvent("Error deleting local Transfer #{0}: {1}", EventLogTypes.Error,
                            "Inter-Site Transfers", "Local Transfer", pT.Counter, ex.Message);

                        StaticLogger<Debug>.LogErrorException(String.Format("Error deleting local Transfer #{0}",
                            pT.Counter), ex);
                    }

                    return AdvanceFlag.Right;
                }

                /// <summary>
                /// Handles a matched pair; nothing is written when their sync generations are
                /// equal.
                /// </summary>
                protected override AdvanceFlag MatchedItem(SiteTransfers pST, Transfers pT)
                {
                    try
                    {
                        if ((pT.SyncGeneration ?? 0) != (pST.SyncGeneration ?? 0))
                        {
                            // A -1 result means the new status was DELETED and the local row was
                            // removed, so it counts as a delete, not an update.
                            if (UpdateLocalTransfer(Context, pST, pT, true) < 0)
                                ++DeleteCount;
                            else
                                ++UpdateCount;
                            // After the local update, the shared record is deleted if both ends
                            // are now finished; otherwise its changed fields are saved to WH.
                            if (pST.IsFromSiteStatus(TransferStatuses.SYSTEM_DELETED) ||
                                pST.IsFromSiteStatus(TransferStatuses.SYSTEM_OFFSITECOMPLETED))
                            {
                                if (pST.IsToSiteStatus(TransferStatuses.SYSTEM_DELETED) ||
                                    pST.IsToSiteStatus(TransferStatuses.SYSTEM_OFFSITECOMPLETED))
                                {
                                    SiteTransfers.Delete(WHContext, pST.SiteTransferNo);
                                }
                                else
                                    pST.Update(WHContext);
                            }
                            else
                                pST.Update(WHContext);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.ErrorCount++;
                        EventLog.LogAnEvent("Error synchronizing Site Transfer #{0}, Local Transfer #{1}: {2}", 
                            EventLogTypes.Error, "Inter-Site Transfers", "Site Transfer", 
                            pST.SiteTransferNo, pT.Counter, ex.Message);

                        StaticLogger<Debug>.LogErrorException(
                            String.Format("Error synchronizing Site Transfer #{0}, Local Transfer #{1}",
                            pST.SiteTransferNo, pT.Counter), ex);
                    }

                    // Both lists advance past the matched number whether or not an error was
                    // caught.
                    return AdvanceFlag.Both;
                }
            }
        }

        /// <summary>
        /// Perform any site transfer synchronization.
        /// </summary>
        public static String SynchronizeIntersiteTransfers()
        {
            // Runs the merge command with an empty argument and returns its summary sentence.
            return SynchronizeIntersizeTransfersCommand.Execute(string.Empty);
        }
    }
}
