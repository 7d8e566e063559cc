using System;

namespace ValviVik.PrireZa.Data
{
    public partial class CycleCountDetail
    {
        /// <summary>
        /// A count row for a serialized bin, counted now, not yet saved.
        /// </summary>
        public static CycleCountDetail InitForSerialItemCount(STATION bin)
        {
            CycleCountDetail d = CycleCountDetail.Create();
            d.CribBin = bin.CribBin;
            d.DateCounted = Csla.WORMapper.Util.DateTimeHelper.Now;
            return d;
        }
    }
}
