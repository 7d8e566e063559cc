using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.DW
{
    public partial class STATION
    {
        /// <summary>
        /// Bins of the common item number cino holding at least minQuantity more than they need
        /// (ExcessQuantity), most surplus first.
        /// </summary>
        public static SQLFilterBuilder GetSurplusBinFilter(int cino, int minQuantity)
        {
            SQLFilterBuilder f = new SQLFilterBuilder();
            f.AppendFormat("CINO={0} AND EXCESSQUANTITY IS NOT NULL AND EXCESSQUANTITY>={1}", cino, Math.Max(1, minQuantity));
            return f;
        }
    }
}
