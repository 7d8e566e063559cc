using System;
using System.Text;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Makes crib bin names from a prefix followed by a random number, the whole fitting the
    /// CRIBBIN column.
    /// </summary>
    public static class BinGenerator
    {
        private const int MaxDigits = 8;
        private static readonly Random _random = new Random();

        /// <summary>
        /// The prefix followed by random digits (up to eight, as many as the column leaves room
        /// for, at least one).
        /// </summary>
        public static string GenerateRandomCribBinWithPrefix(string prefix)
        {
            prefix = prefix ?? string.Empty;
            int size = DatabaseHelper.GetColumnSize(typeof(STATION), "CRIBBIN");
            int digits = MaxDigits;
            if (size > 0)
            {
                digits = Math.Max(1, Math.Min(MaxDigits, size - prefix.Length));
            }
            StringBuilder sb = new StringBuilder(prefix);
            lock (_random)
            {
                for (int n = 0; n < digits; n++)
                {
                    sb.Append((char)('0' + _random.Next(10)));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tries up to maxAttempts random names; true with the first one no bin (STATION row)
        /// holds yet, false (cribBin null) when every attempt was taken.
        /// </summary>
        public static bool GenerateUniqueCribBinWithPrefix(string prefix, out string cribBin, int maxAttempts)
        {
            for (int attempt = 0; attempt < Math.Max(1, maxAttempts); attempt++)
            {
                string name = GenerateRandomCribBinWithPrefix(prefix);
                if (STATION.Count("CRIBBIN={0}", name) == 0)
                {
                    cribBin = name;
                    return true;
                }
            }
            cribBin = null;
            return false;
        }
    }
}
