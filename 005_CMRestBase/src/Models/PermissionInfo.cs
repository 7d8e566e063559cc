using System.Collections.Generic;

namespace CMRestBase.Models
{
    /// <summary>
    /// What an employee may do in a crib or site: the transaction permissions, the employee's
    /// site security, and the cribs of the site open to the employee.
    /// </summary>
    public class PermissionInfo
    {
        public PermissionInfo()
        {
            cribs = new List<int>();
        }

        public bool Issue { get; set; }
        public bool Return { get; set; }
        public bool Receive { get; set; }
        public bool AdjustBins { get; set; }
        public bool CycleCount { get; set; }
        public bool Purchase { get; set; }
        public bool Transfer { get; set; }
        public bool ATROptions { get; set; }
        public string siteid { get; set; }
        public bool sitesecurity { get; set; }
        public bool siteaccess { get; set; }
        public List<int> cribs { get; set; }
    }
}
