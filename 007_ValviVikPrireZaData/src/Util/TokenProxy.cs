using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// The check of the client's transaction token (its licence seat), which the business layer
    /// installs (SecurityManager: LicenseCache.ValidateToken). Transactionable objects say through
    /// TokenRequired whether their transactions need it.
    /// </summary>
    public static class TokenProxy
    {
        public static Func<bool> CheckTokenDelegate { get; set; }

        /// <summary>Whether the installed check passes; false when none is installed.</summary>
        public static bool CheckToken()
        {
            Func<bool> check = CheckTokenDelegate;
            return check != null && check();
        }
    }
}
