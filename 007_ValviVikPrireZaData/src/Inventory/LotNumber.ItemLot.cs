using System;

namespace ValviVik.PrireZa.Data
{
    public partial class LotNumber
    {
        /// <summary>
        /// The item's lot when it has exactly one active lot, else null.
        /// </summary>
        public static LotNumber GetSingletonLotNo(INVENTRY item)
        {
            if (item == null)
            {
                return null;
            }
            if (LotNumber.Count("LOTITEMNUMBER={0} AND (LOTINACTIVE IS NULL OR LOTINACTIVE={1})", item.ItemNumber, false) != 1)
            {
                return null;
            }
            return LotNumber.GetFirst("LOTITEMNUMBER={0} AND (LOTINACTIVE IS NULL OR LOTINACTIVE={1})", "LOTNO", item.ItemNumber, false);
        }

        /// <summary>
        /// Moves the lot's total by a transaction of it. A transaction's quantity counts what left
        /// the bin (an issue is positive, a return negative), so the lot loses that quantity.
        /// </summary>
        public void AdjustLotNumber(TRANS trans)
        {
            if (trans == null || !trans.Quantity.HasValue)
            {
                return;
            }
            LotTotalQuantity = LotTotalQuantity.GetValueOrDefault() - trans.Quantity.Value;
        }
    }
}
