// Stands in for IIS: the object that lives in the application's domain (made there by
// System.Web.Hosting.ApplicationHost) and runs each request through ASP.NET's HttpRuntime.
using System;
using System.Web;

namespace WebHost
{
    public class AppHost : MarshalByRefObject
    {
        private string _physicalPath;
        private int _port;

        // Lives as long as its domain: a remoting lease would end it after minutes of quiet.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Init(string physicalPath, int port)
        {
            _physicalPath = physicalPath;
            _port = port;
        }

        public ResponseData Process(RequestData request)
        {
            var worker = new HostWorkerRequest(request, _physicalPath, _port);
            HttpRuntime.ProcessRequest(worker);
            return worker.WaitForResponse();
        }
    }
}
