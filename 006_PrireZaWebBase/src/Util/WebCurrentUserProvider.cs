/*
 * Returns the signed-in web user's name through a static, replaceable delegate, so a value set
 * through GetCurrentUserName applies to every caller.
 */
using System;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;

namespace PrireZa.Web.Base.Util
{
    public class WebCurrentUserProvider
    {
        public WebCurrentUserProvider()
        {
        }

        private static Func<string> _WebUserNameProvider = () =>
        {
            var currentUser = Csla.ApplicationContext.User;
            
            // Admin and unauthenticated principals yield an empty string; otherwise the EMPLOYEE
            // whose ID equals the identity name supplies Name, with single quotes doubled to keep
            // the filter literal intact.
            if(currentUser != null && !(currentUser is AdminPrincipal) && currentUser.Identity.IsAuthenticated)
                return WORMapperBusinessBase<EMPLOYEE>.GetFirst(string.Format("ID = '{0}'", (currentUser.Identity.Name ?? string.Empty).Replace("'", "''"))).Name;
            else
                return string.Empty;
        };

        public static Func<string> GetCurrentUserName
        {
            get
            {
                return _WebUserNameProvider;
            }

            set
            {
                _WebUserNameProvider = value;
            }
        }
    }
}
