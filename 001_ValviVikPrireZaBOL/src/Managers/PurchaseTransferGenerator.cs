/*
 * Runs automatic stock transfers for a purchaser's open order lines. AutoTransfers builds a
 * generator, sets Purchaser and AllTransfers, and saves it, and the Update override then hands the
 * purchaser to GenerateTransfers. GenerateTransfers walks every vendor's order lines and fetches
 * the pending order for each eligible line. It asks TransferManager to allocate that order, and
 * uses the result code to retag the pending order, flag the line as processed and bump
 * OffSiteCount or TransferCount. The two counters are plain properties on the generator, so
 * callers read them from the object Save returns.
 */
using System;
using System.Linq;
using System.IO;
using ValviVik.PrireZa.Data.Util;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using System.Reflection;
using ValviVik.PrireZa.BOL.Properties;
using static ValviVik.PrireZa.Data.Transfers;
using ValviVik.PrireZa.BOL.Managers;
namespace ValviVik.PrireZa.BOL.Managers
{
    //Generates transfers from a list of AVendors.
    [Serializable]
    public class PurchaseTransferGenerator : TransactionableObject<PurchaseTransferGenerator>
    {
        /// <summary>
        /// Purchaser must be set here because Update passes it straight to GenerateTransfers, and
        /// the loop dereferences its AVendorList.
        /// </summary>
        public static PurchaseTransferGenerator AutoTransfers(Purchaser purchaser, bool bAllTransfers)
        {
            PurchaseTransferGenerator newTransfer = PurchaseTransferGenerator.Create();
            newTransfer.Purchaser = purchaser;
            newTransfer.AllTransfers = bAllTransfers;
            return newTransfer.Save();
        }
        private static PropertyInfo<Purchaser> PurchaserProperty = RegisterProperty<Purchaser>(new PropertyInfo<Purchaser>("Purchaser"));
        public Purchaser Purchaser
        {
            get
            {
                return GetProperty<Purchaser>(PurchaserProperty);
            }
            internal set
            {
                SetProperty<Purchaser>(PurchaserProperty, value);
            }
        }
        internal void GenerateTransfers(TransactionContext context, Purchaser aPurchaser)
        {
            foreach (AVendor av in aPurchaser.AVendorList)
            {
                foreach (EachOrderData eod in av.EachOrderList)
                {
                    // Skipped lines are already processed, have a null, zero or negative order
                    // quantity, or are request-type lines; nothing is allocated or counted for
                    // them.
                    if (eod.State == eodState.Processed || ( eod.OrderQuantity == null || eod.OrderQuantity <= 0) || eod.PendingOrderType == (int)PoType.Types.Request)
                        continue;
                    // get pending order here...
                    PendingOrder pendingOrder = PendingOrder.Get(eod.ID);
                    // In AllTransfers mode a pending order with no CribBin is also skipped, so the
                    // allocation call never gets an empty bin in that mode.
                    if (pendingOrder == null || (AllTransfers && string.IsNullOrEmpty(pendingOrder.CribBin)))
                    {
                        // nothing to do...
                        continue;
                    }
                    // With AllTransfers the quantity falls through Quantity, SuggestedQuantity,
                    // NeedQuantity, then 0. For example, Quantity null, SuggestedQuantity 8 and
                    // NeedQuantity 5 give 8. Otherwise only NeedQuantity counts, which gives 5.
                    int fromQuantity = (AllTransfers) ? (int)(pendingOrder.Quantity ?? pendingOrder.SuggestedQuantity ?? pendingOrder.NeedQuantity ?? 0) : (int)(pendingOrder.NeedQuantity ?? 0);
                    int returnValue = TransferManager.AllocatePendingOrder(context, pendingOrder.CribBin, TransferTypes.StandardTransfer,
                        fromQuantity, (int)(pendingOrder.MinOrderQuantity ?? 0), pendingOrder.Id, 0, AllTransfers);
                    // A result of 12 sets type 3 on both the pending order and the line and counts
                    // toward OffSiteCount. Any other non-zero result sets type 5 on the pending
                    // order only and counts a transfer. A zero result leaves the line unflagged,
                    // so a later run can try it again.
                    if (returnValue == 12)
                    {
                        pendingOrder.PendingOrderType = 3;
                        pendingOrder.Update(context);
                        eod.PendingOrderType = 3;
                        // The Processed flag is ORed in so that the first check in this loop skips
                        // the line on any later pass.
                        eod.State |= eodState.Processed;
                        OffSiteCount += 1;
                    }
                    else if (returnValue != 0)
                    {
                        // update the pending order for surplus...
                        pendingOrder.PendingOrderType = 5;
                        pendingOrder.Update(context);
                        eod.State |= eodState.Processed;
                        TransferCount += 1 ;
                    }
                }
            }
        }
        private static PropertyInfo<bool> AllTransfersProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AllTransfers"));
        public bool AllTransfers
        {
            get
            {
                // The global Purchasing/TransferSurplus setting is only a default, loaded the
                // first time the field is read and has never been set. A value assigned through
                // the setter, as AutoTransfers does, takes precedence.
                if (!FieldManager.FieldExists(AllTransfersProperty))
                    LoadProperty(AllTransfersProperty, GlobalSettingsCache.Get("Purchasing", "TransferSurplus", false));
                return GetProperty(AllTransfersProperty);
            }
            set
            {
                SetProperty(AllTransfersProperty, value);
            }
        }
        private static PropertyInfo<int> OffSiteCountProperty = RegisterProperty<int>(new PropertyInfo<int>("OffSiteCount"));
        public int OffSiteCount
        {
            get
            {
                return GetProperty(OffSiteCountProperty);
            }
            set
            {
                SetProperty(OffSiteCountProperty, value);
            }
        }
        private static PropertyInfo<int> TransferCountProperty = RegisterProperty<int>(new PropertyInfo<int>("TransferCount"));
        public int TransferCount
        {
            get
            {
                return GetProperty(TransferCountProperty);
            }
            set
            {
                SetProperty(TransferCountProperty, value);
            }
        }
        public override void Update(Csla.WORMapper.TransactionContext context)
        {
            GenerateTransfers(context, Purchaser);
        }
    }
}
