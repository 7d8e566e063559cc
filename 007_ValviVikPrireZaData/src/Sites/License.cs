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
    /// A licence seat in use: its type, the machine and site holding it, and when it was checked in,
    /// refreshed and expires. The licence manager decides; this row only stores its answer.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class License : PersistBase<License>,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(LicenseSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region LicenseType

        /// <summary>
        /// Gets or sets the value for <see cref="LicenseType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.LicenseType"/>.
        /// </summary>
        [DataMember]
        public Int16? LicenseType
        {
            get { return _licenseType; }
            set
            {
                if (_licenseType != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDLICENSETYPE_PROP, _licenseType, "_licenseType");
                    _licenseType = value;
                    PropertyHasChanged(LicenseSchema.FIELDLICENSETYPE_PROP);
                }
            }
        }

        #endregion

        #region MachineID

        /// <summary>
        /// Gets or sets the value for <see cref="MachineID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.MachineID"/>.
        /// </summary>
        [DataMember]
        public String MachineID
        {
            get { return _machineID; }
            set
            {
                if (_machineID != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDMACHINEID_PROP, _machineID, "_machineID");
                    _machineID = value;
                    PropertyHasChanged(LicenseSchema.FIELDMACHINEID_PROP);
                }
            }
        }

        #endregion

        #region LicenseSiteID

        /// <summary>
        /// Gets or sets the value for <see cref="LicenseSiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.LicenseSiteID"/>.
        /// </summary>
        [DataMember]
        public String LicenseSiteID
        {
            get { return _licenseSiteID; }
            set
            {
                if (_licenseSiteID != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDLICENSESITEID_PROP, _licenseSiteID, "_licenseSiteID");
                    _licenseSiteID = value;
                    PropertyHasChanged(LicenseSchema.FIELDLICENSESITEID_PROP);
                }
            }
        }

        #endregion

        #region Expiration

        /// <summary>
        /// Gets or sets the value for <see cref="Expiration"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.Expiration"/>.
        /// </summary>
        [DataMember]
        public DateTime? Expiration
        {
            get { return _expiration; }
            set
            {
                if (_expiration != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDEXPIRATION_PROP, _expiration, "_expiration");
                    _expiration = value;
                    PropertyHasChanged(LicenseSchema.FIELDEXPIRATION_PROP);
                }
            }
        }

        #endregion

        #region CheckInTime

        /// <summary>
        /// Gets or sets the value for <see cref="CheckInTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.CheckInTime"/>.
        /// </summary>
        [DataMember]
        public DateTime? CheckInTime
        {
            get { return _checkInTime; }
            set
            {
                if (_checkInTime != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDCHECKINTIME_PROP, _checkInTime, "_checkInTime");
                    _checkInTime = value;
                    PropertyHasChanged(LicenseSchema.FIELDCHECKINTIME_PROP);
                }
            }
        }

        #endregion

        #region RefreshTime

        /// <summary>
        /// Gets or sets the value for <see cref="RefreshTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.RefreshTime"/>.
        /// </summary>
        [DataMember]
        public DateTime? RefreshTime
        {
            get { return _refreshTime; }
            set
            {
                if (_refreshTime != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDREFRESHTIME_PROP, _refreshTime, "_refreshTime");
                    _refreshTime = value;
                    PropertyHasChanged(LicenseSchema.FIELDREFRESHTIME_PROP);
                }
            }
        }

        #endregion

        #region RemainingTime

        /// <summary>
        /// Gets or sets the value for <see cref="RemainingTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.RemainingTime"/>.
        /// </summary>
        [DataMember]
        public Int32? RemainingTime
        {
            get { return _remainingTime; }
            set
            {
                if (_remainingTime != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDREMAININGTIME_PROP, _remainingTime, "_remainingTime");
                    _remainingTime = value;
                    PropertyHasChanged(LicenseSchema.FIELDREMAININGTIME_PROP);
                }
            }
        }

        #endregion

        #region LicenseFlag

        /// <summary>
        /// Gets or sets the value for <see cref="LicenseFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.LicenseFlag"/>.
        /// </summary>
        [DataMember]
        public Int32? LicenseFlag
        {
            get { return _licenseFlag; }
            set
            {
                if (_licenseFlag != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDLICENSEFLAG_PROP, _licenseFlag, "_licenseFlag");
                    _licenseFlag = value;
                    PropertyHasChanged(LicenseSchema.FIELDLICENSEFLAG_PROP);
                }
            }
        }

        #endregion

        #region KeyGuard

        /// <summary>
        /// Gets or sets the value for <see cref="KeyGuard"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LicenseSchema.KeyGuard"/>.
        /// </summary>
        [DataMember]
        public Int32? KeyGuard
        {
            get { return _keyGuard; }
            set
            {
                if (_keyGuard != value)
                {
                    OnPropertyChanging(LicenseSchema.FIELDKEYGUARD_PROP, _keyGuard, "_keyGuard");
                    _keyGuard = value;
                    PropertyHasChanged(LicenseSchema.FIELDKEYGUARD_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private Int16? _licenseType;//: ShortField;
        private String _machineID;//: StringField;
        private String _licenseSiteID;//: StringField;
        private DateTime? _expiration;//: AnsiDateTimeField;
        private DateTime? _checkInTime;//: AnsiDateTimeField;
        private DateTime? _refreshTime;//: AnsiDateTimeField;
        private Int32? _remainingTime;//: IntegerField;
        private Int32? _licenseFlag;//: IntegerField;
        private Int32? _keyGuard;//: IntegerField;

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
                    case "_licenseType":
                        return _licenseType;
                    case "_machineID":
                        return _machineID;
                    case "_licenseSiteID":
                        return _licenseSiteID;
                    case "_expiration":
                        return _expiration;
                    case "_checkInTime":
                        return _checkInTime;
                    case "_refreshTime":
                        return _refreshTime;
                    case "_remainingTime":
                        return _remainingTime;
                    case "_licenseFlag":
                        return _licenseFlag;
                    case "_keyGuard":
                        return _keyGuard;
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
                        _id = Convert.ToInt32(value);
                        break;
                    case "_licenseType":
                        _licenseType = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_machineID":
                        _machineID = (String)value;
                        break;
                    case "_licenseSiteID":
                        _licenseSiteID = (String)value;
                        break;
                    case "_expiration":
                        _expiration = (DateTime?)value;
                        break;
                    case "_checkInTime":
                        _checkInTime = (DateTime?)value;
                        break;
                    case "_refreshTime":
                        _refreshTime = (DateTime?)value;
                        break;
                    case "_remainingTime":
                        _remainingTime = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_licenseFlag":
                        _licenseFlag = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_keyGuard":
                        _keyGuard = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public License()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="License"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class LicenseSchema
    {
        public const string FIELDID_PROP = "Id";
        public const string FIELDLICENSETYPE_PROP = "LicenseType";
        public const string FIELDMACHINEID_PROP = "MachineID";
        public const string FIELDLICENSESITEID_PROP = "LicenseSiteID";
        public const string FIELDEXPIRATION_PROP = "Expiration";
        public const string FIELDCHECKINTIME_PROP = "CheckInTime";
        public const string FIELDREFRESHTIME_PROP = "RefreshTime";
        public const string FIELDREMAININGTIME_PROP = "RemainingTime";
        public const string FIELDLICENSEFLAG_PROP = "LicenseFlag";
        public const string FIELDKEYGUARD_PROP = "KeyGuard";
    }
}
