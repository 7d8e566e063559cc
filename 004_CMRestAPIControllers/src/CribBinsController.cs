/*
 * Serves bin (STATION) records over mobile and vending routes: listing, counting, reading,
 * creating and updating bins, plus a bulk update of sensor-estimated quantities. Each list or
 * count action builds one SQL filter in a fixed order: the site restriction, then the caller's
 * Criteria, then any action-specific clauses, then the optional crib. The query then runs either
 * as a lightweight read-only list projected into Station by hand, or through the base controller.
 * Vending actions with no siteid take the site from the request's session object. The session is
 * read from the "CmSession" request property.
 */
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Results;
using CMUtil;
using System;
using System.Linq;
using System.Web.Http;
using System.Collections.Generic;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.ParameterManager;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Swashbuckle.Swagger.Annotations;
using System.Net;
using Csla.WORMapper;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Every route sits under api/v1, authorization is configured with the STATION object type, and
    /// the Swagger filter adds the token header to each documented operation.
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize(ObjectType = typeof(STATION))]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class CribBinsController : BaseController<Station, STATION>
    {
        [Route("mobile/cribbins")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of cribbins", typeof(List<Station>))]
        public IHttpActionResult GetList(Criteria criteria = null, string siteid = null, int? crib = null, bool? basicfetch = null)
        {
            // Criteria is optional in the request, so an empty one is used to keep the later
            // criteria.sort and criteria.GetSQLFilterBuilder() calls off a null reference.
            criteria = criteria ?? new Criteria();
            var filterBuilder = SiteFilterManager.GetSQLFilterBuilder(typeof(STATION), SiteId: siteid);

            // The caller's criteria are joined with AND, so they can only narrow the
            // site-restricted set.
            filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());

            //UseHandHeld Optimization
            if (basicfetch == true)
            {
                if (crib != null)
                {
                    // The {0} placeholder is bound through the builder's Parameters, not pasted
                    // into the SQL text.
                    filterBuilder.AppendWhereSQL("AND", " CRIB = {0}", crib);
                }

                // The plain read-only list loads no related objects; sort, page size and page
                // index come straight from the criteria.
                var result = STATION.GetReadOnlyList(filterBuilder.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, filterBuilder.Parameters);

                // The hand-made projection fills only the listed fields. isreturnable is true for
                // any nonzero ItemType, so a null or 0 type gives false and 3 gives true.
                Func<STATION, Station> ConvertToStation = q => new Station
                {
                    bin = q.Bin,
                    binquantity = q.BinQuantity,
                    crib = q.Crib,
                    cribbin = q.CribBin,
                    description1 = q.Description1,
                    description2 = q.Description2,
                    item = q.Item,
                    itemtype = q.ItemType,
                    isreturnable = q.ItemType.GetValueOrDefault() != 0,
                };
                // The Select is lazy, so the conversion runs when the response is serialized.
                return Ok(result.Select(q => ConvertToStation(q)));
            }
            else
            {
                if (crib != null)
                {
                    // The full path widens the crib match to bins in any crib whose DeviceCrib is
                    // the requested crib, so crib 5 also returns bins of cribs with DeviceCrib =
                    // 5. Both {0} uses bind the same parameter.
                    filterBuilder.AppendWhereSQL("AND", " ( CRIB = {0} OR CRIB IN (SELECT Crib FROM Crib WHERE DeviceCrib = {0} ) ) ", crib);
                }

                // Related ItemSerial and INVENTRY data are requested along with each bin before
                // conversion.
                var result = STATION.GetFullyHydratedReadOnlyList(filterBuilder.GetFilterString(), criteria.sort, new List<Type> { typeof(ItemSerial), typeof(INVENTRY) }, criteria.pagesize, criteria.pageindex, filterBuilder.Parameters);

                // Here the converted list is materialized before it is returned.
                return Ok(result.Select(q => new Station().ConvertFrom(q)).Cast<Station>().ToList());
            }
        }

        [Route("vending/cribbins")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of cribbins", typeof(List<Station>))]
        public IHttpActionResult VendingGetList(Criteria criteria = null, string siteid = null, int? crib = null, bool? basicfetch = null)
        {
            // This is a direct cast, so a request without a CmSession property throws instead of
            // yielding null.
            var session = (CMApiSession)ActionContext.Request.Properties["CmSession"];
            if (string.IsNullOrEmpty(siteid))
            {
                // The session crib is passed to HasVendingAccess, with 0 when the session has
                // none, and siteid then falls back to the session's site.
                session.Employee.HasVendingAccess(session.Crib.GetValueOrDefault());
                siteid = session.SiteId;
            }

            // The basic vending fetch builds the same filter as the mobile basic path but returns
            // more fields per bin.
            if (basicfetch == true)
            {
                criteria = criteria ?? new Criteria();
                var filterBuilder = SiteFilterManager.GetSQLFilterBuilder(typeof(STATION), SiteId: siteid);

                filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());

                if (crib != null)
                {
                    filterBuilder.AppendWhereSQL("AND", " CRIB = {0}", crib);
                }

                var result = STATION.GetReadOnlyList(filterBuilder.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, filterBuilder.Parameters);

                // isreturnable uses the bin's own IsReturnable flag here. The lot and serial flags
                // are false when the bin has no InventoryItem, and isgaugeitem compares ItemType
                // with IType.Gauge.
                Func<STATION, Station> ConvertToStation = q => new Station
                {
                    bin = q.Bin,
                    binquantity = q.BinQuantity,
                    crib = q.Crib,
                    cribbin = q.CribBin,
                    description1 = q.Description1,
                    description2 = q.Description2,
                    item = q.Item,
                    itemtype = q.ItemType,
                    isreturnable = q.IsReturnable,
                    effectivedefaultqty = q.EffectiveDefaultQty,
                    istracklotnumber = q.InventoryItem != null ? q.InventoryItem.TrackLotNumber : false,
                    isserialized = q.InventoryItem != null ? q.InventoryItem.IsSerialized : false,
                    isgaugeitem = q.ItemType.GetValueOrDefault() == (short)IType.Gauge
                };

                return Ok(result.Select(q => ConvertToStation(q)));
            }
            // Other requests go to the base controller's GetList with the resolved siteid.
            // criteria is not defaulted on this path and may still be null.
            return base.GetList(criteria, siteid, crib, false);
        }

        /// <summary>
        /// The default receiving filter is narrowed to one crib. string.Format can only insert
        /// digits here because crib is an int.
        /// </summary>
        ValviVik.PrireZa.BOL.Managers.Receiving.ReceiveOneItemList GetReceiveItemsList(int crib)
        {
            var filter = ValviVik.PrireZa.BOL.Managers.Receiving.ReceiveSelector.GetDefaultReceiveFilter();            
            SQLHelper.AppendWhereSQL(ref filter, "AND", string.Format("Crib={0}", crib));
            var list = ValviVik.PrireZa.BOL.Managers.Receiving.ReceiveOneItemList.GetList(filter);
            return list;
        }


        [Route("mobile/cribbins/{id}")]
        [Route("vending/cribbins/{id}")]
        [SwaggerResponse(200, "Return cribbin object", typeof(Station))]
        [HttpGet]
        public IHttpActionResult Get(string id)
        {
            // One handler answers both the mobile and vending id routes.
            return base.Get(id);
        }

        [Route("vending/cribbins/{id}")]
        [HttpPut]
        [SwaggerResponse(HttpStatusCode.OK)]
        [SwaggerResponse(HttpStatusCode.OK, "Bin object created", typeof(Station))]
        [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid Bin Data", typeof(ValidationResult))]        
        public IHttpActionResult Put(string id, Station obj)
        {
            return base.Put(id, obj);
        }

        [Route("vending/cribbins")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.Created, "Create new bin record.", typeof(Station))]
        public IHttpActionResult Create(Station obj)
        {
            // Creation reuses the base Put with the id "-1" instead of a real key.
            return base.Put("-1", obj);
        }


        /// <summary>
        /// Get count of list based on criteria
        /// </summary>
        /// <param name="criteria">create your own criteria in json object to apply it the list. 
        /// Ex: Filter key to search, sort to sort the resultset, and config pagesize and pageindex for paging</param>
        /// <param name="siteid"> User siteid restriction if not provided. </param>
        /// <param name="crib">crib</param>
        /// <returns></returns>
        [Route("mobile/cribbins/count")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count number based on criteria selection", typeof(int))]
        public IHttpActionResult GetCount(Criteria criteria = null, string siteid = null, int? crib = null)
        {
            return base.GetCount(criteria, siteid, crib);
        }

        [Route("vending/cribbins/count")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count number based on criteria selection", typeof(int))]
        public IHttpActionResult VendingGetCount(Criteria criteria = null, string siteid = null, int? crib = null)
        {
            // The same session fallback as VendingGetList runs here, so counts and lists resolve
            // the site the same way.
            var session = (CMApiSession)ActionContext.Request.Properties["CmSession"];
            if (string.IsNullOrEmpty(siteid))
            {
                var employee = session.Employee;
                employee.HasVendingAccess(session.Crib.GetValueOrDefault());
                siteid = session.SiteId;
            }

            return base.GetCount(criteria, siteid, crib);
        }

        [Route("vending/cribbins/updateapproxqty")]
        [HttpPost]
        [SwaggerResponse(HttpStatusCode.OK)]
        public IHttpActionResult UpdateAprroxQty(List<StationAprroxQtyDto> bins)
        {
            try
            {
                // The flag turns true only when the EnableBinApproximateQty setting is on (default
                // false) and STATION has a custom field with suffix ApproximateQuantity.
                bool isUdfAppQtyExists = false;

                if (GlobalSettingsCache.Get("Advanced", "EnableBinApproximateQty", false))
                {
                    var udfs = CustomFieldManager.GetFieldList("STATION");
                    if (udfs != null && udfs.FirstOrDefault(x => x.ColumnSuffix == "ApproximateQuantity") != null)
                        isUdfAppQtyExists = true;
                    else
                    {
                        // A missing custom field is only logged; SensorCapacity and
                        // ApproximateQuantity are still saved for each bin.
                        StaticLogger<APILogger>.LogError(@"Unable to update Approximate Quantity for cribbins. Custom Field UDFApproximateQuantity doesn't exist.");
                    }
                }

                // A null bins list throws inside the try and ends as an internal server error.
                foreach (var bin in bins)
                {
                    // An unknown cribbin is logged and skipped, and the loop goes on with the
                    // rest.
                    var cbin = STATION.Get(bin.cribbin);
                    if (cbin != null)
                    {
                        cbin.SensorCapacity = bin.sensorcapacity;
                        cbin.ApproximateQuantity = bin.estbinquantity;

                        if (isUdfAppQtyExists)
                        {
                            // The custom field takes the estimate as a string, under the
                            // UDF-prefixed name of the suffix matched above.
                            cbin["UDFApproximateQuantity"] = bin.estbinquantity.ToString();                            
                        }

                        // Each bin is saved on its own, so bins saved before a later exception are
                        // not undone here.
                        cbin = cbin.Save();
                    }
                    else
                    {
                        StaticLogger<APILogger>.LogError(@"Unable to update Approximate Quantity. Cribbin {0} doesn't exist.", bin.cribbin);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticLogger<APILogger>.LogErrorException(@"Unable to update Approximate Quantity for some or all cribbins", ex);
                return InternalServerError(ex);
            }

            return Ok();
        }

        /// <summary>
        /// Get list of cribbin objects based on criteria
        /// </summary>
        /// <param name="criteria">create your own criteria in json object to apply it the list. 
        /// Ex: Filter key to search, sort to sort the resultset, and config pagesize and pageindex for paging</param>
        /// <param name="siteid"> User siteid restriction if not provided. </param>
        /// <param name="crib"></param>
        /// <returns></returns>
        [Route("mobile/cribbins/getbinsfortransfer")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of cribbins", typeof(List<Station>))]
        public IHttpActionResult GetBinsForTransfer(Criteria criteria = null, string siteid = null, int? crib = null)
        {
            criteria = criteria ?? new Criteria();
            var filterBuilder = SiteFilterManager.GetSQLFilterBuilder(typeof(STATION), SiteId: siteid);

            filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            // A bin qualifies for transfer when the same item also sits in another bin, its
            // quantity is above zero, and its BinType is null or not 1. GetBinsCountForTransfers
            // must keep this clause identical so counts match the list.
            filterBuilder.AppendWhereSQL("AND", "(EXISTS(SELECT * FROM STATION STATION_1 WHERE STATION.Item = STATION_1.Item  AND STATION.CribBin <> STATION_1.CribBin) AND STATION.BinQuantity > 0 AND(STATION.BinType Is NULL OR STATION.BinType <> 1))");

            if (crib != null)
            {
                // The crib limits only the source bin. The other bin found by EXISTS may be in any
                // crib.
                filterBuilder.AppendWhereSQL("AND", " CRIB = {0}", crib);
            }

            var result = STATION.GetReadOnlyList(filterBuilder.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, filterBuilder.Parameters);

            Func<STATION, Station> ConvertToStation = q => new Station
            {
                bin = q.Bin,
                binquantity = q.BinQuantity,
                crib = q.Crib,
                cribbin = q.CribBin,
                description1 = q.Description1,
                description2 = q.Description2,
                item = q.Item,
                itemtype = q.ItemType,
                isreturnable = q.ItemType.GetValueOrDefault() != 0,
            };

            return Ok(result.Select(q => ConvertToStation(q)));
        }

        [Route("mobile/cribbins/getbinscountfortransfer")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count number based on criteria selection", typeof(int))]
        public IHttpActionResult GetBinsCountForTransfers(Criteria criteria = null, string siteid = null, int? crib = null)
        {
            criteria = criteria ?? new Criteria();
            var filterBuilder = SiteFilterManager.GetSQLFilterBuilder(typeof(STATION), SiteId: siteid);

            filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            filterBuilder.AppendWhereSQL("AND", "(EXISTS(SELECT * FROM STATION STATION_1 WHERE STATION.Item = STATION_1.Item  AND STATION.CribBin <> STATION_1.CribBin) AND STATION.BinQuantity > 0 AND(STATION.BinType Is NULL OR STATION.BinType <> 1))");

            if (crib != null)
            {
                filterBuilder.AppendWhereSQL("AND", " CRIB = {0}", crib);
            }

            // The count uses the same filter text and parameters but ignores sort and paging.
            var count = STATION.Count(filterBuilder.GetFilterString(), filterBuilder.Parameters);
            return Ok(count);
        }
    }
}
