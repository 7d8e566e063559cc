// Stand-in for DevExpress.Web.ASPxGridView (DevExpress ASP.NET grid): the columns and their
// settings that PrireZa.Web.Base's GridColumnHelper, MvcGridColumnHelper and GridViewTemplate
// build and patch, the grid's behaviour, pager, style and client-event settings that
// ReportController sets, the data-cell event it handles, and the grid object (rows, visible
// start, row values) that its CustomJSProperties handlers read. Written from those callers; the
// MVC grid (DevExpress.Web.Mvc.MVCxGridView) renders these as a plain HTML table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Utils;
using DevExpress.Web.ASPxClasses.Internal;
using DevExpress.Web.ASPxEditors;

namespace DevExpress.Web.ASPxGridView
{
    /// <summary>
    /// Whether a column filters on its stored values or on the text it shows.
    /// </summary>
    public enum ColumnFilterMode
    {
        Value,
        DisplayText
    }

    /// <summary>
    /// How the user may resize the grid's columns.
    /// </summary>
    public enum ColumnResizeMode
    {
        Disabled,
        Control,
        NextColumn
    }

    /// <summary>
    /// A grid column: its caption, visibility and width.
    /// </summary>
    public class GridViewColumn
    {
        private string _name;

        public GridViewColumn()
        {
            Visible = true;
            Width = Unit.Empty;
        }

        public virtual string Name
        {
            get { return _name ?? string.Empty; }
            set { _name = value; }
        }

        public string Caption { get; set; }

        public bool Visible { get; set; }

        public Unit Width { get; set; }

        /// <summary>
        /// The text of the column's header.
        /// </summary>
        public virtual string GetCaption()
        {
            return string.IsNullOrEmpty(Caption) ? Name : Caption;
        }

        /// <summary>
        /// A copy of the column that can be changed without touching this one.
        /// </summary>
        public virtual GridViewColumn Clone()
        {
            return (GridViewColumn)MemberwiseClone();
        }
    }

    /// <summary>
    /// Per-column filter settings.
    /// </summary>
    public class GridViewDataColumnSettings
    {
        public GridViewDataColumnSettings()
        {
            AllowAutoFilter = DefaultBoolean.Default;
            AllowAutoFilterTextInputTimer = DefaultBoolean.Default;
            FilterMode = ColumnFilterMode.Value;
        }

        public DefaultBoolean AllowAutoFilter { get; set; }

        public DefaultBoolean AllowAutoFilterTextInputTimer { get; set; }

        public ColumnFilterMode FilterMode { get; set; }

        public GridViewDataColumnSettings Clone()
        {
            return (GridViewDataColumnSettings)MemberwiseClone();
        }
    }

    /// <summary>
    /// A column bound to a field of the rows; PropertiesEdit says how its values are shown and
    /// edited (a text box unless set otherwise).
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        private GridViewDataColumnSettings _settings = new GridViewDataColumnSettings();
        private EditPropertiesBase _propertiesEdit;

        public GridViewDataColumn()
        {
        }

        public GridViewDataColumn(string fieldName)
            : this()
        {
            FieldName = fieldName;
        }

        public GridViewDataColumn(string fieldName, string caption)
            : this(fieldName)
        {
            Caption = caption;
        }

        public string FieldName { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// A data column without a name of its own is known by its field name.
        /// </summary>
        public override string Name
        {
            get
            {
                string name = base.Name;
                return string.IsNullOrEmpty(name) ? (FieldName ?? string.Empty) : name;
            }
            set { base.Name = value; }
        }

        public GridViewDataColumnSettings Settings
        {
            get { return _settings; }
        }

        public EditPropertiesBase PropertiesEdit
        {
            get { return _propertiesEdit ?? (_propertiesEdit = new TextBoxProperties()); }
            set { _propertiesEdit = value; }
        }

        public override string GetCaption()
        {
            return string.IsNullOrEmpty(Caption) ? (FieldName ?? Name) : Caption;
        }

        public override GridViewColumn Clone()
        {
            GridViewDataColumn copy = (GridViewDataColumn)base.Clone();
            copy._settings = _settings.Clone();
            copy._propertiesEdit = _propertiesEdit == null ? null : _propertiesEdit.Clone();
            return copy;
        }
    }

    /// <summary>
    /// The columns of a grid, in display order.
    /// </summary>
    public class GridViewColumnCollection : Collection<GridViewColumn>
    {
        /// <summary>
        /// Makes this collection hold copies of the columns of <paramref name="source"/>, so that
        /// changing them leaves the source as it was.
        /// </summary>
        public void Assign(GridViewColumnCollection source)
        {
            if (source == null || ReferenceEquals(source, this))
                return;
            List<GridViewColumn> copies = new List<GridViewColumn>();
            foreach (GridViewColumn column in source)
                copies.Add(column.Clone());
            Clear();
            foreach (GridViewColumn column in copies)
                Add(column);
        }

    }

    /// <summary>
    /// What the grid shows besides its rows.
    /// </summary>
    public class ASPxGridViewSettings
    {
        public ASPxGridViewSettings()
        {
            ShowColumnHeaders = true;
        }

        public bool ShowColumnHeaders { get; set; }

        public bool ShowFilterRow { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool ShowHorizontalScrollBar { get; set; }
    }

    /// <summary>
    /// How the grid behaves to the user.
    /// </summary>
    public class ASPxGridViewBehaviorSettings
    {
        public ColumnResizeMode ColumnResizeMode { get; set; }

        public bool EnableRowHotTrack { get; set; }
    }

    /// <summary>
    /// A pager button (first, last page).
    /// </summary>
    public class PagerButtonProperties
    {
        public bool Visible { get; set; }
    }

    /// <summary>
    /// The pager: PageSize rows a page (10 unless set; 0 or less shows all rows).
    /// </summary>
    public class ASPxGridViewPagerSettings
    {
        public ASPxGridViewPagerSettings()
        {
            PageSize = 10;
            FirstPageButton = new PagerButtonProperties();
            LastPageButton = new PagerButtonProperties();
        }

        public int PageSize { get; set; }

        public PagerButtonProperties FirstPageButton { get; private set; }

        public PagerButtonProperties LastPageButton { get; private set; }
    }

    /// <summary>
    /// Styles of the grid's rows.
    /// </summary>
    public class GridViewStyles
    {
        public GridViewStyles()
        {
            AlternatingRow = new TableItemStyle();
        }

        public TableItemStyle AlternatingRow { get; private set; }
    }

    /// <summary>
    /// Client scripts of the grid, kept as the code sets them.
    /// </summary>
    public class GridViewClientSideEvents
    {
        public string BeginCallback { get; set; }

        public string RowClick { get; set; }
    }

    /// <summary>
    /// Raised for each data cell before it is rendered; the handler may change Cell.
    /// </summary>
    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        public ASPxGridViewTableDataCellEventArgs(TableCell cell, GridViewDataColumn column, int visibleIndex, object keyValue, object cellValue, object dataItem)
        {
            Cell = cell;
            DataColumn = column;
            VisibleIndex = visibleIndex;
            KeyValue = keyValue;
            CellValue = cellValue;
            DataItem = dataItem;
        }

        public TableCell Cell { get; private set; }

        public GridViewDataColumn DataColumn { get; private set; }

        public int VisibleIndex { get; private set; }

        public object KeyValue { get; private set; }

        public object CellValue { get; private set; }

        internal object DataItem { get; private set; }

        /// <summary>
        /// Another field's value of the same row.
        /// </summary>
        public object GetValue(string fieldName)
        {
            return DataValues.Get(DataItem, fieldName);
        }
    }

    public delegate void ASPxGridViewTableDataCellEventHandler(object sender, ASPxGridViewTableDataCellEventArgs e);

    /// <summary>
    /// A grid bound to rows: its columns, the rows that pass (VisibleRowCount), the first row of
    /// the shown page (VisibleStartIndex) and the values of any row by its index.
    /// </summary>
    public class ASPxGridView
    {
        private readonly GridViewColumnCollection _columns;
        private readonly ASPxGridViewPagerSettings _settingsPager;
        private readonly IList _rows;

        protected ASPxGridView(GridViewColumnCollection columns, ASPxGridViewPagerSettings settingsPager, IList rows)
        {
            _columns = columns ?? new GridViewColumnCollection();
            _settingsPager = settingsPager ?? new ASPxGridViewPagerSettings();
            _rows = rows ?? new ArrayList();
        }

        public string KeyFieldName { get; set; }

        public GridViewColumnCollection Columns
        {
            get { return _columns; }
        }

        public ASPxGridViewPagerSettings SettingsPager
        {
            get { return _settingsPager; }
        }

        public int PageIndex { get; set; }

        public int PageCount
        {
            get
            {
                int size = _settingsPager.PageSize;
                if (size <= 0)
                    return _rows.Count > 0 ? 1 : 0;
                return (_rows.Count + size - 1) / size;
            }
        }

        public int VisibleRowCount
        {
            get { return _rows.Count; }
        }

        public int VisibleStartIndex
        {
            get { return _settingsPager.PageSize <= 0 ? 0 : PageIndex * _settingsPager.PageSize; }
        }

        /// <summary>
        /// The row object at a visible index, or null outside the rows.
        /// </summary>
        public object GetRow(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < _rows.Count ? _rows[visibleIndex] : null;
        }

        public object GetRowKey(int visibleIndex)
        {
            return string.IsNullOrEmpty(KeyFieldName) ? null : DataValues.Get(GetRow(visibleIndex), KeyFieldName);
        }

        public object GetRowValues(int visibleIndex, string fieldName)
        {
            return DataValues.Get(GetRow(visibleIndex), fieldName);
        }

        /// <summary>
        /// The values of several fields of a row: one field gives its value, more give an
        /// object[] in the order asked.
        /// </summary>
        public object GetRowValues(int visibleIndex, params string[] fieldNames)
        {
            if (fieldNames == null || fieldNames.Length == 0)
                return null;
            if (fieldNames.Length == 1)
                return GetRowValues(visibleIndex, fieldNames[0]);
            object[] values = new object[fieldNames.Length];
            for (int i = 0; i < fieldNames.Length; i++)
                values[i] = GetRowValues(visibleIndex, fieldNames[i]);
            return values;
        }
    }

    /// <summary>
    /// The control that a column's data item template is instantiated into: the grid, the row's
    /// index and its data.
    /// </summary>
    public class GridViewDataItemTemplateContainer : Control
    {
        public GridViewDataItemTemplateContainer(ASPxGridView grid, GridViewDataColumn column, int visibleIndex)
        {
            Grid = grid;
            Column = column;
            VisibleIndex = visibleIndex;
        }

        public ASPxGridView Grid { get; private set; }

        public GridViewDataColumn Column { get; private set; }

        public int VisibleIndex { get; private set; }

        public int ItemIndex
        {
            get { return VisibleIndex; }
        }
    }
}
