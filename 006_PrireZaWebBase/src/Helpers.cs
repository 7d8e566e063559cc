/*
 * Resolves a controller instance by name through the application's registered MVC controller
 * factory, using the request context of the view that is rendering.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Csla.WORMapper.Util;
using Csla.Core.FieldManager;
using Csla.Validation;
using Csla.Security;

namespace PrireZa.Web.Base
{
    /// <summary>
    /// Helpers for Web UI Common Actions
    /// </summary>
    internal static class Helpers
    {
        public static ControllerBase GetControllerByName(this HtmlHelper htmlHelper, string controllerName)
        {
            // instantiate the controller
            IControllerFactory factory = ControllerBuilder.Current.GetControllerFactory();
            // The factory receives the current view's request context, so the controller is built
            // for the same HTTP request.
            IController controller = factory.CreateController(htmlHelper.ViewContext.RequestContext, controllerName);
            if (controller == null)
            {
                throw new InvalidOperationException(
                    String.Format(
                         System.Globalization.CultureInfo.CurrentCulture,
                        "The IControllerFactory '{0}' did not return a controller for the name '{1}'.",
                        factory.GetType(), controllerName));
            }
            // The cast throws InvalidCastException if the factory returns an IController that does
            // not derive from ControllerBase.
            return (ControllerBase)controller;
        }
    }
}
