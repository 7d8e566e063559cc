// Stand-in for CSLA .NET 3.x: host settings of the data portal (Csla.Server):
// the logger named in the CslaDataPortalLogger app setting.
using System;
using System.Configuration;

namespace Csla.Server
{
    internal static class DataPortalHost
    {
        private static ILogDataPortal _logger;
        private static bool _loggerLoaded;

        /// <summary>The ILogDataPortal of the type named in the CslaDataPortalLogger app setting, or null.</summary>
        public static ILogDataPortal Logger
        {
            get
            {
                if (!_loggerLoaded)
                {
                    string typeName = ConfigurationManager.AppSettings["CslaDataPortalLogger"];
                    if (!string.IsNullOrEmpty(typeName))
                        _logger = (ILogDataPortal)Activator.CreateInstance(Type.GetType(typeName, true));
                    _loggerLoaded = true;
                }
                return _logger;
            }
        }
    }
}
