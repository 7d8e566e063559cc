using System.Net.Http.Formatting;
using System.Web.Http;
using CMRestAPI.Providers;
using CMRestBase.Models;

namespace CMRestAPI
{
    /// <summary>
    /// Web API set-up: the controllers' attribute routes under api/v1, a default route under api/,
    /// JSON as the only formatter.
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.MapHttpAttributeRoutes();

            // A list or count action's Criteria comes from the query string (never null).
            config.ParameterBindingRules.Insert(0, typeof(Criteria), d => new CriteriaParameterBinding(d));

            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional });

            config.Formatters.Clear();
            config.Formatters.Add(new JsonMediaTypeFormatter());

            // Filters: the controllers name theirs as attributes (CmAuthorize,
            // SolvelinAuthorization, CMLockAuthorization in CMRestAPI.Filters); a filter that has
            // to run for every action is added here with config.Filters.Add(...).
        }
    }
}
