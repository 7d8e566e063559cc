using System;

using ValviVik.PrireZa.Data.Ranger;

namespace ValviVik.PrireZa.Data
{
    public partial class ReportSchedule
    {
        /// <summary>
        /// Rebuilds a report selection from the number of its stored binary image; the business
        /// layer installs it (RangerBO.Initialize). Null until then.
        /// </summary>
        public static Func<int?, IRangerBO> RangerBOFactory { get; set; }
    }
}
