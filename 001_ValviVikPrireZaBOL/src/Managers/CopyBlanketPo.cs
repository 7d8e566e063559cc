/*
 * Copies or merges the items of one supplier's blanket purchase order into another blanket order,
 * either a new one or an existing one, inside a CSLA business object. Setting the From supplier
 * and number loads the source order and, through validation rules, its item list, expiration date
 * and supplier name. Setting the To supplier, number and mode loads or builds the target order the
 * same way. The rule methods double as loaders, so the property setters, the dependent-property
 * links and the rule priorities together decide when the From and To order objects and item lists
 * are refreshed. A caller fills SelectedBlanketPoItems from BlanketPoItems, then Update writes the
 * target order, its AltVendor rows and optionally inventory records in one transaction and logs
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using System.ComponentModel;
using Csla.Validation;
using ValviVik.PrireZa.BOL.Properties;


namespace ValviVik.PrireZa.BOL.Managers
{
    #region Business Object

    /// <summary>
    /// Holds the state of one copy or merge: the From and To selections as plain properties, the
    /// loaded BlanketPO objects, and the source items with the chosen subset. It is saved through
    /// TransactionableObject, whose Update receives the shared transaction.
    /// </summary>
    [Serializable]
    public class CopyBlanketPo : TransactionableObject<CopyBlanketPo>
    {
        #region Constructors
        protected CopyBlanketPo()
        {
            DisableIEditableObject = true;
        }
        #endregion
        #region Core Methods

        #region DataPortal

        /// <summary>
        /// Sets the defaults: copy into a new order, matching-expiration flag on, inventory left
        /// untouched. These go through the setters rather than LoadProperty, so the rules bound to
        /// IsNewBlanketPo can run here too and prepare a draft To order.
        /// </summary>
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();

            IsNewBlanketPo = true;
            IsCopyWithMatchingExprDate = true;
            IsNewBlanketPrimary = false;
        }

        #endregion

        #region Update

        /// <summary>
        /// Saves in a fixed order: the To order first, so its primary key exists before any
        /// AltVendor row points at it. Then one AltVendor row per selected item, then the optional
        /// inventory changes, then a log entry. Every save takes the same transaction, so the
        /// caller's commit or rollback covers all of them.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            // Update(or Save) the 'To' Blanket PO,
            int intNewBlanketPoNumber;
            // New mode copies the source's custom field values and the chosen expiration date onto
            // the unsaved To order and inserts it. Merge mode uses the order already loaded by
            // LoadTheToBlanketPoObject and does not save it. Both branches cast the key to int.
            if (IsNewBlanketPo)
            {
                // Copies the From order's custom field entries into the To order's collection,
                // array style, starting at index 0.
                FromBlanketPoObject.CustomFields.CopyTo(ToBlanketPoObject.CustomFields, 0);
                ToBlanketPoObject.ExpirationDate = ToExpirationDate;
                ToBlanketPoObject.Update(transaction);
                intNewBlanketPoNumber = (int)ToBlanketPoObject.GetPrimaryKeyValue();
            }
            else
            {
                intNewBlanketPoNumber = (int)ToBlanketPoObject.GetPrimaryKeyValue();
            }

            // Update(or Save) the 'To' Blanket PO for each BlanketPoItems
            AltVendor tmpAltVendor = null;
            // Each selected item gets at most one AltVendor row for its item number, the To
            // supplier and the target key: an existing row is reused, otherwise one is added.
            // Example: merging three selected items where one is already on the target adds two
            // rows, and with IsNewBlanketPrimary set all three inventory records are repointed.
            foreach (var item in this.SelectedBlanketPoItems)
            {
                // load AltVendor
                tmpAltVendor = AltVendor.GetFirst("ItemNumber = {0} AND VendorNumber = {1} AND BlanketPONo = {2}", string.Empty, item.ItemNumber, ToBlanketPoObject.VendorNumber, intNewBlanketPoNumber);
                if (tmpAltVendor == null)
                {
                    // copy the item, from AltVendorWithBlanketPO of the item, to AltVendor (new or existing by 'To' supplierr and blanket po number)
                    tmpAltVendor = ToBlanketPoObject.AltVendorList.AddNew();
                    tmpAltVendor.ItemNumber = item.ItemNumber;
                    tmpAltVendor.VendorNumber = ToBlanketPoObject.VendorNumber;
                    tmpAltVendor.Comments = item.Comments;
                    tmpAltVendor.VendorItemNumber = item.VendorItemNumber;
                    tmpAltVendor.MinOrder = item.MinOrder;
                    tmpAltVendor.CaseSize = item.CaseSize;
                    tmpAltVendor.Cost = item.Cost;
                    tmpAltVendor.Cost1 = item.Cost1;
                    tmpAltVendor.Cost2 = item.Cost2;
                    tmpAltVendor.Cost3 = item.Cost3;
                    tmpAltVendor.Cost4 = item.Cost4;
                    tmpAltVendor.Cost5 = item.Cost5;
                    tmpAltVendor.Cost6 = item.Cost6;
                    tmpAltVendor.BreakQuantity1 = item.BreakQuantity1;
                    tmpAltVendor.BreakQuantity2 = item.BreakQuantity2;
                    tmpAltVendor.BreakQuantity3 = item.BreakQuantity3;
                    tmpAltVendor.BreakQuantity4 = item.BreakQuantity4;
                    tmpAltVendor.BreakQuantity5 = item.BreakQuantity5;
                    tmpAltVendor.BreakQuantity6 = item.BreakQuantity6;
                    tmpAltVendor.SalesTaxable = item.SalesTaxable;
                    tmpAltVendor.AutoPurchase = item.AutoPurchase;
                    tmpAltVendor.DistCost = item.DistCost;
                    tmpAltVendor.UnitOfMeasure = item.UnitOfMeasure;
                    tmpAltVendor.BlanketPONo = intNewBlanketPoNumber;
                    tmpAltVendor.Update(transaction);
                }

                // update inventry altvendorno and vendornumber
                if (IsNewBlanketPrimary)
                {
                    var invObj = INVENTRY.Get(tmpAltVendor.ItemNumber);
                    if (invObj != null)
                    {
                        invObj.AltVendorNo = tmpAltVendor.RecNumber;
                        invObj.VendorNumber = tmpAltVendor.VendorNumber;
                        invObj.Update(transaction);
                    }
                }
            } // end of foreach selecteditem

            // record event log
            EventLog.LogAnEvent(
                "{0} Blanket PO {1} items for Supplier {2} to new Blanket PO {3} for Supplier {4}",
                EventLogTypes.Information,
                "Copied Blanket PO",
                string.Empty,
                IsNewBlanketPo ? "Copied" : "Merged",
                this.FromBlanketPoObject.BlanketNumber,
                this.FromBlanketPoObject.VendorNumber,
                this.ToBlanketPoObject.BlanketNumber,
                this.ToBlanketPoObject.VendorNumber);
        }


        #endregion

        #endregion

        #region Properties (Business)
        // ToSupplier - required

        private static readonly PropertyInfo<string> ToSupplierProperty = RegisterProperty<string>(new PropertyInfo<string>("ToSupplier"));

        /// <summary>
        /// A change reruns the ToBlanketPoNumber rules through the dependent link, and the
        /// SetToSupplierName rule, which fills ToSupplierName.
        /// </summary>
        public string ToSupplier
        {
            get
            {
                return GetProperty<string>(ToSupplierProperty);
            }
            set
            {
                this.SetProperty<string>(ToSupplierProperty, value);
            }
        }

        // ToSupplierName

        private static readonly PropertyInfo<string> ToSupplierNameProperty = RegisterProperty<string>(new PropertyInfo<string>("ToSupplierName"));

        /// <summary>
        /// Filled by SetToSupplierName from the VENDOR lookup.
        /// </summary>
        public string ToSupplierName
        {
            get
            {
                return GetProperty<string>(ToSupplierNameProperty);
            }
            set
            {
                this.SetProperty<string>(ToSupplierNameProperty, value);
            }
        }

        // ToBlanketPoNumber - required

        private static readonly PropertyInfo<string> ToBlanketPoNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ToBlanketPoNumber"));

        public string ToBlanketPoNumber
        {
            get
            {
                return GetProperty<string>(ToBlanketPoNumberProperty);
            }
            set
            {
                // Only a real change loads; assigning the same number does nothing here, so
                // rule-driven reloads go through ValidateToBlanketPoNumber instead.
                if (!String.Equals(value, this.ToBlanketPoNumber))
                {
                    // The object is loaded before the number is stored, and the lookup uses
                    // ToSupplier and IsNewBlanketPo; a later change of either rechecks the number,
                    // which loads the order again.
                    LoadTheToBlanketPoObject(value);

                    this.SetProperty<string>(ToBlanketPoNumberProperty, value);
                }
            }
        }

        // ToExpirationDate

        private static readonly PropertyInfo<DateTime?> ToExpirationDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("ToExpirationDate"));

        /// <summary>
        /// Set by SetToExpirationDate: null in new mode, the existing order's date in merge mode.
        /// In new mode Update writes this value onto the new order.
        /// </summary>
        public DateTime? ToExpirationDate
        {
            get
            {
                return GetProperty<DateTime?>(ToExpirationDateProperty);
            }
            set
            {
                this.SetProperty<DateTime?>(ToExpirationDateProperty, value);
            }
        }

        // FromSupplier

        private static readonly PropertyInfo<string> FromSupplierProperty = RegisterProperty<string>(new PropertyInfo<string>("FromSupplier"));

        /// <summary>
        /// Read by LoadTheFromBlanketPoObject and SetBlanketPoItems, so it needs a value before
        /// FromBlanketPoNumber is set. Unlike ToSupplier, a change here does not reload the From
        /// order.
        /// </summary>
        public string FromSupplier
        {
            get
            {
                return this.GetProperty<string>(FromSupplierProperty);
            }
            set
            {
                this.SetProperty<string>(FromSupplierProperty, value);
            }
        }

        // FromSupplierName

        private static readonly PropertyInfo<string> FromSupplierNameProperty = RegisterProperty<string>(new PropertyInfo<string>("FromSupplierName"));

        public string FromSupplierName
        {
            get
            {
                return GetProperty<string>(FromSupplierNameProperty);
            }
            set
            {
                this.SetProperty<string>(FromSupplierNameProperty, value);
            }
        }

        // FromBlanketPoNumber - required

        private static readonly PropertyInfo<string> FromBlanketPoNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("FromBlanketPoNumber"));

        public string FromBlanketPoNumber
        {
            get
            {
                return GetProperty<string>(FromBlanketPoNumberProperty);
            }
            set
            {
                // A changed number is looked up in storage by FromSupplier before being stored.
                // With no match FromBlanketPoObject becomes null, which
                // ValidateFromBlanketPoNumber reports and the later rules turn into an empty item
                // list and a null date.
                if (!String.Equals(value, this.FromBlanketPoNumber))
                {
                    LoadTheFromBlanketPoObject(value);

                    this.SetProperty<string>(FromBlanketPoNumberProperty, value);
                }
            }
        }

        // FromExpirationDate

        private static readonly PropertyInfo<DateTime?> FromExpirationDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("FromExpirationDate"));

        /// <summary>
        /// Filled by SetFromExpirationDate from the loaded From order.
        /// </summary>
        public DateTime? FromExpirationDate
        {
            get
            {
                return GetProperty<DateTime?>(FromExpirationDateProperty);
            }
            set
            {
                this.SetProperty<DateTime?>(FromExpirationDateProperty, value);
            }
        }

        // IsNewBlanketPrimary

        private static readonly PropertyInfo<bool> IsNewBlanketPrimaryProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsNewBlanketPrimary"));

        /// <summary>
        /// When true, Update points each selected item's inventory record at the target AltVendor
        /// row and the To supplier.
        /// </summary>
        public bool IsNewBlanketPrimary
        {
            get
            {
                return this.GetProperty<bool>(IsNewBlanketPrimaryProperty);
            }
            set
            {
                this.SetProperty<bool>(IsNewBlanketPrimaryProperty, value);
            }
        }

        // IsNewBlanketPo - default to true

        private static readonly PropertyInfo<bool> IsNewBlanketPoProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsNewBlanketPo"));

        /// <summary>
        /// True copies into a new order, false merges into an existing one. A change runs
        /// SetToExpirationDate and, through the two-way dependent link, the ToBlanketPoNumber
        /// rules, which reload the To order for the new mode.
        /// </summary>
        public bool IsNewBlanketPo
        {
            get
            {
                return this.GetProperty<bool>(IsNewBlanketPoProperty);
            }
            set
            {
                this.SetProperty<bool>(IsNewBlanketPoProperty, value);
            }
        }

        // IsCopyWithMatchingExprDate - default to true

        private static readonly PropertyInfo<bool> IsCopyWithMatchingExprDateProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsCopyWithMatchingExprDate"));

        public bool IsCopyWithMatchingExprDate
        {
            get
            {
                return this.GetProperty<bool>(IsCopyWithMatchingExprDateProperty);
            }
            set
            {
                this.SetProperty<bool>(IsCopyWithMatchingExprDateProperty, value);
            }
        }

        // ToblanketPoObject

        private static readonly PropertyInfo<BlanketPO> ToBlanketPoObjectProperty = RegisterProperty<BlanketPO>(new PropertyInfo<BlanketPO>("ToBlanketPoObject"));

        /// <summary>
        /// In new mode this is an unsaved BlanketPO built by LoadTheToBlanketPoObject; in merge
        /// mode it is the stored order, or null when none matches.
        /// </summary>
        public BlanketPO ToBlanketPoObject
        {
            get
            {
                return GetProperty<BlanketPO>(ToBlanketPoObjectProperty);
            }

            set
            {
                // Assigning an order also copies its blanket number into ToBlanketPoNumber. If
                // that number differs, the number setter calls LoadTheToBlanketPoObject, which can
                // replace the assigned object with one looked up or built for ToSupplier.
                this.SetProperty<BlanketPO>(ToBlanketPoObjectProperty, value);

                if (value != null) ToBlanketPoNumber = value.BlanketNumber;
            }
        }

        // FromblanketPoObject

        private static readonly PropertyInfo<BlanketPO> FromBlanketPoObjectProperty = RegisterProperty<BlanketPO>(new PropertyInfo<BlanketPO>("FromBlanketPoObject"));

        public BlanketPO FromBlanketPoObject
        {
            get
            {
                return GetProperty<BlanketPO>(FromBlanketPoObjectProperty);
            }

            set
            {
                // If the number differs, the From number setter looks the order up again by
                // FromSupplier and stores that result in place of the assigned one.
                this.SetProperty<BlanketPO>(FromBlanketPoObjectProperty, value);

                if (value != null) FromBlanketPoNumber = value.BlanketNumber;
            }
        }

        // BlanketPoItems

        private static readonly PropertyInfo<WORMapperBusinessListBase<VAltVendorWithBlanketPO>> BlanketPoItemsProperty = RegisterProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(new PropertyInfo<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>("BlanketPoItems"));

        /// <summary>
        /// C1/Q1/B1 (cost of staring from 1 to 6)
        /// consist of selected FromBlanketPO + selected FromBlanketPo's INVENTRY(only items in selected FromBlanketPO)
        /// </summary>
        public WORMapperBusinessListBase<VAltVendorWithBlanketPO> BlanketPoItems
        {
            // Creates an empty list on first read, so callers never get null from this getter.
            get
            {
                if (!FieldManager.FieldExists(BlanketPoItemsProperty))
                {
                    LoadProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(BlanketPoItemsProperty, WORMapperBusinessListBase<VAltVendorWithBlanketPO>.Create());
                }
                return this.GetProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(BlanketPoItemsProperty);
            }
            set
            {
                this.SetProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(BlanketPoItemsProperty, value);
            }
        }

        // SelectedBlanketPoItems

        private static readonly PropertyInfo<WORMapperBusinessListBase<VAltVendorWithBlanketPO>> SelectedBlanketPoItemsProperty = RegisterProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(new PropertyInfo<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>("SelectedBlanketPoItems"));

        /// <summary>
        /// The subset Update copies. SetBlanketPoItems resets it to an empty list whenever the
        /// source list is reloaded, so a new source starts with nothing selected.
        /// </summary>
        public WORMapperBusinessListBase<VAltVendorWithBlanketPO> SelectedBlanketPoItems
        {
            get
            {
                if (!FieldManager.FieldExists(SelectedBlanketPoItemsProperty))
                {
                    LoadProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(SelectedBlanketPoItemsProperty, WORMapperBusinessListBase<VAltVendorWithBlanketPO>.Create());
                }
                return this.GetProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(SelectedBlanketPoItemsProperty);
            }
            set
            {
                this.SetProperty<WORMapperBusinessListBase<VAltVendorWithBlanketPO>>(SelectedBlanketPoItemsProperty, value);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Uses LoadProperty rather than the ToBlanketPoObject setter. The setter would write
        /// ToBlanketPoNumber and call back into this method. Merge mode looks up the stored order,
        /// leaving null if there is none. New mode reuses the current object only while it is new
        /// and valid, otherwise a fresh BlanketPO is built; either way it takes the current
        /// ToSupplier and number.
        /// </summary>
        private void LoadTheToBlanketPoObject(string p_strNewBlanketNumber)
        {
            if (!IsNewBlanketPo)
            {
                LoadProperty<BlanketPO>(ToBlanketPoObjectProperty,
                    BlanketPO.GetFirst("VendorNumber = {0} and BlanketNumber = {1}", string.Empty, ToSupplier, p_strNewBlanketNumber)
                );
            }
            else
            {
                var blanketPoObject = this.ToBlanketPoObject;

                // An order loaded in merge mode is not new, so switching to new mode builds a
                // fresh object instead of editing the stored one. An invalid draft is also
                // discarded.
                if (blanketPoObject == null || !blanketPoObject.IsValid || !blanketPoObject.IsNew)
                {
                    blanketPoObject = BlanketPO.Create();

                    LoadProperty<BlanketPO>(ToBlanketPoObjectProperty, blanketPoObject);
                }
                // Written on every call, so a reused draft follows later changes of ToSupplier or
                // the number.
                blanketPoObject.VendorNumber = ToSupplier;
                blanketPoObject.BlanketNumber = p_strNewBlanketNumber;
            }
        }

        private void LoadTheFromBlanketPoObject(string strNewBlanketNumber)
        {
            // Matches on FromSupplier and the blanket number. LoadProperty stores the result
            // without going through the FromBlanketPoObject setter, so no number change or second
            // lookup follows.
            var fromBlanketPo = BlanketPO.GetFirst("VendorNumber = {0} and BlanketNumber = {1}", string.Empty, this.FromSupplier, strNewBlanketNumber);
            LoadProperty<BlanketPO>(FromBlanketPoObjectProperty, fromBlanketPo);
        }
        #endregion

        #region Business Rules

        /// <summary>
        /// The number on each rule is its priority, and rules run from low to high within a
        /// property. For FromBlanketPoNumber the order is: required, existence, expiration date,
        /// item list.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(CommonRules.StringRequired, ToSupplierProperty);

            ValidationRules.AddRule(CommonRules.StringRequired, ToBlanketPoNumberProperty);

            // Runs before the uniqueness check because it loads or builds ToBlanketPoObject, whose
            // presence NewBlanketNumberIsUnique tests.
            ValidationRules.AddRule<CopyBlanketPo>(ValidateToBlanketPoNumber, ToBlanketPoNumberProperty, 1);

            ValidationRules.AddRule<CopyBlanketPo>(NewBlanketNumberIsUnique, ToBlanketPoNumberProperty, 2);

            // Several rules here always return true; they exist to fill names, dates and lists as
            // a side effect of validation.
            ValidationRules.AddRule<CopyBlanketPo>(SetToSupplierName, ToSupplierProperty, 3);

            ValidationRules.AddRule(CommonRules.StringRequired, FromSupplierProperty);

            ValidationRules.AddRule<CopyBlanketPo>(SetFromSupplierName, FromSupplierProperty, 4);

            // Bound to IsNewBlanketPo, so switching mode refreshes the To order and its expiration
            // date.
            ValidationRules.AddRule<CopyBlanketPo>(SetToExpirationDate, IsNewBlanketPoProperty, 5);

            ValidationRules.AddRule(CommonRules.StringRequired, FromBlanketPoNumberProperty, 1);
            
            ValidationRules.AddRule<CopyBlanketPo>(ValidateFromBlanketPoNumber, FromBlanketPoNumberProperty, 2);

            ValidationRules.AddRule<CopyBlanketPo>(SetFromExpirationDate, FromBlanketPoNumberProperty, 3);

            ValidationRules.AddRule<CopyBlanketPo>(SetBlanketPoItems, FromBlanketPoNumberProperty, 4);

            // The true flag makes the link two-way: a change of either IsNewBlanketPo or
            // ToBlanketPoNumber rechecks the other's rules.
            ValidationRules.AddDependentProperty(IsNewBlanketPoProperty, ToBlanketPoNumberProperty, true);

            // A change of the To supplier rechecks the number's rules, so the To order is loaded
            // again for that supplier.
            ValidationRules.AddDependentProperty(ToSupplierProperty, ToBlanketPoNumberProperty);

            // In CSLA, once a rule fails, rules with a priority above ProcessThroughPriority are
            // skipped. int.MaxValue keeps every rule running, so the loader rules still refresh
            // the dependent values after an earlier check fails.
            ValidationRules.ProcessThroughPriority = int.MaxValue;
        }


        // Validation rule methodes

        protected static bool ValidateToBlanketPoNumber(CopyBlanketPo target, RuleArgs e)
        {
            bool isValid = true;

            if (!string.IsNullOrEmpty(target.ToBlanketPoNumber))
            {
                // New mode only rebuilds or updates the draft order and cannot fail here;
                // duplicate numbers are left to NewBlanketNumberIsUnique.
                if (target.IsNewBlanketPo)
                {
                    target.LoadTheToBlanketPoObject(target.ToBlanketPoNumber);
                }
                else
                {
                    // A still-new draft left over from new mode is swapped for the stored lookup
                    // before checking, so merge mode checks a stored order.
                    if (target.ToBlanketPoObject != null && target.ToBlanketPoObject.IsNew)
                    {
                        target.LoadTheToBlanketPoObject(target.ToBlanketPoNumber);
                    }

                    // Fails when no order exists for this supplier and number, or when the loaded
                    // order belongs to another supplier. An empty number passes here and is left
                    // to the required rule.
                    if ((target.ToBlanketPoObject == null) || !string.Equals(target.ToSupplier, target.ToBlanketPoObject.VendorNumber))
                    {
                        e.Description = String.Format(Resources.IDS_VENDORBLANKETDOESNOTEXIST, target.ToBlanketPoNumber, target.ToSupplier);
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        protected static bool ValidateFromBlanketPoNumber(CopyBlanketPo target, RuleArgs e)
        {
            var isValid = true;

            // Only a non-empty number with no loaded order fails; an empty number is left to
            // StringRequired.
            if (!String.IsNullOrEmpty(target.FromBlanketPoNumber) && target.FromBlanketPoObject == null)
            {
                e.Description = String.Format(Resources.IDS_VENDORBLANKETDOESNOTEXIST, target.FromBlanketPoNumber, target.FromSupplier);
                isValid = false;
            }

            return isValid;
        }

        protected static bool NewBlanketNumberIsUnique(CopyBlanketPo target, RuleArgs e)
        {
            var isValid = true;

            // Applies only in new mode. With ToSupplier S and number N, any stored order with
            // VendorNumber S and BlanketNumber N makes the count at least 1, and the rule fails.
            if (target.IsNewBlanketPo && target.ToBlanketPoObject != null && BlanketPO.Count("VendorNumber = {0} and BlanketNumber = {1}", target.ToSupplier, target.ToBlanketPoNumber) > 0)
            {
                e.Description = String.Format(Resources.IDS_MSG_DUPLICATERECORD, target.ToBlanketPoNumber);
                isValid = false;
            }

            return isValid;
        }

        protected static bool SetToSupplierName(CopyBlanketPo target, RuleArgs e)
        {
            var result = true;
            if (!String.IsNullOrEmpty(target.ToSupplier))
            {
                // A null result from the lookup is stored as an empty string; an empty ToSupplier
                // leaves the previous name in place.
                var supplierName = VENDOR.GetField<string>("VendorName", target.ToSupplier);
                target.ToSupplierName = supplierName ?? string.Empty;
            }

            return result;
        }

        protected static bool SetFromSupplierName(CopyBlanketPo target, RuleArgs e)
        {
            var result = true;
            if (!String.IsNullOrEmpty(target.FromSupplier))
            {
                // Same lookup and null handling as SetToSupplierName, for the From side.
                var supplierName = VENDOR.GetField<string>("VendorName", target.FromSupplier);
                target.FromSupplierName = supplierName ?? string.Empty;
            }

            return result;
        }

        protected static bool SetToExpirationDate(CopyBlanketPo target, RuleArgs e)
        {
            // Reloads first so the To order matches the current mode before its date is read. In
            // merge mode the stored order's date is copied; new mode clears ToExpirationDate.
            target.LoadTheToBlanketPoObject(target.ToBlanketPoNumber);
            if (target.IsNewBlanketPo)
            {
                target.ToExpirationDate = null;
            }
            else if (!String.IsNullOrEmpty(target.ToSupplier) && target.ToBlanketPoObject != null)
            {
                var exprDate = target.ToBlanketPoObject.ExpirationDate;
                target.ToExpirationDate = exprDate;
            }

            return true;
        }

        protected static bool SetFromExpirationDate(CopyBlanketPo target, RuleArgs e)
        {
            bool result = true;

            // With no From order the date is cleared, so a date from a previous order does not
            // stay on screen.
            if (target.FromBlanketPoObject != null)
            {
                target.FromExpirationDate = target.FromBlanketPoObject.ExpirationDate;
            }
            else
            {
                target.FromExpirationDate = null;
            }

            return result;
        }

        protected static bool SetBlanketPoItems(CopyBlanketPo target, RuleArgs e)
        {
            bool result = true;

            if (target.FromBlanketPoObject != null)
            {
                // Reads the source rows by the From supplier and the order's numeric key
                // BlanketPONo, not its blanket number string.
                var selectedBlanketPoItems = VAltVendorWithBlanketPO.GetList("vendorNumber = {0} and BlanketPONo = {1}", string.Empty, target.FromSupplier, target.FromBlanketPoObject.BlanketPONo);
                // Loads inventory records for items that have an ALTVENDOR row on the same order
                // key, then hands both lists to DescriptionMerger.DoMerge.
                var inventryItemList = INVENTRY.GetReadOnlyList("EXISTS (SELECT * FROM ALTVENDOR WHERE ALTVENDOR.ITEMNUMBER=INVENTRY.ITEMNUMBER AND ALTVENDOR.BLANKETPONO={0})", string.Empty, target.FromBlanketPoObject.BlanketPONo);
                VAltVendorWithBlanketPO.DescriptionMerger.DoMerge(selectedBlanketPoItems, inventryItemList);
                // The selection is reset before the new list is stored, so nothing chosen for an
                // earlier From order carries over.
                target.SelectedBlanketPoItems = WORMapperBusinessListBase<VAltVendorWithBlanketPO>.Create();
                target.BlanketPoItems = selectedBlanketPoItems;
            }
            else
            {
                // With no From order both lists become empty rather than null.
                target.SelectedBlanketPoItems = WORMapperBusinessListBase<VAltVendorWithBlanketPO>.Create();
                target.BlanketPoItems = WORMapperBusinessListBase<VAltVendorWithBlanketPO>.Create();
            }


            return result;
        }

        #endregion
    }

    #endregion

}
