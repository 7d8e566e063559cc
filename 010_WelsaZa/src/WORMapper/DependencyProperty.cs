using System;

namespace Csla.WORMapper
{
    /// <summary>
    /// A registered property holding a related entity P that is found by a key of type K (held
    /// in another property). Its field data remembers the key the object was read for, so the
    /// object is read again only when the key changes.
    /// </summary>
    [Serializable]
    public class DependencyPropertyInfo<P, K> : Csla.PropertyInfo<P>
        where P : WORMapperBusinessBase<P>
    {
        public DependencyPropertyInfo(string name)
            : base(name)
        {
        }

        public DependencyPropertyInfo(string name, string friendlyName)
            : base(name, friendlyName)
        {
        }

        protected override Csla.Core.FieldManager.IFieldData NewFieldData(string name)
        {
            return new DependencyPropertyData<P, K>(name);
        }
    }

    /// <summary>The field of a DependencyPropertyInfo: the object and the key it was read for.</summary>
    [Serializable]
    public class DependencyPropertyData<P, K> : Csla.Core.FieldManager.FieldData<P>
        where P : WORMapperBusinessBase<P>
    {
        public DependencyPropertyData(string name)
            : base(name)
        {
        }

        public K KeyValue { get; set; }
    }
}
