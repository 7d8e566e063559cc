/*
 * Serves read-only lists of checkout records through two GET routes, one for mobile and one for
 * vending. Each route builds a parameterized SQL filter from optional query values, adds the site
 * restriction and any caller criteria, then fetches a paged list sorted by the criteria. The
 * mobile route matches a crib directly or through cribs whose DeviceCrib points at it, and loads
 * the related employee and station records with each checkout. The vending route matches only
 * direct cribs and fetches a plain list. Both convert the data rows to Checkout models before
 * returning them.
 */
using System;
using System.Collections.Generic;
using System.Web.Http;
using CMRestBase;
using CMRestAPI.Models;
using CMRestBase.Models;
using ValviVik.PrireZa.BOL;
using System.Security.Claims;
using CMRestAPI.Filters;
using Swashbuckle.Swagger.Annotations;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers;
using Csla.WORMapper;

namespace CMRestAPI.Controllers
{
    [RoutePrefix("api/v1")]
    [CmAuthorize(ObjectType = typeof(ValviVik.PrireZa.Data.CHECKOUT))]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class CheckoutsController : BaseController
    {
        [Route("mobile/checkouts")]
        [HttpGet()]
        [SwaggerResponse(200, "Checkouts", typeof(List<Checkout>))]
        public IHttpActionResult MobileGetCheckout(string employeeid = null, string serialid = null, string item = null, string siteid = null, int? crib = null, Criteria criteria = null)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder("");
            // Keeps checkouts whose CRIBBIN belongs to a station in the given crib or in any crib
            // whose DeviceCrib equals it; both {0} placeholders take the same crib value.
            if (crib.HasValue)
                filter.AppendWhereSQL("AND", "CRIBBIN IN (SELECT CRIBBIN FROM STATION WHERE (STATION.CRIB = {0} OR STATION.CRIB IN (SELECT Crib FROM Crib WHERE DeviceCrib = {0} ) ) )", crib);
            if (!string.IsNullOrEmpty(employeeid))
                filter.AppendWhereSQL("AND", "EMPLOYEE = {0}", employeeid);
            if (!string.IsNullOrEmpty(serialid))
                filter.AppendWhereSQL("AND", "SERIALID = {0}", serialid);
            if (!string.IsNullOrEmpty(item))
                filter.AppendWhereSQL("AND", "ITEM = {0}", item);
            // The site restriction is appended whatever the other parameters are, so it applies on
            // top of the explicit filters.
            filter.AppendWhereSQL("AND", SiteFilterManager.GetSQLFilterBuilder(typeof(CHECKOUT), siteid, null));
            // A null criteria is replaced by a default instance so that sort, pagesize and
            // pageindex can be read below without a null check.
            if (criteria != null)
                filter.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            else
                criteria = new Criteria();

            // EMPLOYEE and STATION are listed as related types to hydrate with each CHECKOUT;
            // filter.Parameters supplies the values bound to the {0} placeholders appended above.
            FullyHydratedReadonlyListBase<CHECKOUT> list = WORMapperBusinessBase<ValviVik.PrireZa.Data.CHECKOUT>.GetFullyHydratedReadOnlyList(filter.GetFilterString(), criteria.sort, new List<Type> { typeof(EMPLOYEE), typeof(STATION) }, criteria.pagesize, criteria.pageindex, filter.Parameters);

            return Ok(BaseController<Checkout, CHECKOUT>.ConvertList(list));
        }

        [Route("vending/checkouts")]
        [HttpGet()]
        [SwaggerResponse(200, "Checkouts", typeof(List<Checkout>))]
        public IHttpActionResult GetCheckout(string employeeid = null, string serialid = null, string item = null, string siteid = null, int? crib = null, Criteria criteria = null)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder("");
            // Unlike the mobile route, this matches only stations directly in the crib, not cribs
            // linked through DeviceCrib.
            if (crib.HasValue)
                filter.AppendWhereSQL("AND", "CRIBBIN IN (SELECT CRIBBIN FROM STATION WHERE STATION.CRIB = {0})", crib);
            if (!string.IsNullOrEmpty(employeeid))
                filter.AppendWhereSQL("AND", "EMPLOYEE = {0}", employeeid);
            if (!string.IsNullOrEmpty(serialid))
                filter.AppendWhereSQL("AND", "SERIALID = {0}", serialid);
            if (!string.IsNullOrEmpty(item))
                filter.AppendWhereSQL("AND", "ITEM = {0}", item);
            filter.AppendWhereSQL("AND", SiteFilterManager.GetSQLFilterBuilder(typeof(CHECKOUT), siteid, null));
            if (criteria != null)
                filter.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            else
                criteria = new Criteria();

            // A plain read-only list is fetched here, without the related employee and station
            // records the mobile route loads.
            WORMapperReadOnlyListBase<CHECKOUT> list = WORMapperBusinessBase<ValviVik.PrireZa.Data.CHECKOUT>.GetReadOnlyList(filter.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, filter.Parameters);

            return Ok(BaseController<Checkout, CHECKOUT>.ConvertList(list));
        }
    }
}
