using System;
using System.Net.Http;
using System.Web.Http;
using CMRestBase;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;

namespace CMRestAPI.Tests
{
    /// <summary>
    /// The context that a passed CmAuthorize check leaves for an action (the licence check itself
    /// always refuses here): the API's application role, the employee signed in, the crib, and the
    /// session in the request's properties ("CmSession"). Also makes employees and cribs with
    /// unique keys.
    /// </summary>
    public static class RestSession
    {
        public static string Tag()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>A new employee with that password who holds "Transaction:Issue Items" (a permission the sign-in requires).</summary>
        public static EMPLOYEE NewEmployee(string tag, string password)
        {
            EMPLOYEE e = EMPLOYEE.Create();
            e.LastName = "R" + tag;
            e.FirstName = "Ann";
            new PasswordManager().SetPassword(e, password, PasswordManagerBase.PasswordFlags.None);
            e = e.Save();
            EmployeeSecurityExt grant = EmployeeSecurityExt.Create();
            grant.EmployeeId = e.Id;
            grant.FunctionId = FunctionNames.GetField<int>("FUNCTIONID", new[] { "FUNCTIONGRPNAME", "FUNCTIONNAME" }, new object[] { "Transaction", "Issue Items" });
            grant.SecurityType = (byte)ExtSecurityType.Grant;
            grant.ScopeType = 0;
            grant.Save();
            return EMPLOYEE.Get(e.Id);
        }

        /// <summary>A new crib with an unused number.</summary>
        public static Crib NewCrib(string name)
        {
            Crib crib = Crib.Create();
            crib.CribMember = (short)new Random().Next(20000, 30000);
            crib.Name = name;
            return crib.Save();
        }

        /// <summary>The controller with a request carrying the session of the employee in the crib.</summary>
        public static T Behind<T>(T controller, EMPLOYEE emp, int? crib, DeviceRouting.DeviceTypes deviceType = DeviceRouting.DeviceTypes.Mobile) where T : ApiController
        {
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.Remote;
            CMApiSession session = new CMApiSession("dev" + Tag(), ContextHelper.ApplicationRoleType.Remote, deviceType)
            {
                AppId = "tests",
                UserId = emp.Id,
                Crib = crib,
                SiteId = crib != null ? Crib.Get(crib.Value).SiteID : emp.EmployeeSiteID,
                WxId = WxIdentity.GetUserIdentity(emp),
                Employee = emp
            };
            WxPrincipal.Login(session.WxId);
            if (crib != null)
            {
                ContextHelper.CurrentCrib = crib.Value;
            }
            ContextHelper.IsAPI = true;
            controller.Configuration = new HttpConfiguration();
            controller.Request = new HttpRequestMessage();
            controller.Request.Properties["CmSession"] = session;
            return controller;
        }
    }
}
