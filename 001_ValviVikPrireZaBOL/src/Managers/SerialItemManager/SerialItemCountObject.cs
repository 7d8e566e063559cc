/*
 * Runs a serial-number cycle count for one crib bin, built around the STATION passed at creation.
 * The pool is the item serial rows for the bin plus any serial that already has a count detail row
 * there. The bin's cycle count detail rows record which serials were counted. Two filtered views
 * split the pool into counted and uncounted by looking each serial ID up in the detail list. Every
 * add or remove re-runs both filters and recomputes TotalCounted. Update saves everything in one
 * transaction, and the nested commands save one or both lists without the Update checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
	[Serializable]
	public class SerialItemCountObject : TransactionableObject<SerialItemCountObject>
	{
		// Attributes
		[NotUndoable]
		private STATION _station;

		/// <summary>
		/// Not serialized, so after a copy this is null and the UncountedItems getter rebuilds the
		/// view on next access.
		/// </summary>
		[NonSerialized]
		[NotUndoable]
		private WORMapperFilteredBindingList<ItemSerial> _uncountedList;

		[NonSerialized]
		[NotUndoable]
		private WORMapperFilteredBindingList<ItemSerial> _countedList;

		// Properties
		public WORMapperFilteredBindingList<ItemSerial> UncountedItems
		{
			get
			{
				if (_uncountedList == null)
				{
					// The view wraps ItemSerialList and keeps only the rows for which
					// UncountedFilter returns true. It does not refresh on its own, so
					// ApplyFilters must run after the detail list changes.
					_uncountedList = new WORMapperFilteredBindingList<ItemSerial>(ItemSerialList, UncountedFilter);
					_uncountedList.ApplyFilter(string.Empty, null);
				}

				return GetProperty(UncountedItemsProperty, _uncountedList);
			}
		}

		private bool UncountedFilter(object item, object filter)
		{
			// Every row in the pool must be an ItemSerial or this cast throws.
			return !InCountedList(((ItemSerial)item).SerialID);
		}

		public WORMapperFilteredBindingList<ItemSerial> CountedItems
		{
			get
			{
				if (_countedList == null)
				{
					_countedList = new WORMapperFilteredBindingList<ItemSerial>(ItemSerialList, CountedFilter);
					_countedList.ApplyFilter(string.Empty, null);
					// Only counted serials whose own CribBin is this bin add to the total. For
					// example, 5 counted serials of which 2 belong to another bin give
					// TotalCounted = 3.
					TotalCounted = _countedList.Count(q => q.CribBin == CribBin);
				}

				return GetProperty(CountedItemsProperty, _countedList);
			}
		}

		private bool CountedFilter(object item, object filter)
		{
			return InCountedList(((ItemSerial)item).SerialID);
		}

		/// <summary>
		/// Determines whether [is in counted list] [the specified serial id].
		/// </summary>
		/// <param name="serialId">The serial id.</param>
		/// <returns>
		///   <c>true</c> if [is in counted list] [the specified serial id]; otherwise, <c>false</c>.
		/// </returns>
		public bool InCountedList(string serialId)
		{
			// Ordinal, case-sensitive match with a linear scan of the detail list, so each filter
			// pass costs serials times details.
			return CycleCountDetailList.FirstOrDefault(x => string.Equals(x.SerialID, serialId)) != null;
		}

		private void ApplyFilters()
		{
			// Going through the getters builds either view first if it does not exist yet. The
			// total is then taken from the refreshed counted view.
			CountedItems.ApplyFilter(string.Empty, null);
			UncountedItems.ApplyFilter(string.Empty, null);
			TotalCounted = CountedItems.Count(q => q.CribBin == CribBin);
		}

		/// <summary>
		/// Gets or sets the reference date.
		/// </summary>
		/// <value>The reference date.</value>
		public DateTime ReferenceDate
		{
			get { return GetProperty(ReferenceDateProperty); }
			set { SetProperty(ReferenceDateProperty, value); }
		}

		public string Item => _station.Item;

		public string CribBin => _station.CribBin;

		public string Description => _station.Description1;

		public bool AutoCreatedRecord
		{
			get { return GetProperty(AutoCreatedRecordProperty); }
		}

		public int TotalCounted
		{
			get { return GetProperty(TotalCountedProperty); }
			protected set { SetProperty(TotalCountedProperty, value); }
		}

		protected SerialItemCountObject()
		{
			DisableIEditableObject = true;
		}

		private SerialItemCountObject(STATION s)
			: this()
		{
			_station = s;

			// ReferenceDate starts at the statistics begin date and is later handed to
			// CheckSerializedBinCount in Update. A null station throws here.
			var sce = _station.GetCycleCountStatisticsObject(true);
			ReferenceDate = sce.BeginDate;

			// Might be an auto-created item
			var autoCreatedRecord = CycleCountDetail.InitForSerialItemCount(_station);
			// LoadProperty skips rules and change tracking, and MarkOld then clears the dirty
			// state that setting ReferenceDate left. A new count therefore starts as an existing,
			// unchanged object.
			LoadProperty(AutoCreatedRecordProperty, autoCreatedRecord);
			MarkOld();
		}

		public static SerialItemCountObject Create(string cribBin)
		{
			var s = STATION.Get(cribBin);

			return Create(s);
		}

		public static SerialItemCountObject Create(STATION s)
		{
			return new SerialItemCountObject(s);
		}

		public WORMapperBusinessListBase<CycleCountDetail> CycleCountDetailList
		{
			get
			{
				// Loaded once per instance, only for details whose CRIBBIN is this bin.
				if (!FieldManager.FieldExists(CycleCountDetailListProperty))
				{
					LoadProperty(CycleCountDetailListProperty, CycleCountDetail.GetList("CRIBBIN={0}", string.Empty, CribBin));
				}

				return GetProperty(CycleCountDetailListProperty);
			}
		}

		public WORMapperBusinessListBase<ItemSerial> ItemSerialList
		{
			get
			{
				if (!FieldManager.FieldExists(ItemSerialListProperty))
				{
					// The OR part keeps serials that were counted here but now sit in another bin,
					// so they still show up in the counted view.
					LoadProperty(
						ItemSerialListProperty,
						ItemSerial.GetList("(" + ItemSerial.BinQuantityStatusFilter + " AND CRIBBIN={0}) OR EXISTS (SELECT * FROM CYCLECOUNTDETAIL WHERE CYCLECOUNTDETAIL.SERIALID=ITEMSERIAL.SERIALID AND CYCLECOUNTDETAIL.CRIBBIN={0})", string.Empty, CribBin)
						);
				}

				return GetProperty(ItemSerialListProperty);
			}
		}

		public ItemSerial AddByAltScanCode(string altScanCode)
		{
			// The in-memory pool is searched first, ignoring case, before going to the database. A
			// row found there is appended to the pool so the filters can see it. The method
			// returns null, and nothing is counted, when no row matches.
			var serial = ItemSerialList.FirstOrDefault(x => string.Equals(altScanCode, x.AltScanCode, StringComparison.OrdinalIgnoreCase));
			if (serial == null)
			{
				serial = ItemSerial.GetFirst("ALTSCANCODE={0}", string.Empty, altScanCode);
				if(serial != null)
					ItemSerialList.Add(serial);
			}
			if(serial != null)
				AddSerialId(serial);
			return serial;
		}

		public ItemSerial AddSerialId(string serialId)
		{
			var serial = ItemSerialList.FirstOrDefault(x => string.Equals(serialId, x.SerialID, StringComparison.OrdinalIgnoreCase));
			if (serial == null)
			{
				serial = ItemSerial.Get(serialId);
				if (serial != null)
					ItemSerialList.Add(serial);
			}
			if (serial != null)
				AddSerialId(serial);

			return serial;
		}

		/// <summary>
		/// Scanning the same serial twice adds only one detail row.
		/// </summary>
		public void AddSerialId(ItemSerial serial)
		{
			if (!InCountedList(serial.SerialID))
			{
				var nowT = DateTimeHelper.CurrentTime;
				var cycleCountDetail = CycleCountDetailList.AddNew();
				cycleCountDetail.SerialID = serial.SerialID;
				// The detail row takes this bin, not the serial's own bin. Update compares the two
				// to spot misplaced serials.
				cycleCountDetail.CribBin = CribBin;
				cycleCountDetail.DateCounted = nowT;
				ApplyFilters();
			}
		}

		public void RemoveSerialId(ItemSerial serial)
		{
			if (InCountedList(serial.SerialID))
			{
				var cycleCountDetail = CycleCountDetailList
					.FirstOrDefault(d => d.SerialID.Equals(serial.SerialID, StringComparison.CurrentCultureIgnoreCase));
				// A matching row is dropped from the list. If none matches, rows for the serial's
				// own bin and ID are deleted directly, with single quotes doubled in the filter
				// text.
				if (cycleCountDetail != null)
					CycleCountDetailList.Remove(cycleCountDetail);
				else 
					CycleCountDetail.DeleteAllDirect($"CRIBBIN='{serial.CribBin?.Replace("'", "''")}' AND SERIALID='{serial.SerialID?.Replace("'", "''")}'");
				ApplyFilters();
			}
		}

		public void RemoveAllSerialIds()
		{
			// After ApplyFilters every serial shows as uncounted and TotalCounted is 0.
			CycleCountDetailList.Clear();
			ApplyFilters();
		}

		public void RemoveFromCycleCounting()
		{
			// Deletes and saves the bin's inventory record on its own, apart from any Update
			// transaction.
			var stat = ItemInventory.Get(CribBin);
			if (stat != null)
			{
				stat.Delete();
				stat.Save();
			}
		}

		public override void Update(TransactionContext transaction)
		{
			// If this is new ItemInventory then create the record otherwise we are going to have problems later
			if ((transaction.GetScalar<int?>("SELECT COUNT(*) FROM ITEMINVENTORY WHERE CRIBBIN = {0}", _station.CribBin) ?? 0) == 0)
				ItemInventory.Create(_station).Update(transaction);

			// Clear existing DateLastCount for stuff in the uncounted lists
			foreach (var rec in UncountedItems)
				rec.DateLastCount = null;
			// Go through the counted list - check the existing records to see if the counted items have been recounted and update the existing records if they have
			foreach (var counted in CountedItems)
			{
				// An unsaved detail row in memory is checked first, then a saved one keyed by the
				// serial's own bin.
				var x = CycleCountDetailList.FirstOrDefault(d => d.SerialID.Equals(counted.SerialID, StringComparison.CurrentCultureIgnoreCase)) ??
				        CycleCountDetail.GetFirst("CribBin={0} AND SerialId={1}", "", counted.CribBin, counted.SerialID);
				// A counted serial whose CribBin differs from this bin, or that has no detail row,
				// is flagged as misplaced instead of getting a date.
				if (x != null && string.Equals(counted.CribBin, CribBin))
				{
					if (counted.DateLastCount.HasValue)
					{
						// The later date wins. A last count on day 5 against a detail on day 3
						// keeps day 5. A null DateCounted throws at this point.
						if (x.DateCounted.Value > counted.DateLastCount.Value)
							counted.DateLastCount = x.DateCounted;
					}
					else
					{
						counted.DateLastCount = x.DateCounted;
					}
				}
				else
				{
					// Else add tracking - otherwise it's a swap between bins
					InventoryManager.MarkSerialIdMisplaced(counted, EMPLOYEE.GetCurrentUserId(), _station, transaction);
				}
			}

			// Serial rows and detail rows are saved before the bin count check so that it reads
			// this session's data within the same transaction.
			ItemSerialList.Update(transaction);
			CycleCountDetailList.Update(transaction);

			InventoryManager.CheckSerializedBinCount(_station, ReferenceDate, InventoryManager.RecordSerialIDCountFlag.CountOnly, transaction);
			if (MarkVerified)
			{
				var stat = ItemInventory.Get(CribBin);
				if (stat != null)
				{
					// Null counts are read as 0. The count logged is the whole pool size,
					// uncounted serials included.
					if ((stat.ExpectedCount ?? 0) == (stat.BinCount ?? 0))
					{
						var verificationLog = BinCountValidator.Create(CribBin, ItemSerialList.Count);
						verificationLog.Update(transaction);
					}
				}
			}


		}

		public bool MarkVerified
		{
			get { return GetProperty(MarkVerifiedProperty); }
			set { SetProperty(MarkVerifiedProperty, value); }
		}

		// Just updates cycle count detail list
		[Serializable]
		private class PersistCycleCountDetailListCommand : TransactionalCommand<PersistCycleCountDetailListCommand, SerialItemCountObject>
		{
			protected override void Execute(TransactionContext context)
			{
				// Saves only the detail rows, leaving serial dates and inventory untouched.
				_arg.CycleCountDetailList.Update(context);
			}
		}

		public SerialItemCountObject PersistCycleCountDetailList()
		{
			return TransactionalCommand<PersistCycleCountDetailListCommand, SerialItemCountObject>.Execute(this);
		}

		[Serializable]
		private class SaveCountSessionCommand : TransactionalCommand<SaveCountSessionCommand, SerialItemCountObject>
		{
			protected override void Execute(TransactionContext context)
			{
				// Same save order as Update, but without the date stamping, misplacement marking
				// or bin count check.
				_arg.ItemSerialList.Update(context);
				_arg.CycleCountDetailList.Update(context);
			}
		}

		[Serializable]
		private class PersistSerialIDlListCommand : TransactionalCommand<PersistSerialIDlListCommand, SerialItemCountObject>
		{
			protected override void Execute(TransactionContext context)
			{
				_arg.ItemSerialList.Update(context);
			}
		}

		public SerialItemCountObject PersistSerialIDList()
		{
			return TransactionalCommand<PersistSerialIDlListCommand, SerialItemCountObject>.Execute(this);
		}

		public SerialItemCountObject SaveCountSession()
		{
			return TransactionalCommand<SaveCountSessionCommand, SerialItemCountObject>.Execute(this);
		}

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			// Checked whenever ReferenceDate is set.
			ValidationRules.AddRule<SerialItemCountObject>(WarnReferenceDate, ReferenceDateProperty);
		}

		protected static bool WarnReferenceDate(SerialItemCountObject target, RuleArgs e)
		{
			bool bRet = true;

			// A future reference date gives only a warning severity, which in CSLA does not make
			// the object invalid.
			if (target.ReferenceDate > DateTimeHelper.Now)
			{
				e.Description = Data.Properties.Resource.IDS_MSG_STARTDATESHOULDBEEARLIERTHANCURRENTDATE;
				e.Severity = RuleSeverity.Warning;
				bRet = false;
			}

			return bRet;
		}


		private static readonly PropertyInfo<WORMapperFilteredBindingList<ItemSerial>> UncountedItemsProperty = RegisterProperty(new PropertyInfo<WORMapperFilteredBindingList<ItemSerial>>("UncountedItems"));

		private static readonly PropertyInfo<WORMapperFilteredBindingList<ItemSerial>> CountedItemsProperty = RegisterProperty(new PropertyInfo<WORMapperFilteredBindingList<ItemSerial>>("CountedItems"));

		private static readonly PropertyInfo<DateTime> ReferenceDateProperty = RegisterProperty(new PropertyInfo<DateTime>("ReferenceDate"));

		private static readonly PropertyInfo<bool> AutoCreatedRecordProperty = RegisterProperty(new PropertyInfo<bool>("AutoCreatedRecord"));

		private static readonly PropertyInfo<int> TotalCountedProperty = RegisterProperty(new PropertyInfo<int>("TotalCounted"));

		private static readonly PropertyInfo<WORMapperBusinessListBase<CycleCountDetail>> CycleCountDetailListProperty = RegisterProperty(new PropertyInfo<WORMapperBusinessListBase<CycleCountDetail>>("CycleCountDetailList"));

		private static readonly PropertyInfo<WORMapperBusinessListBase<ItemSerial>> ItemSerialListProperty = RegisterProperty(new PropertyInfo<WORMapperBusinessListBase<ItemSerial>>("ItemSerialList"));
		/// <summary>
		/// Read in Update to decide whether to write a verification log.
		/// </summary>
		private static readonly PropertyInfo<bool> MarkVerifiedProperty = RegisterProperty(new PropertyInfo<bool>("MarkVerified"));

	}
}
