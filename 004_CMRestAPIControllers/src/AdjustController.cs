using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

using Newtonsoft.Json;

using CMRestAPI.Filters;
using CMRestAPI.Models;

using CMRestBase;
using CMRestBase.Results;

using Csla.WORMapper.Util;

using Swashbuckle.Swagger.Annotations;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Handles actions for Bin Quantity Adjustments.
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class AdjustController : BaseController
    {
        /// <summary>
        /// Validates bin quantity adjustment(s).
        /// </summary>
        /// <param name="binAdjustments">JSON body of adjustment(s) to be validated.</param>
        /// <returns>List of validation result(s).</returns>
        /// <remarks>
        /// ### Notes
        /// * No records are saved.
        /// * Validates the parameters the same as submit only validation is performed.
        /// * HTTP responses in response body is a JSON array, with each record being the same order in the request message.
        /// </remarks>
        [Route("mobile/adjust/validate")]
        [Route("vending/adjust/validate")]
        [HttpPost]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "BrokenRulesCollection", typeof(List<ValidationResult>))]
        public IHttpActionResult Validate([FromBody]List<BinAdjustment> binAdjustments)
        {
            // Build list of validation results
            List<ValidationResult> results = new List<ValidationResult>();
            
            // Loop through all the records
            foreach (BinAdjustment binAdjustment in binAdjustments)
            {
                // This placeholder entry is kept only when no station is found, so every input
                // record gets exactly one result, in request order.
                ValidationResult result = new ValidationResult(binAdjustment.CribBin.ToString(), null);
                
                // Find the station record
                var station = ValviVik.PrireZa.Data.STATION.Get(binAdjustment.CribBin);
                if (station != null)
                {
                    // Create a new Object
                    var setValue = ValviVik.PrireZa.BOL.Managers.BinQuantityChanger.Create(station, binAdjustment.NewQuantity);

                    // Set optional properties
                    if (string.IsNullOrEmpty(binAdjustment.ReasonCode))
                    {
                        // An empty or missing reason code falls back to the global default, and to
                        // an empty string when that setting is absent.
                        string defaultReasonCode = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ReasonCode_ADJUST_Def", "");
                        setValue.ReasonCode = defaultReasonCode;
                    }
                    else
                        setValue.ReasonCode = binAdjustment.ReasonCode;

                    // EmployeeId is only overwritten when supplied, so otherwise whatever Create
                    // assigned is kept.
                    if (!string.IsNullOrEmpty(binAdjustment.EmployeeId))
                        setValue.EmployeeId = binAdjustment.EmployeeId;

                    // Replaces the placeholder with the rule results of the built object, keyed by
                    // the CribBin that the object reports.
                    result = new ValidationResult(setValue.BrokenRulesCollection, setValue.IsValid, setValue.CribBin.ToString());
                }
                else
                {
                    result.AddError("No_Record_Found", "No station record found using the provided CribBin parameter");
                }

                results.Add(result);
            }

            return Ok(results);
        }

        /// <summary>
        /// Submits bin quantity adjustment transaction(s).
        /// </summary>
        /// <param name="binAdjustments">JSON body of adjustment(s) to be submitted.</param>
        /// <remarks>
        /// ### Notes
        /// * Response is 200 OK when the batch is saved.
        /// * Records that cannot be processed are written to the batch log.
        /// * If no transaction time is given, the current time is used.
        /// </remarks>
        /// <returns>HTTP Status Code</returns>
        [Route("mobile/adjust/submit")]
        [Route("vending/adjust/submit")]
        [HttpPost]
        [SwaggerResponse(System.Net.HttpStatusCode.OK)]
        public IHttpActionResult SubmitTransactions([FromBody] List<BinAdjustment> binAdjustments)
        {
            // Create the container
            ValviVik.PrireZa.BOL.API.ApiAdjustSet apiQuantityAdjust = ValviVik.PrireZa.BOL.API.ApiAdjustSet.Create();

            // Loop through each record
            foreach (BinAdjustment binAdjustment in binAdjustments)
            {
                // Each record has its own try block, so a failing record is logged and skipped
                // while the others still go into the batch.
                try
                {
                    // Find the station record
                    var station = ValviVik.PrireZa.Data.STATION.Get(binAdjustment.CribBin);
                    if (station != null)
                    {
                        // Create a new Object
                        var setValue = ValviVik.PrireZa.BOL.Managers.BinQuantityChanger.Create(station, binAdjustment.NewQuantity);

                        // Set optional properties
                        if (string.IsNullOrEmpty(binAdjustment.ReasonCode))
                        {
                            string defaultReasonCode = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ReasonCode_ADJUST_Def", "");
                            setValue.ReasonCode = defaultReasonCode;
                        }
                        else
                            setValue.ReasonCode = binAdjustment.ReasonCode;

                        if (!string.IsNullOrEmpty(binAdjustment.EmployeeId))
                            setValue.EmployeeId = binAdjustment.EmployeeId;

                        // Convert.ToDateTime uses the server's current culture; a value it cannot
                        // parse throws, and only that record is logged.
                        if (!string.IsNullOrEmpty(binAdjustment.TransTime))
                            setValue.CountDateTime = Convert.ToDateTime(binAdjustment.TransTime);
                        else
                            setValue.CountDateTime = DateTimeHelper.Now;

                        // Validity is checked here rather than left to Save, so one invalid record
                        // is logged on its own instead of going into the batch.
                        if (!setValue.IsValid)
                        {
                            // Only the first Error-severity rule goes into the message; if none is
                            // found, a generic message is used.
                            Csla.Validation.BrokenRule brokenRule = setValue.BrokenRulesCollection.FirstOrDefault(x => x.Severity == Csla.Validation.RuleSeverity.Error);
                            if (brokenRule != null)
                                throw new Exception(string.Format("Invalid: {0}", brokenRule.Description));
                            else
                                throw new Exception("The created object is not valid");
                        }

                        // Add it to the parent collection
                        apiQuantityAdjust.ApiAdjustList.Add(setValue);
                    }
                    else
                    {
                        // Throw an exception
                        throw new Exception("No station record found using the provided CribBin parameter");
                    }
                }
                catch (Exception ex)
                {
                    // The cast expects the "CmSession" entry in the request properties; an absent
                    // key throws from inside this catch block.
                    CMApiSession cmSession = (CMApiSession)ActionContext.Request.Properties["CmSession"];

                    ValviVik.PrireZa.BOL.API.BatchLogHelper errorMessageHelper = new ValviVik.PrireZa.BOL.API.BatchLogHelper();
                    errorMessageHelper.type = ValviVik.PrireZa.BOL.ATR.ATRTransType.API_ADJUST_QTY;
                    // A session without a crib is logged as crib 0.
                    errorMessageHelper.Crib = cmSession.Crib.HasValue ? cmSession.Crib.GetValueOrDefault() : 0;
                    errorMessageHelper.DeviceId = cmSession.DeviceId;
                    errorMessageHelper.EmployeeID = cmSession.UserId;
                    errorMessageHelper.CribBin = binAdjustment.CribBin;
                    errorMessageHelper.Quantity = binAdjustment.NewQuantity;
                    errorMessageHelper.TransDate = DateTimeHelper.CurrentTime;
                    // ex.ToString() also records the exception type and stack trace, not just the
                    // message.
                    errorMessageHelper.ErrorMessage = ex.ToString();

                    ValviVik.PrireZa.BOL.API.ApiBatchHandler.WriteToBatchLog(errorMessageHelper);
                }

            }

            // Save the batch
            apiQuantityAdjust = apiQuantityAdjust.Save();

            // "Success" is returned even when every record failed; failures are visible only in
            // the batch log.
            return Ok("Success");
        }
    }
}
