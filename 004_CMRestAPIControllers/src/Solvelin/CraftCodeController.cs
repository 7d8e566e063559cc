/*
 * Creates or updates, and deletes, craft code records keyed by their code. The POST overwrites the
 * site ID and description of an existing code, or creates the code if it is absent. The DELETE
 * removes the code if it exists and answers Ok either way.
 */
using System.Web.Http;
using CMRestBase;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using Csla.Core;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Util;
using System.Web.Http.Controllers;
using System.IO;
using Swashbuckle.Swagger.Annotations;
using CMRestAPI.Filters.Solvelin;
using CMRestAPI.Models.Solvelin;
using Swashbuckle.Examples;

namespace CMRestAPI.Controllers.Solvelin
{
  [RoutePrefix("api/v1")]
  [SolvelinAuthorization]
  [SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
  public class CraftCodeController : BaseController
  {
    [Route("solvelin/craftcode/")]
    [HttpPost]
    [SwaggerRequestExample(typeof(CraftCodeModel), typeof(CraftCodeModelExample))]
    public IHttpActionResult CreateCraftCode(CraftCodeModel craftCode)
    {
      var craftcode_rec = CraftCode.Get(craftCode.CraftCode);

      if (craftcode_rec == null)
      {
        craftcode_rec = CraftCode.Create();
        // The code itself is only set on a new record, while an existing record keeps its key and
        // has only the two fields below overwritten.
        craftcode_rec.CraftCodeMember = craftCode.CraftCode; 
      }
      
      craftcode_rec.CraftCodeSiteID = craftCode.CraftCodeSiteID;
      craftcode_rec.CraftDescription = craftCode.CraftDescription;

      craftcode_rec = craftcode_rec.Save();

      return Ok();
    }

    [Route("solvelin/craftcode/{craftcode}")]
    [HttpDelete]
    public IHttpActionResult DeleteCraftCode(string craftcode)
    {
      var craftcode_rec = CraftCode.Get(craftcode);

      // A craftcode that does not exist is not an error, and the endpoint still returns Ok.
      if (craftcode_rec != null)
      {
        craftcode_rec.Delete();
        craftcode_rec.Save();
      }

      return Ok();
    }
    
  }
}
