/*
 * Selects an item number and relationship type and queries the related substitute items, either
 * per crib bin or summarised by related item and crib. Setting ItemNumber, RelationshipType,
 * ExtraFilter or IsSummarizedByCrib raises FilterChanged so that views can re-read the lists. Each
 * list getter builds a fresh SQL filter and queries again. Validation rules warn when no
 * relationships exist for the item and compare the needed quantity with the selected quantity.
 * When LimitQuantity is set, over-selection becomes an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csla;
using Csla.Core;
using Csla.Validation;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    [Serializable()]
    public class SubstituteItemsSelector : TransactionableObject<SubstituteItemsSelector>
    {
        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty(new PropertyInfo<string>("ItemNumber"));
        private static PropertyInfo<int> RelationshipTypeProperty = RegisterProperty(new PropertyInfo<int>("RelationshipType"));
        private static PropertyInfo<int> NeedQtyProperty = RegisterProperty(new PropertyInfo<int>("NeedQty"));
        private static PropertyInfo<int> SelectedQtyProperty = RegisterProperty(new PropertyInfo<int>("SelectedQty"));
        private static PropertyInfo<bool> IsSummarizedByCribProperty = RegisterProperty(new PropertyInfo<bool>("IsSummarizedByCrib"));
        private static PropertyInfo<bool> LimitQuantityProperty = RegisterProperty(new PropertyInfo<bool>("LimitQuantity"));

        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            // Defaults to relationship type 1 before the first rule check, so a new selector
            // filters by that type rather than by all types.
            this.RelationshipType = 1;
            ValidationRules.CheckRules();
        }

        /// <summary>
        /// Handlers from non-serializable or non-public targets are kept here and dropped when the
        /// object is serialized.
        /// </summary>
        [NonSerialized]
        [NotUndoable()]
        private EventHandler _nonSerializableFilterChangedHandlers;
        /// <summary>
        /// Handlers that can travel with the object. Both handler fields are excluded from undo
        /// snapshots.
        /// </summary>
        [NotUndoable()]
        private EventHandler _serializableFilterChangedHandlers;

        private SQLFilterBuilder _extraFilter;
        /// <summary>
        /// An extra condition ANDed onto the related-item filter; null adds nothing.
        /// </summary>
        public SQLFilterBuilder ExtraFilter
        {
            get { return _extraFilter; }
            set
            {
                _extraFilter = value;
                OnFilterChanged();
            }
        }
        public String ItemNumber
        {
            get
            { 
                return GetProperty(ItemNumberProperty); 
            }
            set
            {
                SetProperty(ItemNumberProperty, value);
                OnFilterChanged();
            }
        }
        private LightWeightDescription<INVENTRY> _itemDescription;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public String ItemDescription
        {
            get 
            {
                if (_itemDescription == null)
                {
                    // Built lazily on first read and then reused; each read looks up the
                    // description for the current ItemNumber.
                    _itemDescription = new LightWeightDescription<INVENTRY>("Description1");
                }
                return _itemDescription != null ? _itemDescription.GetDescription(this.ItemNumber) : string.Empty;
            }
        }

        public int RelationshipType
        {
            get
            { 
                return GetProperty(RelationshipTypeProperty); 
            }
            set
            { 
                SetProperty(RelationshipTypeProperty, value);
                OnFilterChanged();
            }
        }

        public int NeedQty
        {
            get { return GetProperty(NeedQtyProperty); }
            set { SetProperty(NeedQtyProperty, value); }
        }

        public int SelectedQty
        {
            get { return GetProperty(SelectedQtyProperty); }
            set { SetProperty(SelectedQtyProperty, value); }
        }

        public bool IsSummarizedByCrib
        {
            get { return GetProperty(IsSummarizedByCribProperty); }
            set 
            { 
                SetProperty(IsSummarizedByCribProperty, value); 
                OnFilterChanged();
            }
        }

        public bool LimitQuantity
        {
            get { return GetProperty(LimitQuantityProperty); }
            set { SetProperty(LimitQuantityProperty, value); }
        }

        /// <summary>
        /// Runs a new query on every read, sorted by CRIBBIN, and stores the result in the backing
        /// field.
        /// </summary>
        public IList<VItemWithRelatedCribBin> ItemsWithRelatedCribBin
        {
            get
            {
                SQLFilterBuilder filter = getRelatedItemListFilter();

                _itemsWithRelatedCribBin = VItemWithRelatedCribBin.GetList(filter.GetFilterString(), "CRIBBIN", filter.Parameters);

                return _itemsWithRelatedCribBin;
            }
            
        }
        private IList<VItemWithRelatedCribBin> _itemsWithRelatedCribBin;

        /// <summary>
        /// Runs a new query on every read, sorted by related item number then crib.
        /// </summary>
        public IList<VCribRelatedItemSummary> CribRelatedItemSummary
        {
            get
            {
                SQLFilterBuilder filter = getRelatedItemListFilter();

                _cribRelatedItemSummary = VCribRelatedItemSummary.GetList(filter.GetFilterString(), "RELATEDITEMNUMBER, CRIB", filter.Parameters);

                return _cribRelatedItemSummary;
            }
        }
        private IList<VCribRelatedItemSummary> _cribRelatedItemSummary;

        private SQLFilterBuilder getRelatedItemListFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            // An empty or null item number produces an ITEMNUMBER IS NULL condition rather than no
            // condition.
            if (String.IsNullOrEmpty(this.ItemNumber))
            {
                filter.Append("ITEMNUMBER IS NULL");
            }
            else 
            {
                filter.AppendFormat("ITEMNUMBER = {0}", this.ItemNumber);
            }

            // A value of 0 or less leaves relationship type unconstrained, so every type matches.
            if (this.RelationshipType > 0)
			{
                filter.AppendWhereSQL("AND", "RELATIONSHIPTYPEID = {0}", this.RelationshipType);
            }

            if (this._extraFilter != null)
            {
                filter.AppendWhereSQL("AND", this._extraFilter);
            }
            return filter;
        }

        public static string GetItemFilter()
        {
            // Restricts inventory rows to items that have at least one ItemRelationship row, so
            // only items with substitutes are offered.
            return "EXISTS ( SELECT * FROM ItemRelationship WHERE Inventry.itemNumber = ItemRelationship.itemNumber ) ";
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(CommonRules.StringRequired, ItemNumberProperty);

            // NeedQty may not go below 0.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("NeedQty", 0));

            ValidationRules.AddRule<SubstituteItemsSelector>(SubstituteItemsSelector.WarnIfNoSubstitutions, ItemNumberProperty);
            ValidationRules.AddRule<SubstituteItemsSelector>(SubstituteItemsSelector.WarnIfNeedNotEqualSelected, NeedQtyProperty);

            // Linked both ways, so changing either quantity re-runs the need/selected comparison.
            ValidationRules.AddDependentProperty(NeedQtyProperty, SelectedQtyProperty);
            ValidationRules.AddDependentProperty(SelectedQtyProperty, NeedQtyProperty);

            // Changing the relationship type re-runs the ItemNumber rules, including the
            // no-substitutions check.
            ValidationRules.AddDependentProperty(RelationshipTypeProperty, ItemNumberProperty);
        }

        protected static bool WarnIfNeedNotEqualSelected(SubstituteItemsSelector target, RuleArgs e)
        {
            bool result = true;
            // Cleared first so that a passing check leaves no stale message behind.
            e.Description = String.Empty;

            // Any mismatch fails the rule. With need 5 and selected 7, the message reports an
            // excess of 2, as an Error if LimitQuantity is set and as Information otherwise. With
            // need 5 and selected 3, it reports a shortfall of 2, always as Information.
            if (target.SelectedQty != target.NeedQty)
            {
                result = false;
                if (target.SelectedQty > target.NeedQty)
                {
                    int qty = target.SelectedQty - target.NeedQty;

                    e.Description = Properties.Resources.IDS_SELECTEDQUANTITYEXCEEDSNEEDEDQUANTITYBY + qty.ToString();
                    if (target.LimitQuantity)
                        e.Severity = RuleSeverity.Error;
                    else
                        e.Severity = RuleSeverity.Information;
                }
                else
                {
                    int qty = target.NeedQty - target.SelectedQty;

                    e.Description = Properties.Resources.IDS_NEEDEDQUANTITYEXCEEDSSELECTEDQUANTITYBY + qty.ToString();
                    e.Severity = RuleSeverity.Information;
                }
            }
            return result;
        }


        protected static bool WarnIfNoSubstitutions(SubstituteItemsSelector target, RuleArgs e)
        {
            bool result = true;

            // An empty item number is left to the StringRequired rule and passes here.
            if (!string.IsNullOrEmpty(target.ItemNumber))
            {
                // Test that this item has relationships
                SQLFilterBuilder filter = target.getRelatedItemListFilter();
                // Queries the database each time the rule runs, using the same filter as the list
                // getters.
                if (VItemWithRelatedCribBin.Count(filter.GetFilterString(), filter.Parameters) == 0)
                {
                    // Type 0 means all types were searched, so the message names only the item.
                    if (target.RelationshipType == 0)
                    {
                        e.Description = string.Format(Properties.Resources.IDS_NORELATIONSHIPSEXISTFORITEM_0, target.ItemNumber);
                    }
                    else
                    {
                        RelationshipTypeList list = RelationshipTypeList.GetList();
                        string relationshipTypeDescription;
                        // A type id missing from the lookup list is described with the generic
                        // unknown text.
                        if (list.Keys.Contains(target.RelationshipType))
                        {
                            relationshipTypeDescription = list.GetItemByKey(target.RelationshipType).Value;
                        }
                        else
                        {
                            relationshipTypeDescription = Properties.Resources.IDS_UNKNOWN;
                        }
                        e.Description = string.Format(Properties.Resources.IDS_NO_0_RELANTIONSHIPSEXISTFORITEM_1, relationshipTypeDescription, target.ItemNumber);
                    }
                    // A Warning, so a selector with no substitutes is flagged but not made invalid
                    // by this rule alone.
                    e.Severity = RuleSeverity.Warning;
                    result = false;
                }
            }
            return result;
        }


        #region Rule Backing Methods

        public event EventHandler FilterChanged
        {
            add
            {
                // Public methods on serializable types, and public static methods, go to the list
                // that survives serialization. All other handlers go to the non-serialized list.
                if (value.Method.IsPublic
                  && (value.Method.DeclaringType.IsSerializable
                      || value.Method.IsStatic))
                {
                    _serializableFilterChangedHandlers = (EventHandler)System.Delegate.Combine(_serializableFilterChangedHandlers, value);
                }
                else
                {
                    _nonSerializableFilterChangedHandlers = (EventHandler)System.Delegate.Combine(_nonSerializableFilterChangedHandlers, value);
                }
            }
            remove
            {
                // Uses the same test as add, so a handler is removed from the list it was stored
                // in.
                if (value.Method.IsPublic
                  && (value.Method.DeclaringType.IsSerializable
                      || value.Method.IsStatic))
                {
                    _serializableFilterChangedHandlers = (EventHandler)System.Delegate.Remove(_serializableFilterChangedHandlers, value);
                }
                else
                {
                    _nonSerializableFilterChangedHandlers = (EventHandler)System.Delegate.Remove(_nonSerializableFilterChangedHandlers, value);
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnFilterChanged()
        {
            var args = EventArgs.Empty;

            // Non-serializable handlers run before serializable ones.
            if (_nonSerializableFilterChangedHandlers != null)
                _nonSerializableFilterChangedHandlers.Invoke(this, args);

            if (_serializableFilterChangedHandlers != null)
                _serializableFilterChangedHandlers.Invoke(this, args);
        }

        #endregion // Rule Backing Methods

    }

}
