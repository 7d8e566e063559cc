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

        /// <summary>
        /// Whether the signed-in user may do that kind of thing with records of the type: the
        /// function its PermissionAttribute names for the kind must be granted; a type that names
        /// none is open. Without a security manager nothing guarded is allowed.
        /// </summary>
        public static bool HasObjectPermission(Type type, PermissionType permission)
        {
            string function = PermissionAttribute.GetFunction(type, permission);
            if (function == null)
            {
                return true;
            }
            ICurrentUserPermissions mgr = SecurityMgr;
            return mgr != null && mgr.CurrentUserHasAccessTo(function);
        }

        /// <summary>Same, for the given crib.</summary>
        public static bool HasObjectPermission(Type type, PermissionType permission, int crib)
        {
            string function = PermissionAttribute.GetFunction(type, permission);
            if (function == null)
            {
                return true;
            }
            ICurrentUserPermissions mgr = SecurityMgr;
            return mgr != null && mgr.CurrentUserHasAccessTo(function, crib);
        }
    }
}
