/*
 * Binds a Criteria parameter from the request's query string, and answers 400 when the criteria
 * can't be read or turned into a SQL filter. Read takes two passes. The first collects a JSON
 * "criteria" value and the filter.field pairs, then lays those filters over the JSON's own. The
 * second applies sort, pagesize and pageindex, so these single values override whatever the JSON
 * set. ExecuteBindingAsync calls Read and then builds the SQL filter once, so errors surface
 * before the action runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;
using CMRestBase.Models;
using Newtonsoft.Json;

namespace CMRestAPI.Providers
{
    /// <summary>
    /// Binds an action's Criteria parameter from the query string, so that a list or count
    /// request always has one (empty when nothing is asked): "criteria" as JSON
    /// ({"filter":{"field":"value"},"sort":"...","pagesize":n,"pageindex":n}), or the single
    /// values sort, pagesize, pageindex and filter[field]=value.
    /// </summary>
    public class CriteriaParameterBinding : HttpParameterBinding
    {
        public CriteriaParameterBinding(HttpParameterDescriptor descriptor)
            : base(descriptor)
        {
        }

        public static Criteria Read(HttpRequestMessage request)
        {
            Criteria criteria = null;
            // Keys are compared ignoring case, so filter.Name and filter.name in one query
            // collapse into a single entry, and the last one wins.
            Dictionary<string, string> filters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (KeyValuePair<string, string> q in request.GetQueryNameValuePairs())
            {
                string key = q.Key ?? string.Empty;
                // A blank criteria value is skipped, and when criteria appears more than once the
                // last non-blank one wins.
                if (key.Equals("criteria", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(q.Value))
                {
                    criteria = JsonConvert.DeserializeObject<Criteria>(q.Value);
                }
                else if (key.StartsWith("filter.", StringComparison.OrdinalIgnoreCase))
                {
                    // Web API hands filter[field] over as filter.field.
                    filters[key.Substring(7)] = q.Value;
                }
            }
            // With no criteria value at all, an empty Criteria is built here, so Read never
            // returns null.
            criteria = criteria ?? new Criteria();
            if (criteria.filter == null)
            {
                criteria.filter = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            // Query filters replace same-named JSON filters; filter.ItemNumber=X becomes key
            // ItemNumber, because Substring(7) drops "filter.".
            foreach (KeyValuePair<string, string> f in filters)
            {
                criteria.filter[f.Key] = f.Value;
            }
            // This pass runs after the JSON is read, so criteria={"pagesize":10}&pagesize=50 gives
            // 50 whatever the order in the query.
            foreach (KeyValuePair<string, string> q in request.GetQueryNameValuePairs())
            {
                int n;
                switch ((q.Key ?? string.Empty).ToLowerInvariant())
                {
                    case "sort":
                        criteria.sort = q.Value;
                        break;
                    case "pagesize":
                        // A non-numeric value leaves the JSON's or the default page size untouched
                        // instead of failing.
                        if (int.TryParse(q.Value, out n)) criteria.pagesize = n;
                        break;
                    case "pageindex":
                        if (int.TryParse(q.Value, out n)) criteria.pageindex = n;
                        break;
                }
            }
            return criteria;
        }

        /// <summary>Binds the criteria; a malformed one (bad JSON, a field or sort that is no column name) answers 400.</summary>
        public override Task ExecuteBindingAsync(ModelMetadataProvider metadataProvider, HttpActionContext actionContext, CancellationToken cancellationToken)
        {
            Criteria criteria;
            try
            {
                criteria = Read(actionContext.Request);
                // The result is discarded; the call only makes a bad field or sort throw here,
                // where it can become a 400.
                criteria.GetSQLFilterBuilder();
            }
            catch (Exception e) when (e is ArgumentException || e is JsonException)
            {
                throw new HttpResponseException(actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, e.Message));
            }
            SetValue(actionContext, criteria);
            // Binding finishes synchronously, so an already-completed task is returned.
            TaskCompletionSource<object> done = new TaskCompletionSource<object>();
            done.SetResult(null);
            return done.Task;
        }
    }
}
