using System.Collections.Generic;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.ParameterManager
{
    /// <summary>The custom (UDF) fields of the tables, as the application's field manager holds them.</summary>
    public static class CustomFieldManager
    {
        /// <summary>The custom fields of the table, in column order.</summary>
        public static IList<DataDictionary> GetFieldList(string tableName)
        {
            return ContextHelper.CustomFieldManager.GetFieldList(tableName);
        }
    }
}
