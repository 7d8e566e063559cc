/*
 * Adds members to partial classes declared elsewhere: byte enums that name the stored
 * access-option codes, a helper that adds a security group to an employee's cached group list at
 * most once, and the ReportSecurityList child list of Reports.
 */
using System;

using Csla.WORMapper;

using ValviVik.PrireZa.Data.Security;

namespace ValviVik.PrireZa.Data
{
    public partial class EmployeeCrib
    {
        /// <summary>Values of CRIBACCESSOPTION.</summary>
        public enum CribAccessOptionValue : byte
        {
            None = 0,
            PrimaryCrib = 1,
            Local = 2
        }
    }

    public partial class EmployeeSite
    {
        /// <summary>Values of SITEACCESSOPTION.</summary>
        public enum SiteAccessOptionValue : byte
        {
            None = 0,
            Primary = 1,
            Secondary = 2
        }
    }

    public partial class SecurityGrp
    {
        /// <summary>
        /// Keeps the employee's cached group list of the scope in step with a link row just added:
        /// the group is added once.
        /// </summary>
        internal static void AddInternalSecurityGroup(EMPLOYEE emp, int nGroup, SecurityScope scope)
        {
            // Only SecurityScope.Primary selects the primary list; any other scope value selects
            // the secondary one.
            WORMapperBusinessListBase<SecurityGrp> list = scope == SecurityScope.Primary ? emp.PrimarySecurityGroupList : emp.SecondarySecurityGroupList;
            // The linear scan by id stops early, so a group already present is neither fetched
            // again nor added twice.
            foreach (SecurityGrp g in list)
            {
                if (g.SecurityGrpId == nGroup)
                {
                    return;
                }
            }
            SecurityGrp grp = WORMapperBusinessBase<SecurityGrp>.Get(nGroup);
            // When no group can be loaded for that id, the list is left as it was.
            if (grp != null)
            {
                list.Add(grp);
            }
        }
    }

    public partial class Reports
    {
        /// <summary>
        /// This registered info is the key that GetRelatedChildList receives.
        /// </summary>
        private static Csla.PropertyInfo<WORMapperBusinessListBase<ReportSecurity>> ReportSecurityListProperty =
            RegisterProperty<WORMapperBusinessListBase<ReportSecurity>>(new Csla.PropertyInfo<WORMapperBusinessListBase<ReportSecurity>>("ReportSecurityList"));

        /// <summary>The functions the report needs.</summary>
        public WORMapperBusinessListBase<ReportSecurity> ReportSecurityList
        {
            get { return GetRelatedChildList<ReportSecurity>(ReportSecurityListProperty); }
        }
    }
}
