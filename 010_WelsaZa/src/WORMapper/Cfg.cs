using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using WelsaZa;

namespace Csla.WORMapper
{
    /// <summary>
    /// Configuration of the mapper: which ObjectSpace (mapping + connection string) serves a
    /// database key. The connection string of key K is the connectionStrings entry named K in the
    /// application's config file. The mapping of K is every embedded resource named
    /// "mapping.config" in the assemblies registered for K (RegisterMappingAssembly); an entity
    /// type's own assembly is registered for its key the first time the type is used.
    /// </summary>
    public static class Cfg
    {
        public const string DefaultDatabaseKey = "Base";
        public const string MappingResourceName = "mapping.config";

        private static readonly object _lock = new object();
        private static readonly Dictionary<string, ObjectSpace> _spaces = new Dictionary<string, ObjectSpace>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, List<Assembly>> _assemblies = new Dictionary<string, List<Assembly>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, string> _connectionStrings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<Type, string> _typeKeys = new Dictionary<Type, string>();

        /// <summary>Arguments of OnDeleteObject: the object that was deleted.</summary>
        public class ObjectDeletedEventArgs : EventArgs
        {
            public ObjectDeletedEventArgs(Util.IPrimaryKey businessObject, TransactionContext context)
            {
                BusinessObject = businessObject;
                Context = context;
            }

            public Util.IPrimaryKey BusinessObject { get; private set; }
            public TransactionContext Context { get; private set; }
        }

        /// <summary>Raised after an object's row was deleted, inside the deleting transaction.</summary>
        public static event EventHandler<ObjectDeletedEventArgs> OnDeleteObject;

        internal static void RaiseDeleted(Util.IPrimaryKey obj, TransactionContext context)
        {
            EventHandler<ObjectDeletedEventArgs> h = OnDeleteObject;
            if (h != null) h(obj, new ObjectDeletedEventArgs(obj, context));
        }

        /// <summary>Prepares the mapper (nothing more is needed: the data portal runs locally).</summary>
        public static void InitDataPortal()
        {
        }

        /// <summary>Adds an assembly whose embedded mapping.config describes entities of databaseKey.</summary>
        public static void RegisterMappingAssembly(string databaseKey, Assembly assembly)
        {
            if (assembly == null) return;
            if (string.IsNullOrEmpty(databaseKey)) databaseKey = DefaultDatabaseKey;
            lock (_lock)
            {
                List<Assembly> list;
                if (!_assemblies.TryGetValue(databaseKey, out list))
                {
                    list = new List<Assembly>();
                    _assemblies[databaseKey] = list;
                }
                if (list.Contains(assembly)) return;
                list.Add(assembly);
                ObjectSpace os;
                if (_spaces.TryGetValue(databaseKey, out os))
                    LoadAssemblyMapping(os, assembly);
            }
        }

        /// <summary>
        /// Registers for databaseKey every loaded assembly that embeds a mapping.config and is
        /// not registered for any key yet (used before a lookup by table name, so the mapping
        /// is complete even when no entity type has been used so far).
        /// </summary>
        public static void RegisterLoadedMappingAssemblies(string databaseKey)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                bool known = false;
                lock (_lock)
                {
                    foreach (List<Assembly> list in _assemblies.Values)
                        if (list.Contains(a)) { known = true; break; }
                }
                if (known) continue;
                string name;
                try { name = ResolveResourceName(a, MappingResourceName); }
                catch (Exception) { name = null; }
                if (name != null) RegisterMappingAssembly(databaseKey, a);
            }
        }

        /// <summary>Sets the connection string of a database key (instead of the config file's).</summary>
        public static void SetConnectionString(string databaseKey, string connectionString)
        {
            lock (_lock)
            {
                _connectionStrings[databaseKey] = connectionString;
                _spaces.Remove(databaseKey);
            }
        }

        public static string GetConnectionString(string databaseKey)
        {
            if (string.IsNullOrEmpty(databaseKey)) databaseKey = DefaultDatabaseKey;
            lock (_lock)
            {
                string s;
                if (_connectionStrings.TryGetValue(databaseKey, out s)) return s;
            }
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[databaseKey];
            if (cs == null && !string.Equals(databaseKey, DefaultDatabaseKey, StringComparison.OrdinalIgnoreCase))
                cs = ConfigurationManager.ConnectionStrings[DefaultDatabaseKey];
            if (cs == null)
                throw new ConfigurationErrorsException(string.Format(
                    "No connection string for database key '{0}': add it to the connectionStrings section.", databaseKey));
            return cs.ConnectionString;
        }

        /// <summary>The ObjectSpace of a database key, built on first use.</summary>
        public static ObjectSpace GetObjectSpace(string databaseKey)
        {
            if (string.IsNullOrEmpty(databaseKey)) databaseKey = DefaultDatabaseKey;
            lock (_lock)
            {
                ObjectSpace os;
                if (_spaces.TryGetValue(databaseKey, out os)) return os;
                os = new ObjectSpace((XmlDocument)null, GetConnectionString(databaseKey), GetProviderSetting(databaseKey));
                List<Assembly> list;
                if (_assemblies.TryGetValue(databaseKey, out list))
                    foreach (Assembly a in list) LoadAssemblyMapping(os, a);
                _spaces[databaseKey] = os;
                return os;
            }
        }

        private static Provider GetProviderSetting(string databaseKey)
        {
            string s = ConfigurationManager.AppSettings["DatabaseProvider." + databaseKey] ?? ConfigurationManager.AppSettings["DatabaseProvider"];
            Provider p;
            if (!string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out p)) return p;
            return Provider.MsSql;
        }

        private static void LoadAssemblyMapping(ObjectSpace os, Assembly a)
        {
            string name = ResolveResourceName(a, MappingResourceName);
            if (name == null) return;
            using (Stream s = a.GetManifestResourceStream(name))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(s);
                WelsaZa.Internals.Mappings.LoadExtraMappings(os, doc);
            }
        }

        /// <summary>
        /// The full manifest resource name in assembly a that ends with resourceName (exact name
        /// first, then "&lt;anything&gt;.resourceName"), or null when there is none.
        /// </summary>
        public static string ResolveResourceName(Assembly a, string resourceName)
        {
            if (a == null || string.IsNullOrEmpty(resourceName)) return null;
            string[] names = a.GetManifestResourceNames();
            foreach (string n in names)
                if (string.Equals(n, resourceName, StringComparison.OrdinalIgnoreCase)) return n;
            foreach (string n in names)
                if (n.EndsWith("." + resourceName, StringComparison.OrdinalIgnoreCase)) return n;
            return null;
        }

        /// <summary>Sets the database key of an entity type.</summary>
        public static void SetDatabaseKey(Type entityType, string databaseKey)
        {
            lock (_lock) _typeKeys[entityType] = databaseKey;
        }

        /// <summary>
        /// The database key of an entity type: the one set for it, else the first key whose
        /// mapping knows the type, else "Base".
        /// </summary>
        public static string GetDatabaseKey(Type entityType)
        {
            lock (_lock)
            {
                string key;
                if (entityType != null && _typeKeys.TryGetValue(entityType, out key)) return key;
                foreach (KeyValuePair<string, ObjectSpace> kv in _spaces)
                    if (kv.Value.Mappings.Find(entityType) != null) return kv.Key;
                foreach (KeyValuePair<string, List<Assembly>> kv in _assemblies)
                    if (entityType != null && kv.Value.Contains(entityType.Assembly)) return kv.Key;
            }
            return DefaultDatabaseKey;
        }

        /// <summary>
        /// The entity map of a type in its database's ObjectSpace; the type's own assembly is
        /// registered for that key first, so its mapping.config loads without further set-up.
        /// </summary>
        public static EntityMap GetEntityMap(Type entityType, string databaseKey)
        {
            if (string.IsNullOrEmpty(databaseKey)) databaseKey = GetDatabaseKey(entityType);
            RegisterMappingAssembly(databaseKey, entityType.Assembly);
            return GetObjectSpace(databaseKey).GetEntityMap(entityType);
        }

        /// <summary>
        /// Guards code that must run where the database is. The data portal here always runs
        /// locally, so only a configured remote portal (CslaDataPortalProxy) makes this throw.
        /// </summary>
        public static void NotAllowedOnClient()
        {
            string proxy = ConfigurationManager.AppSettings["CslaDataPortalProxy"];
            if (!string.IsNullOrEmpty(proxy) && proxy.IndexOf("Local", StringComparison.OrdinalIgnoreCase) < 0
                && Csla.ApplicationContext.ExecutionLocation == Csla.ApplicationContext.ExecutionLocations.Client)
                throw new InvalidOperationException("This operation is not allowed on the client.");
        }

        public static ConnectionDescriptor GetConnectionDescriptor(string databaseKey)
        {
            return new ConnectionDescriptor(string.IsNullOrEmpty(databaseKey) ? DefaultDatabaseKey : databaseKey);
        }

        public static string GetDatabaseName(string databaseKey)
        {
            return GetObjectSpace(databaseKey).DatabaseName;
        }

        public static string DatabaseServerName(string databaseKey)
        {
            return GetObjectSpace(databaseKey).ServerName;
        }

        /// <summary>The server's version text (SELECT version()).</summary>
        public static string SQLDatabaseVersion(string databaseKey)
        {
            object o = new TransactionContext(databaseKey).ExecuteScalar("SELECT version()");
            return o == null ? string.Empty : o.ToString();
        }

        /// <summary>Whether the database takes part in replication: never here.</summary>
        public static bool IsReplicable(string databaseKey)
        {
            return false;
        }
    }
}
