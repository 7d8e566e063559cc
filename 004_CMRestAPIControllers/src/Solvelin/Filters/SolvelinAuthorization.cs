using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using ValviVik.PrireZa.Data.Util;

namespace CMRestAPI.Filters.Solvelin
{
    /// <summary>
    /// Lets a request to the Solvelin integration through only when its API-key header equals the
    /// key stored in the options (GLOBALSETTINGS, section Options, key SolvelinAPIKey). Without a
    /// stored key every request is refused.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class SolvelinAuthorizationAttribute : AuthorizationFilterAttribute
    {
        /// <summary>The request header that carries the key.</summary>
        public const string HeaderName = "APIKey";

        public const string OptionSection = "Options";
        public const string OptionKey = "SolvelinAPIKey";

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            string stored = GlobalSettingsCache.Get(OptionSection, OptionKey);
            string given = null;
            IEnumerable<string> values;
            if (actionContext.Request.Headers.TryGetValues(HeaderName, out values))
            {
                given = values.FirstOrDefault();
            }

            if (string.IsNullOrEmpty(stored) || string.IsNullOrEmpty(given) || !string.Equals(stored, given, StringComparison.Ordinal))
            {
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.Unauthorized,
                    string.IsNullOrEmpty(given) ? "The API key is missing." : "The API key is not valid.");
            }
        }
    }
}
