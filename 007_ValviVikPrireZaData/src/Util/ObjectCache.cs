using System;
using System.Collections.Generic;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Keeps records of T by key. ReadCache answers from the cache and reads a missing record with
    /// GetObject. With AutoLoad every record is read on first use (GetList then lists them all);
    /// otherwise at most Capacity records are kept, the least recently read going first.
    /// </summary>
    public class ObjectCache<T, K> where T : WORMapperBusinessBase<T>
    {
        private readonly object _lock = new object();
        private readonly Dictionary<K, T> _items = new Dictionary<K, T>();
        private readonly LinkedList<K> _order = new LinkedList<K>();
        private bool _loaded;
        private int _capacity = 100;

        public bool AutoLoad { get; set; }

        public int Capacity
        {
            get { return _capacity; }
            set { _capacity = value; Trim(); }
        }

        /// <summary>Reads one record on a cache miss; null when there is none.</summary>
        protected virtual T GetObject(K key)
        {
            return WORMapperBusinessBase<T>.Get(key);
        }

        /// <summary>All records, for AutoLoad.</summary>
        protected virtual IEnumerable<T> GetAllObjects()
        {
            return WORMapperBusinessBase<T>.GetReadOnlyList(string.Empty);
        }

        protected virtual K GetKey(T item)
        {
            return (K)item.GetPrimaryKeyValue();
        }

        private void EnsureLoaded()
        {
            if (AutoLoad && !_loaded)
            {
                foreach (T item in GetAllObjects())
                {
                    _items[GetKey(item)] = item;
                }
                _loaded = true;
            }
        }

        public T ReadCache(K key)
        {
            if (key == null)
            {
                return null;
            }
            lock (_lock)
            {
                EnsureLoaded();
                T item;
                if (_items.TryGetValue(key, out item))
                {
                    Touch(key);
                    return item;
                }
            }
            T read = GetObject(key);
            if (read != null)
            {
                CacheObject(read);
            }
            return read;
        }

        /// <summary>The cached records (all of them with AutoLoad).</summary>
        public IList<T> GetList()
        {
            lock (_lock)
            {
                EnsureLoaded();
                return new List<T>(_items.Values);
            }
        }

        public void CacheObject(T item)
        {
            if (item == null)
            {
                return;
            }
            lock (_lock)
            {
                K key = GetKey(item);
                _items[key] = item;
                Touch(key);
                Trim();
            }
        }

        public void RemoveKey(K key)
        {
            lock (_lock)
            {
                _items.Remove(key);
                _order.Remove(key);
            }
        }

        public void ClearCache()
        {
            lock (_lock)
            {
                _items.Clear();
                _order.Clear();
                _loaded = false;
            }
        }

        private void Touch(K key)
        {
            _order.Remove(key);
            _order.AddFirst(key);
        }

        private void Trim()
        {
            if (AutoLoad)
            {
                return;
            }
            while (_order.Count > _capacity && _order.Last != null)
            {
                _items.Remove(_order.Last.Value);
                _order.RemoveLast();
            }
        }
    }
}
