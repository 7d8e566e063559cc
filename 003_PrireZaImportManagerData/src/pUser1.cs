/*
 * Holds one record of fourteen fields as a persistable object derived from PersistBase<pUser1>,
 * keyed by its record ID. Typed public properties wrap the fields. Each setter acts only when the
 * new value differs, and it brackets the assignment with OnPropertyChanging (which gets the old
 * value and the backing-field name) and OnPropertyChanged. A string-keyed IObjectHelper indexer
 * reads and writes the same fields by field name without raising those notifications. Its setter
 * ignores null while IsLoading is true. GetPrimaryKeyMember names "_recordID", a name the indexer
 * accepts, and GetPrimaryKeyValue returns that field's value.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Data.SqlTypes;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;

using WelsaZa;
using PrireZa.ImportManager.Data;
using PrireZa.ImportManager.Data.Interfaces;

using Csla.WORMapper.Util;
using ValviVik.PrireZa.Util;

namespace PrireZa.ImportManager.Data
{
    #region pUser1


    /// <summary>
    /// Serializable lets the runtime serialize the private fields directly.
    /// DataObjectAttribute(true) exposes the class to designer data-source tooling. The four
    /// PermissionAttribute entries attach one permission string to each of the add, delete, edit
    /// and view operations.
    /// </summary>
    [Serializable()]
    [DataObjectAttribute(true)]
    [PermissionAttribute(PermissionType.Add, "User1:Add")]
    [PermissionAttribute(PermissionType.Delete, "User1:Delete")]
    [PermissionAttribute(PermissionType.Edit, "User1:Edit")]
    [PermissionAttribute(PermissionType.View, "User1:View")]
    public class pUser1 : PersistBase<pUser1>, IObjectHelper, IRecordID, IJobID
    {
        #region Constructor

        /// <summary>
        /// Leaves every field at its default: the two int fields start at 0, and the strings and
        /// nullable fields start at null.
        /// </summary>
        public pUser1() { }

        #endregion
        #region Private Variables

        /// <summary>
        /// Holds the primary key. It is the only field returned by GetPrimaryKeyValue, and its name
        /// is the string returned by GetPrimaryKeyMember.
        /// </summary>
        private int _recordID;
        private int _jobID;
        private String _name;
        private String _comments;
        private String _monthlyRedFlag;
        private String _yearlyRedFlag;
        private String _weeklyRedFlag;
        private Nullable<short> _excludeUnrestricted;
        private String _User1ID;
        private Nullable<Boolean> _userInactive;
        private Nullable<Int32> _dynamicFilterOption;
        private String _userSiteID;
        private String _userLocalID;
        private Nullable<Byte> _pendingRecStatusNo;
        #endregion

        #region Public Properties

            #region RecordID

        /// <summary>
        /// DataObjectField(true, true) flags this property as both primary key and identity for
        /// component-model consumers.
        /// </summary>
        [DataObjectField(true, true)]
        public int RecordID
        {        
            get { return _recordID; }
            // The same setter pattern is used by every property here. If the value is equal,
            // nothing is raised. Otherwise OnPropertyChanging receives the property name, the old
            // value and the backing-field name before the field changes, and OnPropertyChanged
            // follows the assignment. For example, setting 7 while the field holds 7 has no
            // effect, while setting 8 raises both calls.
            set
            {
                if (_recordID != value)
                {
                    OnPropertyChanging("RecordID", _recordID, "_recordID");
                    _recordID = value;
                    this.OnPropertyChanged("RecordID");
                }
            }
        }
            #endregion
            #region JobID

        [DisplayColumn("JobID", -1)]
        public int JobID
        {        
            get { return _jobID; }
            set
            {
                if (_jobID != value)
                {
                    OnPropertyChanging("JobID", _jobID, "_jobID");
                    _jobID = value;
                    this.OnPropertyChanged("JobID");
                }
            }
        }
            #endregion
            #region Name

        [DisplayColumn("Name", 1)]
        public String Name 
        {
            get { return _name; }
            set 
            {
                // String != compares content, not references. A new string with the same
                // characters raises nothing, but null and "" count as different and do raise.
                if (_name != value)
                {
                    OnPropertyChanging("Name", _name, "_name");
                    _name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }
            #endregion
            #region Comments

        [DisplayColumn("Comment", 2)]
        public String Comments 
        {
            get { return _comments; }
            set 
            {
                if (_comments != value)
                {
                    OnPropertyChanging("Comments", _comments, "_comments");
                    _comments = value;
                    this.OnPropertyChanged("Comments");
                }
            }
        }
            #endregion
            #region MonthlyRedFlag

        public String MonthlyRedFlag 
        {
            get { return _monthlyRedFlag; }
            set 
            {
                if (_monthlyRedFlag != value)
                {
                    OnPropertyChanging("MonthlyRedFlag", _monthlyRedFlag, "_monthlyRedFlag");
                    _monthlyRedFlag = value;
                    this.OnPropertyChanged("MonthlyRedFlag");
                }
            }
        }
            #endregion
            #region YearlyRedFlag

        public String YearlyRedFlag 
        {
            get { return _yearlyRedFlag; }
            set 
            {
                if (_yearlyRedFlag != value)
                {
                    OnPropertyChanging("YearlyRedFlag", _yearlyRedFlag, "_yearlyRedFlag");
                    _yearlyRedFlag = value;
                    this.OnPropertyChanged("YearlyRedFlag");
                }
            }
        }
            #endregion
            #region WeeklyRedFlag

        public String WeeklyRedFlag 
        {
            get { return _weeklyRedFlag; }
            set 
            {
                if (_weeklyRedFlag != value)
                {
                    OnPropertyChanging("WeeklyRedFlag", _weeklyRedFlag, "_weeklyRedFlag");
                    _weeklyRedFlag = value;
                    this.OnPropertyChanged("WeeklyRedFlag");
                }
            }
        }
            #endregion
            #region ExcludeUnrestricted

        public Nullable<short> ExcludeUnrestricted 
        {
            get { return _excludeUnrestricted; }
            set 
            {
                // Both sides are widened to Nullable<int>, and null stays null, before they are
                // compared. So null to null or 3 to 3 is no change, while null to 0 counts as a
                // change because a null side never equals a value.
                if ((_excludeUnrestricted == null ? null : new Nullable<int>(_excludeUnrestricted.GetValueOrDefault())) != (value == null ? null : new Nullable<int>(value.GetValueOrDefault())))
                {
                    OnPropertyChanging("ExcludeUnrestricted", _excludeUnrestricted, "_excludeUnrestricted");
                    _excludeUnrestricted = value;
                    this.OnPropertyChanged("ExcludeUnrestricted");
                }
            }
        }
            #endregion
            #region User1ID

        [DisplayColumn("Id", 1)]
        public String User1ID 
        {
            get { return _User1ID; }
            set 
            {
                if (_User1ID != value)
                {
                    OnPropertyChanging("User1ID", _User1ID, "_User1ID");
                    _User1ID = value;
                    this.OnPropertyChanged("User1ID");
                }
            }
        }
            #endregion
            #region UserInactive

        [DisplayColumn("Inactive", -1)]
        public Nullable<Boolean> UserInactive 
        {
            get { return _userInactive; }
            set 
            {
                // Lifted nullable comparison: null and false are unequal, so moving between them
                // raises the change calls.
                if (_userInactive != value)
                {
                    OnPropertyChanging("UserInactive", _userInactive, "_userInactive");
                    _userInactive = value;
                    this.OnPropertyChanged("UserInactive");
                }
            }
        }
            #endregion
            #region DynamicFilterOption

        public Nullable<Int32> DynamicFilterOption 
        {
            get { return _dynamicFilterOption; }
            set 
            {
                if (_dynamicFilterOption != value)
                {
                    OnPropertyChanging("DynamicFilterOption", _dynamicFilterOption, "_dynamicFilterOption");
                    _dynamicFilterOption = value;
                    this.OnPropertyChanged("DynamicFilterOption");
                }
            }
        }
            #endregion
            #region UserSiteID

        [DisplayColumn("Site ID", -1)]
        public String UserSiteID 
        {
            get { return _userSiteID; }
            set 
            {
                if (_userSiteID != value)
                {
                    OnPropertyChanging("UserSiteID", _userSiteID, "_userSiteID");
                    _userSiteID = value;
                    this.OnPropertyChanged("UserSiteID");
                }
            }
        }
            #endregion
            #region UserLocalID

        [DisplayColumn("Local ID", -1)]
        public String UserLocalID 
        {
            get { return _userLocalID; }
            set 
            {
                if (_userLocalID != value)
                {
                    OnPropertyChanging("UserLocalID", _userLocalID, "_userLocalID");
                    _userLocalID = value;
                    this.OnPropertyChanged("UserLocalID");
                }
            }
        }
            #endregion
            #region PendingRecStatusNo

        [DisplayColumn("Status", -1)]
        public Nullable<Byte> PendingRecStatusNo 
        {
            get { return _pendingRecStatusNo; }
            set 
            {
                // Same widened comparison as ExcludeUnrestricted. Setting 255 over 255 does
                // nothing, and setting null over 0 raises both calls.
                if ((_pendingRecStatusNo == null ? null : new Nullable<int>(_pendingRecStatusNo.GetValueOrDefault())) != (value == null ? null : new Nullable<int>(value.GetValueOrDefault())))
                {
                    OnPropertyChanging("PendingRecStatusNo", _pendingRecStatusNo, "_pendingRecStatusNo");
                    _pendingRecStatusNo = value;
                    this.OnPropertyChanged("PendingRecStatusNo");
                }
            }
        }
            #endregion
        #endregion

        #region PrimaryKey Methods

        /// <summary>
        /// Returns the key boxed as an int. A newly constructed object yields 0 until RecordID or
        /// the indexer sets it.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _recordID;
        }

        /// <summary>
        /// The returned name must match a case label in the indexer below. If the field is renamed
        /// without updating both places, lookups through the indexer with this name throw.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_recordID";
        }
        #endregion

        #region IObjectHelper implementation
        /// <summary>
        /// Maps backing-field names, with their underscore and exact casing, to the fields
        /// themselves. An unknown name in the getter throws a plain Exception that carries the
        /// name; for example, "RecordID" fails because only "_recordID" is listed.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_recordID": return _recordID;
                    case "_jobID": return _jobID;
                    case "_name": return _name;
                    case "_comments": return _comments;
                    case "_monthlyRedFlag": return _monthlyRedFlag;
                    case "_yearlyRedFlag": return _yearlyRedFlag;
                    case "_weeklyRedFlag": return _weeklyRedFlag;
                    case "_excludeUnrestricted": return _excludeUnrestricted;
                    case "_User1ID": return _User1ID;
                    case "_userInactive": return _userInactive;
                    case "_dynamicFilterOption": return _dynamicFilterOption;
                    case "_userSiteID": return _userSiteID;
                    case "_userLocalID": return _userLocalID;
                    case "_pendingRecStatusNo": return _pendingRecStatusNo;

                    default:
                        throw new Exception(string.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
                }
            }
            // Writes go straight to the fields, so they bypass the change calls made by the public
            // setters. A null is dropped while IsLoading is true, and the field keeps its current
            // value. Otherwise each cast unboxes to the exact type: a boxed int passed for
            // _excludeUnrestricted throws InvalidCastException, while a boxed short works. Null
            // outside loading works for strings and nullables, but it throws
            // NullReferenceException for _recordID and _jobID.
            set
            {
                //Loading FIX
                if (value == null && this.IsLoading) return;
                 switch (memberName)
                {
                    case "_recordID": _recordID = (int)value; break;
                    case "_jobID": _jobID = (int)value; break;
                    case "_name": _name = (String)value; break;
                    case "_comments": _comments = (String)value; break;
                    case "_monthlyRedFlag": _monthlyRedFlag = (String)value; break;
                    case "_yearlyRedFlag": _yearlyRedFlag = (String)value; break;
                    case "_weeklyRedFlag": _weeklyRedFlag = (String)value; break;
                    case "_excludeUnrestricted": _excludeUnrestricted = (Nullable<short>)value; break;
                    case "_User1ID": _User1ID = (String)value; break;
                    case "_userInactive": _userInactive = (Nullable<Boolean>)value; break;
                    case "_dynamicFilterOption": _dynamicFilterOption = (Nullable<Int32>)value; break;
                    case "_userSiteID": _userSiteID = (String)value; break;
                    case "_userLocalID": _userLocalID = (String)value; break;
        case "_pendingRecStatusNo": _pendingRecStatusNo = (Nullable<Byte>)value; break;
        default:
                        throw new Exception(string.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
                }
            }
        }

        #endregion

        #region ReferentialIntegrityRule Methods
        /// <summary>
        /// Delegates to a static method whose body is empty, so this class registers no referential
        /// integrity rules.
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

    #endregion
        
}
