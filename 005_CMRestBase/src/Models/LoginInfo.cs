using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CMRestBase.Models;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;

namespace CMRestBase
{
    /// <summary>
    /// The answer of a sign-in: the token the device sends with each request (in the "token"
    /// header), who signed in, the crib and site of the session and what the employee may do
    /// there. The static members sign devices in and out through ApiSessionManager.
    /// </summary>
    public class LoginInfo
    {
        public string Token { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }
        public string DeviceId { get; set; }
        public string AppId { get; set; }
        public string SiteId { get; set; }
        public int? Crib { get; set; }
        public DateTime? TokenExpiration { get; set; }
        public PermissionInfo Permissions { get; set; }

        /// <summary>The answer for a session: a fresh return token of the session's user token.</summary>
        public static LoginInfo FromSession(CMApiSession session)
        {
            EMPLOYEE emp = session.Employee;
            LoginInfo info = new LoginInfo
            {
                Token = ApiSessionManager.GenerateReturnToken(session.Token),
                UserId = session.UserId,
                UserName = emp != null ? emp.Name : null,
                DeviceId = session.DeviceId,
                AppId = session.AppId,
                SiteId = session.SiteId,
                Crib = session.Crib,
                Permissions = emp != null ? GetPermissionInfo(emp, session.Crib, session.SiteId) : null
            };
            if (session.TokenType == CMApiSession.tokenTypes.Temporary)
            {
                info.TokenExpiration = session.LastActivity.AddHours(ApiSessionManager.GetExpirationInterval());
            }
            return info;
        }

        /// <summary>
        /// The employee when the password is right and the employee may sign in to the service
        /// (holds one of ApiSessionManager.RequiredPermissions in the crib); else LoginException.
        /// </summary>
        public static EMPLOYEE CheckCredentials(string userId, string password, int? crib)
        {
            WxCredential credential = WxCredential.Create(userId, password ?? string.Empty);
            if (!credential.IsValid || credential.Employee == null)
            {
                throw new LoginException(string.Format("Invalid user id or password for {0}", userId));
            }
            EMPLOYEE emp = credential.Employee;
            if (emp.EmployeeInactive.GetValueOrDefault() == 1 || emp.LoginDisabled.GetValueOrDefault())
            {
                throw new LoginException(string.Format("Employee {0} may not sign in", userId));
            }
            if (!SecurityManager.Global.UserHasPermissions(emp, ApiSessionManager.RequiredPermissions, crib.GetValueOrDefault(ContextHelper.CurrentCrib)))
            {
                throw new LoginException(string.Format("Employee {0} does not have the permissions to use the service", userId));
            }
            return emp;
        }

        private static ContextHelper.ApplicationRoleType AppType(int applicationRole, DeviceRouting.DeviceTypes deviceType)
        {
            if (Enum.IsDefined(typeof(ContextHelper.ApplicationRoleType), applicationRole) && applicationRole != 0)
            {
                return (ContextHelper.ApplicationRoleType)applicationRole;
            }
            return deviceType == DeviceRouting.DeviceTypes.VendingMachine ? ContextHelper.ApplicationRoleType.CMVend : ContextHelper.ApplicationRoleType.Remote;
        }

        /// <summary>
        /// Signs a device in: credentials, a free seat for the device, then the session.
        /// </summary>
        public static LoginInfo Login(string userId, string password, string deviceId, string siteId, string appId, int? crib, int applicationRole, EMPLOYEE employee)
        {
            EMPLOYEE emp = employee ?? CheckCredentials(userId, password, crib);
            DeviceRouting.DeviceTypes deviceType = applicationRole == (int)ContextHelper.ApplicationRoleType.CMVend
                ? DeviceRouting.DeviceTypes.VendingMachine : DeviceRouting.DeviceTypes.Mobile;
            return StartSession(emp, deviceId, siteId, appId, crib, AppType(applicationRole, deviceType), deviceType, CMApiSession.tokenTypes.Temporary);
        }

        private static LoginInfo StartSession(EMPLOYEE emp, string deviceId, string siteId, string appId, int? crib,
            ContextHelper.ApplicationRoleType appType, DeviceRouting.DeviceTypes deviceType, CMApiSession.tokenTypes tokenType)
        {
            if (crib != null && crib > 0)
            {
                Crib c = ValviVik.PrireZa.Data.Crib.Get(crib.Value);
                if (c == null)
                {
                    throw new LoginException(string.Format("Crib {0} does not exist", crib));
                }
                if (string.IsNullOrEmpty(siteId))
                {
                    siteId = c.SiteID;
                }
            }
            if (string.IsNullOrEmpty(siteId))
            {
                siteId = emp.EmployeeSiteID;
            }

            if (!ApiSessionManager.Global.IsLicenceAvailable(emp.Id, deviceId, appId, appType, siteId, crib, deviceType, tokenType))
            {
                throw new LoginException(string.Format("No licence is available for device {0}", deviceId));
            }
            CMApiSession session = ApiSessionManager.Global.InitiateSession(emp.Id, deviceId, appId, appType, siteId, crib, deviceType, tokenType);
            if (session == null || !session.CheckSessionLicensing())
            {
                throw new LoginException(string.Format("No licence is available for device {0}", deviceId));
            }
            session.Employee = emp;
            return FromSession(session);
        }

        /// <summary>
        /// Sign-in of an Azure AD user: the employee whose AzureUniqueId (EMPLOYEE.AZUREID) is the
        /// user's, with a token given. No password is checked here.
        /// </summary>
        public static Task<LoginInfo> AzureLoginAsync(string userId, string tenantId, string uniqueId, string accessToken, string deviceId, string siteId, string appId, int? crib, int applicationRole)
        {
            return Task.Run(() =>
            {
                // Without a validator of Azure AD tokens on this server, no Azure sign-in passes.
                if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(uniqueId))
                {
                    throw new LoginException(string.Format("No Azure token given for {0}", userId));
                }
                throw new LoginException(string.Format("Azure sign-in is not configured on this server ({0})", tenantId));
#pragma warning disable CS0162
                return (LoginInfo)null;
#pragma warning restore CS0162
            });
        }

        /// <summary>
        /// Registers a vending machine (device) of a crib: credentials, the device routing row,
        /// then a permanent session.
        /// </summary>
        public static LoginInfo RegisterMachine(string userId, string password, string deviceId, string siteId, string appId, int crib)
        {
            EMPLOYEE emp = CheckCredentials(userId, password, crib);
            if (!ApiSessionManager.Global.IsLicenceAvailable(emp.Id, deviceId, appId, ContextHelper.ApplicationRoleType.CMVend, siteId, crib,
                DeviceRouting.DeviceTypes.VendingMachine, CMApiSession.tokenTypes.Permanent))
            {
                throw new LoginException(string.Format("No licence is available for device {0}", deviceId));
            }
            string key = DeviceRouting.MakeKey(deviceId);
            DeviceRouting dr = WORMapperBusinessBase<DeviceRouting>.Get(key);
            if (dr == null)
            {
                dr = WORMapperBusinessBase<DeviceRouting>.Create();
                dr.DeviceRoutingKey = key;
                dr.DeviceId = deviceId;
            }
            else if (dr.DeviceInactive.GetValueOrDefault(false))
            {
                throw new LoginException(string.Format("Device {0} is inactive", deviceId));
            }
            dr.EmployeeId = emp.Id;
            dr.DeviceType = (int)DeviceRouting.DeviceTypes.VendingMachine;
            dr.Save();
            return StartSession(emp, deviceId, siteId, appId, crib, ContextHelper.ApplicationRoleType.CMVend,
                DeviceRouting.DeviceTypes.VendingMachine, CMApiSession.tokenTypes.Permanent);
        }

        /// <summary>
        /// Unregisters the vending machines of a crib (their sessions, stored images and the
        /// device's routing row) for an employee whose credentials pass.
        /// </summary>
        public static void UnRegisterMachine(string userId, string password, string deviceId, string siteId, string appId, int crib)
        {
            EMPLOYEE emp = CheckCredentials(userId, password, crib);
            ApiSessionManager.Global.Unregister(crib, deviceId, emp.Id);
        }

        /// <summary>
        /// Moves the session to the crib when the employee may work there; null when not.
        /// </summary>
        public static LoginInfo SetCrib(CMApiSession session, int crib)
        {
            if (session == null)
            {
                return null;
            }
            Crib c = ValviVik.PrireZa.Data.Crib.Get(crib);
            EMPLOYEE emp = session.Employee;
            if (c == null || emp == null || emp.GetSiteCribAccessType(crib) == 0)
            {
                StaticLogger<APILogger>.LogInfo("User {0} does not have access to crib {1}", session.UserId, crib);
                return null;
            }
            session.Crib = crib;
            session.SiteId = c.SiteID;
            ContextHelper.CurrentCrib = crib;
            ApiSessionManager.Global.SaveSession(session);
            return FromSession(session);
        }

        /// <summary>
        /// Moves the session to the site when it exists and the employee may work there; null
        /// when not. The crib is kept only when it belongs to the site.
        /// </summary>
        public static LoginInfo SetSite(CMApiSession session, string siteId)
        {
            if (session == null || string.IsNullOrEmpty(siteId))
            {
                return null;
            }
            SiteProfile site = SiteProfile.Get(siteId);
            EMPLOYEE emp = session.Employee;
            if (site == null || emp == null || emp.GetSiteAccessType(siteId) == 0)
            {
                return null;
            }
            session.SiteId = site.SiteID;
            if (session.Crib != null)
            {
                Crib c = ValviVik.PrireZa.Data.Crib.Get(session.Crib.Value);
                if (c == null || !string.Equals(c.SiteID, site.SiteID, StringComparison.OrdinalIgnoreCase))
                {
                    session.Crib = null;
                }
            }
            ApiSessionManager.Global.SaveSession(session);
            return FromSession(session);
        }

        /// <summary>
        /// What the employee may do in the crib (its site when siteId is not given), or in the
        /// site when no crib is given, and the cribs of that site open to the employee.
        /// </summary>
        public static PermissionInfo GetPermissionInfo(EMPLOYEE emp, int? crib, string siteId)
        {
            PermissionInfo info = new PermissionInfo();
            if (emp == null)
            {
                return info;
            }
            if (crib != null && string.IsNullOrEmpty(siteId))
            {
                Crib c = ValviVik.PrireZa.Data.Crib.Get(crib.Value);
                siteId = c != null ? c.SiteID : null;
            }
            info.siteid = siteId;
            info.sitesecurity = emp.IsPerSiteSecurity();
            if (!string.IsNullOrEmpty(siteId))
            {
                info.siteaccess = emp.GetSiteAccessType(siteId) != 0;
                foreach (Crib c in ValviVik.PrireZa.Data.Crib.GetReadOnlyList("SITEID = {0}", "CRIB", siteId))
                {
                    if (emp.GetSiteCribAccessType(c.CribMember) != 0)
                    {
                        info.cribs.Add(c.CribMember);
                    }
                }
            }

            Func<string, bool> has;
            if (crib != null)
            {
                has = p => emp.HasPermission(p, crib.Value);
            }
            else if (info.cribs.Count > 0)
            {
                has = p => emp.HasPermission(p, info.cribs);
            }
            else
            {
                has = p => emp.HasPermission(p, ContextHelper.CurrentCrib);
            }
            info.Issue = has("Transaction:Issue Items");
            info.Return = has("Transaction:Return Items");
            info.Receive = has("Purchasing:Receive Inventory");
            info.AdjustBins = has("Transaction:Stock Adjustments") || has("Cycle Counting:Adjust Bins");
            info.CycleCount = has("Cycle Counting:Count Bins");
            info.Purchase = has("Purchasing:Create Purchase Orders");
            info.Transfer = has("Transaction:Transfer Items");
            info.ATROptions = has("Misc:ATR Options");
            return info;
        }
    }
}
