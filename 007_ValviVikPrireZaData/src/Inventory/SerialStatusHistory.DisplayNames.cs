/*
 * Adds read-only display helpers to SerialStatusHistory: an alias of the serial-ID employee
 * column, the employee's name, and the status description. Browsable(false) hides each from
 * property grids.
 */
using System;
using System.ComponentModel;

namespace ValviVik.PrireZa.Data
{
    public partial class SerialStatusHistory
    {
        /// <summary>
        /// The same column as SerialIdEmployee: the employee holding the serial ID.
        /// </summary>
        [Browsable(false)]
        public string SerialIDEmployee
        {
            // Goes through SerialIdEmployee, so change notification is raised under that
            // property's name.
            get { return SerialIdEmployee; }
            set { SerialIdEmployee = value; }
        }

        [Browsable(false)]
        public string EmployeeName
        {
            get
            {
                // A null or empty EmployeeId skips the lookup, and the name is then null, as it is
                // when no employee is found.
                EMPLOYEE e = string.IsNullOrEmpty(_employeeId) ? null : EMPLOYEE.Get(_employeeId);
                return e == null ? null : e.Name;
            }
        }

        [Browsable(false)]
        public string SerialStatusDescription
        {
            get { return ItemSerial.GetStatusDescription(_status); }
        }
    }
}
