// Stand-in for the editors of the DevExpress ASP.NET MVC extensions (DevExpress.Web.Mvc
// ExtensionBase, EditorSettings and its kinds, EditorExtension with its GetValue,
// DevExpressEditorsBinder): 009's controllers read posted editor values with
// EditorExtension.GetValue<T>(name) and take an EditorSettings as the sender of a validation
// event; 006's CMModelBinder derives from DevExpressEditorsBinder. Written from those callers.
// An editor renders as a plain form field named after its settings' Name, holding its bound
// value as the edit properties show it, so that GetValue and the model binder read it back.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxEditors;

namespace DevExpress.Web.Mvc
{
    /// <summary>
    /// An extension of a view: GetHtml gives its markup, Render writes it to the view.
    /// </summary>
    public abstract class ExtensionBase
    {
        protected ExtensionBase(ViewContext viewContext)
        {
            ViewContext = viewContext;
        }

        protected ViewContext ViewContext { get; private set; }

        protected abstract string RenderHtml();

        public MvcHtmlString GetHtml()
        {
            return MvcHtmlString.Create(RenderHtml());
        }

        public void Render()
        {
            TextWriter writer = ViewContext == null ? null : ViewContext.Writer;
            if (writer == null)
                throw new InvalidOperationException("Render needs the view's writer; use GetHtml.");
            writer.Write(RenderHtml());
        }

        public override string ToString()
        {
            return RenderHtml();
        }
    }

    /// <summary>
    /// What every editor of a view has: its Name (the posted field's name), width and whether
    /// the model's errors for that name are shown beside it.
    /// </summary>
    public abstract class EditorSettings
    {
        protected EditorSettings()
        {
            Width = Unit.Empty;
        }

        public string Name { get; set; }

        public Unit Width { get; set; }

        public bool ReadOnly { get; set; }

        public bool ShowModelErrors { get; set; }

        internal abstract EditPropertiesBase PropertiesBase { get; }
    }

    public class TextBoxSettings : EditorSettings
    {
        private readonly TextBoxProperties _properties = new TextBoxProperties();

        public TextBoxProperties Properties
        {
            get { return _properties; }
        }

        internal override EditPropertiesBase PropertiesBase
        {
            get { return _properties; }
        }
    }

    public class MemoSettings : EditorSettings
    {
        private readonly MemoProperties _properties = new MemoProperties();

        public MemoProperties Properties
        {
            get { return _properties; }
        }

        internal override EditPropertiesBase PropertiesBase
        {
            get { return _properties; }
        }
    }

    public class ComboBoxSettings : EditorSettings
    {
        private readonly ComboBoxProperties _properties = new ComboBoxProperties();

        public ComboBoxProperties Properties
        {
            get { return _properties; }
        }

        internal override EditPropertiesBase PropertiesBase
        {
            get { return _properties; }
        }
    }

    public class DateEditSettings : EditorSettings
    {
        private readonly DateEditProperties _properties = new DateEditProperties();

        public DateEditProperties Properties
        {
            get { return _properties; }
        }

        internal override EditPropertiesBase PropertiesBase
        {
            get { return _properties; }
        }
    }

    public class SpinEditSettings : EditorSettings
    {
        private readonly SpinEditProperties _properties = new SpinEditProperties();

        public SpinEditProperties Properties
        {
            get { return _properties; }
        }

        internal override EditPropertiesBase PropertiesBase
        {
            get { return _properties; }
        }
    }

    public class CheckBoxSettings : EditorSettings
    {
        private readonly CheckBoxProperties _properties = new CheckBoxProperties();

        public string Text { get; set; }

        public CheckBoxProperties Properties
        {
            get { return _properties; }
        }

        internal override EditPropertiesBase PropertiesBase
        {
            get { return _properties; }
        }
    }

    /// <summary>
    /// An editor of a view, bound to a value (by default the view data's value of its Name, so
    /// a model property of that name). Rendering validates the value (the properties' regular
    /// expression and Validation handlers, which get the settings as sender) and shows the
    /// error beside the field.
    /// </summary>
    public class EditorExtension : ExtensionBase
    {
        private readonly EditorSettings _settings;
        private object _value;
        private bool _bound;

        public EditorExtension(EditorSettings settings, ViewContext viewContext)
            : base(viewContext)
        {
            _settings = settings;
        }

        public EditorExtension Bind(object value)
        {
            _value = value;
            _bound = true;
            return this;
        }

        protected override string RenderHtml()
        {
            object value = _value;
            if (!_bound && ViewContext != null && !string.IsNullOrEmpty(_settings.Name))
                value = ViewContext.ViewData.Eval(_settings.Name);

            EditPropertiesBase properties = _settings.PropertiesBase;
            StringBuilder attributes = new StringBuilder();
            if (_settings.ReadOnly)
                attributes.Append(" readonly=\"readonly\"");
            if (!_settings.Width.IsEmpty)
                attributes.Append(" style=\"width:").Append(_settings.Width.ToString(CultureInfo.InvariantCulture)).Append("\"");

            StringBuilder html = new StringBuilder("<span class=\"dxeEditor\">");
            CheckBoxSettings checkBox = _settings as CheckBoxSettings;
            html.Append(properties.RenderInput(_settings.Name, value, attributes.ToString()));
            if (checkBox != null && !string.IsNullOrEmpty(checkBox.Text))
                html.Append("<label for=\"").Append(HttpUtility.HtmlAttributeEncode(_settings.Name)).Append("\">")
                    .Append(HttpUtility.HtmlEncode(checkBox.Text)).Append("</label>");

            string errorText = properties.Validate(_settings, value);
            if (errorText == null && _settings.ShowModelErrors && ViewContext != null)
            {
                ModelState state;
                if (ViewContext.ViewData.ModelState.TryGetValue(_settings.Name ?? string.Empty, out state) && state.Errors.Count > 0)
                    errorText = state.Errors[0].ErrorMessage;
            }
            if (errorText != null)
                html.Append(properties.ValidationSettings.RenderError(errorText));
            return html.Append("</span>").ToString();
        }

        /// <summary>
        /// The posted value of the editor named <paramref name="name"/> as T: null (or the
        /// default of T) when the field was not posted or is empty; "True"/"False" of a check
        /// box count as 1/0 for numbers; dates and numbers are read in the current culture
        /// (then the invariant one).
        /// </summary>
        public static T GetValue<T>(string name)
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
                return default(T);
            HttpRequest request = context.Request;
            string[] values = request.Form.GetValues(name) ?? request.QueryString.GetValues(name);
            string text = values == null || values.Length == 0 ? null : values[0];
            if (string.IsNullOrEmpty(text) || text == "null")
                return default(T);
            return (T)ConvertText(text, typeof(T));
        }

        internal static object ConvertText(string text, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(string) || target == typeof(object))
                return text;
            if (target == typeof(bool))
            {
                if (text == "1" || text == "C" || string.Equals(text, "on", StringComparison.OrdinalIgnoreCase))
                    return true;
                if (text == "0" || text == "U")
                    return false;
                return bool.Parse(text);
            }
            if (target.IsEnum)
                return Enum.Parse(target, text, true);
            if (target == typeof(DateTime))
            {
                DateTime date;
                if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out date)
                    || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    return date;
                throw new FormatException("'" + text + "' is not a date.");
            }
            if (target == typeof(Guid))
                return new Guid(text);
            if (string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase))
                text = "1";
            else if (string.Equals(text, bool.FalseString, StringComparison.OrdinalIgnoreCase))
                text = "0";
            try
            {
                return Convert.ChangeType(text, target, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// The model binder for forms posted by the editors. The editors post plain fields, so the
    /// default binding reads them; an editor's "null" text counts as no value.
    /// </summary>
    public class DevExpressEditorsBinder : DefaultModelBinder
    {
        protected override object GetPropertyValue(ControllerContext controllerContext, ModelBindingContext bindingContext, PropertyDescriptor propertyDescriptor, IModelBinder propertyBinder)
        {
            ValueProviderResult posted = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            if (posted != null && posted.AttemptedValue == "null")
                return null;
            return base.GetPropertyValue(controllerContext, bindingContext, propertyDescriptor, propertyBinder);
        }
    }
}
