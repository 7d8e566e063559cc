using System;
using System.Collections.Generic;

namespace PrireZa.Web.Base.Util
{
    /// <summary>
    /// Keeps values by key: ReadCache answers from the cache and computes a missing value with
    /// GetObject. At most Capacity values are kept, the least recently read going first.
    /// </summary>
    public abstract class ObjectCacheBase<V, K>
    {
        private readonly object _lock = new object();
        private readonly Dictionary<K, V> _items = new Dictionary<K, V>();
        private readonly LinkedList<K> _order = new LinkedList<K>();
        private int _capacity = 100;

        public int Capacity
        {
            get { return _capacity; }
            set { _capacity = value; }
        }

        /// <summary>Computes the value of a key not in the cache.</summary>
        protected abstract V GetObject(K key);

        public V ReadCache(K key)
        {
            lock (_lock)
            {
                V value;
                if (_items.TryGetValue(key, out value))
                {
                    _order.Remove(key);
                    _order.AddFirst(key);
                    return value;
                }
            }
            V computed = GetObject(key);
            lock (_lock)
            {
                if (!_items.ContainsKey(key))
                {
                    _items[key] = computed;
                    _order.AddFirst(key);
                    while (_items.Count > _capacity && _order.Last != null)
                    {
                        _items.Remove(_order.Last.Value);
                        _order.RemoveLast();
                    }
                }
            }
            return computed;
        }

        public void Clear()
        {
            lock (_lock)
            {
                _items.Clear();
                _order.Clear();
            }
        }
    }
}
