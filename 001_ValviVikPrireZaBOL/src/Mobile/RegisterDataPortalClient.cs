using System;
using Csla;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.WxUser;

namespace ValviVik.PrireZa.BOL.Mobile
{
    /// <summary>
    /// Registers a device (a mobile client or a vending machine) with the server: the employee
    /// signing it in must exist, give his password (unless the sign-in is integrated) and hold
    /// the permissions every device needs; the device gets its routing row ("RDC:" + device id)
    /// and the client token that XmlDataObject.GenerateSessionKey checks. A refused registration
    /// leaves ClientToken empty and says why in Message.
    /// </summary>
    [Serializable]
    public class RegisterDataPortalClient : BusinessBase<RegisterDataPortalClient>
    {
        /// <summary>
        /// Permissions ("Group:Function" names, ',' any of them, '+' all of them) the employee
        /// registering a device must hold; none when empty.
        /// </summary>
        public static string RequiredPermissions { get; set; }

        /// <summary>
        /// When set, only a device that already has a routing row may register.
        /// </summary>
        public static bool ValidateDeviceID { get; set; }

        private bool _integratedSecurity;
        private string _clientAddress;
        private string _employeeID;
        private string _employeePassword;
        private string _clientToken;
        private string _message;
        private int _applicationRole;

        public bool IntegratedSecurity
        {
            get { return _integratedSecurity; }
            set { _integratedSecurity = value; MarkDirty(); }
        }

        /// <summary>The device id.</summary>
        public string ClientAddress
        {
            get { return _clientAddress; }
            set { _clientAddress = value; MarkDirty(); }
        }

        public string EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; MarkDirty(); }
        }

        public string EmployeePassword
        {
            get { return _employeePassword; }
            set { _employeePassword = value; MarkDirty(); }
        }

        /// <summary>Token of the registered device; empty when the registration was refused.</summary>
        public string ClientToken
        {
            get { return _clientToken; }
        }

        /// <summary>Why the registration was refused.</summary>
        public string Message
        {
            get { return _message; }
        }

        protected override object GetIdValue()
        {
            return _clientAddress;
        }

        private RegisterDataPortalClient()
        {
        }

        [RunLocal]
        public static RegisterDataPortalClient Create()
        {
            return DataPortal.Create<RegisterDataPortalClient>();
        }

        [RunLocal]
        protected override void DataPortal_Create()
        {
            MarkNew();
        }

        protected override void DataPortal_Insert()
        {
            // the application the device signs in as (set in the client context by RegisterDevice)
            object appId = Csla.ApplicationContext.ClientContext["APPID"];
            _applicationRole = appId != null ? Convert.ToInt32(appId) : (int)ContextHelper.ApplicationRole;
            _clientToken = string.Empty;
            _message = Register();
            MarkOld();
        }

        protected override void DataPortal_Update()
        {
            DataPortal_Insert();
        }

        /// <summary>
        /// Checks the employee and the device and registers the device. Returns null when
        /// registered, else the reason of the refusal.
        /// </summary>
        private string Register()
        {
            if (string.IsNullOrEmpty(_clientAddress))
                return "No device id given";
            if (string.IsNullOrEmpty(_employeeID))
                return "No employee given";

            EMPLOYEE emp = EMPLOYEE.Get(_employeeID);
            if (emp == null)
                return string.Format("Employee {0} does not exist", _employeeID);

            if (!_integratedSecurity &&
                !new PasswordManager().ValidatePassword(_employeeID, _employeePassword ?? string.Empty, emp.EmployeePassword))
                return string.Format("Invalid password for employee {0}", _employeeID);

            if (!string.IsNullOrEmpty(RequiredPermissions) &&
                !SecurityManager.Global.UserHasPermissions(emp, RequiredPermissions, ContextHelper.CurrentCrib))
                return string.Format("Employee {0} does not have the permissions to register a device", _employeeID);

            string key = string.Format("RDC:{0}", _clientAddress);
            DeviceRouting dr = Csla.WORMapper.WORMapperBusinessBase<DeviceRouting>.Get(key);
            if (dr == null)
            {
                if (ValidateDeviceID)
                    return string.Format("Device {0} is not registered", _clientAddress);
                dr = Csla.WORMapper.WORMapperBusinessBase<DeviceRouting>.Create();
                dr.DeviceRoutingKey = key;
                dr.DeviceId = _clientAddress;
            }
            else if (dr.DeviceInactive.GetValueOrDefault(false))
            {
                return string.Format("Device {0} is inactive", _clientAddress);
            }
            dr.EmployeeId = _employeeID;
            dr.Save();

            // the token XmlDataObject.GenerateSessionKey accepts for this device and application
            _clientToken = "0" + Encryption.HashAsciiString(_clientAddress.ToUpperInvariant() + "/" + _applicationRole.ToString());
            return null;
        }
    }
}
