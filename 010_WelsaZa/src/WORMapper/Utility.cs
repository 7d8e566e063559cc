using System;
using System.Collections.Generic;
using System.Globalization;

namespace Csla.WORMapper
{
    /// <summary>Small helpers for file names and text.</summary>
    public static class Utility
    {
        /// <summary>
        /// Replaces the date/time tokens of a file name by the current local time: $DT$
        /// (yyyyMMddHHmmss), $D$ (yyyyMMdd), $T$ (HHmmss), $YYYY$, $YY$, $MM$, $DD$, $HH$, $NN$
        /// (minutes), $SS$ (seconds). Tokens are matched without regard to case.
        /// </summary>
        public static string ExpandDateTimeTokens(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('$') < 0) return text;
            DateTime now = DateTime.Now;
            string[,] tokens =
            {
                { "$DT$", "yyyyMMddHHmmss" }, { "$D$", "yyyyMMdd" }, { "$T$", "HHmmss" },
                { "$YYYY$", "yyyy" }, { "$YY$", "yy" }, { "$MM$", "MM" }, { "$DD$", "dd" },
                { "$HH$", "HH" }, { "$NN$", "mm" }, { "$SS$", "ss" }
            };
            string result = text;
            for (int i = 0; i < tokens.GetLength(0); i++)
            {
                int at;
                while ((at = result.IndexOf(tokens[i, 0], StringComparison.OrdinalIgnoreCase)) >= 0)
                    result = result.Substring(0, at) + now.ToString(tokens[i, 1], CultureInfo.InvariantCulture) + result.Substring(at + tokens[i, 0].Length);
            }
            return result;
        }
    }

    /// <summary>Table names of mapped entity types.</summary>
    public static class Table
    {
        /// <summary>The table entityType is mapped to.</summary>
        public static string NameOf(Type entityType)
        {
            return Cfg.GetEntityMap(entityType, null).Table;
        }
    }

    /// <summary>
    /// A value visible by name to the code running on this thread while the object lives
    /// (using (new AutoLocalContext&lt;bool&gt;(true, "NAME")) { ... }); nested uses of the same
    /// name restore the outer value when they end.
    /// </summary>
    public sealed class AutoLocalContext<T> : IDisposable
    {
        [ThreadStatic]
        private static Dictionary<string, Stack<T>> _values;

        private readonly string _name;
        private bool _disposed;

        /// <summary>Sets value under the name of T (the unnamed context of that type).</summary>
        public AutoLocalContext(T value)
            : this(value, DefaultName)
        {
        }

        public AutoLocalContext(T value, string name)
        {
            _name = name;
            if (_values == null) _values = new Dictionary<string, Stack<T>>(StringComparer.Ordinal);
            Stack<T> s;
            if (!_values.TryGetValue(name, out s))
            {
                s = new Stack<T>();
                _values[name] = s;
            }
            s.Push(value);
        }

        private static string DefaultName
        {
            get { return typeof(T).FullName; }
        }

        /// <summary>The innermost value set without a name (under the name of T) on this thread, or default(T).</summary>
        public static T GetCurrent()
        {
            return GetCurrent(DefaultName);
        }

        /// <summary>The innermost value set under name on this thread, or default(T).</summary>
        public static T GetCurrent(string name)
        {
            Stack<T> s;
            if (_values != null && _values.TryGetValue(name, out s) && s.Count > 0) return s.Peek();
            return default(T);
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            Stack<T> s;
            if (_values != null && _values.TryGetValue(_name, out s) && s.Count > 0)
            {
                s.Pop();
                if (s.Count == 0) _values.Remove(_name);
            }
        }
    }
}

namespace Csla.WORMapper.Util
{
    /// <summary>
    /// Holds one entity read by key: GetObject reads it again only when asked for another key.
    /// </summary>
    [Serializable]
    public class SingleObjectCache<T> where T : WORMapperBusinessBase<T>
    {
        private object _key;
        private T _object;
        private bool _loaded;

        public SingleObjectCache()
        {
        }

        /// <summary>A cache holding obj already (as ObjectReference).</summary>
        public SingleObjectCache(T obj)
        {
            ObjectReference = obj;
        }

        public T GetObject(object key)
        {
            if (key == null || (key is string && ((string)key).Length == 0))
            {
                _key = null;
                _object = null;
                _loaded = false;
                return null;
            }
            if (!_loaded || !object.Equals(_key, key))
            {
                _object = WORMapperBusinessBase<T>.Get(key);
                _key = key;
                _loaded = true;
            }
            return _object;
        }

        /// <summary>The object held (set it to hand over one already read).</summary>
        public T ObjectReference
        {
            get { return _object; }
            set
            {
                _object = value;
                _key = value == null ? null : value.GetPrimaryKeyValue();
                _loaded = value != null;
            }
        }

        public void Clear()
        {
            _object = null;
            _key = null;
            _loaded = false;
        }
    }
}

namespace Csla.WORMapper.RuleEngine
{
    /// <summary>
    /// Hands out generated keys (KeyGenerator). With AutoSaveKey false the stored next key is
    /// only read, not moved on, so a key that ends up unused is handed out again.
    /// </summary>
    public class KeyGeneratorHelper
    {
        public virtual bool AutoSaveKey
        {
            get { return true; }
        }

        public string GetNextKey<T>() where T : WORMapperBusinessBase<T>
        {
            if (AutoSaveKey) return KeyGenerator.GetNextKey<T>();
            return KeyGenerator.PeekNextKey(typeof(T).Name, Cfg.GetDatabaseKey(typeof(T)));
        }
    }
}

namespace Csla.WORMapper.Internals
{
    /// <summary>Helpers that walk and adjust CSLA object graphs.</summary>
    public static class CslaHelper
    {
        /// <summary>The nearest parent (through Parent) of obj that is a findType, or null.</summary>
        public static object GetAncestor(object obj, Type findType)
        {
            object current = ParentOf(obj);
            int guard = 0;
            while (current != null && guard++ < 1000)
            {
                if (findType.IsInstanceOfType(current)) return current;
                current = ParentOf(current);
            }
            return null;
        }

        private static object ParentOf(object obj)
        {
            if (obj == null) return null;
            IChild c = obj as IChild;
            if (c != null) return c.GetParent();
            System.Reflection.PropertyInfo p = obj.GetType().GetProperty("Parent",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return p == null ? null : p.GetValue(obj, null);
        }

        /// <summary>Brings a child's edit level up (or down) to its parent's.</summary>
        public static void ResetChildEditLevel(Csla.Core.IUndoableObject child, int parentEditLevel, bool bindingEdit)
        {
            if (child == null) return;
            int level = child.EditLevel;
            for (int i = level; i > parentEditLevel; i--)
                child.AcceptChanges(i - 1, false);
            while (child.EditLevel < parentEditLevel)
                child.CopyState(child.EditLevel + 1, bindingEdit);
        }

        /// <summary>Throws a ValidationExceptionEx when the object breaks rules.</summary>
        public static void CheckIsValid(Csla.Core.ITrackStatus obj)
        {
            if (obj != null && !obj.IsValid)
                throw new Validation.ValidationExceptionEx(obj);
        }
    }
}

namespace Csla.WORMapper
{
    /// <summary>How a list fetch reports its statistics (the fetch itself is the same).</summary>
    public enum StatisticsMode
    {
        None,
        DataPortal
    }
}

namespace Csla.WORMapper
{
    /// <summary>Settings of the SQL the mapper's searches write.</summary>
    public static class SQLHelper
    {
        /// <summary>Whether text searches compare upper-cased text (the Options\Performance ForceUpperCase setting).</summary>
        public static bool ForceUpperCaseSearch { get; set; }

        /// <summary>Adds a condition to a filter text: "(filter) conjunction condition", or the condition alone.</summary>
        public static void AppendWhereSQL(ref string filter, string conjunction, string condition)
        {
            if (string.IsNullOrEmpty(condition))
                return;
            filter = string.IsNullOrEmpty(filter) ? condition : "(" + filter + ") " + conjunction + " " + condition;
        }
    }
}
