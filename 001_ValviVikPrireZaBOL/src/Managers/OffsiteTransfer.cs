using Csla;
using Csla.Validation;
using System;
using System.ComponentModel;
using ValviVik.PrireZa.Data;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;
using SiteTransfers = ValviVik.PrireZa.Data.SiteTransfers;
using Transfers = ValviVik.PrireZa.Data.Transfers;
using CSA = ValviVik.PrireZa.Data.CSA;
using DateTimeHelper = Csla.WORMapper.Util.DateTimeHelper;
using DW = ValviVik.PrireZa.Data.DW.STATION;

namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// This transaction object simulates a transfer without many of the database server
	/// side automation associated with an offsite transfer that is normally created by
	/// the service.  If the transfer is immediate status 0, the offsite service will spring
	/// into action and follow the processing required to offer or sell immediatly.  Otherwise
	/// the site transfer record is put into state 1 and sits there waiting for the service
	/// to get its hands on the the request.
	/// </summary>
	[Serializable()]
	public class OffsiteTransfer : TransactionableObject<OffsiteTransfer>
	{

		/// <summary>
		/// Protected so instances come from Create, which fills the properties from the order and
		/// source.
		/// </summary>
		protected OffsiteTransfer()
		{
			DisableIEditableObject = true;
		}

		/// <summary>
		/// Builds a pull request for a pending order from a remote bin; the requested quantity
		/// starts at the order's full need.
		/// </summary>
		public static OffsiteTransfer Create(PendingOrder order, DW source)
		{
			var transfer = DataPortal.Create<OffsiteTransfer>();
			transfer.LoadProperty(CribBinToProperty, order.CribBin);
			transfer.LoadProperty(QuantityProperty, order.NeedQuantity);
			transfer.LoadProperty(QuantityNeedProperty, order.NeedQuantity);
			transfer.LoadProperty(ItemNumberProperty, order.ItemNumber);
			transfer.LoadProperty(QuantityMinProperty, order.MinOrderQuantity);
			// Setting PendingOrder also sets PendingOrderID, so it must follow the loads it
			// depends on.
			transfer.PendingOrder = order; // after we load property
			// A missing CINo on the item is stored as 0.
			transfer.LoadProperty(CINoProperty, order.ItemObject.CINo??0);
			transfer.LoadProperty(CINumberProperty, order.ItemObject.CINumber);
			
			// This shouldnt be here, but there isn't any other way without loading
			// the source and destination separately.
			transfer.LoadProperty(CribBinFromProperty, source.CribBin);
			// A missing remote bin quantity counts as 0, so any positive request then fails the
			// availability check.
			transfer.LoadProperty(QuantityFromProperty, source.GetFieldValue<int?>("BinQuantity") ?? 0);
			transfer.LoadProperty(SiteNameProperty, source.SiteName);
			transfer.LoadProperty(SiteNoProperty, source.SiteNo);

			var siteProfile = Data.DW.SiteProfile.SiteProfileCache.ReadCache(transfer.SiteNo);
			if (siteProfile != null)
			{
				transfer.LoadProperty(PhoneProperty, siteProfile.SitePhone);
			}

			// force this now because we don't want the user to have to
			// deal with a dozy of an error on every line.
			transfer.ValidationRules.CheckRules();

			return transfer;
		}


		#region Factory Methods

		/// <summary>
		/// Nothing to initialise; Create loads every value after the portal returns.
		/// </summary>
		[RunLocal()]
		protected override void DataPortal_Create()
		{
		}

		#endregion

		#region Business Methods

		private static PropertyInfo<int> CINoProperty = RegisterProperty<int>(p => p.CINo);
		public int CINo
		{
			get { return GetProperty<int>(CINoProperty); }
			set { SetProperty(CINoProperty, value); }
		}


		private static PropertyInfo<string> CribBinFromProperty = RegisterProperty<string>(p => p.CribBinFrom);
		public string CribBinFrom
		{
			get { return GetProperty<string>(CribBinFromProperty); }
			set { SetProperty(CribBinFromProperty, value); }
		}

		private static PropertyInfo<string> CribBinToProperty = RegisterProperty<string>(p => p.CribBinTo);

		public string CribBinTo
		{
			get { return GetProperty<string>(CribBinToProperty); }
			set { SetProperty(CribBinToProperty, value); }
		}

		private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(p => p.ItemNumber);

		public string ItemNumber
		{
			get { return GetProperty<string>(ItemNumberProperty); }
			set { SetProperty(ItemNumberProperty, value); }
		}

		private static PropertyInfo<string> PhoneProperty = RegisterProperty<string>(p => p.Phone);

		public string Phone
		{
			get { return GetProperty<string>(PhoneProperty); }
			set { SetProperty(PhoneProperty, value); }
		}

		private static PropertyInfo<string> Description1Property = RegisterProperty<string>(p => p.Description1);

		public string Description1
		{
			get { return GetProperty<string>(Description1Property); }
			set { SetProperty(Description1Property, value); }
		}

		private static PropertyInfo<string> Description2Property = RegisterProperty<string>(p => p.Description2);

		public string Description2
		{
			get { return GetProperty<string>(Description2Property); }
			set { SetProperty(Description2Property, value); }
		}

		private static PropertyInfo<string> SiteNameProperty = RegisterProperty<string>(p => p.SiteName);
		/// <summary>
		/// The name of the remote site sending or receiving.
		/// </summary>
		public string SiteName
		{
			get { return GetProperty<string>(SiteNameProperty); }
			set { SetProperty(SiteNameProperty, value); }
		}

		private static PropertyInfo<int> SiteNoProperty = RegisterProperty<int>(p => p.SiteNo);
		/// <summary>
		/// The remote site number for the remote site that is sending or receiving the offsite transfer
		/// </summary>
		public int SiteNo
		{
			get { return GetProperty<int>(SiteNoProperty); }
			set { SetProperty(SiteNoProperty, value); }
		}

		private static PropertyInfo<string> CINumberProperty = RegisterProperty<string>(p => p.CINumber);

		public string CINumber
		{
			get { return GetProperty<string>(CINumberProperty); }
			set { SetProperty(CINumberProperty, value); }
		}

		private static PropertyInfo<int?> QuantityProperty = RegisterProperty<int?>(p => p.Quantity);

		public int? Quantity
		{
			get { return GetProperty<int?>(QuantityProperty); }
			set { SetProperty(QuantityProperty, value); }
		}

		private static PropertyInfo<int> QuantityFromProperty = RegisterProperty<int>(p => p.QuantityFrom);
		public int QuantityFrom
		{
			get { return GetProperty<int>(QuantityFromProperty); }
			set { SetProperty(QuantityFromProperty, value); }
		}

		

		private static PropertyInfo<int?> QuantityMinProperty = RegisterProperty<int?>(p => p.QuantityMin);
		public int? QuantityMin
		{
			get { return GetProperty<int?>(QuantityMinProperty); }
			set { SetProperty(QuantityMinProperty, value); }
		}

		private static PropertyInfo<int?> QuantityNeedProperty = RegisterProperty<int?>(p => p.QuantityNeed);
		public int? QuantityNeed
		{
			get { return GetProperty<int?>(QuantityNeedProperty); }
			set { SetProperty(QuantityNeedProperty, value); }
		}

		private static PropertyInfo<int> PendingOrderIDProperty = RegisterProperty<int>(p => p.PendingOrderID);

		public int PendingOrderID
		{
			get { return GetProperty<int>(PendingOrderIDProperty); }
			set { SetProperty(PendingOrderIDProperty, value); }
		}

		private static DependencyPropertyInfo<PendingOrder, int> PendingOrderObjectProperty = (DependencyPropertyInfo<PendingOrder, int>)(object)RegisterProperty<PendingOrder>(new DependencyPropertyInfo<PendingOrder, int>("PendingOrder"));
		
		[Browsable(false)]
		public PendingOrder PendingOrder
		{
			get { return GetDependencyProperty<PendingOrder, int>(PendingOrderObjectProperty, this.PendingOrderID); }
			set
			{
				SetDependencyProperty<PendingOrder, int>(PendingOrderObjectProperty, value, PendingOrderIDProperty);
			}
		}

		#endregion


		#region Data Access

		/// <summary>
		/// Creates a transfer record to track the offsite, and a site transfer record to track the request at the remote crib level.
		/// </summary>
		/// <param name="transaction"></param>
		public override void Update(TransactionContext transaction)
		{
			// Enlists a "WH" connection in the caller's transaction; the site transfer record is
			// written through it.
			TransactionContext context = TransactionContext.Enlist("WH", transaction);

			var transfer = Transfers.Create();
			var siteTransfer = SiteTransfers.Create();
			var orderStation = STATION.Get(this.CribBinTo);

			transfer.CINo = siteTransfer.CINo = this.CINo;

			
			transfer.DateOrdered = siteTransfer.DateCreated = DateTimeHelper.CurrentTime;
			transfer.CribBinFrom = siteTransfer.FromCribBin = this.CribBinFrom;
			transfer.CribBinTo = siteTransfer.ToCribBin = this.CribBinTo;

			// The ask quanity is the value we are asking for.  It's the 
			// value the sending system keeps track of.
			transfer.Quantity = siteTransfer.QtyRequested
									= this.Quantity;

			// The min quantity is simply the minimum acceptable quantity that 
			// they will accept for the transfer.
			siteTransfer.QtyMinAccepted = this.QuantityMin;

			siteTransfer.FromCrib = (int)(Data.STATION.CribOf(this.CribBinFrom));
			siteTransfer.ToCrib = (int)(Data.STATION.CribOf(this.CribBinTo));
			siteTransfer.FromSiteNo = this.SiteNo;
			// The current site both originates and receives this pull request.
			siteTransfer.OriginatingSiteNo = siteTransfer.ToSiteNo = SiteProfile.GetCurrentSiteNo();

			// Crib and site numbers are narrowed to short for the local transfer record, so values
			// beyond the short range would not survive.
			transfer.CribFrom = (short)siteTransfer.FromCrib.Value;
			transfer.CribTo	= (short)	siteTransfer.ToCrib.Value;
			transfer.FromSiteNo = (short)(siteTransfer.FromSiteNo.Value);
			transfer.ToSiteNo = (short)(siteTransfer.ToSiteNo.Value);


			// Both sides start Pending, waiting for the remote site to act.
			siteTransfer.ToSiteTransferStatus = (byte)TransferStatuses.Pending;

			siteTransfer.FromSiteTransferStatus = (byte)TransferStatuses.Pending;
			siteTransfer.RecordType = (byte)CSA.TransferTypes.OffsitePullRequest;
			transfer.ItemNumber = this.ItemNumber;
			siteTransfer.RequestorID = EMPLOYEE.GetCurrentUserId();
			// Saved first so its SiteTransferNo exists to link the local transfer to it.
			siteTransfer.Update(context);

			// link the transfer at here to the remote site transfer at the other site.
			transfer.SiteTransferNo = siteTransfer.SiteTransferNo;
			transfer.SyncGeneration = 0;
			transfer.TransferStatus = (byte) TransferStatuses.Pending;
			transfer.TransferType = (int)Transfers.TransferTypes.OffsiteTransfer;
			transfer.Why = Properties.Resources.IDS_OFFSITESURPLUS;
			transfer.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
			if (orderStation != null )
			{
				transfer.SaveForceOrder = orderStation.ForceOrder;
			}
			transfer.PendingOrderID = this.PendingOrderID;



			// Local records use the caller's transaction, not the "WH" context.
			transfer.Update(transaction);

			// Marks the pending order so it is recorded as handled by this offsite request.
			this.PendingOrder.PendingOrderType = (byte)Data.PendingOrder.PendingOrderTypes.VisibleExit;

			this.PendingOrder.Update(transaction);  // Needs transaction to make sure it updates in the database before we tell the system to update
			
			if (orderStation != null)
			{
				// Clearing ForceOrder and recomputing need runs after the pending order is saved
				// so the recomputation sees it.
				orderStation.ForceOrder = null;
				orderStation.ComputeOrderNeed();
				orderStation.Update(transaction); // This doesn't need to update on the background thread because it has already been read.
			}
		}


		#endregion


		#region Business Rules

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			// Quantity must be present and at least 1.
			ValidationRules.AddRule(CustomRules.NullableMinValue<int>, new Csla.Validation.CommonRules.MinValueRuleArgs<int>(QuantityProperty, 1));
			ValidationRules.AddRule<OffsiteTransfer>(EnforceMinimumQuantity, QuantityProperty);
			ValidationRules.AddRule<OffsiteTransfer>(CheckAvailableQuantity, QuantityProperty);
		}

		// Insure the minimum quantity asked for is within the bounds acceptible to customer.
		protected static bool EnforceMinimumQuantity(OffsiteTransfer target, RuleArgs e)
		{
			bool valid = true;
			if ((target.Quantity ?? 0) < (target.QuantityMin ?? 0))
			{
				e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_THEQUANTITYOFISLESSTHANTHE, target.Quantity??0, target.QuantityMin??0);
				e.Severity = RuleSeverity.Warning;
				valid = false;
			}
			return valid;
		}


		/// <summary>
		/// An error, so asking for more than the remote bin holds blocks saving; a null Quantity
		/// compares false and passes here.
		/// </summary>
		protected static bool CheckAvailableQuantity(OffsiteTransfer target, RuleArgs e)
		{
			bool valid = true;
			if (target.Quantity > target.QuantityFrom )
			{
				e.Description = ValviVik.PrireZa.BOL.Properties.Resources.IDS_INSUFFICIENTQUANTITYAVAILABLE;
				e.Severity = RuleSeverity.Error;
				valid = false;
			}

			return valid;
		}

		#endregion
	}
}
