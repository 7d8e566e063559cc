using System;
using Npgsql;
using WelsaZa;

namespace Csla.WORMapper
{
    /// <summary>The connection facts of a database key (server, database, log-on) and its kind.</summary>
    [Serializable]
    public class ConnectionDescriptor
    {
        public enum DescriptorTypeEnum
        {
            EnumSqlServerType,
            EnumAccessType,
            EnumOracleType
        }

        public ConnectionDescriptor(string databaseKey)
        {
            ObjectSpace os = Cfg.GetObjectSpace(databaseKey);
            NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder(ObjectSpace.ToNpgsql(os.ConnectionString));
            DatabaseKey = databaseKey;
            ServerName = b.Host;
            DatabaseName = b.Database;
            UserName = b.Username;
            Password = b.Password;
            UseIntegratedSecurity = b.IntegratedSecurity;
            DatabaseProvider p = new DatabaseProvider(os.Provider);
            DescriptorType = p.IsOracleProvider ? DescriptorTypeEnum.EnumOracleType
                : p.IsAccessProvider ? DescriptorTypeEnum.EnumAccessType
                : DescriptorTypeEnum.EnumSqlServerType;
        }

        public string DatabaseKey { get; private set; }
        public string ServerName { get; private set; }
        public string DatabaseName { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public bool UseIntegratedSecurity { get; private set; }
        public DescriptorTypeEnum DescriptorType { get; private set; }
    }
}
