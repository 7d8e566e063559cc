/*
 * Holds one record as a persistable object with fourteen private fields, and exposes them in two
 * ways. The public properties first compare the new value with the stored one. Only when it
 * differs do they call OnPropertyChanging with the property name, the old value and the
 * backing-field name, assign the field, then call OnPropertyChanged. The explicit IObjectHelper
 * indexer reads and writes the same fields by backing-field name, with no notifications. Its case
 * strings must therefore match the names passed to OnPropertyChanging and returned by
 * GetPrimaryKeyMember. RecordID is the primary key.
 */
using System;
using WelsaZa;
using PrireZa.ImportManager.Data.Interfaces;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Util;

namespace PrireZa.ImportManager.Data
{	
	/// <summary>
	/// Each permission kind is tied to a "User5:" string. The class is also Serializable and marked
	/// as a component-model data object for data binding.
	/// </summary>
	[Serializable]
	[Csla.WORMapper.Util.Permission(Csla.WORMapper.Util.PermissionType.Add, "User5:Add")]
	[Csla.WORMapper.Util.Permission(Csla.WORMapper.Util.PermissionType.Delete, "User5:Delete")]
	[Csla.WORMapper.Util.Permission(Csla.WORMapper.Util.PermissionType.Edit, "User5:Edit")]
	[Csla.WORMapper.Util.Permission(Csla.WORMapper.Util.PermissionType.View, "User5:View")]
	[System.ComponentModel.DataObject(true)]
	
	public class pUser5 : PersistBase<pUser5>, IObjectHelper, IRecordID, IJobID
	{
		#region Private Field Members
            
		/// <summary>
		/// The indexer below takes these field names as keys, spelled exactly, including the
		/// capitalised _User5ID.
		/// </summary>
		private int _recordID;
		private int _jobID;
		private string _name;
		private string _comments;
		private string _monthlyRedFlag;
		private string _yearlyRedFlag;
		private string _weeklyRedFlag;
		/// <summary>
		/// The nullable value-type fields can hold null as a distinct state. The plain int fields
		/// _recordID and _jobID cannot, and start at 0.
		/// </summary>
		private short? _excludeUnrestricted;
		private string _User5ID;
		private bool? _userInactive;
		private int? _dynamicFilterOption;
		private string _userSiteID;
		private string _userLocalID;
		private byte? _pendingRecStatusNo;
		
		#endregion
            
		#region Constructors
		public pUser5()
		{
		}
		
		#endregion
		
		#region Public Properties
            
        /// <summary>
        /// The two true arguments mark RecordID as both primary key and identity in component-model
        /// metadata, matching GetPrimaryKeyValue returning _recordID.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
		public int RecordID
		{
			get	{ return _recordID; }
			set
			{
				// Assigning an equal value does nothing and raises no notifications. Strings
				// compare by content, and two nulls of a nullable type count as equal, so setting
				// null over null is also silent.
				if(_recordID != value)
				{
					// OnPropertyChanging runs before the assignment, so the old value passed is
					// still current. The third argument is the indexer key for this field.
					OnPropertyChanging("RecordID", _recordID, "_recordID");
					_recordID = value; 
					OnPropertyChanged("RecordID"); 
				}
			} 
		}		
		[DisplayColumn("JobID", -1)]
		public int JobID
		{
			get	{ return _jobID; }
			set
			{
				if(_jobID != value)
				{
					OnPropertyChanging("JobID", _jobID, "_jobID");
					_jobID = value; 
					OnPropertyChanged("JobID"); 
				}
			} 
		}		
		[DisplayColumn("Name", 1)]
		public string Name
		{
			get	{ return _name; }
			set
			{
				if(_name != value)
				{
					OnPropertyChanging("Name", _name, "_name");
					_name = value; 
					OnPropertyChanged("Name"); 
				}
			} 
		}		
		[DisplayColumn("Comment", 2)]
		public string Comments
		{
			get	{ return _comments; }
			set
			{
				if(_comments != value)
				{
					OnPropertyChanging("Comments", _comments, "_comments");
					_comments = value; 
					OnPropertyChanged("Comments"); 
				}
			} 
		}		
		public string MonthlyRedFlag
		{
			get	{ return _monthlyRedFlag; }
			set
			{
				if(_monthlyRedFlag != value)
				{
					OnPropertyChanging("MonthlyRedFlag", _monthlyRedFlag, "_monthlyRedFlag");
					_monthlyRedFlag = value; 
					OnPropertyChanged("MonthlyRedFlag"); 
				}
			} 
		}		
		public string YearlyRedFlag
		{
			get	{ return _yearlyRedFlag; }
			set
			{
				if(_yearlyRedFlag != value)
				{
					OnPropertyChanging("YearlyRedFlag", _yearlyRedFlag, "_yearlyRedFlag");
					_yearlyRedFlag = value; 
					OnPropertyChanged("YearlyRedFlag"); 
				}
			} 
		}		
		public string WeeklyRedFlag
		{
			get	{ return _weeklyRedFlag; }
			set
			{
				if(_weeklyRedFlag != value)
				{
					OnPropertyChanging("WeeklyRedFlag", _weeklyRedFlag, "_weeklyRedFlag");
					_weeklyRedFlag = value; 
					OnPropertyChanged("WeeklyRedFlag"); 
				}
			} 
		}		
		public short? ExcludeUnrestricted
		{
			get	{ return _excludeUnrestricted; }
			set
			{
				if(_excludeUnrestricted != value)
				{
					OnPropertyChanging("ExcludeUnrestricted", _excludeUnrestricted, "_excludeUnrestricted");
					_excludeUnrestricted = value; 
					OnPropertyChanged("ExcludeUnrestricted"); 
				}
			} 
		}		
		/// <summary>
		/// Carries display order 1, the same as Name.
		/// </summary>
		[DisplayColumn("Id", 1)]
		public string User5ID
		{
			get	{ return _User5ID; }
			set
			{
				if(_User5ID != value)
				{
					OnPropertyChanging("User5ID", _User5ID, "_User5ID");
					_User5ID = value; 
					OnPropertyChanged("User5ID"); 
				}
			} 
		}		
		[DisplayColumn("Inactive", -1)]
		public bool? UserInactive
		{
			get	{ return _userInactive; }
			set
			{
				if(_userInactive != value)
				{
					OnPropertyChanging("UserInactive", _userInactive, "_userInactive");
					_userInactive = value; 
					OnPropertyChanged("UserInactive"); 
				}
			} 
		}		
		public int? DynamicFilterOption
		{
			get	{ return _dynamicFilterOption; }
			set
			{
				if(_dynamicFilterOption != value)
				{
					OnPropertyChanging("DynamicFilterOption", _dynamicFilterOption, "_dynamicFilterOption");
					_dynamicFilterOption = value; 
					OnPropertyChanged("DynamicFilterOption"); 
				}
			} 
		}		
		[DisplayColumn("Site ID", -1)]
		public string UserSiteID
		{
			get	{ return _userSiteID; }
			set
			{
				if(_userSiteID != value)
				{
					OnPropertyChanging("UserSiteID", _userSiteID, "_userSiteID");
					_userSiteID = value; 
					OnPropertyChanged("UserSiteID"); 
				}
			} 
		}		
		[DisplayColumn("Local ID", -1)]
		public string UserLocalID
		{
			get	{ return _userLocalID; }
			set
			{
				if(_userLocalID != value)
				{
					OnPropertyChanging("UserLocalID", _userLocalID, "_userLocalID");
					_userLocalID = value; 
					OnPropertyChanged("UserLocalID"); 
				}
			} 
		}		
		[DisplayColumn("Status", -1)]
		public byte? PendingRecStatusNo
		{
			get	{ return _pendingRecStatusNo; }
			set
			{
				if(_pendingRecStatusNo != value)
				{
					OnPropertyChanging("PendingRecStatusNo", _pendingRecStatusNo, "_pendingRecStatusNo");
					_pendingRecStatusNo = value; 
					OnPropertyChanged("PendingRecStatusNo"); 
				}
			} 
		}		
		/// <summary>
		/// Boxes the current _recordID, so a new object whose RecordID was never set reports 0.
		/// </summary>
		public override object GetPrimaryKeyValue() { return _recordID; }
		/// <summary>
		/// The returned string must equal the indexer case "_recordID"; renaming the field without
		/// changing both breaks lookup by this name.
		/// </summary>
		protected override string GetPrimaryKeyMember() { return "_recordID"; }
		
		#endregion
		#region Object Helper methods
		
		/// <summary>
		/// Writes go straight to the fields and bypass the property setters. They skip the equality
		/// check and raise no change notifications.
		/// </summary>
		object WelsaZa.IObjectHelper.this[string memberName]
		{
			get
			{
				switch (memberName)
				{
				case "_recordID":
					return _recordID;
				case "_jobID":
					return _jobID;
				case "_name":
					return _name;
				case "_comments":
					return _comments;
				case "_monthlyRedFlag":
					return _monthlyRedFlag;
				case "_yearlyRedFlag":
					return _yearlyRedFlag;
				case "_weeklyRedFlag":
					return _weeklyRedFlag;
				case "_excludeUnrestricted":
					return _excludeUnrestricted;
				case "_User5ID":
					return _User5ID;
				case "_userInactive":
					return _userInactive;
				case "_dynamicFilterOption":
					return _dynamicFilterOption;
				case "_userSiteID":
					return _userSiteID;
				case "_userLocalID":
					return _userLocalID;
				case "_pendingRecStatusNo":
					return _pendingRecStatusNo;
				default:
					// Any name not listed throws rather than returning null, including a property
					// name such as "RecordID" or a different letter case.
					throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
				}
			}
			set
			{
				// While IsLoading is true, a null value returns early and the field keeps whatever
				// it held before. Outside loading, a null continues into the switch.
				if (value == null && IsLoading)  return;
				
				switch (memberName)
				{
				case "_recordID":
					// Unboxing needs exactly a boxed int. A boxed long or short throws
					// InvalidCastException, and null outside loading throws
					// NullReferenceException.
					_recordID = (int)value;
					break;
				case "_jobID":
					_jobID = (int)value;
					break;
				case "_name":
					_name = (string)value;
					break;
				case "_comments":
					_comments = (string)value;
					break;
				case "_monthlyRedFlag":
					_monthlyRedFlag = (string)value;
					break;
				case "_yearlyRedFlag":
					_yearlyRedFlag = (string)value;
					break;
				case "_weeklyRedFlag":
					_weeklyRedFlag = (string)value;
					break;
				case "_excludeUnrestricted":
					// The cast to short? accepts a boxed short or null. A boxed int, for example
					// 5, throws InvalidCastException.
					_excludeUnrestricted = (short?)value;
					break;
				case "_User5ID":
					_User5ID = (string)value;
					break;
				case "_userInactive":
					_userInactive = (bool?)value;
					break;
				case "_dynamicFilterOption":
					_dynamicFilterOption = (int?)value;
					break;
				case "_userSiteID":
					_userSiteID = (string)value;
					break;
				case "_userLocalID":
					_userLocalID = (string)value;
					break;
				case "_pendingRecStatusNo":
					_pendingRecStatusNo = (byte?)value;
					break;
				default:
					// Every stored field needs a case here and in the getter, or mapping that name
					// throws.
					throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}

		#endregion
		
        #region Referential Integrity Rules
        
        /// <summary>
        /// Base-class hook that delegates to the static class-level method below.
        /// </summary>
        protected override void AddReferentialIntegrityRules()
        {
            AddClassReferentialIntegrityRules();
        }
            
        private static void AddClassReferentialIntegrityRules()
        {
		}

        #endregion
        }
}
