using System;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// What report selections (RangerBO) offer to the data layer.
    /// </summary>
    public interface IRangerBO
    {
        int BinConsignment { get; set; }
        int GaugeType { get; set; }
    }
}
