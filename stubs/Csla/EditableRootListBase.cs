// Stand-in for CSLA .NET 3.x: Csla.EditableRootListBase<T> (a list of root objects, each saved
// on its own as soon as its edit ends or it is removed), written from the calls this project
// makes.
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Csla.Core;

namespace Csla
{
    /// <summary>
    /// A list whose items are root objects: SaveItem saves one item through its own Save and
    /// puts the saved object in its place; removing an item that exists in the database deletes
    /// it there at once; an item whose edit was applied is saved.
    /// </summary>
    [Serializable]
    public abstract class EditableRootListBase<T> : ExtendedBindingList<T>, IParent, ICloneable, IBusinessObject
        where T : IEditableBusinessObject, IUndoableObject, ISavable
    {
        [NonSerialized]
        private IParent _parent;
        [NonSerialized]
        private bool _activelySaving;

        protected EditableRootListBase() { }

        /// <summary>Saves the item at index and replaces it with the saved object, which is returned.</summary>
        public virtual T SaveItem(int index)
        {
            T item = this[index];
            bool oldRaise = RaiseListChangedEvents;
            _activelySaving = true;
            try
            {
                T result = (T)item.Save();
                RaiseListChangedEvents = false;
                if (!ReferenceEquals(result, item))
                {
                    base.SetItem(index, result);
                    result.SetParent(this);
                }
                return result;
            }
            finally
            {
                _activelySaving = false;
                RaiseListChangedEvents = oldRaise;
            }
        }

        public T SaveItem(T item)
        {
            return SaveItem(IndexOf(item));
        }

        [Browsable(false)]
        protected IParent Parent { get { return _parent; } }

        IParent IParent.Parent { get { return _parent; } }

        public void SetParent(IParent parent)
        {
            _parent = parent;
        }

        void IParent.RemoveChild(IEditableBusinessObject child)
        {
            if (child.IsNew)
                Remove((T)child);
        }

        void IParent.ApplyEditChild(IEditableBusinessObject child)
        {
            if (!_activelySaving && child.EditLevel == 0)
            {
                int index = IndexOf((T)child);
                if (index >= 0)
                    SaveItem(index);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            item.SetParent(this);
            base.InsertItem(index, item);
        }

        /// <summary>Removes the item and, unless it is new, deletes it through its own Save.</summary>
        protected override void RemoveItem(int index)
        {
            T item = this[index];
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
            if (!item.IsNew)
            {
                item.DeleteChild();
                _activelySaving = true;
                try
                {
                    item.Save();
                }
                finally
                {
                    _activelySaving = false;
                }
            }
        }

        /// <summary>A new root item from the data portal, added to the list.</summary>
        protected override object AddNewCore()
        {
            T item = DataPortal.Create<T>();
            Add(item);
            return item;
        }

        object ICloneable.Clone()
        {
            return GetClone();
        }

        protected virtual object GetClone()
        {
            return ObjectCloner.Clone(this);
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            foreach (T item in this)
                item.SetParent(this);
            OnDeserialized(context);
        }

        protected virtual void OnDeserialized(StreamingContext context) { }

        protected virtual void DataPortal_Create() { }

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.FetchNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }
    }
}
