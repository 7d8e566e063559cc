using System;
using System.Collections.Generic;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;

namespace Csla.WORMapper
{
    /// <summary>An object that can say which object holds it.</summary>
    public interface IChild
    {
        bool IsChild { get; }
        object GetParent();
    }

    namespace Util
    {
        /// <summary>Access to an object's validation rules and broken rules.</summary>
        public interface ICslaValidation
        {
            Csla.Validation.ValidationRules ValidationRules { get; }
            Csla.Validation.BrokenRulesCollection BrokenRulesCollection { get; }
        }

        /// <summary>An object whose broken rules can be checked again.</summary>
        public interface IRecheckRules
        {
            void RecheckRules();
        }
    }

    /// <summary>
    /// Base for the data layer's TransactionableObject&lt;T&gt; (ValviVik.PrireZa.Data.Util, which
    /// the business code names): a business object (not mapped) whose work is written in a
    /// transaction. Save runs Update(TransactionContext) through the data portal, inside the
    /// transaction already in progress for DatabaseKey or a new one (AutoBeginTrans) that commits
    /// when Update returns and rolls back when it throws.
    /// </summary>
    [Serializable]
    public abstract class TransactionableObjectBase<T> : Csla.BusinessBase<T>, ISimpleTransaction, IChild, ICslaValidation, IRecheckRules
        where T : TransactionableObjectBase<T>
    {
        private Guid _objectId = Guid.NewGuid();
        private bool _autoBeginTrans = true;

        protected TransactionableObjectBase()
        {
        }

        public static T Create()
        {
            return Csla.DataPortal.Create<T>();
        }

        public static T CreateChild()
        {
            T item = Csla.DataPortal.Create<T>();
            item.MarkAsChild();
            return item;
        }

        protected override object GetIdValue()
        {
            return _objectId;
        }

        /// <summary>A copy of this object marked new (to be saved as another one).</summary>
        public T CloneForCreate()
        {
            T copy = Clone();
            copy.MarkNew();
            copy._objectId = Guid.NewGuid();
            return copy;
        }

        public object GetUniqueId()
        {
            return GetIdValue();
        }

        /// <summary>The database the transaction is opened on.</summary>
        protected virtual string DatabaseKey
        {
            get { return Cfg.DefaultDatabaseKey; }
        }

        /// <summary>Opens a transaction on DatabaseKey (the caller commits or rolls back and disposes it).</summary>
        protected TransactionContext BeginTransaction()
        {
            TransactionContext context = new TransactionContext(DatabaseKey);
            context.BeginTrans();
            return context;
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool ForceUpdate
        {
            get { return false; }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual bool AutoBeginTrans
        {
            get { return _autoBeginTrans; }
            set { _autoBeginTrans = value; }
        }

        /// <summary>Called before the transaction of a save is opened.</summary>
        protected virtual void OnBeginTrans()
        {
        }

        /// <summary>The work of a save, in context.</summary>
        public virtual void Update(TransactionContext context)
        {
            throw new NotSupportedException(GetType().Name + " does not save.");
        }

        [Csla.RunLocal]
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
        }

        protected override void DataPortal_Insert()
        {
            DoInsertOrUpdate();
        }

        protected override void DataPortal_Update()
        {
            DoInsertOrUpdate();
        }

        private void DoInsertOrUpdate()
        {
            if (!IsDirty && !ForceUpdate) return;
            TransactionContext context = TransactionContext.GetTransactionContext(DatabaseKey);
            if (!AutoBeginTrans || context.TransactionInProgress)
            {
                Update(context);
                return;
            }
            OnBeginTrans();
            using (TransactionContext tc = BeginTransaction())
            {
                try
                {
                    Update(tc);
                    tc.Commit();
                }
                catch (Exception e)
                {
                    tc.Rollback(e);
                    throw;
                }
            }
        }

        public virtual bool IsSaved()
        {
            return !IsNew && !IsDirty;
        }

        public override T Save()
        {
            if (!IsValid && !IsDeleted)
                throw new ValidationExceptionEx(this);
            if (!IsDirty && !ForceUpdate) return (T)this;
            return base.Save();
        }

        public T Save(bool forceUpdate)
        {
            if (forceUpdate)
            {
                MarkOld();
                MarkDirty(true);
            }
            return Save();
        }

        /// <summary>Saves without throwing: false and the exception when the save failed.</summary>
        public bool Save(out T result)
        {
            Exception e;
            return Save(out result, out e);
        }

        public bool Save(out T result, out Exception exception)
        {
            try
            {
                result = Save();
                exception = null;
                return true;
            }
            catch (Exception e)
            {
                result = (T)this;
                exception = e;
                return false;
            }
        }

        /// <summary>Registers a dependency property (a related entity found by a key property).</summary>
        protected static DependencyPropertyInfo<P, K> RegisterProperty<P, K>(DependencyPropertyInfo<P, K> info)
            where P : WORMapperBusinessBase<P>
        {
            RegisterProperty<P>(info);
            return info;
        }

        /// <summary>Sets a dependency property and the key property to the new object's key.</summary>
        protected void SetDependencyProperty<P, K>(DependencyPropertyInfo<P, K> propertyInfo, P newValue, Csla.PropertyInfo<K> keyValuePropertyInfo)
            where P : WORMapperBusinessBase<P>
        {
            K keyValue;
            SetDependencyProperty(propertyInfo, newValue, out keyValue);
            SetProperty(keyValuePropertyInfo, keyValue);
        }

        protected void SetDependencyProperty<P, K>(DependencyPropertyInfo<P, K> propertyInfo, P newValue, out K keyValue)
            where P : WORMapperBusinessBase<P>
        {
            SetProperty(propertyInfo, newValue);
            DependencyPropertyData<P, K> data = (DependencyPropertyData<P, K>)FieldManager.GetFieldData(propertyInfo);
            keyValue = newValue == null ? default(K) : (K)WelsaZa.ObjectSpace.ConvertValue(newValue.GetPrimaryKeyValue(), typeof(K));
            data.KeyValue = keyValue;
        }

        /// <summary>
        /// The object of a dependency property for keyValue: the one held when it was read for
        /// the same key, else the entity read by that key (null when none or the key is empty).
        /// </summary>
        protected P GetDependencyProperty<P, K>(DependencyPropertyInfo<P, K> propertyInfo, K keyValue)
            where P : WORMapperBusinessBase<P>
        {
            DependencyPropertyData<P, K> data = FieldManager.GetFieldData(propertyInfo) as DependencyPropertyData<P, K>;
            if (object.Equals(keyValue, default(K)) || (keyValue is string && ((string)(object)keyValue).Length == 0))
            {
                if (data != null && data.Value != null)
                {
                    LoadProperty(propertyInfo, (P)null);
                    data.KeyValue = default(K);
                }
                return null;
            }
            if (data != null && (object.Equals(data.KeyValue, keyValue) || (data.Value != null && data.Value.IsNew)))
                return ReadProperty(propertyInfo);
            P obj = WORMapperBusinessBase<P>.Get(keyValue);
            LoadProperty(propertyInfo, obj);
            data = (DependencyPropertyData<P, K>)FieldManager.GetFieldData(propertyInfo);
            data.KeyValue = keyValue;
            return obj;
        }

        public object GetParent()
        {
            return Parent;
        }

        Csla.Validation.ValidationRules ICslaValidation.ValidationRules
        {
            get { return ValidationRules; }
        }

        Csla.Validation.BrokenRulesCollection ICslaValidation.BrokenRulesCollection
        {
            get { return BrokenRulesCollection; }
        }

        [NotUndoable]
        private Dictionary<string, object> _valueCache;

        /// <summary>Before a property changes: keeps its old value as its original (CacheValue).</summary>
        protected void OnPropertyChanging(string propertyName, object oldValue, string memberName)
        {
            CacheValue(string.IsNullOrEmpty(propertyName) ? memberName : propertyName, oldValue);
        }

        /// <summary>Throws a ValidationExceptionEx when the object has broken rules.</summary>
        protected void CheckIsValid()
        {
            if (!IsValid)
                throw new ValidationExceptionEx(this);
        }

        /// <summary>Whether CacheValue keeps the original of the property (all by default).</summary>
        protected virtual bool OnCacheProperty(string propertyName)
        {
            return true;
        }

        /// <summary>Keeps value as the original of the property unless one is kept already.</summary>
        protected void CacheValue(string propertyName, object value)
        {
            if (propertyName == null || !OnCacheProperty(propertyName)) return;
            if (_valueCache == null) _valueCache = new Dictionary<string, object>(StringComparer.Ordinal);
            if (!_valueCache.ContainsKey(propertyName))
                _valueCache[propertyName] = value;
        }

        /// <summary>The kept original of the property, or its current value when none is kept.</summary>
        protected object GetOriginalValue(string propertyName)
        {
            object v;
            if (_valueCache != null && _valueCache.TryGetValue(propertyName, out v)) return v;
            System.Reflection.PropertyInfo p = GetType().GetProperty(propertyName);
            return p == null ? null : p.GetValue(this, null);
        }

        /// <summary>Whether the property differs from the original kept by CacheValue.</summary>
        public bool IsDirtyProperty(string propertyName)
        {
            object original;
            if (_valueCache == null || !_valueCache.TryGetValue(propertyName, out original)) return false;
            System.Reflection.PropertyInfo p = GetType().GetProperty(propertyName);
            object current = p == null ? null : p.GetValue(this, null);
            return !object.Equals(original, current);
        }

        /// <summary>Forgets the kept originals (after a save).</summary>
        protected void ClearValueCache()
        {
            _valueCache = null;
        }

        public virtual void RecheckRules()
        {
            BrokenRulesAnalyzer.RecheckRules(ValidationRules, BrokenRulesCollection);
        }
    }

    /// <summary>
    /// Command through the data portal that works on an argument A in a transaction: Execute(A)
    /// runs Execute(TransactionContext) on the server side, inside the transaction in progress
    /// for the database key or a new one (AutoBeginTrans), and returns the argument after.
    /// </summary>
    [Serializable]
    public abstract class TransactionalCommand<C, A> : Csla.CommandBase
        where C : TransactionalCommand<C, A>
    {
        protected A _arg;
        protected string _databaseKey = Cfg.DefaultDatabaseKey;
        private bool _autoBeginTrans = true;

        public A Argument
        {
            get { return _arg; }
            protected set { _arg = value; }
        }

        public virtual bool AutoBeginTrans
        {
            get { return _autoBeginTrans; }
            set { _autoBeginTrans = value; }
        }

        public static C CreateCommand(A arg, string databaseKey)
        {
            C cmd = (C)Activator.CreateInstance(typeof(C), true);
            cmd._arg = arg;
            cmd._databaseKey = string.IsNullOrEmpty(databaseKey) ? Cfg.DefaultDatabaseKey : databaseKey;
            return cmd;
        }

        public static A Execute(A arg)
        {
            return Execute(arg, Cfg.DefaultDatabaseKey);
        }

        public static A Execute(A arg, string databaseKey)
        {
            return CreateCommand(arg, databaseKey).Execute()._arg;
        }

        /// <summary>Runs this command through the data portal; returns the command after.</summary>
        public C Execute()
        {
            return Csla.DataPortal.Execute<C>((C)this);
        }

        protected abstract void Execute(TransactionContext context);

        protected override void DataPortal_Execute()
        {
            TransactionContext context = TransactionContext.GetTransactionContext(_databaseKey);
            if (!AutoBeginTrans || context.TransactionInProgress)
                Execute(context);
            else
                TransactionContext.ExecuteInTransaction(_databaseKey, Execute);
        }
    }

    /// <summary>A transactional command with a second argument (_arg2).</summary>
    [Serializable]
    public abstract class TransactionalCommand<C, A, A2> : TransactionalCommand<C, A>
        where C : TransactionalCommand<C, A, A2>
    {
        protected A2 _arg2;

        public A2 Argument2
        {
            get { return _arg2; }
        }

        public static C CreateCommand(A arg, A2 arg2, string databaseKey)
        {
            C cmd = CreateCommand(arg, databaseKey);
            cmd._arg2 = arg2;
            return cmd;
        }

        public static C Execute(A arg, A2 arg2)
        {
            return CreateCommand(arg, arg2, Cfg.DefaultDatabaseKey).Execute();
        }

        public static C Execute(A arg, A2 arg2, string databaseKey)
        {
            return CreateCommand(arg, arg2, databaseKey).Execute();
        }
    }

    /// <summary>A transactional command with a second and a third argument (_arg2, _arg3).</summary>
    [Serializable]
    public abstract class TransactionalCommand<C, A, A2, A3> : TransactionalCommand<C, A, A2>
        where C : TransactionalCommand<C, A, A2, A3>
    {
        protected A3 _arg3;

        public A3 Argument3
        {
            get { return _arg3; }
        }

        public static C CreateCommand(A arg, A2 arg2, A3 arg3, string databaseKey)
        {
            C cmd = CreateCommand(arg, arg2, databaseKey);
            cmd._arg3 = arg3;
            return cmd;
        }

        public static C Execute(A arg, A2 arg2, A3 arg3)
        {
            return CreateCommand(arg, arg2, arg3, Cfg.DefaultDatabaseKey).Execute();
        }

        public static C Execute(A arg, A2 arg2, A3 arg3, string databaseKey)
        {
            return CreateCommand(arg, arg2, arg3, databaseKey).Execute();
        }
    }

    /// <summary>Command through the data portal with a result R: Execute() runs DataPortal_Execute.</summary>
    [Serializable]
    public abstract class Command<R, C> : Csla.CommandBase
        where C : Command<R, C>
    {
        protected R _result;

        public R Result
        {
            get { return _result; }
        }

        public static R Execute()
        {
            C cmd = (C)Activator.CreateInstance(typeof(C), true);
            cmd = Csla.DataPortal.Execute<C>(cmd);
            return cmd._result;
        }
    }

    /// <summary>Command through the data portal with an argument A and a result R.</summary>
    [Serializable]
    public abstract class CommandWithArg<R, C, A> : Csla.CommandBase
        where C : CommandWithArg<R, C, A>
    {
        protected A _arg;
        protected R _result;

        public A Argument
        {
            get { return _arg; }
        }

        public R Result
        {
            get { return _result; }
        }

        public static R Execute(A arg)
        {
            C cmd = (C)Activator.CreateInstance(typeof(C), true);
            cmd._arg = arg;
            cmd = Csla.DataPortal.Execute<C>(cmd);
            return cmd._result;
        }
    }

    internal static class ListItems
    {
        /// <summary>Writes one item of a transactional list in context (the item is an ISimpleTransaction).</summary>
        public static void Update(object item, TransactionContext context)
        {
            ISimpleTransaction t = item as ISimpleTransaction;
            if (t == null)
                throw new NotSupportedException(item.GetType().Name + " can not be saved in a transaction (it is no ISimpleTransaction).");
            t.Update(context);
        }
    }

    /// <summary>Root list of transactionable objects saved together (Update in one transaction).</summary>
    [Serializable]
    public class ManagedRootList<C> : Csla.BusinessListBase<ManagedRootList<C>, C>, ISimpleTransaction
        where C : Csla.BusinessBase<C>
    {
        protected virtual string DatabaseKey
        {
            get { return Cfg.DefaultDatabaseKey; }
        }

        public virtual void Update(TransactionContext context)
        {
            foreach (C item in this)
                if (item.IsDirty) ListItems.Update(item, context);
        }

        protected override void DataPortal_Update()
        {
            TransactionContext.ExecuteInTransaction(DatabaseKey, Update);
        }
    }

    /// <summary>List of transactionable children, saved with its parent or on its own.</summary>
    [Serializable]
    public class TransactionalObjectBusinessList<L, C> : Csla.BusinessListBase<L, C>, ISimpleTransaction
        where L : TransactionalObjectBusinessList<L, C>
        where C : Csla.BusinessBase<C>
    {
        public static L Create()
        {
            return (L)Activator.CreateInstance(typeof(L), true);
        }

        protected virtual string DatabaseKey
        {
            get { return Cfg.DefaultDatabaseKey; }
        }

        protected virtual void AddBusinessRules()
        {
        }

        public virtual void Update(TransactionContext context)
        {
            foreach (C item in this)
                if (item.IsDirty) ListItems.Update(item, context);
        }

        protected override void DataPortal_Update()
        {
            TransactionContext.ExecuteInTransaction(DatabaseKey, Update);
        }
    }

    /// <summary>List of transactionable children made one per entity E (CreateChild).</summary>
    [Serializable]
    public class TransactionalObjectBusinessList<L, C, E> : TransactionalObjectBusinessList<L, C>
        where L : TransactionalObjectBusinessList<L, C, E>
        where C : Csla.BusinessBase<C>
        where E : WORMapperBusinessBase<E>
    {
        public virtual C CreateChild(E source)
        {
            throw new NotSupportedException(GetType().Name + " does not create children.");
        }

        /// <summary>A list with one child per E row of the filter.</summary>
        public static L GetAll(string filter, string sort, params object[] args)
        {
            L list = Create();
            list.AddAll(WORMapperBusinessBase<E>.Fetch(null, filter, sort, args, 0, 0));
            return list;
        }

        public void AddAll(IEnumerable<E> sources)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (E e in sources) Add(CreateChild(e));
            RaiseListChangedEvents = raise;
        }
    }

    /// <summary>Root list of transactionable objects, each saved on its own (SaveItem).</summary>
    [Serializable]
    public class TransactionalObjectEditableRootListBase<L, C> : Csla.BusinessListBase<L, C>
        where L : TransactionalObjectEditableRootListBase<L, C>
        where C : Csla.BusinessBase<C>
    {
        public static L Create()
        {
            return (L)Activator.CreateInstance(typeof(L), true);
        }

        protected virtual void AddBusinessRules()
        {
        }

        /// <summary>Saves item index and puts the saved object in its place.</summary>
        public virtual C SaveItem(int index)
        {
            if (index < 0 || index >= Count) return null;
            C item = this[index];
            C saved = item.Save();
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            this[index] = saved;
            RaiseListChangedEvents = raise;
            return saved;
        }

        public virtual void Update(TransactionContext context)
        {
            foreach (C item in this)
                if (item.IsDirty) ListItems.Update(item, context);
        }
    }

    /// <summary>Root list of transactionable objects made one per entity E, each saved on its own.</summary>
    [Serializable]
    public class TransactionalObjectEditableRootList<L, C, E> : TransactionalObjectEditableRootListBase<L, C>
        where L : TransactionalObjectEditableRootList<L, C, E>
        where C : Csla.BusinessBase<C>
        where E : WORMapperBusinessBase<E>
    {
        public virtual C CreateChild(E source)
        {
            throw new NotSupportedException(GetType().Name + " does not create children.");
        }

        public static L GetAll(string filter, string sort, params object[] args)
        {
            L list = Create();
            list.AddAll(WORMapperBusinessBase<E>.Fetch(null, filter, sort, args, 0, 0));
            return list;
        }

        public void AddAll(IEnumerable<E> sources)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (E e in sources) Add(CreateChild(e));
            RaiseListChangedEvents = raise;
        }
    }

    [Serializable]
    public class TransactionalObjectEditableRootListEx<L, C, E> : TransactionalObjectEditableRootList<L, C, E>
        where L : TransactionalObjectEditableRootListEx<L, C, E>
        where C : Csla.BusinessBase<C>
        where E : WORMapperBusinessBase<E>
    {
    }
}

namespace Csla.WORMapper
{
    /// <summary>
    /// A helper that loads what it needs (LoadObjects) and then works it out (ProcessObjects) on
    /// the data portal's server side, leaving its answer in _result.
    /// </summary>
    [Serializable]
    public abstract class HelperBase<T> : Csla.CommandBase
        where T : HelperBase<T>
    {
        protected object _result;

        protected abstract void LoadObjects();

        protected abstract void ProcessObjects();

        protected override void DataPortal_Execute()
        {
            LoadObjects();
            ProcessObjects();
        }

        /// <summary>Runs the helper through the data portal and returns its result.</summary>
        public static object Execute(T helper)
        {
            return Csla.DataPortal.Execute<T>(helper)._result;
        }
    }
}
