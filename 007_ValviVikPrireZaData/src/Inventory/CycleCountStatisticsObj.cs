using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The cycle count facts of one bin: the count settings of its crib (CacheObject) and when the
    /// crib's present counting cycle began.
    /// </summary>
    [Serializable]
    public partial class CycleCountStatisticsObj
    {
        public CycleCountStatisticsObj(STATION bin)
        {
            CribBin = bin.CribBin;
            Crib = bin.Crib;
            CacheObject = CycleCountSettings.GetFirst("CRIB={0}", "CYCLECOUNTSETTINGSNO", bin.Crib)
                ?? CycleCountSettings.GetFirst("CRIB IS NULL", "CYCLECOUNTSETTINGSNO")
                ?? CycleCountSettings.Create();
        }

        public string CribBin { get; private set; }

        public int Crib { get; set; }

        public int CribNumber
        {
            get { return Crib; }
        }

        /// <summary>
        /// The settings row of the bin's crib, else the row for all cribs, else a new empty row
        /// (every option off).
        /// </summary>
        public CycleCountSettings CacheObject { get; private set; }

        /// <summary>
        /// When the present counting cycle began; DateTime.MinValue when no cycle is set.
        /// </summary>
        public DateTime BeginDate
        {
            get { return CacheObject.CycleBeginDate.GetValueOrDefault(); }
        }
    }

    public partial class STATION
    {
        /// <summary>
        /// The cycle count facts of this bin. bLoadStatistics is accepted for the callers that
        /// ask for the statistics as well; the facts here are read either way.
        /// </summary>
        public CycleCountStatisticsObj GetCycleCountStatisticsObject(bool bLoadStatistics)
        {
            return new CycleCountStatisticsObj(this);
        }

        public CycleCountStatisticsObj GetCycleCountStatisticsObject()
        {
            return GetCycleCountStatisticsObject(false);
        }

        /// <summary>
        /// The same for a bin given by its key; null when the bin does not exist.
        /// </summary>
        public static CycleCountStatisticsObj GetCycleCountStatisticsObject(string cribBin, bool bLoadStatistics)
        {
            STATION s = STATION.Get(cribBin);
            return s == null ? null : s.GetCycleCountStatisticsObject(bLoadStatistics);
        }
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>How cycle count bins are ordered for scheduling.</summary>
    public enum OrderType
    {
        Schedule = 0
    }
}
