/*
 * Abstracts membership work: checking credentials, creating users, changing passwords and building
 * login error messages, with several operations offered for both separate strings and a model.
 */
using System.Web;
using System.Web.Security;

namespace AdvantageWeb.Models {
    public interface IMembershipService
    {
        int MinPasswordLength { get; }

        bool ValidateUser(string userName, string password);
        MembershipCreateStatus CreateUser(string userName, string password, string email);
        bool ChangePassword(string userName, string oldPassword, string newPassword);
        /// <summary>
        /// Same operation, taking a ChangePasswordModel instead of separate strings.
        /// </summary>
        bool ChangePassword(ChangePasswordModel model);

        string GetLoginErrorMessage(string userName, string password);

        bool ValidateUser(LogOnModel model);
        string GetLoginErrorMessage(LogOnModel model);
    }
}
