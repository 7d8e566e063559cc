using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace CMRestAPI.Filters.CMLock
{
    /// <summary>
    /// Lets a CMLock box lock's request through only with the service's CMLock API key (the
    /// "apikey" header equal to the CMLockApiKey setting). With no key set, every request is
    /// refused.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class CMLockAuthorizationAttribute : AuthorizationFilterAttribute
    {
        public const string ApiKeyHeader = "apikey";
        public const string ApiKeySetting = "CMLockApiKey";

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            string expected = ConfigurationManager.AppSettings[ApiKeySetting];
            IEnumerable<string> values;
            string given = actionContext.Request.Headers.TryGetValues(ApiKeyHeader, out values) ? values.FirstOrDefault() : null;
            if (string.IsNullOrEmpty(expected) || string.IsNullOrEmpty(given) || !SameKey(expected, given))
            {
                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.Unauthorized, "Invalid CMLock API key");
            }
        }

        private static bool SameKey(string a, string b)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] x = sha.ComputeHash(Encoding.UTF8.GetBytes(a));
                byte[] y = sha.ComputeHash(Encoding.UTF8.GetBytes(b));
                int diff = 0;
                for (int i = 0; i < x.Length; i++)
                {
                    diff |= x[i] ^ y[i];
                }
                return diff == 0;
            }
        }
    }

    /// <summary>Document filter of the CMLock actions: they take the API key in the "apikey" header.</summary>
    public class CMLockApiKeyParameter : HeaderParameter
    {
        public CMLockApiKeyParameter() : base(CMLockAuthorizationAttribute.ApiKeyHeader, "CMLock API key")
        {
        }
    }
}
