/*
 * Holds three business objects built on TransactionableObject. ItemSubstitute carries an item
 * number, a cross-reference type and a needed quantity. MergeObject folds one IMergable record
 * into another on Update and writes an event log entry. Its validation rules first reject a
 * missing side, a self-merge, the DEFAULT key and some inventory item cases. PickItemObject drives
 * a picking view: its setters clear the cached reservation list, and the next read of Reservations
 * rebuilds the SQL filter, reloads the list and selects the first row as CurrentDetail. Setting
 * CurrentDetail recomputes the reservation counts, the reserved sums and the on-hand sums with
 * direct SQL queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;

using static ValviVik.PrireZa.BOL.Properties.Resources;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Properties;
using ValviVik.PrireZa.Data.Util;

using CMProperties = ValviVik.PrireZa.Data.Properties.Settings;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Serializable business object whose three values live in registered property slots, so every
    /// read and write goes through GetProperty and SetProperty and the base class's change
    /// tracking.
    /// </summary>
    [Serializable]
    public class ItemSubstitute
        : TransactionableObject<ItemSubstitute>
    {
        #region Constructors

        /// <summary>
        /// Protected, so code outside the class hierarchy cannot call new ItemSubstitute()
        /// directly.
        /// </summary>
        protected ItemSubstitute()
        {
        }

        #endregion

        #region Properties
        
        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty(new PropertyInfo<string>("ItemNumber"));
        public string ItemNumber
        {
            get
            {
                return GetProperty(ItemNumberProperty);
            }
            set
            {
                SetProperty(ItemNumberProperty, value);
            }
        }

        /// <summary>
        /// XRefType also serves as the one-based position that RelationshipTypeObject reads from
        /// the relationship type list.
        /// </summary>
        private static PropertyInfo<int> XRefTypeProperty = RegisterProperty(new PropertyInfo<int>("XRefType"));
        public int XRefType
        {
            get
            {
                return GetProperty(XRefTypeProperty);
            }
            set
            {
                SetProperty(XRefTypeProperty, value);
            }
        }

        private static PropertyInfo<int> NeedQuantityProperty = RegisterProperty(new PropertyInfo<int>("NeedQuantity"));
        public int NeedQuantity
        {
            get
            {
                return GetProperty(NeedQuantityProperty);
            }
            set
            {
                SetProperty(NeedQuantityProperty, value);
            }
        }

        /// <summary>
        /// Object representation of the RelationshipType property.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public NameValueListBase<int, string>.NameValuePair RelationshipTypeObject
        {
            get
            {
                // The list is indexed by XRefType - 1, so the key is taken as one more than the
                // pair's position: XRefType 1 reads the first pair and XRefType 3 reads the third.
                return ValviVik.PrireZa.Data.NameValueLists.RelationshipTypeList.GetList()[this.XRefType - 1];
            }
            set
            {
                // Only the key is stored and the getter reads the pair again from the list, so a
                // set followed by a get returns the same pair only when that pair's key equals its
                // position plus one.
                this.XRefType = value.Key;
            }
        }

        #endregion
    }

    /// <summary>
    /// Describes one merge of Source into Destination; EntityType names the kind of record and is
    /// written upper-cased into the event log.
    /// </summary>
    [Serializable]
    public class MergeObject
        : TransactionableObject<MergeObject>
    {
        #region Properties

        private static PropertyInfo<IMergable> SourceProperty = RegisterProperty(new PropertyInfo<IMergable>("Source"));
        public IMergable Source
        {
            get
            {
                return GetProperty(SourceProperty);
            }
            set
            {
                SetProperty(SourceProperty, value);
            }
        }

        private static PropertyInfo<IMergable> DestinationProperty = RegisterProperty(new PropertyInfo<IMergable>("Destination"));
        public IMergable Destination
        {
            get
            {
                return GetProperty(DestinationProperty);
            }
            set
            {
                SetProperty(DestinationProperty, value);
            }
        }

        private static PropertyInfo<Type> EntityTypeProperty = RegisterProperty(new PropertyInfo<Type>("EntityType"));
        public Type EntityType
        {
            get
            {
                return GetProperty(EntityTypeProperty);
            }
            set
            {
                SetProperty(EntityTypeProperty, value);
            }
        }

        #endregion

        #region Constructors

        private MergeObject()
        {
        }

        /// <summary>
        /// Sets only the entity type; Source and Destination stay null, so MustHaveSource and
        /// MustHaveDestination fail until both are assigned.
        /// </summary>
        private MergeObject(Type entityType)
        {
            this.EntityType = entityType;
        }

        /// <summary>
        /// EntityType comes from the runtime type of source, so a null source throws here before
        /// Source is ever set.
        /// </summary>
        private MergeObject(IMergable source)
            : this(source.GetType())
        {
            this.Source = source;
        }

        /// <summary>
        /// Chains through the single-source constructor, so EntityType and Source are set before
        /// Destination.
        /// </summary>
        private MergeObject(IMergable source, IMergable destination)
            : this(source)
        {
            this.Destination = destination;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Factory for a merge whose sides are filled in later through the Source and Destination
        /// properties.
        /// </summary>
        public static MergeObject Create(Type t)
        {
            return new MergeObject(t);
        }

        public static MergeObject Create(IMergable source)
        {
            return new MergeObject(source);
        }

        public static MergeObject Create(IMergable source, IMergable destination)
        {
            return new MergeObject(source, destination);
        }

        #endregion

        #region Base Class Overrides

        /// <summary>
        /// Runs the merge inside the given transaction context: Destination.TryMerge(Source) does
        /// the work, its result replaces Destination, and then an SFPMerge event is logged.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            // Both keys are captured before TryMerge replaces Destination; destinationKey holds
            // the Source record's key and sourceKey the Destination record's key, and they reach
            // the log in that order.
            object destinationKey = this.Source.GetPrimaryKeyValue();
            object sourceKey = this.Destination.GetPrimaryKeyValue();

            this.Destination = (IMergable)this.Destination.TryMerge(this.Source);

            // The entry uses the Source key as its text and passes both keys plus the upper-cased
            // entity type name as arguments for the IDS_KEYSMERGEDTOSINTABLES message, with
            // IDS_RENAME as the action.
            EventLog.LogAnEvent
            (
                IDS_KEYSMERGEDTOSINTABLES,
                EventLogTypes.SFPMerge,
                IDS_RENAME,
                destinationKey.ToString(),
                destinationKey, sourceKey, this.EntityType.Name.ToUpperInvariant()
            );
        }

        #endregion

        #region Business Rules

        protected override void AddBusinessRules()
        {
            // Base class rules are kept before the merge-specific rules are added.
            base.AddBusinessRules();
            
            // The self-merge rule is attached to Destination and the default-site and inventory
            // rules to Source, so each failure is reported against that property.
            this.ValidationRules.AddRule<MergeObject>(CantMergeItemIntoItself, "Destination");
            this.ValidationRules.AddRule<MergeObject>(MustHaveSource, "Source");
            this.ValidationRules.AddRule<MergeObject>(MustHaveDestination, "Destination");
            this.ValidationRules.AddRule<MergeObject>(CannotMergeDefaultSite, "Source");

            // The true flag makes the dependency work both ways, so changing either Source or
            // Destination rechecks the other's rules; CheckInvItemCanBeMerged, though attached to
            // Source, therefore also reruns when Destination changes.
            this.ValidationRules.AddDependentProperty("Source", "Destination", true);
            this.ValidationRules.AddRule<MergeObject>(CheckInvItemCanBeMerged, "Source");
        }

        /// <summary>
        /// Passes when either side is null, so that only MustHaveSource or MustHaveDestination
        /// reports the gap.
        /// </summary>
        private static bool CantMergeItemIntoItself(MergeObject target, RuleArgs e)
        {
            if (target.Source == null || target.Destination == null)
            {
                return true;
            }

            // Records count as the same when their ToString() texts match, ignoring case under the
            // current culture; for example "ab-1" against "AB-1" fails the rule.
            if (string.Equals(target.Destination.ToString(), target.Source.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                e.Severity = RuleSeverity.Error;
                e.Description = "A record cannot be merged with itself";
                return false;
            }

            return true;
        }

        private static bool MustHaveSource(MergeObject m, RuleArgs e)
        {
            if (m.Source == null)
            {
                e.Severity = RuleSeverity.Error;
                e.Description = "A source must be specified";
                return false;
            }

            return true;
        }

        private static bool MustHaveDestination(MergeObject m, RuleArgs e)
        {
            if (m.Destination == null)
            {
                e.Severity = RuleSeverity.Error;
                e.Description = "A destination must be specified";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs only when both sides are set and Source is exactly INVENTRY, since GetType equality
        /// does not match subclasses; Destination is then cast to INVENTRY as well.
        /// </summary>
        private static bool CheckInvItemCanBeMerged(MergeObject m, RuleArgs e)
        {
            if (m.Source != null && m.Destination != null)
            {
                if (m.Source.GetType() == typeof(INVENTRY))
                {
                    string sItemSource = ((INVENTRY)m.Source).ItemNumber;
                    ItemTypes itDestTypecode = (ItemTypes)((INVENTRY)m.Destination).ItemType.GetValueOrDefault();
                    ItemTypes itSourceTypecode = (ItemTypes)((INVENTRY)m.Source).ItemType.GetValueOrDefault();

                    // The bin override check applies only when both item numbers have at least one
                    // ALTVENDOR row.
                    if ((SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT COUNT(*) FROM ALTVENDOR WHERE ITEMNUMBER={0}"
                            , ((INVENTRY)m.Source).ItemNumber) > 0) &&
                        (SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT COUNT(*) FROM ALTVENDOR WHERE ITEMNUMBER={0}"
                            , ((INVENTRY)m.Destination).ItemNumber) > 0))
                    {
                        int xcount;
                        // Counts the Source item's STATION rows that have a nonzero
                        // OVRALTVENDORNO; any such row blocks the merge and the count goes into
                        // the message, so two such bins give xcount 2.
                        if ((xcount = SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT COUNT(*) FROM STATION "
                                                            + "WHERE ITEM={0} "
                                                            + "AND OVRALTVENDORNO<>0"
                                ,((INVENTRY)m.Source).ItemNumber)) > 0)
                            {
                                e.Description = String.Format(IDS_MSG_BINSUPPLIEROVERRIDESEXIST,
                                    xcount, ((INVENTRY)m.Source).ItemNumber);
                                e.Severity = RuleSeverity.Error;
                                return false;
                            }
                    }

                    // Once the vendor check passes, items of the same ItemType always merge; a
                    // missing ItemType reads as 0 through GetValueOrDefault on both sides.
                    if (itDestTypecode == itSourceTypecode)
                        return true;

                    // When the types differ, only a kit header source is checked further: it is
                    // refused while any KIT row has it as KITNUMBER, and every other pair of types
                    // passes.
                    if (itSourceTypecode == ItemTypes.KitHeader)
                    {
                        int xcount = KIT.Count("KITNUMBER = {0}", sItemSource);
                        if (xcount > 0)
                        {
                            e.Description = String.Format(IDS_MSG_NOMERGEONKIT, sItemSource, xcount);
                            e.Severity = RuleSeverity.Error;
                            return false;
                        }
                    }
                }
                else
                    return true;

            }

            return true;

        }

        /// <summary>
        /// Fails when the Source primary key equals the string "DEFAULT"; string.Equals(object) is
        /// false for any key that is not a string, so only string keys can match.
        /// </summary>
        protected static bool CannotMergeDefaultSite(MergeObject target, RuleArgs e)
        {
            bool retVal = true;
            if (target.Source != null && "DEFAULT".Equals(target.Source.GetPrimaryKeyValue()))
            {
                e.Description = string.Format(
                    Resource.IDS_MSG_SYSTEMRECORD,
                    target.Source.GetPrimaryKeyValue()
                    );
                retVal = false;
            }
            return retVal;
        }

        #endregion
    }
    /// <summary>
    /// Holds the settings and computed figures for picking reserved items: which reservation
    /// details to show and, for the current one, how many reservations and units are open and on
    /// hand.
    /// </summary>
    [Serializable]
    public class PickItemObject
        : TransactionableObject<PickItemObject>
    {
        protected PickItemObject()
        {
            // Makes the base class ignore data-binding BeginEdit, CancelEdit and EndEdit calls
            // through IEditableObject for this object.
            this.DisableIEditableObject = true;
        }

        #region Overrides

        /// <summary>
        /// RunLocal makes the CSLA data portal run this create on the calling side instead of a
        /// remote server; the method adds nothing to the base creation.
        /// </summary>
        [Csla.RunLocal]
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
        }		

        #endregion

        #region Private Members

        /// <summary>
        /// Cached result of GetReservations; null means the list must be loaded again on the next
        /// read of Reservations.
        /// </summary>
        private IList<ReservationDetail> _reservations;
        private bool _showZeroQty;
        private bool _showAllCribs;
        private bool _showWalkIns;
        /// <summary>
        /// _cribSpaceId and _cribBin lock the view to one tray; when either is set,
        /// GetReservationsFilter skips the crib list restriction that ShowAllCribs would otherwise
        /// control.
        /// </summary>
        private int _cribSpaceId;
        private string _cribBin;
        /// <summary>
        /// _crib is compared with the current crib's primary crib in GetCribFilter.
        /// </summary>
        private int _crib;
        private string _cribArea;

        #endregion

        #region Public Properties

        public IList<ReservationDetail> Reservations
        {
            get
            {
                // Loads lazily; each setter below that changes a filter value clears the cache
                // through Invalidate, so the next read runs the query again and also resets
                // CurrentDetail.
                if (_reservations == null)
                    GetReservations();

                return _reservations;
            }
        }
        public bool ShowZeroQty
        {
            get
            {
                return _showZeroQty;
            }
            set
            {
                // Invalidates only on a real change, so assigning the same value keeps the loaded
                // list.
                if (_showZeroQty != value)
                {
                    _showZeroQty = value;
                    Invalidate();
                }
            }
        }
        public bool ShowAllCribs
        {
            get
            {
                return _showAllCribs;
            }
            set
            {
                if (_showAllCribs != value)
                {
                    _showAllCribs = value;
                    Invalidate();
                }
            }
        }
        public bool ShowWalkIns
        {
            get
            {
                return _showWalkIns;
            }
            set
            {
                if (_showWalkIns != value)
                {
                    _showWalkIns = value;
                    Invalidate();
                }
            }
        }
        public int CribSpaceId
        {
            get
            {
                return _cribSpaceId;
            }
            set
            {
                if (_cribSpaceId != value)
                {
                    _cribSpaceId = value;
                    Invalidate();
                }
            }
        }
        public string CribBin
        {
            get
            {
                return _cribBin;
            }
            set
            {
                // Bin codes that differ only in case count as equal and do not invalidate the
                // list; null and empty compare as different, so changing one into the other does
                // invalidate.
                if (String.Compare(_cribBin, value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    _cribBin = value;
                    Invalidate();
                }
            }
        }
        private bool IsLockedTray
        {
            get
            {
                // A tray is locked when a bin code is set or the crib space id is positive; zero
                // or negative ids count as unset.
                return !string.IsNullOrEmpty(this.CribBin) || this.CribSpaceId > 0;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses a paged list when ObjectListFactory recommends server mode for this filter,
        /// otherwise a full editable list; both are sorted by reservation priority, then by detail
        /// number.
        /// </summary>
        private void GetReservations()
        {
            SQLFilterBuilder filter = this.GetReservationsFilter();

            if (ObjectListFactory.ServerModeRecommended(typeof(ReservationDetail), filter))
            {
                _reservations = PagedEditableRootListBase<ReservationDetail>.Get(filter.GetFilterString(), "RESERVATIONPRIORITY,RESERVATIONDETAILNO", filter.Parameters);
            }
            else
            {
                _reservations = ReservationDetail.GetEditableRootList(filter.GetFilterString(), "RESERVATIONPRIORITY,RESERVATIONDETAILNO", filter.Parameters);
            }

            // Selecting the first row goes through the CurrentDetail setter, which recomputes the
            // pick summary; an empty result sets it to null, and if a detail was selected before,
            // every total drops to zero.
            if (_reservations.Count > 0)
                this.CurrentDetail = _reservations[0];
            else
                this.CurrentDetail = null;
        }

        /// <summary>
        /// Builds the WHERE text for ReservationDetail in one pass: bins not of type 1 and a parent
        /// reservation that is open or partial, of the chosen walk-in kind and, unless a tray is
        /// locked or all cribs are shown, in the current crib list; then a detail status below
        /// PartialReceive and a stock condition.
        /// </summary>
        private SQLFilterBuilder GetReservationsFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            // Assigning a string replaces the new builder through the type's implicit conversion;
            // this text starts every filter.
            filter = " (BinType IS NULL OR BinType <> 1) ";

            // Opens an EXISTS subquery whose closing parenthesis is appended only after the
            // walk-in and optional crib clauses, so those conditions apply to the parent
            // reservation row.
            filter.AppendFormat("and exists(select * from reservation where reservation.reservationno = reservationdetail.reservationno AND (RESERVATION.RESERVATIONTYPE IS NULL OR RESERVATION.RESERVATIONTYPE <> 2) "
                + "AND (Reservation.ReservationStatus =  {0} OR Reservation.ReservationStatus = {1})"
                , (byte)ReservationStatusEnum.Partial
                , (byte)ReservationStatusEnum.Open
                );

            if (this.ShowWalkIns)
            {
                filter.AppendFormat(" AND Reservation.ReservationType = {0} ", (int)ReservationTypeEnum.WalkIn);
            }
            else
            {
                // Reservations with a null type count as not walk-ins.
                filter.AppendFormat(" AND (Reservation.ReservationType <> {0} OR Reservation.ReservationType IS NULL)", (int)ReservationTypeEnum.WalkIn);
            }

            // Limit results to only the current crib if the user is not showing all cribs
            if (!this.ShowAllCribs && this._cribSpaceId <= 0 && string.IsNullOrEmpty(this._cribBin))
            {
                // With a locked tray this restriction is skipped, and the STATION clause further
                // down narrows by crib space or bin instead.
                filter.AppendWhereSQL("AND", this.GetCribFilter("ReservationCrib"));
            }

            filter.Append(')');

            filter.AppendFormat(" and (ReservationDetail.ReservationDetailStatus IS NULL OR ReservationDetail.ReservationDetailStatus < {0}) ",
                (byte)ReservationDetailStatusEnum.PartialReceive
                );

            // With a locked tray, the item must have a STATION row in that crib space or, when no
            // space id is set, in that bin; the space id wins when both are set. For example,
            // CribSpaceId 7 with ShowZeroQty false adds BinQuantity > 0 and CRIBSPACEID = 7.
            if (this._cribSpaceId > 0 || !string.IsNullOrEmpty(this._cribBin))
            {
                filter.Append(" AND EXISTS (SELECT * FROM STATION WHERE RESERVATIONITEMNUMBER=ITEM");

                if (!this.ShowZeroQty)
                {
                    filter.Append(" AND BinQuantity > 0");
                }

                if (this._cribSpaceId > 0)
                {
                    filter.AppendFormat(" AND STATION.CRIBSPACEID = {0} ", this._cribSpaceId);
                }
                else if (!string.IsNullOrEmpty(this._cribBin))
                {
                    filter.AppendFormat(" AND STATION.CRIBBIN = {0}", this._cribBin);
                }
                filter.Append(')');

            }
            else if (!this.ShowZeroQty)
            {
                // Without a tray lock, the stock condition applies only when zero quantities are
                // hidden, and it checks the summed bin quantity per item and crib from
                // VCRIBITEMSUMMARY.
                filter.Append(" AND EXISTS (SELECT * FROM VCRIBITEMSUMMARY WHERE RESERVATIONITEMNUMBER=VCRIBITEMSUMMARY.ITEM AND SUMBINQUANTITY > 0");

                if (!this.ShowAllCribs)
                {
                    // Passes false, so the primary crib alternative is left out of the stock
                    // check.
                    filter.AppendWhereSQL("AND", this.GetCribFilter("VCRIBITEMSUMMARY.CRIB", false));
                }

                filter.Append(')');

            }
            
            return filter;
        }
        private SQLFilterBuilder GetCribFilter(String fieldName)
        {
            return GetCribFilter(fieldName, true);
        }
        /// <summary>
        /// Combines an optional primary crib alternative with the area crib list for the current
        /// crib, both tested against fieldName.
        /// </summary>
        private SQLFilterBuilder GetCribFilter(String fieldName, bool includePrimaryFilter)
        {
            var crib = ValviVik.PrireZa.Data.Crib.CurrentCrib;
            SQLFilterBuilder filter = new SQLFilterBuilder();

            if (includePrimaryFilter)
            {
                // The primary crib is added only when the current crib has the item-centric option
                // and a primary crib, and that primary differs from _crib; the result then reads
                // (fieldName = primary OR area list).
                if (crib.ItemCentricOption.GetValueOrDefault() != 0 && crib.PrimaryCrib.GetValueOrDefault() != 0)
                {
                    if (crib.PrimaryCrib.GetValueOrDefault() != this._crib)
                    {
                        filter.Append('(');
                        filter.Append(fieldName);
                        filter.AppendFormat(" = {0} OR ", crib.PrimaryCrib);
                    }
                }
            }

            filter.Append(ValviVik.PrireZa.Data.Crib.GetAreaCribListFilter(ValviVik.PrireZa.Data.Crib.CurrentCribNo, fieldName, false));

            // Closes the group opened above; the check looks at the first character of the builder
            // rather than at a flag.
            if (filter[0] == '(')
                filter.Append(')');

            return filter;
        }
        /// <summary>
        /// Builds a STATION filter for picking an item's bins: bins not of type 1 and the item when
        /// one is given, then either the locked tray with positive quantity or, unless all cribs
        /// are shown, the crib list.
        /// </summary>
        public SQLFilterBuilder GetBinFilter(string szItemNumber)
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();
            filter = " (BinType IS NULL OR BinType <> 1) ";
            if (!string.IsNullOrEmpty(szItemNumber))
            {
                filter.AppendWhereSQL("AND", "Item = {0}", szItemNumber);
            }

            if (IsLockedTray)
            {

                // The space id takes precedence over the bin code, and tray lookups here always
                // require BinQuantity > 0 whatever ShowZeroQty says.
                if (this.CribSpaceId > 0)
                {
                    filter.AppendWhereSQL("AND", "STATION.CribSpaceId = {0} AND BinQuantity > 0", this.CribSpaceId);
                }
                else
                {
                    filter.AppendWhereSQL("AND", "STATION.CribBin = {0} AND BinQuantity > 0", this.CribBin);
                }
            }
            else if (!this.ShowAllCribs)
            {
                filter.AppendWhereSQL("AND", this.GetCribFilter("STATION.CRIB", false));
            }
            return filter;
        }

        /// <summary>
        /// Finds the bin in the current crib space that holds the item with stock, choosing the one
        /// with the earliest minimum FIFO date; returns an empty string when no bin matches.
        /// </summary>
        public string GetCribBinFromTray(string szItemNumber)
        {
            string retVal = string.Empty;
            SQLFilterBuilder filter = new SQLFilterBuilder("SELECT STATION.CRIBBIN FROM STATION LEFT JOIN VStationMinFIFODate ON STATION.CRIBBIN=VStationMinFIFODate.CRIBBIN WHERE");
            filter.Append(" (BinType IS NULL OR BinType <> 1) ");
            filter.AppendWhereSQL("AND", "Item = {0}", szItemNumber);
            filter.AppendWhereSQL("AND", "STATION.CribSpaceId = {0} AND BinQuantity > 0", this.CribSpaceId);
            // The LEFT JOIN keeps bins that have no FIFO date row in the result.
            filter.Append(" ORDER BY VStationMinFIFODate.MinBinFIFODate");

            DataTable dt = SQLCommandDataTableParams.Execute(filter.GetFilterString(), "Base", filter.Parameters);
            if (dt.Rows.Count > 0)
            {
                // Only the first column of the first row is used.
                retVal = dt.Rows[0][0].ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Clears only the reservation cache; the totals and CurrentDetail stay as they are until
        /// the next load selects a detail.
        /// </summary>
        public void Invalidate()
        {
            _reservations = null; 
        }

        #endregion
        #region MODAL

        // Totals for the selected tray
        int _TotalTray;
        public int TotalResSelected
        {
            get
            {
                return _TotalTray;
            }
        }
        // Totals for all items in the system for this item
        int _TotalSys;
        public int TotalResAll
        {
            get
            {
                return _TotalSys;
            }
        }


        // Reserved quantity for the selected tray
        int _ReservedQtyTray;
        public int ReservedQtySelected
        {
            get
            {
                return _ReservedQtyTray;
            }
        }

        // Reserved quantity for the whole system
        int _ReservedQtySys;
        public int ReservedQtyAll
        {
            get
            {
                return _ReservedQtySys;
            }
        }

        // On Hand for system 
        int _OHQtySys = -1;
        /// <summary>
        /// -1 marks the figure as not yet computed, so the getter queries through
        /// GetOnHandQuantities; SetActivePickItem also fills it directly.
        /// </summary>
        public int OnHandAll
        {
            get
            {
                if (_OHQtySys == -1)
                {
                    this.GetOnHandQuantities();
                }
                return _OHQtySys;
            }
        }

        // On Hand for the selected tray
        int _OHQtyTray = -1;
        public int OnHandTray
        {
            get
            {
                if (_OHQtyTray == -1)
                {
                    this.GetOnHandQuantities();
                }
                return _OHQtyTray;
            }
        }
        /// <summary>
        /// Get the quantity on hand
        /// </summary>
        private void GetOnHandQuantities()
        {
            // With no current detail nothing is queried and both values stay -1, so OnHandAll and
            // OnHandTray return -1 and query again on every read.
            if (this.CurrentDetail != null)
            {
                this._OHQtySys = WORMapperBusinessBase<STATION>.Sum<int>("BinQuantity"
                    , "Item = {0}"
                    , this.CurrentDetail.ReservationItemNumber
                    );

                // The tray figure uses the object's own crib space id first, otherwise the current
                // detail's reservation bin; if neither is set, _OHQtyTray keeps its previous
                // value.
                if (this._cribSpaceId > 0)
                {
                    this._OHQtyTray = WORMapperBusinessBase<STATION>.Sum<int>("BinQuantity"
                        , "Item = {0} AND CribSpaceId = {1}"
                        , this.CurrentDetail.ReservationItemNumber, this._cribSpaceId
                        );
                }
                else 
                {
                    if (!String.IsNullOrEmpty(this.CurrentDetail.ReservationCribBin))
                    {
                        this._OHQtyTray = WORMapperBusinessBase<STATION>.Sum<int>("BinQuantity"
                            , "Item = {0} AND CribBin = {1}"
                            , this.CurrentDetail.ReservationItemNumber, this.CurrentDetail.ReservationCribBin
                            );
                    }
                }
            }
        }

        ReservationDetail _currentDetail;
        public ReservationDetail CurrentDetail
        {
            get
            {
                return _currentDetail;
            }
            set
            {
                // Compared by reference, so assigning the same detail again does not recompute the
                // summary.
                if (this._currentDetail != value)
                {
                    this._currentDetail = value;
                    this.SetPickSummary();
                }
            }
        }

        /// <summary>
        /// Resolves a CribSpace from CribSpaceId through the registered dependency property;
        /// Browsable(false) hides it from designers and property grids.
        /// </summary>
        private static DependencyPropertyInfo<CribSpace, int> CribSpaceObjectProperty = RegisterProperty(new DependencyPropertyInfo<CribSpace, int>("CribSpaceObject"));
        [System.ComponentModel.Browsable(false)]
        public CribSpace CribSpaceObject
        {
            get
            {
                return GetDependencyProperty(CribSpaceObjectProperty, this.CribSpaceId);
            }
        }

        /// <summary>
        /// The object's CribBin takes precedence over the detail's reservation bin; with no detail
        /// the item number stays empty, which zeroes every figure.
        /// </summary>
        private void SetPickSummary()
        {
            String szItemNumber = String.Empty;
            String szCribBin = this.CribBin;

            if (this.CurrentDetail != null)
            {
                szItemNumber = this.CurrentDetail.ReservationItemNumber;
                if (String.IsNullOrEmpty(szCribBin))
                {
                    szCribBin = this.CurrentDetail.ReservationCribBin;
                }
            }

            SetActivePickItem(szItemNumber, szCribBin, true);
        }

        private void SetActivePickItem(
            string szItemNumber,
            string szCribBin,
            bool bForceRefresh)
        {

            // Zeroes rather than -1, so the lazy on-hand getters do not query again.
            if (string.IsNullOrEmpty(szItemNumber))
            {
                _TotalTray = 0;
                _TotalSys = 0;
                _ReservedQtyTray = 0;
                _ReservedQtySys = 0;
                _OHQtyTray = 0;
                _OHQtySys = 0;
                return;
            }

            SQLFilterBuilder sqlClause;
            SQLFilterBuilder sqlReservationNotComplete;

            // -1 means no crib space. A non-empty bin code is resolved to its STATION crib space
            // id, which then widens the tray figures from that bin to every bin in the same space;
            // for example, bin A1 in space 7 counts all detail rows whose bin lies in space 7.
            int iCribSpaceId = -1;

            if (!string.IsNullOrEmpty(szCribBin))
            {
                iCribSpaceId = WORMapperBusinessBase<STATION>.GetField<int>("CRIBSPACEID", szCribBin);
            }
            
            // this section applies to all totals and quantities - start
            sqlReservationNotComplete = new SQLFilterBuilder();
            // Shared condition for all reservation figures: the parent reservation is open or
            // partial, and the detail status is null or below PartialReceive.
            sqlReservationNotComplete.AppendFormat("(ReservationStatus IN ({0}, {1}) AND (ReservationDetail.ReservationDetailStatus IS NULL OR ReservationDetail.ReservationDetailStatus < {2}))"
                , (byte)ReservationStatusEnum.Open
                , (byte)ReservationStatusEnum.Partial
                , (byte)ReservationDetailStatusEnum.PartialReceive
                );
            // this section applies to all totals and quantities - end

            sqlClause = new SQLFilterBuilder();
            sqlClause.AppendFormat("SELECT COUNT (*) AS THECOUNT FROM ReservationDetail "
                + "LEFT JOIN Reservation ON ReservationDetail.ReservationNo = Reservation.ReservationNo "
                + "WHERE ReservationItemNumber = {0}",
                szItemNumber
                );
            sqlClause.AppendWhereSQL("AND", sqlReservationNotComplete);
            // TotalResAll counts every detail row for the item that is not complete, across all
            // locations.
            _TotalSys = SQLCommandScalarParamsEx<int>.ExecuteScalar(sqlClause.GetFilterString(),
                sqlClause.Parameters);

            // The tray branch runs whenever a bin is given; inside it, a positive space id filters
            // by CribSpaceId through the Station join, otherwise only detail rows reserved against
            // that exact bin are counted.
            if ((iCribSpaceId > 0) || (!String.IsNullOrEmpty(szCribBin)))
            {
                  // Assigning a string replaces the builder; the clause ends with AND, so the
                  // shared condition appended next completes it.
                  sqlClause = "SELECT COUNT (*) AS THECOUNT "
							+"FROM ((ReservationDetail "
							+"LEFT JOIN Station ON ReservationDetail.ReservationCribBin = Station.CribBin) "
							+"LEFT JOIN Reservation ON ReservationDetail.ReservationNo = Reservation.ReservationNo) "
							+"WHERE ";

                if (iCribSpaceId > 0)
                {
                    sqlClause.AppendFormat("ReservationItemNumber = {0} AND CribSpaceId = {1} AND "
                        , szItemNumber
                        , iCribSpaceId
                        );
                }
                else if (!String.IsNullOrEmpty(szCribBin))
                    sqlClause.AppendFormat("ReservationItemNumber = {0} AND ReservationDetail.ReservationCribBin = {1} AND ", szItemNumber, szCribBin);
  
                sqlClause.Append(sqlReservationNotComplete);
                _TotalTray = SQLCommandScalarParamsEx<int>.ExecuteScalar(sqlClause.GetFilterString(),
                    sqlClause.Parameters);
            }
            else
            {
                _TotalTray = 0;
            }

            // Cleared because sqlClause may still hold the tray count text.
            sqlClause.Clear();
            sqlClause.AppendFormat("SELECT SUM (ReservationQuantity) AS THECOUNT FROM ReservationDetail "
                + "LEFT JOIN Reservation ON ReservationDetail.ReservationNo = Reservation.ReservationNo "
                + "WHERE ReservationItemNumber = {0}",
                szItemNumber
                );
            sqlClause.AppendWhereSQL("AND", sqlReservationNotComplete);
            // Sums reserved quantities under the same conditions as TotalResAll.
            _ReservedQtySys = SQLCommandScalarParamsEx<int>.ExecuteScalar(sqlClause.GetFilterString(),
                sqlClause.Parameters);

            if ((iCribSpaceId > 0) || (!String.IsNullOrEmpty(szCribBin)))
            {
                  sqlClause = "SELECT SUM (ReservationQuantity) AS THECOUNT "
							+"FROM (ReservationDetail "
                              + "LEFT JOIN Station ON ReservationDetail.ReservationCribBin= Station.CribBin) "
							+"LEFT JOIN Reservation ON ReservationDetail.ReservationNo = Reservation.ReservationNo "
							+"WHERE ";

                if (iCribSpaceId > 0)
                {
                    sqlClause.AppendFormat("ReservationItemNumber = {0} AND CribSpaceId = {1} AND "
                        , szItemNumber
                        , iCribSpaceId
                        );
                }
                else if (!String.IsNullOrEmpty(szCribBin))
                    sqlClause.AppendFormat("ReservationItemNumber = {0} AND ReservationDetail.ReservationCribBin = {1} AND ", szItemNumber, szCribBin);

                sqlClause.Append(sqlReservationNotComplete);
                _ReservedQtyTray = SQLCommandScalarParamsEx<int>.ExecuteScalar(sqlClause.GetFilterString(),
                    sqlClause.Parameters);
            }
            else
            {
                _ReservedQtyTray = 0;
            }

            // On-hand figures come straight from STATION bin quantities, with no reservation
            // filter.
            _OHQtySys = SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT SUM (BinQuantity) AS THECOUNT FROM Station WHERE Item = {0}"
                , szItemNumber
                );

            // Same order of precedence as the counts: crib space first, then the exact bin,
            // otherwise zero.
            if (iCribSpaceId > 0)
            {
                _OHQtyTray = SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT SUM (BinQuantity) AS THECOUNT FROM Station WHERE Item = {0} AND CribSpaceId = {1}"
                    , szItemNumber, iCribSpaceId
                    );

            }
            else if (!String.IsNullOrEmpty(szCribBin))
            {
                _OHQtyTray = SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT SUM (BinQuantity) AS THECOUNT FROM Station WHERE Item = {0} AND CribBin = {1}"
                    , szItemNumber, szCribBin
                    );
            }
            else
            {
                _OHQtyTray = 0;
            }
        }

        #endregion

        /// <summary>
        /// Returns an empty string, not null, when no detail is selected.
        /// </summary>
        public string ReservationComments
        {
            get
            {
                if (this.CurrentDetail != null)
                    return this.CurrentDetail.ReservationComments;
                else
                    return "";
            }
        }
        public string ReservationSpecialInstructions
        {
            get
            {
                if (this.CurrentDetail != null)
                    return this.CurrentDetail.ReservationSpecialInstructions;
                else
                    return "";
            }
        }

        /// <summary>
        /// Explicit int values, which PickTypeList uses as its keys.
        /// </summary>
        public enum PickType
            : int
        {
            Partial = 0,
            Short = 1,
        }

        /// <summary>
        /// Name/value list over PickType keyed by int, as its base type's generic arguments give.
        /// </summary>
        [Serializable]
        public class PickTypeList
            : EnumNameValueListBase<PickType, int, PickTypeList>
        {
            public PickTypeList()
            {
            }
        }
    }
}
