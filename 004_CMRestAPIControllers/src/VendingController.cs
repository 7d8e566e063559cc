/*
 * Declares an empty controller under the api/v1 prefix with a "{action=Get}" route template. It
 * has no actions of its own and inherits everything from BaseController.
 */
using System.Web.Http;
using CMRestBase;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using Csla.Core;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Util;
using CMRestBase.Models;
using CMRestAPI.Filters;
using System.Web.Http.Controllers;
using Swashbuckle.Swagger.Annotations;
using CMRestAPI.Models;

namespace CMRestAPI.Controllers
{
  [RoutePrefix("api/v1")]
  [Route("{action=Get}")]
  public class VendingController : BaseController
  {

  }
}
