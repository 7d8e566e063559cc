/*
 * Holds one pending purchase order line as an editable business object. It loads from a
 * pending-order view row, keeps item, vendor, quantity and pricing data, and writes back to the
 * PendingOrder table inside a caller's transaction. Pricing flows through the PriceStruct in PS:
 * loading or choosing a supplier fills PS, and SetPrice derives ThisCost and MaxCost from it. A
 * validation rule reruns SetPrice whenever OrderQuantity changes on the client. Several members
 * look for a Purchaser or IPendingOrderSelector ancestor to read the PO type, vendor lookup or
 * purchase action, so their results depend on the list the line sits in. Custom fields and user
 * table data load lazily on first access.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Csla;
using Csla.Core;
using Csla.Data;
using Csla.Security;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data.Validation;
using ValviVik.PrireZa.Util;

#endregion


namespace ValviVik.PrireZa.BOL.Managers
{

/// <summary>
/// Business object for a single pending order line. It implements the key, description, batch,
/// custom-field and user-table interfaces so generic list, lookup and persistence code can handle
/// it, and it takes its save and delete flow from TransactionableObject.
/// </summary>
[Serializable]
[System.ComponentModel.DisplayName("Pending Order")]
	public class EachOrderData : TransactionableObject<EachOrderData>,
IUserValuePrefix,
ValviVik.PrireZa.Data.Util.IPrimaryDescription,
IBatchId,
IForeignKeyRules,
IPrimaryKey,
IPersist,
IWxCustomFields,
ValviVik.PrireZa.Data.Util.IUserTableDataCache
	{
	#region Fields Property Declaration

	// property PendingOrderType
	private static PropertyInfo<byte> PendingOrderTypeProperty = RegisterProperty(new PropertyInfo<byte>("PendingOrderType"));
	// property CostFlag
	private static PropertyInfo<int?> CostFlagProperty = RegisterProperty(new PropertyInfo<int?>("CostFlag"));
	// property ConfirmNumber
	private static PropertyInfo<String> ConfirmNumberProperty = RegisterProperty(new PropertyInfo<String>("ConfirmNumber"));
	// property OriginalPODetail
	private static PropertyInfo<int?> OriginalPODetailProperty = RegisterProperty(new PropertyInfo<int?>("OriginalPODetail"));
	// property ID
	private static PropertyInfo<int?> IDProperty = RegisterProperty(new PropertyInfo<int?>("ID"));
	// property MaxCost
	private static PropertyInfo<decimal?> MaxCostProperty = RegisterProperty(new PropertyInfo<decimal?>("MaxCost"));
	// property BinMinOrder
	private static PropertyInfo<int?> BinMinOrderProperty = RegisterProperty(new PropertyInfo<int?>("BinMinOrder"));
	// property InvComment
	private static PropertyInfo<String> InvCommentProperty = RegisterProperty(new PropertyInfo<String>("InvComment"));
	// property BinCapacity
	private static PropertyInfo<int?> BinCapacityProperty = RegisterProperty(new PropertyInfo<int?>("BinCapacity"));
	// property StationQuantity
	private static PropertyInfo<int> StationQuantityProperty = RegisterProperty(new PropertyInfo<int>("StationQuantity"));
	// property AvgMonthlyUsage
	private static PropertyInfo<int> AvgMonthlyUsageProperty = RegisterProperty(new PropertyInfo<int>("AvgMonthlyUsage"));
	// property MTDUsage
	private static PropertyInfo<int> MTDUsageProperty = RegisterProperty(new PropertyInfo<int>("MTDUsage"));
	// property Consignment
	private static PropertyInfo<Boolean> ConsignmentProperty = RegisterProperty(new PropertyInfo<Boolean>("Consignment"));
	// property CaseSize
	private static PropertyInfo<int?> CaseSizeProperty = RegisterProperty(new PropertyInfo<int?>("CaseSize"));
	// property ItemType
	private static PropertyInfo<short?> ItemTypeProperty = RegisterProperty(new PropertyInfo<short?>("ItemType"));
	// property BuyerGroupID
	private static PropertyInfo<String> BuyerGroupIDProperty = RegisterProperty(new PropertyInfo<String>("BuyerGroupID"));
	// property VendorNumber
	private static PropertyInfo<String> VendorNumberProperty = RegisterProperty(new PropertyInfo<String>("VendorNumber"));
	// property ItemNumber
	private static PropertyInfo<String> ItemNumberProperty = RegisterProperty(new PropertyInfo<String>("ItemNumber"));
	// property ItemDescription
	private static PropertyInfo<String> ItemDescriptionProperty = RegisterProperty(new PropertyInfo<String>("ItemDescription"));
	// property Crib
	private static PropertyInfo<short?> CribProperty = RegisterProperty(new PropertyInfo<short?>("Crib"));
	// property CribBin
	private static PropertyInfo<String> CribBinProperty = RegisterProperty(new PropertyInfo<String>("CribBin"));
	// property UPCCode
	private static PropertyInfo<String> UPCCodeProperty = RegisterProperty(new PropertyInfo<String>("UPCCode"));
	// property Comment
	private static PropertyInfo<String> CommentProperty = RegisterProperty(new PropertyInfo<String>("Comment"));
	// property OriginalQuantity
	private static PropertyInfo<int?> OriginalQuantityProperty = RegisterProperty(new PropertyInfo<int?>("OriginalQuantity"));
	// property OrderQuantity
	private static PropertyInfo<int?> OrderQuantityProperty = RegisterProperty(new PropertyInfo<int?>("OrderQuantity"));
	// property SuggestedQuantity
	private static PropertyInfo<int?> SuggestedQuantityProperty = RegisterProperty(new PropertyInfo<int?>("SuggestedQuantity"));
	// property ThisCost
	private static PropertyInfo<decimal?> ThisCostProperty = RegisterProperty(new PropertyInfo<decimal?>("ThisCost"));
	// property Cost
	private static PropertyInfo<decimal?> CostProperty = RegisterProperty(new PropertyInfo<decimal?>("Cost"));
	// property Description2
	private static PropertyInfo<String> Description2Property = RegisterProperty(new PropertyInfo<String>("Description2"));
	// property VendorItemNumber
	private static PropertyInfo<String> VendorItemNumberProperty = RegisterProperty(new PropertyInfo<String>("VendorItemNumber"));
	// property BinComment
	private static PropertyInfo<String> BinCommentProperty = RegisterProperty(new PropertyInfo<String>("BinComment"));
	// property Special
	private static PropertyInfo<String> SpecialProperty = RegisterProperty(new PropertyInfo<String>("Special"));
	// property Promised
	private static PropertyInfo<DateTime?> PromisedProperty = RegisterProperty(new PropertyInfo<DateTime?>("Promised"));
	// property Required
	private static PropertyInfo<DateTime?> RequiredProperty = RegisterProperty(new PropertyInfo<DateTime?>("Required"));
	// property Ordered
	private static PropertyInfo<DateTime?> OrderedProperty = RegisterProperty(new PropertyInfo<DateTime?>("Ordered"));
	// property AvgLeadTime
	private static PropertyInfo<int?> AvgLeadTimeProperty = RegisterProperty(new PropertyInfo<int?>("AvgLeadTime"));
	// property DistCost
	private static PropertyInfo<decimal?> DistCostProperty = RegisterProperty(new PropertyInfo<decimal?>("DistCost"));
	// property WONo
	private static PropertyInfo<int?> WONoProperty = RegisterProperty(new PropertyInfo<int?>("WONo"));
	// property OriginalWONo
	private static PropertyInfo<int?> OriginalWONoProperty = RegisterProperty(new PropertyInfo<int?>("OriginalWONo"));
	// property StationAutoPurchase
	private static PropertyInfo<Boolean> AutoPurchaseProperty = RegisterProperty(new PropertyInfo<Boolean>("StationAutoPurchase"));
	// property PS
	private static PropertyInfo<PriceStruct> PSProperty = RegisterProperty(new PropertyInfo<PriceStruct>("PS"));
	// property AltVendorNo
	private static PropertyInfo<int?> AltVendorNoProperty = RegisterProperty(new PropertyInfo<int?>("AltVendorNo"));
	// property BlanketNumber
	private static PropertyInfo<String> BlanketNumberProperty = RegisterProperty(new PropertyInfo<String>("BlanketNumber"));
	// property RequiresInspection
	private static PropertyInfo<byte?> RequiresInspectionProperty = RegisterProperty(new PropertyInfo<byte?>("RequiresInspection"));

	// property CurrentStatus
	private static PropertyInfo<InspectionState> CurrentStatusProperty = RegisterProperty(new PropertyInfo<InspectionState>("CurrentStatus"));
	
	/// <summary>
	/// Inspection outcome held in CurrentStatus. Within this class it is only changed through the
	/// property setter, so a fresh line reads the default value 0, which is Unknown.
	/// </summary>
	public enum InspectionState
	{
		Unknown = 0,
		Failed = 1,
		Success = 2
		}
	
	// property ItemWithOrder
	private static PropertyInfo<Boolean> ItemWithOrderProperty = RegisterProperty(new PropertyInfo<Boolean>("ItemWithOrder"));
	// property State
	private static PropertyInfo<eodState> StateProperty = RegisterProperty(new PropertyInfo<eodState>("State"));
	// property User1
	private static PropertyInfo<String> User1Property = RegisterProperty(new PropertyInfo<String>("User1"));
	// property User2
	private static PropertyInfo<String> User2Property = RegisterProperty(new PropertyInfo<String>("User2"));
	// property User3
	private static PropertyInfo<String> User3Property = RegisterProperty(new PropertyInfo<String>("User3"));
	// property User4
	private static PropertyInfo<String> User4Property = RegisterProperty(new PropertyInfo<String>("User4"));
	// property User5
	private static PropertyInfo<String> User5Property = RegisterProperty(new PropertyInfo<String>("User5"));
	// property User6
	private static PropertyInfo<String> User6Property = RegisterProperty(new PropertyInfo<String>("User6"));
	// property BatchId
	private static PropertyInfo<int?> BatchIdProperty = RegisterProperty(new PropertyInfo<int?>("BatchId"));
		/// <summary>
		/// Registered under the name CustomFieldValues, but the CustomFieldValues property below
		/// builds its value from FieldList and never reads this slot.
		/// </summary>
		[Obsolete("No longer needed - left in place to avoid compatibility issues")]
		private static PropertyInfo<CustomFieldValueList> CustomFieldsProperty = RegisterProperty(new PropertyInfo<CustomFieldValueList>("CustomFieldValues"));
	// property ReqDetNo
	private static PropertyInfo<int?> ReqDetNoProperty = RegisterProperty(new PropertyInfo<int?>("ReqDetNo"));
	// property PendingOrderDate
	private static PropertyInfo<DateTime?> PendingOrderDateProperty = RegisterProperty(new PropertyInfo<DateTime?>("PendingOrderDate"));
	// property AVMinOrder
	private static PropertyInfo<int?> AVMinOrderProperty = RegisterProperty(new PropertyInfo<int?>("AVMinOrder"));
	/// <summary>
	/// Dependency property that resolves the work order row from WONo; WOObject, WODescription and
	/// WoID all read through it.
	/// </summary>
	private static DependencyPropertyInfo<ValviVik.PrireZa.Data.WO, int?> WOObjectProperty = (DependencyPropertyInfo<ValviVik.PrireZa.Data.WO, int?>)RegisterProperty<ValviVik.PrireZa.Data.WO>(
		new DependencyPropertyInfo<ValviVik.PrireZa.Data.WO, int?>("WOObject"));
	/// <summary>
	/// Resolves the inventory row from ItemNumber; InventoryItem, the item existence rule and the
	/// item-based rules read through it.
	/// </summary>
	private static DependencyPropertyInfo<ValviVik.PrireZa.Data.INVENTRY, string> INVENTRYObjectProperty = (DependencyPropertyInfo<ValviVik.PrireZa.Data.INVENTRY, string>)RegisterProperty<ValviVik.PrireZa.Data.INVENTRY>(
		new DependencyPropertyInfo<ValviVik.PrireZa.Data.INVENTRY, string>("InventoryItem"));
	/// <summary>
	/// Resolves the alternate vendor row from AltVendorNo for the AltVendor property.
	/// </summary>
	private static DependencyPropertyInfo<ValviVik.PrireZa.Data.AltVendor, int?> AltVendorObjectProperty = (DependencyPropertyInfo<ValviVik.PrireZa.Data.AltVendor, int?>)RegisterProperty<ValviVik.PrireZa.Data.AltVendor>(
		new DependencyPropertyInfo<ValviVik.PrireZa.Data.AltVendor, int?>("AltVendor"));
#endregion

	/// <summary>
	/// Vendor name holder, created on first use of VendorName; names are stored against the vendor
	/// number passed to SetDescription, and VendorName always passes the current VendorNumber.
	/// </summary>
	private ValviVik.PrireZa.Data.Util.LightWeightDescription<ValviVik.PrireZa.Data.VENDOR> _vendorName;

		/// <summary>
		/// Custom field values by index, filled lazily from the stored PendingOrder row or
		/// allocated empty; the static Refresh sets it back to null to force a reload.
		/// </summary>
		private string[] _customFields;
		/// <summary>
		/// Excluded from serialization, so after deserialization FieldList rebuilds it on next
		/// access.
		/// </summary>
		[NonSerialized] private CustomFieldList _fieldList;
		/// <summary>
		/// Created on first access through IUserTableDataCache; null means the cache has not been
		/// loaded yet.
		/// </summary>
		private UserTableDataCache _userTableDataCache;

#region Business Properties and Methods

	/// <summary>
	/// True for a line without a saved row: ID is null before a load and 0 after Delete clears it.
	/// </summary>
	public bool IsNewOrder
		{
			get { return ID == null || ID == 0; }
		}
		
		/// <summary>
		/// Reads and toggles only the NewManualOrder bit of State and leaves the other flags
		/// intact; setting it true on a State holding NullOrderQuantity keeps that bit and adds
		/// NewManualOrder.
		/// </summary>
		public bool IsNewManualOrder 
		{
			get { return (State & eodState.NewManualOrder) == eodState.NewManualOrder; }
			set { if (value) State = State | eodState.NewManualOrder; else State = State & ~eodState.NewManualOrder; }
		}
		
		/// <summary>
		/// Looks up the cached crib for Crib, using 0 when Crib is null, and returns its SiteID, or
		/// an empty string when no crib is cached for that number.
		/// </summary>
		public string GetSiteID()
		{
			ValviVik.PrireZa.Data.Crib crib = Data.Crib.GetCachedCrib(Crib ?? 0);
			return (crib != null) ? crib.SiteID : string.Empty;
		}
		/// <summary>
		/// Builds the key used to find this line's vendor in the Purchaser's AVendorLookup. It
		/// starts with the vendor number, adds '-' and the site unless the site is empty or
		/// DEFAULT, then adds '/' and the blanket number when one is set. For vendor V100, site
		/// EAST and blanket B7 the key is V100-EAST/B7; with site DEFAULT and no blanket it is just
		/// V100.
		/// </summary>
		public string GetVendorHashKey()
		{
			StringBuilder sb = new StringBuilder(VendorNumber);
			
			string site = GetSiteID();
			if (!string.IsNullOrEmpty(site) && !site.Equals("DEFAULT"))
			{
				sb.Append('-');
				sb.Append(site);
			}
			if (!string.IsNullOrEmpty(BlanketNumber))
			{
				sb.Append('/');
				sb.Append(BlanketNumber);
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Type of pending order. From PendingOrderType table
		/// </summary>
		public byte PendingOrderType
		{
			get { return GetProperty(PendingOrderTypeProperty); }
			set { SetProperty(PendingOrderTypeProperty, value); }
		}
		/// <summary>
		/// Flag for version checking
		/// </summary>
		public int? CostFlag
		{
			// Besides being stored, a nonzero value stops SetPrice from overwriting a ThisCost
			// that already has a value; SetVendorFields resets it to 0.
			get { return GetProperty(CostFlagProperty); }
			set { SetProperty(CostFlagProperty, value); }
		}
		/// <summary>
		/// Confirm Number
		/// </summary>
		[DisplayColumn("Confirm Number", -1)]
		public string ConfirmNumber
		{
			get { return GetProperty(ConfirmNumberProperty); }
			set { SetProperty(ConfirmNumberProperty, value); }
		}
		/// <summary>
		/// Original PO Detail PK
		/// </summary>
		[DisplayColumn("Orginal PO Detail", -1)]
		public int? OriginalPODetail
		{
			get { return GetProperty(OriginalPODetailProperty); }
			set { SetProperty(OriginalPODetailProperty, value); }
		}
		/// <summary>
		/// Unique Pending Order (Line Item) ID
		/// </summary>
		[DisplayColumn("No.", 22)]
		public int? ID
		{
			get { return GetProperty(IDProperty); }
			set { SetProperty(IDProperty, value); }
		}
		/// <summary>
		/// Price from PS at the suggested quantity, or at the original quantity when there is no
		/// positive suggestion; every SetPrice call recomputes it, and it is hidden from property
		/// grids.
		/// </summary>
		[Browsable(false)]
		public decimal? MaxCost
		{
			get { return GetProperty(MaxCostProperty); }
			set { SetProperty(MaxCostProperty, value); }
		}
		/// <summary>
		/// Minimum Order for Item
		/// </summary>
		[DisplayColumn("Min", 5)]
		public int? BinMinOrder
		{
			get { return GetProperty(BinMinOrderProperty); }
			set { SetProperty(BinMinOrderProperty, value); }
		}
		/// <summary>
		/// Inventory comment
		/// </summary>
		[DisplayColumn("Inv Comment", 13)]
		public string InvComment
		{
			get { return GetProperty(InvCommentProperty); }
			set { SetProperty(InvCommentProperty, value); }
		}
		[DisplayColumn("Bin Capacity", -1)]
		public int? BinCapacity
		{
			get { return GetProperty(BinCapacityProperty); }
			set { SetProperty(BinCapacityProperty, value); }
		}
		/// <summary>
		/// Read-only on the line: StationQuantity, AvgMonthlyUsage, MTDUsage, Consignment, ItemType
		/// and BuyerGroupID are filled only by Load from the view row.
		/// </summary>
		[DisplayColumn("Pl Qty", 21)]
		public int StationQuantity
		{
			get { return GetProperty(StationQuantityProperty); }
		}
		[DisplayColumn("Avg Mthly Usage", 19)]
		public int AvgMonthlyUsage
		{
			get { return GetProperty(AvgMonthlyUsageProperty); }
		}
		[DisplayColumn("MTD Usage", 20)]
		public int MTDUsage
		{
			get { return GetProperty(MTDUsageProperty); }
		}
		[DisplayColumn("Consign", 17)]
		public bool Consignment
		{
			get { return GetProperty(ConsignmentProperty); }
		}
		[DisplayColumn("Case Size", 22)]
		public int? CaseSize
		{
			get { return GetProperty(CaseSizeProperty); }
            // Within this class only SetVendorFields assigns it, copying the case size from the
            // chosen vendor.
            protected set { SetProperty(CaseSizeProperty, value); }
		}
		[DisplayColumn("Type", 18)]
		public short? ItemType
		{
			get { return GetProperty(ItemTypeProperty); }
		}
		[DisplayColumn("Buyer Group", 16)]
		public string BuyerGroupID
		{
			get { return GetProperty(BuyerGroupIDProperty); }
		}
		/// <summary>
		/// Vendor Number
		/// </summary>
		[DisplayColumn("Supplier", 10)]
		public string VendorNumber
		{
			get { return GetProperty(VendorNumberProperty); }
			set { SetProperty(VendorNumberProperty, value); }
		}
		/// <summary>
		/// Item Number
		/// </summary>
		[DisplayColumn("Item", 6)]
		public string ItemNumber
		{
			get { return GetProperty(ItemNumberProperty); }
			set { SetProperty(ItemNumberProperty, value); }
		}
		/// <summary>
		/// Item Description 1
		/// </summary>
		[DisplayColumn("Description", 8)]
		public string ItemDescription
		{
			get { return GetProperty(ItemDescriptionProperty); }
			set { SetProperty(ItemDescriptionProperty, value); }
		}
		/// <summary>
		/// Crib or Suggested Fill from Bin Suggestion
		/// </summary>
		[DisplayColumn("Crib", -1)]
		public short? Crib
		{
			get { return GetProperty(CribProperty); }
			set { SetProperty(CribProperty, value); }
		}
		/// <summary>
		/// Crib Bin Number
		/// </summary>
		[DisplayColumn("Crib-Bin", 11)]
		public string CribBin
		{
			get { return GetProperty(CribBinProperty); }
			set { SetProperty(CribBinProperty, value); }
		}
		/// <summary>
		/// UPC Code
		/// </summary>
		[DisplayColumn("UPC Code", -1)]
		public string UPCCode
		{
			get { return GetProperty(UPCCodeProperty); }
			set { SetProperty(UPCCodeProperty, value); }
		}
		[DisplayColumn("Comment", 14)]
		public string Comment
		{
			get { return GetProperty(CommentProperty); }
			set { SetProperty(CommentProperty, value); }
		}
		/// <summary>
		/// Original Quantity Requested
		/// </summary>
		[DisplayColumn("Qty", 0)]
		public int? OriginalQuantity
		{
			get { return GetProperty(OriginalQuantityProperty); }
			set { SetProperty(OriginalQuantityProperty, value); }
		}
		/// <summary>
		/// Ordered Quantity
		/// </summary>
		[DisplayColumn("Ordr", 2)]
		public int? OrderQuantity
		{
			// Null and 0 are stored differently only when State carries NullOrderQuantity; see
			// UpdateToPendingOrder.
			get { return GetProperty(OrderQuantityProperty); }
			set { SetProperty(OrderQuantityProperty, value); }
		}
		/// <summary>
		/// Suggested Quantity
		/// </summary>
		[DisplayColumn("Suggested Qty", 1)]
		public int? SuggestedQuantity
		{
			get { return GetProperty(SuggestedQuantityProperty); }
			set { SetProperty(SuggestedQuantityProperty, value); }
		}
        /// <summary>
        /// Unit price. SetPrice fills it from PS unless CostFlag is nonzero and a price is already
        /// present, so a cost entered with the flag set survives quantity changes.
        /// </summary>
        [DisplayColumn("$ Each", 3)]
        public decimal? ThisCost
		{
			get { return GetProperty(ThisCostProperty); }
			set { SetProperty(ThisCostProperty, value); }
		}
		/// <summary>
		/// Computed line total with no backing storage. It is null when either the unit cost or the
		/// order quantity is null; 2.50 each times 4 gives 10.00.
		/// </summary>
		[DisplayColumn("Cost", 4)]
		public decimal? Cost
		{
			get
			{
				decimal? cost = ThisCost;
				decimal? quantity = OrderQuantity;
				if (cost == null || quantity == null) return null;
				return cost * quantity;
			}
		}
		/// <summary>
		/// Description 2
		/// </summary>
		[DisplayColumn("Desc2", 9)]
		public string Description2
		{
			get { return GetProperty(Description2Property); }
			set { SetProperty(Description2Property, value); }
		}
		///<summary>
		/// Supplier Item Number
		///</summary>
		[DisplayColumn("Supplier Item Number", -1)]
		public string VendorItemNumber
		{
			get { return GetProperty(VendorItemNumberProperty); }
			set { SetProperty(VendorItemNumberProperty, value); }
		}
		[DisplayColumn("Bin Comment", 12)]
		public string BinComment
		{
			get { return GetProperty(BinCommentProperty); }
			set { SetProperty(BinCommentProperty, value); }
		}
		[DisplayColumn("Special", 15)]
		public string Special
		{
			get { return GetProperty(SpecialProperty); }
			set { SetProperty(SpecialProperty, value); }
		}
		[DisplayColumn("Date Promised", -1)]
		public DateTime? Promised
		{
			get { return GetProperty(PromisedProperty); }
			set { SetProperty(PromisedProperty, value); }
		}
		[DisplayColumn("Required", -1)]
		public DateTime? Required
		{
			get { return GetProperty(RequiredProperty); }
			set { SetProperty(RequiredProperty, value); }
		}
		public DateTime? Ordered
		{
			get { return GetProperty(OrderedProperty); }
			set { SetProperty(OrderedProperty, value); }
		}
		/// <summary>
		/// Average Lead Time
		/// </summary>
		[DisplayColumn("Avg Lead Time", -1)]
		public int? AvgLeadTime
		{
			get { return GetProperty(AvgLeadTimeProperty); }
			set { SetProperty(AvgLeadTimeProperty, value); }
		}
		/// <summary>
		/// Distribution Cost
		/// </summary>
		[DisplayColumn("Dist Cost", -1)]
		public decimal? DistCost
		{
			get { return GetProperty(DistCostProperty); }
			set { SetProperty(DistCostProperty, value); }
		}
		[DisplayColumn("WO Number", -1)]
		public int? WONo
		{
			get { return GetProperty(WONoProperty); }
			set { SetProperty(WONoProperty, value); }
		}
		[DisplayColumn("Original WO Number", -1)]
		public int? OriginalWONo
		{
			get { return GetProperty(OriginalWONoProperty); }
			set { SetProperty(OriginalWONoProperty, value); }
		}
		/// <summary>
		/// Station-level auto purchase flag loaded from the view. It is registered as
		/// StationAutoPurchase through AutoPurchaseProperty and is one of the two inputs to
		/// AutoPurchase.
		/// </summary>
		public bool StationAutoPurchase
		{
			get { return GetProperty(AutoPurchaseProperty); }
			set { SetProperty(AutoPurchaseProperty, value); }
		}
		/// <summary>12/26/2014 Appears to be the final decision making factor for "Auto Purchase" field on buy list.</summary>
		[DisplayColumn("Auto", 9)]
		public bool AutoPurchase
		{
			// True when either the price data's AutoPurchase value is nonzero or the station flag
			// is set.
			get { return PS.AutoPurchase != 0 || StationAutoPurchase; }
		}
		/// <summary>
		/// Pricing data
		/// </summary>
		public PriceStruct PS
		{
			// Within this class PS is only assigned in the constructor; loads and supplier changes
			// update it in place through PS.Set.
			get { return GetProperty(PSProperty); }
			set { SetProperty(PSProperty, value); }
		}
		public int? AltVendorNo
		{
			get { return GetProperty(AltVendorNoProperty); }
			set { SetProperty(AltVendorNoProperty, value); }
		}
		[DisplayColumn("Blanket Number", -1)]
		public string BlanketNumber
		{
			get { return GetProperty(BlanketNumberProperty); }
			set { SetProperty(BlanketNumberProperty, value); }
		}
		[DisplayColumn("Require Inspection", -1)]
		public byte? RequiresInspection
		{
			get { return GetProperty(RequiresInspectionProperty); }
			set { SetProperty(RequiresInspectionProperty, value); }
		}
		
		public InspectionState CurrentStatus
		{
			get { return GetProperty(CurrentStatusProperty); }
			set { SetProperty(CurrentStatusProperty, value); }
		}
		
		/// <summary>
		/// Determines whether or not this line item needs to be separated before being processed
		/// </summary>
		public bool ItemWithOrder
		{
			get { return GetProperty(ItemWithOrderProperty); }
			set { SetProperty(ItemWithOrderProperty, value); }
		}

		/// <summary>
		/// Bit flags describing the line. Load resets it to Normal, AlreadyProcessedRule compares
		/// it to Processed as a whole value, and UpdateToPendingOrder tests the NullOrderQuantity
		/// bit.
		/// </summary>
		public eodState State
		{
			get { return GetProperty(StateProperty); }
			set { SetProperty(StateProperty, value); }
		}

		/// <summary>
		/// User Field 1
		/// </summary>
		[DisplayColumn("User 1", -1)]
		public string User1
		{
			get { return GetProperty(User1Property); }
			set { SetProperty(User1Property, value); }
		}
		/// <summary>
		/// User Field 2
		/// </summary>
		[DisplayColumn("User 2", -1)]
		public string User2
		{
			get { return GetProperty(User2Property); }
			set { SetProperty(User2Property, value); }
		}
		/// <summary>
		/// User Field 3
		/// </summary>
		[DisplayColumn("User 3", -1)]
		public string User3
		{
			get { return GetProperty(User3Property); }
			set { SetProperty(User3Property, value); }
		}
		/// <summary>
		/// User Field 4
		/// </summary>
		[DisplayColumn("User 4", -1)]
		public string User4
		{
			get { return GetProperty(User4Property); }
			set { SetProperty(User4Property, value); }
		}
		/// <summary>
		/// User Field 5
		/// </summary>
		[DisplayColumn("User 5", -1)]
		public string User5
		{
			get { return GetProperty(User5Property); }
			set { SetProperty(User5Property, value); }
		}
		/// <summary>
		/// User Field 6
		/// </summary>
		[DisplayColumn("User 6", -1)]
		public string User6
		{
			get { return GetProperty(User6Property); }
			set { SetProperty(User6Property, value); }
		}

	/// <summary>
	/// A value of -1 asks UpdateToPendingOrder to start a new batch keyed by this row's own ID; any
	/// other value, null included, is written to the row as it is.
	/// </summary>
	public int? BatchId
		{
			get { return GetProperty(BatchIdProperty); }
			set { SetProperty(BatchIdProperty, value); }
		}

		/// <summary>
		/// Builds a new CustomFieldValueList over FieldList on every read, so each caller gets its
		/// own wrapper; UpdateToPendingOrder copies values from it into the row.
		/// </summary>
		[Browsable(false)]
		public CustomFieldValueList CustomFieldValues
		{
            get { return new CustomFieldValueList(FieldList); }
		}

	/// <summary>
		/// Vendor Name
	/// </summary>
		[DisplayColumn("Vendor Name", -1)]
		public string VendorName
		{
			// On first read, asks the Purchaser ancestor's vendor lookup for the name under
			// GetVendorHashKey. With no Purchaser or no match, the description stays unset for
			// this vendor number.
			get
			{
				if(_vendorName == null)
				{
					_vendorName = new ValviVik.PrireZa.Data.Util.LightWeightDescription<VENDOR>("VendorName");

					Purchaser p = GetAncestor(typeof(Purchaser)) as Purchaser;
					AVendor avendor;
					if(p != null && p.AVendorLookup.TryGetValue(GetVendorHashKey(), out avendor) && avendor != null)
					{
						_vendorName.SetDescription(VendorNumber, avendor.VendorName);
					}
				}
				return _vendorName.GetDescription(VendorNumber);
			}
			// Stores the name against the current VendorNumber, so VendorNumber has to be set
			// first, as SetVendorFields does.
			set
			{
				if(_vendorName == null)
				{
					_vendorName = new ValviVik.PrireZa.Data.Util.LightWeightDescription<VENDOR>("VendorName");
				}
				_vendorName.SetDescription(VendorNumber, value);
			}
		}
		
		[DisplayColumn("Request Detail #", -1)]
		public int? ReqDetNo
		{
			get { return GetProperty(ReqDetNoProperty); }
			set { SetProperty(ReqDetNoProperty, value); }
		}

		[DisplayColumn("Date Created", 23)]
		public DateTime? PendingOrderDate
		{
			get { return GetProperty(PendingOrderDateProperty); }
			set { SetProperty(PendingOrderDateProperty, value); }
		}
		/// <summary>
		/// Sales Taxable
		/// </summary>
		[DisplayColumn("Sales Taxable", -1)]
		public bool SalesTaxable
		{
			// Maps the short SalesTaxable value in PS, where 1 means taxable, to a bool.
			get { return PS.SalesTaxable == 1; } 
			// Writes into PS directly, outside the registered-property tracking, so
			// PropertyHasChanged is raised by hand and only when the value actually changes.
			set { if (value != SalesTaxable) { PS.SalesTaxable = (short)(value ? 1 : 0); PropertyHasChanged("SalesTaxable"); } }
		}
		/// <summary>
		/// Vendor minimum order. Load stores 0 when the view has none, and with 0 the minimum order
		/// warning never fires for a positive quantity.
		/// </summary>
		public int? AVMinOrder
		{
			get { return GetProperty(AVMinOrderProperty); }
			set { SetProperty(AVMinOrderProperty, value); }
		}
		[Browsable(false)]
		public ValviVik.PrireZa.Data.WO WOObject
		{
			// Resolved from WONo; WODescription and WoID fall back to an empty string when no work
			// order is found.
			get { return GetDependencyProperty(WOObjectProperty, WONo); }
		}
		/// <summary>
		/// Work Order Description, loaded through WO navigation property
		/// </summary>
		public string WODescription
		{
			get { return WOObject == null ? string.Empty : WOObject.WODescription; }
		}
		/// <summary>
		/// Work Order ID, loaded through WO navigation property
		/// </summary>
		public string WoID
		{
			get { return WOObject == null ? string.Empty : WOObject.WOID; }
		}
		[Browsable(false)]
		public ValviVik.PrireZa.Data.INVENTRY InventoryItem
		{
			// Resolved from ItemNumber; it is null for an empty or unknown number, and the item
			// rules below then have nothing to check.
			get { return GetDependencyProperty(INVENTRYObjectProperty, ItemNumber); }
		}
		/// <summary>
		/// This method uses the currently selected Action to initiate a refresh of the relative item data.
		/// Must have the Purrchasing Collection as ancestor.
		/// </summary>
		public void SyncItemData()
		{
		    // Needs an IPendingOrderSelector ancestor for the purchase action; a line outside such
		    // a list gets an InvalidOperationException instead of a refresh.
		    IPendingOrderSelector selector = GetAncestor(typeof(IPendingOrderSelector)) as IPendingOrderSelector;
            if (selector != null)
            {
                SyncItemData(selector);
            }
            else
            {
                throw new InvalidOperationException("Purchase selector not assigned");
            }
		}

        /// <summary>
        /// Refreshes the descriptive fields from the inventory row, then picks a vendor. A station
        /// in the current crib matching GetStationFilter wins when it has a nonzero override
        /// alternate vendor and a primary vendor; otherwise the item's primary vendor is used. A
        /// null selector skips the station lookup and leaves CribBin as it was.
        /// </summary>
        public void SyncItemData(IPendingOrderSelector selector)
        {
			INVENTRY item = InventoryItem;
			if(item != null )
			{
				ItemDescription = item.Description1;
				Description2 = item.Description2;
				Special = item.Special;
				UPCCode = item.UPCCode;
				RequiresInspection = item.RequiresInspection;

                bool usePrimary = false;
                if (selector != null)
                {
                    STATION station = BinLocator.GetBinObjectWithFilter(ValviVik.PrireZa.Data.Crib.CurrentCribNo, GetStationFilter(selector.Action));
                    if (station != null)
                    {
                        // Setting CribBin runs SyncCribWithCribBin, which brings Crib in line with
                        // the station's bin.
                        CribBin = station.CribBin;
                        if (station.OvrAltVendorNo.GetValueOrDefault() != 0 && station.PrimaryVendor != null)
                        {
                            SetVendorFields(station.PrimaryVendor);
                            usePrimary = true;
                        }
                    }
                }
				if (!usePrimary)
				{
                SetVendorFields(item.PrimaryVendor);
				}
			}
			else
			{
				// item data not found. Perhaps wrong item number
				CribBin = null;
				// With no inventory row every item-derived field is cleared. SetVendorFields(null)
				// clears only AltVendorNo and VendorItemNumber, so VendorNumber and the prices
				// stay.
				Special = null;
				ItemDescription = null;
				Description2 = null;
				RequiresInspection = 0;
				UPCCode = null;
				SetVendorFields(null);
			}
        }

		/// <summary> Used to relegate price to either purchase cost or alternate vendor cost
		/// </summary>
		public void SetPrice()
			{
			// Refreshes ThisCost from PS at the order quantity, with null counting as 0, unless
			// CostFlag is nonzero and ThisCost already has a value.
			if((CostFlag ?? 0) == 0 || ThisCost == null)  ThisCost = PS.GetCost(OrderQuantity ?? 0);
				// MaxCost always follows PS, priced at SuggestedQuantity when it is above 0, else
				// at OriginalQuantity, else at 0. With suggested null and original 12 it prices 12
				// units, because comparing null with 0 is false.
				MaxCost = PS.GetCost(((SuggestedQuantity > 0) ? SuggestedQuantity : OriginalQuantity) ?? 0);
			}
		/// <summary>
		/// Replaces the price data with that of an alternate vendor record, then reprices.
		/// </summary>
		public void SetPrice(IAltVendorData In)
		{
			PS.Set(In);
			SetPrice();
		}
		
		/// <summary>
		/// Copies supplier identity and blanket number from the chosen row before repricing.
		/// CostFlag is left untouched, so a manual ThisCost entered with the flag set survives.
		/// </summary>
		public void SetSupplier(VAltVendorWithBlanketPO newValue)
		{
			VendorNumber = newValue.VendorNumber;
			BlanketNumber = newValue.BlanketNumber;
			AltVendorNo = newValue.RecNumber;
			VendorItemNumber = newValue.VendorItemNumber;
			SetPrice(newValue);
		}
		
		/// <summary>
		/// Private overload for repricing from another price structure.
		/// </summary>
		private void SetPrice(PriceStruct In)
		{
			PS.Set(In);
			SetPrice();
		}
		
		
		/// <summary>
		/// Unlike Cost, never null. It is 0 with no unit cost; otherwise it is the unit cost times
		/// OrderQuantity, falling back to SuggestedQuantity, and 0 when both are null. With
		/// OrderQuantity null, SuggestedQuantity 3 and a cost of 1.20 it gives 3.60.
		/// </summary>
		[Browsable(false)]
        public decimal TotalCostForQuantity
        {
            get
            {
                if (ThisCost == null)
                {                    
                    return 0.0m;
                }
                    
                if (OrderQuantity != null)
                {
                    return (decimal)OrderQuantity * (decimal)ThisCost;
                }

                if(SuggestedQuantity != null)    
                {
                    return (decimal)SuggestedQuantity * (decimal)ThisCost;
                }
      
                return Decimal.Zero * (decimal)ThisCost;
            }
        }

        /// <summary>
        /// Reads the sales tax rate from GlobalSettingsCache on each access and applies it to
        /// TotalCostForQuantity; 100.00 at a rate of 0.07 gives 7.00.
        /// </summary>
        [Browsable(false)]
        public decimal TotalSalesTax
        {
            get
            {
                decimal salesTax = GlobalSettingsCache.SalesTax;

                return TotalCostForQuantity * salesTax;
            }
        }
#endregion

#region Constructors
		/// <summary>
		/// A default constructor is required for serialization of the calling tree
		/// </summary>
		protected EachOrderData() : this(false){}

		/// <summary>
		/// PS is created before any rule runs because CheckPriceBreak and CheckPriceExpiration read
		/// it. Passing CheckRules false lets Create(P) load values before the first rule pass.
		/// </summary>
		protected EachOrderData(bool CheckRules)
		{
			// this class overrides the business property editor serialization
			DisableIEditableObject = true;
            PS = new PriceStruct();
			if (CheckRules)
			{
				ValidationRules.CheckRules();
			}
		}
#endregion

#region Factory Methods

		/// <summary>
		/// Method to create a EachOrderData object
		/// </summary>
		/// <returns>EachOrderData object</returns>
		public static EachOrderData Create()
		{
			// Goes through the data portal, so DataPortal_Create runs the rules and sets the
			// defaults.
			return DataPortal.Create<EachOrderData>();
		}

		/// <summary>
		/// The result stays new, so a later save treats it as a new line and resets its original
		/// and suggested quantities to the order quantity.
		/// </summary>
		public static EachOrderData Create( VPendingWithAltVendor P)
		{
			return Create(P, false);
		}
		
		/// <summary>
		/// Builds the object locally, without the data portal and without the constructor's rule
		/// pass. Pass bMarkOld true for an existing row, so the IsNew checks in saving and deleting
		/// treat it as already stored.
		/// </summary>
		public static EachOrderData Create(VPendingWithAltVendor P, bool bMarkOld)
		{
			EachOrderData T = new EachOrderData(false);
			T.Load(P);
			if(bMarkOld) 
			{
				T.MarkOld();
			}
			return T;
		}
#endregion
#region Data Access

		/// <summary>
		/// Loads the pending order object with the default values
		/// </summary>
		protected override void DataPortal_Create()
		{
			// Rules run before the defaults are loaded; LoadProperty sets the defaults without
			// rerunning rules or marking the object dirty.
			ValidationRules.CheckRules();
			LoadProperty(RequiresInspectionProperty, 0);
			LoadProperty(ItemWithOrderProperty, 0);
			LoadProperty<decimal?>(CostProperty, new decimal());
		}

		protected override void DataPortal_DeleteSelf()
		{
			// A line that was never saved has no row, so deleting it does nothing; otherwise the
			// row delete runs in its own transaction on the pending-order database.
			if (!IsNew)
			{
				TransactionContext.ExecuteInTransaction(PendingOrder.DatabaseKey, context => Delete(context));
			}
		}

		/// <summary>
		/// Removes the row, clears ID to 0 so IsNewOrder reports true, then marks the object old.
		/// </summary>
		internal void Delete(TransactionContext context)
		{
			if (!IsNew)
			{
				PendingOrder.Delete(context, ID);
				ID = 0;
				MarkOld();
			}
		}
		
		/// <summary>
		/// Fills every stored field from the pending-order view without triggering rules, then
		/// calls SetPrice so that ThisCost and MaxCost agree with the loaded PS.
		/// </summary>
		private void Load(ValviVik.PrireZa.Data.VPendingWithAltVendor P)
		{
			LoadProperty(IDProperty, P.Id);
			LoadProperty(VendorNumberProperty, P.VendorNumber);
			LoadProperty(ItemNumberProperty, P.ItemNumber);
			LoadProperty(ItemDescriptionProperty, P.Description1);
			LoadProperty(OriginalQuantityProperty, P.NeedQuantity);
			LoadProperty(OrderQuantityProperty, P.Quantity);
			LoadProperty(SuggestedQuantityProperty, P.SuggestedQuantity);
			LoadProperty(CribBinProperty, P.CribBin);
			LoadProperty(CribProperty, P.Crib);
			LoadProperty(UPCCodeProperty, P.PendingOrderUPCCode);
			LoadProperty(CommentProperty, P.Comments);
			LoadProperty(Description2Property, P.Description2);
			LoadProperty(VendorItemNumberProperty, P.VendorItemNumber);
			LoadProperty(SpecialProperty, P.Special);
			LoadProperty(BinCommentProperty, P.BinComment);
			LoadProperty(OriginalPODetailProperty, P.OriginalPODetail);
			LoadProperty(ConfirmNumberProperty, P.ConfirmNumber);
			LoadProperty(ThisCostProperty, P.Cost);
			LoadProperty(CostFlagProperty, P.CostFlag);
			LoadProperty(DistCostProperty, P.DistCost);
			LoadProperty(WONoProperty, P.WONo);
			// OriginalWONo keeps the work order as loaded, which lets UpdateToPendingOrder notice
			// a later change of WONo.
			LoadProperty(OriginalWONoProperty, P.WONo);
			LoadProperty(AltVendorNoProperty, P.AltVendorNo);
			LoadProperty(RequiresInspectionProperty, P.RequiresInspection);
			// PS has to be filled before the SetPrice call at the end of this method, which reads
			// it.
			PS.Set(P);

			LoadProperty(PromisedProperty, P.DatePromised);
			LoadProperty(RequiredProperty, P.DateRequired);
			// Any State flags from earlier use are reset to Normal on each load.
			LoadProperty(StateProperty, eodState.Normal);
			LoadProperty(AutoPurchaseProperty, P.StationAutoPurchase ?? false);
			LoadProperty(PendingOrderTypeProperty, P.PendingOrderType ?? (byte)0);
			LoadProperty(ItemWithOrderProperty, false);
			LoadProperty(User1Property, P.User1);
			LoadProperty(User2Property, P.User2);
			LoadProperty(User3Property, P.User3);
			LoadProperty(User4Property, P.User4);
			LoadProperty(User5Property, P.User5);
			LoadProperty(User6Property, P.User6);
			LoadProperty(InvCommentProperty, P.InventryComment);
			LoadProperty(BlanketNumberProperty, P.BlanketNumber);
			LoadProperty(BinCapacityProperty, P.BinCapacity);
			LoadProperty(BinMinOrderProperty, P.MinOrder);
			// Override values win over base values: an override lead time of 10 with a base of 14
			// loads 10, and a null override falls back to 14.
			LoadProperty(AvgLeadTimeProperty, P.OverrideAvgLeadTime ?? P.AvgLeadTime);
			LoadProperty(StationQuantityProperty, P.StationQuantity ?? 0);
			// Monthly usage takes the override first, then the base value, then 0.
			LoadProperty(AvgMonthlyUsageProperty, P.OverrideMonthlyUsage ?? P.MonthlyUsage ?? 0);
			LoadProperty(MTDUsageProperty, P.UsageThisMonth ?? 0);
			// Consignment is true only for the stored value 1.
			LoadProperty(ConsignmentProperty, P.Consignment == 1);
			LoadProperty(CaseSizeProperty, P.CaseSize);
			LoadProperty(ItemTypeProperty, P.ItemType);
			LoadProperty(BuyerGroupIDProperty, P.BuyerGroupID);
			LoadProperty(ReqDetNoProperty, P.ReqDetNo);
			LoadProperty(PendingOrderDateProperty, P.PendingOrderDate);
			LoadProperty(AVMinOrderProperty, P.AVMinOrder.HasValue ? P.AVMinOrder.Value : 0);
            SetPrice();
		}
		
		/// <summary>
		/// Returns a fresh copy reloaded from the view and marked old, or null for a new line or
		/// when the row no longer exists; the current object is not changed.
		/// </summary>
		private EachOrderData Refresh()
		{
			if (!IsNew)
			{
				var p = VPendingWithAltVendor.Get(ID);
				if (p != null)
				{
					EachOrderData newData = Create(p);
					newData.MarkOld();
					return newData;
				}
			}
			return null;
		}

		/// <summary>
		/// Reloads the given object in place from the view, and does nothing when the row is gone.
		/// </summary>
		private static void Refresh(EachOrderData eod)
		{
			var p = VPendingWithAltVendor.Get(eod.ID);
			if (p != null)
			{
				eod.Load(p);
				// Dropping the cached custom field array makes the next CustomFields read load it
				// again from the row.
				eod._customFields = null;
				// Rules are rerun only when some were broken, so a line that was already valid
				// skips the rule pass.
				if (eod.BrokenRulesCollection.Count > 0)
				{
					eod.CheckRules();
				}
				// Signals that any property may have changed, so bound views refresh every column.
				eod.OnUnknownPropertyChanged();
			}
		}


	/// <summary>
	/// Save entry point called with the caller's transaction: a deleted line is removed, and any
	/// other line is written through UpdateToPendingOrder.
	/// </summary>
	public override void Update(TransactionContext context)
		{
		  if(IsDeleted)
		  {
		    DataPortal_DeleteSelf();
		      return;
		  }
			UpdateToPendingOrder(context);
		}
		
		/// <summary>
		/// Copies the line onto a PendingOrder row, fetched by ID or created when ID is 0, null or
		/// no longer found, then validates it, saves it and updates work order state. An invalid
		/// row raises ValidationExceptionEx and nothing is saved.
		/// </summary>
		private void UpdateToPendingOrder(TransactionContext context)
		{
			ValviVik.PrireZa.Data.PendingOrder P = null;
			if((ID ?? 0) != 0) P = ValviVik.PrireZa.Data.PendingOrder.Get(ID);
			if(P == null) P = ValviVik.PrireZa.Data.PendingOrder.Create();

			// For a new line the entered order quantity also becomes the original and suggested
			// quantities. The row type comes from the Purchaser's PO type, or outside a Purchaser
			// it keeps its value, with 0 when unset.
			if(IsNew)
			{
				OriginalQuantity = OrderQuantity;
				SuggestedQuantity = OrderQuantity;
				Purchaser manager = GetAncestor(typeof(Purchaser)) as Purchaser;
				if(manager != null)
				{
					P.Type = (int?)manager.POType;
				}
				else
				{
					P.Type = P.Type ?? 0;
				}
			}
			P.VendorNumber = VendorNumber;
			P.ItemNumber = ItemNumber;
			P.CribBin = CribBin;
			P.Crib = Crib;
			P.VendorItemNumber = VendorItemNumber;
			P.NeedQuantity = OriginalQuantity;
			// An OrderQuantity of 0 is stored as null when State has NullOrderQuantity, which
			// keeps a blank entry apart from an explicit zero; 0 without the flag is stored as 0.
			P.Quantity = (OrderQuantity == 0 && (State & eodState.NullOrderQuantity) == eodState.NullOrderQuantity) ? (int?)null : OrderQuantity;
			P.Description1 = ItemDescription;
			P.Description2 = Description2;
			P.Comments = Comment;
			P.Special = Special;
			P.Cost = ThisCost;
			P.DatePromised = Promised;
			P.DateRequired = Required;
			P.OriginalPODetail = OriginalPODetail;
			P.ConfirmNumber = ConfirmNumber;
			P.CostFlag = CostFlag;
            P.SalesTaxable = PS.SalesTaxable;
			P.DistCost = DistCost;
			P.PendingOrderUPCCode = UPCCode;
			P.AltVendorNo = AltVendorNo;
			P.SuggestedQuantity = SuggestedQuantity;
			P.User1 = User1;
			P.User2 = User2;
			P.User3 = User3;
			P.User4 = User4;
			P.User5 = User5;
			P.User6 = User6;
			P.WONo = WONo;
			P.RequiresInspection = RequiresInspection;

            // Custom field values are copied through the FieldList wrapper into the row's own
            // field list.
            CustomFieldValueList customFieldList = CustomFieldValues;
            if (customFieldList != null)
            {
                P.FieldList.CopyValuesFrom(customFieldList);
            }

		    // Only positive types are written, so a line with type 0 keeps whatever type the row
		    // already has, including one set from POType above.
		    if (PendingOrderType > 0)
		    {
		        P.PendingOrderType = PendingOrderType;
		    }
			// The value -1 marks a new batch and is handled after the save; it is never written as
			// a batch ID.
			if (BatchId != -1)
			    P.PendingOrderBatchID = BatchId;
			
			if (P.IsValid)
			{
				// Only a row that was just inserted gets its database ID copied back into ID.
				bool wasNew = P.IsNew;
				P.Update(context);
				if (wasNew)
					LoadProperty(IDProperty, P.Id);
				// For a new batch, the row's own ID becomes its batch ID, the type becomes
				// BatchPurchaser, the row is saved again, and BatchId takes the stored value so
				// later saves do not start another batch. A row inserted with ID 512 ends with
				// BatchId 512.
				if (BatchId == -1)
				{
					P.PendingOrderBatchID = P.Id;
					PendingOrderType = (byte)PendingOrder.PendingOrderTypes.BatchPurchaser;
					P.Update(context);
					BatchId = P.PendingOrderBatchID;
				}
				// A nonzero work order is set to PendingParts, with the current user and time.
				if (P.WONo.GetValueOrDefault() != 0)
					ValviVik.PrireZa.Data.WO.SetStatus(context, P.WONo.Value, WOStatus.Statuses.PendingParts, EMPLOYEE.GetCurrentUserId(), DateTimeHelper.CurrentTime);

				// When the line has moved away from the work order it was loaded with, that old
				// order's part requirements are checked again; a line loaded without a work order
				// skips this.
				if (OriginalWONo != null && OriginalWONo != WONo)
					ValviVik.PrireZa.Data.WO.CheckPartRequirements(context, OriginalWONo.Value);
			}
			else throw new Csla.WORMapper.Validation.ValidationExceptionEx(P);
			
		}
#endregion

#region Instance Properties

		/// <summary>
		/// No prefix is used for this object's user values.
		/// </summary>
		string IUserValuePrefix.UserValuePrefix 
		{
			get { return string.Empty; }
		}
#endregion

#region IPrimaryDescription Members
		/// <summary>
		/// Vendor V100, item A1 and a purchase quantity of 5 give "Order: V100 - A1 #5 ", trailing
		/// space included.
		/// </summary>
		string ValviVik.PrireZa.Data.Util.IPrimaryDescription.PrimaryDescription
		{
			get
			{
                return string.Format("Order: {0} - {1} #{2} ",
					VendorNumber,
					ItemNumber,
                    GetPurchaseQuantity());
			}
		}
        
        /// <summary>
        /// Takes the first quantity that has a value: order, then suggested, then original, else 0.
        /// An order quantity of 0 still wins over a larger suggestion.
        /// </summary>
        public int GetPurchaseQuantity()
        {
            int quantity;
            if (OrderQuantity.HasValue)
            {
                quantity = OrderQuantity.Value;
            }
            else if (SuggestedQuantity.HasValue)
            {
                quantity = SuggestedQuantity.Value;
            }
            else
            {
                quantity = OriginalQuantity ?? default(int);
            }

            return quantity;
        }
		#endregion

		/// <summary>
		/// Shows only the ID; a null ID gives an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}", ID);
		}
#region Filters
		/// <summary>
		/// Filter that excludes closed work orders; it does not depend on this line's data.
		/// </summary>
		public SQLFilterBuilder GetWOFilter()
		{
			SQLFilterBuilder fb = new SQLFilterBuilder();
			// wo-status != closed
			fb.AppendFormat("NOT WO.WOStatusNo = {0}",(int)ValviVik.PrireZa.Data.WOStatus.Statuses.Closed);
			return fb;
		}

		/// <summary>
		/// Has the same ancestor requirement as SyncItemData(): without an IPendingOrderSelector it
		/// throws.
		/// </summary>
		public SQLFilterBuilder GetStationFilter()
		{
		    IPendingOrderSelector selector = GetAncestor(typeof(IPendingOrderSelector)) as IPendingOrderSelector;
            if (selector != null)
            {
                return GetStationFilter(selector.Action);
            }
            else
            {
                throw new InvalidOperationException("Purchase selector not assigned");
            }
		}

		/// <summary>
		/// Uses this line's item number and inventory row.
		/// </summary>
		public SQLFilterBuilder GetStationFilter(PurchaseActionType action)
		{
			return GetStationFilter(action, ItemNumber, InventoryItem);
		}

		/// <summary>
		/// Builds a station filter. With an item number it matches bins holding that item whose
		/// BinType is null or not 1 or 3, limited to the item's stock-from crib when that is
		/// nonzero, and for Rework only bins with PendingRework above 0. The crib access filter is
		/// appended in every case, and actions other than Request need the authorize-requirements
		/// permission. With an empty item number only the access filter remains.
		/// </summary>
		public static SQLFilterBuilder GetStationFilter(PurchaseActionType action, string ItemNumber, INVENTRY InventoryItem)
		{
			var fb = new SQLFilterBuilder();
			if (!string.IsNullOrEmpty(ItemNumber))
			{
				if (InventoryItem != null && InventoryItem.ItemStockFromCrib.GetValueOrDefault() != 0)
				{
					fb.AppendFormat("(BinType IS NULL OR BinType NOT IN (1, 3)) AND (ITEM={0} AND Crib = {1}", ItemNumber, InventoryItem.ItemStockFromCrib);
				}
				else
				{
					fb.AppendFormat("(BinType IS NULL OR BinType NOT IN (1, 3)) AND (ITEM={0}", ItemNumber);
				}
                // Both branches close the parenthesis opened in the item clause above.
                if (action == PurchaseActionType.Rework)
				{
					fb.Append(" AND PendingRework > 0)");
				}
				else
				{
					fb.Append(')');
				}
						}
            if (action == PurchaseActionType.Request)
            {
				SecurityManager.Global.AppendCribAccessFilterEx(fb, "CRIB", null);
			}
			else
			{
				SecurityManager.Global.AppendCribAccessFilterEx(fb, "CRIB", new[] { "Purchasing:Authorize Requirements" });
			}
			return fb;
		}

		#endregion

		/// <summary>
		/// Resolved from AltVendorNo.
		/// </summary>
		[Browsable(false)]
		public AltVendor AltVendor
		{
			get { return GetDependencyProperty(AltVendorObjectProperty, AltVendorNo); }
		}

		/// <summary>
		/// Takes vendor identity, case size, cost data and blanket number from the alternate vendor
		/// row. CostFlag is cleared before pricing so SetPrice replaces ThisCost with the vendor's
		/// price. VendorNumber is set before VendorName because the name is stored under the
		/// current number.
		/// </summary>
		public void SetVendorFields(AltVendor vendor)
		{
			if (vendor != null)
			{
				AltVendorNo = vendor.RecNumber;
				VendorNumber = vendor.VendorNumber;
				VendorName = vendor.VendorName;
				VendorItemNumber = vendor.VendorItemNumber;
				CostFlag = 0;
				CaseSize = vendor.CaseSize;
				PS.Set(vendor);
				SetPrice(vendor);
				DistCost = vendor.DistCost;
				BlanketNumber = vendor.BlanketPONumber;
			}
			else
			{
				// A null vendor clears only the alternate vendor link and the supplier item
				// number; vendor number, prices and blanket number stay as they were.
				AltVendorNo = 0;
				VendorItemNumber = null;
			}
		}

		/// <summary>
		/// Called from PendingOrder objects directly during Buy List data load operations.
		/// </summary>
		[Obsolete("This does not appear to be used")]
		internal static EachOrderData Create(PendingOrder P)
		{
			// Builds a line from a stored PendingOrder row through the data portal, so the
			// defaults apply first. Unlike Load, it reads bin, item and vendor data through the
			// row's related objects and skips each group when that object is null.
			var T = Create();
			T.LoadProperty(IDProperty, P.Id);
			// VendorNumber goes through the setter, unlike the other fields, so the vendor rules
			// run and the change is tracked.
			T.VendorNumber = P.VendorNumber;
			T.LoadProperty(ItemNumberProperty, P.ItemNumber);
			T.LoadProperty(ItemDescriptionProperty, P.Description1);
			T.LoadProperty(OriginalQuantityProperty, P.NeedQuantity);
			T.LoadProperty(OrderQuantityProperty, P.Quantity);
			T.LoadProperty(SuggestedQuantityProperty, P.SuggestedQuantity);
			T.LoadProperty(CribBinProperty, P.CribBin);
			T.LoadProperty(CribProperty, P.Crib);
			T.LoadProperty(UPCCodeProperty, P.PendingOrderUPCCode);
			T.LoadProperty(CommentProperty, P.Comments);
			T.LoadProperty(Description2Property, P.Description2);
			T.LoadProperty(VendorItemNumberProperty, P.VendorItemNumber);
			T.LoadProperty(SpecialProperty, P.Special);
			T.LoadProperty(BinCommentProperty, string.Empty);
			T.LoadProperty(OriginalPODetailProperty, P.OriginalPODetail);
			T.LoadProperty(ConfirmNumberProperty, P.ConfirmNumber);
			T.LoadProperty(CostFlagProperty, P.CostFlag);
			T.LoadProperty(DistCostProperty, P.DistCost);
			T.LoadProperty(WONoProperty, P.WONo);
			T.LoadProperty(OriginalWONoProperty, P.WONo);
			T.LoadProperty(AltVendorNoProperty, P.AltVendorNo);
			T.LoadProperty(RequiresInspectionProperty, P.RequiresInspection);
			T.PS.Set(P.AltVendor);

			T.LoadProperty(PromisedProperty, P.DatePromised);
			T.LoadProperty(RequiredProperty, P.DateRequired);
			T.LoadProperty(StateProperty, eodState.Normal);
			// Without an alternate vendor the auto purchase flag keeps its default.
			if (P.AltVendor != null)
				T.LoadProperty(AutoPurchaseProperty, (P.AltVendor.AutoPurchase ?? 0) == 1);
			T.LoadProperty(PendingOrderTypeProperty, P.PendingOrderType ?? (byte)0);
			T.LoadProperty(ItemWithOrderProperty, false);
			T.LoadProperty(User1Property, P.User1);
			T.LoadProperty(User2Property, P.User2);
			T.LoadProperty(User3Property, P.User3);
			T.LoadProperty(User4Property, P.User4);
			T.LoadProperty(User5Property, P.User5);
			T.LoadProperty(User6Property, P.User6);
			T.LoadProperty(BatchIdProperty, P.PendingOrderBatchID);

					// Custom field values come straight from the row, so CustomFields will not
					// query it again.
					T.LoadCustomFieldValues(P);

				if (P.ItemObject != null)
				{
					T.LoadProperty(InvCommentProperty, P.ItemObject.Comments);
				}
					
			if(P.AltVendor != null)
			{
				T.LoadProperty(BlanketNumberProperty, P.AltVendor.BlanketPONo.ToString());
				T.LoadProperty(AVMinOrderProperty, P.AltVendor.MinOrder.HasValue ? P.AltVendor.MinOrder.Value : 0);
			}
			if (P.BinObject != null)
			{
				T.LoadProperty(BinCapacityProperty, P.BinObject.BinCapacity);
				T.LoadProperty(BinMinOrderProperty, P.BinObject.MinOrder);
				T.LoadProperty(AvgLeadTimeProperty, P.BinObject.OverrideAvgLeadTime ?? P.BinObject.AvgLeadTime);
			}
			// Prices are set before the rule check so that the price-related rules see them.
			T.SetPrice();
			T.CheckRules();
			return T;
		}
		/// <summary>
		/// Readies a line read from a stored pending order as an item of its list: the row exists,
		/// so the line is marked old, and its rules are checked.
		/// </summary>
		public void Init()
		{
			MarkOld();
			ValidationRules.CheckRules();
		}
#region Business Rules
		/// <summary>
		/// Public way to rerun every rule; the static Refresh and Create(PendingOrder) use it.
		/// </summary>
		public void CheckRules()
		{
			ValidationRules.CheckRules();
		}

		/// <summary>
		/// Registers the rules. Several of them set values as well as validate, so a rule run can
		/// change Crib, ThisCost and MaxCost.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			// ID must match an existing pending order key.
			ValidationRules.AddRule(
					WORMapperBusinessBase<ValviVik.PrireZa.Data.PendingOrder>.KeyValueExists,
					IDProperty
				);

			// ItemNumber must resolve to an inventory row through the dependency property.
			ValidationRules.AddRule(
					Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
					new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(ItemNumberProperty, INVENTRYObjectProperty)
				);

			ValidationRules.AddRule(
					Csla.Validation.CommonRules.StringRequired,
					VendorNumberProperty
				);

			ValidationRules.AddRule(
					WORMapperBusinessBase<ValviVik.PrireZa.Data.VENDOR>.KeyValueExists,
					VendorNumberProperty
				);
			ValidationRules.AddRule<EachOrderData>(
					ValidSupplierContract,
					VendorNumberProperty
				);

			// With the last argument true, ItemNumber and VendorNumber recheck each other's rules,
			// so changing either one reruns the supplier contract check.
			ValidationRules.AddDependentProperty(
					ItemNumberProperty,
					VendorNumberProperty,
					true
				);

			ValidationRules.AddRule<EachOrderData>(
					AlreadyProcessedRule,
					OriginalQuantityProperty
				);

			ValidationRules.AddRule<EachOrderData>(
					VendorItemRequiredIfNoItemNumber,
					VendorItemNumberProperty
				);

			// Changing ItemNumber rechecks whether a supplier item number is required.
			ValidationRules.AddDependentProperty(
					ItemNumberProperty,
					VendorItemNumberProperty
				);

			// Cost and OrderQuantity recheck each other's rules.
			ValidationRules.AddDependentProperty(
					CostProperty,
					OrderQuantityProperty,
					true
				);

			// Registered by name, so it runs whenever CribBin changes.
			ValidationRules.AddRule<EachOrderData>(
					SyncCribWithCribBin,
					"CribBin"
				);

			// Order quantity may not be negative; null passes.
			ValidationRules.AddRule(
					CustomRules.NullableMinValue<int>,
					new Csla.Validation.CommonRules.MinValueRuleArgs<int>(OrderQuantityProperty, 0)
				);

			// Runs on every quantity change to reprice the line; this rule never breaks.
			ValidationRules.AddRule<EachOrderData>(
					CheckPriceBreak,
					OrderQuantityProperty
				);

			ValidationRules.AddRule<EachOrderData>(
					WarnOrderQuantityNotCaseSize,
					OrderQuantityProperty
				);

			ValidationRules.AddRule<EachOrderData>(
					WarnOrderQuantityLessThanMinOrder,
					OrderQuantityProperty
				);

			// Changing CaseSize or AVMinOrder reruns the quantity rules, including the case size
			// and minimum order warnings.
			ValidationRules.AddDependentProperty(
					CaseSizeProperty,
					OrderQuantityProperty
				);

			ValidationRules.AddDependentProperty(
					AVMinOrderProperty,
					OrderQuantityProperty
				);
			
			// Check against database field lengths
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), ItemDescriptionProperty, "Description1");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), Description2Property, "Description2");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), VendorItemNumberProperty, "VendorItemNumber");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), ConfirmNumberProperty, "ConfirmNumber");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), CommentProperty, "Comments");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), SpecialProperty, "Special");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), User1Property, "User1");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), User2Property, "User2");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), User3Property, "User3");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), User4Property, "User4");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), User5Property, "User5");
			DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), User6Property, "User6");
            DatabaseHelper.AddTextLimitValidationRule(ValidationRules, typeof(ValviVik.PrireZa.Data.PendingOrder), UPCCodeProperty, "PendingOrderUPCCode");
			// validations for user fields
			Data.Validation.UserFieldRules.AddValidationRules(this, ValidationRules, ValviVik.PrireZa.Data.Util.UserTableInfo.context.PendingOrder);

			// The item rules read InventoryItem and pass when the item number is empty or unknown.
			ValidationRules.AddRule<EachOrderData>(
					BlockInactiveItem,
					ItemNumberProperty
				);

			ValidationRules.AddRule<EachOrderData>(
					BlockItemStockFromCrib,
					ItemNumberProperty
				);

			// Price expiry is tied to AltVendorNo, which RecheckPriceExpiration reruns on demand.
			ValidationRules.AddRule<EachOrderData>(
					CheckPriceExpiration,
					AltVendorNoProperty
				);

		}
		/// <summary>
		/// Breaks with Information severity when State equals Processed as a whole value, so
		/// Processed combined with other flags does not match. Offsite purchaser lines get a
		/// different message.
		/// </summary>
		protected static bool AlreadyProcessedRule(EachOrderData EO, Csla.Validation.RuleArgs e)
		{
			bool valid = true;
			if (EO.State == eodState.Processed)
			{
		        if (EO.PendingOrderType == (byte) PendingOrder.PendingOrderTypes.OffsitePurchaser)
		        {
                    e.Description = "Offsite Transfer Available";
		        }
                else
			    {
			        e.Description = "Item has been processed";
			    }
				e.Severity = RuleSeverity.Information;
				valid = false;
			}
			return valid;
		}
		/// <summary>
		/// Validation rule which checks the Vendor-Item pair and if a contract is present
		/// </summary>
		protected static bool ValidSupplierContract(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// Counts alternate vendor and blanket rows for this vendor and item, also passing the
			// line's alternate vendor number and the item's, each 0 when null. No matching row
			// breaks the rule. It is skipped when the vendor, the item or the inventory row is
			// missing.
			bool valid = true;
			if(!string.IsNullOrEmpty(target.VendorNumber) &&!string.IsNullOrEmpty(target.ItemNumber) && target.InventoryItem != null)
			{
				int altSup = target.InventoryItem.AltVendorNo ?? 0;
				SQLFilterBuilder fb = ValviVik.PrireZa.Data.AltVendor.GetAltVendorListFilter(target.VendorNumber, target.ItemNumber, false, target.AltVendorNo ?? 0, altSup);
				if (ValviVik.PrireZa.Data.VAltVendorWithBlanketPO.Count(fb.GetFilterString(), fb.Parameters) == 0 )
				{
					e.Description = string.Format(Properties.Resources.IDS_MSG_NOVALIDSUPPLIERITEMCONTRACT, target.ItemNumber, target.VendorNumber);
					valid = false;
				}
			}
			return valid;
		}
		/// <summary>
		/// Validation rule which checks if a valid item number has been entered, determines if a vendor item number is required
		/// </summary>
		protected static bool VendorItemRequiredIfNoItemNumber(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// An error only when both the item number and the supplier item number are empty;
			// either one alone passes.
			bool valid = true;
			// if no item number then vendor item number is req'd
			if(string.IsNullOrEmpty(target.ItemNumber) && string.IsNullOrEmpty(target.VendorItemNumber))
			{
				valid = false;
				e.Severity = RuleSeverity.Error;
				e.Description = Properties.Resources.IDS_MSG_SUPPLIERITEMREQUIREDWHENNOITEM;
			}
			return valid;
		}
		/// <summary>
		/// Validation rule which recalculates the price when the quantity exceeds a threshold
		/// </summary>
		protected static bool CheckPriceBreak(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// Reprices only on the client, so server-side rule runs leave the costs as loaded; it
			// always returns valid.
			bool valid = true;
			if (Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Client)
			{
				target.SetPrice();
			}
			return valid;
		}
		
		/// <summary>
		/// Validation rule to check that the quantity ordered is not a multiple of case size
		/// </summary>
		/// <returns>true valid, otherwise invalid</returns>
		protected static bool WarnOrderQuantityNotCaseSize(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// Warning only: 10 units with a case size of 4 leave a remainder of 2 and warn, while
			// 12 passes. A null or zero quantity or case size skips the check, so the modulus
			// never divides by zero.
			bool valid = true;
			// warn if quantity is not a multiple of the case size
			if (target.OrderQuantity != null && target.OrderQuantity > 0 && target.CaseSize != null && target.CaseSize > 0)
			{
				if ((target.OrderQuantity % target.CaseSize) != 0)
				{
					e.Severity = Csla.Validation.RuleSeverity.Warning;
					e.Description = string.Format("Order Quantity is not a multiple of Case Size ({0})", target.CaseSize);
					valid = false;
				}
			}
			return valid;
		}
		/// <summary>
		/// Validation rule to check that the quantity ordered is not less than the vendor specified min order. Warning only.
		/// </summary>
		protected static bool WarnOrderQuantityLessThanMinOrder(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// Warns when a positive quantity is below the vendor minimum, so 3 against a minimum
			// of 5 warns; a null minimum skips the check.
			bool valid = true;
			if (target.OrderQuantity != null && target.OrderQuantity > 0 && target.AVMinOrder != null)
			{
				if (target.OrderQuantity < target.AVMinOrder)
				{
					e.Severity = Csla.Validation.RuleSeverity.Warning;
					e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEQUANTITYOFISLESSTHANTHE,
						target.OrderQuantity, target.AVMinOrder);
					valid = false;
				}
			}
			return valid;
		}

		/// <summary>
		/// Re-runs the price expiration rule.
		/// </summary>
		public void RecheckPriceExpiration()
		{
			// Reruns all rules attached to AltVendorNo, CheckPriceExpiration among them, for when
			// the Purchaser's PO type or status changes while the line stays the same.
			ValidationRules.CheckRules(AltVendorNoProperty);
		}

		/// <summary>
		/// Validation rule to check price expiration on purchase.
		/// </summary>
		protected static bool CheckPriceExpiration(EachOrderData EO, Csla.Validation.RuleArgs e)
		{
			// Applies only inside a Purchaser whose PO type is not Warranty and whose new PO
			// status is Open. A price whose expiration is earlier than the local current time
			// breaks the rule, and the message names the item or blanket PO as the source, empty
			// for any other source. The global setting decides between warning and error.
			var valid = true;
			Purchaser manager = EO.GetAncestor(typeof(Purchaser)) as Purchaser;
			if (manager != null)
			{
				var poType = manager.POType;
				var newPoStatus = manager.NewPOStatus;
				var now = DateTime.Now;
				if (poType != PoType.Types.Warranty && newPoStatus == POStatuses.Open)
				{
					if (EO.PS.PriceExpiration != null)
					{
						if (EO.PS.PriceExpiration < now)
						{
							var source = string.Empty;
							if (EO.PS.PriceSource == PriceFlags.Item)
								source = Properties.Resources.IDS_ITEM;
							else if (EO.PS.PriceSource == PriceFlags.Blanket)
								source = Properties.Resources.IDS_BLANKETPO;
							e.Description = string.Format(Properties.Resources.IDS_PRICEFORAJITEMSHASEXPIRED, source, EO.ItemNumber);
							if (!GlobalSettingsCache.PreventOrderingExpiredItems)
								e.Severity = Csla.Validation.RuleSeverity.Warning;	// just a warning, not an error
							else
								e.Severity = RuleSeverity.Error;
							valid = false;
						}
					}
				}
			}
			return valid;
		}

		/// <summary>
		/// Validation rule that copies cribbin to crib number
		/// </summary>
		protected static bool SyncCribWithCribBin(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			bool valid = true;
			if(!string.IsNullOrEmpty(target.CribBin))
			{
				// Derives the crib number from the bin string and never breaks; it only keeps Crib
				// in step with CribBin, and an empty CribBin leaves Crib as it was.
				target.Crib = (short)ValviVik.PrireZa.Data.STATION.CribOf(target.CribBin);
			}
			return valid;
		}

		/// <summary>
		/// Validation rule to check if an inactive item is being ordered
		/// </summary>
		protected static bool BlockInactiveItem(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// Breaks with the default severity when the inventory row is marked inactive.
			bool valid = true;
			if (!string.IsNullOrEmpty(target.ItemNumber) && target.InventoryItem != null &&
				target.InventoryItem.InactiveItem == true)
			{
				e.Description = string.Format(Properties.Resources.IDS_MSG_RECORDINACTIVE, "Inventory", target.ItemNumber);
				valid = false;
			}
			return valid;
		}
		/// <summary>
		/// Validation rule to check if an item cannot be stocked in the current crib
		/// </summary>
		protected static bool BlockItemStockFromCrib(EachOrderData target, Csla.Validation.RuleArgs e)
		{
			// Breaks when the item may only be stocked from a crib other than the current one, but
			// only when running on the client and not in the CMServer role. Items without a
			// stock-from crib pass.
			bool valid = true;
			if (!string.IsNullOrEmpty(target.ItemNumber) && target.InventoryItem != null)
			{
				if (target.InventoryItem.ItemStockFromCrib.HasValue)
				{
					if (target.InventoryItem.ItemStockFromCrib != ValviVik.PrireZa.Data.Crib.CurrentCribNo)
					{
						if (Csla.ApplicationContext.LogicalExecutionLocation == Csla.ApplicationContext.LogicalExecutionLocations.Client &&
							ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer)
						{
							e.Description = string.Format(Properties.Resources.IDS_MSG_ITEMSMAYONLYBEPURCHASEDINCRIBN, target.ItemNumber, target.InventoryItem.ItemStockFromCrib.Value);
							valid = false;
						}
					}
				}
			}
			return valid;
		}
		/// <summary>
		/// The hash comes from the base identity value.
		/// </summary>
		public override int GetHashCode()
		{
			return GetIdValue().GetHashCode();
		}


		/// <summary>
		/// The key name is always ID, and the key value is the current ID.
		/// </summary>
		string IPrimaryKey.GetPrimaryKey()
		{
			return PrimaryKey;
		}
		object IPrimaryKey.GetPrimaryKeyValue()
		{
			return ID;
		}

		string IPrimaryKey.GetPrimaryKeyProperty()
		{
			return PrimaryKey;
		}
		public static string PrimaryKey
		{
			get { return "ID"; }
		}
#endregion


		/// <summary>
		/// Fetches the PODETAIL references to this line's ID.
		/// </summary>
		ForeignKeyReferenceList IForeignKeyRules.GetReferenceList()
		{
			return DataPortal.Fetch<ForeignKeyReferenceList>(new ForeignKeyReferenceList.Criteria(typeof(PODETAIL), ID));
		}



		/// <summary>
		/// Command that deletes its EachOrderData argument through Delete(context), inside the
		/// command's transaction.
		/// </summary>
		[Serializable]
		private class DeleteCommand : TransactionalCommand<DeleteCommand, EachOrderData>
		{
			protected override void Execute(TransactionContext context)
			{
				_arg.Delete(context);
			}
		}

	/// <summary>
	/// For a saved line, takes the values from the stored row. If nothing was found, as for a new
	/// line or a missing row, it allocates an empty array with one slot per custom field.
	/// </summary>
	private void LoadCustomFields()
		{
            if (!IsNew)
            {
                PendingOrder order = PendingOrder.Get(ID);
                LoadCustomFieldValues(order);
            }

            if (_customFields == null)
            {
                _customFields = new string[CustomFieldCount];
            }
        }

        /// <summary>
        /// Copy retrieved custom field values to _customFields
        /// </summary>
        /// <param name="order"></param>
        private void LoadCustomFieldValues(PendingOrder order)
        {
            // A null row leaves _customFields unchanged.
            if (order != null)
            {
                _customFields = order.CustomFields;
            }
        }

        [Browsable(false)]
		public string[] CustomFields
		{
			get
			{
                // Loads lazily and only when custom fields are defined; with none defined and none
                // copied from a row, this returns null.
                if (_customFields == null && CustomFieldCount > 0)
				{
					LoadCustomFields();
				}
				return _customFields;
			}
		}

		/// <summary>
		/// The index must lie within CustomFieldCount, and at least one custom field must be
		/// defined for CustomFields to be non-null.
		/// </summary>
		public void SetCustomField(int nIndex, string fieldValue)
		{
			CustomFields[nIndex] = fieldValue;
		}

		public void SetCustomField(string aliasName, string fieldValue)
		{
			// The alias is turned into an index through the PendingOrder custom field map, so it
			// must be present in that map.
			CustomFields[PendingOrder.GetCustomFieldMap()[aliasName]] = fieldValue;
		}

		private string GetCustomField(string aliasName)
		{
			return CustomFields[PendingOrder.GetCustomFieldMap()[aliasName]];
		}

		[Browsable(false)]
		string ValviVik.PrireZa.Data.IWxCustomFields.this[string aliasName]
		{
			// Writes only when the value differs, raising the changing notification before the
			// write and the changed notification after it.
			get { return GetCustomField(aliasName); }
			set
			{
				if (GetCustomField(aliasName) != value)
				{
					this.OnPropertyChanging(aliasName, GetCustomField(aliasName), aliasName);
					SetCustomField(aliasName, value);
					this.PropertyHasChanged(aliasName);
				}
			}
		}

		/// <summary>
		/// The count comes from PendingOrder and is the same for every line.
		/// </summary>
		public int CustomFieldCount
		{
			get { return PendingOrder.CustomFieldNameCount; }
		}

		[Browsable(false)]
		public CustomFieldList FieldList
		{
			get
			{
				// Built once per object, with one CustomField per PendingOrder custom field name,
				// each bound to this line.
				if (_fieldList == null)
				{
					_fieldList = new CustomFieldList();
					for (int i = 0; i < PendingOrder.CustomFieldNameCount; i++)
					{
				    _fieldList.Add(new CustomField(PendingOrder.GetCustomFieldNames()[i], this));
			    }
		    }
		    return _fieldList;
		    }
		}

		#region IUserTableDataCache 

		/// <summary>
		/// A cache of user table data rows (values).
		/// </summary>
		UserTableDataCache IUserTableDataCache.UserTableDataCache
		{
			get
			{
				// The cache is stored before the load call, so a read during loading returns this
				// same instance.
				if (_userTableDataCache == null)
				{
					_userTableDataCache = new UserTableDataCache();
					Data.Util.UserTableInfo.LoadUserTableDataCache(this);
				}
				return _userTableDataCache;
			}
		}

		/// <summary>
		/// Flag to trigger the lazy load of user table data.
		/// </summary>
		bool IUserTableDataCache.IsCacheLoaded
		{
			// True as soon as the cache object exists.
			get { return _userTableDataCache != null; }
		}

		#endregion IUserTableDataCache 
}

}
