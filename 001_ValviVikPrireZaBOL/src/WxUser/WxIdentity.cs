using System;
using System.Security.Principal;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;

namespace ValviVik.PrireZa.BOL.WxUser
{
    /// <summary>
    /// The identity of a signed-in employee: Name and UserID are the EMPLOYEE.ID (ToString gives
    /// it too, SecurityManager.IsInRole reads it that way).
    /// </summary>
    [Serializable]
    public class WxIdentity : IIdentity, IEmployeeID
    {
        private readonly string _userID;
        private readonly string _employeeName;
        private readonly bool _isSuperUser;

        private WxIdentity(string userID, string employeeName, bool isSuperUser)
        {
            _userID = userID;
            _employeeName = employeeName;
            _isSuperUser = isSuperUser;
        }

        /// <summary>The identity of the employee; an unauthenticated identity when emp is null.</summary>
        public static WxIdentity GetUserIdentity(EMPLOYEE emp)
        {
            if (emp == null)
            {
                return new WxIdentity(string.Empty, string.Empty, false);
            }
            return new WxIdentity(emp.Id, emp.Name, false);
        }

        public string UserID
        {
            get { return _userID; }
        }

        public string EmployeeName
        {
            get { return _employeeName; }
        }

        /// <summary>Whether this identity passes every permission check (never so for an employee).</summary>
        public bool IsSuperUser
        {
            get { return _isSuperUser; }
        }

        public string AuthenticationType
        {
            get { return "PrireZa"; }
        }

        public bool IsAuthenticated
        {
            get { return !string.IsNullOrEmpty(_userID); }
        }

        public string Name
        {
            get { return _userID; }
        }

        public override string ToString()
        {
            return _userID;
        }
    }
}
