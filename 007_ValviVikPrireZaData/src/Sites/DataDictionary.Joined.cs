using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The table a custom field is joined through (empty for a field of the base table itself).
    /// </summary>
    public partial class DataDictionary
    {
        [DataMember]
        public String JoinedTable
        {
            get { return _joinedTable; }
            set
            {
                if (_joinedTable != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDJOINEDTABLE_PROP, _joinedTable, "_joinedTable");
                    _joinedTable = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDJOINEDTABLE_PROP);
                }
            }
        }

        /// <summary>The column name without its "UDF" prefix.</summary>
        public String ColumnSuffix
        {
            get
            {
                string name = ColumnName;
                return name != null && name.StartsWith("UDF", StringComparison.OrdinalIgnoreCase) ? name.Substring(3) : name;
            }
        }

        private String _joinedTable;
    }

    public static partial class DataDictionarySchema
    {
        public const string FIELDJOINEDTABLE_PROP = "JoinedTable";
    }
}
