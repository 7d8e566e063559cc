// Stand-in for CSLA .NET 3.x: Csla.Server.DataPortalContext and ILogDataPortal.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Security.Principal;

namespace Csla.Server
{
    /// <summary>What the client sends along with a data portal call.</summary>
    [Serializable]
    public class DataPortalContext
    {
        [NonSerialized]
        private IPrincipal _principal;

        public DataPortalContext(IPrincipal principal, bool isRemotePortal)
        {
            _principal = principal;
            IsRemotePortal = isRemotePortal;
            ClientCulture = CultureInfo.CurrentCulture.Name;
            ClientUICulture = CultureInfo.CurrentUICulture.Name;
            ClientContext = ApplicationContext.GetClientContext();
            GlobalContext = ApplicationContext.GetGlobalContext();
        }

        public IPrincipal Principal { get { return _principal; } }

        /// <summary>False here: every call runs in this process.</summary>
        public bool IsRemotePortal { get; private set; }

        public string ClientCulture { get; private set; }
        public string ClientUICulture { get; private set; }
        public HybridDictionary ClientContext { get; private set; }
        public HybridDictionary GlobalContext { get; private set; }
    }

    /// <summary>
    /// Receives entry, exit and exception of each data portal operation. The data portal uses the
    /// type named in the CslaDataPortalLogger app setting, when one is set.
    /// </summary>
    public interface ILogDataPortal
    {
        void LogPortalEntry(long nRequestNo, DataPortalOperations operation, Type objectType, object objectOrCriteria, DataPortalContext context);
        void LogPortalExit(long nRequestNo, DataPortalOperations operation, Type objectType, object objectOrCriteria, DataPortalContext context);
        void LogException(long nRequestNo, DataPortalOperations operation, Type objectType, object objectOrCriteria, DataPortalContext context, Exception e);
    }
}
