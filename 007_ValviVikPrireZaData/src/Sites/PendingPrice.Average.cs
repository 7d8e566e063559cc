using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of PendingPrice (the entity itself is written with the bins, src/Inventory).
    /// </summary>
    public partial class PendingPrice
    {
        /// <summary>
        /// Averages the pending issue price with quantity more units at unitCost; with save the
        /// row is written in the transaction.
        /// </summary>
        public void ComputeNewAverageCost(TransactionContext transaction, int quantity, decimal unitCost, bool save)
        {
            int oldQuantity = Quantity.GetValueOrDefault();
            int total = oldQuantity + quantity;
            if (total != 0)
            {
                IssuePrice = ((IssuePrice.GetValueOrDefault() * oldQuantity) + (unitCost * quantity)) / total;
            }
            Quantity = total;
            if (save)
            {
                Update(transaction);
            }
        }
    }
}
