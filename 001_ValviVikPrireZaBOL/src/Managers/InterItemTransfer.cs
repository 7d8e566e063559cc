/*
 * Moves a quantity of an item from one crib bin to another. CribBinFrom, CribBinTo and Quantity
 * are set on the object, and the validation rules check them. TransferNow runs a transactional
 * command that calls the internal TransferNow(context). That overload builds a TransferRequest
 * from the source bin's station and hands it to a TransferManager. It then copies the request's
 * error message and completion flag back onto this object. Update separately writes an InterItem
 * Transfers record describing the change in the caller's transaction.
 */
using Csla;
using Csla.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using Csla.WORMapper;
using DateTimeHelper = Csla.WORMapper.Util.DateTimeHelper;


namespace ValviVik.PrireZa.BOL.Managers
{
	[Serializable()]
	public class InterItemTransfer : TransactionableObject<InterItemTransfer>
	{
		private InterItemTransfer()
		{
			DisableIEditableObject = true;
			/* require use of factory methods */
		}

		#region Factory Methods

		protected override void DataPortal_Create()
		{
			base.DataPortal_Create();
			// A new transfer starts at 1, the lowest value the IntegerMinValue rule on Quantity
			// accepts.
			Quantity = 1;
		}

		#endregion

		#region Business Methods

		private static PropertyInfo<string> CribBinFromProperty = RegisterProperty<string>(p => p.CribBinFrom);

		public string CribBinFrom
		{
			get { return GetProperty<string>(CribBinFromProperty); }
			set { SetProperty(CribBinFromProperty, value); }
		}

		private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(p => p.Quantity);

		public int Quantity
		{
			get { return GetProperty<int>(QuantityProperty); }
			set { SetProperty(QuantityProperty, value); }
		}

		private static PropertyInfo<string> CribBinToProperty = RegisterProperty<string>(p => p.CribBinTo);

		public string CribBinTo
		{
			get { return GetProperty<string>(CribBinToProperty); }
			set { SetProperty(CribBinToProperty, value); }
		}

		private static PropertyInfo<int> TransferNoProperty = RegisterProperty<int>(p => p.TransferNo);

		public int TransferNo
		{
			get { return GetProperty<int>(TransferNoProperty); }
			protected set { SetProperty(TransferNoProperty, value); }
		}

		private static PropertyInfo<bool> TransferCompletedProperty = RegisterProperty<bool>(p => p.TransferCompleted);

		public bool TransferCompleted {
			get { return GetProperty<bool>(TransferCompletedProperty); }
			set { SetProperty(TransferCompletedProperty, value); }
		}

		private static PropertyInfo<string> ErrorMessageProperty = RegisterProperty<string>(p => p.ErrorMessage);

		public string ErrorMessage
		{
			get { return GetProperty<string>(ErrorMessageProperty); }
			set { SetProperty(ErrorMessageProperty, value); }
		}


		/// <summary>
		/// StationObject is resolved with CribBinFrom as its key, so it is the source bin's STATION
		/// and follows any change to CribBinFrom.
		/// </summary>
		private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<STATION, string>)(object)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("StationObject"));
		[Browsable(false)]
		public STATION StationObject
		{
			get
			{
				return GetDependencyProperty<STATION, string>(STATIONObjectProperty, this.CribBinFrom);
			}
		}

		public string Description1
		{
			get
			{ 
				// If the source bin does not resolve to a station, an empty string is returned
				// instead of throwing.
				if (this.StationObject != null)
				{
					return this.StationObject.Description1;
				}
				return string.Empty;
			}
		}

		#endregion

		#region Data Access

		public IList<STATION> GetValidDestinationBinList()
		{
			// Offers only stations that hold an item and are not serialized; SERIALIZED is
			// accepted when null or 0.
			return (IList<STATION>)ObjectListFactory.GetLookupList(
				  typeof(STATION)
				, "ITEMNUMBER IS NOT NULL AND (SERIALIZED IS NULL OR SERIALIZED = 0)"
				, "CRIBBIN"
				);

		}


		/// <summary>
		/// Creates a transfer record to track the interitem transfer.
		/// </summary>
		/// <param name="transaction"></param>
		public override void Update(TransactionContext transaction)
		{
			var t = Transfers.Create();

			t.DateOrdered = DateTimeHelper.Now;
			t.ItemNumber = StationObject.Item; // when we do a ITEM CHANGES TO, this has to refect the prev value in the bin.
			t.Quantity = Quantity;
			t.CribBinFrom = this.CribBinFrom;
			t.CribBinTo = this.CribBinTo;

			// No PO reference here!
			string BinTo = WORMapperBusinessBase<STATION>.GetField<string>("ITEM", this.CribBinTo);
			t.Why = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ITEMCHANGESTOS, StationObject.Item, BinTo);
			// Formats the order time in 12-hour form; 2:05 PM gives "02:05PM".
			t.TimeOrdered = t.DateOrdered.Value.ToString("hh:mmtt");
			t.TransferType = (int)Transfers.TransferTypes.InterItem;
			t.OrderingEmployee = EMPLOYEE.GetCurrentUserId();

			t.Update(transaction);
		}

		/// <summary>
		/// Initiate the TransferNow command and returns a Boolean
		/// flag indicating that the transfer has been successful or not
		/// depending on the source bin quantity. If it returns false, the
		/// command reference will contain an error message indicating the cause
		/// of the failure.
		/// </summary>
		/// <returns>True if transfer is successful</returns>
		public bool TransferNow()
		{
			// ErrorMessage and TransferCompleted are read from the object Execute returns, not
			// from this. Only a non-empty error message is copied back, and this method does not
			// set TransferCompleted on this.
			var cmd = TransactionalCommand<TransferNowCommand, InterItemTransfer>.Execute(this);

			if (!string.IsNullOrEmpty(cmd.ErrorMessage))
			{
				this.ErrorMessage = cmd.ErrorMessage;
			}

			return cmd.TransferCompleted;
		}

		[Serializable]
		private class TransferNowCommand : TransactionalCommand<TransferNowCommand, InterItemTransfer>
		{
			protected override void Execute(TransactionContext context)
			{
				// Beware of the reference argument semantics here.
				_arg.TransferNow(context);
			}
		}

		/// <summary>
		/// Returns True if the transfer was successful.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		internal bool TransferNow(TransactionContext context)
		{
			var tx = TransferRequest.Create();

			// The request's TsfQuantity and Quantity are both set to the requested amount.
			tx.TsfQuantity = tx.Quantity = this.Quantity;
			tx.CribBinFrom = this.CribBinFrom;
			tx.CribBinTo = this.CribBinTo;
			tx.ItemNumber = this.StationObject.Item;
			// A null ItemType falls back to 0 before the cast.
			tx.ItemType = (ItemTypes)(this.StationObject.ItemType ?? 0);
			// Serialized is true only when the station's value is exactly 1; null or 2 both give
			// false.
			tx.Serialized = ((this.StationObject.Serialized ?? 0) == 1);

			tx.TransferType = Transfers.TransferTypes.InterItem;


			var manager = TransferManager.Create();
			manager.AddTransfer(tx);
			
			// The manager performs its update inside the command's transaction context, and the
			// outcome is then read back from tx.
			manager.Update(context);

			ErrorMessage = tx.ErrorMessage;
			// Completion is taken from the request's Complete flag, not from the absence of an
			// error message.
			TransferCompleted = tx.IsFlagSet(TransferFlags.Complete);
			return TransferCompleted;

// This needs to be transactional.
// TransferManager does a transactional update.

		}

		#endregion

		#region Business Rules

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			ValidationRules.AddRule(CommonRules.StringRequired, CribBinFromProperty);
			// Both bins must be non-empty and exist as STATION keys.
			ValidationRules.AddRule(STATION.KeyValueExists, CribBinFromProperty);

			ValidationRules.AddRule(CommonRules.StringRequired, CribBinToProperty);
			ValidationRules.AddRule(STATION.KeyValueExists, CribBinToProperty);
			ValidationRules.AddRule<InterItemTransfer, CommonRules.IntegerMinValueRuleArgs>(
			CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(QuantityProperty, 1));
			// Registered at priority 2, after the priority-0 minimum-quantity rule on the same
			// property.
			ValidationRules.AddRule<InterItemTransfer>(BinQuantityCheck, QuantityProperty, 2);
		}

		/// <summary>
		/// Flags the transfer as a warning, not an error, when the source bin holds less than
		/// requested. For example, BinQuantity 3 with Quantity 5 fails. If the source station
		/// cannot be found, the check passes, since bin existence is left to KeyValueExists.
		/// </summary>
		protected static bool BinQuantityCheck(InterItemTransfer target, RuleArgs e)
		{
			bool valid = true;

			if (target.StationObject != null)
			{
				if (target.StationObject.BinQuantity < target.Quantity)
				{
					e.Description = ValviVik.PrireZa.BOL.Properties.Resources.IDS_ERRORINSUFFICIENTQUANTITYAVAILABLE;
					e.Severity = RuleSeverity.Warning;
					valid = false;
				}
			}
			return valid;
		}

		#endregion


	}


}
