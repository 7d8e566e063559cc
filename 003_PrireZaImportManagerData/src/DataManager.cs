/*
 * Supplies process-wide, lazily created data-access settings: the connection string from the
 * application configuration, the SQL Server initial catalog parsed from it, and an ObjectSpace
 * built from an embedded mapping resource. Each value is cached in a volatile static field and
 * built on first read under its own lock, checking the field before and after taking the lock so
 * concurrent first readers build it once. ObjectSpace and InitialCatalog both read
 * ConnectionString while they are being created.
 */
using System;
using System.Reflection;
using System.IO;
using WelsaZa;
using System.Configuration;
using Csla;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace PrireZa.ImportManager.Data
{
    public sealed class DataManager
    {
        #region | Data |

        private static volatile string _connectionString;
        private static volatile ObjectSpace _objectSpace;
        private static volatile string _initialCatalog;
        private const string MAPPING_FILE = "mapping.config";
        private const string CONNECTION_NAME = "PrireZa.ImportManager.Data.DataManager";
        /// <summary>
        /// One lock per cached value; building the ObjectSpace or the catalog acquires
        /// _connectionLock while its own lock is held.
        /// </summary>
        private static object _objectLock = new object();
        private static object _connectionLock = new object();
        private static object _catalogLock = new object();

        #endregion

        #region | Properties |

        /// <summary>
        /// Private, so the class cannot be instantiated and is used only through its static
        /// members.
        /// </summary>
        private DataManager()
        {
        }

                public static string ConnectionString
        {
            get
            {
                if (null == _connectionString)
                {
                    lock (_connectionLock)
                    {
                        // Second check inside the lock, because another thread may have set the
                        // field while this one waited. If GetDefaultConnectionString throws, the
                        // field stays null and the next read tries again.
                        if (null == _connectionString)
                            _connectionString = GetDefaultConnectionString();
                    }
                }

                return _connectionString;
            }
        }

                public static ObjectSpace ObjectSpace
        {
            get
            {
                if (null == _objectSpace)
                {
                    lock (_objectLock)
                    {
                        if (null == _objectSpace)
                            _objectSpace = GetDefaultInstance();
                    }
                }

                return _objectSpace;
            }
        }

                public static string InitialCatalog
        {
            get
            {
                if (null == _initialCatalog)
                {
                    lock (_catalogLock)
                    {
                        if (null == _initialCatalog)
                            _initialCatalog = GetInitialCatalog();
                    }
                }

                return _initialCatalog;
            }
        }

        #endregion

        #region | Methods |

        private static string GetInitialCatalog()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);
            return builder.InitialCatalog;
        }

        private static ObjectSpace GetDefaultInstance()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(DataManager));

            // This overload scopes the name by the type's namespace, so the resource looked up is
            // PrireZa.ImportManager.Data.mapping.config; the stream is disposed as soon as the
            // ObjectSpace constructor returns.
            using (Stream stream = assembly.GetManifestResourceStream(typeof(DataManager), MAPPING_FILE))
            {
                if (stream == null)
                {
                    string message = string.Format("Could not find the mapping file '{0}' as an Embedded Resource.  " +
                        "Please set the Build Action to Embedded Resource for file '{0}'.", MAPPING_FILE);

                    throw new Exception(message);
                }

                return new ObjectSpace(stream, ConnectionString, Provider.MsSql, 20, 5);
            }
        }

        private static string GetDefaultConnectionString()
        {
            // The entry is named after this class's full name; a missing entry throws here rather
            // than letting a null reach the callers.
            ConnectionStringSettings connectionStringSettings = ConfigurationManager.ConnectionStrings[CONNECTION_NAME];
            if ((connectionStringSettings == null))
            {
                string message = string.Format("Could not find the connection string '{0}' in the configuration file.  " +
                            "Please add an entry to connectionStrings section named '{0}'.", CONNECTION_NAME);

                throw new Exception(message);
            }

            return connectionStringSettings.ConnectionString;
        }

        #endregion
    }
}
