/*
 * Collects the property names of EMPLOYEE's persistent columns as string constants. It also gives
 * the EMPLOYEEACCESSLEVEL values a second set of names whose values equal the
 * EMPLOYEE.AccessOptions members. Code that raises or checks a property change by name uses these
 * strings, so each one must equal its property's name exactly, case included.
 */
namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Property names of <see cref="EMPLOYEE"/>'s persistent columns, as PropertyHasChanged and
    /// the validation rules take them.
    /// </summary>
    public static partial class Employee
    {
        /// <summary>
        /// The constant names follow the column names, but the values are the property names with
        /// their own casing; FIELDEMPLOYEEADDDATE_PROP, for one, holds "EmployeeAdddate".
        /// </summary>
        public const string FIELDACCESSCODE_PROP = "AccessCode";
        public const string FIELDACCESSCODEEX_PROP = "AccessCodeEx";
        public const string FIELDBADGENUMBER_PROP = "BadgeNumber";
        public const string FIELDBEGINTIME_PROP = "BeginTime";
        public const string FIELDCATEGORY_PROP = "Category";
        public const string FIELDCOSTLIMIT_PROP = "CostLimit";
        public const string FIELDCOSTPERISSUE_PROP = "CostPerIssue";
        public const string FIELDDEFAULTLOCALE_PROP = "DefaultLocale";
        public const string FIELDEMPLOYEEACCESSLEVEL_PROP = "EmployeeAccessLevel";
        public const string FIELDEMPLOYEEADDDATE_PROP = "EmployeeAdddate";
        public const string FIELDEMPLOYEEADDUID_PROP = "EmployeeAdduid";
        public const string FIELDEMPLOYEEEMAILADDRESS_PROP = "EmployeeEMailAddress";
        public const string FIELDEMPLOYEEFODCONTROL_PROP = "EmployeeFODControl";
        /// <summary>
        /// This is the property for the EMPLOYEEINACTIVE column, whose values EmployeeInactiveFlag
        /// names.
        /// </summary>
        public const string FIELDEMPLOYEEINACTIVE_PROP = "EmployeeInactive";
        public const string FIELDEMPLOYEELABORRATE_PROP = "EmployeeLaborRate";
        public const string FIELDEMPLOYEELOCALID_PROP = "EmployeeLocalID";
        public const string FIELDEMPLOYEEPASSWORD_PROP = "EmployeePassword";
        public const string FIELDEMPLOYEESITEID_PROP = "EmployeeSiteID";
        public const string FIELDEMPLOYEEUPDATEDATE_PROP = "EmployeeUpdatedate";
        public const string FIELDEMPLOYEEUPDATEUID_PROP = "EmployeeUpdateuid";
        public const string FIELDENDTIME_PROP = "EndTime";
        public const string FIELDFAXNUMBER_PROP = "FaxNumber";
        public const string FIELDFINGERPRINTTEMPLATE_PROP = "FingerPrintTemplate";
        public const string FIELDFIRSTNAME_PROP = "FirstName";
        public const string FIELDGROUPACCOUNT_PROP = "GroupAccount";
        /// <summary>
        /// The key column's property is "Id", the same Id that InCribGroups checks before it
        /// queries.
        /// </summary>
        public const string FIELDID_PROP = "Id";
        public const string FIELDLASTLOGINACTIVITYDATE_PROP = "LastLoginActivityDate";
        public const string FIELDLASTNAME_PROP = "LastName";
        public const string FIELDLASTREPORTEMAILADDRESS_PROP = "LastReportEMailAddress";
        public const string FIELDLASTYEAR_PROP = "LastYear";
        public const string FIELDLOGINDISABLED_PROP = "LoginDisabled";
        public const string FIELDMONTHLYREDFLAG_PROP = "MonthlyRedFlag";
        public const string FIELDMONTHTODATE_PROP = "MonthToDate";
        /// <summary>
        /// Name is a property of its own, separate from FirstName and LastName.
        /// </summary>
        public const string FIELDNAME_PROP = "Name";
        public const string FIELDPASSWORDEXPIRATION_PROP = "PasswordExpiration";
        public const string FIELDPOAPPROVALLIMIT_PROP = "POApprovalLimit";
        public const string FIELDPRINTCODE_PROP = "PrintCode";
        public const string FIELDSUPERVISOR_PROP = "Supervisor";
        public const string FIELDSUPPLIERLOGIN_PROP = "SupplierLogin";
        /// <summary>
        /// User1 through User6 are six separate properties, each with its own constant.
        /// </summary>
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";
        public const string FIELDWEEKLYREDFLAG_PROP = "WeeklyRedFlag";
        public const string FIELDWEEKTODATE_PROP = "WeekToDate";
        public const string FIELDWINDOWSUSERNAME_PROP = "WindowsUserName";
        public const string FIELDYEARLYREDFLAG_PROP = "YearlyRedFlag";
        public const string FIELDYEARTODATE_PROP = "YearToDate";
    }
}

namespace ValviVik.PrireZa.Data
{
    public static partial class Employee
    {
        /// <summary>EMPLOYEE.EMPLOYEEACCESSLEVEL values (EMPLOYEE.AccessOptions) under their AT_ names.</summary>
        public enum AccessType
        {
            /// <summary>
            /// Each AT_ member takes the value of the matching AccessOptions member, so a cast
            /// between the two enums keeps the number, and AT_RESTRICTED equals Restricted.
            /// </summary>
            AT_RESTRICTED = EMPLOYEE.AccessOptions.Restricted,
            AT_LIMITED = EMPLOYEE.AccessOptions.Limited,
            AT_GENERAL = EMPLOYEE.AccessOptions.General,
            /// <summary>
            /// Here the two names differ: AT_GLOBALEMPLOYEE maps to Global, so match the two by
            /// value rather than by spelling.
            /// </summary>
            AT_GLOBALEMPLOYEE = EMPLOYEE.AccessOptions.Global
        }
    }
}
