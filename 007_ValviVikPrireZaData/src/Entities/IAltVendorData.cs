using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The pricing of an item from a supplier (an alternate vendor row, alone or with its
    /// blanket PO): the unit cost, the quantity price breaks (BreakQuantity1..6 at Cost1..6),
    /// case size, minimum order, distributor cost, price expiry, taxability and auto-purchase.
    /// </summary>
    public interface IAltVendorData
    {
        int RecNumber { get; }
        string VendorNumber { get; }
        string ItemNumber { get; }
        string VendorItemNumber { get; }
        string UnitOfMeasure { get; }
        decimal? Cost { get; }
        decimal? Cost1 { get; }
        decimal? Cost2 { get; }
        decimal? Cost3 { get; }
        decimal? Cost4 { get; }
        decimal? Cost5 { get; }
        decimal? Cost6 { get; }
        int? BreakQuantity1 { get; }
        int? BreakQuantity2 { get; }
        int? BreakQuantity3 { get; }
        int? BreakQuantity4 { get; }
        int? BreakQuantity5 { get; }
        int? BreakQuantity6 { get; }
        int? CaseSize { get; }
        int? MinOrder { get; }
        decimal? DistCost { get; }
        DateTime? PriceExpiration { get; }
        short? SalesTaxable { get; }
        byte? AutoPurchase { get; }
        int? BlanketPONo { get; }
    }

    public partial class AltVendor : IAltVendorData
    {
    }

    public partial class VAltVendorWithBlanketPO : IAltVendorData
    {
    }
}
