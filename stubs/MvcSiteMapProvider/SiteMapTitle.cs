// Stand-in for MvcSiteMapProvider's title of the current site map node: the
// [SiteMapTitle("Title")] filter of 009 AdvantageWeb's actions (CribBinController.Properties,
// EmployeeController.Properties, UserController.Properties, HomeController.Index) takes the
// title of the page's node from the view data the action set (ViewData["Title"] =
// "CribBin : ..."), and a view reads it back with Html.SiteMapTitle(). Written from those
// callers.
using System.Web.Mvc;

namespace MvcSiteMapProvider
{
    /// <summary>
    /// The title of the current request's site map node, as SiteMapTitleAttribute set it.
    /// </summary>
    public static class SiteMapTitleHelper
    {
        /// <summary>
        /// The view data key under which the current node's title is kept.
        /// </summary>
        public const string ViewDataKey = "SiteMapTitle";

        public static void SetTitle(ViewDataDictionary viewData, string title)
        {
            viewData[ViewDataKey] = title;
        }

        public static string GetTitle(ViewDataDictionary viewData)
        {
            return viewData[ViewDataKey] as string;
        }

        /// <summary>
        /// In a view: the current node's title, or null when the action set none.
        /// </summary>
        public static string SiteMapTitle(this HtmlHelper html)
        {
            return GetTitle(html.ViewData);
        }
    }
}

namespace MvcSiteMapProvider.Filters
{
    /// <summary>
    /// After the action, makes the value that the action put into its view data under
    /// PropertyName (or its model's property of that name) the title of the current site map
    /// node. When there is no such value the title is left as it was.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Method, AllowMultiple = false)]
    public class SiteMapTitleAttribute : ActionFilterAttribute
    {
        public SiteMapTitleAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            ViewResultBase viewResult = filterContext.Result as ViewResultBase;
            ViewDataDictionary viewData = viewResult != null ? viewResult.ViewData : filterContext.Controller.ViewData;
            if (viewData == null || string.IsNullOrEmpty(PropertyName))
                return;
            object value = viewData.Eval(PropertyName);
            if (value != null)
                SiteMapTitleHelper.SetTitle(viewData, value.ToString());
        }
    }
}
