/*
 * Copies one user record's fields onto a target object, binding members by name at runtime and
 * turning the three red-flag limits into decimals.
 */
namespace PrireZa.ImportManager.Data.Util
{
  using System;
  using System.Data.SqlClient;
  
  public partial class Utilities
  {
    #region Functions


    /// <summary>
    /// Both arguments are dynamic, so a missing or mistyped member fails only when this runs.
    /// </summary>
    internal static void CopyUser2InfoData(dynamic rec, dynamic s)
    {
      s.Id = rec.User2ID;
      s.Name = rec.Name;
      s.Comments = rec.Comments;
      s.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
      s.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
      s.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);
      s.UserLocalID = rec.UserLocalID;
      s.UserSiteID = rec.UserSiteID;
    }




    #endregion
    
  }
}
