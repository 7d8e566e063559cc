// Stand-in for CSLA .NET 3.x: Csla.ReadOnlyListBase<T, C> and Csla.NameValueListBase<K, V>,
// written from the calls this project makes.
using System;
using System.Runtime.Serialization;

namespace Csla
{
    /// <summary>A read-only list of C; the loading code sets IsReadOnly false while it adds.</summary>
    [Serializable]
    public abstract class ReadOnlyListBase<T, C> : Core.ReadOnlyBindingList<C>, Core.IReadOnlyCollection, ICloneable
        where T : ReadOnlyListBase<T, C>
    {
        protected ReadOnlyListBase() { }

        object ICloneable.Clone()
        {
            return GetClone();
        }

        protected virtual object GetClone()
        {
            return Core.ObjectCloner.Clone(this);
        }

        public T Clone()
        {
            return (T)GetClone();
        }

        [OnDeserialized]
        private void OnDeserializedHandler(StreamingContext context)
        {
            OnDeserialized(context);
        }

        protected virtual void OnDeserialized(StreamingContext context) { }

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.FetchNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }
    }

    /// <summary>A read-only list of key/value pairs, for drop-downs and lookups.</summary>
    [Serializable]
    public abstract class NameValueListBase<K, V> : Core.ReadOnlyBindingList<NameValueListBase<K, V>.NameValuePair>,
        Core.IReadOnlyCollection, ICloneable
    {
        protected NameValueListBase() { }

        /// <summary>The value of the first pair with this key, or the default.</summary>
        public V Value(K key)
        {
            foreach (NameValuePair item in this)
                if (item.Key.Equals(key))
                    return item.Value;
            return default(V);
        }

        /// <summary>The key of the first pair with this value, or the default.</summary>
        public K Key(V value)
        {
            foreach (NameValuePair item in this)
                if (item.Value.Equals(value))
                    return item.Key;
            return default(K);
        }

        /// <summary>The keys of the list, in order.</summary>
        public System.Collections.Generic.ICollection<K> Keys
        {
            get
            {
                System.Collections.Generic.List<K> keys = new System.Collections.Generic.List<K>();
                foreach (NameValuePair p in this) keys.Add(p.Key);
                return keys;
            }
        }

        public bool ContainsKey(K key)
        {
            foreach (NameValuePair item in this)
                if (item.Key.Equals(key))
                    return true;
            return false;
        }

        public bool ContainsValue(V value)
        {
            foreach (NameValuePair item in this)
                if (item.Value.Equals(value))
                    return true;
            return false;
        }

        public NameValuePair GetItemByKey(K key)
        {
            foreach (NameValuePair item in this)
                if (item.Key.Equals(key))
                    return item;
            return null;
        }

        public NameValuePair GetItemByValue(V value)
        {
            foreach (NameValuePair item in this)
                if (item.Value.Equals(value))
                    return item;
            return null;
        }

        object ICloneable.Clone()
        {
            return GetClone();
        }

        protected virtual object GetClone()
        {
            return Core.ObjectCloner.Clone(this);
        }

        public NameValueListBase<K, V> Clone()
        {
            return (NameValueListBase<K, V>)GetClone();
        }

        protected virtual void DataPortal_Fetch(object criteria)
        {
            throw new NotSupportedException(Properties.Resources.FetchNotSupportedException);
        }

        protected virtual void DataPortal_OnDataPortalInvoke(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalInvokeComplete(DataPortalEventArgs e) { }

        protected virtual void DataPortal_OnDataPortalException(DataPortalEventArgs e, Exception ex) { }

        /// <summary>One key/value pair.</summary>
        [Serializable]
        public class NameValuePair
        {
            private readonly K _key;
            private readonly V _value;

            public NameValuePair(K key, V value)
            {
                _key = key;
                _value = value;
            }

            public K Key { get { return _key; } }

            public V Value { get { return _value; } }

            public override string ToString()
            {
                return _value == null ? string.Empty : _value.ToString();
            }
        }

        /// <summary>Criteria naming the list type to fetch.</summary>
        [Serializable]
        public class Criteria : CriteriaBase
        {
            public Criteria(Type collectionType) : base(collectionType) { }
        }
    }
}
