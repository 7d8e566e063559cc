/*
 * Handles inventory counting for mobile and vending devices: listing bins due for counting,
 * validating proposed counts, and submitting them. Listing queries ItemInventory rows, filters
 * them by crib or site, sorts them by due date unless told otherwise, and maps each row to a
 * Station model. Validation and submission both configure a BinQuantityChanger for each BinCount
 * from the bin's STATION record, the reason code, employee, lot and new quantity, and mark it as
 * an electronic count. Submission gathers valid changers into one ApiAdjustSet saved at the end,
 * and logs each failing count to the batch log instead of failing the request.
 */
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Results;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using CMRestAPI.Filters;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.API;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace CMRestAPI.Controllers
{
    [RoutePrefix("api/v1")]
    [CmAuthorize]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class CountController : BaseController
    {
        [Route("mobile/count/binstocount")]
        [Route("vending/count/binstocount")]
        [HttpGet()]
        [SwaggerResponse(200, "List of bins to be counted", typeof(IList<Station>))]
        public IHttpActionResult BinsToBeCounted(Criteria criteria = null, string siteid = null, int? crib = null, bool? basicfetch = null)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            // With neither crib nor siteid, no location filter is added, so every ItemInventory
            // row matching the criteria is listed.
            if (crib != null)
                filter.AppendWhereSQL("AND", "ITEMINVENTORY.CRIB = {0}", crib.Value);
            else if (!string.IsNullOrEmpty(siteid)) //if Crib parameter is specified then ignore Site parameter
                filter.AppendWhereSQL("AND", SiteFilterManager.GetSQLFilterBuilder(typeof(ItemInventory), siteid, null));
            if (criteria != null)
                filter.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            else
                criteria = new Criteria();
            
            // When the caller gives no sort, bins with the earliest due date come first.
            if (string.IsNullOrEmpty(criteria.sort))
                criteria.sort = "DateDue ASC";

            // ObjectListFactory returns a non-generic IList, which is why the rows are cast to
            // ItemInventory below.
            IList objectList = ObjectListFactory.GetReadOnlyList(typeof(ItemInventory), filter.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, filter.Parameters);

            // The bin is derived from CribBin through STATION.BinOf, a null Crib becomes 0, and
            // both binquantity and quantity take BinQuantity, so the expected count starts at the
            // current bin quantity.
            Func<ItemInventory, Station> ConvertToStation = q => new Station()
            {
                bin = STATION.BinOf(q.CribBin),
                binquantity = q.BinQuantity,
                crib = q.Crib ?? 0,
                quantity = q.BinQuantity,
                datelastcount = q.DateLastCount,
                datedue = q.DateDue,
                cribbin = q.CribBin,
                description1 = q.Description1,
                description2 = q.Description2,
                item = q.ItemNumber
            };

            IList<Station> objects = objectList.Cast<ItemInventory>().Select(q => ConvertToStation(q)).ToList();

            return Ok(objects);
        }

        [Route("mobile/count/validatecyclecount")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK, "BrokenRulesCollection", typeof(List<ValidationResult>))]
        public IHttpActionResult Validate(List<BinCount> binCounts)
        {
            List<ValidationResult> valResults = new List<ValidationResult>();
            foreach (var binCount in binCounts)
            {
                // Station-level check first; the ItemInventory check below is merged into this
                // same result.
                var validationResult = ValidateBinQuantityChanger(binCount);

                ValidationResult itemInventoryResult = null;
                var itemInventory = ItemInventory.Get(binCount.CribBin);
                if (itemInventory != null)
                {
                    // The count is assigned before wrapping the record, so the ValidationResult
                    // reflects the proposed value; this method uses the record only for that
                    // result.
                    itemInventory.BinCount = binCount.Quantity;
                    itemInventoryResult = new ValidationResult(itemInventory);
                    itemInventoryResult.key = binCount.CribBin;
                }
                else
                {
                    // A missing ItemInventory record yields a No_Record_Found error keyed by the
                    // CribBin rather than skipping the count.
                    itemInventoryResult = new ValidationResult(binCount.CribBin, null);
                    itemInventoryResult.AddError("No_Record_Found", string.Format("No ItemInventory record found for CribBin '{0}'", binCount.CribBin), null); ;
                }

                validationResult.CombineValidationResult(itemInventoryResult);

                // One merged result is added per input, so the output list lines up with
                // binCounts.
                valResults.Add(validationResult);
            }

            return Ok(valResults);
        }

        [Route("mobile/count/validate")]
        [Route("vending/count/validate")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK, "BrokenRulesCollection", typeof(List<ValidationResult>))]
        public IHttpActionResult VendingCountValidation(List<BinCount> binCounts)
        {
            List<ValidationResult> valResults = new List<ValidationResult>();
            foreach (var binCount in binCounts)
            {
                // Only the station-level changer check runs here; there is no ItemInventory check
                // as in the cycle-count route.
                var validationResult = ValidateBinQuantityChanger(binCount);
                valResults.Add(validationResult);
            }

            return Ok(valResults);
        }

        /// <summary>
        /// Configures a changer the same way Submit does, minus CountDateTime, but only reads its
        /// rules and never adds it to a set or saves it.
        /// </summary>
        private ValidationResult ValidateBinQuantityChanger(BinCount binCount)
        {
            ValidationResult valResult = new ValidationResult(binCount.CribBin, null);
            // valResult.key was set from binCount.CribBin by the constructor above, so the station
            // is looked up by that CribBin.
            var station = STATION.Get(valResult.key);
            if (station != null)
            {
                var bqChanger = BinQuantityChanger.Create(station);
                if (string.IsNullOrEmpty(binCount.ReasonCode))
                {
                    // A null or empty reason code falls back to the Options/ReasonCode_COUNT_Def
                    // global setting, or to an empty string when that setting is absent.
                    var reasonCode = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ReasonCode_COUNT_Def", "");
                    bqChanger.ReasonCode = reasonCode;
                }
                else
                {
                    bqChanger.ReasonCode = binCount.ReasonCode;
                }
                if (!string.IsNullOrEmpty(binCount.EmployeeId))
                    bqChanger.EmployeeId = binCount.EmployeeId;
                bqChanger.NewBinQuantity = binCount.Quantity;
                bqChanger.LotNo = binCount.LotNo;
                bqChanger.CountOptions = InventoryManager.CountFlags.ElectronicCount;
                // Replaces the initial result entirely with one built from the changer's broken
                // rules and validity, keyed by its CribBin.
                valResult = new ValidationResult(bqChanger.BrokenRulesCollection, bqChanger.IsValid, bqChanger.CribBin.ToString());
            }
            else
            {
                valResult.AddError("No_Record_Found", "No station record found using the provided CribBin parameter", null);
            }
            return valResult;
        }

        [Route("mobile/count/submit")]
        [Route("vending/count/submit")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.InternalServerError)]
        public IHttpActionResult Submit(List<BinCount> binCounts)
        {
            // One set collects the changers for every count that passes, so they are all saved
            // together after the loop.
            var apiAdjustSet = ApiAdjustSet.Create();

            foreach (var binCount in binCounts)
            {
                // Any failure for one count, such as a missing station, broken rules or a bad
                // TransTime, is caught and logged, and the loop moves on; the response is still
                // Success even if every count failed.
                try
                {
                    var station = STATION.Get(binCount.CribBin);
                    if (station != null)
                    {
                        var binChanger = BinQuantityChanger.Create(station);
                        if (string.IsNullOrEmpty(binCount.ReasonCode))
                        {
                            var reasonCode = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Options", "ReasonCode_COUNT_Def", "");
                            binChanger.ReasonCode = reasonCode;
                        }
                        else
                        {
                            binChanger.ReasonCode = binCount.ReasonCode;
                        }
                        binChanger.NewBinQuantity = binCount.Quantity;
                        binChanger.LotNo = binCount.LotNo;
                        binChanger.CountOptions = InventoryManager.CountFlags.ElectronicCount;
                        if (!string.IsNullOrEmpty(binCount.EmployeeId))
                            binChanger.EmployeeId = binCount.EmployeeId;
                        if (!string.IsNullOrEmpty(binCount.TransTime))
                            binChanger.CountDateTime = Convert.ToDateTime(binCount.TransTime);
                        else
                            binChanger.CountDateTime = DateTimeHelper.Now;

                        if (!binChanger.IsValid)
                        {
                            // The message names the first Error-severity rule; when only
                            // lesser-severity rules are broken, a generic message is used instead.
                            var brokenRule = binChanger.BrokenRulesCollection.FirstOrDefault(x => x.Severity == Csla.Validation.RuleSeverity.Error);
                            if (brokenRule != null)
                                throw new Exception(string.Format("Invalid: {0}", brokenRule.Description));
                            else
                                throw new Exception("The created object is not valid");
                        }

                        apiAdjustSet.ApiAdjustList.Add(binChanger);
                    }
                    else
                    {
                        throw new Exception("No station record found using the provided CribBin parameter");
                    }
                }
                catch (Exception ex)
                {
                    // The log entry takes crib (0 when null), device and user from the request's
                    // CmSession rather than from the BinCount's EmployeeId.
                    CMApiSession apiSession = (CMApiSession)this.ActionContext.Request.Properties["CmSession"];
                    BatchLogHelper batchLogHelper = new BatchLogHelper()
                    {
                        type = ValviVik.PrireZa.BOL.ATR.ATRTransType.Adjust,
                        Crib = apiSession.Crib ?? 0,
                        DeviceId = apiSession.DeviceId,
                        EmployeeID = apiSession.UserId,
                        CribBin = binCount.CribBin,
                        LotNo = binCount.LotNo,
                        Quantity = binCount.Quantity,
                        TransDate = DateTimeHelper.CurrentTime,
                        ErrorMessage = ex.ToString()
                    };
                    ApiBatchHandler.WriteToBatchLog(batchLogHelper, null);
                }
            }

            // Save runs once for all collected changers and is outside the per-count try, so an
            // exception here is not caught in this method.
            apiAdjustSet = apiAdjustSet.Save();

            return Ok("Success");
        }
    }
}
