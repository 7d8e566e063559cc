/*
 * Reverses an earlier stock transaction and the totals it touched. Create wraps the transaction
 * and runs the validation rules. Those rules fetch the related records into managed properties:
 * bins, item, employee, checkout, reservation, serial item, work order and lot helper. A later
 * Update inside a TransactionContext runs CancelTrans. CancelTrans writes a negating transaction
 * and puts the quantity back in the bin. It also rolls back usage and spending totals, reopens
 * checkouts, reservations and work order lines, and marks the original cancelled when all of it is
 * reversed. CancelTrans reads what the rules stored, so the rules must run before Update.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    /// <summary>
    /// Editable CSLA object saved through a TransactionContext. Related records are cached in
    /// managed properties between rule checking and the cancel itself.
    /// </summary>
    [Serializable]
    public class TransactionCanceller : TransactionableObject<TransactionCanceller>, IUserTableDataCache, IUserValuePrefix
    {
        /// <summary>
        /// Created on first access through the IUserTableDataCache getter; stays null until then,
        /// which is what IsCacheLoaded reports.
        /// </summary>
        private UserTableDataCache _userTableDataCache;
        /// <summary>
        /// Plain backing field with manual change notification, kept outside the CSLA field
        /// manager.
        /// </summary>
        private Nullable<int> _transUsage;
        /// <summary>
        /// Derived by the NewPrice setter from the quantity and the new price; only this class and
        /// its assembly can set it.
        /// </summary>
        private Nullable<decimal> _cost;

        /// <summary>
        /// CSLA managed property registrations. NewDetail and NewPrice test
        /// FieldManager.FieldExists to tell a field that was never loaded from one that holds null.
        /// </summary>
        static PropertyInfo<TRANSDETAIL> NewDetailProperty = RegisterProperty<TRANSDETAIL>(new PropertyInfo<TRANSDETAIL>("NewDetail"));
        static PropertyInfo<Nullable<decimal>> NewPriceProperty = RegisterProperty<Nullable<decimal>>(new PropertyInfo<Nullable<decimal>>("NewPrice"));
        static PropertyInfo<Nullable<DateTime>> TransDateProperty = RegisterProperty<Nullable<DateTime>>(new PropertyInfo<Nullable<DateTime>>("TransDate"));
        static PropertyInfo<String> StatusReasonCodeProperty = RegisterProperty<String>(new PropertyInfo<String>("StatusReasonCode"));
        static PropertyInfo<String> ReasonCodeProperty = RegisterProperty<String>(new PropertyInfo<String>("ReasonCode"));
        static PropertyInfo<String> CommentsProperty = RegisterProperty<String>(new PropertyInfo<String>("Comments"));
        static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
        static PropertyInfo<TRANS> TransToCancelProperty = RegisterProperty<TRANS>(new PropertyInfo<TRANS>("TransToCancel"));
        static PropertyInfo<INVENTRY> ItemProperty = RegisterProperty<INVENTRY>(new PropertyInfo<INVENTRY>("Item"));
        static PropertyInfo<STATION> BinProperty = RegisterProperty<STATION>(new PropertyInfo<STATION>("Bin"));
        static PropertyInfo<EMPLOYEE> EmployeeProperty = RegisterProperty<EMPLOYEE>(new PropertyInfo<EMPLOYEE>("Employee"));
        static PropertyInfo<ItemSerial> SerialItemProperty = RegisterProperty<ItemSerial>(new PropertyInfo<ItemSerial>("SerialItem"));
        static PropertyInfo<CHECKOUT> CheckoutRecordProperty = RegisterProperty<CHECKOUT>(new PropertyInfo<CHECKOUT>("CheckoutRecord"));
        static PropertyInfo<PendingPrice> PendingPriceRecordProperty = RegisterProperty<PendingPrice>(new PropertyInfo<PendingPrice>("PendingPriceRecord"));
        static PropertyInfo<Reservation> ReservationRecordProperty = RegisterProperty<Reservation>(new PropertyInfo<Reservation>("ReservationRecord"));
        static PropertyInfo<ReservationDetail> ResDetailProperty = RegisterProperty<ReservationDetail>(new PropertyInfo<ReservationDetail>("ResDetail"));
        static PropertyInfo<STATION> PrimaryBinProperty = RegisterProperty<STATION>(new PropertyInfo<STATION>("PrimaryBin"));
        static PropertyInfo<WOTaskItem> WoTaskItemProperty = RegisterProperty<WOTaskItem>(new PropertyInfo<WOTaskItem>("WoTaskItem"));
        static PropertyInfo<WO> WorkOrderProperty = RegisterProperty<WO>(new PropertyInfo<WO>("WorkOrder"));
        static PropertyInfo<LotNumberManager> LotHelperProperty = RegisterProperty<LotNumberManager>(new PropertyInfo<LotNumberManager>("LotHelper"));
        static PropertyInfo<STATION> UsageStationProperty = RegisterProperty<STATION>(new PropertyInfo<STATION>("UsageStation"));
        static PropertyInfo<int> CancelTransNumberProperty = RegisterProperty<int>(new PropertyInfo<int>("CancelTransNumber"));

        /// <summary>
        /// Private, so instances come only from Create, which also runs the rules.
        /// </summary>
        private TransactionCanceller()
        {
            /* IEditableObject makes life HELL with WORMapper */
            DisableIEditableObject = true;
        }

        /// <summary>
        /// A null quantity on the transaction becomes 0 here, and CancelTrans treats 0 as cancel
        /// the whole transaction.
        /// </summary>
        public static TransactionCanceller Create(TRANS tr)
        {
            return Create(tr, tr.Quantity.GetValueOrDefault());
        }

        /// <summary>
        /// Quantity is the number of units to reverse. 0 means the full original quantity, and any
        /// other value cancels part of it.
        /// </summary>
        public static TransactionCanceller Create(TRANS tr, int quantity)
        {
            TransactionCanceller tc = new TransactionCanceller();
            // Set first, because assigning it runs its rules (TransactionRequired fetches the
            // related records), and the rules on Quantity read TransToCancel.
            tc.TransToCancel = tr;
            tc.Quantity = quantity;
            tc.TransDate = tr.Transdate;
            tc.NewPrice = tr.NewPrice;

            // Runs every rule so the related records (CheckoutRecord, UsageStation, LotHelper,
            // PrimaryBin and the rest) are loaded before Update needs them.
            tc.ValidationRules.CheckRules();

            // When return reason codes are turned on, the new detail's reason code is pre-filled
            // with the configured default, which may be empty.
            if (GlobalSettingsCache.Get("Options", "ReasonCode_RETN", false))
                tc.ReasonCode = GlobalSettingsCache.Get("Options", "ReasonCode_RETN_Def", string.Empty);

            return tc;
        }

        /// <summary>
        /// Saving the object performs the cancel; all writes share the caller's TransactionContext.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            CancelTrans(transaction);
        }

        #region Implementation of IUserTableDataCache
        /// <summary>
        /// Lazily builds the cache. The field is assigned before LoadUserTableDataCache(this) runs,
        /// so code that reads this property during loading gets the same instance instead of
        /// starting another load.
        /// </summary>
        UserTableDataCache IUserTableDataCache.UserTableDataCache
        {
            get
            {
                if (_userTableDataCache == null)
                {
                    _userTableDataCache = new UserTableDataCache();
                    UserTableInfo.LoadUserTableDataCache(this);
                }
                return _userTableDataCache;
            }
        }

        /// <summary>
        /// True once the UserTableDataCache getter has run at least once.
        /// </summary>
        bool IUserTableDataCache.IsCacheLoaded
        {
            get { return this._userTableDataCache != null; }
        }

        #endregion

        #region Mapped/Referential Properties

        /// <summary>
        /// The mapped properties below read straight through to TransToCancel and throw if it is
        /// null.
        /// </summary>
        public string ItemNumber
        {
            get { return this.TransToCancel.Item; }
        }

        public string CribBin
        {
            get { return this.TransToCancel.CribBin; }
        }

        public int Transnumber
        {
            get { return this.TransToCancel.Transnumber; }
        }

        public string TypeDescription
        {
            get { return this.TransToCancel.TypeDescription; }
        }

        public string Description1
        {
            get { return TransToCancel.InventoryObject.Description1; }
        }

        public string ItemDescription
        {
            get { return TransToCancel.InventoryObject.Description1; }
        }


        public Nullable<short> RepairCalCycle
        {
            get { return TransToCancel.RepairCalCycle; }
        }

        public Nullable<int> OriginalQuantity
        {
            get { return this.TransToCancel.Quantity; }
        }

        public Nullable<decimal> OriginalPrice
        {
            get { return this.TransToCancel.OriginalPrice; }
        }

        public Nullable<decimal> CurrentPrice
        {
            get { return this.TransToCancel.CurrentPrice; }
        }

        public Nullable<int> TransUsage
        {
            get { return _transUsage; }
            set
            {
                if (_transUsage != value)
                {
                    OnPropertyChanging("TransUsage", _transUsage, "_transUsage");
                    _transUsage = value;
                    OnPropertyChanged("TransUsage");
                }
            }
        }

        /// <summary>
        /// Recalculated whenever NewPrice changes to a different value.
        /// </summary>
        public Nullable<decimal> Cost
        {
            get { return _cost; }
            internal set
            {
                if (_cost != value)
                {
                    OnPropertyChanging("Cost", _cost, "_cost");
                    _cost = value;
                    OnPropertyChanged("Cost");
                }
            }
        }

        /// <summary>
        /// Built on first read and cached in the field manager. It stamps the current user and
        /// time, and a TransNo that is still 0 until CancelTrans saves the cancel and overwrites
        /// it. Reading ReasonCode also triggers this.
        /// </summary>
        public TRANSDETAIL NewDetail
        {
            get
            {
                if (!FieldManager.FieldExists(NewDetailProperty))
                {
                    TRANSDETAIL dt = TRANSDETAIL.Create();
                    dt.TransDetailEmployeeID = EMPLOYEE.GetCurrentUserId();
                    dt.TransDetailDate = DateTime.Now;
                    dt.TransNo = this.CancelTransNumber;

                    LoadProperty(NewDetailProperty, dt);
                }
                return GetProperty(NewDetailProperty);
            }
        }

        /// <summary>
        /// Defaults to OriginalPrice on first read. Create sets it from the transaction's NewPrice
        /// instead.
        /// </summary>
        public Nullable<decimal> NewPrice
        {
            get
            {
                if (!FieldManager.FieldExists(NewPriceProperty))
                {
                    // LoadProperty stores the default without raising change events or marking the
                    // object dirty.
                    LoadProperty(NewPriceProperty, this.OriginalPrice);
                }
                return GetProperty(NewPriceProperty);
            }
            set
            {
                if (value != NewPrice)
                {
                    SetProperty(NewPriceProperty, value);

                    // A zero Quantity is priced as one unit. With a price of 5, Quantity 0 gives
                    // Cost 5 and Quantity 3 gives Cost 15; a null price counts as 0.
                    this.Cost = (this.Quantity == 0 ? 1 : Quantity) * value.GetValueOrDefault();
                }
            }
        }

        public String IssuedTo
        {
            get { return TransToCancel.IssuedTo; }
        }

        public String IssuedToName
        {
            get { return TransToCancel.IssuedToName; }
        }

        public String TransEmployee
        {
            get { return TransToCancel.Employee; }
        }

        public String TransEmployeeName
        {
            get { return TransToCancel.EmployeeName; }
        }

        public String User1
        {
            get { return TransToCancel.User1; }
        }

        public String User2
        {
            get { return TransToCancel.User2; }
        }

        public String User3
        {
            get { return TransToCancel.User3; }
        }

        public String User4
        {
            get { return TransToCancel.User4; }
        }

        public String User5
        {
            get { return TransToCancel.User5; }
        }

        public String User6
        {
            get { return TransToCancel.User6; }
        }
        #endregion

        #region Additional Properties

        public String SerialID
        {
            get { return this.TransToCancel.SerialID; }
        }

        public Nullable<DateTime> TransDate
        {
            get { return GetProperty(TransDateProperty); }
            set { SetProperty(TransDateProperty, value); }
        }

        public String StatusReasonCode
        {
            get { return GetProperty(StatusReasonCodeProperty); }
            set { SetProperty(StatusReasonCodeProperty, value); }
        }

        /// <summary>
        /// Stored on NewDetail rather than in a managed field, so it is saved with the detail
        /// record. The setter raises the change itself because SetProperty is not used.
        /// </summary>
        public String ReasonCode
        {
            get { return this.NewDetail.TransReasonCode; }
            set
            {
                if (!String.Equals(value, this.NewDetail.TransReasonCode))
                {
                    this.NewDetail.TransReasonCode = value;
                    OnPropertyChanged("ReasonCode");
                }
            }
        }

        public String Comments
        {
            get { return GetProperty(CommentsProperty); }
            set { SetProperty(CommentsProperty, value); }
        }

        /// <summary>
        /// 0 means reverse the full original quantity. CancelTrans replaces 0 with that quantity
        /// before using it.
        /// </summary>
        public int Quantity
        {
            get
            {
                return GetProperty(QuantityProperty);
            }
            set
            {
                SetProperty(QuantityProperty, value);
            }
        }

        /// <summary>
        /// Assigning this re-runs every rule registered on TransToCancel, including the ones that
        /// reload related records.
        /// </summary>
        public TRANS TransToCancel
        {
            get
            {
                return GetProperty(TransToCancelProperty);
            }
            set
            {
                SetProperty(TransToCancelProperty, value);
            }
        }

        /// <summary>
        /// Null-safe copy of the original quantity so the validation rules can check it even when
        /// no transaction is set.
        /// </summary>
        public Nullable<int> TransQuantity
        {
            get { return (this.TransToCancel != null ? this.TransToCancel.Quantity : null); }
        }
        #endregion

        #region Referential Fields

        public INVENTRY Item
        {
            get { return GetProperty(ItemProperty); }
            set { SetProperty(ItemProperty, value); }
        }

        public STATION Bin
        {
            get { return GetProperty(BinProperty); }
            set { SetProperty(BinProperty, value); }
        }

        public EMPLOYEE Employee
        {
            get { return GetProperty(EmployeeProperty); }
            set { SetProperty(EmployeeProperty, value); }
        }

        public ItemSerial SerialItem
        {
            get { return GetProperty(SerialItemProperty); }
            set { SetProperty(SerialItemProperty, value); }
        }

        public CHECKOUT CheckoutRecord
        {
            get { return GetProperty(CheckoutRecordProperty); }
            set { SetProperty(CheckoutRecordProperty, value); }
        }

        public PendingPrice PendingPriceRecord
        {
            get { return GetProperty(PendingPriceRecordProperty); }
            set { SetProperty(PendingPriceRecordProperty, value); }
        }

        public Reservation ReservationRecord
        {
            get { return GetProperty(ReservationRecordProperty); }
            set { SetProperty(ReservationRecordProperty, value); }
        }

        public ReservationDetail ResDetail
        {
            get { return GetProperty(ResDetailProperty); }
            set { SetProperty(ResDetailProperty, value); }
        }

        public STATION PrimaryBin
        {
            get { return GetProperty(PrimaryBinProperty); }
            set { SetProperty(PrimaryBinProperty, value); }
        }

        public WOTaskItem WoTaskItem
        {
            get { return GetProperty(WoTaskItemProperty); }
            set { SetProperty(WoTaskItemProperty, value); }
        }
        public WO WorkOrder
        {
            get { return GetProperty(WorkOrderProperty); }
            set { SetProperty(WorkOrderProperty, value); }
        }
        public LotNumberManager LotHelper
        {
            get { return GetProperty(LotHelperProperty); }
            set { SetProperty(LotHelperProperty, value); }
        }

        public STATION UsageStation
        {
            get { return GetProperty(UsageStationProperty); }
            set { SetProperty(UsageStationProperty, value); }
        }

        /// <summary>
        /// 0 until CancelTrans saves the new cancel transaction and stores its number here.
        /// </summary>
        public int CancelTransNumber
        {
            get { return GetProperty(CancelTransNumberProperty); }
            set { SetProperty(CancelTransNumberProperty, value); }
        }
        #endregion

        #region Transaction methods

        /// <summary>
        /// Requires the rules to have run, because LotHelper is only assigned by CheckLotNumber and
        /// is used here without a null check. The original quantity must be a nonzero value, since
        /// it is the divisor for the unit price.
        /// </summary>
        private void CancelTrans(TransactionContext transaction)
        {
            // Unit price is taken from the original transaction's total cost: cost 10.00 over
            // quantity 4 gives 2.5 per unit.
            double cost, priceEach = Convert.ToDouble(this.TransToCancel.Cost.GetValueOrDefault(0.0M) / this.TransToCancel.Quantity.Value);
            // Full cancel: Quantity becomes the original quantity and the original cost is
            // reversed exactly. A partial cancel of 3 in the example above reverses 3 × 2.5 = 7.5.
            if (this.Quantity == 0)
            {
                this.Quantity = this.TransToCancel.Quantity.Value;
                cost = Convert.ToDouble(this.TransToCancel.Cost.GetValueOrDefault(0.0M));
            }
            else
            {
                cost = priceEach * this.Quantity;
            }

            // Resolves the original transaction's User1 to User6 values to their user table
            // objects, so their period totals can be reduced later. Only slots whose table is a
            // table entry and whose value is not empty are filled. GlobalList must hold at least
            // six entries.
            object[] userObjects = new object[6];
            for (int i = 0; i < 6; i++)
            {
                UserTableInfo uti = UserTableInfoList.GlobalList[i];
                if (!uti.IsTableEntry)
                    continue;
                string propName = string.Format("User{0}", i + 1);
                // Property name is built from the slot index: slot 0 reads User1 and slot 5 reads
                // User6.
                string key = this.TransToCancel.GetPropertyValue(propName) as string;
                if (!string.IsNullOrEmpty(key))
                {
                    userObjects[i] = uti.GetObject(key);
                }
            }

            // A usage station exists only when CheckUsageStation found the original usage type to
            // be Other. It decides whether usage is rolled back on that station or on the bin.
            bool usageRecord = false;
            if (this.UsageStation != null)
                usageRecord = true;

            //create a corresponding transaction
            TRANS tr = TRANS.Create();
            tr.Employee = EMPLOYEE.GetCurrentUserId();
            tr.IssuedTo = this.TransToCancel.IssuedTo;
            tr.Type = "X";
            tr.TypeDescription = "CANCL";
            tr.Transdate = DateTimeHelper.CurrentTime;
            tr.Crib = this.TransToCancel.Crib;
            tr.Bin = this.TransToCancel.Bin;
            tr.Item = this.TransToCancel.Item;
            // The cancel transaction negates both quantity and cost, so summing it with the
            // original gives zero for a full cancel.
            tr.Quantity = -(this.Quantity);
            UserTableInfo.CopyUserFields(this.TransToCancel, tr);
            tr.Cost = (decimal)-cost; /* issued yet to return the same amount allocated to other decipline */
            tr.Consignment = this.TransToCancel.Consignment;
            // Links the cancel back to the original by its transaction number.
            tr.RelatedKey = string.Format("{0}", this.TransToCancel.Transnumber);
            tr.OtherCribBin = this.TransToCancel.OtherCribBin;
            tr.SerialID = this.TransToCancel.SerialID;

            // Bin quantity, lot, usage and average cost change only when the bin record was found.
            if (this.Bin != null)
            {
                // note: b4 slips and the like are not populated
                if (this.Item.ItemType.GetValueOrDefault() == (short)ItemTypes.Stock
                    && this.CheckoutRecord == null)
                {
                    // Average cost is recomputed from the bin state before the returned units are
                    // added back. Stock returned against a checkout is skipped. The locals are
                    // written back to Bin and PrimaryBin afterwards.
                    STATION bin = this.Bin;
                    STATION primaryBin = this.PrimaryBin;
                    ValviVik.PrireZa.BOL.Util.AverageCostComputers.ComputeNewAverageCost(transaction, this.Item, bin, primaryBin, this.Quantity, (decimal)priceEach, true);
                    this.Bin = bin;
                    this.PrimaryBin = primaryBin;
                }

                // An empty lot-tracked bin that holds a different nonzero lot is switched to the
                // returned transaction's lot. This is checked before the quantity is added back,
                // so the bin is still empty at this point. A null bin quantity does not count as 0
                // here.
                if (this.Bin.IsTrackLotNumber)
                {
                    if ((this.Bin.StationLotNo.GetValueOrDefault(0) != 0)
                        && (this.Bin.StationLotNo.GetValueOrDefault(0) != this.TransToCancel.LotNo.GetValueOrDefault(0))
                        && (this.Bin.BinQuantity == 0))
                    {
                        this.Bin.StationLotNo = this.TransToCancel.LotNo;
                    }
                }

                // Returned units go back into the bin; a null quantity counts as 0.
                this.Bin.BinQuantity = this.Bin.BinQuantity.GetValueOrDefault() + this.Quantity;

                // record usage
                if (usageRecord)
                {
                    tr.UsageType = this.TransToCancel.UsageType;
                    tr.UsageCribBin = this.TransToCancel.UsageCribBin;
                    tr.UsageItemNumber = this.TransToCancel.UsageItemNumber;
                    // Usage is reduced on the usage station and the original usage fields are
                    // copied. Otherwise the next branch reduces the bin's own usage and marks the
                    // cancel as bin usage.
                    this.UsageStation.UsageThisMonth = this.UsageStation.UsageThisMonth.GetValueOrDefault() - this.Quantity;
                }
                else
                {
                    this.Bin.UsageThisMonth = this.Bin.UsageThisMonth.GetValueOrDefault() - this.Quantity;
                    tr.UsageType = (byte)UsageType.CribBin;
                }
                // Queues a bin refresh; Binqty records the bin quantity after the returned units
                // were added.
                STATION.DelayedUpdateBin(this.Bin.CribBin, DelayedUpdateFlags.Basics | DelayedUpdateFlags.Usage);
                tr.Binqty = this.Bin.BinQuantity;

                // The stations are saved only after all their changes above, in the order usage
                // station, primary bin, bin.
                if (usageRecord)
                    this.UsageStation.Update(transaction);
                if (this.PrimaryBin != null)
                    this.PrimaryBin.Update(transaction);
                this.Bin.Update(transaction);
            }

            // pending prices
            if (this.PendingPriceRecord != null)
            {
                // The returned quantity is added to the pending price record only if the original
                // transaction is on or after the record's creation date.
                if (this.TransToCancel.Transdate >= this.PendingPriceRecord.DateCreated.Value)
                {
                    this.PendingPriceRecord.Quantity = this.PendingPriceRecord.Quantity.GetValueOrDefault() + this.Quantity;
                    this.PendingPriceRecord.Update(transaction);
                }
            }

            // item accumulators
            if (this.Item != null)
            {
                // Item and employee totals are reduced by the full reversed cost in all three
                // periods. The user tables below check whether the original falls in each period
                // first.
                this.Item.MonthToDate = this.Item.MonthToDate.GetValueOrDefault() - (decimal)cost;
                this.Item.YearToDate = this.Item.YearToDate.GetValueOrDefault() - (decimal)cost;
                this.Item.WeekToDate = this.Item.WeekToDate.GetValueOrDefault() - (decimal)cost;
                this.Item.Update(transaction);
            }

            // employee accumulators
            if (this.Employee != null)
            {
                this.Employee.MonthToDate = this.Employee.MonthToDate.GetValueOrDefault() - (decimal)cost;
                this.Employee.YearToDate = this.Employee.YearToDate.GetValueOrDefault() - (decimal)cost;
                this.Employee.WeekToDate = this.Employee.WeekToDate.GetValueOrDefault() - (decimal)cost;
                this.Employee.Update(transaction);
            }

            // serialized item
            if (this.SerialItem != null)
            {
                // A returned serial item goes back in stock with no employee, and takes the status
                // reason code entered on this object.
                this.SerialItem.Status = (int)ItemSerialStatus.InStock;
                this.SerialItem.StatusDate = DateTimeHelper.CurrentTime;
                this.SerialItem.SerialIDEmployee = null;
                this.SerialItem.StatusReasonCode = StatusReasonCode;

                // Gauge dates are recalculated for an issued-to-returned move, passing -1 as
                // given.
                if (this.SerialItem.Gauge != null)
                {
                    ValviVik.PrireZa.BOL.Managers.SerialItemManager.SerialItemManager.RecalcGaugeDates(
                        this.SerialItem.Gauge, this.SerialItem, -1, SerialStatusTransitionFlags.TransitionFromIssued | SerialStatusTransitionFlags.TransitionToReturned);
                }
                this.SerialItem.Update(transaction);

                // Status history is written after the serial item is saved, using the cancel
                // transaction's employee and date.
                this.SerialItem.RecordStatusHistory(transaction, tr.Employee, tr.Transdate.Value);
            }

            // checkout records
            if (this.CheckoutRecord != null)
            {
                // Bin id is captured before the checkout may be deleted.
                string binId = this.CheckoutRecord.CribBin;
                // Returning at least the checked-out quantity deletes the checkout. Otherwise cost
                // is scaled to what remains: quantity 10 with cost 50, returning 4, leaves 6 with
                // cost 50 × 6 / 10 = 30.
                if (this.Quantity >= this.CheckoutRecord.Quantity.GetValueOrDefault())
                {
                    this.CheckoutRecord.Delete(transaction);
                }
                else
                {
                    int rem = this.CheckoutRecord.Quantity.GetValueOrDefault() - this.Quantity;
                    this.CheckoutRecord.Cost = (this.CheckoutRecord.Cost.GetValueOrDefault(0.0M) * rem) / this.CheckoutRecord.Quantity.Value;
                    this.CheckoutRecord.Quantity = (short)rem;
                    this.CheckoutRecord.Update(transaction);
                }

                // alert anyone waiting on it
                if (binId.Equals(this.TransToCancel.CribBin))
                    STATION.Get(binId).DelayedUpdateBin(DelayedUpdateFlags.Basics | DelayedUpdateFlags.Usage);
            }

            // user tables:
            for (int i = 0; i < 6; i++)
            {
                object oUser = userObjects[i];
                // Only objects that implement ISimpleTransaction are adjusted and saved; property
                // access is by name through reflection, and a null total counts as 0.
                if (oUser != null && oUser is ISimpleTransaction)
                {
                    // Month is compared together with the year, so only the current month matches.
                    // The year and week checks decide the other totals independently.
                    if (tr.Transdate.Value.Month == this.TransToCancel.Transdate.Value.Month
                        && tr.Transdate.Value.Year == this.TransToCancel.Transdate.Value.Year)
                    {
                        decimal existingValue = ((decimal?)ReflectHelper.GetPropertyValue(oUser, "MonthToDate")).GetValueOrDefault();
                        existingValue -= (decimal)cost;
                        ReflectHelper.SetPropertyValue(oUser, "MonthToDate", existingValue);
                    }
                    if (tr.Transdate.Value.Year == this.TransToCancel.Transdate.Value.Year)
                    {
                        decimal existingValue = ((decimal?)ReflectHelper.GetPropertyValue(oUser, "YearToDate")).GetValueOrDefault();
                        existingValue -= (decimal)cost;
                        ReflectHelper.SetPropertyValue(oUser, "YearToDate", existingValue);
                    }
                    // The week starts on the Sunday at midnight before the cancel date. DayOfWeek
                    // is 0 for Sunday, so a Wednesday cancel subtracts 3 days. The original counts
                    // toward WeekToDate if it falls on or after that Sunday.
                    int dayOfWeek = (int)tr.Transdate.Value.DayOfWeek;
                    DateTime thisWeek = tr.Transdate.Value.Date.Subtract(new TimeSpan(dayOfWeek, 0, 0, 0));
                    if (this.TransToCancel.Transdate >= thisWeek)
                    {
                        decimal existingValue = ((decimal?)ReflectHelper.GetPropertyValue(oUser, "WeekToDate")).GetValueOrDefault();
                        existingValue -= (decimal)cost;
                        ReflectHelper.SetPropertyValue(oUser, "WeekToDate", existingValue);
                    }
                    ((ISimpleTransaction)oUser).Update(transaction);
                }
            }

            // work order task items
            if (this.WoTaskItem != null)
            {
                // A line added by hand, with no task item number and no task quantity, is deleted
                // only when more is returned than its actual quantity. Otherwise the actual
                // quantity drops and is clamped at 0: 5 minus 3 leaves 2, and 5 minus 7 leaves 0.
                if (this.Quantity > this.WoTaskItem.ActualQuantity.GetValueOrDefault()
                    && !this.WoTaskItem.TaskItemNo.HasValue && !this.WoTaskItem.TaskQuantity.HasValue)
                {
                    /* all are returned and it was manually added, delete the task item */
                    this.WoTaskItem.Delete(transaction);
                }
                else
                {
                    this.WoTaskItem.ActualQuantity = this.WoTaskItem.ActualQuantity.GetValueOrDefault() - this.Quantity;
                    if (this.WoTaskItem.ActualQuantity < 0)
                        this.WoTaskItem.ActualQuantity = 0;
                    this.WoTaskItem.Update(transaction);
                }
            }

            // The cancel is tagged with the work order. Its cost is reduced only when no cost
            // override is set.
            if (this.WorkOrder != null)
            {
                tr.WONo = this.WorkOrder.WONo;
                if (!this.WorkOrder.WOCostOvr.HasValue)
                {
                    this.WorkOrder.WOCost = (this.WorkOrder.WOCost.GetValueOrDefault(0.0M) - (decimal)cost);
                    this.WorkOrder.Update(transaction);
                }
            }

            // Lets the lot helper from CheckLotNumber adjust lot quantities for the cancel
            // transaction before that transaction is saved.
            this.LotHelper.AdjustLotNumber(transaction, tr);

            if (this.ResDetail != null)
            {
                // Actual quantity drops by the returned amount. Once it is below the reserved
                // quantity the line becomes Partial if anything remains, or Open at 0. With 10
                // reserved and 10 actual, returning 4 gives Partial and returning 10 gives Open.
                tr.ReservationNo = this.ResDetail.ReservationNo;
                this.ResDetail.ReservationActualQuantity -= this.Quantity;
                if (this.ResDetail.ReservationActualQuantity < this.ResDetail.ReservationQuantity)
                {
                    this.ResDetail.ReservationDetailStatus = (byte)(this.ResDetail.ReservationActualQuantity > 0 ? ReservationDetailStatus.Partial : ReservationDetailStatus.Open);
                }

                this.ResDetail.Update(transaction);
            }

            // The cancel transaction is saved after the records it refers to are updated; its
            // number exists only after this save.
            tr.Update(transaction);
            this.CancelTransNumber = tr.Transnumber;

            // NewDetail's getter always returns an object. The detail is saved only when it
            // carries a comment or reason code, and only after the cancel transaction's number is
            // known.
            if (this.NewDetail != null)
            {
                if (!String.IsNullOrEmpty(this.NewDetail.TransComment) || !String.IsNullOrEmpty(NewDetail.TransReasonCode))
                {
                    /* fill in the transnumber of the return */
                    this.NewDetail.TransNo = this.CancelTransNumber;
                    this.NewDetail.Update(transaction);
                }
            }

            // The original is marked cancelled only when the whole quantity was reversed. A full
            // cancel always reaches this, because Quantity 0 was replaced with the original
            // quantity above.
            if (this.TransToCancel.Quantity.GetValueOrDefault() == this.Quantity)
            {
                this.TransToCancel.Status = (short)TransactionStatus.Cancelled;
                this.TransToCancel.Update(transaction);
            }

            if (this.ReservationRecord != null)
            {
                int transactioncancelledreservationnumber = this.ReservationRecord.ReservationNo;
                // A missing reservation number on the original becomes -1 for this comparison; the
                // completeness check runs only when the numbers match.
                if (transactioncancelledreservationnumber == this.TransToCancel.ReservationNo.GetValueOrDefault(-1))
                {
                    this.ReservationRecord.CheckReservationComplete(transaction);
                }
            }
        }
        #endregion Transaction methods

        #region Validation Rules
        protected override void OnChildChanged(object source, PropertyChangedEventArgs propertyArgs, ListChangedEventArgs listArgs)
        {
            base.OnChildChanged(source, propertyArgs, listArgs);

            // A reason code change made directly on NewDetail is raised again as ReasonCode, so
            // the rules and bindings on ReasonCode see it.
            if (source == this.NewDetail && String.Equals(propertyArgs.PropertyName, TRANSDETAIL.ReasonCodeField.Name))
            {
                PropertyHasChanged("ReasonCode");
            }
        }

        protected override void AddBusinessRules()
        {
            // Five rules hang on TransToCancel; when one of them sets StopProcessing, CSLA skips
            // the remaining rules for that property.
            ValidationRules.AddRule<TransactionCanceller>(TransactionTypeAllowsCancel, "TransToCancel");
            ValidationRules.AddRule<TransactionCanceller>(TransactionRequired, "TransToCancel");
            // The original quantity must be present and at least 1, which also keeps the unit
            // price division in CancelTrans from using zero or null. It is re-checked whenever
            // TransToCancel changes.
            ValidationRules.AddRule(CustomRules.NullableMinValue<int>, new CommonRules.MinValueRuleArgs<int>("TransQuantity", 1));
            ValidationRules.AddRule(CustomRules.ValueRequiredForNullableField<int>, "TransQuantity");
            ValidationRules.AddDependentProperty("TransToCancel", "TransQuantity");
            // Also loads CheckoutRecord, which CancelTrans uses to reopen or delete the checkout.
            ValidationRules.AddRule<TransactionCanceller>(ItemsNotAlreadyReturned, "Quantity");
            // Runs on Bin, which TransactionRequired assigns while loading related records.
            ValidationRules.AddRule<TransactionCanceller>(ConsignmentStatesNoLongerMatch, "Bin");
            ValidationRules.AddRule<TransactionCanceller>(CheckUsageStation, "TransToCancel");

            ValidationRules.AddRule<TransactionCanceller>(CheckLotNumber, "TransToCancel");
            // Registered on both Bin and Item because either one arriving can make the primary bin
            // lookup possible.
            ValidationRules.AddRule<TransactionCanceller>(CheckPrimaryBin, "Bin");
            ValidationRules.AddRule<TransactionCanceller>(CheckPrimaryBin, "Item");
            ValidationRules.AddRule<TransactionCanceller>(ReasonCodeRequired, "ReasonCode");
            ValidationRules.AddRule<TransactionCanceller>(StatusReasonCodeRequired, "StatusReasonCode");
            // A change of serial item re-checks the ReasonCode rule.
            ValidationRules.AddDependentProperty("SerialItem", "ReasonCode");

            // Compares lots on the original transaction's station object rather than on the loaded
            // Bin.
            ValidationRules.AddRule<TransactionCanceller>(EnforceOneLotperBin, "TransToCancel");
        }

        /// <summary>
        /// Passes when no transaction is set, leaving that case to TransactionRequired. Stops the
        /// other rules when the transaction refuses to be cancelled.
        /// </summary>
        private static bool TransactionTypeAllowsCancel(TransactionCanceller target, RuleArgs args)
        {
            bool isValid = true;
            if (target.TransToCancel != null && !target.TransToCancel.IsCancelAllowed())
            {
                args.Description = String.Format("Transaction #{0} cannot be cancelled",
                    target.TransToCancel.Transnumber);
                args.StopProcessing = true;
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Besides checking presence, this rule loads the related records that the later rules and
        /// CancelTrans read, so it has side effects on the object's properties.
        /// </summary>
        private static bool TransactionRequired(TransactionCanceller target, RuleArgs args)
        {
            if (target.TransToCancel == null)
            {
                args.Description = "A transaction to cancel must be specified";
                args.Severity = RuleSeverity.Error;
                args.StopProcessing = true;
                return false;
            }

            FetchRelatedObjects(target);

            return true;
        }

        /// <summary>
        /// A related key means the original came from a checkout with that ID. The checkout must
        /// still exist and hold at least the quantity being returned, otherwise the cancel is
        /// refused.
        /// </summary>
        private static bool ItemsNotAlreadyReturned(TransactionCanceller target, RuleArgs e)
        {
            bool isValid = true;
            if (!string.IsNullOrEmpty(target.TransToCancel.RelatedKey))
            {
                target.CheckoutRecord = CHECKOUT.GetFirst("ID = {0}", String.Empty, target.TransToCancel.RelatedKey);
                if (target.CheckoutRecord == null || target.Quantity > target.CheckoutRecord.Quantity.GetValueOrDefault())
                {
                    e.Description = String.Format(Resources.IDS_CANNOTREVERSETRANSACTIONISSUED, target.TransToCancel.Transnumber);
                    e.Severity = RuleSeverity.Error;
                    e.StopProcessing = true;

                    return false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Overwrites the related record properties on each run. A null lookup result is stored as
        /// null, and the blocks in CancelTrans then skip that record.
        /// </summary>
        private static void FetchRelatedObjects(TransactionCanceller target)
        {
            if (target.TransToCancel.WONo.HasValue)
            {
                // The task line is the first line of the work order for the same item number.
                target.WoTaskItem = WOTaskItem.GetFirst(
                    "WOTASKITEM.WONo = {0} AND WOTASKITEM.ItemNumber = {1}",
                    String.Empty, target.TransToCancel.WONo.Value, target.TransToCancel.Item);
                target.WorkOrder = WO.Get(target.TransToCancel.WONo.Value);
            }
            target.Employee = EMPLOYEE.Get(target.TransToCancel.Employee);
            target.Item = INVENTRY.Get(target.TransToCancel.Item);
            target.Bin = STATION.Get(target.TransToCancel.CribBin);
            target.PendingPriceRecord = PendingPrice.GetFirst(
                "CribBin={0}", String.Empty, target.TransToCancel.CribBin);

            // The reservation detail must match the item and either the original bin or no bin. It
            // is looked up only when the reservation itself exists.
            if (target.TransToCancel.ReservationNo.HasValue)
            {
                target.ReservationRecord = Reservation.Get(target.TransToCancel.ReservationNo);
                if (target.ReservationRecord != null)
                {
                    target.ResDetail = ReservationDetail.GetFirst(
                        "ReservationNo = {0} AND ReservationItemNumber = {1} AND (ReservationCribBin = {2} OR ReservationCribBin IS NULL)",
                        String.Empty,
                        target.TransToCancel.ReservationNo.Value, target.TransToCancel.Item, target.TransToCancel.CribBin);
                }
            }
            if (!string.IsNullOrEmpty(target.TransToCancel.SerialID))
            {
                target.SerialItem = ItemSerial.Get(target.TransToCancel.SerialID);
            }
        }

        /// <summary>
        /// Creates a fresh lot helper on every run. An error is reported only when the original has
        /// a nonzero lot number that the helper cannot select.
        /// </summary>
        private static bool CheckLotNumber(TransactionCanceller target, RuleArgs e)
        {
            target.LotHelper = TransactionableObject<LotNumberManager>.Create();

            if (target.TransToCancel.LotNo.GetValueOrDefault() != 0)
            {
                if (!target.LotHelper.SetLotNumber(target.TransToCancel.LotNo.Value))
                {
                    e.Description = "Lot number does not exist";
                    e.Severity = RuleSeverity.Error;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Applies only when the station tracks lots and holds a nonzero lot different from the
        /// original's lot. A bin with stock gives an error; an empty bin gives a warning that it
        /// will be switched to the returned lot, as CancelTrans does.
        /// </summary>
        private static bool EnforceOneLotperBin(TransactionCanceller target, RuleArgs e)
        {
            bool isCheckSuccess = true;

            if (target.TransToCancel.StationObject != null)
            {
                // Bin tracks lot numbers; if its lot number is the same do not perform the check
                if (target.TransToCancel.StationObject.IsTrackLotNumber)
                {
                    if (target.TransToCancel.StationObject.StationLotNo.GetValueOrDefault(0) != 0)
                    {
                        if (target.TransToCancel.StationObject.StationLotNo.GetValueOrDefault(0) != target.TransToCancel.LotNo.GetValueOrDefault())
                        {
                            string stationLotNumber = LotNumber.GetField<string>("LOTNUMBER", target.TransToCancel.StationObject.StationLotNo);
                            if (target.TransToCancel.StationObject.BinQuantity.GetValueOrDefault() > 0)
                            {
                                e.Description = string.Format(Resources.IDS_BIN_0_CONTAINSLOT_1_ONLYONELOTNUMBERCANBEASSOCIATEDTOABINATTIME, target.TransToCancel.StationObject.CribBin, stationLotNumber);
                                e.Severity = RuleSeverity.Error;
                            }
                            else
                            {
                                string lotnumber = LotNumber.GetField<string>("LOTNUMBER", target.TransToCancel.LotNo.GetValueOrDefault());
                                e.Description = string.Format(Resources.IDS_BIN_0_ASSIGNEDTOLOT_1_WILLREASSIGNTOLOT_2_, target.TransToCancel.StationObject.CribBin, stationLotNumber, lotnumber);
                                e.Severity = RuleSeverity.Warning;
                            }
                            isCheckSuccess = false;
                        }
                    }
                }
            }

            return isCheckSuccess;
        }

        /// <summary>
        /// A warning only, naming the bin, the bin's consignment value and the transaction's
        /// consignment value.
        /// </summary>
        private static bool ConsignmentStatesNoLongerMatch(TransactionCanceller target, RuleArgs e)
        {
            if (target.Bin != null)
            {
                if (target.TransToCancel.Consignment.GetValueOrDefault() != target.Bin.Consignment.GetValueOrDefault())
                {
                    e.Severity = RuleSeverity.Warning;
                    e.Description = string.Format(Resources.IDS_MSG_CONSIGNMENTMISMATCH, target.Bin.CribBin, target.Bin.Consignment.GetValueOrDefault(), target.TransToCancel.Consignment.GetValueOrDefault());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Usage type Other requires the original usage bin to exist; the station found is what
        /// CancelTrans updates for usage.
        /// </summary>
        private static bool CheckUsageStation(TransactionCanceller target, RuleArgs e)
        {
            if (target.TransToCancel.UsageType.GetValueOrDefault() == (byte)UsageType.Other)
            {
                target.UsageStation = STATION.Get(target.TransToCancel.UsageCribBin);
                if (target.UsageStation == null)
                {
                    e.Description = String.Format(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS, "TRANS", "USAGECRIBBIN", target.TransToCancel.UsageCribBin);
                    e.Severity = RuleSeverity.Error;
                    e.StopProcessing = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes until both Item and Bin are loaded. For stock items it loads the bin's primary
        /// bin, reports an error if that bin is missing, and keeps it only when its price type is
        /// 3.
        /// </summary>
        private static bool CheckPrimaryBin(TransactionCanceller target, RuleArgs e)
        {
            if (target.Item == null || target.Bin == null)
                return true;

            if (target.Item.ItemType.GetValueOrDefault() == (byte)ItemTypes.Stock
                && !String.IsNullOrEmpty(target.Bin.PrimaryCribBin))
            {
                target.PrimaryBin = STATION.Get(target.Bin.PrimaryCribBin);
                if (target.PrimaryBin == null)
                {
                    e.Description = "Primary bin specified in transaction does not exist";
                    e.Severity = RuleSeverity.Error;
                    return false;
                }
                if (target.PrimaryBin.PriceType.GetValueOrDefault() != 3)
                    target.PrimaryBin = null;
            }
            return true;
        }

        /// <summary>
        /// With the return reason code option on, an empty reason code fails; no severity is set
        /// here, so the rule default applies.
        /// </summary>
        private static bool ReasonCodeRequired(TransactionCanceller target, RuleArgs e)
        {
            bool returnValue = true;
            /* if global option requires reasons for returns */
            if (string.IsNullOrEmpty(target.ReasonCode) && GlobalSettingsCache.Get("Options", "ReasonCode_RETN", false))
            {
                e.Description = Resources.IDS_REASONCODEREQUIRED;
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Needs a serial ID, no status reason code, and the return reason code option on. It fails
        /// only if the in-stock status prompt option is also on.
        /// </summary>
        private static bool StatusReasonCodeRequired(TransactionCanceller target, RuleArgs e)
        {
            bool returnValue = true;
            if (!string.IsNullOrEmpty(target.SerialID) && string.IsNullOrEmpty(target.StatusReasonCode) && GlobalSettingsCache.Get("Options", "ReasonCode_RETN", false))
            {
                // Option key is built from the numeric value of the in-stock status.
                string key = "PromptForStatusRC" + ((int)ItemSerialStatus.InStock).ToString();
                if (GlobalSettingsCache.Get("Options", key, false))
                {
                    e.Description = Resources.IDS_REASONCODEREQUIRED;
                    returnValue = false;
                }
            }
            return returnValue;
        }
        #endregion

        #region IUserValuePrefix Members

        /// <summary>
        /// User values for this object take no prefix.
        /// </summary>
        public string UserValuePrefix
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
