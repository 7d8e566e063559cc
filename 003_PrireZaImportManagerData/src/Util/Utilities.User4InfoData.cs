/*
 * Copies one record's fields onto a target object through runtime (dynamic) binding, converting
 * the red-flag thresholds to decimal.
 */
using System;
using System.Data.SqlClient;
using Microsoft.CSharp.RuntimeBinder;


namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {
       

 

        internal static void CopyUser4InfoData(dynamic rec, dynamic s)
        {
            // The source's User4ID becomes the target's Id.
            s.Id = rec.User4ID;
            s.Name = rec.Name;
            s.Comments = rec.Comments;
            // Converting lets the target hold decimals whatever numeric type the source supplies.
            s.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
            s.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
            s.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);

            s.UserLocalID = rec.UserLocalID;
            s.UserSiteID = rec.UserSiteID;

        }



    }
}
