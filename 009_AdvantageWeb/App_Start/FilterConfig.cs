using System.Web.Mvc;

namespace AdvantageWeb
{
    /// <summary>
    /// Filters that run for every action.
    /// </summary>
    public static class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
