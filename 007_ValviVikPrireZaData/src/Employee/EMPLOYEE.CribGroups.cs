using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.Data
{
    public partial class EMPLOYEE
    {
        /// <summary>Whether the employee belongs to any of the crib groups (none given: false).</summary>
        public bool InCribGroups(List<int> groups)
        {
            if (groups == null || groups.Count == 0 || string.IsNullOrEmpty(Id))
                return false;
            foreach (int group in groups)
            {
                if (CribGroupEmployeeJunction.Count("GROUPID={0} AND EMPLOYEEID={1}", group, Id) > 0)
                    return true;
            }
            return false;
        }
    }
}
