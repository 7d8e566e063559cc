/*
 * Serves the api/v1 account endpoints for mobile and vending clients: password and Azure login,
 * logout, device registration and unregistration, and switching the crib or site of a signed-in
 * session. Login, AzureLogin and Register share one shape: check required input, call a static
 * LoginInfo method, turn a LoginException into 401 with its message and any other exception into
 * 500, then return the LoginInfo only if it carries a non-empty Token. SetCrib and SetSite run
 * behind CmAuthorize and read the CMApiSession that it stores in Request.Properties under
 * "CmSession".
 */
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Resources;
using Csla.WORMapper.Util;
using Newtonsoft.Json;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Util;

namespace CMRestAPI.Controllers
{
    [RoutePrefix("api/v1")]
    public class AccountController : BaseController
    {
        [Route("mobile/account/login")]
        [Route("vending/account/login")]
        [HttpPost]
        [SwaggerResponse(200, "Login Info", typeof(LoginInfo))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        public IHttpActionResult Login(Auth authorization)
        {
            StaticLogger<APILogger>.LogDebug("Attempting Login - User {0}", authorization.id);
            // Only appid, deviceid, id and password are required; siteid, crib and applicationrole
            // pass through as sent, possibly null.
            if (string.IsNullOrEmpty(authorization.appid) || string.IsNullOrEmpty(authorization.deviceid) || string.IsNullOrEmpty(authorization.id) || string.IsNullOrEmpty(authorization.password))
            {
                return BadRequest(ApiKeywords.requiredFields);
            }
            LoginInfo loginSession = null;
            try
            {
                loginSession = LoginInfo.Login(authorization.id, authorization.password, authorization.deviceid, authorization.siteid, authorization.appid, authorization.crib, authorization.applicationrole, null);
            }
            catch (LoginException le)
            {
                StaticLogger<APILogger>.LogDebug("Unauthorized attempt by user {0}", authorization.id);
                return Content(HttpStatusCode.Unauthorized, le.Message);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            // A session that comes back without a token counts as a failed login and gets a bare
            // 401 with no message.
            if (loginSession != null && !string.IsNullOrEmpty(loginSession.Token))
            {
                StaticLogger<APILogger>.LogDebug("User {0} logged in", authorization.id);
                // The device id goes in its own argument only when it is at most 18 characters. A
                // longer id, for example one of 20 characters, is passed as null there and instead
                // goes into the last argument as text prefixed with the IDS_DEVICEID resource.
                // Crib is sent as text, or as null when absent, and the client address comes from
                // HttpContext.Current.
                new LoginManager().LogEvent(LoginType.OnLine, authorization.id, DateTimeHelper.CurrentTime, authorization.appid, null, null, HttpContext.Current.Request.UserHostAddress,
                    string.IsNullOrEmpty(authorization.deviceid) ? null : (authorization.deviceid.Length > 18 ? null : authorization.deviceid), (!authorization.crib.HasValue ? null : authorization.crib.ToString()),
                    !(string.IsNullOrEmpty(authorization.deviceid) || authorization.deviceid.Length <= 18) ? $"{Resources.IDS_DEVICEID} : {authorization.deviceid}" : null);

                return Ok(loginSession);
            }
            StaticLogger<APILogger>.LogDebug("Unauthorized attempt by user {0}", authorization.id);
            return Unauthorized();
        }

        /// <summary>
        /// Hidden from the API explorer; its simple-typed parameters bind from the URI, while the
        /// access token comes from a header.
        /// </summary>
        [Route("mobile/account/azurelogin")]
        [HttpPost]
        [ApiExplorerSettings(IgnoreApi = true)]
        public async Task<IHttpActionResult> AzureLogin(string userId, string tenantId, string uniqueId,
            string deviceId, string appId, string siteId = null, int? crib = null, int applicationrole = 0)
        {
            // The token is used only when exactly one "token" header value is present; with none
            // or several, an empty string is passed on.
            string accessToken = string.Empty;
            IEnumerable<string> headerValues;
            if (Request.Headers.TryGetValues("token", out headerValues))
            {
                if (headerValues != null && headerValues.Count() == 1)
                {
                    accessToken = headerValues.First();
                }
            }

            LoginInfo loginSession = null;
            try
            {
                // AzureLoginAsync takes siteId before appId, unlike the argument order of
                // LoginInfo.Login.
                loginSession = await LoginInfo.AzureLoginAsync(userId, tenantId, uniqueId, accessToken, deviceId, siteId, appId, crib, applicationrole);
            }
            catch (LoginException le)
            {
                StaticLogger<APILogger>.LogDebug("Unauthorized attempt by Azure user {0}", userId);
                return Content(HttpStatusCode.Unauthorized, le.Message);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            if (loginSession != null && !string.IsNullOrEmpty(loginSession.Token))
            {
                StaticLogger<APILogger>.LogDebug("Azure User {0}({1}) logged in", userId, loginSession.UserId);
                return Ok(loginSession);
            }
            StaticLogger<APILogger>.LogDebug("Unauthorized attempt by Azure user {0}", userId);
            return Unauthorized();
        }

        [Route("mobile/account/logout")]
        [Route("vending/account/logout")]
        [HttpGet]
        [SwaggerResponse(HttpStatusCode.OK)]
        public IHttpActionResult Logout(string token)
        {
            // This returns 200 whatever the token is, and nothing here catches an exception from
            // Logout.
            CMRestBase.ApiSessionManager.Global.Logout(token);
            return Ok();
        }

        [Route("vending/account/register")]
        [HttpPost]
        [SwaggerResponse(200, "Login Info", typeof(LoginInfo))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        public IHttpActionResult Register(Auth authorization)
        {
            StaticLogger<APILogger>.LogDebug("Attempting to Register Device [{1}] - User {0}", authorization.id, authorization.deviceid);

            if (string.IsNullOrEmpty(authorization.appid) || string.IsNullOrEmpty(authorization.deviceid) || string.IsNullOrEmpty(authorization.id) || string.IsNullOrEmpty(authorization.password))
            {
                return BadRequest(ApiKeywords.requiredFields);
            }
            LoginInfo loginSession = null;
            try
            {
                // A missing crib is sent as 0.
                loginSession = LoginInfo.RegisterMachine(authorization.id, authorization.password, authorization.deviceid, authorization.siteid, authorization.appid,
                    authorization.crib.GetValueOrDefault(0));
            }
            catch (LoginException le)
            {
                StaticLogger<APILogger>.LogDebug("Unauthorized register attempt by Device [{1}] - User {0}", authorization.id, authorization.deviceid);
                return Content(HttpStatusCode.Unauthorized, le.Message);
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            if (loginSession != null && !string.IsNullOrEmpty(loginSession.Token))
            {
                StaticLogger<APILogger>.LogDebug("Registration Token issued to device [{1}] - User {0}", authorization.id, authorization.deviceid);
                return Ok(loginSession);
            }
            StaticLogger<APILogger>.LogDebug("Unauthorized attempt by Device [{1}] - User {0}", authorization.id, authorization.deviceid);
            return Unauthorized();
        }

        [Route("vending/account/unregister")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK)]
        public IHttpActionResult Unregister(string token)
        {
            try
            {
                ApiSessionManager.Global.Unregister(token);
                return Ok();
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [Route("vending/account/unregistercrib")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK)]
        public IHttpActionResult UnregisterCrib(Auth authorization)
        {
            // Unlike Login, this call requires crib instead of appid, so appid may reach
            // UnRegisterMachine as null.
            StaticLogger<APILogger>.LogDebug("Attempting Login - User {0}", authorization.id);

            if (authorization.crib == null || string.IsNullOrEmpty(authorization.deviceid) || string.IsNullOrEmpty(authorization.id) || string.IsNullOrEmpty(authorization.password))
            {
                return BadRequest(ApiKeywords.requiredFields);
            }
            try
            {
                // Crib was checked non-null above, so GetValueOrDefault returns the sent value;
                // success returns an empty 200, and any failure, a bad password included, returns
                // 500.
                LoginInfo.UnRegisterMachine(authorization.id, authorization.password, authorization.deviceid, authorization.siteid, authorization.appid, authorization.crib.GetValueOrDefault(0));
                return Ok();
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
        }

        [Route("mobile/account/crib")]
        [Route("vending/account/crib")]
        [HttpPost]
        [SwaggerResponse(200, "Login Info", typeof(LoginInfo))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        [CmAuthorize]
        public IHttpActionResult SetCrib(int crib)
        {
            // The as cast yields null if the property holds another type.
            var cmSession = Request.Properties["CmSession"] as CMApiSession;
            var loginSession = LoginInfo.SetCrib(cmSession, crib);

            if (loginSession != null)
            {
                // For ATR devices, when the ATRTransSecurity option is off or unset (default
                // false), Issue and Return are forced on in the LoginInfo that is returned.
                if (cmSession.DeviceType == PrireZaDeviceType.ATR && !ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ATRTransSecurity", false))
                {
                    loginSession.Permissions.Issue = true;
                    loginSession.Permissions.Return = true;
                }
                return Ok(loginSession);
            }
            else
                return Unauthorized();
        }

        [Route("mobile/account/site")]
        [Route("vending/account/site")]
        [HttpPost]
        [SwaggerResponse(200, "Login Info", typeof(LoginInfo))]
        [SwaggerResponse(HttpStatusCode.Unauthorized)]
        [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        [CmAuthorize]
        public IHttpActionResult SetSite(string siteId)
        {
            // Same shape as SetCrib: a null result from LoginInfo means 401.
            var loginSession = LoginInfo.SetSite(Request.Properties["CmSession"] as CMApiSession, siteId);
            if (loginSession != null)
            {
                return Ok(loginSession);
            }
            else
                return Unauthorized();
        }
    }
}
