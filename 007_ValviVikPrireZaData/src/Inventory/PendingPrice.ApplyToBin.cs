using System;

namespace ValviVik.PrireZa.Data
{
    public partial class PendingPrice
    {
        /// <summary>
        /// Puts this price change on the bin: its issue price, price type and consignment become
        /// the bin's. The caller saves the bin and removes or reduces this row.
        /// </summary>
        public void ApplyPriceChange(STATION bin)
        {
            if (bin == null)
            {
                return;
            }
            if (_issuePrice.HasValue)
            {
                bin.OverrideIssuePrice = _issuePrice;
            }
            if (_priceType.HasValue)
            {
                bin.PriceType = _priceType;
            }
            if (_consignment.HasValue)
            {
                bin.Consignment = _consignment;
            }
        }
    }
}
