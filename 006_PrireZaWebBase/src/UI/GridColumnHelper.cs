using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using PrireZa.Web.Base.Util.Helper;

using DevExpress.Data.Filtering;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.Mvc;

using Csla.WORMapper.Util;
using System.Collections.ObjectModel;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace PrireZa.Web.Base.UI
{
    public class GridColumnHelper : Dictionary<Type, Dictionary<string, GridColumnHelper.Editor>>
    {
        /// <summary>
        /// List of properties for each Business Object that have custom columns in the GridView
        /// </summary>

        public static Dictionary<Type, string[]> SortColumns = new Dictionary<Type, string[]>()
        {
            {typeof(PO), new string[] {"PODate", "VendorPO", "PONumber", "Type", "POStatusNo"}}
        };

        /// <summary>
        /// For table views, this is the mapped column name for each table.  The value can
        /// also be null, in which case the row is never considered active
        /// </summary>
        public static Dictionary<Type, string> IsActiveRecordColumn = new Dictionary<Type, string>()
        {
            { typeof(ValviVik.PrireZa.Data.EMPLOYEE), "EmployeeInactive" },
            { typeof(ValviVik.PrireZa.Data.INVENTRY), "InactiveItem" },
            { typeof(ValviVik.PrireZa.Data.VENDOR), "VendorInactive" },
            { typeof(User1), "UserInactive" },
            { typeof(User2), "UserInactive" },
            { typeof(User3), "UserInactive" },
            { typeof(User4), "UserInactive" },
            { typeof(User5), "UserInactive" },
            { typeof(User6), "UserInactive" },
            { typeof(ValviVik.PrireZa.Data.STATION), "InactiveItem" }
        };

        /// <summary>
        /// Static, so layouts built for one request are reused by every later request whose grid
        /// name, culture and permission digits match (see GetColumnCacheKey).
        /// </summary>
        private static Dictionary<string, MVCxGridViewColumnCollection> CachedGridColumns = new Dictionary<string, MVCxGridViewColumnCollection>();

        /// <summary>
        /// Permissions that change how grid columns are built; cached layouts are kept per combination
        /// </summary>
        private static readonly string[] ColumnPermissions = new string[] { "Inventory:Cost Information", "Misc:Distributor Cost", "Misc:Security" };

        private static string GetColumnCacheKey(string gridName)
        {
            // The key is the grid name, the current UI culture name, then one digit per entry in
            // ColumnPermissions, in that array's order: "1" when the current user has the
            // permission, "0" when not. For example, "OrderGrid|en-US|101" means cost and security
            // access but no distributor cost. Reordering or extending ColumnPermissions changes every key.
            return gridName + "|" + CultureInfo.CurrentUICulture.Name + "|" + string.Join(string.Empty, ColumnPermissions.Select(p => SecurityManager.Global.CurrentUserHasAccessTo(p) ? "1" : "0").ToArray());
        }

        private static Dictionary<Type, List<ReferentialIntegrityRule>> CachedIntegrityRules = new Dictionary<Type, List<ReferentialIntegrityRule>>();

        /// <summary>
        /// A utility routine to add/update the columns collection in a grid view with the standard columns
        /// used throughout most of the CM screens.  This routine can be used in all of our core screens.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="listType"></param>
        public static void SetDefaultColumns(GridViewSettings settings, Type listType, bool showHyperLink = true, bool showChildHyperLink = true, bool applyFieldDisplayWidth = true, bool UseCache = true)
        {
            // The key field is resolved before the cache lookup so an explicitly set KeyFieldName
            // is kept. The database primary key is only used when none was given.
            if (string.IsNullOrEmpty(settings.KeyFieldName))
            {
                string primaryKeyName = null;
                // A failed primary key lookup is ignored. KeyFieldName then stays empty and is
                // chosen from the columns further down.
                try
                {
                    primaryKeyName = ValviVik.PrireZa.Util.DataHelper.Global.GetPrimaryKey(listType.Name);
                }
                catch (Exception)
                {
                }
                if (!string.IsNullOrEmpty(primaryKeyName))
                {
                    // The primary key is a database column name. The grid binds to the mapped
                    // property name instead.
                    DataColumnInfo info = Csla.WORMapper.DatabaseHelper.GetColumnInfo(listType, primaryKeyName);
                    primaryKeyName = info.MappedPropertyName;
                    settings.KeyFieldName = info.MappedPropertyName;
                }
            }

            string cacheKey = GetColumnCacheKey(settings.Name);
            if (UseCache && CachedGridColumns.ContainsKey(cacheKey))
            {
                // Assign copies the cached column definitions into this grid. The build below is
                // skipped entirely.
                settings.Columns.Assign(CachedGridColumns[cacheKey]);

                // In above assignment – Key field name resets to "None" so set the KeyFieldName if not set explicitly
                if(string.IsNullOrEmpty(settings.KeyFieldName))
                    settings.KeyFieldName = settings.Columns.Cast<MVCxGridViewColumn>().Any(q => q.FieldName.Equals("Id", StringComparison.CurrentCultureIgnoreCase)) ? "Id" : ((MVCxGridViewColumn)settings.Columns[0]).FieldName;
                
                return;
            }

            // Columns built on a cache miss start with Sequence below zero unless already
            // numbered. Only the values assigned below decide the order.
            CachedColumnList columns = GridViewManager.GetDefaultColumns(listType);
            // Falls back to an "Id" column (any case) when present, otherwise to the first
            // column's field name.
            if (string.IsNullOrEmpty(settings.KeyFieldName))
                settings.KeyFieldName = columns.Exists(q => q.FieldName.Equals("Id", StringComparison.CurrentCultureIgnoreCase)) ? "Id" : columns[0].FieldName;

            // Listed field names get sequences 0, 1, 2, ... in list order. Names not present in
            // the grid are skipped without using up a number.
            if (SortColumns.Keys.Contains(listType))
            {
                int index = 0;
                foreach (string sort in SortColumns[listType])
                {
                    CachedColumn column = columns.FirstOrDefault(q => q.FieldName.Equals(sort, StringComparison.CurrentCultureIgnoreCase));
                    if (column != null) column.Sequence = index++;
                }
            }

            // apply sequence numbers to all un-numbered columns, so they are appended
            // to the sorted columns
            int seq = columns.Count;
            // For example, with 12 columns where 3 were numbered 0 to 2, the other 9 get 12
            // through 20. The gap does not matter because only the relative order is used.
            foreach (CachedColumn col in columns.Where(q => q.Sequence < 0))
                col.Sequence = seq++;

            // Add the sorted columns in the assigned sorted order

            DataColumnInfoCollection cols = null;
            // Column size information is optional. If it cannot be read, cols stays null and
            // widths are left at the grid default.
            try
            {
                if (applyFieldDisplayWidth)
                    cols = Csla.WORMapper.DatabaseHelper.GetColumnInfoCollection(listType);
            }
            catch { }
            foreach (CachedColumn column in columns.OrderBy(q => q.Sequence))
            {
                // Only the key field column can become a link to the row's own detail page.
                // Foreign-key links are decided inside GetColumn.
                MVCxGridViewColumn col = GridColumnHelper.StaticHelper.GetColumn(listType, column, showHyperLink && column.FieldName.Equals(settings.KeyFieldName, StringComparison.CurrentCultureIgnoreCase), showChildHyperLink);
                // Filtering waits for the user to confirm input instead of firing on a typing
                // timer.
                col.Settings.AllowAutoFilterTextInputTimer = DevExpress.Utils.DefaultBoolean.False;
                PropertyInfo propertyInfo = listType.GetProperty(column.FieldName);
                // Non-string, non-bool properties, such as lookups, numbers and dates, filter on
                // the text the user sees rather than on the stored value. Unknown properties
                // filter by value.
                if (propertyInfo != null && !propertyInfo.PropertyType.Equals(typeof(string)) && !propertyInfo.PropertyType.Equals(typeof(bool)))
                    col.Settings.FilterMode = ColumnFilterMode.DisplayText;
                else
                    col.Settings.FilterMode = ColumnFilterMode.Value;
                if (applyFieldDisplayWidth && cols != null)
                {
                    DataColumnInfo columnInfo = cols.FindMappedProperty(column.FieldName);
                    // Width is 4 pixels per character of column size, capped at 360 above size 90.
                    // For example, size 50 gives 200px and size 91 gives 360px. Size 25 or less,
                    // or a column not found, gives 100px.
                    if (columnInfo != null && columnInfo.ColumnSize > 25)
                        col.Width = System.Web.UI.WebControls.Unit.Pixel(columnInfo.ColumnSize > 90 ? 360 : columnInfo.ColumnSize * 4);
                    else
                        col.Width = System.Web.UI.WebControls.Unit.Pixel(100);
                }

                settings.Columns.Add(col);
            }
            // Only the first build for a key is stored. The grid's own column collection is
            // stored, and later hits copy from it with Assign.
            lock (CachedGridColumns)
            {
                if (!CachedGridColumns.ContainsKey(cacheKey))
                    CachedGridColumns.Add(cacheKey, settings.Columns);
            }
        }

        /// <summary>
        /// Make static so all controllers of this type share the cache
        /// Cached reference to the Dictionary lookup of the members of a given type
        /// </summary>
        public static GridColumnHelper StaticHelper = new GridColumnHelper();

        /// <summary>
        /// A delegate definition for a routine used to create a grid editor
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public delegate MVCxGridViewColumn CreateEditorHandler(Editor e);

        /// <summary>
        /// An Editor is the private definition of how a column in a given DataType
        /// can be edited in a GridView
        /// </summary>
        public class Editor
        {
            private Type _fieldType;
            private string _displayName;

            /// <summary>
            /// A constructor that provides the basic information to create
            /// the grid editor, using the default lookup editor creator routine
            /// </summary>
            /// <param name="fieldName"></param>
            /// <param name="type"></param>
            public Editor(string fieldName, Type type)
                : this(fieldName, type, new CreateEditorHandler(GetDefaultLookupEditor))
            {
                // Repeats what the chained constructor already set.
                this.FieldName = fieldName;
                this.ObjectType = type;
            }
            /// <summary>
            /// A constructor that provides all information needed to create
            /// the grid view editor
            /// </summary>
            /// <param name="fieldName"></param>
            /// <param name="type"></param>
            /// <param name="creator"></param>
            public Editor(string fieldName, Type type, CreateEditorHandler creator)
            {
                this.FieldName = fieldName;
                this.ObjectType = type;
                this.Creator = creator;
                // Filtering is allowed by default. Only internal code can turn it off.
                this.AllowFilter = true;
            }

            /// <summary>
            /// The field name that this editor can create a grid editor for
            /// </summary>
            public string FieldName { get; set; }

            /// <summary>
            /// The type of the field (as a .NET Type)
            /// </summary>
            public Type FieldType
            {
                get
                {
                    return _fieldType;
                }
                set
                {
                    _fieldType = value;
                }
            }

            /// <summary>
            /// The custom display name (if any) of the field
            /// </summary>
            public string DisplayName
            {
                get
                {
                    return _displayName;
                }
                set
                {
                    _displayName = value;
                }
            }
            /// <summary>
            /// The type of the type that lists the data for this editor,
            /// this type must implement IList.
            /// </summary>
            public Type ObjectType { get; set; }

            /// <summary>
            /// A creator routine that creates a grid view editor for a column
            /// </summary>
            /// <remarks>
            /// Creator routines may be 'canned' in this class (generic, reusable)
            /// or they can be created for this class
            /// </remarks>
            public CreateEditorHandler Creator { get; protected set; }

            /// <summary>
            /// Specifies characteristics of the column that prevent AutoFiltering
            /// </summary>

            public bool AllowFilter { get; internal set; }

            /// <summary>
            /// Member to display for the Display member of the drop down
            /// </summary>
            public string DisplayMember { get; set; }

            /// <summary>
            /// Tag is a place to store arbitrary data associated with this editor
            /// </summary>
            public object Tag { get; set; }

            /// <summary>
            /// OverrideAllowEdit is a flag that is informational only, and allows this
            /// column editor to defer to a security restriction defined someplace else
            /// While this flag declaritively defines something that could otherwise be
            /// accomplished simply by overriding the values in the editor defintion,
            /// this allows a more logical way to read the code.
            /// </summary>
            public bool OverrideAllowEdit { get; set; }

            /// <summary>
            /// Returns a list for the columns source.  If the Editor's list type
            /// implements IList, its static GetList is invoked; otherwise the
            /// lookup list for the type is requested from the object list factory.
            /// </summary>
            /// <returns></returns>
            public IList GetList()
            {
                // A handled GetDataEvent takes precedence over both list sources below. Its
                // DataSource becomes null here if it is not an IList.
                if (GetDataEvent != null)
                {
                    GetDataEventArgs e = new GetDataEventArgs();
                    GetDataEvent(this, e);
                    if (e.Handled)
                    {
                        return e.DataSource as IList;
                    }
                }
                IList list;
                // List types are asked for a public static parameterless GetList, inherited ones
                // included because of FlattenHierarchy. Any other type is sent to the lookup list
                // factory with an empty filter.
                if (typeof(IList).IsAssignableFrom(ObjectType))
                {
                    list = (IList)ObjectType.InvokeMember("GetList",
                            BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod,
                            null,
                            null,
                            null);
                }
                else
                {
                    list = ObjectListFactory.GetLookupList(ObjectType, string.Empty);
                }
                return list;
            }

            public event GetDataEventHandler GetDataEvent;
            internal event GetObjectEventHandler<MVCxGridViewColumn> GetCustomRepositoryItem;

            /// <summary>
            /// Creates an PameRepositoryItem for this editor based on the
            /// current settings.
            /// </summary>
            /// <returns></returns>
            public MVCxGridViewColumn GetCustomEditor()
            {
                MVCxGridViewColumn repositoryItem = null;
                try
                {
                    // When GetCustomRepositoryItem has subscribers, Creator is never called. If no
                    // subscriber sets Handled, the result is null.
                    if (GetCustomRepositoryItem != null)
                    {
                        GetObjectEventArgs<MVCxGridViewColumn> e = new GetObjectEventArgs<MVCxGridViewColumn>();
                        GetCustomRepositoryItem(this, e);
                        if (e.Handled)
                            repositoryItem = e.RequestedObject;
                    }
                    else if (Creator != null)
                        repositoryItem = Creator(this);
                }
                catch (Exception)
                {
                    // A failing creator, for example a lookup list that cannot load, yields a
                    // plain read-only column instead of stopping the whole grid from building.
                    repositoryItem = new MVCxGridViewColumn();
                    repositoryItem.ReadOnly = true;
                }
                return repositoryItem;
            }
        }
        /// <summary>
        /// Registers the per-type editors. Registering the same type and property again keeps the
        /// first editor (see Add).
        /// </summary>
        public GridColumnHelper()
        {
            /* ======= PrireZa Classes ========= */
            #region PrireZa Classes

            Add(typeof(ActionCode), "IssueOption", typeof(ActionCodeIssueOptionList));
            Add(typeof(ActionCode), "OvrOrderOption", typeof(ReservationOrderOptionList));
            /* A */

            Add(typeof(AltVendor), "Cost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));

            AddUserFieldColumns(typeof(Asset));

            /* AV */
            Add(typeof(AVendor), "Freight", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));
            Add(typeof(AVendor), "OrderTotal", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));
            Add(typeof(AVendor), "OrderWithTax", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));
            Add(typeof(AVendor), "SalesTax", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));
            Add(typeof(AVendor), "OrderMax", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));
            Add(typeof(AVendor), "MinAmount", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));
            /* B */

            Add(typeof(BatchLog), "BatchEmployee", typeof(EMPLOYEE), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(BatchLog), "BatchIssuedTo", typeof(EMPLOYEE), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(BatchLog), "BatchHomeCrib", typeof(Crib), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(BatchLog), "BatchStatusCode", typeof(BatchStatusCodeList));
            Add(typeof(BatchLog), "BatchStatusDate", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(BatchLog), "BatchTransDate", new CreateEditorHandler(GetLongDateTimeEditor));

            Add(typeof(BINFIFO), "BinFIFOType", typeof(BinFIFOTypeList));
            Add(typeof(BINFIFO), "BinFIFODate", new CreateEditorHandler(GetLongDateTimeEditor));
            /* C */
            Add(typeof(CHECKOUT), "ItemType", typeof(ItemTypeList));
            Add(typeof(CHECKOUT), "Serialized", new CreateEditorHandler(GetNullableCheckEdit<int>));
            Add(typeof(CHECKOUT), "CheckoutFODControl", new CreateEditorHandler(GetNullableCheckEdit<byte>));
            Add(typeof(CHECKOUT), "DateIssued", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(CHECKOUT), "DATEDUE", new CreateEditorHandler(GetLongDateTimeEditor));
            /* C */

            Add(typeof(CommonItemAttributeValue), "AttributeTypeNo", typeof(AttributeTypeList));

            Add(typeof(CraftCode), "CraftHourlyRate", new CreateEditorHandler((e) => GetNumericEditor(e, "c2")));

            Add(typeof(Crib), "CribType", typeof(CribTypeList));
            Add(typeof(Crib), "SiteID", typeof(SiteProfileList));

            /* E */
            Add(typeof(ValviVik.PrireZa.BOL.Managers.EachOrderData), "StationAutoPurchase", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(ValviVik.PrireZa.BOL.Managers.EachOrderData), "OrderQuantity", new CreateEditorHandler(GetSpinEditorRepositoryItem));
            Add(typeof(ValviVik.PrireZa.BOL.Managers.EachOrderData), "Consignment", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(ValviVik.PrireZa.BOL.Managers.EachOrderData), "ItemType", typeof(ItemTypeList));
            Add(typeof(ValviVik.PrireZa.BOL.Managers.EachOrderData), "ThisCost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c4")));
            Add(typeof(ValviVik.PrireZa.BOL.Managers.EachOrderData), "Cost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));

            /* EMPLOYEE */

            Add(typeof(EMPLOYEE), "EmployeeFODControl", typeof(EmployeeFODControlList));
            // The badge number is masked only when the HideBadgeNumber option is on. Otherwise
            // this creator returns a plain column.
            Add(typeof(EMPLOYEE), "BadgeNumber", (e) =>
            {
                if (GlobalSettingsCache.Get("Options", "HideBadgeNumber", false))
                    return GetPermissionProtectedEditor(e, "Misc:Security");
                return new MVCxGridViewColumn();
            });
            Add(typeof(EMPLOYEE), "EmployeeInactive", new CreateEditorHandler(GetNullableCheckEdit<byte>));
            Add(typeof(EMPLOYEE), "DefaultLocale", new CreateEditorHandler((e) => GetLanguageLookupEditor(e)));
            Add(typeof(EMPLOYEE), "LoginDisabled", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(EMPLOYEE), "GroupAccount", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(EMPLOYEE), "Supervisor", typeof(EMPLOYEE), new CreateEditorHandler(GetPopupGridEdit));

            Add(typeof(EMPLOYEE), "WeekToDate", new CreateEditorHandler((e) => GetNumericEditor(e, "c2")));
            Add(typeof(EMPLOYEE), "MonthToDate", new CreateEditorHandler((e) => GetNumericEditor(e, "c2")));
            Add(typeof(EMPLOYEE), "YearToDate", new CreateEditorHandler((e) => GetNumericEditor(e, "c2")));

            AddUserFieldColumns(typeof(EMPLOYEE));

            /* E */

            Add(typeof(EventLog), "EventLogDate", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(EventLog), "EventLogType", typeof(EventLogTypeList));
            /* I */


            Add(typeof(INVENTRY), "AccessCode", typeof(AccessCodeList));

            Add(typeof(ValviVik.PrireZa.Data.Query.InKits), "Serialized", new CreateEditorHandler(GetNullableCheckEdit<int>));

            Add(typeof(INVENTRY), "CycleCountClassNo", typeof(CycleCountClassList));
            Add(typeof(INVENTRY), "InactiveItem", new CreateEditorHandler(GetNullableBoolCheckEdit)); // Is a nullable int, 0,1 or null, but checkbox may only be set for now to inactive
            Add(typeof(INVENTRY), "ItemClass", typeof(ItemClassList));
            Add(typeof(INVENTRY), "ItemType", typeof(ItemTypeList));
            Add(typeof(INVENTRY), "ItemStatusCode", typeof(ItemStatusList));

            // Price type affects cost, so users without cost access can see it but not change it.
            Add(typeof(INVENTRY), "PriceType", typeof(PriceTypeList), (e) =>
            {
                MVCxGridViewColumn col = GetDefaultLookupEditor(e);
                if (!SecurityManager.Global.CurrentUserHasAccessTo("Inventory:Cost Information"))
                    col.ReadOnly = true;
                return col;
            });
            Add(typeof(INVENTRY), "Serialized", new CreateEditorHandler(GetNullableCheckEdit<int>));
            Add(typeof(INVENTRY), "Price", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c4")));

            Add(typeof(ITEMCLASS), "ItemRestrictionOption", new CreateEditorHandler(GetIntegerMappedCheckEdit<byte>));

            Add(typeof(ItemInventory), "Serialized", new CreateEditorHandler(GetNullableCheckEdit<int>));
            Add(typeof(ItemInventory), "ItemType", typeof(ItemTypeList));
            Add(typeof(ItemInventory), "BinCount", new CreateEditorHandler(GetSpinEditorRepositoryItem));

            Add(typeof(ItemRelationship), "Predefined", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(ItemRelationship), "RelationshipTypeId", typeof(RelationshipTypeList));
            Add(typeof(ItemRelationship), "RelatedQuantity", new CreateEditorHandler(GetSpinEditorRepositoryItem));
            Add(typeof(ItemRelationship), "RelatedItemNumber", typeof(INVENTRY), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(ItemRelationship), "UsageType", typeof(UsageTypeList));

            Add(typeof(ItemSerial), "ItemType", typeof(ItemTypeList));
            Add(typeof(ItemSerial), "Status", typeof(SerialStatusList));
            Add(typeof(ItemSerial), "AssemblyStatus", typeof(AssemblyStatusList), (e) => GetDefaultLookupEditor(e, ValviVik.PrireZa.BOL.Properties.Resources.IDS_UNKNOWN));
            /* K */


            Add(typeof(KIT), "ItemNumber", typeof(INVENTRY), new CreateEditorHandler(GetPopupGridEdit));

            Add(typeof(KIT), "ItemType", typeof(ItemTypeList));
            Add(typeof(KIT), "Serialized", new CreateEditorHandler(GetNullableCheckEdit<int>));

            /* L */

            Add(typeof(License), "CheckInTime", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(License), "LicenseType", typeof(LicenseTypeList));
            Add(typeof(License), "RefreshTime", new CreateEditorHandler(GetLongDateTimeEditor));

            Add(typeof(LoginHistory), "LoginEventType", typeof(LoginEventTypeList));
            Add(typeof(LoginHistory), "LoginEventType", new CreateEditorHandler(GetLongDateTimeEditor));

            Add(typeof(LotNumber), "ItemType", typeof(ItemTypeList));
            Add(typeof(LotNumber), "LotInactive", new CreateEditorHandler(GetNullableBoolCheckEdit));

            /* P */
            Add(typeof(PendingOrder), "SuggestedQuantity", new CreateEditorHandler(GetSpinEditorRepositoryItem));
            Add(typeof(PendingOrder), "Cost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c4")));
            Add(typeof(PendingOrder), "DistCost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Misc:Distributor Cost", "c4")));
            Add(typeof(PendingOrder), "TotalSuggestedCost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));

            Add(typeof(PO), "POStatusNo", typeof(POStatusList));
            Add(typeof(PO), "Type", typeof(POTypeList));

            Add(typeof(ValviVik.PrireZa.Data.PODETAIL), "Cost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c4")));

            AddUserFieldColumns(typeof(ValviVik.PrireZa.Data.PODETAIL));
            /* R */

            Add(typeof(ValviVik.PrireZa.Data.ReasonCode), "MachineStatus", typeof(WOReasonCodeStatusList));
            Add(typeof(RecoveryBill), "RecBillStatusNo", typeof(RecoveryBillStatusList));
            /* S */


            Add(typeof(SerialStatusHistory), "Status", typeof(SerialStatusList));
            Add(typeof(SerialStatusHistory), "StatusDate", new CreateEditorHandler(GetLongDateTimeEditor));

            Add(typeof(SiteProfile), "SiteDefaultLocale", new CreateEditorHandler((e) => GetLanguageLookupEditor(e)));
            Add(typeof(SiteProfile), "SiteInactive", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(SiteProfile), "SiteTimeZoneID", new CreateEditorHandler((e) => GetTimeZoneEditor(e)));

            Add(typeof(STATION), "BinType", typeof(BinTypeList));
            Add(typeof(STATION), "PriceType", typeof(PriceTypeList));
            Add(typeof(STATION), "AutoDelete", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(STATION), "Consignment", new CreateEditorHandler(GetIntegerMappedCheckEdit<int>));
            Add(typeof(STATION), "CountType", new CreateEditorHandler(GetIntegerMappedCheckEdit<int>));
            Add(typeof(STATION), "StationAutoPurchase", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(STATION), "IsSurplus", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(STATION), "FIFOTrackingOption", new CreateEditorHandler(GetIntegerMappedCheckEdit<byte>));
            Add(typeof(STATION), "OverrideIssuePrice", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c2")));

            Add(typeof(STATION), "ItemType", typeof(ItemTypeList));
            Add(typeof(STATION), "InactiveItem", new CreateEditorHandler(GetNullableBoolCheckEdit)); // Is a nullable int, 0,1 or null, but checkbox may only be set for now to inactive
            Add(typeof(STATION), "Serialized", new CreateEditorHandler(GetIntegerMappedCheckEdit<int>));
            Add(typeof(STATION), "StopOrdering", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(STATION), "StopIssue", new CreateEditorHandler(GetNullableBoolCheckEdit));
            /* T */

            Add(typeof(TRANS), "Cost", new CreateEditorHandler((e) => GetProtectedCostEditor(e, "Inventory:Cost Information", "c4")));
            Add(typeof(TRANS), "Transdate", new CreateEditorHandler(GetLongDateTimeEditor));

            Add(typeof(Transfers), "TransferStatus", typeof(TransferStatusList));
            Add(typeof(Transfers), "ItemType", typeof(ItemTypeList));

            /* W */

            Add(typeof(WO), "DateCreated", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WO), "DateAssigned", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WO), "DateDue", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WO), "DateClosed", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WO), "WOStatusNo", typeof(WOStatusList));
            Add(typeof(WO), "WOTypeNo", typeof(WOTypeList));
            AddUserFieldColumns(typeof(WO));

            Add(typeof(WODef), "WOTypeNo", typeof(WOTypeList));
            Add(typeof(WODef), "WOStatusNo", typeof(WOStatusList));
            AddUserFieldColumns(typeof(WODef));

            Add(typeof(WODefSchedule), "Priority", typeof(WODefSchedulePriorityList));
            Add(typeof(WODefSchedule), "IntervalType", typeof(IntervalTypeList));

            Add(typeof(WODefSchedule), "ReasonCode", typeof(ReasonCode), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(WOLabor), "WOLaborEmployeeID", typeof(EMPLOYEE), new CreateEditorHandler(GetPopupGridEdit));


            Add(typeof(WOLabor), "WOLaborStartTime", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WOLabor), "WOLaborEndTime", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WOLocationHistory), "WOLocationId", typeof(WOLocation), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(WOLocationHistory), "WOLocationStartTime", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WOLocationHistory), "WOLocationEndTime", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WOStatusHistory), "WOStatusDate", new CreateEditorHandler(GetLongDateTimeEditor));
            Add(typeof(WOStatusHistory), "WOStatusNo", typeof(WOStatusList));

            Add(typeof(WOTask), "WOTaskComplete", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(WOTaskItem), "WOTIComplete", new CreateEditorHandler(GetNullableBoolCheckEdit));
            Add(typeof(WOTaskItem), "TaskQuantity", new CreateEditorHandler(GetSpinEditorRepositoryItem));

            Add(typeof(WOTaskItem), "ItemNumber", typeof(INVENTRY), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(WOTaskItem), "TaskActionCode", typeof(ActionCode), new CreateEditorHandler(GetPopupGridEdit));
            Add(typeof(WOTaskItem), "ActualActionCode", typeof(ActionCode), new CreateEditorHandler(GetPopupGridEdit));

            #endregion

            /* Custom Field Editors */
            #region Custom Field Editors

            // Add User field entries for columns mapped to other tables
            foreach (var dd in CustomFieldManager.GetCustomFieldCodes(
                dd => !string.IsNullOrEmpty(dd.DataSrcTable) && !dd.DataSrcTable.StartsWith("UDT") && string.IsNullOrEmpty(dd.JoinedTable)))
            {
                Type baseType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(dd.BaseTable);
                Type dataType = ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(dd.DataSrcTable);

                if (baseType != null && dataType != null)
                {
                    Add(baseType, dd.ColumnName, dataType, new CreateEditorHandler(GetPopupGridEdit));
                }
            }


            // Add entities for date and currency columns mapped directly to other tables
            foreach (var dd in CustomFieldManager.GetCustomFieldCodes(
                dd => string.IsNullOrEmpty(dd.DataSrcTable) && string.IsNullOrEmpty(dd.JoinedTable)))
            {
                if (dd.DataType == DataDictionary.CustomFieldDataType.DateTime)
                {
                    Add(ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(dd.BaseTable), dd.ColumnName, new CreateEditorHandler(GetShortDateTimeEditor));
                }
                else if (dd.DataType == DataDictionary.CustomFieldDataType.CURRENCY_ST)
                {
                    Add(ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(dd.BaseTable), dd.ColumnName, new CreateEditorHandler(GetSpinEditorRepositoryItem));
                }
            }
            #endregion
        }

        #region Static Helper Routines

        /// <summary>
        /// The cached list of the ids of all the time zones set on a computer
        /// </summary>
        public static List<string> _timeZoneList;
        public static List<string> GetTimeZoneList()
        {
            // Built on first use and then shared by all requests, so time zones added to the
            // machine later are not picked up until restart.
            if (_timeZoneList == null)
            {
                System.Collections.ObjectModel.ReadOnlyCollection<TimeZoneInfo> systemList = TimeZoneInfo.GetSystemTimeZones();
                _timeZoneList = new List<string>(systemList.Count);

                foreach (var z in systemList) _timeZoneList.Add(z.Id);
            }
            return _timeZoneList;
        }

        public static MVCxGridViewColumn GetTimeZoneEditor(Editor e)
        {
            MVCxGridViewColumn col = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.ComboBox);
            ComboBoxProperties lookup = col.PropertiesEdit as ComboBoxProperties;
            lookup.Items.AddRange(GetTimeZoneList());
            return col;
        }
        /// <summary>
        /// Checkbox for integer flag columns. Checked and unchecked map to 1 and 0 converted to T,
        /// such as byte or int, so they compare equal to the stored values.
        /// </summary>
        public static MVCxGridViewColumn GetIntegerMappedCheckEdit<T>(Editor e)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.CheckBox);
            CheckBoxProperties check = repositoryItem.PropertiesEdit as CheckBoxProperties;
            check.ValueChecked = Convert.ChangeType(1, typeof(T));
            check.ValueUnchecked = Convert.ChangeType(0, typeof(T));
            return repositoryItem;
        }

        /// <summary>
        /// Returns an MVC column that is editable for numeric values
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private static MVCxGridViewColumn GetSpinEditorRepositoryItem(GridColumnHelper.Editor e)
        {
            MVCxGridViewColumn r = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.SpinEdit);
            SpinEditProperties repositoryItem = r.PropertiesEdit as SpinEditProperties;

            // Only whole non-negative values from 0 up to Int32.MaxValue can be entered.
            repositoryItem.MinValue = 0;
            repositoryItem.MaxValue = Int32.MaxValue;
            return r;
        }

        /// <summary>
        /// Returns an MVC column that is used for editing date/time values
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private MVCxGridViewColumn GetLongDateTimeEditor(Editor e)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.DateEdit);
            DateEditProperties editor = repositoryItem.PropertiesEdit as DateEditProperties;
            // "G" shows the short date plus the long time in the current culture, so seconds are
            // kept.
            editor.EditFormatString = "G";
            editor.DisplayFormatString = "G";
            return repositoryItem;
        }

        /// <summary>
        /// Returns an MVC column that is editable for short DateTime
        /// values (Date Only)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private MVCxGridViewColumn GetShortDateTimeEditor(Editor e)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.DateEdit);
            DateEditProperties editor = repositoryItem.PropertiesEdit as DateEditProperties;
            // "d" shows only the short date. Any time part is not displayed.
            editor.EditFormatString = "d";
            editor.DisplayFormatString = "d";
            return repositoryItem;
        }

        /// <summary>
        /// Returns an MVC column that is editable as a nullable bool
        /// value (nullable data base fields)
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private MVCxGridViewColumn GetNullableBoolCheckEdit(Editor e)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn();
            repositoryItem.ColumnType = MVCxGridViewColumnType.CheckBox;
            repositoryItem.FieldName = e.FieldName;
            repositoryItem.Caption = e.DisplayName;
            // Filters on the displayed text, matching the other non-string columns in
            // SetDefaultColumns.
            repositoryItem.Settings.FilterMode =  ColumnFilterMode.DisplayText;
            return repositoryItem;
        }
        /// <summary>
        /// Returns an MVC column that is a checkbox, set using the
        /// input generic type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="e"></param>
        /// <returns></returns>

        private MVCxGridViewColumn GetNullableCheckEdit<T>(Editor e)
        {
            MVCxGridViewColumn repositoryItem = GetNullableBoolCheckEdit(e);
            CheckBoxProperties check = repositoryItem.PropertiesEdit as CheckBoxProperties;
            check.ValueChecked = Convert.ChangeType(1, typeof(T));
            check.ValueUnchecked = Convert.ChangeType(0, typeof(T));
            // A grayed third state maps to null, so null database values show as indeterminate
            // instead of unchecked.
            check.ValueGrayed = null;
            check.AllowGrayed = true;
            return repositoryItem;
        }

        /// <summary>
        /// Returns an MVC column that is used to mask a value (used for
        /// hiding the badge number)
        /// </summary>
        /// <param name="e"></param>
        /// <param name="permission"></param>
        /// <returns></returns>
        private static MVCxGridViewColumn GetPermissionProtectedEditor(Editor e, string permission)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn();
            repositoryItem.FieldName = e.FieldName;
            repositoryItem.Caption = e.DisplayName;

            // Without the permission the value is shown as password dots, cannot be edited, and
            // cannot be auto-filtered, since filtering on it would reveal matching values.
            if (!SecurityManager.Global.CurrentUserHasAccessTo(permission))
            {
                TextBoxProperties hidden = repositoryItem.PropertiesEdit as TextBoxProperties;
                hidden.Password = true;
                repositoryItem.Settings.AllowAutoFilter = DevExpress.Utils.DefaultBoolean.False;
                repositoryItem.ReadOnly = true;
            }
            return repositoryItem;
        }

        private static MVCxGridViewColumn GetNumericEditor(Editor e, string format)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn();
            repositoryItem.ColumnType = MVCxGridViewColumnType.SpinEdit;
            SpinEditProperties numeric = repositoryItem.PropertiesEdit as SpinEditProperties;
            numeric.SpinButtons.ShowIncrementButtons = false;

            repositoryItem.FieldName = e.FieldName;
            repositoryItem.Caption = e.DisplayName;
            // Decimal fields need Float so fractional values can be entered. Other types stay
            // integer-only.
            if (e.FieldType != null && e.FieldType.Equals(typeof(decimal))) numeric.NumberType = SpinEditNumberType.Float;   

            // Format strings such as "c2" and "c4" show currency with 2 or 4 decimals in the
            // current culture.
            numeric.DisplayFormatString = format;
            return repositoryItem;
        }

        /// <summary>
        /// Returns an MVC column that can be used to display/edit a Cost entry
        /// (which may be restricted by account/user)
        /// </summary>
        /// <param name="e"></param>
        /// <param name="permission"></param>
        /// <returns></returns>
        private static MVCxGridViewColumn GetProtectedCostEditor(Editor e, string permission)
        {
            return GetProtectedCostEditor(e, permission, "c2");
        }

        private static MVCxGridViewColumn GetProtectedCostEditor(Editor e, string permission, string format)
        {
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn();

            // Without access, the value is masked the same way as in GetPermissionProtectedEditor.
            // With access, a normal numeric editor is returned instead.
            if (!SecurityManager.Global.CurrentUserHasAccessTo(permission))
            {
                repositoryItem.FieldName = e.FieldName;
                repositoryItem.Caption = e.DisplayName;

                TextBoxProperties hidden = repositoryItem.PropertiesEdit as TextBoxProperties;
                hidden.Password = true;
                repositoryItem.Settings.AllowAutoFilter = DevExpress.Utils.DefaultBoolean.False;

                repositoryItem.ReadOnly = true;
            }
            else
            {
                repositoryItem = GetNumericEditor(e, format);
            }
            return repositoryItem;
        }


        /// <summary>
        /// Called to add the user field editors for a given datatype
        /// </summary>
        /// <param name="type"></param>
        private void AddUserFieldColumns(Type type)
        {
            // Adds one popup lookup column per user table that is in use and is a table entry.
            foreach (UserTableInfo info in UserTableInfoList.GlobalList)
            {
                UserTableInfo info2 = info; // Prevent CS1690 warning
                if (info2.IsUsed() && info2.IsTableEntry)
                {
                    // Types with a user field prefix name their user fields as prefix plus the
                    // field name.
                    string prefix = UserTableInfo.GetUserFieldPrefix(type.Name);
                    string fieldName;
                    if (!string.IsNullOrEmpty(prefix))
                        fieldName = prefix + info2.FieldName;
                    else
                        fieldName = info2.FieldName;

                    // if the prefix is valid, we should see if the column is mapped in a join table
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        DataColumnInfoCollection cols = Csla.WORMapper.DatabaseHelper.GetColumnInfoCollection(type);
                        if (cols != null)
                        {
                            // A prefixed name that maps to a different property, such as a joined
                            // column, is registered under that property name so GetEditor can find
                            // it.
                            DataColumnInfo column = cols.FindColumn(fieldName);
                            if (column != null && !string.IsNullOrEmpty(column.MappedPropertyName))
                                fieldName = column.MappedPropertyName;
                        }
                    }
                    Add(type, fieldName, ValviVik.PrireZa.Util.DataHelper.Global.GetEntityType(info2.Table),
                        (e) =>
                        {
                            var obj = GetPopupGridEdit(e);
                            // The caption is taken from this user table entry.
                            obj.Caption = info2.Name;
                            return obj;
                        });
                }
            }
        }
        public static MVCxGridViewColumn GetDefaultLookupEditor(Editor e)
        {
            return GetDefaultLookupEditor(e, null);
        }

        /// <summary>
        /// Returns a default lookup editor that corresponds to a list
        /// with 2 columns (Key and Value) -- the list is a KVPairList, and the
        /// editor is a dropdown editor, with no autocomplete ability
        /// </summary>
        /// <param name="e">The column editor information</param>
        /// <param name="nulltext">The text to display if there's no data in the Key/Value pair
        /// at initialization
        /// </param>
        /// <returns>A pre-configured RepositoryItemLookup</returns>
        public static MVCxGridViewColumn GetDefaultLookupEditor(Editor e, string nulltext)
        {
            // The list's Value is shown and its Key is stored.
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.ComboBox);

            ComboBoxProperties lookup = repositoryItem.PropertiesEdit as ComboBoxProperties;
            lookup.TextField = "Value";
            lookup.ValueField = "Key";
            // The clear button must be the first button (index 0), because the click script only
            // reacts to that index.
            AddClearButton(repositoryItem);
            // FieldType is filled in by GetEditor. It is only set when the editor was obtained
            // through GetEditor.
            lookup.ValueType = e.FieldType;
            IList list = e.GetList();
            lookup.DataSource = list;
            return repositoryItem;
        }

        private static string ClearButtonImage = "~/Content/Images/cmgrid/actions_close_16x16gray.png";
        private static void AddClearButton(MVCxGridViewColumn column)
        {
            ComboBoxProperties lookup = column.PropertiesEdit as ComboBoxProperties;
            EditButton button = new EditButton();
            button.Image.Url = ClearButtonImage;
            lookup.Buttons.Add(button);
            // Finds the owning grid from the editor name, up to the first underscore after
            // position 10, and clears this column's auto filter instead of setting a value.
            lookup.ClientSideEvents.ButtonClick = "function (s,e) { if (e.buttonIndex == 0) { var grid=ASPxClientControl.Cast(s.name.substr(0, s.name.indexOf('_',10)));  grid.AutoFilterByColumn('" + column.FieldName + "', null); } }";
        }

        /// <summary>
        /// The cached list of all installed language packs, sorted with
        /// US English first
        /// </summary>
        public static List<CultureInfo> _languageList;
        public static List<CultureInfo> GetLanguageList()
        {
            if (_languageList == null)
            {
                // The culture info always puts 0409 in the CommonResources, so we need to check specifically for the language pack path
                // in case the user is adding a language pack themselves, not use the install CommonResources folder
                string commonResourcesPath = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory).FirstOrDefault(q => q.EndsWith("bin"));

                // get the list of installed resx language packs
                _languageList = new List<CultureInfo>(MultiLanguageHelper.GetAvailableLanguages(typeof(CommonResources.ATRMessage), commonResourcesPath));

                // Sort the results, such that US-EN is always first (as the default locale)
                _languageList.Sort(new Comparison<CultureInfo>(MultiLanguageHelper.SortUSEnglishFirst));
            }
            return _languageList;
        }

        /// <summary>
        /// Returns a Language Lookup editor, populated with the installed
        /// list of language translations
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static MVCxGridViewColumn GetLanguageLookupEditor(Editor e)
        {
            // Create a combo box lookup editor
            MVCxGridViewColumn repositoryItem = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.ComboBox);
            ComboBoxProperties langs = repositoryItem.PropertiesEdit as ComboBoxProperties;
            AddClearButton(repositoryItem);
            // "{0}" shows only the text field, the display name, once a language is selected.
            langs.DisplayFormatString = "{0}";
            langs.TextField = "DisplayName";
            langs.ValueField = "Name";
            langs.Columns.Add("DisplayName", MultiLanguageHelper.Localize("Language"), System.Web.UI.WebControls.Unit.Pixel(50));
            langs.Columns.Add("Name", MultiLanguageHelper.Localize("ID"), System.Web.UI.WebControls.Unit.Pixel(25));

            // Build a datasource based on the available language packs.  The string displayed for each item 
            // is based on the native language name, and the culture name as default locale

            langs.ValueType = typeof(string);
            langs.DataSource = GetLanguageList();
            return repositoryItem;
        }


        /// <summary>
        /// Returns a lookup editor that corresponds to a popup grid lookup.  Right now, this
        /// method infers the table to lookup in the name of the field on which the editor
        /// will be hooked.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private MVCxGridViewColumn GetPopupGridEdit(Editor e)
        {
            // The lookup table name is the list type's name in upper case.
            MVCxGridViewColumn r = GetPopupGridEdit(e, e.ObjectType.Name.ToUpperInvariant(), e.DisplayMember);
            return r;
        }
        public static MVCxGridViewColumn GetPopupGridEdit(Editor e, string TableName, string DisplayMember)
        {
            MVCxGridViewColumn r = new MVCxGridViewColumn(e.FieldName, e.DisplayName, MVCxGridViewColumnType.ButtonEdit);

            return r;
        }


        #endregion

        #region Instance Properties and Methods

        /// <summary>
        /// Adds a new editor for a given datatype and column name that has no
        /// extra data list
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        public Editor Add(Type dataType, string propertyName)
        {
            return Add(dataType, propertyName, null, null);
        }

        /// <summary>
        /// Adds a new editor for a given datatype and column name that has a supplied
        /// creator
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        /// <param name="creator"></param>
        public Editor Add(Type dataType, string propertyName, CreateEditorHandler creator)
        {
            return Add(dataType, propertyName, null, creator);
        }

        /// <summary>
        /// Adds a new editor for a given datatype and column name where the source
        /// of the display data is a defined by a specific type, and a default
        /// editor is defined
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        /// <param name="listType"></param>
        public Editor Add(Type dataType, string propertyName, Type listType)
        {
            return Add(dataType, propertyName, listType, new CreateEditorHandler(GetDefaultLookupEditor));
        }

        /// <summary>
        /// Adds a new editor for a given datatype and column name where the source
        /// of the display data is a defined by a specific type, and a specific editor is defined
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        /// <param name="listType"></param>
        /// <param name="creator"></param>
        public Editor Add(Type dataType, string propertyName, Type listType, CreateEditorHandler creator)
        {
            Editor editor = null;
            //In order to type 'List<Data, Dictionary()>()' we need to first validate
            if (!ContainsKey(dataType))
            {
                System.Diagnostics.Debug.WriteLine(
                    string.Format("ColumnEditHelper: Adding type '{0}' to column edit table", dataType));
                this.Add(dataType, new Dictionary<string, Editor>());
            }
            System.Diagnostics.Debug.WriteLine(
                string.Format("ColumnEditHelper: Type '{0}' - Adding property '{1}' ({2}) to column edit table",
                    dataType, propertyName, listType));

            // A second registration for the same type and property returns the existing editor
            // unchanged. The new list type and creator are discarded.
            if (!this[dataType].ContainsKey(propertyName))
            { this[dataType].Add(propertyName, editor = new Editor(propertyName, listType, creator)); }
            else editor = this[dataType][propertyName];

            return editor;
        }

        /// <summary>
        /// Retrieves the editor for a given datatype and column name
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public Editor GetEditor(Type dataType, string propertyName)
        {
            Editor result = null;
            Dictionary<string, Editor> propColumn = null;
            if (TryGetValue(dataType, out propColumn))
            {
                if (!propColumn.TryGetValue(propertyName, out result))
                    result = null;
            }
            if (result != null)
            {
                var ca = GridViewManager.GetColumAttribute(dataType, propertyName);
                // FieldType and DisplayName are written onto the shared editor on every lookup, so
                // they always reflect the latest call.
                result.FieldType = ca.Value.Key.PropertyType;
                // Uses the column attribute's caption when set, otherwise the property name, and
                // localizes it.
                result.DisplayName = MultiLanguageHelper.Localize((string.IsNullOrEmpty(ca.Value.Value.Caption) ? ca.Value.Key.Name : ca.Value.Value.Caption));
            }
            return result;
        }
        public MVCxGridViewColumn GetColumn(Type dataType, CachedColumn column, bool showHyperlink = false, bool showChildHyperLink = false)
        {
            MVCxGridViewColumn result = new MVCxGridViewColumn();
            // Five-character field names starting with "User", for example "User3", take their
            // caption from the matching user table entry.
            if ((column.FieldName.Length == 5) && column.FieldName.StartsWith("User", StringComparison.CurrentCultureIgnoreCase))
                column.Caption = UserTableInfoList.GlobalList.FirstOrDefault(q => q.FieldName == column.FieldName).Name;
            ReferentialIntegrityRule childRule = null;

            // if there is an integrity rule, show foreign key with a hyperlink
            if (showChildHyperLink)
            {
                List<ReferentialIntegrityRule> keys = null;
                // Foreign-key rules are read once per type and then served from this static cache.
                lock (GridColumnHelper.CachedIntegrityRules)
                {
                    if (!GridColumnHelper.CachedIntegrityRules.TryGetValue(dataType, out keys))
                    {
                        keys = ReferentialIntegrityRules.GetForeignKeyRules(dataType);
                        GridColumnHelper.CachedIntegrityRules.Add(dataType, keys);
                    }
                }

                // A column becomes a child link when it is the foreign column of a rule, compared
                // ignoring case.
                childRule = keys.Find(x => x.ForeignColumnName.Equals(column.FieldName, StringComparison.OrdinalIgnoreCase));
            }

            if(showHyperlink || childRule != null)
            {
                PropertyPageInfo action;

                // A child link opens the detail page of the rule's primary type. Otherwise the
                // link opens the grid's own type. A link is only made when a detail page is
                // registered and the user may view or edit that type.
                if (PropertyPageHelper.LookupTable.TryGetValue((showChildHyperLink && childRule != null) ? childRule.PrimaryType : dataType, out action) && 
                    PropertyPageHelper.HasViewOrEditPermission((showChildHyperLink && childRule != null) ? childRule.PrimaryType : dataType))
                {
                    HttpContextWrapper httpContextWrapper = new HttpContextWrapper(HttpContext.Current);
                    UrlHelper urlHelper = new UrlHelper(new RequestContext((HttpContextBase)httpContextWrapper, RouteTable.Routes.GetRouteData((HttpContextBase)httpContextWrapper)));
                    result.ColumnType = MVCxGridViewColumnType.HyperLink;
                    HyperLinkProperties linkProp = result.PropertiesEdit as HyperLinkProperties;
                    // "{0}" is passed as the Id so the URL carries a placeholder for each row's
                    // value.
                    string url = urlHelper.Action(action.ActionName, action.ControllerName, new RouteValueDictionary(new { Id = "{0}" }));
                    // The URL helper encodes the braces as %7B0%7D. Decoding restores "{0}" so the
                    // grid can format each row's key into it.
                    linkProp.NavigateUrlFormatString = HttpUtility.UrlDecode(url);
                    linkProp.Style.CssClass = "dxBodyHyperlink";
                    linkProp.Style.Font.Underline = false;
                }
            }

            // Link columns skip custom editors, so a registered editor never replaces a link.
            if (result.ColumnType != MVCxGridViewColumnType.HyperLink)
            {
                Editor editorObject = GetEditor(dataType, column.FieldName);
                if (editorObject != null)
                {
                    result = editorObject.GetCustomEditor();
                }
                else
                {
                    // the property info is used to purely check behavior on the column, not determine exact type
                    PropertyInfo info = dataType.GetProperty(column.FieldName);
                    if (info != null)
                    {
                        // bool, bool? and byte? are shown as checkboxes. The nullable types allow
                        // null in the database.
                        if (info.PropertyType.Equals(typeof(bool)) ||
                            info.PropertyType.Equals(typeof(bool?)) ||
                            info.PropertyType.Equals(typeof(byte?)))
                        {
                            result.ColumnType = MVCxGridViewColumnType.CheckBox;
                            result.Settings.FilterMode = ColumnFilterMode.DisplayText;
                        }
                        else if (info.PropertyType.Equals(typeof(int)) || info.PropertyType.Equals(typeof(short)) || info.PropertyType.Equals(typeof(decimal)))
                        {
                            editorObject = new Editor(column.FieldName, dataType);
                            editorObject.FieldType = info.PropertyType;
                            // "G29" shows up to 29 significant digits with no trailing zeros. For
                            // example, 12.50 shows as 12.5.
                            result = GetNumericEditor(editorObject, "G29");
 
                        }
                    }
                }
            }
            // Field name and caption are always set here, overriding whatever the editor creator
            // set.
            result.FieldName = column.FieldName;
            result.Caption = MultiLanguageHelper.Localize(column.Caption);

            return result;
        }


        /// <summary>
        /// Returns the list type that is used for the lookup for the given data type property
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public Type GetListType(Type dataType, string propertyName)
        {
            Editor editor = GetEditor(dataType, propertyName);
            if (editor != null) return editor.ObjectType;
            else return null;
        }

        /// <summary>
        /// Returns a List applicable for the given data type property
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public IList GetList(Type dataType, string propertyName)
        {
            Type type = GetListType(dataType, propertyName);

            // The list type must expose a public static parameterless GetList.
            IList list = (IList)type.InvokeMember("GetList",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy | BindingFlags.InvokeMethod,
                    null,
                    null,
                    null);
            return list;
        }

        /// <summary>
        /// Returns a list of the properties that can have a custom editor installed for
        /// the given type
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public List<string> GetListedProperties(Type dataType)
        {
            List<string> properties = new List<string>();
            // Types with no registered editors give an empty list instead of null.
            if (!this.ContainsKey(dataType)) return properties;

            foreach (string key in this[dataType].Keys)
                properties.Add(key);

            return properties;
        }

        #endregion
    }
}
