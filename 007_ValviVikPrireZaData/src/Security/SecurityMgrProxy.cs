using System;

using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data.Security
{
    /// <summary>
    /// What the data layer asks of the business layer's security manager about the signed-in user.
    /// </summary>
    public interface ICurrentUserPermissions
    {
        EMPLOYEE CurrentEmployee { get; }
        bool CurrentUserHasAccessTo(string name);
        bool CurrentUserHasAccessTo(string name, int nCrib);
    }

    /// <summary>
    /// Holds the security manager the business layer installs at start (SecurityManager.Global).
    /// </summary>
    public static class SecurityMgrProxy
    {
        public static ICurrentUserPermissions SecurityMgr { get; set; }
    }
}
