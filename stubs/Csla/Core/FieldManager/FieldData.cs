// Stand-in for CSLA .NET 3.x: Csla.Core.FieldManager field storage (IFieldData, FieldData<T>,
// PropertyInfoManager), written from the calls this project makes.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Csla.Core.FieldManager
{
    /// <summary>One stored property value with its own dirty flag.</summary>
    public interface IFieldData
    {
        string Name { get; }
        object Value { get; set; }
        bool IsDirty { get; }
        void MarkClean();
    }

    public interface IFieldData<T> : IFieldData
    {
        new T Value { get; set; }
    }

    /// <summary>The field's own changed flag, apart from a child's state (kept by undo).</summary>
    internal interface ISelfDirtyField
    {
        bool IsSelfDirty { get; }
        void SetSelfDirty(bool value);
    }

    /// <summary>Holds the value of one managed property.</summary>
    [Serializable]
    public class FieldData<T> : IFieldData<T>, ISelfDirtyField
    {
        private readonly string _name;
        private T _data;
        private bool _isDirty;

        public FieldData(string name)
        {
            _name = name;
        }

        public string Name { get { return _name; } }

        public virtual T Value
        {
            get { return _data; }
            set
            {
                _data = value;
                _isDirty = true;
            }
        }

        object IFieldData.Value
        {
            get { return Value; }
            set { Value = Coerce(value); }
        }

        /// <summary>A value given as object, converted to T (a number of another type, an enum's number, ...).</summary>
        internal static T Coerce(object value)
        {
            if (value == null || value is DBNull)
                return default(T);
            if (value is T)
                return (T)value;
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
                return (T)Enum.ToObject(target, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return (T)Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
            return (T)value;
        }

        /// <summary>A child object answers for itself; a plain value is dirty once set.</summary>
        public virtual bool IsDirty
        {
            get
            {
                ITrackStatus child = _data as ITrackStatus;
                if (child != null)
                    return child.IsDirty;
                return _isDirty;
            }
        }

        public virtual void MarkClean()
        {
            _isDirty = false;
        }

        bool ISelfDirtyField.IsSelfDirty { get { return _isDirty; } }

        void ISelfDirtyField.SetSelfDirty(bool value) { _isDirty = value; }

        public override string ToString()
        {
            return _data == null ? string.Empty : _data.ToString();
        }
    }

    /// <summary>The registry of managed properties per business object type.</summary>
    public static class PropertyInfoManager
    {
        private static readonly Dictionary<Type, List<IPropertyInfo>> _registry = new Dictionary<Type, List<IPropertyInfo>>();
        private static readonly object _lock = new object();

        /// <summary>Registers a property for objectType; a second registration of the same name keeps the first.</summary>
        public static P RegisterProperty<P>(Type objectType, P info) where P : IPropertyInfo
        {
            lock (_lock)
            {
                List<IPropertyInfo> list;
                if (!_registry.TryGetValue(objectType, out list))
                {
                    list = new List<IPropertyInfo>();
                    _registry.Add(objectType, list);
                }
                foreach (IPropertyInfo item in list)
                    if (item.Name == info.Name)
                        return info;
                list.Add(info);
            }
            return info;
        }

        /// <summary>Every property registered for the type and its base types, base types first.</summary>
        public static List<IPropertyInfo> GetRegisteredProperties(Type objectType)
        {
            List<Type> chain = new List<Type>();
            for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                chain.Insert(0, t);
            // static PropertyInfo fields register in their type initializers: make sure they ran
            foreach (Type t in chain)
            {
                if (!t.ContainsGenericParameters)
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            }
            List<IPropertyInfo> result = new List<IPropertyInfo>();
            HashSet<string> names = new HashSet<string>();
            lock (_lock)
            {
                foreach (Type t in chain)
                {
                    List<IPropertyInfo> list;
                    if (_registry.TryGetValue(t, out list))
                        foreach (IPropertyInfo info in list)
                            if (names.Add(info.Name))
                                result.Add(info);
                }
            }
            return result;
        }
    }
}
