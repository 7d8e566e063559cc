using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Resources;
using Csla.WORMapper;
using Newtonsoft.Json;
using Swashbuckle.Swagger.Annotations;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Suppliers
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize(ObjectType = typeof(VENDOR))]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class SuppliersController:BaseController
    {
        
        /// <summary>
        /// Returns Vendor/Supplier Information
        /// </summary>
        /// <param name="criteria">
        /// approved fields to filter the suppliers regarding the specified criterial,
        /// suppliers support exact match for the field vendorid
        /// </param>
        /// <returns>Return list of suppliers</returns>
        [Route("mobile/suppliers")]
        [Route("vending/suppliers")]
        [HttpGet]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "Return list of suppliers", typeof(List<AltVendor>))]
        public IHttpActionResult GetSuppliers(Criteria criteria = null)
        {

            // Sorting, page size and page index come straight from criteria. The filter parameters
            // are passed to the list factory apart from the filter text.
            var sqlFilter = criteria.GetSQLFilterBuilder();

            var suppliers = ObjectListFactory.GetReadOnlyList(typeof(VENDOR), sqlFilter.GetFilterString(), criteria.sort,
                                criteria.pagesize,
                                criteria.pageindex,
                                sqlFilter.Parameters);

            // Converts the VENDOR rows into Supplier objects for the response.
            return Ok(BaseController<Supplier, VENDOR>.ConvertList(suppliers));
        }


        /// <summary>
        /// Returns AltVendor available to a specific item information
        /// </summary>
        /// <param name="criteria">
        /// approved fields to filter the suppliers regarding the specified criterial,
        /// suppliers support exact match for the field vendorid
        /// </param>
        /// <returns>Return list of suppliers</returns>
        [Route("mobile/items/{item}/suppliers")]
        [Route("vending/items/{item}/suppliers")]
        [HttpGet]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "Return list of records", typeof(List<AltVendor>))]
        public IHttpActionResult GetItemSuppliers(string item, Criteria criteria = null, string cribbin = null)
        {
            // With no sort given, results are ordered by RecNumber so paging stays stable.
            if(string.IsNullOrEmpty(criteria.sort))
            {
                criteria.sort = "RecNumber";
            }

            // Rows without an item number are never returned.
            var sqlFilter = new SQLFilterBuilder("ITEMNUMBER IS NOT NULL");

            // The route's item wins. The cribbin is looked up only when the item is empty. If no
            // station matches, the item becomes an empty string and the item-number condition is
            // still applied with that value.
            if (string.IsNullOrEmpty(item) && !string.IsNullOrEmpty(cribbin))
            {
                var objstation = STATION.GetFirst("CribBin={0}", "CribBin",cribbin);
                item = (objstation==null) ? string.Empty: objstation.Item;
            }
            
            sqlFilter.AppendFormat(" AND ITEMNUMBER = {0}", item);

            sqlFilter.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());

            // One Supplier is produced per AltVendor row. A vendor linked through several rows
            // appears several times. The projection is lazy and runs when the response is
            // serialized.
            var altVendors = ObjectListFactory.GetReadOnlyList(typeof(AltVendor), sqlFilter.GetFilterString(), criteria.sort,
                                criteria.pagesize,
                                criteria.pageindex,
                                sqlFilter.Parameters)
                                .Cast<AltVendor>().Select(q => new Supplier().ConvertFrom(q.GetVendor()));
            
            return Ok(altVendors);
        }
    }
}
