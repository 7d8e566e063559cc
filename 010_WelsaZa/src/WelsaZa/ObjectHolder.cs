using System;

namespace WelsaZa
{
    /// <summary>
    /// Holds a related (parent) object for a many-to-one member of the mapping. The mapper stores
    /// the holder in the entity through IObjectHelper; the related object is read from the
    /// database on the first use of InnerObject, by the key that the holder was given.
    /// </summary>
    [Serializable]
    public class ObjectHolder<T> where T : class
    {
        private object _key;
        private T _inner;
        private bool _loaded;
        [NonSerialized]
        private Func<object, T> _loader;

        public ObjectHolder()
        {
        }

        public ObjectHolder(object key, Func<object, T> loader)
        {
            _key = key;
            _loader = loader;
        }

        public ObjectHolder(T inner)
        {
            _inner = inner;
            _loaded = true;
        }

        public object Key
        {
            get { return _key; }
        }

        public bool IsLoaded
        {
            get { return _loaded; }
        }

        public T InnerObject
        {
            get
            {
                if (!_loaded)
                {
                    if (_key != null)
                    {
                        if (_loader != null)
                            _inner = _loader(_key);
                        else
                        {
                            // After a copy (serialization) the loader is gone: the entity type's
                            // static Get(key) reads it.
                            System.Reflection.MethodInfo get = typeof(T).GetMethod("Get",
                                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy,
                                null, new[] { typeof(object) }, null);
                            if (get != null) _inner = (T)get.Invoke(null, new object[] { _key });
                        }
                    }
                    _loaded = true;
                }
                return _inner;
            }
            set
            {
                _inner = value;
                _loaded = true;
            }
        }
    }
}
