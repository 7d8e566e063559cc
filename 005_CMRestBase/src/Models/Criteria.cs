using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Csla.WORMapper;

namespace CMRestBase.Models
{
    /// <summary>
    /// What a list request asks for: exact-match field filters (filter: field name to value; a
    /// value with * or % matches as LIKE), the sort (field names, each optionally ASC or DESC)
    /// and the page (pagesize rows of page pageindex, from 0; pagesize 0: all rows).
    /// </summary>
    public class Criteria
    {
        private static readonly Regex FieldName = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");
        private static readonly Regex SortText = new Regex(@"^\s*[A-Za-z_][A-Za-z0-9_.]*(\s+(ASC|DESC))?(\s*,\s*[A-Za-z_][A-Za-z0-9_.]*(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase);

        private string _sort;

        public Criteria()
        {
            filter = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public Dictionary<string, string> filter { get; set; }

        public string sort
        {
            get { return _sort; }
            set
            {
                if (!string.IsNullOrWhiteSpace(value) && !SortText.IsMatch(value))
                {
                    throw new ArgumentException(string.Format("Invalid sort '{0}'", value));
                }
                _sort = string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        public int pagesize { get; set; }

        public int pageindex { get; set; }

        /// <summary>
        /// The filters as SQL conditions joined by AND, their values as parameters.
        /// </summary>
        public SQLFilterBuilder GetSQLFilterBuilder()
        {
            SQLFilterBuilder builder = new SQLFilterBuilder();
            if (filter == null)
            {
                return builder;
            }
            foreach (KeyValuePair<string, string> f in filter)
            {
                if (!FieldName.IsMatch(f.Key ?? string.Empty))
                {
                    throw new ArgumentException(string.Format("Invalid filter field '{0}'", f.Key));
                }
                if (f.Value == null)
                {
                    builder.AppendWhereSQL("AND", f.Key + " IS NULL");
                }
                else if (f.Value.IndexOf('*') >= 0 || f.Value.IndexOf('%') >= 0)
                {
                    builder.AppendWhereSQL("AND", f.Key + " LIKE {0}", f.Value.Replace('*', '%'));
                }
                else
                {
                    builder.AppendWhereSQL("AND", f.Key + " = {0}", f.Value);
                }
            }
            return builder;
        }
    }
}
