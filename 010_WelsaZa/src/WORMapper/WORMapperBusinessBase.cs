using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Csla.WORMapper.Util;
using Npgsql;
using WelsaZa;

namespace Csla.WORMapper
{
    /// <summary>Handler of events that hand over an object (e.g. EMPLOYEE.EmployeeSaved).</summary>
    public delegate void ObjectEventHandler<T>(object sender, ObjectEventArgs<T> e);

    [Serializable]
    public class ObjectEventArgs<T> : EventArgs
    {
        public ObjectEventArgs(T eventObject)
        {
            EventObject = eventObject;
        }

        public T EventObject { get; private set; }
    }

    /// <summary>Something saved inside a TransactionContext that its caller controls.</summary>
    public interface ISimpleTransaction
    {
        void Update(TransactionContext context);
    }

    /// <summary>A mapped entity seen without its type argument.</summary>
    internal interface IWORMapperEntity
    {
        string EntityDatabaseKey { get; }
        void DeleteRow(TransactionContext context);
        bool CanDeleteRow(TransactionContext context);
    }

    /// <summary>A child list that saves its items with its parent.</summary>
    internal interface IWORMapperChildList
    {
        void UpdateChildren(TransactionContext context);
        Type ChildType { get; }
        void SetForeignKey(string column, object key);
    }

    /// <summary>
    /// Base of the mapped entities. The entity keeps its persistent values in member fields and
    /// shows them to the mapper through WelsaZa.IObjectHelper (by the member names of the
    /// mapping). This class reads entities (static finders taking a filter whose {0}, {1}, ...
    /// become parameters bound to the values passed, and an ORDER BY sort), tracks changes
    /// (OnPropertyChanging keeps a member's first old value), writes them inside the
    /// TransactionContext of its database key (insert with GenerateKey, update, rename, delete
    /// with the referential-integrity rules the entity declares) and loads its child lists.
    /// </summary>
    [Serializable]
    public abstract class WORMapperBusinessBase<T> : Csla.BusinessBase<T>, IPrimaryKey, IWORMapperEntity, ISimpleTransaction
        where T : WORMapperBusinessBase<T>
    {
        /// <summary>The database key of T's entities; null means "from the configuration".</summary>
        protected static string _databaseKey;

        private static readonly object _staticLock = new object();
        private static List<ReferentialIntegrityRule> _integrityRules = new List<ReferentialIntegrityRule>();
        private static bool _integrityRulesAdded;
        private static Dictionary<string, Type> _memberTypes;
        private static readonly List<Csla.Core.IPropertyInfo> _childListProperties = new List<Csla.Core.IPropertyInfo>();

        [NotUndoable]
        private Dictionary<string, object> _valueCache;
        [NotUndoable]
        [NonSerialized]
        private bool _isLoading;

        protected WORMapperBusinessBase()
        {
        }

        #region Mapping

        /// <summary>The database key (e.g. "Base") whose ObjectSpace holds T.</summary>
        public static string DatabaseKey
        {
            get { return _databaseKey ?? Cfg.GetDatabaseKey(typeof(T)); }
        }

        /// <summary>T's entity map.</summary>
        public static EntityMap Map
        {
            get { return Cfg.GetEntityMap(typeof(T), DatabaseKey); }
        }

        public static ObjectSpace ObjectSpace
        {
            get { return Cfg.GetObjectSpace(DatabaseKey); }
        }

        private static Type MemberType(string member)
        {
            Dictionary<string, Type> types = _memberTypes;
            if (types == null)
            {
                types = new Dictionary<string, Type>(StringComparer.Ordinal);
                foreach (FieldMap f in Map.Fields)
                    types[f.Member] = DatabaseHelper.MemberTypeOf(typeof(T), f.Member);
                foreach (ParentMap p in Map.Parents)
                    types[p.Member] = DatabaseHelper.MemberTypeOf(typeof(T), p.Member);
                _memberTypes = types;
            }
            Type t;
            if (types.TryGetValue(member, out t)) return t;
            // A member added later (extra mappings) is looked up and kept too.
            t = DatabaseHelper.MemberTypeOf(typeof(T), member);
            Dictionary<string, Type> copy = new Dictionary<string, Type>(types, StringComparer.Ordinal);
            copy[member] = t;
            _memberTypes = copy;
            return t;
        }

        private IObjectHelper Helper
        {
            get
            {
                IObjectHelper h = this as IObjectHelper;
                if (h == null)
                    throw new InvalidOperationException(typeof(T).FullName + " does not implement WelsaZa.IObjectHelper.");
                return h;
            }
        }

        /// <summary>True while the mapper stores values read from the database.</summary>
        protected bool IsLoading
        {
            get { return _isLoading; }
        }

        /// <summary>Called for a member the entity's IObjectHelper getter does not know.</summary>
        /// A member declared in another part of a partial entity is read through its field.
        protected virtual object IObjectHelperUnknownGet(string memberName)
        {
            System.Reflection.FieldInfo f = FindMemberField(memberName);
            if (f == null)
                throw new ArgumentException(string.Format("Mapping: {0} has no member '{1}'.", typeof(T).Name, memberName));
            return f.GetValue(this);
        }

        /// <summary>Called for a member the entity's IObjectHelper setter does not know.</summary>
        /// A member declared in another part of a partial entity is written through its field.
        protected virtual void IObjectHelperUnknownSet(string memberName, object value)
        {
            System.Reflection.FieldInfo f = FindMemberField(memberName);
            if (f == null)
                throw new ArgumentException(string.Format("Mapping: {0} has no member '{1}'.", typeof(T).Name, memberName));
            if (value == null && f.FieldType.IsValueType && Nullable.GetUnderlyingType(f.FieldType) == null)
                return;
            f.SetValue(this, value);
        }

        private System.Reflection.FieldInfo FindMemberField(string memberName)
        {
            for (Type t = GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                System.Reflection.FieldInfo f = t.GetField(memberName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null)
                    return f;
            }
            return null;
        }

        #endregion

        #region Primary key

        /// <summary>The key member's name in the mapping (e.g. "_id").</summary>
        protected virtual string GetPrimaryKeyMember()
        {
            return Map.KeyMember;
        }

        public virtual object GetPrimaryKeyValue()
        {
            string member = GetPrimaryKeyMember();
            return member == null ? null : Helper[member];
        }

        string IPrimaryKey.GetPrimaryKey()
        {
            return Map.KeyColumn;
        }

        string IPrimaryKey.GetPrimaryKeyProperty()
        {
            string member = GetPrimaryKeyMember();
            return member == null ? null : DatabaseHelper.PropertyNameOf(typeof(T), member);
        }

        protected override object GetIdValue()
        {
            object key = GetPrimaryKeyValue();
            return key ?? base.GetIdValue();
        }

        #endregion

        #region Change tracking

        /// <summary>
        /// Call before a persistent member changes: checks that the property may be written and
        /// keeps the member's first old value, which IsDirtyField and renames compare with.
        /// </summary>
        protected void OnPropertyChanging(string propertyName, object oldValue, string memberName)
        {
            if (!string.IsNullOrEmpty(propertyName))
                CanWriteProperty(propertyName, true);
            CacheValue(string.IsNullOrEmpty(memberName) ? propertyName : memberName, oldValue);
        }

        /// <summary>Keeps value as the original of member unless one is kept already.</summary>
        protected void CacheValue(string memberName, object value)
        {
            if (memberName == null) return;
            if (_valueCache == null) _valueCache = new Dictionary<string, object>(StringComparer.Ordinal);
            if (!_valueCache.ContainsKey(memberName))
                _valueCache[memberName] = value;
        }

        /// <summary>Whether member differs from its kept original.</summary>
        protected bool IsDirtyField(string memberName)
        {
            object original;
            return IsDirtyField(memberName, out original);
        }

        protected bool IsDirtyField(string memberName, out object original)
        {
            original = null;
            if (_valueCache == null || !_valueCache.TryGetValue(memberName, out original)) return false;
            object current = Helper[memberName];
            if (original is byte[] && current is byte[])
                return !StructuralComparisons.StructuralEqualityComparer.Equals(original, current);
            return !object.Equals(original, current);
        }

        /// <summary>The kept original of member, or its current value when none is kept.</summary>
        protected object GetOriginalValue(string memberName)
        {
            object v;
            if (_valueCache != null && _valueCache.TryGetValue(memberName, out v)) return v;
            return Helper[memberName];
        }

        /// <summary>Whether the persistent member behind a public property differs from its original.</summary>
        public bool IsDirtyProperty(string propertyName)
        {
            foreach (FieldMap f in Map.Fields)
                if (string.Equals(DatabaseHelper.PropertyNameOf(typeof(T), f.Member), propertyName, StringComparison.OrdinalIgnoreCase))
                    return IsDirtyField(f.Member);
            return IsDirtyField(propertyName);
        }

        /// <summary>
        /// Whether any persistent member differs from its original; with includeChildren, also
        /// whether a child object is dirty (IsDirty).
        /// </summary>
        public bool IsDirtyProperty(bool includeChildren)
        {
            foreach (FieldMap f in Map.Fields)
                if (IsDirtyField(f.Member))
                    return true;
            return includeChildren && IsDirty;
        }

        /// <summary>The key the object's row has in the database (the key before an unsaved rename).</summary>
        public object GetOriginalPrimaryKeyValue()
        {
            string member = GetPrimaryKeyMember();
            return member == null ? GetPrimaryKeyValue() : GetOriginalValue(member);
        }

        public void ClearConcurrencyCache()
        {
            _valueCache = null;
        }

        protected override void MarkOld()
        {
            base.MarkOld();
            _valueCache = null;
        }

        #endregion

        #region Loading

        internal void LoadRow(Dictionary<string, object> row)
        {
            IObjectHelper h = Helper;
            _isLoading = true;
            try
            {
                foreach (KeyValuePair<string, object> kv in row)
                    h[kv.Key] = ObjectSpace.ConvertValue(kv.Value, MemberType(kv.Key));
                foreach (ParentMap p in Map.Parents)
                {
                    FieldMap f = Map.FindColumn(p.Column);
                    object key = f == null ? null : h[f.Member];
                    Type holderType = MemberType(p.Member);
                    if (holderType != null && holderType.IsGenericType)
                        h[p.Member] = MakeHolder(holderType, key);
                }
            }
            finally
            {
                _isLoading = false;
            }
            MarkOld();
            OnFetched();
        }

        private static object MakeHolder(Type holderType, object key)
        {
            Type parentType = holderType.GetGenericArguments()[0];
            Type baseType = typeof(WORMapperBusinessBase<>).MakeGenericType(parentType);
            MethodInfo get = baseType.GetMethod("GetByKeyForHolder", BindingFlags.Static | BindingFlags.NonPublic);
            Type funcType = typeof(Func<,>).MakeGenericType(typeof(object), parentType);
            Delegate loader = Delegate.CreateDelegate(funcType, get);
            return Activator.CreateInstance(holderType, key, loader);
        }

        internal static T GetByKeyForHolder(object key)
        {
            return Get(key);
        }

        /// <summary>Called after the object was read from the database.</summary>
        protected virtual void OnFetched()
        {
        }

        internal static T NewFromRow(Dictionary<string, object> row)
        {
            T obj = (T)Activator.CreateInstance(typeof(T), true);
            obj.LoadRow(row);
            return obj;
        }

        internal void MarkAsChildObject()
        {
            MarkAsChild();
        }

        /// <summary>Reads the T rows matching filter (null: all), in sort order.</summary>
        internal static List<T> Fetch(TransactionContext context, string filter, string sort, object[] args, int top, int skip)
        {
            EntityMap map = Map;
            if (context == null) context = TransactionContext.GetTransactionContext(DatabaseKey);
            List<Dictionary<string, object>> rows = context.Run((c, t) => context.ObjectSpace.Select(c, t, map, filter, sort, args, top, skip));
            List<T> result = new List<T>(rows.Count);
            foreach (Dictionary<string, object> row in rows)
                result.Add(NewFromRow(row));
            return result;
        }

        private static string KeyFilter(EntityMap map)
        {
            if (map.KeyColumn == null)
                throw new InvalidOperationException("Mapping: " + typeof(T).FullName + " has no key.");
            return ObjectSpace.SqlName(map.Table) + "." + ObjectSpace.SqlName(map.KeyColumn) + " = {0}";
        }

        private static object KeyArg(EntityMap map, object key)
        {
            DbColumnInfo ci = Cfg.GetObjectSpace(DatabaseKey).GetColumn(map.Table, map.KeyColumn);
            return ObjectSpace.ToColumnValue(key, ci);
        }

        #endregion

        #region Static finders

        /// <summary>A new T through the data portal (DataPortal_Create, then GenerateKey).</summary>
        public static T Create()
        {
            return Csla.DataPortal.Create<T>();
        }

        /// <summary>The T with that key, or null.</summary>
        public static T Get(object key)
        {
            return Get(TransactionContext.GetTransactionContext(DatabaseKey), key);
        }

        public static T Get(TransactionContext context, object key)
        {
            if (key == null) return null;
            if (key is T) return Get(context, ((T)key).GetPrimaryKeyValue());
            EntityMap map = Map;
            List<T> r = Fetch(context, KeyFilter(map), null, new object[] { KeyArg(map, key) }, 1, 0);
            return r.Count > 0 ? r[0] : null;
        }

        /// <summary>The first T matching the filter in sort order, or null.</summary>
        public static T Get(string filter, string sort, params object[] args)
        {
            return GetFirst(filter, sort, args);
        }

        public static T GetFirst(string filter)
        {
            return GetFirst(filter, null);
        }

        public static T GetFirst(string filter, string sort, params object[] args)
        {
            return GetFirst(null, filter, sort, args);
        }

        public static T GetFirst(TransactionContext context, string filter, string sort, params object[] args)
        {
            List<T> r = Fetch(context, filter, sort, args, 1, 0);
            return r.Count > 0 ? r[0] : null;
        }

        public static bool Exists(object key)
        {
            EntityMap map = Map;
            return Count(KeyFilter(map), KeyArg(map, key)) > 0;
        }

        /// <summary>Number of T rows matching the filter.</summary>
        public static int Count(string filter, params object[] args)
        {
            return Count(null, filter, args);
        }

        public static int Count(TransactionContext context, string filter, params object[] args)
        {
            EntityMap map = Map;
            if (context == null) context = TransactionContext.GetTransactionContext(DatabaseKey);
            object o = context.Run((c, t) => context.ObjectSpace.Aggregate(c, t, map, "COUNT(*)", filter, args));
            return o == null ? 0 : Convert.ToInt32(o, CultureInfo.InvariantCulture);
        }

        /// <summary>SUM of a column over the T rows matching the filter (default(TR) when none).</summary>
        /// <summary>The greatest value of the column over the rows matching the filter; null when none.</summary>
        public static V? Max<V>(string column, string filter, params object[] args) where V : struct
        {
            return Aggregate<V>("MAX", column, filter, args);
        }

        /// <summary>The smallest value of the column over the rows matching the filter; null when none.</summary>
        public static V? Min<V>(string column, string filter, params object[] args) where V : struct
        {
            return Aggregate<V>("MIN", column, filter, args);
        }

        private static V? Aggregate<V>(string function, string column, string filter, object[] args) where V : struct
        {
            EntityMap map = Map;
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            FieldMap f = map.FindColumn(column) ?? map.FindMember(column);
            string col = f != null ? ObjectSpace.SqlName(f.Column) : column;
            object o = context.Run((c, t) => context.ObjectSpace.Aggregate(c, t, map, function + "(" + col + ")", filter, args));
            return o == null ? (V?)null : (V)ObjectSpace.ConvertValue(o, typeof(V));
        }

        public static TR Sum<TR>(string column, string filter, params object[] args)
        {
            EntityMap map = Map;
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            FieldMap f = map.FindColumn(column) ?? map.FindMember(column);
            string col = f != null ? ObjectSpace.SqlName(f.Column) : column;
            object o = context.Run((c, t) => context.ObjectSpace.Aggregate(c, t, map, "SUM(" + col + ")", filter, args));
            return o == null ? default(TR) : (TR)ObjectSpace.ConvertValue(o, typeof(TR));
        }

        /// <summary>Editable list of the T rows matching the filter, saved as one (Save).</summary>
        public static WORMapperBusinessListBase<T> GetList(string filter)
        {
            return GetList(filter, null);
        }

        public static WORMapperBusinessListBase<T> GetList(string filter, string sort, params object[] args)
        {
            return WORMapperBusinessListBase<T>.FromItems(Fetch(null, filter, sort, args, 0, 0), false);
        }

        public static WORMapperReadOnlyListBase<T> GetReadOnlyList(string filter)
        {
            return GetReadOnlyList(filter, null);
        }

        public static WORMapperReadOnlyListBase<T> GetReadOnlyList(string filter, string sort, params object[] args)
        {
            return WORMapperReadOnlyListBase<T>.FromItems(Fetch(null, filter, sort, args, 0, 0));
        }

        /// <summary>One read-only page: pageSize rows of page pageIndex (from 0); pageSize 0 gives all rows.</summary>
        public static WORMapperReadOnlyListBase<T> GetReadOnlyList(string filter, string sort, int pageSize, int pageIndex, params object[] args)
        {
            long skipRows = pageSize > 0 && pageIndex > 0 ? (long)pageSize * pageIndex : 0;
            int skip = skipRows > int.MaxValue ? int.MaxValue : (int)skipRows;
            return WORMapperReadOnlyListBase<T>.FromItems(Fetch(null, filter, sort, args, pageSize > 0 ? pageSize : 0, skip));
        }

        /// <summary>List whose items are saved one by one (SaveItem).</summary>
        public static WORMapperEditableRootList<T> GetEditableRootList(string filter)
        {
            return GetEditableRootList(filter, null);
        }

        public static WORMapperEditableRootList<T> GetEditableRootList(string filter, string sort, params object[] args)
        {
            return WORMapperEditableRootList<T>.FromItems(Fetch(null, filter, sort, args, 0, 0));
        }

        /// <summary>As GetEditableRootList, at most maxRows rows (0 or less: all).</summary>
        public static WORMapperEditableRootList<T> GetEditableRootList(string filter, string sort, int maxRows, StatisticsMode mode, params object[] args)
        {
            return WORMapperEditableRootList<T>.FromItems(Fetch(null, filter, sort, args, maxRows > 0 ? maxRows : 0, 0));
        }

        /// <summary>
        /// Read-only page of T rows (pageIndex from 0) with the related objects of the types
        /// listed loaded on each (through their parent members).
        /// </summary>
        public static FullyHydratedReadonlyListBase<T> GetFullyHydratedReadOnlyList(string filter, string sort, List<Type> related, int pageSize, int pageIndex, params object[] args)
        {
            long skipRows = pageSize > 0 && pageIndex > 0 ? (long)pageSize * pageIndex : 0;
            int skip = skipRows > int.MaxValue ? int.MaxValue : (int)skipRows;
            FullyHydratedReadonlyListBase<T> list = FullyHydratedReadonlyListBase<T>.FromItems(Fetch(null, filter, sort, args, pageSize, skip));
            list.TotalRowCount = Count(filter, args);
            list.PageSize = pageSize;
            list.PageIndex = pageIndex;
            return list;
        }

        /// <summary>Deletes the T with that key (with its integrity rules); false if none.</summary>
        public static bool DeleteByKey(object key)
        {
            bool found = false;
            TransactionContext.ExecuteInTransaction(DatabaseKey, ctx => { found = DeleteByKey(ctx, key); });
            return found;
        }

        public static bool DeleteByKey(TransactionContext context, object key)
        {
            T obj = Get(context, key);
            if (obj == null) return false;
            obj.DeleteRow(context);
            return true;
        }

        /// <summary>Deletes the T with that key inside context.</summary>
        public static void Delete(TransactionContext context, object key)
        {
            DeleteByKey(context, key);
        }

        /// <summary>
        /// Deletes inside context every T matching the filter (each with its integrity rules);
        /// returns how many. Text without values is taken as a key (Delete(context, "PO123")).
        /// </summary>
        public static int Delete(TransactionContext context, string filter, params object[] args)
        {
            if (args == null || args.Length == 0)
                return DeleteByKey(context, filter) ? 1 : 0;
            List<T> rows = Fetch(context, filter, null, args, 0, 0);
            foreach (T obj in rows) obj.DeleteRow(context);
            return rows.Count;
        }

        /// <summary>A new T that is saved as a child of its parent (through the parent's child list).</summary>
        public static T CreateChild()
        {
            T item = Create();
            item.MarkAsChildObject();
            return item;
        }

        /// <summary>The finders named with the entity type as a type argument (Crib.Get&lt;Crib&gt;(key)).</summary>
        public static U Get<U>(object key) where U : WORMapperBusinessBase<U>
        {
            return WORMapperBusinessBase<U>.Get(key);
        }

        public static U Create<U>() where U : WORMapperBusinessBase<U>
        {
            return WORMapperBusinessBase<U>.Create();
        }

        public static WORMapperBusinessListBase<U> GetList<U>(string filter) where U : WORMapperBusinessBase<U>
        {
            return WORMapperBusinessBase<U>.GetList(filter);
        }

        public static WORMapperBusinessListBase<U> GetList<U>(string filter, string sort, params object[] args) where U : WORMapperBusinessBase<U>
        {
            return WORMapperBusinessBase<U>.GetList(filter, sort, args);
        }

        public static WORMapperReadOnlyListBase<U> GetReadOnlyList<U>(string filter, string sort, params object[] args) where U : WORMapperBusinessBase<U>
        {
            return WORMapperBusinessBase<U>.GetReadOnlyList(filter, sort, args);
        }

        /// <summary>All T rows in the sort order, as an editable list.</summary>
        public static WORMapperBusinessListBase<T> GetAll(string sort)
        {
            return GetList(null, sort);
        }

        /// <summary>All U rows in the sort order, as an editable list.</summary>
        public static WORMapperBusinessListBase<U> GetAll<U>(string sort) where U : WORMapperBusinessBase<U>
        {
            return WORMapperBusinessBase<U>.GetList(null, sort);
        }

        /// <summary>All T rows, as an editable list.</summary>
        public static WORMapperBusinessListBase<T> GetAll()
        {
            return GetList(null, null);
        }

        /// <summary>
        /// Reads this object's row again into it (changes not saved are lost) and returns it; a
        /// new object is returned as it is; null when the row is gone.
        /// </summary>
        public T Refresh()
        {
            if (IsNew) return (T)this;
            return Refresh((T)this) ? (T)this : null;
        }

        /// <summary>Reads obj's row again into obj (changes not saved are lost); false when the row is gone.</summary>
        public static bool Refresh(T obj)
        {
            if (obj == null || obj.IsNew) return false;
            EntityMap map = Map;
            object key = obj.GetOriginalValue(obj.GetPrimaryKeyMember());
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            List<Dictionary<string, object>> rows = context.Run((c, t) => context.ObjectSpace.Select(c, t, map, KeyFilter(map), null, new object[] { KeyArg(map, key) }, 1, 0));
            if (rows.Count == 0) return false;
            obj.LoadRow(rows[0]);
            return true;
        }

        /// <summary>Whether the T with that key can be deleted: no restrict rule finds rows that refer to it.</summary>
        public static bool CanDeleteKey(object key)
        {
            return CanDeleteKey(TransactionContext.GetTransactionContext(DatabaseKey), key);
        }

        /// <summary>The rows of other tables that refer to this object, through its integrity rules.</summary>
        public Util.ForeignKeyReferenceList GetReferenceList()
        {
            if (IsNew) return new Util.ForeignKeyReferenceList();
            return Util.ForeignKeyReferenceList.Load(GetReferentialIntegrityRules(), GetPrimaryKeyValue());
        }

        public static bool CanDeleteKey(TransactionContext context, object key)
        {
            T obj = Get(context, key);
            if (obj == null) return true;
            foreach (ReferentialIntegrityRule rule in obj.GetReferentialIntegrityRules())
            {
                if ((rule.Rule & (IntegrityRule.SqlRestrict | IntegrityRule.Abort)) == 0) continue;
                if ((rule.Rule & IntegrityRule.LEFT_JOIN) == IntegrityRule.LEFT_JOIN) continue;
                TransactionContext ctx = TransactionContext.Enlist(rule.GetDatabaseKey(), context);
                if (!RuleTableExists(ctx, rule)) continue;
                object n = ctx.ExecuteScalar("SELECT COUNT(*) FROM " + ObjectSpace.SqlName(rule.ForeignTable) + " WHERE " + rule.GetWhere(), obj.GetPrimaryKeyValue());
                if (n != null && Convert.ToInt64(n, CultureInfo.InvariantCulture) > 0) return false;
            }
            return true;
        }

        /// <summary>DELETE of the rows matching the filter, without objects or rules; returns the count.</summary>
        public static int DeleteAllDirect(string filter, params object[] args)
        {
            EntityMap map = Map;
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            return context.Run((c, t) => context.ObjectSpace.DeleteWhere(c, t, map, filter, args));
        }

        /// <summary>Sets one column of the row with that key (UPDATE ... SET column = value).</summary>
        public static int SetField(TransactionContext context, string column, object key, object value)
        {
            EntityMap map = Map;
            if (context == null) context = TransactionContext.GetTransactionContext(DatabaseKey);
            FieldMap f = map.FindColumn(column) ?? map.FindMember(column);
            string col = f != null ? f.Column : column;
            ObjectSpace os = context.ObjectSpace;
            object v = ObjectSpace.ToColumnValue(value, os.GetColumn(map.Table, col));
            return context.ExecuteCommand("UPDATE " + ObjectSpace.SqlName(map.Table) + " SET " + ObjectSpace.SqlName(col) + " = {0} WHERE "
                + ObjectSpace.SqlName(map.KeyColumn) + " = {1}", v, KeyArg(map, key));
        }

        /// <summary>One column of the row with that key, as R (default(R) when no row or NULL).</summary>
        public static R GetField<R>(string column, object key)
        {
            return GetField<R>((TransactionContext)null, column, key);
        }

        /// <summary>returnColumn of the first T row whose keyColumn is key (default when none).</summary>
        public static R GetField<R>(string returnColumn, string keyColumn, object key)
        {
            return GetField<R>(returnColumn, new[] { keyColumn }, new[] { key });
        }

        /// <summary>returnColumn of the first T row whose keyColumns are the keys (default when none).</summary>
        public static R GetField<R>(string returnColumn, string[] keyColumns, object[] keys)
        {
            if (keyColumns == null || keys == null || keyColumns.Length == 0 || keyColumns.Length != keys.Length)
                throw new ArgumentException("One key value for each key column is needed.");
            EntityMap map = Map;
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            System.Text.StringBuilder where = new System.Text.StringBuilder();
            for (int i = 0; i < keyColumns.Length; i++)
            {
                if (i > 0) where.Append(" AND ");
                where.Append(ObjectSpace.SqlName(MappedColumn(map, keyColumns[i]))).Append(" = {").Append(i).Append('}');
            }
            object o = context.ExecuteScalar("SELECT " + ObjectSpace.SqlName(MappedColumn(map, returnColumn)) + " FROM " + ObjectSpace.SqlName(map.Table)
                + " WHERE " + where + " LIMIT 1", keys);
            return o == null ? default(R) : (R)ObjectSpace.ConvertValue(o, typeof(R));
        }

        private static string MappedColumn(EntityMap map, string name)
        {
            FieldMap f = map.FindColumn(name) ?? map.FindMember(name) ?? map.FindMember("_" + char.ToLowerInvariant(name[0]) + name.Substring(1));
            if (f != null) return f.Column;
            if (!System.Text.RegularExpressions.Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Not a column name: " + name);
            return name;
        }

        public static R GetField<R>(TransactionContext context, string column, object key)
        {
            EntityMap map = Map;
            if (context == null) context = TransactionContext.GetTransactionContext(DatabaseKey);
            FieldMap f = map.FindColumn(column) ?? map.FindMember(column);
            string col = f != null ? f.Column : column;
            object o = context.ExecuteScalar("SELECT " + ObjectSpace.SqlName(col) + " FROM " + ObjectSpace.SqlName(map.Table) + " WHERE "
                + ObjectSpace.SqlName(map.KeyColumn) + " = {0}", KeyArg(map, key));
            return o == null ? default(R) : (R)ObjectSpace.ConvertValue(o, typeof(R));
        }

        /// <summary>value cut to the size of the column behind T's property (or column) name.</summary>
        public static string TrimToFitDatabaseField(string value, string propertyName)
        {
            return DatabaseHelper.LimitTextToColumnSize(typeof(T), propertyName, value);
        }

        /// <summary>
        /// Validation rule: the value of e.PropertyName on target is empty or the key of an
        /// existing T.
        /// </summary>
        public static bool KeyValueExists(object target, Csla.Validation.RuleArgs e)
        {
            if (target != null && Util.BypassRequiredReferences.IsBypassed(target.GetType())) return true;
            object value = Util.ReflectHelper.GetPropertyValue(target, e.PropertyName);
            if (value == null || (value is string && ((string)value).Length == 0)) return true;
            if (Exists(value)) return true;
            e.Description = string.Format("{0} '{1}' does not exist.", typeof(T).Name, value);
            return false;
        }

        /// <summary>
        /// Validation rule: no other T row has the same value in the column behind
        /// e.PropertyName (an empty value passes).
        /// </summary>
        protected static bool UniqueName(T target, Csla.Validation.RuleArgs e)
        {
            object value = Util.ReflectHelper.GetPropertyValue(target, e.PropertyName);
            if (value == null || (value is string && ((string)value).Length == 0)) return true;
            EntityMap map = Map;
            DataColumnInfo ci = DatabaseHelper.GetColumnInfo(typeof(T), e.PropertyName);
            if (ci == null) return true;
            string filter = ObjectSpace.SqlName(map.Table) + "." + ObjectSpace.SqlName(ci.ColumnName) + " = {0}";
            object[] args;
            object key = target.IsNew ? null : target.GetOriginalValue(target.GetPrimaryKeyMember());
            if (key != null)
            {
                filter += " AND " + ObjectSpace.SqlName(map.Table) + "." + ObjectSpace.SqlName(map.KeyColumn) + " <> {1}";
                args = new object[] { ObjectSpace.ToColumnValue(value, Cfg.GetObjectSpace(DatabaseKey).GetColumn(map.Table, ci.ColumnName)), KeyArg(map, key) };
            }
            else
                args = new object[] { ObjectSpace.ToColumnValue(value, Cfg.GetObjectSpace(DatabaseKey).GetColumn(map.Table, ci.ColumnName)) };
            if (Count(filter, args) == 0) return true;
            e.Description = string.Format("{0} '{1}' is already used.", e.PropertyFriendlyName ?? e.PropertyName, value);
            return false;
        }

        #endregion

        #region Referential integrity

        /// <summary>
        /// Declares that rows of foreignTable refer to T by foreignColumn (which may be followed by
        /// "\n"-separated conditions such as "TableType=1" that limit the rows meant). rule says
        /// what a delete (or rename) of T does to them.
        /// </summary>
        public static ReferentialIntegrityRule IMPLEMENT_RELATEDTABLEEX(string foreignTable, string foreignColumn, IntegrityRule rule)
        {
            ReferentialIntegrityRule r = new ReferentialIntegrityRule(typeof(T), foreignTable, foreignColumn, rule);
            lock (_staticLock)
            {
                _integrityRules.Add(r);
            }
            ReferentialIntegrityRules.Register(r);
            return r;
        }

        /// <summary>Override to declare the rules (IMPLEMENT_RELATEDTABLEEX); called once per type.</summary>
        protected virtual void AddReferentialIntegrityRules()
        {
        }

        /// <summary>The rules declared for T.</summary>
        public List<ReferentialIntegrityRule> GetReferentialIntegrityRules()
        {
            EnsureIntegrityRules();
            lock (_staticLock) return new List<ReferentialIntegrityRule>(_integrityRules);
        }

        private void EnsureIntegrityRules()
        {
            bool add;
            lock (_staticLock)
            {
                add = !_integrityRulesAdded;
                _integrityRulesAdded = true;
            }
            if (add) AddReferentialIntegrityRules();
        }

        /// <summary>
        /// Applies one rule while T's row is deleted: Cascade and SqlCascade delete the referring
        /// rows, SqlSetField sets their column to NULL, SqlRestrict and Abort refuse when any
        /// exist. Override to do more first (and call the base).
        /// </summary>
        protected virtual void DeleteReference(TransactionContext context, ReferentialIntegrityRule rule)
        {
            if ((rule.Rule & IntegrityRule.LEFT_JOIN) == IntegrityRule.LEFT_JOIN) return;
            object key = GetPrimaryKeyValue();
            TransactionContext ctx = TransactionContext.Enlist(rule.GetDatabaseKey(), context);
            if (!RuleTableExists(ctx, rule)) return;
            string where = rule.GetWhere();
            string table = ObjectSpace.SqlName(rule.ForeignTable);
            if ((rule.Rule & (IntegrityRule.Cascade | IntegrityRule.SqlCascade)) != 0)
            {
                ctx.ExecuteCommand("DELETE FROM " + table + " WHERE " + where, key);
            }
            else if ((rule.Rule & IntegrityRule.SqlSetField) != 0)
            {
                ctx.ExecuteCommand("UPDATE " + table + " SET " + ObjectSpace.SqlName(rule.ForeignColumn) + " = NULL WHERE " + where, key);
            }
            else if ((rule.Rule & (IntegrityRule.SqlRestrict | IntegrityRule.Abort)) != 0)
            {
                object n = ctx.ExecuteScalar("SELECT COUNT(*) FROM " + table + " WHERE " + where, key);
                if (n != null && Convert.ToInt64(n, CultureInfo.InvariantCulture) > 0)
                    throw new ReferentialIntegrityException(rule, key);
            }
        }

        /// <summary>
        /// Whether the database has the rule's table and column; a rule on a table the
        /// database does not have (an optional module's) is skipped.
        /// </summary>
        protected static bool RuleTableExists(TransactionContext context, ReferentialIntegrityRule rule)
        {
            return context.ObjectSpace.GetColumns(rule.ForeignTable).ContainsKey(rule.ForeignColumn);
        }

        /// <summary>Carries a rename of T's key to the rows the rules name (not for restrict rules).</summary>
        protected virtual void RenameReference(TransactionContext context, ReferentialIntegrityRule rule, object oldKey, object newKey)
        {
            if ((rule.Rule & IntegrityRule.LEFT_JOIN) == IntegrityRule.LEFT_JOIN) return;
            if ((rule.Rule & (IntegrityRule.Cascade | IntegrityRule.SqlCascade | IntegrityRule.SqlSetField | IntegrityRule.SqlRestrict)) == 0) return;
            TransactionContext ctx = TransactionContext.Enlist(rule.GetDatabaseKey(), context);
            if (!RuleTableExists(ctx, rule)) return;
            ctx.ExecuteCommand("UPDATE " + ObjectSpace.SqlName(rule.ForeignTable) + " SET " + ObjectSpace.SqlName(rule.ForeignColumn)
                + " = {1} WHERE " + rule.GetWhere(), oldKey, newKey);
        }

        #endregion

        #region Child lists

        /// <summary>
        /// The child list kept in property: loaded on first use with the C rows that refer to
        /// this object (through the mapping's relation, else the integrity rule on C's table),
        /// empty for a new object. The list is saved with this object.
        /// </summary>
        protected WORMapperBusinessListBase<C> GetRelatedChildList<C>(PropertyInfo<WORMapperBusinessListBase<C>> property)
            where C : WORMapperBusinessBase<C>
        {
            return GetRelatedChildList<C>(property, null);
        }

        protected WORMapperBusinessListBase<C> GetRelatedChildList<C>(PropertyInfo<WORMapperBusinessListBase<C>> property, string foreignColumn)
            where C : WORMapperBusinessBase<C>
        {
            lock (_staticLock)
            {
                if (!_childListProperties.Contains(property)) _childListProperties.Add(property);
            }
            if (FieldManager.FieldExists(property))
            {
                WORMapperBusinessListBase<C> existing = ReadProperty(property);
                if (existing != null) return existing;
            }
            List<C> items;
            if (IsNew)
                items = new List<C>();
            else
            {
                string filter = RelatedFilter(typeof(C), property.Name, foreignColumn, WORMapperBusinessBase<C>.Map);
                items = WORMapperBusinessBase<C>.Fetch(null, filter, null, new object[] { GetPrimaryKeyValue() }, 0, 0);
            }
            WORMapperBusinessListBase<C> list = WORMapperBusinessListBase<C>.FromItems(items, true);
            LoadProperty(property, list);
            return list;
        }

        /// <summary>
        /// After the key changed in memory, and before the child lists are saved: the loaded child
        /// lists' rows (also rows added to them) take the key in their foreign-key member, and the
        /// values of the relation's "column=value" conditions (such as TableType=0), and so are
        /// saved with them.
        /// </summary>
        protected void UpdateChildForeignKeys()
        {
            object key = GetPrimaryKeyValue();
            Csla.Core.IPropertyInfo[] props;
            lock (_staticLock) props = _childListProperties.ToArray();
            foreach (Csla.Core.IPropertyInfo p in props)
            {
                if (!FieldManager.FieldExists(p)) continue;
                IWORMapperChildList list = ReadProperty(p) as IWORMapperChildList;
                if (list == null) continue;
                IList<string> conditions;
                string column = ChildColumn(list.ChildType, p.Name, out conditions);
                if (column != null) list.SetForeignKey(column, key);
                foreach (string c in conditions)
                {
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(c, @"^\s*(\w+)\s*=\s*('?)([^']*)\2\s*$");
                    if (m.Success) list.SetForeignKey(m.Groups[1].Value, m.Groups[3].Value);
                }
            }
        }

        private string ChildColumn(Type childType, string propertyName, out IList<string> conditions)
        {
            conditions = new string[0];
            RelationMap r = Map.FindRelation(propertyName, childType.FullName);
            if (r != null) return r.ChildColumn;
            EntityMap childMap = Cfg.GetEntityMap(childType, null);
            foreach (ReferentialIntegrityRule rule in GetReferentialIntegrityRules())
                if (string.Equals(rule.ForeignTable, childMap.Table, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(rule.ForeignTable, childType.Name, StringComparison.OrdinalIgnoreCase))
                {
                    conditions = rule.Conditions;
                    return rule.ForeignColumn;
                }
            return null;
        }

        /// <summary>Sets the member behind column to value and marks the object changed.</summary>
        internal void SetColumnValue(string column, object value)
        {
            FieldMap f = Map.FindColumn(column);
            if (f == null) return;
            object old = Helper[f.Member];
            object v = ObjectSpace.ConvertValue(value, MemberType(f.Member));
            if (object.Equals(old, v)) return;
            CacheValue(f.Member, old);
            Helper[f.Member] = v;
            MarkDirty();
        }

        private string RelatedFilter(Type childType, string propertyName, string foreignColumn, EntityMap childMap)
        {
            if (string.IsNullOrEmpty(foreignColumn))
            {
                RelationMap r = Map.FindRelation(propertyName, childType.FullName);
                if (r != null) foreignColumn = r.ChildColumn;
            }
            if (string.IsNullOrEmpty(foreignColumn))
            {
                foreach (ReferentialIntegrityRule rule in GetReferentialIntegrityRules())
                {
                    if (string.Equals(rule.ForeignTable, childMap.Table, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(rule.ForeignTable, childType.Name, StringComparison.OrdinalIgnoreCase))
                        return rule.GetWhere();
                }
                throw new InvalidOperationException(string.Format("Mapping: no relation from {0} to {1} for {2}.", typeof(T).Name, childType.Name, propertyName));
            }
            return ObjectSpace.SqlName(childMap.Table) + "." + ObjectSpace.SqlName(foreignColumn) + " = {0}";
        }

        #endregion

        #region Saving

        /// <summary>
        /// Sets the key of a new object (e.g. from KeyGenerator); false leaves it as it is. Called
        /// when the object is created through the data portal.
        /// </summary>
        protected virtual bool GenerateKey()
        {
            return false;
        }

        /// <summary>Called in the transaction before the object's row is written.</summary>
        protected virtual void OnSave(TransactionContext transaction)
        {
        }

        /// <summary>Called in the transaction after the row and the child lists were written.</summary>
        protected virtual void OnSaved(TransactionContext transaction)
        {
        }

        /// <summary>Called in the transaction after the key changed from oldKey to newKey.</summary>
        protected virtual void OnRenamed(TransactionContext transaction, object oldKey, object newKey)
        {
        }

        /// <summary>Called in the transaction before the object's row is deleted.</summary>
        protected virtual void OnDelete(TransactionContext transaction)
        {
        }

        [NotUndoable]
        [NonSerialized]
        private bool _forceOnce;

        /// <summary>Saves in context; with forceUpdate the row is written even when nothing changed.</summary>
        public void Update(TransactionContext context, bool forceUpdate)
        {
            bool old = _forceOnce;
            _forceOnce = forceUpdate;
            try { Update(context); }
            finally { _forceOnce = old; }
        }

        /// <summary>The value of the public property of that name (null when there is none).</summary>
        public object GetPropertyValue(string propertyName)
        {
            System.Reflection.PropertyInfo p = GetType().GetProperty(propertyName);
            return p == null || !p.CanRead ? null : p.GetValue(this, null);
        }

        /// <summary>The value of the property (or persistent member) of that name, as V.</summary>
        public V GetFieldValue<V>(string name)
        {
            object o;
            System.Reflection.PropertyInfo p = GetType().GetProperty(name);
            if (p != null && p.CanRead)
                o = p.GetValue(this, null);
            else
            {
                FieldMap f = Map.FindMember(name) ?? Map.FindColumn(name);
                o = f == null ? null : Helper[f.Member];
            }
            return o == null ? default(V) : (V)ObjectSpace.ConvertValue(o, typeof(V));
        }

        /// <summary>Forgets the loaded child list of that property, so it is read again when next used.</summary>
        public void ClearChildProperty(string propertyName)
        {
            Csla.Core.IPropertyInfo[] props;
            lock (_staticLock) props = _childListProperties.ToArray();
            foreach (Csla.Core.IPropertyInfo p in props)
                if (string.Equals(p.Name, propertyName, StringComparison.Ordinal) && FieldManager.FieldExists(p))
                    LoadProperty(p, null);
        }

        /// <summary>The audit members that copies leave alone (who added/updated the row and when).</summary>
        [System.ComponentModel.Browsable(false)]
        public virtual string AddUIDMemberName { get { return "AddUID"; } }
        [System.ComponentModel.Browsable(false)]
        public virtual string UpdateUIDMemberName { get { return "UpdateUID"; } }
        [System.ComponentModel.Browsable(false)]
        public virtual string AddDateMemberName { get { return "AddDate"; } }
        [System.ComponentModel.Browsable(false)]
        public virtual string UpdateDateMemberName { get { return "UpdateDate"; } }

        /// <summary>
        /// Copies the persistent values of source into this object, except its key and the
        /// properties named in exclude (property or member names, any case).
        /// </summary>
        public void CopyDataFieldProperties(T source, string[] exclude)
        {
            if (source == null) return;
            HashSet<string> skip = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (exclude != null)
                foreach (string x in exclude)
                    if (!string.IsNullOrEmpty(x)) skip.Add(x);
            EntityMap map = Map;
            IObjectHelper from = source.Helper;
            foreach (FieldMap f in map.Fields)
            {
                if (f.Member == map.KeyMember) continue;
                string prop = DatabaseHelper.PropertyNameOf(typeof(T), f.Member);
                if (skip.Contains(f.Member) || (prop != null && skip.Contains(prop)) || skip.Contains(f.Column)) continue;
                object v = from[f.Member];
                if (!object.Equals(Helper[f.Member], v))
                {
                    CacheValue(f.Member, Helper[f.Member]);
                    Helper[f.Member] = v;
                }
            }
            MarkDirty();
        }

        /// <summary>Applies the integrity rules to the rows that refer to this object (as a delete would).</summary>
        public void DeleteReferences(TransactionContext context)
        {
            foreach (ReferentialIntegrityRule rule in GetReferentialIntegrityRules())
                DeleteReference(context, rule);
        }

        /// <summary>Write the row even when nothing changed.</summary>
        [System.ComponentModel.Browsable(false)]
        public virtual bool ForceUpdate
        {
            get { return false; }
        }

        protected override void DataPortal_Create()
        {
            GenerateKey();
            base.DataPortal_Create();
        }

        protected override void DataPortal_Insert()
        {
            RunInTransaction(Update);
        }

        protected override void DataPortal_Update()
        {
            RunInTransaction(Update);
        }

        protected override void DataPortal_DeleteSelf()
        {
            RunInTransaction(Update);
        }

        private static void RunInTransaction(Action<TransactionContext> work)
        {
            TransactionContext.ExecuteInTransaction(DatabaseKey, work);
        }

        /// <summary>
        /// Writes the object in context: delete when marked deleted, else insert or update its
        /// row (a changed key renames the row and the rows that refer to it) and save its loaded
        /// child lists. The caller commits or rolls back context.
        /// </summary>
        private bool _deferredDelete;

        /// <summary>
        /// A child row marked to be deleted when its list is saved. It stays in the list until
        /// then, so clearing the mark again keeps the same row.
        /// </summary>
        public bool DeferredDelete
        {
            get { return _deferredDelete; }
            set
            {
                if (_deferredDelete == value) return;
                _deferredDelete = value;
                MarkDirty();
            }
        }

        public virtual void Update(TransactionContext context)
        {
            if (context == null) throw new ArgumentNullException("context");
            if (!string.Equals(context.DatabaseKey, DatabaseKey, StringComparison.OrdinalIgnoreCase))
                context = TransactionContext.Enlist(DatabaseKey, context);
            if (IsDeleted || _deferredDelete)
            {
                if (!IsNew) DeleteRow(context);
                // New but unchanged: a later Update of the deleted object (T.Delete(context) then
                // "if (T.IsDirty) T.Update(context)") does not insert the row again.
                MarkNew();
                MarkClean();
                return;
            }
            if (!IsDirty && !ForceUpdate && !_forceOnce) return;
            EntityMap map = Map;
            if (map.ReadOnly) throw new InvalidOperationException("Mapping: " + typeof(T).Name + " is read-only.");
            OnSave(context);
            ObjectSpace os = context.ObjectSpace;
            IObjectHelper h = Helper;
            if (IsNew)
            {
                object key = context.Run((c, t) => os.Insert(c, t, map, h));
                if (map.AutoKey && key != null && map.KeyMember != null)
                    h[map.KeyMember] = ObjectSpace.ConvertValue(key, MemberType(map.KeyMember));
            }
            else if (IsSelfDirty || ForceUpdate || _forceOnce)
            {
                string keyMember = GetPrimaryKeyMember();
                object oldKey = null;
                bool renamed = keyMember != null && IsDirtyField(keyMember, out oldKey);
                if (!renamed) oldKey = GetPrimaryKeyValue();
                object newKey = GetPrimaryKeyValue();
                if (renamed)
                {
                    // A rename writes the row under its new key first when the rules cascade,
                    // so rows that refer to it can follow.
                    int n = context.Run((c, t) => os.Update(c, t, map, h, null, oldKey, _valueCache));
                    if (n == 0) throw new PersistenceException(string.Format("{0} '{1}' was not found to rename.", typeof(T).Name, oldKey));
                    foreach (ReferentialIntegrityRule rule in GetReferentialIntegrityRules())
                        RenameReference(context, rule, oldKey, newKey);
                    OnRenamed(context, oldKey, newKey);
                }
                else
                {
                    int n = context.Run((c, t) => os.Update(c, t, map, h, null, oldKey, _valueCache));
                    if (n == 0) throw new PersistenceException(string.Format("{0} '{1}' was not found to update.", typeof(T).Name, oldKey));
                }
            }
            UpdateChildLists(context);
            OnSaved(context);
            MarkOld();
        }

        private void UpdateChildLists(TransactionContext context)
        {
            // Children (also those added before the first save) take the key first.
            UpdateChildForeignKeys();
            Csla.Core.IPropertyInfo[] props;
            lock (_staticLock) props = _childListProperties.ToArray();
            foreach (Csla.Core.IPropertyInfo p in props)
            {
                if (!FieldManager.FieldExists(p)) continue;
                IWORMapperChildList list = ReadProperty(p) as IWORMapperChildList;
                if (list != null) list.UpdateChildren(context);
            }
        }

        string IWORMapperEntity.EntityDatabaseKey
        {
            get { return DatabaseKey; }
        }

        bool IWORMapperEntity.CanDeleteRow(TransactionContext context)
        {
            return IsNew || CanDeleteKey(context, GetOriginalPrimaryKeyValue());
        }

        void IWORMapperEntity.DeleteRow(TransactionContext context)
        {
            if (!IsNew) DeleteRow(context);
            MarkNew();
        }

        internal void DeleteRow(TransactionContext context)
        {
            if (Map.ReadOnly) throw new InvalidOperationException("Mapping: " + typeof(T).Name + " is read-only.");
            OnDelete(context);
            foreach (ReferentialIntegrityRule rule in GetReferentialIntegrityRules())
                DeleteReference(context, rule);
            EntityMap map = Map;
            object key = IsDirtyField(GetPrimaryKeyMember() ?? string.Empty) ? GetOriginalValue(GetPrimaryKeyMember()) : GetPrimaryKeyValue();
            ObjectSpace os = context.ObjectSpace;
            context.Run((c, t) => os.Delete(c, t, map, KeyArg(map, key)));
            Cfg.RaiseDeleted(this, context);
        }

        /// <summary>
        /// A copy of this object to be inserted as a new row: same values, marked new and
        /// changed, a database-made key cleared, child lists not carried over.
        /// </summary>
        public T CloneForCreate()
        {
            return CopyForCreate(false);
        }

        public T CopyForCreate()
        {
            return CopyForCreate(false);
        }

        /// <summary>As CloneForCreate; generateKey also gives the copy a new key (GenerateKey).</summary>
        public T CopyForCreate(bool generateKey)
        {
            T copy = Clone();
            copy.PrepareForCreate(generateKey);
            return copy;
        }

        private void PrepareForCreate(bool generateKey)
        {
            EntityMap map = Map;
            if (map.AutoKey && map.KeyMember != null)
            {
                Type kt = MemberType(map.KeyMember);
                Helper[map.KeyMember] = kt != null && kt.IsValueType && Nullable.GetUnderlyingType(kt) == null ? Activator.CreateInstance(kt) : null;
            }
            Csla.Core.IPropertyInfo[] props;
            lock (_staticLock) props = _childListProperties.ToArray();
            foreach (Csla.Core.IPropertyInfo p in props)
                if (FieldManager.FieldExists(p)) LoadProperty(p, null);
            MarkNew();
            _valueCache = null;
            if (generateKey) GenerateKey();
        }

        /// <summary>Marks the object deleted and writes that in context.</summary>
        public void Delete(TransactionContext context)
        {
            Delete();
            Update(context);
        }

        #endregion

        /// <summary>Checks the object's broken rules again (after what they depend on changed).</summary>
        public virtual void RecheckRules()
        {
            Csla.WORMapper.Validation.BrokenRulesAnalyzer.RecheckRules(ValidationRules, BrokenRulesCollection);
        }
    }

    /// <summary>
    /// A mapped entity that is saved (a PersistBase of the data layer). All of the mapping and
    /// saving is in WORMapperBusinessBase.
    /// </summary>
    [Serializable]
    public abstract class PersistBase<T> : WORMapperBusinessBase<T>
        where T : PersistBase<T>
    {
        protected PersistBase()
        {
        }
    }

    /// <summary>Raised when a restrict rule finds rows that still refer to the object.</summary>
    [Serializable]
    public class ReferentialIntegrityException : Exception
    {
        public ReferentialIntegrityException(ReferentialIntegrityRule rule, object key)
            : base(string.Format("{0} '{1}' cannot be deleted: rows of {2} ({3}) refer to it.",
                rule.PrimaryType == null ? string.Empty : rule.PrimaryType.Name, key, rule.ForeignTable, rule.ForeignColumn))
        {
            Rule = rule;
        }

        protected ReferentialIntegrityException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        [NonSerialized]
        private ReferentialIntegrityRule _rule;

        public ReferentialIntegrityRule Rule
        {
            get { return _rule; }
            private set { _rule = value; }
        }
    }
}
