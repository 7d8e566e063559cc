using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Core;
using Csla.Validation;


using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using Csla.WORMapper;
using ValviVik.PrireZa.Util;
using Csla.WORMapper.Validation;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// MultipleSerialRecordCreator Object lets users define multiple serial IDs
    /// </summary>
    /// 
    [Serializable()]
    public class MultipleSerialRecordCreator : TransactionableObject<MultipleSerialRecordCreator>
    {
        #region Constructors

        /// <summary>
        /// Cached bin list and the filter that built it; neither is serialized or undone, so after
        /// deserialization they are rebuilt on the next read.
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private SQLFilterBuilder _stationFilter;

        [NonSerialized]
        [NotUndoable]
        private IList<STATION> _stationList;

        /// <summary>
        /// Constructor
        /// </summary>
        protected MultipleSerialRecordCreator()
        {
            // Turns off IEditableObject so data-bound edits do not start and cancel undo levels by
            // themselves.
            this.DisableIEditableObject = true;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Creates a new multiple serial id insertion process for the specified item.
        /// </summary>
        /// <param name="strItemNumber">item number of the new serial ids</param>
        /// <returns></returns>
        public static MultipleSerialRecordCreator Create(string strItemNumber)
        {
            // The list must exist before Quantity is set, because setting it runs rules that read
            // the station list.
            MultipleSerialRecordCreator newMultipleRecord = new MultipleSerialRecordCreator() { ItemNumber = strItemNumber, SerialIdsToCreate = new NewSerialIdList() };
            newMultipleRecord.LoadProperty(ItemSerialObjectListProperty, WORMapperBusinessListBase<ItemSerial>.Create());
            newMultipleRecord.Quantity = 1;
            // Runs all rules once so the new object begins with a correct broken-rule state and an
            // initial NextSerialId.
            newMultipleRecord.ValidationRules.CheckRules();
            return newMultipleRecord;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Modifiable next serial id for editing purpose
        /// </summary>
        public string NextSerialId
        {
            get { return GetProperty(NextSerialIdProperty); }
            set { SetProperty(NextSerialIdProperty, value); }
        }

        /// <summary>
        /// Gets the quantity needed for generating serialIds
        /// </summary>
        /// <returns></returns>
        public int Quantity
        {
            get { return GetProperty(QuantityProperty); }
            set { SetProperty(QuantityProperty, value); }
        }

        /// <summary>
        /// Gets the boolean which decides the creation of itemnumber suffixed by a hypen and increment number
        /// </summary>
        public bool IsItemNumberUsedForSerialIdPrefix
        {
            get { return GetProperty(IsItemNumberUsedForSerialIdPrefixProperty); }
            set { SetProperty(IsItemNumberUsedForSerialIdPrefixProperty, value); }
        }

        /// <summary>
        /// Gets whether the serialId should be created in empty bins only
        /// </summary>
        public bool IsOneSerialIdPerEmptyBin
        {
            get { return GetProperty(IsOneSerialIdPerEmptyBinProperty); }
            set { SetProperty(IsOneSerialIdPerEmptyBinProperty, value); }
        }

        /// <summary>
        /// Gets the item number of the new serial ids
        /// </summary>
        public string ItemNumber
        {
            get { return GetProperty(ItemNumberProperty); }
            set { SetProperty(ItemNumberProperty, value); }
        }

        /// <summary>
        /// Gets the spexific crib selected by user
        /// </summary>
        public Crib TargetCrib
        {
            get { return GetProperty(TargetCribProperty); }
            set { SetProperty(TargetCribProperty, value); }
        }

        /// <summary>
        /// Holds NewSerialId objects
        /// </summary>
        public NewSerialIdList SerialIdsToCreate
        {
            get { return GetProperty(SerialIdsToCreateProperty); }
            set { SetProperty(SerialIdsToCreateProperty, value); }
        }

        /// <summary>
        /// Gets the ItemSerial object for list display
        /// </summary>
        public WORMapperBusinessListBase<ItemSerial> ItemSerialObjectList
        {
            get { return GetProperty(ItemSerialObjectListProperty); }
        }

        /// <summary>
        /// Gets the StatusReasonCode imposed on the details filled in this Object.
        /// </summary>
        public string StatusReasonCode
        {
            get { return GetProperty(StatusReasonCodeProperty); }
            set { SetProperty(StatusReasonCodeProperty, value); }
        }

        #endregion

        #region List Properties

        /// <summary>
        /// Gets the crib list used.
        /// </summary>
        public IList<Crib> CribList
        {
            get { return Crib.GetAllCachedCribs(true); }
        }

        /// <summary>
        /// Gets the filtered crib structure.
        /// </summary>
        public SQLFilterBuilder GetStationFilter()
        {
            var filter = new SQLFilterBuilder();
            // Bins already holding this item or holding no item; the item number is passed as a
            // parameter, not inlined.
            filter.AppendFormat("(item IS NULL OR item = {0})", this.ItemNumber);
            if (this.TargetCrib != null)
            {
                filter.AppendFormat(" AND crib = {0}", this.TargetCrib.CribMember);
            }

            if (this.IsOneSerialIdPerEmptyBin)
            {
                // Empty means quantity 0 or NULL, since unstocked bins may have no quantity.
                filter.Append(" AND (quantity = 0 OR quantity IS NULL)");
            }
            return filter;
        }

        /// <summary>
        /// Gets the list of station.
        /// </summary>
        public IList<STATION> StationList
        {
            get
            {
                var newFilter = GetStationFilter();
                // The query runs again only when the filter changes, for example a new crib or
                // empty-bin flag, so repeated binding does not hit the database.
                if (_stationList == null || !newFilter.Equals(_stationFilter))
                {
                    _stationFilter = newFilter;
                    _stationList = WORMapperBusinessBase<STATION>.GetReadOnlyList(_stationFilter.GetFilterString(), "CRIBBIN", _stationFilter.Parameters);
                    // Keeps AvailableBinCount in step with the list each time the list is
                    // reloaded.
                    AvailableBinCount = _stationList.Count;
                }
                return _stationList;
            }
        }

        /// <summary>
        /// Gets the count for available bins meeting the filter criterion.
        /// </summary>
        public int AvailableBinCount
        {
            // Reading StationList first makes sure the count is refreshed for the current filter
            // before it is returned.
            get { return StationList == null ? 0 : GetProperty(AvailableBinCountProperty); }
            set { SetProperty(AvailableBinCountProperty, value); }
        }

        /// <summary>
        /// Gets the StatusReasonCode list
        /// </summary>
        public IList<StatusReasonCodeExt> StatusReasonCodeList
        {
            // Reason codes for serial status list 1; the same 1 appears in the prompt setting key
            // in ReasonCodeRequired.
            get { return SerialStatus.SerialStatusCache.ReadCache(1).StatusReasonCodes; }
        }

        /// <summary>
        /// Gets the INVENTRY object as dependency property
        /// </summary>
        public INVENTRY InventoryItem
        {
            get { return this.GetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, ItemNumber); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule<MultipleSerialRecordCreator>(useItemNumberForSerialIdPrefix, "IsItemNumberUsedForSerialIdPrefix");
            // Quantity must be in 1..100; Create sets it to 1 so a new object starts valid.
            ValidationRules.AddRule<MultipleSerialRecordCreator>(Csla.Validation.CommonRules.IntegerMinValue, new Csla.Validation.CommonRules.IntegerMinValueRuleArgs("Quantity", 1));
            ValidationRules.AddRule<MultipleSerialRecordCreator>(Csla.Validation.CommonRules.IntegerMaxValue, new Csla.Validation.CommonRules.IntegerMaxValueRuleArgs("Quantity", 100));
            ValidationRules.AddRule<MultipleSerialRecordCreator>(CheckAvailableBinQuantity, "Quantity");
            ValidationRules.AddRule<MultipleSerialRecordCreator>(ReasonCodeRequired, "StatusReasonCode");

            // Changing the empty-bin flag or the crib changes the bin list, so the Quantity rule
            // is rerun.
            ValidationRules.AddDependentProperty("Quantity", "IsOneSerialIdPerEmptyBin", true);
            ValidationRules.AddDependentProperty("Quantity", "TargetCrib", true);
            ValidationRules.AddDependentProperty("AvailableQuantity", "Quantity", true);
        }

        /// <summary>
        /// Business Rule: Checks the Reason code based on GlobalSettings.
        /// </summary>
        /// <param name="target">Target Object</param>
        /// <param name="e">Event Names</param>
        /// <returns>true if valid; otherwise false</returns>
        protected static bool ReasonCodeRequired(MultipleSerialRecordCreator target, RuleArgs e)
        {
            // Check for Rule only for serialized items
            var result = true;
            // Builds the key "PromptForStatusRC1"; the reason code is required only when that
            // global option is true, and the default is false.
            var resonCodeKeyToPrompt = "PromptForStatusRC" + 1.ToString();
            if (GlobalSettingsCache.Get("Options", resonCodeKeyToPrompt, false))
            {
                if (string.IsNullOrEmpty(target.StatusReasonCode))
                {
                    result = false;
                    e.Description = Properties.Resources.IDS_REASONCODEREQUIRED;
                }
            }
            return result;
        }

        /// <summary>
        /// Business Rule: To restrict record creation only in empty bins
        /// </summary>
        /// <param name="target">A call back to current object</param>
        /// <param name="e">The rule arguments for invoking failure</param>
        /// <returns>true if the rule is valid.</returns>
        protected static bool CheckAvailableBinQuantity(MultipleSerialRecordCreator target, RuleArgs e)
        {
            bool retValue = true;

            if (target.IsOneSerialIdPerEmptyBin)
            {
                // With empty bins only, each serial needs its own bin, so quantity 5 with 3 empty
                // bins fails and the message shows 3.
                if (target.StationList.Count < target.Quantity)
                {
                    retValue = false;
                    e.Description = string.Format(Properties.Resources.IDS_ONLYEMPTYBINSAVAILABLE, target.AvailableBinCount);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Business Rule: To use or not use ItemNumber as prefix for serialId
        /// </summary>
        /// <param name="target">Gets target Object</param>
        /// <param name="e">gets RuleArgs</param>
        /// <returns>true if the rule is valid.</returns>
        protected static bool useItemNumberForSerialIdPrefix(MultipleSerialRecordCreator target, RuleArgs e)
        {
            // Used as a rule only so it runs when the flag changes: it resets NextSerialId to
            // ItemNumber + "-1", for example "ABC-1", or to the next key from the generator. It
            // always passes.
            if (target.IsItemNumberUsedForSerialIdPrefix)
            {
                target.NextSerialId = target.ItemNumber + "-1";
            }
            else
            {
                target.NextSerialId = KeyGenerator.GetNextKey(typeof(ItemSerial).Name);
            }
            return true;
        }

        /// <summary>
        /// Adds the serial id to NewSerialIds object
        /// </summary>
        /// <param name="station">represents the bin for the new serial id</param>
        /// <param name="intQuantity">represents the number of bins</param>
        public void AddToSerialIdList(STATION station, int intQuantity)
        {
            // A null bin adds nothing.
            if (station == null)
                return;

            // Each entry takes the current NextSerialId and then moves it forward, so a run of 3
            // from "ABC-1" gives "ABC-1", "ABC-2", "ABC-3" if the generator steps the number this
            // way. All entries go in the same bin.
            for (var i = 0; i < intQuantity; i++)
            {
                NewSerialId newSerialId = SerialIdsToCreate.AddNew();
                newSerialId.SerialId = this.NextSerialId;
                newSerialId.CribBin = station.CribBin;
                newSerialId.ItemNumber = this.ItemNumber;
                newSerialId.StatusReasonCode = this.StatusReasonCode;
                this.NextSerialId = KeyGenerator.GenerateNextKeyValue(this.NextSerialId);
            }
        }

        /// <summary>
        /// Removes the serial id from NewSerialIdList object
        /// </summary>
        /// <param name="serialIdObject">represents the new serial id to remove</param>
        public void RemoveFromSerialIdList(NewSerialId serialIdObject)
        {
            this.SerialIdsToCreate.Remove(serialIdObject);
        }

        /// <summary>
        /// Raises one change notice after the whole batch is removed, not one per item.
        /// </summary>
        public void RemoveFromSerialIdList(List<NewSerialId> serialIdObjectList)
        {
            foreach (NewSerialId serialIdObject in serialIdObjectList)
                this.SerialIdsToCreate.Remove(serialIdObject);
            OnPropertyChanged("SerialIdsToCreate");
        }

        /// <summary>
        /// Updates this object and its updatable chile objects
        /// </summary>
        /// <param name="transactionContext">Gets updatable chile objects</param>
        public override void Update(TransactionContext transactionContext)
        {
            // Only the child list is saved; this object has no data of its own to store.
            SerialIdsToCreate.Update(transactionContext);
        }

        /// <summary>
        /// Checks for ValidationRules
        /// </summary>
        public void CheckValidationRules()
        {
            ValidationRules.CheckRules();
        }

        #endregion PublicMethods

        #region Property Infos

        private static PropertyInfo<string> NextSerialIdProperty = RegisterProperty<string>(new PropertyInfo<string>("NextSerialId"));
        private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
        private static PropertyInfo<bool> IsItemNumberUsedForSerialIdPrefixProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsItemNumberUsedForSerialIdPrefix"));
        private static PropertyInfo<bool> IsOneSerialIdPerEmptyBinProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsOneSerialIdPerEmptyBin"));
        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));
        private static PropertyInfo<Crib> TargetCribProperty = RegisterProperty<Crib>(new PropertyInfo<Crib>("TargetCrib"));
        private static PropertyInfo<NewSerialIdList> SerialIdsToCreateProperty = RegisterProperty<NewSerialIdList>(new PropertyInfo<NewSerialIdList>("SerialIdsToCreate"));
        private static PropertyInfo<WORMapperBusinessListBase<ItemSerial>> ItemSerialObjectListProperty = RegisterProperty<WORMapperBusinessListBase<ItemSerial>>(new PropertyInfo<WORMapperBusinessListBase<ItemSerial>>("ItemSerialObjectList"));
        private static PropertyInfo<string> StatusReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusReasonCode"));
        private static PropertyInfo<int> AvailableBinCountProperty = RegisterProperty<int>(new PropertyInfo<int>("AvailableBinCount"));
        private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("InventoryItem"));

        #endregion

    }
}
