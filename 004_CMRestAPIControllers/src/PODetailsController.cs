/*
 * Serves purchase-order detail lines over two GET routes: one returns a page of lines and the
 * other returns a count. GetPODetails builds a SQL filter through CreateSQLFilter from the receive
 * selector, crib, vendor PO number, site and criteria. It then fetches a read-only list through
 * the mapper, using the sorting and paging in the criteria. The list is returned either as a
 * trimmed card projection or through the base controller's full conversion, depending on
 * basicfetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase.Models;
using Csla.WORMapper;
using Swashbuckle.Swagger.Annotations;
using System.Net.Http;
using System.Web.Http;
using ValviVik.PrireZa.BOL.Managers.Receiving;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;

namespace CMRestAPI.Controllers
{
    /// <summary>
    ///     PODetails
    /// </summary>  
    [RoutePrefix("api/v1")]
    [CmAuthorize(ObjectType = typeof(PODETAIL))]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class PODetailsController : CMRestBase.BaseController
    {
        /// <summary>
        ///     Get Podetails
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="siteid"></param>
        /// <param name="crib"></param>
        /// <param name="vendorponumber"></param>
        /// <param name="basicfetch">if true, the action only fetches: Id, Crib, CribBin, DateOrdered, ItemDescription, Description2, Item, Quantity, VendorName, VendorPONumber and returns IEnumerable of PODetailCard</param>
        /// <returns></returns>
        [Route("mobile/podetails")]
        [Route("vending/podetails")]
        [HttpGet]
        [SwaggerResponse(200, "PODetails", typeof(List<PODetailCard>))]
        public IHttpActionResult GetPODetails([FromUri] Criteria criteria = null, string siteid = null, int? crib = null, string vendorponumber = null, bool? basicfetch = null)
        {
            StaticLogger<CMRestAPI.Providers.APILogger>.LogDebug("Fetching PO Detail list - vendorponumber: {0} ", vendorponumber);
            // The filter string and its Parameters come from the same builder, so both are read
            // from sqlfilter together in the fetch below.
            var sqlfilter = CreateSQLFilter(siteid, crib, vendorponumber, criteria);

            // Criteria is defaulted after the filter is built, so sort and paging read an empty
            // criteria when none was bound.
            if (criteria == null)
            {
                criteria = new Criteria();
            }
            // INVENTRY and VENDOR are passed as related types to hydrate with each PODETAIL.
            // pagesize and pageindex come straight from criteria, which may be the fresh default
            // one.
            var result = WORMapperBusinessBase<PODETAIL>
                .GetFullyHydratedReadOnlyList(sqlfilter.GetFilterString(), criteria.sort, new List<Type> { typeof(INVENTRY), typeof(VENDOR) },
                criteria.pagesize, criteria.pageindex, sqlfilter.Parameters);
            StaticLogger<CMRestAPI.Providers.APILogger>.LogDebug("Returning PO Detail list - vendorponumber: {0} ", vendorponumber);

            // Only an explicit true picks the short projection; null or false falls through to the
            // full conversion below.
            if (basicfetch.HasValue && basicfetch.Value)
            {
                Func<PODETAIL, PODetailCard> ConvertToBasicFetch = (q =>
                {
                    return new PODetailCard()
                    {
                        id = q.Id,
                        crib = q.Crib,
                        cribbin = q.CribBin,
                        dateordered = q.DateOrdered,
                        itemdescription = q.ItemDescription,
                        description2 = q.Description2,
                        item = q.Item,
                        quantity = q.Quantity,
                        vendorname = q.VendorName,
                        vendorponumber = q.VendorPONumber
                    };
                });
                return Ok(result.Select(q => ConvertToBasicFetch(q)));
            }
            return Ok(CMRestBase.BaseController<PODetailCard, PODETAIL>.ConvertList(result));
        }

        /// <summary>
        /// Starts from lines that have both an item and a crib bin, then narrows by crib and PO
        /// number when they are given. The receive filter is put in front with Insert(0, ...) and
        /// joined with AND, and the site and criteria filters are appended last. For crib 3, PO "X"
        /// and a non-empty receive filter R, the text reads R AND ITEM IS NOT NULL AND CRIBBIN IS
        /// NOT NULL AND CRIB = ... AND VendorPONumber = ..., followed by the site and criteria
        /// parts.
        /// </summary>
        private static SQLFilterBuilder CreateSQLFilter(string siteid = null, int? crib = null, string vendorponumber = null, Criteria c = null)
        {
            var selector = ReceiveSelector.Create();
            selector.AllCribs = true;
            var rcvFilter = selector.GetReceiveFilter();
            var filter = new SQLFilterBuilder("ITEM IS NOT NULL AND CRIBBIN IS NOT NULL");

            if (crib != null)
            {
                // The crib value is handed to the builder as an argument for the {0} placeholder
                // rather than written into the SQL text.
                filter.AppendWhereSQL("AND", " CRIB = {0}", crib.Value);
            }

            // An empty vendorponumber is treated like null, so it adds no condition.
            if (!string.IsNullOrEmpty(vendorponumber))
            {
                filter.AppendWhereSQL("AND", " VendorPONumber = {0}", vendorponumber);
            }

            if (!string.IsNullOrEmpty(rcvFilter))
            {
                filter.Insert(0, $"{rcvFilter} AND ");
            }
            filter.AppendWhereSQL("AND", ValviVik.PrireZa.BOL.Managers.SiteFilterManager.GetSQLFilterBuilder(typeof(PODETAIL), siteid, null));
            if (c != null)
            {
                filter.AppendWhereSQL("AND", c.GetSQLFilterBuilder());
            }
            return filter;
        }

        /// <summary>
        ///     Get count of PO details
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="siteid"></param>
        /// <param name="crib"></param>
        /// <returns></returns>
        [Route("mobile/podetails/count")]
        [Route("vending/podetails/count")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count based on criteria selection", typeof(int))]
        public IHttpActionResult GetCount([FromUri] Criteria criteria = null, string siteid = null, int? crib = null)
        {
            // The count goes through the shared base Count with criteria, site and crib only.
            // CreateSQLFilter is not used here, so the receive filter and any PO number play no
            // part in the result.
            var count = CMRestBase.BaseController<PODetail, PODETAIL>.Count(criteria, siteid, crib);
            return Ok(count);
        }
    }
}
