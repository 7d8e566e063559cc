// Stand-in for CSLA .NET 3.x: Csla.Core.BusinessBase (state tracking, managed properties,
// validation and authorization hooks, n-level undo, data portal hooks of an editable object),
// written from the calls this project makes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using Csla.Core.FieldManager;
using Csla.Validation;

namespace Csla.Core
{
    /// <summary>Raised by a parent when one of its child objects or lists changed.</summary>
    public class ChildChangedEventArgs : EventArgs
    {
        public ChildChangedEventArgs(object childObject, PropertyChangedEventArgs propertyArgs, ListChangedEventArgs listArgs)
        {
            ChildObject = childObject;
            PropertyChangedArgs = propertyArgs;
            ListChangedArgs = listArgs;
        }
        public object ChildObject { get; private set; }
        public PropertyChangedEventArgs PropertyChangedArgs { get; private set; }
        public ListChangedEventArgs ListChangedArgs { get; private set; }
    }

    /// <summary>
    /// An editable business object. New objects start new and dirty; MarkOld (after a fetch or a
    /// save) makes them clean. Managed properties live in the FieldManager; SetProperty checks
    /// write access, stores the value, runs the property's rules and raises PropertyChanged.
    /// </summary>
    [Serializable]
    public abstract class BusinessBase : UndoableBase, IEditableBusinessObject, IEditableObject, ICloneable,
        IDataErrorInfo, Security.IAuthorizeReadWrite, IParent
    {
        private bool _isNew = true;
        private bool _isDeleted;
        private bool _isDirty = true;
        [NotUndoable]
        private bool _isChild;
        [NotUndoable, NonSerialized]
        private IParent _parent;
        [NotUndoable]
        private int _editLevelAdded;
        [NotUndoable]
        private bool _neverCommitted = true;
        [NotUndoable]
        private bool _disableIEditableObject;
        [NotUndoable]
        private ValidationRules _validationRules;
        [NotUndoable]
        private Security.AuthorizationRules _authorizationRules;
        [NotUndoable]
        private Stack<BrokenRulesCollection> _brokenRulesStack;
        private FieldDataManager _fieldManager;
        [NotUndoable, NonSerialized]
        private EventHandler<ChildChangedEventArgs> _childChanged;

        protected BusinessBase()
        {
            _fieldManager = new FieldDataManager(GetType());
            Initialize();
            InitializeBusinessRules();
            InitializeAuthorizationRules();
        }

        /// <summary>Called first in the constructor.</summary>
        protected virtual void Initialize() { }

        private void InitializeBusinessRules()
        {
            ValidationRules.SetTarget(this);
            ValidationRules.LoadTypeRules(GetType(), AddBusinessRules);
            ValidationRules.ResetInstanceRules();
            AddInstanceBusinessRules();
        }

        private void InitializeAuthorizationRules()
        {
            AuthorizationRules.LoadTypeRules(GetType(), AddAuthorizationRules);
            AddInstanceAuthorizationRules();
        }

        #region status

        [Browsable(false)]
        public bool IsNew { get { return _isNew; } }

        [Browsable(false)]
        public virtual bool IsDeleted { get { return _isDeleted; } }

        /// <summary>True when this object or one of its children changed.</summary>
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get { return IsSelfDirty || (_fieldManager != null && _fieldManager.IsDirty()); }
        }

        [Browsable(false)]
        public virtual bool IsSelfDirty { get { return _isDirty; } }

        /// <summary>True when no Error rule is broken on this object or its children.</summary>
        [Browsable(false)]
        public virtual bool IsValid
        {
            get { return IsSelfValid && (_fieldManager == null || _fieldManager.IsValid()); }
        }

        [Browsable(false)]
        public virtual bool IsSelfValid { get { return ValidationRules.IsValid; } }

        /// <summary>
        /// Only dirty, valid and not busy count here; CSLA's IsSavable also requires that the
        /// current user may create, edit or delete an object of this type, chosen by IsNew and
        /// IsDeleted, so an object can be savable in this stub where CSLA reports false.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsSavable { get { return IsDirty && IsValid && !IsBusy; } }

        /// <summary>Rules run synchronously here, so an object is never busy.</summary>
        [Browsable(false)]
        public virtual bool IsBusy { get { return false; } }

        [Browsable(false)]
        public bool IsChild { get { return _isChild; } }

        protected virtual void MarkNew()
        {
            _isNew = true;
            _isDeleted = false;
            MarkDirty();
        }

        protected virtual void MarkOld()
        {
            _isNew = false;
            MarkClean();
        }

        protected virtual void MarkDeleted()
        {
            _isDeleted = true;
            MarkDirty();
        }

        protected void MarkDirty()
        {
            MarkDirty(false);
        }

        protected virtual void MarkDirty(bool suppressEvent)
        {
            _isDirty = true;
            if (!suppressEvent)
                OnUnknownPropertyChanged();
        }

        protected virtual void MarkClean()
        {
            _isDirty = false;
            if (_fieldManager != null)
                _fieldManager.MarkClean();
            OnUnknownPropertyChanged();
        }

        protected virtual void MarkAsChild()
        {
            _isChild = true;
        }

        internal void MarkNewInternal() { MarkNew(); }
        internal void MarkOldInternal() { MarkOld(); }
        internal void MarkAsChildInternal() { MarkAsChild(); }

        /// <summary>Marks a root object for deletion; the next Save deletes it.</summary>
        public virtual void Delete()
        {
            if (IsChild)
                throw new NotSupportedException(Properties.Resources.ChildDeleteException);
            MarkDeleted();
        }

        void IEditableBusinessObject.DeleteChild()
        {
            BindingEdit = false;
            MarkDeleted();
        }

        int IEditableBusinessObject.EditLevelAdded
        {
            get { return _editLevelAdded; }
            set { _editLevelAdded = value; }
        }

        #endregion

        #region parent

        /// <summary>The list or object that holds this child.</summary>
        [Browsable(false)]
        protected IParent Parent { get { return _parent; } }

        IParent IParent.Parent { get { return _parent; } }

        public virtual void SetParent(IParent parent)
        {
            _parent = parent;
        }

        void IParent.RemoveChild(IEditableBusinessObject child)
        {
            // a child object removes itself from a managed field
            foreach (IPropertyInfo info in FieldManager.GetRegisteredProperties())
            {
                IFieldData data = FieldManager.GetFieldData(info);
                if (data != null && ReferenceEquals(data.Value, child))
                    FieldManager.RemoveField(info);
            }
        }

        void IParent.ApplyEditChild(IEditableBusinessObject child) { }

        #endregion

        #region undo

        public void BeginEdit()
        {
            CopyState(EditLevel + 1);
        }

        public void CancelEdit()
        {
            UndoChanges(EditLevel - 1);
        }

        public void ApplyEdit()
        {
            _neverCommitted = false;
            AcceptChanges(EditLevel - 1);
        }

        /// <summary>When true, data binding's IEditableObject calls do nothing.</summary>
        [Browsable(false)]
        protected bool DisableIEditableObject
        {
            get { return _disableIEditableObject; }
            set { _disableIEditableObject = value; }
        }

        void IEditableObject.BeginEdit()
        {
            if (!_disableIEditableObject && !BindingEdit)
            {
                BindingEdit = true;
                BeginEdit();
            }
        }

        void IEditableObject.CancelEdit()
        {
            if (!_disableIEditableObject && BindingEdit)
            {
                CancelEdit();
                BindingEdit = false;
                // a new child that was never committed leaves its parent list again
                if (IsNew && _neverCommitted && EditLevel <= _editLevelAdded && _parent != null)
                    _parent.RemoveChild(this);
            }
        }

        void IEditableObject.EndEdit()
        {
            if (!_disableIEditableObject && BindingEdit)
            {
                ApplyEdit();
                BindingEdit = false;
            }
        }

        internal override void PushFrameworkState()
        {
            if (_brokenRulesStack == null)
                _brokenRulesStack = new Stack<BrokenRulesCollection>();
            _brokenRulesStack.Push(ValidationRules.BrokenRulesList.Copy());
        }

        internal override void PopFrameworkState(bool restore)
        {
            if (_brokenRulesStack == null || _brokenRulesStack.Count == 0)
                return;
            BrokenRulesCollection saved = _brokenRulesStack.Pop();
            if (restore)
                ValidationRules.BrokenRulesList = saved;
        }

        protected override void UndoChangesComplete()
        {
            BindingEdit = false;
            ValidationRules.SetTarget(this);
            HookChildren();
            OnUnknownPropertyChanged();
            base.UndoChangesComplete();
        }

        protected override void AcceptChangesComplete()
        {
            BindingEdit = false;
            if (_parent != null)
                _parent.ApplyEditChild(this);
            base.AcceptChangesComplete();
        }

        #endregion

        #region validation

        /// <summary>The object's validation rules.</summary>
        protected ValidationRules ValidationRules
        {
            get
            {
                if (_validationRules == null)
                    _validationRules = new ValidationRules(this);
                return _validationRules;
            }
        }

        /// <summary>Adds the rules shared by all objects of the type (runs once per type).</summary>
        protected virtual void AddBusinessRules() { }

        /// <summary>Adds rules for this object only (runs for each object).</summary>
        protected virtual void AddInstanceBusinessRules() { }

        [Browsable(false)]
        public virtual BrokenRulesCollection BrokenRulesCollection
        {
            get { return ValidationRules.GetBrokenRules(); }
        }

        #endregion

        #region authorization

        protected Security.AuthorizationRules AuthorizationRules
        {
            get
            {
                if (_authorizationRules == null)
                    _authorizationRules = new Security.AuthorizationRules();
                return _authorizationRules;
            }
        }

        protected virtual void AddAuthorizationRules() { }

        protected virtual void AddInstanceAuthorizationRules() { }

        /// <summary>The property name of the property whose getter or setter called.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCallingPropertyName()
        {
            StackFrame frame = new StackFrame(2, false);
            string name = frame.GetMethod() == null ? string.Empty : frame.GetMethod().Name;
            if (name.StartsWith("get_") || name.StartsWith("set_"))
                name = name.Substring(4);
            return name;
        }

        public virtual bool CanReadProperty(string propertyName)
        {
            return AuthorizationRules.CanRead(propertyName);
        }

        public bool CanReadProperty(string propertyName, bool throwOnFalse)
        {
            bool result = CanReadProperty(propertyName);
            if (throwOnFalse && !result)
                throw new SecurityException(string.Format(Properties.Resources.PropertyGetNotAllowed, propertyName));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanReadProperty(bool throwOnFalse)
        {
            return CanReadProperty(GetCallingPropertyName(), throwOnFalse);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanReadProperty()
        {
            return CanReadProperty(GetCallingPropertyName(), false);
        }

        public virtual bool CanWriteProperty(string propertyName)
        {
            return AuthorizationRules.CanWrite(propertyName);
        }

        public bool CanWriteProperty(string propertyName, bool throwOnFalse)
        {
            bool result = CanWriteProperty(propertyName);
            if (throwOnFalse && !result)
                throw new SecurityException(string.Format(Properties.Resources.PropertySetNotAllowed, propertyName));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanWriteProperty(bool throwOnFalse)
        {
            return CanWriteProperty(GetCallingPropertyName(), throwOnFalse);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanWriteProperty()
        {
            return CanWriteProperty(GetCallingPropertyName(), false);
        }

        public virtual bool CanExecuteMethod(string methodName)
        {
            return AuthorizationRules.CanExecute(methodName);
        }

        public bool CanExecuteMethod(string methodName, bool throwOnFalse)
        {
            bool result = CanExecuteMethod(methodName);
            if (throwOnFalse && !result)
                throw new SecurityException(string.Format(Properties.Resources.MethodExecuteNotAllowed, methodName));
            return result;
        }

        #endregion

        #region property change

        /// <summary>Runs the property's rules, marks the object dirty and raises PropertyChanged.</summary>
        protected virtual void PropertyHasChanged(string propertyName)
        {
            ValidationRules.CheckRules(propertyName);
            MarkDirty(true);
            // Only the changed property is announced (its dependent properties' rules are rechecked
            // above): a listener that sets a message on a dependent property keeps it.
            OnPropertyChanged(propertyName);
        }

        protected void PropertyHasChanged(IPropertyInfo propertyInfo)
        {
            PropertyHasChanged(propertyInfo.Name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void PropertyHasChanged()
        {
            PropertyHasChanged(GetCallingPropertyName());
        }

        [Browsable(false)]
        protected FieldDataManager FieldManager
        {
            get
            {
                if (_fieldManager == null)
                    _fieldManager = new FieldDataManager(GetType());
                return _fieldManager;
            }
        }

        private static bool ValuesDiffer<P>(P oldValue, P newValue)
        {
            if (oldValue == null)
                return newValue != null;
            if (oldValue is IBusinessObject)
                return !ReferenceEquals(oldValue, newValue);
            return !oldValue.Equals(newValue);
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo)
        {
            return GetProperty(propertyInfo, Security.NoAccessBehavior.SuppressException);
        }

        protected P GetProperty<P>(PropertyInfo<P> propertyInfo, Security.NoAccessBehavior noAccess)
        {
            if (CanReadProperty(propertyInfo.Name, noAccess == Security.NoAccessBehavior.ThrowException))
                return ReadProperty(propertyInfo);
            return propertyInfo.DefaultValue;
        }

        /// <summary>For a property kept in a private field: the field when reading is allowed.</summary>
        protected P GetProperty<P>(PropertyInfo<P> propertyInfo, P field)
        {
            if (CanReadProperty(propertyInfo.Name, false))
                return field;
            return propertyInfo.DefaultValue;
        }

        protected object GetProperty(IPropertyInfo propertyInfo)
        {
            if (CanReadProperty(propertyInfo.Name, false))
                return ReadProperty(propertyInfo);
            return propertyInfo.DefaultValue;
        }

        /// <summary>The stored value without an access check; the default when none is stored.</summary>
        protected P ReadProperty<P>(PropertyInfo<P> propertyInfo)
        {
            IFieldData data = FieldManager.GetFieldData(propertyInfo);
            if (data == null)
                return propertyInfo.DefaultValue;
            IFieldData<P> typed = data as IFieldData<P>;
            if (typed != null)
                return typed.Value;
            return (P)data.Value;
        }

        protected object ReadProperty(IPropertyInfo propertyInfo)
        {
            IFieldData data = FieldManager.GetFieldData(propertyInfo);
            return data == null ? propertyInfo.DefaultValue : data.Value;
        }

        protected void SetProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            SetProperty(propertyInfo, newValue, Security.NoAccessBehavior.ThrowException);
        }

        protected void SetProperty<P>(PropertyInfo<P> propertyInfo, P newValue, Security.NoAccessBehavior noAccess)
        {
            if (!CanWriteProperty(propertyInfo.Name, noAccess == Security.NoAccessBehavior.ThrowException))
                return;
            if (newValue == null && typeof(P) == typeof(string))
                newValue = (P)(object)string.Empty;
            P oldValue = ReadProperty(propertyInfo);
            if (ValuesDiffer(oldValue, newValue))
            {
                OnPropertyChanging(propertyInfo.Name);
                UnhookChild(oldValue);
                FieldManager.SetFieldData(propertyInfo, newValue);
                HookChild(newValue);
                PropertyHasChanged(propertyInfo.Name);
            }
        }

        protected void SetProperty(IPropertyInfo propertyInfo, object newValue)
        {
            if (!CanWriteProperty(propertyInfo.Name, true))
                return;
            if (newValue == null && propertyInfo.Type == typeof(string))
                newValue = string.Empty;
            object oldValue = ReadProperty(propertyInfo);
            if (ValuesDiffer(oldValue, newValue))
            {
                OnPropertyChanging(propertyInfo.Name);
                UnhookChild(oldValue);
                FieldManager.SetFieldData(propertyInfo, newValue);
                HookChild(newValue);
                PropertyHasChanged(propertyInfo.Name);
            }
        }

        /// <summary>For a property kept in a private field: sets the field and runs the change steps.</summary>
        protected void SetProperty<P>(PropertyInfo<P> propertyInfo, ref P field, P newValue)
        {
            if (!CanWriteProperty(propertyInfo.Name, true))
                return;
            if (newValue == null && typeof(P) == typeof(string))
                newValue = (P)(object)string.Empty;
            if (ValuesDiffer(field, newValue))
            {
                OnPropertyChanging(propertyInfo.Name);
                UnhookChild(field);
                field = newValue;
                HookChild(newValue);
                PropertyHasChanged(propertyInfo.Name);
            }
        }

        /// <summary>Stores a value without access check, rules or dirty marking.</summary>
        protected void LoadProperty<P>(PropertyInfo<P> propertyInfo, P newValue)
        {
            IFieldData data = FieldManager.GetFieldData(propertyInfo);
            if (data != null)
                UnhookChild(data.Value);
            FieldManager.LoadFieldData(propertyInfo, newValue);
            HookChild(newValue);
        }

        protected void LoadProperty(IPropertyInfo propertyInfo, object newValue)
        {
            IFieldData data = FieldManager.GetFieldData(propertyInfo);
            if (data != null)
                UnhookChild(data.Value);
            FieldManager.LoadFieldData(propertyInfo, newValue);
            HookChild(newValue);
        }

        #endregion

        #region children

        /// <summary>Brings a child's edit level to the parent's.</summary>
        internal static void ResetChildEditLevel(IUndoableObject child, int parentEditLevel, bool bindingEdit)
        {
            // The one guard counts the steps of both loops and stops after 100, so a child more
            // than 100 levels away keeps a different edit level; CSLA's loops have no such limit
            // and run until the levels match.
            int guard = 0;
            while (child.EditLevel > parentEditLevel && guard++ < 100)
                child.AcceptChanges(child.EditLevel - 1, bindingEdit);
            while (child.EditLevel < parentEditLevel && guard++ < 100)
                child.CopyState(child.EditLevel + 1, bindingEdit);
        }

        private void HookChild(object value)
        {
            if (value == null)
                return;
            IEditableBusinessObject child = value as IEditableBusinessObject;
            if (child != null)
                child.SetParent(this);
            IEditableCollection list = value as IEditableCollection;
            if (list != null)
                list.SetParent(this);
            if (child != null || list != null)
                ResetChildEditLevel((IUndoableObject)value, EditLevel, BindingEdit);
            IBindingList bindingList = value as IBindingList;
            if (bindingList != null)
            {
                bindingList.ListChanged -= Child_ListChanged;
                bindingList.ListChanged += Child_ListChanged;
            }
            else
            {
                INotifyPropertyChanged notify = value as INotifyPropertyChanged;
                if (notify != null && value is IBusinessObject)
                {
                    notify.PropertyChanged -= Child_PropertyChanged;
                    notify.PropertyChanged += Child_PropertyChanged;
                }
            }
        }

        private void UnhookChild(object value)
        {
            IBindingList bindingList = value as IBindingList;
            if (bindingList != null)
                bindingList.ListChanged -= Child_ListChanged;
            INotifyPropertyChanged notify = value as INotifyPropertyChanged;
            if (notify != null)
                notify.PropertyChanged -= Child_PropertyChanged;
        }

        private void HookChildren()
        {
            if (_fieldManager == null)
                return;
            foreach (IPropertyInfo info in _fieldManager.GetRegisteredProperties())
            {
                IFieldData data = _fieldManager.GetFieldData(info);
                if (data != null && data.Value != null)
                    HookChild(data.Value);
            }
        }

        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChildChanged(sender, e, null);
        }

        private void Child_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnChildChanged(sender, null, e);
        }

        public event EventHandler<ChildChangedEventArgs> ChildChanged
        {
            add { _childChanged = Csla.Core.EventHandlers.Add(_childChanged, value); }
            remove { _childChanged = Csla.Core.EventHandlers.Remove(_childChanged, value); }
        }

        /// <summary>A child object or list changed: raises ChildChanged.</summary>
        protected virtual void OnChildChanged(object source, PropertyChangedEventArgs propertyArgs, ListChangedEventArgs listArgs)
        {
            EventHandler<ChildChangedEventArgs> handler = _childChanged;
            if (handler != null)
                handler(this, new ChildChangedEventArgs(source, propertyArgs, listArgs));
        }

        #endregion

        #region identity, clone, serialization

        /// <summary>The object's identity value, used by ToString.</summary>
        protected virtual object GetIdValue()
        {
            return null;
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? base.ToString() : id.ToString();
        }

        object ICloneable.Clone()
        {
            return GetClone();
        }

        /// <summary>A deep copy made by serialization.</summary>
        protected virtual object GetClone()
        {
            return ObjectCloner.Clone(this);
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            InitializeBusinessRules();
            InitializeAuthorizationRules();
            HookChildren();
            OnDeserialized(context);
        }

        /// <summary>Called after the object was deserialized (clone or transport).</summary>
        protected virtual void OnDeserialized(StreamingContext context) { }

        #endregion

        #region IDataErrorInfo

        string IDataErrorInfo.Error
        {
            get { return IsSelfValid ? string.Empty : BrokenRulesCollection.ToString(RuleSeverity.Error); }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                BrokenRule rule = BrokenRulesCollection.GetFirstBrokenRule(columnName);
                return rule == null ? string.Empty : rule.Description;
            }
        }

        #endregion

        #region data portal methods

        /// <summary>Default create: runs all rules.</summary>
        protected virtual void DataPortal_Create()
        {
            ValidationRules.CheckRules();
        }

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.FetchNotSupportedException);
        }

        protected virtual void DataPortal_Insert()
        {
            throw new NotSupportedException(Properties.Resources.InsertInvalidException);
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException(Properties.Resources.UpdateNotSupportedException);
        }

        protected virtual void DataPortal_DeleteSelf()
        {
            throw new NotSupportedException(Properties.Resources.DeleteNotSupportedException);
        }

        protected virtual void DataPortal_Delete(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.DeleteNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }

        /// <summary>Default child create: runs all rules.</summary>
        protected virtual void Child_Create()
        {
            ValidationRules.CheckRules();
        }

        #endregion
    }
}

namespace Csla.Security
{
    /// <summary>What a property read or write does when access is denied.</summary>
    public enum NoAccessBehavior
    {
        SuppressException,
        ThrowException
    }
}
