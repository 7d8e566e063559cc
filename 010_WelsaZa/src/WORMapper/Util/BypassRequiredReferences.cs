using System;
using System.Collections.Generic;

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// While it is not disposed, records of the given type are not checked for keys that must
    /// refer to existing rows (KeyValueExists passes) on this thread. Scopes nest.
    /// </summary>
    public sealed class BypassRequiredReferences : IDisposable
    {
        [ThreadStatic]
        private static List<Type> _bypassed;

        private readonly Type _type;
        private bool _disposed;

        public BypassRequiredReferences(Type type)
        {
            _type = type;
            if (_bypassed == null) _bypassed = new List<Type>();
            _bypassed.Add(type);
        }

        /// <summary>Whether records of type (or a base of it) are bypassed on this thread.</summary>
        public static bool IsBypassed(Type type)
        {
            if (_bypassed == null || type == null) return false;
            foreach (Type t in _bypassed)
                if (t.IsAssignableFrom(type)) return true;
            return false;
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            if (_bypassed != null) _bypassed.Remove(_type);
        }
    }
}
