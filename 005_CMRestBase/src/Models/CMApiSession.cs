using System;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;

namespace CMRestBase
{
    /// <summary>
    /// One signed-in device of the REST service: who, which device and application, crib and
    /// site, and its seat licence. ApiSessionManager keeps it in memory and serialized in a
    /// BINARYIMAGE row (MobileSessionInfo), so what cannot be serialized is rebuilt on reload.
    /// </summary>
    [Serializable]
    public class CMApiSession
    {
        public enum tokenTypes
        {
            Temporary,
            Permanent
        }

        [NonSerialized]
        private CMLicenseManager _licenseManager;
        [NonSerialized]
        private WxIdentity _wxId;
        [NonSerialized]
        private EMPLOYEE _employee;

        public CMApiSession(string deviceId, ContextHelper.ApplicationRoleType appType, DeviceRouting.DeviceTypes deviceType)
        {
            DeviceId = deviceId;
            AppType = appType;
            DeviceType = (int)deviceType;
            LastActivity = DateTime.Now;
            InitiateLicenseManager(deviceId);
        }

        public string DeviceId { get; set; }
        public ContextHelper.ApplicationRoleType AppType { get; set; }
        public int DeviceType { get; set; }
        public string AppId { get; set; }
        public int? Crib { get; set; }
        public string SiteId { get; set; }
        public string UserId { get; set; }
        public string Token { get; set; }
        public tokenTypes TokenType { get; set; }
        public DateTime LastActivity { get; set; }
        public int BinaryImageNo { get; set; }

        public WxIdentity WxId
        {
            get { return _wxId; }
            set { _wxId = value; }
        }

        /// <summary>The signed-in employee, read once per (re)loaded session.</summary>
        public EMPLOYEE Employee
        {
            get
            {
                if (_employee == null && !string.IsNullOrEmpty(UserId))
                {
                    _employee = EMPLOYEE.Get(UserId);
                }
                return _employee;
            }
            set { _employee = value; }
        }

        /// <summary>
        /// The application role the session's seat is taken under: the role of the signing-in
        /// application when it is one that takes a seat, else Remote (a mobile seat).
        /// </summary>
        public ContextHelper.ApplicationRoleType LicenseRole
        {
            get
            {
                switch (AppType)
                {
                    case ContextHelper.ApplicationRoleType.PrireZa:
                    case ContextHelper.ApplicationRoleType.Admin:
                    case ContextHelper.ApplicationRoleType.Remote:
                    case ContextHelper.ApplicationRoleType.CMServer:
                    case ContextHelper.ApplicationRoleType.CMVend:
                    case ContextHelper.ApplicationRoleType.CMRadio:
                    case ContextHelper.ApplicationRoleType.Web:
                        return AppType;
                    default:
                        return DeviceType == (int)DeviceRouting.DeviceTypes.VendingMachine
                            ? ContextHelper.ApplicationRoleType.CMVend
                            : ContextHelper.ApplicationRoleType.Remote;
                }
            }
        }

        /// <summary>
        /// Makes the licence manager of this device: a seat of the session's role, qualified by
        /// the device id so that each device holds its own seat.
        /// </summary>
        public void InitiateLicenseManager(string deviceId)
        {
            try
            {
                ContextHelper.ApplicationRole = LicenseRole;
                _licenseManager = new DeviceLicenseManager(deviceId);
                _licenseManager.Initialize();
            }
            catch (Exception e)
            {
                _licenseManager = null;
                StaticLogger<APILogger>.LogError("Licence manager for device {0} failed: {1}", deviceId, e.Message);
            }
        }

        /// <summary>
        /// Whether the device holds its seat (CMLicenseManager.CheckLicensing under the session's
        /// role). A refusal or a failing check is false.
        /// </summary>
        public bool CheckSessionLicensing()
        {
            try
            {
                if (_licenseManager == null)
                {
                    InitiateLicenseManager(DeviceId);
                }
                if (_licenseManager == null)
                {
                    return false;
                }
                ContextHelper.ApplicationRole = LicenseRole;
                lock (_licenseManager)
                {
                    return _licenseManager.CheckLicensing();
                }
            }
            catch (Exception e)
            {
                StaticLogger<APILogger>.LogError("Session licensing for device {0} failed: {1}", DeviceId, e.Message);
                return false;
            }
        }

        public void UpdateSessionActivity()
        {
            LastActivity = DateTime.Now;
        }

        /// <summary>Gives back the device's seat.</summary>
        public void UnregisterDevice()
        {
            if (_licenseManager != null)
            {
                _licenseManager.FailSafeReleaseCookie();
            }
        }
    }

    /// <summary>
    /// The seat of one API device: a CMLicenseManager whose machine id is this server's name
    /// qualified by the device id.
    /// </summary>
    internal class DeviceLicenseManager : CMLicenseManager
    {
        public DeviceLicenseManager(string deviceId)
        {
            MachineQualifier = deviceId ?? string.Empty;
        }

        public override string GetMachineID()
        {
            return Environment.MachineName + "-" + _machineQualifier;
        }
    }

    /// <summary>A stored session image picked for deletion, and why.</summary>
    public class BinarySessionInfo
    {
        public BinarySessionInfo(CMApiSession session, int binaryImageNo, string reason)
        {
            BinaryImageNo = binaryImageNo;
            Reason = reason;
            if (session != null)
            {
                DeviceId = session.DeviceId;
                Crib = session.Crib;
                LastActivity = session.LastActivity;
            }
        }

        public int BinaryImageNo { get; private set; }
        public string DeviceId { get; private set; }
        public int? Crib { get; private set; }
        public DateTime LastActivity { get; private set; }
        public string Reason { get; private set; }
    }
}
