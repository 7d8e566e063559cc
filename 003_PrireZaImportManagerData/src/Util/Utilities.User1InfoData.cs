/*
 * Copies user fields from one dynamic record onto another object, taking the source's User1ID as
 * Id and converting the three red-flag limits to decimal, while all other fields are assigned
 * unchanged.
 */
using System;
using System.Linq;


namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {
        #region
        /// <summary>
        /// Copy user1 info data from one object to another
        /// </summary>
        internal static void CopyUser1InfoData(dynamic rec, dynamic s)
        {
            s.Id = rec.User1ID;
            s.Name = rec.Name;
            s.Comments = rec.Comments;
            // Members resolve only at runtime, so a missing member or a value that cannot be
            // converted throws here.
            s.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
            s.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
            s.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);
            s.UserLocalID = rec.UserLocalID;
            s.UserSiteID = rec.UserSiteID;
        }
        #endregion
    }}
