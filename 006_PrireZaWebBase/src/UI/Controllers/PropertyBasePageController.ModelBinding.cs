using System;
using System.Linq;
using System.Reflection;
using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace PrireZa.Web.Base.UI.Controllers
{
    /// <summary>
    /// The members of PropertyBasePageController that its actions and CMModelBinder call: the id
    /// of the object a request names, the object kept in session for this page, and the creation
    /// of the business objects that the grid-editing actions bind (ICMModel).
    /// </summary>
    public partial class PropertyBasePageController<P, T>
    {
        /// <summary>
        /// Key of the object the request names: the query string "Id", else the route value "Id",
        /// else the posted "Id"; empty when none is given.
        /// </summary>
        public string ObjectId
        {
            get
            {
                string id = Request.QueryString["id"];
                if (id == null && RouteData.Values.ContainsKey("id") && RouteData.Values["id"] != null)
                    id = RouteData.Values["id"].ToString();
                if (id == null)
                    id = Request.Form["id"];
                return id == null ? string.Empty : Server.UrlDecode(id);
            }
        }

        /// <summary>
        /// The object of this page kept in session, when it is a stored one whose key is
        /// <paramref name="key"/>; else null.
        /// </summary>
        protected T GetExistingObjectFromSession(object key)
        {
            T obj = Session[OBJECT_SESSION_KEY] as T;
            if (obj != null && !obj.IsNew && key != null)
            {
                object objKey = obj.GetOriginalPrimaryKeyValue();
                if (objKey != null && string.Equals(objKey.ToString(), key.ToString(), StringComparison.OrdinalIgnoreCase))
                    return obj;
            }
            return null;
        }

        /// <summary>
        /// The object of this page kept in session while it is still new (not yet saved); else null.
        /// </summary>
        protected T GetNewObjectFromSession()
        {
            T obj = Session[OBJECT_SESSION_KEY] as T;
            if (obj != null && obj.IsNew)
                return obj;
            return null;
        }

        /// <summary>
        /// The business object that CMModelBinder binds the posted values onto. An "AddNew..." action
        /// gets a new object (a new child for a child list's row type); any other action gets the
        /// stored object whose key the request posts (the model type's key property), or a new one
        /// when none is posted or found.
        /// </summary>
        public virtual object Create(Type modelType)
        {
            Type baseType = typeof(WORMapperBusinessBase<>).MakeGenericType(modelType);
            string action = Convert.ToString(RouteData.Values["action"]);
            if (!action.StartsWith("AddNew", StringComparison.OrdinalIgnoreCase))
            {
                string keyValue = null;
                string keyProperty = GetKeyPropertyName(baseType, modelType);
                if (!string.IsNullOrEmpty(keyProperty))
                    keyValue = Request.Form[keyProperty] ?? Request.QueryString[keyProperty];
                if (!string.IsNullOrEmpty(keyValue) && keyValue != "null")
                {
                    object key = keyValue;
                    PropertyInfo keyInfo = modelType.GetProperty(keyProperty, BindingFlags.Public | BindingFlags.Instance);
                    if (keyInfo != null)
                    {
                        Type keyType = Nullable.GetUnderlyingType(keyInfo.PropertyType) ?? keyInfo.PropertyType;
                        key = Convert.ChangeType(keyValue, keyType, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    if (modelType == typeof(T))
                    {
                        T inSession = GetExistingObjectFromSession(key);
                        if (inSession != null)
                            return inSession;
                    }
                    object existing = StaticMethod(baseType, "Get", typeof(object)).Invoke(null, new object[] { key });
                    if (existing != null)
                        return existing;
                }
            }
            // Another type than the page's is a row of one of its child lists (e.g. LinkedFiles).
            string create = modelType == typeof(T) ? "Create" : "CreateChild";
            return StaticMethod(baseType, create).Invoke(null, null);
        }

        /// <summary>The type's public static, non-generic method of that name and those parameters.</summary>
        private static MethodInfo StaticMethod(Type type, string name, params Type[] parameters)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (method.Name != name || method.IsGenericMethodDefinition)
                    continue;
                ParameterInfo[] declared = method.GetParameters();
                if (declared.Length == parameters.Length && declared.Select(p => p.ParameterType).SequenceEqual(parameters))
                    return method;
            }
            throw new MissingMethodException(type.Name, name);
        }

        /// <summary>
        /// Name of the property that maps the model type's key column.
        /// </summary>
        private static string GetKeyPropertyName(Type baseType, Type modelType)
        {
            WelsaZa.EntityMap map = (WelsaZa.EntityMap)baseType.GetProperty("Map", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
            if (map == null || string.IsNullOrEmpty(map.KeyColumn))
                return null;
            DataColumnInfo info = DatabaseHelper.GetColumnInfo(modelType, map.KeyColumn);
            return info == null ? null : info.MappedPropertyName;
        }
    }
}
