/*
 * Captures one or more RFID tag strings for a single target (an employee, an inventory item, a
 * serialized item or a crib-bin station) and saves them as tag assignments. SetCaptureType must be
 * called first: it records the target's type, copies its identifying fields and sets
 * AllowMultipleTags and the crib flags. AddTag then collects distinct tags in Tags. The validation
 * rules check tag count, lot number and existing assignments, and cache any tag already bound to
 * the target in ExistingRFID. Update reads that cached record to release the old assignment, if
 * DiscardExistingAssignments is set, before saving the new tags in the same transaction.
 */
namespace ValviVik.PrireZa.BOL.Util
{
    using System;
    using System.Linq;
    using Csla;
    using Csla.Validation;
    using CommonResources;
    using ValviVik.PrireZa.BOL.Properties;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using WORM = Csla.WORMapper.WORMapperBusinessBase<ValviVik.PrireZa.Data.LotNumber>;
    using WORMINV = Csla.WORMapper.WORMapperBusinessBase<ValviVik.PrireZa.Data.INVENTRY>;
    using WORMCRIB = Csla.WORMapper.WORMapperBusinessBase<ValviVik.PrireZa.Data.Crib>;
    using DATEHELPER = Csla.WORMapper.Util.DateTimeHelper;

    /// <summary>
    /// Transactional business object whose state lives mostly in CSLA managed properties, so
    /// setting them through SetProperty marks the object dirty and runs the rules attached to that
    /// property.
    /// </summary>
    [Serializable]
    public class RFIDTagCaptureObject : ValviVik.PrireZa.Data.Util.TransactionableObject<RFIDTagCaptureObject>
    {
        #region Static Variables

        /// <summary>
        /// Set only by SetCaptureType; read by CheckMultipleTagsAllowed to cap TagCount at one, and
        /// by GetExistingTagSeverity to decide whether an existing assignment is an error or a
        /// warning.
        /// </summary>
        private static PropertyInfo<bool> AllowMultipleTagsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AllowMultipleTags"));
        private static PropertyInfo<bool> WarnOnTagReassignmentProperty = RegisterProperty<bool>(new PropertyInfo<bool>("WarnOnTagReassignment"));
        private static PropertyInfo<bool> DiscardExistingAssignmentsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("DiscardExistingAssignments"));
        private static PropertyInfo<bool> AssignCribProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AssignCrib"));
        private static PropertyInfo<bool> CanAssignCribProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CanAssignCrib"));
        private static PropertyInfo<string> EmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));
        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
        private static PropertyInfo<string> SerialIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialID"));
        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        private static PropertyInfo<int> LotNoProperty = RegisterProperty<int>(new PropertyInfo<int>("LotNo"));
        private static PropertyInfo<RFIDTagAssignmentList> RFIDTagListProperty = RegisterProperty<RFIDTagAssignmentList>(new PropertyInfo<RFIDTagAssignmentList>("RFIDTagList"));
        /// <summary>
        /// Cache shared by the three already-assigned rules: it holds the RFID record found for the
        /// current employee, serial ID or crib bin, and Update releases it when
        /// DiscardExistingAssignments is true.
        /// </summary>
        private static PropertyInfo<RFID> ExistingRFIDProperty = RegisterProperty<RFID>(new PropertyInfo<RFID>("ExistingRFID"));
        #endregion
        #region Private Variables
        /// <summary>
        /// Runtime type of the last object given to SetCaptureType; null means no target, which
        /// CaptureType reports as Lookup.
        /// </summary>
        private Type _captureObjectType = null;
        /// <summary>
        /// Assigned only in the EMPLOYEE branch of SetCaptureType, and Clear does not reset it.
        /// </summary>
        private string _employeeName;
        #endregion

        #region Constructors

        private RFIDTagCaptureObject()
        { }
        #endregion

        #region Data Access Calls

        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            // The setting defaults to 1, so warnings are on unless the setting holds 0 or a
            // negative value.
            this.WarnOnTagReassignment = GlobalSettingsCache.Get<int>("Options", "RFIDWarnOnTagReassignment", 1) >= 1;
        }
        #endregion

        #region Public Properties

        public bool AllowMultipleTags
        {
            get { return this.GetProperty(AllowMultipleTagsProperty); }
            private set { this.SetProperty(AllowMultipleTagsProperty, value); }
        }

        public bool WarnOnTagReassignment
        {
            get { return this.GetProperty(WarnOnTagReassignmentProperty); }
            set { this.SetProperty(WarnOnTagReassignmentProperty, value); }
        }

        public bool DiscardExistingAssignments
        {
            get { return this.GetProperty(DiscardExistingAssignmentsProperty); }
            set { this.SetProperty(DiscardExistingAssignmentsProperty, value); }
        }

        /// <summary>
        /// Compares exact runtime types, so an object whose type is derived from one of these
        /// classes passes the "is" checks in SetCaptureType but reports None here, and the
        /// CaptureType-gated rules then skip it.
        /// </summary>
        public RFIDTagCaptureType CaptureType
        {
            get
            {
                if (null == _captureObjectType)
                    return RFIDTagCaptureType.Lookup;
                if (_captureObjectType.Equals(typeof(EMPLOYEE)))
                    return RFIDTagCaptureType.Employee;
                if (_captureObjectType.Equals(typeof(INVENTRY)))
                    return RFIDTagCaptureType.Item;
                if (_captureObjectType.Equals(typeof(ItemSerial)))
                    return RFIDTagCaptureType.SerializedItem;
                if (_captureObjectType.Equals(typeof(STATION)))
                    return RFIDTagCaptureType.CribBin;
                return RFIDTagCaptureType.None;
            }
        }

        public bool AssignCrib
        {
            get { return this.GetProperty(AssignCribProperty); }
            set { this.SetProperty(AssignCribProperty, value); }
        }

        public bool CanAssignCrib
        {
            get { return this.GetProperty(CanAssignCribProperty); }
            private set { this.SetProperty(CanAssignCribProperty, value); }
        }

        public string EmployeeID
        {
            get { return this.GetProperty(EmployeeIDProperty); }
            protected set { this.SetProperty(EmployeeIDProperty, value); }
        }

        public string EmployeeName
        {
            get { return _employeeName; }
        }

        public string ItemNumber
        {
            get { return this.GetProperty(ItemNumberProperty); }
            protected set { this.SetProperty(ItemNumberProperty, value); }
        }


        public string SerialID
        {
            get { return this.GetProperty(SerialIDProperty); }
            protected set { this.SetProperty(SerialIDProperty, value); }
        }

        public string CribBin
        {
            get { return this.GetProperty(CribBinProperty); }
            protected set { this.SetProperty(CribBinProperty, value); }
        }

        public int LotNo
        {
            get { return this.GetProperty(LotNoProperty); }
            set { this.SetProperty(LotNoProperty, value); }
        }

        /// <summary>
        /// Raw tag count; the min and max rules registered against the name "TagCount" read it, and
        /// AddTag raises its change notification so those rules rerun.
        /// </summary>
        public int TagCount
        {
            get { return this.Tags.Count; }
        }

        public RFIDTagAssignmentList Tags
        {
            get
            {
                // The list is created lazily; LoadProperty stores it without marking the object
                // dirty or running rules.
                RFIDTagAssignmentList list = this.GetProperty(RFIDTagListProperty);
                if (null == list)
                {
                    list = RFIDTagAssignmentList.Create();
                    this.LoadProperty(RFIDTagListProperty, list);
                }
                return list;
            }
        }

        private RFID ExistingRFID
        {
            get { return this.GetProperty(ExistingRFIDProperty); }
            set { this.SetProperty(ExistingRFIDProperty, value); }
        }
        #endregion

        #region Business Methods

        /// <summary>
        /// Resets the target fields and replaces the tag list so a new target starts with no tags.
        /// AllowMultipleTags, the crib flags, DiscardExistingAssignments and ExistingRFID are left
        /// alone; the next SetCaptureType branch overwrites most of them.
        /// </summary>
        private void Clear()
        {
            this.CribBin = string.Empty;
            this.ItemNumber = string.Empty;
            this.SerialID = string.Empty;
            // Resetting LotNo matters for stations: SetCaptureType copies a station's lot only
            // while LotNo is 0.
            this.LotNo = 0;
            this.EmployeeID = string.Empty;
            this.LoadProperty(RFIDTagListProperty, RFIDTagAssignmentList.Create());
            _captureObjectType = null;
        }

        /// <summary>
        /// Returns true for EMPLOYEE, INVENTRY, ItemSerial and STATION, and false for null or any
        /// other object. Each retVal assignment inside a condition both tests the type and records
        /// the result, so the STATION branch returns true without setting it again.
        /// </summary>
        public bool SetCaptureType(object obj)
        {
            // Only a previous target is cleared. On the first call, fields set earlier by the
            // caller, such as LotNo, survive.
            if (_captureObjectType != null)
            {
                Clear();
            }

            bool retVal = false;

            if (obj == null)
            {
                _captureObjectType = null;
                return retVal;
            }

            // The type is recorded even for an unrecognised object, which makes CaptureType report
            // None rather than Lookup.
            _captureObjectType = obj.GetType();
            if (retVal = (obj is EMPLOYEE))
            {
                AllowMultipleTags = false;
                EMPLOYEE employee = (EMPLOYEE)obj;
                this.EmployeeID = employee.Id;
                _employeeName = employee.Name;
                retVal = true;
                this.AssignCrib = false;
                this.CanAssignCrib = false;
            }
            else if (retVal = (obj is INVENTRY))
            {
                AllowMultipleTags = true;
                INVENTRY item = (INVENTRY)obj;
                ItemNumber = item.ItemNumber;
                this.AssignCrib = true;

                // CanAssignCrib ends up false only when the current crib exists, the item is a
                // stocked item and the crib's FOD option is NoFOD. A missing crib or a non-stocked
                // item leaves it true.
                Crib crib = WORMCRIB.Get(ContextHelper.CurrentCrib);
                if (crib != null && item.IsItemType(ItemTypes.StockedItem))
                {
                    if (crib.CribFODOption == (byte)CribFodTypes.NoFOD)
                        this.CanAssignCrib = false;
                    else
                        this.CanAssignCrib = true;
                }
                else
                {
                    this.CanAssignCrib = true;
                }
                retVal = true;
            }
            else if (retVal = (obj is ItemSerial))
            {
                ItemSerial serial = (ItemSerial)obj;
                AllowMultipleTags = false;
                // The item number from the serial's linked item is preferred; the serial's own
                // ItemNumber is the fallback when there is no linked item or its number is empty.
                if (serial.Item != null && !string.IsNullOrEmpty(serial.Item.ItemNumber))
                {
                    ItemNumber = serial.Item.ItemNumber;
                }
                else
                {
                    ItemNumber = serial.ItemNumber;
                }
                SerialID = serial.SerialID;
                retVal = true;
                this.AssignCrib = false;
                this.CanAssignCrib = false;
            }
            else if (retVal = (obj is STATION))
            {
                STATION station = ((STATION)obj);
                // Starts as serialized and is cleared unless the station names an item that
                // IsSerialized.
                bool serialized = true;
                // A bin with no item is treated as non-serialized and allows multiple tags.
                if (string.IsNullOrEmpty(station.Item))
                    serialized = false;
                else
                {
                    if (!station.IsSerialized)
                        serialized = false;
                }
                // A serialized bin accepts exactly one tag; any other bin accepts several.
                AllowMultipleTags = !serialized;
                CribBin = station.CribBin;
                ItemNumber = station.Item;
                this.AssignCrib = false;
                this.CanAssignCrib = false;
                if (station.StationLotNo.HasValue)
                {
                    // A lot already in LotNo wins. For example, a caller that set LotNo to 42
                    // before the first call keeps 42 even if the station carries another lot.
                    if (this.LotNo == 0)
                    {
                        this.LotNo = station.StationLotNo.Value;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Appends the tag only if no existing entry has an identical RFID string; string.Equals is
        /// ordinal and case-sensitive, so "ab" and "AB" are both kept. Returns false for a
        /// duplicate. AllowMultipleTags is not enforced here; the TagCount rule flags the excess
        /// later.
        /// </summary>
        public bool AddTag(string SomeTag)
        {
            bool added = false;
            RFIDTagAssignmentList tags = this.Tags;
            if (tags.FirstOrDefault(tag => string.Equals(tag.RFID, SomeTag)) == null)
            {
                this.Tags.AddNew().RFID = SomeTag;
                // Tags.AddNew does not go through a managed property setter, so the TagCount rules
                // rerun only because of this call.
                this.PropertyHasChanged("TagCount");
                added = true;
            }
            return added;
        }
        /// <summary>
        /// Saves within the caller's transaction. IsValid counts only Error-severity broken rules,
        /// so lot and existing-tag warnings do not stop the save, but errors throw before anything
        /// is written.
        /// </summary>
        public override void Update(Csla.WORMapper.TransactionContext transaction)
        {
            if (!IsValid)
                throw new Csla.WORMapper.Validation.ValidationExceptionEx(this);
            // The old assignment is cleared and saved before the new tags, inside the same
            // transaction. A new tag with the same RFID string then receives that released record
            // through RFIDObject.
            if (ExistingRFID != null && DiscardExistingAssignments)
            {
                this.ExistingRFID.ClearAssignment();
                this.ExistingRFID.Update(transaction);
                RFIDTagAssignment tag = this.Tags.FirstOrDefault(x => string.Equals(this.ExistingRFID.RFIDMember, x.RFID));
                if (tag != null) tag.RFIDObject = ExistingRFID;
            }
            foreach (RFIDTagAssignment tag in this.Tags)
            {
                // Every tag takes the single object-level AssignCrib choice as its crib override
                // before the list is saved.
                tag.AssignOverrideCrib = this.AssignCrib;
            }
            this.Tags.Update(transaction);
        }
        #endregion

        #region Overrides
        protected override bool TokenRequired
        {
            // Only the AccuCheck application role skips the token requirement.
            get { return !(ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.AccuCheck); }
        }


        #endregion

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // At least one tag is always required.
            base.ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs("TagCount", 1));
            // Reuses the max-value arguments (TagCount, 1), but CheckMultipleTagsAllowed applies
            // them only when AllowMultipleTags is false.
            base.ValidationRules.AddRule<RFIDTagCaptureObject>(CheckMultipleTagsAllowed, new CommonRules.IntegerMaxValueRuleArgs("TagCount", 1));
            // CheckLotNumberRequired and LotNumberValid both report the same missing-lot message
            // when LotNo is 0: the first is run when ItemNumber changes, the second when LotNo
            // changes.
            base.ValidationRules.AddRule<RFIDTagCaptureObject>(CheckLotNumberRequired, RFIDTagCaptureObject.ItemNumberProperty);
            base.ValidationRules.AddRule<RFIDTagCaptureObject>(LotNumberValid, RFIDTagCaptureObject.LotNoProperty);
            base.ValidationRules.AddRule<RFIDTagCaptureObject>(CheckAlreadyHasTagAssignedToEmployee, RFIDTagCaptureObject.EmployeeIDProperty);
            // The severity given here is a default; each existing-tag rule overwrites e.Severity
            // with GetExistingTagSeverity when it fails.
            base.ValidationRules.AddRule<RFIDTagCaptureObject>(CheckAlreadyHasTagAssignedToSerialItem, new RuleArgs(RFIDTagCaptureObject.SerialIDProperty, RuleSeverity.Warning));
            base.ValidationRules.AddRule<RFIDTagCaptureObject>(CheckAlreadyHasTagAssignedToCribBin, new RuleArgs(RFIDTagCaptureObject.CribBinProperty, RuleSeverity.Warning));
            // Changing DiscardExistingAssignments reruns the rules on these three properties, so
            // the existing-tag severity is recalculated right away.
            base.ValidationRules.AddDependentProperty(RFIDTagCaptureObject.DiscardExistingAssignmentsProperty, RFIDTagCaptureObject.EmployeeIDProperty);
            base.ValidationRules.AddDependentProperty(RFIDTagCaptureObject.DiscardExistingAssignmentsProperty, RFIDTagCaptureObject.SerialIDProperty);
            base.ValidationRules.AddDependentProperty(RFIDTagCaptureObject.DiscardExistingAssignmentsProperty, RFIDTagCaptureObject.CribBinProperty);
        }

        /// <summary>
        /// Error only when the target allows a single tag and the old assignment is kept. For
        /// example, an employee that already has a tag fails with an error, so Update throws;
        /// setting DiscardExistingAssignments to true downgrades it to a warning and the save
        /// proceeds.
        /// </summary>
        private RuleSeverity GetExistingTagSeverity()
        {
            if (AllowMultipleTags == false && DiscardExistingAssignments == false)
                return RuleSeverity.Error;
            return RuleSeverity.Warning;
        }

        protected static bool CheckMultipleTagsAllowed(RFIDTagCaptureObject target, RuleArgs e)
        {
            bool retVal = true;
            // When multiple tags are allowed, any count passes; otherwise, for example, two tags
            // on a serialized item exceed the max of 1.
            if (!target.AllowMultipleTags)
            {
                retVal = CommonRules.IntegerMaxValue(target, e);
            }
            return retVal;
        }
        protected static bool CheckLotNumberRequired(RFIDTagCaptureObject target, RuleArgs e)
        {
            bool retVal = true;
            // Only items and crib bins are checked, and only when the inventory record's
            // TRACKLOTNUMBER field is true for the current item number.
            if (target.CaptureType == RFIDTagCaptureType.CribBin || target.CaptureType == RFIDTagCaptureType.Item)
            {
                if (!string.IsNullOrEmpty(target.ItemNumber) && WORMINV.GetField<bool>("TRACKLOTNUMBER", target.ItemNumber))
                {
                    if (target.LotNo == 0)
                    {
                        e.Description = string.Format(Resources.IDS_LOTNUMBERREQUIRED, target.ItemNumber);
                        e.Severity = RuleSeverity.Error;
                        retVal = false;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks run in order and the first failure decides: LotNo 0 is an error, and an unknown
        /// lot is an error with the same missing-lot message. A lot belonging to another item
        /// (compared case-insensitively) is an error, while an expired lot and then an inactive lot
        /// are warnings.
        /// </summary>
        protected static bool LotNumberValid(RFIDTagCaptureObject target, RuleArgs e)
        {
            bool retVal = true;
            if (target.CaptureType == RFIDTagCaptureType.CribBin || target.CaptureType == RFIDTagCaptureType.Item)
            {
                if (!string.IsNullOrEmpty(target.ItemNumber) && WORMINV.GetField<bool>("TRACKLOTNUMBER", target.ItemNumber))
                {
                    if (target.LotNo == 0)
                    {
                        e.Description = string.Format(Resources.IDS_LOTNUMBERREQUIRED, target.ItemNumber);
                        e.Severity = RuleSeverity.Error;
                        retVal = false;
                    }
                    else
                    {
                        LotNumber lot = WORM.Get(target.LotNo);
                        if (lot == null)
                        {
                            e.Description = string.Format(Resources.IDS_LOTNUMBERREQUIRED, target.ItemNumber);
                            e.Severity = RuleSeverity.Error;
                            retVal = false;
                        }
                        else
                        {
                            if (!string.Equals(lot.LotItemNumber, target.ItemNumber, StringComparison.InvariantCultureIgnoreCase))
                            {
                                e.Description = String.Format(Resources.IDS_LOTNUMBERSISNOTAVALIDLOTNUMBERFORITEMS, lot.LotNumberMember, target.ItemNumber, WORMINV.GetField<string>("Description1", target.ItemNumber));
                                e.Severity = RuleSeverity.Error;
                                retVal = false;
                            }
                            else
                            {
                                if (lot.LotExpirationDate.HasValue)
                                {
                                    // An expired lot returns at once, so a lot that is both
                                    // expired and inactive reports only the expiry warning.
                                    if (lot.LotExpirationDate.Value < DATEHELPER.CurrentTime)
                                    {
                                        e.Description = String.Format(Resources.IDS_LOTNUMBERSHASEXPIREDPLEASETAKEAPPROPRIATEACTION, lot.LotNumberMember);
                                        e.Severity = RuleSeverity.Warning;
                                        retVal = false;
                                        return retVal;
                                    }
                                }
                                if (lot.LotInactive)
                                {
                                    e.Description = String.Format(Resources.IDS_LOTNUMBERSISINACTIVEPLEASETAKEAPPROPRIATEACTION, lot.LotNumberMember);
                                    e.Severity = RuleSeverity.Warning;
                                    retVal = false;
                                }
                            }
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Queries the data store only when the cache is empty or belongs to another employee, so
        /// repeated rule runs for the same employee reuse ExistingRFID. An empty EmployeeID drops
        /// the cache so Update has nothing to release.
        /// </summary>
        protected static bool CheckAlreadyHasTagAssignedToEmployee(RFIDTagCaptureObject target, RuleArgs e)
        {
            bool retVal = true;
            if (target.CaptureType == RFIDTagCaptureType.Employee)
            {
                if (!string.IsNullOrEmpty(target.EmployeeID))
                {
                    if (target.ExistingRFID == null ||
                        !string.Equals(target.ExistingRFID.EmployeeID, target.EmployeeID))
                    {
                        target.ExistingRFID = ValviVik.PrireZa.Data.RFID.GetFirst("EmployeeID = {0}", string.Empty, target.EmployeeID);
                    }


                    if (target.ExistingRFID != null)
                    {
                        // Failing here stores the message and the severity from
                        // GetExistingTagSeverity, which decides whether IsValid turns false.
                        e.Description = string.Format("Employee '{0}' is already associated with tag '{1}'", target.EmployeeID, target.ExistingRFID.RFIDMember);
                        e.Severity = target.GetExistingTagSeverity();
                        retVal = false;
                    }
                }
                else
                {
                    target.ExistingRFID = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same caching and severity logic as the employee rule, keyed on SerialID; it runs only
        /// for serialized items.
        /// </summary>
        protected static bool CheckAlreadyHasTagAssignedToSerialItem(RFIDTagCaptureObject target, RuleArgs e)
        {
            bool retVal = true;
            if (target.CaptureType == RFIDTagCaptureType.SerializedItem)
            {
                if (!string.IsNullOrEmpty(target.SerialID))
                {
                    if (target.ExistingRFID == null ||
                        !string.Equals(target.ExistingRFID.SerialID, target.SerialID))
                    {
                        target.ExistingRFID = ValviVik.PrireZa.Data.RFID.GetFirst("SerialID = {0}", string.Empty, target.SerialID);
                    }


                    if (target.ExistingRFID != null)
                    {
                        e.Description = string.Format("Serial ID '{0}' is already associated with tag '{1}'", target.SerialID, target.ExistingRFID.RFIDMember);
                        e.Severity = target.GetExistingTagSeverity();
                        retVal = false;
                    }
                }
                else
                {
                    target.ExistingRFID = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same caching and severity logic keyed on CribBin; it runs only for crib-bin targets.
        /// Because bins without a serialized item allow multiple tags, an existing assignment there
        /// is reported as a warning.
        /// </summary>
        protected static bool CheckAlreadyHasTagAssignedToCribBin(RFIDTagCaptureObject target, RuleArgs e)
        {
            bool retVal = true;
            if (target.CaptureType == RFIDTagCaptureType.CribBin)
            {
                if (!string.IsNullOrEmpty(target.CribBin))
                {
                    if (target.ExistingRFID == null ||
                        !string.Equals(target.ExistingRFID.CribBin, target.CribBin))
                    {
                        target.ExistingRFID = ValviVik.PrireZa.Data.RFID.GetFirst("CribBin = {0}", string.Empty, target.CribBin);
                    }


                    if (target.ExistingRFID != null)
                    {
                        e.Description = string.Format("CribBin '{0}' is already associated with tag '{1}'", target.CribBin, target.ExistingRFID.RFIDMember);
                        e.Severity = target.GetExistingTagSeverity();
                        retVal = false;
                    }

                }
                else
                {
                    target.ExistingRFID = null;
                }
            }
            return retVal;
        }


        #endregion
    }
    
}
