using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// TRANS.USAGETYPE values a transaction is written with: UsageType counts it as usage of the
    /// bin (as TRANS.TransactionUsageTypes.USAGE_COUNT).
    /// </summary>
    public enum TransactionActionType : byte
    {
        NoUsage = 0,
        UsageType = 1
    }

    /// <summary>
    /// PENDINGORDER.PENDINGORDERTYPE of the needs a process writes: Rework marks the need to
    /// send items out for rework (beside the values of PendingOrder.PendingOrderTypes).
    /// </summary>
    public enum PendingOrderActionType : byte
    {
        Inventory = 0,
        Rework = 10
    }

    /// <summary>
    /// An object that names a serial ID (a gauge or tool unit).
    /// </summary>
    public interface ISerialized
    {
        string SerialIdProperty { get; }
    }
}
