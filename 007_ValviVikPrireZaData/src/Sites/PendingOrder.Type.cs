using System;

namespace ValviVik.PrireZa.Data
{
    public partial class PendingOrder
    {
        /// <summary>Whether the pending order is of that type (PENDINGORDERTYPE).</summary>
        public bool IsPendingOrderType(PendingOrderType.Types type)
        {
            return PendingOrderType.GetValueOrDefault() == (byte)type;
        }
    }
}
