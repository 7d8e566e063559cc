/*
 * Holds one staged station row of an import job as a bindable business object. Each public
 * property wraps a private field: its setter returns at once when the new value equals the stored
 * one, otherwise it calls OnPropertyChanging with the property name, old value and field name,
 * stores the value and calls OnPropertyChanged. The IObjectHelper indexer reads and writes the
 * same fields by field name with plain casts and no notifications, so it and the setters are two
 * separate ways in. RecordID is the key: GetPrimaryKeyValue returns it, GetPrimaryKeyMember names
 * its field, and CompareTo orders rows by it.
 */
using System;
using System.ComponentModel;
using Csla;
using WelsaZa;
using PrireZa.ImportManager.Data.Interfaces;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// A staged crib bin (STATION row) of an import job. The imported values are kept as the text
	/// they came in (StopOrdering excepted); ImportingObject converts them when it copies the row
	/// into STATION, and then sets PendingRecStatusNo to Imported.
	/// </summary>
	[Serializable]
	[DataObject(true)]
	public class pStation : PersistBase<pStation>, IObjectHelper, IRecordID, IJobID, IComparable<pStation>
	{
		#region Business Properties and Methods

		/// <summary>
		/// Key of the staged row. It is an int, so a new object reports 0 until the mapper or a
		/// caller sets it, and rows not yet keyed all share that 0.
		/// </summary>
		private int _recordID = default(int);
		/// <summary>
		/// DataObjectField(true, true) marks RecordID to designers and data-source controls as both
		/// the primary key and an identity field.
		/// </summary>
		[DataObjectField(true, true)]
		public int RecordID
		{
			get
			{
				return _recordID;
			}
			set
			{
				// The != check makes a repeated assignment a no-op: setting RecordID to 5 when it
				// already holds 5 raises neither OnPropertyChanging nor OnPropertyChanged.
				if (_recordID != value)
				{
					// The third argument is the backing field's name, the same text the
					// IObjectHelper indexer switches on and GetPrimaryKeyMember returns, so these
					// three strings have to stay identical when a field is renamed.
					this.OnPropertyChanging("RecordID", _recordID, "_recordID");
					this._recordID = value;
					// Runs only after the field holds the new value, so a handler that reads
					// RecordID sees the new key, not the old one.
					this.OnPropertyChanged("RecordID");
				}
			}
		}

		/// <summary>
		/// Import job the row belongs to; like RecordID it is an int and reads 0 until set.
		/// </summary>
		private int _jobID = default(int);
		public int JobID
		{
			get
			{
				return _jobID;
			}
			set
			{
				if (_jobID != value)
				{
					this.OnPropertyChanging("JobID", _jobID, "_jobID");
					this._jobID = value;
					this.OnPropertyChanged("JobID");
				}
			}
		}

		/// <summary>
		/// Imported text fields start null. The setters compare with string !=, which is ordinal
		/// and case-sensitive, so null to "" or "A1" to "a1" counts as a change and raises both
		/// notifications.
		/// </summary>
		private string _cribBin = default(string);
		public string CribBin
		{
			get
			{
				return _cribBin;
			}
			set
			{
				if (_cribBin != value)
				{
					this.OnPropertyChanging("CribBin", _cribBin, "_cribBin");
					this._cribBin = value;
					this.OnPropertyChanged("CribBin");
				}
			}
		}

		private string _comments = default(string);
		public string Comments
		{
			get
			{
				return _comments;
			}
			set
			{
				if (_comments != value)
				{
					this.OnPropertyChanging("Comments", _comments, "_comments");
					this._comments = value;
					this.OnPropertyChanged("Comments");
				}
			}
		}

		/// <summary>
		/// Crib and Bin are stored apart from CribBin and nothing here keeps them in step: setting
		/// Crib leaves CribBin and Bin as they were.
		/// </summary>
		private string _crib = default(string);
		public string Crib
		{
			get
			{
				return _crib;
			}
			set
			{
				if (_crib != value)
				{
					this.OnPropertyChanging("Crib", _crib, "_crib");
					this._crib = value;
					this.OnPropertyChanged("Crib");
				}
			}
		}

		private string _bin = default(string);
		public string Bin
		{
			get
			{
				return _bin;
			}
			set
			{
				if (_bin != value)
				{
					this.OnPropertyChanging("Bin", _bin, "_bin");
					this._bin = value;
					this.OnPropertyChanged("Bin");
				}
			}
		}

		private string _item = default(string);
		public string Item
		{
			get
			{
				return _item;
			}
			set
			{
				if (_item != value)
				{
					this.OnPropertyChanging("Item", _item, "_item");
					this._item = value;
					this.OnPropertyChanged("Item");
				}
			}
		}

		/// <summary>
		/// Numeric-looking values such as BinQuantity stay raw strings and the setter does no
		/// parsing or trimming, so "12", " 12" and "abc" are all stored unchanged and each differs
		/// from the others.
		/// </summary>
		private string _binQuantity = default(string);
		public string BinQuantity
		{
			get
			{
				return _binQuantity;
			}
			set
			{
				if (_binQuantity != value)
				{
					this.OnPropertyChanging("BinQuantity", _binQuantity, "_binQuantity");
					this._binQuantity = value;
					this.OnPropertyChanged("BinQuantity");
				}
			}
		}

		private string _quantity = default(string);
		public string Quantity
		{
			get
			{
				return _quantity;
			}
			set
			{
				if (_quantity != value)
				{
					this.OnPropertyChanging("Quantity", _quantity, "_quantity");
					this._quantity = value;
					this.OnPropertyChanged("Quantity");
				}
			}
		}

		/// <summary>
		/// StopOrdering is the only imported value typed bool. It defaults to false, so a row whose
		/// flag is never filled reads as not stopped.
		/// </summary>
		private bool _stopOrdering = default(bool);
		public bool StopOrdering
		{
			get
			{
				return _stopOrdering;
			}
			set
			{
				// With two states, an assignment either flips the flag and notifies, or matches it
				// and does nothing.
				if (_stopOrdering != value)
				{
					this.OnPropertyChanging("StopOrdering", _stopOrdering, "_stopOrdering");
					this._stopOrdering = value;
					this.OnPropertyChanged("StopOrdering");
				}
			}
		}

		private string _overrideOrderPoint = default(string);
		public string OverrideOrderPoint
		{
			get
			{
				return _overrideOrderPoint;
			}
			set
			{
				if (_overrideOrderPoint != value)
				{
					this.OnPropertyChanging("OverrideOrderPoint", _overrideOrderPoint, "_overrideOrderPoint");
					this._overrideOrderPoint = value;
					this.OnPropertyChanged("OverrideOrderPoint");
				}
			}
		}

		private string _maximum = default(string);
		public string Maximum
		{
			get
			{
				return _maximum;
			}
			set
			{
				if (_maximum != value)
				{
					this.OnPropertyChanging("Maximum", _maximum, "_maximum");
					this._maximum = value;
					this.OnPropertyChanged("Maximum");
				}
			}
		}

		private string _overrideOrderQuantity = default(string);
		public string OverrideOrderQuantity
		{
			get
			{
				return _overrideOrderQuantity;
			}
			set
			{
				if (_overrideOrderQuantity != value)
				{
					this.OnPropertyChanging("OverrideOrderQuantity", _overrideOrderQuantity, "_overrideOrderQuantity");
					this._overrideOrderQuantity = value;
					this.OnPropertyChanged("OverrideOrderQuantity");
				}
			}
		}

		private string _overrideAvgLeadTime = default(string);
		public string OverrideAvgLeadTime
		{
			get
			{
				return _overrideAvgLeadTime;
			}
			set
			{
				if (_overrideAvgLeadTime != value)
				{
					this.OnPropertyChanging("OverrideAvgLeadTime", _overrideAvgLeadTime, "_overrideAvgLeadTime");
					this._overrideAvgLeadTime = value;
					this.OnPropertyChanged("OverrideAvgLeadTime");
				}
			}
		}

		private string _overrideMaxLeadTime = default(string);
		public string OverrideMaxLeadTime
		{
			get
			{
				return _overrideMaxLeadTime;
			}
			set
			{
				if (_overrideMaxLeadTime != value)
				{
					this.OnPropertyChanging("OverrideMaxLeadTime", _overrideMaxLeadTime, "_overrideMaxLeadTime");
					this._overrideMaxLeadTime = value;
					this.OnPropertyChanged("OverrideMaxLeadTime");
				}
			}
		}

		private string _overrideMonthlyUsage = default(string);
		public string OverrideMonthlyUsage
		{
			get
			{
				return _overrideMonthlyUsage;
			}
			set
			{
				if (_overrideMonthlyUsage != value)
				{
					this.OnPropertyChanging("OverrideMonthlyUsage", _overrideMonthlyUsage, "_overrideMonthlyUsage");
					this._overrideMonthlyUsage = value;
					this.OnPropertyChanged("OverrideMonthlyUsage");
				}
			}
		}

		private string _overrideSafetyStock = default(string);
		public string OverrideSafetyStock
		{
			get
			{
				return _overrideSafetyStock;
			}
			set
			{
				if (_overrideSafetyStock != value)
				{
					this.OnPropertyChanging("OverrideSafetyStock", _overrideSafetyStock, "_overrideSafetyStock");
					this._overrideSafetyStock = value;
					this.OnPropertyChanged("OverrideSafetyStock");
				}
			}
		}

		private string _binCapacity = default(string);
		public string BinCapacity
		{
			get
			{
				return _binCapacity;
			}
			set
			{
				if (_binCapacity != value)
				{
					this.OnPropertyChanging("BinCapacity", _binCapacity, "_binCapacity");
					this._binCapacity = value;
					this.OnPropertyChanged("BinCapacity");
				}
			}
		}

		private string _minOrder = default(string);
		public string MinOrder
		{
			get
			{
				return _minOrder;
			}
			set
			{
				if (_minOrder != value)
				{
					this.OnPropertyChanging("MinOrder", _minOrder, "_minOrder");
					this._minOrder = value;
					this.OnPropertyChanged("MinOrder");
				}
			}
		}

		private string _stockFromCribBin = default(string);
		public string StockFromCribBin
		{
			get
			{
				return _stockFromCribBin;
			}
			set
			{
				if (_stockFromCribBin != value)
				{
					this.OnPropertyChanging("StockFromCribBin", _stockFromCribBin, "_stockFromCribBin");
					this._stockFromCribBin = value;
					this.OnPropertyChanged("StockFromCribBin");
				}
			}
		}

		private string _countType = default(string);
		public string CountType
		{
			get
			{
				return _countType;
			}
			set
			{
				if (_countType != value)
				{
					this.OnPropertyChanging("CountType", _countType, "_countType");
					this._countType = value;
					this.OnPropertyChanged("CountType");
				}
			}
		}

		private string _overrideDefaultQty = default(string);
		public string OverrideDefaultQty
		{
			get
			{
				return _overrideDefaultQty;
			}
			set
			{
				if (_overrideDefaultQty != value)
				{
					this.OnPropertyChanging("OverrideDefaultQty", _overrideDefaultQty, "_overrideDefaultQty");
					this._overrideDefaultQty = value;
					this.OnPropertyChanged("OverrideDefaultQty");
				}
			}
		}

		private string _consignment = default(string);
		public string Consignment
		{
			get
			{
				return _consignment;
			}
			set
			{
				if (_consignment != value)
				{
					this.OnPropertyChanging("Consignment", _consignment, "_consignment");
					this._consignment = value;
					this.OnPropertyChanged("Consignment");
				}
			}
		}

		private string _overrideIssuePrice = default(string);
		public string OverrideIssuePrice
		{
			get
			{
				return _overrideIssuePrice;
			}
			set
			{
				if (_overrideIssuePrice != value)
				{
					this.OnPropertyChanging("OverrideIssuePrice", _overrideIssuePrice, "_overrideIssuePrice");
					this._overrideIssuePrice = value;
					this.OnPropertyChanged("OverrideIssuePrice");
				}
			}
		}

		private string _priceType = default(string);
		public string PriceType
		{
			get
			{
				return _priceType;
			}
			set
			{
				if (_priceType != value)
				{
					this.OnPropertyChanging("PriceType", _priceType, "_priceType");
					this._priceType = value;
					this.OnPropertyChanged("PriceType");
				}
			}
		}

		private string _stationAutoPurchase = default(string);
		public string StationAutoPurchase
		{
			get
			{
				return _stationAutoPurchase;
			}
			set
			{
				if (_stationAutoPurchase != value)
				{
					this.OnPropertyChanging("StationAutoPurchase", _stationAutoPurchase, "_stationAutoPurchase");
					this._stationAutoPurchase = value;
					this.OnPropertyChanged("StationAutoPurchase");
				}
			}
		}

		private string _criticalPoint = default(string);
		public string CriticalPoint
		{
			get
			{
				return _criticalPoint;
			}
			set
			{
				if (_criticalPoint != value)
				{
					this.OnPropertyChanging("CriticalPoint", _criticalPoint, "_criticalPoint");
					this._criticalPoint = value;
					this.OnPropertyChanged("CriticalPoint");
				}
			}
		}

		/// <summary>
		/// Held as text although the name reads like a flag, unlike StopOrdering; the setter takes
		/// any string, e.g. "Y", "1" or "true", without checking it.
		/// </summary>
		private string _isSurplus = default(string);
		public string IsSurplus
		{
			get
			{
				return _isSurplus;
			}
			set
			{
				if (_isSurplus != value)
				{
					this.OnPropertyChanging("IsSurplus", _isSurplus, "_isSurplus");
					this._isSurplus = value;
					this.OnPropertyChanged("IsSurplus");
				}
			}
		}

		private string _overrideExcessFloor = default(string);
		public string OverrideExcessFloor
		{
			get
			{
				return _overrideExcessFloor;
			}
			set
			{
				if (_overrideExcessFloor != value)
				{
					this.OnPropertyChanging("OverrideExcessFloor", _overrideExcessFloor, "_overrideExcessFloor");
					this._overrideExcessFloor = value;
					this.OnPropertyChanged("OverrideExcessFloor");
				}
			}
		}

		private string _binType = default(string);
		public string BinType
		{
			get
			{
				return _binType;
			}
			set
			{
				if (_binType != value)
				{
					this.OnPropertyChanging("BinType", _binType, "_binType");
					this._binType = value;
					this.OnPropertyChanged("BinType");
				}
			}
		}

		private string _stationCheckOutTimeLimit = default(string);
		public string StationCheckOutTimeLimit
		{
			get
			{
				return _stationCheckOutTimeLimit;
			}
			set
			{
				if (_stationCheckOutTimeLimit != value)
				{
					this.OnPropertyChanging("StationCheckOutTimeLimit", _stationCheckOutTimeLimit, "_stationCheckOutTimeLimit");
					this._stationCheckOutTimeLimit = value;
					this.OnPropertyChanged("StationCheckOutTimeLimit");
				}
			}
		}

		private string _storageSpace = default(string);
		public string StorageSpace
		{
			get
			{
				return _storageSpace;
			}
			set
			{
				if (_storageSpace != value)
				{
					this.OnPropertyChanging("StorageSpace", _storageSpace, "_storageSpace");
					this._storageSpace = value;
					this.OnPropertyChanged("StorageSpace");
				}
			}
		}

		private string _cribSpaceId = default(string);
		public string CribSpaceId
		{
			get
			{
				return _cribSpaceId;
			}
			set
			{
				if (_cribSpaceId != value)
				{
					this.OnPropertyChanging("CribSpaceId", _cribSpaceId, "_cribSpaceId");
					this._cribSpaceId = value;
					this.OnPropertyChanged("CribSpaceId");
				}
			}
		}

		private string _primaryCribBin = default(string);
		public string PrimaryCribBin
		{
			get
			{
				return _primaryCribBin;
			}
			set
			{
				if (_primaryCribBin != value)
				{
					this.OnPropertyChanging("PrimaryCribBin", _primaryCribBin, "_primaryCribBin");
					this._primaryCribBin = value;
					this.OnPropertyChanged("PrimaryCribBin");
				}
			}
		}

		private string _autoDelete = default(string);
		public string AutoDelete
		{
			get
			{
				return _autoDelete;
			}
			set
			{
				if (_autoDelete != value)
				{
					this.OnPropertyChanging("AutoDelete", _autoDelete, "_autoDelete");
					this._autoDelete = value;
					this.OnPropertyChanged("AutoDelete");
				}
			}
		}

		private string _fIFOTrackingOption = default(string);
		public string FIFOTrackingOption
		{
			get
			{
				return _fIFOTrackingOption;
			}
			set
			{
				if (_fIFOTrackingOption != value)
				{
					this.OnPropertyChanging("FIFOTrackingOption", _fIFOTrackingOption, "_fIFOTrackingOption");
					this._fIFOTrackingOption = value;
					this.OnPropertyChanged("FIFOTrackingOption");
				}
			}
		}

		private string _ovrAltVendorNo = default(string);
		public string OvrAltVendorNo
		{
			get
			{
				return _ovrAltVendorNo;
			}
			set
			{
				if (_ovrAltVendorNo != value)
				{
					this.OnPropertyChanging("OvrAltVendorNo", _ovrAltVendorNo, "_ovrAltVendorNo");
					this._ovrAltVendorNo = value;
					this.OnPropertyChanged("OvrAltVendorNo");
				}
			}
		}

		private string _stopIssue = default(string);
		public string StopIssue
		{
			get
			{
				return _stopIssue;
			}
			set
			{
				if (_stopIssue != value)
				{
					this.OnPropertyChanging("StopIssue", _stopIssue, "_stopIssue");
					this._stopIssue = value;
					this.OnPropertyChanged("StopIssue");
				}
			}
		}

		private string _ovrCycleCountClassNo = default(string);
		public string OvrCycleCountClassNo
		{
			get
			{
				return _ovrCycleCountClassNo;
			}
			set
			{
				if (_ovrCycleCountClassNo != value)
				{
					this.OnPropertyChanging("OvrCycleCountClassNo", _ovrCycleCountClassNo, "_ovrCycleCountClassNo");
					this._ovrCycleCountClassNo = value;
					this.OnPropertyChanged("OvrCycleCountClassNo");
				}
			}
		}

		private string _stationLotNo = default(string);
		public string StationLotNo
		{
			get
			{
				return _stationLotNo;
			}
			set
			{
				if (_stationLotNo != value)
				{
					this.OnPropertyChanging("StationLotNo", _stationLotNo, "_stationLotNo");
					this._stationLotNo = value;
					this.OnPropertyChanged("StationLotNo");
				}
			}
		}

		private string _consignmentOption = default(string);
		public string ConsignmentOption
		{
			get
			{
				return _consignmentOption;
			}
			set
			{
				if (_consignmentOption != value)
				{
					this.OnPropertyChanging("ConsignmentOption", _consignmentOption, "_consignmentOption");
					this._consignmentOption = value;
					this.OnPropertyChanged("ConsignmentOption");
				}
			}
		}

		private string _scaleCapacity = default(string);
		public string ScaleCapacity
		{
			get
			{
				return _scaleCapacity;
			}
			set
			{
				if (_scaleCapacity != value)
				{
					this.OnPropertyChanging("ScaleCapacity", _scaleCapacity, "_scaleCapacity");
					this._scaleCapacity = value;
					this.OnPropertyChanged("ScaleCapacity");
				}
			}
		}

		/// <summary>
		/// Import status of the row; null until set, and null is distinct from every byte value, 0
		/// included.
		/// </summary>
		private Nullable<byte> _pendingRecStatusNo = default(Nullable<byte>);
		public Nullable<byte> PendingRecStatusNo
		{
			get
			{
				return _pendingRecStatusNo;
			}
			set
			{
				// Lifted comparison on Nullable<byte>: null against 0 is a change, null against
				// null is not, 3 against 3 is not, so clearing a status back to null raises
				// notifications just as setting one does.
				if (_pendingRecStatusNo != value)
				{
					this.OnPropertyChanging("PendingRecStatusNo", _pendingRecStatusNo, "_pendingRecStatusNo");
					this._pendingRecStatusNo = value;
					this.OnPropertyChanged("PendingRecStatusNo");
				}
			}
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Creates an empty row; every field keeps its default: RecordID and JobID 0, the strings
		/// null, StopOrdering false, PendingRecStatusNo null.
		/// </summary>
		public pStation() :
				base()
		{
		}
		#endregion

		#region Standard Base Overrides
		/// <summary>
		/// Returns RecordID boxed as an int, e.g. 12 for a keyed row and 0 for one not yet keyed.
		/// Callers comparing two results should use Equals, since == on two boxed objects compares
		/// references.
		/// </summary>
		public override object GetPrimaryKeyValue()
		{
			return this._recordID;
		}

		/// <summary>
		/// Names the field, not the property, that holds the key; it matches the "_recordID" case
		/// of the IObjectHelper indexer, so a lookup through the indexer with this name yields
		/// RecordID's value.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_recordID";
		}
		#endregion

		#region IObjectHelper Members
		/// <summary>
		/// Reaches every backing field by its exact, case-sensitive name, e.g. "_recordID" but not
		/// "RecordID" or "_RecordID". A new property needs a case in both the getter and the
		/// setter, or the default branch throws for it.
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
			get
			{
				// Value-type fields come back boxed: _jobID as a boxed int, _stopOrdering as a
				// boxed bool, and _pendingRecStatusNo as a boxed byte, or null when it has no
				// value.
				switch (memberName)
				{
					case "_recordID":
						return this._recordID;
					case "_jobID":
						return this._jobID;
					case "_cribBin":
						return this._cribBin;
					case "_comments":
						return this._comments;
					case "_crib":
						return this._crib;
					case "_bin":
						return this._bin;
					case "_item":
						return this._item;
					case "_binQuantity":
						return this._binQuantity;
					case "_quantity":
						return this._quantity;
					case "_stopOrdering":
						return this._stopOrdering;
					case "_overrideOrderPoint":
						return this._overrideOrderPoint;
					case "_maximum":
						return this._maximum;
					case "_overrideOrderQuantity":
						return this._overrideOrderQuantity;
					case "_overrideAvgLeadTime":
						return this._overrideAvgLeadTime;
					case "_overrideMaxLeadTime":
						return this._overrideMaxLeadTime;
					case "_overrideMonthlyUsage":
						return this._overrideMonthlyUsage;
					case "_overrideSafetyStock":
						return this._overrideSafetyStock;
					case "_binCapacity":
						return this._binCapacity;
					case "_minOrder":
						return this._minOrder;
					case "_stockFromCribBin":
						return this._stockFromCribBin;
					case "_countType":
						return this._countType;
					case "_overrideDefaultQty":
						return this._overrideDefaultQty;
					case "_consignment":
						return this._consignment;
					case "_overrideIssuePrice":
						return this._overrideIssuePrice;
					case "_priceType":
						return this._priceType;
					case "_stationAutoPurchase":
						return this._stationAutoPurchase;
					case "_criticalPoint":
						return this._criticalPoint;
					case "_isSurplus":
						return this._isSurplus;
					case "_overrideExcessFloor":
						return this._overrideExcessFloor;
					case "_binType":
						return this._binType;
					case "_stationCheckOutTimeLimit":
						return this._stationCheckOutTimeLimit;
					case "_storageSpace":
						return this._storageSpace;
					case "_cribSpaceId":
						return this._cribSpaceId;
					case "_primaryCribBin":
						return this._primaryCribBin;
					case "_autoDelete":
						return this._autoDelete;
					case "_fIFOTrackingOption":
						return this._fIFOTrackingOption;
					case "_ovrAltVendorNo":
						return this._ovrAltVendorNo;
					case "_stopIssue":
						return this._stopIssue;
					case "_ovrCycleCountClassNo":
						return this._ovrCycleCountClassNo;
					case "_stationLotNo":
						return this._stationLotNo;
					case "_consignmentOption":
						return this._consignmentOption;
					case "_scaleCapacity":
						return this._scaleCapacity;
					case "_pendingRecStatusNo":
						return this._pendingRecStatusNo;
					default:
						// An unknown name throws a plain Exception naming it, e.g. "Mapping:
						// IObjectHelper Get is missing member case RecordID" when a property name
						// is passed instead of its field name.
						throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
				}
			}
			// Writes the field directly, with no equality check and no OnPropertyChanging or
			// OnPropertyChanged, so nothing the property setters would trigger through those calls
			// happens for a value set here.
			set
			{
				switch (memberName)
				{
					case "_recordID":
						// A cast, not a conversion: the value must be a boxed int. A boxed long or
						// short, or a string such as "12", throws InvalidCastException, and null
						// throws NullReferenceException.
						this._recordID = (int)value;
						break;
					case "_jobID":
						this._jobID = (int)value;
						break;
					case "_cribBin":
						// String fields take null as it is, but any non-string value, even a boxed
						// number, throws InvalidCastException rather than being turned into text.
						this._cribBin = (string)value;
						break;
					case "_comments":
						this._comments = (string)value;
						break;
					case "_crib":
						this._crib = (string)value;
						break;
					case "_bin":
						this._bin = (string)value;
						break;
					case "_item":
						this._item = (string)value;
						break;
					case "_binQuantity":
						this._binQuantity = (string)value;
						break;
					case "_quantity":
						this._quantity = (string)value;
						break;
					case "_stopOrdering":
						// Needs a boxed bool; null or DBNull throws here instead of reading as
						// false.
						this._stopOrdering = (bool)value;
						break;
					case "_overrideOrderPoint":
						this._overrideOrderPoint = (string)value;
						break;
					case "_maximum":
						this._maximum = (string)value;
						break;
					case "_overrideOrderQuantity":
						this._overrideOrderQuantity = (string)value;
						break;
					case "_overrideAvgLeadTime":
						this._overrideAvgLeadTime = (string)value;
						break;
					case "_overrideMaxLeadTime":
						this._overrideMaxLeadTime = (string)value;
						break;
					case "_overrideMonthlyUsage":
						this._overrideMonthlyUsage = (string)value;
						break;
					case "_overrideSafetyStock":
						this._overrideSafetyStock = (string)value;
						break;
					case "_binCapacity":
						this._binCapacity = (string)value;
						break;
					case "_minOrder":
						this._minOrder = (string)value;
						break;
					case "_stockFromCribBin":
						this._stockFromCribBin = (string)value;
						break;
					case "_countType":
						this._countType = (string)value;
						break;
					case "_overrideDefaultQty":
						this._overrideDefaultQty = (string)value;
						break;
					case "_consignment":
						this._consignment = (string)value;
						break;
					case "_overrideIssuePrice":
						this._overrideIssuePrice = (string)value;
						break;
					case "_priceType":
						this._priceType = (string)value;
						break;
					case "_stationAutoPurchase":
						this._stationAutoPurchase = (string)value;
						break;
					case "_criticalPoint":
						this._criticalPoint = (string)value;
						break;
					case "_isSurplus":
						this._isSurplus = (string)value;
						break;
					case "_overrideExcessFloor":
						this._overrideExcessFloor = (string)value;
						break;
					case "_binType":
						this._binType = (string)value;
						break;
					case "_stationCheckOutTimeLimit":
						this._stationCheckOutTimeLimit = (string)value;
						break;
					case "_storageSpace":
						this._storageSpace = (string)value;
						break;
					case "_cribSpaceId":
						this._cribSpaceId = (string)value;
						break;
					case "_primaryCribBin":
						this._primaryCribBin = (string)value;
						break;
					case "_autoDelete":
						this._autoDelete = (string)value;
						break;
					case "_fIFOTrackingOption":
						this._fIFOTrackingOption = (string)value;
						break;
					case "_ovrAltVendorNo":
						this._ovrAltVendorNo = (string)value;
						break;
					case "_stopIssue":
						this._stopIssue = (string)value;
						break;
					case "_ovrCycleCountClassNo":
						this._ovrCycleCountClassNo = (string)value;
						break;
					case "_stationLotNo":
						this._stationLotNo = (string)value;
						break;
					case "_consignmentOption":
						this._consignmentOption = (string)value;
						break;
					case "_scaleCapacity":
						this._scaleCapacity = (string)value;
						break;
					case "_pendingRecStatusNo":
						// Accepts null or a boxed byte; a boxed int such as 1 throws
						// InvalidCastException, since unboxing needs the exact underlying type.
						this._pendingRecStatusNo = (Nullable<byte>)value;
						break;
					default:
						// The set side keeps its own list of names, separate from the getter's; a
						// name missing here throws with "Set" in the message even when the getter
						// knows it.
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

		/// <summary>
		/// Orders rows by RecordID alone, ascending: 3 against 7 gives a negative number, 7 against
		/// 3 a positive one, and two rows with the same RecordID, such as two unkeyed rows at 0,
		/// compare as equal whatever their other fields hold.
		/// </summary>
		public int CompareTo(pStation other)
		{
			// int.CompareTo returns only the sign of the ordering and does not overflow, so
			// int.MinValue against int.MaxValue still comes out negative.
			return this._recordID.CompareTo(other._recordID);
		}
	}
}
