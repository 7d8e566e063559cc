/*
 * Serves read-only item endpoints under api/v1, authorized against the INVENTRY object type.
 * GetList and GetLinkedFiles build a parameterized SQL filter from route, query and criteria
 * input, fetch one page of read-only rows, and convert them to API models. Get and GetCount hand
 * off to the generic base controller.
 */
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Resources;
using Csla.WORMapper;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Linq;
using System.Web.Http;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;

namespace CMRestAPI.Controllers
{
    [RoutePrefix("api/v1")]
    [CmAuthorize(ObjectType = typeof(INVENTRY))]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class ItemsController : BaseController<Item, INVENTRY>
    {
        #region "Get Methods"

        [Route("mobile/items")]
        [Route("vending/items")]
        [Route("mobile/suppliers/{supplierid}/items")]
        [Route("vending/suppliers/{supplierid}/items")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of records", typeof(List<ItemCard>))]
        public IHttpActionResult GetList(string supplierid = null, int? itemtype = null, CMRestBase.Models.Criteria criteria = null, bool? includechildren = false)
        {
            // When the sort is empty, results are ordered by ITEMNUMBER so paging stays stable.
            // A missing criteria object is replaced by an empty one before it is read.
            if (criteria == null)
                criteria = new CMRestBase.Models.Criteria();
            if(string.IsNullOrEmpty(criteria.sort))
                criteria.sort = "ITEMNUMBER";

            SQLFilterBuilder filterBuilder = new SQLFilterBuilder();
            if (!string.IsNullOrEmpty(supplierid))
            {
                // The doubled braces give a literal {0} placeholder, which AppendWhereSQL binds to
                // supplierid; an item passes only if an altvendor row links it to that supplier.
                filterBuilder.AppendWhereSQL("AND", $"exists (select * from altvendor where altvendor.itemnumber=inventry.itemnumber and altvendor.vendornumber={{0}})", supplierid);
            }
            if (itemtype != null)
                filterBuilder.AppendWhereSQL("AND", $"itemtype={{0}}", ((int)itemtype));  // Item Card Type you want 

            // Criteria is always non-null at this point because of the replacement above, so its
            // filter is always added.
            if (criteria != null)
            {
                // Additional Search Criteria
                filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            }

            // The filter text and its Parameters array must come from the same builder so that
            // placeholders and values line up.
            IList list = ObjectListFactory.GetReadOnlyList(typeof(INVENTRY), filterBuilder.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, (object[])filterBuilder.Parameters);
            // A null includechildren counts as false; the same rows become ItemCard models when it
            // is true and Item models otherwise.
            if (includechildren ?? false)
                return Ok(BaseController<ItemCard, INVENTRY>.ConvertList(list));
            else
                return Ok(BaseController<Item, INVENTRY>.ConvertList(list));
        }

        [Route("mobile/items/{id}")]
        [Route("vending/items/{id}")]
        [SwaggerResponse(HttpStatusCode.OK, "Return item object", typeof(Item))]
        [HttpGet]
        public new IHttpActionResult Get(string id)
        {
            return base.Get(id);
        }

        [Route("mobile/items/linkedfiles")]
        [SwaggerResponse(HttpStatusCode.OK, "Return linked files", typeof(LinkedFiles))]
        [HttpGet]
        public IHttpActionResult GetLinkedFiles(CMRestBase.Models.Criteria criteria = null)
        {
            if (criteria == null)
                criteria = new CMRestBase.Models.Criteria();
            SQLFilterBuilder filterBuilder = new SQLFilterBuilder();
            // Keeps linked files of TableType 0 whose name ends in a common image extension.
            filterBuilder.AppendWhereSQL("AND", " (TableType = 0) AND (FILENAME LIKE '%.JPG' OR FILENAME LIKE '%.BMP' OR FILENAME LIKE '%.JPEG' OR FILENAME LIKE '%.PNG' OR FILENAME LIKE '%.GIF' OR FILENAME LIKE '%.TIF' OR FILENAME LIKE '%.TIFF' OR FILENAME LIKE '%.SVG') ");

            var sessionContext = (CMApiSession)ActionContext.Request.Properties["CmSession"];
            if (sessionContext != null && sessionContext.Employee != null)
            {
                // Keeps a file only when its KEYNAME is an item stocked at a station in a crib
                // where this user has non-zero site and crib access; the user is bound through
                // UserId, although the guard above tests Employee.
                string query = @" EXISTS (SELECT * FROM STATION INNER JOIN VEMPLOYEESITECRIB ON STATION.CRIB=VEMPLOYEESITECRIB.crib WHERE  
                                    STATION.ITEM=KEYNAME AND
                                    VEmployeeSiteCrib.EMPLOYEEID = {0}
                                   AND SITEACCESSOPTION <> 0 and CribAccessOption <> 0)";
                filterBuilder.AppendWhereSQL("AND", query, sessionContext.UserId);
            }

            if (criteria != null)
            {
                filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            }

            // Grouping by KeyName after paging keeps the first file per item, so a page can hold
            // fewer than pagesize entries; for example, three images of item A and one of item B
            // give two results.
            var list = LinkedFiles.GetReadOnlyList(filterBuilder.GetFilterString(), criteria.sort, criteria.pagesize, criteria.pageindex, (object[])filterBuilder.Parameters)
                .GroupBy(x => x.KeyName)
                .Select(y => y.First())
                .ToList();

            return Ok(BaseController<Models.LinkedFile, LinkedFiles>.ConvertList(list));
        }

        [Route("mobile/item/count")]
        [Route("vending/item/count")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count number based on criteria selection", typeof(int))]
        public new IHttpActionResult GetCount(CMRestBase.Models.Criteria criteria = null)
        {
            // Hides the base GetCount only to attach the count routes.
            return base.GetCount(criteria);
        }

        #endregion
    }
}
