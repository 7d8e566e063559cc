/*
 * Schedules cycle counts of bins per crib, and holds the lookup rules and helpers that inventory
 * counting uses. BinScheduler loads per-crib statistics through InventoryManager.InitBinData,
 * which clears and refills the static CycleCountStatisticsObj.CCStatisticsList and caches. It
 * copies the nonempty entries into its own list, lets a caller edit the bins to schedule for a
 * selected class, and on save hands either a count or a negative CountBins mode to each statistics
 * object's ScheduleBins. InventoryManager also works out which consignment and pending-price
 * actions apply to a bin by scanning two fixed tables, reports overdue counts, records misplaced
 * serials and writes serialized bin counts to ItemInventory. Because InitBinData replaces the
 * shared static list, a call for another crib discards the statistics loaded before it, so a
 * crib's data must be read right after its own InitBinData call.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using Csla.Data;
using ValviVik.PrireZa.Data;
using System.Collections;
using Csla.WORMapper.Util;
using Csla.WORMapper;
using System.Linq;
using ValviVik.PrireZa.Data.Util;
using System.Transactions;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Built only through Create, which sets the crib and override mode and then loads statistics;
    /// edited values flow back into the statistics objects before scheduling.
    /// </summary>
    [Serializable]
    public class BinScheduler : TransactionableObject<BinScheduler>
    {
        /// <summary>
        /// The values are negative so they never clash with a real bin count: ScheduleBins casts
        /// the chosen mode to int and passes it in the same count argument as a user-entered
        /// BinsToSched.
        /// </summary>
        public enum CountBins
        {
            CountAll = -1,
            CountRemain = -2,
            CountNormal = -3
        }
        #region Properties

        private static PropertyInfo<CycleCountStatisticsObj> SelectedObjectProperty = RegisterProperty<CycleCountStatisticsObj>(new PropertyInfo<CycleCountStatisticsObj>("SelectedObject"));
        /// <summary>
        /// These CSLA managed properties mirror the selected statistics object's figures so they
        /// can be edited; of them, only BinsToSched is written back to a statistics object.
        /// </summary>
        private static PropertyInfo<int> TotalBinsProperty = RegisterProperty<int>(new PropertyInfo<int>("TotalBins"));
        private static PropertyInfo<int> CountedBinsProperty = RegisterProperty<int>(new PropertyInfo<int>("CountedBins"));
        private static PropertyInfo<int> SchedBinsProperty = RegisterProperty<int>(new PropertyInfo<int>("SchedBins"));
        private static PropertyInfo<int> RemainBinsProperty = RegisterProperty<int>(new PropertyInfo<int>("RemainBins"));
        private static PropertyInfo<int> RemainCyclesProperty = RegisterProperty<int>(new PropertyInfo<int>("RemainCycles"));
        private static PropertyInfo<int> BinsToSchedProperty = RegisterProperty<int>(new PropertyInfo<int>("BinsToSched"));
        private static PropertyInfo<List<CycleCountStatisticsObj>> StatisticsObjectsProperty = RegisterProperty<List<CycleCountStatisticsObj>>(new PropertyInfo<List<CycleCountStatisticsObj>>("StatisticsObjects"));

        public int CribNumber { get; private set; }
        /// <summary>
        /// When true, ScheduleBins also includes settings not set for automatic scheduling and, in
        /// CountNormal mode, uses each object's own BinsToSched.
        /// </summary>
        public bool Override { get; set; }
        /// <summary>
        /// Before switching, the edited BinsToSched is stored into the previously selected object,
        /// so edits made for one class survive selecting another; the new value must not be null,
        /// because LoadCycleCountClassParameters reads its fields.
        /// </summary>
        public CycleCountStatisticsObj SelectedObject { get { return _selectedObject; } set { if (_selectedObject != null) { _selectedObject.BinsToSched = BinsToSched; } LoadCycleCountClassParameters(value); } }
        public int TotalBins { get { return GetProperty(TotalBinsProperty); } set { SetProperty(TotalBinsProperty, value); } }
        public int CountedBins { get { return GetProperty(CountedBinsProperty); } set { SetProperty(CountedBinsProperty, value); } }
        public int SchedBins { get { return GetProperty(SchedBinsProperty); } set { SetProperty(SchedBinsProperty, value); } }
        public int RemainBins { get { return GetProperty(RemainBinsProperty); } set { SetProperty(RemainBinsProperty, value); } }
        public int RemainCycles { get { return GetProperty(RemainCyclesProperty); } set { SetProperty(RemainCyclesProperty, value); } }
        public int BinsToSched { get { return GetProperty(BinsToSchedProperty); } set { SetProperty(BinsToSchedProperty, value); } }

        /// <summary>
        /// Makes obj the selected object without the write-back that the SelectedObject setter
        /// does, then copies its figures into the managed properties; calling it directly drops any
        /// unsaved BinsToSched edit of the prior selection.
        /// </summary>
        public void LoadCycleCountClassParameters(CycleCountStatisticsObj obj)
        {
            _selectedObject = obj;
            TotalBins = obj.TotalBins;
            CountedBins = obj.CountedBins;
            SchedBins = obj.SchedBins;
            RemainBins = obj.RemainBins;
            RemainCycles = obj.RemainCycles;
            BinsToSched = obj.BinsToSched;
        }

        public List<CycleCountStatisticsObj> StatisticsObjects { get { return GetProperty(StatisticsObjectsProperty); } set { SetProperty(StatisticsObjectsProperty, value); } }

        private CycleCountStatisticsObj _selectedObject;

        /// <summary>
        /// Reloads the shared statistics for CribNumber and keeps a private list of the classes
        /// that have at least one bin, so classes with TotalBins of zero are never scheduled; with
        /// none left, nothing is selected and the figures stay at their defaults.
        /// </summary>
        private void InitStatistics()
        {
            InventoryManager.InitBinData(CribNumber);
            this.StatisticsObjects = new List<CycleCountStatisticsObj>();
            foreach (var obj in CycleCountStatisticsObj.CCStatisticsList)
            {
                if (obj.TotalBins > 0)
                    StatisticsObjects.Add(obj);
            }
            if (StatisticsObjects.Count > 0)
                LoadCycleCountClassParameters(StatisticsObjects[0]);
        }
        #endregion
        #region Constructors

        private BinScheduler()
        {
        }
        /// <summary>
        /// The order matters: CribNumber must be set before InitStatistics, which loads data for
        /// that crib.
        /// </summary>
        public static BinScheduler Create(int nCrib, bool over)
        {
            BinScheduler obj = new BinScheduler();
            obj.CribNumber = nCrib;
            obj.Override = over;
            obj.InitStatistics();
            return obj;
        }
        #endregion

        #region Update

        /// <summary>
        /// Copies the edited BinsToSched into the selected object first, because ScheduleBins reads
        /// BinsToSched from the statistics objects, not from this object.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            if (SelectedObject != null)
                SelectedObject.BinsToSched = this.BinsToSched;
            ScheduleBins(transaction, CribNumber);
        }

        /// <summary>
        /// The scheduling mode read by ScheduleBins. It stays CountNormal unless Save(CountBins)
        /// sets it, and it is not reset afterwards.
        /// </summary>
        private CountBins _bins = CountBins.CountNormal;

        /// <summary>
        /// Records the mode, then saves through the base class; the mode persists for later saves
        /// on this instance.
        /// </summary>
        public BinScheduler Save(BinScheduler.CountBins bins)
        {
            this._bins = bins;
            return base.Save();
        }

        private void ScheduleBins(TransactionContext transaction, int nCrib)
        {
            ScheduleBins(transaction, nCrib, this._bins, OrderType.Schedule, Override);
        }
        /// <summary>
        /// Walks the private list, not the shared static one. Without override, classes whose
        /// AutoScheduleOption is null or zero are skipped. The count is the object's BinsToSched
        /// only when override and CountNormal both hold; otherwise the negative mode value is
        /// passed. For example, over false with CountNormal passes -3, and over true with CountAll
        /// passes -1. The last argument is the inverse of over.
        /// </summary>
        private void ScheduleBins(TransactionContext transaction, int nCrib, CountBins countType, OrderType type, bool over)
        {
            foreach (CycleCountStatisticsObj obj in StatisticsObjects)
            {
                if (!over && obj.CacheObject.AutoScheduleOption.GetValueOrDefault() == 0) continue;
                
                int nCount = (over && countType == CountBins.CountNormal ? obj.BinsToSched : (int)countType);
                obj.ScheduleBins(transaction, nCount, type, !over);
            }
        }

        /// <summary>
        /// Checks date rollover for every cycle count settings record and saves only the ones the
        /// check changed.
        /// </summary>
        public static void AutoAdvanceCycleDate()
        {
            foreach (CycleCountSettings settings in CycleCountSettings.GetEditableRootList(string.Empty))
            {
                settings.CheckDateRollover();
                if (settings.IsDirty) settings.Save();
            }
        }
        /// <summary>
        /// For each crib, InitBinData first runs with autoScheduleOnly set to !over. Create then
        /// runs it again through InitStatistics with all settings, so the scheduler holds every
        /// class and the auto-schedule filter is applied later in ScheduleBins. The parameterless
        /// Save leaves _bins at CountNormal.
        /// </summary>
        public static void AutoScheduleAllCribs(bool over)
        {
            var Cribs = ValviVik.PrireZa.Data.Crib.GetAll();
            foreach (ValviVik.PrireZa.Data.Crib crib in Cribs)
            {
                InventoryManager.InitBinData(crib.CribMember, true, !over);
                Create(crib.CribMember, over).Save();
            }
        }
        #endregion
    }

    public static class InventoryManager
    {
        #region Classes

        /// <summary>
        /// Bit flags. fConsignFlags is fConsigned | fNonconsigned (0x4 | 0x8 = 0xC), a mask
        /// covering both consignment choices.
        /// </summary>
        [Flags]
        public enum CountFlags
        {
            fRecordCounted = 0x1,
            fUpdateUsage = 0x2,
            fConsigned = 0x4,
            fNonconsigned = 0x8,
            fConsignFlags = 0xC,
            fAdjustPP = 0x10,
            fSwitch = 0x20,
            fPrompt = 0x40,
            fPurgeCycleCount = 0x80,
            fAdjustPPPrice = 0x100,
            /// <summary>
            /// Set by hand on a bin quantity change whose consignment was chosen by the user; it is
            /// cleared before the consigned/nonconsigned flags are read.
            /// </summary>
            fAdjustPPConsigned = 0x200,
            /// <summary>
            /// A count entered on a device (the REST service's count validate and submit): recorded
            /// as a count, as the API adjust set expects of a count (fRecordCounted).
            /// </summary>
            ElectronicCount = fRecordCounted
        }

        /// <summary>
        /// One row of BinFlagTable. The three booleans are the match keys: station consignment,
        /// pending price present, and pending price consignment. _fSupported is the consignment
        /// flag the row offers, _fActions the adjustments it applies, and _nMaxType one of the
        /// MAXTYPE constants.
        /// </summary>
        internal class BinFlag
        {
            public readonly bool _bCurrent, _bPendingPrice, _bFuture;
            public readonly CountFlags _fSupported, _fActions;
            public readonly int _nMaxType;

            public BinFlag(bool bCurrent, bool bPendingPrice, bool bFuture, CountFlags fSupported, CountFlags fActions, int nMaxType)
            {
                _bCurrent = bCurrent;
                _bPendingPrice = bPendingPrice;
                _bFuture = bFuture;
                _fSupported = fSupported;
                _fActions = fActions;
                _nMaxType = nMaxType;
            }
        }

        /// <summary>
        /// Same shape as BinFlag, except that _fSupported holds the adjustment sign (+1 or -1) that
        /// GetFRBFlags matches, not a flag.
        /// </summary>
        internal class FRBFlag
        {
            public readonly bool _bCurrent, _bPendingPrice, _bFuture;
            public readonly int _fSupported;
            public readonly CountFlags _fActions;
            public readonly int _nMaxType;

            public FRBFlag(bool bCurrent, bool bPendingPrice, bool bFuture, int nSign, CountFlags fActions, int nMaxType)
            {
                _bCurrent = bCurrent;
                _bPendingPrice = bPendingPrice;
                _bFuture = bFuture;
                _fSupported = nSign;
                _fActions = fActions;
                _nMaxType = nMaxType;
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Rows are scanned in order, and GetBinFlags returns the first row that matches, so row
        /// order decides between rows with the same keys.
        /// </summary>
        internal static readonly BinFlag[] BinFlagTable =
        {
            new BinFlag(false, false, false, CountFlags.fConsigned, CountFlags.fAdjustPP | CountFlags.fSwitch, 0),
            new BinFlag(false, false, false, CountFlags.fNonconsigned, 0, 1),
            new BinFlag(false, true, false, CountFlags.fNonconsigned, CountFlags.fAdjustPP, 1),
            new BinFlag(false, true, true, CountFlags.fConsigned, CountFlags.fAdjustPPPrice, 3),
            new BinFlag(false, true, true, CountFlags.fNonconsigned, CountFlags.fAdjustPP, 2),
            new BinFlag(true, false, true, CountFlags.fNonconsigned, CountFlags.fAdjustPP | CountFlags.fSwitch, 0),
            new BinFlag(true, false, true, CountFlags.fConsigned, 0, 1),
            new BinFlag(true, true, false, CountFlags.fNonconsigned, CountFlags.fAdjustPPPrice, 3),
            new BinFlag(true, true, false, CountFlags.fConsigned, CountFlags.fAdjustPP, 2),
            new BinFlag(true, true, true, CountFlags.fConsigned, CountFlags.fAdjustPP, 1)
        };

        internal static readonly FRBFlag[] FRBFlagTable =
        {
            new FRBFlag(false, false, false, -1, CountFlags.fConsigned | CountFlags.fAdjustPP, 1),
            new FRBFlag(false, true, true, 1, CountFlags.fAdjustPP, 3),
            new FRBFlag(false, true, true, -1, CountFlags.fAdjustPP, 2),
            new FRBFlag(true, false, true, 1, CountFlags.fAdjustPP | CountFlags.fSwitch, 1),
            new FRBFlag(true, true, false, 1, CountFlags.fAdjustPP, 2),
            new FRBFlag(true, true, false, -1, CountFlags.fAdjustPP, 3)
        };

        #endregion

        #region Properties

        /// <summary>
        /// The values used for _nMaxType in both tables.
        /// </summary>
        public const int MAXTYPE_ZERO = 0;
        public const int MAXTYPE_Q = 1;
        public const int MAXTYPE_PP = 2;
        public const int MAXTYPE_QMINUSPP = 3;

        #endregion

        #region Flags

        /// <summary>
        /// Controls CheckSerializedBinCount: with None it only counts, and any other value also
        /// records the result.
        /// </summary>
        [Flags]
        public enum RecordSerialIDCountFlag
        {
            None = 0,
            MarkValid = 0x1,
            CountOnly = 0x2,
        }

        #endregion

        #region Setting/Getting Flags

        /// <summary>
        /// Gets the supported BinFlags based on the valid fields.
        /// </summary>
        internal static CountFlags GetSupportedBinFlags(ValviVik.PrireZa.Data.STATION pStation)
        {
            // ORs the _fSupported of every row whose station consignment and pending-price keys
            // match; the future key is compared only when a pending price exists. Example: a
            // nonconsignment station with no pending price matches the first two rows, giving
            // fConsigned | fNonconsigned = 0xC. A consignment station whose pending price has a
            // nonzero Consignment matches only the last row, giving fConsigned.
            CountFlags qRtn = 0;
            ValviVik.PrireZa.Data.PendingPrice pPPObj = null;
            // Only the first pending price in the list is considered.
            if (pStation.PendingPriceList.Count > 0)
                pPPObj = pStation.PendingPriceList[0];
            bool bPP = (pPPObj != null);
            for (int i = 0; i < BinFlagTable.Length; i++)
            {
                BinFlag entry = BinFlagTable[i];
                if (entry._bCurrent == pStation.IsConsignment)
                {
                    if (entry._bPendingPrice == bPP)
                    {
                        if (bPP)
                        {
                            if (entry._bFuture != (pPPObj.Consignment.GetValueOrDefault(0) == 0 ? false : true))
                                continue;
                        }
                        qRtn |= entry._fSupported;
                    }
                }
            }
            return qRtn;
        }
        /// <summary>
        /// Gets the BinFlag that matches the flags given.
        /// </summary>
        /// <param name="nFlags">The flags which are turned on may be anything.  The record flag is irrelevent.</param>
        /// <returns>The BinFlag requested.</returns>
        internal static BinFlag GetBinFlags(ValviVik.PrireZa.Data.STATION pStation, CountFlags nFlags)
        {
            ValviVik.PrireZa.Data.PendingPrice pPPObj = null;
            if (pStation.PendingPriceList.Count > 0)
                pPPObj = pStation.PendingPriceList[0];
            bool bPP = (pPPObj != null);
            for (int i = 0; i < BinFlagTable.Length; i++)
            {
                BinFlag entry = BinFlagTable[i];
                if (entry._bCurrent == pStation.IsConsignment)
                {
                    if (entry._bPendingPrice == bPP)
                    {
	                    // An nFlags of zero accepts the first row that matches the station;
	                    // otherwise a row needs a supported flag in common with nFlags. Bits that
	                    // no row supports, such as fRecordCounted, are ignored when combined with
	                    // others, but passed alone they match nothing and the method returns null.
	                    // Example: a nonconsignment station with no pending price and nFlags
	                    // fNonconsigned returns the second row, which has no actions and
	                    // MAXTYPE_Q.
	                    if (nFlags == 0 || (nFlags & entry._fSupported) != 0)
	                    {
	                        if (bPP)
	                        {
	                            if (entry._bFuture != (pPPObj.Consignment.GetValueOrDefault(0) == 0 ? false : true))
	                                continue;
	                        }
	                        return entry;
	                    }
                    }
                }
            }
            // Null when no row fits the station and flags, so callers must check for it.
            return null;
        }
        /// <summary>
        /// Gets the FRBFlag that matches the values given.
        /// </summary>
        /// <param name="nSign">The sign of the adjustment.  Either a +1 or -1</param>
        /// <returns>The desired FRBFlag or null if could not be found.</returns>
        internal static FRBFlag GetFRBFlags(ValviVik.PrireZa.Data.STATION pStation, int nSign)
        {
            for (int i = 0; i < FRBFlagTable.Length; i++)
            {
                FRBFlag entry = FRBFlagTable[i];
                if (entry._bCurrent == pStation.IsConsignment)
                {
                    bool bPP = pStation.PendingPriceList.Count > 0;
                    if (entry._bPendingPrice == bPP)
                    {
                        // An nSign of zero matches either sign. Example: a nonconsignment station
                        // without a pending price and nSign -1 returns the first row, while nSign
                        // +1 finds no row and returns null.
                        if (nSign == 0 || nSign == entry._fSupported)
                        {
                            if (bPP)
                            {
                                // Here only a Consignment value of exactly 1 matches a true future
                                // key; any other value, including null, matches false.
                                if (entry._bFuture != (pStation.PendingPriceList[0].Consignment == 1))
                                    continue;
                            }
                            return entry;
                        }
                    }
                }
            }
            return null;
        }
        #endregion
        #region Extended Serialized Functions

        /// <summary>
        /// Returns the form global setting for Enable Extended Serialized Counting.
        /// </summary>
        public static bool EnableExtendedSerializedCounting
        {
            get
            {
                // Read from the global settings cache on each access, under section Options and
                // key ExtSerializedCounting.
                return GlobalSettingsCache.Get("Options", "ExtSerializedCounting", true);
            }
        }
        #endregion

        #region Cycle Count Functions
        /// <summary>
        /// Returns a list of Bins which are overdue for cycle counting. (Homonym)
		/// Contains no TransactionContext parameter.
        /// </summary>
        public static IList CycleCountStatus(bool allCribs, out int totalSchedBins, out int overdueCount)
        {
            // A crib number of 0 makes the other overload scan every crib.
            return CycleCountStatus(allCribs ? 0 : Crib.CurrentCribNo, out totalSchedBins, out overdueCount);
        }

        /// <summary>
        /// Returns a list of Bins which are overdue for cycle counting. (Homonym)
		/// Contains no TransactionContext parameter.
        /// </summary>
        /// <param name="crib">Crib</param>
        /// <param name="totalSchedBins">Total Scheduled Bins</param>
        /// <param name="overdueCount">Overdue Count</param>
        public static IList CycleCountStatus(int crib, out int totalSchedBins, out int overdueCount)
        {
            // Both outputs start at zero and accumulate across cribs and classes.
            totalSchedBins = 0;
            overdueCount = 0;

            List<int> cribList;
            // Zero selects all cribs; any other number is expanded to its area's crib list through
            // GetAreaCribList.
            if (crib == 0)
            {
                var cribs = Crib.GetAll();
                cribList = new List<int>(cribs.Count);
                foreach (var cribObj in cribs)
                {
                    cribList.Add(cribObj.CribMember);
                }
            }
            else
            {
                cribList = Crib.GetAreaCribList(crib, false);
            }
            var list = new List<ItemInventory>();
            foreach (int cribItem in cribList)
            {
                // Reloads the shared statistics for this crib before reading them, since
                // InitBinData replaces the static list on each call.
                InitBinData(cribItem);
                foreach (CycleCountStatisticsObj obj in CycleCountStatisticsObj.CCStatisticsList)
                {
                    // Overdue means inventory rows for this class and crib with no count date and
                    // a due date before today.
                    var invs = ItemInventory.GetList("CYCLECOUNTSETTINGSNO={0} AND DATECOUNTED IS NULL AND ITEMINVENTORY.CRIB = {1} AND DATEDUE < {2}", "", obj.CacheObject.CycleCountSettingsNo, cribItem, DateTimeHelper.CurrentDate);
                    overdueCount += invs.Count;
                    // totalSchedBins sums the classes' SchedBins, while overdueCount counts rows.
                    // For example, two classes with 10 and 5 scheduled bins and 3 overdue rows
                    // give 15 and 3.
                    totalSchedBins += obj.SchedBins;
                    list.AddRange(invs);
                }
            }
            return list;
        }
        /// <summary>
        /// Initializes the cycle count information necessary to handle cycle count related tasks.
		/// Contains no TransactionContext parameter.
        /// </summary>
        /// <param name="crib">Crib id</param>
        public static void InitBinData(int crib)
        {
            InitBinData(crib, true, false);
        }
        /// <summary>
        /// Initializes the cycle count information necessary to handle cycle count related tasks.
		/// Contains no TransactionContext parameter.
        /// </summary>
        /// <param name="crib">Crib id</param>
        /// <param name="recalculateSchedule">Recalculate bins to schedule if true</param>
        /// <param name="autoScheduleOnly">Only analyze CCS objects which are set for automatic scheduling, if true</param>
        public static void InitBinData(int crib, bool recalculateSchedule, bool autoScheduleOnly)
        {
            // Flushing first keeps statistics from an earlier crib out of this crib's list.
            FlushCache();
            CycleCountSettings.LoadCache(crib);
            List<CycleCountSettings> allSettings = new List<CycleCountSettings>();
            CycleCountSettings.GetCycleCountSettingsList(ref allSettings);
            foreach (CycleCountSettings setting in allSettings)
            {
                // With autoScheduleOnly, settings whose AutoScheduleOption is null or zero get no
                // statistics object.
                if (autoScheduleOnly && setting.AutoScheduleOption.GetValueOrDefault() == 0) continue;

                CycleCountStatisticsObj obj = new CycleCountStatisticsObj(setting);
                obj.Crib = crib;
                obj.CalcDates();
                CycleCountStatisticsObj.CCStatisticsList.Add(obj);
            }

            // Both recalculations run over the whole static list once it is complete, in this
            // order.
            if (recalculateSchedule)
            {
                CycleCountStatisticsObj.CalcCurrentlyScheduledList();
                CycleCountStatisticsObj.CalcBinsToSchedList();
            }
        }

        /// <summary>
        /// Clears both caches and the static list; everything InitBinData loaded is gone until its
        /// next call.
        /// </summary>
        public static void FlushCache()
        {
            CycleCountStatisticsObj.CacheCribBin.ClearCache();
            CycleCountSettings.SettingsCache.ClearCache();
            CycleCountStatisticsObj.CCStatisticsList.Clear();
        }

        /// <summary>
        /// Finds the lowest COUNT or DSCRP transaction number for the bin after the cycle's begin
        /// date. It returns false with 0 when there is none; with no begin date it returns true
        /// with pTransNo 0, so callers must check both outputs.
        /// </summary>
        public static bool GetFirstCycleCountTrans(CycleCountStatisticsObj pObj, out int pTransNo)
        {
            bool bRtn = true;

            if (pObj.BeginDate != DateTime.MinValue)
            {
                int? trans = TRANS.Min<int>("TRANSNUMBER", "CRIBBIN = {0} AND TYPEDESCRIPTION IN ('COUNT', 'DSCRP') AND TRANSDATE > {1}", pObj.CribBin, pObj.BeginDate);
                if (trans.HasValue && (trans.Value != 0))
                {
                    pTransNo = trans.Value;
                    bRtn = true;
                }
                else
                {
                    pTransNo = 0;
                    bRtn = false;
                }
            }
            else
            {
                pTransNo = 0;
            }

            return bRtn;
        }

        public static void ResetDate(int crib)
        {
        }

        /// <summary>
        /// Records a wrong bin transaction for the serial found in the given bin, unless one was already recorded since the cycle began, and purges the last count date of the serial.
        /// </summary>
        /// <param name="serial">Serial to be marked</param>
        /// <param name="employeeId">Employee recording the transaction</param>
        /// <param name="cribBin">Bin in which the serial was found.</param>
        /// <param name="context">Pass transaction when applicable. Preferable cross Business Object.</param>
        /// <returns>The serial</returns>
        public static ItemSerial MarkSerialIdMisplaced(ItemSerial serial, string employeeId, STATION cribBin, TransactionContext context)
        {
            CycleCountStatisticsObj obj = cribBin.GetCycleCountStatisticsObject(true);
            // Skips recording when a WRGBN transaction for this serial and bin already exists
            // since the begin date. With no begin date the check is bypassed and a transaction is
            // always recorded.
            if (obj.BeginDate != default(DateTime) && TRANS.Count("CRIBBIN={0} AND SERIALID={1} AND TRANSDATE >= {2} AND TYPEDESCRIPTION = {3}", cribBin.CribBin, serial.SerialID, obj.BeginDate, "WRGBN") != 0)
                return serial;

            // The transaction goes on the bin where the serial was found, with OtherCribBin set to
            // the serial's recorded bin, a quantity of one and no cost.
            TRANS misPlacedTrans = TRANS.Create(cribBin, "WRGBN", DateTimeHelper.CurrentTime);
            misPlacedTrans.Quantity = 1;
            misPlacedTrans.Employee = employeeId;
            misPlacedTrans.SerialID = serial.SerialID;
            misPlacedTrans.Cost = 0.0M;
            misPlacedTrans.OtherCribBin = serial.CribBin;
            misPlacedTrans.Update(context);
            // Clearing DateLastCount makes the serial match the uncounted criteria in
            // CheckSerializedBinCount, which accept a null DateLastCount.
            serial.DateLastCount = null;
            serial.Update(context);
            return serial;
        }

        /// <summary>
        /// Directly record the count serialized bin count and bin quantity and return similar but different bin count. 
        /// Subject caller to call serial count.
        /// </summary>
        /// <param name="transaction">Pass transaction when applicable. Preferable cross Business Object.</param>
        public static int CheckSerializedBinCount(STATION bin, DateTime refTime, InventoryManager.RecordSerialIDCountFlag record, TransactionContext transaction)
        {
            if (bin == null)
                throw new ArgumentNullException("No bin specified for checking serialized bin count", (Exception)null);
            string criteria;
            int binCount = -1;
            string refTimeStr = DatabaseHelper.GetDateTimeString(refTime);
            // Single quotes are doubled so the bin value can sit inside the quoted SQL literals
            // built below.
            string cribBinSql = (bin.CribBin ?? string.Empty).Replace("'", "''");
            CycleCountStatisticsObj obj = bin.GetCycleCountStatisticsObject(true);
            // With auto-count on, an uncounted serial is one in this exact bin that has not been
            // counted since the cycle's begin date; otherwise the serial bin filter is used, with
            // refTime as the cutoff.
            if (obj.CacheObject.AutoCountSerialIDBinOption.GetValueOrDefault() != 0)
            {
                string beginDateStr = DatabaseHelper.GetDateTimeString(obj.BeginDate);
                criteria = string.Format("ItemSerial.CribBin = '{0}' AND (ItemSerial.DateLastCount IS NULL OR ItemSerial.DateLastCount<{1})", cribBinSql, beginDateStr);
            }
            else
            {
                criteria = ItemSerial.GetBinQuantityFilter(bin.CribBin);
                criteria += string.Format(" AND (ItemSerial.DateLastCount IS NULL OR ItemSerial.DateLastCount<{0})", refTimeStr);
            }
            // binCount, the number of serials still uncounted, is the return value whatever
            // happens afterwards.
            binCount = ItemSerial.Count(criteria);

            // Recording happens for any value other than None. If serials remain uncounted, or the
            // flag is exactly CountOnly, the counts are written to ItemInventory; if none remain
            // and the flag is anything else, only the bin count validator is updated. MarkValid |
            // CountOnly is not equal to CountOnly, so it takes the validator branch when binCount
            // is zero.
            if (record != InventoryManager.RecordSerialIDCountFlag.None)
            {
                if (binCount != 0 || record == InventoryManager.RecordSerialIDCountFlag.CountOnly)
                {
                    // Get bin quantity
                    if (obj.CacheObject.AutoCountSerialIDBinOption.GetValueOrDefault() != 0)
                    {
                        criteria = string.Format("ItemSerial.CribBin='{0}'", cribBinSql);
                    }
                    else
                    {
                        criteria = ItemSerial.GetBinQuantityFilter(bin.CribBin);
                    }
                    int binQty;
                    // If either count query throws, the method returns binCount without writing
                    // anything.
                    try
                    {
                        binQty = ItemSerial.Count(criteria);
                    }
                    catch
                    {
                        return binCount;
                    }

                    // Get bincount
                    if (obj.CacheObject.AutoCountSerialIDBinOption.GetValueOrDefault() != 0)
                    {
                        // Counted serials are those counted strictly after the begin date here,
                        // but on or after refTime in the other branch.
                        criteria = string.Format("ItemSerial.CribBin='{0}' AND ItemSerial.DateLastCount>{1}", cribBinSql, DatabaseHelper.GetDateTimeString(obj.BeginDate));
                    }
                    else
                    {
                        criteria = ItemSerial.GetBinQuantityFilter(bin.CribBin);
                        criteria += string.Format(" AND ItemSerial.DateLastCount >= {0}", refTimeStr);
                    }
                    int binCountValue;
                    try
                    {
                        binCountValue = ItemSerial.Count(criteria);
                    }
                    catch
                    {
                        return binCount;
                    }

                    // When the bin has no inventory record, one is created from the bin, the
                    // current user and the class's settings number.
                    ItemInventory inv = ItemInventory.Get(bin.CribBin);
                    if (inv == null)
                    {
                        inv = ItemInventory.Create();
                        inv.CribBin = bin.CribBin;
                        inv.DateRequested = DateTimeHelper.CurrentTime;
                        inv.EmployeeNumber = EMPLOYEE.GetCurrentUserId();
                        inv.Crib = bin.Crib;
                        inv.ItemNumber = bin.Item;
                        if (obj != null && obj.CacheObject != null)
                        {
                            inv.CycleCountSettingsNo = obj.CacheObject.CycleCountSettingsNo;
                        }
                    }
                    // Counted serials go to BinCount and all serials in the bin go to BinQuantity.
                    // In the refTime branch, for example, 8 serials with 6 counted store 6 and 8,
                    // and the method returns the 2 still uncounted.
                    inv.BinCount = binCountValue;
                    inv.BinQuantity = binQty;
                    inv.DateCounted = DateTimeHelper.CurrentTime;
                    inv.Update(transaction);
                }
                else
                {
                    // With nothing left uncounted, the validator for the bin is updated in the
                    // same transaction instead.
                    BinCountValidator.Create(bin.CribBin).Update(transaction);
                }
            }
            return binCount;
        }
        
        #endregion
    }
}
