/*
 * Stores and reads four licence strings as settings of one section through GlobalSettingsCache.
 * Each public method pair names one fixed key, and the primary and secondary key stones share one
 * pair chosen by bPrimary.
 */
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Reads and writes the licence strings (key stones) kept in the installation's settings
    /// (GLOBALSETTINGS, section "String"). It only stores them; whether a licence is good is the
    /// licence managers' business.
    /// </summary>
    public static class StoneHelper
    {
        private const string Section = "String";
        private const string PrimaryKey = "Copper_KeyStone";
        private const string SecondaryKey = "Copper_KeyStone2";
        private const string MobileViewKey = "MobileView_KeyStone";
        private const string MobileServiceKey = "MobileService_KeyStone";

        public static string GetKeyStoneFromDatabase(bool bPrimary)
        {
            // bPrimary true reads Copper_KeyStone and false reads Copper_KeyStone2. The write
            // below picks the same way, so a stone written with one flag is read back with the
            // same flag.
            return Read(bPrimary ? PrimaryKey : SecondaryKey);
        }

        public static void WriteKeyStoneToDatabase(string keyStone, bool bPrimary)
        {
            // A null keyStone is written as an empty string, never as null.
            GlobalSettingsCache.Write(Section, bPrimary ? PrimaryKey : SecondaryKey, keyStone ?? string.Empty);
        }

        public static string GetMobileViewLicenseFromDatabase()
        {
            return Read(MobileViewKey);
        }

        public static void WriteMobileViewLicenseToDatabase(string keyStone)
        {
            GlobalSettingsCache.Write(Section, MobileViewKey, keyStone ?? string.Empty);
        }

        public static string GetMobileServiceLicenseFromDatabase()
        {
            return Read(MobileServiceKey);
        }

        public static void WriteMobileServiceLicenseToDatabase(string keyStone)
        {
            GlobalSettingsCache.Write(Section, MobileServiceKey, keyStone ?? string.Empty);
        }

        private static string Read(string key)
        {
            // Every getter reads through here, always from the one Section.
            return GlobalSettingsCache.Get(Section, key, string.Empty);
        }
    }
}
