// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy.KeyStoneHelper): helpers of the
// native licence engine. The engine and its hardware key are not here: no code is a licence
// controller, no code validates, there is no hardware id, and the guard that seals LICENSE rows
// cannot be computed (it throws), so no LICENSE row ever passes CMLicenseManager.IsLicenseValid.
using System;
using System.IO;
using System.Text;
using ValviVik.CPPNativeProxy.CommonExceptionHandling;

namespace ValviVik.CPPNativeProxy
{
    /// <summary>
    /// Static helpers. Not static itself so that LicenseManagerBase can expose it to its
    /// subclasses under the same name.
    /// </summary>
    public class KeyStoneHelper
    {
        protected KeyStoneHelper()
        {
        }

        /// <summary>Greater than 0 when the code belongs to a licence controller: never.</summary>
        public static int IsLicenseController(string licenseCode)
        {
            return 0;
        }

        /// <summary>Whether the code was issued for the hardware id: never.</summary>
        public static bool ValidateKeyStone(string hardwareId, string licenseCode)
        {
            return false;
        }

        /// <summary>The hardware id value of this machine; 0 when no hardware key is attached.</summary>
        public static uint GetRandyIDValue()
        {
            return 0;
        }

        /// <summary>Hardware id as text; empty for 0 (none).</summary>
        public static string FormatHardwareID(uint hardwareIdValue)
        {
            if (hardwareIdValue == 0)
                return string.Empty;
            return hardwareIdValue.ToString("X8");
        }

        /// <summary>This workstation's hardware id as text (empty: none attached).</summary>
        public static string GetSerialNumber()
        {
            return FormatHardwareID(GetRandyIDValue());
        }

        /// <summary>When this build of the engine was made: the stand-in assembly's file time.</summary>
        public static DateTime GetMakeDate()
        {
            string path = typeof(KeyStoneHelper).Assembly.Location;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
                return File.GetLastWriteTime(path);
            return DateTime.MinValue;
        }

        /// <summary>
        /// The seal over a LICENSE row. Only the native engine can compute it, so the stand-in
        /// refuses: it throws, and no row is ever taken as valid.
        /// </summary>
        public static int GetKeyGuard(int id, string machineID, string serverName, DateTime expiration,
            DateTime checkInTime, int licenseType, int remainingTime, int licenseFlag)
        {
            throw new NativeProxyException("No licence engine: a licence record cannot be sealed or verified.");
        }

        /// <summary>
        /// The registration token of a client (machine, hardware id, application role): a plain
        /// FNV-1a hash of the three, used as a cache key. Grants nothing.
        /// </summary>
        public static int GetToken(string machineID, string hardwareID, int applicationRole)
        {
            string s = (machineID ?? string.Empty) + "\u0001" + (hardwareID ?? string.Empty) + "\u0001" + applicationRole.ToString();
            unchecked
            {
                uint h = 2166136261;
                foreach (byte b in Encoding.UTF8.GetBytes(s))
                {
                    h ^= b;
                    h *= 16777619;
                }
                return (int)h;
            }
        }
    }
}
