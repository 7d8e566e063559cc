/*
 * Returns one transaction as a flat response model, read by its transaction number. Each of the
 * four cost-center codes is looked up in its own table so that its name can be added when that
 * record exists. Nullable values are replaced with defaults, and the reason code and location come
 * from related detail and station data.
 */
using CMRestAPI.Filters.Solvelin;
using CMRestAPI.Models.Solvelin;
using CMRestAPI.Models.Solvelin.ResponseModels;
using CMRestBase;
using Csla;
using Csla.Security;
using Newtonsoft.Json;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;
using System.Web.Security;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using WOR = Csla.WORMapper;

namespace CMRestAPI.Controllers.Solvelin
{
    /// <summary>
    /// REST service controller to manage items
    /// </summary>
    [SolvelinAuthorization]
    [SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
    [RoutePrefix("api/v1")]
    public class TransactionController : BaseController
    {
        /// <summary>
        /// Retrieve transaction record.
        /// </summary>
        [Route("solvelin/transaction/{transnumber}")]
        [SwaggerResponse(200, "Return Transaction records", typeof(TransactionResponseModel))]
        [SwaggerResponse(404, "Transaction not found", null)]
        [HttpGet]
        public IHttpActionResult QueryTransaction(string transnumber)
        {
            // An unknown transaction number returns 400 with a message.
            var transObject = WOR.WORMapperBusinessBase<TRANS>.Get(transnumber);
            if (transObject == null)
            {
                return BadRequest(string.Format("Record '{0}' does not exist", transnumber));
            }
            TransactionResponseModel response = new TransactionResponseModel();
            // ExportDate is the server's local time at the moment of the request, not a value
            // stored with the transaction.
            response.ExportDate = DateTime.Now;
            response.TransNumber = transObject.Transnumber;
            response.CostCenter1 = transObject.User1;
            // Each cost-center code is copied as it is, and its name is set only when the lookup
            // finds a record, otherwise the name keeps the model's default.
            User1 cc1 = WOR.WORMapperBusinessBase<User1>.Get(transObject.User1);
            if (cc1 != null)
            {
                response.CostCenter1Name = cc1.Name;
            }
            response.CostCenter2 = transObject.User2;
            User2 cc2 = WOR.WORMapperBusinessBase<User2>.Get(transObject.User2);
            if (cc2 != null)
            {
                response.CostCenter2Name = cc2.Name;
            }
            response.CostCenter3 = transObject.User3;
            User3 cc3 = WOR.WORMapperBusinessBase<User3>.Get(transObject.User3);
            if (cc3 != null)
            {
                response.CostCenter3Name = cc3.Name;
            }
            response.CostCenter4 = transObject.User4;
            User4 cc4 = WOR.WORMapperBusinessBase<User4>.Get(transObject.User4);
            if (cc4 != null)
            {
                response.CostCenter4Name = cc4.Name;
            }
            response.CIPNumber = transObject.Item;
            // Missing quantity and crib become 0, and a missing transaction date becomes
            // DateTime.MinValue.
            response.Quantity = transObject.Quantity.GetValueOrDefault(0);
            response.Crib = transObject.Crib.GetValueOrDefault(0);
            response.Bin = transObject.Bin;
            response.TransDate = transObject.Transdate.GetValueOrDefault(DateTime.MinValue);
            response.Type = transObject.TypeDescription;
            // Setting the Reason code from the first TranDetail that has a ReasonCode
            TRANSDETAIL td = transObject.TransDetailList.FirstOrDefault(x => !string.IsNullOrEmpty(x.TransReasonCode));
            if (td != null)
            {
                response.ReasonCode = td.TransReasonCode;
            }
            response.SerialID = transObject.SerialID;
            // LocationID is set only when the transaction has a station whose UDFvl_id custom
            // field is non-empty, and otherwise it is left unset.
            if (transObject.StationObject != null && !string.IsNullOrEmpty(transObject.StationObject.GetCustomField("UDFvl_id")))
            {
                response.LocationID = transObject.StationObject.GetCustomField("UDFvl_id");
            }
            return Ok(response);
        }
    }
}
