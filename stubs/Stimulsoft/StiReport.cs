// Stand-in for the Stimulsoft report renderer (Stimulsoft.Report.StiReport): a report with its
// dictionary and components as RangerBO.SetupReport sets them up. ExportDocument writes out the
// report request (file, variables, data sources with their SQL, relations, sorts and groups) and
// the rows of the data registered with RegData, as plain text.
using System;
using System.Data;
using System.IO;
using System.Text;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private readonly StiDictionary _dictionary = new StiDictionary();
        private readonly StiComponentsCollection _components = new StiComponentsCollection();

        public StiReport()
        {
        }

        /// <summary>Path of the report template.</summary>
        public string ReportFile { get; set; }

        /// <summary>Keep all data in memory while rendering (for related rows).</summary>
        public bool CacheAllData { get; set; }

        public StiDictionary Dictionary
        {
            get { return _dictionary; }
        }

        public StiDataSourcesCollection DataSources
        {
            get { return _dictionary.DataSources; }
        }

        public StiComponentsCollection GetComponents()
        {
            return _components;
        }

        /// <summary>The component of that name, or null.</summary>
        public StiComponent GetComponentByName(string name)
        {
            return _components.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Registers a table as the data of the source named (made by Dictionary.Synchronize).</summary>
        public void RegData(string name, string alias, DataTable table)
        {
            if (table == null)
                throw new ArgumentNullException("table");
            _dictionary.Register(name, alias, table);
        }

        /// <summary>Writes the report request and the registered rows as UTF-8 text.</summary>
        public void ExportDocument(Stream stream)
        {
            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.WriteLine("Report: " + (ReportFile ?? string.Empty));
            foreach (var v in _dictionary.Variables)
                writer.WriteLine("Variable " + v.Name + " = " + (v.Value ?? string.Empty));
            foreach (var c in _components)
            {
                var band = c as StiDataBand;
                if (band != null && band.Sort != null && band.Sort.Length > 0)
                    writer.WriteLine("Sort " + band.Name + ": " + string.Join(" ", band.Sort));
                var group = c as StiGroupHeaderBand;
                if (group != null && group.Condition != null)
                    writer.WriteLine("Group " + group.Name + ": " + group.Condition.Value);
                var image = c as StiImage;
                if (image != null && !string.IsNullOrEmpty(image.DataColumn))
                    writer.WriteLine("Image " + image.Name + ": " + image.DataColumn);
            }
            foreach (var r in _dictionary.Relations)
                writer.WriteLine("Relation " + r.Name + ": " + (r.ParentSource != null ? r.ParentSource.Name : "?") + "(" + string.Join(",", r.ParentColumns)
                    + ") -> " + (r.ChildSource != null ? r.ChildSource.Name : "?") + "(" + string.Join(",", r.ChildColumns) + ")");
            foreach (var ds in _dictionary.DataSources)
            {
                writer.WriteLine();
                writer.WriteLine("DataSource " + ds.Name + (ds.Alias != ds.Name ? " (" + ds.Alias + ")" : string.Empty));
                var sql = ds as StiSqlSource;
                if (sql != null)
                    writer.WriteLine("SQL: " + sql.SqlCommand);
                if (ds.Data == null)
                    continue;
                var columns = ds.Data.Columns;
                var line = new StringBuilder();
                for (int i = 0; i < columns.Count; i++)
                    line.Append(i > 0 ? "\t" : string.Empty).Append(columns[i].ColumnName);
                writer.WriteLine(line.ToString());
                foreach (DataRow row in ds.Data.Rows)
                {
                    line.Length = 0;
                    for (int i = 0; i < columns.Count; i++)
                    {
                        object value = row[i];
                        string text = value == null || value == DBNull.Value ? string.Empty
                            : value is byte[] ? "[" + ((byte[])value).Length + " bytes]"
                            : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                        line.Append(i > 0 ? "\t" : string.Empty).Append(text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '));
                    }
                    writer.WriteLine(line.ToString());
                }
                writer.WriteLine("(" + ds.Data.Rows.Count + " rows)");
            }
            writer.Flush();
        }
    }
}
