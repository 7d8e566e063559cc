// Part of the stand-in for the DevExpress ASP.NET controls: how a grid or a list editor reads the
// rows it is bound to and the field values of a row (the real controls do this through their data
// controllers). Rows come from a list, a DataTable/DataView/DataSet or any IListSource; a field is
// a property (through TypeDescriptor, so custom type descriptors are honoured), a column of a
// data row, or a key of a dictionary; "A.B" walks into a member's value.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace DevExpress.Web.ASPxClasses.Internal
{
    internal static class DataValues
    {
        public static IEnumerable AsRows(object source)
        {
            if (source == null)
                return null;
            DataSet dataSet = source as DataSet;
            if (dataSet != null)
                return dataSet.Tables.Count > 0 ? dataSet.Tables[0].DefaultView : null;
            DataTable table = source as DataTable;
            if (table != null)
                return table.DefaultView;
            IListSource listSource = source as IListSource;
            if (listSource != null)
                return listSource.GetList();
            if (source is string)
                return new object[] { source };
            IEnumerable rows = source as IEnumerable;
            if (rows != null)
                return rows;
            return new object[] { source };
        }

        public static ArrayList ToList(object source)
        {
            ArrayList list = new ArrayList();
            IEnumerable rows = AsRows(source);
            if (rows != null)
            {
                foreach (object row in rows)
                    list.Add(row);
            }
            return list;
        }

        public static object Get(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field))
                return null;
            object value = GetOne(row, field);
            if (value == null && field.IndexOf('.') > 0 && !HasField(row, field))
            {
                value = row;
                foreach (string part in field.Split('.'))
                {
                    value = GetOne(value, part);
                    if (value == null)
                        break;
                }
            }
            return value is DBNull ? null : value;
        }

        private static bool HasField(object row, string field)
        {
            DataRowView view = row as DataRowView;
            if (view != null)
                return view.Row.Table.Columns.Contains(field);
            return TypeDescriptor.GetProperties(row).Find(field, true) != null;
        }

        private static object GetOne(object row, string field)
        {
            if (row == null)
                return null;
            DataRowView view = row as DataRowView;
            if (view != null)
                return view.Row.Table.Columns.Contains(field) ? view[field] : null;
            DataRow dataRow = row as DataRow;
            if (dataRow != null)
                return dataRow.Table.Columns.Contains(field) ? dataRow[field] : null;
            IDictionary dictionary = row as IDictionary;
            if (dictionary != null)
                return dictionary.Contains(field) ? dictionary[field] : null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(field, true);
            if (property != null)
                return property.GetValue(row);
            return null;
        }
    }
}
