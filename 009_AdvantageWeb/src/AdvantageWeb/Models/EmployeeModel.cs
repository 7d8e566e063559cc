using ValviVik.PrireZa.Data;

namespace AdvantageWeb.Models
{
    /// <summary>
    /// The employee property page's tabs (EmployeeController): which EMPLOYEE properties each
    /// tab posts and saves. Tab "0" is the name tab, "2" the history (limits and red flags);
    /// the other tabs save lists, not fields, and have none.
    /// </summary>
    public class EmployeeModel : PropertyPageHelperModel<EmployeeModel>
    {
        public static class PropertyPageHelper
        {
            /// <summary>
            /// The fields of the tab, in the page's order; a new PropertyPageInfo each call.
            /// </summary>
            public static PropertyPageInfo GetTabProperties(string tab)
            {
                PropertyPageInfo info = new PropertyPageInfo { ObjectType = typeof(EMPLOYEE), TabIndex = tab };
                switch (tab)
                {
                    case "0":
                        info.AddProperty("Id");
                        info.AddProperty("LastName");
                        info.AddProperty("FirstName");
                        info.AddProperty("BadgeNumber");
                        info.AddProperty("Category");
                        info.AddProperty("EmployeeEMailAddress");
                        info.AddProperty("FaxNumber");
                        info.AddProperty("EmployeeLocalID");
                        info.AddProperty("DefaultLocale");
                        info.AddProperty("EmployeeInactive");
                        info.AddProperty("PasswordExpiration");
                        break;
                    case "2":
                        info.AddProperty("CostLimit");
                        info.AddProperty("CostPerIssue");
                        info.AddProperty("WeeklyRedFlag");
                        info.AddProperty("MonthlyRedFlag");
                        info.AddProperty("YearlyRedFlag");
                        info.AddProperty("POApprovalLimit");
                        info.AddProperty("EmployeeLaborRate");
                        break;
                }
                return info;
            }
        }
    }
}
