// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy.KeyStoneEx): a licence key
// ("key stone") as decoded by the native licence engine. The engine is not here, so no code is
// ever verified: every key is invalid, neither full nor demo, carries no seats, no flags and an
// expiry in the past. Nothing here makes or accepts a key.
using System;

namespace ValviVik.CPPNativeProxy
{
    [Serializable]
    public class KeyStoneEx
    {
        /// <summary>Seat kinds a key may grant (several names for the same seat).</summary>
        public enum ApplicationType
        {
            Copper = 0,
            PrireZa = 1,
            CM = PrireZa,
            DCM = PrireZa,
            Admin = 2,
            ADMIN = Admin,
            DAS = Admin,
            Remote = 3,
            REMOTE = Remote,
            DCM_RISS = Remote,
            CMVend = 4,
            TT = CMVend,
            ART = 5,
        }

        /// <summary>Edition bits of Flags.</summary>
        [Flags]
        public enum Flavor
        {
            None = 0,
            FullEdition = 0x1,
        }

        private readonly string _code;
        private readonly string _hardwareId;

        public KeyStoneEx(string code)
            : this(code, null)
        {
        }

        public KeyStoneEx(string code, string hardwareId)
        {
            _code = code ?? string.Empty;
            _hardwareId = hardwareId ?? string.Empty;
        }

        /// <summary>No key verifies without the native engine.</summary>
        public bool IsValid { get { return false; } }

        public bool IsFullLicense { get { return false; } }

        public bool IsDemoLicense { get { return false; } }

        /// <summary>Always in the past.</summary>
        public DateTime Expiration { get { return DateTime.MinValue; } }

        /// <summary>Demo key serial; 0 = none.</summary>
        public int Guard { get { return 0; } }

        public int Profiles { get { return 0; } }

        /// <summary>Web seats granted.</summary>
        public int Web { get { return 0; } }

        public int Flags { get { return 0; } }

        public bool IsPM { get { return false; } }

        public bool IsLimited { get { return false; } }

        public int GetLicenseCount(ApplicationType type)
        {
            return 0;
        }

        /// <summary>
        /// The code as entered, in upper case groups of five separated by '-', for display.
        /// </summary>
        public string GetFormattedCode()
        {
            var sb = new System.Text.StringBuilder();
            int n = 0;
            foreach (char c in _code)
            {
                if (char.IsWhiteSpace(c) || c == '-')
                    continue;
                if (n > 0 && n % 5 == 0)
                    sb.Append('-');
                sb.Append(char.ToUpperInvariant(c));
                n++;
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return GetFormattedCode();
        }
    }
}
