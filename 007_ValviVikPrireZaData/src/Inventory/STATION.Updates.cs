using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Which of a bin's worked-out columns DelayedUpdateBin brings up to date. The f... flags
    /// hold back parts of the update; several names are kept for the same part.
    /// </summary>
    [Flags]
    public enum DelayedUpdateFlags
    {
        None = 0,
        Quantity = 0x00000001,
        UpdateQuantity = Quantity,
        UpdateTotalQuantity = Quantity,
        UpdateAggregateQuantities = Quantity,
        OnHand = Quantity,
        BinQty = 0x00000002,
        BinQuantity = BinQty,
        BinUpdateBinQty = BinQty,
        ChangeBinQuantity = BinQty,
        bQuantity = BinQty,
        CBREC = 0x00000004,
        UpdatePending = 0x00000008,
        BinUpdatePendingQty = UpdatePending,
        Available = UpdatePending,
        Un = UpdatePending,
        transfersOut = 0x00000010,
        Usage = 0x00000020,
        UsageStatistic = Usage,
        SetUsageFlags = Usage,
        TransferStatistic = Usage,
        LocationStatistic = 0x00000040,
        bLocationStatus = LocationStatistic,
        UpdateNextCountDate = LocationStatistic,
        UpdateStatusCodes = LocationStatistic,
        Consignment = 0x00000080,
        Totals = 0x00000100,
        UpdateInventeryTotals = Totals,
        AverageCostRunningTotals = Totals,
        BinUpdateCostOfABin = Totals,
        bCostAndLimitFields = Totals,
        UpdateLastReceipt = 0x00000200,
        bIssues = 0x00000400,
        IssuedFlag = bIssues,
        IssuedUpdate = bIssues,
        BinUpdateOnlyOnIssue = bIssues,
        Basics = Quantity | BinQty | UpdatePending | transfersOut,
        TRANSCOMPLETE = 0x00000800,
        BinCalledByTransaction = TRANSCOMPLETE,
        MarkProcessingNeeded = 0x00001000,
        AddPendingReworkTransaction = 0x00002000,
        TurnInAfterUpdateAutomatically = 0x00004000,
        fInsertedPromptedDefaultedTransaction = 0x00008000,
        _DONT_ADJUST_TOTAL_QUANTITY = 0x00010000,
        fDelayInactiveItemUpdate = 0x00020000,
        fDelayMinMaxUpdate = 0x00040000,
        fDelayUsageUpdate = 0x00080000
    }

    /// <summary>
    /// The rest of STATION: bringing its worked-out quantities up to date, order need and
    /// check-out time limits.
    /// </summary>
    public partial class STATION
    {
        #region DelayedUpdateBin

        private const string OpenTransferFilter = "(TRANSFERSTATUS IS NULL OR TRANSFERSTATUS < 3)";

        /// <summary>
        /// Works out again the columns that flags name from the rows that feed them: OnOrder from
        /// the open transfers into the bin, TransfersOut from those out of it, Quantity (the bin
        /// quantity plus what is checked out of the bin) and UsageThisMonth from this month's usage
        /// transactions. The bin is changed in memory; the caller saves it.
        /// </summary>
        public void DelayedUpdateBin(DelayedUpdateFlags flags)
        {
            if (string.IsNullOrEmpty(_cribBin))
            {
                return;
            }
            if ((flags & (DelayedUpdateFlags.UpdatePending | DelayedUpdateFlags.CBREC | DelayedUpdateFlags.Quantity)) != 0)
            {
                OnOrder = Transfers.Sum<int>("QUANTITY", "CRIBBINTO={0} AND " + OpenTransferFilter, _cribBin);
            }
            if ((flags & (DelayedUpdateFlags.transfersOut | DelayedUpdateFlags.UpdatePending)) != 0)
            {
                TransfersOut = Transfers.Sum<int>("QUANTITY", "CRIBBINFROM={0} AND " + OpenTransferFilter, _cribBin);
            }
            if ((flags & (DelayedUpdateFlags.Quantity | DelayedUpdateFlags.BinQty | DelayedUpdateFlags.CBREC)) != 0
                && (flags & DelayedUpdateFlags._DONT_ADJUST_TOTAL_QUANTITY) == 0)
            {
                ResetPlantQuantity();
            }
            if ((flags & DelayedUpdateFlags.Usage) != 0 && (flags & DelayedUpdateFlags.fDelayUsageUpdate) == 0)
            {
                DateTime now = DateTime.Now;
                DateTime monthStart = new DateTime(now.Year, now.Month, 1);
                UsageThisMonth = TRANS.Sum<int>("QUANTITY", "CRIBBIN={0} AND USAGETYPE={1} AND TRANSDATE>={2}",
                    _cribBin, (byte)TRANS.TransactionUsageTypes.USAGE_COUNT, monthStart);
            }
            if ((flags & DelayedUpdateFlags.fDelayMinMaxUpdate) == 0
                && (flags & (DelayedUpdateFlags.Quantity | DelayedUpdateFlags.BinQty | DelayedUpdateFlags.UpdatePending)) != 0)
            {
                ComputeOrderNeed();
            }
        }

        /// <summary>
        /// The same for a bin given by its key: inside the transaction in progress the bin is read
        /// and written in it, otherwise it is read and saved on its own.
        /// </summary>
        public static void DelayedUpdateBin(string cribBin, DelayedUpdateFlags flags)
        {
            if (string.IsNullOrEmpty(cribBin))
            {
                return;
            }
            TransactionContext context = TransactionContext.IsTransactionInProgress(DatabaseKey)
                ? TransactionContext.GetTransactionContext(DatabaseKey)
                : null;
            if (context != null)
            {
                STATION s = STATION.Get(context, cribBin);
                if (s != null)
                {
                    s.DelayedUpdateBin(flags);
                    s.Update(context);
                }
            }
            else
            {
                STATION s = STATION.Get(cribBin);
                if (s != null)
                {
                    s.DelayedUpdateBin(flags);
                    s.Save();
                }
            }
        }

        #endregion

        #region Quantity changer and pending prices

        private ISimpleTransaction _binQuantityChanger;

        private static Func<STATION, ISimpleTransaction> _quantityChangeFactory;

        /// <summary>
        /// The object that records a change of this bin's quantity. Like EMPLOYEE's
        /// PasswordChanger it is written, in the same transaction, when the bin is saved.
        /// </summary>
        [Browsable(false)]
        public ISimpleTransaction BinQuantityChanger
        {
            get { return _binQuantityChanger; }
            set
            {
                if (!object.Equals(value, _binQuantityChanger))
                {
                    _binQuantityChanger = value;
                    PropertyHasChanged("BinQuantityChanger");
                }
            }
        }

        /// <summary>
        /// Makes the quantity changer of a bin whose item changes on save when none was set.
        /// </summary>
        public static void SetQuantityChangeFactory(Func<STATION, ISimpleTransaction> factory)
        {
            _quantityChangeFactory = factory;
        }

        protected override void OnSave(TransactionContext transaction)
        {
            base.OnSave(transaction);
            if (!IsNew && _binQuantityChanger == null && _quantityChangeFactory != null && IsDirtyField("_item"))
            {
                _binQuantityChanger = _quantityChangeFactory(this);
            }
        }

        /// <summary>
        /// The changer is written after the bin row, so the quantities it sets are the last ones.
        /// </summary>
        protected override void OnSaved(TransactionContext transaction)
        {
            base.OnSaved(transaction);
            SaveCustomFields(transaction);
            if (_binQuantityChanger != null)
            {
                ISimpleTransaction changer = _binQuantityChanger;
                _binQuantityChanger = null;
                changer.Update(transaction);
            }
        }

        private static PropertyInfo<WORMapperBusinessListBase<PendingPrice>> PendingPriceListProperty =
            RegisterProperty<WORMapperBusinessListBase<PendingPrice>>(new PropertyInfo<WORMapperBusinessListBase<PendingPrice>>("PendingPriceList"));

        /// <summary>
        /// The price changes waiting on this bin, first one first.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<PendingPrice> PendingPriceList
        {
            get { return GetRelatedChildList<PendingPrice>(PendingPriceListProperty); }
        }

        private static PropertyInfo<WORMapperBusinessListBase<PendingOrder>> PendingOrderListProperty =
            RegisterProperty<WORMapperBusinessListBase<PendingOrder>>(new PropertyInfo<WORMapperBusinessListBase<PendingOrder>>("PendingOrderList"));

        /// <summary>
        /// The orders waiting to be placed for this bin.
        /// </summary>
        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<PendingOrder> PendingOrderList
        {
            get { return GetRelatedChildList<PendingOrder>(PendingOrderListProperty); }
        }

        /// <summary>
        /// The first price change waiting on the bin, or null.
        /// </summary>
        public PendingPrice GetFirstPendingPriceChange()
        {
            return PendingPriceList.Count == 0 ? null : PendingPriceList[0];
        }

        #endregion

        /// <summary>
        /// Sets Quantity, the bin's quantity in the plant: what the bin holds plus what is checked
        /// out of it.
        /// </summary>
        public void ResetPlantQuantity()
        {
            Quantity = _binQuantity.GetValueOrDefault() + CHECKOUT.Sum<int>("QUANTITY", "CRIBBIN={0}", _cribBin);
        }

        #region Ordering

        /// <summary>
        /// Sets OrderNowQuantity: when the stock in and on its way to the bin, less what is going
        /// out, is at or below the order point, enough to fill the bin to Maximum (at least
        /// MinOrder); otherwise 0. A ForceOrder quantity is always ordered.
        /// </summary>
        public void ComputeOrderNeed()
        {
            int available = _binQuantity.GetValueOrDefault() + _onOrder.GetValueOrDefault() - _transfersOut.GetValueOrDefault();
            int need = 0;
            if (!_stopOrdering.GetValueOrDefault() && available <= EffectiveOrderPoint
                && (_overrideOrderPoint.HasValue || _orderPoint.HasValue || _maximum.HasValue))
            {
                int fillTo = Math.Max(_maximum.GetValueOrDefault(), EffectiveOrderPoint + 1);
                need = Math.Max(fillTo - available, _minOrder.GetValueOrDefault());
            }
            if (_forceOrder.GetValueOrDefault() > need)
            {
                need = _forceOrder.Value;
            }
            OrderNowQuantity = need;
        }

        #endregion

        #region Check-out time limit

        /// <summary>
        /// How long an issue from this bin may stay checked out: the bin's limit in hours, else
        /// the item's; null when neither is set or the limit is 0.
        /// </summary>
        public TimeSpan? ComputeCheckOutTimeLimit()
        {
            return ComputeCheckOutTimeLimit(-1);
        }

        /// <summary>
        /// With nHours 0 or more, nHours is the limit instead of the bin's and item's.
        /// </summary>
        public TimeSpan? ComputeCheckOutTimeLimit(int nHours)
        {
            int hours = nHours;
            if (hours < 0)
            {
                hours = _stationCheckOutTimeLimit.HasValue
                    ? _stationCheckOutTimeLimit.Value
                    : (InventoryItem == null ? 0 : InventoryItem.CheckOutTimeLimit.GetValueOrDefault());
            }
            if (hours <= 0)
            {
                return null;
            }
            return TimeSpan.FromHours(hours);
        }

        #endregion

        #region Primary and alternate bins

        /// <summary>
        /// Makes a new bin the primary bin of its item in the crib when the item has none there,
        /// otherwise an alternate bin pointing at that primary bin.
        /// </summary>
        public static void InitPrimarySecondaryBin(ValviVik.PrireZa.Data.Crib crib, STATION station)
        {
            STATION primary = null;
            foreach (STATION s in GetBinsForItem(station.Item, crib.CribMember, AreaOption.Controlled, false))
            {
                if (!string.Equals(s.CribBin, station.CribBin) && (string.IsNullOrEmpty(s.PrimaryCribBin) || string.Equals(s.PrimaryCribBin, s.CribBin)))
                {
                    primary = s;
                    break;
                }
            }
            if (primary == null)
            {
                station.PrimaryCribBin = station.CribBin;
            }
            else
            {
                station.PrimaryCribBin = primary.CribBin;
                station.BinType = (byte)BinTypes.AlternateBin;
            }
        }

        #endregion

        #region Bin changes

        /// <summary>
        /// Moves this month's usage of this bin to another bin; with bUpdate both bins are written
        /// in the transaction. False when the other bin does not exist.
        /// </summary>
        public bool TransferUsage(TransactionContext context, string toCribBin, bool bUpdate)
        {
            STATION to = STATION.Get(context, toCribBin);
            if (to == null)
            {
                return false;
            }
            to.UsageThisMonth = to.UsageThisMonth.GetValueOrDefault() + _usageThisMonth.GetValueOrDefault();
            UsageThisMonth = 0;
            if (bUpdate)
            {
                to.Update(context);
                this.Update(context);
            }
            return true;
        }

        /// <summary>
        /// Blanks every column except the key, so the bin stays as an empty location.
        /// </summary>
        public void ClearRecord()
        {
            string cribBin = _cribBin;
            foreach (System.Reflection.PropertyInfo p in typeof(STATION).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
            {
                if (p.CanWrite && p.GetSetMethod() != null && p.Name != "CribBin" && p.GetIndexParameters().Length == 0)
                {
                    Type t = p.PropertyType;
                    if (!t.IsValueType || Nullable.GetUnderlyingType(t) != null)
                    {
                        p.SetValue(this, null, null);
                    }
                    else
                    {
                        p.SetValue(this, Activator.CreateInstance(t), null);
                    }
                }
            }
            CribBin = cribBin;
        }

        /// <summary>
        /// The item of a bin may change only while the bin is empty and no serial ID, check-out
        /// or open transfer refers to it. With bIgnoreQuantity the quantities are not looked at.
        /// </summary>
        public bool CanChangeItemNumber(bool bIgnoreQuantity)
        {
            if (!bIgnoreQuantity && !IsEmpty(false))
            {
                return false;
            }
            return IsNew || CanDeleteKey(_cribBin);
        }

        /// <summary>
        /// For a serialized bin: DateLastCount becomes the oldest last count date of the serial IDs
        /// in it.
        /// </summary>
        public void ComputeSerializedDateLastCount()
        {
            DateTime? oldest = null;
            foreach (ItemSerial s in SerialIDCollection)
            {
                if (s.DateLastCount.HasValue && (oldest == null || s.DateLastCount < oldest))
                {
                    oldest = s.DateLastCount;
                }
            }
            if (oldest.HasValue)
            {
                DateLastCount = oldest;
            }
        }

        #endregion
    }
}
