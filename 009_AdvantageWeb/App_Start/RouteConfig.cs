using System.Web.Mvc;
using System.Web.Routing;

namespace AdvantageWeb
{
    /// <summary>
    /// The site's routes: {controller}/{action}/{id}, Home/Index by default.
    /// </summary>
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
