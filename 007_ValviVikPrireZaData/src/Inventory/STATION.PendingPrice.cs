using System;
using System.Linq;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    public partial class STATION
    {
        /// <summary>
        /// The latest pending price change of the bin (its newest PENDINGPRICE row); null when it
        /// has none.
        /// </summary>
        public StationPendingPriceChange GetLastPendingPriceChange()
        {
            if (IsNew || string.IsNullOrEmpty(CribBin))
                return null;
            PendingPrice p = PendingPrice.GetFirst("CRIBBIN={0}", "DATECREATED DESC, ID DESC", CribBin);
            return p == null ? null : new StationPendingPriceChange(p);
        }
    }

    /// <summary>
    /// A pending price change of a bin: the quantity still at the old price, the price, its
    /// consignment flag and when it was made.
    /// </summary>
    [Serializable]
    public class StationPendingPriceChange
    {
        public StationPendingPriceChange(PendingPrice pendingPrice)
        {
            PendingPrice = pendingPrice;
        }

        public PendingPrice PendingPrice { get; private set; }

        public int? Quantity { get { return PendingPrice.Quantity; } }
        public decimal? IssuePrice { get { return PendingPrice.IssuePrice; } }
        public short? PriceType { get { return PendingPrice.PriceType; } }
        public int? Consignment { get { return PendingPrice.Consignment; } }
        public DateTime? DateCreated { get { return PendingPrice.DateCreated; } }

        /// <summary>The PENDINGPRICE row itself.</summary>
        public static implicit operator PendingPrice(StationPendingPriceChange change)
        {
            return change == null ? null : change.PendingPrice;
        }

        /// <summary>Averages the pending price with quantity units at unitCost (see PendingPrice).</summary>
        public void ComputeNewAverageCost(TransactionContext transaction, int quantity, decimal unitCost, bool save)
        {
            PendingPrice.ComputeNewAverageCost(transaction, quantity, unitCost, save);
        }
    }

    public partial class PODETAIL
    {
        /// <summary>PODETAIL.REQUIRESINSPECTION values.</summary>
        public enum RequiresInspectionFlags : byte
        {
            No = 0,
            YesToInspection = 1
        }
    }

    /// <summary>
    /// ASNDETAIL.CURRENTSTATUS values: an advance shipping notice line as sent, acknowledged,
    /// and acknowledged and received.
    /// </summary>
    public enum ASNStatus : byte
    {
        Open = 0,
        Acked = 1,
        AckedReceived = 2
    }
}
