using System;
using System.Security.Principal;

namespace ValviVik.PrireZa.Data.Security
{
    /// <summary>
    /// An identity of a signed-in employee: UserID is the EMPLOYEE.ID.
    /// </summary>
    public interface IEmployeeID
    {
        string UserID { get; }
    }

    /// <summary>
    /// The principal of the administrator account, which is no employee: the current user id is
    /// empty for it.
    /// </summary>
    [Serializable]
    public class AdminPrincipal : GenericPrincipal
    {
        public AdminPrincipal(IIdentity identity, string[] roles)
            : base(identity, roles)
        {
        }
    }
}
