using System;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// What to read of an entity type: a filter (WhereClause, its {0}.. placeholders filled by
    /// Parameters), an order (SortClause) and a page (PageSize rows from PageIndex; 0: all).
    /// </summary>
    [Serializable]
    public class ObjectQueryCriteria
    {
        public ObjectQueryCriteria(string whereClause, string sortClause)
            : this(whereClause, sortClause, 0, 0, false)
        {
        }

        public ObjectQueryCriteria(string whereClause, string sortClause, int pageSize, int pageIndex)
            : this(whereClause, sortClause, pageSize, pageIndex, false)
        {
        }

        public ObjectQueryCriteria(string whereClause, string sortClause, int pageSize, int pageIndex, bool skipCounts)
        {
            WhereClause = whereClause ?? string.Empty;
            SortClause = sortClause ?? string.Empty;
            PageSize = pageSize;
            PageIndex = pageIndex;
            SkipCounts = skipCounts;
            Parameters = new object[0];
        }

        public ObjectQueryCriteria(SQLFilterBuilder filter)
            : this(filter == null ? string.Empty : filter.GetFilterString(), string.Empty)
        {
            if (filter != null)
            {
                Parameters = filter.Parameters;
            }
        }

        public string WhereClause { get; set; }
        public string SortClause { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        /// <summary>No total row count is wanted with the page.</summary>
        public bool SkipCounts { get; set; }
        public object[] Parameters { get; set; }

        /// <summary>The entity type read; subclasses that know it say so.</summary>
        public virtual Type DataObjectType
        {
            get { return null; }
        }
    }
}
