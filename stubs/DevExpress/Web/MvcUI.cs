// Stand-in for the entry point of the DevExpress ASP.NET MVC extensions in views
// (DevExpress.Web.Mvc.UI: the HtmlHelper extension DevExpress() and its ExtensionsFactory):
// Html.DevExpress().GridView(settings).Bind(rows).GetHtml() and the editors and upload control
// of DevExpress.Web.Mvc, each rendering plain HTML.
using System;
using System.Web.Mvc;
using global::DevExpress.Web.Mvc;

namespace DevExpress.Web.Mvc.UI
{
    public static class HtmlHelperExtension
    {
        public static ExtensionsFactory DevExpress(this HtmlHelper helper)
        {
            return new ExtensionsFactory(helper);
        }
    }

    public class ExtensionsFactory
    {
        private readonly HtmlHelper _helper;

        public ExtensionsFactory(HtmlHelper helper)
        {
            _helper = helper;
        }

        private ViewContext ViewContext
        {
            get { return _helper == null ? null : _helper.ViewContext; }
        }

        public GridViewExtension GridView(GridViewSettings settings)
        {
            return new GridViewExtension(settings, ViewContext);
        }

        public GridViewExtension GridView(Action<GridViewSettings> method)
        {
            return new GridViewExtension(Configure(method), ViewContext);
        }

        public EditorExtension TextBox(Action<TextBoxSettings> method)
        {
            return new EditorExtension(Configure(method), ViewContext);
        }

        public EditorExtension Memo(Action<MemoSettings> method)
        {
            return new EditorExtension(Configure(method), ViewContext);
        }

        public EditorExtension ComboBox(Action<ComboBoxSettings> method)
        {
            return new EditorExtension(Configure(method), ViewContext);
        }

        public EditorExtension DateEdit(Action<DateEditSettings> method)
        {
            return new EditorExtension(Configure(method), ViewContext);
        }

        public EditorExtension SpinEdit(Action<SpinEditSettings> method)
        {
            return new EditorExtension(Configure(method), ViewContext);
        }

        public EditorExtension CheckBox(Action<CheckBoxSettings> method)
        {
            return new EditorExtension(Configure(method), ViewContext);
        }

        public UploadControlExtension UploadControl(Action<UploadControlSettings> method)
        {
            return new UploadControlExtension(Configure(method), ViewContext);
        }

        private static T Configure<T>(Action<T> method) where T : new()
        {
            T settings = new T();
            if (method != null)
                method(settings);
            return settings;
        }
    }
}
