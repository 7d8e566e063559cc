using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using CMRestBase;
using CMRestBase.Resources;
using ValviVik.PrireZa.Util;

namespace CMRestAPI.Filters
{
    /// <summary>
    /// Lets a request through only with the token of a live, licensed session (ApiSessionManager
    /// CheckSession: it also signs the session's employee in and sets the crib). The token comes
    /// in the "token" header (or the token query value). The session is put in the request's
    /// properties as "CmSession" for the action, ObjectType (the entity the controller serves)
    /// as "CmObjectType".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class CmAuthorizeAttribute : AuthorizationFilterAttribute
    {
        public const string TokenHeader = "token";
        public const string SessionProperty = "CmSession";

        public Type ObjectType { get; set; }

        /// <summary>The request's token: the single "token" header, else the token query value.</summary>
        public static string GetToken(HttpRequestMessage request)
        {
            IEnumerable<string> values;
            if (request.Headers.TryGetValues(TokenHeader, out values))
            {
                List<string> list = values.ToList();
                if (list.Count == 1 && !string.IsNullOrEmpty(list[0]))
                {
                    return list[0];
                }
            }
            foreach (KeyValuePair<string, string> q in request.GetQueryNameValuePairs())
            {
                if (string.Equals(q.Key, TokenHeader, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(q.Value))
                {
                    return q.Value;
                }
            }
            return null;
        }

        public override void OnAuthorization(HttpActionContext actionContext)
        {
            HttpRequestMessage request = actionContext.Request;
            string token = GetToken(request);
            if (string.IsNullOrEmpty(token))
            {
                actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Unauthorized, ApiKeywords.invalidToken);
                return;
            }

            CMApiSession session = null;
            try
            {
                session = ApiSessionManager.Global.CheckSession(token, false);
            }
            catch (Exception e)
            {
                StaticLogger<APILogger>.LogErrorException("CmAuthorize: session check failed", e);
            }
            if (session == null)
            {
                actionContext.Response = request.CreateErrorResponse(HttpStatusCode.Unauthorized, ApiKeywords.invalidToken);
                return;
            }

            request.Properties[SessionProperty] = session;
            if (ObjectType != null)
            {
                request.Properties["CmObjectType"] = ObjectType;
            }
        }
    }

    /// <summary>
    /// Document filter of the actions behind CmAuthorize: they take the session token in the
    /// "token" header.
    /// </summary>
    public class TokenHeaderParameter : HeaderParameter
    {
        public TokenHeaderParameter() : base(CmAuthorizeAttribute.TokenHeader, "Session token given by account/login")
        {
        }
    }

    /// <summary>Document filter that adds one required text header to each operation it marks.</summary>
    public abstract class HeaderParameter : Swashbuckle.Swagger.IOperationFilter
    {
        private readonly string _name;
        private readonly string _description;

        protected HeaderParameter(string name, string description)
        {
            _name = name;
            _description = description;
        }

        public void Apply(Swashbuckle.Swagger.Operation operation, Swashbuckle.Swagger.SchemaRegistry schemaRegistry, System.Web.Http.Description.ApiDescription apiDescription)
        {
            if (operation.parameters == null)
            {
                operation.parameters = new List<Swashbuckle.Swagger.Parameter>();
            }
            operation.parameters.Add(new Swashbuckle.Swagger.Parameter
            {
                name = _name,
                @in = "header",
                description = _description,
                required = true,
                type = "string"
            });
        }
    }
}
