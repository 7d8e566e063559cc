using System;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>Where a pending order's price comes from.</summary>
    public enum PriceFlags
    {
        None = 0,
        /// <summary>The item's alternate vendor price.</summary>
        Item = 1,
        /// <summary>The price of the blanket PO the alternate vendor belongs to.</summary>
        Blanket = 2
    }

    /// <summary>
    /// The price of an item from an alternate vendor: the base unit cost, up to six quantity
    /// breaks (from BreakQuantityN on, CostN is the unit cost), whether it is taxed, whether the
    /// vendor purchases automatically, and when the price expires.
    /// </summary>
    [Serializable]
    public class PriceStruct
    {
        private const int Breaks = 6;

        private decimal? _cost;
        private readonly decimal?[] _breakCosts = new decimal?[Breaks];
        private readonly int?[] _breakQuantities = new int?[Breaks];

        public PriceStruct()
        {
            PriceSource = PriceFlags.None;
        }

        public decimal? Cost
        {
            get { return _cost; }
        }

        public short? SalesTaxable { get; set; }

        public byte AutoPurchase { get; set; }

        public DateTime? PriceExpiration { get; set; }

        public PriceFlags PriceSource { get; set; }

        /// <summary>Takes the price of the alternate vendor (nothing changes for null).</summary>
        public void Set(IAltVendorData vendor)
        {
            if (vendor == null)
            {
                return;
            }
            _cost = vendor.Cost;
            _breakCosts[0] = vendor.Cost1;
            _breakCosts[1] = vendor.Cost2;
            _breakCosts[2] = vendor.Cost3;
            _breakCosts[3] = vendor.Cost4;
            _breakCosts[4] = vendor.Cost5;
            _breakCosts[5] = vendor.Cost6;
            _breakQuantities[0] = vendor.BreakQuantity1;
            _breakQuantities[1] = vendor.BreakQuantity2;
            _breakQuantities[2] = vendor.BreakQuantity3;
            _breakQuantities[3] = vendor.BreakQuantity4;
            _breakQuantities[4] = vendor.BreakQuantity5;
            _breakQuantities[5] = vendor.BreakQuantity6;
            SalesTaxable = vendor.SalesTaxable;
            AutoPurchase = vendor.AutoPurchase ?? 0;
            PriceExpiration = vendor.PriceExpiration;
            PriceSource = (vendor.BlanketPONo ?? 0) != 0 ? PriceFlags.Blanket : PriceFlags.Item;
        }

        /// <summary>Takes the price of the pending order's alternate vendor (ALTVENDORNO).</summary>
        public void Set(VPendingWithAltVendor pending)
        {
            if (pending != null && pending.AltVendorNo.HasValue)
            {
                Set(AltVendor.Get(pending.AltVendorNo.Value));
            }
        }

        /// <summary>Copies another price.</summary>
        public void Set(PriceStruct other)
        {
            if (other == null)
            {
                return;
            }
            _cost = other._cost;
            Array.Copy(other._breakCosts, _breakCosts, Breaks);
            Array.Copy(other._breakQuantities, _breakQuantities, Breaks);
            SalesTaxable = other.SalesTaxable;
            AutoPurchase = other.AutoPurchase;
            PriceExpiration = other.PriceExpiration;
            PriceSource = other.PriceSource;
        }

        /// <summary>The unit cost for the quantity: the cost of the highest break it reaches, else the base cost.</summary>
        public decimal? GetCost(int quantity)
        {
            return CostFor(quantity, _cost, _breakCosts, _breakQuantities);
        }

        /// <summary>The unit cost of the alternate vendor for the quantity.</summary>
        public static decimal? GetCost(IAltVendorData vendor, int quantity)
        {
            PriceStruct price = new PriceStruct();
            price.Set(vendor);
            return price.GetCost(quantity);
        }

        private static decimal? CostFor(int quantity, decimal? cost, decimal?[] breakCosts, int?[] breakQuantities)
        {
            decimal? result = cost;
            int reached = int.MinValue;
            for (int i = 0; i < Breaks; i++)
            {
                if (breakQuantities[i].HasValue && breakCosts[i].HasValue
                    && quantity >= breakQuantities[i].Value && breakQuantities[i].Value >= reached)
                {
                    reached = breakQuantities[i].Value;
                    result = breakCosts[i];
                }
            }
            return result;
        }
    }
}
