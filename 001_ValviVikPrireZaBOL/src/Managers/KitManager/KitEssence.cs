/*
 * Models one component line of a kit: what it is, how many are needed, its serial-ID and
 * gauge-certification state, and how its quantity splits into good, scrap, rework, in and out.
 * Instances come only from the static Create factories, which copy values from a KIT row or an
 * ItemSerial; the KIT overload then calls SyncEntry, CheckGoodQuantity and
 * ValidationRules.CheckRules in that order. SetGaugeData is a separate internal step that fills
 * certification data for asset items. The GoodQty, ScrapQty, ReworkQty and QtyIn setters rebalance
 * one another, and they share the _adjustLockOut counter so one change does not cascade back. The
 * validation rules choose their severity from global settings and from the KitBOM that
 * AutoLocalContext reports as current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Csla;
using Csla.Data;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;


namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
    #region Main Class

    [Serializable]
	public class KitEssence : TransactionableObject<KitEssence>
	{
        #region Fields

        private bool _serialized;
        private ItemTypes _itemType;
        private int _quantity;
        private int _kitQuantity;
        private int? _kitSequence;
        private DateTime? _lastCertifyDate;
        private DateTime? _nextCertifyDate;
        private bool _certifiedSystem;
        private AssemblyStatus _assemblyStatus;
        private GaugeStatuses _serialIDStatus;
        private DateTime? _SerialIdExpirationDate;
        /// <summary>
        /// Backing list for BinQuantities, created lazily by that getter; callers change it in
        /// place and then must recompute the shortage values.
        /// </summary>
        protected List<ComponentQuantity> _binQuantities;
        private DateTime? _estNextCertifyDate;
        private int _usageSinceLastCertify;
        private int _actUsageBeforeNextCertify;
        private int _ActCertifyInterval;
        private ValviVik.PrireZa.Data.Gauge.IntervalTypes _ActCertifyIntervalType;
        private bool _inspectedTool;
        private int _transferQtyIn;
        private int _transferQtyOut;
        private ValviVik.PrireZa.Data.Gauge.CalibrationReason _CalibrationReason;
        private DeficiencyType _KitDeficiencyType;
        private int _nodeId;
        private int _parentNodeId;
        private int _shortage;
        /// <summary>
        /// Null means no bin shortage has been computed or found; ComputeBinQuantityShortage writes
        /// it through the BinQuantityShortage setter.
        /// </summary>
        private int? _binQuantityShortage;
        private int _goodQty;
        private int _scrapQty;
        private int _reworkQty;
        private int _qtyIn;
        private int _qtyOut;
        /// <summary>
        /// Re-entrancy counter for the quantity setters. While it is above zero, the GoodQty,
        /// ScrapQty, ReworkQty and QtyIn setters only store their value and raise change
        /// notification, without rebalancing the other quantities.
        /// </summary>
        private int _adjustLockOut;
        /// <summary>
        /// Each instance gets a fresh Guid, so two entries built from the same KIT row are still
        /// distinct objects for GetIdValue.
        /// </summary>
        private Guid _objectId = Guid.NewGuid();
        private string _kitNumber = string.Empty;
        private string _itemNumber = string.Empty;
        private string _parentId = string.Empty;
        private string _serialId = string.Empty;
        private string _description1 = string.Empty;
        private string _description2 = string.Empty;
        private string _mfrNumber = string.Empty;
        private string _kitDescription = string.Empty;
        private string _comment = string.Empty;

        /// <summary>
        /// Private so that instances are built only through the Create factories, which set the
        /// quantities and run the rules.
        /// </summary>
        private KitEssence()
        {
        }

        #endregion

        #region Business Methods

        // Identity value
        protected override object GetIdValue()
        {
            // Identity comes from the per-instance Guid, not from kit, item or serial numbers.
            return this._objectId;
        }

        #region Constructors

        #region KIT

        /// <summary>
        /// Treats the kit row as needed once; see the four-argument overload for how quantities are
        /// derived.
        /// </summary>
        public static KitEssence Create(KIT kit)
        {
            return KitEssence.Create(kit, 1);
        }

        public static KitEssence Create(KIT kit, int quantity)
        {
            return KitEssence.Create(kit, quantity, string.Empty, null);
        }

        public static KitEssence Create(KIT kit, int quantity, string parentId)
        {
            return KitEssence.Create(kit, quantity, parentId, null);
        }

        /// <summary>
        /// Example without a serial: kit.Quantity 3 and quantity 2 give KitQuantity 3 and Quantity
        /// 6. With a serial, both KitQuantity and Quantity take the quantity argument itself.
        /// </summary>
        public static KitEssence Create(KIT kit, int quantity, string parentId, ItemSerial sid)
        {
            KitEssence ke = new KitEssence();
            ke.KitNumber = kit.KitNumber;
            ke.ItemNumber = kit.ItemNumber;
            // A null item type on the row becomes the enum member with value 0.
            ke.ItemType = (ItemTypes)kit.ItemType.GetValueOrDefault();
            ke.KitDescription = kit.KitDescription;
            ke.Description1 = kit.Description1;
            ke.Description2 = kit.Description2;
            ke.MfrNumber = kit.MfrNumber;

            // if we have a serial id then kitquantity would have been 0
            if (sid != null)
            {
                ke.KitQuantity = quantity;
                ke.Quantity = quantity;
            }
            else
            {
                ke.KitQuantity = kit.Quantity.GetValueOrDefault(); // this will preserve the KitQuanity for the Kit item on a WO Pull so that if the status of a component changes that the problem resolution can retain the correct Kit Quantity.
                ke.Quantity = ke.KitQuantity * quantity; // we don't update KitQuantity as this kit might be an item in another kit on an WO Pull
            }

            ke.KitSequence = kit.KitSequence;
            ke.ParentId = parentId;

            // Any nonzero stored flag means true; null counts as 0 and so false. The same holds
            // for Serialized on the next line.
            ke.CertifiedSystem = (kit.CertifiedSystem.GetValueOrDefault() == 0 ? false : true);
            ke.Serialized = (kit.Serialized.GetValueOrDefault(0) == 0 ? false : true);

            if (sid != null)
            {
                // Copies serial ID, expiration, status and assembly status; gauge dates are not
                // loaded here but by SetGaugeData.
                LoadSerialIDData(sid, ke);
            }

            // Raises QtyIn and QtyOut to at least the transfer quantities before good quantity is
            // derived, because CheckGoodQuantity subtracts QtyIn.
            ke.SyncEntry();

            // for some reason we don't get a recalc of good qty above, fix it here
            ke.CheckGoodQuantity();

            // Evaluates every registered rule at once so the new entry reports any broken rules
            // straight away.
            ke.ValidationRules.CheckRules();

            return ke;
        }

        #endregion

        #region Serial ID

        /// <summary>
        /// Builds a single serialized unit: Quantity is 1 and KitQuantity is 0. Unlike the KIT
        /// overload, it does not call SyncEntry or CheckGoodQuantity, so GoodQty stays 0 unless a
        /// caller sets it.
        /// </summary>
        public static KitEssence Create(string KitNumber, string parentId, ItemSerial sid)
        {
            KitEssence ke = new KitEssence();
            ke.KitNumber = KitNumber;
            ke.ItemNumber = sid.ItemNumber;
            ke.ItemType = sid.GetItemType();
            ke.Description1 = sid.ItemDescription1;
            ke.Description2 = sid.ItemDescription2;
            ke.MfrNumber = sid.MfrNumber;
            ke.KitQuantity = 0; // no one refers to this, KitQuantity refers to the quantity in the bom.
            ke.Quantity = 1;
            ke.ParentId = parentId;
            // Certified-system flag comes from the serial's item record; nonzero means true and
            // null means false.
            ke.CertifiedSystem = (sid.Item.CertifiedSystem.GetValueOrDefault() == 0 ? false : true);
            LoadSerialIDData(sid, ke);
                        
            return ke;
        }

        #endregion
        #endregion

        /// <summary>
        /// Shared by both serial paths of Create. It is static and takes the target so the
        /// factories can use it before the instance is returned.
        /// </summary>
        private static void LoadSerialIDData(ItemSerial sid, KitEssence ke)
        {            
            ke.SerialId = sid.SerialID;
            ke.SerialIdExpirationDate = sid.ExpirationDate;
            // A null status becomes the enum member with value 0.
            ke.SerialIDStatus = (GaugeStatuses)sid.Status.GetValueOrDefault();
            ke.AssemblyStatus = (AssemblyStatus) (sid.AssemblyStatus == null ? (byte) AssemblyStatus.Active :(byte)sid.AssemblyStatus); // NewItem does not have an assemblystatus
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bProjectGaugeDates"></param>
        internal void SetGaugeData(ItemSerial sid, bool bProjectGaugeDates)
        {
            if (ItemType == ItemTypes.Asset)
            {
                var g = sid.Gauge;
                if (g != null)
                {
                    this.LastCertifyDate = g.LastCertifyDate;
                    this.NextCertifyDate = g.NextCertifyDate;
                    // A null usage count becomes zero through NULL.Z.
                    this.UsageSinceLastCertify = NULL.Z(sid.UsageSinceLastCertify);
                    this.ActUsageBeforeNextCertify = sid.Gauge.CertifyIntervalMaxUsage;
                    this.ActCertifyInterval = sid.Gauge.CertifyInterval;
                    this.ActCertifyIntervalType = sid.Gauge.CertifyIntervalType;
                    this.InspectedTool = sid.Gauge.InspectedTool;

                    // For calendar or exact-day intervals the interval count overwrites the
                    // max-usage value just copied, so ActUsageBeforeNextCertify holds the interval
                    // length for those types.
                    if (this.ActCertifyIntervalType == Gauge.IntervalTypes.Calendar
                                || this.ActCertifyIntervalType == Gauge.IntervalTypes.ExactDays)
                    {
                        this.ActUsageBeforeNextCertify = this.ActCertifyInterval;
                    }

                    if (bProjectGaugeDates)
                    {
                        // The projection writes straight into the backing field through the out
                        // parameter, so the EstNextCertifyDate setter, its write check and its
                        // change notification are bypassed on this path.
                        SerialItemManager.SerialItemManager.ProjectNextCertifyDate(sid, out this._estNextCertifyDate);
                    }
                    else
                    {
                        // Without projection, the estimated date is simply the gauge's stored next
                        // certify date.
                        this.EstNextCertifyDate = sid.Gauge.NextCertifyDate;
                    }               
                }

                // reset the custom fields if we are copying them from Item to SID
                if (ContextHelper.IsEnterprise && GlobalSettingsCache.Get("Options", "CopyKitCFtoSIDCFOnIssue", false))
                {
                    // Looks up the first KIT row matching this entry's kit number and item number,
                    // filled into the {0} and {1} placeholders.
                    var kit = KIT.GetFirst("KIT.KitNumber = {0} AND KIT.ItemNumber = {1}", string.Empty, this.KitNumber, this.ItemNumber);
                    if (kit != null)
                    {
                        // Replaces the whole custom-field list with the kit row's values, not a
                        // merge.
                        this.CustomFieldValues = kit.FieldList.GetValueList();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if a transition to toStatus is allowed, with no flags.
        /// </summary>
        public bool StatusAllowsKitTransaction(GaugeStatuses toStatus)
        {
            // Same check with no transition flags.
            return StatusAllowsKitTransaction(toStatus, 0);
        }

        /// <summary>
        /// Returns true if a transition to toStatus is allowed.
        /// </summary>
        /// <param name="toStatus"></param>
        /// <param name="nFlags"></param>
        /// <returns></returns>
        public bool StatusAllowsKitTransaction(GaugeStatuses toStatus, int nFlags)
        {
            // Defaults to allowed: entries without a serial ID, or whose target status equals the
            // current one, never consult the transition table.
            bool bAllowKitTransaction = true;

            if (!string.IsNullOrEmpty(SerialId)
                && toStatus != SerialIDStatus)
            {
                // Allowed exactly when a transition record exists for the current status, target
                // status and flags. Example: an empty result for that triple returns false.
                bAllowKitTransaction = null != SerialStatusTransition.GetStatusTransition((int)SerialIDStatus, (int)toStatus, nFlags);
            }

            return bAllowKitTransaction;
        }

		#endregion

		#region Properties

        // qty needed for kit
		public int Quantity
		{
			// This and the similar properties below check read or write access and raise change
			// notification only when the value actually changes.
			get
			{
				CanReadProperty("Quantity", true);
				return _quantity;
			}
			// Changing Quantity does not rebalance good, scrap or rework, unlike the inspection
			// quantity setters further down.
			internal set
			{
				CanWriteProperty("Quantity", true);
				if (!this._quantity.Equals(value))
				{
					this._quantity = value;
					PropertyHasChanged("Quantity");
				}
			}
		}

        #region Read-Only

		public string ItemTypeDescription
		{
			get
			{
				// Maps the item type to its display text through the item type list, keyed by the
				// enum's numeric value.
				return ValviVik.PrireZa.Data.NameValueLists.ItemTypeList.GetList().Value((short)this.ItemType);
			}
		}

		public string KitNumber
		{
			get
			{
				CanReadProperty("KitNumber", true);
				return _kitNumber;
			}
			internal set
			{
				CanWriteProperty("KitNumber", true);
				if (!String.Equals(this._kitNumber, value))
				{
					this._kitNumber = value;
					PropertyHasChanged("KitNumber");
				}
			}
		}

		public string ItemNumber
		{
			get
			{
				CanReadProperty("ItemNumber", true);
				return _itemNumber;
			}
			internal set
			{
				CanWriteProperty("ItemNumber", true);
				if (!String.Equals(this._itemNumber, value))
				{
					this._itemNumber = value;
					PropertyHasChanged("ItemNumber");
				}
			}
		}

		public string ParentId
		{
			get
			{
				CanReadProperty("ParentId", true);
				return _parentId;
			}
			internal set
			{
				CanWriteProperty("ParentId", true);
				if (!String.Equals(this._parentId, value))
				{
					this._parentId = value;
					PropertyHasChanged("ParentId");
				}
			}
		}

		public string SerialId
		{
			get
			{
				CanReadProperty("SerialId", true);
				return _serialId;
			}
			internal set
			{
				CanWriteProperty("SerialId", true);
				if (!String.Equals(this._serialId, value))
				{
					this._serialId = value;
					PropertyHasChanged("SerialId");
				}
			}
		}

		public bool Serialized
		{
			get
			{
				CanReadProperty("Serialized", true);
				return _serialized;
			}
			internal set
			{
				CanWriteProperty("Serialized", true);
				if (!this._serialized.Equals(value))
				{
					this._serialized = value;
					PropertyHasChanged("Serialized");
				}
			}
		}


		public ItemTypes ItemType
		{
			get
			{
				CanReadProperty("ItemType", true);   
				return _itemType;
			}	
			internal set
			{
				CanWriteProperty("ItemType", true);
				if (!this._itemType.Equals(value))
				{
					this._itemType = value;
					PropertyHasChanged("ItemType");
				}
			}
		}

		public int KitQuantity
		{
			get
			{
				CanReadProperty("KitQuantity", true);
				return _kitQuantity;
			}
			internal set
			{
				CanWriteProperty("KitQuantity", true);
				if (!this._kitQuantity.Equals(value))
				{
					this._kitQuantity = value;
					PropertyHasChanged("KitQuantity");
				}
			}
		}

		public int? KitSequence
		{
			get
			{
				CanReadProperty("KitSequence", true);
				return _kitSequence;
			}
            internal set
			{
				CanWriteProperty("KitSequence", true);
				if (!this._kitSequence.Equals(value))
				{
					this._kitSequence = value;
					PropertyHasChanged("KitSequence");
				}
			}
		}

		[Browsable(false)]
		public int TotalQty
		{
			get
			{
				// The larger of the bill-of-material count and the needed quantity; every
				// inspection split is measured against this. Example: KitQuantity 3 and Quantity 6
				// give 6, and a serial entry with 0 and 1 gives 1.
				return Math.Max(this.KitQuantity, this.Quantity);
			}
		}

		[Browsable(false)]
		public int TotalQtyOut
		{
			get
			{
				// Quantity that leaves the good pool: units sent out plus scrap plus rework.
				return QtyOut + ScrapQty + ReworkQty;
			}
		}

		[Browsable(false)]
		public int NetQty
		{
			get
			{
				// Example: GoodQty 4, QtyOut 1, ScrapQty 1, ReworkQty 0 and QtyIn 1 give 4 - 2 + 1
				// = 3. A negative result is floored at 0.
				return Math.Max(GoodQty - TotalQtyOut + QtyIn, 0);
			}
		}

		public string Description1
		{
			get
			{
				CanReadProperty("Description1", true);
				return _description1;
			}
			internal set
			{
				CanWriteProperty("Description1", true);
				if (!String.Equals(this._description1, value))
				{
					this._description1 = value;
					PropertyHasChanged("Description1");
				}
			}
		}

		public string Description2
		{
			get
			{
				CanReadProperty("Description2", true);
				return _description2;
			}
			internal set
			{
				CanWriteProperty("Description2", true);
				if (!String.Equals(this._description2, value))
				{
					this._description2 = value;
					PropertyHasChanged("Description2");
				}
			}
		}

		public string MfrNumber
		{
			get
			{
				CanReadProperty("MfrNumber", true);
				return _mfrNumber;
			}
			internal set
			{
				CanWriteProperty("MfrNumber", true);
				if (!String.Equals(this._mfrNumber, value))
				{
					this._mfrNumber = value;
					PropertyHasChanged("MfrNumber");
				}
			}
		}
        
		public string KitDescription
		{
			get
			{
				CanReadProperty("KitDescription", true);
				return _kitDescription;
			}
			internal set
			{
				CanWriteProperty("KitDescription", true);
				if (!String.Equals(this._kitDescription, value))
				{
					this._kitDescription = value;
					PropertyHasChanged("KitDescription");
				}
			}
		}

		public string Comment
		{
			get
			{
				CanReadProperty("Comment", true);
				return _comment;
			}
			internal set
			{
				CanWriteProperty("Comment", true);
				if (!String.Equals(this._comment, value))
				{
					this._comment = value;
					PropertyHasChanged("Comment");
				}
			}
		}

		public DateTime? LastCertifyDate
		{
			get
			{
				CanReadProperty("LastCertifyDate", true);
				return _lastCertifyDate;
			}
            // The certification date setters are public, unlike the identity setters, so code
            // outside the assembly may also write them.
            set
			{
				CanWriteProperty("LastCertifyDate", true);
				// Uses object.Equals on the nullable values, so two nulls compare equal and no
				// change is raised.
				if (!object.Equals(this._lastCertifyDate, value))
				{
					this._lastCertifyDate = value;
					PropertyHasChanged("LastCertifyDate");
				}
			}
		}

		public DateTime? NextCertifyDate
		{
			get
			{
				CanReadProperty("NextCertifyDate", true);
				return _nextCertifyDate;
			}
			set
			{
				CanWriteProperty("NextCertifyDate", true);
				if (!this._nextCertifyDate.Equals(value))
				{
					this._nextCertifyDate = value;
					PropertyHasChanged("NextCertifyDate");
				}
			}
		}

		public bool CertifiedSystem
		{
			get
			{
				CanReadProperty("CertifiedSystem", true);
				return _certifiedSystem;
			}
            internal set
			{
				CanWriteProperty("CertifiedSystem", true);
				if (!this._certifiedSystem.Equals(value))
				{
					this._certifiedSystem = value;
					PropertyHasChanged("CertifiedSystem");
				}
			}
		}

        public AssemblyStatus AssemblyStatus
        {
            get
            {
                CanReadProperty("AssemblyStatus", true);
                return _assemblyStatus;
            }
            // Protected setter; the static LoadSerialIDData in this class can still use it.
            protected set
            {
                CanWriteProperty("AssemblyStatus", true);
                if (!this._assemblyStatus.Equals(value))
                {
                    this._assemblyStatus = value;
                    PropertyHasChanged("AssemblyStatus");
                }
            }
        }

        public GaugeStatuses SerialIDStatus
        {
            get
            {
                CanReadProperty("SerialIDStatus", true);
                return _serialIDStatus;
            }
            protected set
            {
                CanWriteProperty("SerialIDStatus", true);
                if (!this._serialIDStatus.Equals(value))
                {
                    this._serialIDStatus = value;
                    PropertyHasChanged("SerialIDStatus");
                }
            }
        }

        public DateTime? SerialIdExpirationDate
        {
            get
            {
                CanReadProperty("SerialIdExpirationDate", true);
                return _SerialIdExpirationDate;
            }
            internal set
            {
                CanWriteProperty("SerialIdExpirationDate", true);
                if (!object.Equals(_SerialIdExpirationDate, value))
                {
                    _SerialIdExpirationDate = value;
                    PropertyHasChanged("SerialIdExpirationDate");
                }
            }
        }

        #region Non-database Properties

        /// <summary>
        /// 
        /// </summary>
        [Serializable]
        public class ComponentQuantity
        {
            /// <summary>
            /// One crib bin's share of the entry: Quantity is the amount requested from that bin
            /// and BinQuantity what the bin holds. A null BinQuantity is skipped when the bin
            /// shortage is computed.
            /// </summary>
            public ComponentQuantity(string cribbin, int quantity, int? binquantity)
            {
                this.CribBin = cribbin;
                this.Quantity = quantity;;
                this.BinQuantity = binquantity;
            }

            public string CribBin { get; internal set; }

            public int Quantity { get; internal set; }

            public int? BinQuantity { get; internal set; }
        }
        
        /// <summary>
        /// 
        /// </summary>
        public List<ComponentQuantity> BinQuantities
        {
            // Never returns null; the first read creates an empty list.
            get
            {
                if (this._binQuantities == null)
                {
                    this._binQuantities = new List<ComponentQuantity>();
                }

                return this._binQuantities;
            }
        }

        /// <summary>
        /// Linear scan that returns the first entry whose CribBin matches exactly, compared
        /// case-sensitively and ordinally, or null when none does.
        /// </summary>
        public ComponentQuantity FindComponentQuantity(string CribBin)
		{
			foreach(ComponentQuantity cq in this.BinQuantities)
			{
				if ( cq.CribBin.Equals(CribBin) )
				{
					return cq;
				}
			}

			return null;
		}
        
        /// <summary>
        /// 
        /// </summary>
        public DateTime? EstNextCertifyDate
        {
            get
            {
                CanReadProperty("EstNextCertifyDate", true);
                return _estNextCertifyDate;
            }
            set
            {
                CanWriteProperty("EstNextCertifyDate", true);
                if (!this._estNextCertifyDate.Equals(value))
                {
                    this._estNextCertifyDate = value;
                    PropertyHasChanged("EstNextCertifyDate");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int UsageSinceLastCertify
        {
            get
            {
                CanReadProperty("UsageSinceLastCertify", true);
                return _usageSinceLastCertify;
            }
            set
            {
                CanWriteProperty("UsageSinceLastCertify", true);
                if (!this._usageSinceLastCertify.Equals(value))
                {
                    this._usageSinceLastCertify = value;
                    PropertyHasChanged("UsageSinceLastCertify");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ActUsageBeforeNextCertify
        {
            get
            {
                CanReadProperty("ActUsageBeforeNextCertify", true);
                return _actUsageBeforeNextCertify;
            }
            set
            {
                CanWriteProperty("ActUsageBeforeNextCertify", true);
                if (!this._actUsageBeforeNextCertify.Equals(value))
                {
                    this._actUsageBeforeNextCertify = value;
                    PropertyHasChanged("ActUsageBeforeNextCertify");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ActCertifyInterval
        {
            get
            {
                CanReadProperty("ActCertifyInterval", true);
                return _ActCertifyInterval;
            }
            set
            {
                CanWriteProperty("ActCertifyInterval", true);
                if (!this._ActCertifyInterval.Equals(value))
                {
                    this._ActCertifyInterval = value;
                    PropertyHasChanged("ActCertifyInterval");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ValviVik.PrireZa.Data.Gauge.IntervalTypes ActCertifyIntervalType
        {
            get
            {
                CanReadProperty("ActCertifyIntervalType", true);
                return _ActCertifyIntervalType;
            }
            set
            {
                CanWriteProperty("ActCertifyIntervalType", true);
                if (!this._ActCertifyIntervalType.Equals(value))
                {
                    this._ActCertifyIntervalType = value;
                    PropertyHasChanged("ActCertifyIntervalType");
                }
            }
        }

        public bool InspectedTool
        {
            get
            {
                CanReadProperty("InspectedTool", true);
                return _inspectedTool;
            }
            protected set
            {
                CanWriteProperty("InspectedTool", true);
                if (!this._inspectedTool.Equals(value))
                {
                    this._inspectedTool = value;
                    PropertyHasChanged("InspectedTool");
                }
            }
        }        

        /// <summary>
        /// 
        /// </summary>
        public int TransferQtyIn
        {
            get
            {
                CanReadProperty("TransferQtyIn", true);
                return _transferQtyIn;
            }
            // Setting a new transfer-in amount also drives QtyIn, so the good, scrap and rework
            // split is rebalanced. Example: TransferQtyIn 2 sets QtyIn 2, and GoodQty drops by up
            // to 2.
            set
            {
                CanWriteProperty("TransferQtyIn", true);
                if (!this._transferQtyIn.Equals(value))
                {
                    this._transferQtyIn = value;
                    PropertyHasChanged("TransferQtyIn");
                    this.QtyIn = _transferQtyIn;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int TransferQtyOut
        {
            get
            {
                CanReadProperty("TransferQtyOut", true);
                return _transferQtyOut;
            }
            // Also copies the value to QtyOut, which does no rebalancing of its own.
            set
            {
                CanWriteProperty("TransferQtyOut", true);
                if (!this._transferQtyOut.Equals(value))
                {
                    this._transferQtyOut = value;
                    PropertyHasChanged("TransferQtyOut");
                    this.QtyOut = _transferQtyOut;
                }
            }
        }

        #region Custom Fields
        public CustomFieldValueList CustomFieldValues
        {
            // Unlike the other properties, this one is held in the registered managed property
            // below instead of a private field.
            get { return GetProperty(CustomFieldsProperty); }
            set { SetProperty(CustomFieldsProperty, value); }
        }
        private static PropertyInfo<CustomFieldValueList> CustomFieldsProperty = RegisterProperty<CustomFieldValueList>(new PropertyInfo<CustomFieldValueList>("CustomFieldValues"));
        #endregion Custom Fields

        /// <summary>
        /// 
        /// </summary>
        public ValviVik.PrireZa.Data.Gauge.CalibrationReason CalibrationReason
        {
            get
            {
                CanReadProperty("CalibrationReason", true);
                return _CalibrationReason;
            }
            set
            {
                CanWriteProperty("CalibrationReason", true);
                if (!this._CalibrationReason.Equals(value))
                {
                    this._CalibrationReason = value;
                    PropertyHasChanged("CalibrationReason");
                }
            }
        }

        /// <summary>
        /// Bit flags, so several deficiencies can be combined. Example: NeedsCalibration |
        /// WrongStatus is 0x0009.
        /// </summary>
        [Flags]
        public enum DeficiencyType
        {
            None = 0,
            NeedsCalibration = 0x0001,
            MissingComponent = 0x0002,
            ExcessComponent = 0x0004,
            WrongStatus = 0x0008,
            NotCertified = 0x0010,
            Incomplete = 0x0020,
            IncompleteSub = 0x0040
        };

        /// <summary>
        /// 
        /// </summary>
        public DeficiencyType KitDeficiencyType
        {
            get
            {
                CanReadProperty("KitDeficiencyType", true);
                return _KitDeficiencyType;
            }
            set
            {
                CanWriteProperty("KitDeficiencyType", true);

                if (!this._KitDeficiencyType.Equals(value))
                {
                    this._KitDeficiencyType = value;
                    PropertyHasChanged("KitDeficiencyType");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>       
        public int NodeId
        {
            get
            {
                CanReadProperty("NodeId", true);
                return this._nodeId;
            }
            internal set
            {
                CanWriteProperty("NodeId", true);
                if (!this._nodeId.Equals(value))
                {
                    this._nodeId = value;
                    PropertyHasChanged("NodeId");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public int ParentNodeId
        {
            get
            {
                CanReadProperty("ParentNodeId", true);
                return this._parentNodeId;
            }
            internal set
            {
                CanWriteProperty("ParentNodeId", true);
                if (!this._parentNodeId.Equals(value))
                {
                    this._parentNodeId = value;
                    PropertyHasChanged("ParentNodeId");
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string NodeDescription
        {
            get
            {
                // Example: item "A1" with serial "S7" gives "A1 (S7)"; without a serial it is just
                // "A1".
                string nodeDescription = this.ItemNumber;

                if (!string.IsNullOrEmpty(this.SerialId))
                {
                    nodeDescription += " (" + this.SerialId + ")";
                }

                return nodeDescription;
            }
        }

        public int Shortage
        {
            get
            {
                CanReadProperty("Shortage", true);
                return this._shortage;
            }
            protected set
            {
                CanWriteProperty("Shortage", true);
                if (!this._shortage.Equals(value))
                {
                    this._shortage = value;
                    PropertyHasChanged("Shortage");
                }
            }
        }

        public int? BinQuantityShortage
        {
            get
            {
                CanReadProperty("BinQuantityShortage", true);
                return this._binQuantityShortage;
            }
            protected set
            {
                CanWriteProperty("BinQuantityShortage", true);
                if (!this._binQuantityShortage.Equals(value))
                {
                    this._binQuantityShortage = value;
                    PropertyHasChanged("BinQuantityShortage");
                }
            }
        }

        /// <summary>
        /// Should be called after any op that modifies the BinQuantities collection.
        /// </summary>
        /// <returns></returns>
        internal int? ComputeBinQuantityShortage()
        {
            if (BinQuantities != null && BinQuantities.Count > 0)
            {
                int shortage = 0;
                foreach (var comp in BinQuantities)
                {
                    if (comp.BinQuantity != null && comp.Quantity > comp.BinQuantity && comp.BinQuantity != null)
                    {
                        shortage += comp.Quantity - (int)comp.BinQuantity;
                    }
                }

                // A total of zero is stored as null, so the KitQuantityExceedsBinQuantity rule
                // sees no shortage.
                if (shortage > 0)
                {
                    BinQuantityShortage = shortage;
                }
                else
                {
                    BinQuantityShortage = null;
                }
            }
            else
            {
                // With no bins at all, the entire needed quantity counts as short.
                BinQuantityShortage = this.Quantity;
            }

            return BinQuantityShortage;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int ComputeShortage()
        {
            int total = 0;
            BinQuantities.ForEach(q => total += (int)q.Quantity);

            // Reads the backing field directly, so this step does no read-access check on
            // Quantity.
            this.Shortage = _quantity - total;
            return this.Shortage;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ke"></param>
        /// <returns></returns>
        public static bool ShortageExists(KitEssence ke)
        {
            // Recomputes and stores Shortage as a side effect, then reports whether it is
            // positive.
            return ke.ComputeShortage() > 0;
        }

        #region Multi-Quantity
        public int GoodQty
        {
            get
            {
                CanReadProperty("GoodQty", true);
                return _goodQty;
            }
            set
            {
                CanWriteProperty("GoodQty", true);
                if (!_goodQty.Equals(value))
                {
                    _goodQty = value;

					// Only the outermost setter in a chain rebalances; the counter stops the Scrap
					// or Rework setter from recomputing GoodQty again.
					if (_adjustLockOut == 0)
					{
						try
						{
							++_adjustLockOut;
							// The remainder left after good and returned units goes wholly to
							// rework for reworkable items, otherwise to scrap. Example: TotalQty
							// 6, QtyIn 1 and GoodQty 4 give ScrapQty 1.
							var rwQty = (TotalQty - _goodQty - this.QtyIn);

							if (rwQty < 0)
							{
								rwQty = 0;
							}

							// For reworkable items only ReworkQty is rewritten, and any existing
							// ScrapQty is left as it was.
							if (this.ItemType == ItemTypes.Reworkable)
							{
								this.ReworkQty = rwQty;
							}
							else
							{
								this.ScrapQty = rwQty;
							}
						}
						finally
						{
							--_adjustLockOut;
						}
					}

                    // Raised after the rebalance, so notifications for scrap or rework fire before
                    // the one for GoodQty.
                    PropertyHasChanged("GoodQty");
                }
            }
        }

        public int ScrapQty
        {
            get
            {
                CanReadProperty("ScrapQty", true);
                return _scrapQty;
            }
            set
            {
                CanWriteProperty("ScrapQty", true);
                if (!_scrapQty.Equals(value))
                {
                    _scrapQty = value;

                    // The clamp runs after the change check, so asking for 10 when TotalQty is 6
                    // stores 6.
                    if (_scrapQty > this.TotalQty)
                    {
                        _scrapQty = this.TotalQty;
                    }

					if (_adjustLockOut == 0)
					{
						try
						{
							++_adjustLockOut;
							// Good is whatever remains after rework, scrap and returned units.
							// Example: TotalQty 6, ReworkQty 1, QtyIn 0 and ScrapQty 2 give
							// GoodQty 3.
							var rwQty = (this.TotalQty - this.ReworkQty - _scrapQty - this.QtyIn);

							// When scrap no longer fits, good drops to 0 and rework is reduced to
							// make room. Example: TotalQty 6, ReworkQty 2 and ScrapQty 5 give
							// GoodQty 0 and ReworkQty 1.
							if (rwQty < 0)
							{
								this.GoodQty = 0;

								rwQty = (this.TotalQty - _scrapQty - this.QtyIn);

								if (rwQty < 0)
								{
									rwQty = 0;
								}

								this.ReworkQty = rwQty;
							}
							else
							{
								this.GoodQty = rwQty;
							}
						}
						finally
						{
							--_adjustLockOut;
						}
					}

                    PropertyHasChanged("ScrapQty");
                }
            }
        }

        public int ReworkQty
        {
            get
            {
                CanReadProperty("ReworkQty", true);
                return _reworkQty;
            }
            set
            {
                CanWriteProperty("ReworkQty", true);
                if (!_reworkQty.Equals(value))
                {
                    // Rework is not clamped to TotalQty; scrap is the quantity squeezed when the
                    // total overflows.
                    _reworkQty = value;

					if (_adjustLockOut == 0)
					{
						try
						{
							++_adjustLockOut;
							var scQty = (this.TotalQty - this.ReworkQty - this.ScrapQty - this.QtyIn);

							// Example: TotalQty 6, ScrapQty 3 and ReworkQty 4 leave -1, so GoodQty
							// becomes 0 and ScrapQty becomes 2. With ReworkQty 8, ScrapQty becomes
							// 0 and rework stays at 8.
							if (scQty < 0)
							{
								this.GoodQty = 0;

								scQty = (this.TotalQty - this.ReworkQty - this.QtyIn);

								if (scQty < 0)
								{
									scQty = 0;
								}

								this.ScrapQty = scQty;
							}
							else
							{
								this.GoodQty = scQty;
							}
						}
						finally
						{
							--_adjustLockOut;
						}
					}

                    PropertyHasChanged("ReworkQty");
                }
            }
        }


        public int QtyIn
        {
            get
            {
                CanReadProperty("QtyIn", true);
                return _qtyIn;
            }
            set
            {
                CanWriteProperty("QtyIn", true);
                if (!_qtyIn.Equals(value))
                {
                    _qtyIn = value;

					if (_adjustLockOut == 0)
					{
						try
						{
							++_adjustLockOut;
							// The clamp runs only outside a lockout; the nested set just stores
							// TotalQty and raises change, so QtyIn is notified twice.
							if (this.QtyIn > this.TotalQty)
							{
								this.QtyIn = this.TotalQty;
							}

							// Returned units come out of the good pool first. Example: TotalQty 6,
							// ReworkQty 2, ScrapQty 0 and QtyIn 1 give GoodQty 3.
							var gdQty = (TotalQty - this.ReworkQty - this.ScrapQty - this.QtyIn);

							if (gdQty < 0)
							{
								gdQty = 0;

								// On overflow, only scrap is reduced; rework is kept. Example:
								// TotalQty 6, ReworkQty 2, ScrapQty 3 and QtyIn 3 give GoodQty 0
								// and ScrapQty 1.
								if (this.ScrapQty > 0)
								{
									var rwQty = (this.TotalQty - this.ReworkQty - this.QtyIn);

									if (rwQty < 0)
									{
										rwQty = 0;
									}

									this.ScrapQty = rwQty;
								}

								this.GoodQty = gdQty;
							}
							else
							{
								this.GoodQty = gdQty;
							}
						}
						finally
						{
							--_adjustLockOut;
						}
					}

                    PropertyHasChanged("QtyIn");
                }
            }
        }

        public int QtyOut
        {
            get
            {
                CanReadProperty("QtyOut", true);
                return _qtyOut;
            }
            set
            {
                CanWriteProperty("QtyOut", true);
                if (!_qtyOut.Equals(value))
                {
                    // Unlike the other inspection quantities, setting QtyOut leaves good, scrap
                    // and rework unchanged.
                    _qtyOut = value;

                    PropertyHasChanged("QtyOut");
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Business Methods

        #region Min/Max Quantity
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private int GetMinQtyIn()
        {
            // The transfer-in amount is the floor that SyncEntry enforces for QtyIn.
            return this.TransferQtyIn;
        }

        private int GetMaxQtyIn()
        {
            int max;

            // Falls back to the bill-of-material count when no needed quantity is set. Example:
            // Quantity 0, KitQuantity 3 and TransferQtyIn 5 give 5.
            int kitQty = this.Quantity > 0 ? this.Quantity : this.KitQuantity;

            if (GetMinQtyIn() > kitQty)
            {
                max = GetMinQtyIn();
            }
            else
            {
                max = kitQty;
            }

            return max;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        private int GetMinQtyOut()
        {
            return this.TransferQtyOut;
        }

        private int GetMaxQtyOut()
        {
            int max;

            // A serialized entry cannot send out more than its needed quantity; other entries have
            // no practical upper bound.
            if (this.Serialized)
            {
                max = this.Quantity;
            }
            else
            {
                max = Int32.MaxValue;
            }

            return max;
        }
        #endregion

        #region Quantity Adjustments

        /// <summary>
        /// Derives good from Quantity rather than TotalQty. Setting GoodQty at the end runs that
        /// setter's rebalance against TotalQty. Example: Quantity 6, ReworkQty 2, ScrapQty 5 and
        /// QtyIn 0 give -1, so GoodQty becomes 0 and ScrapQty becomes 4.
        /// </summary>
        private void CheckGoodQuantity()
        {
            int totalquantity = this.Quantity;
            int nGoodQty = totalquantity - this.ReworkQty - this.ScrapQty - this.QtyIn;

            if (nGoodQty < 0)
            {
                nGoodQty = 0;

                // must have a rework qty set or something amiss
                if (ScrapQty > 0)
                {
                    var rwQty = totalquantity - this.ReworkQty - this.QtyIn;

                    if (rwQty < 0)
                    {
                        rwQty = 0;
                    }

                    ScrapQty = rwQty;
                }
            }

            GoodQty = nGoodQty;
        }

        /// <summary>
        /// must be careful setting scrap because the good quantity will change
        /// must always recalc the good quantity
        /// </summary>
        internal void ResetInspectionQuantities()
        {
            // Holding the counter makes every assignment below a plain store, so there is no
            // cross-adjustment or QtyIn clamp while resetting.
            ++_adjustLockOut;
            try
            {
                // setting this to the total quantity should result in the other quantities resetting
                this.GoodQty = this.TotalQty;

                // reset qty in/out also
                int nInit = this.ReworkQty = this.ScrapQty = this.QtyIn = this.QtyOut = 0;
            }
            finally
            {
                --_adjustLockOut;
            }
        }


        /// <summary>
        /// 
        /// </summary>
        internal void PrepareForAssembly()
        {
            ++_adjustLockOut; // set a recalc flag so we don't go too deep
            try
            {
                this.GoodQty = 0; // setting this causes the balance of the quantity to be adjusted correctly
                this.QtyIn = this.TotalQty;
                var initQty = this.ReworkQty = this.QtyOut = this.ScrapQty = 0;
            }
            finally
            {
                --_adjustLockOut;
            }
        }

        /// <summary>
        /// Bring the in/out quantities to conform with the bins quantities requested
        /// </summary>
        private void SyncEntry()
        {
            // QtyIn is raised to at least the transfer-in amount, and the raise goes through the
            // QtyIn setter, so good, scrap and rework rebalance.
            if (this.QtyIn < GetMinQtyIn())
            {
                this.QtyIn = GetMinQtyIn();
            }

            // QtyOut is likewise raised to at least the transfer-out amount.
            if (this.QtyOut < GetMinQtyOut())
            {
                this.QtyOut = GetMinQtyOut();
            }
            else
            {
                if (this.QtyOut > GetMinQtyOut())
                {
                   this.QtyOut = GetMaxQtyOut();
                }
            }
        }

        #endregion

        #region Validation
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // Dependent properties make a change to KitQuantity or any inspection quantity re-run
            // the Quantity rule, so the discrepancy message follows every rebalance.
            ValidationRules.AddRule<KitEssence>(QuantityDiscrepancy, "Quantity");
            ValidationRules.AddDependentProperty("KitQuantity", "Quantity");
            ValidationRules.AddDependentProperty("GoodQty", "Quantity");
            ValidationRules.AddDependentProperty("QtyOut", "Quantity");
            ValidationRules.AddDependentProperty("QtyIn", "Quantity");
            ValidationRules.AddDependentProperty("ScrapQty", "Quantity");
            ValidationRules.AddDependentProperty("ReworkQty", "Quantity");

            // Scrap and rework share one check; reworkability is checked separately on ReworkQty
            // only.
            ValidationRules.AddRule<KitEssence>(ScrapReworkLessThanKitQuantity, "ScrapQty");
            ValidationRules.AddRule<KitEssence>(ScrapReworkLessThanKitQuantity, "ReworkQty");
            ValidationRules.AddRule<KitEssence>(ReworkItemType, "ReworkQty");

            // Attached to BinQuantityShortage, so it is re-evaluated when
            // ComputeBinQuantityShortage changes that value.
            ValidationRules.AddRule<KitEssence>(KitQuantityExceedsBinQuantity, "BinQuantityShortage");
            ValidationRules.AddDependentProperty("KitQuantity", "Quantity");

            ValidationRules.AddRule<KitEssence>(GaugeCalibrationDue, "EstNextCertifyDate");
            // A change to NextCertifyDate re-runs the calibration-due rule, which reads both
            // dates.
            ValidationRules.AddDependentProperty("NextCertifyDate", "EstNextCertifyDate");
            ValidationRules.AddRule<KitEssence>(HasCertification, "LastCertifyDate");

            ValidationRules.AddRule<KitEssence>(WarnSerialIDStatus, "SerialId");
            // A status change re-runs the serial status warning, since that rule is attached to
            // SerialId.
            ValidationRules.AddDependentProperty("SerialIDStatus", "SerialId");
        }

        /// <summary>
        /// Passes when the net quantity equals the kit count. Non-serialized entries also pass when
        /// their split adds up to KitQuantity or to zero. Example: KitQuantity 3, GoodQty 2 and
        /// ScrapQty 1 give NetQty 1 but a total of 3, so the entry is valid.
        /// </summary>
        protected static bool QuantityDiscrepancy(KitEssence target, RuleArgs e)
        {
            bool valid = true;

            if (target.NetQty != target.KitQuantity)
            {
                if (!target.Serialized)  // for serialized items disregard qty given
                {

                    // the quantities can be:
                    // separated into grades,
                    // not separated at all
                    // or getting to the point where we are bringing the piece in.

                    int quantity = target.GoodQty + target.ScrapQty + target.ReworkQty + target.QtyIn;

                    if (quantity == target.KitQuantity || quantity == 0)
                    {
                        return valid;
                    }
				}

                e.Description = string.Format("Quantity does not match kit quantity", new object[0]);
                // Reads the issue option, which defaults to Warning. A stored 0 converts to false,
                // so the first branch below needs the Information setting.
                System.Int32 nSetting = GlobalSettingsCache.Get("Options", "WarnIssueIncompleteKit", (int)KitIssueOption.Warning);
                var kit = AutoLocalContext<KitBOM>.GetCurrent();

                // During an issue explode with the Information setting, the mismatch is
                // informational; otherwise the Prevent setting makes it an error, and any other
                // value makes it a warning.
                if (kit != null
                    && ((kit.ExplodeFlags & ExplodeFlags.fIssue) == ExplodeFlags.fIssue)
                    && !Convert.ToBoolean(nSetting))
                {
                    e.Severity = RuleSeverity.Information;
                }
				else if (nSetting == (int)KitIssueOption.Prevent)
				{
					e.Severity = RuleSeverity.Error;
				} 
                else
                {
                    e.Severity = RuleSeverity.Warning;
                }

                valid = false;
            }

            return valid;
        }

        protected static bool ScrapReworkLessThanKitQuantity(KitEssence target, RuleArgs e)
        {
            bool valid = true;

            // Measured against KitQuantity, not TotalQty. Example: KitQuantity 3, ScrapQty 2 and
            // ReworkQty 2 give a warning.
            if (target.ScrapQty + target.ReworkQty > target.KitQuantity)
            {
                e.Severity = RuleSeverity.Warning;
                e.Description = string.Format("Scrap + Rework total exceeds available quantity", new object[0]);
                valid = false;
            }

            return valid;
        }

        protected static bool ReworkItemType(KitEssence target, RuleArgs e)
        {
            bool valid = true;

            // Any nonzero rework on an item whose type is not Reworkable is an error, whatever the
            // amount.
            if ((target.ReworkQty != 0) && (target.ItemType != ItemTypes.Reworkable))
            {
                e.Severity = RuleSeverity.Error;
                e.Description = string.Format(Properties.Resources.IDS_ITEMISNOTREWORKABLE, target.ItemNumber);
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool GaugeCalibrationDue(KitEssence target, RuleArgs e)
        {
            bool bValidGauge = true;

            // Only asset items not on inspection hold are checked; every other entry passes.
            if (target.ItemType == ItemTypes.Asset
                && target.SerialIDStatus != GaugeStatuses.InspectionHold)
            {
                // An actual due date already in the past wins. The estimated date is examined only
                // when the actual date is null or not yet past.
                if (target.NextCertifyDate != null
                    && target.NextCertifyDate < DateTimeHelper.CurrentDate)
                {
                    KitBOM kit = AutoLocalContext<KitBOM>.GetCurrent();

                    // It is an error only during an issue explode with the IssuePastDueGauge
                    // option off; the option defaults to true, so the usual result is a warning.
                    if (kit != null
                        && ((kit.ExplodeFlags & ExplodeFlags.fIssue) == ExplodeFlags.fIssue)
                        && !GlobalSettingsCache.Get("Options", "IssuePastDueGauge", true))
                    {
                        e.Description = string.Format("Gauge '{0}' in assembly '{1}' was due for calibration on {2}", target.SerialId, kit.KitSerialId, target.NextCertifyDate);
                        e.Severity = RuleSeverity.Error;
                    }
                    else
                    {
                        e.Description = string.Format("Gauge '{0}' was due for calibration on {1}", target.SerialId, target.NextCertifyDate);
                        e.Severity = RuleSeverity.Warning;
                    }

                    bValidGauge = false;
                }
                else if (target.EstNextCertifyDate != null
                         && target.EstNextCertifyDate < DateTimeHelper.CurrentDate)
                {
                    e.Description = string.Format("Gauge '{0}' would be due for calibration on {1} if issued", target.SerialId, target.EstNextCertifyDate);
                    e.Severity = RuleSeverity.Warning;
                    bValidGauge = false;
                }
            }

            return bValidGauge;
        }

        /// <summary>
        /// a tool must have a calibration record to be issued
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool HasCertification(KitEssence target, RuleArgs e)
        {
            bool bValid = true;

            // Only serialized assets are checked; a missing last certify date gives a warning, not
            // an error.
            if (target.ItemType == ItemTypes.Asset && !string.IsNullOrEmpty(target.SerialId))
            {
                if (!target.LastCertifyDate.HasValue)
                {
                    e.Description = string.Format("Gauge '{0}' does not have a calibration record", target.SerialId);
                    e.Severity = RuleSeverity.Warning;
                    bValid = false;
                }
            }

            return bValid;
        }

        protected static bool WarnSerialIDStatus(KitEssence target, RuleArgs e)
        {
            bool bValid = true;

            // Available and PendingQualification are the only statuses accepted without a warning;
            // the inventory status values are compared by their numeric value.
            if (!string.IsNullOrEmpty(target.SerialId)
                && target.SerialIDStatus != (GaugeStatuses)SerialStatus.InventoryStatuses.Available
                && target.SerialIDStatus != (GaugeStatuses)SerialStatus.InventoryStatuses.PendingQualification)
            {
                KitBOM kit = AutoLocalContext<KitBOM>.GetCurrent();

                // When an assembly is current, the message also names that assembly's serial ID.
                if (kit != null)
                {
                    e.Description = string.Format("Serial ID '{0}' in assembly '{1}' status is '{2}'", target.SerialId, kit.KitSerialId, ValviVik.PrireZa.Data.NameValueLists.SerialStatusList.GetDescription((int)target.SerialIDStatus));
                }
                else
                {
                    e.Description = string.Format("Serial ID '{0}' status is '{1}'", target.SerialId, ValviVik.PrireZa.Data.NameValueLists.SerialStatusList.GetDescription((int)target.SerialIDStatus));
                }
                e.Severity = RuleSeverity.Warning;
                bValid = false;
            }

            return bValid;
        }

        protected static bool KitQuantityExceedsBinQuantity(KitEssence target, RuleArgs e)
        {
            bool bValid = true;

            // A null shortage compares false, so entries with no computed shortage pass.
            if (target.BinQuantityShortage > 0)
            {
                e.Severity = RuleSeverity.Warning;

                if (target.BinQuantities.Count == 0)
                {
                    e.Description = string.Format(Properties.Resources.IDS_THEREISNOBINWITHQUANTITY, target.ItemNumber);
                }
                else
                {
                    // The message names only the first bin in the list, even when several bins are
                    // short.
                    e.Description = string.Format(Properties.Resources.IDS_REQUESTEDQUANTITYFROMBINEXCEEDS, target.Quantity, target.BinQuantities[0].CribBin, target.BinQuantities[0].BinQuantity.GetValueOrDefault());
                }

                bValid = false;
            }

            return bValid;
        }
        #endregion

        #region ToString
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: item "A1", KitQuantity 3, Quantity 6 and serial "S7" give "A1,3(6) - S7".
            string description = ItemNumber + "," + KitQuantity.ToString() + "(" + Quantity.ToString() + ")";

            if (!string.IsNullOrEmpty(SerialId))
            {
                description += " - " + SerialId;
            }

            return description;
        }


        /// <summary>
        /// Orders entries by kit number, then by item number, using string CompareTo, which is
        /// culture-sensitive. The non-generic overload casts, so any other object type throws
        /// InvalidCastException.
        /// </summary>
        public class KitNumberSorter : IComparer<KitEssence>, IComparer
        {
            public int Compare(KitEssence x, KitEssence y)
            {
                int sortValue = x.KitNumber.CompareTo(y.KitNumber);

                if (sortValue == 0)
                {
                    sortValue = x.ItemNumber.CompareTo(y.ItemNumber);
                }

                return sortValue;
            }
            public int Compare(object x, object y)
            {
                return (Compare((KitEssence)x, (KitEssence)y));
            }
        }
        #endregion

        /// <summary>
        /// Numeric values matched against the WarnIssueIncompleteKit setting in
        /// QuantityDiscrepancy; the setting's default is Warning.
        /// </summary>
        private enum KitIssueOption
        {
            Information = 0,
            Warning = 1,
            Prevent = 2
        }
        #endregion
        #endregion

    }
    #endregion


}
