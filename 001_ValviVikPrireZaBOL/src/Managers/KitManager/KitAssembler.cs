using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Csla;
using Csla.Core;
using Csla.Data;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

using ValviVik.PrireZa.BOL.Managers.SerialItemManager;

using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
	/// <summary>
    /// KitAssembler is an aggregate class responsible for computing a list of transfers.
    /// This is done in preparation for updating the database. Transfers will be generated
    /// in the transfer batch specified by the caller.  If the identifier of the batch is
    /// zero then all transfers will be independent transactions.
    /// The client process is to create an instance of this object, call the ComputeTransfers method,
    /// then assign the object to a parent.
    /// The parent can then fetch the completed transfer list to complete transaction processing.
	/// </summary>
    [Serializable]
    public class KitAssembler : ValviVik.PrireZa.Data.Util.TransactionableObject<KitAssembler>,
        Csla.WORMapper.Util.IValidateChildForeignKey
	{
        #region Business Methods

        [NotUndoable, NonSerialized]
        private EventHandler _nonSerializableKitBOMChangedHandlers;
        [NotUndoable]
        private EventHandler _serializableKitBOMChangedHandlers;

        /// <summary>
        /// Initializes a new instance of the KitAssembler class.
        /// </summary>
        protected KitAssembler()
        {
            // Use simple copy/paste editing support rather than full undo.
            this.DisableIEditableObject = true;
        }

        // Method is called when a new KitAssembler is created.
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            ValidationRules.CheckRules(); // Configure default rule behavior

            // Set-up default property values...
            Quantity = 1;
        }

        /// <summary>
        /// Gets the kit's crib is a read/write field.
        /// Defaults to the current crib number.
        /// </summary>
        public int Crib
        {
            get
            {
                // The crib defaults to the current crib number the first time it is read, not when
                // the object is created.
                if (!FieldManager.FieldExists(CribProperty))
                {
                    LoadProperty(CribProperty, ValviVik.PrireZa.Data.Crib.CurrentCribNo);
                }

                return GetProperty(CribProperty);
            }
            set
            {
                SetProperty(CribProperty, value);
            }
        }
        private static PropertyInfo<int> CribProperty = RegisterProperty<int>(new PropertyInfo<int>("Crib"));

        /// <summary>
        /// Gets the kit's item number.
        /// Value for this field should be set to a value that already exists in the underlying database.
        /// </summary>
        public string ItemNumber
        {
            get
            {
                return GetProperty(ItemNumberProperty);
            }
            set
            {
                // Only a real change invalidates the transfers and raises KitBOMChanged; assigning
                // the same value does nothing, which keeps bound UI edits from discarding computed
                // transfers.
                if (!string.Equals(value, ReadProperty(ItemNumberProperty)))
                {
                    SetProperty(ItemNumberProperty, value);
                    InvalidateTransferList();
                    OnKitBOMChanged();
                }
            }
        }
        private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("ItemNumber"));

        /// <summary>
        /// Get Kit Item inventory object
        /// </summary>
        [Browsable(false)]
        public INVENTRY ItemObject
        {
            get { return GetDependencyProperty<INVENTRY, string>(INVENTRYObjectProperty, ItemNumber); }
        }
        private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty =
            (DependencyPropertyInfo<INVENTRY, string>)RegisterProperty<INVENTRY>(
            new DependencyPropertyInfo<INVENTRY, string>("ItemObject"));

        public string Description1
        {
            get
            {
                if (ItemObject != null)
                {
                    return ItemObject.Description1;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        public string Description2
        {
            get
            {
                if (ItemObject != null)
                {
                    return ItemObject.Description2;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        public bool IsSerialized
        {
            get
            {
                return ItemObject != null && ItemObject.IsSerialized;
            }
        }

        public bool IsQuantityEditable
        {
            get
            {
                return ItemObject != null && !ItemObject.IsSerialized;
            }
        }

        /// <summary>
        /// Gets the kit's owning employee id.
        /// This should be the the user currently logged on.
        /// </summary>
        public string EmployeeId
        {
            get
            {
                return GetProperty(EmployeeIdProperty);
            }
            set
            {
                SetProperty(EmployeeIdProperty, value);
            }
        }
        private static PropertyInfo<string> EmployeeIdProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeId"));

        /// <summary>
        /// Gets the kit's crib bin is a read/write field.
        /// This is where the assembled item will be stored
        /// Value for this field should be set to a value that already exists in the underlying database.
        /// </summary>
        public string CribBin
        {
            get
            {
                return GetProperty(CribBinProperty);
            }
            set
            {
                if (!string.Equals(value, ReadProperty(CribBinProperty)))
                {
                    SetProperty(CribBinProperty, value);
                    InvalidateTransferList();
                    OnKitBOMChanged();
                }
            }
        }
        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));

        /// <summary>
        /// Gets the kit's serial id.
        /// This should be able to be placed into a serial item during the assembly process.
        /// </summary>
        public string SerialID
        {
            get
            {
                return GetProperty(SerialIDProperty);
            }
            set
            {
                if (!string.Equals(value, ReadProperty(SerialIDProperty)))
                {
                    SetProperty(SerialIDProperty, value);
                    InvalidateTransferList();
                    OnKitBOMChanged();
                }
            }
        }
        private static PropertyInfo<string> SerialIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SerialID"));
        private void InvalidateTransferList()
        {
            TransferList = null;
        }

        /// <summary>
        /// Gets the kit's quantity is a read/write field.
        /// Value for this field should be set to unsigned integer value, i.e. greater than zero.
        /// </summary>
        public int Quantity
        {
            get
            {
                return GetProperty(QuantityProperty);
            }
            set
            {
                if (!value.Equals(ReadProperty(QuantityProperty)))
                {
                    SetProperty(QuantityProperty, value);
                    InvalidateTransferList();
                    OnKitBOMChanged();
                }
            }
        }
        private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));

        /// <summary>
        /// Kit BOM object
        /// </summary>
        public KitBOM KitBOMObject
        {
            get
            {
                CheckKitBOM();
                return GetProperty(KitBOMObjectProperty);

            }
            set
            {
                SetProperty(KitBOMObjectProperty, value);
            }
        }
        private static PropertyInfo<KitBOM> KitBOMObjectProperty = RegisterProperty<KitBOM>(new PropertyInfo<KitBOM>("KitBOMObject"));

        /// <summary>
        /// Gets the kit's transfer batch a read/write field.
        /// Should not be null, and a valid batch for transfer generation.
        /// </summary>
        public int TransferBatchId
        {
            get
            {

                return GetProperty(TransferBatchIdProperty);
            }
            set
            {
                SetProperty(TransferBatchIdProperty, value);
            }
        }
        private static PropertyInfo<int> TransferBatchIdProperty = RegisterProperty<int>(new PropertyInfo<int>("TransferBatchId"));

        /// <summary>
        /// KitBOM Transfer List
        /// </summary>
        public GroupedTransferList TransferList
        {
            get
            {
                // An empty list counts the same as no list, so a null or zero-count list is
                // replaced by a fresh one on read. Setting TransferList to null is therefore a
                // safe way to invalidate it.
                if (TransfersListIsEmpty())
                {
                    GroupedTransferList transferStorage = GroupedTransferList.Create();
                    LoadProperty(TransferListProperty, transferStorage);
                }
                return GetProperty(TransferListProperty);
            }
            set
            {
                SetProperty(TransferListProperty, value);
            }
        }
        private static PropertyInfo<GroupedTransferList> TransferListProperty = RegisterProperty<GroupedTransferList>(new PropertyInfo<GroupedTransferList>("TransferList"));
        private bool TransfersListIsEmpty()
        {
            return !FieldManager.FieldExists(TransferListProperty)
                || ReadProperty(TransferListProperty) == null
                || ReadProperty(TransferListProperty).Count == 0;
        }

        /// <summary>
        /// Missing Components List
        /// </summary>
        public BindingList<KitEssence> MissingComponentsList
        {
            get
            {
                if (!FieldManager.FieldExists(MissingComponentsListProperty))
                {
                    LoadProperty(MissingComponentsListProperty, new BindingList<KitEssence>());
                }
                return GetProperty(MissingComponentsListProperty);
            }
        }
        private static PropertyInfo<BindingList<KitEssence>> MissingComponentsListProperty =
            RegisterProperty<BindingList<KitEssence>>(new PropertyInfo<BindingList<KitEssence>>("MissingComponentsList"));

        /// <summary>
        /// Adds a hooking mechanism to allow computed properties and bin snapshot monitoring
        /// to know when the kit has changed.
        /// </summary>
        public event EventHandler KitBOMChanged
        {
            add
            {
                // Handlers are split by whether they can survive serialization: only public
                // methods on a serializable type, or public static methods, go into the list that
                // is serialized; all others go into the NonSerialized list and are lost when the
                // object crosses the data portal.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                {
                    _serializableKitBOMChangedHandlers = (EventHandler)System.Delegate.Combine(_serializableKitBOMChangedHandlers, value);
                }
                else
                {
                    _nonSerializableKitBOMChangedHandlers = (EventHandler)System.Delegate.Combine(_nonSerializableKitBOMChangedHandlers, value);
                }
            }
            remove
            {
                // Removal must apply the same test as add, or the handler would be looked for in
                // the wrong list and stay subscribed.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                {
                    _serializableKitBOMChangedHandlers = (EventHandler)System.Delegate.Remove(_serializableKitBOMChangedHandlers, value);
                }
                else
                {
                    _nonSerializableKitBOMChangedHandlers = (EventHandler)System.Delegate.Remove(_nonSerializableKitBOMChangedHandlers, value);
                }
            }
        }

        /// <summary>
        /// Called when the kit BOM has changed.  In the case that the
        /// serializable change events are used, the notification to subscribers is
        /// not guarnateed to be in order due to nature of the multicast nature of the
        /// delegate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnKitBOMChanged()
        {
            EventArgs args = EventArgs.Empty;

            // Non-serializable subscribers are always notified before serializable ones.
            if (_nonSerializableKitBOMChangedHandlers != null)
            {
                _nonSerializableKitBOMChangedHandlers(this, args);
            }

            if (_serializableKitBOMChangedHandlers != null)
            {
                _serializableKitBOMChangedHandlers(this, args);
            }
        }

        /// <summary>
        /// Sets default cribbin
        /// </summary>
        /// <returns></returns>
        public bool SetDefaultCribBin()
        {
            bool retVal = false;

            // With no item number, CribBin is left unchanged and the call returns false. Otherwise
            // the first controlled bin listed for the item in this crib is used.
            if (!string.IsNullOrEmpty(ItemNumber))
            {
                IList<STATION> list = STATION.GetBinsForItem(ItemNumber, Crib, STATION.AreaOption.Controlled, false);

                if (list != null && list.Count > 0)
                {
                    CribBin = list[0].CribBin;
                    retVal = true;
                }
            }

            return retVal;
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            ValidationRules.AddRule(CommonRules.StringRequired, ItemNumberProperty);
            ValidationRules.AddRule(CommonRules.StringRequired, CribBinProperty);
            ValidationRules.AddRule(Csla.WORMapper.WORMapperBusinessBase<INVENTRY>.KeyValueExists, ItemNumberProperty);
            ValidationRules.AddRule(Csla.WORMapper.WORMapperBusinessBase<STATION>.KeyValueExists, CribBinProperty);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.UniqueName<ItemSerial>, SerialIDProperty);

            ValidationRules.AddRule<KitAssembler>(BlockInactiveItem, ItemNumberProperty);
            ValidationRules.AddRule<KitAssembler>(SerialIDRequired, SerialIDProperty);
            // Changing the item rechecks SerialID, because whether a serial id is required depends
            // on the item being serialized.
            ValidationRules.AddDependentProperty(ItemNumberProperty, SerialIDProperty);
        }

        protected static bool BlockInactiveItem(KitAssembler target, RuleArgs e)
        {
            bool retVal = true;

            if (!string.IsNullOrEmpty(target.ItemNumber))
            {
                if (target.ItemObject != null && target.ItemObject.InactiveItem == true)
                {
                    e.Description = string.Format(Resources.IDS_MSG_RECORDINACTIVE, "Inventory", target.ItemNumber);
                    retVal = false;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Serial Id is required for serialized items.  This also sets the quantity to one
        /// as there can only be one serialized kit with a unique serial id.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool SerialIDRequired(KitAssembler target, RuleArgs e)
        {
            bool retVal = true;

            if (string.IsNullOrEmpty(target.SerialID) &&
                target.ItemObject != null &&
                target.ItemObject.IsSerialized)
            {
                e.Description = string.Format(Resources.IDS_SERIALIDREQUIREDFORSERIALIZEDITEMS,
                    target.ItemNumber);
                retVal = false;
            }
            else if (target.IsSerialized)
            {
                // This rule also forces Quantity to 1 whenever it passes for a serialized item.
                // Setting Quantity clears the transfer list and raises KitBOMChanged.
                target.Quantity = 1;
            }

            return retVal;
        }

        protected static bool SerialIDRequiresQuantityOne(KitAssembler target, RuleArgs e)
        {
            bool retVal = true;

            if (target.ItemObject != null &&
                target.ItemObject.IsSerialized &&
                target.Quantity > 1)
                {
                e.Description = string.Format(
                    "Quantity of 1 required when assembling serialized item '{0}'", target.ItemNumber);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// Pulls a read only copy of the kit bill of material.
        /// </summary>
        public void PrepareForAssembly()
        {
            CheckKitBOM();
        }

        private void CheckKitBOM()
        {
            KitBOM kitBOM = ReadProperty(KitBOMObjectProperty);
            // The BOM is reloaded whenever it is missing or was built for a different quantity,
            // item or bin, so any edit to those three properties is picked up here on the next
            // read rather than in their setters.
            if (kitBOM == null || kitBOM.Quantity != this.Quantity || !string.Equals(kitBOM.KitItemNumber, this.ItemNumber) || !string.Equals(kitBOM.CribBin, this.CribBin))
            {
                // Assembling these KitBOM children is a must.
                KitBOMObject = kitBOM = KitBOM.Get(new KitBOM.Criteria(ItemNumber, CribBin, Quantity, String.Empty));
                // PrepareForAssembly runs before LocateBins because LocateBins walks
                // KitBOMObject.Components and fills their bin quantities.
                KitBOMObject.PrepareForAssembly();
                LocateBins();
                // Bin choices may have changed with the reload, so any earlier transfer list is
                // dropped and rebuilt on demand.
                TransferList = null;
            }
            // The serial id is copied onto the BOM on every check, including when no reload
            // happened, so a changed SerialID reaches the BOM without forcing a fresh load.
            kitBOM.KitSerialId = SerialID;
        }

        /// <summary>
        /// Generates a transfer request simulation to be used until the Record method is called to persist the transfers.
        /// </summary>
        public void ComputeTransfers()
        {
            CheckKitBOM();
            GenerateTransferList();
        }

        /// <summary>
        /// Get Transfer List, should only be called after ComputeTransferList
        /// </summary>
        /// <returns></returns>
        public IList<Transfers> GetTransferRequestList()
        {
            return TransferList;
        }

        private void LocateBins(TransactionContext context)
        {
            MissingComponentsList.Clear();

            // Each component gets at most one source bin: the preferred bin from the BOM. A
            // component with no such bin is listed as missing and keeps an empty BinQuantities, so
            // it produces no transfer.
            foreach (KitEssence componentKit in KitBOMObject.Components)
            {
                // Cleared first so a second locate pass does not stack a second bin entry onto the
                // component.
                componentKit.BinQuantities.Clear();
                int actualBinQuantity;
                var station = KitBOMObject.GetPreferredCribBin(componentKit, out actualBinQuantity);
                if (station != null)
                {
                    // The full component quantity is drawn from the one bin; the bin's own
                    // quantity is kept beside it so the shortage computed below can compare them.
                    componentKit.BinQuantities.Add(new KitEssence.ComponentQuantity(station.CribBin, componentKit.Quantity, station.BinQuantity));
                }
                else
                {
                    MissingComponentsList.Add(componentKit);
                }
                componentKit.ComputeShortage();
                componentKit.ComputeBinQuantityShortage();
            }
        }

        private void LocateBins()
        {
            //  the Crib Bin Manager is used to determine the correct bin of the components to use
            KitAssembler asm = BinFinder.Execute(this);
            
            // BinFinder runs against the instance passed to Execute and hands back an instance;
            // the BOM is read back from that returned object so the located bins and shortages
            // land on this assembler.
            KitBOMObject = asm.KitBOMObject;
        }

        [Serializable]
        private class BinFinder : TransactionalCommand<BinFinder, KitAssembler>
        {
            protected override void Execute(TransactionContext context)
            {
                _arg.LocateBins(context);
            }
        }
        #endregion

        #region Transfer Generation Methods
        /// <summary>
        /// Compute a transfer list based on available inventory
        /// </summary>
        private void GenerateTransferList()
        {
            // GenerateTransferList calls CheckKitBOM and then LocateBins again, so bins are
            // located on current stock even when the BOM did not need reloading.
            CheckKitBOM();
            // Clearing makes the TransferList getter create an empty list, so each run starts from
            // no transfers.
            TransferList = null;

            //  the Crib Bin Manager is used to determine the correct bin of the components to use
            LocateBins();

            //  create the transfer list for each component

            foreach (KitEssence component in KitBOMObject.Components)
            {
                foreach (KitEssence.ComponentQuantity binQuantity in component.BinQuantities)
                {
                    // One transfer is made per component bin entry, moving stock from that bin
                    // into the kit's bin. A missing component adds nothing here.
                    Transfers transfer = TransferList.AddNew();
                    transfer.DateOrdered = DateTimeHelper.Now;
                    transfer.ItemNumber = component.ItemNumber;
                    // Inventory display fields are filled only when running on the client.
                    if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client)
                    {
                        transfer.SetInventoryFields(component.Description1, component.Description2,
                                                    component.Serialized ? 1 : 0, (short) component.ItemType);
                    }
                    transfer.Quantity = binQuantity.Quantity;
                    transfer.CribBinFrom = binQuantity.CribBin;
                    transfer.CribBinTo = CribBin;
                    transfer.Why = DatabaseHelper.LimitTextToColumnSize(typeof(Transfers), "Why",
                        Resources.IDS_ASSEMBLYCOMPONENT + component.Description1);
                    string timeOrdered = DateTimeHelper.Now.ToLongTimeString();
                    transfer.TimeOrdered = timeOrdered;
                    transfer.OrderingEmployee = EmployeeId;
                    transfer.TransferType = (Int32)Transfers.TransferTypes.AssemblyCompletion;  
                    // Components belonging to a sub-assembly carry their parent id; top-level
                    // components carry the kit's own serial id.
                    transfer.KitSerialId = string.IsNullOrEmpty(component.ParentId) ? SerialID : component.ParentId;
                    // A batch id of zero or less leaves each transfer unbatched, so each one
                    // stands as its own transaction.
                    if (TransferBatchId > 0)
                    {
                        transfer.TransferBatchId = TransferBatchId;
                    }
                }
            }

            //  transfer kits to serialized bin
            Transfers t2 = TransferList.AddNew();
            t2.DateOrdered = DateTimeHelper.Now;
            t2.ItemNumber = ItemNumber;
            t2.Quantity = Quantity;
            t2.CribBinTo = CribBin;
            t2.Why = DatabaseHelper.LimitTextToColumnSize(typeof(Transfers), "Why",
                Resources.IDS_ASSEMBLYKIT + ItemObject.Description1);
            string t = DateTimeHelper.Now.ToLongTimeString();
            t2.TimeOrdered = t;
            t2.OrderingEmployee = EmployeeId;
            t2.TransferType = (Int32)Transfers.TransferTypes.AssemblyCompletion;
            Boolean serialized = ItemObject.IsSerialized;
            if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client)
            {
                t2.SetInventoryFields(ItemObject);
            }
            // Only a serialized kit transfer carries the serial id.
            if (serialized)
            {
                t2.SerialId = SerialID;
            }
            if (TransferBatchId > 0)
            {
                t2.TransferBatchId = TransferBatchId;
            }
        }
        #endregion

        #region DataPortal Update
        public override void Update(TransactionContext transaction)
        {
            // All of the save work runs only for a new assembler; once MarkOld is called, a later
            // Update writes nothing.
            if (IsNew)
            {
                // Check for a non-serialized kit where one or more components is serialized
                if (!ItemObject.IsSerialized)
                {
                    KitEssence componentNonSerializedSerialized = KitBOMObject.Components.FirstOrDefault(x=>x.Serialized);
                    if (componentNonSerializedSerialized != null)
                    {
                        throw new InvalidOperationException(string.Format(Resources.IDS_MSG_NONSERIALIZEDKIT, componentNonSerializedSerialized.ItemNumber, ItemNumber));
                    }
                }

                // If ComputeTransfers was never called, or the list was invalidated since, the
                // transfers are built here so the save always has a list.
                if (TransfersListIsEmpty())
                {
                    GenerateTransferList();
                }

                // The serial item record is written before the transfers, in the same transaction.
                if (IsSerialized)
                {
                    var itemSerial = ItemSerial.CreateFromItem(ItemObject, SerialID);
                    itemSerial.Version = QuantityOnHand.NextVersion;
                    itemSerial.Update(transaction);
                    SerialItemManager.SerialItemManager.RecordStatusHistory(itemSerial.SerialID, itemSerial.Status.Value, EmployeeId, itemSerial.StatusDate.Value);
                }

                // Silence rules to allow us to build the entire list before rechecking all the rules.
                using (new AutoLocalContext<bool>(true, "AutoRecheckRules"))
                {
                    // Rule rechecking is switched off while the list saves, so rules are not
                    // rechecked after each transfer.
                    TransferList.Update(transaction);
                }
                // When no batch was given, the batch id is taken from the last transfer saved,
                // which is the kit transfer. A null batch id yields zero.
                if (TransferBatchId <= 0 && TransferList.Count > 0)
                {
                    TransferBatchId = TransferList[TransferList.Count - 1].TransferBatchId ?? 0;
                }

                MarkOld();
            }
        }
        #endregion

        bool Csla.WORMapper.Util.IValidateChildForeignKey.OnCheckForeignKey(Csla.WORMapper.Util.IPrimaryKey child, Csla.WORMapper.Util.ReferentialIntegrityRule rule, object key)
        {
            bool retVal = false;
            // The only foreign key this object answers for is ItemSerial, and it matches only the
            // serial id being assembled. This lets the new serial record count as the target while
            // it is saved in the same transaction.
            if (rule.PrimaryType == typeof(Data.ItemSerial))
            {
                retVal = object.Equals(SerialID, key);
            }
            return retVal;
        }
    }
}
