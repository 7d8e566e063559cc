using System;
using System.Collections.Generic;

namespace Csla.WORMapper
{
    /// <summary>An entity that shows itself as one name/value pair.</summary>
    public interface INameValueBase<K, V>
    {
        Csla.NameValueListBase<K, V>.NameValuePair ToNameValuePair();
    }

    /// <summary>
    /// Read-only name/value list of all rows of entity E (in key order), read once per list type
    /// and kept; Invalidate drops the kept list.
    /// </summary>
    [Serializable]
    public abstract class WORMapperNameValueListBase<K, V, E, L> : Csla.NameValueListBase<K, V>
        where E : WORMapperBusinessBase<E>, INameValueBase<K, V>
        where L : WORMapperNameValueListBase<K, V, E, L>
    {
        private static L _list;
        private static readonly object _lock = new object();

        protected virtual string DatabaseKey
        {
            get { return WORMapperBusinessBase<E>.DatabaseKey; }
        }

        /// <summary>Filter of the rows listed (null: all).</summary>
        protected virtual string Filter
        {
            get { return null; }
        }

        public static L GetList()
        {
            lock (_lock)
            {
                if (_list == null)
                {
                    L list = (L)Activator.CreateInstance(typeof(L), true);
                    list.Load();
                    _list = list;
                }
                return _list;
            }
        }

        /// <summary>The value (description) listed for key; default(V) when none.</summary>
        public static V GetDescription(K key)
        {
            foreach (NameValuePair p in GetList())
                if (object.Equals(p.Key, key)) return p.Value;
            return default(V);
        }

        public static void Invalidate()
        {
            lock (_lock) _list = null;
        }

        protected void Load()
        {
            WelsaZa.EntityMap map = WORMapperBusinessBase<E>.Map;
            string sort = map.KeyColumn == null ? null : WelsaZa.ObjectSpace.SqlName(map.KeyColumn);
            List<E> rows = WORMapperBusinessBase<E>.Fetch(TransactionContext.GetTransactionContext(DatabaseKey), Filter, sort, null, 0, 0);
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            IsReadOnly = false;
            foreach (E e in rows) Add(e.ToNameValuePair());
            IsReadOnly = true;
            RaiseListChangedEvents = raise;
        }
    }
}
