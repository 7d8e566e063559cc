using System;
using System.Web;
using System.Web.Http;
using CMRestBase;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.Util;

namespace CMRestAPI
{
    /// <summary>
    /// The REST service's application: sets up logging, the data portal on the database key
    /// "Base" (Web.config's connection string) and the API's application role, starts the
    /// session manager, and registers Web API at start.
    /// </summary>
    public class WebApiApplication : HttpApplication
    {
        /// <summary>The application role the service's requests run under until a session sets its own.</summary>
        public const ContextHelper.ApplicationRoleType ApiRole = ContextHelper.ApplicationRoleType.Remote;

        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            ContextHelper.InitDataPortal();
            ContextHelper.ApplicationRole = ApiRole;
            ContextHelper.IsAPI = true;
            GlobalConfiguration.Configure(WebApiConfig.Register);
            try
            {
                // Creates the session manager (its expiry timer, the database settings and the
                // custom fields of "Base").
                ApiSessionManager manager = ApiSessionManager.Global;
            }
            catch (Exception e)
            {
                StaticLogger<APILogger>.LogErrorException("Session manager start failed", e);
            }
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // The role lives in the request's context; a session's licence check sets its own.
            ContextHelper.ApplicationRole = ApiRole;
        }
    }
}
