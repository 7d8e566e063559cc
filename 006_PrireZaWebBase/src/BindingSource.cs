using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Csla.WORMapper.Util;
using System.Web;


namespace PrireZa.Web.Base
{
    /// <summary>
    /// CM standard of BindingSource for Control to Model Binding
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BindingSource<T> : Controller where T:Csla.BusinessBase<T>
    {
        private string _name;
        /// <summary>
        /// Get control Binding Name for ModelBinding. 
        /// Naming convension : <object type same as model to be bind>+"BindingSource"
        /// </summary>
        public string Name
        {   
            //use Reflection to get BindingSource Name
            
            get
            {
                // The name is built from the simple type name on first read and cached, so a model
                // type named Item gives "ItemBindingSource".
                if (string.IsNullOrEmpty(_name))
                    _name = typeof(T).Name + "BindingSource";
                return _name;
            }           
            // Assigning Name has no effect; the name always comes from T.
            set {}
        }

        /// <summary> Key to store BindingSource in the Global Itesms </summary>
        protected string OBJECT_SESSION_KEY = typeof(T).Name + "_BindingSource";
        /// <summary> Key to store BindingSource List in the Global Itesms </summary>
        protected string OBJECT_SESSION_KEY_DATASOURCE = typeof(T).Name + "_BindingSource_DataSource";
        /// <summary> Key to store BindingSource Current in the Global Itesms </summary>
        protected string OBJECT_SESSION_KEY_CURRENT = typeof(T).Name + "_BindingSource_Current";


        /// <summary>
        /// Initialize a new instance of PrireZa Standard BindingSource Class
        /// </summary>
        public BindingSource()
        {
        }

        /// <summary>
        /// Get/Set DataSource of current BindingSource
        /// </summary>
        public object DataSource
        {
            get { return HttpContext.Current.Session[OBJECT_SESSION_KEY_DATASOURCE]; }
            set
            {                
                // The keys are built only from the simple name of T, so every BindingSource of the
                // same T, or of a same-named type in another namespace, reads and writes the same
                // session entries.
                HttpContext.Current.Session[OBJECT_SESSION_KEY_DATASOURCE] = value;                
                // Clearing the data source also clears the current object, so no stale selection
                // outlives its list.
                if (value == null)
                        Current = default(T);
            }
        }

        /// <summary>
        /// Get/Set List of current BindingSource
        /// </summary>
        public IEnumerable<T> List
        {
            get 
            {
                // Null when nothing is stored or the stored value is not an IEnumerable of T.
                return HttpContext.Current.Session[OBJECT_SESSION_KEY_DATASOURCE] as IEnumerable<T>;
            }
        }


        /// <summary>
        /// Set current object of current BindingSource in List
        /// </summary>
        public T Current 
        {
            set { HttpContext.Current.Session[OBJECT_SESSION_KEY_CURRENT] = value; }
        }

        /// <summary>
        /// Find current object for current BindingSource without Current.ID unknown
        /// </summary>
        /// <param name="key"></param>
        public void SetCurrent(object key)
        {
            // T must implement IPrimaryKey or this throws. When List is null, Current is left as
            // it was. When no item matches, Current becomes null.
            if (typeof(IPrimaryKey).IsAssignableFrom(typeof(T)))
            {
                // Equals on boxed values needs the same type, so an int key of 5 does not match a
                // long key of 5.
                if (List != null)
                    Current = List.FirstOrDefault(q => ((IPrimaryKey)q).GetPrimaryKeyValue().Equals(key));
            }
            else
            {
                throw new Exception("Object doesn't implement IPrimaryKey.\n Use SetCurrent(primaryKey,Key) instead.");

            }
        }

        /// <summary>
        /// Find current object for current BindingSource with Current.ID unknown
        /// </summary>
        /// <param name="key"></param>
        /// <param name="primaryKey"></param>
        public void SetCurrent(string primaryKey, object key)
        {
            if (List != null)
                Current = List.FirstOrDefault(q => BindingSource<T>.IsEqual(q, primaryKey, key));
        }
        /// <summary>
        /// Checking if Current Object ID equal current key
        /// </summary>
        /// <param name="a"></param>
        /// <param name="prop"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private static bool IsEqual(object a, string prop, object key)
        {
            // Null items never match. prop must name a public property of the item's runtime type,
            // and that property's value must not be null.
            if (a == null) return false;
            Type t = a.GetType();
            System.Reflection.PropertyInfo p = t.GetProperty(prop);
            object t1 = p.GetValue(a, new object[] { });
            return t1.Equals(key);
        }
        
        /// <summary>
        /// Perform Cleaning Global Items for Dispose PrireZa standard BindingSource
        /// </summary>
        public void Dispose()
        {
            // Removes every session entry for this T, which affects all BindingSources sharing
            // that type name.
            HttpContext.Current.Session.Remove(OBJECT_SESSION_KEY_CURRENT);
            HttpContext.Current.Session.Remove(OBJECT_SESSION_KEY_DATASOURCE);
            HttpContext.Current.Session.Remove(OBJECT_SESSION_KEY);
        }
    }
}
