using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    public partial class STATION
    {
        /// <summary>
        /// After a transaction took stock from this bin: when the crib holds none of the item any
        /// more (its bins' quantities add up to zero or less), writes an event log entry naming
        /// the crib, the item and the transaction.
        /// </summary>
        public void CheckCribOutOfStock(int transNumber)
        {
            if (string.IsNullOrEmpty(Item))
                return;
            decimal onHand = Sum<decimal?>("BINQUANTITY", "CRIB={0} AND ITEM={1}", (int)Crib, Item) ?? 0;
            if (onHand <= 0)
            {
                EventLog.LogAnEvent("Crib {0} is out of stock of item {1} after transaction {2}", EventLogTypes.Quantity,
                    "Crib Out Of Stock", CribBin, Crib, Item, transNumber);
            }
        }
    }
}
