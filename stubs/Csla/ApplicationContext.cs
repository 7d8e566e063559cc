// Stand-in for CSLA .NET 3.x: Csla.ApplicationContext (principal, client/global/local contexts,
// execution locations), written from the calls this project makes.
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Security.Principal;
using System.Threading;
using System.Web;

namespace Csla
{
    /// <summary>Per-request (web) or per-thread context shared by the business objects and the data portal.</summary>
    public static class ApplicationContext
    {
        public enum ExecutionLocations { Client, Server }
        public enum LogicalExecutionLocations { Client, Server }

        private const string LocalContextName = "Csla.LocalContext";
        private const string ClientContextName = "Csla.ClientContext";
        private const string GlobalContextName = "Csla.GlobalContext";
        private const string LogicalLocationName = "Csla.LogicalExecutionLocation";

        [ThreadStatic] private static HybridDictionary _threadLocal;
        [ThreadStatic] private static HybridDictionary _threadClient;
        [ThreadStatic] private static HybridDictionary _threadGlobal;
        [ThreadStatic] private static object _threadLogical;

        private static ExecutionLocations _executionLocation = ExecutionLocations.Client;

        /// <summary>The current principal: the web request's user when running under ASP.NET, else the thread's.</summary>
        public static IPrincipal User
        {
            get
            {
                HttpContext web = HttpContext.Current;
                if (web != null)
                    return web.User ?? Thread.CurrentPrincipal;
                return Thread.CurrentPrincipal;
            }
            set
            {
                HttpContext web = HttpContext.Current;
                if (web != null)
                    web.User = value;
                Thread.CurrentPrincipal = value;
            }
        }

        private static HybridDictionary GetContext(string name, ref HybridDictionary threadSlot, bool create)
        {
            HttpContext web = HttpContext.Current;
            if (web != null)
            {
                HybridDictionary ctx = web.Items[name] as HybridDictionary;
                if (ctx == null && create)
                {
                    ctx = new HybridDictionary();
                    web.Items[name] = ctx;
                }
                return ctx;
            }
            if (threadSlot == null && create)
                threadSlot = new HybridDictionary();
            return threadSlot;
        }

        /// <summary>Values that stay on this machine (never travel through the data portal).</summary>
        public static HybridDictionary LocalContext
        {
            get { return GetContext(LocalContextName, ref _threadLocal, true); }
        }

        /// <summary>Values the client sends to the server with each data portal call.</summary>
        public static HybridDictionary ClientContext
        {
            get { return GetContext(ClientContextName, ref _threadClient, true); }
        }

        /// <summary>Values that travel both ways through the data portal.</summary>
        public static HybridDictionary GlobalContext
        {
            get { return GetContext(GlobalContextName, ref _threadGlobal, true); }
        }

        internal static HybridDictionary GetClientContext() { return GetContext(ClientContextName, ref _threadClient, false); }
        internal static HybridDictionary GetGlobalContext() { return GetContext(GlobalContextName, ref _threadGlobal, false); }

        internal static void SetContext(HybridDictionary clientContext, HybridDictionary globalContext)
        {
            HttpContext web = HttpContext.Current;
            if (web != null)
            {
                web.Items[ClientContextName] = clientContext;
                web.Items[GlobalContextName] = globalContext;
            }
            else
            {
                _threadClient = clientContext;
                _threadGlobal = globalContext;
            }
        }

        /// <summary>Removes the client and global contexts of this request or thread.</summary>
        public static void Clear()
        {
            SetContext(null, null);
            HttpContext web = HttpContext.Current;
            if (web != null)
                web.Items.Remove(LocalContextName);
            else
                _threadLocal = null;
        }

        /// <summary>Where this code physically runs: the data portal here is local, so always the client unless a host says otherwise.</summary>
        public static ExecutionLocations ExecutionLocation
        {
            get { return _executionLocation; }
        }

        internal static void SetExecutionLocation(ExecutionLocations location)
        {
            _executionLocation = location;
        }

        /// <summary>Server while a data portal operation runs (also a local one), otherwise Client.</summary>
        public static LogicalExecutionLocations LogicalExecutionLocation
        {
            get
            {
                HttpContext web = HttpContext.Current;
                object value = web != null ? web.Items[LogicalLocationName] : _threadLogical;
                return value == null ? LogicalExecutionLocations.Client : (LogicalExecutionLocations)value;
            }
        }

        internal static void SetLogicalExecutionLocation(LogicalExecutionLocations location)
        {
            HttpContext web = HttpContext.Current;
            if (web != null)
                web.Items[LogicalLocationName] = location;
            else
                _threadLogical = location;
        }

        /// <summary>The data portal proxy named in the CslaDataPortalProxy app setting; "Local" when none is set.</summary>
        public static string DataPortalProxy
        {
            get
            {
                string result = ConfigurationManager.AppSettings["CslaDataPortalProxy"];
                return string.IsNullOrEmpty(result) ? "Local" : result;
            }
        }
    }
}
