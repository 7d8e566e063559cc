/*
 * Provides a base MVC controller that turns unhandled action exceptions into an error response
 * suited to the kind of request, and accepts script errors posted back from the browser. Both
 * paths feed LogDetail, which builds one text report of the request, session and browser and
 * passes it to WxException.LogException. The class also exposes user and site identifiers read
 * from ContextHelper and a permission check scoped to the current crib number. It supplies
 * DevExpress validation settings as well: two are cached in static fields shared by every request,
 * and one is built fresh on each call from a CSLA broken-rules collection.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using DevExpress.Web.ASPxEditors;
using ValviVik.PrireZa.Data.Security;
using Csla.WORMapper.Util;
using Csla.Validation;
using System.Diagnostics;
using System.Web.Routing;
using System.Web.Mvc;
using ValviVik.PrireZa.BOL;
using Csla;

using PrireZa.Web.Base.Security;

namespace PrireZa.Web.Base.UI.Controllers
{
    [HandleError]
    public class BaseController : Controller
    {
        #region Constants
        public const string SESSION_KEY = "_lastObject";
        #endregion

        /// <summary>
        /// Server variable names whose values LogDetail leaves out of the report, compared
        /// case-insensitively; ALL_HTTP and ALL_RAW are listed because they repeat every header,
        /// cookies and authorization included.
        /// </summary>
        private static readonly string[] SensitiveServerVariables = { "HTTP_COOKIE", "HTTP_AUTHORIZATION", "AUTH_PASSWORD", "ALL_HTTP", "ALL_RAW" };

        private string _action = String.Empty;

        #region Exception Handeling

        /// <summary>
        /// Handles all unhandled exceptions and redirects to the Error view
        /// </summary>
        protected override void OnException(ExceptionContext filterContext)
        {
            //Log Error before redirection
            WxException.LogException(filterContext.Exception);

            //Get the inner most exception for user display
            Exception innerMostEx = ExceptionHelper.GetInnermostException(filterContext.Exception);


            //Add Exception to the TempData
            filterContext.Controller.TempData["Exception"] = innerMostEx;
            // The message stored for display comes from the innermost exception, but the stack
            // trace comes from the outer exception, so it records where that outer exception was
            // thrown.
            filterContext.Controller.TempData["ExceptionMessage"] = innerMostEx.Message;
            filterContext.Controller.TempData["StackTrace"] = filterContext.Exception.StackTrace;

            //Mark Exception as Handled
            filterContext.ExceptionHandled = true;

            //if ParentActionViewContext is there in routedata then its in subaction and partial view should be rendered
            if (filterContext.RouteData.DataTokens["ParentActionViewContext"] != null && filterContext.RouteData.DataTokens["ParentActionViewContext"] is ViewContext)
            {
                // A child action rendered from a parent view only gets the _Error partial, so the
                // error markup lands inside the parent page instead of replacing the whole page.
                PartialView("_Error").ExecuteResult(this.ControllerContext);
            }
            else if (filterContext.RequestContext.HttpContext.Request.IsAjaxRequest())
            //Check if it is an AJAX based requests, then avoid loading via error.aspx as it returns complete html
            {
                // AJAX callers receive only the innermost message as plain text, and no view is
                // executed.
                var response = filterContext.RequestContext.HttpContext.Response;
                response.Write(innerMostEx.Message);
                response.ContentType = "text/plain";
            }
            else if (filterContext.RequestContext.HttpContext.Request.Form["DXCallbackName"] == null) //redirect to Error View
            {
                // A request without a DXCallbackName form field is treated as a full-page request
                // and gets the Error view.
                View("Error").ExecuteResult(this.ControllerContext);
            }
            else
            {
                //Reset Handled Exception for Grid, Tab etc. No need to redirect to error page
                filterContext.ExceptionHandled = false;
            }

            //Log Error
            if (filterContext.ExceptionHandled)
            {
                // DevExpress callbacks, where the DXCallbackName form field is present, leave
                // ExceptionHandled false, so MVC rethrows the exception and this detailed report
                // is skipped; the LogException call at the top has already recorded it. The
                // exception Source is passed in the url slot, so the report's View line shows that
                // source.
                LogDetail(innerMostEx.Message, innerMostEx.Source, string.Empty);

            }
        }

        /// <summary>
        /// Handles error for JS - write into log file
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public System.Web.Mvc.EmptyResult JSErrorHandler()
        {
            // Request[...] looks each name up across the query string, form, cookies and server
            // variables, and the value is then URL-decoded.
            string errorMessage = Uri.UnescapeDataString(Request["msg"]);
            string url = Uri.UnescapeDataString(Request["url"]);
            string lineNo = Uri.UnescapeDataString(Request["line"]);

            System.Diagnostics.Debug.WriteLine("Logging Error - {0} - {1}", DateTime.Now, errorMessage);


            //Log Error
            if (!string.IsNullOrEmpty(Request["msg"]) && !string.IsNullOrEmpty(Request["url"]) && !string.IsNullOrEmpty(Request["line"]))
            {
                // The report is written only when all three raw values are non-empty; otherwise
                // the call leaves just the debug line.
                LogDetail(errorMessage, url, lineNo);
            }

            // MVC turns a null action result into an empty result, so the browser gets an empty
            // response.
            return null;
        }

        /// <summary>
        /// Log Error with all details and session info
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="url"></param>
        /// <param name="line"></param>
        private void LogDetail(string msg, string url, string line)
        {
            // The whole report is built inside try, so a failure while reading request, session or
            // browser data is logged on its own and does not escape from an error handler.
            try
            {
                StringBuilder errDetail = new StringBuilder();
                errDetail.AppendLine(String.Format("Date: {0}", DateTime.Now));
                // URL is the HTTP referer, meaning the page that issued the request, while View
                // holds the caller's url argument, which is either a script URL or an exception
                // source.
                errDetail.AppendLine(String.Format("URL: {0}", Request.ServerVariables["HTTP_REFERER"]));
                errDetail.AppendLine(String.Format("View: {0}", url));
                errDetail.AppendLine(String.Format("Error Message: {0}", msg));
                errDetail.AppendLine(String.Format("Line:{0}", (line)));
                errDetail.AppendLine(String.Format("Current Employee:{0}", ValviVik.PrireZa.BOL.WxUser.SecurityManager.Global.CurrentEmployee));


                int i = 0;
                errDetail.AppendLine("== Server Variables:");
                // Empty values and keys listed in SensitiveServerVariables are skipped; for
                // example, HTTP_COOKIE never appears, while a non-empty HTTP_USER_AGENT does.
                for (i = 0; i <= Request.ServerVariables.Count - 1; i++)
                {
                    if (!string.IsNullOrEmpty(Request.ServerVariables[i]) && !SensitiveServerVariables.Contains(Request.ServerVariables.Keys[i], StringComparer.OrdinalIgnoreCase))
                        errDetail.AppendLine(String.Format("{0}: {1}", Request.ServerVariables.Keys[i], Request.ServerVariables[i]));
                }


                errDetail.AppendLine("== Session Variables:");
                if (Session != null)
                {
                    // Show all session value.
                    if (Session.Count > 0)
                    {
                        // Each session value is written through ToString, and a null value is
                        // written as an empty string.
                        foreach (string key in Session.Keys)
                        {
                            // Can't use TempData with SqlTempDataProvider instead use Session
                            errDetail.AppendLine(String.Format("{0}: {1}", key, Session[key] == null ? "" : Session[key].ToString()));
                        }
                    }
                    else
                    {
                        errDetail.AppendLine("No Session values: 0");
                    }
                }
                else
                {
                    // This branch is for missing session state, as opposed to the empty-session
                    // case above that prints a count of 0.
                    errDetail.AppendLine(" No Session values: nothing>");
                }

                //Browsers
                HttpBrowserCapabilitiesBase b = Request.Browser;
                errDetail.AppendLine("== Browser Detail:");
                errDetail.AppendLine("Type = " + b.Type);
                errDetail.AppendLine("Name = " + b.Browser);
                errDetail.AppendLine("Version = " + b.Version);
                errDetail.AppendLine("Major Version = " + b.MajorVersion);
                errDetail.AppendLine("Minor Version = " + b.MinorVersion);
                errDetail.AppendLine("Javascript Version = " + b.JScriptVersion);
                errDetail.AppendLine("Platform = " + b.Platform);
                errDetail.AppendLine("Is Beta = " + b.Beta);
                errDetail.AppendLine("Is Crawler = " + b.Crawler);
                errDetail.AppendLine("Is AOL = " + b.AOL);
                errDetail.AppendLine("Is Win16 = " + b.Win16);
                errDetail.AppendLine("Is Win32 = " + b.Win32);
                errDetail.AppendLine("Is Mobile = " + b.IsMobileDevice);
                errDetail.AppendLine("Supports Frames = " + b.Frames);
                errDetail.AppendLine("Supports Tables = " + b.Tables);
                errDetail.AppendLine("Supports Cookies = " + b.Cookies);
                errDetail.AppendLine("Supports VB Script = " + b.VBScript);
                errDetail.AppendLine("Supports Java Applets = " + b.JavaApplets);
                errDetail.AppendLine("Supports ActiveX Controls = " + b.ActiveXControls);
                errDetail.AppendLine("CDF = " + b.CDF);

                // The finished report goes to the debugger output and to WxException.LogException
                // as a single string.
                System.Diagnostics.Debug.WriteLine(errDetail.ToString());
                WxException.LogException(errDetail.ToString());

            }
            catch (Exception ex)//Don't stop if logging fails
            {
                WxException.LogException(ex);
            }
        }

        /// <summary>
        /// These View overrides, like Execute and OnActionExecuting below, only forward to the base
        /// implementation, so the standard MVC behavior applies.
        /// </summary>
        protected override ViewResult View(IView view, object model)
        {
            return base.View(view, model);
        }

        protected override ViewResult View(string viewName, string masterName, object model)
        {
            return base.View(viewName, masterName, model);
        }

        #endregion

        protected override void Execute(RequestContext requestContext)
        {
            base.Execute(requestContext);
        }

        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {

            base.OnActionExecuting(filterContext);
        }

        /// <summary>
        /// Returns null unless a derived controller overrides it; nothing in this class reads it.
        /// </summary>
        protected virtual Type ObjectType
        {
            get { return null; }
        }
        public string Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;

            }
        }

        #region Properties

        /// <summary>
        /// Get LoggedIn UserID
        /// </summary>
        public string UserID
        {
            get
            {
                return ContextHelper.UserID;
            }
        }

        /// <summary>
        /// Get SiteID
        /// </summary>
        public string SiteID
        {
            get
            {
                return ContextHelper.SiteID;
            }
            set
            {
                ContextHelper.SiteID = value;
            }
        }

        /// <summary>
        /// Get Default SiteID
        /// </summary>
        public string UserDefaultSiteID
        {
            get
            {
                // Reads ContextHelper.SiteID, the same value that the SiteID property returns.
                return ContextHelper.SiteID;
            }
        }

        #endregion

        /// <summary>
        /// Generic method to check the view/edit permission based on the type
        /// </summary>
        /// <param name="type"></param>
        protected virtual bool HasViewOrEditPermission(Type type)
        {

            // Permission is checked against the current crib number; either View or Edit
            // permission is enough, and Edit is queried only when the View check fails.
            int cribNo = GetDefaultCrib();

            return SecurityMgrProxy.HasObjectPermission(type, Csla.WORMapper.Util.PermissionType.View, cribNo)
                || SecurityMgrProxy.HasObjectPermission(type, Csla.WORMapper.Util.PermissionType.Edit, cribNo);
        }




        /// <summary>
        /// Both fields are built lazily on first access and then shared by all requests, so any
        /// change a caller makes to a returned object affects every later caller.
        /// </summary>
        static ValidationSettings currencyValidationSettings;
        static ValidationSettings modelValidationSettings;
        public static ValidationSettings CurrencyValidationSettings
        {
            get
            {
                if (currencyValidationSettings == null)
                {

                    currencyValidationSettings = ValidationSettings.CreateValidationSettings();
                    currencyValidationSettings.Display = Display.Dynamic;
                    currencyValidationSettings.ErrorDisplayMode = ErrorDisplayMode.ImageWithTooltip;
                    // Allows an optional leading minus, digits, an optional dot and at least one
                    // trailing digit; for example, "-12.5" and ".5" pass, while "12." and "1,000"
                    // fail.
                    currencyValidationSettings.RegularExpression.ValidationExpression = @"^-{0,1}\d*\.{0,1}\d+$";
                    currencyValidationSettings.RegularExpression.ErrorText = "Invalid Value";
                    currencyValidationSettings.ErrorTextPosition = DevExpress.Web.ASPxClasses.ErrorTextPosition.Right;
                }

                return currencyValidationSettings;

            }
        }

        public static ValidationSettings ModelValidationSettings
        {
            get
            {
                if (modelValidationSettings == null)
                {
                    modelValidationSettings = ValidationSettings.CreateValidationSettings();
                    modelValidationSettings.Display = Display.Dynamic;
                    modelValidationSettings.ErrorDisplayMode = ErrorDisplayMode.ImageWithTooltip;
                    modelValidationSettings.ErrorTextPosition = DevExpress.Web.ASPxClasses.ErrorTextPosition.Right;
                }
                return modelValidationSettings;
            }
        }


        /// <summary>
        /// Builds a separate settings object each time, with error text and icon taken from the
        /// broken rules whose Property equals PropertyName.
        /// </summary>
        public static ValidationSettings ModelValidationSettingsNew(string PropertyName, BrokenRulesCollection brokenRulesCollection)
        {
            // Each call builds its own settings. The shared static field that
            // ModelValidationSettings returns is left untouched.
            ValidationSettings modelValidationSettings = ValidationSettings.CreateValidationSettings();
            modelValidationSettings.Display = Display.Dynamic;
            modelValidationSettings.ErrorDisplayMode = ErrorDisplayMode.ImageWithTooltip;
            modelValidationSettings.ErrorTextPosition = DevExpress.Web.ASPxClasses.ErrorTextPosition.Right;

            // The scan runs only when there is at least one broken rule.
            if (brokenRulesCollection.Count > 0)
            {
                // Each matching rule overwrites the text and image, so the last match wins: a
                // Warning followed by an Error for the same property ends with the Error's
                // description and critical.png. Severities other than Warning and Error get
                // info.png.
                foreach (BrokenRule br in brokenRulesCollection)
                {

                    if (br.Property == PropertyName)
                    {
                        if (br.Severity == RuleSeverity.Warning)
                        {
                            modelValidationSettings.ErrorText = br.Description;
                            modelValidationSettings.ErrorImage.Url = "~/App_Themes/WebCompanion/Images/warning.png";
                        }
                        else if (br.Severity == RuleSeverity.Error)
                        {
                            modelValidationSettings.ErrorText = br.Description;
                            modelValidationSettings.ErrorImage.Url = "~/App_Themes/WebCompanion/Images/critical.png";
                        }
                        else
                        {
                            modelValidationSettings.ErrorText = br.Description;
                            modelValidationSettings.ErrorImage.Url = "~/App_Themes/WebCompanion/Images/info.png";
                        }

                    }
                }
            }
            // When no rule matches, ErrorText is never set and ErrorImage keeps its default.
            return modelValidationSettings;
        }


        protected int GetDefaultCrib()
        {
            // This crib number scopes the permission checks in HasViewOrEditPermission.
            return Crib.CurrentCribNo;
        }



    }
}
