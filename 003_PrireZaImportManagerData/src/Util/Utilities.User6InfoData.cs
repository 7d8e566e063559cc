/*
 * Copies one user record's fields onto a target object, both bound at runtime, so members missing
 * on either side fail only when the copy runs.
 */
using System;
using System.Data.SqlClient;

using Csla;


using DevExpress.Utils;



namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {
        private static int counter = 0;

        internal static void CopyUser6InfoData(dynamic rec, dynamic s)
        {
            // The record's User6ID becomes the target's Id.
            s.Id = rec.User6ID;
            s.Name = rec.Name;
            s.Comments = rec.Comments;
            // The three red-flag values are converted to decimal whatever type the record holds.
            s.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
            s.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
            s.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);
            s.UserLocalID = rec.UserLocalID;
            s.UserSiteID = rec.UserSiteID;
        }
    }
}
