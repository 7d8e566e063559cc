using System;
using System.Reflection;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// The six user fields of an object (its properties User1 .. User6, or Prefix + User1 .. 6,
    /// e.g. BatchUser1 of a batch log), read and written by index 0 .. 5.
    /// </summary>
    public class UserTableDataProxy
    {
        private const int UserFieldCount = 6;
        private readonly object _target;

        public UserTableDataProxy(object businessObject)
        {
            _target = businessObject;
            Prefix = string.Empty;
        }

        /// <summary>Put before "User1" .. "User6" to name the properties.</summary>
        public string Prefix { get; set; }

        public string this[int i]
        {
            get
            {
                PropertyInfo p = Property(i);
                if (p == null)
                    return null;
                object value = p.GetValue(_target, null);
                return value == null ? null : value.ToString();
            }
            set
            {
                PropertyInfo p = Property(i);
                if (p == null || !p.CanWrite)
                    throw new InvalidOperationException(string.Format("{0} has no writable {1}User{2}.", _target == null ? "null" : _target.GetType().Name, Prefix, i + 1));
                p.SetValue(_target, value, null);
            }
        }

        private PropertyInfo Property(int i)
        {
            if (i < 0 || i >= UserFieldCount)
                throw new ArgumentOutOfRangeException("i");
            if (_target == null)
                return null;
            return _target.GetType().GetProperty((Prefix ?? string.Empty) + "User" + (i + 1), BindingFlags.Public | BindingFlags.Instance);
        }
    }
}
