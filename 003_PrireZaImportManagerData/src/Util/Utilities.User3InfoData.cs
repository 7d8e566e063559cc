/*
 * Copies one record's fields onto a target object, both bound at runtime as dynamic.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using Csla;

namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {
        #region Copy Custom Fields Data

        internal static void CopyUser3InfoData(dynamic rec, dynamic s)
        {
            // The target's Id comes from the source's User3ID; the other fields map by matching
            // names.
            s.Id = rec.User3ID;
            s.Name = rec.Name;
            s.Comments = rec.Comments;

            // Red-flag values go through Convert.ToDecimal, so the source may hold another numeric
            // or string type, and an unconvertible value throws at runtime.
            s.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
            s.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
            s.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);

            s.UserLocalID = rec.UserLocalID;
            s.UserSiteID = rec.UserSiteID;
        }
        #endregion
    }
}
