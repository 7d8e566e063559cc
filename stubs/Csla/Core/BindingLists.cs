// Stand-in for CSLA .NET 3.x: Csla.Core.ExtendedBindingList<T> and ReadOnlyBindingList<T>,
// written from the calls this project makes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Csla.Core
{
    /// <summary>A BindingList that also raises RemovingItem and can add a range.</summary>
    [Serializable]
    public class ExtendedBindingList<T> : BindingList<T>
    {
        /// <summary>
        /// Every RemovingItem handler is held in this NonSerialized field, so a deserialized copy
        /// has none. CSLA's ExtendedBindingList keeps handlers of serializable targets in a
        /// separate serialized field, so they carry over there.
        /// </summary>
        [NonSerialized]
        private EventHandler<RemovingItemEventArgs> _removingItem;

        public event EventHandler<RemovingItemEventArgs> RemovingItem
        {
            add { _removingItem = Csla.Core.EventHandlers.Add(_removingItem, value); }
            remove { _removingItem = Csla.Core.EventHandlers.Remove(_removingItem, value); }
        }

        protected void OnRemovingItem(T removedItem)
        {
            EventHandler<RemovingItemEventArgs> handler = _removingItem;
            if (handler != null)
                handler(this, new RemovingItemEventArgs(removedItem));
        }

        protected override void RemoveItem(int index)
        {
            OnRemovingItem(this[index]);
            base.RemoveItem(index);
        }

        public void AddRange(IEnumerable<T> range)
        {
            foreach (T item in range)
                Add(item);
        }
    }

    public class RemovingItemEventArgs : EventArgs
    {
        public RemovingItemEventArgs(object removingItem) { RemovingItem = removingItem; }
        public object RemovingItem { get; private set; }
    }

    /// <summary>A binding list whose contents can only change while IsReadOnly is false.</summary>
    [Serializable]
    public abstract class ReadOnlyBindingList<C> : ExtendedBindingList<C>, IBusinessObject
    {
        private bool _isReadOnly = true;

        protected ReadOnlyBindingList()
        {
            AllowEdit = false;
            AllowRemove = false;
            AllowNew = false;
        }

        /// <summary>While true, adding, replacing and removing items throws.</summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            protected set { _isReadOnly = value; }
        }

        protected override void ClearItems()
        {
            if (IsReadOnly)
                throw new NotSupportedException(Properties.Resources.ClearInvalidException);
            bool oldValue = AllowRemove;
            AllowRemove = true;
            base.ClearItems();
            AllowRemove = oldValue;
        }

        protected override object AddNewCore()
        {
            if (IsReadOnly)
                throw new NotSupportedException(Properties.Resources.InsertInvalidException);
            return base.AddNewCore();
        }

        protected override void InsertItem(int index, C item)
        {
            if (IsReadOnly)
                throw new NotSupportedException(Properties.Resources.InsertInvalidException);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            if (IsReadOnly)
                throw new NotSupportedException(Properties.Resources.RemoveInvalidException);
            bool oldValue = AllowRemove;
            AllowRemove = true;
            base.RemoveItem(index);
            AllowRemove = oldValue;
        }

        protected override void SetItem(int index, C item)
        {
            if (IsReadOnly)
                throw new NotSupportedException(Properties.Resources.ChangeInvalidException);
            base.SetItem(index, item);
        }
    }
}
