using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Small helpers of the entity classes.
    /// </summary>
    public static partial class Utilities
    {
        /// <summary>
        /// Drops the milliseconds, as the date columns keep whole seconds.
        /// </summary>
        /// <summary>The value without its milliseconds.</summary>
        public static DateTime StripMilliseconds(DateTime value)
        {
            return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Kind);
        }

        public static void StripMilliseconds(ref DateTime? value)
        {
            if (value.HasValue)
            {
                DateTime d = value.Value;
                value = new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second, d.Kind);
            }
        }
    }
}
