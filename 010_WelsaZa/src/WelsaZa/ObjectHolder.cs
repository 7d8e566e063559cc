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
                    if (_key != null && _loader != null)
                        _inner = _loader(_key);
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
