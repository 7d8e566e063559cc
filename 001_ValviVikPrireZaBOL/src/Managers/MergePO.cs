/*
 * Lets a user move selected lines from one purchase order to another, existing or newly created.
 * The caller sets SourcePONumber, then either DestinationPONumber or CreateNewPO, and fills
 * PODetailChangeList with the lines to move. The number properties are keys from which
 * SourcePOObject and DestinationPOObject are resolved, and most validation rules read those
 * resolved objects. Update then creates the destination if asked, repoints each selected line at
 * it, and recomputes the status of both orders. Afterwards it resets the selection and flags, so
 * the same instance can run another merge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;
using Csla.Core;
using ValviVik.PrireZa.Data;
using Csla.Validation;
using System.ComponentModel;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable()]
    public class MergePO : TransactionableObject<MergePO>
    {
        #region Factory Methods

        /// <summary>
        /// Runs every registered rule at once, so a fresh instance already shows its broken rules,
        /// such as the missing source PO and the empty selection.
        /// </summary>
        public static MergePO Create()
        {
            MergePO obj = TransactionableObject<MergePO>.Create();
            obj.ValidationRules.CheckRules();

            return obj;
        }

        /// <summary>
        /// Rules were checked in Create() before the source number existed, so they run again here
        /// to drop the stale "source required" result.
        /// </summary>
        public static MergePO Create(int nSourcePONumber)
        {
            MergePO obj = Create();
            obj.SourcePONumber = nSourcePONumber;
            obj.ValidationRules.CheckRules();

            return obj;
        }

        protected MergePO()
        { DisableIEditableObject = true; }

        #endregion
        #region Business Methods

        private static readonly PropertyInfo<int?> SourcePONumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("SourcePONumber"));
        /// <summary>
        /// Key of the order lines are moved from. A null value breaks the required rule, and
        /// changing it also reruns the destination rules through the dependency registered in
        /// AddBusinessRules.
        /// </summary>
        public int? SourcePONumber
        {
            get { return GetProperty<int?>(SourcePONumberProperty); }
            set
            {
                SetProperty<int?>(SourcePONumberProperty, value);
            }
        }

        /// <summary>
        /// Resolved from SourcePONumber on read, and the setter passes SourcePONumberProperty as
        /// the key it keeps in step with.
        /// </summary>
        private static readonly DependencyPropertyInfo<PO, int?> SourcePOObjectProperty = (DependencyPropertyInfo<PO, int?>)RegisterProperty<PO>(new DependencyPropertyInfo<PO, int?>("SourcePOObject"));
        [Browsable(false)]
        public PO SourcePOObject
        {
            get { return GetDependencyProperty<PO, int?>(SourcePOObjectProperty, SourcePONumber); }
            set { SetDependencyProperty<PO, int?>(SourcePOObjectProperty, value, SourcePONumberProperty); }
        }

        /// <summary>
        /// Gives a placeholder text when the number resolves to no PO, so bound displays never show
        /// an empty value.
        /// </summary>
        public string SourcePODescription
        {
            get { return SourcePOObject != null ? GetPODescription(SourcePOObject) : "(no PO selected)"; }
        }

        private static readonly PropertyInfo<int?> DestinationPONumberProperty = RegisterProperty<int?>(new PropertyInfo<int?>("DestinationPONumber"));
        /// <summary>
        /// Key of the existing target order. The rules ignore it only in part when CreateNewPO is
        /// set; several of them skip their checks in that case.
        /// </summary>
        public int? DestinationPONumber
        {
            get { return GetProperty<int?>(DestinationPONumberProperty); }
            set
            {
                SetProperty<int?>(DestinationPONumberProperty, value);
            }
        }

        /// <summary>
        /// Resolved from DestinationPONumber. Update assigns the newly created PO through this
        /// setter so that the key follows the new order.
        /// </summary>
        private static readonly DependencyPropertyInfo<PO, int?> DestinationPOObjectProperty = (DependencyPropertyInfo<PO, int?>)RegisterProperty<PO>(new DependencyPropertyInfo<PO, int?>("DestinationPOObject"));
        [Browsable(false)]
        public PO DestinationPOObject
        {
            get { return GetDependencyProperty<PO, int?>(DestinationPOObjectProperty, DestinationPONumber); }
            set { SetDependencyProperty<PO, int?>(DestinationPOObjectProperty, value, DestinationPONumberProperty); }
        }

        public string DestinationPODescription
        {
            get { return DestinationPOObject != null ? GetPODescription(DestinationPOObject) : "(no PO selected)"; }
        }

        private static readonly PropertyInfo<WORMapperBusinessListBase<PODETAIL>> PODetailChangeListProperty = RegisterProperty<WORMapperBusinessListBase<PODETAIL>>(new PropertyInfo<WORMapperBusinessListBase<PODETAIL>>("PODetailChangeList"));
        /// <summary>
        /// Created lazily. When the field was never loaded, or ClearChildProperty set it to null,
        /// the getter loads a new empty list, so callers never receive null.
        /// </summary>
        public WORMapperBusinessListBase<PODETAIL> PODetailChangeList
        {
            get
            {
                if (!FieldManager.FieldExists(PODetailChangeListProperty) || ReadProperty(PODetailChangeListProperty) == null)
                    LoadProperty(PODetailChangeListProperty, WORMapperBusinessListBase<PODETAIL>.Create());
                return GetProperty(PODetailChangeListProperty);
            }
        }

        /// <summary>
        /// Forgets this object's loaded child list of that property (only PODetailChangeList is
        /// one), so the next use starts with an empty list.
        /// </summary>
        private void ClearChildProperty(string propertyName)
        {
            // Sets the field to null instead of emptying the list. The next PODetailChangeList
            // read therefore builds a new list, and the old PODETAIL objects are no longer
            // reachable through this object.
            if (propertyName == PODetailChangeListProperty.Name && FieldManager.FieldExists(PODetailChangeListProperty))
                LoadProperty(PODetailChangeListProperty, null);
        }

        private static readonly PropertyInfo<bool> CreateNewPOProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CreateNewPO"));
        /// <summary>
        /// When true, Update builds a new PO from the source's vendor and site instead of using
        /// DestinationPONumber. Changing it reruns the destination rules.
        /// </summary>
        public bool CreateNewPO
        {
            get { return GetProperty<bool>(CreateNewPOProperty); }
            set
            {
                SetProperty<bool>(CreateNewPOProperty, value);
            }
        }

        private static readonly PropertyInfo<bool> DeleteExistingPOProperty = RegisterProperty<bool>(new PropertyInfo<bool>("DeleteExistingPO"));
        /// <summary>
        /// When true, Update deletes the source PO after the move instead of rechecking its status.
        /// </summary>
        public bool DeleteExistingPO
        {
            get { return GetProperty(DeleteExistingPOProperty); }
            set { SetProperty(DeleteExistingPOProperty, value); }
        }

        private static readonly PropertyInfo<int> SelectedPODetailCountProperty = RegisterProperty<int>(new PropertyInfo<int>("SelectedPODetailCount"));
        /// <summary>
        /// Kept in step with PODetailChangeList.Count by OnChildChanged and reset to 0 after
        /// Update. AtLeastOneItemMustBeSelected is attached to this property, so setting it
        /// re-evaluates that rule.
        /// </summary>
        public int SelectedPODetailCount
        {
            get { return GetProperty<int>(SelectedPODetailCountProperty); }
            protected set { SetProperty<int>(SelectedPODetailCountProperty, value); }
        }

        private static readonly PropertyInfo<decimal> SelectedPODetailCostProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("SelectedPODetailCost"));
        /// <summary>
        /// Sum of quantity times cost over the selected lines, where a null quantity or cost counts
        /// as zero.
        /// </summary>
        public decimal SelectedPODetailCost
        {
            get { return GetProperty<decimal>(SelectedPODetailCostProperty); }
            protected set { SetProperty<decimal>(SelectedPODetailCostProperty, value); }
        }

        private static readonly PropertyInfo<decimal> RevistedPOCostProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("RevisedPOCostCost"));
        /// <summary>
        /// Total cost of the destination's existing lines plus the selected lines.
        /// </summary>
        public decimal RevisedPOCostCost
        {
            get { return GetProperty<decimal>(RevistedPOCostProperty); }
            protected set { SetProperty<decimal>(RevistedPOCostProperty, value); }
        }

        private void RecomputePOMetrics()
        {
            SelectedPODetailCount = PODetailChangeList.Count;
            SelectedPODetailCost = PODetailChangeList.Sum(x => (x.Quantity ?? 0) * (x.Cost ?? 0.0m));

            decimal cost = 0.0m;
            if (DestinationPOObject != null)
                cost = DestinationPOObject.PODetailList.Sum(x => (x.Quantity ?? 0) * (x.Cost ?? 0.0m));
            cost += SelectedPODetailCost;
            RevisedPOCostCost = cost;
        }

        /// <summary>
        /// Example: VendorPO "A100", PONumber 7, Vendor "V01" and no vendor record give "PO A100
        /// (7) - V01 - (none), " followed by the PO date.
        /// </summary>
        private string GetPODescription(PO po)
        {
            return string.Format("PO {0} ({1}) - {2} - {3}, {4}",
                po.VendorPO, po.PONumber, po.Vendor,
                po.VendorObject == null ? "(none)" : po.VendorObject.VendorName, po.PODate);
        }

        /// <summary>
        /// Recounts the selection when lines are added to or removed from the child list, or when a
        /// change is reported under the list's own property name. Other child changes only go on to
        /// the base handler, which must still run for normal change notification.
        /// </summary>
        protected override void OnChildChanged(object source, System.ComponentModel.PropertyChangedEventArgs propertyArgs, System.ComponentModel.ListChangedEventArgs listArgs)
        {
            if (listArgs != null)
            {
                if (listArgs.ListChangedType == ListChangedType.ItemAdded
                    || listArgs.ListChangedType == ListChangedType.ItemDeleted
                    || (listArgs.ListChangedType == ListChangedType.ItemChanged && listArgs.PropertyDescriptor != null && listArgs.PropertyDescriptor.Name == "PODetailChangeList"))
                {
                    SelectedPODetailCount = PODetailChangeList.Count;
                }
            }
            base.OnChildChanged(source, propertyArgs, listArgs);
        }

        /// <summary>
        /// Builds the query for candidate destination orders. With a resolved source, it limits the
        /// query to the same vendor and the same blanket PO, or to no blanket PO when the source
        /// has none. This is the same pairing that DestinationPOMustMatch enforces. The source's
        /// own number is always excluded.
        /// </summary>
        public SQLFilterBuilder GetPOFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            if (SourcePOObject != null)
            {
                filter.AppendFormat("VENDOR={0}", SourcePOObject.Vendor);
                if (!string.IsNullOrEmpty(SourcePOObject.BlanketPO))
                    filter.AppendFormat(" AND BLANKETPO={0}", SourcePOObject.BlanketPO);
                else
                    filter.Append(" AND BLANKETPO IS NULL");
            }
            // Runs even when SourcePOObject is null, so with no source the filter holds only this
            // exclusion clause.
            filter.AppendWhereSQL("AND", "PONUMBER <> {0}", SourcePONumber);
            return filter;
        }

        /// <summary>
        /// All writes go through the supplied transaction. The new PO, the moved lines, the status
        /// rechecks and the optional delete commit or fail together.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            PO destinationPO = null;
            PO sourcePO = SourcePOObject;
            // Both the new PO's vendor and every moved line take their vendor from the source
            // order.
            string supplier = SourcePOObject.Vendor;
            if (CreateNewPO)
            {
                // A new order needs the vendor record for its addresses, contact details and
                // numbering, so a missing vendor stops the merge before anything is written.
                VENDOR pov = VENDOR.Get(supplier);
                if (pov == null)
                    throw new InvalidOperationException(Resources.IDS_RECORDNOTFOUND);
                SiteProfile siteProfile;
                // Uses the source PO's site profile, and the current site's profile when the
                // source's site has none.
                if ((siteProfile = SiteProfile.Get(sourcePO.SiteID)) == null)
                    siteProfile = SiteProfile.Get(SiteProfile.GetCurrentSiteNo());

                destinationPO = PO.Create();

                // Defaults
                destinationPO.Vendor = supplier;
                // Header defaults come from two places: addresses, dates and contacts from the
                // vendor record, and ship-to and bill-to from the site. For shipping and comments,
                // a non-empty site value takes priority over the vendor value.
                destinationPO.DateRequired = pov.Daterequired;
                destinationPO.Address1 = pov.VendorName;
                destinationPO.Address2 = pov.PurchaseAddress1;
                destinationPO.Address3 = pov.PurchaseAddress2;
                destinationPO.Address4 = pov.PurchaseCity + ", " + pov.PurchaseState + "  " + pov.PurchaseZip;
                destinationPO.SiteID = siteProfile.SiteID;
                destinationPO.Shipping = string.IsNullOrEmpty(siteProfile.SiteShipping) ? pov.Shipping : siteProfile.SiteShipping;
                destinationPO.Comments = string.IsNullOrEmpty(siteProfile.SitePOComment) ? pov.POComment : siteProfile.SitePOComment;
                destinationPO.ShipTo1 = siteProfile.SiteShipTo1;
                destinationPO.ShipTo2 = siteProfile.SiteShipTo2;
                destinationPO.ShipTo3 = siteProfile.SiteShipTo3;
                destinationPO.ShipTo4 = siteProfile.SiteShipTo4;
                destinationPO.BillTo1 = siteProfile.SiteBillTo1;
                destinationPO.BillTo2 = siteProfile.SiteBillTo2;
                destinationPO.BillTo3 = siteProfile.SiteBillTo3;
                destinationPO.BillTo4 = siteProfile.SiteBillTo4;
                destinationPO.Type = sourcePO.Type;
                destinationPO.FaxPhone = pov.FaxPhone;
                destinationPO.EMailAddress = pov.EMailAddress;
                destinationPO.EdiPhone = sourcePO.EdiPhone;

                // Get PO Requestor/Approver from source PO.
                destinationPO.POApproverID = sourcePO.POApproverID;
                destinationPO.PORequestorID = sourcePO.PORequestorID;

                // Copy status from existing PO if adding to a pending, approved or hold status order to ensure we
                // don't end up with a status design error
                if (sourcePO.IsPOStatus(POStatuses.POSTAT_PENDING) || sourcePO.IsPOStatus(POStatuses.POSTAT_APPROVED))
                    destinationPO.POStatusNo = sourcePO.POStatusNo;

                // Generate a unique suppliers PO. If the source order is blanketed (blanket order exists as well as the item line)
                // then create the PO number as a blanketed suppliers order otherwise use the next available supplier order number
                string blanketPO;
                // Passes the source's blanket PO so the new vendor PO number can follow that
                // blanket. When this call returns an empty number, the next available automatic
                // number is used instead.
                destinationPO.VendorPO = AVendor.ComputeVendorPO(pov, SourcePOObject.BlanketPO, out blanketPO, true);
                if (!string.IsNullOrEmpty(blanketPO))
                    destinationPO.BlanketPO = blanketPO;
                if (string.IsNullOrEmpty(destinationPO.VendorPO))
                    destinationPO.VendorPO = AVendor.GetAutoPONumber();

                // New PO will be updated in any status.
                destinationPO.Update(transaction);

                // Override Destination PO reference established by LoadProperty.
                DestinationPOObject = destinationPO;

                // Recheck validation rules that depend on DestinationPOObject.
                ValidationRules.CheckRules(DestinationPOObjectProperty);
                // Reset so that a later Update on this instance moves lines to the PO just created
                // rather than building another one.
                CreateNewPO = false;
            }
            else
                destinationPO = DestinationPOObject; // Destination PO changed.

            // Move each detail.
            foreach (PODETAIL poD in PODetailChangeList)
            {
                // Reads the DestinationPONumber property rather than destinationPO.PONumber, so in
                // the new-PO branch the lines get the number through the DestinationPOObject
                // assignment above.
                poD.PONumber = DestinationPONumber; // Source PO No may not be valid PO when all PODetails moved to existing PO.
                poD.VendorPONumber = destinationPO.VendorPO; // Source PO V/N may not be valid PO when all PODetails moved to existing PO.
                poD.BlanketPO = destinationPO.BlanketPO; // Set to new PO BlanketPO.
                poD.VendorNumber = supplier;
                // Each line is saved one at a time inside the shared transaction before any status
                // recalculation, because CheckPOStatus must see the lines already moved.
                poD.Update(transaction);
            }

            // Clear the PODETAILLISTS so old details don't show up on subsequent CheckPOStatus calls.
            destinationPO.ClearChildProperty("PODetailList");
            sourcePO.ClearChildProperty("PODetailList");

            // Update PO Status values.
            destinationPO.CheckPOStatus(transaction);
            // The source is either deleted or has its status recomputed without the moved lines,
            // never both. The destination is always rechecked first.
            if (DeleteExistingPO)
                sourcePO.Delete(transaction);
            else
                sourcePO.CheckPOStatus(transaction, false);

            // Cleanup:
            ClearChildProperty("PODetailChangeList");
            // Together with the list reset above, this drops the instance back to "nothing
            // selected". The SelectedPODetailCount setter also reruns the at-least-one-item rule.
            SelectedPODetailCount = 0;
            DeleteExistingPO = false;
        }

        #endregion

        #region Business & Validation Rules

        /// <summary>
        /// Rules hang off three keys. Source rules run on SourcePONumber; destination rules run on
        /// DestinationPONumber and also rerun when the source number or CreateNewPO changes; and
        /// the selection rule runs on SelectedPODetailCount.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(CustomRules.ValueRequiredForNullableField<int>, SourcePONumberProperty);
            ValidationRules.AddRule<MergePO>(WarnSourcePOClosed, SourcePONumberProperty);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(SourcePONumberProperty, SourcePOObjectProperty));

            ValidationRules.AddRule<MergePO>(CannotExceedPOApprovalLimit, DestinationPONumberProperty);
            ValidationRules.AddRule<MergePO>(WarnIfSiteProfileMismatch, DestinationPONumberProperty);
            ValidationRules.AddRule<MergePO>(DestinationPOMustBeDifferentPO, DestinationPONumberProperty);
            ValidationRules.AddRule<MergePO>(DestinationPOMustMatch, DestinationPONumberProperty);
            ValidationRules.AddRule<MergePO>(WarnDestinationPOClosed, DestinationPONumberProperty);
            ValidationRules.AddDependentProperty(SourcePONumberProperty, DestinationPONumberProperty);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(DestinationPONumberProperty, DestinationPOObjectProperty));
            ValidationRules.AddRule<MergePO>(PONumberRequiredUnlessCreatingNew, DestinationPONumberProperty);
            ValidationRules.AddDependentProperty(CreateNewPOProperty, DestinationPONumberProperty);

            ValidationRules.AddRule<MergePO>(AtLeastOneItemMustBeSelected, SelectedPODetailCountProperty);
        }

        /// <summary>
        /// With CreateNewPO set, an empty destination number is valid, because Update supplies the
        /// new order's number itself.
        /// </summary>
        protected static bool PONumberRequiredUnlessCreatingNew(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (!target.CreateNewPO)
                valid = CustomRules.ValueRequiredForNullableField<int>(target, e);
            return valid;
        }

        /// <summary>
        /// Only compares numbers when a source is set and no new PO is requested. For example,
        /// source 7 and destination 7 breaks the rule, while source null and destination null does
        /// not.
        /// </summary>
        protected static bool DestinationPOMustBeDifferentPO(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (target.CreateNewPO == false && target.SourcePONumber != null && target.SourcePONumber == target.DestinationPONumber)
            {
                e.Description = Resources.IDS_MSG_DESTINATIONPOMUSTDIFFER;
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Runs only on the logical client and only when both orders resolve. A different SiteID is
        /// reported as a warning, so the merge is not blocked.
        /// </summary>
        protected static bool WarnIfSiteProfileMismatch(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (target.CreateNewPO == false
                && ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client
                && target.SourcePOObject != null && target.DestinationPOObject != null
                && !string.Equals(target.DestinationPOObject.SiteID, target.SourcePOObject.SiteID))
            {
                valid = false;
                e.Severity = RuleSeverity.Warning; // No exception condition.
                e.Description = string.Format(Resources.IDS_MSG_WARNSITEPROFILEMISMATCH,
                    target.DestinationPOObject.SiteID, target.SourcePOObject.SiteID);
            }
            return valid;
        }

        /// <summary>
        /// Client-only check that the destination's approver may carry the added cost. The check
        /// applies only when the status table entry for the destination's status (status 0 when
        /// null) has the approver flag.
        /// </summary>
        protected static bool CannotExceedPOApprovalLimit(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (target.CreateNewPO == false
                && ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client
                && target.DestinationPOObject != null)
            {
                // Check Destination PO's Approver Limit
                if (POStatusTransition.NullPOStatusTrans[(int)target.DestinationPOObject.POStatusNo.GetValueOrDefault()].IsFlagSet(POStatusTransitionFlags.IsApprover))
                {
                    decimal cost = 0.0m;
                    foreach (PODETAIL poD in target.PODetailChangeList)
                    {
                        // Example: lines of 3 at 2.50 and 1 at 10.00 add 17.50. Only the selected
                        // lines count here, not the destination's existing total.
                        cost += (decimal)(poD.Quantity ?? 0) * (poD.Cost ?? 0.0m);
                    }
                    string reason;
                    valid = PO.CanApprovePO(target.DestinationPOObject.POApproverID, target.DestinationPOObject.PONumber,
                         cost, Resources.IDS_MSG_POEXCEEDLIMITSCHANGE, out reason);
                    // A refusal is an error. Approval that returns a reason is downgraded to a
                    // warning, so the user sees the message but can still proceed.
                    if (!valid)
                        e.Severity = RuleSeverity.Error;
                    else if (!string.IsNullOrEmpty(reason))
                    {
                        valid = false;
                        e.Severity = RuleSeverity.Warning;
                    }
                }

                // The required-value check runs only when the approval check above passed, so
                // its result cannot hide an approval failure.
                if (valid)
                    valid = CustomRules.ValueRequiredForNullableField<int>(target, e);
            }

            return valid;
        }

        /// <summary>
        /// A line can join an existing order only if vendor and blanket PO both match exactly. A
        /// blanket PO that is null on one side and empty on the other counts as a mismatch.
        /// </summary>
        protected static bool DestinationPOMustMatch(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (target.CreateNewPO == false && target.SourcePOObject != null && target.DestinationPOObject != null)
            {
                if (!string.Equals(target.SourcePOObject.Vendor, target.DestinationPOObject.Vendor)
                    || !string.Equals(target.SourcePOObject.BlanketPO, target.DestinationPOObject.BlanketPO))
                {
                    e.Description = Resources.IDS_MSG_DESTINATIONPOMUSTMATCHSUPPLIERBLANKETPO;
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Ties the selection count to validity, so an object with no lines chosen cannot pass its
        /// rules.
        /// </summary>
        protected static bool AtLeastOneItemMustBeSelected(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (target.SelectedPODetailCount == 0)
            {
                e.Description = Resources.IDS_MESSAGE_ATLEASTONELINEITEMMUSTBESELECTED;
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// A closed source is only a warning, so lines can still be moved out of it.
        /// </summary>
        protected static bool WarnSourcePOClosed(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (target.SourcePOObject != null
                && target.SourcePOObject.IsPOStatus(POStatuses.POSTAT_CLOSED))
            {
                e.Description = string.Format(Resources.IDS_MSG_PO_S_N_ISCLOSED,
                    target.SourcePOObject.VendorPO, target.SourcePOObject.PONumber);
                e.Severity = RuleSeverity.Warning;
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Skipped when a new PO is requested, because DestinationPOObject then refers to an order
        /// that is not used.
        /// </summary>
        protected static bool WarnDestinationPOClosed(MergePO target, RuleArgs e)
        {
            bool valid = true;
            if (!target.CreateNewPO && target.DestinationPOObject != null
                && target.DestinationPOObject.IsPOStatus(POStatuses.POSTAT_CLOSED))
            {
                e.Description = string.Format(Resources.IDS_MSG_PO_S_N_ISCLOSED,
                    target.DestinationPOObject.VendorPO, target.DestinationPOObject.PONumber);
                e.Severity = RuleSeverity.Warning;
                valid = false;
            }
            return valid;
        }

        #endregion
    }
}
