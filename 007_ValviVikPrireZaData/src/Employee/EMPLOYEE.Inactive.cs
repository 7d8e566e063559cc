/*
 * Names the two byte values of the inactive flag: 0 for active, 1 for inactive.
 */
using System;

namespace ValviVik.PrireZa.Data
{
    public partial class EMPLOYEE
    {
        /// <summary>EMPLOYEE.EMPLOYEEINACTIVE values.</summary>
        public enum EmployeeInactiveFlag : byte
        {
            Active = 0,
            Inactive = 1
        }
    }
}
