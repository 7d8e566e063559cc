// Stand-in for CSLA .NET 3.x: Csla.DataPortal, the client entry of the data portal (root and
// child operations), written from the calls this project makes.
using System;

namespace Csla
{
    /// <summary>
    /// Creates, fetches, updates, deletes and executes business objects. Only the local proxy
    /// exists: the operation runs in this process (see Csla.Server.SimpleDataPortal).
    /// </summary>
    public static class DataPortal
    {
        private static DataPortalClient.IDataPortalProxy GetProxy()
        {
            string proxy = ApplicationContext.DataPortalProxy;
            // Any proxy setting other than Local throws NotSupportedException in this stub. CSLA's
            // DataPortal loads whatever proxy type is configured by name, and uses the local proxy
            // only when the setting is Local.
            if (!string.Equals(proxy, "Local", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException(string.Format(Properties.Resources.ProxyNotSupported, proxy));
            return new DataPortalClient.LocalProxy();
        }

        private static Server.DataPortalContext NewContext(DataPortalClient.IDataPortalProxy proxy)
        {
            return new Server.DataPortalContext(ApplicationContext.User, proxy.IsServerRemote);
        }

        /// <summary>The business type that criteria belong to: CriteriaBase.ObjectType or the criteria's declaring class.</summary>
        private static Type GetObjectType(object criteria)
        {
            CriteriaBase typed = criteria as CriteriaBase;
            if (typed != null && typed.ObjectType != null)
                return typed.ObjectType;
            if (criteria != null && criteria.GetType().DeclaringType != null)
                return criteria.GetType().DeclaringType;
            throw new ArgumentException(string.Format(Properties.Resources.CriteriaTypeUnknown, criteria == null ? "null" : criteria.GetType().FullName));
        }

        public static T Create<T>()
        {
            var proxy = GetProxy();
            return (T)proxy.Create(typeof(T), false, null, NewContext(proxy));
        }

        public static T Create<T>(object criteria)
        {
            var proxy = GetProxy();
            return (T)proxy.Create(typeof(T), true, criteria, NewContext(proxy));
        }

        public static object Create(Type objectType, object criteria)
        {
            var proxy = GetProxy();
            return proxy.Create(objectType, true, criteria, NewContext(proxy));
        }

        public static T Fetch<T>()
        {
            var proxy = GetProxy();
            return (T)proxy.Fetch(typeof(T), false, null, NewContext(proxy));
        }

        public static T Fetch<T>(object criteria)
        {
            var proxy = GetProxy();
            return (T)proxy.Fetch(typeof(T), true, criteria, NewContext(proxy));
        }

        public static object Fetch(Type objectType, object criteria)
        {
            var proxy = GetProxy();
            return proxy.Fetch(objectType, true, criteria, NewContext(proxy));
        }

        public static object Fetch(object criteria)
        {
            return Fetch(GetObjectType(criteria), criteria);
        }

        /// <summary>Saves the object: insert, update or delete for an editable object, DataPortal_Update for a list.</summary>
        public static T Update<T>(T obj)
        {
            var proxy = GetProxy();
            return (T)proxy.Update(obj, NewContext(proxy));
        }

        public static object Update(object obj)
        {
            var proxy = GetProxy();
            return proxy.Update(obj, NewContext(proxy));
        }

        public static void Delete<T>(object criteria)
        {
            var proxy = GetProxy();
            proxy.Delete(typeof(T), criteria, NewContext(proxy));
        }

        public static void Delete(Type objectType, object criteria)
        {
            var proxy = GetProxy();
            proxy.Delete(objectType, criteria, NewContext(proxy));
        }

        public static void Delete(object criteria)
        {
            Delete(GetObjectType(criteria), criteria);
        }

        /// <summary>Runs the command's DataPortal_Execute and returns the command.</summary>
        public static T Execute<T>(T obj)
        {
            var proxy = GetProxy();
            return (T)proxy.Execute(obj, NewContext(proxy));
        }

        public static CommandBase Execute(CommandBase obj)
        {
            return Execute<CommandBase>(obj);
        }

        public static T CreateChild<T>(params object[] parameters)
        {
            return (T)new Server.ChildDataPortal().Create(typeof(T), parameters ?? new object[] { null });
        }

        public static T FetchChild<T>(params object[] parameters)
        {
            return (T)new Server.ChildDataPortal().Fetch(typeof(T), parameters ?? new object[] { null });
        }

        public static void UpdateChild(object child, params object[] parameters)
        {
            new Server.ChildDataPortal().Update(child, parameters ?? new object[] { null });
        }
    }
}
