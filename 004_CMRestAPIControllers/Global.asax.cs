using System.Web;
using System.Web.Http;

namespace CMRestAPI
{
    /// <summary>
    /// The REST service's application: registers Web API at start.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        protected void Application_Start()
        {
            // The lower layers' start-up (ContextHelper, the database key "Base", logging) joins
            // here once the parts that hold them build.
            GlobalConfiguration.Configure(WebApiConfig.Register);
        }
    }
}
