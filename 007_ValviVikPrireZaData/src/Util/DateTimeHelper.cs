using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The time the data layer stamps records with (add/update dates, due dates).
    /// </summary>
    public static class DateTimeHelper
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        public static DateTime CurrentTime
        {
            get { return DateTime.Now; }
        }

        public static DateTime CurrentDate
        {
            get { return DateTime.Today; }
        }
    }

    /// <summary>
    /// Small helpers of the entity classes.
    /// </summary>
    public static partial class Utilities
    {
        /// <summary>
        /// Drops the milliseconds, as the date columns keep whole seconds.
        /// </summary>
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
