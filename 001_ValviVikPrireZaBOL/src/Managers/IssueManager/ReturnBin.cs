using System;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	/// <summary>
	/// One line of a return: a quantity of a checkout (or new stock of a crib bin) going back
	/// into a bin, with the return code that says in which state it comes back.
	/// </summary>
	[Serializable]
	public class ReturnBin : BusinessBase<ReturnBin>, ICslaValidation
	{
		// The return manager re-checks each line's rules through this interface.
		ValidationRules ICslaValidation.ValidationRules
		{
			get { return ValidationRules; }
		}

		BrokenRulesCollection ICslaValidation.BrokenRulesCollection
		{
			get { return BrokenRulesCollection; }
		}

		#region Construction
		/// <summary>
		/// Returns qty of the checkout co with the given action, into the checkout's bin.
		/// </summary>
		public ReturnBin(CHECKOUT co, int qty, ReturnCodes action)
		{
			MarkAsChild();
			_checkoutId = co.Id;
			_checkout = co;
			_checkOutEmployeeID = co.Employee;
			_itemNumber = co.Item;
			_serialID = co.SerialID;
			_lotNo = co.LotNo.GetValueOrDefault(0);
			_cribBin = co.CribBin;
			_isFODControl = co.CheckoutFODControl.GetValueOrDefault(0) != 0;
			_quantity = qty;
			_action = action;
		}

		/// <summary>
		/// Returns qty of new stock into the crib bin co.
		/// </summary>
		public ReturnBin(STATION co, int qty)
		{
			MarkAsChild();
			_station = co;
			_itemNumber = co.Item;
			_cribBin = co.CribBin;
			_quantity = qty;
			_action = ReturnCodes.ReturnNew;
		}
		#endregion

		#region Properties
		private int _checkoutId;
		/// <summary>
		/// The id of the checkout row being returned; 0 for new stock.
		/// </summary>
		public int CheckoutRecordId
		{
			get { return _checkoutId; }
		}

		private string _checkOutEmployeeID;
		public string CheckOutEmployeeID
		{
			get { return _checkOutEmployeeID; }
		}

		private string _itemNumber;
		public string ItemNumber
		{
			get { return _itemNumber; }
		}

		private string _serialID;
		public string SerialID
		{
			get { return _serialID; }
		}

		private int _lotNo;
		public int LotNo
		{
			get { return _lotNo; }
		}

		private string _cribBin;
		/// <summary>
		/// The bin the item goes back into.
		/// </summary>
		public string CribBin
		{
			get { return _cribBin; }
			set
			{
				if (!string.Equals(_cribBin, value))
				{
					_cribBin = value;
					_station = null;
					PropertyHasChanged("CribBin");
				}
			}
		}

		private int _quantity;
		public int Quantity
		{
			get { return _quantity; }
			set
			{
				if (_quantity != value)
				{
					_quantity = value;
					PropertyHasChanged("Quantity");
				}
			}
		}

		private ReturnCodes _action;
		public ReturnCodes Action
		{
			get { return _action; }
			set
			{
				if (_action != value)
				{
					_action = value;
					PropertyHasChanged("Action");
				}
			}
		}

		private ReturnBinFlags _flags;
		public ReturnBinFlags Flags
		{
			get { return _flags; }
			set { _flags = value; }
		}

		public bool IsCommitted
		{
			get { return (_flags & ReturnBinFlags.Committed) == ReturnBinFlags.Committed; }
		}

		private bool _isScanned;
		/// <summary>
		/// True when the checkout was picked by scanning its badge or serial.
		/// </summary>
		public bool IsScanned
		{
			get { return _isScanned; }
			set { _isScanned = value; }
		}

		private bool _isFODControl;
		/// <summary>
		/// True when the checkout was made under FOD control.
		/// </summary>
		public bool IsFODControl
		{
			get { return _isFODControl; }
		}

		private int _transNumber;
		/// <summary>
		/// The number of the TRANS row written by the save.
		/// </summary>
		public int TransNumber
		{
			get { return _transNumber; }
		}

		[NotUndoable]
		private STATION _station;
		public STATION StationObject
		{
			get
			{
				if (_station == null && !string.IsNullOrEmpty(_cribBin))
					_station = STATION.Get(_cribBin);
				return _station;
			}
		}

		[NotUndoable]
		private CHECKOUT _checkout;
		public CHECKOUT CheckoutObject
		{
			get
			{
				if (_checkout == null && _checkoutId != 0)
					_checkout = CHECKOUT.Get(_checkoutId);
				return _checkout;
			}
		}

		/// <summary>
		/// The employee returning the items, from the owning return manager.
		/// </summary>
		public ReturnManager Manager
		{
			get { return Csla.WORMapper.Internals.CslaHelper.GetAncestor(this, typeof(ReturnManager)) as ReturnManager; }
		}
		#endregion

		#region Rules
		protected override void AddBusinessRules()
		{
			ValidationRules.AddRule<ReturnBin>(QuantityInRange, "Quantity");
			ValidationRules.AddRule<ReturnBin>(BinRequired, "CribBin");
			ValidationRules.AddRule<ReturnBin>(FODEmployeeMustMatch, "NOTFIELD:CHECKFODMATCH");
		}

		/// <summary>
		/// At least one and no more than what is checked out.
		/// </summary>
		private static bool QuantityInRange(ReturnBin target, RuleArgs e)
		{
			if (target.Quantity <= 0)
			{
				e.Description = "The return quantity must be greater than zero";
				return false;
			}
			if (target._checkoutId != 0 && target.CheckoutObject != null &&
				target.Quantity > target.CheckoutObject.Quantity.GetValueOrDefault(0))
			{
				e.Description = string.Format("Only {0} of {1} are checked out", target.CheckoutObject.Quantity.GetValueOrDefault(0), target.ItemNumber);
				return false;
			}
			return true;
		}

		private static bool BinRequired(ReturnBin target, RuleArgs e)
		{
			if (target.StationObject == null)
			{
				e.Description = string.Format("The bin {0} does not exist", target.CribBin);
				return false;
			}
			return true;
		}

		private static bool FODEmployeeMustMatch(ReturnBin target, RuleArgs e)
		{
			if (target.IsFODEmployeeMisMatch())
			{
				e.Description = string.Format("{0} was checked out to {1}", target.ItemNumber, target.CheckOutEmployeeID);
				return false;
			}
			return true;
		}

		/// <summary>
		/// True when an FOD-controlled checkout is returned by another employee than the one it
		/// was checked out to.
		/// </summary>
		public bool IsFODEmployeeMisMatch()
		{
			ReturnManager mgr = Manager;
			return IsFODControl && mgr != null && !string.IsNullOrEmpty(mgr.EmployeeID) &&
				!string.Equals(mgr.EmployeeID, CheckOutEmployeeID, StringComparison.OrdinalIgnoreCase);
		}
		#endregion

		#region Save
		/// <summary>
		/// Reloads the bin and the checkout so that the save works on current values.
		/// </summary>
		public void PrepareTransaction()
		{
			_station = null;
			_checkout = null;
		}

		/// <summary>
		/// The TRANS code of the return.
		/// </summary>
		private string GetTransactionCode()
		{
			switch (Action)
			{
				case ReturnCodes.Scrap:
				case ReturnCodes.Lost:
					return "SCRPR";
				case ReturnCodes.ReturnNew:
					return "RETNW";
				default:
					return "RETN";
			}
		}

		/// <summary>
		/// The serial status the return leaves the serial in.
		/// </summary>
		private GaugeStatuses GetSerialStatus(ItemSerial sid)
		{
			switch (Action)
			{
				case ReturnCodes.Scrap:
					return GaugeStatuses.Scrap;
				case ReturnCodes.Lost:
					return GaugeStatuses.MIA;
				case ReturnCodes.ReturnRework:
					return GaugeStatuses.REWORK;
				case ReturnCodes.ReturnUnusable:
					return GaugeStatuses.ReturnedUse;
				case ReturnCodes.ReturnInRepair:
					return GaugeStatuses.Repair;
				case ReturnCodes.ReturnToCalibration:
					return GaugeStatuses.Calibration;
				default:
					GaugeStatuses previous = sid.GetPreviousStatus();
					if (previous == GaugeStatuses.ReturnedUse || previous == GaugeStatuses.Repair || previous == GaugeStatuses.OnHold)
						return previous;
					return GaugeStatuses.InStore;
			}
		}

		/// <summary>
		/// Books the return: the checkout shrinks (or goes), the bin gains the quantity (except
		/// for scrap and lost), the serial's status changes and a TRANS row with negative quantity
		/// and cost records it.
		/// </summary>
		public void Save(ReturnManager mgr, TransactionContext transaction)
		{
			if (IsCommitted)
				return;

			STATION bin = StationObject;
			CHECKOUT co = CheckoutObject;
			if (bin == null)
				throw new InvalidOperationException(string.Format("The bin {0} does not exist", CribBin));

			int qty = Quantity;
			bool toStock = Action != ReturnCodes.Scrap && Action != ReturnCodes.Lost;

			TRANS t = TRANS.Create(bin, GetTransactionCode(), DateTimeHelper.Now);
			decimal price;
			if (co != null && co.Quantity.GetValueOrDefault(0) > 0)
			{
				// The credit is pro-rated from the checkout's cost.
				price = co.Cost.GetValueOrDefault(decimal.Zero) * qty / co.Quantity.Value;
				t.Consignment = co.Consignment;
				t.IssuedTo = co.Employee;
			}
			else
			{
				price = bin.IssuePrice * qty;
				t.IssuedTo = mgr.EmployeeID;
			}
			t.Employee = mgr.EmployeeID;
			t.SerialID = SerialID;
			if (LotNo != 0)
				t.LotNo = LotNo;

			ItemSerial sid = string.IsNullOrEmpty(SerialID) ? null : ItemSerial.Get(SerialID);
			if (sid != null)
			{
				t.RepairCalCycle = sid.RepairCalCycle;
				sid.Status = (int)GetSerialStatus(sid);
				sid.CribBin = toStock ? bin.CribBin : string.Empty;
				sid.StatusDate = t.Transdate;
				sid.SerialIDEmployee = string.Empty;
				sid.Update(transaction);
				sid.RecordStatusHistory(transaction, mgr.EmployeeID, t.Transdate.Value);
			}

			if (co != null)
			{
				if (qty >= co.Quantity.GetValueOrDefault(0))
				{
					co.Delete(transaction);
				}
				else
				{
					int left = co.Quantity.Value - qty;
					if (co.Cost != null)
						co.Cost = co.Cost * left / co.Quantity.Value;
					co.Quantity = left;
					co.Update(transaction);
				}
			}

			// An issue of a returnable item back to its own bin lowers only the bin quantity and
			// leaves the on-hand quantity, so a return to that bin raises only the bin quantity.
			// A return elsewhere moves the on-hand quantity from the checkout's bin to this one;
			// scrap or loss takes it off the checkout's bin.
			bool sameBin = co != null && string.Equals(co.CribBin, bin.CribBin, StringComparison.OrdinalIgnoreCase);
			if (co != null && !sameBin && !string.IsNullOrEmpty(co.CribBin))
			{
				STATION from = STATION.Get(co.CribBin);
				if (from != null)
				{
					from.Quantity = from.Quantity.GetValueOrDefault(0) - qty;
					from.Update(transaction);
				}
			}
			if (toStock)
			{
				if (!sameBin || co == null)
					bin.Quantity = bin.Quantity.GetValueOrDefault(0) + qty;
				bin.BinQuantity = bin.BinQuantity.GetValueOrDefault(0) + qty;
				bin.Update(transaction);
			}
			else if (sameBin)
			{
				bin.Quantity = bin.Quantity.GetValueOrDefault(0) - qty;
				bin.Update(transaction);
			}

			// Returns are written as negative quantity and cost so that they net against the issue.
			t.Quantity = -qty;
			t.Cost = -price;
			t.Binqty = (int?)bin.BinQuantity;
			t.UpdateAndSetBatchId(transaction, mgr);

			_transNumber = t.Transnumber;
			_flags |= ReturnBinFlags.Committed;
		}
		#endregion
	}
}
