using System;
using System.Collections.Generic;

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
        /// <summary>
        /// The filter of the item's bins in the crib's area (the cribs sharing its CRIBAREA, see
        /// Crib.GetAreaCribList); with excludeSelf without the crib itself.
        /// </summary>
        public static SQLFilterBuilder GetAreaCribBinFilter(int crib, string itemNumber, bool excludeSelf)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder("ITEM={0}", itemNumber);
            List<int> cribs = Crib.GetAreaCribList(crib, excludeSelf);
            if (cribs.Count == 0)
            {
                // No crib to look in: a filter that matches nothing.
                filter.Append(" AND 1=0");
                return filter;
            }
            filter.Append(" AND CRIB IN (");
            for (int i = 0; i < cribs.Count; i++)
            {
                if (i > 0)
                {
                    filter.Append(",");
                }
                filter.Append(new SQLFilterBuilder("{0}", cribs[i]));
            }
            filter.Append(")");
            return filter;
        }

        /// <summary>
        /// A bin of the item: in the crib itself first (unless excludeSelf), else in another crib
        /// of its area; null when there is none.
        /// </summary>
        public static STATION GetBinObjectInArea(int crib, string itemNumber, bool excludeSelf)
        {
            if (!excludeSelf)
            {
                STATION own = STATION.GetFirst("CRIB={0} AND ITEM={1}", "CRIBBIN", crib, itemNumber);
                if (own != null)
                {
                    return own;
                }
            }
            SQLFilterBuilder filter = GetAreaCribBinFilter(crib, itemNumber, true);
            return STATION.GetFirst(filter.GetFilterString(), "CRIBBIN", filter.Parameters);
        }

        /// <summary>
        /// The first bin (by crib bin) of the crib that also matches the filter; null when none.
        /// </summary>
        public static STATION GetBinObjectWithFilter(int crib, SQLFilterBuilder filter)
        {
            SQLFilterBuilder f = new SQLFilterBuilder("CRIB={0}", crib);
            if (filter != null && !filter.IsEmpty)
            {
                f.Append(" AND (").Append(filter).Append(")");
            }
            return STATION.GetFirst(f.GetFilterString(), "CRIBBIN", f.Parameters);
        }

        /// <summary>As above, with a filter given as text.</summary>
        public static STATION GetBinObjectWithFilter(int crib, string filter)
        {
            return GetBinObjectWithFilter(crib, string.IsNullOrEmpty(filter) ? null : new SQLFilterBuilder(filter));
        }
    }
}
