namespace WelsaZa
{
    /// <summary>
    /// The database providers the code names. Every one of them opens its connections through
    /// Npgsql on PostgreSQL (see ObjectSpace); the value is kept so that callers that branch on the
    /// provider (Oracle, Access, ...) still see the one they configured.
    /// </summary>
    public enum Provider
    {
        MsSql,
        MSSQL = MsSql,   // the same SQL Server provider, under the name other callers use
        SQLServer,
        SqlClient,
        BulkInsert,
        OleDb,
        Access,
        Oracle,
        OdbcOracle,
        OracleClient,
        OracleLegacy,
        OracleManaged,
        Odbc,
        Hana,
        SapHana,
        PostgreSql
    }
}
