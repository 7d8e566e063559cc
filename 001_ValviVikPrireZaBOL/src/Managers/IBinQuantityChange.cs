using System;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// A change of a bin's quantity (count or adjustment): when it was counted, how, and the bin's
    /// resulting total.
    /// </summary>
    public interface IBinQuantityChange
    {
        DateTime CountDateTime { get; set; }
        InventoryManager.CountFlags CountOptions { get; set; }
        bool IsFlagSet(InventoryManager.CountFlags flag);
        bool CanSpecifyConsignment { get; }
        Nullable<int> TotalBinQuantity { get; }
    }
}
