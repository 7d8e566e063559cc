using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using System.Configuration;

using Swashbuckle.Swagger.Annotations;

using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;

using CMRestBase;


using CMRestAPI.Filters;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Handles actions for Options
    /// </summary>
    [RoutePrefix("api/v1")]
    public class OptionsController : BaseController
    {
        /// <summary>
        /// Gets list of Key:Value combinations typically used to identify crib for vending privileges.
        /// </summary>
        /// <param name="sites">comma separated list of sites to return bar code mappings for</param>
        /// <returns><see cref="ValviVik.PrireZa.BOL.Util.BarCodeMappingList"/></returns>
        [Route("mobile/options/barcodemappings")]
        [Route("vending/options/barcodemappings")]
        [CmAuthorize]
        [HttpGet]
        [SwaggerResponse(200, "Return list of records", typeof(ValviVik.PrireZa.BOL.Util.BarCodeMappingList))]
        [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        public IHttpActionResult GetList(string sites = null)
        {
            // A missing sites parameter becomes an empty string, so Split yields a single empty
            // element rather than an empty array.
            if (sites == null)
                sites = string.Empty;
            // Entries are not trimmed, so "A, B" passes " B" with its leading space.
            string[] siteList = sites.Split(new char[] { ',' });
            return Ok(BarCodeMappingList.GetList(siteList));
        }

        /// <summary>
        /// Gets some configuration options from the Global Settings.
        /// </summary>
        /// <returns>Will return a list of GlobalOptions</returns>
        /// <remarks>Returns the password encryption option.</remarks>
        [Route("vending/options/global")]
        [CmAuthorize]
        [HttpGet]
        [SwaggerResponse(200, "", typeof(GlobalOptions))]
        [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        public IHttpActionResult GlobalOptions()
        {
            GlobalOptions options = new GlobalOptions();
            // When the setting is absent, 0 is returned.
            options.PasswordEncryptionOption = GlobalSettingsCache.Get("Database", "OptionType", 0);
            return Ok(options);
        }

        /// <summary>
        /// Gets UDF Configuration infomation.
        /// </summary>
        /// <param name="crib">crib of configuration to retrive</param>
        /// <returns><see cref="UDFInfo"/><![CDATA[ List<UDFInfo> ]]></returns>
        [Route("mobile/options/udfinfos")]
        [Route("vending/options/udfinfos")]
        [CmAuthorize]
        [HttpGet]
        [SwaggerResponse(200, "UDFInfos", typeof(List<UDFInfo>))]
        [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        public IHttpActionResult GetUDFInfos(int crib)
        {
            List<UDFInfo> list = OptionsController.GetUDFConfiguration(crib);
            return Ok(list);
        }

        /// <summary>
        /// Gets UDF Configuration infomation.
        /// </summary>
        /// <param name="crib">crib of configuration to retrieve</param>
        /// <returns></returns>
        public static List<UDFInfo> GetUDFConfiguration(int crib)
        {
            // Get the configuration data
            var udfConfig = Crib.GetUserTableInfo(crib);
            // Callers always get a list, empty when the crib has no user table configuration.
            List<UDFInfo> items = new List<UDFInfo>();

            // Convert std CM class into DTO
            if (udfConfig != null)
            {
                foreach (ValviVik.PrireZa.Data.Util.UserTableInfo udf in udfConfig)
                {
                    items.Add(new UDFInfo().ConvertFrom(udf));
                }
            }

            return items;
        }

        /// <summary>
        /// Tenant configuraiton needed for proper authentication
        /// </summary>
        /// <returns> tenant ids for client side ADAL js</returns>
        [Route("mobile/options/azureconfig")]
        [HttpGet]
        [ApiExplorerSettings(IgnoreApi = true)]
        public IHttpActionResult AzureConfig()
        {
            AzureConfig config = new AzureConfig();

            // Missing app settings leave the matching fields null.
            config.clientid = ConfigurationManager.AppSettings["AzureAD:ClientId"];
            config.tenant = ConfigurationManager.AppSettings["AzureAD:Tenant"];
            // Without an Authority setting, a built-in template is used; a configured value must
            // contain {0}, which receives the tenant (empty when the tenant is null).
            config.authority = string.Format(ConfigurationManager.AppSettings["AzureAD:Authority"] == null ? "https://login.microsoftonline.com/{0}" : ConfigurationManager.AppSettings["AzureAD:Authority"], config.tenant);

            config.redirecturl = ConfigurationManager.AppSettings["AzureAD:RedirectUrl"];

            return Ok(config);
        }
    }
}
