/*
 * Returns the pending purchase orders that await authorization for one crib. The action resolves
 * the crib and builds a filter from a review-orders selector plus crib and criteria conditions. It
 * then fetches a paged, sorted read-only list with vendor and alternate-vendor data hydrated, and
 * converts it to API models.
 */
using CMRestAPI.Filters;
using CMRestBase;
using CMRestBase.Models;
using Csla.WORMapper;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace CMRestAPI.Controllers
{
    /// <summary>
    ///     Mobile
    /// </summary>  
    [RoutePrefix("api/v1")]
    [CmAuthorize(ObjectType = typeof(PendingOrder))]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class PendingOrdersController : BaseController
    {
        /// <summary>
        ///     Get Authorization Pending Orders
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="crib"></param>
        /// <returns></returns>
        [Route("mobile/pendingorders")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of pending order records to be authorized", typeof(List<CMRestAPI.Models.PendingOrder>))]
        public IHttpActionResult GetAuthorizationPendingOrders([FromUri] Criteria criteria = null, int? crib = null)
        {
            // When the query has no crib, the action uses the crib stored on the session in the
            // request properties, or 1 when the session has none. This means crib is always set by
            // the time the filter is built.
            if (crib == null)
            {
                var session = (CMApiSession) ActionContext.Request.Properties["CmSession"];
                crib = session.Crib ?? 1;
            }

            var sqlfilter = CreateSQLFilter(crib, criteria);

            // A request with no criteria values may bind no Criteria instance, so an empty one is used.
            criteria = criteria ?? new Criteria();
            var result = WORMapperBusinessBase<PendingOrder>.GetFullyHydratedReadOnlyList(
              sqlfilter.GetFilterString(), criteria.sort, new List<Type> { typeof(VENDOR), typeof(AltVendor) },
              criteria.pagesize, criteria.pageindex, sqlfilter.Parameters);

            return Ok(BaseController<CMRestAPI.Models.PendingOrder, PendingOrder>.ConvertList(result));
        }

        private static SQLFilterBuilder CreateSQLFilter(int? crib = null, Criteria criteria = null, string siteid = null)
        {
            // These fixed values are fed into the selector. AllBuyers is off, the AllCribs flag is
            // left out so SelectionFlags carries only FromUserId, and auto-purchase orders are
            // included.
            bool PendingOrdersAllCribs = false;
            bool PendingOrdersAllBuyers = false;
            bool IncludeAutoPurchase = true;

            var selector = new ReviewOrdersSelector(PurchaseActionType.ReviewPurchase);
            selector.AllBuyers = PendingOrdersAllBuyers;
            selector.PurchaseCrib = crib ?? 1;
            selector.SelectionFlags = PendingOrder.SelectionFlags.FromUserId |
                                      (PendingOrdersAllCribs ? PendingOrder.SelectionFlags.AllCribs : 0);
            selector.IncludeAutoPurchase = IncludeAutoPurchase;

            // The selector produces the base filter for authorization-type pending orders. The
            // crib and criteria conditions are appended to it with AND.
            var sql = selector.SelectPendingOrderFilter(PoType.Types.AllAuthorize, false, null, "Purchasing:Authorize Requirements", "");

            if (crib != null)
            {
                sql.AppendWhereSQL("AND", " CRIB = {0}", crib.Value);
            }

            if (criteria != null)
            {
                sql.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            }
            return sql;
        }
    }
}
