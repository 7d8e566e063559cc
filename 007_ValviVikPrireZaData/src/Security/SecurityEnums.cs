using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The SCOPETYPE of EMPLOYEESECURITY / EMPLOYEESECURITYEXT rows. 0 is the primary scope (the
    /// employee's own cribs, or everything without crib security), 1 the secondary one. The other
    /// names are the same two values as the screens and managers call them.
    /// </summary>
    public enum SecurityScope : byte
    {
        Primary = 0,
        Secondary = 1,
        Self = 0,
        Member = 0,
        Empty = 1,
        PerSitePrimaryAccess = 0,
        PerCribSecondaryAccess = 1,
        SiteWideAccess = 0
    }

    /// <summary>
    /// CRIBACCESSOPTION of EMPLOYEECRIB and SITECRIBACCESSOPTION of SITEPROFILE.
    /// </summary>
    public enum CribAccessOption : byte
    {
        None = 0,
        PerCribAccess = 1,
        Local = 2
    }

    /// <summary>
    /// SITEACCESSOPTION of EMPLOYEESITE: 1 primary (per-site) access, 2 global (secondary) access.
    /// </summary>
    public enum EmployeeSiteAccessOption : byte
    {
        None = 0,
        PerSiteAccess = 1,
        GlobalAccess = 2
    }
}

namespace ValviVik.PrireZa.Data.Security
{
    /// <summary>
    /// SECURITYTYPE of EMPLOYEESECURITYEXT rows: a single function granted or denied.
    /// </summary>
    public enum ExtSecurityType : byte
    {
        Deny = 1,
        Grant = 2
    }
}
