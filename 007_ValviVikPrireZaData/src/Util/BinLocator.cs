using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Finds the bins that transactions of an item in a crib go to.
    /// </summary>
    public static class BinLocator
    {
        /// <summary>
        /// The bin of the item in the crib that usage is charged to: its primary bin (a bin with
        /// no other primary bin), else its first stock bin. Tracking, temporary, rework,
        /// in-process and disassembly bins are not used. False (station null) when the item has
        /// no such bin in the crib.
        /// </summary>
        public static bool GetDefaultUsageBin(int crib, string itemNumber, out STATION station)
        {
            station = null;
            if (string.IsNullOrEmpty(itemNumber))
            {
                return false;
            }
            WORMapperBusinessListBase<STATION> bins = STATION.GetList(
                "CRIB={0} AND ITEM={1} AND (BINTYPE IS NULL OR BINTYPE NOT IN ({2},{3},{4},{5},{6}))", "CRIBBIN",
                crib, itemNumber,
                (byte)STATION.BinTypes.TrackingCribBin, (byte)STATION.BinTypes.TemporaryBin,
                (byte)STATION.BinTypes.ReworkStockItem, (byte)STATION.BinTypes.InProcess,
                (byte)STATION.BinTypes.DisassemblyBin);
            foreach (STATION s in bins)
            {
                if (string.IsNullOrEmpty(s.PrimaryCribBin) || string.Equals(s.PrimaryCribBin, s.CribBin, StringComparison.OrdinalIgnoreCase))
                {
                    station = s;
                    return true;
                }
            }
            if (bins.Count > 0)
            {
                station = bins[0];
                return true;
            }
            return false;
        }
    }
}
