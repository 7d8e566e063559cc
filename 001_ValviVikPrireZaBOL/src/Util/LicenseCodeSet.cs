/*
 * Holds a set of license codes together with the local and server hardware IDs and checks the
 * codes against them. DataPortal_Create fills both hardware IDs, and the server checks and the
 * mobile services rule then depend on them. IsUseServer and IsUseServerSecondary report whether
 * the primary or secondary code validates against a server hardware ID that differs from the local
 * one. A validation rule checks the mobile services code and runs again whenever ServerHardwareID
 * changes. Update does nothing, so saving the object writes nothing.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data.Util;
using ValviVik.CPPNativeProxy;

namespace ValviVik.PrireZa.BOL.Util
{
    [Serializable]
    public class LicenseCodeSet : TransactionableObject<LicenseCodeSet>
    {
        #region Constructor
        /// <summary>
        /// IEditableObject support is turned off; the hardware IDs are filled by DataPortal_Create,
        /// not here.
        /// </summary>
        protected LicenseCodeSet() 
        {
            DisableIEditableObject = true;
        }
        #endregion

        #region Properties

        public String HardwareID
        {
            get { return GetProperty<String>(HardwareIDProperty); }
            // Only the class sets this; DataPortal_Create fills it with the local machine serial
            // number.
            protected set { SetProperty<String>(HardwareIDProperty, value); }
        }
        private static PropertyInfo<String> HardwareIDProperty = RegisterProperty<String>(new PropertyInfo<String>("HardwareID"));

        public String ServerHardwareID
        {
            get { return GetProperty<String>(ServerHardwareIDProperty); }
            // Filled by DataPortal_Create from the license manager; it may be empty, which
            // disables the server checks and the mobile services code unless that code is a demo
            // license.
            protected set { SetProperty<String>(ServerHardwareIDProperty, value); }
        }
        private static PropertyInfo<String> ServerHardwareIDProperty = RegisterProperty<String>(new PropertyInfo<String>("ServerHardwareID"));

        public String LicenseCode
        {
            get { return GetProperty<String>(LicenseCodeProperty); }
            set { SetProperty<String>(LicenseCodeProperty, value); }
        }
        private static PropertyInfo<String> LicenseCodeProperty = RegisterProperty<String>(new PropertyInfo<String>("LicenseCode"));

        public String SecondaryLicenseCode
        {
            get { return GetProperty<String>(SecondaryLicenseCodeProperty); }
            set { SetProperty<String>(SecondaryLicenseCodeProperty, value); }
        }
        private static PropertyInfo<String> SecondaryLicenseCodeProperty = RegisterProperty<String>(new PropertyInfo<string>("SecondaryLicenseCode"));

        public String MobileViewLicenseCode
        {
            get { return GetProperty<String>(MobileViewLicenseCodeProperty); }
            set { SetProperty<String>(MobileViewLicenseCodeProperty, value); }
        }
        private static PropertyInfo<String> MobileViewLicenseCodeProperty = RegisterProperty<String>(new PropertyInfo<string>("MobileViewLicenseCode"));

        public String MobileServicesLicenseCode
        {
            get { return GetProperty<String>(MobileServicesLicenseCodeProperty); }
            set { SetProperty<String>(MobileServicesLicenseCodeProperty, value); }
        }
        private static PropertyInfo<String> MobileServicesLicenseCodeProperty = RegisterProperty<String>(new PropertyInfo<string>("MobileServicesLicenseCode"));

        [Browsable(false)]
        public bool IsUseServer
        {
            get
            {
                return ServerMatchesCode(LicenseCode);
            }
        }

        [Browsable(false)]
        public bool IsUseServerSecondary
        {
            get
            {
                return ServerMatchesCode(SecondaryLicenseCode);
            }
        }

        private bool ServerMatchesCode(String license)
        {
            bool ret = false;
            // Returns false without validating when the code is empty, the server ID is empty, or
            // the server ID equals the local HardwareID.
            if (!String.IsNullOrEmpty(license) && !String.IsNullOrEmpty(ServerHardwareID) && !String.Equals(ServerHardwareID, HardwareID))
            {
                ret = KeyStoneHelper.ValidateKeyStone(ServerHardwareID, license);
            }

            return ret;
        }

        #endregion

        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            // Both IDs are written during creation, so later property reads and rule checks see
            // them.
            SetProperty<String>(HardwareIDProperty, KeyStoneHelper.GetSerialNumber());
            SetProperty<String>(ServerHardwareIDProperty, CMLicenseManager.GetServerHardwareId());
        }

        /// <summary>
        /// Does nothing, so a save inside a transaction persists none of these codes.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<LicenseCodeSet>(ValidateMobileServicesCode, MobileServicesLicenseCodeProperty);
            // Makes MobileServicesLicenseCode depend on ServerHardwareID, so a change to the
            // server ID checks the mobile services code again.
            ValidationRules.AddDependentProperty(ServerHardwareIDProperty, MobileServicesLicenseCodeProperty);
        }

        protected static bool MatchesCMServer(LicenseCodeSet target, Csla.Validation.RuleArgs e)
        {
            // Returns false only when a server ID is present and differs from the local
            // HardwareID; it leaves e.Description unset.
            bool ret = true;
            if (!String.IsNullOrEmpty(target.ServerHardwareID) && !String.Equals(target.ServerHardwareID, target.HardwareID))
            {
                ret = false;
            }

            return ret;
        }

        protected static bool ValidateMobileServicesCode(LicenseCodeSet target, Csla.Validation.RuleArgs e)
        {
            bool ret = true;
            // An empty mobile services code passes.
            if (!String.IsNullOrEmpty(target.MobileServicesLicenseCode))
            {
                KeyStoneEx licObj = new KeyStoneEx(target.MobileServicesLicenseCode, target.ServerHardwareID);
                // With no server ID, a non-demo code fails at once; a demo code goes on and still
                // needs to be valid with a positive service count.
                if (String.IsNullOrEmpty(target.ServerHardwareID) && !licObj.IsDemoLicense)
                {
                    ret = false;
                    e.Description = "Mobile services licensing cannot be installed without Server Hardware ID available (CM Agent active)";
                }
                else if(licObj.IsValid && CMLicenseManager.GetMobileServiceLicenseCount(licObj) > 0)
                {
                    ret = true;
                }
                else
                {
                    // Invalid codes, and valid ones granting no mobile services, fail with the
                    // general authorization message.
                    e.Description = Resources.IDS_INVALIDAUTHORIZATIONCODECHECK;
                    ret = false;
                }
            }

            return ret;
        }
    }
}
