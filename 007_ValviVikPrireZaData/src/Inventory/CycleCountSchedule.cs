using System;
using System.Collections.Generic;
using System.Linq;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A cache the cycle count scheduling fills for one crib at a time and clears before the next.
    /// </summary>
    [Serializable]
    public class CycleCountCache<K, V> : Dictionary<K, V>
    {
        public void ClearCache()
        {
            Clear();
        }
    }

    /// <summary>
    /// Cycle count settings as the scheduling reads them: the rows of one crib (else the rows for
    /// all cribs), and the counting cycle of a row, one year long from CycleBeginDate.
    /// </summary>
    public partial class CycleCountSettings
    {
        private static readonly CycleCountCache<int, CycleCountSettings> _settingsCache = new CycleCountCache<int, CycleCountSettings>();

        /// <summary>The settings rows loaded by LoadCache, by CycleCountSettingsNo.</summary>
        public static CycleCountCache<int, CycleCountSettings> SettingsCache
        {
            get { return _settingsCache; }
        }

        /// <summary>Loads the settings rows of the crib, or those for all cribs when it has none.</summary>
        public static void LoadCache(int crib)
        {
            _settingsCache.ClearCache();
            IList<CycleCountSettings> rows = GetList("CRIB={0}", "CYCLECOUNTSETTINGSNO", crib);
            if (rows.Count == 0)
                rows = GetList("CRIB IS NULL", "CYCLECOUNTSETTINGSNO");
            foreach (CycleCountSettings s in rows)
                _settingsCache[s.CycleCountSettingsNo] = s;
        }

        /// <summary>Fills list with the rows LoadCache loaded, in key order.</summary>
        public static void GetCycleCountSettingsList(ref List<CycleCountSettings> list)
        {
            if (list == null)
                list = new List<CycleCountSettings>();
            list.AddRange(_settingsCache.OrderBy(p => p.Key).Select(p => p.Value));
        }

        /// <summary>The day the present cycle ends (the next begins).</summary>
        public DateTime CycleEndDate
        {
            get { return CycleBeginDate.GetValueOrDefault(DateTimeHelper.CurrentDate).Date.AddYears(1); }
        }

        /// <summary>
        /// Starts the first cycle today, and moves the begin date on by whole cycles once the
        /// present cycle has ended.
        /// </summary>
        public void CheckDateRollover()
        {
            DateTime today = DateTimeHelper.CurrentDate.Date;
            if (CycleBeginDate == null)
            {
                CycleBeginDate = today;
                return;
            }
            DateTime begin = CycleBeginDate.Value.Date;
            while (begin.AddYears(1) <= today)
                begin = begin.AddYears(1);
            if (begin != CycleBeginDate.Value)
                CycleBeginDate = begin;
        }
    }

    /// <summary>
    /// The counting figures of one cycle count class of a crib: its bins (those whose
    /// OvrCycleCountClassNo is the class), those counted this cycle, those scheduled and not yet
    /// counted (ITEMINVENTORY rows), what remains, and how many to schedule now so the rest is
    /// spread over the days left in the cycle.
    /// </summary>
    public partial class CycleCountStatisticsObj
    {
        private static readonly List<CycleCountStatisticsObj> _ccStatisticsList = new List<CycleCountStatisticsObj>();
        private static readonly CycleCountCache<int, List<STATION>> _cacheCribBin = new CycleCountCache<int, List<STATION>>();

        /// <summary>The figures of every class of the crib InitBinData last loaded.</summary>
        public static List<CycleCountStatisticsObj> CCStatisticsList
        {
            get { return _ccStatisticsList; }
        }

        /// <summary>The bins of each class (by CycleCountSettingsNo) read by CalcDates.</summary>
        public static CycleCountCache<int, List<STATION>> CacheCribBin
        {
            get { return _cacheCribBin; }
        }

        public CycleCountStatisticsObj(CycleCountSettings settings)
        {
            CacheObject = settings;
            Crib = settings.Crib.GetValueOrDefault();
        }

        public DateTime EndDate { get; private set; }
        public int TotalBins { get; set; }
        public int CountedBins { get; set; }
        public int SchedBins { get; set; }
        public int RemainBins { get; set; }
        public int RemainCycles { get; set; }
        public int BinsToSched { get; set; }

        private List<STATION> ClassBins
        {
            get
            {
                List<STATION> bins;
                int key = CacheObject.CycleCountSettingsNo;
                if (!_cacheCribBin.TryGetValue(key, out bins))
                {
                    bins = CacheObject.CycleCountClassNo == 0
                        ? new List<STATION>(STATION.GetList("CRIB={0} AND (OVRCYCLECOUNTCLASSNO IS NULL OR OVRCYCLECOUNTCLASSNO=0)", "CRIBBIN", Crib))
                        : new List<STATION>(STATION.GetList("CRIB={0} AND OVRCYCLECOUNTCLASSNO={1}", "CRIBBIN", Crib, CacheObject.CycleCountClassNo));
                    _cacheCribBin[key] = bins;
                }
                return bins;
            }
        }

        /// <summary>
        /// The cycle's end, the class's bins and those counted since the cycle began.
        /// </summary>
        public void CalcDates()
        {
            DateTime begin = BeginDate == DateTime.MinValue ? DateTimeHelper.CurrentDate.Date : BeginDate.Date;
            EndDate = begin.AddYears(1);
            List<STATION> bins = ClassBins;
            TotalBins = bins.Count;
            CountedBins = bins.Count(b => b.DateLastCount.HasValue && b.DateLastCount.Value >= begin);
        }

        /// <summary>The bins of the class scheduled (ITEMINVENTORY) and not yet counted.</summary>
        public void CalcCurrentlyScheduled()
        {
            SchedBins = ItemInventory.Count("CYCLECOUNTSETTINGSNO={0} AND DATECOUNTED IS NULL AND CRIB={1}", CacheObject.CycleCountSettingsNo, Crib);
        }

        /// <summary>What remains to count this cycle, the days left and the share to schedule now.</summary>
        public void CalcBinsToSched()
        {
            RemainBins = Math.Max(0, TotalBins - CountedBins - SchedBins);
            RemainCycles = Math.Max(1, (int)(EndDate - DateTimeHelper.CurrentDate.Date).TotalDays);
            BinsToSched = (RemainBins + RemainCycles - 1) / RemainCycles;
        }

        public static void CalcCurrentlyScheduledList()
        {
            foreach (CycleCountStatisticsObj obj in _ccStatisticsList)
                obj.CalcCurrentlyScheduled();
        }

        public static void CalcBinsToSchedList()
        {
            foreach (CycleCountStatisticsObj obj in _ccStatisticsList)
                obj.CalcBinsToSched();
        }

        /// <summary>
        /// Schedules nCount bins of the class for counting (-1: every bin not counted this cycle
        /// and not scheduled; -2: the remaining bins; -3: BinsToSched), the longest uncounted first:
        /// each gets its ITEMINVENTORY row, due today. With autoOnly a class that is not set to
        /// schedule automatically schedules nothing.
        /// </summary>
        public void ScheduleBins(TransactionContext transaction, int nCount, OrderType type, bool autoOnly)
        {
            if (autoOnly && CacheObject.AutoScheduleOption.GetValueOrDefault() == 0)
                return;
            DateTime begin = BeginDate == DateTime.MinValue ? DateTimeHelper.CurrentDate.Date : BeginDate.Date;
            DateTime now = DateTimeHelper.Now;
            List<STATION> candidates = ClassBins
                .Where(b => !(b.DateLastCount.HasValue && b.DateLastCount.Value >= begin))
                .Where(b => ItemInventory.Count(transaction, "CRIBBIN={0} AND DATECOUNTED IS NULL", b.CribBin) == 0)
                .OrderBy(b => b.DateLastCount.GetValueOrDefault(DateTime.MinValue))
                .ThenBy(b => b.CribBin, StringComparer.Ordinal)
                .ToList();
            int n = nCount == -1 ? candidates.Count
                : nCount == -2 ? RemainBins
                : nCount == -3 ? BinsToSched
                : nCount;
            n = Math.Max(0, Math.Min(n, candidates.Count));
            foreach (STATION bin in candidates.Take(n))
            {
                ItemInventory row = ItemInventory.Get(bin.CribBin) ?? ItemInventory.Create();
                row.CribBin = bin.CribBin;
                row.Crib = bin.Crib;
                row.ItemNumber = bin.Item;
                row.BinQuantity = bin.BinQuantity;
                row.ExpectedCount = bin.BinQuantity;
                row.BinCount = null;
                row.CycleCountSettingsNo = CacheObject.CycleCountSettingsNo;
                row.DateRequested = now;
                row.DateDue = now.Date;
                row.DateCounted = null;
                row.DateLastCount = bin.DateLastCount;
                row.Update(transaction);
            }
            SchedBins += n;
            RemainBins = Math.Max(0, RemainBins - n);
        }
    }
}
