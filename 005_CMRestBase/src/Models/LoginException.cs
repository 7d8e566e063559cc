using System;

namespace CMRestBase
{
    /// <summary>A sign-in that is refused (unknown user, wrong password, no permission, no licence).</summary>
    [Serializable]
    public class LoginException : Exception
    {
        public LoginException(string message)
            : base(message)
        {
        }
    }

    /// <summary>Device kinds the service tells apart beside DeviceRouting.DeviceTypes.</summary>
    public static class PrireZaDeviceType
    {
        /// <summary>An ATR (automated tool room) cabinet signed in as a vending machine.</summary>
        public const int ATR = (int)ValviVik.PrireZa.Data.DeviceRouting.DeviceTypes.VendingMachine;
    }

    /// <summary>The sign-in request of a device.</summary>
    public class Auth
    {
        public string id { get; set; }
        public string password { get; set; }
        public string deviceid { get; set; }
        public string appid { get; set; }
        public string siteid { get; set; }
        public int? crib { get; set; }
        /// <summary>The application role (ContextHelper.ApplicationRoleType) the device signs in as.</summary>
        public int applicationrole { get; set; }
    }
}
