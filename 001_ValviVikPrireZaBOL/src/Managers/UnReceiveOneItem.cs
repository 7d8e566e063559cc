/*
 * Reverses the receipt of one purchase-order detail line. Create stores the detail and preselects
 * serial records, either from the detail's tracking transfers or from serials placed in the
 * receiving bin on the receive day. It can also prefill the lot from the bin's station, then runs
 * the validation rules that OkToUnReceive reports. Update, run inside a transaction, takes the
 * stock back out of the receiving or rework station and writes a negative inventory transaction.
 * It then returns the quantity to an open sibling detail line or reopens this one, and triggers PO
 * status, work order and inventory level checks.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.WORMapper;
using Csla.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Util;

using ValviVik.PrireZa.BOL.Properties;
using Resources = ValviVik.PrireZa.BOL.Properties.Resources;

#endregion

namespace ValviVik.PrireZa.BOL.Managers
{

	[Serializable()]
	public class UnReceiveOneItem : TransactionableObject<UnReceiveOneItem>
	{
		#region Private Fields

		private PODETAIL _poDetail;
		private INVENTRY _theItem;
		private int? _receivedIntoBinQuantity;
		private string _receivedIntoBin;
		[NonSerialized]
		private WORMapperBusinessListBase<ItemSerial> _allSerialIdsAvailable;
		private WORMapperBusinessListBase<ItemSerial> _selectedSerialIDList;
		private WORMapperBusinessListBase<Transfers> _transfersForThisItemList;

		#endregion

		#region Property Info

		private static PropertyInfo<WORMapperReadOnlyListBase<LotNumber>> TheLotsProperty =
			RegisterProperty<WORMapperReadOnlyListBase<LotNumber>>(new PropertyInfo<WORMapperReadOnlyListBase<LotNumber>>("TheLots"));
		private static PropertyInfo<int?> LotNoProperty =
			RegisterProperty<int?>(new PropertyInfo<int?>("LotNo"));
		/// <summary>
		/// Resolved from LotNo through GetDependencyProperty, so TheLotRecord follows whatever lot
		/// number is set.
		/// </summary>
		private static DependencyPropertyInfo<LotNumber, int?> LotNumberObjectProperty =
			(DependencyPropertyInfo<LotNumber, int?>)RegisterProperty<LotNumber>(new DependencyPropertyInfo<LotNumber, int?>("TheLotRecord"));

		#endregion

		#region Public Properties

		public PODETAIL PODetail
		{
			get
			{
				return _poDetail;
			}
			set
			{
				_poDetail = value;
			}
		}
		/// <summary>
		/// Cached after the first read; with no detail or an empty item number a newly created
		/// INVENTRY is returned, so callers never get null here.
		/// </summary>
		public INVENTRY TheItem
		{
			get
			{
				if (_theItem == null)
				{
					if (PODetail == null || String.IsNullOrEmpty(PODetail.Item))
					{
						_theItem = WORMapperBusinessBase<INVENTRY>.Create();
					}
					else
						_theItem = WORMapperBusinessBase<INVENTRY>.Get(PODetail.Item);
				}
				return _theItem;
			}
		}
		/// <summary>
		/// Requires PODetail to be set, as do the other pass-through properties below.
		/// </summary>
		public int PODetailID
		{
			get { return PODetail.Id; }
		}
		public string ItemNumber
		{
			get { return PODetail.Item; }
		}
		public string Received
		{
			get
			{
				if (PODetail != null)
				if (PODetail.Received.HasValue) 
					return PODetail.Received.Value.ToString("MM/dd/yy hh:mm");
				return string.Empty;
			}
		}
		public Boolean IsSerialized
		{
			get
			{
				// True only when the detail, its inventory item and a non-zero Serialized flag are
				// all present.
				if (_poDetail != null && _poDetail.InventoryItem != null &&
					_poDetail.InventoryItem.Serialized != null &&
					_poDetail.InventoryItem.Serialized != 0)
					return true;
				return false;
			}
		}
		public int? Quantity
		{
			get { return PODetail.Quantity; }
		}
		public string ItemDescription
		{
			get { return PODetail.ItemDescription; }
		}
		public string Description2
		{
			get { return PODetail.Description2; }
		}
		public int? ReceivedIntoBinQuantity
		{
			get
			{
				// Reading ReceivedIntoBin fills _receivedIntoBinQuantity as a side effect, so the
				// quantity is only valid after that getter has run once.
				if (ReceivedIntoBin == null)
				{
					string dummy = ReceivedIntoBin;
				}
				return _receivedIntoBinQuantity;
			}
		}
		public string ReceivedIntoBin
		{
			get
			{
				// Bin precedence: the alternate receive bin, then the detail's bin; tracking
				// transfers or a rework station found below then replace it.
				if (_receivedIntoBin == null)
				{
					if (!String.IsNullOrEmpty(PODetail.AltReceiveToCribBin))
						_receivedIntoBin = PODetail.AltReceiveToCribBin;
					else if (!String.IsNullOrEmpty(PODetail.CribBin))
						_receivedIntoBin = PODetail.CribBin;

					if (IsTracking)
					{
						// TrackingTransfersCount sums transfer quantities, so two transfers of 1
						// each give 2 and "Multiple"; a single unit uses its tracking bin, or its
						// from-bin when that is empty.
						if (TrackingTransfersCount > 1)
							_receivedIntoBin = "Multiple";
						else if (string.IsNullOrEmpty(TransfersForThisItemList[0].TrackingCribBin))
							_receivedIntoBin = TransfersForThisItemList[0].CribBinFrom;
						else
							_receivedIntoBin = TransfersForThisItemList[0].TrackingCribBin;

					}
					else if (TheItem != null && TheItem.ReceiveNewAsRework == 1)
					{
						// Might have been rework.
						var station = STATION.GetFirst("Crib = {0} AND Item = {1}", "CribBin", PODetail.Crib, TheItem.ReworkedItemNumber);

						if (station != null)
							_receivedIntoBin = station.CribBin;
					}
					// Normalised to empty so the null test above treats the bin as computed and
					// the lookups run only once.
					if (_receivedIntoBin == null)
						_receivedIntoBin = string.Empty;

					// The bin quantity comes from the chosen bin's station, or 0 when no station
					// record is returned.
					var stationRecord = STATION.Get(_receivedIntoBin);
					if (stationRecord != null)
						_receivedIntoBinQuantity = stationRecord.BinQuantity;
					else _receivedIntoBinQuantity = 0;
				}
				return _receivedIntoBin;
			}
		}
		public bool LotNumberRequired
		{
			get { return ((TheItem != null) && TheItem.TrackLotNumber); }
		}
		public int? LotQuantity
		{
			get
			{
				if (TheLotRecord != null)
					return TheLotRecord.LotTotalQuantity;
				return null;
			}
		}
		public WORMapperReadOnlyListBase<LotNumber> TheLots
		{
			get
			{
				if (!FieldManager.FieldExists(TheLotsProperty))
				{
					LoadProperty<WORMapperReadOnlyListBase<LotNumber>>(TheLotsProperty,
						LotNumber.GetReadOnlyList("LotItemNumber = {0}", "LotNumber", PODetail.Item));
				}
				return GetProperty(TheLotsProperty);
			}
			set { SetProperty<WORMapperReadOnlyListBase<LotNumber>>(TheLotsProperty, value); }
		}
		public int? LotNo
		{
			get { return GetProperty(LotNoProperty); }
			set { SetProperty(LotNoProperty, value); }
		}
		[Browsable(false)]
		public LotNumber TheLotRecord
		{
			get
			{
				return GetDependencyProperty(LotNumberObjectProperty, LotNo);
			}
		}
		/// <summary>
		/// Reflects every validation rule added in AddBusinessRules.
		/// </summary>
		public bool OkToUnReceive { get { return IsValid; } }
		/// <summary>
		/// Tracked items get their serials from their transfers in Create, so manual selection is
		/// offered only for serialized items without tracking.
		/// </summary>
		public bool OkToSelectSerailIds
		{
			get
			{
				if (IsSerialized == false)
					return false;
				if (IsTracking)
					return false;
				else
					return true;
			}
		}
		public WORMapperBusinessListBase<ItemSerial> AllSerialIdsAvailable
		{
			get
			{
				if (_allSerialIdsAvailable == null)
				{
					_allSerialIdsAvailable = WORMapperBusinessListBase<ItemSerial>.Create();
				}
				return _allSerialIdsAvailable;
			}
		}
		public WORMapperBusinessListBase<ItemSerial> SelectedSerialIDList
		{
			get
			{
				if (_selectedSerialIDList == null)
				{
					_selectedSerialIDList = WORMapperBusinessListBase<ItemSerial>.Create();
				}
				return _selectedSerialIDList;
			}
		}
		public WORMapperBusinessListBase<Transfers> TransfersForThisItemList
		{
			get
			{
				if (_transfersForThisItemList == null)
				{
					_transfersForThisItemList =
						Transfers.GetList("PODetailID = {0}", "", PODetail.Id);
				}
				return _transfersForThisItemList;
			}
		}
		public int? SelectedSerialIDCount
		{
			get { return SelectedSerialIDList.Count; }
		}
		/// <summary>
		/// Sums transfer quantities, counting a null quantity as 0, which can differ from the
		/// number of transfers.
		/// </summary>
		public int? TrackingTransfersCount
		{
			get { return TransfersForThisItemList.Sum(x => x.Quantity.GetValueOrDefault(0)); }
		}
		public bool IsTracking
		{
			get { return TransfersForThisItemList.Count > 0; }
		}
		#endregion
		#region Db Updates
		public override void Update(TransactionContext transaction)
		{
			// 1 when tracking transfers carry quantity, 2 when serials are selected, otherwise 0;
			// only the value 1 is tested below.
			int transferType = 0;
			if (TrackingTransfersCount > 0)
				transferType = 1;
			else if (SelectedSerialIDList.Count > 0)
				transferType = 2;
			bool isSerialOrRework = false;
			bool isRework = false;
			// Based on transfer quantity, unlike the IsTracking property, which only counts
			// transfers.
			bool isTracking = (TrackingTransfersCount > 0);
			string receivedIntoBin = ReceivedIntoBin;
			decimal ourCost = 0;
			STATION receivedStation = null;
			STATION alternateStation = null;
			STATION stationToWhichWeWereReceived = null;
			PODETAIL ourPODetail = PODetail;
			int? unReceivePoNo = 0;
			if (ourPODetail != null)
			{
				unReceivePoNo = ourPODetail.PONumber;
				// Stock is reversed only for non-tracking receipts with a known bin;
				// isSerialOrRework is set even if the station is not found, so the transaction
				// record is still written.
				if (transferType != 1 && !string.IsNullOrEmpty(receivedIntoBin))
				{
					isSerialOrRework = true;
					receivedStation = STATION.Get(receivedIntoBin);
					if (receivedStation != null)
					{
						// For an AutoSort bin the station of its primary crib bin is passed to the
						// average cost computation; if that station is missing, the exception
						// aborts the whole unreceive.
						if ((receivedStation.BinType ?? 0) == (int)BinType.AutoSort)
						{
							stationToWhichWeWereReceived = STATION.Get(receivedStation.PrimaryCribBin);
							if (stationToWhichWeWereReceived == null)
								throw new Exception(String.Format(Properties.Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAS, "Station", "PrimaryCribBin", receivedStation.PrimaryCribBin));

						}

						if (!isTracking)
						{
							//see if it's a rework
							if (TheItem.ReceiveNewAsRework == 1 && !string.IsNullOrEmpty(TheItem.ReworkedItemNumber))
							{
								alternateStation = STATION.GetFirst("Crib = {0} AND Item = {1}", "CribBin",
									receivedStation.Crib, TheItem.ReworkedItemNumber);

								if (alternateStation != null)
									isRework = true;
							}
						}
					}//end of if station to receive to found
				}// transfer Type Check
				if (ourPODetail.Cost != null)
					ourCost = ourPODetail.Cost.Value;
			}//end of PODetail found

			// With no station the selected serials are deleted here; otherwise the station branch
			// below deletes them, so DeleteSerialIDs runs once per Update.
			if (receivedStation == null)
				DeleteSerialIDs(transaction);

			// Finds another line from the same original sequence that is neither received nor at
			// inspection, to take the quantity back.
			PODETAIL poDetailToCreditForReceive =
				PODETAIL.GetFirst("OriginalSeqNo = {0} AND Received IS NULL AND ToInspectionDate IS NULL",
					 "", ourPODetail.OriginalSeqNo);
			if (isSerialOrRework)
			{
				TRANS newUnUnReceiveTransaction = TRANS.Create();
				bool isConsignment = false;
				if (receivedStation != null)
				{
					isConsignment = receivedStation.IsConsignment;
					// For normal (type 0) lines the average cost is recomputed with the negated
					// quantity, e.g. a receipt of 5 passes -5.
					if (ourPODetail.Type == 0)	//Normal
					{
						INVENTRY item = INVENTRY.Get(ourPODetail.Item);

						BOL.Util.AverageCostComputers.ComputeNewAverageCost(transaction, item,
							receivedStation, stationToWhichWeWereReceived,
							-ourPODetail.Quantity.Value, ourCost, true);
					}

					DeleteSerialIDs(transaction);

					if (isRework)
					{
						if (alternateStation != null)
						{
							if (ourPODetail.Quantity != null)
							{
								// Both station quantities drop by the receipt, e.g. bin 12 minus 5
								// leaves 7, and that bin balance is recorded on the transaction.
								alternateStation.Quantity
									= alternateStation.Quantity - ourPODetail.Quantity;

								alternateStation.BinQuantity =
									alternateStation.BinQuantity - ourPODetail.Quantity;
								newUnUnReceiveTransaction.Binqty = alternateStation.BinQuantity;
								alternateStation.Update(transaction);
							}
						}
					}
					else
					{
						if (ourPODetail.Quantity != null)
						{
							receivedStation.Quantity = receivedStation.Quantity - ourPODetail.Quantity;

							receivedStation.BinQuantity =
								receivedStation.BinQuantity - ourPODetail.Quantity;
							newUnUnReceiveTransaction.Binqty = receivedStation.BinQuantity;
							receivedStation.Update(transaction);
						}
					}
				}

				// Crib and bin are split from the received bin string; for rework, the bin and
				// item come from the alternate station instead.
				newUnUnReceiveTransaction.Crib = (short)STATION.CribOf(receivedIntoBin);
				if (isRework)
				{
					newUnUnReceiveTransaction.Bin = alternateStation.Bin;
					newUnUnReceiveTransaction.Item = alternateStation.Item;
				}
				else
				{
					newUnUnReceiveTransaction.Bin = STATION.BinOf(receivedIntoBin);
					newUnUnReceiveTransaction.Item = ourPODetail.Item;
				}
				// Negative quantity, and cost is quantity times unit cost, e.g. -5 × 2.50 =
				// -12.50.
				newUnUnReceiveTransaction.Quantity = -ourPODetail.Quantity;
				newUnUnReceiveTransaction.Cost = newUnUnReceiveTransaction.Quantity * ourCost;
				newUnUnReceiveTransaction.Employee = EMPLOYEE.GetCurrentUserId();
				newUnUnReceiveTransaction.Transdate = Csla.WORMapper.Util.DateTimeHelper.CurrentTime;
				// Type 0 lines are written as a reversed receive; every other type uses the rework
				// return codes.
				if (ourPODetail.Type == 0)
				{
					newUnUnReceiveTransaction.Type = "R";
					newUnUnReceiveTransaction.TypeDescription = "RECVE";
				}
				else
				{
					newUnUnReceiveTransaction.Type = "4";
					newUnUnReceiveTransaction.TypeDescription = "RWRET";
				}
				newUnUnReceiveTransaction.Consignment = isConsignment ? 1 : 0;

				// When the item tracks lots a lot number is mandatory; the lot manager adjusts
				// that lot using this transaction's values.
				if (LotNumberRequired)
				{
					if (LotNo == null)
					{
						throw new ArgumentNullException(string.Format(Resources.IDS_LOTNUMBERREQUIRED, ItemNumber));
					}
					LotNumberManager lotManager = new LotNumberManager();
					lotManager.SetLotNumber((int)LotNo);
					lotManager.AdjustLotNumber(transaction, newUnUnReceiveTransaction);
				}

				// Links the inventory transaction back to the detail line by its id.
				newUnUnReceiveTransaction.RelatedKey = ourPODetail.Id.ToString();

				newUnUnReceiveTransaction.Update(transaction);
			} //end of isSerial or isRework

			int? woNo = 0;

			// With an open sibling, this line's quantity (OriginalQuantity when set) is added to
			// it and this line is deleted below, e.g. sibling 3 plus original 5 gives 8; otherwise
			// this line is reset to unreceived.
			if (poDetailToCreditForReceive != null)
			{
				woNo = poDetailToCreditForReceive.WONo == null ? 0 : poDetailToCreditForReceive.WONo;
				if (ourPODetail.OriginalQuantity != null)
				{
					// When OriginalQuantity is set, the sibling's Quantity and OriginalQuantity
					// both grow by it.
					poDetailToCreditForReceive.Quantity
						= poDetailToCreditForReceive.Quantity + ourPODetail.OriginalQuantity;
					poDetailToCreditForReceive.OriginalQuantity += ourPODetail.OriginalQuantity;
				}
				else
				{
					poDetailToCreditForReceive.Quantity += ourPODetail.Quantity;
				}
				poDetailToCreditForReceive.Update(transaction);
			}
			else if (ourPODetail != null)
			{
				if (ourPODetail.OriginalQuantity != null)
					ourPODetail.Quantity = ourPODetail.OriginalQuantity;
				woNo = ourPODetail.WONo == null ? 0 : ourPODetail.WONo;
				ourPODetail.Received = null;
				ourPODetail.ReceivedTime = null;
				ourPODetail.ToInspectionDate = null;
				ourPODetail.AltReceiveToCribBin = null;
				ourPODetail.Update(transaction);
			}
			if (poDetailToCreditForReceive != null)
			{
				ourPODetail.Delete(transaction);
			}
			// Tracking transfers for this detail are removed whichever path was taken.
			TransferManager.DeleteTracksForPODetail(transaction, PODetailID);

			// The PO number stays 0 when there was no detail.
			POManager.CheckPOStatus(transaction, unReceivePoNo.Value);
			// Work order part requirements are rechecked only for a positive work order number.
			if (woNo != null)
			{
				if (woNo > 0)
					WO.CheckPartRequirements(transaction, woNo.Value);
			}
			// Queues an inventory level check for the bin that was unreceived.
			MarkProcessingNeededFunctions.MarkProcessingNeeded(ProcessingCodes.CheckInventoryLevels,
				0, 0, 0.0, receivedIntoBin);
		}
		/// <summary>
		/// Deletes each selected serial record inside the caller's transaction.
		/// </summary>
		void DeleteSerialIDs(TransactionContext transaction)
		{
			foreach (var id in SelectedSerialIDList)
			{
				id.Delete(transaction);
			}
		}
		#endregion
		#region Factory Methods

		/// <summary>
		/// Private so that Create, which loads serials and runs the rules, is the only way to build
		/// one.
		/// </summary>
		private UnReceiveOneItem()
		{
			DisableIEditableObject = true;
		}
		
		public static UnReceiveOneItem Create(PODETAIL p)
		{
			UnReceiveOneItem pm = new UnReceiveOneItem();


			pm.PODetail = p;
			if (pm.IsSerialized)
			{
				if (pm.IsTracking)
				{
					foreach (var tr in pm.TransfersForThisItemList)
					{
						pm.SelectedSerialIDList.Add(ItemSerial.Get(tr.SerialId));
					}
				}
				else
				{
					// Candidates are serials in the receiving bin whose DateInService falls in the
					// 24 hours starting at the Received timestamp.
					if (p.Received != null)
					{
						var serials = ItemSerial.GetList("CribBin = {0} AND DateInService >= {1} AND DateInService < {2}",
							"SerialID ASC",
							pm.ReceivedIntoBin,
							pm.PODetail.Received,
							pm.PODetail.Received.Value.AddDays(1));
						if (serials != null)
						{
							pm.AllSerialIdsAvailable.AddRange(serials);

						}
						// Serials are preselected only when the candidate count equals the detail
						// quantity exactly; otherwise the user must choose.
						if (p.Quantity == pm.AllSerialIdsAvailable.Count)
						{
							pm.SelectedSerialIDList.AddRange(pm.AllSerialIdsAvailable);
						}
					}
				}
			}

			// This business rule applies specifically to a single bin that any given item can be held in.            
			bool enforceOneLotPerBin = ValviVik.PrireZa.Data.Util.GlobalSettingsCache.Get(
				"Options", "EnforceOneLotperBin", false);

			// With one lot per bin enforced, a missing lot (null or 0) is taken from the bin's
			// station lot number.
			if ((enforceOneLotPerBin) && (pm.LotNumberRequired) && ((pm.LotNo == null) || (pm.LotNo == 0)))
			{
				if (!string.IsNullOrEmpty(pm.ReceivedIntoBin))
				{
					pm.LoadProperty<int?>(LotNoProperty, STATION.GetField<int>("StationLotNo", pm.ReceivedIntoBin));
				}
			}

			// Runs every rule so OkToUnReceive is current before the object is handed out.
			pm.ValidationRules.CheckRules();
			return pm;
		}

		#region Validation Rules

		/// <summary>
		/// UnreceiveTimeLimit is in days and 0 or less disables it; a limit of 7 rejects receipts
		/// older than seven days before now.
		/// </summary>
		protected static bool ValidReceivedDate(UnReceiveOneItem target, RuleArgs e)
		{
			bool isValid = true;

			if (target.PODetail.Received == null)
			{
				e.Description = "This item has not been received";
				isValid = false;
			}
			else
			{
				var unreceiveTimeLimit =
					GlobalSettingsCache.Get("Options",
					"UnreceiveTimeLimit", 0);

				if (unreceiveTimeLimit > 0)
				{

					var limitTime = Csla.WORMapper.Util.DateTimeHelper.Now.
						AddDays(-unreceiveTimeLimit);
					if (target.PODetail.Received < limitTime)
					{
						e.Description = "This item was not received within your chosen UnReceive time window";
						isValid = false;
					}
				}
			}
			return isValid;
		}
		/// <summary>
		/// Tracked items and an empty bin skip this check; otherwise the bin must still hold at
		/// least the detail quantity.
		/// </summary>
		protected static bool ValidBinQuantity(UnReceiveOneItem target, RuleArgs e)
		{
			bool isValid = true;

			if (target.IsTracking)
			{
				isValid = true;
			}
			else if (string.IsNullOrEmpty(target.ReceivedIntoBin) == false)
			{
				int qtyInBin = target.ReceivedIntoBinQuantity.GetValueOrDefault(0);
				if (qtyInBin < target.PODetail.Quantity)
				{
					e.Description = string.Format(Resources.IDS_INSUFFICIENTCOUNTINBINFORUNRECEIVE, target.ReceivedIntoBin);
					isValid = false;
				}
			}
			return isValid;
		}


		/// <summary>
		/// For serialized items the selected serial count must equal the detail quantity exactly.
		/// </summary>
		protected static bool ValidSerialIdQuantity(UnReceiveOneItem target, RuleArgs e)
		{
			bool isValid = true;
			if (target.IsSerialized)
			{
				if (target.Quantity != target.SelectedSerialIDCount)
				{
					e.Description = "Incorrect Number of Serialized Items Selected";
					isValid = false;
				}
			}
			return isValid;
		}
		/// <summary>
		/// Tracking transfer quantities must add up to the detail quantity.
		/// </summary>
		protected static bool ValidTrackingQuantity(UnReceiveOneItem target, RuleArgs e)
		{
			bool isValid = true;
			if (target.IsTracking)
			{
				if (target.Quantity != target.TrackingTransfersCount)
				{
					e.Description = "Tracking Transfers Count does not match the receive.  You may not unreceive while this is true.";
					isValid = false;
				}
			}
			return isValid;
		}

		/// <summary>
		/// Checks in order: a lot is chosen, it belongs to this item, and its total covers the
		/// detail quantity.
		/// </summary>
		protected static bool ValidLotRecord(UnReceiveOneItem target, RuleArgs e)
		{
			bool isValid = true;
			if (target.LotNumberRequired)
			{
				if (target.TheLotRecord == null)
				{
					e.Description = "Lot Required for this UnReceive";
					isValid = false;
				}
				else if (target.TheLotRecord.LotItemNumber != target.TheItem.ItemNumber)
				{
					e.Description = "Chosen lot is for wrong Item number";
					isValid = false;
				}
				else if (target.Quantity > target.LotQuantity)
				{
					e.Description = "Insufficient Lot Quantity";
					isValid = false;
				}

			}
			return isValid;
		}
		#endregion
		#endregion
		#region Business Rule Implementations

		#region Add Business Rules

		/// <summary>
		/// Each rule is keyed to a property name, and a change notice for that name reruns it.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			ValidationRules.AddRule<UnReceiveOneItem>(ValidReceivedDate, "Received");
			ValidationRules.AddRule<UnReceiveOneItem>(ValidBinQuantity, "ReceivedIntoBinQuantity");
			ValidationRules.AddRule<UnReceiveOneItem>(ValidSerialIdQuantity, "SelectedSerialIDCount");
			ValidationRules.AddRule<UnReceiveOneItem>(ValidTrackingQuantity, "TrackingTransfersCount");
			ValidationRules.AddRule<UnReceiveOneItem>(ValidLotRecord, "LotNo");
		}

		#endregion

		#endregion
		#region Public Methods

		/// <summary>
		/// Call after editing SelectedSerialIDList so the serial count rule is checked again.
		/// </summary>
		public void MarkSerialIDCountChanged()
		{
			PropertyHasChanged("SelectedSerialIDCount");
		}
		/// <summary>
		/// Replaces any current selection with every candidate serial.
		/// </summary>
		public void ChooseAllAvailableSerialIds()
		{
			SelectedSerialIDList.Clear();
			SelectedSerialIDList.AddRange(AllSerialIdsAvailable);
		}
		#endregion
	}


}
