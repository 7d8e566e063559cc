using System;
using System.Web;
using System.Web.Http;
using System.Web.SessionState;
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
                // custom fields of "Base"), then deletes the stored sessions left without a device
                // routing, expired, or repeated for a vending device.
                ApiSessionManager manager = ApiSessionManager.Global;
                ApiSessionManager.ClearGhostSessions().Wait();
            }
            catch (Exception e)
            {
                StaticLogger<APILogger>.LogErrorException("Session manager start failed", e);
            }
        }

        /// <summary>
        /// Web API runs without session state; the business layer keeps the caller's role, site and
        /// access level in the ASP.NET session when there is one (ContextHelper), and sets them there
        /// without a null check, so every request gets one.
        /// </summary>
        protected void Application_PostAuthorizeRequest(object sender, EventArgs e)
        {
            HttpContext.Current.SetSessionStateBehavior(SessionStateBehavior.Required);
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            // The role lives in the request's context; a session's licence check sets its own.
            ContextHelper.ApplicationRole = ApiRole;
        }
    }
}
