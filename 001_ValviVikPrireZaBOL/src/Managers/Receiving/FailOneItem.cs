/*
 * Records a failed inspection for one PO detail line and saves it within a transaction. The line's
 * read-only values come from the linked PODETAIL object, which is resolved through PODetailID.
 * Create builds the object from a ReceiveOneItem, which is flagged ReceiveForFail and carries the
 * full received quantity as the fail quantity. Update copies custom field values, saves the detail
 * and runs the receive. It then writes a Breach pending order for the failed quantity and either
 * raises a return PO or leaves the pending order ID for the caller. Validation requires an
 * inspection date and a fail quantity between 1 and the line's quantity.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using System.ComponentModel;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers.Receiving
{
    /// <summary>
    /// Class to handle PO detail fail from the mobile fail inspection activity.
    /// </summary>
    [Serializable]
    public class FailOneItem : TransactionableObject<FailOneItem>, IContainsComponent<PODETAIL>
    {
        #region Business Methods
        #region Properties        
        /// <summary>
        /// The receive operation this fail is tied to. Update reads its received quantity and
        /// receive ID, and runs its Receive.
        /// </summary>
        private static PropertyInfo<ReceiveOneItem> ReceiveOneItemProperty = RegisterProperty<ReceiveOneItem>(new PropertyInfo<ReceiveOneItem>("ReceiveOneItem"));
        public ReceiveOneItem ReceiveOneItem
        {
            get { return GetProperty<ReceiveOneItem>(ReceiveOneItemProperty); }
            set { SetProperty<ReceiveOneItem>(ReceiveOneItemProperty, value); }
        }

        private static PropertyInfo<int> PODetailIDProperty = RegisterProperty<int>(new PropertyInfo<int>("PODetailID"));
        public int PODetailID
        {
            get { return GetProperty<int>(PODetailIDProperty); }
            set { SetProperty<int>(PODetailIDProperty, value); }
        }

        private static PropertyInfo<int> FailQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("FailQuantity"));
        public int FailQuantity
        {
            get { return GetProperty<int>(FailQuantityProperty); }
            set { SetProperty<int>(FailQuantityProperty, value); }
        }

        private static PropertyInfo<string> ReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("ReasonCode"));
        public string ReasonCode
        {
            get { return GetProperty<string>(ReasonCodeProperty); }
            set { SetProperty<string>(ReasonCodeProperty, value); }
        }

        /// <summary>
        /// Passed to the Purchaser when a return PO is raised, both as AddToOriginalPOforReturns
        /// and as ClearCustomFields.
        /// </summary>
        private static PropertyInfo<bool> AddToOriginalPOforReturnsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AddToOriginalPOforReturns"));
        public bool AddToOriginalPOforReturns
        {
            get { return GetProperty<bool>(AddToOriginalPOforReturnsProperty); }
            set { SetProperty<bool>(AddToOriginalPOforReturnsProperty, value); }
        }

        private static PropertyInfo<string> ReturnPODetailCommentProperty = RegisterProperty<string>(new PropertyInfo<string>("ReturnPODetailComment"));
        public string ReturnPODetailComment
        {
            get { return GetProperty<string>(ReturnPODetailCommentProperty); }
            set { SetProperty<string>(ReturnPODetailCommentProperty, value); }
        }

        private static PropertyInfo<bool> AutoGenerateReturnPOProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AutoGenerateReturnPO"));
        public bool AutoGenerateReturnPO
        {
            get { return GetProperty<bool>(AutoGenerateReturnPOProperty); }
            set { SetProperty<bool>(AutoGenerateReturnPOProperty, value); }
        }

        /// <summary>
        /// Set by Update only when no return PO is generated.
        /// </summary>
        private static PropertyInfo<int?> PendingOrderIDProperty = RegisterProperty<int?>(new PropertyInfo<int?>("PendingOrderID"));
        public int? PendingOrderID
        {
            get { return GetProperty<int?>(PendingOrderIDProperty); }
            set { SetProperty<int?>(PendingOrderIDProperty, value); }
        }

        /// <summary>
        /// First PO number the Purchaser reports after an automatic return PO. It stays null if the
        /// Purchaser returns none.
        /// </summary>
        private static PropertyInfo<int?> ReturnPONumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("ReturnPONumber"));
		public int? ReturnPONumber
        {
            get { return GetProperty<int?>(ReturnPONumberProperty); }
            set { SetProperty<int?>(ReturnPONumberProperty, value); }
        }
        public int Quantity
        {
            get
            {
                // A missing quantity on the detail reads as 0, so QuantityCheck then rejects any
                // fail quantity above 0.
                CanReadProperty("Quantity", true);
                return GetPODetail().Quantity.GetValueOrDefault(0);
            }
        }
        public string Item
        {
            get
            {
                CanReadProperty("Item", true);
                return GetPODetail().Item;
            }
        }
        public string ItemDescription
        {
            get
            {
                CanReadProperty("ItemDescription", true);
                return GetPODetail().ItemDescription;
            }
        }
        public string Description2
        {
            get
            {
                CanReadProperty("Description2", true);
                return GetPODetail().Description2;
            }
        }
        public string VendorNumber
        {
            get
            {
                CanReadProperty("VendorNumber", true);
                return GetPODetail().VendorNumber;
            }
        }
        public string CribBin
        {
            get
            {
                CanReadProperty("CribBin", true);
                return GetPODetail().CribBin;
            }
        }
        public string VendorPONumber
        {
            get
            {
                CanReadProperty("VendorPONumber", true);
                return GetPODetail().VendorPONumber;
            }
        }
        public string VendorItemNumber
        {
            get
            {
                CanReadProperty("VendorItemNumber", true);
                return GetPODetail().VendorItemNumber;
            }
        }
        public int PONumber
        {
            get
            {
                CanReadProperty("PONumber", true);
                // Reads PONumber.Value, so it expects the detail to carry a PO number. A null one
                // throws InvalidOperationException.
                return GetPODetail().PONumber.Value;
            }
        }
        public int? OriginalSeqNo
        {
            get
            {
                CanReadProperty("OriginalSeqNo", true);
                return GetPODetail().OriginalSeqNo;
            }
        }
        public int Crib
        {
            get
            {
                CanReadProperty("Crib", true);
                return GetPODetail().Crib.GetValueOrDefault(0);
            }
        }
        public DateTime? ToInspectionDate
        {
            get
            {
                CanReadProperty("ToInspectionDate", true);
                return GetPODetail().ToInspectionDate;
            }
        }
        public DateTime? Received
        {
            get
            {
                CanReadProperty("Received", true);
                return GetPODetail().Received;
            }
        }
        public string UPCCode
        {
            get
            {
                CanReadProperty("UPCCode", true);
                return GetPODetail().UPCCode;
            }
        }
        public string TypeDescription
        {
            get
            {
                // A missing Type is looked up as 0 in POTypeList.
                return ValviVik.PrireZa.Data.NameValueLists.POTypeList.GetDescription
					((short)GetPODetail().Type.GetValueOrDefault(0));
            }
        }
        public string Comments
        {
            get
            {
                CanReadProperty("Comments", true);
                return GetPODetail().Comments;
            }
        }

        #region PODetail Reference
        /// <summary>
        /// A dependency property: the getter looks the PODETAIL up by PODetailID, and the setter is
        /// given PODetailIDProperty as its key.
        /// </summary>
        private static DependencyPropertyInfo<PODETAIL, int> PODETAILObjectProperty = (DependencyPropertyInfo<PODETAIL, int>)RegisterProperty<PODETAIL>(new DependencyPropertyInfo<PODETAIL, int>("PODetailObject"));
        [Browsable(false)]
        public PODETAIL PODetailObject
        {
            get
            {
                return GetDependencyProperty<PODETAIL, int>(PODETAILObjectProperty, PODetailID);
            }
            set
            {
                SetDependencyProperty<PODETAIL, int>(PODETAILObjectProperty, value, PODetailIDProperty);
            }
        }

        public PODETAIL GetPODetail()
        {
            return PODetailObject;
        }

        /// <summary>
        /// Cached clone of the PO detail, made on the first call to GetClonedPODetail.
        /// </summary>
        PODETAIL _poDetail;

        public PODETAIL GetClonedPODetail()
        {
            // Once cloned, the same copy is returned on later calls, even if PODetailObject is
            // changed after that.
            if(_poDetail == null)
            {
                _poDetail = PODetailObject.Clone();
            }

            return _poDetail;
        }

		/// <summary>
		/// Exposes the PO detail as this object's component through the same lookup as GetPODetail.
		/// </summary>
		PODETAIL IContainsComponent<PODETAIL>.GetComponent()
		{
			return GetPODetail();
		}
		#endregion

		#endregion
		#endregion
		#region Constructor

		/// <summary>
		/// Protected, so instances come from the static Create methods.
		/// </summary>
		protected FailOneItem()
		{
			base.DisableIEditableObject = true;
		}

		#endregion
		#region static methods

		/// <summary>
		/// Fails the whole received quantity by default. The caller can lower FailQuantity
		/// afterwards within the rule limits.
		/// </summary>
		public static FailOneItem Create(ReceiveOneItem item, string ReasonCode)
		{
			FailOneItem fail = Create(item.GetPODetail());
			fail.FailQuantity = item.RecdQuantity;
			fail.ReasonCode = ReasonCode;
			fail.ReceiveOneItem = item;
			// Marks the receive as belonging to a fail before it is saved by Update.
			item.ReceiveForFail = true;
			return fail;
		}

		private static FailOneItem Create(PODETAIL p)
		{
			FailOneItem fail = new FailOneItem();
			fail.PODetailObject = p;

			// Runs all rules once the PO detail is set, so a missing inspection date or an
			// over-quantity fail shows at once.
			fail.ValidationRules.CheckRules(); 
			return fail;
		}
		#endregion
		#region save methods

		public override void Update(TransactionContext transaction)
		{
			// A fail quantity of 0 or less, or a missing detail, skips the whole save, including
			// MarkOld.
			if (FailQuantity > 0)
			{
				PODETAIL detail;
				if ((detail = GetPODetail()) != null)
				{
					CustomFieldValueList values = null;
					// Field values are read from the cached clone, so they reflect the detail as
					// it was at the first clone.
					CustomFieldList customFieldValues = GetClonedPODetail().FieldList;
					if (customFieldValues != null)
					{ values = new CustomFieldValueList(customFieldValues); }

					//copy all custom field values over to the filled PO detail.

					if (values != null)
					{
						// Copies the values back only when the detail's quantity equals the
						// received or failed quantity. For example, with a detail of 10 and 10
						// received, the values are copied. With 4 received and 3 failed, they are
						// not.
						if (detail.Quantity.GetValueOrDefault(0) == ReceiveOneItem.RecdQuantity || detail.Quantity.GetValueOrDefault(0) == FailQuantity)
							{ detail.FieldList.CopyValuesFrom(values); }
					}

					// The detail is saved before the receive runs in the same transaction.
					if (detail.IsDirty)
					{ detail.Update(transaction); }

					// The same values are handed to the receive so that it carries them too.
					if (values != null)
					{ ReceiveOneItem.CustomFieldValues = values; }

					//receive item.
					ReceiveOneItem.Receive(transaction);

					// The pending order is built after the receive, as a Breach type, for the
					// failed quantity only.
					PendingOrder pendingOrder = PendingOrder.Create(detail, PoType.Types.Breach);
					//copy over custom field values from the filled po detail.
					if (values != null)
						pendingOrder.FieldList.CopyValuesFrom(values);
					// Need quantity and quantity both become FailQuantity. For example, failing 3
					// of 10 gives a pending order of 3.
					pendingOrder.NeedQuantity = pendingOrder.Quantity = FailQuantity;
					pendingOrder.Comments = ReturnPODetailComment;
					//link po details together...
					pendingOrder.OriginalPODetail = this.ReceiveOneItem.ActualPODReceiveID;
					pendingOrder.Update(transaction);

					// Runs the pending order through a fail-inspection Purchaser marked Failed.
					// PrePurchaseCheck runs before the Purchaser is saved.
					if (AutoGenerateReturnPO)
					{
						Purchaser purchase = Purchaser.CreateForFailInspectionReturnPO();
						purchase.AddToOriginalPOforReturns = AddToOriginalPOforReturns;
						purchase.ClearCustomFields = AddToOriginalPOforReturns; 
						EachOrderData eod = EachOrderData.Create(pendingOrder);
						eod.CurrentStatus = EachOrderData.InspectionState.Failed;
						purchase.EachOrderList.Add(eod);
						purchase.PrePurchaseCheck();
						purchase.Update(transaction);
						if (purchase.NewPONumberList.Count > 0)
							ReturnPONumber = purchase.NewPONumberList[0];
                    }
                    else
                    {
						PendingOrderID = pendingOrder.Id;
					}

					// Marks the object as saved only after every write in this branch has
					// finished.
					MarkOld();
                }
            }
        }

        #endregion
		#region business rules



		#region AddBusinessRules

		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();

			// Fail Inspection requires the detail's ToInspectionDate to hold a value.
			ValidationRules.AddRule(CustomRules.OperationRequiresValueForNullableField<DateTime>
				, new OperationRuleArgs("ToInspectionDate", "Fail Inspection"));

			ValidationRules.AddRule<FailOneItem, CommonRules.IntegerMinValueRuleArgs>
				(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("FailQuantity", 1));

			// Runs after the minimum-value rule on FailQuantity.
			ValidationRules.AddRule<FailOneItem>(QuantityCheck, FailQuantityProperty);
		}

		#endregion
		#region util Methods... RuleHandlers

		private static bool QuantityCheck(FailOneItem target, RuleArgs e)
		{
			bool returnValue = true;

			if (target != null)
			{

				// For example, with a line quantity of 5, a fail quantity of 6 breaks the rule.
				// The message names the property and the maximum of 5.
				if (target.FailQuantity > target.Quantity)
				{					
					string label = RuleArgs.GetPropertyName(target, e);
					e.Description = string.Format(Resources.IDS_MAXVALUEEXCEEDED, label, target.Quantity);
									
					// Stops any later rules on FailQuantity once the maximum is exceeded.
					e.StopProcessing = true; //we don't let over-receiving to happen; this will save the user from
										  //inevitable grief.
					returnValue = false;
				}
			}

			return returnValue;
		}
		#endregion
		#endregion


	}
} 
