using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// A row of one of the user tables (User1..User6): its id, its site and its red-flag limits with the
    /// totals they are checked against.
    /// </summary>
    public interface IUserTableData
    {
        string Id { get; set; }
        string UserSiteID { get; set; }
        Decimal? WeeklyRedFlag { get; }
        Decimal? WeekToDate { get; }
        Decimal? MonthlyRedFlag { get; }
        Decimal? MonthToDate { get; }
        Decimal? YearlyRedFlag { get; }
        Decimal? YearToDate { get; }
    }
}
