using System;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL
{
    /// <summary>
    /// Employee passwords under the installation's password options (section "Database" of the
    /// settings): how they are stored (OptionType), whether one is required (RequirePassword),
    /// their minimum length (MinPasswordLength), digits only (NumericOnlyPassword) and how long a
    /// new one lasts (PasswordExpirationInterval, days; 0 for ever).
    /// </summary>
    public class PasswordManager : PasswordManagerBase
    {
        public PasswordManager()
            : base((EncryptionOption)GlobalSettingsCache.Get("Database", "OptionType", 0))
        {
        }

        /// <summary>Whether every employee must have a password.</summary>
        public static bool GetRequirePasswordOption()
        {
            return GlobalSettingsCache.Get("Database", "RequirePassword", false);
        }

        /// <summary>Shortest password accepted (0: no minimum).</summary>
        public static int GetMinPasswordLength()
        {
            return GlobalSettingsCache.Get("Database", "MinPasswordLength", 0);
        }

        protected override bool RequireNumericPassword
        {
            get { return GlobalSettingsCache.Get("Database", "NumericOnlyPassword", false); }
        }

        /// <summary>
        /// Stores a new password on the employee (in the stored form) and its expiration: now when
        /// the user must change it at next login (PasswordFlags.RequireUpdate), else after the
        /// expiration interval. Returns false when the password is not new (nothing changed).
        /// </summary>
        public bool SetPassword(EMPLOYEE emp, string password, PasswordFlags flags)
        {
            if (emp == null)
                throw new ArgumentNullException("emp");

            string stored = EncryptPassword(emp.Id, password ?? string.Empty);
            bool changed = !string.Equals(stored, emp.EmployeePassword ?? string.Empty, StringComparison.Ordinal);
            DateTime now = Csla.WORMapper.Util.DateTimeHelper.CurrentDate;

            if ((flags & PasswordFlags.RequireUpdate) != 0)
            {
                emp.PasswordExpiration = now;
                changed = true;
            }
            else if (changed)
            {
                int days = GlobalSettingsCache.Get("Database", "PasswordExpirationInterval", 0);
                emp.PasswordExpiration = days > 0 ? now.AddDays(days) : (DateTime?)null;
            }

            if (changed)
            {
                emp.EmployeePassword = stored;
            }
            return changed;
        }

        /// <summary>Whether the employee's password has expired (must be changed before going on).</summary>
        public static bool IsPasswordExpired(EMPLOYEE emp)
        {
            return emp != null && emp.PasswordExpiration.HasValue && emp.PasswordExpiration.Value <= Csla.WORMapper.Util.DateTimeHelper.CurrentDate;
        }
    }
}
