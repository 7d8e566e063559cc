using System;
using System.Collections.Generic;
using Csla;
using Csla.Serialization;
using Csla.Validation;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers
{
	[Serializable()]
	public class BinQuantityChanger : TransactionableObject<BinQuantityChanger>, IBinQuantityChange
	{
		[NonSerialized, NotUndoable]
		private Csla.WORMapper.Util.SingleObjectCache<STATION> _STATION;
		/// <summary>
		/// Lot number entered by user
		/// formerly known as LotNoEntry
		/// </summary>
		private Nullable<int> _lotNo;
		private int _NewBinQuantity;
		private int _adjustmentAmount;
		private int _currentUsage;
		private int _adjustedUsage;
		private bool _includeAdjustment;
		private decimal _unitCost;
		private int _oldBinQuantity;
		private int _plantQuantity;
		private int _consignmentOption;
		public const int CONSIGNOPTION_FIFO = 0;
		public const int CONSIGNOPTION_NONCONSIGNED = 1;
		public const int CONSIGNOPTION_CONSIGNED = 2;

		private DateTime _countDateTime;
		private InventoryManager.CountFlags _countOptions;
		private BatchSyncFlags _batchSyncOption;
		private TransTimeFlags _transTimeOption;
		private BOL.Util.TransSync _TransSync;
		private Nullable<int> _totalBinQuantity;

		/// <summary>
		/// handling behavior of transaction time for count updates
		/// </summary>
		/// 
		/// This enum needs to remain synchronized with TranCountState within Options configuration file
		/// 
		public enum BatchSyncFlags
		{
			RejectCount = 0, // count is rejected
			AdjustCount = 1, // do adjustment for count
			RecordCountWithoutAdj = 2, // record count but qty is treated as adjustment 
			RecordCountWithCurrentTime = 3, // record count with current date time
		}

		/// <summary>
		/// handling behavior of transaction time for normal updates
		/// </summary>
		public enum TransTimeFlags
		{
			RecordActualTime = 0,
			RecordCurrentTime = 1,
		}

		private string _cribBin = string.Empty;
		private string _itemNumber = string.Empty;
		private string _description = string.Empty;
		private string _lotNumber = string.Empty;
		private string _reasonCode = string.Empty;
		private string _comment = string.Empty;
		private string _employeeId = string.Empty;

		#region constructor
		/// <summary>
		/// The IEditableObject behaviour is disabled so settings can be copied between instances;
		/// see CopySettingsFrom.
		/// </summary>
		private BinQuantityChanger()
		{
			// allow to disable IEditableObject Interface because of COPY Operation
			DisableIEditableObject = true;
		}
		#endregion

		/// <summary>
		/// factory method
		/// </summary>
		public static BinQuantityChanger Create(STATION s)
		{
			// With no new quantity given, the new quantity equals the current one, so the
			// adjustment starts at zero.
			return Create(s, s.BinQuantity.GetValueOrDefault(0));
		}

		/// <summary>
		/// factory method
		/// </summary>
		public static BinQuantityChanger Create(STATION s, int nNewQty)
		{
			BinQuantityChanger b = new BinQuantityChanger();
			b._cribBin = s.CribBin;
			b._currentUsage = s.UsageThisMonth.GetValueOrDefault(0);
			b._description = s.Description1;
			b._itemNumber = s.Item;
			b._oldBinQuantity = s.BinQuantity.GetValueOrDefault(0);
			b._NewBinQuantity = nNewQty;
			b._plantQuantity = s.Quantity.GetValueOrDefault(0);
			b._unitCost = s.IssuePrice;
			// The adjustment is derived here: for example, old 12 and new 9 gives -3. The property
			// setters keep new = old + adjustment in step afterwards.
			b._adjustmentAmount = b._NewBinQuantity - b._oldBinQuantity;
			b.ComputeAdjustedUsage();
			if (b._STATION == null)
				b._STATION = new Csla.WORMapper.Util.SingleObjectCache<STATION>();
			b._STATION.ObjectReference = s;
			b.CountDateTime = Csla.WORMapper.Util.DateTimeHelper.CurrentTime;
			// The stored option is cast straight to BatchSyncFlags, so the enum values must match
			// the configured TranCountState numbers.
			b.BatchSyncOption = (BatchSyncFlags)ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get<int>("Options", "TranCountState", (int)BatchSyncFlags.RecordCountWithCurrentTime);
			b.EmployeeId = ValviVik.PrireZa.Data.EMPLOYEE.GetCurrentUserId();
			b.IncludeAdjustment = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get("Purchasing", "AdjustUsage", false);
			// A tracked bin starts with its own lot, if one is set. Zero means no lot.
			if (s.IsTrackLotNumber)
			{
				// use default lot number
				if (s.StationLotNo.GetValueOrDefault(0) != 0)
					b.LotNo = s.StationLotNo;
			}
			// When introducing object with run state, we must call this method
			b.ValidationRules.CheckRules();
			return b;
		}

		/// <summary>
		/// Copy setting for BinQuantityChanger from source object.
		/// This overwrites the previous settings.
		/// </summary>
		public void CopySettingsFrom(BinQuantityChanger src)
		{
			UpdateLastCount = src.UpdateLastCount;
			IncludeAdjustment = src.IncludeAdjustment;
			Comment = src.Comment;
			ReasonCode = src.ReasonCode;
			LotNo = src.LotNo;
			ConsignmentOption = src.ConsignmentOption;
		}

		public STATION StationObject()
		{
			if (string.IsNullOrEmpty(CribBin))
				return null;
			if (_STATION == null)
				_STATION = new Csla.WORMapper.Util.SingleObjectCache<STATION>();
			return _STATION.GetObject(CribBin);
		}
		#region properties with one affected objects (original BSO)
		// CRIBBIN, primary key/foreign key
		public string CribBin
		{
			get { this.CanReadProperty("CribBin", true); return _cribBin; }
		}
		// ITEMNUMBER, display only
		public string ItemNumber
		{
			get { this.CanReadProperty("ItemNumber", true); return _itemNumber; }
		}
		// DESCRIPTION1, display only
		public string Description
		{
			get { this.CanReadProperty("Description", true); return _description; }
		}
		/// <summary>
		/// BINQUANTITY, old bin qty, display only
		/// </summary>
		public int OldBinQuantity
		{
			get { this.CanReadProperty("OldBinQuantity", true); return _oldBinQuantity; }
		}
		/// <summary>
		/// total qty in all of the plant, display only
		/// </summary>
		public int PlantQuantity
		{
			get { this.CanReadProperty("PlantQuantity", true); return _plantQuantity; }
		}
		/// <summary>
		/// lot number
		/// </summary>
		public string LotNumber
		{
			get { this.CanReadProperty("LotNumber", true); return _lotNumber; }
			set
			{
				this.CanWriteProperty("LotNumber", true);
				if (!string.Equals(_lotNumber, value))
				{
					_lotNumber = value;
					this.PropertyHasChanged("LotNumber");
				}
			}
		}
		/// <summary>
		/// lot number entered by user
		/// formerly known as LotNoEntry
		/// </summary>
		public Nullable<int> LotNo
		{
			get { this.CanReadProperty("LotNo", true); return _lotNo; }
			set
			{
				this.CanWriteProperty("LotNo", true);
				if (!_lotNo.Equals(value))
				{
					_lotNo = value;
					// A null or zero lot clears the lot number text. Any other value looks the
					// text up.
					if (_lotNo != 0)
						_lotNumber = Data.LotNumber.GetField<string>("LOTNUMBER", _lotNo);
					else
						_lotNumber = string.Empty;
					this.PropertyHasChanged("LotNo");
					this.PropertyHasChanged("LotNumber");
				}
			}
		}
		/// <summary>
		/// NewBinQuantity, new bin qty
		/// </summary>
		public int NewBinQuantity
		{
			get { this.CanReadProperty("NewBinQuantity", true); return _NewBinQuantity; }
			set
			{
				this.CanWriteProperty("NewBinQuantity", true);
				if (!_NewBinQuantity.Equals(value))
				{
					_NewBinQuantity = value;
					this.PropertyHasChanged("NewBinQuantity");
					// NewBinQuantity and AdjustmentAmount set each other. The equality checks end
					// the recursion after one round trip.
					AdjustmentAmount = _NewBinQuantity - _oldBinQuantity;
				}
			}
		}

		/// <summary>
		/// Adjustment amount
		/// </summary>
		public int AdjustmentAmount
		{
			get { this.CanReadProperty("AdjustmentAmount", true); return _adjustmentAmount; }
			set
			{
				this.CanWriteProperty("AdjustmentAmount", true);
				if (!_adjustmentAmount.Equals(value))
				{
					_adjustmentAmount = value;
					this.PropertyHasChanged("AdjustmentAmount");
					// This also refreshes AdjustedUsage, because usage depends on the adjustment.
					NewBinQuantity = _oldBinQuantity + _adjustmentAmount;
					ComputeAdjustedUsage();
				}
			}
		}

		/// <summary>
		/// usage of the current month, display only
		/// </summary>
		public int CurrentUsage
		{
			get { this.CanReadProperty("CurrentUsage", true); return _currentUsage; }
		}
		/// <summary>
		/// adjusted usage
		/// </summary>
		public int AdjustedUsage
		{
			get { this.CanReadProperty("AdjustedUsage", true); return _adjustedUsage; }
			protected set
			{
				this.CanWriteProperty("AdjustedUsage", true);
				if (!_adjustedUsage.Equals(value))
				{
					_adjustedUsage = value;
					this.PropertyHasChanged("AdjustedUsage");
				}
			}
		}

		/// <summary>
		/// Whether adjustment should be included in usage
		/// </summary>
		public bool IncludeAdjustment
		{
			get { this.CanReadProperty("IncludeAdjustment", true); return _includeAdjustment; }
			set
			{
				this.CanWriteProperty("IncludeAdjustment", true);
				if (!_includeAdjustment.Equals(value))
				{
					_includeAdjustment = value;
					this.PropertyHasChanged("IncludeAdjustment");
					ComputeAdjustedUsage();
				}
			}
		}

		/// <summary>
		/// UnitCost for average computation
		/// </summary>
		public decimal UnitCost
		{
			get { this.CanReadProperty("UnitCost", true); return _unitCost; }
			set
			{
				this.CanWriteProperty("UnitCost", true);
				if (!_unitCost.Equals(value))
				{
					_unitCost = value;
					this.PropertyHasChanged("UnitCost");
				}
			}
		}

		/// <summary>
		/// ReasonCode
		/// </summary>
		public string ReasonCode
		{
			get { this.CanReadProperty("ReasonCode", true); return _reasonCode; }
			set
			{
				this.CanWriteProperty("ReasonCode", true);
				if (!string.Equals(_reasonCode, value))
				{
					// The prior value is cached so the rules can see whether the user changed the
					// reason code.
					this.CacheValue("ReasonCode", _reasonCode);
					_reasonCode = value;
					this.PropertyHasChanged("ReasonCode");
				}
			}
		}

		/// <summary>
		/// whether the last count date is updated
		/// </summary>
		public bool UpdateLastCount
		{
			get { this.CanReadProperty("UpdateLastCount", true); return IsFlagSet(InventoryManager.CountFlags.fRecordCounted); }
			set
			{
				this.CanWriteProperty("UpdateLastCount", true);
				if (value != IsFlagSet(InventoryManager.CountFlags.fRecordCounted))
				{
					if (!value)
						CountOptions &= ~InventoryManager.CountFlags.fRecordCounted;
					else
						CountOptions |= InventoryManager.CountFlags.fRecordCounted;

					// reset the reason code if the user hasn't changed it
					if (string.IsNullOrEmpty(ReasonCode) || !IsDirtyProperty("ReasonCode") || string.Equals(ReasonCode, GetDefaultReasonCode(!value)))
					{
						// Use the default reason code that was selected from the setting
						if (!string.IsNullOrEmpty(GetDefaultReasonCode()))
							_reasonCode = GetDefaultReasonCode();
					}

					this.PropertyHasChanged("UpdateLastCount");
				}
			}
		}

		/// <summary>
		/// Comment
		/// </summary>
		public string Comment
		{
			get { this.CanReadProperty("Comment", true); return _comment; }
			set
			{
				this.CanWriteProperty("Comment", true);
				if (!string.Equals(_comment, value))
				{
					_comment = value;
					this.PropertyHasChanged("Comment");
				}
			}
		}

		/// <summary>
		/// EmployeeId
		/// </summary>
		public string EmployeeId
		{
			get { this.CanReadProperty("EmployeeId", true); return _employeeId; }
			set
			{
				this.CanWriteProperty("EmployeeId", true);
				if (!string.Equals(_employeeId, value))
				{
					_employeeId = value;
					this.PropertyHasChanged("EmployeeId");
				}
			}
		}

		/// <summary>
		/// option for consignment
		/// </summary>
		public int ConsignmentOption
		{
			get { this.CanReadProperty("ConsignmentOption", true); return _consignmentOption; }
			set
			{
				CanWriteProperty("ConsignmentOption", true);
				if (!_consignmentOption.Equals(value))
				{
					_consignmentOption = value;
					PropertyHasChanged("ConsignmentOption");
				}
			}
		}
		#endregion

		#region IBinQuantityChange Members

		public DateTime CountDateTime
		{
			get
			{
				this.CanReadProperty("CountDateTime", true);
				return _countDateTime;
			}
			set
			{
				this.CanWriteProperty("CountDateTime", true);
				if (!object.Equals(_countDateTime, value))
				{
					_countDateTime = value;
					this.PropertyHasChanged("CountDateTime");
				}
			}
		}

		public InventoryManager.CountFlags CountOptions
		{
			get
			{
				this.CanReadProperty("CountOptions", true);
				return _countOptions;
			}
			set
			{
				this.CanWriteProperty("CountOptions", true);
				if (!_countOptions.Equals(value))
				{
					_countOptions = value;
					this.PropertyHasChanged("CountOptions");
				}
			}
		}

		public static bool IsFlagSet(InventoryManager.CountFlags options, InventoryManager.CountFlags flag)
		{
			return (options & flag) != 0;
		}

		public bool IsFlagSet(InventoryManager.CountFlags flag)
		{
			return IsFlagSet(this.CountOptions, flag);
		}

		[System.ComponentModel.Browsable(false)]
		public BatchSyncFlags BatchSyncOption
		{
			get
			{
				this.CanReadProperty("BatchSyncOption", true);
				return _batchSyncOption;
			}
			set
			{
				this.CanWriteProperty("BatchSyncOption", true);
				if (!_batchSyncOption.Equals(value))
				{
					_batchSyncOption = value;
					this.PropertyHasChanged("BatchSyncOption");
				}
			}
		}

		public TransTimeFlags TimeOption
		{
			get
			{
				this.CanReadProperty("TimeOption", true);
				return _transTimeOption;
			}
			set
			{
				this.CanWriteProperty("TimeOption", true);
				if (!_transTimeOption.Equals(value))
				{
					_transTimeOption = value;
					this.PropertyHasChanged("TimeOption");
				}
			}
		}

		public bool CanSpecifyConsignment
		{
			get
			{
				bool fRetval = false;
				// Consignment can be chosen only when the bin supports all consign flags.
				if (StationObject() != null && (InventoryManager.GetSupportedBinFlags(StationObject()) & InventoryManager.CountFlags.fConsignFlags) == InventoryManager.CountFlags.fConsignFlags)
					fRetval = true;
				return fRetval;
			}
		}

		protected BOL.Util.TransSync TransSync
		{
			get
			{
				if (_TransSync == null)
					_TransSync = new BOL.Util.TransSync();
				return _TransSync;
			}
		}

		/// <summary>
		/// total bin qty
		/// </summary>
		public Nullable<int> TotalBinQuantity
		{
			get
			{
				this.CanReadProperty("TotalBinQuantity", true);
				// The total is computed once and then cached. It stays null for bins that are not
				// truck bins.
				if (!_totalBinQuantity.HasValue)
				{
					STATION s = StationObject();
					if (s != null)
					{
						if (s.IsBinType(STATION.BinTypes.TruckPrimaryBin))
						{
							_totalBinQuantity = STATION.Sum<int>(
								"BinQuantity",
								"PrimaryCribBin={0} OR CribBin={1}"
								, CribBin, CribBin);
						}
						else if (s.IsBinType(STATION.BinTypes.TruckBin))
						{
							_totalBinQuantity = STATION.Sum<int>(
								"BinQuantity",
								"PrimaryCribBin={0} OR CribBin={1}"
								, s.PrimaryCribBin, s.PrimaryCribBin);
						}
					}
				}
				return _totalBinQuantity;
			}
		}
		#endregion

		#region other methods
		/// <summary>
		/// Compute the adjusted usage on the fly
		/// </summary>
		private void ComputeAdjustedUsage()
		{
			// Worked example: usage 20 and adjustment -3 gives 23, since a loss counts as usage.
			// An increase of 5 gives 15.
			if (IncludeAdjustment)
				AdjustedUsage = CurrentUsage - AdjustmentAmount;
			else
				AdjustedUsage = CurrentUsage;
		}

		/// <summary>
		/// get count reason code when batch sync option is record count w/o adj
		/// </summary>
		/// <param name="lCurrentCountQty"></param>
		/// <param name="lTranBinQty"></param>
		/// <returns></returns>
		private bool GetCountRC(int lCurrentCountQty, int lTranBinQty)
		{
			// This is only valid in RecordCountWithoutAdj mode. A different reason code is chosen
			// depending on whether the count matches the transaction history.
			if (BatchSyncOption != BatchSyncFlags.RecordCountWithoutAdj)
				throw new InvalidOperationException();

			if (lTranBinQty == lCurrentCountQty)
			{
				// the same as previous count
				ReasonCode = Data.Util.GlobalSettingsCache.Get("Options", "TranCountStateSub1_ReasonCode", string.Empty);
			}
			else
			{
				// sub state 2 will occur when the adjusted count in not exactly the number previously entered
				ReasonCode = Data.Util.GlobalSettingsCache.Get("Options", "TranCountStateSub2_ReasonCode", string.Empty);
			}
			return true;
		}
		#endregion

		#region override methods from base class
		public override void Update(Csla.WORMapper.TransactionContext transaction)
		{
			// perform update of this object
			if (!this.IsDirty && !ForceUpdate) return;
			if (!IsValid)
				throw new Csla.WORMapper.Validation.ValidationExceptionEx(this);
			int nNewQty = NewBinQuantity;
			STATION s = StationObject();
			InventoryManager.CountFlags nUsedFlags = CountOptions;
			if (IncludeAdjustment)
				nUsedFlags |= InventoryManager.CountFlags.fUpdateUsage;
			decimal costPrice = UnitCost;
			ItemInventory ii = null;
			TRANS trans = null;
			INVENTRY i;
			int nOldBinQty = (s.BinQuantity ?? 0);
			int nNewBinQty = nNewQty - nOldBinQty;
			STATION fromStation = null;
			bool bIsTruckBin = false;
			bool bOldDirty = false;
			STATION cs = s;
			bool bBinQtyDirty = true;
			BOL.Util.TransSync ts = TransSync;

			int lCurrentTranBinQty = 0;
			int lCurrentBinQty = 0;
			int lCurrentStationBinQty = 0;
			int lAdjustNewBinQuantity = 0;

			bool bSyncTran = ContextHelper.IsBatchTransaction && ts.SyncBatchTrans;

			lCurrentStationBinQty = lCurrentBinQty = cs.BinQuantity ?? 0;

			// With current-time recording, the count is treated as happening now. No
			// reconciliation against later transactions is needed, so batch sync is turned off for
			// this update.
			if (bSyncTran && BatchSyncOption == BatchSyncFlags.RecordCountWithCurrentTime)
			{
				// number of countand bin were quantity so sync transaction is not required
				TimeOption = TransTimeFlags.RecordCurrentTime;
				bSyncTran = false;
			}

			else if (bSyncTran && BatchSyncOption != BatchSyncFlags.RejectCount)
			{
				// get quantity of bin from transactions
				ts.GetCurrentTrans(CountDateTime, cs.CribBin, ref lCurrentTranBinQty, lCurrentBinQty);
				nOldBinQty = lCurrentTranBinQty;

				// In this mode the bin quantity is not changed. bBinQtyDirty=false makes the bin
				// be restored to its station quantity before each save, and a count reason code is
				// chosen.
				if (BatchSyncOption == BatchSyncFlags.RecordCountWithoutAdj)
				{
					bBinQtyDirty = false;
					GetCountRC(nNewQty, lCurrentTranBinQty);
				} // no else
			}

			LotNumberManager lnm = null;
			if (LotNo != null && LotNo != 0)
			{
				lnm = new LotNumberManager();
				lnm.SetLotNumber(LotNo.Value);
				if (s != null)
				{
					// check if we are going to construct new LotNumber regarding this bin
					if (Data.Util.GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false) || s.StationLotNo != null)
					{
						// A tracked, empty bin is re-associated with the entered lot before
						// quantities move. This happens only when one-lot-per-bin is enforced or
						// the bin already has a lot.
						if (s.IsTrackLotNumber && s.StationLotNo != LotNo && (s.BinQuantity ?? 0) == 0)
						{
							// associate lot number with bin
							s.StationLotNo = LotNo;
							s.Update(transaction);
						}
					}
				}
			}

			PendingPrice priceChange = null; // should be refreshed after quantity update

			// is this a consigned item?
			bool fConsigned = s.IsConsignment;
			// A truck bin with a real change draws from its primary bin. The primary bin must
			// exist, otherwise an exception is thrown.
			if (nNewBinQty != 0 && s.IsBinType(STATION.BinTypes.TruckBin))
			{
				fromStation = STATION.Get(s.PrimaryCribBin);
				if (fromStation == null)
				{
					WxException.Throw(Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS, "STATION", "PRIMARYCRIBBIN", s.PrimaryCribBin);
				}
				bIsTruckBin = true;
			}
			else
			{
				bIsTruckBin = false;
			}

			if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fRecordCounted | InventoryManager.CountFlags.fPurgeCycleCount))
			{
				// get item inventory
                ii = ItemInventory.Get(s.CribBin);
			}

			// give a warning on unknown item?
			if ((i = INVENTRY.Get(s.Item)) == null)
			{
				WxException.Throw(Resources.IDS_ITEMSNOTFOUNDINDATABASEBIN, s.Item, s.CribBin);
			}
			else if (i.IsSerialized && lCurrentStationBinQty != nNewQty && !InventoryManager.EnableExtendedSerializedCounting)
			{
				WxException.Throw(Resources.IDS_ITEMSISTRACKETBYSERIALIDTHECOUNT, s.Item, s.CribBin);
			}

			bool bIssueOverride;
			bool bIsPriceChangeEnabled;
			// Serialized items skip average cost, bin quantity writes and scheduled prices, and
			// they get DSCRP transactions.
			if (i.IsSerialized)
			{
				bIssueOverride = true;
				bIsPriceChangeEnabled = false;
			}
			else
			{
				// schedule price is applied for only ordinary item
				bIssueOverride = false;
				bIsPriceChangeEnabled = GlobalSettingsCache.EnableScheduledPriceChange;
			}

			if (bIsPriceChangeEnabled && s.PendingPriceList.Count > 0)
			{
				priceChange = s.PendingPriceList[0];
				// take pp into consideration otherwise quantity of pp would become negative
				nUsedFlags |= InventoryManager.CountFlags.fAdjustPP;
			}

			if (bSyncTran && BatchSyncOption == BatchSyncFlags.AdjustCount)
			{
				// get adjusted quantity
				lAdjustNewBinQuantity = lCurrentTranBinQty - nNewQty;

				ts.GetStationAndTransBinQty(CountDateTime, s.CribBin, ref lCurrentTranBinQty, ref lCurrentBinQty, lAdjustNewBinQuantity);
				bBinQtyDirty = true;
			}

			// In batch sync the change comes from the transaction-history reconciliation, not from
			// the bin's stored quantity. Without batch sync, old and new are taken again from the
			// live bin.
			if (bSyncTran)
				nNewBinQty = -lAdjustNewBinQuantity;
			else
			{
				nOldBinQty = s.BinQuantity ?? 0;
				nNewBinQty = nNewQty - nOldBinQty;
			}

			InventoryManager.BinFlag binFlags = null;
			if (bIsPriceChangeEnabled)
				binFlags = InventoryManager.GetBinFlags(s, nUsedFlags);

			// This block still runs when the change is zero but the bin holds stock, so
			// scheduled-price and bin fields are refreshed anyway.
			if (nNewBinQty != 0 || ((s.BinQuantity ?? 0) > 0))	// we should purge scheduled item regardless nNewBinQty == 0
			{
				if (!bIssueOverride)
				{
					// Average cost is recomputed only for receipts into the bin. Decreases leave
					// the item's cost unchanged.
					if (nNewBinQty > 0)
					{
						// compute new average cost
						// usually consignment bin is not tied to priced orders and other sources of cost, so the average cost will not be updated
						BOL.Util.AverageCostComputers.ComputeNewAverageCost(transaction, i, s, fromStation, nNewBinQty, costPrice, (binFlags != null && (binFlags._fActions & InventoryManager.CountFlags.fAdjustPPPrice) == InventoryManager.CountFlags.fAdjustPPPrice));

						// save item
						i.Update(transaction);
					}

					if (bSyncTran)
					{
						s.BinQuantity = lCurrentBinQty;
					}
					else
					{
						s.BinQuantity = nNewQty;
					}
					// Plant quantity moves by the same delta as this bin.
					s.Quantity = (s.Quantity ?? 0) + nNewBinQty;
					s.DelayedUpdateBin(DelayedUpdateFlags.bQuantity | DelayedUpdateFlags.bCostAndLimitFields | DelayedUpdateFlags.bLocationStatus | (nNewBinQty < 0 ? DelayedUpdateFlags.bIssues : 0));
				}
			}

			if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fRecordCounted))
			{
				if (TimeOption == TransTimeFlags.RecordActualTime)
				{
					if (s.DateLastCount == null || CountDateTime > s.DateLastCount)
						s.DateLastCount = CountDateTime;
				}
				else
				{
					s.DateLastCount = Csla.WORMapper.Util.DateTimeHelper.CurrentTime;
				}
				bOldDirty = true;
			}

			if (bIsPriceChangeEnabled && IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fConsignFlags)) // do we need to make new pp for consign?
			{
				// find and delete pending when nNewQty == 0
				if (binFlags == null)
				{
					// no such option
					throw new System.NotSupportedException(Resources.IDS_REQUESTEDADJUSTMENTISNOTSUPPORTED);
				}

				if ((binFlags._fActions & InventoryManager.CountFlags.fAdjustPP) != 0)
				{
					// compute quantity for new pending price
					if (priceChange == null)
					{
						priceChange = PendingPrice.CreateChild();
						priceChange.CribBin = s.CribBin;
						priceChange.DateCreated = Csla.WORMapper.Util.DateTimeHelper.CurrentTime;
						if (s.PriceType != null)
						{
							priceChange.PriceType = s.PriceType;
						}
						if (s.OverrideIssuePrice != null)
						{
							// old override issue price is override may be applied to new price, because it has no relationship with new price change
							// if there is new price, issue price will be used
							priceChange.IssuePrice = s.OverrideIssuePrice;
						}

						priceChange.Consignment = (fConsigned ? 1 : 0);
						// fConsigned flips because the new pending price keeps the old consignment
						// state, and the bin itself takes the opposite state.
						fConsigned = !fConsigned;

						if (bIsTruckBin)
						{
							fromStation.Consignment = (fConsigned ? 1 : 0);
						}
						else
						{
							s.Consignment = (fConsigned ? 1 : 0);
						}

						// record employee id/computer id only when pp is created
						priceChange.EmployeeID = EmployeeId;

						priceChange.Quantity = nNewBinQty;

						s.PendingPriceList.Add(priceChange);

						if (bIsTruckBin)
						{
							// For a truck bin, the pending price belongs to the primary bin, not
							// the truck bin.
							priceChange.CribBin = s.PrimaryCribBin;
						}
					}
				}
				else
				{
					// fAdjustPPConsigned is set manually
					nUsedFlags &= ~(InventoryManager.CountFlags.fAdjustPPConsigned);
					if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fConsigned))
						fConsigned = true;
					else if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fNonconsigned))
						fConsigned = false;
				}
			}

			int nBinQtyAfterTran = nOldBinQty;

			// Each pass writes one TRANS. When a pending price absorbs only part of the change,
			// the rest carries into the next pass at the bin's new price and consignment.
			// bOldDirty forces one pass even when the quantity change is zero, so a pure count
			// still writes a COUNT transaction.
			while (nNewBinQty != 0 || bOldDirty)
			{
				// record adjustment of old flag
				// if there is not any adjustment, then issue a transaction is still needed 
				bOldDirty = false;
				int nQtyThisIter;
				if (priceChange != null && IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fAdjustPP))
				{
					// The pending price absorbs the whole change only while its quantity stays
					// above zero. Otherwise only its remaining quantity is consumed here, and the
					// price is applied.
					if (priceChange.Quantity.GetValueOrDefault(0) + nNewBinQty > 0)
					{
						// pending price has also nShopLot so we may assume that resulting quantity will not less than shoplot
						priceChange.Quantity = priceChange.Quantity.GetValueOrDefault(0) + nNewBinQty;
						nQtyThisIter = nNewBinQty;
						nNewBinQty = 0;
					}
					else
					{
						// pp(qty is 15) + nNewBinQty(-16) + station(qty is 16)
						nQtyThisIter = -priceChange.Quantity.GetValueOrDefault(0);
						nNewBinQty -= nQtyThisIter;

						// apply pending price
						priceChange.ApplyPriceChange(s);
					}
				}
				else
				{
					nQtyThisIter = nNewBinQty;
					nNewBinQty = 0;
				}

				trans = TRANS.Create(s);
				// Binqty is a running total that starts at the old bin quantity. Each pass adds
				// its share, so the last transaction carries the final bin quantity.
				trans.Binqty = nBinQtyAfterTran += nQtyThisIter;
				// Sign convention: an increase of the bin is recorded as a negative transaction
				// quantity, and a decrease as a positive one.
				trans.Quantity = -nQtyThisIter;
				trans.Consignment = (fConsigned ? 1 : 0);
				trans.Employee = EmployeeId;

				if (!bIssueOverride)
					trans.Cost = costPrice * trans.Quantity;

				if (TimeOption == TransTimeFlags.RecordActualTime)
				{
					trans.Transdate = CountDateTime;
				}

				// record count
				if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fRecordCounted))
				{
					if (bIssueOverride && nQtyThisIter != 0)
					{
						trans.TypeDescription = "DSCRP";
					}
					else
					{
						trans.TypeDescription = "COUNT";
					}

					// See also InventoryManagement.CheckAndAdvanceCurrentCycleCountProcess
					CycleCountStatisticsObj c = s.GetCycleCountStatisticsObject(true);
					if (c.CacheObject.ExpectedAccuracy.HasValue)
						trans.ExpectedAccuracy = (int)c.CacheObject.ExpectedAccuracy.Value;
					if (c.CacheObject.CycleCountClassNo != 0)
						trans.CycleCountClassNo = c.CacheObject.CycleCountClassNo;
					int nRelatedKey;
					if (InventoryManager.GetFirstCycleCountTrans(c, out nRelatedKey) && nRelatedKey != 0)
						trans.RelatedKey = nRelatedKey.ToString();
				}
				// issue DSCRP if the item use serial no also
				else if (bIssueOverride)
				{
					trans.TypeDescription = "DSCRP";
				}
				else
				{
					trans.TypeDescription = "ADJUS";
				}

				// update usage
				if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fUpdateUsage))
				{
					// reset usage only for adjustment
					if (trans.Quantity.GetValueOrDefault(0) != 0 && !bIssueOverride)
					{
						trans.UsageType = 1;
						s.UsageThisMonth = AdjustedUsage;
					}
				}

				// handle lot number
				if (!bIssueOverride && LotNo.GetValueOrDefault(0) != 0)
				{
					lnm.AdjustLotNumber(transaction, trans);
				}

				// The bin quantity did not move during a synced batch, so the transaction gets
				// status 2. In record-only mode, a zero quantity is replaced by the difference
				// between the bin and the count.
				if (lCurrentStationBinQty == s.BinQuantity && bSyncTran)
				{
					trans.Status = 2;
					if (BatchSyncOption == BatchSyncFlags.RecordCountWithoutAdj && trans.Quantity == 0)
						trans.Quantity = lCurrentStationBinQty - nNewQty;
				}

				if (bIsTruckBin)
				{
					fromStation.Update(transaction);
				}
				// save to original object
				if (!bBinQtyDirty)
				{
					s.BinQuantity = lCurrentStationBinQty;
				}
				s.Update(transaction);

				// This step must follow the bin save, because the price lookup needs the normal
				// price rather than the pending one.
				if (bIsPriceChangeEnabled && binFlags != null && (binFlags._fActions & InventoryManager.CountFlags.fAdjustPPPrice) == InventoryManager.CountFlags.fAdjustPPPrice)
				{
					// this call should occur after bin quantity update because some object tries to get its normal price rather than pending price
					priceChange = s.GetLastPendingPriceChange();
					if (priceChange != null)
					{
						// Uses the original requested delta, not what is left of nNewBinQty after
						// pending-price consumption.
						int nOldQty = nNewQty - nOldBinQty;
						priceChange.ComputeNewAverageCost(transaction, nOldQty, UnitCost, true);
					}
				}

				// recursive transaction
				trans.Update(transaction);

				// check callout
				s.CheckCribOutOfStock(trans.Transnumber);

				if (!string.IsNullOrEmpty(ReasonCode) || !string.IsNullOrEmpty(Comment))
				{
					TRANSDETAIL.CreateAndSave(transaction, trans, ReasonCode, Comment);
				}

				// get next data
				if (nNewBinQty != 0)
				{
					fConsigned = s.IsConsignment;
					costPrice = s.IssuePrice;
					if (s.PendingPriceList.Count > 0)
						priceChange = s.PendingPriceList[0];
					else
						priceChange = null;
				}
			}
			// after processing the entire data, delete ItemInventory field
            if (IsFlagSet(nUsedFlags, InventoryManager.CountFlags.fRecordCounted | InventoryManager.CountFlags.fPurgeCycleCount) && ii != null)
			{
                ii.Delete(transaction);
			}

			// call markOld to avoid multiple updating
			this.MarkOld();

		}

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("CribBin") { StopProcessing = true });
			ValidationRules.AddRule(CommonRules.StringRequired, new RuleArgs("ItemNumber") { StopProcessing = true });
			ValidationRules.AddRule<BinQuantityChanger>(ValidItemNumber, "ItemNumber");
			ValidationRules.AddRule<BinQuantityChanger>(LotNumberRequired, "LotNo");
			ValidationRules.AddRule<BinQuantityChanger>(EnforceOneLotperBin, "LotNo");
			ValidationRules.AddRule<BinQuantityChanger>(WarnLotActivation, "LotNo");
			ValidationRules.AddDependentProperty("LotNumber", "LotNo");
			// just affect issue override of qty > 0
			ValidationRules.AddDependentProperty("AdjustmentAmount", "LotNo");
			// The required check (priority 1) runs before the default-value notice (priority 2).
			// It may fill in a default code first.
			ValidationRules.AddRule<BinQuantityChanger>(ReasonCodeRequired, "ReasonCode", 1);
			ValidationRules.AddRule<BinQuantityChanger>(ReasonCodeIsDefault, "ReasonCode", 2);
			ValidationRules.AddDependentProperty("UpdateLastCount", "ReasonCode");
			ValidationRules.AddDependentProperty("CountOptions", "ReasonCode");
			// The bin quantity cannot go below zero.
			ValidationRules.AddRule<BinQuantityChanger, CommonRules.IntegerMinValueRuleArgs>(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("NewBinQuantity", 0));
			ValidationRules.AddRule<BinQuantityChanger>(RejectObsoleteCount, "BatchSyncOption");
			ValidationRules.AddDependentProperty("CountDateTime", "BatchSyncOption");
			ValidationRules.AddRule<BinQuantityChanger>(CheckValidConsignOption, "ConsignmentOption");
			// A change in ConsignmentOption re-runs the AdjustmentAmount rules.
			ValidationRules.AddDependentProperty("AdjustmentAmount", "ConsignmentOption", true);
			ValidationRules.AddRule<BinQuantityChanger>(ApplicationContextCanChangeQty, "AdjustmentAmount");
		}

		/// <summary>
		/// Warn in case target has lot number and was inactive and lot number will be activated by new quantity change
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool WarnLotActivation(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetval = true;
			if (GlobalSettingsCache.Get("Options", "LotActivation", false))
			{
				// optional reactivation of inactive lot number is set
				if (target.LotNo.GetValueOrDefault(0) != 0 && target.NewBinQuantity > target.OldBinQuantity)
				{
					if (Data.LotNumber.GetField<bool>("LotInactive", target.LotNo))
					{
						// warning if lot number is inactive
						e.Description = string.Format(BOL.Properties.Resources.IDS_LOT_0_INACTIVEWILLACTIVATELOT, target.LotNumber);
						e.Severity = RuleSeverity.Warning;
						bRetval = false;
					}
				}
			}
			return bRetval;
		}

		protected static bool ValidItemNumber(BinQuantityChanger target, RuleArgs e)
		{
			if (target.StationObject().InventoryItem == null)
			{
				e.Description = string.Format(BOL.Properties.Resources.IDS_INVALIDITEMNUMBER_0, target.ItemNumber);
				e.StopProcessing = true;
				return false;
			}

			else
				return true;
		}

		/// <summary>
		/// Check item requires lot number
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool LotNumberRequired(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetval = true;
			if (target.AdjustmentAmount != 0 && target.StationObject().InventoryItem != null && target.StationObject().InventoryItem.TrackLotNumber && string.IsNullOrEmpty(target.LotNumber))
			{
				bRetval = false;
				e.Description = string.Format(BOL.Properties.Resources.IDS_LOTNUMBERREQUIRED, target.ItemNumber);
			}
			return bRetval;
		}

		/// <summary>
		/// Check lot number and qty of bin
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool EnforceOneLotperBin(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetval = true;
			if (target.StationObject().IsTrackLotNumber)
			{
				// check if given lot is different from existing lot for that bin
				if (target.StationObject().StationLotNo.GetValueOrDefault(0) != 0)
				{
					// A lot different from the bin's lot is an error while the bin holds stock,
					// and only a warning when the bin is empty.
					if (target.LotNo.GetValueOrDefault(0) != target.StationObject().StationLotNo.GetValueOrDefault(0))
					{
						string oldLotNumber = Data.LotNumber.GetField<string>("LOTNUMBER", target.StationObject().StationLotNo);
						if (target.OldBinQuantity > 0)
						{
							e.Description = string.Format(BOL.Properties.Resources.IDS_BIN_0_CONTAINSLOT_1_ONLYONELOTNUMBERCANBEASSOCIATEDTOABINATTIME, target.StationObject().CribBin, oldLotNumber);
							e.Severity = RuleSeverity.Error;
						}
						else
						{
							// bin is empty and assigned existing bin so give warning
							string newLotNumber = Data.LotNumber.GetField<string>("LOTNUMBER", target.LotNo);
							e.Description = string.Format(BOL.Properties.Resources.IDS_BIN_0_ASSIGNEDTOLOT_1_WILLREASSIGNTOLOT_2_, target.StationObject().CribBin, oldLotNumber, newLotNumber);
							e.Severity = RuleSeverity.Warning;
						}
						bRetval = false;
						return bRetval;
					}
				}
			}

			if (GlobalSettingsCache.Get("Options", "EnforceOneLotperBin", false))
			{
				// remove existing quantity may be okay
				if (target.OldBinQuantity != 0 && target.NewBinQuantity > target.OldBinQuantity)
				{
					if (target.StationObject().IsTrackLotNumber)
					{
						if (target.StationObject().StationLotNo.GetValueOrDefault(0) == 0)
						{
							e.Description = string.Format(BOL.Properties.Resources.IDS_BIN_0_MUSTBEEMPTYTOASSIGNLOTNUMBER, target.CribBin);
							e.Severity = RuleSeverity.Error;
							bRetval = false;
						}
					}
				}
			}

			return bRetval;
		}

		/// <summary>
		/// True if UpdateLastCount and IncludeAdjustment is true
		/// </summary>
		protected static bool ReasonCodeRequired(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetval = true;
			// No reason code change
			if (string.IsNullOrEmpty(target.ReasonCode) && target.IsReasonCodeRequired())
			{
				// We have a reason code
				string reasonCode = target.GetDefaultReasonCode();
				if (!string.IsNullOrEmpty(reasonCode))
				{
					// The default is written straight to the field, so no PropertyHasChanged call
					// re-enters the rules.
					target._reasonCode = reasonCode;
				}
				else
				{
				// No Reason code
					e.Description = BOL.Properties.Resources.IDS_REASONCODEREQUIRED;
					bRetval = false;
				}
			}
			return bRetval;
		}

		/// <summary>
		/// lightweight warning to avoid reason code value is default value
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool ReasonCodeIsDefault(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetval = true;
			if (!string.IsNullOrEmpty(target.ReasonCode))
			{
				if (string.Equals(target.ReasonCode, target.GetDefaultReasonCode()))
				{
					e.Description = string.Format(BOL.Properties.Resources.IDS_REASONCODE_0_ISTHEDEFAULTFORTHISTYPEOFADJUSTMENT, target.ReasonCode);
					e.Severity = RuleSeverity.Information;
					bRetval = false;
				}
			}
			return bRetval;
		}

		/// <summary>
		/// determine if reason code is required
		/// </summary>
		/// <returns>true if required</returns>
		protected bool IsReasonCodeRequired()
		{
			string strNoticeID;

			// Is Required for Adjustment
			if (!UpdateLastCount)
			{
				strNoticeID = "ReasonCode_ADJUST";
			}
			else
			{
				// Is required for Count
				strNoticeID = "ReasonCode_COUNT";

				// If new bin count and old bin count are the same and ReasonCode FCR then we'll bypass the ReasonCode check
				if (System.Configuration.ConfigurationManager.AppSettings["ForceReasonCodeForCounts"] == null || System.Boolean.FalseString.Equals(System.Configuration.ConfigurationManager.AppSettings["ForceReasonCodeForCounts"], StringComparison.InvariantCultureIgnoreCase))
				{
					if (this._NewBinQuantity == this._oldBinQuantity && this.IsFlagSet(InventoryManager.CountFlags.fRecordCounted))
					{
						return false;
					}
				}
			}
			return Data.Util.GlobalSettingsCache.Get<System.Boolean>("Options", strNoticeID, false);
		}

		protected string GetDefaultReasonCode()
		{
			return GetDefaultReasonCode(UpdateLastCount);
		}

		protected string GetDefaultReasonCode(bool bIsCount)
		{
			string strNoticeID;
			if (!bIsCount)
			{
				strNoticeID = "ReasonCode_ADJUST_Def";
			}
			else
			{
				// Is required for Count
				strNoticeID = "ReasonCode_COUNT_Def";
			}

			return Data.Util.GlobalSettingsCache.Get("Options", strNoticeID, string.Empty);
		}

		/// <summary>
		/// reject change quantity when previous transaction has been found
		/// </summary>
		protected static bool RejectObsoleteCount(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetVal = true;
			// check when batch synchronization is required && no specific operation in TQC otherwise
			if (ContextHelper.IsBatchTransaction && target.BatchSyncOption == BatchSyncFlags.RejectCount)
			{
				// The count is rejected if any transaction for the bin is dated after the count
				// time.
				if (TRANS.Count("CRIBBIN={0} AND TRANSDATE > {1}", target.CribBin, target.CountDateTime) > 0)
				{
					bRetVal = false;
					e.Description = string.Format(Resources.IDS_REJECTCOUNTERRMSG);
				}
			}

			return bRetVal;
		}

		/// <summary>
		/// if consignment is specified, it should be valid for such bin
		/// hard check: violation causes error message
		/// soft check: violation updates BO
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool CheckValidConsignOption(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetval = true;

			if (target.ConsignmentOption != CONSIGNOPTION_FIFO && target.AdjustmentAmount != 0)
			{
				InventoryManager.CountFlags nConsignFlags = (target.ConsignmentOption == CONSIGNOPTION_CONSIGNED ? InventoryManager.CountFlags.fConsigned : InventoryManager.CountFlags.fNonconsigned);
				// make sure only one flag is set
				target.CountOptions = target.CountOptions & ~InventoryManager.CountFlags.fConsignFlags | nConsignFlags;
				STATION s = target.StationObject();
				if (!GlobalSettingsCache.EnableScheduledPriceChange)
				{
					e.Description = Resources.IDS_REQUESTEDADJUSTMENTISNOTSUPPORTED;
					e.Severity = RuleSeverity.Error;
					bRetval = false;
				}
				else
				{
					InventoryManager.BinFlag binFlags = InventoryManager.GetBinFlags(s, nConsignFlags);
					if (binFlags == null)
					{
						e.Description = Resources.IDS_REQUESTEDADJUSTMENTISNOTSUPPORTED;
						e.Severity = RuleSeverity.Error;
						bRetval = false;
					}
					else
					{
						int nRefQty = target.OldBinQuantity;
						int nAdjQty = target.AdjustmentAmount;

						PendingPrice pp = null;
						if (s.PendingPriceList.Count > 0)
						{
							pp = s.PendingPriceList[0];
						}

						if (nAdjQty < 0)
						{
							// check max adjustment
							bool bOkay = false;
							// _nMaxType limits how far stock may be reduced. Type 0 or an unknown
							// type always rejects a decrease.
							switch (binFlags._nMaxType)
							{
								case 1:
									// station qty only
									if (nAdjQty + nRefQty >= 0)
										bOkay = true;
									break;

								case 2:
									// station qty - pending qty
									if (pp != null)
									{
										if (nAdjQty + pp.Quantity.GetValueOrDefault(0) >= 0)
											if (nAdjQty + nRefQty >= 0)
												bOkay = true;
									}
									break;

								case 3:
									// station qty - pending qty + crib qty
									if (nRefQty - (pp == null ? 0 : pp.Quantity ?? 0) + nAdjQty >= 0)
										bOkay = true;
									else if (nAdjQty + nRefQty >= 0)
									{
										if (s.IsBinType(STATION.BinTypes.TruckBin) || s.IsBinType(STATION.BinTypes.TruckPrimaryBin))
										{
											if (target.TotalBinQuantity.GetValueOrDefault(0) - (pp == null ? 0 : pp.Quantity ?? 0) + nAdjQty >= 0)
												bOkay = true;
										}
									}
									break;
								case 0:
								default:
									break;
							}

							if (!bOkay)
							{
								e.Description = Resources.IDS_REQUESTEDADJUSTMENTEXCEEDSAVAILABLEQUANTITY;
								e.Severity = RuleSeverity.Error;
								return false;
							}
						}

						// A warning only: the save will create a new pending price.
						if ((binFlags._fActions & InventoryManager.CountFlags.fAdjustPP) != 0 && pp == null)
						{
							e.Description = Resources.IDS_THISADJUSTMENTWILLCREATEAPENDINGPRICE;
							e.Severity = RuleSeverity.Warning;
							bRetval = false;
						}
					}
				}
			}

			return bRetval;
		}
		/// <summary>
		/// Apply more restrictions per current runstate
		/// </summary>
		/// <param name="target"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		protected static bool ApplicationContextCanChangeQty(BinQuantityChanger target, RuleArgs e)
		{
			bool bRetVal = true;

			// We must have a change
			if (target.AdjustmentAmount != 0)
			{
				Crib c = Crib.Get(STATION.CribOf(target.CribBin));
				// no count adjust because we are not an ATR device
				if (c.RestrictQtyChangeToATR.GetValueOrDefault(false) &&
					 ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer &&
					 ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMVend)
				{
					bRetVal = false;
					e.Severity = RuleSeverity.Error;
					e.Description = string.Format("Quantity adjustments in Crib '{0}' are restricted to ATR devices", c.CribMember);
				}

			}

			return bRetVal;
		}

		#endregion
	}
}
