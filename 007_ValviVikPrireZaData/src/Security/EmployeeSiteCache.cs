/*
 * Answers an employee's site and crib access, and creates or revives the employee's EMPLOYEESITE
 * and EMPLOYEECRIB rows. It keeps no copy of the rows: every call scans the lists of the employee
 * given to Attach, so answers reflect edits made since then. Attach must come first; until then
 * _employee is null and every other method fails on it. Crib access comes from a live crib row
 * when one exists, otherwise from the site that Crib.GetCachedCrib reports for the crib.
 */
using System;

namespace ValviVik.PrireZa.Data.Security
{
    /// <summary>
    /// Answers an employee's access to sites and cribs from its EMPLOYEESITE and EMPLOYEECRIB
    /// rows (rows pending deletion count as absent). Access types: 0 none, 1 primary, 2 secondary.
    /// A crib row decides for its crib; without one the crib's site row decides.
    /// </summary>
    public class EmployeeSiteCache
    {
        private EMPLOYEE _employee;

        public void Attach(EMPLOYEE employee)
        {
            _employee = employee;
        }

        private EmployeeSite FindSite(string siteID, bool includeDeleted)
        {
            foreach (EmployeeSite es in _employee.EmployeeSiteList)
            {
                // Site ids match case-insensitively and the first match wins. includeDeleted lets
                // the revive path also find rows whose DeferredDelete is set.
                if (string.Equals(es.SiteID, siteID, StringComparison.OrdinalIgnoreCase) && (includeDeleted || !es.DeferredDelete))
                {
                    return es;
                }
            }
            return null;
        }

        private EmployeeCrib FindCrib(int crib, bool includeDeleted)
        {
            foreach (EmployeeCrib ec in _employee.EmployeeCribList)
            {
                // Cribs match by number. The short from GetNewOrExistingEmployeeCrib widens to int
                // here.
                if (ec.Crib == crib && (includeDeleted || !ec.DeferredDelete))
                {
                    return ec;
                }
            }
            return null;
        }

        public byte GetSiteAccessType(string siteID)
        {
            EmployeeSite es = FindSite(siteID, false);
            if (es == null)
            {
                return 0;
            }
            // Only PerSiteAccess gives 1. A null option (read as 0), None or GlobalAccess all give
            // 2, so any live site row grants at least secondary access.
            return es.SiteAccessOption.GetValueOrDefault() == (byte)EmployeeSiteAccessOption.PerSiteAccess ? (byte)1 : (byte)2;
        }

        public byte GetCribAccessType(int crib)
        {
            EmployeeCrib ec = FindCrib(crib, false);
            if (ec != null)
            {
                // Only PerCribAccess gives 1. A null option, None or Local all give 2, so a live
                // crib row never yields 0.
                return ec.CribAccessOption.GetValueOrDefault() == (byte)CribAccessOption.PerCribAccess ? (byte)1 : (byte)2;
            }
            // No live crib row: the crib's site decides. An unknown crib, or one without a SiteID,
            // means no access.
            Crib c = Crib.GetCachedCrib(crib);
            if (c == null || string.IsNullOrEmpty(c.SiteID))
            {
                return 0;
            }
            // Example: with no row for crib 5, whose site is "A", and a PerSiteAccess row for "A",
            // the result is 1.
            return GetSiteAccessType(c.SiteID);
        }

        public bool IsPrimaryCribAccess(int crib)
        {
            return GetCribAccessType(crib) == 1;
        }

        public bool IsNoneCribAccess(int crib)
        {
            return GetCribAccessType(crib) == 0;
        }

        /// <summary>The site's row, revived when pending deletion, added when missing.</summary>
        public EmployeeSite GetNewOrExistingEmployeeSite(string siteID)
        {
            EmployeeSite es = FindSite(siteID, true);
            if (es == null)
            {
                // A new row is appended to the employee's list and tied to the employee and site
                // before it is returned.
                es = _employee.EmployeeSiteList.AddNew();
                es.EmployeeID = _employee.Id;
                es.SiteID = siteID;
            }
            // Runs for found rows too, reviving one pending deletion instead of adding a
            // duplicate.
            es.DeferredDelete = false;
            return es;
        }

        /// <summary>The crib's row, revived when pending deletion, added when missing.</summary>
        public EmployeeCrib GetNewOrExistingEmployeeCrib(short crib)
        {
            EmployeeCrib ec = FindCrib(crib, true);
            if (ec == null)
            {
                ec = _employee.EmployeeCribList.AddNew();
                ec.EmployeeID = _employee.Id;
                ec.Crib = crib;
            }
            // Revives a crib row pending deletion; a new row already has the employee and crib
            // set.
            ec.DeferredDelete = false;
            return ec;
        }
    }
}
