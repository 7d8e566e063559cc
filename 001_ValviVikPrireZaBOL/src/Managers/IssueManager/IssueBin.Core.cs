using System;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Internals;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	/// <summary>
	/// The properties, state and remaining rules of an issue bin (one line of an issue): the other
	/// pieces of this partial class hold its save, its rules and its item limit checks.
	/// </summary>
	[Serializable]
	public partial class IssueBin : TransactionableObject<IssueBin>, IContainsComponent<STATION>
	{
		#region Initialization
		protected IssueBin()
		{
			DisableIEditableObject = true;
			MarkAsChild();
		}

		/// <summary>
		/// Sets the bin being issued from, the quantity, the flags and the action. An undetermined
		/// action issues the item.
		/// </summary>
		public void Initialize(STATION s, int quantity, IssueBinFlags flags, Actions action)
		{
			_station = s;
			Flags = flags;
			Action = action == Actions.Undetermined ? Actions.IssueIt : action;
			if (s != null)
			{
				ReturnToCrib = s.Crib;
				ReturnToCribBin = s.CribBin;
				ItemNumber = s.Item;
				CribBin = s.CribBin;
			}
			Quantity = quantity;
		}
		#endregion

		#region State
		[NotUndoable]
		internal STATION _station;

		[NotUndoable]
		internal STATION _usageStation;

		[NotUndoable]
		private decimal? _price;

		/// <summary>
		/// The issue manager that owns the pick list holding this bin, or null outside one.
		/// </summary>
		public IssueManager Manager
		{
			get
			{
				IssuePickList list = CslaHelper.GetAncestor(this, typeof(IssuePickList)) as IssuePickList;
				if (list != null && list.Manager != null)
					return list.Manager;
				return CslaHelper.GetAncestor(this, typeof(IssueManager)) as IssueManager;
			}
		}

		/// <summary>
		/// The bin being issued from.
		/// </summary>
		public STATION CurrentStation
		{
			get { return _station; }
			set { _station = value; }
		}

		public STATION StationObject
		{
			get { return _station; }
		}

		STATION IContainsComponent<STATION>.GetComponent()
		{
			return _station;
		}

		/// <summary>
		/// True when the bin exists and holds an item of the inventory.
		/// </summary>
		public bool ItemIsValid
		{
			get { return _station != null && _station.InventoryItem != null; }
		}

		public bool IsCommitted
		{
			get { return (Flags & IssueBinFlags.Committed) == IssueBinFlags.Committed; }
		}

		public bool IsFlagSet(IssueBinFlags flag)
		{
			return (Flags & flag) == flag;
		}

		public ItemTypes ItemType
		{
			get { return _station == null ? ItemTypes.Item : (ItemTypes)_station.ItemType.GetValueOrDefault(); }
		}
		#endregion

		#region Properties
		private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
		public string CribBin
		{
			get { return GetProperty<string>(CribBinProperty); }
			set
			{
				SetProperty<string>(CribBinProperty, value);
				if (!string.IsNullOrEmpty(value) && (_station == null || !string.Equals(_station.CribBin, value)))
				{
					_station = STATION.Get(value);
					if (_station != null)
						ItemNumber = _station.Item;
				}
			}
		}

		private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
		public string ItemNumber
		{
			get { return GetProperty<string>(ItemNumberProperty); }
			set { SetProperty<string>(ItemNumberProperty, value); }
		}

		private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
		public int Quantity
		{
			get { return GetProperty<int>(QuantityProperty); }
			set { SetProperty<int>(QuantityProperty, value); }
		}

		private static PropertyInfo<string> SerialIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialID"));
		public string SerialID
		{
			get { return GetProperty<string>(SerialIDProperty); }
			set
			{
				SetProperty<string>(SerialIDProperty, value);
				_itemSerial = null;
			}
		}

		private static PropertyInfo<int> LotNoProperty = RegisterProperty<int>(new PropertyInfo<int>("LotNo"));
		public int LotNo
		{
			get { return GetProperty<int>(LotNoProperty); }
			set
			{
				SetProperty<int>(LotNoProperty, value);
				_lotNumber = null;
			}
		}

		private static PropertyInfo<int?> RFIDNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("RFIDNo"));
		public int? RFIDNo
		{
			get { return GetProperty<int?>(RFIDNoProperty); }
			set
			{
				SetProperty<int?>(RFIDNoProperty, value);
				_rfid = null;
			}
		}

		private static PropertyInfo<IssueBinFlags> FlagsProperty = RegisterProperty<IssueBinFlags>(new PropertyInfo<IssueBinFlags>("Flags"));
		public IssueBinFlags Flags
		{
			get { return GetProperty<IssueBinFlags>(FlagsProperty); }
			set { SetProperty<IssueBinFlags>(FlagsProperty, value); }
		}

		private static PropertyInfo<Actions> ActionProperty = RegisterProperty<Actions>(new PropertyInfo<Actions>("Action"));
		public Actions Action
		{
			get { return GetProperty<Actions>(ActionProperty); }
			set { SetProperty<Actions>(ActionProperty, value); }
		}

		private static PropertyInfo<string> ErrorMessageProperty = RegisterProperty<string>(new PropertyInfo<string>("ErrorMessage"));
		public string ErrorMessage
		{
			get { return GetProperty<string>(ErrorMessageProperty); }
			set { SetProperty<string>(ErrorMessageProperty, value); }
		}

		private static PropertyInfo<UsageType> UsageTypeProperty = RegisterProperty<UsageType>(new PropertyInfo<UsageType>("UsageType"));
		public UsageType UsageType
		{
			get { return GetProperty<UsageType>(UsageTypeProperty); }
			set { SetProperty<UsageType>(UsageTypeProperty, value); }
		}

		private static PropertyInfo<string> UsageCribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("UsageCribBin"));
		public string UsageCribBin
		{
			get { return GetProperty<string>(UsageCribBinProperty); }
			set { SetProperty<string>(UsageCribBinProperty, value); }
		}

		private static PropertyInfo<string> UsageItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("UsageItemNumber"));
		public string UsageItemNumber
		{
			get { return GetProperty<string>(UsageItemNumberProperty); }
			set { SetProperty<string>(UsageItemNumberProperty, value); }
		}

		private static PropertyInfo<string> ReturnToCribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("ReturnToCribBin"));
		/// <summary>
		/// The bin that a returnable item goes back to; the issuing bin unless a rule changes it.
		/// </summary>
		public string ReturnToCribBin
		{
			get { return GetProperty<string>(ReturnToCribBinProperty) ?? string.Empty; }
			set { SetProperty<string>(ReturnToCribBinProperty, value); }
		}

		private static PropertyInfo<int> ReturnToCribProperty = RegisterProperty<int>(new PropertyInfo<int>("ReturnToCrib"));
		public int ReturnToCrib
		{
			get { return GetProperty<int>(ReturnToCribProperty); }
			set { SetProperty<int>(ReturnToCribProperty, value); }
		}

		private static PropertyInfo<int> WOTaskItemNoProperty = RegisterProperty<int>(new PropertyInfo<int>("WOTaskItemNo"));
		public int WOTaskItemNo
		{
			get { return GetProperty<int>(WOTaskItemNoProperty); }
			set { SetProperty<int>(WOTaskItemNoProperty, value); }
		}

		private static PropertyInfo<int> TransNumberProperty = RegisterProperty<int>(new PropertyInfo<int>("TransNumber"));
		/// <summary>
		/// The number of the last TRANS row written by the save.
		/// </summary>
		public int TransNumber
		{
			get { return GetProperty<int>(TransNumberProperty); }
			set { SetProperty<int>(TransNumberProperty, value); }
		}

		private static PropertyInfo<int> ReservationDetailNoProperty = RegisterProperty<int>(new PropertyInfo<int>("ReservationDetailNo"));
		public int ReservationDetailNo
		{
			get { return GetProperty<int>(ReservationDetailNoProperty); }
			set
			{
				SetProperty<int>(ReservationDetailNoProperty, value);
				_reservationDetail = null;
			}
		}

		private static PropertyInfo<string> StatusChangeReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusChangeReasonCode"));
		public string StatusChangeReasonCode
		{
			get { return GetProperty<string>(StatusChangeReasonCodeProperty); }
			set { SetProperty<string>(StatusChangeReasonCodeProperty, value); }
		}

		private static PropertyInfo<int> CheckoutTimeLimitProperty = RegisterProperty<int>(new PropertyInfo<int>("CheckoutTimeLimit", -1));
		/// <summary>
		/// A checkout time limit in hours given for this issue; -1 (the default) uses the bin's
		/// or the item's own limit.
		/// </summary>
		public int CheckoutTimeLimit
		{
			get { return GetProperty<int>(CheckoutTimeLimitProperty); }
			set { SetProperty<int>(CheckoutTimeLimitProperty, value); }
		}

		private static PropertyInfo<bool> RequiresCheckListProperty = RegisterProperty<bool>(new PropertyInfo<bool>("RequiresCheckList"));
		public bool RequiresCheckList
		{
			get { return GetProperty<bool>(RequiresCheckListProperty); }
			set { SetProperty<bool>(RequiresCheckListProperty, value); }
		}

		private static PropertyInfo<ItemLimitOverride> ItemLimitOverrideProperty = RegisterProperty<ItemLimitOverride>(new PropertyInfo<ItemLimitOverride>("ItemLimitOverride"));
		public ItemLimitOverride ItemLimitOverride
		{
			get { return GetProperty<ItemLimitOverride>(ItemLimitOverrideProperty); }
			set { SetProperty<ItemLimitOverride>(ItemLimitOverrideProperty, value); }
		}
		#endregion

		#region Related objects
		[NotUndoable]
		private ItemSerial _itemSerial;
		public ItemSerial ItemSerialObject
		{
			get
			{
				if (_itemSerial == null && !string.IsNullOrEmpty(SerialID))
					_itemSerial = ItemSerial.Get(SerialID);
				return _itemSerial;
			}
		}

		[NotUndoable]
		private LotNumber _lotNumber;
		public LotNumber LotNumberObject
		{
			get
			{
				if (_lotNumber == null && LotNo != 0)
					_lotNumber = LotNumber.Get(LotNo);
				return _lotNumber;
			}
		}

		[NotUndoable]
		private RFID _rfid;
		public RFID RFIDObject
		{
			get
			{
				if (_rfid == null && RFIDNo.GetValueOrDefault(0) != 0)
					_rfid = RFID.Get(RFIDNo.Value);
				return _rfid;
			}
		}

		[NotUndoable]
		private ReservationDetail _reservationDetail;
		public ReservationDetail ReservationDetailObject
		{
			get
			{
				if (_reservationDetail == null && ReservationDetailNo != 0)
					_reservationDetail = ReservationDetail.Get(ReservationDetailNo);
				return _reservationDetail;
			}
			set
			{
				_reservationDetail = value;
				SetProperty<int>(ReservationDetailNoProperty, value == null ? 0 : value.ReservationDetailNo);
			}
		}

		[NotUndoable]
		private KitBOM _kitBOM;
		/// <summary>
		/// The bill of materials of the kit being issued (serialized kits only).
		/// </summary>
		public KitBOM KitBOM
		{
			get
			{
				if (_kitBOM == null && ItemType == ItemTypes.Kit && ItemSerialObject != null)
					_kitBOM = KitBOM.GetCompleteBOM(ItemSerialObject);
				return _kitBOM;
			}
		}

		[NotUndoable]
		private KitEssenceList _kitComponents;
		/// <summary>
		/// The serialized components of the kit being issued.
		/// </summary>
		public KitEssenceList KitComponentList
		{
			get
			{
				if (_kitComponents == null && KitBOM != null)
				{
					_kitComponents = KitEssenceList.Create();
					foreach (KitEssence ess in KitBOM.GetSerializedComponents())
						_kitComponents.Add(ess);
				}
				return _kitComponents;
			}
		}
		#endregion

		#region Helpers
		/// <summary>
		/// True when the item issued from this bin is under FOD control for the employee.
		/// </summary>
		public bool IsFODControl()
		{
			if (_station == null || _station.CribObject == null)
				return false;
			IssueManager mgr = Manager;
			return _station.CribObject.IsFODControl(_station.InventoryItem, mgr == null ? null : mgr.Employee);
		}

		public bool IsReservationTransaction()
		{
			IssueManager mgr = Manager;
			return mgr != null && mgr.ReservationNo != 0;
		}

		private static PropertyInfo<DateTime?> IssueDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("IssueDate"));
		/// <summary>
		/// The date to book the issue on when OverrideDate is set.
		/// </summary>
		public DateTime? IssueDate
		{
			get { return GetProperty<DateTime?>(IssueDateProperty); }
			set { SetProperty<DateTime?>(IssueDateProperty, value); }
		}

		/// <summary>
		/// The date the issue is booked on: IssueDate when OverrideDate is set, else now.
		/// </summary>
		public DateTime GetIssueDate()
		{
			if (IsFlagSet(IssueBinFlags.OverrideDate) && IssueDate.HasValue)
				return IssueDate.Value;
			return DateTimeHelper.Now;
		}

		/// <summary>
		/// The return option of the serial being issued: its own option, else its home crib's.
		/// </summary>
		public ItemSerial.ReturnOptions GetSerialIDReturnOption()
		{
			ItemSerial sid = ItemSerialObject;
			if (sid == null)
				return ItemSerial.ReturnOptions.None;
			if (sid.ReturnOption.HasValue)
				return (ItemSerial.ReturnOptions)sid.ReturnOption.Value;
			return sid.GetHomeCribReturnOption();
		}

		/// <summary>
		/// In a batch an error at or above the tolerance only warns; otherwise it is an error.
		/// </summary>
		public RuleSeverity CheckBatchErrorTolerance(BatchManager.ErrorTolerance tolerance)
		{
			if (IsFlagSet(IssueBinFlags.BatchTrans) && BatchManager.GetErrorTolerance() >= tolerance)
				return RuleSeverity.Warning;
			return RuleSeverity.Error;
		}

		/// <summary>
		/// Reloads the bin before the transaction so that the save works on current quantities.
		/// </summary>
		public void PrepareTransaction()
		{
			if (_station != null)
				_station = STATION.Get(_station.CribBin);
			_itemSerial = null;
			_lotNumber = null;
		}

		/// <summary>
		/// Runs every rule again.
		/// </summary>
		public void Recheck()
		{
			ValidationRules.CheckRules();
		}

		public string GetUniqueId()
		{
			return string.Format("{0}|{1}|{2}", CribBin, SerialID, LotNo);
		}
		#endregion

		#region Rules
		protected static bool IssuePermissionRequiredExceptOnATR(IssueBin target, RuleArgs e)
		{
			// An automated (ATR) issue has no signed-in operator to check.
			if (target._station == null || target.IsFlagSet(IssueBinFlags.Autogenerated))
				return true;
			string userId = EMPLOYEE.GetCurrentUserId();
			if (string.IsNullOrEmpty(userId))
				return true;
			EMPLOYEE user = EMPLOYEE.Get(userId);
			if (user != null && !user.HasPermission(((CribBinPermissionRuleArgs)e).FunctionName, target._station.Crib))
			{
				e.Description = string.Format(Resources.IDS_MSG_NOISSUEPERMISSIONFORBIN, target.CribBin);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Warns when the issue will create a temporary bin for the item.
		/// </summary>
		protected static bool WarnIfTemporaryBin(IssueBin target, RuleArgs e)
		{
			if (target.IsFlagSet(IssueBinFlags.CreateTempBin))
			{
				e.Description = string.Format("{0} is issued through a temporary bin", target.ItemNumber);
				e.Severity = RuleSeverity.Information;
				return false;
			}
			return true;
		}

		/// <summary>
		/// A checkout time limit given for the issue must be a number of hours (0 or more), or
		/// -1 for the bin's own limit.
		/// </summary>
		protected static bool AllowOverrideTimeLimit(IssueBin target, RuleArgs e)
		{
			if (target.CheckoutTimeLimit < -1)
			{
				e.Description = string.Format("The checkout time limit of {0} hours is not valid", target.CheckoutTimeLimit);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The quantity may not exceed what the reservation detail still has open.
		/// </summary>
		protected static bool CheckReservedQuantity(IssueBin target, RuleArgs e)
		{
			ReservationDetail detail = target.ReservationDetailObject;
			if (target.IsReservationTransaction() && detail != null && detail.ReservationQuantity > 0)
			{
				int open = detail.ReservationQuantity - detail.ReservationActualQuantity;
				if (target.Quantity > open)
				{
					e.Description = string.Format(Resources.IDS_MSG_ISSUEEXCEEDSRESERVATION, target.ItemNumber, open);
					e.Severity = RuleSeverity.Warning;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Outside a reservation, and when reserved items may not be issued (IssueReserved off),
		/// the issue may not take the bin below what open reservations of its crib still hold
		/// for the item.
		/// </summary>
		protected static bool CheckReservedTimeblock(IssueBin target, RuleArgs e)
		{
			if (!target.ItemIsValid || target.IsReservationTransaction() || target.IsCommitted ||
				GlobalSettingsCache.Get("Options", "IssueReserved", true))
				return true;
			int reserved = 0;
			foreach (ReservationDetail detail in ReservationDetail.GetList(
				"RESERVATIONITEMNUMBER={0} AND RESERVATIONCRIB={1} AND RESERVATIONQUANTITY > RESERVATIONACTUALQUANTITY",
				string.Empty, target.ItemNumber, target._station.Crib))
			{
				reserved += detail.ReservationQuantity - detail.ReservationActualQuantity;
			}
			int available = target._station.BinQuantity.GetValueOrDefault(0) - reserved;
			if (reserved > 0 && target.Quantity > available)
			{
				e.Description = string.Format("{0} of {1} in {2} are reserved; only {3} may be issued",
					reserved, target.ItemNumber, target.CribBin, Math.Max(available, 0));
				e.Severity = target.CheckBatchErrorTolerance(BatchManager.ErrorTolerance.Medium);
				return false;
			}
			return true;
		}

		/// <summary>
		/// A returnable item issued for return to another crib goes back to that crib's bin of
		/// the item; without such a bin the issue is refused.
		/// </summary>
		protected static bool ReturnDurableToReturnCribRule(IssueBin target, RuleArgs e)
		{
			if (!target.ItemIsValid || target.ReturnToCrib == 0 || target.ReturnToCrib == target._station.Crib ||
				target._station.InventoryItem.IsItemType(ItemTypes.Item))
				return true;
			STATION objTemp = STATION.GetFirst("ITEM={0} AND CRIB={1}", "CRIBBIN", target.ItemNumber, target.ReturnToCrib);
			if (objTemp == null)
			{
				target.ReturnToCribBin = string.Empty;
				e.Description = string.Format("Crib {0} has no bin of {1} to return it to", target.ReturnToCrib, target.ItemNumber);
				return false;
			}
			target.ReturnToCribBin = objTemp.CribBin;
			return true;
		}

		private static PropertyInfo<DateTime?> ProjectedCalibrationDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("ProjectedCalibrationDate"));
		/// <summary>
		/// The date the serial being issued is projected to need calibration.
		/// </summary>
		public DateTime? ProjectedCalibrationDate
		{
			get { return GetProperty<DateTime?>(ProjectedCalibrationDateProperty); }
			private set { LoadProperty<DateTime?>(ProjectedCalibrationDateProperty, value); }
		}

		/// <summary>
		/// Projects the serial's next calibration date and warns when it falls before the
		/// checkout would be due back.
		/// </summary>
		protected static bool CalculateProjectedCalibrationDate(IssueBin target, RuleArgs e)
		{
			ItemSerial sid = target.ItemSerialObject;
			if (sid == null || sid.Gauge == null)
			{
				target.ProjectedCalibrationDate = null;
				return true;
			}
			DateTime? projected;
			SerialItemManager.SerialItemManager.ProjectNextCertifyDate(sid, out projected);
			target.ProjectedCalibrationDate = projected;
			TimeSpan? limit = target.ItemIsValid ? target._station.ComputeCheckOutTimeLimit(target.CheckoutTimeLimit) : null;
			if (projected.HasValue && limit.HasValue && projected.Value < DateTimeHelper.Now.Add(limit.Value))
			{
				e.Description = string.Format("{0} needs calibration on {1}, before it is due back", target.SerialID, projected.Value.ToShortDateString());
				e.Severity = RuleSeverity.Warning;
				return false;
			}
			return true;
		}

		/// <summary>
		/// A serial with an open transfer cannot be issued.
		/// </summary>
		protected static bool BlockIssueIfSerialIDTransfers(IssueBin target, RuleArgs e)
		{
			if (!string.IsNullOrEmpty(target.SerialID) &&
				Transfers.Count("SERIALID={0} AND (TRANSFERCOMPLETE IS NULL OR TRANSFERCOMPLETE = 0)", target.SerialID) > 0)
			{
				e.Description = Resources.IDS_MSG_CANNOTSETSTATUSWHENTRANSFER;
				e.Severity = target.CheckBatchErrorTolerance(BatchManager.ErrorTolerance.Medium);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Warns when the employee already has this returnable item checked out.
		/// </summary>
		protected static bool WarnIfDuplicatePartsCheckedOut(IssueBin target, RuleArgs e)
		{
			IssueManager mgr = target.Manager;
			if (target.ItemIsValid && mgr != null && !string.IsNullOrEmpty(mgr.EmployeeID) &&
				!target._station.InventoryItem.IsItemType(ItemTypes.Item) &&
				GlobalSettingsCache.Get("Options", "WarnDuplicateCheckout", false) &&
				CHECKOUT.Count("EMPLOYEE={0} AND ITEM={1}", mgr.EmployeeID, target.ItemNumber) > 0)
			{
				e.Description = Resources.IDS_MSG_DUPLICATECHECKOUT;
				e.Severity = RuleSeverity.Warning;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Warns when the employee was issued the same item within the last PrevIssueTime
		/// minutes (option "Recent Time Limit", 30 unless set; 0 turns the check off).
		/// </summary>
		protected static bool WarnIfRepeatingRecentSimilarIssue(IssueBin target, RuleArgs e)
		{
			IssueManager mgr = target.Manager;
			int minutes = GlobalSettingsCache.Get("Options", "PrevIssueTime", 30);
			if (minutes <= 0 || !target.ItemIsValid || mgr == null || string.IsNullOrEmpty(mgr.EmployeeID) || target.IsCommitted)
				return true;
			DateTime since = DateTimeHelper.Now.AddMinutes(-minutes);
			if (TRANS.Count("ISSUEDTO={0} AND ITEM={1} AND TRANSDATE > {2} AND TYPEDESCRIPTION IN ('ISSUE', 'ISSRT')",
				mgr.EmployeeID, target.ItemNumber, since) > 0)
			{
				e.Description = Resources.IDS_MSG_SIMILARISSUEWARNING;
				e.Severity = RuleSeverity.Warning;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Refuses an issue that would take the employee over an item limit of one of the
		/// employee's crafts, with the limit's message, unless a valid override is given.
		/// </summary>
		protected static bool CheckItemLimits(IssueBin target, RuleArgs e)
		{
			IssueManager mgr = target.Manager;
			if (!target.ItemIsValid || mgr == null || string.IsNullOrEmpty(mgr.EmployeeID) || target.IsCommitted)
				return true;

			int additionalQty = 0;
			int additionalGroupQty = 0;
			string itemClass = null;
			foreach (IssueBin other in mgr.BinList)
			{
				if (ReferenceEquals(other, target) || other.IsCommitted)
					continue;
				if (string.Equals(other.ItemNumber, target.ItemNumber, StringComparison.OrdinalIgnoreCase))
				{
					additionalQty += other.Quantity;
					additionalGroupQty += other.Quantity;
				}
				else if (other.ItemIsValid)
				{
					if (itemClass == null)
						itemClass = target._station.InventoryItem.ItemClass ?? string.Empty;
					if (itemClass.Length > 0 && string.Equals(itemClass, other._station.InventoryItem.ItemClass))
						additionalGroupQty += other.Quantity;
				}
			}

			ItemLimitStatusInfo info = DataPortal.Fetch<ItemLimitStatusInfo>(new ItemLimitStatusInfo.Criteria(target.ItemNumber, mgr.EmployeeID,
				target.Quantity, additionalQty, additionalGroupQty, GlobalSettingsCache.Get("Options", "ReturnsResetItemLimits", true)));
			if (info.Status == ItemLimitStatus.Allowed)
				return true;
			if (target.ItemLimitOverride != null && target.ItemLimitOverride.IsValid)
				return true;
			e.Description = info.FailMessage;
			return false;
		}

		protected static bool CheckDeficientAssemblyItems(IssueBin target, RuleArgs e)
		{
			ItemSerial sid = target.ItemSerialObject;
			if (sid != null && target.ItemType == ItemTypes.Assembly &&
				sid.IsAssemblyStatus(ItemSerial.AssemblyStatuses.Incomplete))
			{
				e.Description = string.Format(Resources.IDS_MSG_ASSEMBLYHASDEFICIENCIES, target.SerialID);
				e.Severity = RuleSeverity.Warning;
				return false;
			}
			return true;
		}

		/// <summary>
		/// An item that needs a check list may only be issued once the list is complete.
		/// </summary>
		protected static bool CheckListRequired(IssueBin target, RuleArgs e)
		{
			if (target.RequiresCheckList && !target.IsFlagSet(IssueBinFlags.CheckListComplete))
			{
				e.Description = string.Format(Resources.IDS_MSG_CHECKLISTNOTVERIFIED, target.ItemNumber);
				return false;
			}
			return true;
		}

		protected static bool MaxCheckoutTimeLimit(IssueBin target, RuleArgs e)
		{
			// A limit given for the issue may not be longer than the bin's (or item's) own limit.
			if (target.CheckoutTimeLimit >= 0 && target._station != null)
			{
				TimeSpan? max = target._station.ComputeCheckOutTimeLimit();
				if (max.HasValue && TimeSpan.FromHours(target.CheckoutTimeLimit) > max.Value)
				{
					e.Description = string.Format("The checkout time limit of {0} hours is longer than the {1} hours allowed for {2}",
						target.CheckoutTimeLimit, max.Value.TotalHours, target.CribBin);
					return false;
				}
			}
			return true;
		}
		#endregion

		#region Reissue
		/// <summary>
		/// Re-issues a serial that is already checked out to the manager's employee: the checkout
		/// moves to the employee and a TRANS row records it.
		/// </summary>
		private void ReissueSerialId(IssueManager mgr, TransactionContext transaction)
		{
			CHECKOUT co = CHECKOUT.GetFirst("SERIALID={0}", string.Empty, SerialID);
			if (co == null)
			{
				ErrorMessage = string.Format(Resources.IDS_MSG_SERIALIDNOTELIGIBLEFORTRANSFER, SerialID);
				return;
			}
			STATION station = _station ?? STATION.Get(co.CribBin);
			TRANS trans = TRANS.Create(station, "ISSRT", GetIssueDate());
			trans.IssuedTo = mgr.EmployeeID;
			trans.Quantity = co.Quantity;
			trans.SerialID = SerialID;
			trans.Cost = co.Cost;
			co.Employee = mgr.EmployeeID;
			co.DateIssued = trans.Transdate;
			co.Update(transaction);
			trans.RelatedKey = String.Format("{0}", co.Id);
			trans.UpdateAndSetBatchId(transaction, mgr);
			TransNumber = trans.Transnumber;
			Flags |= IssueBinFlags.Committed;
		}
		#endregion
	}
}
