/*
 * Copies a user record's fields onto a target object through runtime binding, converting the three
 * red-flag limits to decimal.
 */
using System;

namespace PrireZa.ImportManager.Data.Util {
    public partial class Utilities 
    {
        internal static void CopyUser5InfoData(dynamic rec, dynamic s)
        {
            // A member missing on either object throws at runtime, not at compile time.
            s.Id = rec.User5ID;
            s.Name = rec.Name;
            s.Comments = rec.Comments;
            s.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
            s.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
            s.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);
            s.UserLocalID = rec.UserLocalID;
            s.UserSiteID = rec.UserSiteID;
        }
    }
}
