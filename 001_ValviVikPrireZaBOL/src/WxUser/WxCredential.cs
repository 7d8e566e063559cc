/*
 * Builds an employee credential and validates it as it is made. One factory takes a loaded
 * EMPLOYEE and a flag saying whether the password counts; the other looks the employee up by id
 * and always checks the entered password. Two rules judge the result, EmployeeRequired on UserID
 * and PasswordMatches on Passwd, and their broken-rule descriptions are what callers see. Saving
 * does nothing.
 */
using System;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.WxUser
{
    /// <summary>
    /// An employee's credential: the employee (UserID) and the password entered (Passwd). Its
    /// rules require a known employee whose login is not disabled and, when the password is
    /// checked, a password matching the stored one (PasswordManager.ValidatePassword).
    /// </summary>
    [Serializable]
    public class WxCredential : TransactionableObject<WxCredential>
    {
        private string _userID = string.Empty;
        private string _passwd = string.Empty;
        private bool _checkPassword;
        private EMPLOYEE _employee;

        protected WxCredential()
        {
        }

        /// <summary>The credential of the employee; checkPassword: the password entered must match.</summary>
        public static WxCredential Create(EMPLOYEE emp, bool checkPassword)
        {
            WxCredential c = new WxCredential();
            c._employee = emp;
            c._userID = emp == null ? string.Empty : emp.Id;
            c._checkPassword = checkPassword;
            // Rules run here because nothing else sets UserID or the employee, so without this
            // call a fresh credential would show no broken rules.
            c.ValidationRules.CheckRules();
            return c;
        }

        /// <summary>The credential of the employee of that id with the password entered (checked).</summary>
        public static WxCredential Create(string userID, string passwd)
        {
            WxCredential c = new WxCredential();
            c._userID = userID ?? string.Empty;
            // An empty id skips the lookup and leaves the employee null, so EmployeeRequired
            // breaks with the not-found message.
            c._employee = string.IsNullOrEmpty(userID) ? null : EMPLOYEE.Get(userID);
            c._passwd = passwd ?? string.Empty;
            c._checkPassword = true;
            c.ValidationRules.CheckRules();
            return c;
        }

        public string UserID
        {
            get { return _userID; }
        }

        public EMPLOYEE Employee
        {
            get { return _employee; }
        }

        public bool CheckPassword
        {
            get { return _checkPassword; }
        }

        public string Passwd
        {
            get { return _passwd; }
            set
            {
                // A null value compares unequal to a stored empty string, so assigning null still
                // stores empty and raises the change, which reruns the Passwd rule.
                if (!string.Equals(_passwd, value))
                {
                    _passwd = value ?? string.Empty;
                    PropertyHasChanged("Passwd");
                }
            }
        }

        #region Business Rules
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<WxCredential>(EmployeeRequired, "UserID");
            ValidationRules.AddRule<WxCredential>(PasswordMatches, "Passwd");
            // Checking UserID also rechecks Passwd, which keeps the password message in step with
            // the employee rule.
            ValidationRules.AddDependentProperty("UserID", "Passwd");
        }

        protected static bool EmployeeRequired(WxCredential target, RuleArgs e)
        {
            if (target._employee == null)
            {
                e.Description = Resources.IDS_EMPLOYEENOTFOUNDINTHEDATABASE;
                return false;
            }
            // A null LoginDisabled counts as false, so only an explicit true blocks the login.
            if (target._employee.LoginDisabled.GetValueOrDefault())
            {
                e.Description = Resources.IDS_EMPLOYEELOGINDISABLED;
                return false;
            }
            return true;
        }

        protected static bool PasswordMatches(WxCredential target, RuleArgs e)
        {
            // There is no check when the flag is off or the employee is missing. A missing
            // employee is already reported by EmployeeRequired, so the user gets one message, not
            // two.
            if (target._checkPassword && target._employee != null &&
                !new PasswordManager().ValidatePassword(target._userID, target._passwd, target._employee.EmployeePassword))
            {
                e.Description = Resources.IDS_MSG_INVALIDPASSWORD;
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>A credential is checked, not stored: saving it writes nothing.</summary>
        public override void Update(TransactionContext context)
        {
        }
    }
}
