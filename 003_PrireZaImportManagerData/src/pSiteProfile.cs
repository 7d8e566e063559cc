/*
 * Holds one site profile record as a persistable object on PersistBase<pSiteProfile>. Each
 * property assigns its field only when the value differs, calling OnPropertyChanging with the old
 * value and field name before the assignment and OnPropertyChanged after it. The class also
 * registers a left-join relation from the CustomerID column to a related Customer table, and keeps
 * the related Customer in an ObjectHolder that mapping code fills through the IObjectHelper
 * indexer; CustomerObject reads it back out. The indexer reads and writes every field by its
 * underscore name, including the holder, and bypasses the change events. Instances compare by
 * RecordID alone.
 */
using System;
using System.Xml.Serialization;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla;
using WelsaZa;
using System.ComponentModel;

using ValviVik.PrireZa.Util;


namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// This is a BizObject class. 
	/// </summary>
	/// 

	[Serializable]
	[DataObject(true)]
	public partial class pSiteProfile : PersistBase<pSiteProfile>, IObjectHelper, IComparable<pSiteProfile>
	{
		#region Variable Declarations
		/// <summary>
		/// Primary key: returned by GetPrimaryKeyValue and used on its own by CompareTo.
		/// </summary>
		int _recordID;

		string _customerID;

		string _siteID;

		string _siteDescription;

		string _siteBuyerID;

		string _sitePOComment;

		string _siteShipping;

		string _siteBillTo1;

		string _siteBillTo2;

		string _siteBillTo3;

		string _siteBillTo4;

		string _siteShipTo1;

		string _siteShipTo2;

		string _siteShipTo3;

		string _siteShipTo4;

		string _sitePhone;

		string _siteFaxPhone;

		string _siteCompanyName;

		string _siteName;

		string _recoveryVendorNumber;

		string _nextRecoveryBillNumber;

		int? _siteOvrAutoPurchaseDays;

		/// <summary>
		/// byte? limits the value to 0–255 or null. The indexer setter unboxes it, so it must
		/// arrive as a boxed byte, not a boxed int.
		/// </summary>
		byte? _sitePOApprovalOption;

		string _sitePOApproverID;

		string _sitePOEMailAddress;

		int? _siteWebLicenseCount;

		string _sitePrefix;

		string _siteGroupID;

		bool? _siteInactive;

		// Referential Integrity with related table "Customer"
		ObjectHolder<Customer> _customerObject;

		#endregion
		
		#region Referential Integrity Methods
		/// <summary>
		/// Only forwards to the static method below, which holds the registration and uses no
		/// instance state.
		/// </summary>
		protected override void AddReferentialIntegrityRules()
		{
			AddClassReferentialIntegrityRules();
		}
		
		/// <summary>
		/// The column string "CustomerID" is the same as this class's CustomerID property name, and
		/// IntegrityRule.LEFT_JOIN selects the join kind for the "Customer" relation.
		/// </summary>
		static private void AddClassReferentialIntegrityRules()
		{
			// Register the referential integrity between related classes
			WORMapperBusinessBase<pSiteProfile>.IMPLEMENT_RELATEDTABLEEX("Customer", "CustomerID", IntegrityRule.LEFT_JOIN);
		}
		#endregion

		#region Property Declarations
		
		/// <summary>
		/// DataObjectField(true, false) marks RecordID as primary key but not identity for
		/// data-binding tools.
		/// </summary>
		[DataObjectField(true, false)]

		public 
		int RecordID
		{
			get {return _recordID;}
			set
			{ 
				if (_recordID != value)
				{
					OnPropertyChanging("RecordID", _recordID, "_recordID");
					_recordID = value;
					OnPropertyChanged("RecordID");
				}			
			}
		}

		
		
		/// <summary>
		/// Join value for the Customer relation registered above. Changing it raises the usual
		/// events but does not touch _customerObject, so CustomerObject keeps returning whatever
		/// the existing holder contains.
		/// </summary>
		public 
		string CustomerID
		{
			get {return _customerID;}
			set
			{ 
				if (_customerID != value)
				{
					OnPropertyChanging("CustomerID", _customerID, "_customerID");
					_customerID = value;
					OnPropertyChanged("CustomerID");
				}			
			}
		}

		
		public 
		string SiteID
		{
			get {return _siteID;}
			set
			{ 
				if (_siteID != value)
				{
					OnPropertyChanging("SiteID", _siteID, "_siteID");
					_siteID = value;
					OnPropertyChanged("SiteID");
				}			
			}
		}

		
		public 
		string SiteDescription
		{
			get {return _siteDescription;}
			set
			{ 
				if (_siteDescription != value)
				{
					OnPropertyChanging("SiteDescription", _siteDescription, "_siteDescription");
					_siteDescription = value;
					OnPropertyChanged("SiteDescription");
				}			
			}
		}

		
		public 
		string SiteBuyerID
		{
			get {return _siteBuyerID;}
			set
			{ 
				if (_siteBuyerID != value)
				{
					OnPropertyChanging("SiteBuyerID", _siteBuyerID, "_siteBuyerID");
					_siteBuyerID = value;
					OnPropertyChanged("SiteBuyerID");
				}			
			}
		}

		
		public 
		string SitePOComment
		{
			get {return _sitePOComment;}
			set
			{ 
				if (_sitePOComment != value)
				{
					OnPropertyChanging("SitePOComment", _sitePOComment, "_sitePOComment");
					_sitePOComment = value;
					OnPropertyChanged("SitePOComment");
				}			
			}
		}

		
		public 
		string SiteShipping
		{
			get {return _siteShipping;}
			set
			{ 
				if (_siteShipping != value)
				{
					OnPropertyChanging("SiteShipping", _siteShipping, "_siteShipping");
					_siteShipping = value;
					OnPropertyChanged("SiteShipping");
				}			
			}
		}

		
		/// <summary>
		/// The four bill-to lines and the four ship-to lines below are separate fields; nothing in
		/// this class ties them together or checks them.
		/// </summary>
		public 
		string SiteBillTo1
		{
			get {return _siteBillTo1;}
			set
			{ 
				if (_siteBillTo1 != value)
				{
					OnPropertyChanging("SiteBillTo1", _siteBillTo1, "_siteBillTo1");
					_siteBillTo1 = value;
					OnPropertyChanged("SiteBillTo1");
				}			
			}
		}

		
		public 
		string SiteBillTo2
		{
			get {return _siteBillTo2;}
			set
			{ 
				if (_siteBillTo2 != value)
				{
					OnPropertyChanging("SiteBillTo2", _siteBillTo2, "_siteBillTo2");
					_siteBillTo2 = value;
					OnPropertyChanged("SiteBillTo2");
				}			
			}
		}

		
		public 
		string SiteBillTo3
		{
			get {return _siteBillTo3;}
			set
			{ 
				if (_siteBillTo3 != value)
				{
					OnPropertyChanging("SiteBillTo3", _siteBillTo3, "_siteBillTo3");
					_siteBillTo3 = value;
					OnPropertyChanged("SiteBillTo3");
				}			
			}
		}

		
		public 
		string SiteBillTo4
		{
			get {return _siteBillTo4;}
			set
			{ 
				if (_siteBillTo4 != value)
				{
					OnPropertyChanging("SiteBillTo4", _siteBillTo4, "_siteBillTo4");
					_siteBillTo4 = value;
					OnPropertyChanged("SiteBillTo4");
				}			
			}
		}

		
		public 
		string SiteShipTo1
		{
			get {return _siteShipTo1;}
			set
			{ 
				if (_siteShipTo1 != value)
				{
					OnPropertyChanging("SiteShipTo1", _siteShipTo1, "_siteShipTo1");
					_siteShipTo1 = value;
					OnPropertyChanged("SiteShipTo1");
				}			
			}
		}

		
		public 
		string SiteShipTo2
		{
			get {return _siteShipTo2;}
			set
			{ 
				if (_siteShipTo2 != value)
				{
					OnPropertyChanging("SiteShipTo2", _siteShipTo2, "_siteShipTo2");
					_siteShipTo2 = value;
					OnPropertyChanged("SiteShipTo2");
				}			
			}
		}

		
		public 
		string SiteShipTo3
		{
			get {return _siteShipTo3;}
			set
			{ 
				if (_siteShipTo3 != value)
				{
					OnPropertyChanging("SiteShipTo3", _siteShipTo3, "_siteShipTo3");
					_siteShipTo3 = value;
					OnPropertyChanged("SiteShipTo3");
				}			
			}
		}

		
		public 
		string SiteShipTo4
		{
			get {return _siteShipTo4;}
			set
			{ 
				if (_siteShipTo4 != value)
				{
					OnPropertyChanging("SiteShipTo4", _siteShipTo4, "_siteShipTo4");
					_siteShipTo4 = value;
					OnPropertyChanged("SiteShipTo4");
				}			
			}
		}

		
		public 
		string SitePhone
		{
			get {return _sitePhone;}
			set
			{ 
				if (_sitePhone != value)
				{
					OnPropertyChanging("SitePhone", _sitePhone, "_sitePhone");
					_sitePhone = value;
					OnPropertyChanged("SitePhone");
				}			
			}
		}

		
		public 
		string SiteFaxPhone
		{
			get {return _siteFaxPhone;}
			set
			{ 
				if (_siteFaxPhone != value)
				{
					OnPropertyChanging("SiteFaxPhone", _siteFaxPhone, "_siteFaxPhone");
					_siteFaxPhone = value;
					OnPropertyChanged("SiteFaxPhone");
				}			
			}
		}

		
		public 
		string SiteCompanyName
		{
			get {return _siteCompanyName;}
			set
			{ 
				if (_siteCompanyName != value)
				{
					OnPropertyChanging("SiteCompanyName", _siteCompanyName, "_siteCompanyName");
					_siteCompanyName = value;
					OnPropertyChanged("SiteCompanyName");
				}			
			}
		}

		
		public 
		string SiteName
		{
			get {return _siteName;}
			set
			{ 
				if (_siteName != value)
				{
					OnPropertyChanging("SiteName", _siteName, "_siteName");
					_siteName = value;
					OnPropertyChanged("SiteName");
				}			
			}
		}

		
		public 
		string RecoveryVendorNumber
		{
			get {return _recoveryVendorNumber;}
			set
			{ 
				if (_recoveryVendorNumber != value)
				{
					OnPropertyChanging("RecoveryVendorNumber", _recoveryVendorNumber, "_recoveryVendorNumber");
					_recoveryVendorNumber = value;
					OnPropertyChanged("RecoveryVendorNumber");
				}			
			}
		}

		
		public 
		string NextRecoveryBillNumber
		{
			get {return _nextRecoveryBillNumber;}
			set
			{ 
				if (_nextRecoveryBillNumber != value)
				{
					OnPropertyChanging("NextRecoveryBillNumber", _nextRecoveryBillNumber, "_nextRecoveryBillNumber");
					_nextRecoveryBillNumber = value;
					OnPropertyChanged("NextRecoveryBillNumber");
				}			
			}
		}

		
		public 
		int? SiteOvrAutoPurchaseDays
		{
			get {return _siteOvrAutoPurchaseDays;}
			set
			{ 
				// On int?, two nulls count as equal, so setting an already-null day count to null
				// raises no events, while changing 0 to null does.
				if (_siteOvrAutoPurchaseDays != value)
				{
					OnPropertyChanging("SiteOvrAutoPurchaseDays", _siteOvrAutoPurchaseDays, "_siteOvrAutoPurchaseDays");
					_siteOvrAutoPurchaseDays = value;
					OnPropertyChanged("SiteOvrAutoPurchaseDays");
				}			
			}
		}

		
		public 
		byte? SitePOApprovalOption
		{
			get {return _sitePOApprovalOption;}
			set
			{ 
				if (_sitePOApprovalOption != value)
				{
					OnPropertyChanging("SitePOApprovalOption", _sitePOApprovalOption, "_sitePOApprovalOption");
					_sitePOApprovalOption = value;
					OnPropertyChanged("SitePOApprovalOption");
				}			
			}
		}

		
		public 
		string SitePOApproverID
		{
			get {return _sitePOApproverID;}
			set
			{ 
				if (_sitePOApproverID != value)
				{
					OnPropertyChanging("SitePOApproverID", _sitePOApproverID, "_sitePOApproverID");
					_sitePOApproverID = value;
					OnPropertyChanged("SitePOApproverID");
				}			
			}
		}

		
		public 
		string SitePOEMailAddress
		{
			get {return _sitePOEMailAddress;}
			set
			{ 
				if (_sitePOEMailAddress != value)
				{
					OnPropertyChanging("SitePOEMailAddress", _sitePOEMailAddress, "_sitePOEMailAddress");
					_sitePOEMailAddress = value;
					OnPropertyChanged("SitePOEMailAddress");
				}			
			}
		}

		
		public 
		int? SiteWebLicenseCount
		{
			get {return _siteWebLicenseCount;}
			set
			{ 
				if (_siteWebLicenseCount != value)
				{
					OnPropertyChanging("SiteWebLicenseCount", _siteWebLicenseCount, "_siteWebLicenseCount");
					_siteWebLicenseCount = value;
					OnPropertyChanged("SiteWebLicenseCount");
				}			
			}
		}

		
		public 
		string SitePrefix
		{
			get {return _sitePrefix;}
			set
			{ 
				if (_sitePrefix != value)
				{
					OnPropertyChanging("SitePrefix", _sitePrefix, "_sitePrefix");
					_sitePrefix = value;
					OnPropertyChanged("SitePrefix");
				}			
			}
		}

		
		public 
		string SiteGroupID
		{
			get {return _siteGroupID;}
			set
			{ 
				if (_siteGroupID != value)
				{
					OnPropertyChanging("SiteGroupID", _siteGroupID, "_siteGroupID");
					_siteGroupID = value;
					OnPropertyChanged("SiteGroupID");
				}			
			}
		}

		
		public 
		bool? SiteInactive
		{
			get {return _siteInactive;}
			set
			{ 
				if (_siteInactive != value)
				{
					OnPropertyChanging("SiteInactive", _siteInactive, "_siteInactive");
					_siteInactive = value;
					OnPropertyChanged("SiteInactive");
				}			
			}
		}

		/// <summary>
		/// Read-only: returns InnerObject from the holder that was set through the indexer key
		/// "_customerObject". With no setter, the related Customer changes only when that holder is
		/// replaced.
		/// </summary>
		public
		Customer CustomerObject
		{
			get
			{
				return _customerObject.InnerObject;
			}
		}

		#endregion

		#region Constructors
		/// <summary>
		/// Protected, so only this class and classes derived from it can create an instance with
		/// new.
		/// </summary>
		protected pSiteProfile() : base()
		{
		}
		#endregion

		#region Primary Key Methods

		/// <summary>
		/// Returns RecordID boxed: 0 for an instance whose key was never set, or whose key was
		/// skipped as null during loading.
		/// </summary>
		public override object GetPrimaryKeyValue()
		{
			return _recordID;
		}

		#endregion

		#region GetPrimaryKeyMember()
		/// <summary>
		/// Must match the "_recordID" case in the indexer exactly; it names the field, not the
		/// RecordID property.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_recordID";
		}
		
		#endregion

		#region IObjectHelper Members
		/// <summary>
		/// By-name access for mapping code. The keys are the field names, including
		/// "_customerObject", which has no property setter. Reads and writes here skip
		/// OnPropertyChanging and OnPropertyChanged, and an unknown name throws.
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
			get
			{
				switch(memberName) 
				{
					case "_recordID":
						return _recordID;
					case "_customerID":
						return _customerID;
					case "_siteID":
						return _siteID;
					case "_siteDescription":
						return _siteDescription;
					case "_siteBuyerID":
						return _siteBuyerID;
					case "_sitePOComment":
						return _sitePOComment;
					case "_siteShipping":
						return _siteShipping;
					case "_siteBillTo1":
						return _siteBillTo1;
					case "_siteBillTo2":
						return _siteBillTo2;
					case "_siteBillTo3":
						return _siteBillTo3;
					case "_siteBillTo4":
						return _siteBillTo4;
					case "_siteShipTo1":
						return _siteShipTo1;
					case "_siteShipTo2":
						return _siteShipTo2;
					case "_siteShipTo3":
						return _siteShipTo3;
					case "_siteShipTo4":
						return _siteShipTo4;
					case "_sitePhone":
						return _sitePhone;
					case "_siteFaxPhone":
						return _siteFaxPhone;
					case "_siteCompanyName":
						return _siteCompanyName;
					case "_siteName":
						return _siteName;
					case "_recoveryVendorNumber":
						return _recoveryVendorNumber;
					case "_nextRecoveryBillNumber":
						return _nextRecoveryBillNumber;
					case "_siteOvrAutoPurchaseDays":
						return _siteOvrAutoPurchaseDays;
					case "_sitePOApprovalOption":
						return _sitePOApprovalOption;
					case "_sitePOApproverID":
						return _sitePOApproverID;
					case "_sitePOEMailAddress":
						return _sitePOEMailAddress;
					case "_siteWebLicenseCount":
						return _siteWebLicenseCount;
					case "_sitePrefix":
						return _sitePrefix;
					case "_siteGroupID":
						return _siteGroupID;
					case "_siteInactive":
						return _siteInactive;
					// Returns the holder itself, not its InnerObject, which is the object that
					// CustomerObject unwraps.
					case "_customerObject":
						return _customerObject;
				}
				throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
			}
			set
			{
				// During loading, a null leaves the field untouched: _recordID stays 0 and the
				// other fields keep their values. Outside loading, null reaches the casts, which
				// is fine for string and nullable fields, but the (int) cast for _recordID throws
				// NullReferenceException.
				if (value == null  &&  IsLoading)
					return;
				switch(memberName) 
				{
					case "_recordID":
						// Needs exactly a boxed int; a boxed long throws InvalidCastException.
						_recordID = (int)value;
						break;
					case "_customerID":
						_customerID = (string)value;
						break;
					case "_siteID":
						_siteID = (string)value;
						break;
					case "_siteDescription":
						_siteDescription = (string)value;
						break;
					case "_siteBuyerID":
						_siteBuyerID = (string)value;
						break;
					case "_sitePOComment":
						_sitePOComment = (string)value;
						break;
					case "_siteShipping":
						_siteShipping = (string)value;
						break;
					case "_siteBillTo1":
						_siteBillTo1 = (string)value;
						break;
					case "_siteBillTo2":
						_siteBillTo2 = (string)value;
						break;
					case "_siteBillTo3":
						_siteBillTo3 = (string)value;
						break;
					case "_siteBillTo4":
						_siteBillTo4 = (string)value;
						break;
					case "_siteShipTo1":
						_siteShipTo1 = (string)value;
						break;
					case "_siteShipTo2":
						_siteShipTo2 = (string)value;
						break;
					case "_siteShipTo3":
						_siteShipTo3 = (string)value;
						break;
					case "_siteShipTo4":
						_siteShipTo4 = (string)value;
						break;
					case "_sitePhone":
						_sitePhone = (string)value;
						break;
					case "_siteFaxPhone":
						_siteFaxPhone = (string)value;
						break;
					case "_siteCompanyName":
						_siteCompanyName = (string)value;
						break;
					case "_siteName":
						_siteName = (string)value;
						break;
					case "_recoveryVendorNumber":
						_recoveryVendorNumber = (string)value;
						break;
					case "_nextRecoveryBillNumber":
						_nextRecoveryBillNumber = (string)value;
						break;
					case "_siteOvrAutoPurchaseDays":
						_siteOvrAutoPurchaseDays = (int?)value;
						break;
					case "_sitePOApprovalOption":
						// Unboxing to byte? accepts only null or a boxed byte; a boxed int 1, for
						// example, throws InvalidCastException.
						_sitePOApprovalOption = (byte?)value;
						break;
					case "_sitePOApproverID":
						_sitePOApproverID = (string)value;
						break;
					case "_sitePOEMailAddress":
						_sitePOEMailAddress = (string)value;
						break;
					case "_siteWebLicenseCount":
						_siteWebLicenseCount = (int?)value;
						break;
					case "_sitePrefix":
						_sitePrefix = (string)value;
						break;
					case "_siteGroupID":
						_siteGroupID = (string)value;
						break;
					case "_siteInactive":
						// bool? accepts only null or a boxed bool; a boxed integer 0 or 1 throws
						// InvalidCastException.
						_siteInactive = (bool?)value;
						break;
					case "_customerObject":
						// The holder is stored as given, with no change events and no check
						// against _customerID, so the caller must keep it consistent with
						// CustomerID.
						_customerObject = (WelsaZa.ObjectHolder<Customer>)value;
						break;
					default:
						// Thrown for any name without a case, so each new field needs a case here
						// and in the getter.
						throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

        #region IComparable implementation
		
 
		/// <summary>
		/// Orders by RecordID using comparisons rather than subtraction, so int.MinValue against
		/// int.MaxValue gives -1 instead of overflowing. For example, 12 against 7 returns 1. other
		/// must not be null.
		/// </summary>
		public int CompareTo(pSiteProfile other)
		{
			if (this._recordID == other._recordID)
				return 0;
			else if (this._recordID > other._recordID)
				return 1;
			else
				return -1;
		}
		
	
		#endregion
	}
}
