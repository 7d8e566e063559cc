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
        private const string LogicalLocationName = "LogicalExecutionLocation";

        [ThreadStatic] private static HybridDictionary _threadLocal;
        [ThreadStatic] private static HybridDictionary _threadClient;
        [ThreadStatic] private static HybridDictionary _threadGlobal;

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

        /// <summary>Where this code physically runs: the data portal here is local, so always the client unless a host says otherwise.</summary>
        public static ExecutionLocations ExecutionLocation
        {
            get { return ExecutionLocations.Client; }
        }

        /// <summary>
        /// Server while a data portal operation runs (also a local one), otherwise Client. The
        /// nesting depth of running data portal operations is kept in
        /// LocalContext["LogicalExecutionLocation"] as an int (1 inside the outermost one).
        /// </summary>
        public static LogicalExecutionLocations LogicalExecutionLocation
        {
            get { return DataPortalDepth > 0 ? LogicalExecutionLocations.Server : LogicalExecutionLocations.Client; }
        }

        private static int DataPortalDepth
        {
            get
            {
                object value = LocalContext[LogicalLocationName];
                return value is int ? (int)value : 0;
            }
        }

        /// <summary>Called as a data portal operation starts.</summary>
        internal static void EnterDataPortal()
        {
            LocalContext[LogicalLocationName] = DataPortalDepth + 1;
        }

        /// <summary>Called as a data portal operation ends.</summary>
        internal static void LeaveDataPortal()
        {
            int depth = DataPortalDepth - 1;
            if (depth > 0)
                LocalContext[LogicalLocationName] = depth;
            else
                LocalContext.Remove(LogicalLocationName);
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
