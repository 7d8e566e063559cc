/*
 * Serves as a generic persistable user-table row built on PersistBase, closed over a derived type
 * T that names itself, so each concrete subclass shares these fields and this mapping logic.
 * Thirteen typed fields sit behind change-notifying properties and are exposed by field name
 * through the IObjectHelper indexer, keyed by the int RecordID. A separate set of plain
 * auto-properties, some public and some explicit string members of IUserTableData, holds values
 * that never reach those fields or the indexer. DataPortal_Create sets UserInactive to false, and
 * GetTableNumber parses the last character of the subclass name.
 */
using System;
using Csla.Server;
using PrireZa.ImportManager.Data.Util;
using WelsaZa;
using System.Xml.Serialization;
using System.Linq.Expressions;
using PrireZa.ImportManager.Data.Interfaces;
using Csla.WORMapper;
// The custom-field marker is the data layer's.
using ISupportCustomFields = ValviVik.PrireZa.Data.Util.ISupportCustomFields;

namespace PrireZa.ImportManager.Data
{
    /// <summary>
    /// The constraint T : UserTable&lt;T&gt; makes PersistBase&lt;T&gt; and GetTableNumber work
    /// with the concrete subclass type, so a subclass is declared as class X : UserTable&lt;X&gt;.
    /// </summary>
    [Serializable]
    public class UserTable<T> : PersistBase<T>, ISupportCustomFields, IUserTableData, IRecordID, IJobID, IObjectHelper
                               where T : UserTable<T>
    {
        #region Attributes

        /// <summary>
        /// Field names double as string keys in the change hooks, GetPrimaryKeyMember and the
        /// IObjectHelper indexer; renaming a field means updating each of those literals.
        /// </summary>
        private int _recordID = 0;
        private int _jobID = 0;
        private string _name = null;
        private string _comments = null;
        private decimal? _monthlyRedFlag;
        private decimal? _yearlyRedFlag;
        private decimal? _weeklyRedFlag;
        private short? _excludeUnrestricted;
        private string _id = null;
        /// <summary>
        /// Nullable fields start as null. An object made with the public constructor alone keeps
        /// _userInactive null, because only DataPortal_Create changes it to false.
        /// </summary>
        private bool? _userInactive;
        private int? _dynamicFilterOption;
        private string _userSiteID = null;
        private string _userLocalID = null;

        #endregion

        #region Do not modify

        #region Factory Methods

        protected override void DataPortal_Create()
        {
            // Base creation runs first. The assignment after it goes through the UserInactive
            // setter, and since null differs from false, the change hooks fire as for any other
            // edit.
            base.DataPortal_Create();

            UserInactive = false;
        }

        #endregion // Factory Methods

        #region Data Access

        #region Key Generation

        protected override bool GenerateKey()
        {
            // Passes the current _id under its field name to CacheValue and returns true without
            // producing any new identifier, so whatever Id holds at that point is what gets
            // passed, null included.
            CacheValue("_id", _id);
            return true;
        }

        #endregion

        #region Save / Delete

        protected override void OnSave(TransactionContext transaction)
        {
            // Adds nothing to the base save; the transaction is passed through unchanged.
            base.OnSave(transaction);
        }

        #endregion

        #endregion  // Data Access
        #endregion  // Do no modify

        public static int GetTableNumber()
        {
            // typeof(T) is the closed subclass, so the name parsed is the subclass's own and not
            // UserTable's.
            string name = typeof(T).Name;
            // Only the final character is parsed: a type named UserTable3 yields 3, one named
            // UserTable12 yields 2, and a name ending in a letter makes Convert.ToInt32 throw
            // FormatException.
            int index = Convert.ToInt32(name.Substring(name.Length - 1));
            return index;
        }

        #region Computed properties

        /// <summary>
        /// The computed properties are plain auto-properties with no field in the list above, no
        /// change hooks and no indexer case, so mapping by field name can neither read nor write
        /// them.
        /// </summary>
        public string AssetNo
        {
            get;
            set;
        }

        /// <summary>
        /// Explicit IUserTableData members are reachable only through an IUserTableData reference,
        /// and they store strings apart from the typed properties of the same name. Setting this
        /// DynamicFilterOption leaves the int? DynamicFilterOption and its field untouched.
        /// </summary>
        string IUserTableData.DynamicFilterOption
        {
            get;
            set;
        }

        string IUserTableData.ExcludeUnrestricted
        {
            get;
            set;
        }

        /// <summary>
        /// This string RecordID is likewise independent of the int RecordID key, so a value set
        /// through the interface never changes what GetPrimaryKeyValue returns.
        /// </summary>
        string IUserTableData.RecordID
        {
            get;
            set;
        }

        public string LastYear
        {
            get;
            set;
        }

        string IUserTableData.MonthlyRedFlag
        {
            get;
            set;
        }

        public string MonthToDate
        {
            get;
            set;
        }

        /// <summary>
        /// As a string, this UserInactive is unrelated to the bool? field that DataPortal_Create
        /// sets to false.
        /// </summary>
        string IUserTableData.UserInactive
        {
            get;
            set;
        }

        string IUserTableData.WeeklyRedFlag
        {
            get;
            set;
        }

        public string WeekToDate
        {
            get;
            set;
        }

        string IUserTableData.YearlyRedFlag
        {
            get;
            set;
        }

        public string YearToDate
        {
            get;
            set;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the RecordID value.
        /// </summary>
        /// <value>The RecordID value.</value>
        public int RecordID
        {
            get
            {
                return _recordID;
            }
            set
            {
                // Assigning the same value skips both hooks. Otherwise OnPropertyChanging gets the
                // old value and the field name first, and OnPropertyChanged runs after the field
                // is updated. Each setter below follows this order.
                if (_recordID != value)
                {
                    OnPropertyChanging("RecordID", _recordID, "_recordID");
                    _recordID = value;
                    OnPropertyChanged("RecordID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobID value.
        /// </summary>
        /// <value>The JobID value.</value>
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
                    OnPropertyChanging("JobID", _jobID, "_jobID");
                    _jobID = value;
                    OnPropertyChanged("JobID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Name value.
        /// </summary>
        /// <value>The Name value.</value>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    OnPropertyChanging("Name", _name, "_name");
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Comments value.
        /// </summary>
        /// <value>The Comments value.</value>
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
                    OnPropertyChanging("Comments", _comments, "_comments");
                    _comments = value;
                    OnPropertyChanged("Comments");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MonthlyRedFlag value.
        /// </summary>
        /// <value>The MonthlyRedFlag value.</value>
        public decimal? MonthlyRedFlag
        {
            get
            {
                return _monthlyRedFlag;
            }
            set
            {
                // For nullable types the comparison is lifted: null to null counts as unchanged,
                // while null to 0 counts as a change and calls the hooks.
                if (_monthlyRedFlag != value)
                {
                    OnPropertyChanging("MonthlyRedFlag", _monthlyRedFlag, "_monthlyRedFlag");
                    _monthlyRedFlag = value;
                    OnPropertyChanged("MonthlyRedFlag");
                }
            }
        }

        /// <summary>
        /// Gets or sets the YearlyRedFlag value.
        /// </summary>
        /// <value>The YearlyRedFlag value.</value>
        public decimal? YearlyRedFlag
        {
            get
            {
                return _yearlyRedFlag;
            }
            set
            {
                if (_yearlyRedFlag != value)
                {
                    OnPropertyChanging("YearlyRedFlag", _yearlyRedFlag, "_yearlyRedFlag");
                    _yearlyRedFlag = value;
                    OnPropertyChanged("YearlyRedFlag");
                }
            }
        }

        /// <summary>
        /// Gets or sets the WeeklyRedFlag value.
        /// </summary>
        /// <value>The WeeklyRedFlag value.</value>
        public decimal? WeeklyRedFlag
        {
            get
            {
                return _weeklyRedFlag;
            }
            set
            {
                if (_weeklyRedFlag != value)
                {
                    OnPropertyChanging("WeeklyRedFlag", _weeklyRedFlag, "_weeklyRedFlag");
                    _weeklyRedFlag = value;
                    OnPropertyChanged("WeeklyRedFlag");
                }
            }
        }

        /// <summary>
        /// Gets or sets the ExcludeUnrestricted value.
        /// </summary>
        /// <value>The ExcludeUnrestricted value.</value>
        public short? ExcludeUnrestricted
        {
            get
            {
                return _excludeUnrestricted;
            }
            set
            {
                if (_excludeUnrestricted != value)
                {
                    OnPropertyChanging("ExcludeUnrestricted", _excludeUnrestricted, "_excludeUnrestricted");
                    _excludeUnrestricted = value;
                    OnPropertyChanged("ExcludeUnrestricted");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Id value.
        /// </summary>
        /// <value>The Id value.</value>
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging("Id", _id, "_id");
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets the UserInactive value.
        /// </summary>
        /// <value>The UserInactive value.</value>
        public bool? UserInactive
        {
            get
            {
                return _userInactive;
            }
            set
            {
                if (_userInactive != value)
                {
                    OnPropertyChanging("UserInactive", _userInactive, "_userInactive");
                    _userInactive = value;
                    OnPropertyChanged("UserInactive");
                }
            }
        }

        /// <summary>
        /// Gets or sets the DynamicFilterOption value.
        /// </summary>
        /// <value>The DynamicFilterOption value.</value>
        public int? DynamicFilterOption
        {
            get
            {
                return _dynamicFilterOption;
            }
            set
            {
                if (_dynamicFilterOption != value)
                {
                    OnPropertyChanging("DynamicFilterOption", _dynamicFilterOption, "_dynamicFilterOption");
                    _dynamicFilterOption = value;
                    OnPropertyChanged("DynamicFilterOption");
                }
            }
        }

        /// <summary>
        /// Gets or sets the UserSiteID value.
        /// </summary>
        /// <value>The UserSiteID value.</value>
        public string UserSiteID
        {
            get
            {
                return _userSiteID;
            }
            set
            {
                if (_userSiteID != value)
                {
                    OnPropertyChanging("UserSiteID", _userSiteID, "_userSiteID");
                    _userSiteID = value;
                    OnPropertyChanged("UserSiteID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the UserLocalID value.
        /// </summary>
        /// <value>The UserLocalID value.</value>
        public string UserLocalID
        {
            get
            {
                return _userLocalID;
            }
            set
            {
                if (_userLocalID != value)
                {
                    OnPropertyChanging("UserLocalID", _userLocalID, "_userLocalID");
                    _userLocalID = value;
                    OnPropertyChanged("UserLocalID");
                }
            }
        }

        #endregion

        #region Do not modify

        #region Constructor

        /// <summary>
        /// Unlike UploadTemplate's protected constructor, this one is public, and it sets nothing,
        /// so every field keeps its declared default until something assigns it.
        /// </summary>
        public UserTable() { }

        #endregion

        #region Methods

        public override object GetPrimaryKeyValue()
        {
            // The key is boxed from the int field, so it reads 0 until a record ID is assigned or
            // mapped in.
            return _recordID;
        }

        protected override string GetPrimaryKeyMember()
        {
            // Must agree with GetPrimaryKeyValue and with the "_recordID" case in the indexer.
            return "_recordID";
        }

        #endregion // Methods

        #region IObjectHelper members

        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Lookup uses the exact, case-sensitive field name. Property names such as
                // "RecordID" and the computed properties have no case, so they reach the default
                // and throw.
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
                    case "_id":
                        return _id;
                    case "_userInactive":
                        return _userInactive;
                    case "_dynamicFilterOption":
                        return _dynamicFilterOption;
                    case "_userSiteID":
                        return _userSiteID;
                    case "_userLocalID":
                        return _userLocalID;
                    default:
                        throw new Exception(String.Format("Mapping: IObjectHelper Get is missing member case {0}", memberName));
                }
            }
            set
            {
                // During loading a null is ignored and the field keeps its current value, so a
                // loaded null cannot clear a nullable field that already holds something. Outside
                // loading, a null clears strings and nullables but throws on unboxing for
                // _recordID and _jobID.
                if (value == null && IsLoading) return;
                switch (memberName)
                {
                    case "_recordID":
                        // Unboxing needs the exact boxed type: a long or short carrying the same
                        // number throws InvalidCastException.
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
                        // A boxed decimal unboxes into decimal? directly; a boxed double does not
                        // and throws InvalidCastException.
                        _monthlyRedFlag = (decimal?)value;
                        break;
                    case "_yearlyRedFlag":
                        _yearlyRedFlag = (decimal?)value;
                        break;
                    case "_weeklyRedFlag":
                        _weeklyRedFlag = (decimal?)value;
                        break;
                    case "_excludeUnrestricted":
                        _excludeUnrestricted = (short?)value;
                        break;
                    case "_id":
                        _id = (string)value;
                        break;
                    case "_userInactive":
                        // Only a boxed bool is accepted; a boxed integer such as 0 or 1 throws
                        // InvalidCastException rather than converting.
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
                    default:
                        // Any name not listed, including the property-style names, ends here with
                        // a plain Exception naming the missing member.
                        throw new Exception(String.Format("Mapping: IObjectHelper Set is missing member case {0}", memberName));
                }
            }
        }
        #endregion
        #endregion
    }
}
