/*
 * Holds a user's password-change request as a CSLA object and validates it before saving. Creation
 * through the data portal loads the length limits and the required-password option from
 * PasswordManager, then runs every rule. The rules check the old password, the new password's
 * length, numeric content, difference, complexity and reuse, and whether the confirmation matches.
 * Update writes the new password to the credential's employee in the caller's transaction and
 * copies it to the credential. It only works once Credential and its Employee are set, because
 * Update reads them without a null check.
 */
namespace ValviVik.PrireZa.BOL.WxUser {
    using System;
    using System.Text.RegularExpressions;
    using Csla;
    using Csla.Validation;
    using Csla.Core;
    using Csla.WORMapper;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using ValviVik.PrireZa.BOL.Managers;
    using ValviVik.PrireZa.BOL.Properties;

    [Serializable()]
    public class PasswordChanger : TransactionableObject<PasswordChanger> {
        /// <summary>
        /// These settings are plain fields, not registered properties, and their setters do not
        /// call PropertyHasChanged. Changing one does not mark the object dirty or rerun any rule,
        /// so callers that change a limit after creation must recheck rules themselves.
        /// </summary>
        private bool _verifyOldPassword;
        private bool _requirePassword;
        private int _minPasswordLength;
        private int _maxPasswordLength;
        private string _instructionText;

        // --- Properties ---
        private static PropertyInfo<System.String> OldPasswdProperty = RegisterProperty<System.String>(new PropertyInfo<System.String>("OldPasswd"));
        private static PropertyInfo<System.String> NewPasswdProperty = RegisterProperty<System.String>(new PropertyInfo<System.String>("NewPasswd"));
        private static PropertyInfo<System.String> VerificationPasswdProperty = RegisterProperty<System.String>(new PropertyInfo<System.String>("VerificationPasswd"));
        private static PropertyInfo<WxCredential> CredentialProperty = RegisterProperty<WxCredential>(new PropertyInfo<WxCredential>("Credential"));
        private static PropertyInfo<System.Boolean> ExpirePasswordImmediatelyProperty = RegisterProperty<System.Boolean>(new PropertyInfo<System.Boolean>("ExpirePasswordImmediately"));
        #region Constructors

        /// <summary>
        /// Create an instance of PasswordChanger
        /// </summary>
        protected PasswordChanger() {
            DisableIEditableObject = true;        // no need for editablescope.
        }

        /// <summary>
        /// Loads the limits that the length rules read. DataPortal_Create calls it before
        /// CheckRules so that the first validation pass sees the real limits and not zeros.
        /// VerifyOldPassword is not set here and stays false until a caller enables it.
        /// </summary>
        protected void InitValues() {
           _instructionText = Resources.IDS_PLEASECONFIRMTHEOLDPASSWORDIFNECESSARYANDVERIFYTHENEWPASSWORD;
            _requirePassword = PasswordManager.GetRequirePasswordOption();
            _minPasswordLength = PasswordManager.GetMinPasswordLength();
            _maxPasswordLength = new PasswordManager().GetMaxPasswordLength();
        }

        #endregion

        #region Properties (no database related)

        public bool VerifyOldPassword {
            get { return _verifyOldPassword; }
            set {
                _verifyOldPassword = value;
            }
        }
        public bool RequirePassword {
            get { return _requirePassword; }
            set {
                _requirePassword = value;
            }
        }
        public int MinPasswordLength {
            get { return _minPasswordLength; }
            set {
                _minPasswordLength = value;
            }
        }
        public int MaxPasswordLength { 
            get { return _maxPasswordLength; }
            set {
                _maxPasswordLength = value;
            }
        }
        public string InstructionText {
            get { return _instructionText; }
            set {
                _instructionText = value;
            }
        }

        #endregion

        #region Properties (database related)

        public string OldPasswd
        {
            get { return GetProperty<System.String>(OldPasswdProperty); }
            set { SetProperty<System.String>(OldPasswdProperty, value); }
        }
        public string NewPasswd
        {
            get { return GetProperty<System.String>(NewPasswdProperty); }
            set { SetProperty<System.String>(NewPasswdProperty, value); }
        }
        public string VerificationPasswd {
            get { return GetProperty<System.String>(VerificationPasswdProperty); }
            set { SetProperty<System.String>(VerificationPasswdProperty, value); }
        }
        public WxCredential Credential {
            get { return GetProperty<WxCredential>(CredentialProperty); }
            set { SetProperty<WxCredential>(CredentialProperty, value); }
        }

        public bool ExpirePasswordImmediately {
            get { return GetProperty<bool>(ExpirePasswordImmediatelyProperty); }
            set { SetProperty<bool>(ExpirePasswordImmediatelyProperty, value); }
        }
        #endregion

        #region Business Rules

        /// <summary>
        /// Adds the validation rules
        /// </summary>
        protected override void AddBusinessRules() {
          // The rules for NewPasswd run in priority order: the length checks at the default
          // priority 0 run first, then numeric (1), difference (3), complexity (4) and reuse (5).
          // Each failing rule sets StopProcessing, so later and more expensive checks, such as the
          // encryption and history lookup in PasswdReuseCheck, are skipped once an earlier one
          // fails.
          base.AddBusinessRules();
          ValidationRules.AddRule<PasswordChanger>(VerifyOldPasswordCheck, "OldPasswd");
          ValidationRules.AddRule<PasswordChanger>(MinPasswdCheck, "NewPasswd");
          ValidationRules.AddRule<PasswordChanger>(MaxPasswdCheck, "NewPasswd");
          ValidationRules.AddRule<PasswordChanger>(NumericPasswdCheck, "NewPasswd", 1);
          ValidationRules.AddRule<PasswordChanger>(NewPasswdIsDifferentCheck, "NewPasswd", 3);
          ValidationRules.AddRule<PasswordChanger>(PasswordComplexityRegEx, "NewPasswd", 4);

          ValidationRules.AddRule<PasswordChanger>(PasswdReuseCheck, "NewPasswd", 5);
          ValidationRules.AddRule<PasswordChanger>(NewPasswdMatchCheck, "VerificationPasswd", 5);

            // dependent properties verify themselves when the property ( as triggered by this property ) is changed
          ValidationRules.AddDependentProperty("VerificationPasswd", "NewPasswd", true);
          ValidationRules.AddDependentProperty("NewPasswd", "OldPasswd", true);
        }
        #endregion

        #region Factory Methods

        #region Server-Side DataPortal_ methods

        /// <summary>
        /// Runs through DataPortal.Create from Create(). The limits must be loaded before
        /// CheckRules, because the length rules return early when a limit is 0.
        /// </summary>
        protected override void DataPortal_Create() {
            InitValues();
            ValidationRules.CheckRules();
        }

        #endregion

        public override bool IsValid
        {
            get
            {
                // IsSelfValid counts only this object's own broken rules, so the validity of any
                // child object does not block saving.
                return this.IsSelfValid;
            }
        }
        public override void Update(TransactionContext transaction)
        {
            // SetPasswordData returns false when the manager does not change the password. In that
            // case neither the employee nor the credential is touched. The employee is saved here
            // only when its PasswordChanger is a different instance from this one.
            EMPLOYEE emp = Credential.Employee;

            if ( SetPasswordData(emp) )
            {
                if ( !this.Equals(emp.PasswordChanger) )
                {
                    emp.Update(transaction);
                }
                // The credential receives the plain new password. Its rules are rechecked only if
                // it was invalid, so that an earlier password error on it can clear.
                Credential.Passwd = NewPasswd;
                if ( !Credential.IsValid )
                    Credential.RecheckRules();
            }
        }

        /// <summary>
        /// Transactionally, sets new password
        /// </summary>
        /// <returns>True if password was actually reset</returns>
        private bool SetPasswordData( EMPLOYEE emp)
        {
            PasswordManager mgr = new PasswordManager();
            // ExpirePasswordImmediately maps to the RequireUpdate flag. Otherwise no flags (0) are
            // passed.
            return mgr.SetPassword(emp, NewPasswd, ExpirePasswordImmediately ? CPPNativeProxy.PasswordManagerBase.PasswordFlags.RequireUpdate : 0);
        }

        public static PasswordChanger Create()
        {
            return DataPortal.Create<PasswordChanger>();
        }
        #endregion
        #region Validatation
        /// <summary>
        /// The old password is compared only when VerifyOldPassword is true and both the credential
        /// and its employee are present. If either is null the rule passes without any comparison.
        /// ValidatePassword checks OldPasswd for the user ID against the employee's stored
        /// password.
        /// </summary>
        protected static bool VerifyOldPasswordCheck(PasswordChanger target, RuleArgs e) {
            bool rc = true;
            if ( target.VerifyOldPassword )
            {
                PasswordManager mgr = new PasswordManager();
                if (target.Credential != null && target.Credential.Employee != null &&
                        !mgr.ValidatePassword(target.Credential.UserID, target.OldPasswd, target.Credential.Employee.EmployeePassword))
                {
                    e.Description = string.Format(Resources.IDS_MSG_MATCHFAILEDOLD);
                    e.StopProcessing = true;
                    rc =  false;
                }
                else
                {
                    e.StopProcessing = false;
                }
            }
            else
            {
                e.StopProcessing = false;
            }
            return rc;
        }
        /// <summary>
        /// A limit of 0 or less turns the check off. An empty new password is checked only when
        /// RequirePassword is set. For example, with a minimum of 6, "abc" fails with a message
        /// naming 6. An empty password with RequirePassword false passes.
        /// </summary>
        protected static bool MinPasswdCheck(PasswordChanger target, RuleArgs e) {
            bool rc = true;
            if ( target.MinPasswordLength > 0 )
            {
                if ( !string.IsNullOrEmpty(target.NewPasswd) || target.RequirePassword )
                {
                    if ( target.NewPasswd.Length < target.MinPasswordLength )
                    {
                        e.Description = string.Format(Resources.IDS_MSG_MINIMUMPASSWORDLENGTH, target.MinPasswordLength);
                        e.StopProcessing = true;
                        rc =  false;
                    }
                    else
                    {
                        e.StopProcessing = false;
                    }
                }
                else
                {
                    e.StopProcessing = false;
                }
            }
            else
            {
                e.StopProcessing = false;
            }
            return rc;
        }
        protected static bool MaxPasswdCheck(PasswordChanger target, RuleArgs e) {
            bool rc = true;

            // Empty passwords and limits of 0 or less pass. For example, with a maximum of 8, a
            // 10-character password fails.
            if (target.MaxPasswordLength > 0 && !string.IsNullOrEmpty(target.NewPasswd) && target.NewPasswd.Length > target.MaxPasswordLength)
            {
                e.Description = string.Format(Resources.IDS_MSG_MAXIMUMPASSWORDLENGTH, target.MaxPasswordLength);
                e.StopProcessing = true;
                rc =  false;
            }
            else
            {
                e.StopProcessing = false;
            }
            return rc;
        }
        protected static bool NumericPasswdCheck(PasswordChanger target, RuleArgs e) {
            bool rc = true;

            PasswordManager mgr = new PasswordManager();
            // Only a result of exactly 1 from the manager counts as failure; any other value
            // passes.
            if ( mgr.DoNumericPasswordCheck(target.NewPasswd) == 1 ) {
                e.Description = string.Format(Resources.IDS_MSG_NUMERICPASSWORDREQUIRED);
                e.StopProcessing = true;
                rc =  false;
            }
            else {
                e.StopProcessing = false;
            }
            return rc;
        }
        protected static bool NewPasswdMatchCheck(PasswordChanger target, RuleArgs e) {
            bool rc = true;

            // This rule is registered on VerificationPasswd. The two-way dependency makes it rerun
            // when either field changes. The != operator compares string values ordinally, so two
            // nulls count as a match.
            if ( target.NewPasswd != target.VerificationPasswd ) {
                e.Description = string.Format(Resources.IDS_MSG_MATCHFAILEDNEW);
                e.StopProcessing = true;
                rc =  false;
            }
            else {
                e.StopProcessing = false;
            }
            return rc;
        }
        protected static bool NewPasswdIsDifferentCheck(PasswordChanger target, RuleArgs e) {
            bool rc = true;

            // Applies only when the employee is new. If the proposed password validates against
            // the stored one, it is the same password and is rejected.
            if ( target.Credential != null && target.Credential.Employee != null && target.Credential.Employee.IsNew ) {
                if ( new PasswordManager().ValidatePassword( target.Credential.UserID, target.NewPasswd, target.Credential.Employee.EmployeePassword ) ) {
                    e.Description = string.Format( Resources.IDS_MSG_NEWPASSWORDMUSTBEDIFFERENT );
                    e.StopProcessing = true;
                    rc =  false;
                }
                else {
                    e.StopProcessing = false;
                }
            }
            else {
                e.StopProcessing = false;
            }
            return rc;
        }
        protected static bool PasswdReuseCheck(PasswordChanger target, RuleArgs e)
        {
            bool rc = true;

            // Applies only to existing employees. When encryption is on, the new password is
            // encrypted first so that LoginManager can compare it with passwords in their stored
            // form. A false result from AllowPasswordChange rejects it as reused.
            if ( target.Credential != null && target.Credential.Employee != null && !target.Credential.Employee.IsNew )
            {
                string newPwd = target.NewPasswd;
                PasswordManager mgr = new PasswordManager();
                if ( ( mgr != null ) && ( mgr.GetEncryptionOption != CPPNativeProxy.PasswordManagerBase.EncryptionOption.eEncryptNone ) )
                    newPwd = mgr.EncryptPassword(target.Credential.UserID, target.NewPasswd );
                LoginManager loginMgr = new LoginManager();
                if ( !loginMgr.AllowPasswordChange( target.Credential.UserID, newPwd ) )
                {
                    e.Description = string.Format( Resources.IDS_MSG_CANNOTREUSEPASSWORD );
                    e.StopProcessing = true;
                    rc =   false;
                }
                else
                {
                    e.StopProcessing = false;
                }
            }
            else
            {
                e.StopProcessing = false;
            }
            return rc;
        }
        protected static bool PasswordComplexityRegEx(PasswordChanger target, RuleArgs e) {
            bool rc = true;
            // An empty new password, or no regex configured under Database/PasswordRegex, passes
            // without setting StopProcessing. Regex.IsMatch succeeds on a match anywhere in the
            // string unless the configured pattern is anchored.
            if (!string.IsNullOrEmpty(target.NewPasswd)) {
                string exp = GlobalSettingsCache.Get("Database", "PasswordRegex", string.Empty);
                if (!string.IsNullOrEmpty(exp)) {
                    rc = Regex.IsMatch(target.NewPasswd, exp);
                    if (!rc) {
                        string msg = GlobalSettingsCache.Get("Database", "PasswordRegexMsg", string.Empty);
                        // A message configured alongside the regex takes precedence over the
                        // built-in resource text.
                        if (string.IsNullOrEmpty(msg)) {
                            msg = Resources.IDS_MSG_PASSWORDDOESNOTMEETCOMPLEXITYREQUIREMENTS;
                        }
                        e.Description = msg;
                        e.StopProcessing = true;
                    }
                    else {
                        e.StopProcessing = false;
                    }
                }
            }
            return rc;
        }
        #endregion
    }
}
