using System;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class POManager
    {
        public enum AltReceiveOption : int
        {
            AllCribs = 0,
            Area = 1,
            Off = 2,
            /// <summary>
            /// Receiving to an alternate bin is on in every crib: the same as AllCribs.
            /// </summary>
            On = AllCribs,
        }

        public static AltReceiveOption AltBinReceiveOption
        {
            get
            {
                // The stored setting is an int; AllCribs is the default when nothing is
                // configured.
                int nAltReceiveOption = GlobalSettingsCache.Get("Purchasing", "ReceiveToAltLocationOption", (int)POManager.AltReceiveOption.AllCribs);
                // Any stored number outside 0 to 2 turns the option Off rather than failing the
                // cast.
                if (!Enum.IsDefined(typeof(AltReceiveOption), nAltReceiveOption))
                {
                    return AltReceiveOption.Off;
                }

                return (AltReceiveOption)nAltReceiveOption;
            }
        }

        #region Purchase order status
        /// <summary>
        /// Check purchase order status
        /// </summary>
        /// <param name="context"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static POStatuses CheckPOStatus(TransactionContext context, PO r)
        {
            return r.CheckPOStatus(context);
        }

        /// <summary>
        /// Check purchase order status
        /// </summary>
        /// <param name="context"></param>
        /// <param name="PONumber"></param>
        /// <returns></returns>
        public static POStatuses CheckPOStatus(TransactionContext context, int PONumber)
        {
            PO po = context.GetObject<PO>(PONumber);
            POStatuses status = POManager.CheckPOStatus(context, po);
            // Saving here is what releases the lock taken by GetObject, so this runs even when the
            // status check changed nothing.
            po.Update(context); //Already locked, this will update it to not locked and save
            return status;
        }

        /// <summary>
        /// Gets PO statics.  Returns the number of line items received, and the total number of line items.  Does
        /// not account for partial receiving (would need to be split into received, canceled, and open)
        /// </summary>
        /// <param name="r">PO</param>
        /// <param name="nReceived">Line items received (status complete)</param>
        /// <param name="nTotal">Line items total (lines array count)</param>
        public static void GetPOStatistics(PO r, out int nReceived,  out int nTotal)
        {
            // Received lines are those with status complete; partly received lines are not counted
            // as received.
            nReceived = r.GetReceivedCount();
            nTotal = r.GetTotalCount();
        }
        #endregion

        #region Printing
        /// <summary>
        /// Increments the print count of the PO, for tracking
        /// </summary>
        /// <param name="aPO">PO</param>
        public static void IncrementPrintCount(PO aPO)
        {
            POIncrementCommand.Execute(aPO);
        }

        /// <summary>
        /// Using PONumber instead of the object, so immediately after creating a PO, the
        /// object can get stuck in some weird state and receiving has issues finding the
        /// updated object again.
        /// 
        /// Load the PO object again, and then do the update
        /// </summary>
        /// <param name="poNumber"></param>
        public static void IncrementPrintCount(int poNumber)
        {
            PO po = PO.Get(poNumber);
            // An unknown PO number is ignored, so nothing is counted and no error is raised.
            if (po != null)
            {
                POManager.IncrementPrintCount(po);
            }
        }

        [Serializable]
        private class POIncrementCommand : TransactionalCommand<POIncrementCommand, PO>
        {
            protected override void Execute(TransactionContext context)
            {
                // A null print count counts as zero, so the first print stores 1; the value is
                // cast back to short after the addition.
                _arg.PrintCount = (short)((_arg.PrintCount == null ? (short)0 : _arg.PrintCount.GetValueOrDefault()) + 1);

                // Changes to PO printing to mark a PO status to 'Ordered' if printed with 'On Request' status assigned.
                // Based on a setting 'SetPOToOrderedWhenPrinted' (Site Configurations>Purchasing tab in edit configurations window).
                if (_arg.IsPOStatus(POStatuses.OnRequest) 
                    && GlobalSettingsCache.Get("Purchasing", "SetPOToOrderedWhenPrinted", true))
                {
                    // Runs inside the same transaction as the count change, so the status change
                    // and the new count are saved together by the update below; SetStatus throws
                    // if the transition is not allowed, and then neither is kept.
                    POManager.SetStatus(context, _arg, POStatuses.Ordered, POStatusTransitionFlags.None);
                }

                _arg.Update(context);
            }
        }
        #endregion

        #region Status Functions

        /// <summary>
        /// Sets the status of the PO
        /// </summary>
        /// <param name="context">Transaction context.</param>
        /// <param name="r">PO</param>
        /// <param name="status">New status</param>
        /// <param name="nFlags">flags</param>
        /// <returns>True if transition succeeded, false otherwise</returns>
        /// <exception cref="WxException">If transition failed for some reason.</exception>
        public static bool SetStatus(TransactionContext context, PO r, POStatuses status, POStatusTransitionFlags nFlags)
        {
            bool bSaveNeeded = false;
            // Asking for the status the PO already has is a no-op that returns false and does not
            // save or throw.
            if (!r.IsPOStatus(status))
            {
                string sError;
                if (r.CanChangeToStatus(status, nFlags, out sError))
                {
                    //Note... We do not have the appropriate information at this time,
                    //so we delay in setting, to allow missing information to be filled
                    //in later.
                    if (string.IsNullOrEmpty(r.POApproverID))
                    {
                        if (status == POStatuses.OnRequest || status == POStatuses.Ordered)
                        {
                            r.POApproverID = EMPLOYEE.GetCurrentUserId();
                        }
                    }

                    // The status is stored as a byte, so every POStatuses value must fit in 0 to
                    // 255.
                    r.POStatusNo = (byte)status;
                    r.POStatusDate = DateTimeHelper.Now;
                    // The PO is saved before the EDI mark, so the upload is queued only for a
                    // status that was written.
                    r.Update(context);

                    // Only purchase-type POs moving to NEW_STATUS are queued for upload, and only
                    // while the Prophet 21 interface option is on; the option defaults to off.
                    if (GlobalSettingsCache.Get<bool>("Options", "EnableProphet21Interface", false)
                        && r.IsPOType(PoType.Types.PURCHASE)
                        && status == POStatuses.NEW_STATUS)
                    {
                        VENDOR v = VENDOR.Get(r.Vendor);  // logic that was moved to data layer.
                        // A missing vendor, or one not set to the Prophet 21 format, skips the
                        // upload without an error.
                        if (v != null && v.IsEDIFormat(EdiFormatType.Prophet21Interface))
                        {
                            MarkProcessingNeededFunctions.MarkProcessingNeeded(ProcessingCodes.EDI_PurchaseOrders,
                                v.EDIFormat.GetValueOrDefault(), r.PONumber, 0, v.OverrideRptRexPO); // PO upload.
                        }
                    }
                    // True tells the caller a transition happened and was saved.
                    bSaveNeeded = true;
                }
                else
                {
                    // A refused transition throws with the reason from CanChangeToStatus instead
                    // of returning false.
                    throw new WxException(sError);
                }
            }

            return bSaveNeeded;
        }
        #endregion

        #region SQL Selection Statements
        /// <summary>
        /// Build the list of PO statuses which are on order.
        /// </summary>
        /// <returns>A filter that filters PO statuses for on order status.</returns>
        internal static SQLFilterBuilder GetOnOrderStatusList()
        {
            return PO.GetOnOrderStatusList();
        }
        #endregion

        #region Computations

        /// <summary>
        /// Computes the on order count for a given bin.
        /// </summary>
        /// <param name="CribBin">CribBin to compute on order for.</param>
        /// <returns>Total on order.</returns>
        public static int? ComputeOnOrder(string CribBin)
        {
            return PO.ComputeOnOrder(CribBin);
        }
        #endregion
    }
}
