// Stand-in for CSLA .NET 3.x: Csla.Server.ObjectFactory, the base of a factory that sets the fields
// of business objects from outside them.
using Csla.Reflection;

namespace Csla.Server
{
    /// <summary>Base of an object factory: loads a property of another business object.</summary>
    public abstract class ObjectFactory
    {
        /// <summary>Stores the value in the object's field without access check, rules or dirty marking.</summary>
        protected void LoadProperty<P>(object obj, PropertyInfo<P> propertyInfo, P newValue)
        {
            MethodCaller.CallMethod(obj, "LoadProperty", propertyInfo, newValue);
        }
    }
}
