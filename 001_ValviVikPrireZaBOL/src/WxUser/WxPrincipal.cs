using System;
using System.Security.Principal;
using Csla;

namespace ValviVik.PrireZa.BOL.WxUser
{
    /// <summary>
    /// The principal of a signed-in employee (Csla.ApplicationContext.User): roles are
    /// permissions, checked by the SecurityManager.
    /// </summary>
    [Serializable]
    public class WxPrincipal : IPrincipal
    {
        private readonly WxIdentity _identity;

        private WxPrincipal(WxIdentity identity)
        {
            _identity = identity;
        }

        /// <summary>Makes the identity the current user; an unauthenticated identity signs out.</summary>
        public static void Login(WxIdentity identity)
        {
            if (identity == null || !identity.IsAuthenticated)
            {
                Logout();
                return;
            }
            ApplicationContext.User = new WxPrincipal(identity);
        }

        /// <summary>Signs the current user out (an unauthenticated principal).</summary>
        public static void Logout()
        {
            ApplicationContext.User = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);
        }

        public IIdentity Identity
        {
            get { return _identity; }
        }

        public bool IsSuperUser
        {
            get { return _identity != null && _identity.IsSuperUser; }
        }

        public bool IsInRole(string role)
        {
            return SecurityManager.IsInRole(this, role);
        }
    }
}
