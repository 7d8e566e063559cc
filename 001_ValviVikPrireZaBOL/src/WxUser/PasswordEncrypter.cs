/*
 * Edits the system-wide password encryption option and the minimum password length. On save, it
 * converts every employee's stored password to the new option. The constructor seeds both values
 * from the current PasswordManager settings, and Create runs the rules at once so the reset
 * warning can show before saving. Update compares the chosen option with the manager's current one
 * and rewrites all passwords in the transaction when they differ. It then publishes the option and
 * the minimum length through GlobalSettingsCache. The manager is created lazily, is not
 * serialized, and is dropped after a change so that the next use reads the new option.
 */
namespace ValviVik.PrireZa.BOL.WxUser
{
    using System;
    using System.ComponentModel;
    using Csla;
    using Csla.Validation;
    using ValviVik.CPPNativeProxy;
    using ValviVik.PrireZa.BOL.Managers;
    using ValviVik.PrireZa.Data;
    using Csla.WORMapper;
    using ValviVik.PrireZa.Data.Util;
    using ValviVik.CPPNativeProxy.CommonExceptionHandling;
    using ValviVik.PrireZa.BOL.Properties;
    using ValviVik.PrireZa.BOL.WxUser;

    [Serializable]
    public class PasswordEncrypter : TransactionableObject<PasswordEncrypter>
    {
        /// <summary>
        /// Excluded from serialization and undo, so after the object crosses a data-portal boundary
        /// this field is null. The Manager property then recreates it.
        /// </summary>
        [NonSerialized()]
        [NotUndoable()]
        private PasswordManager _mgr;
        private PasswordManagerBase.EncryptionOption _encryptOption;
        private int _minPasswordLen;
        private PasswordEncrypter( )
        {
            _minPasswordLen = PasswordManager.GetMinPasswordLength();
            // Both values start equal to the stored settings, so a freshly created object reports
            // no option change.
            _encryptOption = Manager.GetEncryptionOption;
        }
        #region Factory Methods
        /// <summary>
        /// Creates a new instance of the password encrypter. 
        /// </summary>
        /// <remarks>
        /// <seealso cref="PasswordManager.GetEncryptionOption"/>
        /// </remarks>
        public static PasswordEncrypter Create()
        {
            // Built directly with the constructor, not through the data portal.
            PasswordEncrypter w = new PasswordEncrypter();
            w.ValidationRules.CheckRules();
            return w;
        }
        #endregion
        #region Data Access

        public override void Update(TransactionContext transaction)
        {
            DateTime now = Csla.WORMapper.Util.DateTimeHelper.CurrentDate;

            if  (Manager.GetEncryptionOption != EncryptOption )
            {
                if (EncryptOption == PasswordManagerBase.EncryptionOption.eEncryptNone)
                {
                    // Switching to no encryption sets every employee's password column to that
                    // row's ID and expires it now, in one statement.
                    transaction.ExecuteCommand(string.Format("UPDATE EMPLOYEE SET EMPLOYEEPASSWORD = ID, PASSWORDEXPIRATION={0}", DatabaseHelper.GetDateTimeString(now)));
                    // broadcast the change.
                    GlobalSettingsCache.Write("Database", "OptionType", 0);
                    _mgr = null;            // Discard it so it will refresh next time.
                }
                else
                {
                    // From an encrypted option, the old value cannot be reused, so each password
                    // becomes the encryption of the employee's ID and expires now. From no
                    // encryption, the stored plain password is encrypted in place and keeps its
                    // expiration. For example, with none changed to option X, a stored "abc"
                    // becomes EncryptPassword(id, "abc", X).
                    bool resetPwd = (PasswordManagerBase.EncryptionOption.eEncryptNone != Manager.GetEncryptionOption);
                    var employees = EMPLOYEE.GetAll();
                    foreach (var emp in employees)
                    {
                        emp.EmployeePassword = Manager.EncryptPassword( emp.Id, resetPwd ? emp.Id : emp.EmployeePassword, EncryptOption );
                        if ( resetPwd)
                            emp.PasswordExpiration = now;
                    }
                    employees.Update(transaction);
                    // broadcast the change.
                    GlobalSettingsCache.Write("Database", "OptionType", (int)EncryptOption);
                    _mgr = null;            // Discard it so it will refresh next time.
                }
            }
            // The minimum length is written on every save, even when the option did not change.
            GlobalSettingsCache.Write("Database", "MinPasswordLength", MinPasswordLength);
        }

        #endregion

        #region Business Rules
        /// <summary>
        /// Adds the validation rules
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Changing EncryptOption rechecks the index rule, and changing the index rechecks the
            // minimum-length rule. The reset warning and the length limit therefore follow any
            // change to the option.
            ValidationRules.AddRule<PasswordEncrypter>(WarnIfPasswordResetRequired, "EncryptOptionIndex");
            ValidationRules.AddRule<PasswordEncrypter>(MinimumPasswordLength, "MinPasswordLength");
            ValidationRules.AddDependentProperty("EncryptOption", "EncryptOptionIndex");
            ValidationRules.AddDependentProperty("EncryptOptionIndex", "MinPasswordLength");
        }
        protected static bool WarnIfPasswordResetRequired( PasswordEncrypter target, RuleArgs e ) {
            bool rc = true;
            if ( target.PasswordResetRequired ) {
                e.Description = string.Format( Resources.IDS_MSG_PASSWORDRESET);
                // A warning-severity rule reports its message without making the object invalid,
                // so saving is still allowed.
                e.Severity  = RuleSeverity.Warning;
                rc = false;
            }
            return rc;
        }
        #endregion

        /// <summary>
        /// The manager for Password database usage
        /// </summary>
        protected PasswordManager Manager
        {
            get
            {
                if (_mgr == null)
                    _mgr = new PasswordManager();
                return _mgr;
            }
        }
        #region Properties
        public PasswordManagerBase.EncryptionOption EncryptOption
        {
            get { CanReadProperty(true); return _encryptOption; }
            set 
            {
                CanWriteProperty(true);
                if (!_encryptOption.Equals(value)) 
                {
                    _encryptOption = value;
                    PropertyHasChanged();
                }
            }
        }
        public int EncryptOptionIndex
        {
            // Integer view of the enum for binding. The setter routes through EncryptOption, so
            // both properties stay in step.
            get { CanReadProperty(true); return (int)_encryptOption; }
            set
            {
                CanWriteProperty(true);
                if ((int)_encryptOption != value)
                {
                    EncryptOption = (PasswordManagerBase.EncryptionOption)value;
                    PropertyHasChanged();
                }
            }
        }
        public Int32 MinPasswordLength
        {
            get 
            { 
                CanReadProperty(true); 
                return _minPasswordLen; 
            }
            set
            {
                CanWriteProperty(true);
                if (!_minPasswordLen.Equals(value))
                {
                    _minPasswordLen = value;
                    PropertyHasChanged();
                }
            }
        }
#region Read Only Properties
        /// <summary>
        /// Set when the encrypt option changes
        /// </summary>
        /// <remarks>
        /// All the user's passwords will need to be zeroized if the option is changed.
        /// </remarks>
        public bool PasswordResetRequired
        {
            get
            {
                CanReadProperty("PasswordResetRequired", true);
                // True only when the stored option is encrypted and the chosen one differs. Going
                // from none to an encrypted option returns false, because Update can encrypt the
                // existing passwords in place.
                return ( Manager.GetEncryptionOption != PasswordManagerBase.EncryptionOption.eEncryptNone ) && !(EncryptOption == Manager.GetEncryptionOption);
            }
        }
        #endregion
        #endregion
        #region Validation
        /// <summary>
        /// Set when the min password length option changes (or is disabled)
        /// </summary>
        /// <remarks>
        /// All the users may have to update their passwords.
        /// </remarks>
        protected static bool MinimumPasswordLength( PasswordEncrypter target, RuleArgs e )
        {
            bool rc = true;
            // Checked only when switching to no encryption. The minimum must then not exceed the
            // value GetMaxPasswordLength(true) reports, and the error names that value. No other
            // option change is limited by this rule.
            if ( target.EncryptOption != target.Manager.GetEncryptionOption )
            {
                if (target.EncryptOption == PasswordManagerBase.EncryptionOption.eEncryptNone)
                {
                    int maxPwdLen = target.Manager.GetMaxPasswordLength(true);
                    if ( target.MinPasswordLength > maxPwdLen )
                    {
                        e.Description = string.Format(Resources.IDS_MSG_MINCANNOTEXCEEDMAXPASSWORDLENGTH, maxPwdLen);
                        e.Severity = RuleSeverity.Error;
                        rc  = false;
                    }
                }
            }
            return rc;
        }
        #endregion
    }
}
