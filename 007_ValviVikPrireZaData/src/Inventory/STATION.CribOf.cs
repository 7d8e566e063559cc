namespace ValviVik.PrireZa.Data
{
    public partial class STATION
    {
        /// <summary>
        /// The crib of a crib bin "crib-bin". With mustExist, a bin that has no STATION row
        /// gives 0; without it, the crib is read from the text alone as CribOf(cribBin) does.
        /// </summary>
        public static int CribOf(string cribBin, bool mustExist)
        {
            if (mustExist && (string.IsNullOrEmpty(cribBin) || Get(cribBin) == null))
            {
                return 0;
            }
            return CribOf(cribBin);
        }
    }
}
