using System;
using System.Collections.Generic;
using System.Linq;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL
{
    /// <summary>
    /// The custom (user-defined) fields of the tables, as the DATADICTIONARY rows describe them
    /// (BASETABLE, COLUMNNAME, DATATYPE, DATASRCTABLE ...), read once and kept until reloaded.
    /// One instance serves the process (ContextHelper.CustomFieldManager).
    /// </summary>
    public class CustomFieldManager
    {
        private readonly object _lock = new object();
        private List<DataDictionary> _fields;

        public CustomFieldManager()
        {
        }

        /// <summary>Reads the custom fields again from the database of that key.</summary>
        public void ReloadCustomFields(string databaseKey)
        {
            List<DataDictionary> fields = new List<DataDictionary>();
            foreach (DataDictionary dd in WORMapperBusinessBase<DataDictionary>.GetList(string.Empty, "BASETABLE,COLUMNNAME"))
            {
                fields.Add(dd);
            }
            lock (_lock)
            {
                _fields = fields;
            }
        }

        private List<DataDictionary> Fields
        {
            get
            {
                List<DataDictionary> fields = _fields;
                if (fields == null)
                {
                    ReloadCustomFields("Base");
                    fields = _fields;
                }
                return fields;
            }
        }

        /// <summary>The custom fields of the table (entity) of that name, in column order.</summary>
        public IList<DataDictionary> GetFieldList(string tableName)
        {
            return Fields.Where(dd => string.Equals(dd.BaseTable, tableName, StringComparison.OrdinalIgnoreCase)).ToList();
        }

        /// <summary>The custom fields of every table that pass the filter.</summary>
        public IEnumerable<DataDictionary> GetCustomFieldCodes(Func<DataDictionary, bool> filter)
        {
            return filter == null ? Fields.ToList() : Fields.Where(filter).ToList();
        }
    }
}
