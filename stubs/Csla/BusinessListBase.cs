// Stand-in for CSLA .NET 3.x: Csla.BusinessListBase<T, C> (an editable list of child objects
// with a deleted list, n-level undo and Save through the data portal), written from the calls
// this project makes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Csla.Core;

namespace Csla
{
    /// <summary>
    /// An editable list of C. Removed items are marked deleted and kept in DeletedList until the
    /// list is saved; BeginEdit / CancelEdit / ApplyEdit cascade to every item, and CancelEdit
    /// drops items added since and brings back items removed since.
    /// </summary>
    [Serializable]
    public abstract class BusinessListBase<T, C> : ExtendedBindingList<C>, IEditableCollection, IParent, ISavable,
        ICloneable, IChildList
        where T : BusinessListBase<T, C>
        where C : IEditableBusinessObject
    {
        private List<C> _deletedList;
        private bool _isChild;
        private int _editLevel;
        [NonSerialized]
        private IParent _parent;
        [NonSerialized]
        private bool _completelyRemoveChild;
        [NonSerialized]
        private bool _keepEditLevelAdded;
        /// <summary>
        /// No Saved handler survives serialization of this stub list. CSLA keeps the public
        /// handlers of serializable classes (and static ones) in a serialized field.
        /// </summary>
        [NonSerialized]
        private EventHandler<SavedEventArgs> _saved;

        protected BusinessListBase() { }

        #region deleted list and status

        /// <summary>Items removed from the list and marked deleted, waiting for the next save.</summary>
        protected List<C> DeletedList
        {
            get
            {
                if (_deletedList == null)
                    _deletedList = new List<C>();
                return _deletedList;
            }
        }

        public bool ContainsDeleted(C item)
        {
            return _deletedList != null && _deletedList.Contains(item);
        }

        /// <summary>True when an item changed or was removed.</summary>
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get
            {
                if (_deletedList != null && _deletedList.Count > 0)
                    return true;
                foreach (C child in this)
                    if (child.IsDirty)
                        return true;
                return false;
            }
        }

        bool ITrackStatus.IsSelfDirty { get { return IsDirty; } }

        /// <summary>True when every item is valid.</summary>
        [Browsable(false)]
        public virtual bool IsValid
        {
            get
            {
                foreach (C child in this)
                    if (!child.IsValid)
                        return false;
                return true;
            }
        }

        bool ITrackStatus.IsSelfValid { get { return IsValid; } }
        bool ITrackStatus.IsNew { get { return false; } }
        bool ITrackStatus.IsDeleted { get { return false; } }

        [Browsable(false)]
        public virtual bool IsSavable { get { return IsDirty && IsValid; } }

        [Browsable(false)]
        public bool IsChild { get { return _isChild; } }

        protected void MarkAsChild()
        {
            _isChild = true;
        }

        void IChildList.MarkAsChildList()
        {
            MarkAsChild();
        }

        #endregion

        #region parent

        [Browsable(false)]
        protected IParent Parent { get { return _parent; } }

        IParent IParent.Parent { get { return _parent; } }

        /// <summary>Sets the object that holds this list (after deserialization the holder sets it again).</summary>
        public void SetParent(IParent parent)
        {
            _parent = parent;
        }

        void IEditableCollection.RemoveChild(IEditableBusinessObject child)
        {
            Remove((C)child);
        }

        void IParent.RemoveChild(IEditableBusinessObject child)
        {
            Remove((C)child);
        }

        void IParent.ApplyEditChild(IEditableBusinessObject child)
        {
            EditChildComplete(child);
        }

        /// <summary>Called when an item's edit was applied.</summary>
        protected virtual void EditChildComplete(IEditableBusinessObject child) { }

        #endregion

        #region list changes

        protected override void InsertItem(int index, C item)
        {
            item.SetParent(this);
            if (!_keepEditLevelAdded)
                item.EditLevelAdded = _editLevel;
            Core.BusinessBase.ResetChildEditLevel(item, _editLevel, false);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            C child = this[index];
            bool oldAllow = AllowRemove;
            AllowRemove = true;
            try
            {
                base.RemoveItem(index);
            }
            finally
            {
                AllowRemove = oldAllow;
            }
            if (!_completelyRemoveChild)
            {
                child.DeleteChild();
                if (!DeletedList.Contains(child))
                    DeletedList.Add(child);
            }
        }

        protected override void SetItem(int index, C item)
        {
            C child = this[index];
            if (!ReferenceEquals(child, item))
            {
                child.DeleteChild();
                if (!DeletedList.Contains(child))
                    DeletedList.Add(child);
                item.SetParent(this);
                item.EditLevelAdded = _editLevel;
                Core.BusinessBase.ResetChildEditLevel(item, _editLevel, false);
            }
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
                RemoveItem(0);
            base.ClearItems();
        }

        /// <summary>A new item from the child data portal, added to the list.</summary>
        protected override object AddNewCore()
        {
            C item = DataPortal.CreateChild<C>();
            Add(item);
            return item;
        }

        private void RemoveCompletely(int index)
        {
            _completelyRemoveChild = true;
            try
            {
                RemoveAt(index);
            }
            finally
            {
                _completelyRemoveChild = false;
            }
        }

        #endregion

        #region undo

        [Browsable(false)]
        protected int EditLevel { get { return _editLevel; } }

        int IUndoableObject.EditLevel { get { return _editLevel; } }

        public void BeginEdit()
        {
            if (IsChild)
                throw new NotSupportedException("BeginEdit is not valid on a child list");
            CopyState(_editLevel + 1);
        }

        public void CancelEdit()
        {
            if (IsChild)
                throw new NotSupportedException("CancelEdit is not valid on a child list");
            UndoChanges(_editLevel - 1);
        }

        public void ApplyEdit()
        {
            if (IsChild)
                throw new NotSupportedException("ApplyEdit is not valid on a child list");
            AcceptChanges(_editLevel - 1);
        }

        void IUndoableObject.CopyState(int parentEditLevel, bool parentBindingEdit) { CopyState(parentEditLevel); }
        void IUndoableObject.UndoChanges(int parentEditLevel, bool parentBindingEdit) { UndoChanges(parentEditLevel); }
        void IUndoableObject.AcceptChanges(int parentEditLevel, bool parentBindingEdit) { AcceptChanges(parentEditLevel); }

        private void CopyState(int parentEditLevel)
        {
            if (_editLevel + 1 > parentEditLevel)
                throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "CopyState"));
            _editLevel++;
            foreach (C child in this)
                if (child.EditLevel < _editLevel)
                    child.CopyState(_editLevel, false);
            if (_deletedList != null)
                foreach (C child in _deletedList)
                    if (child.EditLevel < _editLevel)
                        child.CopyState(_editLevel, false);
        }

        private void UndoChanges(int parentEditLevel)
        {
            if (_editLevel == 0)
                return;
            if (_editLevel - 1 < parentEditLevel)
                throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "UndoChanges"));
            _editLevel--;
            bool oldRaise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                for (int index = Count - 1; index >= 0; index--)
                {
                    C child = this[index];
                    if (child.EditLevel > _editLevel)
                        child.UndoChanges(_editLevel, false);
                    // added since the edit began: gone again
                    if (child.EditLevelAdded > _editLevel)
                        RemoveCompletely(index);
                }
                if (_deletedList != null)
                {
                    for (int index = _deletedList.Count - 1; index >= 0; index--)
                    {
                        C child = _deletedList[index];
                        if (child.EditLevel > _editLevel)
                            child.UndoChanges(_editLevel, false);
                        if (child.EditLevelAdded > _editLevel)
                        {
                            _deletedList.RemoveAt(index);
                        }
                        else if (!child.IsDeleted)
                        {
                            // removed since the edit began: back in the list
                            _deletedList.RemoveAt(index);
                            _keepEditLevelAdded = true;
                            try
                            {
                                Add(child);
                            }
                            finally
                            {
                                _keepEditLevelAdded = false;
                            }
                        }
                    }
                }
            }
            finally
            {
                RaiseListChangedEvents = oldRaise;
            }
            if (RaiseListChangedEvents)
                ResetBindings();
        }

        private void AcceptChanges(int parentEditLevel)
        {
            if (_editLevel == 0)
                return;
            if (_editLevel - 1 < parentEditLevel)
                throw new UndoException(string.Format(Properties.Resources.EditLevelMismatchException, "AcceptChanges"));
            _editLevel--;
            foreach (C child in this)
            {
                if (child.EditLevel > _editLevel)
                    child.AcceptChanges(_editLevel, false);
                if (child.EditLevelAdded > _editLevel)
                    child.EditLevelAdded = _editLevel;
            }
            if (_deletedList != null)
            {
                for (int index = _deletedList.Count - 1; index >= 0; index--)
                {
                    C child = _deletedList[index];
                    if (child.EditLevel > _editLevel)
                        child.AcceptChanges(_editLevel, false);
                    // added and removed within the edit: never saved, so forgotten
                    if (child.EditLevelAdded > _editLevel)
                        _deletedList.RemoveAt(index);
                }
            }
        }

        #endregion

        #region save and clone

        object ICloneable.Clone()
        {
            return GetClone();
        }

        protected virtual object GetClone()
        {
            return ObjectCloner.Clone(this);
        }

        public T Clone()
        {
            return (T)GetClone();
        }

        /// <summary>Saves the list through the data portal (DataPortal_Update) when it is dirty.</summary>
        public virtual T Save()
        {
            T result;
            if (IsChild)
                throw new NotSupportedException(Properties.Resources.NoSaveChildException);
            if (_editLevel > 0)
                throw new Validation.ValidationException(Properties.Resources.NoSaveEditingException);
            if (!IsValid)
                throw new Validation.ValidationException(Properties.Resources.NoSaveInvalidException);
            if (IsDirty)
                result = DataPortal.Update<T>((T)this);
            else
                result = (T)this;
            OnSaved(result);
            return result;
        }

        object ISavable.Save()
        {
            return Save();
        }

        void ISavable.SaveComplete(object newObject)
        {
            OnSaved((T)newObject);
        }

        public event EventHandler<SavedEventArgs> Saved
        {
            add { _saved = Csla.Core.EventHandlers.Add(_saved, value); }
            remove { _saved = Csla.Core.EventHandlers.Remove(_saved, value); }
        }

        protected virtual void OnSaved(T newObject)
        {
            EventHandler<SavedEventArgs> handler = _saved;
            if (handler != null)
                handler(this, new SavedEventArgs(newObject));
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            foreach (C child in this)
                child.SetParent(this);
            if (_deletedList != null)
                foreach (C child in _deletedList)
                    child.SetParent(this);
            OnDeserialized(context);
        }

        protected virtual void OnDeserialized(StreamingContext context) { }

        #endregion

        #region data portal methods

        protected virtual void DataPortal_Create() { }

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.FetchNotSupportedException);
        }

        protected virtual void DataPortal_Update()
        {
            throw new NotSupportedException(Properties.Resources.UpdateNotSupportedException);
        }

        protected virtual void DataPortal_Delete(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.DeleteNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }

        protected virtual void Child_Create() { }

        /// <summary>Child update: deletes the removed items, then saves the changed ones, through the child data portal.</summary>
        protected virtual void Child_Update(params object[] parameters)
        {
            bool oldRaise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                if (_deletedList != null)
                {
                    foreach (C child in _deletedList)
                        DataPortal.UpdateChild(child, parameters);
                    _deletedList.Clear();
                }
                foreach (C child in this)
                    if (child.IsDirty)
                        DataPortal.UpdateChild(child, parameters);
            }
            finally
            {
                RaiseListChangedEvents = oldRaise;
            }
        }

        #endregion
    }
}
