using System;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of CHECKOUT: the FOD control kinds and the names shown with the row.
    /// </summary>
    public partial class CHECKOUT
    {
        /// <summary>
        /// Stored as a byte in CheckoutFODControl.
        /// </summary>
        public enum CheckoutFODControlType
        {
            None = 0,
            OnTool = 1,
            OnEmployee = 2
        }

        [Browsable(false)]
        public string Description1
        {
            get
            {
                INVENTRY i = string.IsNullOrEmpty(_item) ? null : INVENTRY.Get(_item);
                return i == null ? null : i.Description1;
            }
        }

        [Browsable(false)]
        public string EmployeeName
        {
            get
            {
                EMPLOYEE e = string.IsNullOrEmpty(_employee) ? null : EMPLOYEE.Get(_employee);
                return e == null ? null : e.Name;
            }
        }
    }
}
