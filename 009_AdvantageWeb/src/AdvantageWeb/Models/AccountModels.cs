using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Security;
using Csla.WORMapper.Util;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;

namespace AdvantageWeb.Models
{
    /// <summary>
    /// What the sign-in page (~/Account/LogOn) posts: the employee id, the password and whether
    /// the sign-in cookie outlives the browser session.
    /// </summary>
    public class LogOnModel
    {
        [Required]
        [Display(Name = "User name")]
        public string UserName { get; set; }

        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }

        [Display(Name = "Remember me?")]
        public bool RememberMe { get; set; }
    }

    /// <summary>
    /// A signed-in employee's password change: the old password, the new one and its repeat.
    /// </summary>
    public class ChangePasswordModel
    {
        public string UserName { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string OldPassword { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string NewPassword { get; set; }

        [DataType(DataType.Password)]
        [Compare("NewPassword")]
        public string ConfirmPassword { get; set; }
    }

    /// <summary>
    /// The site's members are the employees: a user name is an EMPLOYEE.ID and its password is
    /// checked by the business layer's credential (WxCredential: a known employee whose login is
    /// not disabled, with the password stored for it). Every sign-in is written to LOGINHISTORY
    /// through the LoginManager.
    /// </summary>
    public class AccountMembershipService : IMembershipService
    {
        public int MinPasswordLength
        {
            get { return PasswordManager.GetMinPasswordLength(); }
        }

        public bool ValidateUser(string userName, string password)
        {
            return GetLoginErrorMessage(userName, password) == null;
        }

        public bool ValidateUser(LogOnModel model)
        {
            return ValidateUser(model.UserName, model.Password);
        }

        public string GetLoginErrorMessage(LogOnModel model)
        {
            return GetLoginErrorMessage(model.UserName, model.Password);
        }

        /// <summary>
        /// Null when the employee may sign in with that password, else the credential's first
        /// broken rule (unknown employee, login disabled, wrong password).
        /// </summary>
        public string GetLoginErrorMessage(string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
                return "The user name is required.";

            WxCredential credential = WxCredential.Create(userName, password);
            LogEvent(credential.IsValid ? LoginType.Successful : LoginType.Unsuccessful, credential);
            if (credential.IsValid)
                return null;
            foreach (Csla.Validation.BrokenRule rule in credential.BrokenRulesCollection)
                return rule.Description;
            return "The user name or password provided is incorrect.";
        }

        /// <summary>
        /// A new employee of that id with that password and e-mail address.
        /// </summary>
        public MembershipCreateStatus CreateUser(string userName, string password, string email)
        {
            if (string.IsNullOrEmpty(userName))
                return MembershipCreateStatus.InvalidUserName;
            if (string.IsNullOrEmpty(password) || password.Length < MinPasswordLength)
                return MembershipCreateStatus.InvalidPassword;
            if (EMPLOYEE.Get(userName) != null)
                return MembershipCreateStatus.DuplicateUserName;

            EMPLOYEE emp = EMPLOYEE.Create();
            emp.Id = userName;
            emp.LastName = userName;
            emp.EmployeeEMailAddress = email;
            if (!new PasswordManager().SetPassword(emp, password, PasswordManagerBase.PasswordFlags.None))
                return MembershipCreateStatus.InvalidPassword;
            if (!emp.IsValid)
                return MembershipCreateStatus.ProviderError;
            emp.Save();
            return MembershipCreateStatus.Success;
        }

        public bool ChangePassword(ChangePasswordModel model)
        {
            return ChangePassword(model.UserName, model.OldPassword, model.NewPassword);
        }

        /// <summary>
        /// Changes the employee's password through the business layer's PasswordChanger, which
        /// checks the old password and the site's password rules.
        /// </summary>
        public bool ChangePassword(string userName, string oldPassword, string newPassword)
        {
            EMPLOYEE emp = string.IsNullOrEmpty(userName) ? null : EMPLOYEE.Get(userName);
            if (emp == null)
                return false;

            PasswordChanger pc = PasswordChanger.Create();
            pc.Credential = WxCredential.Create(emp, false);
            pc.VerifyOldPassword = true;
            pc.OldPasswd = oldPassword;
            pc.NewPasswd = newPassword;
            pc.VerificationPasswd = newPassword;
            if (!pc.IsValid)
                return false;
            pc.Save();
            new LoginManager().LogEvent(LoginType.PasswdChange, emp.Id, DateTimeHelper.CurrentTime, null, null, null,
                UserHostAddress, null, null, null);
            return true;
        }

        private static void LogEvent(LoginType type, WxCredential credential)
        {
            if (credential.Employee == null)
                return;
            new LoginManager().LogEvent(type, credential.UserID, DateTimeHelper.CurrentTime, null, null, null,
                UserHostAddress, null, null, null);
        }

        private static string UserHostAddress
        {
            get
            {
                System.Web.HttpContext context = System.Web.HttpContext.Current;
                return context == null ? null : context.Request.UserHostAddress;
            }
        }
    }

    /// <summary>
    /// Forms authentication: the cookie carries the employee id, from which the application
    /// makes the business layer's principal on each request (MvcApplication).
    /// </summary>
    public class FormsAuthenticationService : IFormsAuthenticationService
    {
        public void SignIn(string userName, bool createPersistentCookie)
        {
            if (string.IsNullOrEmpty(userName))
                throw new ArgumentException("Value cannot be null or empty.", "userName");
            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
        }
    }
}
