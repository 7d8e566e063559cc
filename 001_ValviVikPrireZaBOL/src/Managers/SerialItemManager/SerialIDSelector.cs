/*
 * Holds the criteria and working state for picking individual serialized gauges of one item. An
 * item number, crib settings, a gauge action type and status options feed GetSerialIDFilter, which
 * builds a SQL filter. SourceItemSerialList fetches ItemSerial rows with that filter and caches
 * both the rows and the filter used, refetching when a newly built filter does not equal the
 * cached one, and it records the row count in AvailableQuantity. Callers move rows into
 * SelectedSerialIDList through Add, Remove and ClearAll, and the validation rules keep
 * SelectedQuantity between 1 and TargetQuantity. Update throws NotSupportedException rather than
 * persisting anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Csla;
using Csla.WORMapper;
using Csla.Core;
using Csla.Data;
using Csla.Security;
using Csla.Serialization;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

using System.ComponentModel;
using Csla.Validation;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// Serializable so the object can travel through the CSLA data portal; event handlers whose
    /// targets may not serialize are kept in separate NonSerialized fields.
    /// </summary>
    [Serializable()]
    public class SerialIDSelector : TransactionableObject<SerialIDSelector>
    {
        #region Variable Declaration
        /// <summary>
        /// Cached inventory row for _itemNumber; the ItemNumber setter clears it and InventoryItem
        /// reloads it on demand.
        /// </summary>
        private INVENTRY _inventryItem;
        /// <summary>
        /// Computed on first read of AllowedCalibrationStatusList and then reused for the life of
        /// the instance.
        /// </summary>
        GaugeStatuses[] _allowedCalibrationStatusList;
        /// <summary>
        /// The filter that produced _sourceItemSerialList, kept so each read can tell whether the
        /// criteria have changed since the fetch.
        /// </summary>
        SQLFilterBuilder _sourceItemSerialFilter;
        IList<ItemSerial> _sourceItemSerialList = null;
        /// <summary>
        /// Serial IDs supplied by the caller for the KitToCal filter; it must be assigned before
        /// that filter is built, because GetSerialIDFilter reads its Count.
        /// </summary>
        IList<string> _sourceSerialIDsList = null;
        IList<ItemSerial> _selectedSerialIDList = null;
        /// <summary>
        /// Handlers that cannot survive serialization; NonSerialized drops them when the object is
        /// serialized, and NotUndoable keeps CSLA n-level undo from snapshotting them.
        /// </summary>
        [NonSerialized][NotUndoable]
        private EventHandler _nonSerializableFilterChangedHandlers;
        /// <summary>
        /// Handlers on public methods of serializable types or on static methods; they stay through
        /// serialization but are still excluded from undo.
        /// </summary>
        [NotUndoable]
        private EventHandler _serializableFilterChangeHandlers;
        /// <summary>
        /// Same split as the filter handlers, for SourceItemNumberChanged subscribers that cannot
        /// be serialized.
        /// </summary>
        [NonSerialized][NotUndoable]
        private EventHandler _nonSerializableItemNumberChangedHandlers;
        [NotUndoable]
        private EventHandler _serializableItemNumberChangedHandlers;
        #endregion //Variable Declaration 

        #region Constructor
        public SerialIDSelector()
        { }
        #endregion //Constructor

        #region Data Access

        #region Create

        /// <summary>
        /// After base initialization, IncludeInactive is seeded from
        /// ItemSerial.AllowIssueInactiveGauge(); LoadProperty bypasses the setter, so no
        /// SourceFilterChanged event or rule check happens during creation.
        /// </summary>
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            LoadProperty<bool>(IncludeInactiveProperty, ItemSerial.AllowIssueInactiveGauge());
        }

        #endregion //Create

        #endregion //Data Access

        #region Properties

        #region Public Properties
        /// <summary>
        /// Plain backing field instead of a registered property; starting empty means
        /// GetSerialIDFilter adds no item number clause until one is set.
        /// </summary>
        private string _itemNumber = string.Empty;

        /// <summary>
        /// Gets an item number
        /// </summary>
        /// <value>The item number.</value>
        public string ItemNumber
        {
            get
            {
                return _itemNumber;
            }
            set
            {
                // Case-insensitive comparison: assigning "abc" while "ABC" is stored is ignored
                // entirely, keeping the stored casing and raising no events.
                if (string.Compare(value, _itemNumber, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    _itemNumber = value;
                    // The field and cache are updated before the notifications, so handlers that
                    // read InventoryItem or rebuild the filter see the new item.
                    _inventryItem = null;
                    PropertyHasChanged("ItemNumber");
                    OnItemNumberChanged();
                    OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// CribBin is used only when GaugeSelectionType is null, as an exact match that AllCribs
        /// switches off.
        /// </summary>
        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        /// <summary>
        /// Gets a crib bin
        /// </summary>
        /// <value>The crib bin.</value>
        public string CribBin
        {
            get
            {
                return GetProperty(CribBinProperty);
            }
            set
            {
                SetProperty(CribBinProperty, value);
            }
        }

        /// <summary>
        /// Upper bound for the selection, enforced by CheckMaxSelectedQuantity; a rule also
        /// requires it to be at least 1.
        /// </summary>
        private static PropertyInfo<int> TargetQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("TargetQuantity"));
        public int TargetQuantity
        {
            get
            {
                return GetProperty(TargetQuantityProperty);
            }
            set
            {
                SetProperty(TargetQuantityProperty, value);
            }
        }

        /// <summary>
        /// Derived from the selection list; reading it creates the empty list if none exists, and
        /// CanReadProperty with true throws if the caller may not read it.
        /// </summary>
        public int SelectedQuantity
        {
            get
            {
                CanReadProperty("SelectedQuantity", true);
                return this.SelectedSerialIDList.Count;
            }
        }

        /// <summary>
        /// Written by SourceItemSerialList after each fetch and reset to 0 by
        /// ClearSourceItemSerialList.
        /// </summary>
        private static PropertyInfo<int> AvailableQuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("AvailableQuantity"));
        public int AvailableQuantity
        {
            get
            {
                return GetProperty(AvailableQuantityProperty);
            }
            set
            {
                SetProperty(AvailableQuantityProperty, value);
            }
        }

        private static PropertyInfo<bool> ProjectCalibrationDatesProperty = RegisterProperty<bool>(new PropertyInfo<bool>("ProjectCalibrationDates"));
        public bool ProjectCalibrationDates
        {
            get
            {
                return GetProperty(ProjectCalibrationDatesProperty);
            }
            set
            {
                SetProperty(ProjectCalibrationDatesProperty, value);
            }
        }


        [Browsable(true)]
        public string Description1
        {
            get
            {
                // Reading InventoryItem may query for the row, so each description read can hit
                // the data layer; with no matching row both descriptions are empty.
                if (this.InventoryItem != null)
                {
                    return this.InventoryItem.Description1;
                }
                return string.Empty;
            }
        }

        [Browsable(true)]
        public string Description2
        {
            get
            {
                if (this.InventoryItem != null)
                {
                    return this.InventoryItem.Description2;
                }
                return string.Empty;
            }
        }

        [Browsable(false)]
        public INVENTRY InventoryItem
        {
            get
            {
                // Reloads when nothing is cached or the cached row belongs to another item number;
                // if INVENTRY.Get returns null, every later read queries again.
                if (_inventryItem == null || _inventryItem.ItemNumber != _itemNumber)
                {
                    _inventryItem = INVENTRY.Get(_itemNumber);
                }
                return _inventryItem;
            }
        }

        /// <summary>
        /// When true, the crib restrictions of both filter branches are skipped.
        /// </summary>
        private static PropertyInfo<bool> AllCribsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AllCribs"));
        [Browsable(false)]
        public bool AllCribs
        {
            get
            {
                return GetProperty(AllCribsProperty);
            }
            set
            {
                SetProperty(AllCribsProperty, value);
            }
        }

        private static PropertyInfo<int> CribProperty = RegisterProperty<int>(new PropertyInfo<int>("Crib"));
        public int Crib
        {
            get
            {
                // Defaults lazily to the current crib number on first read unless a value was set;
                // LoadProperty stores it without a change notification.
                if (!FieldManager.FieldExists(CribProperty))
                {
                    LoadProperty<int>(CribProperty, ValviVik.PrireZa.Data.Crib.CurrentCribNo);
                }
                return GetProperty(CribProperty);
            }
            set
            {
                SetProperty(CribProperty, value);
            }
        }



        /// <summary>
        /// Applies only to ToCal selection, where it keeps gauges whose next certify date is
        /// earlier than this value.
        /// </summary>
        private static PropertyInfo<DateTime?> CalDueDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("CalDueDate"));
        public DateTime? CalDueDate
        {
            get { return GetProperty(CalDueDateProperty); }
            set { SetProperty(CalDueDateProperty, value); }
        }


        /// <summary>
        /// Null selects the general status filter, and a value selects one of the calibration
        /// branches. Setters such as this, Crib, CribBin, AllCribs and CalDueDate raise no
        /// SourceFilterChanged, but SourceItemSerialList still refetches on its next read because
        /// it compares filters.
        /// </summary>
        private static PropertyInfo<GaugeItemActionType?> GaugeSelectionTypeProperty = RegisterProperty<GaugeItemActionType?>(new PropertyInfo<GaugeItemActionType?>("GaugeSelectionType"));
        [Browsable(false)]
        public GaugeItemActionType? GaugeSelectionType
        {
            get { return GetProperty(GaugeSelectionTypeProperty); }
            set { SetProperty(GaugeSelectionTypeProperty, value); }
        }

        private static PropertyInfo<bool> IncludeInactiveProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IncludeInactive"));
        public bool IncludeInactive
        {
            get
            {
                return GetProperty(IncludeInactiveProperty);
            }
            set
            {
                // Comparing first makes OnFilterChanged fire only on a real change; SetProperty
                // alone would not raise SourceFilterChanged.
                if (value != IncludeInactive)
                {
                    SetProperty(IncludeInactiveProperty, value);
                    OnFilterChanged();
                }
            }
        }

        private static PropertyInfo<bool> IncludeAllEligibleForCalibrationProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IncludeAllEligibleForCalibration"));
        public bool IncludeAllEligibleForCalibration
        {
            get
            {
                return GetProperty(IncludeAllEligibleForCalibrationProperty);
            }
            set
            {
                if (value != IncludeAllEligibleForCalibration)
                {
                    SetProperty(IncludeAllEligibleForCalibrationProperty, value);
                    OnFilterChanged();
                }
            }
        }

        /// <summary>
        /// List of gauge statuses that are allowed to pass validation and be sent for calibration
        /// </summary>
        public GaugeStatuses[] AllowedCalibrationStatusList
        {
            get
            {
                if (_allowedCalibrationStatusList == null)
                {
                    // Collects every distinct FromStatus of transitions that lead to IN_CAL. For
                    // example, entries IN_SERVICE→IN_CAL twice and INACTIVE_SERVICE→IN_CAL once
                    // yield two statuses. Later changes to the transition table are not seen by
                    // this instance.
                    _allowedCalibrationStatusList =
                        (from entry in SerialStatusTransition.SerialStatusTrans
                         where entry.ToStatus == GaugeStatuses.IN_CAL
                         select entry.FromStatus).Distinct().ToArray();
                }
                return _allowedCalibrationStatusList;
            }

        }

        /// <summary>
        /// Gets the serial IDs for the item or all serial Id's if item is not set
        /// </summary>
        public IList<ItemSerial> SourceItemSerialList
        {
            get
            {
                // rebuild ItemSerial list on first use or if the filter has changed
                if (_sourceItemSerialList == null || !_sourceItemSerialFilter.Equals(GetSerialIDFilter()))
                {
                    _sourceItemSerialFilter = GetSerialIDFilter();

                    _sourceItemSerialList =
                        ItemSerial.GetList(_sourceItemSerialFilter.GetFilterString(),
                            "SERIALID", _sourceItemSerialFilter.Parameters);

                    // Set through the property setter, so AvailableQuantity raises a change and
                    // its rules run after each fetch.
                    AvailableQuantity = _sourceItemSerialList.Count;
                }
                return _sourceItemSerialList;
            }
        }
        /// <summary>
        /// Dropping both lists forces the next reads to refetch and to start an empty selection;
        /// AvailableQuantity is zeroed with LoadProperty, so only SelectedQuantity gets a change
        /// notification.
        /// </summary>
        public void ClearSourceItemSerialList()
        {
            _selectedSerialIDList = null;
            _sourceItemSerialList = null;
            PropertyHasChanged("SelectedQuantity");
            LoadProperty(AvailableQuantityProperty, 0);
        }
        public IList<string> SourceSerialIDsList
        {
            get
            {
                // CanReadProperty and CanWriteProperty with true throw when authorization denies
                // access, instead of returning false.
                CanReadProperty("SourceSerialIDsList", true); return _sourceSerialIDsList;
            }
            set
            {
                CanWriteProperty("SourceSerialIDsList", true);
                _sourceSerialIDsList = value;
                PropertyHasChanged("SourceSerialIDsList");
            }

        }

        /// <summary>
        /// Build serial ID filter
        /// </summary>
        public SQLFilterBuilder GetSerialIDFilter()
        {
            // Builds one of two shapes. With an action type, it builds the calibration clauses
            // plus an optional crib subquery; without one, it builds a status set plus optional
            // item number and crib bin matches. Each call returns a new builder, which
            // SourceItemSerialList relies on for comparison.
            SQLFilterBuilder filter = new SQLFilterBuilder();
            if (GaugeSelectionType != null)
            {
                bool applyCribFilter = false;
                if (GaugeSelectionType.Value == GaugeItemActionType.ToCal)
                {
                    applyCribFilter = true;
                    // With IncludeAllEligibleForCalibration, any status that can move to IN_CAL
                    // qualifies; otherwise only the two service statuses below do.
                    if (IncludeAllEligibleForCalibration)
                    {
                        filter.Append("ITEMSERIAL.STATUS IN (");
                        foreach (GaugeStatuses s in AllowedCalibrationStatusList)
                        {
                            filter.AppendFormat("{0},", (int)s);
                        }
                        // Each status is written followed by a comma, so the last comma is cut
                        // before closing: statuses A and B give "IN (A,B," and then "IN (A,B)".
                        filter.Remove(filter.Length - 1, 1); // remove last comma
                        filter.Append(')');
                    }
                    else
                    {
                        filter.AppendFormat("ITEMSERIAL.STATUS IN ({0}, {1})",
                            (int)GaugeStatuses.IN_SERVICE,
                            (int)GaugeStatuses.INACTIVE_SERVICE);
                    }

                    if (CalDueDate != null)
                    {
                        // Restricts the result to gauges whose next certify date is before
                        // CalDueDate, joined to the status clause with AND.
                        filter.AppendWhereSQL("AND", "EXISTS (SELECT * FROM Gauge WHERE ItemSerial.SerialID = Gauge.SerialId AND Gauge.NextCertifyDate < {0})",
                            CalDueDate.Value);
                    }
                }
                else if (GaugeSelectionType == GaugeItemActionType.KitToCal)
                {
                    // No crib filter is applied here. With an empty ID list the filter stays
                    // empty; otherwise each ID is appended separately between ", " separators, so
                    // IDs X and Y form one IN list of two entries.
                    if (SourceSerialIDsList.Count > 0)
                    {
                        filter.Append("ITEMSERIAL.SERIALID IN (");
                        bool first = true;

                        foreach (string s in SourceSerialIDsList)
                        {
                            if (!first)
                            {
                                filter.Append(", ");
                            }
                            else
                            {
                                first = false;
                            }
                            filter.AppendFormat("{0}", s);
                        }
                        filter.Append(")");
                    }
                }
                else if (GaugeSelectionType.Value == GaugeItemActionType.FromCal)
                {
                    applyCribFilter = true;
                    // Gauges coming back from calibration must currently be IN_CAL and have a crib
                    // bin assigned.
                    filter.AppendFormat("ITEMSERIAL.CRIBBIN IS NOT NULL AND ITEMSERIAL.STATUS = {0}",
                        (int)GaugeStatuses.IN_CAL);
                }

                // Crib restriction applies to ToCal and FromCal only. It limits CRIBBIN to the
                // STATION crib bins picked by Crib.GetAreaCribListFilter for Crib, which is the
                // current crib if none was set.
                if (applyCribFilter && !AllCribs)
                {
                    filter.AppendWhereSQL("AND", "ITEMSERIAL.CRIBBIN IN (SELECT CRIBBIN FROM STATION WHERE ");
                    filter.Append(ValviVik.PrireZa.Data.Crib.GetAreaCribListFilter(Crib, "CRIB", false));
                    filter.Append(')');
                }
            }
            else
            {
                // IncludeInactive only widens the set by INACTIVE_SERVICE; in-service,
                // awaiting-disposition and in-calibration gauges are always included in this
                // branch.
                if (IncludeInactive)
                {
                    filter.AppendFormat("ITEMSERIAL.STATUS IN ({0}, {1}, {2}, {3})",
                        (int)GaugeStatuses.IN_SERVICE,
                        (int)GaugeStatuses.AWAITING_DISPOSITION,
                        (int)GaugeStatuses.IN_CAL,
                        (int)GaugeStatuses.INACTIVE_SERVICE);
                }
                else
                {
                    filter.AppendFormat("ITEMSERIAL.STATUS IN ({0}, {1}, {2})",
                        (int)GaugeStatuses.IN_SERVICE,
                        (int)GaugeStatuses.AWAITING_DISPOSITION,
                        (int)GaugeStatuses.IN_CAL);
                }

                if (!string.IsNullOrEmpty(ItemNumber))
                {
                    // The leading " AND" is safe because the status clause above is always written
                    // first in this branch.
                    filter.AppendFormat(" AND ItemSerial.ItemNumber = {0}", ItemNumber);
                }

                if (!AllCribs && !string.IsNullOrEmpty(CribBin))
                {
                    filter.AppendFormat(" AND CribBin = {0}", CribBin);
                }
            }

            return filter;
        }

        /// <summary>
        /// Gets the serial ids that we have chosen to select.
        /// </summary>
        [Browsable(false)]
        public IList<ItemSerial> SelectedSerialIDList
        {
            get
            {
                // A BindingList is created on first use, so bound UI lists receive ListChanged
                // notifications as items are added or removed.
                if (_selectedSerialIDList == null)
                {
                    _selectedSerialIDList = new BindingList<ItemSerial>();
                }
                return _selectedSerialIDList;
            }
        }
        /// <summary>Adds a serial ID to the selection.</summary>
        public void Add(ItemSerial s)
        {
            // Duplicates, as judged by ItemSerial equality in Contains, are ignored and raise no
            // notification.
            if (!SelectedSerialIDList.Contains(s))
            {
                SelectedSerialIDList.Add(s);
                // Notifying SelectedQuantity reruns its minimum and maximum rules against
                // TargetQuantity.
                PropertyHasChanged("SelectedQuantity");
            }
        }

        /// <summary>Removes a serial ID from the selection.</summary>
        public void Remove(ItemSerial s)
        {
            // Removing an item that is not selected does nothing and raises nothing.
            if (SelectedSerialIDList.Contains(s))
            {
                SelectedSerialIDList.Remove(s);
                PropertyHasChanged("SelectedQuantity");
            }
        }
        public void ClearAll()
        {
            // Notifies even when the list was already empty; an empty selection then breaks the
            // minimum-of-1 rule.
            SelectedSerialIDList.Clear();
            PropertyHasChanged("SelectedQuantity");
        }
        #endregion //Public Properties

        #endregion //Properties

        #region Methods

        #region Data Access

        /// <summary>
        /// Update always throws NotSupportedException, so this object cannot be persisted through a
        /// TransactionContext.
        /// </summary>
        public override void Update(TransactionContext transaction)
        { throw new NotSupportedException(); }
        #endregion //Data Access
        #region Change Filter event
        public event EventHandler SourceFilterChanged
        {
            add
            {
                // Routing rule: a public method on a serializable type, or any static method, goes
                // to the list kept through serialization; anything else, such as a private form
                // handler, goes to the dropped list. Remove applies the same test, so a handler
                // leaves the list it was added to.
                if (value.Method.IsPublic &&
                    (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableFilterChangeHandlers =
                        (EventHandler)Delegate.Combine(_serializableFilterChangeHandlers, value);
                else
                    _nonSerializableFilterChangedHandlers =
                        (EventHandler)Delegate.Combine(_nonSerializableFilterChangedHandlers, value);
            }
            remove
            {
                if (value.Method.IsPublic &&
                    (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableFilterChangeHandlers =
                        (EventHandler)Delegate.Remove(_serializableFilterChangeHandlers, value);
                else
                    _nonSerializableFilterChangedHandlers =
                        (EventHandler)Delegate.Remove(_nonSerializableFilterChangedHandlers, value);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnFilterChanged()
        {
            // Non-serializable handlers run first, then serializable ones; both receive this
            // object and EventArgs.Empty.
            EventArgs e = EventArgs.Empty;
            if (_nonSerializableFilterChangedHandlers != null)
                //and raise it.
                _nonSerializableFilterChangedHandlers(this, e);
            if (_serializableFilterChangeHandlers != null)
                //and raise it.
                _serializableFilterChangeHandlers(this, e);
        }
        #endregion
        #region Change event
        public event EventHandler SourceItemNumberChanged
        {
            add
            {
                // Same routing test as SourceFilterChanged, so both events split their subscribers
                // the same way.
                if (value.Method.IsPublic &&
                    (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableItemNumberChangedHandlers =
                        (EventHandler)Delegate.Combine(_serializableItemNumberChangedHandlers, value);
                else
                    _nonSerializableItemNumberChangedHandlers =
                        (EventHandler)Delegate.Combine(_nonSerializableItemNumberChangedHandlers, value);
            }
            remove
            {
                if (value.Method.IsPublic &&
                    (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableItemNumberChangedHandlers =
                        (EventHandler)Delegate.Remove(_serializableItemNumberChangedHandlers, value);
                else
                    _nonSerializableItemNumberChangedHandlers =
                        (EventHandler)Delegate.Remove(_nonSerializableItemNumberChangedHandlers, value);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnItemNumberChanged()
        {
            // Raised from the ItemNumber setter before OnFilterChanged, so item-number listeners
            // run before filter listeners.
            EventArgs e = EventArgs.Empty;
            if (_nonSerializableItemNumberChangedHandlers != null)
                //and raise it.
                _nonSerializableItemNumberChangedHandlers(this, e);
            if (_serializableItemNumberChangedHandlers != null)
                //and raise it.
                _serializableItemNumberChangedHandlers(this, e);
        } 
        #endregion
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Because SelectedQuantity must be at least 1, an empty selection is always invalid.
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new Csla.Validation.CommonRules.MinValueRuleArgs<int>("SelectedQuantity", 1));
            ValidationRules.AddRule(CommonRules.IntegerMinValue, new Csla.Validation.CommonRules.MinValueRuleArgs<int>("TargetQuantity", 1));
            // CheckMaxSelectedQuantity bounds the selection from above by TargetQuantity.
            ValidationRules.AddRule<SerialIDSelector>(CheckMaxSelectedQuantity, "SelectedQuantity");
            // Rechecks the SelectedQuantity rules whenever TargetQuantity changes, so lowering the
            // target can break an existing selection.
            ValidationRules.AddDependentProperty("TargetQuantity", "SelectedQuantity");
        }
        protected static bool CheckMaxSelectedQuantity(SerialIDSelector target, RuleArgs e)
        {

            bool result = true;
            // For example, TargetQuantity 3 with 4 selected fails and sets the resource message
            // with the property name and 3; 3 selected passes. The description is set only on
            // failure.
            if (target.SelectedQuantity > target.TargetQuantity)
            {
                e.Description = string.Format(Properties.Resources.IDS_MAXVALUEEXCEEDED, RuleArgs.GetPropertyName(target, e), target.TargetQuantity);
                result = false;
            }
            return result;

        }
        #endregion //Methods
    }
}
