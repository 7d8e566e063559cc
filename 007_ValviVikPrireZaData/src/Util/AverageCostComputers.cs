using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Running average cost when units join (nDelta &gt; 0) or leave (nDelta &lt; 0) the stock at a
    /// unit cost. A plant-maintained price lives on the bin (OverrideIssuePrice, or its pending
    /// price when one is scheduled); other items keep their price on the item: a standard cost
    /// stays, a replacement cost becomes the last cost received.
    /// </summary>
    public static class AverageCostComputers
    {
        /// <summary>
        /// The average of oldQuantity units at oldCost with the units that make up newQuantity at
        /// unitCost. With no stock left (or none before) the unit cost is the new cost.
        /// </summary>
        public static decimal ComputeNewAverageCost(decimal oldCost, int oldQuantity, int newQuantity, decimal unitCost)
        {
            if (newQuantity <= 0 || oldQuantity <= 0)
            {
                return newQuantity < 0 || oldQuantity < 0 ? oldCost : unitCost;
            }
            return Math.Round(((oldCost * oldQuantity) + (unitCost * (newQuantity - oldQuantity))) / newQuantity, 6);
        }

        /// <summary>
        /// The item's price averaged over its stock in all bins plus nDelta units at nUnitCost.
        /// </summary>
        public static decimal ComputeNewAverageCost(INVENTRY r, int nDelta, decimal nUnitCost)
        {
            int onHand = STATION.Sum<int>("BINQUANTITY", "ITEM={0}", r.ItemNumber);
            return ComputeNewAverageCost(r.Price.GetValueOrDefault(), onHand, onHand + nDelta, nUnitCost);
        }

        /// <summary>
        /// The bin's issue price averaged over its quantity plus nDelta units at nUnitCost.
        /// </summary>
        public static decimal ComputeNewAverageCost(STATION r, int nDelta, decimal nUnitCost)
        {
            int onHand = r.Quantity ?? r.BinQuantity.GetValueOrDefault();
            return ComputeNewAverageCost(r.IssuePrice, onHand, onHand + nDelta, nUnitCost);
        }

        /// <summary>
        /// Updates the price of the item i, or of the bin s (primary bin pPrimary when s is
        /// null) for a plant-maintained price, for nDelta units at nUnitCost, and writes the
        /// changed row in the context. With bAdjustPP a bin's scheduled (pending) price is the
        /// one averaged when it has one.
        /// </summary>
        public static void ComputeNewAverageCost(TransactionContext context, INVENTRY i, STATION s, STATION pPrimary, int nDelta, decimal nUnitCost, bool bAdjustPP)
        {
            if (nDelta == 0)
            {
                return;
            }
            STATION bin = s ?? pPrimary;
            if (i == null && bin != null)
            {
                i = bin.InventoryItem;
            }

            bool plantMaintained = bin != null
                && (bin.IsPriceType(PriceTypes.Plantmaintained) || (i != null && i.IsPriceType(PriceTypes.Plantmaintained)));
            if (plantMaintained)
            {
                if (bAdjustPP && bin.PendingPriceList.Count > 0)
                {
                    bin.PendingPriceList[0].ComputeNewAverageCost(context, nDelta, nUnitCost, true);
                    return;
                }
                bin.OverrideIssuePrice = ComputeNewAverageCost(bin, nDelta, nUnitCost);
                bin.Update(context);
                return;
            }

            if (i == null || i.IsPriceType(PriceTypes.StandardCost) || nDelta < 0)
            {
                return;
            }
            if (i.IsPriceType(PriceTypes.ReplacementCost))
            {
                i.Price = nUnitCost;
            }
            else
            {
                i.Price = ComputeNewAverageCost(i, nDelta, nUnitCost);
            }
            i.Update(context);
        }
    }
}
