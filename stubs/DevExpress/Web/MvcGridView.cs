// Stand-in for the grid of the DevExpress ASP.NET MVC extensions (DevExpress.Web.Mvc
// GridViewSettings, MVCxGridView, MVCxGridViewColumn, MVCxGridViewColumnType,
// MVCxGridViewColumnCollection, GridViewExtension): the settings that PrireZa.Web.Base's
// GridColumnHelper, MvcGridColumnHelper and ReportController fill, and the extension that a view
// renders them with (Html.DevExpress().GridView(settings).Bind(rows).GetHtml()). Written from
// those callers. The grid renders as a plain HTML table: one header cell per visible column
// (its Caption, else its FieldName), one row per bound row on the shown page, each cell the
// row's field value as the column's edit properties show it; the data-cell event and the custom
// JS properties handler run as the rows are rendered.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxClasses;
using DevExpress.Web.ASPxClasses.Internal;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;

namespace DevExpress.Web.Mvc
{
    /// <summary>
    /// The editor that a grid column uses for its values.
    /// </summary>
    public enum MVCxGridViewColumnType
    {
        /// <summary>
        /// Only these eight editor kinds exist in this stub; the DevExpress enum has more, such as
        /// Image and TimeEdit.
        /// </summary>
        TextBox,
        ButtonEdit,
        CheckBox,
        ComboBox,
        DateEdit,
        HyperLink,
        Memo,
        SpinEdit
    }

    /// <summary>
    /// A grid column of the MVC grid; setting ColumnType gives it fresh edit properties of that
    /// kind (a text box by default).
    /// </summary>
    public class MVCxGridViewColumn : GridViewDataColumn
    {
        private MVCxGridViewColumnType _columnType = MVCxGridViewColumnType.TextBox;

        public MVCxGridViewColumn()
        {
        }

        public MVCxGridViewColumn(string fieldName)
            : base(fieldName)
        {
        }

        public MVCxGridViewColumn(string fieldName, string caption)
            : base(fieldName, caption)
        {
        }

        public MVCxGridViewColumn(string fieldName, MVCxGridViewColumnType columnType)
            : base(fieldName)
        {
            ColumnType = columnType;
        }

        public MVCxGridViewColumn(string fieldName, string caption, MVCxGridViewColumnType columnType)
            : base(fieldName, caption)
        {
            ColumnType = columnType;
        }

        public MVCxGridViewColumnType ColumnType
        {
            get { return _columnType; }
            set
            {
                _columnType = value;
                PropertiesEdit = CreateProperties(value);
            }
        }

        private static EditPropertiesBase CreateProperties(MVCxGridViewColumnType columnType)
        {
            switch (columnType)
            {
                case MVCxGridViewColumnType.ButtonEdit:
                    return new ButtonEditProperties();
                case MVCxGridViewColumnType.CheckBox:
                    return new CheckBoxProperties();
                case MVCxGridViewColumnType.ComboBox:
                    return new ComboBoxProperties();
                case MVCxGridViewColumnType.DateEdit:
                    return new DateEditProperties();
                case MVCxGridViewColumnType.HyperLink:
                    return new HyperLinkProperties();
                case MVCxGridViewColumnType.Memo:
                    return new MemoProperties();
                case MVCxGridViewColumnType.SpinEdit:
                    return new SpinEditProperties();
                default:
                    return new TextBoxProperties();
            }
        }
    }

    /// <summary>
    /// The columns of an MVC grid.
    /// </summary>
    public class MVCxGridViewColumnCollection : GridViewColumnCollection
    {
        public MVCxGridViewColumn Add(string fieldName)
        {
            MVCxGridViewColumn column = new MVCxGridViewColumn(fieldName);
            Add(column);
            return column;
        }

        public MVCxGridViewColumn Add(string fieldName, string caption)
        {
            MVCxGridViewColumn column = new MVCxGridViewColumn(fieldName, caption);
            Add(column);
            return column;
        }

        public MVCxGridViewColumn Add(string fieldName, MVCxGridViewColumnType columnType)
        {
            MVCxGridViewColumn column = new MVCxGridViewColumn(fieldName, columnType);
            Add(column);
            return column;
        }

        public MVCxGridViewColumn Add(Action<MVCxGridViewColumn> method)
        {
            MVCxGridViewColumn column = new MVCxGridViewColumn();
            if (method != null)
                method(column);
            Add(column);
            return column;
        }
    }

    /// <summary>
    /// Everything a view's grid is built from.
    /// </summary>
    public class GridViewSettings
    {
        public GridViewSettings()
        {
            Columns = new MVCxGridViewColumnCollection();
            Settings = new ASPxGridViewSettings();
            SettingsBehavior = new ASPxGridViewBehaviorSettings();
            SettingsPager = new ASPxGridViewPagerSettings();
            Styles = new GridViewStyles();
            ClientSideEvents = new GridViewClientSideEvents();
            Width = Unit.Empty;
        }

        public string Name { get; set; }

        public string KeyFieldName { get; set; }

        /// <summary>
        /// Route values (controller, action, ...) of the action that serves the grid's callbacks.
        /// </summary>
        public object CallbackRouteValues { get; set; }

        public Unit Width { get; set; }

        public MVCxGridViewColumnCollection Columns { get; private set; }

        public ASPxGridViewSettings Settings { get; private set; }

        public ASPxGridViewBehaviorSettings SettingsBehavior { get; private set; }

        public ASPxGridViewPagerSettings SettingsPager { get; private set; }

        public GridViewStyles Styles { get; private set; }

        public GridViewClientSideEvents ClientSideEvents { get; private set; }

        public ASPxGridViewTableDataCellEventHandler HtmlDataCellPrepared { get; set; }

        public CustomJSPropertiesEventHandler CustomJSProperties { get; set; }
    }

    /// <summary>
    /// The grid of a view, bound to its rows; the sender of the settings' handlers.
    /// </summary>
    public class MVCxGridView : DevExpress.Web.ASPxGridView.ASPxGridView
    {
        internal MVCxGridView(GridViewSettings settings, IList rows)
            : base(settings.Columns, settings.SettingsPager, rows)
        {
            Name = settings.Name;
            KeyFieldName = settings.KeyFieldName;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Html.DevExpress().GridView(settings).Bind(rows): renders the grid as a plain HTML table.
    /// The page shown is read from the request field "{Name}_page" (1 for the first page); the
    /// pager below the table links to the other pages of the same URL.
    /// </summary>
    public class GridViewExtension : ExtensionBase
    {
        private readonly GridViewSettings _settings;
        private object _dataObject;

        public GridViewExtension(GridViewSettings settings, ViewContext viewContext)
            : base(viewContext)
        {
            _settings = settings ?? new GridViewSettings();
        }

        public GridViewSettings Settings
        {
            get { return _settings; }
        }

        public GridViewExtension Bind(object dataObject)
        {
            _dataObject = dataObject;
            return this;
        }

        /// <summary>
        /// This stub draws the grid once as a plain table. Unlike the DevExpress grid, it creates
        /// no client-side control and makes no callbacks, so CallbackRouteValues and
        /// ClientSideEvents take no part in rendering. The bound rows are shown in the order given,
        /// unsorted and unfiltered.
        /// </summary>
        protected override string RenderHtml()
        {
            IList rows = DataValues.ToList(_dataObject);
            if (_settings.Columns.Count == 0)
                AddColumnsFromData(_dataObject, rows);
            MVCxGridView grid = new MVCxGridView(_settings, rows);
            grid.PageIndex = RequestedPageIndex(grid);

            Table table = new Table();
            table.CellSpacing = 0;
            table.CssClass = "dxgvControl";
            table.Attributes["id"] = _settings.Name;
            if (!_settings.Width.IsEmpty)
                table.Width = _settings.Width;

            ArrayList columns = new ArrayList();
            foreach (GridViewColumn column in _settings.Columns)
            {
                GridViewDataColumn dataColumn = column as GridViewDataColumn;
                if (dataColumn != null && dataColumn.Visible)
                    columns.Add(dataColumn);
            }

            if (_settings.Settings.ShowColumnHeaders)
            {
                TableHeaderRow header = new TableHeaderRow();
                header.TableSection = TableRowSection.TableHeader;
                foreach (GridViewDataColumn column in columns)
                {
                    TableHeaderCell cell = new TableHeaderCell();
                    cell.Text = HttpUtility.HtmlEncode(column.GetCaption());
                    if (!column.Width.IsEmpty)
                        cell.Width = column.Width;
                    header.Cells.Add(cell);
                }
                table.Rows.Add(header);
            }

            int start = grid.VisibleStartIndex;
            int end = _settings.SettingsPager.PageSize <= 0 ? grid.VisibleRowCount : Math.Min(start + _settings.SettingsPager.PageSize, grid.VisibleRowCount);
            for (int index = start; index < end; index++)
            {
                object row = grid.GetRow(index);
                object key = grid.GetRowKey(index);
                TableRow tableRow = new TableRow();
                tableRow.TableSection = TableRowSection.TableBody;
                tableRow.Attributes["data-visible-index"] = index.ToString(CultureInfo.InvariantCulture);
                if (key != null)
                    tableRow.Attributes["data-key"] = Convert.ToString(key, CultureInfo.InvariantCulture);
                if ((index - start) % 2 == 1)
                    tableRow.MergeStyle(_settings.Styles.AlternatingRow);
                foreach (GridViewDataColumn column in columns)
                {
                    object value = DataValues.Get(row, column.FieldName);
                    TableCell cell = new TableCell();
                    cell.Text = column.PropertiesEdit.GetDisplayHtml(value);
                    if (_settings.HtmlDataCellPrepared != null)
                        _settings.HtmlDataCellPrepared(grid, new ASPxGridViewTableDataCellEventArgs(cell, column, index, key, value, row));
                    tableRow.Cells.Add(cell);
                }
                table.Rows.Add(tableRow);
            }
            if (start >= end)
            {
                TableRow empty = new TableRow();
                TableCell cell = new TableCell();
                cell.ColumnSpan = Math.Max(1, columns.Count);
                cell.CssClass = "dxgvEmptyDataRow";
                cell.Text = "No data to display";
                empty.Cells.Add(cell);
                table.Rows.Add(empty);
            }

            StringBuilder html = new StringBuilder();
            using (StringWriter text = new StringWriter(html, CultureInfo.InvariantCulture))
            using (HtmlTextWriter writer = new HtmlTextWriter(text))
                table.RenderControl(writer);
            html.Append(RenderPager(grid));
            html.Append(RenderCustomJSProperties(grid));
            return html.ToString();
        }

        /// <summary>
        /// Without columns, the grid shows one column per field of its rows (the columns of a
        /// data table, else the properties of the first row).
        /// </summary>
        private void AddColumnsFromData(object dataObject, IList rows)
        {
            DataView view = DataValues.AsRows(dataObject) as DataView;
            if (view != null)
            {
                foreach (DataColumn column in view.Table.Columns)
                    _settings.Columns.Add(column.ColumnName);
                return;
            }
            if (rows.Count == 0)
                return;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(rows[0]))
            {
                if (property.IsBrowsable)
                    _settings.Columns.Add(property.Name);
            }
        }

        private string PageField
        {
            get { return (_settings.Name ?? "grid") + "_page"; }
        }

        /// <summary>
        /// The DevExpress grid changes pages through callbacks. This stub reads the page from the
        /// query string instead. A page past the end, such as 9 with 3 pages, shows the last page
        /// (index 2). A value of 0, a negative number or a non-number shows the first page.
        /// </summary>
        private int RequestedPageIndex(MVCxGridView grid)
        {
            HttpContextBase context = ViewContext == null ? null : ViewContext.HttpContext;
            string text = context == null ? null : context.Request.QueryString[PageField];
            int page;
            if (string.IsNullOrEmpty(text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out page))
                return 0;
            return Math.Max(0, Math.Min(page - 1, Math.Max(0, grid.PageCount - 1)));
        }

        private string RenderPager(MVCxGridView grid)
        {
            HttpContextBase context = ViewContext == null ? null : ViewContext.HttpContext;
            if (context == null || grid.PageCount <= 1)
                return string.Empty;
            StringBuilder html = new StringBuilder("<div class=\"dxgvPagerBottomPanel\">");
            int current = grid.PageIndex;
            if (_settings.SettingsPager.FirstPageButton.Visible && current > 0)
                html.Append(PageLink(context, 0, "First")).Append(' ');
            if (current > 0)
                html.Append(PageLink(context, current - 1, "Prev")).Append(' ');
            for (int page = 0; page < grid.PageCount; page++)
            {
                if (page == current)
                    html.Append("<b>").Append(page + 1).Append("</b> ");
                else
                    html.Append(PageLink(context, page, (page + 1).ToString(CultureInfo.InvariantCulture))).Append(' ');
            }
            if (current < grid.PageCount - 1)
                html.Append(PageLink(context, current + 1, "Next"));
            if (_settings.SettingsPager.LastPageButton.Visible && current < grid.PageCount - 1)
                html.Append(' ').Append(PageLink(context, grid.PageCount - 1, "Last"));
            return html.Append("</div>").ToString();
        }

        private string PageLink(HttpContextBase context, int pageIndex, string text)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url == null ? string.Empty : context.Request.Url.Query);
            query[PageField] = (pageIndex + 1).ToString(CultureInfo.InvariantCulture);
            string url = context.Request.Path + "?" + query.ToString();
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(text) + "</a>";
        }

        /// <summary>
        /// Runs the settings' CustomJSProperties handler and writes what it sets as members of a
        /// script object named after the grid (window[Name].cpKeyValues and the like).
        /// </summary>
        private string RenderCustomJSProperties(MVCxGridView grid)
        {
            if (_settings.CustomJSProperties == null || string.IsNullOrEmpty(_settings.Name))
                return string.Empty;
            CustomJSPropertiesEventArgs e = new CustomJSPropertiesEventArgs();
            _settings.CustomJSProperties(grid, e);
            if (e.Properties.Count == 0)
                return string.Empty;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string name = serializer.Serialize(_settings.Name);
            StringBuilder script = new StringBuilder("<script type=\"text/javascript\">");
            script.Append("window[").Append(name).Append("] = window[").Append(name).Append("] || {};");
            foreach (var property in e.Properties)
                script.Append("window[").Append(name).Append("][").Append(serializer.Serialize(property.Key)).Append("] = ")
                    .Append(serializer.Serialize(property.Value)).Append(";");
            return script.Append("</script>").ToString();
        }
    }
}
