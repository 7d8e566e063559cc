// Stand-in for CSLA .NET 3.x: Csla.Core.FieldManager.FieldDataManager (the managed property values
// of one business object, with dirty tracking, children and undo), written from the calls this
// project makes.
using System;
using System.Collections.Generic;

namespace Csla.Core.FieldManager
{
    /// <summary>Stores the managed property values of one business object.</summary>
    [Serializable]
    public class FieldDataManager : IUndoableObject
    {
        private readonly Type _businessObjectType;
        /// <summary>
        /// Values are kept in a dictionary keyed by property name, unlike CSLA's FieldDataManager,
        /// which keeps them in an array indexed by each registered property's Index.
        /// </summary>
        private Dictionary<string, IFieldData> _fields = new Dictionary<string, IFieldData>();
        /// <summary>
        /// Undo snapshots stay on this stack as live dictionaries that hold references to the same
        /// IFieldData objects the manager uses. CSLA's FieldDataManager instead serializes each
        /// snapshot into a byte array before pushing it, so its snapshots are detached copies.
        /// </summary>
        private Stack<Dictionary<string, FieldSnapshot>> _stateStack = new Stack<Dictionary<string, FieldSnapshot>>();

        [Serializable]
        private class FieldSnapshot
        {
            public IFieldData Field;
            public object Value;
            public bool IsDirty;
        }

        public FieldDataManager(Type businessObjectType)
        {
            _businessObjectType = businessObjectType;
        }

        /// <summary>All properties registered for the owning type, base types first.</summary>
        public List<IPropertyInfo> GetRegisteredProperties()
        {
            return PropertyInfoManager.GetRegisteredProperties(_businessObjectType);
        }

        /// <summary>The registered property of this name, or null.</summary>
        public IPropertyInfo GetRegisteredProperty(string propertyName)
        {
            foreach (IPropertyInfo info in GetRegisteredProperties())
                if (info.Name == propertyName)
                    return info;
            return null;
        }

        /// <summary>True once a value was loaded or set for the property.</summary>
        public bool FieldExists(IPropertyInfo propertyInfo)
        {
            return propertyInfo != null && _fields.ContainsKey(propertyInfo.Name);
        }

        public IFieldData GetFieldData(IPropertyInfo propertyInfo)
        {
            IFieldData result;
            _fields.TryGetValue(propertyInfo.Name, out result);
            return result;
        }

        private IFieldData GetOrCreateFieldData(IPropertyInfo propertyInfo)
        {
            IFieldData result;
            if (!_fields.TryGetValue(propertyInfo.Name, out result))
            {
                result = propertyInfo.NewFieldData(propertyInfo.Name);
                _fields.Add(propertyInfo.Name, result);
            }
            return result;
        }

        /// <summary>Stores a changed value; the field becomes dirty.</summary>
        public IFieldData SetFieldData(IPropertyInfo propertyInfo, object value)
        {
            IFieldData field = GetOrCreateFieldData(propertyInfo);
            field.Value = value;
            return field;
        }

        /// <summary>Stores a value as loaded; the field stays clean.</summary>
        public IFieldData LoadFieldData(IPropertyInfo propertyInfo, object value)
        {
            IFieldData field = GetOrCreateFieldData(propertyInfo);
            field.Value = value;
            field.MarkClean();
            return field;
        }

        /// <summary>Forgets the stored value so the property reads its default again.</summary>
        public void RemoveField(IPropertyInfo propertyInfo)
        {
            _fields.Remove(propertyInfo.Name);
        }

        internal static bool IsChildValue(object value)
        {
            return value is IEditableBusinessObject || value is IEditableCollection;
        }

        /// <summary>The stored values that are editable child objects or collections.</summary>
        public List<object> GetChildren()
        {
            List<object> result = new List<object>();
            foreach (IFieldData field in _fields.Values)
                if (IsChildValue(field.Value))
                    result.Add(field.Value);
            return result;
        }

        /// <summary>True when a plain value was changed (children not counted).</summary>
        public bool IsSelfDirty()
        {
            foreach (IFieldData field in _fields.Values)
                if (!IsChildValue(field.Value) && field.IsDirty)
                    return true;
            return false;
        }

        /// <summary>True when a plain value or any child is dirty.</summary>
        public bool IsDirty()
        {
            foreach (IFieldData field in _fields.Values)
                if (field.IsDirty)
                    return true;
            return false;
        }

        /// <summary>True when every child is valid.</summary>
        public bool IsValid()
        {
            foreach (IFieldData field in _fields.Values)
            {
                ITrackStatus child = field.Value as ITrackStatus;
                if (child != null && IsChildValue(child) && !child.IsValid)
                    return false;
            }
            return true;
        }

        /// <summary>Marks every plain value clean (children keep their own state).</summary>
        public void MarkClean()
        {
            foreach (IFieldData field in _fields.Values)
                if (!IsChildValue(field.Value))
                    field.MarkClean();
        }

        #region IUndoableObject

        public int EditLevel { get { return _stateStack.Count; } }

        void IUndoableObject.CopyState(int parentEditLevel, bool parentBindingEdit)
        {
            if (EditLevel + 1 > parentEditLevel)
                throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "CopyState"));
            Dictionary<string, FieldSnapshot> state = new Dictionary<string, FieldSnapshot>();
            foreach (KeyValuePair<string, IFieldData> pair in _fields)
            {
                FieldSnapshot snap = new FieldSnapshot();
                snap.Field = pair.Value;
                object value = pair.Value.Value;
                IUndoableObject child = value as IUndoableObject;
                if (child != null)
                {
                    child.CopyState(EditLevel + 1, parentBindingEdit);
                    snap.Value = child;
                }
                else
                {
                    snap.Value = StateCopier.CopyValue(value);
                }
                snap.IsDirty = GetSelfDirty(pair.Value);
                state.Add(pair.Key, snap);
            }
            _stateStack.Push(state);
        }

        private static bool GetSelfDirty(IFieldData field)
        {
            ISelfDirtyField own = field as ISelfDirtyField;
            return own != null ? own.IsSelfDirty : field.IsDirty;
        }

        private static void SetSelfDirty(IFieldData field, bool dirty)
        {
            ISelfDirtyField own = field as ISelfDirtyField;
            if (own != null)
                own.SetSelfDirty(dirty);
            else if (!dirty)
                field.MarkClean();
        }

        void IUndoableObject.UndoChanges(int parentEditLevel, bool parentBindingEdit)
        {
            if (EditLevel == 0)
                return;
            if (EditLevel - 1 < parentEditLevel)
                throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "UndoChanges"));
            Dictionary<string, FieldSnapshot> state = _stateStack.Pop();
            Dictionary<string, IFieldData> fields = new Dictionary<string, IFieldData>();
            foreach (KeyValuePair<string, FieldSnapshot> pair in state)
            {
                IFieldData field = pair.Value.Field;
                IUndoableObject child = pair.Value.Value as IUndoableObject;
                if (child != null)
                {
                    field.Value = child;
                    if (child.EditLevel > EditLevel)
                        child.UndoChanges(EditLevel, parentBindingEdit);
                }
                else
                {
                    field.Value = pair.Value.Value;
                }
                SetSelfDirty(field, pair.Value.IsDirty);
                fields.Add(pair.Key, field);
            }
            _fields = fields;
        }

        void IUndoableObject.AcceptChanges(int parentEditLevel, bool parentBindingEdit)
        {
            if (EditLevel == 0)
                return;
            if (EditLevel - 1 < parentEditLevel)
                throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "AcceptChanges"));
            _stateStack.Pop();
            foreach (IFieldData field in _fields.Values)
            {
                IUndoableObject child = field.Value as IUndoableObject;
                if (child != null && child.EditLevel > EditLevel)
                    child.AcceptChanges(EditLevel, parentBindingEdit);
            }
        }

        #endregion
    }
}
