/*
 * Copies one imported employee record onto an employee object field by field, binding both through
 * dynamic so member names are resolved only at run time. Along the way it attaches a password
 * changer carrying the record's password.
 */
using System;
using Csla.Data;
using ValviVik.PrireZa.BOL.WxUser;

namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {
        internal static void CopyEmployeeData(dynamic rec, dynamic e)
        {
            e.Id = rec.EmpId;
            e.LastName = rec.LastName;
            e.FirstName = rec.FirstName;
            e.Name = rec.Name;
            // This runs after the id and names are assigned, so the credential is created from an
            // object that already holds them.
            PasswordChanger pc = PasswordChanger.Create();
            pc.NewPasswd = rec.EmployeePassword;
            pc.Credential = WxCredential.Create(e, false);
            e.PasswordChanger = pc;
            e.User1 = rec.User1;
            e.User2 = rec.User2;
            e.User3 = rec.User3;
            e.User4 = rec.User4;
            e.User5 = rec.User5;
            e.User6 = rec.User6;
            e.EmployeeSiteID = rec.EmployeeSiteID;
            e.EmployeeLocalID = rec.EmployeeLocalID;
            // Convert.ToDecimal accepts strings or other numeric types, so a value "12.5" becomes
            // 12.5m.
            e.MonthlyRedFlag = Convert.ToDecimal(rec.MonthlyRedFlag);
            e.YearlyRedFlag = Convert.ToDecimal(rec.YearlyRedFlag);
            e.WeeklyRedFlag = Convert.ToDecimal(rec.WeeklyRedFlag);
            e.CostPerIssue = Convert.ToDecimal(rec.CostPerIssue);
            e.CostLimit = Convert.ToDecimal(rec.CostLimit);
            // Convert.ToSByte only accepts -128 to 127, so a value such as 200 throws
            // OverflowException.
            e.BeginTime = Convert.ToSByte(rec.BeginTime);
            e.AccessCode = rec.AccessCode;
            e.Supervisor = rec.Supervisor;
        }
    }
}
