/*
 * Describes the properties shown on a property page: each instance names one property and may
 * carry a validation handler. PropertyPageInfo collects such descriptors for one object type, in
 * the order they are added. PropertyPageHelper keeps a table from type to PropertyPageInfo. The
 * type parameter must be a class deriving from this one, so a derived model supplies its own
 * nested helper and registrations.
 */
using System;
using System.Collections.Generic;
using DevExpress.Web.ASPxEditors;

namespace AdvantageWeb.Models
{
    public class PropertyPageHelperModel<P> where P: PropertyPageHelperModel<P>
    {

        public class PropertyPageInfo
        {
            public Type ObjectType { get; set; }
            public string TabIndex { get; set; }
            /// <summary>
            /// Backing list for Properties. It is created on first read, so an info with nothing
            /// added still returns an empty list rather than null.
            /// </summary>
            public List<PropertyPageHelperModel<P>> _Properties;

            public List<PropertyPageHelperModel<P>> Properties
            {
                get
                {
                    if (_Properties == null)
                        _Properties = new List<PropertyPageHelperModel<P>>();
                    return _Properties;
                }
            }

            /// <summary>
            /// Each call adds a new descriptor, even for a name already present. It returns the
            /// descriptor, whose public ValidationDelegate field the caller may still set.
            /// </summary>
            public PropertyPageHelperModel<P> AddProperty(string propertyName)
            {
                PropertyPageHelperModel<P> newProperty = new PropertyPageHelperModel<P>();
                newProperty.PropertyName = propertyName;
                Properties.Add(newProperty);
                return newProperty;
            }

            public PropertyPageHelperModel<P> AddProperty(string propertyName,  System.EventHandler<ValidationEventArgs> validationDelegate)
            {
                PropertyPageHelperModel<P> newProperty = new PropertyPageHelperModel<P>();
                newProperty.PropertyName = propertyName;
                newProperty.ValidationDelegate = validationDelegate;
                Properties.Add(newProperty);

                return newProperty;
            }

        }

        public static class PropertyPageHelper
        {
            static Dictionary<Type, PropertyPageInfo> _lookupTable;
            public static Dictionary<Type, PropertyPageInfo> LookupTable
            {
                get
                {
                    if (_lookupTable == null)
                        _lookupTable = new Dictionary<Type, PropertyPageInfo>();
                    return _lookupTable;
                }
            }

            /// <summary>
            /// Dictionary.Add throws if the type is already a key, so each type can be registered
            /// once per table.
            /// </summary>
            private static PropertyPageInfo RegisterPropertyPage(Type objectType)
            {
                PropertyPageInfo info = new PropertyPageInfo { ObjectType = objectType };
                LookupTable.Add(objectType, info);
                return info;
            }
        }

        public string PropertyName { get; protected set; }
        public object PropertyType { get; protected set; }
        public string TabIndex { get; protected set; }
        public System.EventHandler<ValidationEventArgs> ValidationDelegate;
        }
}
