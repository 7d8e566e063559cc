using System;

namespace ValviVik.PrireZa.Data
{
    public partial class DeviceRouting
    {
        /// <summary>
        /// Kinds of registered devices (DEVICEROUTING.DEVICETYPE).
        /// </summary>
        public enum DeviceTypes
        {
            WorkStation = 0,
            ScanGun = 1,
            VendingMachine = 2,
            Mobile = 3
        }

        /// <summary>The routing key of a device: "RDC:" and its id.</summary>
        public static string MakeKey(string deviceId)
        {
            return "RDC:" + deviceId;
        }

        /// <summary>
        /// The number of active registered devices of that type.
        /// </summary>
        public static int GetRegisteredDeviceCount(DeviceTypes type)
        {
            return Count("DEVICETYPE={0} AND (DEVICEINACTIVE IS NULL OR DEVICEINACTIVE = FALSE)", (int)type);
        }
    }
}
