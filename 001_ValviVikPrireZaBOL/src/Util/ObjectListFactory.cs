/*
 * Calls the static finders of WORMapperBusinessBase<T> and PagedEditableRootListBase<T> by
 * reflection for an entity type chosen at run time, returning the results as a plain IList. The
 * public entry points normalize their inputs first: a null filter becomes empty, null parameters
 * an empty array, and an empty sort the entity's key column from its map. Call picks the static
 * method by name and by the runtime types of the arguments, and Invoke rethrows the finder's own
 * exception instead of the reflection wrapper. The server mode helpers count rows first to decide
 * whether a grid should read page by page.
 */
using System;
using System.Collections;
using System.Reflection;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Lists of the entities of a type known at run time only: the finders of
    /// WORMapperBusinessBase&lt;T&gt; (GetList, GetReadOnlyList, GetEditableRootList, Count) and the
    /// paged lists, called for T = the type given. Filters take their values as parameters.
    /// </summary>
    public static class ObjectListFactory
    {
        /// <summary>Default number of rows above which a paged (server mode) list is recommended.</summary>
        private const int DefaultServerModeThreshold = 1000;

        /// <summary>
        /// Rows above which grids read page by page: the application's threshold
        /// (ContextHelper.GridServerModeThreshold) when it has one.
        /// </summary>
        public static int ServerModeThreshold
        {
            get
            {
                // A threshold of zero or less counts as unset, so 1000 applies; for example 0
                // gives 1000 and 250 gives 250.
                int threshold = ContextHelper.GridServerModeThreshold;
                return threshold > 0 ? threshold : DefaultServerModeThreshold;
            }
        }

        #region Lookup lists
        public static IList GetLookupList(Type objectType, SQLFilterBuilder filter)
        {
            return GetLookupList(objectType, filter, string.Empty);
        }

        public static IList GetLookupList(Type objectType, SQLFilterBuilder filter, string sort)
        {
            // A null builder means no filter and no parameters; otherwise its filter text and its
            // parameter values are passed together, so the placeholders stay matched to their
            // values.
            return GetLookupList(objectType, filter == null ? string.Empty : filter.GetFilterString(), sort,
                filter == null ? new object[0] : filter.Parameters);
        }

        public static IList GetLookupList(Type objectType, string filter)
        {
            return GetLookupList(objectType, filter, string.Empty, new object[0]);
        }

        public static IList GetLookupList(Type objectType, string filter, string sort)
        {
            return GetLookupList(objectType, filter, sort, new object[0]);
        }

        /// <summary>The entities of the filter, in sort order (the default order when none).</summary>
        public static IList GetLookupList(Type objectType, string filter, string sort, object[] parameters)
        {
            // With an empty sort the list is ordered by the entity's key column, taken from its
            // map by GetDefaultSortOrder.
            return (IList)Call(objectType, "GetList", filter ?? string.Empty, SortOrDefault(objectType, sort), parameters ?? new object[0]);
        }
        #endregion

        #region Read-only and editable lists
        public static IList GetReadOnlyList(Type objectType, string filter, string sort, object[] parameters)
        {
            return (IList)Call(objectType, "GetReadOnlyList", filter ?? string.Empty, SortOrDefault(objectType, sort), parameters ?? new object[0]);
        }

        /// <summary>One page (pageSize rows from pageIndex, from 0; pageSize 0: all) of the filter.</summary>
        public static IList GetReadOnlyList(Type objectType, string filter, string sort, int pageSize, int pageIndex, object[] parameters)
        {
            // A pageSize of 0 or below returns the whole unpaged list and ignores pageIndex.
            if (pageSize <= 0)
            {
                return GetReadOnlyList(objectType, filter, sort, parameters);
            }
            // The empty List<Type> fills the finder's type-list parameter, so Call can match the
            // six-argument overload by the runtime types of its arguments.
            return (IList)Call(objectType, "GetFullyHydratedReadOnlyList", filter ?? string.Empty, SortOrDefault(objectType, sort),
                new System.Collections.Generic.List<Type>(), pageSize, pageIndex, parameters ?? new object[0]);
        }

        public static IList GetEditableRootList(Type objectType, string filter, string sort, object[] parameters)
        {
            return (IList)Call(objectType, "GetEditableRootList", filter ?? string.Empty, SortOrDefault(objectType, sort), parameters ?? new object[0]);
        }

        public static IList GetPagedEditableRootList(Type objectType, ObjectQueryCriteria criteria)
        {
            Type listType = typeof(PagedEditableRootListBase<>).MakeGenericType(objectType);
            // The paged list comes from a different generic base, so its Get is found by its exact
            // parameter types instead of through Call.
            MethodInfo get = listType.GetMethod("Get", new[] { typeof(string), typeof(string), typeof(int), typeof(int), typeof(object[]) });
            return (IList)Invoke(get, criteria.WhereClause ?? string.Empty, SortOrDefault(objectType, criteria.SortClause),
                criteria.PageSize, criteria.PageIndex, criteria.Parameters ?? new object[0]);
        }

        public static IList GetPagedEditableRootList(Type objectType, string filter, string sort, object[] parameters)
        {
            // Builds criteria from the filter and sort; its page size and index are whatever the
            // ObjectQueryCriteria constructor sets.
            return GetPagedEditableRootList(objectType, new ObjectQueryCriteria(filter, sort) { Parameters = parameters ?? new object[0] });
        }
        #endregion

        #region Counting and server mode
        public static int CountRecordsByType(Type objectType, ObjectQueryCriteria criteria)
        {
            // Count takes only the where clause and parameters; any sort or paging in the criteria
            // has no effect here.
            return (int)Call(objectType, "Count", criteria.WhereClause ?? string.Empty, criteria.Parameters ?? new object[0]);
        }

        /// <summary>Whether the filter gives more rows than the threshold (then read page by page).</summary>
        public static bool ServerModeRecommended(Type objectType, ObjectQueryCriteria criteria, int threshold)
        {
            // With server mode disabled the count query never runs, because && stops at the first
            // false; otherwise, with a threshold of 1000, 1001 rows recommend paging and 1000 rows
            // do not.
            return ContextHelper.EnableGridServerMode && CountRecordsByType(objectType, criteria) > threshold;
        }

        public static bool ServerModeRecommended(Type objectType, string filter)
        {
            return ServerModeRecommended(objectType, new ObjectQueryCriteria(filter, string.Empty), ServerModeThreshold);
        }

        public static bool ServerModeRecommended(Type objectType, SQLFilterBuilder filter)
        {
            return ServerModeRecommended(objectType, new ObjectQueryCriteria(filter), ServerModeThreshold);
        }
        #endregion

        /// <summary>The order lists of the type take when none is given: its key column.</summary>
        public static string GetDefaultSortOrder(Type objectType)
        {
            // Map is a public static property reached through FlattenHierarchy on the closed base
            // type; a null map, or one without a key column, gives an empty sort.
            WelsaZa.EntityMap map = (WelsaZa.EntityMap)EntityBase(objectType).GetProperty("Map", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null, null);
            return map == null ? string.Empty : (map.KeyColumn ?? string.Empty);
        }

        private static string SortOrDefault(Type objectType, string sort)
        {
            return string.IsNullOrEmpty(sort) ? GetDefaultSortOrder(objectType) : sort;
        }

        private static Type EntityBase(Type objectType)
        {
            if (objectType == null)
                throw new ArgumentNullException("objectType");
            // Closes the generic base over the entity type, e.g. WORMapperBusinessBase<INVENTRY>,
            // so its static finders act on that entity.
            return typeof(WORMapperBusinessBase<>).MakeGenericType(objectType);
        }

        private static object Call(Type objectType, string method, params object[] args)
        {
            Type[] types = new Type[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                // A null argument has no runtime type, so it is matched as a string, the type of
                // the filter and sort arguments.
                types[i] = args[i] == null ? typeof(string) : args[i].GetType();
            }
            // The first non-generic overload whose parameters take these arguments (Mono's binder
            // finds GetReadOnlyList ambiguous beside the generic and the paged overloads); else the
            // binder's choice.
            MethodInfo m = null;
            foreach (MethodInfo c in EntityBase(objectType).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                // Only methods with the wanted name that are not generic definitions are checked,
                // and only when their parameter count equals the argument count.
                ParameterInfo[] ps = c.Name == method && !c.IsGenericMethodDefinition ? c.GetParameters() : null;
                if (ps == null || ps.Length != types.Length)
                    continue;
                bool fits = true;
                // Each parameter must accept its argument's runtime type; e.g. the Count call
                // passes string and object[], so only a two-parameter Count taking those types (or
                // their base types) fits.
                for (int i = 0; i < ps.Length && fits; i++)
                    fits = ps[i].ParameterType.IsAssignableFrom(types[i]);
                if (fits)
                {
                    m = c;
                    break;
                }
            }
            if (m == null)
                m = EntityBase(objectType).GetMethod(method, BindingFlags.Public | BindingFlags.Static, null, types, null);
            // With no match either way, the exception names the closed base type and the method.
            if (m == null)
                throw new MissingMethodException(EntityBase(objectType).Name, method);
            return Invoke(m, args);
        }

        private static object Invoke(MethodInfo m, params object[] args)
        {
            try
            {
                return m.Invoke(null, args);
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps whatever the finder throws; rethrowing the inner exception lets
                // callers catch the finder's own exception type.
                throw ex.InnerException ?? ex;
            }
        }
    }
}
