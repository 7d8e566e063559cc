/*
 * Models one kit disassembly request as a CSLA business object: the caller picks a crib bin,
 * optionally a kit serial ID, and a quantity, and the object derives the kit item, its exploded
 * bill of materials and a list of transfer records. Changing CribBin, SerialID, ItemNumber or
 * Quantity clears the cached transfer list and raises KitBOMChanged so that bound views can
 * refresh. CheckKitBOM reloads the KitBOM whenever its quantity, serial or bin no longer match,
 * and LocateBins then runs the transactional BinFinder command to pick one bin per component and
 * record the first component with none. GenerateTransferList builds one Issue transfer for the kit
 * plus one per located component bin, and Update writes them in the supplied transaction, and only
 * while the object is new. The serial ID rules run in priority order, and several of them stop the
 * later ones when they fail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;

namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
	[Serializable()] public class KitDisassembler : 
		TransactionableObject<KitDisassembler>,
		IValidateChildForeignKey, IBatchId
	{
		#region Declaration
		#region Members
		/// <summary>
		/// Handlers are split by how they are added: this field is dropped when the object is
		/// serialized, while the other field travels with it.
		/// </summary>
		[NotUndoable, NonSerialized]
		private EventHandler _nonSerializableKitBOMChangedHandlers;
		[NotUndoable]
		private EventHandler _serializableKitBOMChangedHandlers;

		#endregion

		#region Properties
		/// <summary>
		/// Crib has no stored default; its getter loads the current crib number on first read.
		/// </summary>
		private static PropertyInfo<int> CribProperty = RegisterProperty(new PropertyInfo<int>("Crib"));
		private static PropertyInfo<string> ItemNumberProperty = RegisterProperty<string>(c => c.ItemNumber);
		private static PropertyInfo<string> ComponentWithoutBinProperty = RegisterProperty(new PropertyInfo<string>("ComponentWithoutBin"));
		private static DependencyPropertyInfo<INVENTRY, string> INVENTRYObjectProperty = (DependencyPropertyInfo<INVENTRY, string>)(object)RegisterProperty<INVENTRY>(new DependencyPropertyInfo<INVENTRY, string>("ItemObject"));
		private static PropertyInfo<string> EmployeeIdProperty = RegisterProperty(new PropertyInfo<string>("EmployeeId"));
		private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(c => c.CribBin);
		private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<STATION, string>)(object)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("BinObject"));
        private static PropertyInfo<string> SerialIDProperty = RegisterProperty(new PropertyInfo<string>("SerialID"));
        private static DependencyPropertyInfo<ItemSerial, string> ItemSerialObjectProperty = (DependencyPropertyInfo<ItemSerial, string>)(object)RegisterProperty<ItemSerial>(new DependencyPropertyInfo<ItemSerial, string>("KitSerialIDObject"));
		private static PropertyInfo<int> QuantityProperty = RegisterProperty(new PropertyInfo<int>("Quantity"));
		private static PropertyInfo<KitBOM> KitBOMObjectProperty = RegisterProperty(new PropertyInfo<KitBOM>("KitBOMObject"));
		private static PropertyInfo<int> TransferBatchIdProperty = RegisterProperty(new PropertyInfo<int>("TransferBatchId"));
		private static PropertyInfo<KitComponentTransferList> TransferListProperty = RegisterProperty<KitComponentTransferList>(c => c.TransferList);
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// Turns off CSLA's IEditableObject handling, so BeginEdit/EndEdit calls from data binding
        /// do not snapshot or roll back this object.
        /// </summary>
        protected KitDisassembler()
        {
            DisableIEditableObject = true;
        }
        #endregion

		#region Creation and Business Rules
		#region Data Portal
		protected override void DataPortal_Create()
		{
			base.DataPortal_Create();
	// Run ValidationRules to check for any rules which
	// should be run to set default or object state.
	// This is required for fields which count on BussinessBase to run ValidationRules

			ValidationRules.CheckRules();
			// Set after CheckRules so the Quantity rules, and through the dependency the CribBin
			// rules, run against the value 1; the change from the default 0 also clears the
			// transfer list and raises KitBOMChanged.
			Quantity = 1;
		}
		#endregion Data Portal

		#region Properties

		public int Crib
		{
			get
			{
				// LoadProperty stores the default without marking the object dirty or running
				// rules, so a plain read never looks like a user edit.
				if (!FieldManager.FieldExists(CribProperty))
				    this.LoadProperty(CribProperty, global::ValviVik.PrireZa.Data.Crib.CurrentCribNo);
				return GetProperty(CribProperty);
			}
			set
			{
				SetProperty(CribProperty, value);
			}
		}

		public string ItemNumber
		{
			get { return GetProperty(ItemNumberProperty); }
			protected set
			{
				// Re-entering the same item leaves the transfer list and the event untouched.
				if (string.Equals(value, ReadProperty(ItemNumberProperty)))
					return;
				SetProperty(ItemNumberProperty, value);
				InvalidateTransferList();
				OnKitBOMChanged();
			}
		}

		public string ComponentWithoutBin { get => GetProperty(ComponentWithoutBinProperty); set => SetProperty(ComponentWithoutBinProperty, value); }

        [Browsable(false)]
        public INVENTRY ItemObject { get { return GetDependencyProperty(INVENTRYObjectProperty, ItemNumber); } }

        public string  Description1 { get { return ItemObject == null ? string.Empty : ItemObject.Description1; } }

        public string Description2 { get { return ItemObject == null ? string.Empty : ItemObject.Description2; } }

        public bool IsSerialized { get { return (ItemObject != null && ItemObject.IsSerialized); } }

        /// <summary>
        /// False both when the item is serialized and when no item is resolved yet, for example
        /// before a bin is chosen.
        /// </summary>
        public bool IsQuantityEditable { get { return (ItemObject != null && !ItemObject.IsSerialized); } }

		public string EmployeeId { get => GetProperty(EmployeeIdProperty); set => SetProperty(EmployeeIdProperty, value); }

		public string CribBin
		{
			get
			{
				return GetProperty(CribBinProperty);
			}
			set
			{
				// An unchanged bin returns early, so the derived item number, the rules and the
				// event are left alone.
				if(string.Equals(value, ReadProperty(CribBinProperty)))
					return;
				SetProperty(CribBinProperty, value);
	// Get the object it depends on
				SetProperty(ItemNumberProperty, string.IsNullOrEmpty(CribBin) ? string.Empty : STATION.GetField<string>("ITEM", CribBin));
				// SerialID rules compare the serial's bin with CribBin, so they must be rechecked
				// after every bin change.
				ValidationRules.CheckRules(SerialIDProperty);	//make sure serial number is allowed for selected bin
				InvalidateTransferList();
				OnKitBOMChanged();
			}
		}

        [Browsable(false)]
        public STATION BinObject { get { return GetDependencyProperty(STATIONObjectProperty, CribBin); } }

		public string SerialID
		{
			get
			{
				return GetProperty(SerialIDProperty);
			}
			set
			{
				if(string.Equals(value, ReadProperty(SerialIDProperty)))
					return;
				SetProperty(SerialIDProperty, value);
                // An item already taken from the bin is kept; otherwise the serial is looked up
                // only when CribBin is non-empty, and an empty string is stored when it is not.
                if (string.IsNullOrEmpty(ItemNumber))
                {
	// Get the object it depends on, but only if the object was not already set by the CribBin.
                    SetProperty(ItemNumberProperty, string.IsNullOrEmpty(CribBin) ? string.Empty : ItemSerial.GetField<string>("ITEMNUMBER", value));
                }
				
				InvalidateTransferList();
				OnKitBOMChanged();
			}
		}

        [Browsable(false)]
        public ItemSerial KitSerialIDObject { get { return GetDependencyProperty(ItemSerialObjectProperty, SerialID); } }

        /// <summary>
        /// Called to set the TransferList to null to reset it.
        /// </summary>
        private void InvalidateTransferList()
        {
            // Goes through the setter; the TransferList getter then supplies a fresh empty list on
            // its next read.
            TransferList = null;
        }

		public int Quantity
		{
			get
			{
				return GetProperty(QuantityProperty);
			}
			set
			{
				if(value.Equals(ReadProperty(QuantityProperty)))
					return;
				SetProperty(QuantityProperty, value);
				InvalidateTransferList();
				OnKitBOMChanged();
			}
		}

		/// <summary>
		/// Reading this property can reload the BOM and run the bin lookup, because CheckKitBOM
		/// runs first.
		/// </summary>
		public KitBOM KitBOMObject { get { CheckKitBOM(); return GetProperty(KitBOMObjectProperty); } set => SetProperty(KitBOMObjectProperty, value); }

		public int TransferBatchId { get => GetProperty(TransferBatchIdProperty); set => SetProperty(TransferBatchIdProperty, value); }

		public KitComponentTransferList TransferList
		{
            get
			{
				// The getter never returns null: a missing, null or empty list is replaced by a
				// new empty instance through LoadProperty.
				if(TransfersListIsEmpty())
				{
					var transfers = KitComponentTransferList.Create();
                    LoadProperty(TransferListProperty, transfers);
				}
				return GetProperty(TransferListProperty);
			}
			set
			{
				SetProperty(TransferListProperty, value);
			}
		}

		/// <summary>
		/// Returns true when the field was never loaded, holds null, or has zero items; Update uses
		/// this to decide whether to build transfers.
		/// </summary>
		private bool TransfersListIsEmpty()
		{
			if(!FieldManager.FieldExists(TransferListProperty))
				return true;
			return ((ReadProperty(TransferListProperty) == null) || (ReadProperty(TransferListProperty).Count == 0));
		}

        public event EventHandler KitBOMChanged
        {
            add
            {
                // Public methods on serializable types, and static methods, go to the serialized
                // list; anything else, such as a private method or a method on a non-serializable
                // type, goes to the field that is dropped on serialization.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableKitBOMChangedHandlers = (EventHandler)Delegate.Combine(_serializableKitBOMChangedHandlers, value);
                else
                    _nonSerializableKitBOMChangedHandlers = (EventHandler)Delegate.Combine(_nonSerializableKitBOMChangedHandlers, value);
            }
            remove
            {
                // Remove applies the same test as add, so a handler is taken from the field it was
                // stored in.
                if (value.Method.IsPublic && (value.Method.DeclaringType.IsSerializable || value.Method.IsStatic))
                    _serializableKitBOMChangedHandlers = (EventHandler)Delegate.Remove(_serializableKitBOMChangedHandlers, value);
                else
                    _nonSerializableKitBOMChangedHandlers = (EventHandler)Delegate.Remove(_nonSerializableKitBOMChangedHandlers, value);
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void OnKitBOMChanged()
        {
            // Handlers in the non-serialized field run before those in the serialized field.
            EventArgs args = EventArgs.Empty;
            if (_nonSerializableKitBOMChangedHandlers != null)
                _nonSerializableKitBOMChangedHandlers(this, args);
            if (_serializableKitBOMChangedHandlers != null)
                _serializableKitBOMChangedHandlers(this, args);
        }


		/// <summary>
		/// Takes the first bin returned for the item in the current crib; assigning CribBin through
		/// its setter re-derives the item, rechecks the serial rules and clears the transfers.
		/// Returns false when there is no item or no bin.
		/// </summary>
		public bool SetDefaultCribBin()
		{
			bool boundSuccessfully = false;
			if (!string.IsNullOrEmpty(ItemNumber))
			{
				IList<STATION> stationList = STATION.GetBinsForItem(ItemNumber, this.Crib);
				if (stationList != null && stationList.Count > 0)
				{
					CribBin = stationList[0].CribBin;
				    boundSuccessfully = true;
				}
				
			}

		    return boundSuccessfully;
		}
		#endregion Properties

		#region Business Rules

        /// <summary>
        /// The SerialID rules have priorities 1 to 7 and run in that order; a failing rule that
        /// sets StopProcessing keeps the later ones from running, so an empty serial is never
        /// looked up.
        /// </summary>
        protected override void AddBusinessRules()
		{
            base.AddBusinessRules();

			ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, CribBinProperty);
			ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty, STATIONObjectProperty));
			ValidationRules.AddRule<KitDisassembler>(BinIsNotEmpty, CribBinProperty);

			ValidationRules.AddRule<KitDisassembler>(SerialIDRequired, SerialIDProperty, 1);
			ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(SerialIDProperty, ItemSerialObjectProperty), 2);
			ValidationRules.AddRule<KitDisassembler>(SerialIDMustBeAssignedToBin, SerialIDProperty,3);
			ValidationRules.AddRule<KitDisassembler>(CheckSerialIDStatus, SerialIDProperty, 4);
			ValidationRules.AddRule<KitDisassembler>(LockedCertifiedSystem, SerialIDProperty, 5);
			ValidationRules.AddRule<KitDisassembler>(CheckExistingTransfers, SerialIDProperty, 6);
			ValidationRules.AddRule<KitDisassembler>(CheckMissingComponentBin, SerialIDProperty, 7);
			// When LocateBins sets ComponentWithoutBin, the SerialID rules are rechecked, so
			// CheckMissingComponentBin can report the missing bin.
			ValidationRules.AddDependentProperty(ComponentWithoutBinProperty, SerialIDProperty);

			ValidationRules.AddRule<KitDisassembler>(BinQuantityCheck, QuantityProperty);
			ValidationRules.AddRule<KitDisassembler>(SerialIDRequiresQuantityOne, QuantityProperty);
			// A quantity change also reruns the CribBin rules.
			ValidationRules.AddDependentProperty(CribBinProperty, QuantityProperty);
		}

		protected static bool BinIsNotEmpty(KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;
						
			// Applies only when a serial is given; a null BinQuantity counts as 0, so such a bin
			// fails.
			if (target.BinObject != null && !string.IsNullOrEmpty(target.SerialID) && target.BinObject.BinQuantity.GetValueOrDefault() == 0)
			{
			    e.Description = String.Format(Resources.IDS_BINCONTAINSNOITEMSODIS, target.CribBin);
				bRuleSuccess = false;
			}
			

			return bRuleSuccess;
		}

		protected static bool BinQuantityCheck(KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;
			// Applies only when no serial is given; for example, a bin holding 3 with Quantity 5
			// fails, and a null bin quantity is treated as 0.
			if (String.IsNullOrEmpty(target.SerialID) && target.BinObject != null)
			{
				if (target.BinObject.BinQuantity.GetValueOrDefault(0) < target.Quantity)
				{
				    e.Description = String.Format(Resources.IDS_REQUESTEDQUANTITYFROMBINEXCEEDS, target.Quantity, target.CribBin, target.BinObject.BinQuantity.GetValueOrDefault(0));
					bRuleSuccess = false;
				}
			}

			return bRuleSuccess;
		}

		protected static bool SerialIDRequired( KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;

			if (String.IsNullOrEmpty(target.SerialID) && target.ItemObject != null && target.ItemObject.IsSerialized)
			{
			    e.Description = String.Format(Resources.IDS_SERIALIDREQUIREDFORSERIALIZEDITEMS, target.ItemNumber);
				// Stops the later serial rules, which would otherwise run against an empty serial.
				e.StopProcessing = true;
				bRuleSuccess = false;
			}
			else if (target.ItemObject != null && target.ItemObject.IsSerialized)
			{
				// A serialized item with its serial given resets Quantity to 1.
				// The Quantity setter then invalidates the transfer list.
				target.Quantity = 1;
			}
			return bRuleSuccess;
		}

		protected static bool CheckSerialIDStatus( KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;

			// The kit's serial must have a status that allows an Issue transfer.
			if(target.KitSerialIDObject != null && !target.KitSerialIDObject.StatusAllowsTransfer(Transfers.TransferTypes.Issue))
			{
			    e.Description = String.Format(Resources.IDS_MSG_SERIALIDNOTELIGIBLEFORTRANSFER, target.SerialID);
				e.StopProcessing = true;
				bRuleSuccess = false;
			}
			return bRuleSuccess;
		}

		protected static bool SerialIDRequiresQuantityOne( KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;
			// Backs up SerialIDRequired, which resets Quantity to 1 when a serial is given; this
			// rule catches a value above 1 entered afterwards.
			if (target.ItemObject != null && target.ItemObject.IsSerialized && target.Quantity > 1)
			{
			    e.Description = "Quantity of 1 required when disassembling serialized item '" + target.ItemNumber + "'";
				bRuleSuccess = false;
			}
			return bRuleSuccess;
		}

		protected static bool SerialIDMustBeAssignedToBin(KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;
			// Skipped when no bin is chosen; the comparison is exact and case-sensitive.
			if(target.KitSerialIDObject != null && !string.IsNullOrEmpty(target.CribBin) && !string.Equals(target.KitSerialIDObject.CribBin, target.CribBin))
			{
			    e.Description = String.Format(Resources.IDS_KITNOTFOUNDINBIN, target.CribBin);
				e.StopProcessing = true;
				bRuleSuccess = false;
			}
			return bRuleSuccess;
		}

		protected static bool CheckExistingTransfers( KitDisassembler target, RuleArgs e )
		{
			bool bRuleSuccess = true;

			// Any Issue transfer for this serial with no destination bin blocks a second
			// disassembly of the same kit.
			if(target.KitSerialIDObject != null && Transfers.Count("SerialId = {0} AND TransferType = {1} AND CRIBBINTO IS NULL", target.SerialID, (int)Transfers.TransferTypes.Issue) > 0)
			{
				e.Description = "Kit '" + target.SerialID + "' already has existing disassembly transfers";
				e.StopProcessing = true;
				bRuleSuccess = false;
			}

			return bRuleSuccess;
		}

		protected static bool CheckMissingComponentBin(KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;

			if(!string.IsNullOrEmpty(target.ComponentWithoutBin))
			{
			    // The crib in the message comes from the kit's serial when it is known, and from
			    // Crib otherwise.
			    e.Description = String.Format(Resources.IDS_NOBINFOUNDINCRIBDFORITEMSDISASSEMBLYABORTED,
			        target.KitSerialIDObject != null ? target.KitSerialIDObject.GetCrib() : target.Crib, target.ComponentWithoutBin);
				e.StopProcessing = true;
			    e.Severity = RuleSeverity.Error;
				bRuleSuccess = false;
			}

			return bRuleSuccess;
		}

		protected static bool LockedCertifiedSystem(KitDisassembler target, RuleArgs e)
		{
			bool bRuleSuccess = true;
			// Blocks disassembly only when both flags equal 1.
			if (target.KitSerialIDObject != null && target.KitSerialIDObject.CertifiedSystem == 1 && target.KitSerialIDObject.Locked == 1)
			{
			    e.Description = String.Format(Resources.IDS_MSG_CANNOTDISASSEMBLELOCKEDASSEMBLY, target.SerialID);
				e.StopProcessing = true;
				bRuleSuccess = false;
			}

			return bRuleSuccess;
		}
		#endregion Business Rules
		#endregion

        #region Methods
        #region Commands

		/// <summary>
		/// Only brings the BOM and the component bins up to date; no transfers are built.
		/// </summary>
		public void PrepareForDisassembly()
        {
            CheckKitBOM();
        }

		public void ComputeTransfers()
		{
			CheckKitBOM();
			GenerateTransferList();
		}

		#endregion

		#region Support
		private void CheckKitBOM()
		{
			KitBOM kitBOM = ReadProperty(KitBOMObjectProperty);
			// For example, a BOM loaded for quantity 1 no longer matches after Quantity becomes 2,
			// so it is reloaded.
			if(kitBOM == null || !(kitBOM.Quantity.Equals(Quantity) &&
			                      string.Equals(kitBOM.KitSerialId, SerialID) &&
			                      string.Equals(kitBOM.CribBin, CribBin)))
			{
				if(ItemObject != null)
				{
					// Explodes a single level with all serial IDs and asks KitBOM to compute
					// transfers; LocateBins then assigns a bin to each component.
					var newKitBOM = KitBOM.Get(new KitBOM.Criteria(ItemNumber, CribBin, Quantity, SerialID) { ExplodeFlags = ExplodeFlags.fAllSerialID | ExplodeFlags.fOneLevel, ComputeTransfers = true });
					kitBOM = newKitBOM;
					KitBOMObject = newKitBOM;
					LocateBins();
					TransferList = null;
				}
				else
				{
					// With no resolved item an empty BOM is used, so the component loops find
					// nothing.
					KitBOMObject = KitBOM.Create();
					TransferList = null;
				}
				// In the item branch this is the new BOM; in the other branch it is the previous
				// one, if any, and it is stamped with the current serial.
				if(kitBOM != null)
				{
					kitBOM.KitSerialId = SerialID;
				}
			}
		}

		/// <summary>
		/// Goes through the TransferList getter, so the result is never null.
		/// </summary>
		public IList<Transfers> GetTransferRequestList()
		{
			return TransferList;
		}

        #endregion

		#region BizLogic

		[Serializable]
		private class BinFinder : TransactionalCommand<BinFinder, KitDisassembler>
		{
			/// <summary>
			/// _arg is the disassembler passed to Execute; the bin search runs inside the command's
			/// transaction.
			/// </summary>
			protected override void Execute(TransactionContext context)
			{
				_arg.LocateBins(context);
			}
		}
		/// <summary>
		/// Each component's bin quantities are cleared, then one entry is added for its preferred
		/// bin with the component's GoodQty; only the first component that has no bin is recorded.
		/// </summary>
		private void LocateBins(TransactionContext context)
		{
			ComponentWithoutBin = string.Empty;
			foreach (KitEssence kitComponent in KitBOMObject.Components)
			{
				kitComponent.BinQuantities.Clear();
				int iMaxQtyInBin;
				STATION station = KitBOMObject.GetPreferredCribBin(kitComponent, out iMaxQtyInBin);
				
				if (station != null)
				{
					kitComponent.BinQuantities.Add(new KitEssence.ComponentQuantity(station.CribBin,kitComponent.GoodQty,station.BinQuantity));
				}
				else if (string.IsNullOrEmpty(ComponentWithoutBin))
				{
					ComponentWithoutBin = kitComponent.ItemNumber;
				}
            }
		}

		private void LocateBins()
		{
		    // The command returns a disassembler whose bin results are copied back here; setting
		    // ComponentWithoutBin also reruns the SerialID rules.
		    var result = TransactionalCommand<BinFinder, KitDisassembler>.Execute(this);
		    ComponentWithoutBin = result.ComponentWithoutBin;
		    KitBOMObject = result.KitBOMObject;
		}

		/// <summary>
		/// Order: refresh the BOM, clear the list, relocate the bins, then build the kit transfer
		/// followed by the component transfers.
		/// </summary>
		private void GenerateTransferList()
		{
			CheckKitBOM();

			TransferList = null;
			LocateBins();
			
			Transfers t = TransferList.AddNew();
			t.DateOrdered = DateTimeHelper.Now;
			t.ItemNumber = ItemNumber;
			t.Quantity = Quantity;
			t.CribBinFrom = CribBin;
			// The reason text is cut to the Why column's size.
			t.Why = DatabaseHelper.LimitTextToColumnSize(typeof(Transfers), "Why", Resources.IDS_DISASSEMBLEKIT + " " + ItemObject.Description1);
			t.TimeOrdered = DateTimeHelper.Now.ToLongTimeString();
			t.OrderingEmployee = EmployeeId;
			t.TransferType = (int)Transfers.TransferTypes.Issue;
			bool serialized = ItemObject.IsSerialized;
			// Inventory display fields are filled only when running on the client.
			if (ApplicationContext.LogicalExecutionLocation ==  ApplicationContext.LogicalExecutionLocations.Client)
				t.SetInventoryFields(ItemObject);
			// The kit's serial is set only for serialized kits.
			if(serialized ) t.SerialId = SerialID;
			// A batch ID of 0 or less leaves the transfer's batch unset.
			if(TransferBatchId>0)t.TransferBatchId = TransferBatchId;
           								
			foreach (KitEssence kitComponent in KitBOMObject.Components)
			{
				foreach (KitEssence.ComponentQuantity binQuantity in kitComponent.BinQuantities)
				{
					// Bins with a zero quantity produce no transfer.
					if (binQuantity.Quantity > 0)
					{
						t = TransferList.AddNew();
						t.DateOrdered = DateTimeHelper.Now;
						t.ItemNumber = kitComponent.ItemNumber;
						if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client)
							t.SetInventoryFields(kitComponent.Description1, kitComponent.Description2, kitComponent.Serialized ? 1 : 0, (short)kitComponent.ItemType);
						t.Quantity = binQuantity.Quantity;
						// The source is the kit's bin and the destination is the component's
						// located bin.
						t.CribBinFrom = CribBin;
						t.CribBinTo = CribBin;
						t.CribBinTo = binQuantity.CribBin;
						t.Why = Resources.IDS_DISASSEMBLECOMPONENT;
						t.TimeOrdered = DateTimeHelper.Now.ToLongTimeString();
						t.OrderingEmployee = EmployeeId;
						t.TransferType = (int)Transfers.TransferTypes.Issue;
						// Ties each component transfer to the kit serial, so the group can be
						// found by KitSerialId.
						t.KitSerialId = SerialID;
						t.SerialId = kitComponent.SerialId;
						if(TransferBatchId>0)t.TransferBatchId = TransferBatchId;
					}
				}
			}
		}

		/// <summary>
		/// Only a new object writes anything; MarkOld makes any later Update call a no-op.
		/// </summary>
		public override void Update(TransactionContext transaction)
		{
			if (IsNew)
			{
				if (TransfersListIsEmpty())
					GenerateTransferList();

                if (IsSerialized)
                {
                    // For serialized kits, existing Kit-type transfers for this serial are deleted
                    // in the same transaction before the new ones are written.
                    Transfers.Delete(transaction, "KitSerialId = {0} AND TransferType = {1}", SerialID, (int)Transfers.TransferTypes.Kit);
                }
                // check existing transfers are cleaned up, so we don't get duplicate key error one transfer to post
			    using (new AutoLocalContext<bool>(true, "AutoRecheckRules"))
			        TransferList.Update(transaction);
                
			    MarkOld();
			}
		}
		#endregion

		#region Interfaces
		#region IValidateChildForeignKey
		/// <summary>
		/// Accepts a key only for ItemSerial references, and only when it equals SerialID; every
		/// other primary type is rejected.
		/// </summary>
		bool IValidateChildForeignKey.OnCheckForeignKey(IPrimaryKey child, ReferentialIntegrityRule rule, object key)
		{
			bool isValid = false;

			if (rule.PrimaryType == typeof (ItemSerial))
				isValid = Equals(SerialID, key);

			return isValid;
		}
		#endregion
        #region IBatchID
        /// <summary>
        /// A null batch ID is stored as 0, which GenerateTransferList treats as no batch.
        /// </summary>
        int? IBatchId.BatchId { get { return TransferBatchId; } set { TransferBatchId = value.GetValueOrDefault(); } }
		#endregion

		#endregion
		#endregion
	}
}
