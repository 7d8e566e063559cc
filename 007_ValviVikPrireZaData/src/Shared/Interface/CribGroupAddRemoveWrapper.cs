using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.Util.Interface.SimpleTypes
{
    /// <summary>
    /// The argument of adding or removing crib-group access: the employees, cribs and groups
    /// concerned, whether access is added (else removed), and whether the employees' access to
    /// the groups is changed (else the cribs').
    /// </summary>
    [Serializable]
    public class CribGroupAddRemoveWrapper
    {
        public List<string> EmployeeList { get; set; }
        public List<int> CribList { get; set; }
        public List<int> GroupList { get; set; }
        public bool Adding { get; set; }
        public bool AffectingEmployees { get; set; }

        public CribGroupAddRemoveWrapper()
        {
            EmployeeList = new List<string>();
            CribList = new List<int>();
            GroupList = new List<int>();
        }
    }
}
