// Stand-in for CSLA .NET 3.x: Csla.Core.BindableBase and Csla.Core.UndoableBase (change
// notification and n-level undo over the object's own fields), written from the calls this
// project makes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Csla.Core
{
    /// <summary>Raises PropertyChanging and PropertyChanged.</summary>
    [Serializable]
    public abstract class BindableBase : INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Both handler fields are NonSerialized, so every PropertyChanged and PropertyChanging
        /// subscriber is lost when the object is serialized or cloned in this stub. CSLA's
        /// BindableBase keeps subscribers that are themselves serializable in a separate serialized
        /// field.
        /// </summary>
        [NonSerialized, NotUndoable]
        private PropertyChangedEventHandler _propertyChanged;
        [NonSerialized, NotUndoable]
        private PropertyChangingEventHandler _propertyChanging;

        protected BindableBase() { }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged = Csla.Core.EventHandlers.Add(_propertyChanged, value); }
            remove { _propertyChanged = Csla.Core.EventHandlers.Remove(_propertyChanged, value); }
        }

        public event PropertyChangingEventHandler PropertyChanging
        {
            add { _propertyChanging = Csla.Core.EventHandlers.Add(_propertyChanging, value); }
            remove { _propertyChanging = Csla.Core.EventHandlers.Remove(_propertyChanging, value); }
        }

        /// <summary>Tells listeners that every property may have changed.</summary>
        protected virtual void OnUnknownPropertyChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(IPropertyInfo propertyInfo)
        {
            OnPropertyChanged(propertyInfo.Name);
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            PropertyChangingEventHandler handler = _propertyChanging;
            if (handler != null)
                handler(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging(IPropertyInfo propertyInfo)
        {
            OnPropertyChanging(propertyInfo.Name);
        }
    }

    /// <summary>
    /// n-level undo. CopyState pushes a snapshot of every instance field of the object (all levels
    /// of its class hierarchy below this class) except those marked [NotUndoable] or [NonSerialized];
    /// fields holding undoable children cascade to the child instead of being copied.
    /// UndoChanges pops and restores the snapshot; AcceptChanges pops and drops it.
    /// </summary>
    [Serializable]
    public abstract class UndoableBase : BindableBase, IUndoableObject
    {
        /// <summary>
        /// Each snapshot is pushed as a dictionary of field values here, while CSLA's UndoableBase
        /// serializes each snapshot into a byte array before pushing it onto its stack.
        /// </summary>
        [NotUndoable]
        private Stack<Dictionary<string, object>> _stateStack = new Stack<Dictionary<string, object>>();
        [NotUndoable]
        private bool _bindingEdit;
        // guards against a cycle of undoable references (a child that points back at its parent)
        [NotUndoable, NonSerialized]
        private bool _undoInProgress;

        protected UndoableBase() { }

        /// <summary>The number of snapshots taken and not yet undone or accepted.</summary>
        [Browsable(false)]
        protected int EditLevel { get { return _stateStack.Count; } }

        int IUndoableObject.EditLevel { get { return EditLevel; } }

        /// <summary>True while a data-binding edit (IEditableObject) is open.</summary>
        [Browsable(false)]
        protected bool BindingEdit
        {
            get { return _bindingEdit; }
            set { _bindingEdit = value; }
        }

        // framework-side state kept beside the field snapshot (broken rules); not overridable by users
        internal virtual void PushFrameworkState() { }
        internal virtual void PopFrameworkState(bool restore) { }

        protected virtual void CopyingState() { }
        protected virtual void CopyStateComplete() { }
        protected virtual void UndoingChanges() { }
        protected virtual void UndoChangesComplete() { }
        protected virtual void AcceptingChanges() { }
        protected virtual void AcceptChangesComplete() { }

        private static readonly Dictionary<Type, List<FieldInfo>> _fieldCache = new Dictionary<Type, List<FieldInfo>>();

        private static List<FieldInfo> GetUndoableFields(Type type)
        {
            lock (_fieldCache)
            {
                List<FieldInfo> result;
                if (_fieldCache.TryGetValue(type, out result))
                    return result;
                result = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(UndoableBase); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsNotSerialized)
                            continue;
                        if (Attribute.IsDefined(field, typeof(NotUndoableAttribute)))
                            continue;
                        if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                            continue;
                        result.Add(field);
                    }
                }
                _fieldCache[type] = result;
                return result;
            }
        }

        private static string FieldKey(FieldInfo field)
        {
            return field.DeclaringType.FullName + "!" + field.Name;
        }

        protected internal void CopyState(int parentEditLevel)
        {
            CopyState(parentEditLevel, BindingEdit);
        }

        void IUndoableObject.CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            CopyState(parentEditLevel, parentBindingEdit);
        }

        private void CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            if (_undoInProgress)
                return;
            _undoInProgress = true;
            try
            {
                CopyingState();
                if (EditLevel + 1 > parentEditLevel)
                    throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "CopyState"));
                Dictionary<string, object> state = new Dictionary<string, object>();
                foreach (FieldInfo field in GetUndoableFields(GetType()))
                {
                    object value = field.GetValue(this);
                    IUndoableObject child = value as IUndoableObject;
                    if (child != null)
                    {
                        // the child keeps its own snapshot; this one remembers which child it was
                        if (child.EditLevel < EditLevel + 1)
                            child.CopyState(EditLevel + 1, parentBindingEdit);
                        state.Add(FieldKey(field), child);
                    }
                    else
                    {
                        state.Add(FieldKey(field), StateCopier.CopyValue(value));
                    }
                }
                _stateStack.Push(state);
                PushFrameworkState();
                CopyStateComplete();
            }
            finally
            {
                _undoInProgress = false;
            }
        }

        protected internal void UndoChanges(int parentEditLevel)
        {
            UndoChanges(parentEditLevel, BindingEdit);
        }

        void IUndoableObject.UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            UndoChanges(parentEditLevel, parentBindingEdit);
        }

        private void UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            if (_undoInProgress)
                return;
            _undoInProgress = true;
            try
            {
                UndoingChanges();
                if (EditLevel > 0)
                {
                    if (EditLevel - 1 < parentEditLevel)
                        throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "UndoChanges"));
                    Dictionary<string, object> state = _stateStack.Pop();
                    PopFrameworkState(true);
                    foreach (FieldInfo field in GetUndoableFields(GetType()))
                    {
                        object value;
                        if (!state.TryGetValue(FieldKey(field), out value))
                            continue;
                        IUndoableObject child = value as IUndoableObject;
                        field.SetValue(this, value);
                        if (child != null && child.EditLevel > EditLevel)
                            child.UndoChanges(EditLevel, parentBindingEdit);
                    }
                }
                UndoChangesComplete();
            }
            finally
            {
                _undoInProgress = false;
            }
        }

        protected internal void AcceptChanges(int parentEditLevel)
        {
            AcceptChanges(parentEditLevel, BindingEdit);
        }

        void IUndoableObject.AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            AcceptChanges(parentEditLevel, parentBindingEdit);
        }

        private void AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            if (_undoInProgress)
                return;
            _undoInProgress = true;
            try
            {
                AcceptingChanges();
                if (EditLevel > 0)
                {
                    if (EditLevel - 1 < parentEditLevel)
                        throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "AcceptChanges"));
                    _stateStack.Pop();
                    PopFrameworkState(false);
                    foreach (FieldInfo field in GetUndoableFields(GetType()))
                    {
                        IUndoableObject child = field.GetValue(this) as IUndoableObject;
                        if (child != null && child.EditLevel > EditLevel)
                            child.AcceptChanges(EditLevel, parentBindingEdit);
                    }
                }
                AcceptChangesComplete();
            }
            finally
            {
                _undoInProgress = false;
            }
        }
    }
}
