/*
 * Resolves the crib number for the current request. The session value comes first, then the
 * "CurrentCrib" cookie if the user may access that crib, then the first crib record. The setter
 * writes only to session, so the cookie and the session can differ.
 */
using System;
using System.Web;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.WxSecurityMgr.WxEntities;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;

namespace PrireZa.Web.Base.Util
{
    /// <summary>
    /// Store Crib Number for Current Companion
    /// </summary>
    class WebCompanionCurrentCribProvider : ICurrentCribProvider
    {
        #region ICurrentCribProvider Members

        public event EventHandler CribChanged;

        /// <summary>
        /// Get/Set Current Crib
        /// </summary>
        public int CurrentCrib
        {
            get
            {

               int? cribNumber = null;
               // A session value wins and is not checked against HasCribAccess; only the cookie
               // value is filtered.
               if (System.Web.HttpContext.Current.Session != null && System.Web.HttpContext.Current.Session["CurrentCrib"] != null)
                   cribNumber = Convert.ToInt32(System.Web.HttpContext.Current.Session["CurrentCrib"]);
               else if (System.Web.HttpContext.Current.Request != null && System.Web.HttpContext.Current.Request.Cookies["CurrentCrib"] != null)
               {
                   // A cookie value that is not numeric makes Convert.ToInt32 throw
                   // FormatException, so the read fails.
                   int cookieCrib = Convert.ToInt32(System.Web.HttpContext.Current.Request.Cookies["CurrentCrib"].Value);
                   if (HasCribAccess(cookieCrib))
                       cribNumber = cookieCrib;
               }

               // With no usable session or cookie value, the crib member of the first record
               // matching "Crib is not null" is used.
               cribNumber = cribNumber.HasValue ? cribNumber : WORMapperBusinessBase<Crib>.GetFirst("Crib is not null").CribMember;
               return cribNumber.Value;
            }
            set
            {
                System.Web.HttpContext.Current.Session["CurrentCrib"] = value;

            }
        }

        /// <summary>
        /// Grants access when crib security is off or the schema is not version-10 compatible. It
        /// also grants access for no user, an unauthenticated user, an AdminPrincipal, an unknown
        /// employee or global access. Otherwise it denies only cribs the employee's site cache
        /// marks as none-access.
        /// </summary>
        private static bool HasCribAccess(int crib)
        {
            if (!(SchemaChangeMgr.IsVersion10Compatible && GlobalSettingsCache.CribSecurity))
                return true;
            System.Security.Principal.IPrincipal authenticatedUser = Csla.ApplicationContext.User;
            if (authenticatedUser == null || !authenticatedUser.Identity.IsAuthenticated || authenticatedUser is AdminPrincipal)
                return true;
            // Single quotes are doubled before the name goes into the filter text, so O'Neil
            // becomes O''Neil.
            EMPLOYEE employee = Csla.WORMapper.WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                string.Format("ID = '{0}'", (authenticatedUser.Identity.Name ?? string.Empty).Replace("'", "''")));
            return employee == null || employee.IsGlobalAccess() || !employee.EmployeeSiteCache.IsNoneCribAccess(crib);
        }

        #endregion
    }
}
