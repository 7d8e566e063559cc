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
    }
}
