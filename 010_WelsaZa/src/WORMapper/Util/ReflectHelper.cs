/*
 * Reads and writes object properties by name through reflection. GetProperty finds an instance
 * property of any visibility, ignoring case, and both accessors use it. Reading follows a dotted
 * path one segment at a time; writing takes a single name and converts the value first.
 */
using System;
using System.Reflection;

namespace Csla.WORMapper.Util
{
    /// <summary>Reads and writes public properties by name (dotted paths allowed for reading).</summary>
    internal static class ReflectHelper
    {
        public static PropertyInfo GetProperty(Type type, string name)
        {
            if (type == null || string.IsNullOrEmpty(name)) return null;
            return type.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        public static object GetPropertyValue(object target, string name)
        {
            if (target == null || string.IsNullOrEmpty(name)) return null;
            object current = target;
            // For "Customer.Name", Customer is read from target and then Name from that value. A
            // null midway ends the walk with null.
            foreach (string part in name.Split('.'))
            {
                if (current == null) return null;
                PropertyInfo p = GetProperty(current.GetType(), part);
                // An unknown segment throws rather than returning null, so a wrong path is not
                // taken for an empty value.
                if (p == null) throw new ArgumentException(string.Format("{0} has no property '{1}'.", current.GetType().Name, part));
                current = p.GetValue(current, null);
            }
            return current;
        }

        public static void SetPropertyValue(object target, string name, object value)
        {
            PropertyInfo p = GetProperty(target.GetType(), name);
            if (p == null) throw new ArgumentException(string.Format("{0} has no property '{1}'.", target.GetType().Name, name));
            // ObjectSpace.ConvertValue brings value to the property's type before it is set. A
            // dotted name is looked up whole, not walked.
            p.SetValue(target, WelsaZa.ObjectSpace.ConvertValue(value, p.PropertyType), null);
        }
    }
}
