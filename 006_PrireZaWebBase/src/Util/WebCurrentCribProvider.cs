/*
 * Works out the crib for the current user from the site id in session, through a per-instance
 * SiteCache keyed "siteId|userName". Admin and unauthenticated users ignore the session site.
 * Without a site it falls back to the employee's first accessible crib under crib security,
 * otherwise to the first crib record. The crib cannot be set.
 */
using System;
using System.Linq;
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
    /// Web UI for store Crib Number for Current WebSite
    /// </summary>
    public class WebCurrentCribProvider : ICurrentCribProvider
    {
        private SiteCache _SiteCache;
        private SiteCache SiteCribCache
        {
            get
            {

                // The cache is built lazily and lives as long as this provider instance.
                if (_SiteCache == null)
                {
                    SiteCache t = new SiteCache();
                    if (_SiteCache == null)
                    {
                        _SiteCache = t;
                    }
                }
                return _SiteCache;
            }
        }
        
        #region ICurrentCribProvider Members

        public event EventHandler CribChanged;

        /// <summary>
        /// Get/Set Current Crib
        /// </summary>
        public int CurrentCrib
        {
            get
            {   
                string siteIdValue = string.Empty;
                System.Security.Principal.IPrincipal authenticatedUser = Csla.ApplicationContext.User;

                // Only authenticated non-admin users read the session "SiteId"; everyone else
                // keeps an empty site id and takes the fallback paths below.
                if (authenticatedUser != null && authenticatedUser.Identity.IsAuthenticated && !(authenticatedUser is AdminPrincipal))
                {
                    if(System.Web.HttpContext.Current.Session["SiteId"] != null)
                    siteIdValue = System.Web.HttpContext.Current.Session["SiteId"].ToString();                    
                }
                if (SchemaChangeMgr.IsVersion10Compatible && GlobalSettingsCache.CribSecurity)
                {
                    EMPLOYEE employee = null;
                    employee = Csla.WORMapper.WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                        string.Format("ID = '{0}'", (authenticatedUser.Identity.Name ?? string.Empty).Replace("'", "''")));



                    // With site "S1" and user "user1" the cache key is "S1|user1". With no site,
                    // the first EmployeeCribList entry whose CribAccessOption is above zero is
                    // used.
                    return (!string.IsNullOrEmpty(siteIdValue)) ? SiteCribCache.ReadCache(siteIdValue + "|" + authenticatedUser.Identity.Name) :employee.EmployeeCribList.FirstOrDefault(q => q.CribAccessOption > 0).Crib;
                    
                }
                // Without crib security and with no site, the crib member of the first record
                // matching "Crib is not null" is returned.
                return (!string.IsNullOrEmpty(siteIdValue)) ? SiteCribCache.ReadCache(siteIdValue + "|" + authenticatedUser.Identity.Name) : WORMapperBusinessBase<Crib>.GetFirst("Crib is not null").CribMember;
            }
            set
            {
                // Any assignment throws, so callers must treat this provider's crib as read-only.
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Maps a site id and user name to a crib number and holds up to 100 entries. An entry is
        /// computed for the user named in its key and reused while it stays cached.
        /// </summary>
        private class SiteCache : ObjectCacheBase<int, string>
        {
            public SiteCache()
            {
                // Holds at most 100 site and user entries.
                Capacity = 100;
            }
            protected override int GetObject(string key)
            {
                // For "S1|user1" the site id is "S1". The user part of the key is not read here;
                // the employee comes from the current ApplicationContext.User.
                string siteId = key.Substring(0, key.IndexOf('|'));
                System.Security.Principal.IPrincipal authenticatedUser = Csla.ApplicationContext.User;
                EMPLOYEE employee = null;
                if (authenticatedUser != null && authenticatedUser.Identity.IsAuthenticated 
                    && !(authenticatedUser is AdminPrincipal))
                    employee = Csla.WORMapper.WORMapperBusinessBase<EMPLOYEE>.GetFirst(
                        string.Format("ID = '{0}'", (authenticatedUser.Identity.Name ?? string.Empty).Replace("'", "''")));
                
                int? cribNumber = null;

                // Under crib security the site's cribs are loaded as a read-only list filtered by
                // SITEID.
                if (SchemaChangeMgr.IsVersion10Compatible && GlobalSettingsCache.CribSecurity)
                {
                    var siteCrib = Csla.WORMapper.WORMapperBusinessBase<Crib>.GetReadOnlyList(
                        "SITEID={0}", string.Empty, siteId);
                    // For a restricted employee, the first site crib not marked none-access wins.
                    // If all are blocked, cribNumber stays null and the result becomes 0.
                    if (employee != null && !employee.IsGlobalAccess())
                    {
                        foreach (Crib c in siteCrib)
                        {
                            if (!employee.EmployeeSiteCache.IsNoneCribAccess((int)c.CribMember))
                            {
                                cribNumber = (int)c.CribMember;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A global-access user or one with no employee record gets the site's
                        // first crib, or 0 when the site has none.
                        cribNumber = siteCrib.Count > 0 ? siteCrib[0].CribMember : 0;
                    }
                }
                else
                {
                    Crib record = Csla.WORMapper.WORMapperBusinessBase<Crib>.GetFirst(
                        "SITEID={0}", "CRIB", siteId);

                    // Without crib security, a site with no crib record yields 1.
                    cribNumber = (record != null)?record.CribMember: 1;
                }
                // A null crib number, which happens only when a restricted employee has no
                // accessible crib, is returned as 0.
                return cribNumber.HasValue ? cribNumber.Value : 0;

            }
        }
        #endregion
    }
}
