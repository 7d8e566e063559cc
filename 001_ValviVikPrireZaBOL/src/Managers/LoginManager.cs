using System;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Sign-in events and login auditing (options "Options"/"EnableLoginAuditing",
    /// "MaxFailedLoginAttempts", "LoginLockoutPeriod"): writes the LOGINHISTORY rows and decides
    /// whether a new password may be used.
    /// </summary>
    public class LoginManager
    {
        private const int LoginMachineLength = 64;

        /// <summary>Whether sign-in events are audited (and repeated failures disable the login).</summary>
        public static bool LoginAuditingEnabled
        {
            get { return GlobalSettingsCache.Get("Options", "EnableLoginAuditing", 0) == 1; }
        }

        /// <summary>
        /// Writes a sign-in event of the employee into LOGINHISTORY. The machine recorded is the
        /// address the user came from, else the device id. appId, site, station, crib and note
        /// are not kept by the table.
        /// </summary>
        public void LogEvent(LoginType type, string employeeId, DateTime date, string appId, string site, string station,
            string machine, string deviceId, string crib, string note)
        {
            LoginHistory row = WORMapperBusinessBase<LoginHistory>.Create();
            row.EmployeeID = employeeId;
            row.LoginDate = date;
            row.LoginEventType = (byte)type;
            string where = !string.IsNullOrEmpty(machine) ? machine : deviceId;
            if (where != null && where.Length > LoginMachineLength)
            {
                where = where.Substring(0, LoginMachineLength);
            }
            row.LoginMachine = where;
            row.Save();
        }

        /// <summary>
        /// Whether the employee may take this password (given in its stored form): the password in
        /// use now can not be taken again.
        /// </summary>
        public bool AllowPasswordChange(string employeeId, string newStoredPassword)
        {
            EMPLOYEE emp = string.IsNullOrEmpty(employeeId) ? null : EMPLOYEE.Get(employeeId);
            if (emp == null)
            {
                return true;
            }
            return !string.Equals(emp.EmployeePassword ?? string.Empty, newStoredPassword ?? string.Empty, StringComparison.Ordinal);
        }

        /// <summary>
        /// Run when login auditing is switched on (argument true) or off (false). Switching it on
        /// starts counting inactivity from now for employees with no activity date; switching it
        /// off enables again every login that auditing had disabled.
        /// </summary>
        [Serializable]
        public class ActivateLoginDisablingCommand : TransactionalCommand<ActivateLoginDisablingCommand, bool>
        {
            protected override void Execute(TransactionContext context)
            {
                if (_arg)
                {
                    context.ExecuteCommand("UPDATE EMPLOYEE SET LASTLOGINACTIVITYDATE={0} WHERE LASTLOGINACTIVITYDATE IS NULL",
                        Csla.WORMapper.Util.DateTimeHelper.CurrentTime);
                }
                else
                {
                    context.ExecuteCommand("UPDATE EMPLOYEE SET LOGINDISABLED={0} WHERE LOGINDISABLED={1}", false, true);
                }
            }
        }
    }
}
