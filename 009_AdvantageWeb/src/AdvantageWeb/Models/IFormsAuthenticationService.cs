/*
 * Abstracts signing a user name in, optionally with a persistent cookie, and signing out.
 */
using System.Web.Security;

namespace AdvantageWeb.Models {
    public interface IFormsAuthenticationService
    {
        void SignIn(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
