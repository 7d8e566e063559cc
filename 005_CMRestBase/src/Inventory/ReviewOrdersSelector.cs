using Csla.WORMapper;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;

namespace CMRestBase
{
    /// <summary>
    /// Selects pending orders (PENDINGORDER rows) for review on a device, such as the orders
    /// awaiting authorization (api/v1/mobile/pendingorders): the selection settings of a
    /// purchasing action (crib, buyers, automatic purchases) make the filter.
    /// </summary>
    public class ReviewOrdersSelector : IPendingOrderSelector
    {
        public ReviewOrdersSelector(PurchaseActionType action)
        {
            Action = action;
        }

        public PurchaseActionType Action { get; private set; }

        /// <summary>True: pending orders of every buyer; false: only the signed-in user's buyer groups.</summary>
        public bool AllBuyers { get; set; }

        public bool AutomaticMode { get; set; }

        /// <summary>Whether pending orders of bins that purchase automatically are selected too.</summary>
        public bool IncludeAutoPurchase { get; set; }

        /// <summary>The crib whose pending orders are selected unless SelectionFlags has AllCribs.</summary>
        public int PurchaseCrib { get; set; }

        public int? BatchId { get; set; }

        /// <summary>Which pending orders are selected: AllCribs, FromUserId (cribs the user holds the privilege in).</summary>
        public PendingOrder.SelectionFlags SelectionFlags { get; set; }

        public SQLFilterBuilder GetItemFilter()
        {
            return SelectPendingOrderFilter(PoType.Types.Purchase, false, BatchId, null, null);
        }

        /// <summary>
        /// The filter on PENDINGORDER: needs still to be ordered (unless includeTransfers), of the
        /// PO type (AllAuthorize: the requests and the orders awaiting authorization), of the
        /// purchase crib, of the cribs where the user holds privilege (SelectionFlags FromUserId),
        /// of the user's buyer groups unless AllBuyers, of the batch, without the automatically
        /// purchased bins unless IncludeAutoPurchase, and the extra filter.
        /// </summary>
        public SQLFilterBuilder SelectPendingOrderFilter(PoType.Types poType, bool includeTransfers, int? batchId, string privilege, string extraFilter)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            if (!includeTransfers)
            {
                filter.AppendWhereSQL("AND", "(PENDINGORDERTYPE IS NULL OR PENDINGORDERTYPE = {0} OR PENDINGORDERTYPE = {1})",
                    (int)PendingOrderType.Types.NORMAL_NEED_REQUEST, (int)PendingOrderType.Types.PRINT_PURCHASE_NEED);
            }

            if (poType == PoType.Types.AllAuthorize)
            {
                filter.AppendWhereSQL("AND", "TYPE IN ({0}, {1})", (int)PoType.Types.Request, (int)PoType.Types.Authorize);
            }
            else if (poType == PoType.Types.Purchase)
            {
                filter.AppendWhereSQL("AND", "(TYPE IS NULL OR TYPE = {0})", (int)PendingOrder.PendingOrderTypes.Inventory);
            }
            else
            {
                filter.AppendWhereSQL("AND", "TYPE = {0}", (int)poType);
            }

            if ((SelectionFlags & PendingOrder.SelectionFlags.AllCribs) == 0 && PurchaseCrib != 0)
            {
                filter.AppendWhereSQL("AND", "CRIB = {0}", PurchaseCrib);
            }

            if ((SelectionFlags & PendingOrder.SelectionFlags.FromUserId) != 0 && !string.IsNullOrEmpty(privilege))
            {
                SecurityManager.Global.AppendCribAccessFilterEx(filter, "CRIB", new[] { privilege });
            }

            if (!AllBuyers && !AutomaticMode)
            {
                filter.AppendWhereSQL("AND", "ITEMNUMBER IN (SELECT ITEMNUMBER FROM INVENTRY WHERE CAST(BUYERGROUPID AS varchar(16)) IN (SELECT BUYERGROUPID FROM EMPLOYEEBUYERGROUP WHERE EMPLOYEEID = {0}))",
                    EMPLOYEE.GetCurrentUserId());
            }

            if (batchId.HasValue && batchId.Value != 0)
            {
                filter.AppendWhereSQL("AND", "PENDINGORDERBATCHID = {0}", batchId.Value);
            }

            if (!IncludeAutoPurchase)
            {
                filter.AppendWhereSQL("AND", "(CRIBBIN IS NULL OR CRIBBIN NOT IN (SELECT CRIBBIN FROM STATION WHERE STATIONAUTOPURCHASE = {0}))", true);
            }

            if (!string.IsNullOrEmpty(extraFilter))
            {
                filter.AppendWhereSQL("AND", extraFilter);
            }

            return filter;
        }
    }
}
