// Stand-in for CSLA .NET 3.x: Csla.PropertyInfo<T> and Csla.Core.IPropertyInfo (registered
// properties of business objects), written from the calls this project makes.
using System;
using Csla.Core.FieldManager;

namespace Csla.Core
{
    /// <summary>Describes one registered (managed) property.</summary>
    public interface IPropertyInfo
    {
        string Name { get; }
        string FriendlyName { get; }
        Type Type { get; }
        object DefaultValue { get; }
        IFieldData NewFieldData(string name);
    }
}

namespace Csla
{
    /// <summary>A registered property of type T: name, display name and default value.</summary>
    [Serializable]
    public class PropertyInfo<T> : Core.IPropertyInfo, IComparable
    {
        private readonly string _name;
        private readonly string _friendlyName;
        private readonly T _defaultValue;

        public PropertyInfo(string name) : this(name, null) { }

        public PropertyInfo(string name, string friendlyName)
        {
            _name = name;
            _friendlyName = friendlyName;
            // strings default to empty so bound UIs never see null
            if (typeof(T) == typeof(string))
                _defaultValue = (T)(object)string.Empty;
            else
                _defaultValue = default(T);
        }

        public PropertyInfo(string name, T defaultValue) : this(name, null, defaultValue) { }

        public PropertyInfo(string name, string friendlyName, T defaultValue)
        {
            _name = name;
            _friendlyName = friendlyName;
            _defaultValue = defaultValue;
        }

        public string Name { get { return _name; } }

        public virtual string FriendlyName { get { return string.IsNullOrEmpty(_friendlyName) ? _name : _friendlyName; } }

        public Type Type { get { return typeof(T); } }

        public virtual T DefaultValue { get { return _defaultValue; } }

        object Core.IPropertyInfo.DefaultValue { get { return DefaultValue; } }

        /// <summary>Creates the field that holds this property's value; a derived info may hold more.</summary>
        protected virtual IFieldData NewFieldData(string name)
        {
            return new FieldData<T>(name);
        }

        IFieldData Core.IPropertyInfo.NewFieldData(string name)
        {
            return NewFieldData(name);
        }

        int IComparable.CompareTo(object obj)
        {
            Core.IPropertyInfo other = obj as Core.IPropertyInfo;
            return string.Compare(_name, other == null ? null : other.Name, StringComparison.Ordinal);
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
