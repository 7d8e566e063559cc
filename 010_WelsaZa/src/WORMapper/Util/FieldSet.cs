using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Csla.WORMapper.Util
{
    /// <summary>A column of a FieldSet's query and the member it is read into.</summary>
    public class FieldMappedProperty<P>
    {
        public FieldMappedProperty(string column, string memberName)
        {
            Column = column;
            MemberName = memberName;
        }

        public string Column { get; private set; }

        public string MemberName { get; private set; }
    }

    /// <summary>
    /// A read-only row of a query over a table specification (a table or a join): the subclass
    /// registers the columns it reads (RegisterProperty) and sets TableSpecification in its static
    /// constructor; GetList reads the rows matching a filter with {n} placeholders.
    /// </summary>
    [Serializable]
    public abstract class FieldSet<T> where T : FieldSet<T>
    {
        private static readonly List<string> _columns = new List<string>();
        private static readonly List<string> _members = new List<string>();
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.Ordinal);

        /// <summary>The FROM part of the query (a table or a join).</summary>
        protected static string TableSpecification { get; set; }

        protected static FieldMappedProperty<P> RegisterProperty<P>(FieldMappedProperty<P> property)
        {
            lock (_columns)
            {
                if (!_members.Contains(property.MemberName))
                {
                    _columns.Add(property.Column);
                    _members.Add(property.MemberName);
                }
            }
            return property;
        }

        protected P GetProperty<P>(FieldMappedProperty<P> property)
        {
            object v;
            if (!_values.TryGetValue(property.MemberName, out v) || v == null || v == DBNull.Value)
                return default(P);
            if (v is P)
                return (P)v;
            Type t = Nullable.GetUnderlyingType(typeof(P)) ?? typeof(P);
            return (P)Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        /// <summary>The rows of TableSpecification matching the filter, in the sort order (a column list; empty for none).</summary>
        public static List<T> GetList(string filter, string sort, params object[] args)
        {
            // The static constructor of T registers the columns.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(T).TypeHandle);
            string[] columns;
            string[] members;
            lock (_columns)
            {
                columns = _columns.ToArray();
                members = _members.ToArray();
            }
            System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT ");
            for (int i = 0; i < columns.Length; i++)
            {
                if (i > 0) sql.Append(", ");
                sql.Append(columns[i]);
            }
            sql.Append(" FROM ").Append(TableSpecification);
            if (!string.IsNullOrEmpty(filter))
                sql.Append(" WHERE ").Append(filter);
            if (!string.IsNullOrEmpty(sort))
                sql.Append(" ORDER BY ").Append(sort);
            DataTable table = TransactionContext.GetTransactionContext(Cfg.DefaultDatabaseKey).ExecuteDataTable(sql.ToString(), args ?? new object[0]);
            List<T> result = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                T item = (T)Activator.CreateInstance(typeof(T), true);
                for (int i = 0; i < members.Length; i++)
                    item._values[members[i]] = row[i];
                result.Add(item);
            }
            return result;
        }
    }
}
