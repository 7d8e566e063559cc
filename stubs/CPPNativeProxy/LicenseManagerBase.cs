// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy.LicenseManagerBase): the base of
// CMLicenseManager / CMServerLicenseManager. It holds the state those subclasses read and write
// and decodes the licence code through KeyStoneEx, which never verifies a code here. So
// IsDemoLicense is false, IsSiteLicense is false, IsEnterprise is false and IsStale is true, and
// the subclasses' checks refuse (see KeyStoneEx and KeyStoneHelper).
using System;

namespace ValviVik.CPPNativeProxy
{
    public abstract class LicenseManagerBase
    {
        /// <summary>Licence (seat) types, as stored in LICENSE.LicenseType.</summary>
        public enum LicenseType
        {
            Unspecified = 0,
            PrireZa = 1,
            Admin = 2,
            Remote = 3,
            CMVend = 4,
            Server = 5,
            Web = 6,
        }

        public enum ReturnCode
        {
            Success = 0,
            Valid = 1,
            Estimate = 2,
            Invalid = 3,
        }

        /// <summary>Seconds between licence rechecks (a server record lives twice this).</summary>
        public const int EXPT_INTERVAL = 300;
        /// <summary>A LICENSE row whose expiration is this many days or more from now is rejected.</summary>
        public const int EXPT_SANITYDAYS = 400;
        /// <summary>Seats of every type a demo key would grant.</summary>
        public const int SITECOUNT = 5;
        /// <summary>Most logins a demo key would allow.</summary>
        public const int MAX_DEMO_COUNT = 30;
        /// <summary>Seconds a seat of each type lasts before it must be checked in again.</summary>
        public const int EXPT_PRIREZA = 3600;
        public const int EXPT_ADMIN = 3600;
        public const int EXPT_REMOTE = 3600;
        public const int EXPT_TOOLTOUCH = 3600;
        /// <summary>MachineID of the single shared row of a site licence.</summary>
        public const string SITEMACHINEID = "<SiteLicense>";

        /// <summary>Set while a check runs, so a concurrent or re-entrant check does not start another.</summary>
        protected static volatile bool _isBusy;

        public static bool IsBusy
        {
            get { return _isBusy; }
        }

        // Subclass state.
        protected bool _init;
        protected LicenseType _licenseType;
        protected DateTime _referenceTime;
        protected bool _isLicensed;
        protected int _checkCount;
        protected bool _deferred;
        protected KeyStoneEx _licenseKey;
        protected string _licenseCode;
        protected string _primaryLicenseCode;
        protected bool _isLicenseController;
        protected string _machineQualifier;
        protected string _machineID;
        protected StoneFlags _licenseFlag;
        protected bool _runSilent;

        protected LicenseManagerBase(LicenseType licenseType)
        {
            _licenseType = licenseType;
            _referenceTime = default(DateTime);
        }

        /// <summary>
        /// Decodes the code (an invalid key with the stand-in), resets the licensed state and
        /// fixes the machine id. Returns Valid only for a valid key: never here.
        /// </summary>
        public virtual ReturnCode Initialize(string licenseCode)
        {
            _licenseCode = licenseCode ?? string.Empty;
            _licenseKey = new KeyStoneEx(_licenseCode);
            _licenseFlag = (StoneFlags)_licenseKey.Flags;
            _isLicensed = false;
            _deferred = false;
            _checkCount = 0;
            _referenceTime = default(DateTime);
            if (_machineID == null)
                _machineID = GetMachineID();
            _init = true;
            return _licenseKey.IsValid ? ReturnCode.Valid : ReturnCode.Invalid;
        }

        /// <summary>Initializes with the primary code stored in the database.</summary>
        public virtual ReturnCode Initialize()
        {
            _primaryLicenseCode = GetKeyStoneFromDatabase(true);
            return Initialize(_primaryLicenseCode);
        }

        public abstract string GetMachineID();

        public abstract string GetKeyStoneFromDatabase(bool bPrimary);

        public string GetKeyStoneFromDatabase()
        {
            return GetKeyStoneFromDatabase(true);
        }

        public abstract void WriteKeyStoneToDatabase(string KeyStone, bool bPrimary);

        public bool IsLicensed
        {
            get { return _isLicensed; }
        }

        public bool IsDemoLicense
        {
            get { return _licenseKey != null && _licenseKey.IsDemoLicense; }
        }

        /// <summary>Whether the key is a valid enterprise (full edition) key: never here.</summary>
        public bool IsEnterprise
        {
            get
            {
                return _licenseKey != null && _licenseKey.IsValid
                    && (_licenseKey.Flags & (int)KeyStoneEx.Flavor.FullEdition) != 0;
            }
        }

        /// <summary>
        /// True unless the key is a valid full key whose expiration (for receiving updates) is
        /// still ahead: always true here.
        /// </summary>
        public bool IsStale
        {
            get
            {
                return _licenseKey == null || !_licenseKey.IsValid || !_licenseKey.IsFullLicense
                    || _licenseKey.Expiration < DateTime.Today;
            }
        }

        public DateTime ExpirationDate
        {
            get { return _licenseKey != null ? _licenseKey.Expiration : DateTime.MinValue; }
        }

        /// <summary>
        /// Whether seats of this type are one shared site licence: only for a valid key with the
        /// SiteLicense flag, so never here.
        /// </summary>
        public bool IsSiteLicense(int licenseType)
        {
            return licenseType > 0 && _licenseKey != null && _licenseKey.IsValid
                && (_licenseFlag & StoneFlags.SiteLicense) != 0;
        }

        /// <summary>The engine's helpers, reachable by subclasses under their plain name.</summary>
        protected class KeyStoneHelper : ValviVik.CPPNativeProxy.KeyStoneHelper
        {
        }

        /// <summary>The Ascii85 encoder, reachable by subclasses under its plain name.</summary>
        protected class Ascii85 : ValviVik.CPPNativeProxy.Ascii85
        {
        }
    }
}
