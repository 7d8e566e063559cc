/*
 * ReturnManager gathers what is needed to check items back in: an employee (typed or scanned), a
 * serial or item number, up to six user fields and a crib. From these it builds a SQL filter that
 * finds matching CHECKOUT records, and it holds the chosen ReturnBin entries in ReturnList. Saving
 * walks ReturnList and stores each bin whose Committed flag is clear, either in one transaction
 * per bin or inside a transaction the caller supplies. Each property setter raises its own change
 * event only when the value really changes. Handlers are kept in two fields so that only the
 * serializable ones travel with the object. Validation ties the FOD checks to EmployeeID, so
 * rechecking EmployeeID re-runs them against every bin.
 */
using System;
using System.Collections.Generic;
using Csla;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using System.ComponentModel;
using System.Runtime.Serialization;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;
using ValviVik.PrireZa.Data.Validation;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Util;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data.Validation;


namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	/// <summary>
	/// When an operator checks item back in we have to handle a number of different scenarios. Possible functionality that needs to be handled includes:
	///		<ul>
	///			<li>Return item to a specific fixed location via scanning the item serial -- E.G. A scale. Success here is to simply simply restock the item.</li>
	///			<li>Return an item to a specific location via manually entering the binnumber -- </li>
	///			<li>Items must be returned to the area they were checked out of</li>
	///			<li>Items may be returned to other cribs? Via global setting</li>
	///		</ul>
	/// </summary>
	[Serializable()]
	public class ReturnManager : TransactionableObject<ReturnManager>, IUserValuePrefix, IBatchId, IUserTableDataCache
	{
		#region Initialization

		/// <summary>
		/// Relinks the lazily created pick list to this object after deserialization. When
		/// _pickList is null there is nothing to relink, because the ReturnList getter creates and
		/// links a new list on first use.
		/// </summary>
		protected override void OnDeserialized(StreamingContext context)
		{
			base.OnDeserialized(context);
            
			// Need to set all the parent links on the child collection
			// CSLA is not doing this for us.
			if(_pickList != null)
			{
				_pickList.SetParent(this);
			}
		}

        /// <summary>
        /// Protected, so callers obtain instances through Create. CurrentCrib starts as the current
        /// crib number, and GetCheckOutListFilter uses it whenever AllCribs is false.
        /// </summary>
        protected ReturnManager()
        {
            DisableIEditableObject = true;
            CurrentCrib = Crib.CurrentCribNo;
        }
        #endregion

		#region Business Methods

		#region EmployeeID

		private static PropertyInfo<String> EmployeeIDProperty = RegisterProperty<String>(new PropertyInfo<String>("EmployeeID"));
        public string EmployeeID
        {
            get { return GetProperty<String>(EmployeeIDProperty); }
            set 
            {
                // string.Equals here is the static, null-safe ordinal compare, so null and empty
                // count as different values. EmployeeChanged fires after the new value is stored,
                // so handlers read the new EmployeeID.
                if (!string.Equals(value, EmployeeID))
                {
                    SetProperty<string>(EmployeeIDProperty, value);
                    OnEmployeeChanged();
                }
            }
        }

        /// <summary>
        /// Employee is resolved from the EmployeeID key on each get. The setter goes through
        /// SetDependencyProperty and does not itself call OnEmployeeChanged.
        /// </summary>
        private static DependencyPropertyInfo<EMPLOYEE, string> EMPLOYEEObjectProperty = (DependencyPropertyInfo<EMPLOYEE, string>)RegisterProperty<EMPLOYEE>(new DependencyPropertyInfo<EMPLOYEE,string>("Employee"));
		[System.ComponentModel.Browsable(false)]
		public EMPLOYEE Employee
		{
            get
            {
                return GetDependencyProperty<EMPLOYEE, string>(EMPLOYEEObjectProperty,EmployeeID);
			}
            set
            {
                SetDependencyProperty<EMPLOYEE, string>(EMPLOYEEObjectProperty,value,EmployeeIDProperty);
            }
		}

        /// <summary>
        /// Returns an empty string, not null, when EmployeeID is unset or has no matching EMPLOYEE,
        /// so bindings always get a string.
        /// </summary>
        public string EmployeeName
        {
            get
            {
                if (Employee == null)
                    return string.Empty;

                return Employee.Name;
            }

        }

        /// <summary>
        /// Holds handlers that cannot be serialized. NonSerialized means they are dropped when the
        /// object is serialized, so subscribers of that kind must attach again after a round trip.
        /// </summary>
        [NonSerialized()]
        [NotUndoable()]
        private EventHandler _nonSerializableEmployeeChangedHandlers;

        [NotUndoable()]
        private EventHandler _serializableEmployeeChangedHandlers;

        /// <summary>
        /// A handler goes into the serializable field only when its method is public and is either
        /// static or declared on a serializable type. Every other handler, such as a private method
        /// or an instance method of a non-serializable class, goes into the NonSerialized field.
        /// </summary>
        public event EventHandler EmployeeChanged
        {
            add
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableEmployeeChangedHandlers = (EventHandler)Delegate.Combine(_serializableEmployeeChangedHandlers, value);
                else
                    _nonSerializableEmployeeChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableEmployeeChangedHandlers, value);
            }

            // Removal must apply the same test as add so that it searches the same field the
            // handler was stored in. Delegate.Remove leaves the list unchanged if the handler is
            // not found.
            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableEmployeeChangedHandlers = (EventHandler)Delegate.Remove(_serializableEmployeeChangedHandlers, value);
                else
                    _nonSerializableEmployeeChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableEmployeeChangedHandlers, value);
            }
        }

        ///<Summary>
        ///Fires EmployeeChanged Event
        ///</Summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnEmployeeChanged()
        {

            // Non-serializable handlers always run before serializable ones. Unsubscribed fields
            // are null and are skipped.
            System.EventArgs args = System.EventArgs.Empty;
            if (_nonSerializableEmployeeChangedHandlers != null)
                _nonSerializableEmployeeChangedHandlers(this, args);
            if (_serializableEmployeeChangedHandlers != null)
                _serializableEmployeeChangedHandlers(this, args);
        }

		#endregion

		#region SerialID

		private static PropertyInfo<String> SerialIDProperty = RegisterProperty<String>(new PropertyInfo<String>("SerialID"));
        public string SerialID
        {
            get { return GetProperty<String>(SerialIDProperty); }
            set 
            { 
                // Same change guard as EmployeeID: SerialIDChanged fires only when the value
                // differs by ordinal comparison.
                if(!string.Equals(value,SerialID))
                {
                    SetProperty<string>(SerialIDProperty, value); 
                    OnSerialIDChanged();
                }
            }
        }

        /// <summary>
        /// Defines the <see cref="ItemSerialObjectProperty"/>
        /// </summary>
        private static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty = (DependencyPropertyInfo<ItemSerial, string>)RegisterProperty<ItemSerial>(new DependencyPropertyInfo<ItemSerial, string>("ItemSerialObject"));
        [Browsable(false)]
        public ItemSerial ItemSerialObject
        {
            get
            {
                // Read-only and recomputed from SerialID. It is null when SerialID is empty or
                // unknown, which SerialIDDescription guards against.
                return GetDependencyProperty<ItemSerial, string>(ItemSerialObjectProperty, SerialID);
            }
        }

        [NonSerialized()]
        [NotUndoable()]
        private EventHandler _nonSerializableSerialIDChangedHandlers;

        [NotUndoable()]
        private EventHandler _serializableSerialIDChangedHandlers;

        public event EventHandler SerialIDChanged
        {
            add
            {
                // Same split rule as EmployeeChanged: only public handlers that are static or
                // declared on a serializable type survive serialization.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableSerialIDChangedHandlers = (EventHandler)Delegate.Combine(_serializableSerialIDChangedHandlers, value);
                else
                    _nonSerializableSerialIDChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableSerialIDChangedHandlers, value);
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableSerialIDChangedHandlers = (EventHandler)Delegate.Remove(_serializableSerialIDChangedHandlers, value);
                else
                    _nonSerializableSerialIDChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableSerialIDChangedHandlers, value);
            }
        }

        ///<Summary>
        ///Fires SerialIDChanged Event
        ///</Summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnSerialIDChanged()
        {

            System.EventArgs args = System.EventArgs.Empty;
            if (_nonSerializableSerialIDChangedHandlers != null)
                _nonSerializableSerialIDChangedHandlers(this, args);
            if (_serializableSerialIDChangedHandlers != null)
                _serializableSerialIDChangedHandlers(this, args);
        }
		#endregion

		#region ItemNumber
		private static PropertyInfo<String> ItemNumberProperty = RegisterProperty<String>(new PropertyInfo<String>("ItemNumber"));
        public string ItemNumber
        {
            get { return GetProperty<String>(ItemNumberProperty); }
            set 
            {
                // Same change guard: ItemNumberChanged fires only on a real change, after the new
                // value is stored.
                if(!string.Equals(value,ItemNumber))
                {
                    SetProperty<String>(ItemNumberProperty, value); 
                    OnItemNumberChanged();
                }
            }
        }

        /// <summary>
        /// Defines the <see cref="INVENTRYObjectProperty"/>
        /// </summary>
        private static DependencyPropertyInfo<INVENTRY, String> INVENTRYObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("InventoryObject"));
        [Browsable(false)]
        public INVENTRY InventoryObject
        {
            get
            {
                // Looked up from ItemNumber. It is null when no INVENTRY matches, and
                // ItemDescripton checks for that.
                return GetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, ItemNumber);
            }
        }

        /// <summary>
        /// Falls back to an empty string, so an unknown item number shows a blank description
        /// instead of failing.
        /// </summary>
        public string ItemDescripton
        {
            get
            {
                if (InventoryObject != null)
                    return InventoryObject.Description1;

                return string.Empty;
            }
        }

        [NonSerialized()]
        [NotUndoable()]
        private EventHandler _nonSerializableItemNumberChangedHandlers;

        [NotUndoable()]
        private EventHandler _serializableItemNumberChangedHandlers;

        public event EventHandler ItemNumberChanged
        {
            add
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableItemNumberChangedHandlers = (EventHandler)Delegate.Combine(_serializableItemNumberChangedHandlers, value);
                else
                    _nonSerializableItemNumberChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableItemNumberChangedHandlers, value);
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableItemNumberChangedHandlers = (EventHandler)Delegate.Remove(_serializableItemNumberChangedHandlers, value);
                else
                    _nonSerializableItemNumberChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableItemNumberChangedHandlers, value);
            }
        }

        ///<Summary>
        ///Fires ItemNumberChanged Event
        ///</Summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnItemNumberChanged()
        {

            EventArgs args = EventArgs.Empty;
            if (_nonSerializableItemNumberChangedHandlers != null)
                _nonSerializableItemNumberChangedHandlers(this, args);
            if (_serializableItemNumberChangedHandlers != null)
                _serializableItemNumberChangedHandlers(this, args);
        }

		#endregion

        /// <summary>
        /// The Description1 for the current itemSerial
        /// </summary>
		public string SerialIDDescription
		{
			// Reads ItemDescription1 from the resolved ItemSerial, or returns an empty string when
			// SerialID resolves to nothing.
			get
			{
				if(ItemSerialObject == null)
					return String.Empty;

				return ItemSerialObject.ItemDescription1;
			}
		}

		#region BatchID
		/// <summary>
		/// Nullable, so null means no batch has been assigned. Unlike the other key properties, its
		/// setter raises no custom event.
		/// </summary>
		private static PropertyInfo<Int32?> BatchIdProperty = RegisterProperty<Int32?>(new PropertyInfo<Int32?>("BatchId"));
		/// <summary>
		/// The BatchId is a logical grouping of CHECKOUT records.
		/// </summary>
		/// <value>The batch id.</value>
		public Int32? BatchId
		{
			get { return GetProperty<Int32?>(BatchIdProperty); }
			set { SetProperty<Int32?>(BatchIdProperty, value); }
		}
		#endregion
        #region UserValues

        /// <summary>
        /// The six user fields are plain fields rather than registered properties, so their setters
        /// notify by name through PropertyHasChanged.
        /// </summary>
        private string _User1;

        public string User1
        {
            get { return _User1; }
            set
            {
                // The string != compares by value. A real change marks the property changed and
                // then raises UserFieldContextChanged, unless the lockout counter is above zero.
                if (_User1 != value)
                {
                    _User1 = value;
                    PropertyHasChanged("User1");
                    OnUserFieldContextChanged();
                }
            }
        }

        /// <summary>
        /// Same pattern as User1, and the same pattern holds for User3 through User6.
        /// </summary>
        private string _User2;

        public string User2
        {
            get { return _User2; }
            set
            {
                if (_User2 != value)
                {
                    _User2 = value;
                    PropertyHasChanged("User2");
                    OnUserFieldContextChanged();
                }
            }
        }

        private string _User3;

        public string User3
        {
            get { return _User3; }
            set
            {
                if (_User3 != value)
                {
                    _User3 = value;
                    PropertyHasChanged("User3");
                    OnUserFieldContextChanged();
                }
            }
        }

        private string _User4;

        public string User4
        {
            get { return _User4; }
            set
            {
                if (_User4 != value)
                {
                    _User4 = value;
                    PropertyHasChanged("User4");
                    OnUserFieldContextChanged();
                }
            }
        }

        private string _User5;

        public string User5
        {
            get { return _User5; }
            set
            {
                if (_User5 != value)
                {
                    _User5 = value;
                    PropertyHasChanged("User5");
                    OnUserFieldContextChanged();
                }
            }
        }

        private string _User6;

        public string User6
        {
            get { return _User6; }
            set
            {
                if (_User6 != value)
                {
                    _User6 = value;
                    PropertyHasChanged("User6");
                    OnUserFieldContextChanged();
                }
            }
        }

        /// <summary>
        /// Builds the cache on first access. The field is assigned before LoadUserTableDataCache
        /// runs, so if loading reads the cache back through this property it gets the same instance
        /// instead of starting a second load.
        /// </summary>
        ValviVik.PrireZa.Data.Util.UserTableDataCache IUserTableDataCache.UserTableDataCache
        {
            get
            {
                if (_userTableDataCache == null)
                {
                    _userTableDataCache = new ValviVik.PrireZa.Data.Util.UserTableDataCache();
                    UserTableInfo.LoadUserTableDataCache(this);
                }
                return _userTableDataCache;
            }
        }

        /// <summary>
        /// True as soon as the cache object exists; it does not track whether loading finished.
        /// </summary>
        bool IUserTableDataCache.IsCacheLoaded
        {
            get { return _userTableDataCache != null; }
        }

        private ValviVik.PrireZa.Data.Util.UserTableDataCache _userTableDataCache;

        /// <summary>
        /// Counts nested suppressions. Any value above zero stops UserFieldContextChanged from
        /// firing, and a counter rather than a bool lets suppressing calls nest.
        /// </summary>
        private int _userFieldChangedLockout;

        [NonSerialized()]
        [NotUndoable()]
        private EventHandler _nonSerializableUserFieldContextChangedHandlers;

        [NotUndoable()]
        private EventHandler _serializableUserFieldContextChangedHandlers;

        public event EventHandler UserFieldContextChanged
        {
            add
            {
                // Same serializable/non-serializable split as the other events.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Combine(_serializableUserFieldContextChangedHandlers, value);
                else
                    _nonSerializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableUserFieldContextChangedHandlers, value);
            }

            remove
            {
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Remove(_serializableUserFieldContextChangedHandlers, value);
                else
                    _nonSerializableUserFieldContextChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableUserFieldContextChangedHandlers, value);
            }
        }

        ///<Summary>
        ///Fires UserFieldContextChanged Event
        ///</Summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnUserFieldContextChanged()
        {
            // Skipped while a bulk copy is running. CopyUserFieldsFromEmployee raises it once
            // itself after releasing the lockout.
            if (_userFieldChangedLockout == 0)
            {
                System.EventArgs args = System.EventArgs.Empty;
                if (_nonSerializableUserFieldContextChangedHandlers != null)
                    _nonSerializableUserFieldContextChangedHandlers(this, args);
                if (_serializableUserFieldContextChangedHandlers != null)
                    _serializableUserFieldContextChangedHandlers(this, args);
            }
        }

        /// <summary>
        /// Does nothing when Employee resolves to null. While UserTableInfo copies the employee's
        /// user fields in, the lockout stays raised, so copying six changed fields produces one
        /// UserFieldContextChanged instead of six.
        /// </summary>
        public void CopyUserFieldsFromEmployee()
        {
            if (Employee != null)
                try
                {
                    _userFieldChangedLockout++;
                    UserTableInfo.CopyUserFields(Employee, this);
                }
                finally
                {
                    // Runs in finally, so the counter is always restored and the single event
                    // still fires even if the copy throws; the exception then continues to the
                    // caller.
                    _userFieldChangedLockout--;
                    OnUserFieldContextChanged();
                }
        }

        #endregion

        /// <summary>
        /// The barcode the employee scanned in. In some cases this is handled and
        /// translated into the EmployeeID.
        /// </summary>
        private static PropertyInfo<string> ScannedEmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("ScannedEmployeeID"));
        /// <summary>
        /// Changing the scanned value copies it unchanged into EmployeeID. That runs EmployeeID's
        /// own change guard and EmployeeChanged, and the dependent-property link in
        /// AddBusinessRules makes EmployeeID's rules run again.
        /// </summary>
        public string ScannedEmployeeID
        {
            get { return GetProperty<string>(ScannedEmployeeIDProperty); }
            set 
            { 
                if(!string.Equals(value,ScannedEmployeeID))
                {
                    SetProperty<string>(ScannedEmployeeIDProperty, value);
                    EmployeeID = ScannedEmployeeID;
                }
            }
        }

        #region Utility Methods
        /// <summary>
        /// Returns true for an empty collection. It checks every bin without stopping early, and a
        /// bin counts as committed only if its Committed bit is set. For example, with three bins
        /// where one lacks the bit, the result is false.
        /// </summary>
        public static bool AllItemsCommitted(System.Collections.Generic.ICollection<ReturnBin> bins)
        {
            bool committed = true;
            foreach (ReturnBin b in bins)
            {
                if ((b.Flags & ReturnBinFlags.Committed) != ReturnBinFlags.Committed)
                {
                    committed = false;
                }
            }

            return committed;
        }

        /// <summary>
        /// Clears only the Committed bit and leaves other flags alone. Afterwards IsDirty reports
        /// true, and DataPortal_Update or Update will save every bin in the collection again.
        /// </summary>
        public static void ResetCommitFlag(System.Collections.Generic.ICollection<ReturnBin> bins)
        {
            foreach (ReturnBin b in bins)
            {
                b.Flags &= ~ReturnBinFlags.Committed;
            }
        }

        ///<summary>
        ///A Convenience property since we are only allowing a single item to be returned in a single transaction.
        ///</summary>
        public ReturnBin SingleCheckOut
        {
            // Returns the first entry, or null when the list is empty.
            get
            {
                if (ReturnList.Count > 0)
                    return ReturnList[0];

                return null;
            }

            // Clear followed by Add leaves exactly one entry, the given bin.
            set
            {
                ReturnList.Clear();
                ReturnList.Add(value);
            }
        }

		#endregion

		#region IUserValuePrefix Members

		public string UserValuePrefix
		{
			// An empty prefix is returned for this object's user values.
			get { return String.Empty; }
		}

		#endregion

		#region ReturnList
		public ReturnPickList ReturnList
		{
            get 
            {
                // Created on first access and linked to its parent at once. OnDeserialized repeats
                // the link after a round trip.
                if(_pickList == null)
                {
                    _pickList = new ReturnPickList();
                    _pickList.SetParent(this);
                }
                return _pickList; 
            }
		}


        private ReturnPickList _pickList;
        #endregion
        #region CurrentCrib
        /// <summary>
        /// Defines the <see cref="CurrentCribProperty"/>
        /// </summary>
        private static PropertyInfo<int> CurrentCribProperty = RegisterProperty<int>(new PropertyInfo<int>("CurrentCrib"));
        /// <summary>
        /// Gets or sets the CurrentCrib
        /// </summary>
        public int CurrentCrib
        {
            // A crib number. It is used only when AllCribs is false, to restrict the filter to
            // that crib's stations.
            get { return GetProperty<int>(CurrentCribProperty); }
            set { SetProperty<int>(CurrentCribProperty, value); }
        }
        #endregion

        #region AllCribs
        /// <summary>
        /// Defines the <see cref="AllCribsProperty"/>
        /// </summary>
        private static PropertyInfo<bool> AllCribsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AllCribs"));
        /// <summary>
        /// Gets or sets the AllCribs if specified the filter will not filter on area/crib
        /// </summary>
        public bool AllCribs
        {
            get { return GetProperty<bool>(AllCribsProperty); }
            set { SetProperty<bool>(AllCribsProperty, value); }
        }
        #endregion
        
		#region GetCheckOutListFilter
		/// <summary>
		/// Creates the SQL Filter to be executed in order to populate the potential 
		/// check out list.
		/// </summary>
		public SQLFilterBuilder GetCheckOutListFilter()
		{
			// Each non-empty value among EmployeeID, SerialID and ItemNumber adds one AND
			// condition, with the value passed separately from the SQL text. If all are empty, the
			// user fields add nothing and AllCribs is true, the filter is empty and matches every
			// CHECKOUT row.
			SQLFilterBuilder filter = new SQLFilterBuilder();

			// Filter on employee when given, because we can only check in items
			// for those who have checked them out.
			if(!String.IsNullOrEmpty(EmployeeID))
			{
				filter.AppendWhereSQL("AND", "Employee={0}", EmployeeID);
			}

			if(!String.IsNullOrEmpty(SerialID))
			{
                filter.AppendWhereSQL("AND", "CHECKOUT.SERIALID={0}", SerialID);
			}

			if (!String.IsNullOrEmpty(ItemNumber))
			{
                filter.AppendWhereSQL("AND", "CHECKOUT.ITEM={0}", ItemNumber);
			}

			// Any conditions built from the user fields are ANDed in, but only when UserTableInfo
			// produced a non-empty clause.
			SQLFilterBuilder userFilter = UserTableInfo.BuildWhereClause(this);
			if(!userFilter.IsEmpty)
				filter.AppendWhereSQL("AND", userFilter);

            if (!AllCribs)
            {
                // Opens an EXISTS subquery and deliberately leaves its parenthesis open. The crib
                // or area condition is written inside it, and the Append(')') below closes it, so
                // any change here must keep that pairing.
                filter.AppendWhereSQL("AND", "EXISTS (SELECT * FROM STATION WHERE CHECKOUT.CRIBBIN = STATION.CRIBBIN");

                // If the crib is cached, it writes its own area condition. Otherwise the crib
                // number is formatted straight into the text; for example, CurrentCrib 3 gives "
                // AND CRIB=3".
                Crib crib = Crib.GetCachedCrib(CurrentCrib);

                if(crib != null)
                    crib.AppendAreaFilter(filter);
                else
                    filter.AppendFormat(" AND CRIB={0}",CurrentCrib);


                filter.Append(')');
            }

			return filter;
			
		}
		#endregion

		#region GetFilteredCheckoutList
		/// <summary>
		/// Based on which values are populated, create an appropriate filter and retrieve
		/// a list of CHECKOUT object that should be returned.
		/// </summary>
        public IList<CHECKOUT> GetFilteredCheckoutList()
        {
            ObjectQueryCriteria criteria;

            // The same filter text and parameters go to whichever list factory is chosen, with an
            // empty sort string.
            SQLFilterBuilder filter = GetCheckOutListFilter();

            String filterString = filter.GetFilterString();

            criteria = new ObjectQueryCriteria(filterString, String.Empty);
            criteria.Parameters = filter.Parameters;

            // When the factory recommends server mode for CHECKOUT, a paged list is returned.
            // Otherwise the full editable list is loaded. Both results are handed back as
            // IList<CHECKOUT>.
            if (ObjectListFactory.ServerModeRecommended(typeof(CHECKOUT), String.Empty))
            {
                return (IList<CHECKOUT>)ObjectListFactory.GetPagedEditableRootList(typeof(CHECKOUT), filter.GetFilterString(), String.Empty, filter.Parameters);
            }
            else
            {
                return CHECKOUT.GetEditableRootList(filter.GetFilterString(), String.Empty, filter.Parameters);
            }
        }
		#endregion

		#region GetAlternateLocationOption
		/// <summary>
		/// These integers are the values stored in the ReturnToAltLocationOption global setting.
		/// </summary>
		public enum AltLocationOption
		{
			Anywhere = 0,
			Area = 1,
			Fixed = 2
		}

		/// <summary>
		/// Retrieves the option that controls where items may be returned to if the item(s)
		/// are not returning to the original stocking locations.
		/// </summary>
		/// <returns></returns>
		public static ReturnManager.AltLocationOption GetAlternateLocationOption()
		{
			// Passes 0 as the default, which is Anywhere. A stored integer outside 0 to 2 still
			// casts without error and yields an unnamed enum value.
			return (AltLocationOption)GlobalSettingsCache.Get("Options", "ReturnToAltLocationOption", 0);
		}
		#endregion
		#region OnBeginTrans
		/// <summary>
		/// Lets each bin get ready after the base transaction setup has run.
		/// </summary>
		protected override void OnBeginTrans()
		{
			base.OnBeginTrans();

			// Allow each pickbin to prepare itself for the transaction
			foreach (ReturnBin bin in ReturnList)
			{
				bin.PrepareTransaction();
			}
		}
		#endregion

        #region IsDirty
        /// <summary>
        /// Depends only on the bins: it is true if any bin lacks the Committed bit. An empty list,
        /// or changing only EmployeeID or the user fields, leaves it false.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                foreach (ReturnBin b in ReturnList)
                {
                    if ((b.Flags & ReturnBinFlags.Committed) == 0)
                        return true;
                }

                return false;
            }
        }
        #endregion

        /// <summary>
        /// Replaces the list with the single bin and saves. Callers should keep the returned
        /// object, since CSLA's Save returns the saved instance.
        /// </summary>
        public ReturnManager ReturnSingleCheckOut(ReturnBin bin)
        {
            SingleCheckOut = bin;
            return this.Save();
        }

        #region IsValid
        public override bool IsValid
        {
            get
            {
                // Anything not dirty is reported invalid, so an empty or fully committed list is
                // never valid.
                if (!this.IsDirty)
                    return false;

                return base.IsValid && ReturnList.Count > 0 && ReturnList.IsValid;
            }
        }
        #endregion
        #region DataPortal_Update
		protected override void DataPortal_Update()
		{
            

            // Counts only the bins saved in this call but divides by the whole list when reporting
            // progress. With four uncommitted bins the progress goes 25, 50, 75, 100; with two of
            // four already committed it stops at 50. Integer division turns 1 of 3 into 33.
            int completedCount = 0;

            foreach (ReturnBin b in ReturnList)
            {
                // Each uncommitted bin gets its own transaction. A failure on one bin therefore
                // does not undo bins earlier in the list, whose transactions have already
                // committed.
                if ((b.Flags & ReturnBinFlags.Committed) == 0)
                {
                    using (TransactionContext trans = BeginTransaction())
                    {
                        try
                        {            
                            completedCount++;

                            // Each bin prepares itself and is saved with this manager as its
                            // context, inside the current transaction.
                            b.PrepareTransaction();

                            b.Save(this, trans);

                            if (EventProxy.HasEvents)
                                EventProxy.Invoke(this, new EventProxy.TransactionEventArgs(b, (completedCount * 100) / ReturnList.Count, completedCount));

                            trans.Commit();
                        }
                        catch
                        {
                            b.Flags &= ~ReturnBinFlags.Committed;

                            trans.Rollback();

                            throw;
                        }
                    }
                }
            }

		}

        /// <summary>
        /// Updates all records using an existing transaction created earlier.
        /// </summary>
        public override void Update(Csla.WORMapper.TransactionContext transaction)
        {
            // Same walk as DataPortal_Update, but every bin shares the caller's transaction. There
            // is no per-bin commit or rollback and no flag reset here, so whoever owns the
            // transaction must deal with exceptions.
            int completedCount = 0;

            foreach (ReturnBin b in ReturnList)
            {
                if ((b.Flags & ReturnBinFlags.Committed) == 0)
                {
                    completedCount++;
                    
                    b.Save(this, transaction);

                    if (EventProxy.HasEvents)
                        EventProxy.Invoke(this, new EventProxy.TransactionEventArgs(b, (completedCount * 100) / ReturnList.Count, completedCount));
                }
            }
 
        }
        #endregion
        
		#region DataPortal_Create
		/// <summary>
		/// RunLocal keeps creation on the client; only the base initialization runs.
		/// </summary>
		[RunLocal()]
		protected override void DataPortal_Create()
		{
			base.DataPortal_Create();
		}
		#endregion
		#region Create
		/// <summary>
		/// Factory method. Creates a new <see cref="ReturnManager"/> object.
		/// </summary>
		public static ReturnManager Create()
		{
            // Rules are checked right after creation, so the first binding already shows any
            // broken rules on an empty object.
            ReturnManager returnManager;

            returnManager = DataPortal.Create<ReturnManager>();

			returnManager.ValidationRules.CheckRules();

			return returnManager;
		}
		#endregion

        /// <summary>
        /// Unknown employee or serial keys are only warnings. Both FOD rules hang on EmployeeID, so
        /// rechecking EmployeeID re-runs them across the bins. User-field rules are added for the
        /// Return context.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(WORMapperBusinessBase<EMPLOYEE>.KeyValueExists, new RuleArgs(EmployeeIDProperty.Name, RuleSeverity.Warning));
            ValidationRules.AddRule(WORMapperBusinessBase<ItemSerial>.KeyValueExists, new RuleArgs(SerialIDProperty.Name, RuleSeverity.Warning));
            ValidationRules.AddRule<ReturnManager>(FODReturnMustMatchEmployee, EmployeeIDProperty);
            ValidationRules.AddRule<ReturnManager>(FODBadgeScanRequired, EmployeeIDProperty);

            ValidationRules.AddDependentProperty(ScannedEmployeeIDProperty, EmployeeIDProperty);

            UserFieldRules.AddValidationRules(this, ValidationRules, UserTableInfo.context.Return);
        }

		/// <summary>
		/// Determines if the FOD Employee does not match the employee id on the 
		/// transaction.
		/// </summary>
		protected static bool FODReturnMustMatchEmployee(ReturnManager target, RuleArgs e)
		{
            bool valid = true;

            foreach(ReturnBin bin in target.ReturnList)
            {
                ((ICslaValidation)bin).ValidationRules.CheckRules("NOTFIELD:CHECKFODMATCH");

                if (valid && bin.IsFODEmployeeMisMatch())
                {
                    e.Description = String.Format(Resources.IDS_MSG_CURRENTEMPOYEEMUSTMATCHFODEMPLOYEE, target.EmployeeID, bin.CheckOutEmployeeID);
                    valid = false;
                }
            }

            return valid;
		}

		/// <summary>
		/// Determines if the user must scan the fod employee to check in
		/// FOD items.
		/// </summary>
		protected static bool FODBadgeScanRequired(ReturnManager target, RuleArgs e)
		{
            bool valid = true;

            if ( GlobalSettingsCache.Get("Options", "RequireFODBadgeScan", true))
            {
                foreach (ReturnBin bin in target.ReturnList)
                {
                    if (bin.IsFODControl
                        && !string.Equals(bin.CheckOutEmployeeID, target.ScannedEmployeeID)
                        && !bin.IsScanned
                        && GlobalSettingsCache.Get("Options", "AllowDirectSerialIDFODReturn", false))
                    {
                        e.Description = String.Format(Resources.IDS_MSG_MUSTSCANFODEMPLOYEE, bin.CheckOutEmployeeID, bin.ItemNumber);
                        valid = false;
                        break;
                    }
                }
            }

            return valid;
		}

        /// <summary>
        /// Winforms wants to check these rules, and at the property level. Normally checkout only
        /// checks 1 level.  There is some reliance on broken rules that i don't want to re-do. So 
        /// we're checking them.
        /// </summary>
        internal void CheckFODRules()
        {
            int beforeRowCount = 0;
            int afterRowCount = 0;

            if (BrokenRulesAnalyzer.RuleIsBroken(BrokenRulesCollection, "FODReturnMustMatchEmployee"))
                beforeRowCount++;

            if (BrokenRulesAnalyzer.RuleIsBroken(BrokenRulesCollection, "FODBadgeScanRequired"))
                beforeRowCount++;

            if (ReturnList.Count > 0 || BrokenRulesCollection.Count > 0)
                this.ValidationRules.CheckRules(EmployeeIDProperty);

            if (BrokenRulesAnalyzer.RuleIsBroken(BrokenRulesCollection, "FODReturnMustMatchEmployee"))
                afterRowCount++;

            if (BrokenRulesAnalyzer.RuleIsBroken(BrokenRulesCollection, "FODBadgeScanRequired"))
                afterRowCount++;

            // Raises the unknown-property change only when the broken count changes, for example
            // from 1 to 0. If one rule is fixed while the other breaks, the count stays the same
            // and no notification is raised.
            if (afterRowCount != beforeRowCount)
                OnUnknownPropertyChanged();
        }
	

        /// <summary>
        /// A concrete subclass for ReturnBin. DataPortal_Update and Update call HasEvents and
        /// Invoke through it to report each saved bin with its percentage and count.
        /// </summary>
        public class EventProxy :
                        EventProxy<ReturnBin>
        {
            public EventProxy()
            {
            }
        }
 	}
	#endregion
}
