/*
 * Builds DevExpress MVC grid columns for a business object type from its cached default column
 * list, and turns coded column values into display text. SetDefaultColumns picks the grid's key
 * field and orders columns by the SortColumns table and then by cached sequence. For each column
 * it then chooses one of five kinds: a hyperlink to the lookup page, a combo box filled by
 * FillComboBoxHeader, a check box, a foreign-key hyperlink, or a plain data column.
 * PatchUserTableColumns can then rename or hide the User-numbered columns from the global user
 * table list. GetComboBoxDescription maps the same coded fields to text outside the grid, and
 * SortColumns is static state read by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web.Mvc;
using DevExpress.Web.ASPxGridView;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using System.Web.Mvc;
using System.Reflection;
using ValviVik.PrireZa.Data.Util;
using PrireZa.Web.Base.Resources;
using System.Web;
using ValviVik.PrireZa.Util.DataHelper;

namespace PrireZa.Web.Base.Util.Helper
{
    using Colmtypes = Dictionary<Type, string[]>;

    public static class MvcGridColumnHelper
    {
        /// <summary>
        /// Shortcut with child foreign-key hyperlinks and width sizing both turned off.
        /// </summary>
        public static void SetDefaultColumns(GridViewSettings settings, Type objectType, System.Web.Mvc.UrlHelper Url, bool showHyperLink, bool patchUserTableColumns)
            { SetDefaultColumns( settings, objectType, Url, showHyperLink, false, patchUserTableColumns, false); }

        /// <summary>
        /// Shortcut that keeps the child hyperlink choice but turns off width sizing from the
        /// database column size.
        /// </summary>
        public static void SetDefaultColumns(GridViewSettings settings, Type objectType, System.Web.Mvc.UrlHelper Url, bool showHyperLink, bool showChildHyperLink, bool patchUserTableColumns)
            { SetDefaultColumns(settings, objectType, Url, showHyperLink, showChildHyperLink, patchUserTableColumns, false); }

        /// <summary>
        /// Adds columns only when the grid holds fewer columns than the cache, so a grid already
        /// holding at least as many columns is left as it is; the user-table patch at the end runs
        /// either way. showHyperLink links the key column to its lookup page, showChildHyperLink
        /// links foreign-key columns to their parent's page, and applyFieldDisplayWidth sizes plain
        /// columns from the database column size.
        /// </summary>
        public static void SetDefaultColumns(GridViewSettings settings, Type objectType, System.Web.Mvc.UrlHelper Url, bool showHyperLink, bool showChildHyperLink, bool patchUserTableColumns, bool applyFieldDisplayWidth)
        {
            CachedColumnList columns = GridViewManager.GetDefaultColumns(objectType);

            if (settings.Columns.Count < columns.Count)
            {
                List<Csla.WORMapper.Util.ReferentialIntegrityRule> referentialIntegrityRules = null;
                String keyfield_name = null;
                PropertyPageInfo ppi;
                bool fHaslookup;

                // The primary key name is looked up only when a key hyperlink is wanted or the
                // grid has no key field yet; a failed lookup is swallowed and leaves the name
                // null, which turns off the key hyperlink.
                if (showHyperLink || String.IsNullOrEmpty(settings.KeyFieldName))
                {
                    try { keyfield_name = ValviVik.PrireZa.Util.DataHelper.Global.GetPrimaryKey(objectType.Name); }
                    catch (Exception ) { }
                }

                fHaslookup = false;
                if (String.IsNullOrEmpty(settings.KeyFieldName))
                {
                    if (!String.IsNullOrEmpty(keyfield_name))
                    {
                        // The database column name is replaced by the mapped property name,
                        // because grid field names are property names.
                        DataColumnInfo key_info = Csla.WORMapper.DatabaseHelper.GetColumnInfo(objectType, keyfield_name);
                        keyfield_name = key_info.MappedPropertyName;
                        settings.KeyFieldName = key_info.MappedPropertyName;
                    }
                    else if (columns != null)
                    {
                        // With no primary key known, a column named Id (any case) becomes the key,
                        // otherwise the first cached column does.
                        settings.KeyFieldName = columns.Exists(q => q.FieldName.Equals("Id", StringComparison.CurrentCultureIgnoreCase)) ? "Id" : columns[0].FieldName;
                    }
                }
                // Fields listed for this type are numbered 0, 1, 2 in list order; names with no
                // matching cached column are skipped without using up a number, so for PO the
                // field PODate gets 0 and VendorPO gets 1.
                if (SortColumns.Keys.Contains(objectType))
                {
                    int sequence = 0;
                    foreach (String sort in SortColumns[objectType])
                    {
                        CachedColumn cc = columns.FirstOrDefault(q => q.FieldName.Equals(sort, StringComparison.CurrentCultureIgnoreCase));
                        if (cc != null) cc.Sequence = sequence++;
                    }
                }
                // Columns still without a sequence (negative) are numbered from the column count
                // upward in cached order: with 12 columns the first gets 12, the next 13.
                int max_sequence = columns.Count;
                foreach (CachedColumn cc in columns.Where(q => q.Sequence < 0)) cc.Sequence = max_sequence++;

                foreach (CachedColumn column in columns.OrderBy(q => q.Sequence))
                {
                    // Null when the field name has no public property on the type; the type checks
                    // below then fall through to a plain column.
                    PropertyInfo property = objectType.GetProperty(column.FieldName);
                    MVCxGridViewColumn dcb = new MVCxGridViewColumn(column.FieldName, MVCxGridViewColumnType.ComboBox);
                    MVCxGridViewColumn dce = new MVCxGridViewColumn(column.FieldName, MVCxGridViewColumnType.CheckBox);
                    // Example: caption "Vendor PO" on field VendorPO with no translations; the
                    // first lookup returns "Vendor PO", so the field name is tried, returns
                    // "VendorPO", and the caption falls back to "Vendor PO".
                    String caption = MultiLanguageHelper.Localize(column.Caption);
                    if (caption.Equals(column.Caption)) caption = MultiLanguageHelper.Localize(column.FieldName);  // Try to localize the fieldname if the Caption field is non-translatable
                    if (caption.Equals(column.FieldName)) caption = column.Caption;     // If not found, replace with Caption

                    // User1 - User6 columns are filtered.  Choose first one to display the usertable name.
                    if (column.FieldName == "User1" || column.FieldName == "User2" || column.FieldName == "User3" || column.FieldName == "User4" || column.FieldName == "User5" || column.FieldName == "User6")
                        caption = UserTableInfoList.GlobalList.Where(q => q.FieldName == column.FieldName).FirstOrDefault().Name;
                    // The key column takes this branch whenever key hyperlinks are on, so if the
                    // type has no lookup page or the user lacks view or edit permission it falls
                    // through to a plain column and never becomes a combo box or check box.
                    if (showHyperLink && keyfield_name != null && keyfield_name.Equals(column.FieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        fHaslookup = PropertyPageHelper.LookupTable.TryGetValue(objectType, out ppi);
                        if (fHaslookup && PropertyPageHelper.HasViewOrEditPermission(objectType))
                        {
                            // Key will be displayed using a hyperlink
                            MVCxGridViewColumn dch = new MVCxGridViewColumn(column.FieldName, caption, MVCxGridViewColumnType.HyperLink);
                            DevExpress.Web.ASPxEditors.HyperLinkProperties item = dch.PropertiesEdit as DevExpress.Web.ASPxEditors.HyperLinkProperties;
                            // The route value is the literal {0}, which Url.Action escapes;
                            // decoding restores the braces so the grid can substitute each row's
                            // key value as a format placeholder.
                            String url = Url.Action(ppi.ActionName, ppi.ControllerName, new System.Web.Routing.RouteValueDictionary { { ppi.Key1, "{0}" } });
                            item.NavigateUrlFormatString = HttpUtility.UrlDecode(url);
                            item.Style.CssClass = "dxBodyHyperlink";
                            item.Style.Font.Underline = false;
                            settings.Columns.Add(dch);
                            continue;
                        }
                    }
                    else if (column.FieldName == "ItemType" || column.FieldName == "BinType" || column.FieldName == "Type" || column.FieldName == "EmployeeFODControl" || column.FieldName == "WOTypeNo" || column.FieldName == "WOStatusNo" || column.FieldName == "ReqStatusNo" || column.FieldName == "ReqDetStatusNo" || column.FieldName == "RelationshipTypeId" || column.FieldName == "PriceType" || column.FieldName == "POStatusNo")
                    {
                        // Each name in the list above has a matching case in FillComboBoxHeader's
                        // switch; a name without one would get a combo box holding only the clear
                        // button. settings.Name becomes the client object name in the clear
                        // script.
                        FillComboBoxHeader(column.FieldName, dcb, settings.Name);
                        dcb.FieldName = column.FieldName;
                        dcb.Caption = caption;
                        settings.Columns.Add(dcb);
                        continue;
                    }
                    else if (property != null && (property.PropertyType.Equals(typeof(Nullable<Boolean>)) || property.PropertyType.Equals(typeof(Nullable<Byte>))))
                    {
                        // Boolean fields may display as a checkbox
                        dce.FieldName = column.FieldName;
                        // Only nullable bool and nullable byte properties become check boxes; a
                        // plain bool property gets a default column with value filtering.
                        dce.Caption = caption;
                        settings.Columns.Add(dce);
                        continue;
                    }
                    else
                    {
                        if (showChildHyperLink)
                        {
                            // The foreign-key rules are fetched at most once per call, by the
                            // first column that reaches here, and reused for later columns.
                            if (referentialIntegrityRules == null) referentialIntegrityRules = Csla.WORMapper.Util.ReferentialIntegrityRules.GetForeignKeyRules(objectType);
                            // A column counts as a foreign key when some rule's foreign column
                            // name equals its field name, ignoring case.
                            Csla.WORMapper.Util.ReferentialIntegrityRule rule = referentialIntegrityRules.Find(x => x.ForeignColumnName.Equals(column.FieldName, StringComparison.OrdinalIgnoreCase));
                            if (showChildHyperLink && rule != null)
                            {   // Descriptions will be displayed using text except for those having valid MasterProgram lookup
                                fHaslookup = PropertyPageHelper.LookupTable.TryGetValue(rule.PrimaryType, out ppi);
                                if (fHaslookup && PropertyPageHelper.HasViewOrEditPermission(rule.PrimaryType))
                                {   
                                    // Key will be displayed using a hyperlink
                                    MVCxGridViewColumn dch = new MVCxGridViewColumn(column.FieldName, PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(column.FieldName), MVCxGridViewColumnType.HyperLink);
                                    DevExpress.Web.ASPxEditors.HyperLinkProperties item = dch.PropertiesEdit as DevExpress.Web.ASPxEditors.HyperLinkProperties;
                                    String url = Url.Action(ppi.ActionName, ppi.ControllerName, new System.Web.Routing.RouteValueDictionary { { ppi.Key1, "{0}" } });
                                    item.NavigateUrlFormatString = HttpUtility.UrlDecode(url);
                                    item.Style.CssClass = "dxBodyHyperlink";
                                    item.Style.Font.Underline = false;
                                    settings.Columns.Add(dch);
                                    continue;
                                }
                            }
                        }

                    }

                    // No lookup or hyperlink specified, proceed to create a default column.
                    GridViewDataColumn dc = new GridViewDataColumn(column.FieldName, caption);
                    // Properties of types other than String and Boolean filter by display text;
                    // strings, plain booleans and fields with no matching property filter by raw
                    // value.
                    if (property != null && !property.PropertyType.Equals(typeof(String)) && !property.PropertyType.Equals(typeof(Boolean)))
                        dc.Settings.FilterMode = ColumnFilterMode.DisplayText;
                    else dc.Settings.FilterMode = ColumnFilterMode.Value;
                    dc.Settings.AllowAutoFilterTextInputTimer = DevExpress.Utils.DefaultBoolean.False;
                    if (applyFieldDisplayWidth)
                    {
                        DataColumnInfo obCol = Csla.WORMapper.DatabaseHelper.GetColumnInfo(objectType, column.FieldName);
                        // Columns larger than 25 in the database get 6 pixels per unit, or 500
                        // once the size passes 90: size 40 gives 240 pixels, size 200 gives 500;
                        // missing column info or sizes up to 25 give 100 pixels.
                        if (obCol != null && obCol.ColumnSize > 25) dc.Width = System.Web.UI.WebControls.Unit.Pixel(obCol.ColumnSize > 90 ? 500 : obCol.ColumnSize * 6);
                        else dc.Width = System.Web.UI.WebControls.Unit.Pixel(100);
                    }
                    settings.Columns.Add(dc);
                }
            }

            // Runs even when no columns were added above, so it acts on whatever columns the grid
            // already holds.
            if (patchUserTableColumns) PatchUserTableColumns(settings);

        }

        /// <summary>
        /// Turns a combo box column into a filter editor for one coded field. It adds a clear
        /// button whose click filters this column by an empty value. It also adds one item per list
        /// entry, showing the entry's value as text and storing its key as the item value.
        /// </summary>
        static private void FillComboBoxHeader(string Column, MVCxGridViewColumn dcb, String gridname)
        {
            DevExpress.Web.ASPxEditors.ComboBoxProperties comboBoxProperties = dcb.PropertiesEdit as DevExpress.Web.ASPxEditors.ComboBoxProperties;
            DevExpress.Web.ASPxEditors.EditButton eb = new DevExpress.Web.ASPxEditors.EditButton();
            eb.Image.Url = @"~/Content/Images/cmgrid/actions_close_16x16gray.png";
            comboBoxProperties.Buttons.Add(eb);
            // The script calls AutoFilterByColumn on the client object named after the grid; index
            // 0 is the clear button added just above.
            comboBoxProperties.ClientSideEvents.ButtonClick = "function (s,e) { if (e.buttonIndex == 0) { " + gridname + ".AutoFilterByColumn('" + Column + "', ''); } }";
            switch (Column)
            {
                // System Tables
                case "ReqDetStatusNo":
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.RequestDetailStatusList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
                case "ReqStatusNo":      
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.RequestStatusList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
                case "WOStatusNo":       
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.WOStatusList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
                case "WOTypeNo":         
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.WOTypeList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
                case "EmployeeFODControl":       
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.EmployeeFODControlList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
                case "ItemType":         
                    // ItemType, PriceType and BinType texts are translated through WebKeywords and
                    // fall back to the raw list text when no resource exists; the other lists show
                    // their text untranslated.
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.ItemTypeList.GetList()) comboBoxProperties.Items.Add(PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(item.Value) != null ? PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(item.Value) : item.Value, item.Key);
                    break;
                case "PriceType":         
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.PriceTypeList.GetList()) comboBoxProperties.Items.Add(PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(item.Value) != null ? PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(item.Value) : item.Value, item.Key);
                    break;
                case "BinType":          
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.BinTypeList.GetList()) comboBoxProperties.Items.Add(PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(item.Value) != null ? PrireZa.Web.Base.Resources.WebKeywords.ResourceManager.GetString(item.Value) : item.Value, item.Key); 
                    break;
                case "Type":         
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.POTypeList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
                case "POStatusNo":
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.POStatusList.GetList()) { comboBoxProperties.Items.Add(item.Value, item.Key); }
                    break;
                case "RelationshipTypeId":
                    foreach (var item in ValviVik.PrireZa.Data.NameValueLists.RelationshipTypeList.GetList()) comboBoxProperties.Items.Add(item.Value, item.Key);
                    break;
            }
        }

        /// <summary>
        /// Returns display text for a stored column value. Coded fields parse the value as a signed
        /// byte, so a non-numeric value or one outside -128 to 127 makes Convert.ToSByte throw.
        /// Flag-like columns (names starting with Inactive, containing Disabled, or TrackLotNumber)
        /// become Checked or Unchecked. Every other column returns the value unchanged.
        /// </summary>
        static public string GetComboBoxDescription(string column, string value)
        {
            switch (column)
            {
                // System Tables
                case "ReqDetStatusNo":
                    value = ValviVik.PrireZa.Data.NameValueLists.RequestDetailStatusList.GetDescription(Convert.ToSByte(value));
                    break;
                case "ReqStatusNo":
                    value = ValviVik.PrireZa.Data.NameValueLists.RequestStatusList.GetDescription(Convert.ToSByte(value));
                    break;
                case "WOStatusNo":
                    value = ValviVik.PrireZa.Data.NameValueLists.WOStatusList.GetDescription(Convert.ToSByte(value));
                    break;
                case "WOTypeNo":
                    value = ValviVik.PrireZa.Data.NameValueLists.WOTypeList.GetDescription(Convert.ToSByte(value));
                    break;
                case "EmployeeFODControl":
                    value = ValviVik.PrireZa.Data.NameValueLists.EmployeeFODControlList.GetDescription(Convert.ToSByte(value));
                    break;
                case "ItemType":
                    value = ValviVik.PrireZa.Data.NameValueLists.ItemTypeList.GetDescription(Convert.ToSByte(value));
                    break;
                case "PriceType":
                    value = ValviVik.PrireZa.Data.NameValueLists.PriceTypeList.GetDescription(Convert.ToSByte(value));
                    break;
                case "BinType":
                    value = ValviVik.PrireZa.Data.NameValueLists.BinTypeList.GetDescription(Convert.ToSByte(value));
                    break;
                case "Type":
                    value = ValviVik.PrireZa.Data.NameValueLists.POTypeList.GetDescription(Convert.ToSByte(value));
                    break;
                case "POStatusNo":
                    value = ValviVik.PrireZa.Data.NameValueLists.POStatusList.GetDescription(Convert.ToSByte(value));
                    break;
                case "RelationshipTypeId":
                    value = ValviVik.PrireZa.Data.NameValueLists.RelationshipTypeList.GetDescription(Convert.ToSByte(value));
                    break;
                default:
                    // Example: "1" or "True" gives Checked; "0", "yes" or null gives Unchecked.
                    if((column.StartsWith("Inactive") || column.Contains("Disabled")) || column.Equals("TrackLotNumber"))
                        value = value != null && (value.ToString() == "1" || Boolean.TrueString.Equals(value.ToString(), StringComparison.CurrentCultureIgnoreCase)) ? "Checked" : "Unchecked";
                    break;
            }
            return value;
        }

        /// <summary>
        /// Renames or hides grid data columns whose field name ends in User followed by exactly one
        /// character, using the global user table list.
        /// </summary>
        private static void PatchUserTableColumns(GridViewSettings settings)
        {
            foreach (var c in settings.Columns.OfType<GridViewDataColumn>())
            {
                // segoffs is where User would start if the name ended in User plus one character:
                // for User3 (length 5) it is 0, for CustomUser2 (length 11) it is 6; names shorter
                // than 5 are skipped.
                int segoffs = c.FieldName.Length - ("User".Length + 1);  // "User" = 4
                if (segoffs < 0) continue;
                // Searching from segoffs and requiring the hit at segoffs checks that User sits
                // exactly there; for AUser12 the search from 2 finds nothing and the column is
                // left alone.
                int segment = c.FieldName.IndexOf("User", segoffs);
                if (segment == segoffs)
                {
                    // The last character is the user number, so User3 reads list index 2; a
                    // non-digit there makes Convert.ToInt32 throw.
                    int userNumber = Convert.ToInt32(c.FieldName.Substring(c.FieldName.Length - 1));
                    ValviVik.PrireZa.Data.Util.UserTableInfo info = (ValviVik.PrireZa.Data.Util.UserTableInfoList.GlobalList)[userNumber-1];
                    // Used user tables show their configured name; unused ones get the generic
                    // UserN caption and are hidden.
                    if (info.IsUsed())
                    {
                        c.Caption = info.Name;
                    }
                    else
                    {
                        c.Caption = "User" + userNumber.ToString();
                        c.Visible = false ;
                    }
                }
            }
        }

        /// <summary>
        /// Display order per type for SetDefaultColumns: listed field names are numbered first in
        /// this order, and types not listed keep their cached sequence.
        /// </summary>
        public static Colmtypes SortColumns = new Colmtypes()
        {
        {typeof(ValviVik.PrireZa.Data.PO), new string[]{"PODate", "VendorPO", "PONumber", "Type", "POStatusNo" } }
        };
    }
}
