using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The helpers of ValviVik.PrireZa.Data.Utilities as callers of the Util namespace name them.
    /// </summary>
    public static class Utilities
    {
        /// <summary>Drops the milliseconds, as the date columns keep whole seconds.</summary>
        public static DateTime StripMilliseconds(DateTime value)
        {
            return ValviVik.PrireZa.Data.Utilities.StripMilliseconds(value);
        }
    }
}
