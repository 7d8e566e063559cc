/*
 * Holds the list types for mapped entities: editable root and child lists, read-only lists, a
 * read-only page and a paged editable root list. Each FromItems or Fill turns list-changed events
 * off while it adds items and then restores the earlier setting. Editable lists save inside
 * TransactionContext.ExecuteInTransaction on the entity type's DatabaseKey. Child lists also serve
 * IWORMapperChildList, through which a parent can push its key into every item and save the list
 * within its own transaction. The paged list keeps its filter, sort and arguments, so that
 * LoadPage can fetch another page of the same query.
 */
using System;
using System.Collections.Generic;
using Csla.WORMapper.Util;

namespace Csla.WORMapper
{
    /// <summary>
    /// Editable list of mapped entities: a root list from GetList (Save writes the changed and
    /// removed items in one transaction) or a child list of an entity (saved with its parent).
    /// </summary>
    [Serializable]
    public class WORMapperBusinessListBase<T> : Csla.BusinessListBase<WORMapperBusinessListBase<T>, T>, IWORMapperChildList
        where T : WORMapperBusinessBase<T>
    {
        public WORMapperBusinessListBase()
        {
        }

        /// <summary>The item whose key is <paramref name="key"/> (compared as text); null when none.</summary>
        public T FindKey(object key)
        {
            // A null key matches no item, not even an item whose own key is null.
            if (key == null)
                return null;
            // Keys are compared as text, so an int 5 matches an item key of 5L or "5". When keys
            // repeat, the first match in list order is returned.
            string text = key.ToString();
            foreach (T item in this)
            {
                object itemKey = item.GetPrimaryKeyValue();
                if (itemKey != null && itemKey.ToString() == text)
                    return item;
            }
            return null;
        }

        /// <summary>An empty root list.</summary>
        public static WORMapperBusinessListBase<T> Create()
        {
            return new WORMapperBusinessListBase<T>();
        }

        /// <summary>A list holding items (as children of the list); asChild makes the list a child itself.</summary>
        public static WORMapperBusinessListBase<T> FromItems(IEnumerable<T> items, bool asChild)
        {
            WORMapperBusinessListBase<T> list = new WORMapperBusinessListBase<T>();
            // The list is marked as a child before any item is added, so it is saved through its
            // parent rather than on its own.
            if (asChild) list.MarkAsChild();
            bool raise = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            foreach (T item in items)
            {
                // Each item is marked as a child so that it is saved by this list's Update, not as
                // a root of its own.
                item.MarkAsChildObject();
                list.Add(item);
            }
            list.RaiseListChangedEvents = raise;
            return list;
        }

        public static WORMapperBusinessListBase<T> FromItems(IEnumerable<T> items)
        {
            return FromItems(items, false);
        }

        protected override object AddNewCore()
        {
            // Rows added through data binding are made child objects too, in the same way as the
            // items given to FromItems.
            T item = WORMapperBusinessBase<T>.Create();
            item.MarkAsChildObject();
            Add(item);
            return item;
        }

        /// <summary>Writes the removed items' deletes and the changed items in context.</summary>
        public void Update(TransactionContext context)
        {
            // Deletes run before the changed items are saved. Items that were still new when
            // removed never had a row, so they are skipped.
            foreach (T item in DeletedList)
                if (!item.IsNew) item.Update(context);
            // Clearing here keeps the next Update from deleting the same rows a second time.
            DeletedList.Clear();
            foreach (T item in this)
                if (item.IsDirty) SaveObject(context, item);
            // The loop runs from the end so that removing index i leaves the indexes still to
            // visit unchanged. Items flagged DeferredDelete after their save are taken out of the
            // list.
            for (int i = Count - 1; i >= 0; i--)
                if (this[i].DeferredDelete) RemoveItem(i);
            // Cleared again because items taken out just above may have been placed in
            // DeletedList, and they must not be deleted on a later save.
            DeletedList.Clear();
        }

        /// <summary>Saves one changed item of the list in context.</summary>
        protected virtual void SaveObject(TransactionContext context, T item)
        {
            item.Update(context);
        }

        void IWORMapperChildList.UpdateChildren(TransactionContext context)
        {
            Update(context);
        }

        Type IWORMapperChildList.ChildType
        {
            get { return typeof(T); }
        }

        void IWORMapperChildList.SetForeignKey(string column, object key)
        {
            // Every item gets the same value, for example the key a parent received on insert,
            // before the list is saved.
            foreach (T item in this) item.SetColumnValue(column, key);
        }

        protected override void DataPortal_Update()
        {
            // A root save writes all deletes and changes in a single transaction, so a failure in
            // any item affects the whole save.
            TransactionContext.ExecuteInTransaction(WORMapperBusinessBase<T>.DatabaseKey, Update);
        }
    }

    /// <summary>Read-only list of mapped entities (GetReadOnlyList).</summary>
    [Serializable]
    public class WORMapperReadOnlyListBase<T> : Csla.ReadOnlyListBase<WORMapperReadOnlyListBase<T>, T>
        where T : WORMapperBusinessBase<T>
    {
        public WORMapperReadOnlyListBase()
        {
        }

        public static WORMapperReadOnlyListBase<T> FromItems(IEnumerable<T> items)
        {
            WORMapperReadOnlyListBase<T> list = new WORMapperReadOnlyListBase<T>();
            list.Fill(items);
            return list;
        }

        protected void Fill(IEnumerable<T> items)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            // IsReadOnly is lifted only while the items are added, since a read-only list rejects
            // Add.
            IsReadOnly = false;
            foreach (T item in items) Add(item);
            IsReadOnly = true;
            RaiseListChangedEvents = raise;
        }
    }

    /// <summary>A read-only page of entities, with the total row count of the filter.</summary>
    [Serializable]
    public class FullyHydratedReadonlyListBase<T> : Csla.ReadOnlyListBase<FullyHydratedReadonlyListBase<T>, T>
        where T : WORMapperBusinessBase<T>
    {
        /// <summary>
        /// FromItems leaves these three values at 0; the caller fills them in for the page.
        /// </summary>
        public int TotalRowCount { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }

        public static FullyHydratedReadonlyListBase<T> FromItems(IEnumerable<T> items)
        {
            FullyHydratedReadonlyListBase<T> list = new FullyHydratedReadonlyListBase<T>();
            bool raise = list.RaiseListChangedEvents;
            list.RaiseListChangedEvents = false;
            list.IsReadOnly = false;
            foreach (T item in items) list.Add(item);
            list.IsReadOnly = true;
            list.RaiseListChangedEvents = raise;
            return list;
        }
    }

    /// <summary>
    /// List of root entities each saved on its own (SaveItem), as an editable grid does it.
    /// </summary>
    [Serializable]
    public class WORMapperEditableRootList<T> : Csla.BusinessListBase<WORMapperEditableRootList<T>, T>
        where T : WORMapperBusinessBase<T>
    {
        public WORMapperEditableRootList()
        {
        }

        public static WORMapperEditableRootList<T> Create()
        {
            return new WORMapperEditableRootList<T>();
        }

        public static WORMapperEditableRootList<T> FromItems(IEnumerable<T> items)
        {
            WORMapperEditableRootList<T> list = new WORMapperEditableRootList<T>();
            list.Fill(items);
            return list;
        }

        protected void Fill(IEnumerable<T> items)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            foreach (T item in items) Add(item);
            RaiseListChangedEvents = raise;
        }

        protected override object AddNewCore()
        {
            // Unlike the child list, a new item is not marked as a child, because each row here is
            // saved on its own.
            T item = WORMapperBusinessBase<T>.Create();
            Add(item);
            return item;
        }

        /// <summary>Saves (or deletes) one item in its own transaction.</summary>
        public virtual void SaveItem(int index)
        {
            T item = this[index];
            // Each call opens its own transaction. An index outside the list throws from the
            // indexer, and SaveItem(T) passes -1 for an item the list does not hold.
            TransactionContext.ExecuteInTransaction(WORMapperBusinessBase<T>.DatabaseKey, item.Update);
        }

        public void SaveItem(T item)
        {
            SaveItem(IndexOf(item));
        }

        /// <summary>Removes an item and deletes its row at once.</summary>
        public void RemoveAndDelete(T item)
        {
            // The row is deleted at once, outside any list save. A new item has no row, so nothing
            // is deleted for it.
            Remove(item);
            if (!item.IsNew)
                WORMapperBusinessBase<T>.DeleteByKey(item.GetPrimaryKeyValue());
        }

        protected override void DataPortal_Update()
        {
            // The order matches the child list's Update (deletes first, then changed items), but
            // there is no DeferredDelete pass.
            TransactionContext.ExecuteInTransaction(WORMapperBusinessBase<T>.DatabaseKey, context =>
            {
                foreach (T item in DeletedList)
                    if (!item.IsNew) item.Update(context);
                DeletedList.Clear();
                foreach (T item in this)
                    if (item.IsDirty) item.Update(context);
            });
        }
    }

    /// <summary>Editable root list read a page at a time (PageSize rows from PageIndex).</summary>
    [Serializable]
    public class PagedEditableRootListBase<T> : WORMapperEditableRootList<T>
        where T : WORMapperBusinessBase<T>
    {
        /// <summary>
        /// These are kept from Get so that LoadPage can run the same query again for other pages.
        /// </summary>
        private string _filter;
        private string _sort;
        private object[] _args;

        public int PageSize { get; private set; }
        public int PageIndex { get; private set; }
        public int TotalRowCount { get; private set; }

        /// <summary>All rows of the filter (PageSize 0).</summary>
        public static PagedEditableRootListBase<T> Get(string filter, string sort, params object[] args)
        {
            // A pageSize of 0 reads every row of the filter in one fetch.
            return Get(filter, sort, 0, 0, args);
        }

        public static PagedEditableRootListBase<T> Get(string filter, string sort, int pageSize, int pageIndex, params object[] args)
        {
            PagedEditableRootListBase<T> list = new PagedEditableRootListBase<T>();
            list._filter = filter;
            list._sort = sort;
            list._args = args;
            list.LoadPage(pageSize, pageIndex);
            return list;
        }

        /// <summary>Replaces the items by another page of the same filter.</summary>
        public void LoadPage(int pageSize, int pageIndex)
        {
            PageSize = pageSize;
            PageIndex = pageIndex;
            // For example, pageSize 20 and pageIndex 3 give a skip of 60. The product is taken in
            // long and capped at int.MaxValue, so 50000 × 50000 cannot overflow. A zero or
            // negative size or index skips nothing.
            long skipRows = pageSize > 0 && pageIndex > 0 ? (long)pageSize * pageIndex : 0;
            int skip = skipRows > int.MaxValue ? int.MaxValue : (int)skipRows;
            List<T> items = WORMapperBusinessBase<T>.Fetch(null, _filter, _sort, _args, pageSize, skip);
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            Clear();
            // Both lists are emptied, so items of the page being replaced are not deleted on the
            // next save.
            DeletedList.Clear();
            foreach (T item in items) Add(item);
            RaiseListChangedEvents = raise;
            // With paging, a separate Count query gives the total rows of the filter. Without
            // paging, the fetched items are all the rows, so their count is the total.
            TotalRowCount = pageSize > 0 ? WORMapperBusinessBase<T>.Count(_filter, _args) : items.Count;
            // Needed because events were off while the page was filled, so bound controls have not
            // yet seen the new items.
            ResetBindings();
        }
    }
}
