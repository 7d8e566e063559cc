using System;

namespace ValviVik.PrireZa.Util.DataHelper
{
    /// <summary>
    /// Entity and key lookups by table name in the Base database (the mapper's
    /// Csla.WORMapper.DataHelper.Global).
    /// </summary>
    public static class Global
    {
        /// <summary>The entity class mapped to the table; null when none is.</summary>
        public static Type GetEntityType(string table)
        {
            return Csla.WORMapper.DataHelper.Global.GetEntityType(table);
        }

        /// <summary>The key column of the table's entity.</summary>
        public static string GetPrimaryKey(string table)
        {
            return Csla.WORMapper.DataHelper.Global.GetPrimaryKey(table);
        }
    }
}
