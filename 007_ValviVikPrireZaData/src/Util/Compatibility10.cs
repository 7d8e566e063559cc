/*
 * Decides whether the Base schema runs in version-10 compatibility mode and, if so, loads extra
 * object mappings from XML resources embedded in this assembly. Compatibility needs the
 * Enable10Compatibility app setting not to be "false" and the Base database to contain an
 * EmployeeSite table. The setting and the result are each cached in a static nullable field.
 * Callers get the result through a data portal command, and CheckCompatibility10 loads the
 * mappings and marks the cache true.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using WelsaZa.Internals;

namespace ValviVik.PrireZa.Data.Util
{
    [DatabaseReset("CheckCompatibility10", "Base", ResetPriority.Finance)]
    static class Compatibility10
    {
        private static bool? _bEnable10Compatibility = null;
        private static bool? _IsVersion10Compatible;

        public static bool GetIsVersion10Compatible()
        {
            return CompatibilityCheckCommand.Execute();
        }

        static bool IsVersion10Compatible
        {
            get
            {
                Cfg.NotAllowedOnClient();
                if (!_IsVersion10Compatible.HasValue)
                {
                    // Checked once, then cached for the process lifetime.
                    _IsVersion10Compatible = IsCompatibility10();
                }
                return _IsVersion10Compatible.Value;
            }
        }

        internal static bool Enable10Compatibility
        {
            get
            {
                if (!_bEnable10Compatibility.HasValue)
                {
                    string setOption = System.Configuration.ConfigurationManager.AppSettings["Enable10Compatibility"];
                    // Only the text "false", in any case, disables the mode. A missing setting
                    // (null) or "yes" enables it, while "FALSE" disables it.
                    _bEnable10Compatibility = !(false.ToString().Equals(setOption, StringComparison.InvariantCultureIgnoreCase));
                }
                return _bEnable10Compatibility.Value;
            }
        }

        internal static void CheckCompatibility10(string databaseKey)
        {
            TransactionContext ctx = TransactionContext.GetTransactionContext(SchemaCategory.Base.ToString());
            if (IsCompatibility10())
            {
                LoadExtraMappings(ctx);
            }
        }

        static void LoadExtraMappings(TransactionContext context)
        {
            LoadExtraMappings(context, "mapping_10.config");
            // Set straight to true, because mappings were loaded only after IsCompatibility10
            // passed.
            _IsVersion10Compatible = true;
            // The mapping_ex resource is loaded second, and only when DataDictionary has a
            // LookupTable field.
            if (DataHelper.IsExistentField(context, "DataDictionary", "LookupTable"))
                LoadExtraMappings(context, "mapping_ex.config");
        }

        static bool IsCompatibility10()
        {
            bool bResult = false;
            TransactionContext ctx = TransactionContext.GetTransactionContext(SchemaCategory.Base.ToString());
            if (Enable10Compatibility)
            {
                if (DataHelper.IsExistentTable(ctx, "EmployeeSite"))
                    bResult = true;
            }
            return bResult;
        }

        static void LoadExtraMappings(TransactionContext context, string resourceName)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            using (Stream s = a.GetManifestResourceStream(Cfg.ResolveResourceName(a, resourceName)))
            {
                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.Load(s);
                    Mappings.LoadExtraMappings(context.ObjectSpace, doc);
                }
                finally
                {
                    if (s != null) s.Close();
                }
            }
        }

        [Serializable]
        class CompatibilityCheckCommand : Command<bool, CompatibilityCheckCommand>
        {
            protected override void DataPortal_Execute()
            {
                // Runs wherever the data portal executes the command, so the cached property is
                // read on that side.
                _result = IsVersion10Compatible;
            }
        }
    }
}
