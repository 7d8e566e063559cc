using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Kind of an item, stored as a short in INVENTRY.ItemType. Several names are kept for the
    /// same kind.
    /// </summary>
    public enum ItemTypes
    {
        Stock = 0,
        Item = Stock,
        StockedItem = Stock,
        Expendable = 1,
        Consumable = Expendable,
        SUPPLY = Expendable,
        MATERIAL = Expendable,
        IssueAsNeeded = Expendable,
        Tool = 2,
        TOOL = Tool,
        Durable = Tool,
        DURABLE_ITEM = Tool,
        Kit = 3,
        KIT = Kit,
        KitAssembly = Kit,
        KitHeader = Kit,
        Assembly = 4,
        Assy = Assembly,
        Gauge = 5,
        Instrument = Gauge,
        Asset = 6,
        Serialized = 7,
        Reworked = 8,
        RW = Reworked,
        Reworkable = 9,
        INPLANT_INVENTORY = 10
    }

    /// <summary>
    /// How an item's issue price is kept, stored as a short in PriceType of INVENTRY and STATION.
    /// </summary>
    public enum PriceTypes
    {
        StandardCost = 0,
        ReplacementCost = 1,
        Plantmaintained = 2,
        FIFO = 3
    }

    /// <summary>
    /// Status of a serial ID (gauge, tool, kit), stored as an int in ItemSerial.Status and
    /// SerialStatusHistory.Status. Empty stands for no status. Several names are kept for the same
    /// status.
    /// </summary>
    public enum GaugeStatuses
    {
        Empty = 0,
        New = 1,
        Available = 2,
        AVAILABLE = Available,
        AvailableForUse = Available,
        Usable = Available,
        Useable = Available,
        Serviceable = Available,
        InStore = Available,
        CheckedIn = Available,
        CheckedOut = 3,
        CHECKEDOUT = CheckedOut,
        Issued = CheckedOut,
        IssuedToUser = CheckedOut,
        OUT = CheckedOut,
        IN_USE = CheckedOut,
        InService = 4,
        IN_SERVICE = InService,
        Installed = InService,
        Calibration = 5,
        IN_CAL = Calibration,
        InCal = Calibration,
        CALIBRATION_PENDING = 6,
        Repair = 7,
        InRepair = Repair,
        OutforRepair = Repair,
        Repairable = Repair,
        REPAIR_PENDING = 8,
        MAINTENANCE_PENDING = 9,
        OutForService = 10,
        OutOfService = OutForService,
        Inactive = 11,
        INACTIVE_SERVICE = Inactive,
        MIA = 12,
        MISSING = MIA,
        Lost = MIA,
        Scrap = 13,
        Scrapped = Scrap,
        SCRAPPED = Scrap,
        Removed = Scrap,
        InKit = 14,
        IN_KIT = InKit,
        Assembled = InKit,
        Assembly = InKit,
        ReturnedToKit = 15,
        RETURNED_FROM_KIT = ReturnedToKit,
        OnHold = 16,
        InspectionHold = OnHold,
        AWAITING_DISPOSITION = OnHold,
        Reject = 17,
        CalibrationFailure = Reject,
        REWORK = 18,
        Master = 19,
        PeriodicUse = 20,
        ReturnedUse = 21,
        SelectedForCrib = 22,
        Secure = 23,
        Used = 24,
        Unknown = 25,
        Certified = 26,
        ACTIVE = 27
    }

    /// <summary>
    /// Status of a transfer, stored as a byte in Transfers.TransferStatus. A transfer is open
    /// while its status is below Restock; the SYSTEM_ statuses belong to transfers between sites.
    /// </summary>
    public enum TransferStatuses
    {
        Open = 0,
        None = Open,
        Created = Open,
        TransferInProgress = 1,
        Initiated = TransferInProgress,
        Pending = 2,
        Available = Pending,
        Restock = 3,
        Completed = 4,
        DELETED = 5,
        SYSTEM_PENDING = 10,
        SYSTEM_TRANSFERPENDING = 11,
        SYSTEM_SHIPPING = 12,
        SYSTEM_RECVDTOSTOCK = 13,
        SYSTEM_OFFSITECOMPLETED = 14,
        SYSTEM_DELETED = 15
    }

    /// <summary>
    /// Names of enum values where several names share a value.
    /// </summary>
    internal static class EnumNames
    {
        /// <summary>
        /// The first declared name of value: for GaugeStatuses.Serviceable this is "Available".
        /// A value without a name gives its number.
        /// </summary>
        public static string FirstName(Type enumType, long value)
        {
            foreach (System.Reflection.FieldInfo f in enumType.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (Convert.ToInt64(f.GetValue(null)) == value)
                {
                    return f.Name;
                }
            }
            return value.ToString();
        }
    }

    /// <summary>
    /// An object whose transactions and transfers are saved under one batch id. The first row
    /// saved gives the batch its id.
    /// </summary>
    public interface IBatchId
    {
        int? BatchId { get; set; }
    }

    /// <summary>
    /// A row whose status has a date; without one, the date it went into service counts.
    /// </summary>
    public interface IStatusDate
    {
        DateTime? StatusDate { get; }
        DateTime? DateInService { get; }
    }

    /// <summary>
    /// Adds rules of a higher layer to an entity's validation rules (see
    /// ItemSerial.AdditionalRulesProxy).
    /// </summary>
    public interface IAddBusinessRulesProxy
    {
        void AddBusinessRules(Csla.Validation.ValidationRules rules);
    }

    /// <summary>
    /// Changes the status of one serial ID when it is updated (see ItemSerial.StatusSetter).
    /// </summary>
    public interface IItemSerialStatusSetter
    {
        string StatusReasonCode { get; set; }
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The ITEMSERIAL.STATUS numbers (GaugeStatuses) under the names the receiving and cancelling
    /// code uses: In, InStock and Complete are a serial available in its bin, InCalibration one at
    /// calibration.
    /// </summary>
    public static class ItemSerialStatus
    {
        public const int In = (int)GaugeStatuses.Available;
        public const int InStock = (int)GaugeStatuses.Available;
        public const int Complete = (int)GaugeStatuses.Available;
        public const int InCalibration = (int)GaugeStatuses.Calibration;
    }

    /// <summary>Null helpers.</summary>
    public static class NULL
    {
        /// <summary>The value, or zero for null.</summary>
        public static int Z(int? value)
        {
            return value ?? 0;
        }

        public static decimal Z(decimal? value)
        {
            return value ?? 0;
        }
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// TRANS.USAGETYPE values under the names the batch code uses: issues and backflushed
    /// consumption both count as usage of the bin (TRANS.TransactionUsageTypes.USAGE_COUNT).
    /// </summary>
    public static class UsageTypes
    {
        public const byte None = (byte)TRANS.TransactionUsageTypes.USAGE_NONE;
        public const byte Issue = (byte)TRANS.TransactionUsageTypes.USAGE_COUNT;
        public const byte Backflush = (byte)TRANS.TransactionUsageTypes.USAGE_COUNT;
    }

    /// <summary>TRANS.STATUS values (TRANS.TransactionStatusStatuses) under their flag names.</summary>
    public enum TransactionStatusFlags
    {
        TRANSAC_COMPLETED = TRANS.TransactionStatusStatuses.COMPLETED,
        TRANSAC_INPROGRESS = TRANS.TransactionStatusStatuses.INPROGRESS,
        TRANSAC_STALE = TRANS.TransactionStatusStatuses.STALE_COMPLETED
    }

    /// <summary>
    /// TRANS.STATUS values as the transaction managers name them; a transaction wholly reversed
    /// by a cancel is marked Cancelled.
    /// </summary>
    public enum TransactionStatus
    {
        Completed = TRANS.TransactionStatusStatuses.COMPLETED,
        InProgress = TRANS.TransactionStatusStatuses.INPROGRESS,
        StaleCompleted = TRANS.TransactionStatusStatuses.STALE_COMPLETED,
        Cancelled = 3
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>Names of STATION values as the options code spells them.</summary>
    public static partial class Station
    {
        /// <summary>STATION.PRICETYPE values (PriceTypes).</summary>
        public enum PriceType
        {
            StandardCost = PriceTypes.StandardCost,
            ReplacementCost = PriceTypes.ReplacementCost,
            PlantMaintained = PriceTypes.Plantmaintained,
            FIFO = PriceTypes.FIFO
        }

        /// <summary>
        /// STATION.ITEMTYPE values that are not kinds of stock: a catalog entry held with no
        /// quantity (its number follows the last ItemTypes value).
        /// </summary>
        public enum BinTypes
        {
            ZERO_QTY_CATALOG = 11
        }
    }
}
