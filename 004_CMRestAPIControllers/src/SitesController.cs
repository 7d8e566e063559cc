/*
 * Builds the site list for the mobile and vending routes with one hand-built SQL query, and passes
 * single-site lookups and counts to the generic base controller. GetList starts from a site filter
 * taken from SiteFilterManager and adds any caller criteria to it. It left-joins three per-site
 * aggregates (crib count, open PO lines and overdue inventory bins) onto siteprofile. Each row is
 * then mapped into a SiteCard. EscapeSqlParameters doubles quotes in text filter values, because
 * those values are put straight into quoted literals in the WHERE clause.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using System.ComponentModel.DataAnnotations;
using CMRestAPI.Models;
using CMRestBase.Models;
using ValviVik.PrireZa.Data;
using CMUtil;
using ValviVik.PrireZa.BOL.Managers;
using System.Data;
using Csla.WORMapper;
using CMRestBase;
using System.Text;
using Swashbuckle.Swagger.Annotations;
using ValviVik.PrireZa.Util;
using CMRestAPI.Filters;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL;
using CMRestBase.Resources;
#endregion Using Directives

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// site
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize()]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class SitesController : BaseController<SiteCard, SiteProfile>
    {
        #region "Actions"
        /// <summary>
        /// Get list of all Crib Sites
        /// </summary>
        /// <param name="criteria">
        ///     approved fields to filter the sites regarding the specified criterial,
        ///     sites support exact match for the fields name,location, siteid, sitename, etc
        /// </param>
        /// <returns>Return list of Crib Sites</returns>
        /// <exception cref="ArgumentException">Exception with data</exception>
        [Route("mobile/sites")]
        [Route("vending/sites")]
        [HttpGet]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "Return list of records", typeof(List<SiteCard>))]
        public IHttpActionResult GetList(Criteria criteria = null, string siteid = null)
        {

            // The siteid query value is optional. When it is given, it goes through
            // StringUtility.SafeSqlLiteral before SiteFilterManager adds it to the site filter.
            if (!string.IsNullOrEmpty(siteid))
            {
                siteid = StringUtility.SafeSqlLiteral(siteid);
            }
            SQLFilterBuilder sb = SiteFilterManager.GetSQLFilterBuilder(typeof(SiteProfile), siteid, null);
            if (criteria != null)
            {
                // Caller criteria are ANDed onto the site filter, so they can only narrow the set
                // of sites that the site filter allows.
                sb.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            }

            StringBuilder sqlSelect = new StringBuilder();
            sqlSelect.AppendLine("select sp.siteid,sp.sitename, sp.SiteShipTo1,sp.SiteShipTo2,sp.SiteShipTo3,sp.SiteShipTo4,sp.Latitude,sp.Longitude,cc.CribCount,pc.POCount,oc.OverdueCount from siteprofile sp");
            sqlSelect.AppendLine(string.Format(
                @"left outer join(select crib.siteid, count(crib.siteid) as CribCount from crib group by crib.siteid) cc ON sp.siteid = cc.siteid"
                ));

            // The PO-line subquery reuses the PODETAIL filter but aliases the table as pd. The
            // PODETAIL. prefix is rewritten to pd. so that the filter's columns resolve inside the
            // subquery.
            var podeatilSbFilter = SiteFilterManager.GetSQLFilterBuilder(typeof(PODETAIL), null, null)
                                .ToString();
            podeatilSbFilter = podeatilSbFilter.Replace("PODETAIL.", "pd.");
            // The " AND {0}" slot is added only when the PODETAIL filter has text. An empty filter
            // therefore leaves the fixed open-line conditions alone, with no dangling AND.
            sqlSelect.AppendLine(
                string.Format(@"left outer join(select c.siteid, count(pd.id) as POCount FROM podetail pd INNER JOIN CRIB c on pd.crib = c.crib WHERE  ((pd.PONumber IN(SELECT PONUMBER FROM PO WHERE POSTATUSNO = 0 OR POSTATUSNO = 2)) AND (pd.Type IS NULL OR pd.Type IN(0, 1))) AND Received IS NULL AND ToInspectionDate IS NULL AND ITEM IS NOT NULL AND CRIBBIN IS NOT NULL " + (string.IsNullOrEmpty(podeatilSbFilter) ? string.Empty : " AND {0}") + @"group by c.siteid) pc " +
                @"on sp.siteid = pc.SiteID", podeatilSbFilter)
                );
            var iventorySbFilter = SiteFilterManager.GetSQLFilterBuilder(typeof(ItemInventory), null, null)
                                            .ToString();
            iventorySbFilter = iventorySbFilter.Replace("ITEMINVENTORY.", "i.");
            // OverdueCount counts bins whose DATEDUE is on or before today. Today's date is
            // formatted by DatabaseHelper as {0}, and the optional inventory filter (aliased to
            // i.) fills {1}.
            sqlSelect.AppendLine(string.Format(
                @"left outer join(select c.siteid, count(cribbin) as OverdueCount from ItemInventory i inner join crib c on i.crib = c.crib WHERE DATEDUE <= {0} " + 
                (string.IsNullOrEmpty(iventorySbFilter)? string.Empty : " AND  {1}")
                +@"group by c.siteid) oc on sp.siteid = oc.SiteID"
                , DatabaseHelper.GetDateTimeString(DateTime.Today), iventorySbFilter)
                );

            if (sb.Length > 0)
            {
                // The filter is lowercased and its siteprofile. prefix becomes sp. Each {n}
                // placeholder is wrapped in quotes, so string.Format puts the parameters in as
                // quoted literals. For example, "SITEPROFILE.SiteID = {0}" with "A'1" becomes
                // "sp.siteid = 'A''1'". Lowercasing happens before formatting, so parameter values
                // keep their case.
                sqlSelect.AppendLine(string.Format("WHERE " + sb.GetFilterString().ToLower().Replace("siteprofile.", "sp.")
                                                .Replace("{", "'{").Replace("}", "}'"), EscapeSqlParameters(sb.Parameters)));
            }

            // The whole query runs as one statement, and its rows are read through a DataTable.
            EnumerableRowCollection<DataRow> rows = SQLCommand<DataTable, SQLCommandDataTable>.Execute(sqlSelect.ToString()).AsEnumerable();

            var sites = new List<SiteCard>();
            foreach (DataRow row in rows)
            {

                var site = new SiteCard();
                site.siteid = Convert.ToString(row["SiteID"]);               
                site.sitename = Convert.ToString(row["SiteName"]);
                // The four ship-to columns are joined with single spaces. Null columns format as
                // empty text, so a site with only one line still has three trailing spaces.
                site.siteaddress = string.Format("{0} {1} {2} {3}", row["SiteShipTo1"], row["SiteShipTo2"], row["SiteShipTo3"], row["SiteShipTo4"]);
                site.coordinates = string.Format("{0},{1}", row["Latitude"], row["Longitude"]);

                int overdueCount = 0;
                int openPoCount = 0;
                int cribsCount = 0;
                // A site with no cribs, open POs or overdue bins gets NULL from its left join. Its
                // ToString is empty, so TryParse fails and the count stays 0.
                int.TryParse(row["OverDueCount"].ToString(), out overdueCount);
                int.TryParse(row["POCount"].ToString(), out openPoCount);
                int.TryParse(row["CribCount"].ToString(), out cribsCount);
                site.countsdue = overdueCount;
                site.openorders = openPoCount;
                site.cribscount = cribsCount;
                sites.Add(site);
            }

            return Ok(sites);


        }

        /// <summary>
        /// Get site by Id
        /// </summary>
        /// <param name="id">Site Identifier</param>
        /// <returns> Site.</returns>
        /// <exception cref="ArgumentException">Exception with data</exception>
        [Route("mobile/sites/{id}")]
        [Route("vending/sites/{id}")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "Return item object", typeof(SiteCard))]
        [HttpGet]
        public new IHttpActionResult Get(string id)
        {
            // Single-site lookup is left entirely to BaseController<SiteCard, SiteProfile>.Get.
            return base.Get(id);
        }

        /// <summary>
        /// return the number of active sites
        /// </summary>
        /// <param name="criteria">
        ///     approved fields to filter the sites regarding the specified criterial,
        ///     sites support exact match for the fields name,location, siteid, sitename, etc
        /// </param>
        /// <returns>Return the number of authorized Crib sites</returns>
        [Route("mobile/sites/count")]
        [Route("vending/sites/count")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(System.Net.HttpStatusCode.OK, "Get count number based on criteria selection", typeof(int))]
        public new IHttpActionResult GetCount(Criteria criteria = null, string siteid = null)
        {
            // Counting uses the base controller with the same criteria and siteid arguments that
            // GetList accepts.
            return base.GetCount(criteria, siteid);
        }
        #endregion "Actions"

        /// <summary>
        /// Doubles single quotes in text parameters that are placed inside quoted SQL literals
        /// </summary>
        private static object[] EscapeSqlParameters(object[] parameters)
        {
            // A null parameter array is passed back as null rather than as an empty array.
            if (parameters == null)
            {
                return null;
            }

            var escaped = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var text = parameters[i] as string;
                // Only string parameters are changed; numbers and dates pass through as they are.
                // For example, "O'Brien" becomes "O''Brien", which stays one literal once the
                // placeholder is wrapped in quotes.
                escaped[i] = text == null ? parameters[i] : text.Replace("'", "''");
            }
            return escaped;
        }

    }
}
