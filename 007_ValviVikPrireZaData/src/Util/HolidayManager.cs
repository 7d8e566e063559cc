using System;
using System.Collections.Generic;

using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Work days for the calibration schedule: a day is a work day unless its weekday is one the
    /// options leave out (Options/IgnoreWeekdaysWhenCalcingCalDate, one bit per weekday, Sunday
    /// first) or it is a holiday (HOLIDAY rows), unless holidays are ignored
    /// (Options/IgnoreHolidaysWhenCalcingCalDate).
    /// </summary>
    [DatabaseReset("OnDatabaseReset", "Base", ResetPriority.Finance)]
    public class HolidayManager
    {
        private static readonly HolidayManager _holidayCache = new HolidayManager();
        private readonly object _lock = new object();
        private HashSet<DateTime> _holidays;

        /// <summary>The work-day calendar of the "Base" database.</summary>
        public static HolidayManager HolidayCache
        {
            get { return _holidayCache; }
        }

        public static void OnDatabaseReset(string databaseKey)
        {
            _holidayCache.Invalidate();
        }

        /// <summary>Drops the holidays read; the next question reads them again.</summary>
        public void Invalidate()
        {
            lock (_lock)
            {
                _holidays = null;
            }
        }

        private HashSet<DateTime> Holidays
        {
            get
            {
                lock (_lock)
                {
                    if (_holidays == null)
                    {
                        HashSet<DateTime> days = new HashSet<DateTime>();
                        foreach (Holiday h in Holiday.GetReadOnlyList("HOLIDAYDATE IS NOT NULL", "HOLIDAYDATE"))
                        {
                            days.Add(h.HolidayDate.Value.Date);
                        }
                        _holidays = days;
                    }
                    return _holidays;
                }
            }
        }

        private static int IgnoredWeekdays
        {
            get
            {
                int flags = GlobalSettingsCache.Get<int>("Options", "IgnoreWeekdaysWhenCalcingCalDate", 0) & 0x7F;
                // With every weekday left out no day would count; then every weekday counts.
                return flags == 0x7F ? 0 : flags;
            }
        }

        /// <summary>True when the day counts as a work day.</summary>
        public bool IsWorkDay(DateTime date)
        {
            return IsWorkDay(date, IgnoredWeekdays, GlobalSettingsCache.Get<bool>("Options", "IgnoreHolidaysWhenCalcingCalDate", false));
        }

        private bool IsWorkDay(DateTime date, int ignoredWeekdays, bool ignoreHolidays)
        {
            if ((ignoredWeekdays & (1 << (int)date.DayOfWeek)) != 0)
            {
                return false;
            }
            return ignoreHolidays || !Holidays.Contains(date.Date);
        }

        /// <summary>
        /// The date workDays work days after start (before it when negative), at start's time of
        /// day; start itself for 0.
        /// </summary>
        public DateTime AdjustDate(DateTime start, int workDays)
        {
            int ignored = IgnoredWeekdays;
            bool ignoreHolidays = GlobalSettingsCache.Get<bool>("Options", "IgnoreHolidaysWhenCalcingCalDate", false);
            int step = workDays < 0 ? -1 : 1;
            DateTime d = start;
            for (int counted = 0; counted < Math.Abs(workDays); )
            {
                d = d.AddDays(step);
                if (IsWorkDay(d, ignored, ignoreHolidays))
                {
                    counted++;
                }
            }
            return d;
        }

        /// <summary>
        /// The number of work days after start's day up to and including stop's day (0 when stop
        /// is not after start).
        /// </summary>
        public int ElapsedTime(DateTime start, DateTime stop)
        {
            int ignored = IgnoredWeekdays;
            bool ignoreHolidays = GlobalSettingsCache.Get<bool>("Options", "IgnoreHolidaysWhenCalcingCalDate", false);
            int count = 0;
            for (DateTime d = start.Date.AddDays(1); d <= stop.Date; d = d.AddDays(1))
            {
                if (IsWorkDay(d, ignored, ignoreHolidays))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
