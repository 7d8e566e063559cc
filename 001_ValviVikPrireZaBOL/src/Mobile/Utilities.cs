/*
 * Builds an XML description of the display columns of an entity type chosen by table name.
 * GetColumnNames resolves the type and its display column attributes. ExtractXml joins each
 * attribute to its mapped database column and writes one column element per match into an
 * in-memory UTF-8 document, which it returns as a string. Properties with no mapped column are
 * left out of the output.
 */
using Csla.WORMapper;
using Csla.WORMapper.Util;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Diagnostics;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data.Util;


namespace ValviVik.PrireZa.BOL.Mobile
{
    public static class Utilities
    {
        /// <summary>
        /// This function is for PPE's mobile printLabel method. Given the table name it returns the columns
        /// names, caption name, visibility index and type
        /// </summary>
        /// <param name="strTable">string --> table name</param>
        /// <returns>A xml string describing the columns of a table</returns>
        public static string GetColumnNames(string strTable)
        {
            string strResult = string.Empty;
            // An unknown name yields null here and ends in WxException rather than an empty
            // result.
            Type type = DataHelper.Global.GetEntityType(strTable);
            if (type != null)
            {
                PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(type);


                // Columns are written in the order of this list, because ExtractXml walks it from
                // first to last.
                List<KeyValuePair<PropertyDescriptor, DisplayColumnAttribute>> list = DisplayColumnAttribute.GetDefaultColumnAttributes(propertyDescriptorCollection);
                 strResult = ExtractXml(type, list);
            }
            else
            {
                throw new ValviVik.PrireZa.Util.WxException(string.Format("Invalid table name '{0}'", strTable));
            }
            return strResult;
        }

        private static string ExtractXml(Type type, List<KeyValuePair<PropertyDescriptor, DisplayColumnAttribute>> list)
        {
            // Column metadata supplies database names, data types and foreign links. The
            // attributes supply captions and visibility indexes.
            DataColumnInfoCollection dataColumnInfoCollection = DatabaseHelper.GetColumnInfoCollection(type);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XmlTextWriter writer = new XmlTextWriter(memoryStream, new UTF8Encoding(false));
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("columns");
                // The root element carries the entity type name in upper case; for example, a type
                // named Item gives table="ITEM".
                writer.WriteAttributeString("table", type.Name.ToString().ToUpperInvariant());

                // Computed once for the whole table: if any column has a foreign table, every
                // written column gets a qualifiedname attribute, not only the foreign ones.
                bool bHasForeignTables = (dataColumnInfoCollection.Columns.FirstOrDefault(x => !string.IsNullOrEmpty(x.ForeignTableName)) != null);

                foreach (KeyValuePair<PropertyDescriptor, DisplayColumnAttribute> item in list)
                {
                    DataColumnInfo columnInfo = dataColumnInfoCollection.FindMappedProperty(item.Key.Name);
                    if (columnInfo != null)
                    {
                        writer.WriteStartElement("column");

                        writer.WriteAttributeString("name", columnInfo.ColumnName);
                        writer.WriteAttributeString("caption", item.Value.Caption);
                        writer.WriteAttributeString("index", item.Value.VisibilityIndex.ToString());
                        writer.WriteAttributeString("type", columnInfo.DataType.ToString());
                        if (bHasForeignTables)
                        {
                            // Add qualified table name.column
                            string strQualifiedName;
                            // Foreign columns name their source table and column, for example
                            // VENDOR.NAME. The others fall back to the base table and their own
                            // column, for example ITEM.ID.
                            if (!string.IsNullOrEmpty(columnInfo.ForeignColumnName))
                                strQualifiedName = columnInfo.ForeignTableName + "." + columnInfo.ForeignColumnName;
                            else
                                strQualifiedName = dataColumnInfoCollection.BaseTableName + "." + columnInfo.ColumnName;
                            writer.WriteAttributeString("qualifiedname", strQualifiedName);
                        }

                        writer.WriteEndElement();

                    }
                }

                writer.WriteEndElement();
                writer.Flush();
                // Closing the writer also closes the memory stream, but ToArray still returns the
                // stream's bytes after it is closed.
                writer.Close();
                // The writer emits no UTF-8 byte order mark, so the decoded text
                // begins with the XML declaration.
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }
    }
}
