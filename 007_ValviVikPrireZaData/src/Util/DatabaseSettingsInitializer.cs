using System;

using Csla.WORMapper;
using Csla.WORMapper.Util;


namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Which schema (database key) a table belongs to. All tables of this data layer live in the
    /// Base schema.
    /// </summary>
    public static class DatabaseSettingsInitializer
    {
        public static bool GetSchemaCategory(string tableName, out SchemaCategory schemaCategory)
        {
            schemaCategory = SchemaCategory.Base;
            return !string.IsNullOrEmpty(tableName);
        }

        public static bool InSameSchema(SchemaCategory a, SchemaCategory b)
        {
            return a == b;
        }
    }
}
