using System;
using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.Mobile
{
    /// <summary>
    /// Licence check of a mobile device (an e-drawer) signing in: the device's check goes
    /// through the server's licence manager, which decides; nothing here grants a licence.
    /// </summary>
    public class XMLMobileManager
    {
        private readonly string _deviceId;
        private CMLicenseManager _licenseManager;

        public XMLMobileManager(string deviceId)
        {
            _deviceId = deviceId;
        }

        public string DeviceId
        {
            get { return _deviceId; }
        }

        /// <summary>Opens the licence manager the check goes through.</summary>
        public void Initialize()
        {
            _licenseManager = new CMLicenseManager();
        }

        /// <summary>Whether the server's licence lets the device work.</summary>
        public bool CheckLicensing()
        {
            if (_licenseManager == null)
                Initialize();
            return _licenseManager.CheckLicensing();
        }
    }
}
