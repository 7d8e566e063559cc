/*
 * Holds one user row as a persistable object. Each of the fourteen private fields has a property
 * whose setter calls OnPropertyChanging with the old value and the field name, assigns the field,
 * and then calls OnPropertyChanged, but only when the new value differs. The IObjectHelper indexer
 * also reaches the same fields by field name, reading and writing them directly with no change
 * notification, and it ignores nulls while the object is loading. RecordID is the primary key and
 * is given to the base class both as a value and as the field name "_recordID". The permission
 * attributes pair the add, delete, edit and view actions with keys prefixed "User3:".
 */
using System;

using WelsaZa;
using PrireZa.ImportManager.Data.Interfaces;
using ValviVik.PrireZa.Util;

namespace PrireZa.ImportManager.Data
{
	/// <summary>
	/// Persistable class for the pUser table.  This class is generated.
	/// </summary>
	[Serializable()]
	[Csla.WORMapper.Util.PermissionAttribute(Csla.WORMapper.Util.PermissionType.Add, "User3:Add")]
	[Csla.WORMapper.Util.PermissionAttribute(Csla.WORMapper.Util.PermissionType.Delete, "User3:Delete")]
	[Csla.WORMapper.Util.PermissionAttribute(Csla.WORMapper.Util.PermissionType.Edit, "User3:Edit")]
	[Csla.WORMapper.Util.PermissionAttribute(Csla.WORMapper.Util.PermissionType.ReadOnly, "User3:View")]
	[System.ComponentModel.DataObject(true)]
	public class pUser3 : PersistBase<pUser3>, IObjectHelper, IRecordID, IJobID
	{
		/// <summary>
		/// The field names, not the property names, are the keys used by the IObjectHelper indexer,
		/// by GetPrimaryKeyMember and by the third argument of OnPropertyChanging, so renaming a
		/// field means updating every one of those strings.
		/// </summary>
		private int _recordID;
		private int _jobID;
		private string _name;
		private string _comments;
		private string _monthlyRedFlag;
		private string _yearlyRedFlag;
		private string _weeklyRedFlag;
		private short? _excludeUnrestricted;
		private string _User3ID;
		private bool? _userInactive;
		private int? _dynamicFilterOption;
		private string _userSiteID;
		private string _userLocalID;
		private byte? _pendingRecStatusNo;

		#region Properties

		/// <summary>
		/// In System.ComponentModel this marks RecordID as both the primary key and an identity
		/// column for data binding, which agrees with GetPrimaryKeyValue below.
		/// </summary>
		[System.ComponentModel.DataObjectField(true, true)]
		public int RecordID
		{
			get
			{
				return this._recordID;
			}
			set
			{
				// Assigning the current value raises no events. OnPropertyChanging runs before the
				// assignment, so it still receives the old value.
				if (this._recordID != value)
				{
					this.OnPropertyChanging("RecordID", this._recordID, "_recordID");
					this._recordID = value;
					this.OnPropertyChanged("RecordID");
				}
			}
		}

        [DisplayColumn("JobID", -1)]
		public int JobID
		{
			get
			{
				return this._jobID;
			}
			set
			{
				if (this._jobID != value)
				{
					this.OnPropertyChanging("JobID", this._jobID, "_jobID");
					this._jobID = value;
					this.OnPropertyChanged("JobID");
				}
			}
		}

        [DisplayColumn("Name", 1)]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				// String inequality compares contents, so an equal string from another instance
				// raises no events, while null and an empty string count as different.
				if (this._name != value)
				{
					this.OnPropertyChanging("Name", this._name, "_name");
					this._name = value;
					this.OnPropertyChanged("Name");
				}
			}
		}

        [DisplayColumn("Comment", 2)]
		public string Comments
		{
			get
			{
				return this._comments;
			}
			set
			{
				if (this._comments != value)
				{
					this.OnPropertyChanging("Comments", this._comments, "_comments");
					this._comments = value;
					this.OnPropertyChanged("Comments");
				}
			}
		}

		public string MonthlyRedFlag
		{
			get
			{
				return this._monthlyRedFlag;
			}
			set
			{
				if (this._monthlyRedFlag != value)
				{
					this.OnPropertyChanging("MonthlyRedFlag", this._monthlyRedFlag, "_monthlyRedFlag");
					this._monthlyRedFlag = value;
					this.OnPropertyChanged("MonthlyRedFlag");
				}
			}
		}

		public string YearlyRedFlag
		{
			get
			{
				return this._yearlyRedFlag;
			}
			set
			{
				if (this._yearlyRedFlag != value)
				{
					this.OnPropertyChanging("YearlyRedFlag", this._yearlyRedFlag, "_yearlyRedFlag");
					this._yearlyRedFlag = value;
					this.OnPropertyChanged("YearlyRedFlag");
				}
			}
		}

		public string WeeklyRedFlag
		{
			get
			{
				return this._weeklyRedFlag;
			}
			set
			{
				if (this._weeklyRedFlag != value)
				{
					this.OnPropertyChanging("WeeklyRedFlag", this._weeklyRedFlag, "_weeklyRedFlag");
					this._weeklyRedFlag = value;
					this.OnPropertyChanged("WeeklyRedFlag");
				}
			}
		}

		public short? ExcludeUnrestricted
		{
			get
			{
				return this._excludeUnrestricted;
			}
			set
			{
				// This is a lifted nullable comparison: null against null is equal but null
				// against 0 is not, so clearing the value to null still raises both events.
				if (this._excludeUnrestricted != value)
				{
					this.OnPropertyChanging("ExcludeUnrestricted", this._excludeUnrestricted, "_excludeUnrestricted");
					this._excludeUnrestricted = value;
					this.OnPropertyChanged("ExcludeUnrestricted");
				}
			}
		}

        [DisplayColumn("Id", 1)]
		public string User3ID
		{
			get
			{
				return this._User3ID;
			}
			set
			{
				// The field keeps the "_User3ID" casing, and the indexer cases and the
				// OnPropertyChanging argument must spell it exactly the same way.
				if (this._User3ID != value)
				{
					this.OnPropertyChanging("User3ID", this._User3ID, "_User3ID");
					this._User3ID = value;
					this.OnPropertyChanged("User3ID");
				}
			}
		}

        [DisplayColumn("Inactive", -1)]
		public bool? UserInactive
		{
			get
			{
				return this._userInactive;
			}
			set
			{
				if (this._userInactive != value)
				{
					this.OnPropertyChanging("UserInactive", this._userInactive, "_userInactive");
					this._userInactive = value;
					this.OnPropertyChanged("UserInactive");
				}
			}
		}

		public int? DynamicFilterOption
		{
			get
			{
				return this._dynamicFilterOption;
			}
			set
			{
				if (this._dynamicFilterOption != value)
				{
					this.OnPropertyChanging("DynamicFilterOption", this._dynamicFilterOption, "_dynamicFilterOption");
					this._dynamicFilterOption = value;
					this.OnPropertyChanged("DynamicFilterOption");
				}
			}
		}

        [DisplayColumn("Site ID", -1)]
		public string UserSiteID
		{
			get
			{
				return this._userSiteID;
			}
			set
			{
				if (this._userSiteID != value)
				{
					this.OnPropertyChanging("UserSiteID", this._userSiteID, "_userSiteID");
					this._userSiteID = value;
					this.OnPropertyChanged("UserSiteID");
				}
			}
		}

        [DisplayColumn("Local ID", -1)]
		public string UserLocalID
		{
			get
			{
				return this._userLocalID;
			}
			set
			{
				if (this._userLocalID != value)
				{
					this.OnPropertyChanging("UserLocalID", this._userLocalID, "_userLocalID");
					this._userLocalID = value;
					this.OnPropertyChanged("UserLocalID");
				}
			}
		}

        [DisplayColumn("Status", -1)]
        public byte? PendingRecStatusNo
		{
			get
			{
				return this._pendingRecStatusNo;
			}
			set
			{
				if (this._pendingRecStatusNo != value)
				{
					this.OnPropertyChanging("PendingRecStatusNo", this._pendingRecStatusNo, "_pendingRecStatusNo");
					this._pendingRecStatusNo = value;
					this.OnPropertyChanged("PendingRecStatusNo");
				}
			}
		}
		#endregion

		#region Collections

		#endregion

		#region UniqueItem
		#endregion

		#region OneToOne
		#endregion

		#region PrimaryKey
		/// <summary>
		/// Returns the int boxed as object, so an object whose RecordID was never assigned reports
		/// 0.
		/// </summary>
		public override object GetPrimaryKeyValue() 
		{
			return this._recordID;
		}
	
		/// <summary>
		/// Returns the backing field's name rather than the property's, which is the same string
		/// the IObjectHelper indexer accepts for the key.
		/// </summary>
		protected override string GetPrimaryKeyMember()
		{
			return "_recordID";
		}
		#endregion

		#region IObjectHelper Members
		/// <summary>
		/// Gives name-based access to every backing field. Both accessors touch the fields
		/// directly, so changes made here skip the equality check and the notifications of the
		/// public setters.
		/// </summary>
		object IObjectHelper.this[string memberName]
		{
			get
			{
				{
					// Value-type fields come back boxed, and nullable fields with no value come
					// back as null. Any other name throws, including a property name such as
					// "RecordID".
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
						case "_User3ID":
							return _User3ID;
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
							throw new System.Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
					}
				}
			}
			set
			{
				/// Hydration uses a null value to set default reference types
				if (value == null && this.IsLoading) return;
				// Each cast is an unboxing conversion, so the boxed value must be exactly the
				// field's type: a boxed long for "_recordID" throws InvalidCastException, and a
				// null for "_recordID" or "_jobID" while not loading throws
				// NullReferenceException. When not loading, a null for a string or nullable field
				// clears it. When loading, the early return above leaves the field holding
				// whatever it had.
				switch (memberName)
				{
					case "_recordID":
						this._recordID = (int)value;
						break;
					case "_jobID":
						this._jobID = (int)value;
						break;
					case "_name":
						this._name = (string)value;
						break;
					case "_comments":
						this._comments = (string)value;
						break;
					case "_monthlyRedFlag":
						this._monthlyRedFlag = (string)value;
						break;
					case "_yearlyRedFlag":
						this._yearlyRedFlag = (string)value;
						break;
					case "_weeklyRedFlag":
						this._weeklyRedFlag = (string)value;
						break;
					case "_excludeUnrestricted":
						this._excludeUnrestricted = (short?)value;
						break;
					case "_User3ID":
						this._User3ID = (string)value;
						break;
					case "_userInactive":
						this._userInactive = (bool?)value;
						break;
					case "_dynamicFilterOption":
						this._dynamicFilterOption = (int?)value;
						break;
					case "_userSiteID":
						this._userSiteID = (string)value;
						break;
					case "_userLocalID":
						this._userLocalID = (string)value;
						break;
					case "_pendingRecStatusNo":
						this._pendingRecStatusNo = (byte?)value;
						break;
					default:
						// An unknown name throws instead of being ignored, so any field added to
						// the class needs a case both here and in the getter.
						throw new System.Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
				}
			}
		}
		#endregion

		#region References

		#region Referencing
		#endregion

		#region CheckReferenced
		#endregion

		#endregion

		#region ReferentialIntegrity
		/// <summary>
		/// Satisfies the base class hook by delegating to the static class-level method below.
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
