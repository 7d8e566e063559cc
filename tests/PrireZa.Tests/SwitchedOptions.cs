using System;
using System.Linq;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace PrireZa.Tests
{
    /// <summary>
    /// Options switched on for the length of a test. The settings are the whole database's, which
    /// other test assemblies share: their rows are put back as they were, whatever the test does.
    /// </summary>
    public static class SwitchedOptions
    {
        /// <summary>Runs body with the "Options" keys on, then restores their rows and drops the cache.</summary>
        public static void Run(Action body, params string[] keys)
        {
            GlobalSetting[] before = keys.Select(k => GlobalSetting.GetFirst("SECTIONNAME={0} AND KEYNAME={1}", "GLOBALSETTINGNO", "Options", k)).ToArray();
            try
            {
                foreach (string key in keys)
                    GlobalSettingsCache.Write("Options", key, true);
                GlobalSettingsCache.Reset();
                body();
            }
            finally
            {
                for (int i = 0; i < keys.Length; i++)
                {
                    if (before[i] == null)
                        GlobalSetting.DeleteAllDirect("SECTIONNAME={0} AND KEYNAME={1}", "Options", keys[i]);
                    else
                        GlobalSettingsCache.Write("Options", keys[i], before[i].KeyValue);
                }
                GlobalSettingsCache.Reset();
            }
        }
    }
}
