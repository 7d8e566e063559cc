/*
 * Decides whether the signed-in user may use a permission, reach a crib or save a transaction,
 * with employee records kept in a small cache. The shared Global instance builds a
 * LocalEmployeeCache on first use; it loads employees through ReadEmployeeCommand and drops an
 * entry whenever EMPLOYEE.EmployeeSaved reports that employee. Permission queries turn
 * ApplicationContext.User into an EMPLOYEE and ask its HasPermission; a superuser gets no
 * EMPLOYEE, so most checks fall back to CurrentIsSuperUser. GetCribAccessFilter builds SQL
 * fragments that limit rows to the employee's cribs, and VerifyTransactionPermission throws when a
 * transaction's creator lacks the permissions listed for its type. OnDatabaseReset discards the
 * cache and registers the hooks again.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Principal;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.WxUser
{
    /// <summary>
    /// Registers the static OnDatabaseReset as the handler for database resets, with a priority one
    /// step past ResetPriority.FunctionNameCache.
    /// </summary>
    [DatabaseResetAttribute("OnDatabaseReset", "", ResetPriority.FunctionNameCache+1)]
    public class SecurityManager : ICurrentUserPermissions
    {
        /// <summary>
        /// Flags value for a transaction type whose table rows are alternatives: holding any one of
        /// the listed permissions is enough.
        /// </summary>
        private const int TPI_NONE = 0;
        /// <summary>
        /// Flags value for a transaction type whose rows must all be held: the first missing
        /// permission stops the scan and is reported.
        /// </summary>
        private const int TPI_MULTIPLE = 1;

        /// <summary>
        /// Created on first access and then shared; OnDatabaseReset clears its employee cache but
        /// keeps this same instance.
        /// </summary>
        public static SecurityManager Global
        {
            get
            {
                if (_securityManager == null)
                {
                    _securityManager = new SecurityManager();
                }

                return _securityManager;
            }
        }

        /// <summary>
        /// Forwards to EmployeeCache, so reading or setting it creates the cache if none exists
        /// yet; a value set here is lost when OnDatabaseReset replaces the cache.
        /// </summary>
        public int CacheSize
        {
            get { return EmployeeCache.Capacity; }
            set { EmployeeCache.Capacity = value; }
        }

        /// <summary>
        /// Builds the cache lazily with AutoLoad off and a capacity of 5. The handler is removed
        /// before it is added, so building a new cache after a reset does not attach a second
        /// EmployeeSaved subscription for Global.
        /// </summary>
        public ObjectCache<EMPLOYEE, string> EmployeeCache
        {
            get
            {
                if (_employeeCache == null)
                {
                    _employeeCache = new LocalEmployeeCache();
                    _employeeCache.AutoLoad = false;

                    _employeeCache.Capacity = 5; // just for the supervisor

                    EMPLOYEE.EmployeeSaved -= new ObjectEventHandler<EMPLOYEE>(EMPLOYEE_EmployeeSaved);
                    EMPLOYEE.EmployeeSaved += new ObjectEventHandler<EMPLOYEE>(EMPLOYEE_EmployeeSaved);
                }

                return _employeeCache;
            }
        }

        /// <summary>
        /// Evicts the saved employee so the next lookup loads it again, with current permissions,
        /// through LocalEmployeeCache.GetObject.
        /// </summary>
        private void EMPLOYEE_EmployeeSaved(object sender, ObjectEventArgs<EMPLOYEE> args)
        {
            if (args.EventObject != null)
            {
                EmployeeCache.RemoveKey(args.EventObject.Id);
            }
        }

        /// <summary>
        /// True only when a principal exists and is authenticated; it does not check whether that
        /// principal is a superuser.
        /// </summary>
        public bool CurrentlyLoggedIn
        {
            get
            {
                IPrincipal user = ApplicationContext.User;
                if (user != null && user.Identity.IsAuthenticated)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Null when nobody is authenticated or the principal is a superuser; otherwise the id from
        /// EMPLOYEE.GetCurrentUserId is looked up through the cache.
        /// </summary>
        public EMPLOYEE CurrentEmployee
        {
            get
            {
                IPrincipal user = ApplicationContext.User;
                if (user != null && user.Identity.IsAuthenticated)
                {
                    // A superuser has no employee record here, which is why callers such as
                    // CurrentUserHasAccessTo return CurrentIsSuperUser when this gives null.
                    if (user is WxPrincipal && ((WxPrincipal)user).IsSuperUser)
                    {
                        return null;
                    }

                    String currentEmployeeID = EMPLOYEE.GetCurrentUserId();
                    return GetCachedEmployee(currentEmployeeID);
                }

                return null;
            }
        }

        /// <summary>
        /// A null or empty id returns null without touching the cache.
        /// </summary>
        public EMPLOYEE GetCachedEmployee(string currentEmployeeID)
        {
            if (!string.IsNullOrEmpty(currentEmployeeID))
            {
                return EmployeeCache.ReadCache(currentEmployeeID);
            }

            return null;
        }

        /// <summary>
        /// Lets callers put an employee they have already loaded into the cache.
        /// </summary>
        public void CacheEmployee(EMPLOYEE emp)
        {
            EmployeeCache.CacheObject(emp);
        }

        public void RemoveEmployee(String id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                EmployeeCache.RemoveKey(id);
            }
        }

        /// <summary>
        /// True only for a WxPrincipal flagged IsSuperUser; a null principal or any other principal
        /// type gives false.
        /// </summary>
        public bool CurrentIsSuperUser
        {
            get
            {
                WxPrincipal user =
                   ApplicationContext.User as WxPrincipal;
                return user != null && user.IsSuperUser;
            }
        }

        /// <summary>
        /// Static shortcut that asks Global, and so uses the crib from ContextHelper.CurrentCrib.
        /// </summary>
        public static bool CheckRole(String employeeId, String role)
        {
            return Global.UserHasPermission(employeeId, role);
        }

        public bool UserHasPermission(String employeeId, String permission)
        {
            return UserHasPermission(employeeId, permission, ContextHelper.CurrentCrib);
        }

        /// <summary>
        /// The result stays false when the id is empty or no employee comes back from the cache;
        /// otherwise the employee's own HasPermission for nCrib decides.
        /// </summary>
        public bool UserHasPermission(String employeeId, String permission, int nCrib)
        {
            bool fHasPermission = false;
            if (!string.IsNullOrEmpty(employeeId))
            {
                EMPLOYEE emp = EmployeeCache.ReadCache(employeeId);
                if (emp != null)
                {
                    return emp.HasPermission(permission, nCrib);
                }
            }

            return fHasPermission;
        }

        public bool UserHasPermissions(String permissionlist, object target)
        {
            return UserHasPermissions(permissionlist, ContextHelper.CribContext(target));
        }

        /// <summary>
        /// Checks a permission list against the current user. If the list contains any '+', it is
        /// split on '+' and every name must be held (AND); otherwise it is split on ',' and one
        /// held name is enough (OR). Once a '+' appears, commas are not split, and names are used
        /// without trimming. A null or empty list returns true.
        /// </summary>
        public bool UserHasPermissions(String permissionlist, int nCrib)
        {
            if (!string.IsNullOrEmpty(permissionlist))
            {
                String[] names;
                Boolean fContainAll;

                // Support plus(AND) sign.
                if (permissionlist.IndexOf('+') >= 0)
                {
                    names = permissionlist.Split(new char[] { '+' });
                    fContainAll = true;
                }
                else
                {
                    names = permissionlist.Split(new char[] { ',' });
                    fContainAll = false;
                }

                Boolean fHasPermission = false;

                // The loop stops at the first granted name in OR mode and at the first refused
                // name in AND mode, so the last value checked is the result: "A+B" with only A
                // held gives false, and "A,B" with only B held gives true.
                foreach (String name in names)
                {
                    // Always asks about the current user, not any particular employee, so a
                    // superuser passes every name.
                    fHasPermission = Global.CurrentUserHasAccessTo(name, nCrib);
                    if (fHasPermission)
                    {
                        if (fContainAll == true)
                            continue;
                        else
                            break;
                    }
                    else
                    {
                        if (fContainAll == true)
                            break;
                    }

                }

                return fHasPermission;
            }

            return true;
        }

        public bool UserHasPermissions(EMPLOYEE emp, String permissionlist, object target)
        {
            return UserHasPermissions(emp, permissionlist, ContextHelper.CribContext(target));
        }

        /// <summary>
        /// Same list syntax as the overload above, but tested against the given employee; emp must
        /// not be null when the list is non-empty, since HasPermission is called on it directly.
        /// </summary>
        public bool UserHasPermissions(EMPLOYEE emp, String permissionlist, int nCrib)
        {
            if (!string.IsNullOrEmpty(permissionlist))
            {
                String[] names;
                Boolean fContainAll;

                // Support plus(AND) sign.
                if (permissionlist.IndexOf('+') >= 0)
                {
                    names = permissionlist.Split(new char[] { '+' });
                    fContainAll = true;
                }
                else
                {
                    names = permissionlist.Split(new char[] { ',' });
                    fContainAll = false;
                }

                Boolean fHasPermission = false;

                foreach (String name in names)
                {
                    fHasPermission = emp.HasPermission(name, nCrib);
                    if (fHasPermission)
                    {
                        if (fContainAll == true)
                            continue;
                        else
                            break;
                    }
                    else
                    {
                        if (fContainAll == true)
                            break;
                    }

                }

                return fHasPermission;
            }

            return true;
        }

        /// <summary>
        /// Defaults to true. The role is checked only when no "Base" transaction is in progress and
        /// the principal is a WxPrincipal; then a superuser passes, and anyone else is checked with
        /// the identity's ToString value as the employee id.
        /// </summary>
        public static bool IsInRole(IPrincipal user, String role)
        {
            bool isInRole = true;
            if (!TransactionContext.GetTransactionContext("Base").TransactionInProgress && user is WxPrincipal)
            {
                isInRole = ((WxPrincipal)user).IsSuperUser || CheckRole(user.Identity.ToString(), role);
            }

            return isInRole;
        }


        /// <summary>
        /// Dropping the cache makes the next EmployeeCache access build a fresh one at capacity 5.
        /// Global is then installed again as the security proxy, and the token check is pointed at
        /// LicenseCache.ValidateToken.
        /// </summary>
        public static void OnDatabaseReset(String databaseKey)
        {
            Global._employeeCache = null;
            SecurityMgrProxy.SecurityMgr = Global;
            ValviVik.PrireZa.Data.Util.TokenProxy.CheckTokenDelegate = ValviVik.PrireZa.BOL.Managers.LicenseCache.ValidateToken;
        }


        /// <summary>
        /// With no current employee, superusers pass and unauthenticated callers fail.
        /// </summary>
        public bool CurrentUserInCribGroups(List<Int32> groups)
        {
            EMPLOYEE emp = CurrentEmployee;
            if (emp != null)
            {
                return emp.InCribGroups(groups);
            }

            return CurrentIsSuperUser;
        }


        public bool CurrentUserHasAccessTo(String name)
        {
            return CurrentUserHasAccessTo(name, ContextHelper.CurrentCrib);
        }

        public bool CurrentUserHasAccessTo(String name, ICribContext bo)
        {
            return CurrentUserHasAccessTo(name, bo.GetCrib());
        }

        /// <summary>
        /// Same fallback rule: an employee's own permission for the crib decides, a superuser
        /// passes, and no login fails.
        /// </summary>
        public bool CurrentUserHasAccessTo(String name, int nCrib)
        {
            EMPLOYEE emp = CurrentEmployee;
            if (emp != null)
            {
                return emp.HasPermission(name, nCrib);
            }

            return CurrentIsSuperUser;
        }


        /// <summary>
        /// Converts a crib or crib-bin code to its crib number with STATION.CribOf before checking.
        /// </summary>
        public bool CurrentUserHasAccessToCrib(String CribOrCribBin)
        {
            return CurrentUserHasAccessToCrib(STATION.CribOf(CribOrCribBin));
        }

        /// <summary>
        /// Only the employee's primary cribs count; unlike CurrentUserHasAccessTo, a superuser gets
        /// false here because there is no employee.
        /// </summary>
        public bool CurrentUserHasAccessToCrib(int Crib)
        {
            EMPLOYEE emp = CurrentEmployee;
            if (emp != null)
            {
                return emp.IsPrimaryCrib(Crib);
            }

            return false;
        }



        /// <summary>
        /// Only these six application roles count as interactive; every other role gives false.
        /// </summary>
        public bool IsInteractive
        {
            get
            {
                ContextHelper.ApplicationRoleType appRole = ContextHelper.ApplicationRole;
                return appRole == ContextHelper.ApplicationRoleType.Admin ||
                    appRole == ContextHelper.ApplicationRoleType.Default ||
                    appRole == ContextHelper.ApplicationRoleType.CMVend ||
                    appRole == ContextHelper.ApplicationRoleType.Remote ||
                    appRole == ContextHelper.ApplicationRoleType.CMSupply ||
                    appRole == ContextHelper.ApplicationRoleType.Web;
            }
        }

        /// <summary>
        /// Returns an empty builder, meaning no restriction, when crib security is off, the caller
        /// is a superuser, there is no current employee, or the employee has global access.
        /// Otherwise the privilege list chooses one of three results. Per-site primary access on
        /// any privilege gives the plain crib filter. Per-crib secondary access adds the
        /// CRIBACCESSOPTION condition. Neither returns "1=0", which matches no rows.
        /// </summary>
        public SQLFilterBuilder GetCribAccessFilter(String pFieldName, String[] PrivilegeList)
        {
            SQLFilterBuilder strFilter = new SQLFilterBuilder();

            if (GlobalSettingsCache.CribSecurity && !CurrentIsSuperUser)
            {
                EMPLOYEE emp = CurrentEmployee;
                if (emp != null && !emp.IsGlobalAccess())
                {
                    if (string.IsNullOrEmpty(pFieldName))
                    {
                        pFieldName = "CRIB";
                    }

                    bool fCheckCribAccessOption = false;
                    // A null list, an empty list, or one whose first entry is empty skips the
                    // privilege checks and goes to the else branch.
                    if (PrivilegeList != null && PrivilegeList.Length > 0 && !String.IsNullOrEmpty(PrivilegeList[0]))
                    {
                        bool IsPerCribSecondary = false;
                        bool IsPerSitePrimary = false;
                        foreach (string privilege in PrivilegeList)
                        {
                            // Per-site primary is the widest outcome, so the scan can stop at
                            // once; secondary access is only looked for until one privilege grants
                            // it.
                            if (emp.HasPermission(privilege, SecurityScope.PerSitePrimaryAccess))
                            {
                                IsPerSitePrimary = true;
                                break;
                            }
                            else if (!IsPerCribSecondary && emp.HasPermission(privilege, SecurityScope.PerCribSecondaryAccess))
                 {
                                IsPerCribSecondary = true;
                            }
                        }
                        if (!IsPerSitePrimary)
                        {
                            if (IsPerCribSecondary)
                            {
                                // there are cases where we disregard the record if its cribaccessoption is local, and the current user is not in the list of cribs it accesses
                                fCheckCribAccessOption = true;
                            }
                            else
                            {
                                // Without the proper access, don't look up anything
                                return "1=0";
                            }
                        }
                    }
                    else
                    {
                        // when no privilege list is passed, we should disregard records with cribaccessoption 2
                         fCheckCribAccessOption = true;
                    }

                    // The inner Format inserts the field name and turns {{0}} into {0}, which
                    // AppendFormat then fills with the employee id. For field "T.CRIB" this gives
                    // "(T.CRIB = 0 OR T.CRIB IS NULL OR T.CRIB IN (SELECT CRIB FROM
                    // VEMPLOYEESITECRIB WHERE EMPLOYEEID = id".
                    strFilter.AppendFormat(String.Format("({0} = 0 OR {0} IS NULL OR {0} IN (SELECT CRIB FROM VEMPLOYEESITECRIB WHERE EMPLOYEEID = {{0}}", pFieldName), emp.Id);
                    if (fCheckCribAccessOption)
                    {
                        // The condition is added inside the subquery, before the closing
                        // parentheses, so it narrows which of the employee's cribs are listed.
                        strFilter.AppendFormat(" AND CRIBACCESSOPTION={0}", (byte)CribAccessOption.Local); // disregard records whose cribaccessoption is local and the current user is not in the list of cribs it accesses
                    }
                    // Closes both the subquery and the outer group opened above.
                    strFilter.Append("))");
                }
            }

            return strFilter;
        }

        /// <summary>
        /// Joins the crib fragment to an existing builder with AND, and only when the fragment is
        /// non-empty; an unrestricted user leaves the filter unchanged.
        /// </summary>
        public void AppendCribAccessFilterEx(SQLFilterBuilder strFilter, String pFieldName, string[] PrivilegeList)
        {
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity)
            {
                String strCribFilter = (string)GetCribAccessFilter(pFieldName, PrivilegeList);

                if (!String.IsNullOrEmpty(strCribFilter))
                {
                    strFilter.AppendWhereSQL("AND", strCribFilter);
                }
            }

        }

        /// <summary>
        /// String form of the same step: "" becomes the fragment alone, while "A=1" becomes "A=1
        /// AND (fragment)"; a refusal gives "A=1 AND 1=0".
        /// </summary>
        public void AppendCribAccessFilterEx(ref String strFilter, String pFieldName, string[] PrivilegeList)
        {
            if (ValviVik.PrireZa.Data.Util.GlobalSettingsCache.CribSecurity)
            {
                String strCribFilter = (string)GetCribAccessFilter(pFieldName, PrivilegeList);

                if (!String.IsNullOrEmpty(strCribFilter))
                {
                    if (!String.IsNullOrEmpty(strFilter))
                    {
                        strFilter = strFilter + " AND ";
                    }

                    strFilter = strFilter + strCribFilter;
                }
            }
        }

        /// <summary>
        /// Wraps one privilege in an array; a null or empty privilege therefore takes the
        /// no-privilege-list path in GetCribAccessFilter.
        /// </summary>
        public void AppendCribAccessFilterEx(ref String strFilter, String pFieldName, string Privilege)
        {
            AppendCribAccessFilterEx(ref strFilter, pFieldName, new string[] { Privilege });
        }

        /// <summary>
        /// Read once when the class is initialized: checks stay on unless the EnableTransPermission
        /// app setting is "false" in any letter case, so a missing setting leaves them enabled.
        /// </summary>
        static private bool _EnableTransPermission = !("false".Equals(ConfigurationManager.AppSettings["EnableTransPermission"], StringComparison.OrdinalIgnoreCase));
        /// <summary>
        /// Each row maps a transaction type code to a permission it needs. Rows with the same code
        /// are combined according to their Flags, either as alternatives (0) or as all required
        /// (1).
        /// </summary>
        static private readonly TransPermissionInfo[] _aTransPermissionInfo = new TransPermissionInfo[]{
		new TransPermissionInfo("ADJUS", "Transaction:Stock Adjustments", 0),
		new TransPermissionInfo("ADJUS", "Cycle Counting:Adjust Bins", 0),
		new TransPermissionInfo("BNTPN", "Transaction:Rework Items", 0),
		new TransPermissionInfo("CANCL", "Transaction:Reverse Issue", 0),
		new TransPermissionInfo("ISSRT", "Transaction:Issue Items", 0),
		new TransPermissionInfo("ISSUE", "Transaction:Issue Items", 0),
		new TransPermissionInfo("PNTBN", "Transaction:Rework Items", 0),
		new TransPermissionInfo("PNTRW", "Transaction:Rework Items", 0),
		new TransPermissionInfo("RECVE", "Purchasing:Receive Inventory", 0),
		new TransPermissionInfo("RETN", "Transaction:Return Items", 0),
		new TransPermissionInfo("RETNW", "Transaction:Return Items", 0),
		new TransPermissionInfo("RTOPN", "Transaction:Return Items", 1),
		new TransPermissionInfo("RTOPN", "Transaction:Rework Items", 1),
		new TransPermissionInfo("RTOSP", "Purchasing:Return Purchased Items", 0),
		new TransPermissionInfo("RWRET", "Transaction:Return Items from Rework", 0),
		new TransPermissionInfo("RWSCP", "Transaction:Return Items from Rework", 1),
		new TransPermissionInfo("RWSCP", "Transaction:Scrap Items", 1),
		new TransPermissionInfo("SCRPR", "Transaction:Scrap Items", 0),
		new TransPermissionInfo("SCRPR", "Transaction:Scrap FOD Items", 0),
		new TransPermissionInfo("TRIN", "Transfers:Complete Transfers", 0),
		new TransPermissionInfo("TRIN", "Transfers:Transfer Items", 0),
		new TransPermissionInfo("TROUT", "Transfers:Complete Transfers", 0),
		new TransPermissionInfo("TROUT", "Transfers:Transfer Items", 0),
		new TransPermissionInfo("TRIX", "Transfers:Transfer Items", 0),
		new TransPermissionInfo("TROX", "Transfers:Transfer Items", 0),
		new TransPermissionInfo("PNSCP", "Transaction:Scrap Items", 0),
		new TransPermissionInfo("COUNT", "Cycle Counting:Count Bins", 0),
		new TransPermissionInfo("SCRAP", "Transaction:Scrap Items", 0),
		new TransPermissionInfo("TRACK", "Transfers:Transfer Items", 0),
        };

	
        /// <summary>
        /// Runs only with crib security on and checks not suspended. It is skipped for XTRAN, and
        /// for the CMVend role unless the Options/ATRTransSecurity setting is true. Only new or
        /// changed transactions that have an employee, a type and a crib, and are not in progress,
        /// are checked.
        /// </summary>
        public void VerifyTransactionPermission(TRANS pTrans)
        {
            if (GlobalSettingsCache.CribSecurity &&
                (!(ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMVend && !GlobalSettingsCache.Get<bool>("Options", "ATRTransSecurity", false)) &&
                    !IsSuspended() &&
                    !string.Equals(pTrans.TypeDescription, "XTRAN"))
                )
            {
                if (pTrans.IsNew || pTrans.IsDirtyProperty(false))
                {
                    if (!string.IsNullOrEmpty(pTrans.Employee) && !string.IsNullOrEmpty(pTrans.TypeDescription) && pTrans.Crib != null && pTrans.Status != (int)TRANS.TransStatus.Inprogress)
                    {
                        EMPLOYEE empCreator;
                        // New transactions, and any role other than Default or Admin, are judged
                        // by the employee recorded on the transaction; edits in Default or Admin
                        // are judged by the current user. A null result, such as a superuser
                        // editing, skips the check.
                        if (pTrans.IsNew || (ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.Default && ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.Admin))
                        {
                            empCreator = Global.GetCachedEmployee(pTrans.Employee);
                        }
                        else
                        {
                            empCreator = Global.CurrentEmployee;
                        }
                        if (empCreator != null)
                        {
                            TransPermissionInfo? permisionInfo = null;

                            // Type codes not in the table need no permission. For ADJUS (flags 0),
                            // missing Stock Adjustments is noted but holding Adjust Bins clears it
                            // and stops the scan. For RTOPN (flags 1), the first missing
                            // permission breaks out and is reported, so both must be held.
                            foreach (TransPermissionInfo info in _aTransPermissionInfo)
                            {
                                if (pTrans.TypeDescription.Equals(info.TransType, StringComparison.OrdinalIgnoreCase))
                                {
                                    if (!empCreator.HasPermission(info.Permission, pTrans.Crib.Value))
                                    {
                                        permisionInfo = info;

                                        if (info.Flags == TPI_MULTIPLE)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        permisionInfo = null;

                                        if (info.Flags != TPI_MULTIPLE)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            if (permisionInfo != null)
                            {
                                // The message receives the transaction's employee, the missing
                                // permission, the type code and the crib number.
                                throw new WxException(string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MSG_TRANSPERMISSIONREQUIRED, pTrans.Employee, permisionInfo.Value.Permission, pTrans.TypeDescription, pTrans.Crib.Value));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Suspended when the app setting disabled checks or the current context sets the
        /// SUSPENDTRANSPERMISSION flag.
        /// </summary>
        private static bool IsSuspended()
        {
            return !_EnableTransPermission || AutoLocalContext<bool>.GetCurrent("SUSPENDTRANSPERMISSION");
        }

        /// <summary>
        /// Backing field for Global.
        /// </summary>
        private static SecurityManager _securityManager;

        /// <summary>
        /// Backing field for EmployeeCache; OnDatabaseReset sets it to null so a new cache is
        /// built.
        /// </summary>
        private LocalEmployeeCache _employeeCache;

        /// <summary>
        /// Loads an employee through the data portal and reads its related lists while the command
        /// is still running. The locals exist only so that each property is read; site lists are
        /// read only for per-site security.
        /// </summary>
        [Serializable]
        private class ReadEmployeeCommand : CommandWithArg<EMPLOYEE, ReadEmployeeCommand, string>
        {
            protected override void DataPortal_Execute()
            {
                _result = EMPLOYEE.Get(_arg);
                if (_result != null)
                {
                    // Preload data in the transaction
                    FunctionsList permissions = _result.Permissions;
                    if (GlobalSettingsCache.CribSecurity)
                    {
                        FunctionsList secondaryPermisions = _result.SecondaryPermissions;
                        EmployeeCribs empCribs = _result.EmployeeCribList;
                        if (_result.IsPerSiteSecurity())
                        {
                            EmployeeSites empSites = _result.EmployeeSiteList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After loading, if the function-name cache is loaded and the employee's permission count
        /// differs from its size, function names are reloaded and the whole employee cache is
        /// cleared. The employee just read is still returned.
        /// </summary>
        private class LocalEmployeeCache : ObjectCache<EMPLOYEE, String>
        {
            protected override EMPLOYEE GetObject(String key)
            {
                EMPLOYEE emp = ReadEmployeeCommand.Execute(key);

                if (ValviVik.PrireZa.Data.FunctionNames.IsCacheLoaded)
                {
                    if (emp != null && emp.Permissions.Length != ValviVik.PrireZa.Data.FunctionNames.LoadedCacheSize)
                    {
                        System.Diagnostics.Debug.WriteLine("Wrong number of permission objects.");

                        // *********************************************************
                        //  Automatically reading functionnames
                        // *********************************************************

                        // This also clears cache...
                        FunctionNames.OnDatabaseReset(WORMapperBusinessBase<FunctionNames>.DatabaseKey);

                        // Need to clear employee cache too...
                        Global.EmployeeCache.ClearCache();
                    }
                }
                return emp;
            }
        }

        /// <summary>
        /// Does nothing when the first argument is false. Otherwise, for each security group tied
        /// to the Misc/Security function or a null function name, it adds a site-wide row for every
        /// employee who has that group at per-crib secondary or null scope. Employees who already
        /// have a site-wide row for that group are skipped. The second argument then picks
        /// site-filtered per-crib setup or default site access for per-crib security.
        /// </summary>
        [Serializable]
        public class InitializeNPAccessCommand : TransactionalCommand<InitializeNPAccessCommand, bool, bool, bool>
        {
            protected override void Execute(TransactionContext context)
            {
                if (_arg)
                {
                    foreach (SecurityGrpAccess item in SecurityGrpAccess.GetReadOnlyList(@"EXISTS (SELECT * FROM FUNCTIONNAMES WHERE  SecurityGrpAccess.FunctionId = FunctionNames.FunctionId AND FunctionGrpName = 'Misc' AND (FunctionName = 'Security' OR FunctionName IS NULL))"))
                    {
                        // Add new permission for the employees who have this group as their permission group (per crib) itself
                        context.ExecuteCommand("INSERT INTO EMPLOYEESECURITY (EmployeeID, SecurityGrpId, ScopeType) " +
                            "SELECT DISTINCT EmployeeId, {0}, " + (byte)SecurityScope.SiteWideAccess + " FROM EmployeeSecurity   " +
                            "WHERE EmployeeId IN (SELECT EMPLOYEEID FROM EMPLOYEESECURITY WHERE SecurityGrpId = {1} and (ScopeType=" + (byte)SecurityScope.PerCribSecondaryAccess + " OR ScopeType IS NULL))" +
                            " AND EMPLOYEEID NOT IN (SELECT EMPLOYEEID FROM EMPLOYEESECURITY WHERE SecurityGrpId = {2} and ScopeType=" + (byte)SecurityScope.SiteWideAccess + ")",
                            item.SecurityGrpId, item.SecurityGrpId, item.SecurityGrpId);
                    }

                    if (_arg2)
                    {
                        ValviVik.PrireZa.Data.Security.SecurityCommands.InitializeSiteFilteredPerCribSecurity(context, true);
                    }
                    else
                    {
                        ValviVik.PrireZa.Data.Security.SecurityCommands.InitializeDefaultSiteAccessForPerCribSecurity(context);
                    }
                }
            }
        }

        /// <summary>
        /// One row of the transaction permission table: type code, required permission and a TPI_
        /// combination flag.
        /// </summary>
        private struct TransPermissionInfo
        {
            public string TransType;
            public string Permission;
            public int Flags;

            public TransPermissionInfo(string transType, string permission, int flags)
            {
                TransType = transType;
                Permission = permission;
                Flags = flags;
            }
        }
    }
}
