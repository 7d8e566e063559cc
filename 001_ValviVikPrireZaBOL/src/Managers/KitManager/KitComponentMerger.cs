/*
 * Merges the component rows of one kit (the source) into another kit (the destination) inside a
 * caller-supplied transaction. Update loads both kits' KIT rows and their ExtendUserData rows,
 * then runs ExtendedUserDataLoad over each kit to attach each component's user-data row. Only
 * after that does it run KitMergeEngine, which copies unmatched source components and handles
 * matched ones according to MergeOption. The validation rules check both item numbers before a
 * save and record in DuplicatesExist whether the kits share components.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using Csla;
using Csla.WORMapper;
using Csla.Validation;
using ValviVik.PrireZa.Data;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using System.ComponentModel;

namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
    [Serializable()]
    public class KitComponentMerger : TransactionableObject<KitComponentMerger>
    {
        #region MergeOptions enum

        /// <summary>
        /// Typed names for the MERGE_* constants; MergeOption itself is stored as an int, so these
        /// values need a cast when assigned to it.
        /// </summary>
        public enum MergeOptions
        {
            None = KitComponentMerger.MERGE_NODUPLICATES,
            Add = KitComponentMerger.MERGE_COMBINEALWAYS,
            AddShortfall = KitComponentMerger.MERGE_COMBINEMINIMUM,
            Duplicate = KitComponentMerger.MERGE_ADDDUPLICATES,
            Skip = KitComponentMerger.MERGE_SKIPDUPLICATES
        }

        #endregion // MergeOptions enum

        #region Attributes
        public const int MERGE_NODUPLICATES = 0;
        public const int MERGE_COMBINEALWAYS = 1;
        public const int MERGE_COMBINEMINIMUM = 2;
        public const int MERGE_ADDDUPLICATES = 3;
        public const int MERGE_SKIPDUPLICATES = 4;
        
        private static PropertyInfo<string> SourceItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("SourceItemNumber"));
        /// <summary>
        /// Resolves the source INVENTRY object from SourceItemNumber; the existence rule in
        /// AddBusinessRules pairs this property with its number property.
        /// </summary>
        private static DependencyPropertyInfo<INVENTRY, string> SourceItemObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("SourceItemObject"));
        private static PropertyInfo<string> DestItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("DestItemNumber"));
        private static DependencyPropertyInfo<INVENTRY, string> DestItemObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("DestItemObject"));
        private static PropertyInfo<bool> InactivateSourceItemProperty = RegisterProperty<bool>(new PropertyInfo<bool>("InactivateSourceItem"));
        private static PropertyInfo<bool> CreateXREFProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CreateXREF"));
        private static PropertyInfo<int> MergeOptionProperty = RegisterProperty<int>(new PropertyInfo<int>("MergeOption"));
        private static PropertyInfo<bool> DuplicatesExistProperty = RegisterProperty<bool>(new PropertyInfo<bool>("DuplicatesExist"));

        #endregion // Attributes

        #region Constructors

        protected KitComponentMerger()
        {
            DisableIEditableObject = true;  
        }

        #endregion // Constructors

        #region Properties
        public string SourceItemNumber
        {
            get { return GetProperty<string>(SourceItemNumberProperty); }
            set { SetProperty(SourceItemNumberProperty, value); }
        }

        [Browsable(false)]
        public INVENTRY SourceItemObject { get { return GetDependencyProperty<INVENTRY, string>(SourceItemObjectProperty, SourceItemNumber); } }

        /// <summary>
        /// Returns an empty string, not null, when the source number does not resolve to an item.
        /// </summary>
        public string SourceDescription1 
        {   
            get 
            {
                if( SourceItemObject != null )
                {
                    return SourceItemObject.Description1;
                }
                return string.Empty; 
            } 
        }
        
        public string SourceDescription2 
        {   
            get
            {
                if (SourceItemObject != null)
                {
                    return SourceItemObject.Description2;
                }
                return string.Empty;
            }     
        }

        public string DestItemNumber
        {
            get { return GetProperty<string>(DestItemNumberProperty); }
            set { SetProperty(DestItemNumberProperty, value); }
        }

        [Browsable(false)]
        public INVENTRY DestItemObject { get { return GetDependencyProperty<INVENTRY, string>(DestItemObjectProperty, DestItemNumber); } }

        public string DestDescription1 
        { 
            get 
            {
                if (DestItemObject != null)
                {
                    return DestItemObject.Description1;
                }
                return string.Empty;
            } 
        }

        public string DestDescription2 
        {
            get
            {
                if (DestItemObject != null)
                {
                    return DestItemObject.Description2;
                }
                return string.Empty;
            }    
        }

        public bool InactivateSourceItem
        {
            get { return GetProperty<bool>(InactivateSourceItemProperty); }
            set { SetProperty(InactivateSourceItemProperty, value); }
        }

        public bool CreateXREF
        {
            get { return GetProperty<bool>(CreateXREFProperty); }
            set { SetProperty(CreateXREFProperty, value); }
        }

        public int MergeOption
        {
            get { return GetProperty<int>(MergeOptionProperty); }
            set { SetProperty(MergeOptionProperty, value); }
        }

        /// <summary>
        /// Only written by InfoDuplicateItems, so it reflects the last validation run rather than
        /// the current item numbers.
        /// </summary>
        public bool DuplicatesExist
        {
            get { return GetProperty<bool>(DuplicatesExistProperty); }
            protected set { SetProperty(DuplicatesExistProperty, value); }
        }

        #endregion // Properties

        #region Methods

        #region Update


        public override void Update(TransactionContext transaction)
        {
            WORMapperReadOnlyListBase<KIT> list;
            WORMapperEditableRootList<KIT> list1;
            WORMapperBusinessListBase<ExtendUserData> list2;
            WORMapperBusinessListBase<ExtendUserData> list3;

            // Each kit list is ordered by item number then sequence, the same keys
            // CompareKitForMerge uses, and each user-data list is ordered by UDKEY2, the key
            // compared against ItemNumber in the loads below.
            list = KIT.GetReadOnlyList("KITNUMBER={0}", "KIT.ITEMNUMBER, KITSEQUENCE", SourceItemNumber);
            list1 = KIT.GetEditableRootList("KITNUMBER={0}", "KIT.ITEMNUMBER, KITSEQUENCE", DestItemNumber);
            list2 = ExtendUserData.GetList("UDKEY1={0} AND TABLETYPE=0", "UDKEY2", SourceItemNumber);
            list3 = ExtendUserData.GetList("UDKEY1={0} AND TABLETYPE=0", "UDKEY2", DestItemNumber);
            
            (SimpleMergeEngine<KIT, ExtendUserData>.CreateMergeEngine<ExtendedUserDataLoad>
                (list, list2, (x, y) => string.Compare(x.ItemNumber, y.UDKey2), null))
                .DoMerge();

            (SimpleMergeEngine<KIT, ExtendUserData>.CreateMergeEngine<ExtendedUserDataLoad>
                (list1, list3, (x, y) => string.Compare(x.ItemNumber, y.UDKey2), null))
                .DoMerge();

            (new KitMergeEngine(transaction, this, list, list1)).DoMerge();
            
            // The source item is saved in the same transaction as the copied kit rows.
            if (InactivateSourceItem)
            {
                SourceItemObject.InactiveItem = true;
                SourceItemObject.Update(transaction);
            }
        }

        /// <summary>
        /// Orders kits by item number, ignoring case, then by KitSequence with null treated as 0;
        /// for example ("abc", 1) against ("ABC", 2) gives a negative result, and ("abc", null)
        /// against ("ABC", 0) gives 0.
        /// </summary>
        private static int CompareKitForMerge(KIT k1, KIT k2)
        {
            var sortResult = string.Compare(k1.ItemNumber, k2.ItemNumber, true);
            if (sortResult == 0)
            {
                sortResult = (k1.KitSequence ?? 0).CompareTo(k2.KitSequence ?? 0);
            }
            return sortResult;
        }

        #endregion // Update

        #region Validation
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, SourceItemNumberProperty);
            // The priorities set the order of the destination rules: required first, then the
            // source/destination comparison, the locked check, the existence check and finally the
            // duplicate count, so the database query in InfoDuplicateItems comes after the cheaper
            // checks.
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, DestItemNumberProperty, 1); // Priority 1
            ValidationRules.AddRule<KitComponentMerger>(SourceAndDestinationMustBeDifferent, DestItemNumberProperty, 2);
            // Makes a change to SourceItemNumber re-run the DestItemNumber rules, since the
            // comparison and duplicate rules depend on both numbers.
            ValidationRules.AddDependentProperty(SourceItemNumberProperty, DestItemNumberProperty);

            ValidationRules.AddRule<KitComponentMerger>(CheckLockedCertifiedSystem, DestItemNumberProperty, 3);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(SourceItemNumberProperty, SourceItemObjectProperty));
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(DestItemNumberProperty, DestItemObjectProperty), 4); // Priority 4
            ValidationRules.AddRule<KitComponentMerger>(InfoDuplicateItems, DestItemNumberProperty, 5);
        }

        /// <summary>
        /// Compares the numbers ignoring case, so "Kit1" and "KIT1" fail; an empty destination
        /// passes here and is left to the required rule.
        /// </summary>
        protected static bool SourceAndDestinationMustBeDifferent(KitComponentMerger target, RuleArgs e)
        {
            bool result = true;

            if (!string.IsNullOrEmpty(target.DestItemNumber) && target.DestItemNumber.Equals(target.SourceItemNumber, StringComparison.OrdinalIgnoreCase))
            {
                e.Description = "Destination cannot be the same as the source";
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Passes when the destination does not resolve, leaving that case to the existence rule.
        /// </summary>
        protected static bool CheckLockedCertifiedSystem(KitComponentMerger target, RuleArgs e)
        {
            bool result = true;

            if (target.DestItemObject != null)
            {
                // Fails when the destination is a certified system locked with the value 1, or
                // when it is flagged inactive; a null InactiveItem counts as active.
                if ((target.DestItemObject.IsCertifiedSystem && target.DestItemObject.Locked == 1) || target.DestItemObject.InactiveItem.GetValueOrDefault(false))
                {
                    e.Description = string.Format(Properties.Resources.IDS_MSG_KITLOCKED, target.DestItemNumber);
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// One option available for migrating Kit components allows the user to MERGE_NODUPLICATES.
        /// If 1 or more compenent items already exist, the destination item should Inform the user that a duplicate(s) exist.
        /// </summary>
        protected static bool InfoDuplicateItems(KitComponentMerger target, RuleArgs e)
        {
            // Breaks with Information severity rather than an error, so the duplicates are
            // reported as a message; the rule's real output is the DuplicatesExist flag.
            bool result = true;

            // Can only check if duplicates exist when the destination item is valid, and DestItemNumber is different from Source
            if (target.SourceItemObject != null && target.DestItemObject != null && !target.DestItemObject.Equals(target.SourceItemObject))
            {
                // Check for duplicate items
                int duplicateItems = KIT.Count("KITNUMBER={0} AND KIT.ITEMNUMBER IN (SELECT ITEMNUMBER FROM KIT WHERE KITNUMBER={1})", target.DestItemNumber, target.SourceItemNumber);
                // The query counts destination components whose item number also appears in the
                // source kit; for example, with source components A, B, C and destination
                // components B, C, D the count is 2.
                if (duplicateItems > 0)
                {
                    target.DuplicatesExist = true;
                    e.Description = string.Format("Destination kit '{0}' already has {1} components in common with source kit '{2}'",
                        target.DestItemNumber, duplicateItems, target.SourceItemNumber);
                    e.Severity = RuleSeverity.Information;
                    result = false;
                }
                else
                {
                    target.DuplicatesExist = false;
                }
            }

            return result;
        }

        #endregion // Validation

        #endregion // Methods

        #region KitMergeEngine class

        /// <summary>
        /// Merges source KIT rows (left) into destination KIT rows (right) using
        /// CompareKitForMerge, writing every change through the transaction it was given.
        /// </summary>
        private class KitMergeEngine : SimpleMergeEngine<KIT, KIT>
        {
            public KitMergeEngine(TransactionContext transaction, KitComponentMerger merger, IList<KIT> leftList, IList<KIT> rightlist)
            {
                Transaction = transaction;
                Merger = merger;
                LeftList = leftList;
                RightList = rightlist;
                Comparer = CompareKitForMerge;
            }

            private TransactionContext Transaction { get; set; }

            public KitComponentMerger Merger { get; set; }

            protected override AdvanceFlag UnmatchedLeftItem(KIT leftItem)
            {
                // The copy is re-pointed at the destination kit and saved as a new row; its user
                // data is then copied with no destination row to check against.
                KIT kitToInsert = leftItem.CopyForCreate();
                kitToInsert.KitNumber = Merger.DestItemNumber;
                kitToInsert.Update(Transaction);
                MergeExtendUserData(leftItem, null);
                // The base result advances only the source list, as in ExtendedUserDataLoad.
                return base.UnmatchedLeftItem(leftItem);
            }

            /// <summary>
            /// For every option the method returns MatchAdvanceFlag, including after the duplicate
            /// insert, and an option value outside the five constants writes nothing.
            /// </summary>
            protected override AdvanceFlag MatchedItem(KIT leftItem, KIT rightItem)
            {
                int mergeOption = Merger.MergeOption;

                switch (mergeOption)
                {
                    // Combining quantities:  Add Qty to Add Qty
                    case MERGE_COMBINEALWAYS:
                        // Quantities add with null counted as 0 and the sum is cast to short; for
                        // example 3 on the destination plus 2 from the source gives 5.
                        rightItem.Quantity = (short)((rightItem.Quantity ?? 0) + (leftItem.Quantity ?? 0));
                        rightItem.Update(Transaction);
                        MergeExtendUserData(leftItem, rightItem);
                        break;

                    // Combining quantites:  Only add the shortfall because existing Add Qty is less than incoming Add Qty
                    case MERGE_COMBINEMINIMUM:
                        // Raises the destination quantity only when it is lower; destination 2
                        // with source 5 becomes 5, while destination 6 with source 5 stays 6.
                        if ((rightItem.Quantity ?? 0) < (leftItem.Quantity ?? 0))
                        {
                            rightItem.Quantity = leftItem.Quantity;
                            rightItem.Update(Transaction);
                        }
                        MergeExtendUserData(leftItem, rightItem);
                        break;

                    case MERGE_ADDDUPLICATES:
                        // Reuses the unmatched path, so a matched component is inserted again as a
                        // second row in the destination kit.
                        UnmatchedLeftItem(leftItem);
                        break;

                    case MERGE_NODUPLICATES:
                        break;

                    case MERGE_SKIPDUPLICATES:
                        break;
                }

                return MatchAdvanceFlag;
            }

            /// <summary>
            /// Adds ExtendUserData for a migrated Kit Component if:
            ///     - Incoming KIT row has an ExtendUserData row& Destination KIT Component row doesn't
            ///     - There isn't already an existing ExtendUserData row linked to the destination KIT Component
            /// </summary>
            private void MergeExtendUserData(KIT leftItem, KIT rightItem)
            {
                if (leftItem.ExtendUserDataObject != null)
                {
                    if (rightItem == null || rightItem.ExtendUserDataObject == null)
                    {
                        // Guards against a user-data row for this component already existing under
                        // the destination kit, even when the destination KIT row has none
                        // attached.
                        if (ExtendUserData.Count("UDKEY1={0} and UDKEY2={1} AND TABLETYPE=0", Merger.DestItemNumber, leftItem.ItemNumber) == 0)
                        {
                            ExtendUserData udInsert = leftItem.ExtendUserDataObject.CopyForCreate();
                            // Only UDKey1 is reassigned, moving the copy from the source kit's key
                            // to the destination kit's key.
                            udInsert.UDKey1 = Merger.DestItemNumber;
                            udInsert.Update(Transaction);
                        }
                    }
                }
            }
        }

        #endregion // KitMergeEngine class

        #region ExtendedUserDataLoad class

        /// <summary>
        /// Attaches to each KIT row its matching ExtendUserData row and clears the reference on
        /// rows with no match, so that no row keeps a reference to user data it does not have.
        /// </summary>
        private class ExtendedUserDataLoad : SimpleMergeEngine<KIT, ExtendUserData>
        {
            protected override AdvanceFlag UnmatchedLeftItem(KIT leftItem)
            {
                leftItem.ExtendUserDataObject = null;
                return base.UnmatchedLeftItem(leftItem);
            }

            protected override AdvanceFlag MatchedItem(KIT leftItem, ExtendUserData rightItem)
            {
                leftItem.ExtendUserDataObject = rightItem;
                return MatchAdvanceFlag;
            }
        }

        #endregion // ExtendedUserDataLoad class
    }
}
