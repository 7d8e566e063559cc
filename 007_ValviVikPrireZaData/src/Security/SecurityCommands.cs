using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Security
{
    /// <summary>
    /// Set-up run in a transaction when per-crib security is switched on: the employees' default
    /// site (and crib) access rows.
    /// </summary>
    public static class SecurityCommands
    {
        /// <summary>
        /// Gives every employee with a site (EMPLOYEESITEID) and no EMPLOYEESITE row per-site
        /// access to that site.
        /// </summary>
        public static void InitializeDefaultSiteAccessForPerCribSecurity(TransactionContext context)
        {
            context.ExecuteCommand(
                "INSERT INTO EMPLOYEESITE (EMPLOYEEID, SITEID, SITEACCESSOPTION) " +
                "SELECT ID, EMPLOYEESITEID, {0} FROM EMPLOYEE WHERE EMPLOYEESITEID IS NOT NULL AND EMPLOYEESITEID <> '' " +
                "AND NOT EXISTS (SELECT * FROM EMPLOYEESITE WHERE EMPLOYEESITE.EMPLOYEEID = EMPLOYEE.ID)",
                (short)EmployeeSiteAccessOption.PerSiteAccess);
        }

        /// <summary>
        /// With site filtering: the default site access as above and, when includeSiteCribs is
        /// set, per-crib access to each crib of the employee's site the employee has no
        /// EMPLOYEECRIB row for.
        /// </summary>
        public static void InitializeSiteFilteredPerCribSecurity(TransactionContext context, bool includeSiteCribs)
        {
            InitializeDefaultSiteAccessForPerCribSecurity(context);
            if (includeSiteCribs)
            {
                context.ExecuteCommand(
                    "INSERT INTO EMPLOYEECRIB (EMPLOYEEID, CRIB, CRIBACCESSOPTION) " +
                    "SELECT EMPLOYEE.ID, CRIB.CRIB, {0} FROM EMPLOYEE, CRIB WHERE CRIB.SITEID = EMPLOYEE.EMPLOYEESITEID " +
                    "AND NOT EXISTS (SELECT * FROM EMPLOYEECRIB WHERE EMPLOYEECRIB.EMPLOYEEID = EMPLOYEE.ID AND EMPLOYEECRIB.CRIB = CRIB.CRIB)",
                    (short)CribAccessOption.PerCribAccess);
            }
        }
    }
}
