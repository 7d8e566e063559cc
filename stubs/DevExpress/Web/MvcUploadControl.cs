// Stand-in for the upload control of the DevExpress ASP.NET MVC extensions (DevExpress.Web.Mvc
// UploadControlSettings, UploadControlExtension with GetUploadedFiles, MVCxUploadControl):
// PrireZa.Web.Base's PropertyBasePageController.LinkedFileUpload takes the posted files with
// UploadControlExtension.GetUploadedFiles(name, validation settings, handler), and
// UploadControlHelper's handlers resolve URLs through the sender. Written from those callers.
// The control renders as a plain multipart form with one file field named after the control,
// posted to the action of CallbackRouteValues.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.UI;
using DevExpress.Web.ASPxUploadControl;
using ValidationSettings = DevExpress.Web.ASPxUploadControl.ValidationSettings;

namespace DevExpress.Web.Mvc
{
    /// <summary>
    /// The upload control of a request: the sender of the upload-complete handlers, which
    /// resolve application URLs ("~/...") through it.
    /// </summary>
    public class MVCxUploadControl : IUrlResolutionService
    {
        public MVCxUploadControl(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string ResolveClientUrl(string relativeUrl)
        {
            if (!string.IsNullOrEmpty(relativeUrl) && relativeUrl.StartsWith("~", StringComparison.Ordinal) && HttpContext.Current != null)
                return VirtualPathUtility.ToAbsolute(relativeUrl);
            return relativeUrl;
        }
    }

    public class UploadControlSettings
    {
        public UploadControlSettings()
        {
            ValidationSettings = new ValidationSettings();
            ShowUploadButton = true;
        }

        public string Name { get; set; }

        /// <summary>
        /// Route values (controller, action, ...) of the action that takes the upload.
        /// </summary>
        public object CallbackRouteValues { get; set; }

        public ValidationSettings ValidationSettings { get; private set; }

        public bool ShowUploadButton { get; set; }
    }

    public class UploadControlExtension : ExtensionBase
    {
        private readonly UploadControlSettings _settings;

        public UploadControlExtension(UploadControlSettings settings, ViewContext viewContext)
            : base(viewContext)
        {
            _settings = settings;
        }

        protected override string RenderHtml()
        {
            string action = string.Empty;
            if (_settings.CallbackRouteValues != null && ViewContext != null)
            {
                UrlHelper url = new UrlHelper(ViewContext.RequestContext);
                action = url.RouteUrl(new RouteValueDictionary(_settings.CallbackRouteValues));
            }
            string name = HttpUtility.HtmlAttributeEncode(_settings.Name ?? string.Empty);
            string accept = _settings.ValidationSettings.AllowedFileExtensions == null ? string.Empty
                : HttpUtility.HtmlAttributeEncode(string.Join(",", _settings.ValidationSettings.AllowedFileExtensions));
            return "<form id=\"" + name + "_Form\" method=\"post\" enctype=\"multipart/form-data\" action=\"" + HttpUtility.HtmlAttributeEncode(action) + "\">"
                + "<input type=\"file\" id=\"" + name + "\" name=\"" + name + "\"" + (accept.Length > 0 ? " accept=\"" + accept + "\"" : string.Empty) + " />"
                + (_settings.ShowUploadButton ? "<input type=\"submit\" value=\"Upload\" />" : string.Empty)
                + "</form>";
        }

        public static UploadedFile[] GetUploadedFiles(string name)
        {
            return GetUploadedFiles(name, null, null);
        }

        public static UploadedFile[] GetUploadedFiles(string name, ValidationSettings validationSettings)
        {
            return GetUploadedFiles(name, validationSettings, null);
        }

        /// <summary>
        /// The files posted to the control <paramref name="name"/> (the file fields named so, or
        /// beginning with it and '_' or '$'), each checked against the validation settings and
        /// handed to <paramref name="fileUploadComplete"/> with the control as sender.
        /// </summary>
        public static UploadedFile[] GetUploadedFiles(string name, ValidationSettings validationSettings, EventHandler<FileUploadCompleteEventArgs> fileUploadComplete)
        {
            List<UploadedFile> files = new List<UploadedFile>();
            HttpContext context = HttpContext.Current;
            if (context == null)
                return files.ToArray();
            HttpFileCollection posted = context.Request.Files;
            string[] keys = posted.AllKeys;
            MVCxUploadControl sender = new MVCxUploadControl(name);
            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i] ?? string.Empty;
                if (!(key == name || key.StartsWith(name + "_", StringComparison.Ordinal) || key.StartsWith(name + "$", StringComparison.Ordinal)))
                    continue;
                HttpPostedFile postedFile = posted[i];
                if (postedFile == null || (postedFile.ContentLength == 0 && string.IsNullOrEmpty(postedFile.FileName)))
                    continue;
                UploadedFile file = new UploadedFile(postedFile);
                file.Validate(validationSettings);
                files.Add(file);
                if (fileUploadComplete != null)
                    fileUploadComplete(sender, new FileUploadCompleteEventArgs(file));
            }
            return files.ToArray();
        }
    }
}
