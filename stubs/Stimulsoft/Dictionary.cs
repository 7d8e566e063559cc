// Stand-in for the Stimulsoft report renderer (Stimulsoft.Report.Dictionary): the report
// dictionary's variables, data sources (SQL or registered DataTable) and relations.
using System;
using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Report.Dictionary
{
    public class StiVariable
    {
        public StiVariable(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class StiVariablesCollection : List<StiVariable>
    {
        /// <summary>The variable of that name, or null.</summary>
        public StiVariable this[string name]
        {
            get { return Find(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>A data source: its name, alias, columns and, once data is registered, its rows.</summary>
    public class StiDataSource
    {
        private readonly List<string> _columns = new List<string>();

        public StiDataSource(string name, string alias)
        {
            Name = name;
            Alias = string.IsNullOrEmpty(alias) ? name : alias;
        }

        public string Name { get; set; }
        public string Alias { get; set; }

        /// <summary>Column names, in order.</summary>
        public List<string> Columns
        {
            get { return _columns; }
        }

        /// <summary>The data registered for this source (RegData), if any.</summary>
        public DataTable Data { get; set; }

        /// <summary>Index of the column of that name, or -1.</summary>
        public int GetColumnIndex(string columnName)
        {
            return _columns.FindIndex(c => string.Equals(c, columnName, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>A data source filled by an SQL query.</summary>
    public class StiSqlSource : StiDataSource
    {
        public StiSqlSource(string name, string alias, string sqlCommand)
            : base(name, alias)
        {
            SqlCommand = sqlCommand;
        }

        public string SqlCommand { get; set; }
    }

    public class StiDataSourcesCollection : List<StiDataSource>
    {
        /// <summary>The data source of that name (or alias), or null.</summary>
        public StiDataSource this[string name]
        {
            get
            {
                return Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase))
                    ?? Find(d => string.Equals(d.Alias, name, StringComparison.OrdinalIgnoreCase));
            }
        }
    }

    /// <summary>Parent rows joined to child rows on column lists.</summary>
    public class StiDataRelation
    {
        public StiDataRelation(string name, StiDataSource parentSource, StiDataSource childSource,
            string[] parentColumns, string[] childColumns)
        {
            Name = name;
            ParentSource = parentSource;
            ChildSource = childSource;
            ParentColumns = parentColumns ?? new string[0];
            ChildColumns = childColumns ?? new string[0];
        }

        public string Name { get; private set; }
        public StiDataSource ParentSource { get; private set; }
        public StiDataSource ChildSource { get; private set; }
        public string[] ParentColumns { get; private set; }
        public string[] ChildColumns { get; private set; }
    }

    public class StiDataRelationsCollection : List<StiDataRelation>
    {
    }

    public class StiDictionary
    {
        private readonly StiVariablesCollection _variables = new StiVariablesCollection();
        private readonly StiDataSourcesCollection _dataSources = new StiDataSourcesCollection();
        private readonly StiDataRelationsCollection _relations = new StiDataRelationsCollection();
        private readonly List<KeyValuePair<string, DataTable>> _registered = new List<KeyValuePair<string, DataTable>>();

        public StiVariablesCollection Variables
        {
            get { return _variables; }
        }

        public StiDataSourcesCollection DataSources
        {
            get { return _dataSources; }
        }

        public StiDataRelationsCollection Relations
        {
            get { return _relations; }
        }

        internal void Register(string name, string alias, DataTable table)
        {
            _registered.RemoveAll(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            _registered.Add(new KeyValuePair<string, DataTable>(name, table));
            var source = _dataSources[name];
            if (source != null)
                source.Data = table;
            else
                _pendingAliases[name] = alias;
        }

        private readonly Dictionary<string, string> _pendingAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Makes a data source for each registered table that has none yet, and brings every
        /// registered source's columns in line with its table.
        /// </summary>
        public void Synchronize()
        {
            foreach (var pair in _registered)
            {
                var source = _dataSources[pair.Key];
                if (source == null)
                {
                    string alias;
                    _pendingAliases.TryGetValue(pair.Key, out alias);
                    source = new StiDataSource(pair.Key, alias);
                    _dataSources.Add(source);
                }
                source.Data = pair.Value;
                foreach (DataColumn column in pair.Value.Columns)
                {
                    if (source.GetColumnIndex(column.ColumnName) < 0)
                        source.Columns.Add(column.ColumnName);
                }
            }
            _pendingAliases.Clear();
        }
    }
}
