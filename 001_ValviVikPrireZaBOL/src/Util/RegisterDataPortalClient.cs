using System;
using System.Linq;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Registers a client (a device, ClientAddress) of the data portal for an employee: the
    /// employee must exist, may sign in (password checked unless IntegratedSecurity) and must
    /// hold one of the RequiredPermissions. On success the client is entered in the licence
    /// cache and its token is given back (ClientToken); on failure ClientToken stays empty and
    /// Message says why.
    /// </summary>
    [Serializable]
    public class RegisterDataPortalClient : TransactionableObject<RegisterDataPortalClient>
    {
        private string _clientAddress = string.Empty;
        private string _employeeID = string.Empty;
        private string _employeePassword = string.Empty;
        private bool _integratedSecurity;
        private string _clientToken;
        private string _message;

        protected RegisterDataPortalClient()
        {
        }

        /// <summary>Permissions of which the employee must hold one ("Group:Function,..."); none when empty.</summary>
        public static string RequiredPermissions { get; set; }

        /// <summary>Whether a client must name its device (ClientAddress) to register.</summary>
        public static bool ValidateDeviceID { get; set; } = true;

        public string ClientAddress
        {
            get { return _clientAddress; }
            set { _clientAddress = value ?? string.Empty; PropertyHasChanged("ClientAddress"); }
        }

        public string EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value ?? string.Empty; PropertyHasChanged("EmployeeID"); }
        }

        public string EmployeePassword
        {
            get { return _employeePassword; }
            set { _employeePassword = value ?? string.Empty; PropertyHasChanged("EmployeePassword"); }
        }

        /// <summary>The employee was authenticated by the operating system: no password is checked.</summary>
        public bool IntegratedSecurity
        {
            get { return _integratedSecurity; }
            set { _integratedSecurity = value; PropertyHasChanged("IntegratedSecurity"); }
        }

        public string ClientToken
        {
            get { return _clientToken; }
        }

        public string Message
        {
            get { return _message; }
        }

        public override void Update(TransactionContext context)
        {
            _clientToken = null;
            _message = null;

            if (ValidateDeviceID && string.IsNullOrEmpty(_clientAddress))
            {
                _message = "A device id is required to register.";
                return;
            }

            EMPLOYEE emp = string.IsNullOrEmpty(_employeeID) ? null : EMPLOYEE.Get(_employeeID);
            WxCredential credential = _integratedSecurity ? WxCredential.Create(emp, false) : WxCredential.Create(_employeeID, _employeePassword);
            if (!credential.IsValid)
            {
                _message = string.Join(Environment.NewLine, credential.BrokenRulesCollection.Select(r => r.Description).ToArray());
                return;
            }

            if (!string.IsNullOrEmpty(RequiredPermissions) && !SecurityManager.Global.UserHasPermissions(emp, RequiredPermissions, ContextHelper.CurrentCrib))
            {
                _message = string.Format("Employee {0} holds none of the permissions {1}.", emp.Id, RequiredPermissions);
                return;
            }

            _clientToken = LicenseCache.Register(_clientAddress, _clientAddress, ContextHelper.Flags).ToString();
            Csla.ApplicationContext.ClientContext[LicenseCache.TOKEN_NAME] = int.Parse(_clientToken);
        }
    }
}
