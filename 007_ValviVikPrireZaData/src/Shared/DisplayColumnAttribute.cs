using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// Caption and place of a property in a record's default grid. VisibilityIndex 0, 1, ... give
    /// the order of the default columns; -1 means the column exists but is hidden by default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class DisplayColumnAttribute : Attribute
    {
        private readonly string _caption;
        private readonly int _visibilityIndex;

        public DisplayColumnAttribute(string caption, int visibilityIndex)
        {
            _caption = caption;
            _visibilityIndex = visibilityIndex;
        }

        public string Caption
        {
            get { return _caption; }
        }

        public int VisibilityIndex
        {
            get { return _visibilityIndex; }
        }

        /// <summary>
        /// The properties that carry the attribute with a visible index, in index order.
        /// </summary>
        public static List<KeyValuePair<PropertyDescriptor, DisplayColumnAttribute>> GetDefaultColumnAttributes(PropertyDescriptorCollection properties)
        {
            List<KeyValuePair<PropertyDescriptor, DisplayColumnAttribute>> list = new List<KeyValuePair<PropertyDescriptor, DisplayColumnAttribute>>();
            foreach (PropertyDescriptor p in properties)
            {
                DisplayColumnAttribute a = p.Attributes[typeof(DisplayColumnAttribute)] as DisplayColumnAttribute;
                if (a != null && a.VisibilityIndex >= 0)
                {
                    list.Add(new KeyValuePair<PropertyDescriptor, DisplayColumnAttribute>(p, a));
                }
            }
            list.Sort((x, y) => x.Value.VisibilityIndex.CompareTo(y.Value.VisibilityIndex));
            return list;
        }
    }
}
