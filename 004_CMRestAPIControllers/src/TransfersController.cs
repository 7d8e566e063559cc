/*
 * Validates, schedules, books and lists stock transfers between crib bins, and a second controller
 * lists transaction reason codes. A request item with a negative id stands for a new transfer,
 * which is built through TransferBuilder or TransferRequest.Create. An item with any other id is
 * matched by Counter against the current TransferRequest list. Validate and bookTransfer both
 * apply the serial-id rule for serialized items. bookTransfer stops at the first failing item, and
 * only if every item passes does it hand the whole batch to TransferManager and save it.
 */
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Results;
using Csla.Validation;
using Csla.WORMapper;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.Data;
using CMRestBase.Resources;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Transfers
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize()]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class TransfersController:BaseController
    {
        
        /// <summary>
        /// Validate Transfer Items list for a Crib Site
        /// </summary>
        /// <param name="Transfers">
        ///     array of Transfer objects, meaning
        ///     into which bin the parts will be moved
        ///     and how many items
        /// </param>
        /// <returns>Return list of validation results</returns>
        /// <exception cref="ArgumentException">Exception with data</exception>
        [Route("mobile/transfers/validate")]
        [Route("vending/transfers/validate")]
        [HttpPost]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "ValidationResult", typeof(List<ValidationResult>))]
        public IHttpActionResult Validate(List<TransferItem> Transfers)
        {
           
            // One result is added per input item, in input order, and each carries the item's id
            // so the caller can match it.
            var validationResults = new List<ValidationResult>();

            foreach(var ti in Transfers)
            {
                // A negative id means the transfer does not exist yet. It is checked only through
                // the builder's broken rules and is never saved here.
                if (ti.id < 0)
                {
                    var tb = TransferBuilder.Create();
                    tb.CribBinFrom = ti.cribbinfrom;
                    tb.CribBinTo = ti.cribbinto;
                    // quantity takes priority, and tsfquantity is used only when quantity is null.
                    tb.Quantity = ti.quantity ?? ti.tsfquantity;
                    tb.SerialId = ti.serialid;

                    validationResults.Add(new ValidationResult(tb.BrokenRulesCollection,tb.IsValid,ti.id.ToString()));
                }
                else
                {
                    var assitant = new TransferRequest.Assistant();
                    // A fresh Assistant loads the transfer list for each existing item, and that
                    // list is searched by Counter.
                    var transfer = assitant.GetTransferList().FirstOrDefault(q => q.Counter == ti.id);

                    ValidationResult result = null;
                    if(transfer == null)
                    {
                        result = new ValidationResult(ti.id.ToString(),"Record not Found");
                    }
                    else
                    {
                        // Null request fields keep the stored value, but TsfQuantity is always
                        // overwritten by the request's value.
                        transfer.CribBinFrom = ti.cribbinfrom ?? transfer.CribBinFrom;
                        transfer.CribBinTo = ti.cribbinto ?? transfer.CribBinTo;
                        transfer.TsfQuantity = ti.tsfquantity;
                        transfer.SerialId = ti.serialid ?? transfer.SerialId;

                        // A serialized transfer with a quantity above 1 or no serial id fails. It
                        // is exempt only when it is both Completed and linked to a PO detail
                        // (PODetailID not 0).
                        if (transfer.Serialized)
                        {
                            if(transfer.Quantity > 1 || string.IsNullOrEmpty(transfer.SerialId))
                            {
                                if(transfer.TransferStatus != TransferStatuses.Completed || transfer.PODetailID == 0)
                                {
                                    result = new ValidationResult(ti.id.ToString(), "Serial id required");
                                }
                            }
                        }
                    }

                    // A not-found or serial-id result takes the place of the transfer's own broken
                    // rules.
                    if(transfer != null && result == null)
                    {
                        validationResults.Add(new ValidationResult(transfer.BrokenRulesCollection, transfer.IsValid, ti.id.ToString()));
                    }
                    else
                    {
                        validationResults.Add(result);
                    }
                    
                }
                
            }

            return Ok(validationResults);
        }

        [Route("mobile/transfers/schedule")]
        [Route("vending/transfers/schedule")]
        [HttpPost]
        [SwaggerResponse(System.Net.HttpStatusCode.OK)]
        [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, "ValidationResult", typeof(ValidationResult))]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "The Transfer Number created" , typeof(int))]
        public IHttpActionResult scheduleTransfer(TransferItem transferItem)
        {
            TransferManager manager = TransferManager.Create();

            // A missing body yields a bare 400 before anything is built.
            if (transferItem == null)
            {
                return BadRequest();
            }

            var tb = TransferBuilder.Create();
            tb.CribBinFrom = transferItem.cribbinfrom;
            tb.CribBinTo = transferItem.cribbinto;
            tb.Quantity = transferItem.quantity ?? transferItem.tsfquantity;
            tb.SerialId = transferItem.serialid;

            if (!tb.IsValid){
                // Broken builder rules are returned with status 400, and nothing is saved.
                return Content<ValidationResult>(System.Net.HttpStatusCode.BadRequest, new ValidationResult(tb.BrokenRulesCollection, tb.IsValid, transferItem.id.ToString())); }

            // Save returns the object to use afterward, so tb is reassigned before
            // LastCreatedTransfer is read.
            tb = tb.Save();

            if(tb.LastCreatedTransfer == null)
            {
                // A save that produced no transfer is reported as a 400 with the noTransferCreated
                // message.
                return BadRequest(ApiKeywords.noTransferCreated);
            }

            // The response body is the Counter of the newly created transfer.
            return Ok(tb.LastCreatedTransfer.Counter);
        }



        [Route("mobile/transfers/submit")]
        [Route("vending/transfers/submit")]
        [HttpPost]
        [SwaggerResponse(System.Net.HttpStatusCode.OK)]
        public IHttpActionResult bookTransfer(List<TransferItem> transferItems)
        {
            TransferManager manager = TransferManager.Create();
            List<TransferRequest> validatedTransfers = new List<TransferRequest>();

            if (transferItems == null)
            {
                return BadRequest();
            }

            // The existing transfer list is loaded once and shared by every item in the batch.
            var transfers = new TransferRequest.Assistant().GetTransferList();

            // Items are processed by id, highest first, so existing transfers come before new
            // ones. For example, ids 5, 2, -1 and -3 are handled in that order.
            foreach (var ti in transferItems.OrderByDescending(q => q.id))
            {
                TransferRequest transfer;
                if (ti.id < 0)
                {
                    transfer = TransferRequest.Create();
                }
                else
                {
                    transfer = transfers.FirstOrDefault(q => q.Counter == ti.id);
                }

                if (transfer == null)
                {
                    // Any item that can't be resolved aborts the whole batch, and nothing is
                    // saved.
                    return Content<ValidationResult>(System.Net.HttpStatusCode.BadRequest, new ValidationResult(ti.id.ToString(),ApiKeywords.recordNotFound ));
                }

                transfer.ItemNumber = ti.itemnumber ?? transfer.ItemNumber;
                transfer.CribBinFrom = ti.cribbinfrom ?? transfer.CribBinFrom;
                transfer.CribBinTo = ti.cribbinto ?? transfer.CribBinTo;
                transfer.TsfQuantity = ti.tsfquantity;
                transfer.SerialId = ti.serialid ?? transfer.SerialId;

                // An invalid transfer returns its full validation result. The second check applies
                // only to an existing transfer that is still valid but lists the QuantityAvailable
                // rule on TsfQuantity, and it returns a short insufficient-quantity message
                // instead.
                if (!transfer.IsValid ||
                    (!transfer.IsNew &&
                        transfer.BrokenRulesCollection.Any(q => q.RuleName.Equals("rule://QuantityAvailable/TsfQuantity", StringComparison.OrdinalIgnoreCase))))
                {
                    if (!transfer.IsValid)
                    {
                        return Content(System.Net.HttpStatusCode.BadRequest, new ValidationResult(transfer));
                    }
                    return Content<ValidationResult>(System.Net.HttpStatusCode.BadRequest, new ValidationResult(ti.id.ToString(), string.Format(ApiKeywords.insufficientQuantityAvailableForTransfer_0, ti.id)));
                }

                if (transfer.Serialized)
                {
                    if (transfer.Quantity > 1 || string.IsNullOrEmpty(transfer.SerialId))
                    {
                        if (transfer.TransferStatus != TransferStatuses.Completed || transfer.PODetailID == 0)
                        {
                            return Content<ValidationResult>(System.Net.HttpStatusCode.BadRequest, new ValidationResult(ti.id.ToString(), string.Format(ApiKeywords.serialIdRequiredForTransfer_0, ti.id)));
                        }
                    }
                }

                if (string.IsNullOrEmpty(transfer.ItemNumber))
                {
                    // A missing item number is taken from the destination bin's STATION record.
                    transfer.ItemNumber = (transfer.GetToBinObject() as STATION).Item;
                }
                validatedTransfers.Add(transfer);
            }

            // The manager's list is cleared first, so the save covers only the transfers validated
            // in this request.
            manager.TransferList.Clear();
            manager.TransferList.AddRange(validatedTransfers);

            // Rules across the whole batch are checked after each item has passed on its own.
            if (!manager.IsValid)
            {
                return Content(System.Net.HttpStatusCode.BadRequest, new ValidationResult(manager.BrokenRulesCollection, manager.IsValid, ""));
            }
            manager = manager.Save();

            // The response body is the manager's CompletedTransferCount after the save, not the
            // number of items submitted.
            return Ok(manager.CompletedTransferCount);

        }

        /// <summary>
        /// Retrieve a list of current Transfers to process
        /// </summary>
        /// <param name="cribfrom">Crib the transfers come from</param>
        /// <param name="cribto">Crib the transfers go to</param>
        /// <returns>Return list of transfers</returns>
        [Route("mobile/transfers")]
        [Route("vending/transfers")]
        [HttpGet]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "ValidationResult", typeof(List<TransferItem>))]
        [SwaggerResponse(System.Net.HttpStatusCode.InternalServerError)]
        public IHttpActionResult GetList(int? cribfrom = null, int? cribto = null)
        {
            //- Return a list of pending transfer

            var sqlFilter = new SQLFilterBuilder();

            // The opening "((" fragment is closed either by the OR fragment or by the lone ")"
            // below. With cribto=3 and cribfrom=1, the filter selects transfers going to crib 3 or
            // coming from crib 1.
            if (cribto.HasValue){
                sqlFilter.AppendWhereSQL("AND"," ((CRIBTO={0}) ", cribto);

                if (cribfrom.HasValue){
                    sqlFilter.AppendWhereSQL("OR"," (CRIBFROM={0} ))", cribfrom);
                }else{
                    sqlFilter.Append(")");
                }
            }else if (cribfrom.HasValue)
            {
                // With only cribfrom given there is a single condition. With neither given, the
                // filter stays empty and every pending transfer is listed.
                sqlFilter.AppendWhereSQL("AND"," (CRIBFROM={0}) ", cribfrom);
            }

            // Results are ordered by COUNTER.
            var transfers = TransferRequestList.GetList(sqlFilter.GetFilterString(), "COUNTER", sqlFilter.Parameters);

            List<TransferItem> tis = new List<TransferItem>();

            // A null list from TransferRequestList gives an empty JSON array rather than an error.
            if(transfers != null) {
                foreach (var ti in transfers)
                {
                    tis.Add(new TransferItem().ConvertFrom(ti));
                }
            }

            return Ok(tis);

        }

    }

    /// <summary>
    /// Codes
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize()]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class CodesController : BaseController
    {

        /// <summary>
        /// Return list of ReasonCodes
        /// </summary>
        /// <returns>Return list of ReasonCodes</returns>
        [Route("mobile/codes/transreasoncodes")]
        [Route("vending/codes/transreasoncodes")]
        [HttpGet]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "TransReasonCodes", typeof(List<TransReason>))]
        public IHttpActionResult GetTransReasonCodes()
        {
            // Reason codes are read from TransReason.ReasonCodeCache and returned unchanged.
            var reasonCodes = TransReason.ReasonCodeCache.GetList();
            return Ok(reasonCodes);

        }

    }
}
