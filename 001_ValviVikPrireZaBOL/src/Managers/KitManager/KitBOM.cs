using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections;
using System.Linq;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;

namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
	/// <summary>
	/// Represents one level of the BOM
	/// </summary>
	[Serializable]
	public class KitBOM : TransactionableObject<KitBOM>
	{
		#region Criteria
		/// <summary>
		/// Used for getting the KitBOM
		/// </summary>
		[Serializable]
		public class Criteria
		{
			public Criteria(string kitItemNumber, string cribBin, int quantity)
				: this(kitItemNumber, cribBin, quantity, string.Empty)
			{
			}
			public Criteria(string kitItemNumber, string cribBin, int quantity, ExplodeFlags explodeFlags)
				: this(kitItemNumber, cribBin, quantity, string.Empty)
			{
				ExplodeFlags = explodeFlags;
			}
			public Criteria(string kitItemNumber, string cribBin, int quantity, string kitSerialId)
			{
				KitItemNumber = kitItemNumber;
				Quantity = quantity;
				KitSerialId = kitSerialId;
				CribBin = cribBin;
				// A serial ID turns explosion on, since the serialized children can only be
				// matched by exploding.
				if (!string.IsNullOrEmpty(kitSerialId))
					Explode = true;
				else
					Explode = false;
				ExplodeFlags = ExplodeFlags.fNone;
				ProjectGaugeDates = false;
				ComputeTransfers = false;
			}

			#region Properties

			public string KitItemNumber
			{
				get;
				protected set;
			}

			public int Quantity
			{
				get;
				protected set;
			}

			public string KitSerialId
			{
				get;
				protected set;
			}

			public bool Explode
			{
				get;
				set;
			}

			public int CribNumber
			{
				get { return STATION.CribOf(CribBin); }
			}
			public string CribBin { get; set; }

			public ExplodeFlags ExplodeFlags { get; set; }

			public bool ProjectGaugeDates { get; set; }

			public bool ComputeTransfers { get; set; }
			#endregion
		}
		#endregion

		#region SinglePropertyLoadHelpers
		static PropertyInfo<string> KitItemNumberProperty = RegisterProperty<string>(new PropertyInfo<String>("KitItemNumber"));
		static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
		static PropertyInfo<string> KitSerialIdProperty = RegisterProperty<string>(new PropertyInfo<string>("KitSerialId"));
		static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));

		static PropertyInfo<KitEssenceList> ComponentsProperty = RegisterProperty<KitEssenceList>(new PropertyInfo<KitEssenceList>("Components"));
		static PropertyInfo<bool> ProjectGaugeDatesProperty = RegisterProperty<bool>(new PropertyInfo<bool>("ProjectGaugeDates"));
		#endregion

		#region Member Variables
		private bool _assumeExpendablesScrapped;
		private SingleObjectCache<ItemSerial> _itemSerialObject;
		private HybridDictionary _serialIDHashTable;
		private WORMapperEditableRootList<Transfers> _transferList;
		private Guid _objectId = Guid.NewGuid();
		#endregion

		#region Data Access

		/// <summary>
		/// Gets the KitBOM for the criteria
		/// </summary>
		/// <param name="criteria"></param>
		/// <returns></returns>
		public static KitBOM Get(Criteria criteria)
		{
			return DataPortal.Fetch<KitBOM>(criteria);
		}

		protected override void DataPortal_Fetch(object criteria)
		{
			if (criteria is Criteria)
			{
				Criteria aCriteria = (Criteria)criteria;
				KitItemNumber = aCriteria.KitItemNumber;
				Quantity = aCriteria.Quantity;
				KitSerialId = aCriteria.KitSerialId;
				if (!string.IsNullOrEmpty(KitSerialId))
				{
					if (GetItemSerialObject() == null)
						throw new ArgumentException();
					CribBin = GetItemSerialObject().CribBin;
				}
				ExplodeFlags = aCriteria.ExplodeFlags;
				ExplodeComponents = aCriteria.Explode;
				ComputeTransfers = aCriteria.ComputeTransfers;
				// The criteria's CribBin applies only to a kit without a serial; a serialized kit
				// keeps the bin of its serial record, read above.
				if (string.IsNullOrEmpty(KitSerialId))
					CribBin = aCriteria.CribBin;
				ProjectGaugeDates = aCriteria.ProjectGaugeDates;
				using (new AutoLocalContext<KitBOM>(this))
				{
					LoadKitData();
				}
			}
			else
				throw new ArgumentException();
		}

		/// <summary>
		/// Reloads the BOM using the current settings
		/// </summary>
		/// <returns></returns>
		public KitBOM Refresh()
		{
			return Get(new Criteria(KitItemNumber, CribBin, Quantity, KitSerialId)
			{
				Explode = ExplodeComponents,
				ExplodeFlags = ExplodeFlags,
				ComputeTransfers = ComputeTransfers,
				ProjectGaugeDates = ProjectGaugeDates
			});
		}

		private void LoadKitData()
		{
			if (ExplodeComponents)
			{
				ExplodeOneKit();
				if (ComputeTransfers)
					ComputeAllTransfers();
			}
			else
				LoadOneKit();
		}

		protected override object GetIdValue()
		{
			return _objectId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the KitItemNumber
		/// </summary>
		public string KitItemNumber
		{
			get { return GetProperty<string>(KitItemNumberProperty); }
			set { SetProperty<string>(KitItemNumberProperty, value); }
		}

		/// <summary>
		/// Gets the Quantity
		/// </summary>
		public int Quantity
		{
			get { return GetProperty<int>(QuantityProperty); }
			set { SetProperty<int>(QuantityProperty, value); }
		}

		/// <summary>
		/// Gets the serial ID of the complete kit if this is for serialized kits and this level is serialized
		/// </summary>
		public string KitSerialId
		{
			get { return GetProperty<string>(KitSerialIdProperty); }
			set { SetProperty<string>(KitSerialIdProperty, value); }
		}

		/// <summary>
		/// Gets the Crib Bin of the kit or the parent kit if this is a belongs to a serialized item
		/// </summary>
		public string CribBin
		{
			get { return GetProperty<string>(CribBinProperty); }
			set { SetProperty<string>(CribBinProperty, value); }
		}

		public int CribNumber
		{
			get
			{
				CanReadProperty("CribNumber", true);
				int nResult = STATION.CribOf(CribBin);
				// Crib 0 from the bin lookup falls back to the current crib.
				if (nResult == 0)
					nResult = ValviVik.PrireZa.Data.Crib.CurrentCribNo;
				return nResult;
			}
		}

		/// <summary>
		/// Gets the list of components
		/// </summary>
		public KitEssenceList Components
		{
			get
			{
				if (!FieldManager.FieldExists(ComponentsProperty))
					LoadProperty<KitEssenceList>(ComponentsProperty, KitEssenceList.Create());
				return GetProperty<KitEssenceList>(ComponentsProperty);
			}
			set { SetProperty<KitEssenceList>(ComponentsProperty, value); }
		}

		/// <summary>
		/// Gets whether to project gauge dates
		/// </summary>
		public bool ProjectGaugeDates
		{
			get { return GetProperty<bool>(ProjectGaugeDatesProperty); }
			set { SetProperty<bool>(ProjectGaugeDatesProperty, value); }
		}

		/// <summary>
		/// Gets whether assuming that all expendables that arent good are scrapped
		/// </summary>
		public bool AssumeExpendablesScrapped
		{
			get
			{
				CanReadProperty("AssumeExpendablesScrapped", true);
				return _assumeExpendablesScrapped;
			}
			set
			{
				CanWriteProperty("AssumeExpendablesScrapped", true);
				if (!_assumeExpendablesScrapped.Equals(value))
				{
					_assumeExpendablesScrapped = value;
					CheckAssumeExpendablesScrapped();
					PropertyHasChanged("AssumeExpendablesScrapped");
				}
			}
		}


		static PropertyInfo<bool> PrintTransferReportProperty = RegisterProperty<bool>(new PropertyInfo<bool>("PrintTransferReport"));
		/// <summary>
		/// Gets whether to print a tansfer report for the transfers
		/// </summary>
		public bool PrintTransferReport
		{
			get { return GetProperty<bool>(PrintTransferReportProperty); }
			set { SetProperty<bool>(PrintTransferReportProperty, value); }
		}

		static PropertyInfo<string> TransferCommentProperty = RegisterProperty<string>(new PropertyInfo<string>("TransferComment"));
		/// <summary>
		/// Gets the transfer comment to be passed to the transfers (if any)
		/// </summary>
		public string TransferComment
		{
			get { return GetProperty<string>(TransferCommentProperty); }
			set { SetProperty<string>(TransferCommentProperty, value); }
		}

		static PropertyInfo<ExplodeFlags> ExplodeFlagsProperty = RegisterProperty<ExplodeFlags>(new PropertyInfo<ExplodeFlags>("ExplodeFlags"));
		/// <summary>
		/// Gets and sets the explode action flags
		/// </summary>
		public ExplodeFlags ExplodeFlags
		{
			get { return GetProperty<ExplodeFlags>(ExplodeFlagsProperty); }
			set { SetProperty<ExplodeFlags>(ExplodeFlagsProperty, value); }
		}

		/// <summary>
		/// Gets the crib of this component 
		/// </summary>
		public int Crib
		{
			get
			{
				// An empty bin uses the current crib without asking STATION.
				if (!string.IsNullOrEmpty(CribBin))
					return STATION.CribOf(CribBin);
				return ValviVik.PrireZa.Data.Crib.CurrentCribNo;
			}
		}

		static PropertyInfo<int> TransferBatchIdProperty = RegisterProperty<int>(new PropertyInfo<int>("TransferBatchId"));
		/// <summary>
		/// Gets the transfer batch ID.
		/// </summary>
		public int TransferBatchId
		{
			get { return GetProperty<int>(TransferBatchIdProperty); }
			set { SetProperty<int>(TransferBatchIdProperty, value); }
		}


		static PropertyInfo<bool> ExplodeComponentsProperty = RegisterProperty<bool>(new PropertyInfo<bool>("ExplodeComponents"));
		/// <summary>
		/// Gets whether to explode the components
		/// </summary>
		public bool ExplodeComponents
		{
			get { return GetProperty<bool>(ExplodeComponentsProperty); }
			set { SetProperty<bool>(ExplodeComponentsProperty, value); }
		}


		static PropertyInfo<bool> ComputeTransfersProperty = RegisterProperty<bool>(new PropertyInfo<bool>("ComputeTransfers"));
		/// <summary>
		/// Gets whether to compute the incoming and outgoing components (now includes scrap and rework)
		/// </summary>
		public bool ComputeTransfers
		{
			get { return GetProperty<bool>(ComputeTransfersProperty); }
			set { SetProperty<bool>(ComputeTransfersProperty, value); }
		}

		/// <summary>
		/// An enum containing MISSCOMPONENT, EXCESSCOMPONENT, NEEDSCAL, WRONGSERIALIDSTATUS
		/// </summary>
		[Flags]
		public enum KitDefFlags
		{
			CalDue = 0x01,
			MissingComp = 0x02,
			ExcessComp = 0x04,
			WrongStat = 0x08,
			IncSubAssem = 0x10,			//IncompleteSubAssem
			All = 0xFF,
		}

		/// <summary>
		/// Class used to hold only deficient items
		/// </summary>
		[Serializable]
		public class KitDeficiencyList : ReadOnlyListBase<KitDeficiencyList, KitEssence>
		{

			public static KitDeficiencyList Create()
			{
				return new KitDeficiencyList() { IsReadOnly = false };
			}

		}

		static PropertyInfo<KitDeficiencyList> DeficientComponentsProperty = RegisterProperty<KitDeficiencyList>(new PropertyInfo<KitDeficiencyList>("DeficientComponents"));
		/// <summary>
		/// Gets the list of deficient components found in the BOM
		/// </summary>
		public KitDeficiencyList DeficientComponents
		{
			get
			{
				if (!FieldManager.FieldExists(DeficientComponentsProperty))
					LoadProperty<KitDeficiencyList>(DeficientComponentsProperty, KitDeficiencyList.Create());
				return GetProperty<KitDeficiencyList>(DeficientComponentsProperty);
			}
			set { SetProperty<KitDeficiencyList>(DeficientComponentsProperty, value); }
		}
		#endregion

		#region Component Methods

		/// <summary>
		/// Gets the ItemSerial object marked by the ID on this object
		/// </summary>
		/// <returns>If no ItemSerial is associated with this object, this method returns null,
		/// otherwise it returns the ItemSerial object</returns>
		public ItemSerial GetItemSerialObject()
		{
			if (string.IsNullOrEmpty(KitSerialId))
				return null;
			if (_itemSerialObject == null)
				_itemSerialObject = new SingleObjectCache<ItemSerial>();
			return _itemSerialObject.GetObject(KitSerialId);
		}

		#endregion

		/// <summary>
		/// Hash table of the SerialID of kit components that are serialized
		/// </summary>
		private HybridDictionary SerialIDHashTable
		{
			get
			{
				if (_serialIDHashTable == null)
					_serialIDHashTable = new HybridDictionary();
				return _serialIDHashTable;
			}
		}

		/// <summary>
		/// Adds a KitEssence object to the list
		/// </summary>
		/// <param name="ke"></param>
		/// <param name="nParent"></param>
		/// <returns></returns>
		protected int Add(KitEssence ke, int nParent)
		{
			// SerialIDHashTable.Add throws on a duplicate key, so one serial must never be added
			// twice in a single BOM. NodeId is the 1-based position in Components, and 0 means "no
			// parent".
			if (!string.IsNullOrEmpty(ke.SerialId))
				SerialIDHashTable.Add(ke.SerialId, ke);
			Components.Add(ke);
			ke.NodeId = Components.Count;
			ke.ParentNodeId = nParent;
			return ke.NodeId;
		}


		/// <summary>
		/// Adds the kit components to the reservation list
		/// </summary>
		/// <param name="reservation">The reservation to add to</param>
		/// <param name="bIncludeIncomplete">Whether items with shortages to be included in the list</param>
		public void AddKitItemsToReservation(Reservation reservation, bool bIncludeIncomplete)
		{
			try
			{
				// List-changed events are held back while rows are added, and the finally block
				// always turns them back on.
				reservation.ReservationDetailList.RaiseListChangedEvents = false;
				List<KitEssence> sortedComponents = new List<KitEssence>(Components);
				sortedComponents.Sort(new KitEssence.KitNumberSorter());
				foreach (KitEssence ke in sortedComponents)
				{
					KitEssence.ComponentQuantity lastCQ = null;
					// Without bIncludeIncomplete, components with any shortage are skipped
					// entirely. With it, the shortage is reserved against the first bin that had
					// stock, or else the first listed bin.
					if ((bIncludeIncomplete) || (0 == ke.ComputeShortage()))
					{
						foreach (KitEssence.ComponentQuantity cq in ke.BinQuantities)
						{
							if (cq.BinQuantity > 0)
							{
								if (null == lastCQ)
									lastCQ = cq;
								reservation.AddToReservation(Crib, ke.ItemNumber, cq.CribBin, cq.Quantity);
							}
						}

						if (bIncludeIncomplete)
						{
							if ((null == lastCQ) && (ke.BinQuantities.Count > 0))
								lastCQ = ke.BinQuantities[0];
							if (null != lastCQ)
							{
								int nShortage = ke.ComputeShortage();
								if (nShortage > 0)
									reservation.AddToReservation(Crib, ke.ItemNumber, lastCQ.CribBin, nShortage);
							}
						}
					}
				}
			}
			finally
			{
				reservation.ReservationDetailList.RaiseListChangedEvents = true;
			}
		}

		/// <summary>
		/// Loads the kit, without exploding it
		/// </summary>
		protected void LoadOneKit()
		{
			LoadOneKit(0, KitItemNumber, Quantity, KitSerialId, 1);
		}

		/// <summary>
		/// Loads a kit using the specified parameters
		/// </summary>
		/// <param name="nParentNodeId"></param>
		/// <param name="kitNumber"></param>
		/// <param name="quantity"></param>
		/// <param name="parentId"></param>
		/// <param name="nLevel"></param>
		protected void LoadOneKit(int nParentNodeId, string kitNumber, int quantity, string parentId, int nLevel)
		{
			// The top call passes level 1, so this check allows nine nested kit levels. Level 11
			// throws, which catches circular kit definitions.
			nLevel = nLevel + 1;
			if (nLevel > 10)
			{
				throw new InvalidOperationException("Maximum recursion exceeded when loading kit " + kitNumber);
			}

			ItemObject = INVENTRY.Get(kitNumber);
			if (null == ItemObject)
				throw new ArgumentException(string.Format(Properties.Resources.IDS_RECORDFROMTABLESWITHKEYSNOTFOUND, "INVENTRY", kitNumber));

			foreach (KIT aKit in ItemObject.KitDetails)
			{
				bool bHasChildStationItem = false;
				if (aKit.IsItemType(ItemTypes.Assembly))
				{
					// Single quotes are doubled so that item numbers containing quotes stay valid
					// in the filter literal.
					string strFilter = string.Format("ITEM='{0}'", Convert.ToString(aKit.KitItemObject).Replace("'", "''"));
					ValviVik.PrireZa.Data.Crib.GetCachedCrib(CribNumber).AppendAreaFilter(ref strFilter);
					bHasChildStationItem = STATION.Count(strFilter) > 0;
				}
				// An assembly is kept as one line when it is stocked as its own item in this
				// crib's area, or when only one level is requested. Otherwise its components are
				// loaded in its place, with quantities multiplied by its per-kit quantity.
				if (!aKit.IsItemType(ItemTypes.Assembly) || bHasChildStationItem || ((ExplodeFlags & ExplodeFlags.fOneLevel) == ExplodeFlags.fOneLevel))
				{
					Add(KitEssence.Create(aKit, quantity, parentId), nParentNodeId);
				}
				else if (aKit.IsSerialized)
				{
					LoadOneKit(nParentNodeId, aKit.ItemNumber, quantity * aKit.Quantity.GetValueOrDefault(0), string.Empty, nLevel);
				}
				else
				{
					LoadOneKit(nParentNodeId, aKit.ItemNumber, quantity * aKit.Quantity.GetValueOrDefault(0), string.Empty, nLevel);
				}
			}
		}

		/// <summary>
		/// Get the item object
		/// </summary>
		public INVENTRY ItemObject
		{
			get;
			private set;
		}

		/// <summary>
		/// Explode the kit
		/// </summary>
		/// <param name="nParentNodeId"></param>
		/// <param name="kitNumber"></param>
		/// <param name="quantity"></param>
		/// <param name="parentId"></param>
		/// <param name="nLevel"></param>
		private void ExplodeOneKit(int nParentNodeId, string kitNumber, int quantity, string parentId, int nLevel)
		{
			nLevel = nLevel + 1;
			if (nLevel > 10)
			{
				throw new InvalidOperationException("Maximum recursion exceeded when loading kit " + kitNumber);
			}
			ItemObject = INVENTRY.Get(kitNumber);
			if (null == ItemObject)
				throw new ArgumentException(string.Format(Properties.Resources.IDS_RECORDFROMTABLESWITHKEYSNOTFOUND, "INVENTRY", kitNumber));

			// A kit exploded without a parent serial cannot hold serialized children, because
			// there would be no serials to match them against. The error names the first
			// serialized detail.
			if (string.IsNullOrEmpty(parentId))
			{
				if (ItemObject.KitDetails.Any(x => x.Serialized.GetValueOrDefault(0) == 1))
				{
					throw new InvalidOperationException(string.Format(Properties.Resources.IDS_MSG_NONSERIALIZEDKIT, ItemObject.KitDetails.FirstOrDefault(x => x.Serialized.GetValueOrDefault(0) == 1).ItemNumber, kitNumber));
				}
			}

			IList<ItemSerial> childSerials = null;
			if (!string.IsNullOrEmpty(parentId))
			{
				childSerials = ItemSerial.GetList("ParentId = {0}", "SerialID", parentId);
			}
			foreach (KIT aKit in ItemObject.KitDetails)
			{
				if (aKit.Serialized == 1)
				{
					int nSerialQty = 0;
					// childSerials is only loaded when parentId is set. A kit with no parent
					// serial that has serialized details has already thrown above, so this never
					// runs on null.
					foreach (ItemSerial mySerial in childSerials.Where(x => x.ItemNumber == aKit.ItemNumber).ToList())
					{
						if (aKit.IsItemType(ItemTypes.Assembly))
						{
							int nNewParentId = nParentNodeId;
							// With fAllSerialID the serialized sub-assembly gets its own node, and
							// its children hang under it. Without it, the children attach to the
							// current parent.
							if ((ExplodeFlags & ExplodeFlags.fAllSerialID) != 0)
							{
								KitEssence aKE = KitEssence.Create(aKit, 1, parentId, mySerial);
								nNewParentId = Add(aKE, nParentNodeId);
							}
							++nSerialQty;
							if ((ExplodeFlags & ExplodeFlags.fOneLevel) == 0)
							{
								ExplodeOneKit(nNewParentId, aKit.ItemNumber, 1, mySerial.SerialID, nLevel);
							}
						}
						else
						{
							KitEssence aKE = KitEssence.Create(aKit, 1, parentId, mySerial);
							aKE.Quantity = 1;
							// Only the first aKit.Quantity serials count toward the kit; later
							// ones get KitQuantity 0. FindKitDeficiencies reports a serialized
							// component with a serial and KitQuantity 0 as excess. For example,
							// with Quantity 2 and three serials, the third gets 0.
							aKE.KitQuantity = (nSerialQty < aKit.Quantity ? 1 : 0);
							aKE.ResetInspectionQuantities();
							aKE.SetGaugeData(mySerial, ProjectGaugeDates);
							Add(aKE, nParentNodeId);
							++nSerialQty;
						}
					}
					// Adds one placeholder with no serial for the serials still missing. For
					// example, with Quantity 3 and one serial found, KitQuantity is 2 and Quantity
					// is 0. HasMissingComponents and FindKitDeficiencies flag it as missing
					// because it is serialized and has no SerialId.
					if (nSerialQty < aKit.Quantity)
					{
						KitEssence aKE = KitEssence.Create(aKit, 0, parentId);
						aKE.KitQuantity = aKit.Quantity.GetValueOrDefault(0) - nSerialQty;
						aKE.Quantity = 0;
						Add(aKE, nParentNodeId);
					}
				}
				else if (aKit.IsItemType(ItemTypes.Assembly) && ((ExplodeFlags & ExplodeFlags.fOneLevel) == 0))
				{
					// Non-serialized lines use this call's quantity parameter, so nested
					// quantities scale here.
					KitEssence aKE = KitEssence.Create(aKit, quantity, parentId);
					int nSubAssemblyParentId = Add(aKE, nParentNodeId);
					ExplodeOneKit(nSubAssemblyParentId, aKit.ItemNumber, quantity * aKit.Quantity.GetValueOrDefault(0), string.Empty, nLevel);
				}
				else
				{
					Add(KitEssence.Create(aKit, quantity, parentId), nParentNodeId);
				}
			}

			if (!string.IsNullOrEmpty(parentId))
			{
				// Serials assigned to this parent whose item is not on the kit's BOM. They are
				// added as extras unless a serial with that ID has already been placed, which
				// would otherwise make Add throw on the duplicate key.
				foreach (ItemSerial aSerial in ItemSerial.GetList("PARENTID = {0} AND ITEMSERIAL.ITEMNUMBER NOT IN (SELECT ITEMNUMBER FROM KIT WHERE KITNUMBER = {1})", "SERIALID", parentId, kitNumber))
				{
					if (!SerialIDHashTable.Contains(aSerial.SerialID))
					{
						KitEssence aKE = KitEssence.Create(kitNumber, parentId, aSerial);
						Add(aKE, nParentNodeId);
					}
				}
			}
		}


		/// <summary>
		/// Explode the kit
		/// </summary>
		protected void ExplodeOneKit()
		{
			ExplodeOneKit(0, KitItemNumber, Quantity, KitSerialId, 1);
		}

		public WORMapperEditableRootList<Transfers> TransferList
		{
			get
			{
				if (_transferList == null)
					_transferList = WORMapperEditableRootList<Transfers>.Create();
				return _transferList;
			}
		}

		#region private methods

		/// <summary>
		/// Checks the AssumeExpendablesScrapped property
		/// If set, it will set the components good quantity to the quantity out, and expendables scrap to the quantity in
		/// Otherwise, it will reset the numbers back to what is in Transfers table
		/// </summary>
		private void CheckAssumeExpendablesScrapped()
		{

			foreach (KitEssence ke in Components)
			{
				if (ke.ItemType == ItemTypes.Expendable)
				{
					if (AssumeExpendablesScrapped)
					{
						// Turning the flag on moves the good quantity into scrap. Turning it off
						// restores GoodQty as Quantity minus QtyIn and clears scrap; this is not
						// an exact undo of the first step.
						ke.ScrapQty = ke.GoodQty;
						ke.GoodQty = 0;
					}
					else
					{
						ke.GoodQty = ke.Quantity - ke.QtyIn;
						ke.ScrapQty = 0;
					}
				}
			}
		}


		/// <summary>
		/// Some components can still get a shortage for one reason or another.
		/// This method isolates them.
		/// This does not make requests, because there is no way to know how many will be issued to kits, and how many will go to jobs
		/// </summary>
		/// <returns></returns>
		public IList<KitEssence> ComputeShortages()
		{
			return ComputeShortages(Components);
		}


		/// <summary>
		/// Some components can still get a shortage for one reason or another.
		/// This method isolates them.
		/// This does not make requests, because there is no way to know how many will be issued to kits, and how many will go to jobs
		/// </summary>
		/// <returns></returns>
		public static IList<KitEssence> ComputeShortages(IList<KitEssence> components)
		{
			List<KitEssence> aResult = new List<KitEssence>();

			foreach (KitEssence ke in components)
			{
				if (ke.ComputeShortage() > 0)
					aResult.Add(ke);
			}
			return aResult;
		}

		/// <summary>
		/// Deletes the transfers pointing to this serial
		/// </summary>
		/// <returns></returns>
		public KitBOM DeleteTransfers()
		{
			return TransactionalCommand<TransferDeleter, KitBOM>.Execute(this);
		}


		/// <summary>
		/// Generates the transfers pointing to this serial
		/// </summary>
		/// <returns></returns>
		public KitBOM GenerateTransfers(bool bMarkComplete)
		{
			return TransactionalCommand<TransferGenerator, KitBOM, bool>.Execute(this, bMarkComplete).Argument;
		}

		/// <summary>
		/// Tries to locate the bins for any kit component that does not have a bin
		/// </summary>
		/// <returns></returns>
		public KitBOM LocateBins()
		{
			return TransactionalCommand<BinFinder, KitBOM>.Execute(this);
		}

		internal void GenerateTransfers(TransactionContext context, bool bMarkComplete)
		{
			if (!IsValid)
				throw new Csla.Validation.ValidationException();
			TransferManager aTransferManager = null;

			BuildTransferList();
			for (int i = 0; i < TransferList.Count; ++i)
			{
				Transfers t = TransferList[i];
				// The first saved transfer gets a Counter, which then becomes the batch ID for
				// every transfer. It is saved a second time so it carries its own ID. A preset
				// TransferBatchId skips this.
				if (TransferBatchId != 0)
					t.TransferBatchId = TransferBatchId;
				t.Update(context);
				if (TransferBatchId == 0)
				{
					TransferBatchId = t.Counter;
					t.TransferBatchId = TransferBatchId;
					t.Update(context);
				}
				// Scrap and rework transfers are also run through a TransferManager in the same
				// transaction, so stock moves at once. AutoDelete is set, and the full quantity is
				// transferred.
				if ((t.TransferType == (int)Transfers.Types.SCRAP) || (t.TransferType == (int)Transfers.Types.REWORK))
				{
					if (null == aTransferManager)
						aTransferManager = TransferManager.Create();

					t.LoadItemData();
					TransferRequest tr = TransferRequest.Create(t, TransferFlags.AutoDelete);
					tr.TsfQuantity = tr.Quantity;
					aTransferManager.AddTransfer(tr);
				}
			}
			if (aTransferManager != null)
				aTransferManager.Update(context);

			// Inspection quantities are reset and transfers recomputed after saving, so the
			// in-memory BOM shows the new state before the assembly status is decided.
			ResetInspectionQuantities();
			ComputeAllTransfers();

			if (!string.IsNullOrEmpty(KitSerialId))
			{
				ItemSerial itemSerial = GetItemSerialObject();
				if ((itemSerial != null) && (itemSerial.IsAssemblyStatus(ItemSerial.AssemblyStatuses.NotStarted) ||
					(bMarkComplete && itemSerial.IsAssemblyStatus(ItemSerial.AssemblyStatuses.Incomplete))))
				{
					// If there are transfers, then this item should be labeled as Pending
					// However, if there are no transfers, then it has no dependencies - it goes to incomplete by default
					// This doesnt need to set the stock codes or anything, since we are just redirecting the item from
					// Not Started to Incomplete and letting the rules take care of anything else
					if (Transfers.Count("KITSERIALID={0}", KitSerialId) == 0)
					{
						List<KitEssence> missing;
						if (HasMissingComponents(out missing))
							itemSerial.AssemblyStatus = (byte)ItemSerial.AssemblyStatuses.Incomplete;
						else
							itemSerial.AssemblyStatus = (byte)ItemSerial.AssemblyStatuses.Complete;
					}
					else
					{
						itemSerial.AssemblyStatus = (byte)ItemSerial.AssemblyStatuses.Pending;
					}

					itemSerial.Update(context);
				}
			}
		}

		internal void LocateBins(TransactionContext context)
		{
			KitBinFinder.FindBins(this);
			foreach (KitEssence ke in Components)
			{
				if (ke.BinQuantities.Count == 0)
				{
					int nCrib;
					STATION aStation = GetPreferredCribBin(ke, out nCrib);
					if (aStation != null)
						ke.BinQuantities.Add(new KitEssence.ComponentQuantity(aStation.CribBin, 0, null));
				}
			}
		}

		internal void RecalcGaugeDates(TransactionContext context, SerialStatusTransitionFlags flag)
		{
			foreach (KitEssence ke in GetSerializedComponents())
			{
				if (ke.ItemType == ItemTypes.Gauge)
				{
					if (!string.IsNullOrEmpty(ke.SerialId))
					{
						ItemSerial itemSerial = context.GetObject<ItemSerial>(ke.SerialId);
						SerialItemManager.SerialItemManager.RecalcGaugeDates(itemSerial.Gauge, itemSerial, -1, flag);
						itemSerial.Update(context);
					}
				}
			}
		}

		internal Gauge.CalibrationReason CheckGaugeDates(string serialID)
		{
			Gauge.CalibrationReason reason = Gauge.CalibrationReason.Clear;
			foreach (KitEssence ke in GetSerializedComponents())
			{
				if ((reason = IsItemDueForCalibration(ke)) != Gauge.CalibrationReason.Clear)
				{
					// serialID is a by-value parameter, so this assignment does not reach the
					// caller. The first non-clear reason is returned.
					if (!string.IsNullOrEmpty(serialID))
						serialID = ke.SerialId;
					return reason;
				}
			}
			return reason;
		}

		#endregion

		#region BOM Specific Methods
		/// <summary>
		/// Validation rules only block an issue explode; other flag sets always count as valid,
		/// because kit quantities are expected to differ.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				//Quantities will always be different on kits
				bool bResult = base.IsValid;
				if ((ExplodeFlags & ExplodeFlags.fIssue) == ExplodeFlags.fIssue)
					return bResult;
				return true;
			}
		}

		/// <summary>
		/// Checks whether this BOM has any missing components
		/// </summary>
		/// <param name="missing"></param>
		/// <returns></returns>
		public bool HasMissingComponents(out List<KitEssence> missing)
		{
			missing = new List<KitEssence>();
			foreach (KitEssence ke in Components)
			{
				if (ke.Serialized && string.IsNullOrEmpty(ke.SerialId))
				{
					missing.Add(ke);
				}
				else if (ke.GoodQty < ke.Quantity)
				{
					missing.Add(ke);
				}
			}
			return missing.Count > 0;
		}

		/// <summary>
		/// Gets the complete BOM of a serialized item
		/// </summary>
		/// <param name="target">The target</param>
		/// <returns>The BOM for it</returns>
		public static KitBOM GetCompleteBOM(ItemSerial target)
		{
			return KitBOM.Get(new KitBOM.Criteria(target.ItemNumber, target.CribBin, 1, target.SerialID)
				{ ExplodeFlags = ExplodeFlags.fAllSerialID });
		}

		/// <summary>
		/// Checks whether a serialized item has any missing components
		/// </summary>
		/// <param name="target"></param>
		/// <returns></returns>
		public static bool HasMissingComponents(ItemSerial target)
		{
			List<KitEssence> missing;
			return HasMissingComponents(target, out missing);
		}

		public static bool HasMissingComponents(ItemSerial target, out List<KitEssence> missing)
		{
			return GetCompleteBOM(target).HasMissingComponents(out missing);
		}

		/// <summary>
		/// Checks whether a serial ID has any missing components
		/// </summary>
		/// <param name="SerialID"></param>
		/// <returns></returns>
		public static bool HasMissingComponents(string SerialID)
		{
			ItemSerial target = ItemSerial.Get(SerialID);
			if (target == null)
				throw new ArgumentException(string.Format(Properties.Resources.IDS_MSG_RECORDNOTFOUND, "ITEMSERIAL", SerialID));
			List<KitEssence> missing;
			return HasMissingComponents(target, out missing);
		}


		/// <summary>
		/// Checks whether this BOM has any expired/cert-expired components
		/// </summary>
		/// <param name="expired"></param>
		/// <returns></returns>
		public bool HasExpiredComponents(out List<KitEssence> expired)
		{
			expired = new List<KitEssence>();
			foreach (KitEssence ke in Components)
			{
				if (ke.Serialized)
				{
					if ((ke.SerialIdExpirationDate < Csla.WORMapper.Util.DateTimeHelper.Now) ||
						(ke.NextCertifyDate < Csla.WORMapper.Util.DateTimeHelper.Now))
					{
						expired.Add(ke);
					}
				}
			}
			return expired.Count > 0;
		}

		#endregion

		#region other methods
		/// <summary>
		/// Adds a transfer to the transfer list
		/// </summary>
		/// <param name="t"></param>
		private void AddTransfer(Transfers t)
		{
			if (t.IsNew)
			{
				t.Why = t.GetDefaultComment();
				if (!string.IsNullOrEmpty(TransferComment))
					t.Why = string.Concat(t.Why, ": ", TransferComment);
			}
			TransferList.Add(t);
		}

		/// <summary>
		/// Gets the preferred crib bin for the component
		/// </summary>
		/// <param name="pKE"></param>
		/// <returns></returns>
		public STATION GetPreferredCribBin(KitEssence pKE, out int nCrib)
		{
			nCrib = 0;
			// Bins in the BOM's crib are tried first, skipping low-low areas. Otherwise other
			// cribs are searched, and nCrib reports the crib where stock was found.
			IList<STATION> binList = STATION.GetBinsForItem(pKE.ItemNumber, Crib, STATION.AreaOption.NoLowLow, false);
			if (binList.Count == 0)
				binList = STATION.FindStockFromCribBin(pKE.ItemNumber, Crib, out nCrib);
			if (binList.Count > 0)
				return binList[0];
			return null;
		}

		public void BuildTransferList()
		{
			int nCrib = 0;

			TransferList.Clear();

			// LocateBins runs in its own transactional command and returns another KitBOM. Its
			// components replace this one's so the bins it found are used below.
			KitBOM Discovered = LocateBins();

			Components = Discovered.Components;
			foreach (KitEssence ke in Components)
			{
				// A component gets transfers only if something is pending for it. Each kind
				// becomes its own transfer row, and the type decides the direction: KIT moves into
				// this CribBin, while SCRAP, REWORK and ISSUE move out of it.
				if ((ke.ScrapQty + ke.ReworkQty + ke.QtyIn + ke.QtyOut) != 0)
				{
					STATION aStation = GetPreferredCribBin(ke, out nCrib);
					// Falls back to this BOM's crib when no stock was found or the fallback search
					// reported crib 0.
					if ((aStation == null) || (nCrib == 0))
						nCrib = Crib;
					// Pulls in the shortfall. For example, TotalQty 5, GoodQty 2 and QtyIn 1 give
					// a kit transfer of 2.
					if ((ke.GoodQty + ke.QtyIn) < ke.TotalQty)
					{
						Transfers t = Transfers.CreateChild();
						if (aStation != null)
						{
							t.CribBinFrom = aStation.CribBin;
							t.CribFrom = aStation.Crib;
						}
						else
							t.CribFrom = Convert.ToInt16(nCrib);
						t.Quantity = ke.TotalQty - (ke.GoodQty + ke.QtyIn);
						t.CribBinTo = CribBin;
						t.KitSerialId = ke.ParentId;
						t.ItemNumber = ke.ItemNumber;
						t.TransferType = (int)Transfers.Types.KIT;
						AddTransfer(t);
					}
					// Expendables are skipped here; AssumeExpendablesScrapped moves their good
					// quantity into ScrapQty without making a scrap transfer.
					if (ke.ScrapQty > 0 && ke.ItemType != ItemTypes.Expendable)
					{
						Transfers t = Transfers.CreateChild();
						if (aStation != null)
						{
							t.CribBinTo = aStation.CribBin;
							t.CribTo = aStation.Crib;
						}
						else
							t.CribTo = Convert.ToInt16(nCrib);
						t.CribBinFrom = CribBin;
						t.Quantity = ke.ScrapQty;
						t.SerialId = ke.SerialId;
						t.KitSerialId = ke.ParentId;
						t.ItemNumber = ke.ItemNumber;
						t.TransferType = (int)Transfers.Types.SCRAP;
						AddTransfer(t);
					}
					if (ke.ReworkQty > 0)
					{
						Transfers t = Transfers.CreateChild();
						if (aStation != null)
						{
							t.CribBinTo = aStation.CribBin;
							t.CribTo = aStation.Crib;
						}
						else
							t.CribTo = Convert.ToInt16(nCrib);
						t.CribBinFrom = CribBin;
						t.Quantity = ke.ReworkQty;
						t.SerialId = ke.SerialId;
						t.KitSerialId = ke.ParentId;
						t.ItemNumber = ke.ItemNumber;
						t.TransferType = (int)Transfers.Types.REWORK;
						AddTransfer(t);
					}
					int nTransferQty = ke.TransferQtyIn;
					// Only the part of QtyIn not yet covered by existing transfers is added. For
					// example, QtyIn 4 and TransferQtyIn 1 give 3; if the transfers exceed QtyIn,
					// nothing is added.
					int nRemainder = (nTransferQty <= ke.QtyIn) ? (ke.QtyIn - nTransferQty) : 0;
					if (nRemainder > 0)
					{
						Transfers t = Transfers.CreateChild();
						if (aStation != null)
						{
							t.CribBinFrom = aStation.CribBin;
							t.CribFrom = aStation.Crib;
						}
						else
							t.CribFrom = Convert.ToInt16(nCrib);
						t.Quantity = nRemainder;
						t.CribBinTo = CribBin;
						t.KitSerialId = ke.ParentId;
						t.ItemNumber = ke.ItemNumber;
						t.TransferType = (int)Transfers.Types.KIT;
						AddTransfer(t);
					}
					nTransferQty = ke.TransferQtyOut;
					// This works like the in quantity: QtyOut 3 with TransferQtyOut 3 gives 0, so
					// no issue transfer is made.
					int nOutQty = (nTransferQty <= ke.QtyOut) ? (ke.QtyOut - nTransferQty) : 0;
					if (nOutQty > 0)
					{
						Transfers t = Transfers.CreateChild();
						if (aStation != null)
						{
							t.CribBinTo = aStation.CribBin;
							t.CribTo = aStation.Crib;
						}
						else
							t.CribTo = Convert.ToInt16(nCrib);
						t.CribBinFrom = CribBin;
						t.Quantity = nOutQty;
						t.SerialId = ke.SerialId;
						t.KitSerialId = ke.ParentId;
						t.ItemNumber = ke.ItemNumber;
						t.TransferType = (int)Transfers.Types.ISSUE;
						AddTransfer(t);
					}
				}
			}
		}

		public DateTime? GetRecalculatedKitExpirationDate(string p_strItemNumber, string p_strSerialId)
		{
			// GetSerializedComponents always returns a List, so this cast does not give null.
			List<KitEssence> kitEssenceList = GetSerializedComponents() as List<KitEssence>;
			DateTime? expirationDate = null;

			foreach (KitEssence ke in kitEssenceList)
			{
				if (ke.SerialId == p_strSerialId)
				{
					continue;
				}
				// Keeps the earliest serial expiration or next-certify date among the
				// components, so the loop order does not change the result.
				if (ke.SerialIdExpirationDate.HasValue && (expirationDate == null || ke.SerialIdExpirationDate < expirationDate))
				{
					expirationDate = ke.SerialIdExpirationDate;
				}
				if (ke.NextCertifyDate.HasValue && (expirationDate == null || ke.NextCertifyDate < expirationDate))
				{
					expirationDate = ke.NextCertifyDate;
				}
			}

			return expirationDate;
		}

		/// <summary>
		/// This method will delete all transfers for both kit and children if they are serialized
		/// </summary>
		/// <returns>true if the deletion occurs or false if there are no transfers</returns>
		public bool DeleteAllTransfers(TransactionContext context)
		{
			if (!string.IsNullOrEmpty(KitSerialId))
			{
				// Deletes the kit's own transfers, then those of every serialized sub-assembly.
				// The cached transfer quantities are cleared to match before recomputing.
				Transfers.Delete(context, "KitSerialId={0}", KitSerialId); //Delete the transfers in deference to the component
				foreach (KitEssence ke in Components)
				{
					//If a serialized assembly, we need to make sure there are no transfers assigned to it
					if (ke.ItemType == ItemTypes.Assembly && ke.Serialized && !string.IsNullOrEmpty(ke.SerialId))
						Transfers.Delete(context, "KitSerialId={0}", ke.SerialId);
					ke.TransferQtyIn = ke.TransferQtyOut = 0;
				}
				//Reset inspection quantities to handle case where we are simply turning off the InspectQty option
				ResetInspectionQuantities();

				ComputeAllTransfers();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the component list minus the parent
		/// </summary>
		public IList<KitEssence> GetSerializedComponents()
		{
			// Empty without a kit serial, because serialized components only load when exploding
			// under a parent serial.
			List<KitEssence> aResult = new List<KitEssence>();
			if (!string.IsNullOrEmpty(KitSerialId))
			{
				foreach (KitEssence aKE in Components)
				{
					if (aKE.Serialized)
						aResult.Add(aKE);
				}
			}
			return aResult;
		}

		/// <summary>
		/// Resets inspection quantities
		/// </summary>
		private void ResetInspectionQuantities()
		{
			foreach (KitEssence ke in Components)
			{
				ke.ResetInspectionQuantities();
			}
		}


		/// <summary>
		/// Prepares the full BOM for assembly by resetting statuses and removing all transfers for the complete BOM
		/// </summary> 
		public void PrepareForAssembly()
		{
			foreach (KitEssence ke in Components)
			{
				ke.PrepareForAssembly();
			}
		}

		/// <summary>
		/// This does nothing without a kit serial and returns false. Serialized sub-assemblies with
		/// a serial also get transfers under their own serial ID, using the same component list.
		/// </summary>
		private bool ComputeAllTransfers()
		{
			if (!string.IsNullOrEmpty(KitSerialId))
			{
				KitManager.ComputeTransfers(KitSerialId, Components);

				foreach (KitEssence aKE in Components)
				{
					//Compute subassemblies
					if (aKE.ItemType == ItemTypes.Assembly && aKE.Serialized && !string.IsNullOrEmpty(aKE.SerialId))
					{
						// Compute the transfers using the serialized ID as the kit serial ID, which will allow us to
						// allocate testing devices to the sub-assembly to perform physical inspections
						KitManager.ComputeTransfers(aKE.SerialId, Components);
					}
				}
				return true;
			}
			return false;
		}

		public void GenerateKitNettingData(string employeeID, IUserTableDataCache filterSource)
		{
			Csla.DataPortal.Execute(new GenerateKitNettingCommand(this)
			{
				EmployeeID = employeeID,
				FilterSource = filterSource
			});
		}

		#endregion
		#region IsDueForCalbirationFlag Logic

		/// <summary>
		/// Finds deficiencies in the BOM, using the default options
		/// </summary>
		/// <returns>Returns the deficient list</returns>
		public IList<KitEssence> FindKitDeficiencies()
		{
			return FindKitDeficiencies(KitDefFlags.All, true);
		}

		/// <summary>
		/// Finds deficiencies in the BOM, using the default options
		/// </summary>
		/// <param name="deficiencyFlag">The flags to create the list</param>
		/// <returns>Returns the deficient list</returns>
		public IList<KitEssence> FindKitDeficiencies(KitDefFlags deficiencyFlag)
		{
			return FindKitDeficiencies(deficiencyFlag, true);
		}

		/// <summary>
		/// Finds deficiencies in the BOM
		/// </summary>
		/// <param name="deficiencyFlag">The flags to create the list</param>
		/// <param name="overwrite">Whether or not to clear the list before regenerating it</param>
		/// <returns>Returns the deficient list</returns>
		public IList<KitEssence> FindKitDeficiencies(KitDefFlags deficiencyFlag, bool overwrite)
		{
			if (overwrite)
				DeficientComponents.Clear();
			if (Components != null && Components.Count > 0)
			{
				foreach (KitEssence ke in Components)
				{
					Gauge.CalibrationReason reason = IsItemDueForCalibration(ke);

					if (IsFlagSet(deficiencyFlag, KitDefFlags.CalDue) && reason != Gauge.CalibrationReason.Clear)
						AddToDeficiencyList(ke, KitEssence.DeficiencyType.NeedsCalibration, reason);
					else if (IsFlagSet(deficiencyFlag, KitDefFlags.MissingComp) &&
						ke.Serialized && string.IsNullOrEmpty(ke.SerialId))
						AddToDeficiencyList(ke, KitEssence.DeficiencyType.MissingComponent);
					else if (IsFlagSet(deficiencyFlag, KitDefFlags.ExcessComp) &&
						ke.Serialized && !string.IsNullOrEmpty(ke.SerialId) && ke.KitQuantity == 0)
						AddToDeficiencyList(ke, KitEssence.DeficiencyType.ExcessComponent);
					else if (IsFlagSet(deficiencyFlag, KitDefFlags.WrongStat) &&
						IsComponentNotInStatus(GaugeStatuses.InKit, ke))
					{
						if (!string.IsNullOrEmpty(ke.SerialId))
							AddToDeficiencyList(ke, KitEssence.DeficiencyType.WrongStatus);
					}
					else if (IsFlagSet(deficiencyFlag, KitDefFlags.IncSubAssem) && ke.Serialized &&
						!string.IsNullOrEmpty(ke.SerialId) && ((byte)ke.AssemblyStatus != 0))
						AddToDeficiencyList(ke, KitEssence.DeficiencyType.IncompleteSub);
				}
			}
			return DeficientComponents;
		}

		private bool IsComponentNotInStatus(GaugeStatuses SerialIDStatus, KitEssence ke)
		{
			// Only serialized components can be in the wrong status; WrongStat also needs a
			// SerialId before it records anything.
			return ke.Serialized && (ke.SerialIDStatus != SerialIDStatus);
		}

		private Gauge.CalibrationReason IsItemDueForCalibration(KitEssence ke)
		{
			Gauge.CalibrationReason reason = Gauge.CalibrationReason.Clear;

			if (ke.ItemType == ItemTypes.Gauge && !string.IsNullOrEmpty(ke.SerialId))
			{
				Gauge gauge = Gauge.Get(ke.SerialId);
				if (gauge != null && gauge.InventryGauge != null)
				{
					reason = SerialItemManager.SerialItemManager.IsDueForCalibration(gauge, gauge.InventryGauge, 0);
				}
			}
			return reason;
		}


		/// <summary>
		/// Check a specific KitEssence deficiency flag and test to determine if we should add it to the list or not.
		/// </summary>
		/// <param name="flagVariable">The deficiency flag (enum) from the KitEssence object.</param>
		/// <param name="flagToCheck">The deficiency criteria we're trying to see if the KitEssence has.</param>
		/// <returns></returns>
		private bool IsFlagSet(KitDefFlags flagVariable, KitDefFlags flagToCheck)
		{
			return (flagVariable & flagToCheck) == flagToCheck;
		}

		private void AddToDeficiencyList(KitEssence kitEssence, KitEssence.DeficiencyType deficiencyFlag)
		{
			AddToDeficiencyList(kitEssence, deficiencyFlag, null);
		}

		private void AddToDeficiencyList(KitEssence kitEssence, KitEssence.DeficiencyType deficiencyFlag, Gauge.CalibrationReason? reason)
		{
			if (kitEssence == null)
				return;

			// Deficiencies are keyed by SerialId, so a serialized row is listed only once; rows
			// without a SerialId are each listed.
			if (DeficientComponents.FirstOrDefault(dc => dc == kitEssence || (!string.IsNullOrEmpty(dc.SerialId) && dc.SerialId == kitEssence.SerialId)) == null)
			{
				kitEssence.KitDeficiencyType = deficiencyFlag;
				if (deficiencyFlag == KitEssence.DeficiencyType.NeedsCalibration && reason.HasValue)
				{
					kitEssence.CalibrationReason = reason.Value;
				}
				DeficientComponents.Add(kitEssence);
			}
		}

		#endregion

		public void AddKitItemsToWorkOrder(WO wo)
		{
			try
			{
				wo.WOTaskItemList.RaiseListChangedEvents = false;
				List<KitEssence> sortedComponents = new List<KitEssence>(Components);
				sortedComponents.Sort(new KitEssence.KitNumberSorter());
				foreach (KitEssence kitEssence in sortedComponents)
				{
					WOTaskItem woTaskItem = wo.WOTaskItemList.AddNew();
					woTaskItem.ItemNumber = kitEssence.ItemNumber;
					woTaskItem.TaskQuantity = kitEssence.KitQuantity;
				}
			}
			finally
			{
				wo.WOTaskItemList.RaiseListChangedEvents = true;
			}
		}

		#region Commands

		[Serializable]
		private class BinFinder : TransactionalCommand<BinFinder, KitBOM>
		{
			protected override void Execute(TransactionContext context)
			{
				_arg.LocateBins(context);
			}
		}
		[Serializable]
		private class TransferGenerator : TransactionalCommand<TransferGenerator, KitBOM, bool>
		{
			protected override void Execute(TransactionContext context)
			{
				_arg.GenerateTransfers(context, _arg2);
			}
		}

		[Serializable]
		private class TransferDeleter : TransactionalCommand<TransferDeleter, KitBOM>
		{
			protected override void Execute(TransactionContext context)
			{
				_arg.DeleteAllTransfers(context);
			}
		}

		[Serializable]
		private class GenerateKitNettingCommand : TransactionalCommand<GenerateKitNettingCommand, KitBOM>
		{
			internal GenerateKitNettingCommand(KitBOM bom)
			{
				Argument = bom;
			}

			public string EmployeeID
			{
				get;
				set;
			}

			public IUserTableDataCache FilterSource
			{
				get;
				set;
			}

			protected override void Execute(TransactionContext context)
			{
				// The current user's pick list is cleared first, then rebuilt from the kit
				// components. Matching checkouts are then added with negated quantities, and all
				// of this runs in one transaction.
				PickList.Delete(context, "CribEmplNumber={0}", EMPLOYEE.GetCurrentUserId());
				string empName = EMPLOYEE.GetField<string>("Name", EmployeeID);
				string cribEmployeeName = EMPLOYEE.GetField<string>("Name", EMPLOYEE.GetCurrentUserId());
				foreach (KitEssence ke in Argument.Components)
				{
					PickList pl = PickList.Create();
					pl.CribEmplNumber = EMPLOYEE.GetCurrentUserId();
					pl.CribEmplName = cribEmployeeName;
					pl.EmployeeNumber = EmployeeID;
					pl.EmployeeName = empName;
					UserTableInfo.CopyUserFieldsAndDescription(FilterSource, pl, "Desc");
					pl.ItemNumber = ke.ItemNumber;
					pl.ItemName = ke.Description1;
					pl.KitItemNumber = ke.KitNumber;
					pl.Quantity = ke.KitQuantity;
					pl.Update(context);
				}

				SQLFilterBuilder filters = UserTableInfo.BuildWhereClause((IUserValuePrefix)FilterSource);
				// Checkouts are only added when the user filter yields conditions; an empty filter
				// would otherwise match every checkout.
				if (!filters.IsEmpty)
				{
					foreach (CHECKOUT aCheckout in CHECKOUT.GetReadOnlyList(filters.GetFilterString(), string.Empty, filters.Parameters))
					{
						PickList pl = PickList.Create();
						pl.CribEmplNumber = EMPLOYEE.GetCurrentUserId();
						pl.CribEmplName = cribEmployeeName;
						pl.EmployeeNumber = EmployeeID;
						pl.EmployeeName = empName;
						UserTableInfo.CopyUserFieldsAndDescription(FilterSource, pl, "Desc");
						pl.ItemNumber = aCheckout.Item;
						pl.ItemName = aCheckout.Description1;
						pl.Quantity = -aCheckout.Quantity.GetValueOrDefault();
						pl.Update(context);
					}
				}
			}
		}
		#endregion
	}
}
