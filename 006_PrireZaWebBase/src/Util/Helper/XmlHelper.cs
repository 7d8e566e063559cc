using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace PrireZa.Web.Base.Util.Helper
{
    /// <summary>
    /// Holds the rows of the last uploaded data file as XML ("Items" of "Item" elements, one
    /// attribute per column), which Utilities.ImportPendingData stages into the pending tables.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>The rows of the last file saved by XmlFileSave.</summary>
        public static XDocument xmlfile = new XDocument(new XElement("Items"));

        /// <summary>
        /// Reads the uploaded data file (.csv, or the first sheet of an .xlsx) at
        /// <paramref name="fileUrl"/> into xmlfile, and writes it beside the file as .xml.
        /// </summary>
        public static void XmlFileSave(string importObject, string fileUrl)
        {
            string path = fileUrl.StartsWith("~") && HttpContext.Current != null
                ? HttpContext.Current.Request.MapPath(fileUrl)
                : fileUrl;

            DataTable table;
            if (string.Equals(Path.GetExtension(path), ".csv", StringComparison.OrdinalIgnoreCase))
                table = ReadCsv(path);
            else
            {
                ExcelParser parser = new ExcelParser();
                parser.ExcelFilePath = path;
                table = ExcelParser.ReadExcelFile(path, parser.GetExcelSheetNames().Elements<DocumentFormat.OpenXml.Spreadsheet.Sheet>().First());
            }

            XElement items = new XElement("Items");
            if (!string.IsNullOrEmpty(importObject))
                items.SetAttributeValue("ImportObject", importObject);
            foreach (DataRow row in table.Rows)
            {
                XElement item = new XElement("Item");
                foreach (DataColumn column in table.Columns)
                {
                    if (row[column] != DBNull.Value && !string.IsNullOrEmpty(column.ColumnName))
                        item.SetAttributeValue(XmlConvertName(column.ColumnName), row[column].ToString());
                }
                items.Add(item);
            }
            xmlfile = new XDocument(items);
            xmlfile.Save(Path.ChangeExtension(path, ".xml"));
        }

        private static string XmlConvertName(string name)
        {
            return System.Xml.XmlConvert.EncodeLocalName(name.Trim());
        }

        /// <summary>
        /// A comma-separated file whose first line names the columns; double quotes enclose a field
        /// that holds commas, and a doubled quote inside stands for one.
        /// </summary>
        internal static DataTable ReadCsv(string path)
        {
            DataTable table = new DataTable();
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0)
                return table;
            foreach (string header in SplitCsvLine(lines[0]))
                table.Columns.Add(header.Trim());
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                    continue;
                List<string> fields = SplitCsvLine(lines[i]);
                DataRow row = table.NewRow();
                for (int c = 0; c < table.Columns.Count && c < fields.Count; c++)
                    row[c] = fields[c];
                table.Rows.Add(row);
            }
            return table;
        }

        private static List<string> SplitCsvLine(string line)
        {
            List<string> fields = new List<string>();
            System.Text.StringBuilder current = new System.Text.StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { current.Append('"'); i++; }
                    else if (ch == '"') quoted = false;
                    else current.Append(ch);
                }
                else if (ch == '"') quoted = true;
                else if (ch == ',') { fields.Add(current.ToString()); current.Clear(); }
                else current.Append(ch);
            }
            fields.Add(current.ToString());
            return fields;
        }
    }
}
