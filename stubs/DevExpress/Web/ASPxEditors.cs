// Stand-in for DevExpress.Web.ASPxEditors (DevExpress ASP.NET editors): the edit properties that
// PrireZa.Web.Base's GridColumnHelper and MvcGridColumnHelper put on grid columns (combo box,
// check box, spin edit, date edit, hyperlink, text box), their buttons and item lists, the
// validation settings that BaseController builds and the validation event that 009's
// controllers handle. Written from those callers. Each properties object also knows how to
// show a value as plain HTML (for grid cells) and how to render itself as a plain form field
// (for the editor extensions in DevExpress.Web.Mvc).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxClasses;
using DevExpress.Web.ASPxClasses.Internal;

namespace DevExpress.Web.ASPxEditors
{
    /// <summary>
    /// Whether the space for an editor's error is kept when there is no error.
    /// </summary>
    public enum Display
    {
        None,
        Static,
        Dynamic
    }

    /// <summary>
    /// How an editor shows its error: as text, as an image with the text, or as an image whose
    /// tooltip is the text.
    /// </summary>
    public enum ErrorDisplayMode
    {
        None,
        Text,
        ImageWithText,
        ImageWithTooltip
    }

    /// <summary>
    /// Whether a spin editor takes fractions.
    /// </summary>
    public enum SpinEditNumberType
    {
        Float,
        Integer
    }

    /// <summary>
    /// A pattern that an editor's text must match, with the error shown when it doesn't.
    /// </summary>
    public class RegularExpressionValidationPattern
    {
        public string ValidationExpression { get; set; }

        public string ErrorText { get; set; }
    }

    /// <summary>
    /// How an editor validates its value and shows the error.
    /// </summary>
    public class ValidationSettings
    {
        public ValidationSettings()
        {
            Display = Display.Static;
            ErrorDisplayMode = ErrorDisplayMode.ImageWithText;
            ErrorTextPosition = ErrorTextPosition.Right;
            ErrorImage = new ImageProperties();
            RegularExpression = new RegularExpressionValidationPattern();
        }

        public static ValidationSettings CreateValidationSettings()
        {
            return new ValidationSettings();
        }

        public Display Display { get; set; }

        public ErrorDisplayMode ErrorDisplayMode { get; set; }

        public ErrorTextPosition ErrorTextPosition { get; set; }

        public string ErrorText { get; set; }

        public ImageProperties ErrorImage { get; private set; }

        public RegularExpressionValidationPattern RegularExpression { get; private set; }

        public void Assign(ValidationSettings source)
        {
            if (source == null)
                return;
            Display = source.Display;
            ErrorDisplayMode = source.ErrorDisplayMode;
            ErrorTextPosition = source.ErrorTextPosition;
            ErrorText = source.ErrorText;
            ErrorImage.Assign(source.ErrorImage);
            RegularExpression.ValidationExpression = source.RegularExpression.ValidationExpression;
            RegularExpression.ErrorText = source.RegularExpression.ErrorText;
        }

        /// <summary>
        /// Checks a value's text against RegularExpression; an empty value passes.
        /// </summary>
        internal bool Validate(string text, out string errorText)
        {
            errorText = null;
            if (!string.IsNullOrEmpty(RegularExpression.ValidationExpression) && !string.IsNullOrEmpty(text)
                && !Regex.IsMatch(text, RegularExpression.ValidationExpression))
            {
                errorText = RegularExpression.ErrorText ?? ErrorText;
                return false;
            }
            return true;
        }

        /// <summary>
        /// The markup of an error beside an editor, as ErrorDisplayMode says.
        /// </summary>
        internal string RenderError(string errorText)
        {
            if (string.IsNullOrEmpty(errorText) || ErrorDisplayMode == ErrorDisplayMode.None)
                return string.Empty;
            string encoded = HttpUtility.HtmlEncode(errorText);
            string image = ErrorImage.IsEmpty ? null
                : "<img class=\"dxEditors_edtError\" src=\"" + HttpUtility.HtmlAttributeEncode(EditPropertiesBase.ResolveUrl(ErrorImage.Url))
                  + "\" alt=\"" + HttpUtility.HtmlAttributeEncode(errorText) + "\" title=\"" + HttpUtility.HtmlAttributeEncode(errorText) + "\" />";
            switch (ErrorDisplayMode)
            {
                case ErrorDisplayMode.ImageWithTooltip:
                    if (image != null)
                        return image;
                    return "<span class=\"dxeErrorCell\" title=\"" + HttpUtility.HtmlAttributeEncode(errorText) + "\">*</span>";
                case ErrorDisplayMode.ImageWithText:
                    return (image ?? string.Empty) + "<span class=\"dxeErrorCell\">" + encoded + "</span>";
                default:
                    return "<span class=\"dxeErrorCell\">" + encoded + "</span>";
            }
        }
    }

    /// <summary>
    /// Raised to validate an editor's value; a handler sets IsValid and ErrorText.
    /// </summary>
    public class ValidationEventArgs : EventArgs
    {
        public ValidationEventArgs(object value)
        {
            Value = value;
            IsValid = true;
        }

        public object Value { get; set; }

        public bool IsValid { get; set; }

        public string ErrorText { get; set; }
    }

    /// <summary>
    /// What every editor's properties share: the display format, the validation settings and
    /// the validation event.
    /// </summary>
    public abstract class EditPropertiesBase
    {
        private ValidationSettings _validationSettings;

        public string DisplayFormatString { get; set; }

        public ValidationSettings ValidationSettings
        {
            get { return _validationSettings ?? (_validationSettings = new ValidationSettings()); }
            set { _validationSettings = value; }
        }

        public event EventHandler<ValidationEventArgs> Validation;

        /// <summary>
        /// Validates a value: first against the regular expression of ValidationSettings, then
        /// through the Validation handlers, which get <paramref name="sender"/> as sender.
        /// Returns the error text, or null when the value is valid.
        /// </summary>
        internal string Validate(object sender, object value)
        {
            string errorText;
            if (!ValidationSettings.Validate(value == null ? null : Convert.ToString(value, CultureInfo.CurrentCulture), out errorText))
                return errorText ?? string.Empty;
            if (Validation != null)
            {
                ValidationEventArgs e = new ValidationEventArgs(value);
                Validation(sender, e);
                if (!e.IsValid)
                    return e.ErrorText ?? ValidationSettings.ErrorText ?? string.Empty;
            }
            return null;
        }

        /// <summary>
        /// The text shown for a value: DisplayFormatString as a composite format ("{0:c2}") or a
        /// format of the value itself ("c2", "G", "d"); else the value's own text.
        /// </summary>
        public virtual string FormatValue(object value)
        {
            return FormatWith(DisplayFormatString, value);
        }

        internal static string FormatWith(string format, object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (!string.IsNullOrEmpty(format))
            {
                if (format.Contains("{0"))
                    return string.Format(CultureInfo.CurrentCulture, format, value);
                IFormattable formattable = value as IFormattable;
                if (formattable != null)
                    return formattable.ToString(format, CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The HTML that a grid cell shows for a value.
        /// </summary>
        public virtual string GetDisplayHtml(object value)
        {
            return HttpUtility.HtmlEncode(FormatValue(value));
        }

        /// <summary>
        /// The text that an editor's input holds for a value.
        /// </summary>
        internal virtual string GetEditText(object value)
        {
            return FormatValue(value);
        }

        /// <summary>
        /// A plain form field named <paramref name="name"/> that holds <paramref name="value"/>.
        /// </summary>
        internal virtual string RenderInput(string name, object value, string attributes)
        {
            return "<input type=\"text\" id=\"" + Attr(name) + "\" name=\"" + Attr(name) + "\" value=\""
                + Attr(GetEditText(value)) + "\"" + attributes + " />";
        }

        internal static string Attr(string text)
        {
            return HttpUtility.HtmlAttributeEncode(text ?? string.Empty);
        }

        internal static string ResolveUrl(string url)
        {
            if (!string.IsNullOrEmpty(url) && url.StartsWith("~/", StringComparison.Ordinal) && HttpContext.Current != null)
                return VirtualPathUtility.ToAbsolute(url);
            return url;
        }

        /// <summary>
        /// A copy of these properties (the validation settings copied too).
        /// </summary>
        public virtual EditPropertiesBase Clone()
        {
            EditPropertiesBase copy = (EditPropertiesBase)MemberwiseClone();
            if (_validationSettings != null)
            {
                copy._validationSettings = new ValidationSettings();
                copy._validationSettings.Assign(_validationSettings);
            }
            return copy;
        }
    }

    /// <summary>
    /// A single-line text editor; with Password its text is never shown.
    /// </summary>
    public class TextBoxProperties : EditPropertiesBase
    {
        public bool Password { get; set; }

        public override string FormatValue(object value)
        {
            if (Password)
                return value == null || value is DBNull ? string.Empty : "******";
            return base.FormatValue(value);
        }

        internal override string GetEditText(object value)
        {
            return Password ? string.Empty : base.FormatValue(value);
        }

        internal override string RenderInput(string name, object value, string attributes)
        {
            if (Password)
                return "<input type=\"password\" id=\"" + Attr(name) + "\" name=\"" + Attr(name) + "\" value=\"\"" + attributes + " />";
            return base.RenderInput(name, value, attributes);
        }
    }

    /// <summary>
    /// A multi-line text editor.
    /// </summary>
    public class MemoProperties : TextBoxProperties
    {
        public int Rows { get; set; }

        internal override string RenderInput(string name, object value, string attributes)
        {
            string rows = Rows > 0 ? " rows=\"" + Rows.ToString(CultureInfo.InvariantCulture) + "\"" : string.Empty;
            return "<textarea id=\"" + Attr(name) + "\" name=\"" + Attr(name) + "\"" + rows + attributes + ">"
                + HttpUtility.HtmlEncode(GetEditText(value)) + "</textarea>";
        }
    }

    /// <summary>
    /// A button beside an editor's text.
    /// </summary>
    public class EditButton
    {
        public EditButton()
        {
            Image = new ImageProperties();
            Visible = true;
        }

        public bool Visible { get; set; }

        public ImageProperties Image { get; private set; }
    }

    public class EditButtonCollection : Collection<EditButton>
    {
    }

    /// <summary>
    /// Client scripts of an editor with buttons, kept as the code sets them.
    /// </summary>
    public class ButtonEditClientSideEvents
    {
        public string ButtonClick { get; set; }

        public string ValueChanged { get; set; }
    }

    /// <summary>
    /// A text editor with buttons.
    /// </summary>
    public class ButtonEditProperties : TextBoxProperties
    {
        private EditButtonCollection _buttons = new EditButtonCollection();
        private ButtonEditClientSideEvents _clientSideEvents = new ButtonEditClientSideEvents();

        public EditButtonCollection Buttons
        {
            get { return _buttons; }
        }

        public ButtonEditClientSideEvents ClientSideEvents
        {
            get { return _clientSideEvents; }
        }

        public override EditPropertiesBase Clone()
        {
            ButtonEditProperties copy = (ButtonEditProperties)base.Clone();
            copy._buttons = new EditButtonCollection();
            foreach (EditButton button in _buttons)
                copy._buttons.Add(button);
            copy._clientSideEvents = new ButtonEditClientSideEvents { ButtonClick = _clientSideEvents.ButtonClick, ValueChanged = _clientSideEvents.ValueChanged };
            return copy;
        }
    }

    /// <summary>
    /// One entry of a list editor: the text shown and the value stored.
    /// </summary>
    public class ListEditItem
    {
        public ListEditItem()
        {
        }

        public ListEditItem(string text)
        {
            Text = text;
            Value = text;
        }

        public ListEditItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }
    }

    public class ListEditItemCollection : Collection<ListEditItem>
    {
        public ListEditItem Add(string text)
        {
            ListEditItem item = new ListEditItem(text);
            Add(item);
            return item;
        }

        public ListEditItem Add(string text, object value)
        {
            ListEditItem item = new ListEditItem(text, value);
            Add(item);
            return item;
        }

        /// <summary>
        /// Adds one item per entry: a ListEditItem as it is, anything else as an item whose text
        /// and value are the entry.
        /// </summary>
        public void AddRange(IEnumerable items)
        {
            foreach (object o in items)
            {
                ListEditItem item = o as ListEditItem;
                if (item == null)
                    item = new ListEditItem(Convert.ToString(o, CultureInfo.CurrentCulture), o);
                Add(item);
            }
        }
    }

    /// <summary>
    /// A column of a multi-column combo box drop-down.
    /// </summary>
    public class ListBoxColumn
    {
        public ListBoxColumn()
        {
        }

        public ListBoxColumn(string fieldName, string caption, Unit width)
        {
            FieldName = fieldName;
            Caption = caption;
            Width = width;
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public Unit Width { get; set; }
    }

    public class ListBoxColumnCollection : Collection<ListBoxColumn>
    {
        public ListBoxColumn Add(string fieldName)
        {
            ListBoxColumn column = new ListBoxColumn(fieldName, fieldName, Unit.Empty);
            Add(column);
            return column;
        }

        public ListBoxColumn Add(string fieldName, string caption)
        {
            ListBoxColumn column = new ListBoxColumn(fieldName, caption, Unit.Empty);
            Add(column);
            return column;
        }

        public ListBoxColumn Add(string fieldName, string caption, Unit width)
        {
            ListBoxColumn column = new ListBoxColumn(fieldName, caption, width);
            Add(column);
            return column;
        }
    }

    /// <summary>
    /// A drop-down list: its entries are Items, or the rows of DataSource read through
    /// TextField and ValueField.
    /// </summary>
    public class ComboBoxProperties : ButtonEditProperties
    {
        private ListEditItemCollection _items = new ListEditItemCollection();
        private ListBoxColumnCollection _columns = new ListBoxColumnCollection();

        public string TextField { get; set; }

        public string ValueField { get; set; }

        public Type ValueType { get; set; }

        public object DataSource { get; set; }

        public ListEditItemCollection Items
        {
            get { return _items; }
        }

        public ListBoxColumnCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>
        /// The entries of the list: Items followed by the rows of DataSource.
        /// </summary>
        public IList<ListEditItem> GetListItems()
        {
            List<ListEditItem> result = new List<ListEditItem>(_items);
            IEnumerable rows = DataValues.AsRows(DataSource);
            if (rows != null)
            {
                foreach (object row in rows)
                {
                    object value = string.IsNullOrEmpty(ValueField) ? row : DataValues.Get(row, ValueField);
                    object text = string.IsNullOrEmpty(TextField) ? value : DataValues.Get(row, TextField);
                    result.Add(new ListEditItem(Convert.ToString(text, CultureInfo.CurrentCulture), value));
                }
            }
            return result;
        }

        /// <summary>
        /// The entry whose value equals the given one (compared as values, then as text).
        /// </summary>
        public ListEditItem FindItemByValue(object value)
        {
            if (value == null || value is DBNull)
                return null;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            foreach (ListEditItem item in GetListItems())
            {
                if (Equals(item.Value, value) || string.Equals(Convert.ToString(item.Value, CultureInfo.InvariantCulture), text, StringComparison.Ordinal))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Shows the text of the entry that holds the value (through DisplayFormatString when
        /// set), or the value itself when no entry holds it.
        /// </summary>
        public override string FormatValue(object value)
        {
            ListEditItem item = FindItemByValue(value);
            if (item == null)
                return FormatWith(null, value);
            return string.IsNullOrEmpty(DisplayFormatString) ? item.Text : FormatWith(DisplayFormatString, item.Text);
        }

        internal override string RenderInput(string name, object value, string attributes)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<select id=\"").Append(Attr(name)).Append("\" name=\"").Append(Attr(name)).Append("\"").Append(attributes).Append(">");
            html.Append("<option value=\"\"></option>");
            ListEditItem selected = FindItemByValue(value);
            foreach (ListEditItem item in GetListItems())
            {
                html.Append("<option value=\"").Append(Attr(Convert.ToString(item.Value, CultureInfo.InvariantCulture))).Append("\"");
                if (ReferenceEquals(item, selected) || (selected != null && Equals(item.Value, selected.Value)))
                    html.Append(" selected=\"selected\"");
                html.Append(">").Append(HttpUtility.HtmlEncode(item.Text)).Append("</option>");
            }
            html.Append("</select>");
            return html.ToString();
        }

        public override EditPropertiesBase Clone()
        {
            ComboBoxProperties copy = (ComboBoxProperties)base.Clone();
            copy._items = new ListEditItemCollection();
            foreach (ListEditItem item in _items)
                copy._items.Add(item);
            copy._columns = new ListBoxColumnCollection();
            foreach (ListBoxColumn column in _columns)
                copy._columns.Add(column);
            return copy;
        }
    }

    /// <summary>
    /// A check box; ValueChecked, ValueUnchecked and ValueGrayed say which stored values mean
    /// checked, unchecked and undetermined (by default true, false and null).
    /// </summary>
    public class CheckBoxProperties : EditPropertiesBase
    {
        public CheckBoxProperties()
        {
            ValueChecked = true;
            ValueUnchecked = false;
        }

        public object ValueChecked { get; set; }

        public object ValueUnchecked { get; set; }

        public object ValueGrayed { get; set; }

        public bool AllowGrayed { get; set; }

        /// <summary>
        /// True when the value means checked, false when unchecked, null when undetermined.
        /// </summary>
        public bool? GetCheckState(object value)
        {
            if (value == null || value is DBNull)
                return AllowGrayed ? (bool?)null : false;
            if (SameValue(value, ValueChecked))
                return true;
            if (SameValue(value, ValueUnchecked))
                return false;
            if (AllowGrayed && SameValue(value, ValueGrayed))
                return null;
            if (value is bool)
                return (bool)value;
            decimal number;
            if (decimal.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                return number != 0;
            bool flag;
            if (bool.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), out flag))
                return flag;
            return false;
        }

        private static bool SameValue(object value, object expected)
        {
            if (expected == null)
                return value == null;
            if (Equals(value, expected))
                return true;
            return string.Equals(Convert.ToString(value, CultureInfo.InvariantCulture), Convert.ToString(expected, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
        }

        public override string FormatValue(object value)
        {
            bool? state = GetCheckState(value);
            return state.HasValue ? (state.Value ? "Checked" : "Unchecked") : "Undefined";
        }

        public override string GetDisplayHtml(object value)
        {
            bool? state = GetCheckState(value);
            return "<input type=\"checkbox\" disabled=\"disabled\"" + (state == true ? " checked=\"checked\"" : string.Empty)
                + " title=\"" + FormatValue(value) + "\" />";
        }

        /// <summary>
        /// A check box that posts "True" when checked; the hidden field after it posts "False",
        /// which EditorExtension.GetValue reads when the box is not checked.
        /// </summary>
        internal override string RenderInput(string name, object value, string attributes)
        {
            bool? state = GetCheckState(value);
            return "<input type=\"checkbox\" id=\"" + Attr(name) + "\" name=\"" + Attr(name) + "\" value=\"True\""
                + (state == true ? " checked=\"checked\"" : string.Empty) + attributes + " />"
                + "<input type=\"hidden\" name=\"" + Attr(name) + "\" value=\"False\" />";
        }
    }

    /// <summary>
    /// Whether a spin editor shows its increment buttons.
    /// </summary>
    public class SpinButtons
    {
        public SpinButtons()
        {
            ShowIncrementButtons = true;
        }

        public bool ShowIncrementButtons { get; set; }
    }

    /// <summary>
    /// A number editor with a range.
    /// </summary>
    public class SpinEditProperties : ButtonEditProperties
    {
        private SpinButtons _spinButtons = new SpinButtons();

        public SpinEditProperties()
        {
            NumberType = SpinEditNumberType.Integer;
        }

        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        public SpinEditNumberType NumberType { get; set; }

        public SpinButtons SpinButtons
        {
            get { return _spinButtons; }
        }

        internal override string GetEditText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal override string RenderInput(string name, object value, string attributes)
        {
            if (MinValue != 0 || MaxValue != 0)
                attributes += " data-min=\"" + MinValue.ToString(CultureInfo.InvariantCulture) + "\" data-max=\"" + MaxValue.ToString(CultureInfo.InvariantCulture) + "\"";
            return base.RenderInput(name, value, attributes);
        }

        public override EditPropertiesBase Clone()
        {
            SpinEditProperties copy = (SpinEditProperties)base.Clone();
            copy._spinButtons = new SpinButtons { ShowIncrementButtons = _spinButtons.ShowIncrementButtons };
            return copy;
        }
    }

    /// <summary>
    /// A date editor: DisplayFormatString for showing, EditFormatString for the text in the
    /// editor (both the short date when not set).
    /// </summary>
    public class DateEditProperties : ButtonEditProperties
    {
        public string EditFormatString { get; set; }

        public override string FormatValue(object value)
        {
            return FormatWith(string.IsNullOrEmpty(DisplayFormatString) ? "d" : DisplayFormatString, value);
        }

        internal override string GetEditText(object value)
        {
            return FormatWith(string.IsNullOrEmpty(EditFormatString) ? "d" : EditFormatString, value);
        }
    }

    /// <summary>
    /// A link: NavigateUrlFormatString takes the value as {0}; Style gives its class and font.
    /// </summary>
    public class HyperLinkProperties : EditPropertiesBase
    {
        private Style _style = new Style();

        public string NavigateUrlFormatString { get; set; }

        public string TextFormatString { get; set; }

        public string Target { get; set; }

        public Style Style
        {
            get { return _style; }
        }

        public override string FormatValue(object value)
        {
            return FormatWith(string.IsNullOrEmpty(TextFormatString) ? DisplayFormatString : TextFormatString, value);
        }

        public override string GetDisplayHtml(object value)
        {
            string text = HttpUtility.HtmlEncode(FormatValue(value));
            if (value == null || value is DBNull || string.IsNullOrEmpty(NavigateUrlFormatString))
                return text;
            string url = string.Format(CultureInfo.InvariantCulture, NavigateUrlFormatString, Uri.EscapeDataString(Convert.ToString(value, CultureInfo.InvariantCulture)));
            StringBuilder html = new StringBuilder("<a href=\"").Append(Attr(ResolveUrl(url))).Append("\"");
            if (!string.IsNullOrEmpty(_style.CssClass))
                html.Append(" class=\"").Append(Attr(_style.CssClass)).Append("\"");
            // Only what the code has set on Style is written (an Underline set to false gives
            // "text-decoration:none").
            string css = _style.GetStyleAttributes(null).Value;
            if (!string.IsNullOrEmpty(css))
                html.Append(" style=\"").Append(Attr(css)).Append("\"");
            if (!string.IsNullOrEmpty(Target))
                html.Append(" target=\"").Append(Attr(Target)).Append("\"");
            return html.Append(">").Append(text).Append("</a>").ToString();
        }

        public override EditPropertiesBase Clone()
        {
            HyperLinkProperties copy = (HyperLinkProperties)base.Clone();
            copy._style = new Style();
            copy._style.CopyFrom(_style);
            return copy;
        }
    }
}
