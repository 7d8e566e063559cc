using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Security;
using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A row of user table 1 (a cost center or other user-defined code that transactions carry in
    /// their USER1 column), with its red-flag limits and site.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowAdd, "User1:Add")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowDelete, "User1:Delete")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowEdit, "User1:Edit")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowRead, "User1:View")]
    [System.ComponentModel.DataObject(true)]
    public partial class User1 : PersistBase<User1>,
        ValviVik.PrireZa.Data.Util.IUserTableData,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// The transactions that name this row in their USER1 column.
        /// </summary>
        [Browsable(false)]
        public System.Collections.IList TransactionList
        {
            get { return TRANS.GetReadOnlyList("USER1={0}", string.Empty, _id); }
        }

        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("ID", 0)]
        public String Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(User1Schema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(User1Schema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region Name

        /// <summary>
        /// Gets or sets the value for <see cref="Name"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.Name"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Name", 1)]
        public String Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    OnPropertyChanging(User1Schema.FIELDNAME_PROP, _name, "_name");
                    _name = value;
                    PropertyHasChanged(User1Schema.FIELDNAME_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.Comments"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Comments", 2)]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(User1Schema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(User1Schema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region MonthlyRedFlag

        /// <summary>
        /// Gets or sets the value for <see cref="MonthlyRedFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.MonthlyRedFlag"/>.
        /// </summary>
        [DataMember]
        public Decimal? MonthlyRedFlag
        {
            get { return _monthlyRedFlag; }
            set
            {
                if (_monthlyRedFlag != value)
                {
                    OnPropertyChanging(User1Schema.FIELDMONTHLYREDFLAG_PROP, _monthlyRedFlag, "_monthlyRedFlag");
                    _monthlyRedFlag = value;
                    PropertyHasChanged(User1Schema.FIELDMONTHLYREDFLAG_PROP);
                }
            }
        }

        #endregion

        #region WeeklyRedFlag

        /// <summary>
        /// Gets or sets the value for <see cref="WeeklyRedFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.WeeklyRedFlag"/>.
        /// </summary>
        [DataMember]
        public Decimal? WeeklyRedFlag
        {
            get { return _weeklyRedFlag; }
            set
            {
                if (_weeklyRedFlag != value)
                {
                    OnPropertyChanging(User1Schema.FIELDWEEKLYREDFLAG_PROP, _weeklyRedFlag, "_weeklyRedFlag");
                    _weeklyRedFlag = value;
                    PropertyHasChanged(User1Schema.FIELDWEEKLYREDFLAG_PROP);
                }
            }
        }

        #endregion

        #region YearlyRedFlag

        /// <summary>
        /// Gets or sets the value for <see cref="YearlyRedFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.YearlyRedFlag"/>.
        /// </summary>
        [DataMember]
        public Decimal? YearlyRedFlag
        {
            get { return _yearlyRedFlag; }
            set
            {
                if (_yearlyRedFlag != value)
                {
                    OnPropertyChanging(User1Schema.FIELDYEARLYREDFLAG_PROP, _yearlyRedFlag, "_yearlyRedFlag");
                    _yearlyRedFlag = value;
                    PropertyHasChanged(User1Schema.FIELDYEARLYREDFLAG_PROP);
                }
            }
        }

        #endregion

        #region WeekToDate

        /// <summary>
        /// Gets or sets the value for <see cref="WeekToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.WeekToDate"/>.
        /// </summary>
        [DataMember]
        public Decimal? WeekToDate
        {
            get { return _weekToDate; }
            set
            {
                if (_weekToDate != value)
                {
                    OnPropertyChanging(User1Schema.FIELDWEEKTODATE_PROP, _weekToDate, "_weekToDate");
                    _weekToDate = value;
                    PropertyHasChanged(User1Schema.FIELDWEEKTODATE_PROP);
                }
            }
        }

        #endregion

        #region MonthToDate

        /// <summary>
        /// Gets or sets the value for <see cref="MonthToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.MonthToDate"/>.
        /// </summary>
        [DataMember]
        public Decimal? MonthToDate
        {
            get { return _monthToDate; }
            set
            {
                if (_monthToDate != value)
                {
                    OnPropertyChanging(User1Schema.FIELDMONTHTODATE_PROP, _monthToDate, "_monthToDate");
                    _monthToDate = value;
                    PropertyHasChanged(User1Schema.FIELDMONTHTODATE_PROP);
                }
            }
        }

        #endregion

        #region YearToDate

        /// <summary>
        /// Gets or sets the value for <see cref="YearToDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.YearToDate"/>.
        /// </summary>
        [DataMember]
        public Decimal? YearToDate
        {
            get { return _yearToDate; }
            set
            {
                if (_yearToDate != value)
                {
                    OnPropertyChanging(User1Schema.FIELDYEARTODATE_PROP, _yearToDate, "_yearToDate");
                    _yearToDate = value;
                    PropertyHasChanged(User1Schema.FIELDYEARTODATE_PROP);
                }
            }
        }

        #endregion

        #region UserInactive

        /// <summary>
        /// Gets or sets the value for <see cref="UserInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.UserInactive"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Inactive", 3)]
        public Boolean? UserInactive
        {
            get { return _userInactive; }
            set
            {
                if (_userInactive != value)
                {
                    OnPropertyChanging(User1Schema.FIELDUSERINACTIVE_PROP, _userInactive, "_userInactive");
                    _userInactive = value;
                    PropertyHasChanged(User1Schema.FIELDUSERINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region UserSiteID

        /// <summary>
        /// Gets or sets the value for <see cref="UserSiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.UserSiteID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site", 4)]
        public String UserSiteID
        {
            get { return _userSiteID; }
            set
            {
                if (_userSiteID != value)
                {
                    OnPropertyChanging(User1Schema.FIELDUSERSITEID_PROP, _userSiteID, "_userSiteID");
                    _userSiteID = value;
                    PropertyHasChanged(User1Schema.FIELDUSERSITEID_PROP);
                }
            }
        }

        #endregion

        #region UserLocalID

        /// <summary>
        /// Gets or sets the value for <see cref="UserLocalID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.User1Schema.UserLocalID"/>.
        /// </summary>
        [DataMember]
        public String UserLocalID
        {
            get { return _userLocalID; }
            set
            {
                if (_userLocalID != value)
                {
                    OnPropertyChanging(User1Schema.FIELDUSERLOCALID_PROP, _userLocalID, "_userLocalID");
                    _userLocalID = value;
                    PropertyHasChanged(User1Schema.FIELDUSERLOCALID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _id;//: StringField;
        private String _name;//: StringField;
        private String _comments;//: StringField;
        private Decimal? _monthlyRedFlag;//: DecimalField;
        private Decimal? _weeklyRedFlag;//: DecimalField;
        private Decimal? _yearlyRedFlag;//: DecimalField;
        private Decimal? _weekToDate;//: DecimalField;
        private Decimal? _monthToDate;//: DecimalField;
        private Decimal? _yearToDate;//: DecimalField;
        private Boolean? _userInactive;//: FlagField;
        private String _userSiteID;//: StringField;
        private String _userLocalID;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_id";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
                    case "_name":
                        return _name;
                    case "_comments":
                        return _comments;
                    case "_monthlyRedFlag":
                        return _monthlyRedFlag;
                    case "_weeklyRedFlag":
                        return _weeklyRedFlag;
                    case "_yearlyRedFlag":
                        return _yearlyRedFlag;
                    case "_weekToDate":
                        return _weekToDate;
                    case "_monthToDate":
                        return _monthToDate;
                    case "_yearToDate":
                        return _yearToDate;
                    case "_userInactive":
                        return _userInactive;
                    case "_userSiteID":
                        return _userSiteID;
                    case "_userLocalID":
                        return _userLocalID;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_id":
                        _id = (String)value;
                        break;
                    case "_name":
                        _name = (String)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_monthlyRedFlag":
                        _monthlyRedFlag = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_weeklyRedFlag":
                        _weeklyRedFlag = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_yearlyRedFlag":
                        _yearlyRedFlag = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_weekToDate":
                        _weekToDate = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_monthToDate":
                        _monthToDate = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_yearToDate":
                        _yearToDate = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_userInactive":
                        _userInactive = (Boolean?)value;
                        break;
                    case "_userSiteID":
                        _userSiteID = (String)value;
                        break;
                    case "_userLocalID":
                        _userLocalID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public User1()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="User1"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class User1Schema
    {
        public const string FIELDID_PROP = "Id";
        public const string FIELDNAME_PROP = "Name";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDMONTHLYREDFLAG_PROP = "MonthlyRedFlag";
        public const string FIELDWEEKLYREDFLAG_PROP = "WeeklyRedFlag";
        public const string FIELDYEARLYREDFLAG_PROP = "YearlyRedFlag";
        public const string FIELDWEEKTODATE_PROP = "WeekToDate";
        public const string FIELDMONTHTODATE_PROP = "MonthToDate";
        public const string FIELDYEARTODATE_PROP = "YearToDate";
        public const string FIELDUSERINACTIVE_PROP = "UserInactive";
        public const string FIELDUSERSITEID_PROP = "UserSiteID";
        public const string FIELDUSERLOCALID_PROP = "UserLocalID";
    }
}
