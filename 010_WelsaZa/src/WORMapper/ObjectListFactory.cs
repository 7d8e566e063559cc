using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Csla.WORMapper
{
    /// <summary>A filter (with {n} placeholders), its parameters and a sort, for a list query.</summary>
    [Serializable]
    public class ObjectQueryCriteria
    {
        public ObjectQueryCriteria(string filter, string sort)
        {
            Filter = filter;
            Sort = sort;
            Parameters = new object[0];
        }

        public ObjectQueryCriteria(SQLFilterBuilder filter)
            : this(filter == null ? null : filter.GetFilterString(), null)
        {
            if (filter != null)
                Parameters = filter.Parameters;
        }

        public string Filter { get; set; }

        public string Sort { get; set; }

        public object[] Parameters { get; set; }
    }

    /// <summary>
    /// Lists of a mapped entity type known only at run time (grids, lookups): the same queries as
    /// WORMapperBusinessBase&lt;T&gt;'s finders, for T = the given type.
    /// </summary>
    public static class ObjectListFactory
    {
        private static int _serverModeThreshold = 1000;

        /// <summary>From how many rows a list is better read a page at a time.</summary>
        public static int ServerModeThreshold
        {
            get { return _serverModeThreshold; }
            set { _serverModeThreshold = value; }
        }

        private static Type BaseOf(Type entityType)
        {
            return typeof(WORMapperBusinessBase<>).MakeGenericType(entityType);
        }

        private static object CallStatic(Type entityType, string name, Type[] signature, params object[] args)
        {
            MethodInfo m = BaseOf(entityType).GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy, null, signature, null);
            if (m == null)
                throw new MissingMethodException(BaseOf(entityType).Name, name);
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        private static IList Fetch(Type entityType, string filter, string sort, object[] args, int top, int skip)
        {
            return (IList)CallStatic(entityType, "Fetch",
                new[] { typeof(TransactionContext), typeof(string), typeof(string), typeof(object[]), typeof(int), typeof(int) },
                null, filter, sort, args ?? new object[0], top, skip);
        }

        /// <summary>How many rows of the type match the criteria.</summary>
        public static int CountRecordsByType(Type entityType, ObjectQueryCriteria criteria)
        {
            return (int)CallStatic(entityType, "Count", new[] { typeof(string), typeof(object[]) },
                criteria == null ? null : criteria.Filter, criteria == null || criteria.Parameters == null ? new object[0] : criteria.Parameters);
        }

        public static bool ServerModeRecommended(Type entityType, ObjectQueryCriteria criteria, int threshold)
        {
            return CountRecordsByType(entityType, criteria) > threshold;
        }

        public static bool ServerModeRecommended(Type entityType, string filter)
        {
            return ServerModeRecommended(entityType, new ObjectQueryCriteria(filter, null), ServerModeThreshold);
        }

        public static bool ServerModeRecommended(Type entityType, SQLFilterBuilder filter)
        {
            return ServerModeRecommended(entityType, new ObjectQueryCriteria(filter), ServerModeThreshold);
        }

        /// <summary>The default sort of the type's lists: its key column.</summary>
        public static string GetDefaultSortOrder(Type entityType)
        {
            return Cfg.GetEntityMap(entityType, null).KeyColumn;
        }

        public static IList GetReadOnlyList(Type entityType, string filter, string sort, params object[] args)
        {
            return (IList)CallStatic(entityType, "GetReadOnlyList", new[] { typeof(string), typeof(string), typeof(object[]) }, filter, sort, args ?? new object[0]);
        }

        /// <summary>One page (pageIndex from 0) of pageSize rows; pageSize 0 or less: all rows.</summary>
        public static IList GetReadOnlyList(Type entityType, string filter, string sort, int pageSize, int pageIndex, params object[] args)
        {
            if (pageSize <= 0)
                return GetReadOnlyList(entityType, filter, sort, args);
            if (string.IsNullOrEmpty(sort))
                sort = GetDefaultSortOrder(entityType);
            return Fetch(entityType, filter, sort, args, pageSize, Math.Max(0, pageIndex) * pageSize);
        }

        public static IList GetEditableRootList(Type entityType, string filter, string sort, params object[] args)
        {
            return (IList)CallStatic(entityType, "GetEditableRootList", new[] { typeof(string), typeof(string), typeof(object[]) }, filter, sort, args ?? new object[0]);
        }

        public static IList GetPagedEditableRootList(Type entityType, string filter, string sort, params object[] args)
        {
            Type list = typeof(PagedEditableRootListBase<>).MakeGenericType(entityType);
            MethodInfo m = list.GetMethod("Get", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string), typeof(string), typeof(object[]) }, null);
            try { return (IList)m.Invoke(null, new object[] { filter, sort, args ?? new object[0] }); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
        }

        /// <summary>The rows of the type for a lookup (read-only).</summary>
        public static IList GetLookupList(Type entityType, string filter)
        {
            return GetReadOnlyList(entityType, filter, null);
        }

        public static IList GetLookupList(Type entityType, string filter, string sort, object[] args)
        {
            return GetReadOnlyList(entityType, filter, sort, args);
        }

        public static IList GetLookupList(Type entityType, SQLFilterBuilder filter)
        {
            return GetLookupList(entityType, filter, null);
        }

        public static IList GetLookupList(Type entityType, SQLFilterBuilder filter, string sort)
        {
            return filter == null
                ? GetReadOnlyList(entityType, null, sort)
                : GetReadOnlyList(entityType, filter.GetFilterString(), sort, filter.Parameters);
        }
    }
}
