/*
 * Exposes average-cost calculations to the business layer by forwarding every call to
 * Data.Util.AverageCostComputers; no computation happens here.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    public static class AverageCostComputers
    {
        /// <summary>
        /// Same as the full overload, with bAdjustPP passed as false.
        /// </summary>
        public static void ComputeNewAverageCost(Csla.WORMapper.TransactionContext context, Data.INVENTRY i, Data.STATION s, Data.STATION pPrimary, int nDelta, decimal nUnitCost)
        {
            ComputeNewAverageCost(context, i, s, pPrimary, nDelta, nUnitCost, false);
        }

        public static void ComputeNewAverageCost(Csla.WORMapper.TransactionContext context, Data.INVENTRY i, Data.STATION s, Data.STATION pPrimary, int nDelta, decimal nUnitCost, bool bAdjustPP)
        {
            Data.Util.AverageCostComputers.ComputeNewAverageCost(context, i, s, pPrimary, nDelta, nUnitCost, bAdjustPP);
        }

        /// <summary>
        /// Takes the inventory item and primary bin from the station itself, with bAdjustPP false.
        /// </summary>
        public static void ComputeNewAverageCost(Csla.WORMapper.TransactionContext context, Data.STATION s, int nDelta, decimal nUnitCost)
        {
            AverageCostComputers.ComputeNewAverageCost(context, s.InventoryItem, s, s.PrimaryBin, nDelta, nUnitCost, false);
        }

        /// <summary>
        /// Uses the station's own primary bin and bAdjustPP false, while the caller supplies the
        /// item.
        /// </summary>
        public static void ComputeNewAverageCost(Csla.WORMapper.TransactionContext context, Data.INVENTRY i, Data.STATION s, int nDelta, decimal nUnitCost)
        {
            AverageCostComputers.ComputeNewAverageCost(context, i, s, s.PrimaryBin, nDelta, nUnitCost, false);
        }

        /// <summary>
        /// These two overloads return the computed cost and take no transaction context.
        /// </summary>
        public static decimal ComputeNewAverageCost(Data.INVENTRY r, int nDelta, decimal nUnitCost)
        {
            return Data.Util.AverageCostComputers.ComputeNewAverageCost(r, nDelta, nUnitCost);
        }

        public static decimal ComputeNewAverageCost(Data.STATION r, int nDelta, decimal nUnitCost)
        {
            return Data.Util.AverageCostComputers.ComputeNewAverageCost(r, nDelta, nUnitCost);
        }
    }
}
