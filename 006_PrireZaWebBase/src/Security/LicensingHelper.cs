/*
 * Checks and releases licenses through one CMLicenseManager that is created on first access in a
 * session and kept both in a static field and in session state under "LicenseMgr". Both public
 * methods lock that manager, set its machine qualifier to the given client id and then act, so the
 * qualifier and the call that uses it happen as one step. CheckLicensing returns a
 * LicenseException's message through its out parameter, while FailSafeReleaseCookie swallows every
 * exception and returns false.
 */
using System;
using System.Linq;
using System.Web;
using DevExpress.Web.Mvc;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL;

namespace PrireZa.Web.Base.Security
{
    public class LicensingHelper
    {
        #region fields
        /// <summary>
        /// Shared by all sessions; replaced each time a session without a "LicenseMgr" entry reads
        /// LicenseManager.
        /// </summary>
        internal static CMLicenseManager _licensemanager;
        #endregion

        #region Public Methods
        public static bool CheckLicensing(Guid clientId, out string message)
        {
            message = string.Empty;

            try
            {
                lock (LicenseManager)
                {
                    LicenseManager.SetMachineQualifier(clientId);

                    return LicenseManager.CheckLicensing();
                }
            }
            catch (LicenseException ex) { message = ex.Message; }

            // Reached only when a LicenseException was caught; other exceptions propagate to the
            // caller.
            return false;
        }

        /// <summary>
        /// Releases our allocated cookie from the License pool
        /// </summary>
        public static bool FailSafeReleaseCookie(Guid clientId)
        {
            bool _return = false;
            try
            {
                lock (LicenseManager)
                {
                    LicenseManager.SetMachineQualifier(clientId);

                    LicenseManager.ReleaseCookie(true);

                    _return = true;
                }
            }
            catch
            {
            }
            return _return;
        }
        #endregion

        #region Properties
        public static CMLicenseManager LicenseManager
        {
            get
            {
                // using session state
                //  - no need to reset license manager more than once in the same session

                if (HttpContext.Current.Session["LicenseMgr"] == null)
                {
                    CMLicenseManager lm = new CMLicenseManager();
                    lm.Initialize();

                    _licensemanager = lm;

                    HttpContext.Current.Session["LicenseMgr"] = lm;
                }

                return _licensemanager;
            }
        }
        #endregion
    }
}
