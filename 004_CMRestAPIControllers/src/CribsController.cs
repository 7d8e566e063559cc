/*
 * Serves crib records for mobile and vending clients. The list action builds one raw SQL query
 * that left-joins each crib to three per-crib counts: bins, open purchase-order lines and overdue
 * inventory. Each count subquery carries the site filter for its own table, and the request's
 * filter is inlined into the text as quoted, escaped literals. The resulting rows become CribCard
 * objects, and each primary crib's name is looked up inside the same result set. UDF configuration
 * and permissions are attached to each card on request. The other actions validate input and
 * delegate to the base controller, or change a crib's type relation to a main crib.
 */
using CMRestAPI.Filters;
using CMRestAPI.Models;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Resources;
using CMRestBase.Results;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Http;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Crib = CMRestAPI.Models.Crib;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Authorization here is applied without an ObjectType, unlike the bins controller.
    /// </summary>
    [RoutePrefix("api/v1")]
    [CmAuthorize]
    [SwaggerOperationFilter(typeof(TokenHeaderParameter))]
    public class CribsController : BaseController<Crib, ValviVik.PrireZa.Data.Crib>
    {
        /// <summary>
        /// Get list of Crib Card objects based on criteria
        /// </summary>
        /// <param name="criteria">create your own criteria in json object to apply it the list. 
        /// Ex: Filter key to search, sort to sort the resultset, and config pagesize and pageindex for paging</param>
        /// <param name="siteid"> User siteid restriction if not provided. </param>
        /// <param name="includeudfinfo">Include UDF Info for cribs</param>
        /// <returns></returns>
        [Route("mobile/cribs")]
        [Route("vending/cribs")]
        [HttpGet]
        [SwaggerResponse(200, "Return list of records", typeof(List<CribCard>))]
        public IHttpActionResult GetList(Criteria criteria = null, string siteid = null, bool includeudfinfo = false, bool permissions = false)
        {
            if (!string.IsNullOrEmpty(siteid))
            {
                // siteid is escaped up front because the filter built from it ends up inlined in
                // raw SQL text.
                siteid = ValviVik.PrireZa.Util.StringUtility.SafeSqlLiteral(siteid);
            }

            // The as-cast tolerates a missing session; the session is used only when permissions
            // are requested.
            CMApiSession session = Request.Properties["CmSession"] as CMApiSession;

            criteria = criteria ?? new Criteria();
            var filterBuilder = SiteFilterManager.GetSQLFilterBuilder(typeof(ValviVik.PrireZa.Data.Crib), SiteId: siteid);
            filterBuilder.AppendWhereSQL("AND", criteria.GetSQLFilterBuilder());
            EnumerableRowCollection<DataRow> dataResult = null;

            StringBuilder query = new StringBuilder();
            query.AppendLine($"select c.Crib,  C.Comments, c.CribArea, c.Crib, c.CribType, c.Name, c.PrimaryCrib, c.SiteID, bc.BinCount, pc.POCount, oc.OverdueCount from Crib c");
            
            string binFilterStr = SiteFilterManager.GetSQLFilterBuilder(typeof(STATION)).ToString();

            // The interpolation leaves {0} in the text only when the STATION site filter is
            // non-empty; an empty filter gives "from station group by crib".
            query.AppendLine(string.Format($"left outer join(select crib, count(cribbin) as BinCount from station { (!string.IsNullOrEmpty(binFilterStr) ? " WHERE {0}" : " ") }group by crib) bc ON c.crib = bc.crib", binFilterStr));


            string podetailFilterStr = SiteFilterManager.GetSQLFilterBuilder(typeof(PODETAIL)).ToString();
            // The PO subquery aliases PODETAIL as pd, so the site filter's column prefixes are
            // rewritten to match.
            podetailFilterStr = podetailFilterStr.Replace("PODETAIL.", "pd.");

            // POCount counts lines on POs with status 0 or 2, of type null, 0 or 1, not yet
            // received or sent to inspection, and having both an item and a bin.
            query.AppendLine(string.Format($"left outer join(select c.crib, count(pd.id) as POCount FROM podetail pd INNER JOIN CRIB c on pd.crib = c.crib WHERE " +
                                            $" ((pd.PONumber IN(SELECT PONUMBER FROM PO WHERE POSTATUSNO = 0 OR POSTATUSNO = 2)) AND (pd.Type IS NULL OR pd.Type IN(0, 1))) " +
                                            $"AND Received IS NULL AND ToInspectionDate IS NULL AND ITEM IS NOT NULL AND CRIBBIN IS NOT NULL { (string.IsNullOrEmpty(podetailFilterStr) ? "" : " AND {0} ")}" +
                                            $"group by c.crib) pc on c.crib = pc.crib", podetailFilterStr));


            string inventoryFilterStr = SiteFilterManager.GetSQLFilterBuilder(typeof(ItemInventory)).ToString();

            // The doubled braces survive interpolation as {0}, which string.Format fills with
            // today's date. Inventory due on or before today counts as overdue, and the site
            // filter lands in {1}.
            query.AppendLine(string.Format($"left outer join(select crib, count(cribbin) as OverdueCount from ItemInventory WHERE DATEDUE <= {{0}} " +
                                    $"{(string.IsNullOrEmpty(inventoryFilterStr) ? "" : "AND {1} ")}" +
                                    $"group by crib) oc on c.crib = oc.crib ", Csla.WORMapper.DatabaseHelper.GetDateTimeString(DateTime.Today), inventoryFilterStr));

            if (filterBuilder.Length > 0)
            {
                var safeParameters = filterBuilder.Parameters.Select(p => p is string ? ValviVik.PrireZa.Util.StringUtility.SafeSqlLiteral((string)p) : p).ToArray();
                // CRIB. prefixes become the c alias, and every placeholder is wrapped in quotes so
                // each escaped parameter becomes a quoted literal. For example, "CRIB.SiteID =
                // {0}" with "A" becomes "c.SiteID = 'A'", and a number 5 becomes '5'.
                query.AppendLine(string.Format("WHERE " + filterBuilder.GetFilterString().Replace("CRIB.", "c.").Replace("{", "'{").Replace("}", "}'"), safeParameters));
            }

            // The rows are enumerated more than once: once by the loop and again by each
            // primary-crib lookup below.
            dataResult = Csla.WORMapper.SQLCommand<DataTable, Csla.WORMapper.SQLCommandDataTable>.Execute(query.ToString()).AsEnumerable();


            List<CribCard> cards = new List<CribCard>();
            foreach (DataRow row in dataResult)
            {
                var newCard = new CribCard();
                newCard.cribmember = Convert.ToInt16(row["Crib"]);

                int overdueCount, poCount, binCount;
                // A crib with no matching rows gets a NULL count from the left join. Its empty
                // string fails TryParse, so the count stays 0.
                int.TryParse(row["OverDueCount"].ToString(), out overdueCount);
                int.TryParse(row["POCount"].ToString(), out poCount);
                int.TryParse(row["BinCount"].ToString(), out binCount);


                newCard.countsdue = overdueCount;
                newCard.openorders = poCount;
                newCard.binscount = binCount;
                newCard.comments = Convert.ToString(row["Comments"]);
                newCard.cribarea = Convert.ToString(row["CribArea"]);
                // A NULL CribType is reported as 0.
                newCard.cribtype = Convert.ToInt16((row["CribType"] != DBNull.Value) ? row["CribType"] : 0);
                newCard.name = Convert.ToString(row["Name"]);

                if (row["PrimaryCrib"] != DBNull.Value)
                {
                    newCard.primarycrib = Convert.ToInt32(row["PrimaryCrib"]);
                }
                if(newCard.primarycrib != null)
                {
                    // A primary crib of 0 is treated as none.
                    if (newCard.primarycrib.Value != 0)
                    {
                        DataRow parentRow;
                        // The CRIB column comes back as decimal under Oracle and as short
                        // otherwise, and Field<T> must name the matching type.
                        if (Csla.WORMapper.DatabaseHelper.GetProvider("Base").IsOracleProvider)
                        {
                            parentRow = dataResult.FirstOrDefault(q => q.Field<decimal>("CRIB") == newCard.primarycrib);
                        }
                        else
                        {
                            parentRow = dataResult.FirstOrDefault(q => q.Field<short>("CRIB") == newCard.primarycrib);
                        }

                        // The parent is looked up only within this result set, so a primary crib
                        // filtered out of the query leaves primarycribname unset.
                        if (parentRow != null)
                        {
                            newCard.primarycribname = Convert.ToString(parentRow["Name"]);
                        }
                    }
                }
                newCard.siteid = Convert.ToString(row["SiteID"]);

                if (includeudfinfo)
                {
                    // UDF configuration is cached globally per crib under "crib-{n}-udfinfos", so
                    // it is computed on the first request for each crib.
                    newCard.udfinfos = InMemoryCache.Global.GetOrSet(
                            string.Format("crib-{0}-udfinfos", newCard.cribmember),
                            () => OptionsController.GetUDFConfiguration(newCard.cribmember)
                        );
                }

                // Permissions are added only when requested and the session has an employee.
                if (permissions && session != null && session.Employee != null)
                {
                    newCard.permissions = LoginInfo.GetPermissionInfo(session.Employee, newCard.cribmember, newCard.siteid);
                }

                cards.Add(newCard);

            }

            return Ok(cards);
        }

        [Route("mobile/cribs/{id}")]
        [Route("vending/cribs/{id}")]
        [SwaggerResponse(200, "Return item object", typeof(Crib))]
        [HttpGet]
        public IHttpActionResult Get(string id)
        {
            Int32 intS;
            // Non-numeric ids are rejected before reaching the base lookup.
            if (Int32.TryParse(id, out intS))
            {
                return base.Get(id);
            }
            return BadRequest(ApiKeywords.parameterMustBeInteger);
        }


        /// <summary>
        /// Get count of list based on criteria
        /// </summary>
        /// <param name="criteria">create your own criteria in json object to apply it the list. 
        /// Ex: Filter key to search, sort to sort the resultset, and config pagesize and pageindex for paging</param>
        /// <param name="siteid"> User siteid restriction if not provided. </param>
        /// <returns></returns>
        [Route("mobile/cribs/count")]
        [Route("vending/cribs/count")]
        [HttpGet]
        [SwaggerOperation("GET")]
        [SwaggerResponse(200, "Get count number based on criteria selection", typeof(int))]
        public IHttpActionResult GetCount(Criteria criteria = null, string siteid = null)
        {
            // Cribs take no crib narrowing, so null is passed for it.
            return base.GetCount(criteria, siteid, null);
        }

        [Route("vending/cribs/settype")]
        [HttpPost]
        [SwaggerResponse(200, "Set Crib Type for machine", typeof(bool))]
        public IHttpActionResult SetCribType(int cribNumber, int machineCribType, int mainCrib )
        {
            var crib = ValviVik.PrireZa.Data.Crib.Get(cribNumber);
            if(crib != null)
            {
                // The type is rewritten only when it differs or the device link is wrong: the main
                // crib needs a null DeviceCrib, and any other crib needs DeviceCrib equal to
                // mainCrib. For example, crib 7 with main 3, DeviceCrib 3 and the same type is
                // left alone but still returns true.
                if(machineCribType != crib.CribType ||
                   !((cribNumber == mainCrib && crib.DeviceCrib == null) || 
                     (cribNumber != mainCrib && mainCrib == crib.DeviceCrib)))
                {
                    ValviVik.PrireZa.Data.Crib.SetCribType(cribNumber, machineCribType, mainCrib);
                }
                return Ok(true);
            }

            // A crib number with no record gets a bad request instead of false.
            return BadRequest(ApiKeywords.unableToSetCribTypeNotFound);
        }
    }
}
