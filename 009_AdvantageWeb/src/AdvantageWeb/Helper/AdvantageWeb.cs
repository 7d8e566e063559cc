namespace AdvantageWeb.Helper
{
    #region #WebMVCHelpers
    using System;
    using System.Collections;
    using System.Dynamic;
    using System.Web;
    using System.Web.Mvc;
    using DevExpress.Web.ASPxClasses;
    using System.Globalization;
    using System.Web.Compilation;
    using DevExpress.Web.ASPxClasses.Internal;

    public static class AdvantageWeb
    {
        // gets the query string client state for the initial request 
        #region #ClientStateSample
        public static IDictionary GetQuery() {

            // Request.Params merges query string, form, cookies and server variables, so "q" may
            // come from any of them.
            foreach (string key in HttpContext.Current.Request.Params.Keys)
            {
                // Returns the parsed "q" value as a dictionary, or null when the request has no
                // "q".
                if (key == "q")
                    return new JsonReader().Read<IDictionary>(HttpContext.Current.Request.Params["q"]);
            }
            return null;
        }
        #endregion
        
        // resource locallization helpers

        #region #ResourceLozalization
        /// <summary>
        /// Gets a localized resource for an HTML helper
        /// </summary>
        /// <param name="expression" type="String">
        ///  The local resource definition (ie. resx resource name)
        /// </param>
        /// <param name="args" type="Object[]">
        ///  Objects to be formatted into the resource
        /// </param>
        /// <returns>string</returns>
        public static string Resource(this HtmlHelper htmlhelper, string expression, params object[] args) {

            // Null for views that are not WebFormView, for example Razor views, which then leaves
            // no path for local resources.
            string virtualPath = GetVirtualPath(htmlhelper);
            return GetResourceString(htmlhelper.ViewContext.HttpContext,expression,virtualPath, args);
            
        }

        /// <summary>
        /// Gets a localized resource for a server-side Controller.
        /// </summary>
        /// <param name="expression" type="String">
        ///  The local resource definition (ie. resx resource name)
        /// </param>
        /// <param name="args" type="Object[]">
        ///  Objects to be formatted into the resource
        /// </param>
        /// <returns>string</returns>
        public static string Resource(this Controller controller, string expression, params object[] args) {
           // Controllers have no view path, so local resources are looked up against the
           // application root.
           return GetResourceString(controller.HttpContext,expression,"~/", args);
        }

        private static string GetResourceString(HttpContextBase httpContext, string expression,string virtualPath, object[] args) {
            var cntx = new ExpressionBuilderContext(virtualPath);
            var builder = new ResourceExpressionBuilder();
            // An expression like "Strings, Title" gives ClassKey "Strings" and a global lookup; a
            // bare "Title" has no ClassKey and is read from the page's local resources.
            var res = builder.ParseExpression(expression, typeof(string), cntx) as ResourceExpressionFields;
            if (!string.IsNullOrEmpty(res.ClassKey))
                return string.Format(httpContext.GetGlobalResourceObject(res.ClassKey,res.ResourceKey, CultureInfo.CurrentUICulture) as string, args);
            return string.Format(httpContext.GetLocalResourceObject(virtualPath,res.ResourceKey, CultureInfo.CurrentUICulture) as string, args);
        }

        private static string GetVirtualPath(HtmlHelper htmlhelper) {
            var webformview = htmlhelper.ViewContext.View as WebFormView;
            if (webformview != null)
                return webformview.ViewPath;
            return null;
        }
        #endregion

        #region #ResourceHandler
        /// <summary>
        /// Falls back to the key itself when the global "Strings" resource has no entry, so a
        /// missing translation shows the key instead of failing; null or empty names are returned
        /// unchanged.
        /// </summary>
        public static String GetMyCustomResource(this HttpContextBase context, String resourceName)
        {
            if (!String.IsNullOrEmpty(resourceName))
            {
                return context.GetGlobalResourceObject("Strings", resourceName) != null ? (String)context.GetGlobalResourceObject("Strings", resourceName) : resourceName;
                
            }
            return resourceName;
        }
        #endregion
    }
    #endregion #WebMVCHelpers
}
