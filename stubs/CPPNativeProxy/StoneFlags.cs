// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy): the licence flags that a
// licence key carries and that the LICENSE rows store (ContextHelper.Flags, LicenseFlag).
using System;

namespace ValviVik.CPPNativeProxy
{
    [Flags]
    public enum StoneFlags
    {
        None = 0,
        /// <summary>A limited (non-enterprise) edition.</summary>
        Lite = 0x1,
        /// <summary>The key holder is a licence controller (also enables preventive maintenance).</summary>
        Controller = 0x2,
        /// <summary>Seats of a type are shared as one site licence.</summary>
        SiteLicense = 0x4,
    }

    /// <summary>
    /// Licence type numbers as stored in LICENSE.LicenseType; the same numbers as
    /// LicenseManagerBase.LicenseType.
    /// </summary>
    public static class CMLicenseConstant
    {
        public const int LIC_PRIREZA = (int)LicenseManagerBase.LicenseType.PrireZa;
        public const int LIC_ADMIN = (int)LicenseManagerBase.LicenseType.Admin;
        public const int LIC_REMOTE = (int)LicenseManagerBase.LicenseType.Remote;
        public const int LIC_TOOLTOUCH = (int)LicenseManagerBase.LicenseType.CMVend;
        public const int LIC_WEBSERVICE = (int)LicenseManagerBase.LicenseType.Web;
    }
}
