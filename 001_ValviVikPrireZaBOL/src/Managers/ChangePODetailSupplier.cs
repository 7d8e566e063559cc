/*
 * Business object that moves one purchase-order detail line to another PO, either an existing PO
 * chosen through PONumber or a new PO built from the chosen vendor and a site profile. Create(int)
 * loads the detail by id, runs the validation rules and counts the detail lines on its PO, so that
 * an emptied source PO can be flagged for deletion. Dependency properties resolve the detail,
 * destination PO, alternate-vendor and inventory objects from key properties. GetVendorFilter and
 * GetPOFilter build SQL filters for picking a vendor and a PO. Update saves any new PO, repoints
 * and saves the detail, then rechecks or deletes the source PO, all in one transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class ChangePODetailSupplier: TransactionableObject<ChangePODetailSupplier>
    {
        /// <summary>
        /// Hides the inherited parameterless factory with a protected static new, so outside
        /// callers must go through the overload that takes a detail id.
        /// </summary>
        protected static new ChangePODetailSupplier Create()
        {
            return TransactionableObject<ChangePODetailSupplier>.Create();
        }

        /// <summary>
        /// PODetailObject is resolved from PODetailID, so the id must be assigned before the rules
        /// run and before the count reads the detail's PONumber.
        /// </summary>
        public static ChangePODetailSupplier Create(int PODetailID)
        {
            ChangePODetailSupplier item = Create();

            item.PODetailID = PODetailID;
            item.ValidationRules.CheckRules();
            item.PODetailCount = PODETAIL.Count("PONUMBER={0}", item.PODetailObject.PONumber);
            // A count of 1 means the moved detail is the only line on its PO, so moving it would
            // leave that PO empty; DeleteExistingPO then starts as true, but it has a public
            // setter and can still be changed.
            if (item.PODetailCount == 1)
            {
                item.DeleteExistingPO = true;
            }
            return item;
        }

        protected ChangePODetailSupplier()
        {
            // prevent object from going dirty when loading state of original object.
            DisableIEditableObject = true;
        }

        private static PropertyInfo<int?> PONumberProperty = RegisterProperty(new PropertyInfo<int?>("PONumber"));
        public int? PONumber
        {
            get { return GetProperty(PONumberProperty); }
            set { SetProperty(PONumberProperty, value); }
        }

        /// <summary>
        /// Resolves the destination PO using PONumber as its key. Update assigns a freshly saved PO
        /// through this setter before it reads PONumber for the detail line.
        /// </summary>
        private static DependencyPropertyInfo<PO, int?> POObjectProperty =
            (DependencyPropertyInfo<PO, int?>)RegisterProperty<PO>(new DependencyPropertyInfo<PO, int?>("DestinationPOObject"));
        [Browsable(false)]
        public PO DestinationPOObject
        {
            get
            {
                return GetDependencyProperty(POObjectProperty, PONumber);
            }
            set
            {
                SetDependencyProperty(POObjectProperty, value, PONumberProperty);
            }
        }

        private static PropertyInfo<string> VendorNumberProperty = RegisterProperty(new PropertyInfo<string>("VendorNumber"));
        public string VendorNumber
        {
            get { return GetProperty(VendorNumberProperty); }
            set { SetProperty(VendorNumberProperty, value); }
        }

        private static PropertyInfo<int?> AltVendorNoProperty = RegisterProperty(new PropertyInfo<int?>("AltVendorNo"));
        public int? AltVendorNo
        {
            get { return GetProperty(AltVendorNoProperty); }
            set { SetProperty(AltVendorNoProperty, value); }
        }

        /// <summary>
        /// Read-only lookup of the alternate-vendor record keyed by AltVendorNo; it is null when no
        /// match is found.
        /// </summary>
        private static DependencyPropertyInfo<VAltVendorWithBlanketPO, int?> VAltVendorWithBlanketPOObjectProperty =
            (DependencyPropertyInfo<VAltVendorWithBlanketPO, int?>)RegisterProperty<VAltVendorWithBlanketPO>(new DependencyPropertyInfo<VAltVendorWithBlanketPO, int?>("VAltVendorObject"));
        [Browsable(false)]
        public VAltVendorWithBlanketPO VAltVendorObject
        {
            get { return GetDependencyProperty(VAltVendorWithBlanketPOObjectProperty, AltVendorNo); }
        }

        /// <summary>
        /// Prefers the alternate vendor's PriceExpiration and falls back to its ExpirationDate. The
        /// result is null when no alternate vendor is selected or both dates are null.
        /// </summary>
        public DateTime? ContractExpiration
        {
            get
            {
                VAltVendorWithBlanketPO alt = VAltVendorObject;
                if (alt != null)
                {
                    return alt.PriceExpiration ?? alt.ExpirationDate;
                }
                return null;
            }
        }

        private static PropertyInfo<bool> CreateNewPOProperty = RegisterProperty(new PropertyInfo<bool>("CreateNewPO"));
        public bool CreateNewPO
        {
            get { return GetProperty(CreateNewPOProperty); }
            set { SetProperty(CreateNewPOProperty, value); }
        }

        private static PropertyInfo<bool> DeleteExistingPOProperty = RegisterProperty(new PropertyInfo<bool>("DeleteExistingPO"));
        public bool DeleteExistingPO
        {
            get { return GetProperty(DeleteExistingPOProperty); }
            set { SetProperty(DeleteExistingPOProperty, value); }
        }

        /// <summary>
        /// Set once in Create and read-only to callers, so it reflects the line count at the time
        /// the object was created.
        /// </summary>
        private static PropertyInfo<int> PODetailCountProperty = RegisterProperty(new PropertyInfo<int>("PODetailCount"));
        public int PODetailCount
        {
            get { return GetProperty(PODetailCountProperty); }
            protected set { SetProperty(PODetailCountProperty, value); }
        }

        private static PropertyInfo<int?> PODetailIDProperty = RegisterProperty(new PropertyInfo<int?>("PODetailID"));
        public int? PODetailID
        {
            get { return GetProperty(PODetailIDProperty); }
            protected set { SetProperty(PODetailIDProperty, value); }
        }

        private static DependencyPropertyInfo<PODETAIL, int?> PODETAILObjectProperty =
            (DependencyPropertyInfo<PODETAIL, int?>)RegisterProperty<PODETAIL>(new DependencyPropertyInfo<PODETAIL, int?>("PODetailObject"));
        [Browsable(false)]
        public PODETAIL PODetailObject
        {
            get { return GetDependencyProperty(PODETAILObjectProperty, PODetailID); }
        }

        /// <summary>
        /// Yields an empty string rather than null when the detail cannot be resolved, and several
        /// members test it with IsNullOrEmpty.
        /// </summary>
        public string ItemNumber
        {
            get { return PODetailObject == null ? string.Empty : PODetailObject.Item; }
        }

        public string Description1
        {
            get { return PODetailObject == null ? string.Empty : PODetailObject.ItemDescription; }
        }

        public string Description2
        {
            get { return PODetailObject == null ? string.Empty : PODetailObject.Description2; }
        }

        private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty =
            (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("InventoryItem"));
        [Browsable(false)]
        public INVENTRY InventoryItem
        {
            get
            {
                return GetDependencyProperty(INVENTRYObjectProperty, ItemNumber);
            }
        }

        /// <summary>
        /// Choosing an alternate vendor is offered only when the detail carries an item number.
        /// </summary>
        public bool AltVendorAllowed
        {
            get { return !string.IsNullOrEmpty(ItemNumber); }
        }

        /// <summary>
        /// Vendors are always restricted to active ones, with a VENDORINACTIVE of 0 or NULL
        /// counting as active. When an item number is present, only vendors that have a
        /// VALTVENDORWITHBLANKETPO row matching the alternate-vendor list filter for that item are
        /// kept.
        /// </summary>
        public SQLFilterBuilder GetVendorFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder("(VENDORINACTIVE=0 OR VENDORINACTIVE IS NULL)");
            if (!string.IsNullOrEmpty(ItemNumber))
            {
                filter.Append(" AND EXISTS (SELECT * FROM VALTVENDORWITHBLANKETPO WHERE VALTVENDORWITHBLANKETPO.VENDORNUMBER = VENDOR.VENDORNUMBER AND (");
                filter.Append(AltVendor.GetAltVendorListFilter(ItemNumber, false, 0, 0));
                filter.Append("))");
            }
            return filter;
        }

        /// <summary>
        /// Candidate POs must share the selected vendor and the source PO's type. With an alternate
        /// vendor selected, the blanket PO must match, and an empty blanket number requires
        /// BLANKETPO IS NULL. The source PO itself is excluded when it has a number.
        /// </summary>
        public SQLFilterBuilder GetPOFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            VAltVendorWithBlanketPO alt = VAltVendorObject;
            filter.AppendFormat("Vendor = {0} AND Type = {1}", VendorNumber, PODetailObject.PO.Type.Value);
            if (alt != null)
            {
                if (string.IsNullOrEmpty(alt.BlanketNumber))
                {
                    filter.Append(" AND BLANKETPO IS NULL");
                }
                else
                {
                    filter.AppendFormat(" AND BLANKETPO = {0}", alt.BlanketNumber);
                }
            }
            if (PODetailObject.PONumber != null)
            {
                filter.AppendFormat(" AND PONUMBER <> {0}", PODetailObject.PONumber);
            }
            return filter;
        }

        public override void Update(TransactionContext transaction)
        {
            // The source PO is captured before the detail's PONumber is reassigned, so the later
            // status check or deletion acts on the original PO.
            PO newPO = null;
            PO sourcePO = PODetailObject.PO;
            string vendorNumber = VendorNumber;

            if (CreateNewPO)
            {
                VENDOR vendor = VENDOR.Get(VendorNumber);
                // A vendor number with no matching VENDOR record aborts the update before anything
                // is written.
                if (vendor == null)
                {
                    throw new InvalidOperationException(Resources.IDS_RECORDNOTFOUND);
                }
                // Uses the source PO's site and falls back to the current site's profile when that
                // site has no profile.
                SiteProfile site = SiteProfile.Get(sourcePO.SiteID) ?? SiteProfile.Get(SiteProfile.GetCurrentSiteNo());
                newPO = PO.Create();
                newPO.Vendor = vendorNumber;
                newPO.DateRequired = vendor.Daterequired;
                newPO.Address1 = vendor.VendorName;
                newPO.Address2 = vendor.PurchaseAddress1;
                newPO.Address3 = vendor.PurchaseAddress2;
                // Builds one line from city, state and zip, e.g. "Springfield", "IL", "62701"
                // gives "Springfield, IL  62701", with two spaces before the zip.
                newPO.Address4 = vendor.PurchaseCity + ", " + vendor.PurchaseState + "  " + vendor.PurchaseZip;
                newPO.SiteID = site.SiteID;
                // The site's shipping text and PO comment win over the vendor's values whenever
                // the site values are non-empty.
                newPO.Shipping = string.IsNullOrEmpty(site.SiteShipping) ? vendor.Shipping : site.SiteShipping;
                newPO.Comments = string.IsNullOrEmpty(site.SitePOComment) ? vendor.POComment : site.SitePOComment;
                newPO.ShipTo1 = site.SiteShipTo1;
                newPO.ShipTo2 = site.SiteShipTo2;
                newPO.ShipTo3 = site.SiteShipTo3;
                newPO.ShipTo4 = site.SiteShipTo4;
                newPO.BillTo1 = site.SiteBillTo1;
                newPO.BillTo2 = site.SiteBillTo2;
                newPO.BillTo3 = site.SiteBillTo3;
                newPO.BillTo4 = site.SiteBillTo4;
                newPO.Type = sourcePO.Type;
                newPO.FaxPhone = vendor.FaxPhone;
                newPO.EMailAddress = vendor.EMailAddress;
                newPO.EdiPhone = sourcePO.EdiPhone;
                newPO.POApproverID = sourcePO.POApproverID;
                newPO.PORequestorID = sourcePO.PORequestorID;
                // Status is carried over only from a Released or Received source PO; otherwise the
                // new PO keeps the status it was created with.
                if (sourcePO.IsPOStatus(POStatuses.Released) || sourcePO.IsPOStatus(POStatuses.Received))
                {
                    newPO.POStatusNo = sourcePO.POStatusNo;
                }
                string blanketPONo;
                // The alternate vendor's blanket number, or an empty string when there is none,
                // feeds the vendor PO computation, which also returns the blanket PO number. An
                // empty result falls back to an automatic PO number.
                newPO.VendorPO = AVendor.ComputeVendorPO(vendor,
                    VAltVendorObject == null ? string.Empty : VAltVendorObject.BlanketNumber,
                    out blanketPONo, true);
                newPO.BlanketPO = blanketPONo;
                if (string.IsNullOrEmpty(newPO.VendorPO))
                {
                    newPO.VendorPO = AVendor.GetAutoPONumber();
                }
                // The new PO is saved inside the same transaction before it becomes the
                // destination, so the detail can point at it in the same unit of work.
                newPO.Update(transaction);
                DestinationPOObject = newPO;
            }
            else
            {
                newPO = DestinationPOObject;
            }
            PODETAIL theItem = PODetailObject;
            theItem.PONumber = this.PONumber;
            theItem.VendorPONumber = newPO.VendorPO;
            theItem.BlanketPO = newPO.BlanketPO;
            theItem.VendorNumber = vendorNumber;
            VAltVendorWithBlanketPO alt = VAltVendorObject;
            // With an alternate vendor, cost is recomputed from its pricing for the detail
            // quantity (0 when null). The vendor item number, the taxable flag (0 when null) and
            // the alternate-vendor record number are also copied.
            if (alt != null)
            {
                theItem.Cost = PriceStruct.GetCost(alt, theItem.Quantity ?? 0);
                theItem.VendorItemNumber = alt.VendorItemNumber;
                theItem.SalesTaxable = alt.SalesTaxable ?? 0;
                theItem.AltVendorNo = alt.RecNumber;
            }
            theItem.Update(transaction);

            // The destination status is checked only after the detail is saved. The source PO is
            // then either deleted, when flagged, or rechecked with the extra false argument.
            newPO.CheckPOStatus(transaction);
            if (DeleteExistingPO)
            {
                sourcePO.Delete(transaction);
            }
            else
            {
                sourcePO.CheckPOStatus(transaction, false);
            }
        }

        /// <summary>
        /// Most rules hang off PONumber, and VendorNumber, AltVendorNo and CreateNewPO are declared
        /// dependent on it, so changing any of them reruns the PONumber rules. The alternate-vendor
        /// match rule is registered with priority 2.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            this.ValidationRules.AddRule(CustomRules.ValueRequiredForNullableField<int>, PODetailIDProperty);
            this.ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs("PODetailID", PODETAILObjectProperty));
            this.ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, VendorNumberProperty);
            this.ValidationRules.AddRule<ChangePODetailSupplier>(CannotExceedPOApprovalLimit, PONumberProperty);
            this.ValidationRules.AddRule<ChangePODetailSupplier>(WarnIfSiteProfileMismatch, PONumberProperty);
            this.ValidationRules.AddRule<ChangePODetailSupplier>(DestinationPOMustBeDifferentPO, PONumberProperty);
            this.ValidationRules.AddRule<ChangePODetailSupplier>(DestinationPOMustMatchSupplierAndItem, PONumberProperty);
            this.ValidationRules.AddDependentProperty(VendorNumberProperty, PONumberProperty);
            this.ValidationRules.AddDependentProperty(AltVendorNoProperty, PONumberProperty);
            this.ValidationRules.AddRule<ChangePODetailSupplier>(PONumberRequiredUnlessCreatingNew, PONumberProperty);
            this.ValidationRules.AddDependentProperty(CreateNewPOProperty, PONumberProperty);
            this.ValidationRules.AddRule<ChangePODetailSupplier>(AltVendorMustMatchSupplierAndItem, AltVendorNoProperty, 2);
        }

        /// <summary>
        /// A PONumber is needed only when an existing PO is the target. With CreateNewPO set, the
        /// rule passes regardless of PONumber.
        /// </summary>
        protected static bool PONumberRequiredUnlessCreatingNew(ChangePODetailSupplier target, RuleArgs e)
        {
            bool result = true;
            if (!target.CreateNewPO)
            {
                result = CustomRules.ValueRequiredForNullableField<int>(target, e);
            }
            return result;
        }

        /// <summary>
        /// Nullable ints compare equal when both are null, so a null PONumber also fails this rule
        /// when the detail has no PO number.
        /// </summary>
        protected static bool DestinationPOMustBeDifferentPO(ChangePODetailSupplier target, RuleArgs e)
        {
            bool result = true;
            if (target.PONumber == target.PODetailObject.PONumber)
            {
                e.Description = Resources.IDS_MSG_DESTINATIONPOMUSTDIFFER;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Runs only at the client execution location. A differing site between the destination PO
        /// and the source PO is reported with Warning severity, naming both site ids.
        /// </summary>
        protected static bool WarnIfSiteProfileMismatch(ChangePODetailSupplier target, RuleArgs e)
        {
            bool result = true;
            if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client)
            {
                if (target.DestinationPOObject != null)
                {
                    if (!string.Equals(target.DestinationPOObject.SiteID, target.PODetailObject.PO.SiteID))
                    {
                        result = false;
                        e.Severity = RuleSeverity.Warning;
                        e.Description = string.Format(Resources.IDS_MSG_WARNSITEPROFILEMISMATCH,
                            target.DestinationPOObject.SiteID, target.PODetailObject.PO.SiteID);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs only on the client with a destination PO. The transition table is indexed by the
        /// destination status number, with 0 used when it is null. When that status allows changes,
        /// the amount is quantity times cost, each 0 when null, e.g. 4 × 12.50 gives 50.00.
        /// CanApprovePO returning false is an error, while a true result that carries a message
        /// becomes a warning. A passing result must also satisfy the nullable-value check.
        /// </summary>
        protected static bool CannotExceedPOApprovalLimit(ChangePODetailSupplier target, RuleArgs e)
        {
            bool result = true;
            if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client)
            {
                if (target.DestinationPOObject != null)
                {
                    if (POStatusTransition.NullPOStatusTrans[(int)target.DestinationPOObject.POStatusNo.GetValueOrDefault()].IsFlagSet(POStatusTransitionFlags.CanChangePO))
                    {
                        decimal dollarAmount = (target.PODetailObject.Quantity ?? 0) * (target.PODetailObject.Cost ?? 0M);
                        string message;
                        result = PO.CanApprovePO(target.DestinationPOObject.POApproverID, target.DestinationPOObject.PONumber,
                            dollarAmount, Resources.IDS_MSG_POEXCEEDLIMITSCHANGE, out message);
                        if (!result)
                        {
                            e.Severity = RuleSeverity.Error;
                        }
                        else if (!string.IsNullOrEmpty(message))
                        {
                            result = false;
                            e.Severity = RuleSeverity.Warning;
                        }
                    }
                    result = result && CustomRules.ValueRequiredForNullableField<int>(target, e);
                }
            }
            return result;
        }

        /// <summary>
        /// Applies only when both an alternate vendor and an item number exist. The
        /// alternate-vendor row must belong to the selected vendor and to this item, and the
        /// message names the blanket PO when the row has one.
        /// </summary>
        protected static bool AltVendorMustMatchSupplierAndItem(ChangePODetailSupplier target, RuleArgs e)
        {
            bool result = true;
            if (target.VAltVendorObject != null && !string.IsNullOrEmpty(target.ItemNumber))
            {
                if (target.VAltVendorObject.VendorNumber != target.VendorNumber
                    || target.VAltVendorObject.ItemNumber != target.ItemNumber)
                {
                    string blanketPO = target.VAltVendorObject.BlanketNumber;
                    if (string.IsNullOrEmpty(blanketPO))
                    {
                        e.Description = string.Format(Resources.IDS_MSG_ITEMCANNOTBEPURCHASEDFROMVENDOR,
                            target.ItemNumber, target.VAltVendorObject.VendorNumber);
                    }
                    else
                    {
                        e.Description = string.Format(Resources.IDS_MSG_ITEMCANNOTBEPURCHASEDFROMVENDORBLANKET,
                            target.ItemNumber, target.VAltVendorObject.VendorNumber, blanketPO);
                    }
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Checked only when moving to an existing PO with vendor, item and destination present.
        /// The destination's vendor must equal VendorNumber, and with an alternate vendor the
        /// blanket numbers must match exactly, so null and empty count as different.
        /// </summary>
        protected static bool DestinationPOMustMatchSupplierAndItem(ChangePODetailSupplier target, RuleArgs e)
        {
            bool result = true;
            if (!target.CreateNewPO && !string.IsNullOrEmpty(target.VendorNumber) &&
                !string.IsNullOrEmpty(target.ItemNumber) && target.DestinationPOObject != null)
            {
                if (!target.VendorNumber.Equals(target.DestinationPOObject.Vendor) ||
                    (target.VAltVendorObject != null &&
                    !string.Equals(target.VAltVendorObject.BlanketNumber, target.DestinationPOObject.BlanketPO)))
                {
                    e.Description = Resources.IDS_MSG_DESTINATIONPOMUSTMATCHSUPPLIERBLANKETPO;
                    result = false;
                }
            }
            return result;
        }
    }
}
