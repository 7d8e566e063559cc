using System;

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// The clock the business objects stamp records with (local time of the server).
    /// </summary>
    public static class DateTimeHelper
    {
        /// <summary>The current date and time.</summary>
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        /// <summary>The current date and time (same clock as Now).</summary>
        public static DateTime CurrentTime
        {
            get { return DateTime.Now; }
        }

        /// <summary>Today's date, time of day zero.</summary>
        public static DateTime CurrentDate
        {
            get { return DateTime.Today; }
        }
    }
}
