// Stand-in for CSLA .NET 3.x: Csla.DataPortalClient proxies (only the local one: every data
// portal call runs in this process).
using System;

namespace Csla.DataPortalClient
{
    /// <summary>Carries a data portal call to the server side.</summary>
    public interface IDataPortalProxy
    {
        bool IsServerRemote { get; }
        object Create(Type objectType, bool hasCriteria, object criteria, Server.DataPortalContext context);
        object Fetch(Type objectType, bool hasCriteria, object criteria, Server.DataPortalContext context);
        object Update(object obj, Server.DataPortalContext context);
        object Execute(object command, Server.DataPortalContext context);
        void Delete(Type objectType, object criteria, Server.DataPortalContext context);
    }

    /// <summary>Runs the server side of the data portal in this process.</summary>
    public class LocalProxy : IDataPortalProxy
    {
        private readonly Server.SimpleDataPortal _portal = new Server.SimpleDataPortal();

        public bool IsServerRemote { get { return false; } }

        public object Create(Type objectType, bool hasCriteria, object criteria, Server.DataPortalContext context)
        {
            return _portal.Create(objectType, hasCriteria, criteria, context);
        }

        public object Fetch(Type objectType, bool hasCriteria, object criteria, Server.DataPortalContext context)
        {
            return _portal.Fetch(objectType, hasCriteria, criteria, context);
        }

        public object Update(object obj, Server.DataPortalContext context)
        {
            return _portal.Update(obj, context);
        }

        public object Execute(object command, Server.DataPortalContext context)
        {
            return _portal.Execute(command, context);
        }

        public void Delete(Type objectType, object criteria, Server.DataPortalContext context)
        {
            _portal.Delete(objectType, criteria, context);
        }
    }
}
