/*
 * Validates and submits purchase orders sent as lists of OrderData. Both actions create a
 * Purchaser for review purchases with all buyers and auto-purchase included. ConvertToEachOrder
 * then matches each request entry to a line in the purchaser's EachOrderList, or creates a new
 * line for a negative id, and copies the request values onto it. validate only reports each line's
 * broken rules, while Order saves each line, puts the saved lines back into the purchaser, saves
 * the purchaser, and queues print jobs for the POs it created.
 */
using CMRestBase;
using CMRestBase.Results;
using Csla;
using ValviVik.PrireZa.BOL.Managers;
using CMRestAPI.Filters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Swashbuckle.Swagger.Annotations;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using CMRestAPI.Models;
using CMRestBase.Models;
using Csla.WORMapper;
using Crib = ValviVik.PrireZa.Data.Crib;

namespace CMRestAPI.Controllers
{
    /// <summary>
    ///     Purchase
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class PurchaseController : BaseController
    {
        /// <summary>
        ///     Validate orders
        /// </summary>
        /// <param name="orderDatas"></param>
        /// <returns></returns>
        [Route("mobile/purchase/validate")]
        [Route("vending/purchase/validate")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK, "ValidationResult", typeof(List<ValidationResult>))]
        public IHttpActionResult validate([FromBody] List<OrderData> orderDatas)
        {
            if (orderDatas == null)
            {
                return BadRequest();
            }

            var results = new List<ValidationResult>();

            var purchaser = Purchaser.Create(PurchaseActionType.ReviewPurchase);
            purchaser.IncludeAutoPurchase = true;
            purchaser.AllBuyers = true;

            // This action calls no Save, so rules are checked against the request values applied
            // to the lines in memory.
            var eachOrders = ConvertToEachOrder(orderDatas, purchaser);

            foreach (var eachOrder in eachOrders)
            {
                // A null value means the id matched no line in the purchaser's list, so the result
                // carries the request id with a not-found message.
                if (eachOrder.Value == null)
                {
                    results.Add(new ValidationResult(eachOrder.Key.id.ToString(), "Record not Found"));
                    continue;
                }
                results.Add(new ValidationResult(
                    eachOrder.Value.BrokenRulesCollection,
                    eachOrder.Value.IsValid,
                    eachOrder.Value.ID.ToString()));
            }
            return Ok(results);
        }

        /// <summary>
        ///     Sumit orders
        /// </summary>
        /// <param name="orderDatas"></param>
        /// <returns></returns>
        [Route("mobile/purchase/submit")]
        [Route("vending/purchase/submit")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.InternalServerError)]
        [SwaggerResponse(HttpStatusCode.OK, "List of PONumber(s) generated", typeof(List<int>))]
        public IHttpActionResult Order([FromBody] List<OrderData> orderDatas)
        {
            if (orderDatas == null)
            {
                return BadRequest();
            }
            var purchaser = Purchaser.Create(PurchaseActionType.ReviewPurchase);
            purchaser.IncludeAutoPurchase = true;
            purchaser.AllBuyers = true;
            purchaser.AutoPrintPOs = true;

            var eachOrderDatas = new List<EachOrderData>();
            var eachOrders = ConvertToEachOrder(orderDatas, purchaser);

            try
            {
                // Processing stops at the first entry with no matching line and returns 400. Any
                // exception from saving a line or from the vendor check returns 500 with that
                // exception.
                foreach (var eachOrder in eachOrders)
                {
                    if (eachOrder.Value == null)
                    {
                        return BadRequest(string.Format(CMRestBase.Resources.ApiKeywords.recordNotFound_0, eachOrder.Key.id));
                    }

                    // Save returns the saved line, and the purchaser collects that returned
                    // instance rather than the one held in the dictionary.
                    var eachOrderData = eachOrder.Value.Save();
                    purchaser.CheckAvendorExists(eachOrderData);
                    eachOrderDatas.Add(eachOrderData);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }
            // The purchaser's list is replaced with just the lines saved above before the
            // purchaser itself is saved.
            purchaser.EachOrderList.Clear();
            purchaser.EachOrderList.AddRange(eachOrderDatas);
            if (purchaser.IsValid)
            {
                purchaser = purchaser.Save();
            }

            // An invalid purchaser with at least one broken rule returns 400 with those rules.
            // Otherwise control goes on to the PO number check.
            if (!purchaser.IsValid && purchaser.BrokenRulesCollection.Count > 0)
            {
                return Content(HttpStatusCode.BadRequest,
                    new ValidationResult(purchaser.BrokenRulesCollection, purchaser.IsValid, ""));
            }

            // A FirstPoNumber of zero ends in a 400 saying no PO was created. Otherwise one
            // AutoPrintPO persistent job is saved for each print-list entry that holds at least
            // one PO number, and the new PO numbers are returned.
            if (purchaser.FirstPoNumber != 0)
            {
                if (purchaser.PrintList != null && purchaser.PrintList.Count > 0)
                {
                    foreach (var item in purchaser.PrintList)
                    {
                        if (item.PONumbers.Count > 0)
                        {
                            var persistantJob = PersistantJob.Create(ProcessingCodes.AutoPrintPO);
                            persistantJob.TheReportRequest = item;
                            persistantJob.Save();
                        }
                    }
                }
                return Ok(purchaser.NewPONumberList);
            }

            return BadRequest(CMRestBase.Resources.ApiKeywords.noPOCreated);
        }

        /// <summary>
        /// Request entries are handled in descending id order, so existing lines come before new
        /// ones with negative ids. The result maps each request entry to its line, or to null when
        /// a non-negative id is not in the purchaser's list.
        /// </summary>
        private Dictionary<OrderData, EachOrderData> ConvertToEachOrder(IEnumerable<OrderData> orders,
            Purchaser purchaser)
        {
            var result = new Dictionary<OrderData, EachOrderData>();

            foreach (var orderData in orders.OrderByDescending(q => q.id))
            {
                EachOrderData eo = null;
                if (orderData.id < 0)
                {
                    eo = EachOrderData.Create();
                }
                else
                {
                    eo = purchaser.EachOrderList.FirstOrDefault(q => q.ID == orderData.id);
                }

                if (eo == null)
                {
                    result.Add(orderData, null);
                    continue;
                }

                //item number is changed
                eo.ItemNumber = orderData.itemnumber ?? eo.ItemNumber;
                // The item number keeps its current value when the request omits it, but the order
                // quantity is always taken from the request.
                eo.OrderQuantity = orderData.orderquantity;

                // An existing line with an inventory item is refreshed from the item's data and
                // ignores the request's vendor, bin, vendor item number and description. New
                // lines, and lines without an item, take those fields from the request when they
                // are given.
                if (eo.InventoryItem != null && orderData.id > 0)
                {
                    eo.SyncItemData();
                }
                else
                {
                    eo.VendorNumber = orderData.supplierid ?? eo.VendorNumber;
                    eo.CribBin = orderData.cribbin ?? eo.CribBin;
                    eo.VendorItemNumber = orderData.supplieritemnumber ?? eo.VendorItemNumber;
                    eo.ItemDescription = orderData.description ?? eo.ItemDescription;

                    if (eo.InventoryItem != null)
                    {
                        // determine candidate Alternate Vendor for this item
                        AltVendor altVendor = null;

                        // See if the User has set CRIB level Preferences
                        var crib = WORMapperBusinessBase<Crib>.Get(eo.Crib);
                        // A missing crib or a vendor option of 0 uses the item's primary vendor.
                        // Option 1, with a preferred crib vendor that differs from the line's
                        // vendor, uses the station override if the bin's station has one;
                        // otherwise it switches the line's vendor to the crib vendor. Option 2
                        // uses only the station override. Any case still lacking an alternate
                        // vendor falls back to the item's alternate vendor that matches the line's
                        // vendor. For example, option 1 with line vendor A, crib vendor B and no
                        // override gives vendor B, then the item's alternate vendor numbered B.
                        if (crib != null && crib.CribVendorOption.GetValueOrDefault() != 0)
                        {
                            var station = WORMapperBusinessBase<STATION>.Get(eo.CribBin);

                            if ((crib.CribVendorOption == 1 && eo.VendorNumber != crib.CribVendorNumber) &&
                                !string.IsNullOrEmpty(crib.CribVendorNumber))
                            {
                                // is there a Station Override? if so, use its alternate vendor
                                if (station != null && station.OvrAltVendorNo != null)
                                {
                                    altVendor = WORMapperBusinessBase<AltVendor>.Get(station.OvrAltVendorNo ?? 0);
                                }
                                else
                                {
                                    StaticLogger<CMRestAPI.Providers.APILogger>.LogDebug(
                                        "Vendor '{0}' in request switched to preferred Vendor '{1}' for Crib '{2}'", eo.VendorNumber,
                                        crib.CribVendorNumber, crib.CribMember);
                                    eo.VendorNumber = crib.CribVendorNumber;
                                }
                            }

                            if ((crib.CribVendorOption == 2) && station != null && station.OvrAltVendorNo != null)
                            {
                                altVendor = WORMapperBusinessBase<AltVendor>.Get(station.OvrAltVendorNo ?? 0);
                            }

                            if (altVendor == null)
                            {
                                //CRIB Preferences exist but Station Override not configured  
                                altVendor =
                                    eo.InventoryItem.AltVendors.FirstOrDefault(
                                        x => x.VendorNumber == eo.VendorNumber);
                            }
                        }
                        else
                        {
                            altVendor = eo.InventoryItem.PrimaryVendor;
                        }
                        // altVendor can still be null here when the item lists no alternate vendor
                        // matching the line's vendor.
                        eo.SetVendorFields(altVendor);
                    }
                }
                // New lines, including those created for negative ids, are marked as manual orders
                // with pending order type 1.
                if (eo.IsNew)
                {
                    eo.IsNewManualOrder = true;
                    eo.PendingOrderType = 1;
                }
                // A line with no crib takes the request's crib. If the request has none and the
                // line has no bin, it takes the session crib, or 1. Otherwise it takes the crib
                // that owns its bin through STATION.CribOf. Each value is cast to short.
                if (eo.Crib == null)
                {
                    if (orderData.crib != null)
                    {
                        eo.Crib = (short) orderData.crib;
                    }
                    else if (string.IsNullOrEmpty(eo.CribBin))
                    {
                        var session = ((CMApiSession) ActionContext.Request.Properties["CmSession"]);
                        eo.Crib = (short) (session.Crib ?? 1);
                    }
                    else
                    {
                        eo.Crib = (short) STATION.CribOf(eo.CribBin);
                    }
                }
                result.Add(orderData, eo);
            }
            return result;
        }
    }
}
