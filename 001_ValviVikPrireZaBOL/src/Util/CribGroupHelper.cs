namespace ValviVik.PrireZa.BOL.Util {
    using Csla.WORMapper;
    using System.Collections.Generic;
    using ValviVik.PrireZa.BOL.WxUser;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using ValviVik.PrireZa.Util;
    using ValviVik.PrireZa.Util.Interface.SimpleTypes;
    using System.Linq;

    /// <summary>
    /// This class is used to interact with CribGroups
    /// </summary>
    public static class CribGroupHelper {
        /// <summary>
        /// A non-empty message means refusal; the add and remove methods treat an empty message as
        /// permission granted.
        /// </summary>
        private static readonly string NoGroupPermission = "You do not have Crib Groups Permissions.";
        private static readonly string NoEmployeePermission = "You do not have permission to Add/Remove Employees from Groups.";
        private static readonly string NoCribPermission = "You do not have permission to Add/Remove Cribs from Groups.";        

        /// <summary>
        /// Gets the cribids that are in all groups specificed in the parameter. 
        /// The return list will contain all cribs that are in all groups specified in the parameter.
        /// For example: If Group A contains <int>{1,2,3,4} and Group B contains <int>{2,4,6,8}, 
        /// then calling this function and passing in with both Group A's and Group B's GroupId 
        /// will return <int>{2,4}.
        /// </summary>
        /// <param name="groups">List of GroupIds to search within</param>
        /// <returns>
        /// List of all cribs contains within all groups specified.
        /// If the list passed in contains no elements, then the functions will return an empty List.
        /// </returns>
        public static List<short> GetCribIdsWithinGroups(List<int> groups) {
            if (groups == null || groups.Count == 0)
                return new List<short>();

            var builder = new SQLFilterBuilder();
            // One placeholder is built per group id, and the ids are passed as parameters rather
            // than written into the SQL text.
            builder.AppendFormat("GroupId in " + StringUtility.BuildInFilter(groups.Count), groups.Cast<object>().ToArray());
            // The filter is an IN list, so any row whose GroupId is in the list matches; only cribs
            // found in every listed group are kept, each once.
            int groupCount = groups.Distinct().Count();
            return CribGroupCribJunction.GetList(builder.GetFilterString(), string.Empty, builder.Parameters)
                .GroupBy(x => (short)x.CribId)
                .Where(g => g.Select(x => x.GroupId).Distinct().Count() == groupCount)
                .Select(g => g.Key).ToList<short>();
        }

        /// <summary>
        /// Gets the EmployeesIds that are in all groups specificed in the parameter. 
        /// The return list will contain all employees that are in all groups specified in the parameter.
        /// For example: If Group A contains <string>{"13", "26", "39", "52"} and Group B contains <string>{"39", "52", "65"}, 
        /// then calling this function and passing in with both Group A's and Group B's GroupId 
        /// will return <string>{"39", "52"}.
        /// </summary>
        /// <param name="groups">List of GroupIds to search within</param>
        /// <returns>
        /// List of all employees within all groups specified.
        /// If the list passed in contains no elements, then the functions will return an empty List.
        /// </returns>
        public static List<string> GetEmployeeIdsWithinGroups(List<int> groups) {
            if (groups == null || groups.Count == 0)
                return new List<string>();

            var builder = new SQLFilterBuilder();
            builder.AppendFormat("GroupId in " + StringUtility.BuildInFilter(groups.Count), groups.Cast<object>().ToArray());
            // Like the crib lookup, this reads junction rows for any listed group and keeps only
            // employees found in every listed group, each once.
            int groupCount = groups.Distinct().Count();
            return CribGroupEmployeeJunction.GetList(builder.GetFilterString(), string.Empty, builder.Parameters)
                .GroupBy(x => x.EmployeeId)
                .Where(g => g.Select(x => x.GroupId).Distinct().Count() == groupCount)
                .Select(g => g.Key).ToList<string>();
        }

        /// <summary>
        /// Checks to see if the user has the right permission to add/remove groups.
        /// </summary>
        public static bool CheckForGroupPermissions(out string message) {
            // The message is always set, even when access is granted, so the return value alone
            // decides the outcome.
            message = NoGroupPermission;
            return SecurityManager.Global.CurrentUserHasAccessTo("Misc:Security");
        }

        /// <summary>
        /// Checks to see if the user has the right permission to add/remove employees to groups.
        /// </summary>
        private static bool CheckForEmployeePermissions(List<int> groups) {
            // Users with the general group permission skip both the Employee:Edit check and the
            // group-membership check.
            string msg;
            if (CheckForGroupPermissions(out msg))
                return true;

            // User needs to have the Employee:Edit permission to add/remove employees.
            if (!SecurityManager.Global.CurrentUserHasAccessTo("Employee:Edit"))
                return false;

            // Check if the feature flag that forces only users that are in a Group can
            // add/remove another user from a Group the first user is a part of.
            // This will have no effect if the first check for a group permission succeeds.
            return ((!GlobalSettingsCache.Get("Options", "CribGroupsEnforceUserInGroup", false)) 
                || SecurityManager.Global.CurrentUserInCribGroups(groups));
        }

        /// <summary>
        /// Checks to see if the user has the right permission to add/remove cribs to groups.
        /// </summary>
        private static bool CheckForCribPermissions() {
            // Either the general group permission or Crib:Edit is enough.
            string msg;
            return CheckForGroupPermissions(out msg)
                || SecurityManager.Global.CurrentUserHasAccessTo("Crib:Edit");
        }        

        #region AddRemoveData
        /// <summary>
        /// Removes Employees from Group Permissions or Cribs from Group permissions.
        /// All employees in the list will be removed from every crib in the list.
        /// All cribs in the list will be removed from every employee in the list.
        /// EX: removing 1|2, 3|4 results in 1|3, 1|4, 2|3, 2|4.
        /// </summary>
        /// <param name="employeeList">List of EmployeeIds</param>
        /// <param name="cribs">List of CribIds</param>
        /// <param name="groups">List of GroupIds</param>
        /// <param name="removeEmployeesFromGroups">true if removing employees from groups, false if removing cribs from groups.</param>
        public static string RemoveAccess(List<string> employeeList, List<short> cribs, List<int> groups, bool removeEmployeesFromGroups) {
            // if removing employees then check for if the user has the security, else check permissions for crib.
            string message = string.Empty;
            // The flag picks which permission check runs and is also passed as AffectingEmployees,
            // so the procedure learns whether employees or cribs are the target.
            if (removeEmployeesFromGroups) {
                if (!CheckForEmployeePermissions(groups))
                    message = NoEmployeePermission;
            }
            else if (!CheckForCribPermissions())
                message = NoCribPermission;
            
            // if everything checks out, then the permissions are good to go.
            if (string.IsNullOrWhiteSpace(message)) {
                // Runs only when no permission message was set. Crib ids are widened from short to
                // int to match the int table column.
                message = CribGroupAddRemove.Execute(
                    new CribGroupAddRemoveWrapper {
                        EmployeeList = employeeList,
                        GroupList = groups,
                        CribList = cribs.ConvertAll(x => (int)x),
                        Adding = false,
                        AffectingEmployees = removeEmployeesFromGroups
                    }
                );
            }

            // The result is a refusal text, a procedure error, a change summary, or empty when the
            // count could not be read.
            return message;
        }

        /// <summary>
        /// Add Employees to Group Permissions or Cribs to Group permissions.
        /// All employees in the list will be added to every crib in the list.
        /// All cribs in the list will be added to every employee in the list.
        /// EX: adding 1|2, 3|4 results in 1|3, 1|4, 2|3, 2|4.
        /// </summary>
        /// <param name="employeeList">List of EmployeeIds</param>
        /// <param name="cribs">List of CribIds</param>
        /// <param name="groups">List of GroupIds</param>
        /// <param name="addEmployeesToGroups">true if adding employees to groups, false if adding cribs to groups.</param>
        public static string AddAccess(List<string> employeeList, List<short> cribs, List<int> groups, bool addEmployeesToGroups) {
            // if adding employees then check for if the user has the security, else check permissions for crib.
            string message = string.Empty;
            // Same permission checks as RemoveAccess; only Adding differs, and it picks the add
            // procedure instead of the remove one.
            if (addEmployeesToGroups) {
                if (!CheckForEmployeePermissions(groups))
                    message = NoEmployeePermission;
            }
            else if (!CheckForCribPermissions())
                message = NoCribPermission;

            // if everything checks out, then the permissions are good to go.
            if (string.IsNullOrWhiteSpace(message)) {
                // Returns the same kinds of result as RemoveAccess: a permission message, a
                // procedure error, or a change summary.
                message = CribGroupAddRemove.Execute(
                    new CribGroupAddRemoveWrapper {
                        EmployeeList = employeeList,
                        GroupList = groups,
                        CribList = cribs.ConvertAll(x => (int)x),
                        Adding = true,
                        AffectingEmployees = addEmployeesToGroups
                    }
                );
            }

            return message;
        }
        #endregion
    }
}
