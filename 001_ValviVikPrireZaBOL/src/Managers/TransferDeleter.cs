/*
 * Deletes a transfer inside a caller-supplied transaction once two validation rules pass: a reason
 * code must be present when the setting requires one, and the transfer request must allow
 * deletion. The factory methods turn a transfer id or a Transfers record into a TransferRequest,
 * store the options and run the rules; Update then does the deleting. Update marks the linked site
 * transfer as deleted, can write a history record carrying the reason code, and removes the
 * transfer and its temporary item and tracking bin. It then queues bin recalculations, and
 * reallocates, completes or deletes the pending order according to transfer type and current site.
 */
using System;
using Csla;
using Csla.Serialization;
using System.Xml.Serialization;
using Csla.WORMapper;
using Csla.Core;
using Csla.Validation;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Business object that deletes one transfer. Build it only through Create, check IsValid, then
    /// call Update with a TransactionContext.
    /// </summary>
    [Serializable]
    public class TransferDeleter : TransactionableObject<TransferDeleter>
    {
        #region Factory Methods
        /// <summary>
        /// Protected so that callers must go through Create, which also runs the validation rules.
        /// </summary>
        protected TransferDeleter()
        {
            // Turns off the inherited IEditableObject handling, so begin, cancel and apply edit
            // calls from data binding have no effect on this object.
            DisableIEditableObject = true;
        }

        /// <summary>
        /// Loads the transfer by id. If Transfers.Get returns null, the overload below throws
        /// ArgumentException.
        /// </summary>
        public static TransferDeleter Create(int TransferId, bool bDontReallocate, string ReasonCode)
        {
            return Create( Transfers.Get(TransferId), bDontReallocate, ReasonCode);
        }

        /// <summary>
        /// Wraps an already loaded Transfers record in a TransferRequest with no flags. A null
        /// record is rejected with an ArgumentException carrying no message.
        /// </summary>
        internal static TransferDeleter Create(Transfers t, bool bDontReallocate, string ReasonCode)
        {
            if( t != null)
            {
                return Create(TransferRequest.Create(t, TransferFlags.Null), bDontReallocate, ReasonCode);
            } else
            {
                throw new System.ArgumentException();
            }
        }

        /// <summary>
        /// The request is stored as given; a null request passes TransferStateAllowsDeletion, but
        /// Update dereferences it.
        /// </summary>
        public static TransferDeleter Create(TransferRequest p, bool bDontReallocate, string ReasonCode)
        {
            TransferDeleter t = new TransferDeleter();
            t.TransferRequest = p;
            t.DontReallocate = bDontReallocate;
            t.ReasonCode = ReasonCode;
            // Runs every rule once, so broken rules and IsValid are already correct when the
            // caller first sees the object.
            t.ValidationRules.CheckRules();
            return t;
        }       
        #endregion

        #region Business Rules

        /// <summary>
        /// Add business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Each rule is tied to a property, so it is checked again whenever that property
            // changes through SetProperty.
            ValidationRules.AddRule<TransferDeleter>(ReasonCodeRequired, ReasonCodeProperty);
            ValidationRules.AddRule<TransferDeleter>(TransferStateAllowsDeletion, TransferRequestProperty);
        }

        /// <summary>
        /// Fails only when all three conditions hold: the reason code is null or empty, the
        /// application role is not CMServer, and the ReasonCode_DLTFR option in the Options group
        /// of GlobalSettingsCache is true.
        /// </summary>
        protected static bool ReasonCodeRequired(TransferDeleter target, RuleArgs e)
        {
            bool passed = true;
            if ( string.IsNullOrEmpty( target.ReasonCode ) &&
                ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer &&
                ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ReasonCode_DLTFR", false))
            {
                e.Description = Resources.IDS_REASONCODEREQUIRED;
                passed = false;
            }

            return passed;
        }
        
        /// <summary>
        /// A null TransferRequest passes. Otherwise TransferRequest.CanDelete decides, and its
        /// reason text becomes the broken rule's description.
        /// </summary>
        protected static bool TransferStateAllowsDeletion(TransferDeleter target, RuleArgs e)
        {
            bool passed = true;
            string reason;
            if( target.TransferRequest != null )
            {
                if( target.TransferRequest.CanDelete( out reason ) == false )
                {
                    e.Description = reason;
                    passed = false;
                }
            }

            return passed;
        }

        /// <summary>
        /// Property: IsValid
        /// </summary>
        /// <value>true if this transfer may be deleted, otherwise false.</value>
        public override bool IsValid
        {
            // Uses IsSelfValid, so only this object's own two rules count and the validity of any
            // child objects is ignored.
            get
            {
                return this.IsSelfValid;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Static registrations that back the four properties below through the field manager.
        /// </summary>
        private static PropertyInfo<TransferRequest> TransferRequestProperty = RegisterProperty<TransferRequest>(new PropertyInfo<TransferRequest>("TransferRequest"));
        private static PropertyInfo<bool> DontReallocateProperty = RegisterProperty<bool>(new PropertyInfo<bool>("DontReallocate"));
        private static PropertyInfo<string> ReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("ReasonCode"));
        /// <summary>
        /// Filled on first read of TransferManager if no value was set earlier.
        /// </summary>
        private static PropertyInfo<TransferManager> TransferManagerProperty = RegisterProperty<TransferManager>(new PropertyInfo<TransferManager>("TransferManager"));

        /// <summary>
        /// Propery:   Request
        /// </summary>
        /// <remarks>
        /// Description: TransferRequest that includes pertinent info for deleting.
        /// </remarks>
        public TransferRequest TransferRequest
        {
            get
            {
                return GetProperty<TransferRequest>(TransferRequestProperty);
            }
            set
            {
                SetProperty<TransferRequest>(TransferRequestProperty, value);
            }
        }
        /// <summary>
        /// Propery:   DontReallocate
        /// </summary>
        /// <remarks>
        /// Description: true if the pending order must not be reallocated
        /// </remarks>
        public bool DontReallocate
        {
            get
            {
                return GetProperty<bool>(DontReallocateProperty);
            }
            set
            {
                SetProperty<bool>(DontReallocateProperty, value);
            }
        }

        /// <summary>
        /// Propery:   ReasonCode
        /// </summary>
        /// <remarks>
        /// Description: ReasonCode for transfer deletions
        /// </remarks>
        public string ReasonCode
        {
            get
            {
                return GetProperty<string>(ReasonCodeProperty);
            }
            set
            {
                SetProperty<string>(ReasonCodeProperty, value);
            }
        }

        public TransferManager TransferManager
        {
            get
            {
                // LoadProperty stores the newly created manager without marking the object dirty
                // or running rules, so reading this property does not change the object's state.
                if( !FieldManager.FieldExists( TransferManagerProperty ) )
                {
                    LoadProperty<TransferManager>( TransferManagerProperty, BOL.Managers.TransferManager.Create() );
                }

                return GetProperty< TransferManager >( TransferManagerProperty );
            }
            set
            {                                
                SetProperty< TransferManager >( TransferManagerProperty, value );
            }            
        }
        #endregion

        /// <summary>
        /// Writes a history record with type DLTFR for the deleted transfer, then a detail record
        /// holding ReasonCode and the request's Why text. Update calls it only when ReasonCode is
        /// not empty.
        /// </summary>
        private void RecordDeleteReasonCode( TransactionContext context )
        {
            TRANS t = TRANS.Create("DLTFR", DateTimeHelper.CurrentTime);
            STATION s = null;

            t.Item = TransferRequest.ItemNumber;
            t.OtherCribBin = TransferRequest.CribBinTo;
            t.Quantity = TransferRequest.Quantity;
            // With a source bin whose station exists, the record takes that bin, crib and the
            // station's bin quantity. With no source bin it takes the current crib number. If a
            // source bin is named but STATION.Get returns null, CribBin and Crib stay unset.
            if( !string.IsNullOrEmpty( TransferRequest.CribBinFrom ) )
            {
                s = STATION.Get(TransferRequest.CribBinFrom);
                if( s != null )
                {
                    t.CribBin = TransferRequest.CribBinFrom;
                    t.Crib = (short)TransferRequest.CribFrom;
                    t.Binqty = s.BinQuantity;
                }
            } else
            {
                t.Crib = (short)Crib.CurrentCribNo;
            }
            t.Employee = EMPLOYEE.GetCurrentUserId();
            t.SubType = ( int? ) TransferRequest.TransferType;
            t.SerialID = TransferRequest.SerialId;
            t.OldItem = TransferRequest.OriginalItemNumber;
            t.LotNo = TransferRequest.LotNo;
            // Unit cost wins when nonzero; for example quantity 5 at unit cost 2.50 gives cost
            // 12.50. With unit cost 0, the source station's IssuePrice is used. If there is no
            // station either, Cost is never assigned.
            if( TransferRequest.UnitCost != 0 )
            {
                t.Cost = TransferRequest.Quantity * TransferRequest.UnitCost;
            } else if( s != null )
            {
                decimal cost =  s.IssuePrice;
                t.Cost = TransferRequest.Quantity * cost;
            }
            t.UsageCribBin = TransferRequest.UsageCribBin;
            t.UsageItemNumber = TransferRequest.UsageItemNumber;
            t.UsageType = ( byte ) TransferRequest.UsageType;
            // Stores the transfer's Counter, the key that Update passes to Transfers.Delete, as
            // text.
            t.RelatedKey = TransferRequest.Counter.ToString();
            // The history record is saved before its detail record, because
            // TRANSDETAIL.CreateAndSave is given this record.
            t.Update( context );
            TRANSDETAIL.CreateAndSave(context, t, ReasonCode, TransferRequest.Why);
        }

        /// <summary>
        /// Runs the steps in a fixed order: notify the site transfer, record the reason, delete the
        /// transfer and its dependent rows, queue bin updates, handle the pending order by transfer
        /// type, then flag the kit.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            // Read once, then compared with the transfer's ToSiteNo and FromSiteNo in the
            // intersite and marketplace branches.
            int siteNo = SiteProfile.GetCurrentSiteNo();
            TransferRequest t = this.TransferRequest;
            NotifySiteTransferOfDeletion(transaction, t.SiteTransferNo);

            // The history record is built from the request held in memory, so it keeps the
            // transfer's values even though the row is deleted next.
            if( !string.IsNullOrEmpty( ReasonCode ) )
            {
                RecordDeleteReasonCode( transaction );
            }

            Transfers.Delete(transaction, t.Counter );

            // A temporary-item transfer also owns its inventory item, which is deleted with it.
            if( t.IsTemporaryItemTransfer() )
            {
                INVENTRY.Delete( transaction, t.ItemNumber );
            }
            if( !string.IsNullOrEmpty( t.TrackingCribBin ) )
            {
                STATION.Delete(transaction, t.TrackingCribBin );
            }

            // The source bin is queued for recalculation only when the transfer status is None or
            // the source bin is also the tracking bin, which was just deleted. The flag asks the
            // recalculation to leave the total quantity unchanged.
            if( !string.IsNullOrEmpty( t.CribBinFrom ) && (t.TransferStatus == PrireZa.Data.TransferStatuses.None || t.CribBinFrom == t.TrackingCribBin) )
            {
                STATION.DelayedUpdateBin(t.CribBinFrom, DelayedUpdateFlags._DONT_ADJUST_TOTAL_QUANTITY);
            }

            if( t.TransferType == Transfers.TransferTypes.PickList || t.TransferType == Transfers.TransferTypes.PickToCrib )
            {
                // Starts at -1, so in the DontReallocate path neither the status 12 branch nor the
                // status 0 branch below runs.
                int status = -1;

                // Don't reallocate pending order if deleting for manual transfer
                if( this.DontReallocate )
                {
                    if( t.PendingOrderID != 0 )
                    {
                        PendingOrder.Delete( transaction, t.PendingOrderID );
                    }
                    
                    if(!string.IsNullOrEmpty( t.CribBinTo ))
                    {
                        STATION.DelayedUpdateBin( t.CribBinTo, DelayedUpdateFlags._DONT_ADJUST_TOTAL_QUANTITY );
                    }
                } else
                {
                    // Passes the transfer quantity as both quantity arguments. The returned status
                    // decides whether the pending order is then marked Partial or Completed.
                    status = TransferManager.AllocatePendingOrder(transaction, t.CribBinTo, t.TransferType, t.Quantity, t.Quantity, t.PendingOrderID, t.SaveForceOrder, true );
                }

                // re-queue the picking order since we decremented it when the transfer was copied
                if( status == 12 )
                {
                    if( t.PendingOrderID != 0 )
                    {
                        PendingOrder.SetPendingOrderType( transaction, t.PendingOrderID, PendingOrderType.Types.Partial );
                    }
                } else if( status == 0 )
                {
                    // For an intersite transfer, the pending order is marked Completed only when
                    // the current site is the destination site.
                    if( t.IsIntersiteTransfer() == false || siteNo == t.ToSiteNo )
                    {
                        if( t.PendingOrderID != 0 )
                        {
                            PendingOrder.SetPendingOrderType( transaction, t.PendingOrderID, PendingOrderType.Types.Completed );
                        }
                    }                    
                }

                // Pick transfers are logged under the Transactions event type; every other branch
                // logs under Storage.
                EventLog.LogAnEvent("{0} {1} From {2} to {3}", EventLogTypes.Transactions, "Delete Transfer", t.GetEventLogKey(), t.Quantity, t.ItemNumber, t.CribBinFrom, t.CribBinTo );                
            } else if( t.TransferType == Transfers.TransferTypes.StorageMoveIn || t.TransferType == Transfers.TransferTypes.StorageMoveOut )
            {
                // Storage moves always delete their pending order, whatever DontReallocate is set
                // to.
                if( t.PendingOrderID != 0 )
                {
                    PendingOrder.Delete( transaction, t.PendingOrderID );
                }

                if( !String.IsNullOrEmpty(t.CribBinTo) )
                {
                    STATION.DelayedUpdateBin( t.CribBinTo, DelayedUpdateFlags._DONT_ADJUST_TOTAL_QUANTITY );
                }

                EventLog.LogAnEvent("{0} {1} From {2} to {3}", EventLogTypes.Storage, "Delete Transfer", t.GetEventLogKey(), t.Quantity, t.ItemNumber, t.CribBinFrom, t.CribBinTo );
            } else if( t.TransferType == Transfers.TransferTypes.MarketplaceTransferOut )
            {
                // At the source site the deletion is only logged. At the destination site the
                // pending order is also marked Completed. At any other site neither happens, but
                // the destination bin is still queued in every case.
                if( siteNo == t.FromSiteNo )
                {
                    EventLog.LogAnEvent("{0} {1} From {2} to {3} at Site {4}", EventLogTypes.Storage, "Delete Transfer", t.GetEventLogKey(), t.Quantity, t.ItemNumber, t.CribBinFrom, t.CribBinTo, t.ToSiteNo );
                }
                else if( siteNo == t.ToSiteNo )
                {
                    if( t.PendingOrderID != 0 )
                    {
                        PendingOrder.SetPendingOrderType( transaction, t.PendingOrderID, PendingOrderType.Types.Completed );
                    }
                    EventLog.LogAnEvent("{0} {1} From {2} at Site {3} to {4}", EventLogTypes.Storage, "Delete Transfer", t.GetEventLogKey(), t.Quantity, t.ItemNumber, t.CribBinFrom, t.FromSiteNo, t.CribBinTo );
                }

                if(!string.IsNullOrEmpty( t.CribBinTo ))
                {
                    STATION.DelayedUpdateBin( t.CribBinTo, DelayedUpdateFlags._DONT_ADJUST_TOTAL_QUANTITY );
                }
            } else
            {
                // Every other transfer type is logged, its pending order deleted if one exists,
                // and its destination bin queued for recalculation.
                EventLog.LogAnEvent("{0} {1} From {2} to {3}", EventLogTypes.Storage, "Delete Transfer", t.GetEventLogKey(), t.Quantity, t.ItemNumber, t.CribBinFrom, t.CribBinTo );

                if( t.PendingOrderID != 0 )
                {
                    PendingOrder.Delete( transaction, t.PendingOrderID );
                }

                if(!string.IsNullOrEmpty( t.CribBinTo ))
                {
                    STATION.DelayedUpdateBin( t.CribBinTo, DelayedUpdateFlags._DONT_ADJUST_TOTAL_QUANTITY );
                }
            }

            // This will set the assembly status for a kit to verify required.  Following a deletion, the kit must be
            // verified since only the PrireZa server can update a kit's contents item by item. 
            SerialItemManager.SerialItemManager.SetSerialIDAssemblyStatus( transaction, t.KitSerialId, KitManager.AssemblyStatus.VerifyRequired );            
        }

        /// <summary>
        /// Marks the linked site transfer as deleted for the side matching the current site, and
        /// increments its sync generation. A SiteTransferNo of 0 means there is no link, and
        /// nothing is done.
        /// </summary>
        public static void NotifySiteTransferOfDeletion(TransactionContext context, int SiteTransferNo)
        {
            if( SiteTransferNo == 0)
            {
                return;
            }

            // Any other database key is enlisted into a WH transaction. Only the local parameter
            // is replaced, so the caller's own context is not changed.
            if (context.DatabaseKey != "WH" )
            {
                context = TransactionContext.Enlist("WH", context);
            }

            // Notify SiteTransfer that tranfer has been deleted so sites will be unlinked.
            SiteTransfers st = SiteTransfers.Get(SiteTransferNo);
            int siteNo = SiteProfile.GetCurrentSiteNo();
            // If SiteTransfers.Get finds no record, nothing is updated and no error is raised.
            if ( st != null)
            {
                DateTime now = DateTimeHelper.CurrentTime;
                
                // The current site updates the destination side only when it equals ToSiteNo. Any
                // other site, including one that is neither source nor destination, updates the
                // source side.
                if (siteNo == st.ToSiteNo )
                {
                    st.ToSiteSyncTime = now;
                    st.ToSiteTransferStatus = (byte)PrireZa.Data.TransferStatuses.DELETED;
                } else
                {
                    st.FromSiteSyncTime = now;
                    st.FromSiteTransferStatus = (byte)PrireZa.Data.TransferStatuses.DELETED;
                }

                // A null generation becomes 1, and a generation of 4 becomes 5, so the change is
                // counted as a new sync generation.
                st.SyncGeneration = (st.SyncGeneration ?? 0) + 1;

                st.Update(context);
            }
        }
    }
}
