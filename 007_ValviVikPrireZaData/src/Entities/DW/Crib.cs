using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data.DW
{
    /// <summary>
    /// A crib as the multi-site data warehouse lists it: its number, name and site (read only).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Crib : PersistBase<Crib>,
        WelsaZa.IObjectHelper
    {
        #region CribMember

        /// <summary>
        /// Gets or sets the value for <see cref="CribMember"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.CribSchema.CribMember"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public Int16 CribMember
        {
            get { return _cribMember; }
            set
            {
                if (_cribMember != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBMEMBER_PROP, _cribMember, "_cribMember");
                    _cribMember = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBMEMBER_PROP);
                }
            }
        }

        #endregion

        #region Name

        /// <summary>
        /// Gets or sets the value for <see cref="Name"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.CribSchema.Name"/>.
        /// </summary>
        [DataMember]
        public String Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    OnPropertyChanging(CribSchema.FIELDNAME_PROP, _name, "_name");
                    _name = value;
                    PropertyHasChanged(CribSchema.FIELDNAME_PROP);
                }
            }
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.CribSchema.SiteID"/>.
        /// </summary>
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    OnPropertyChanging(CribSchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(CribSchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region SiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.CribSchema.SiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteNo
        {
            get { return _siteNo; }
            set
            {
                if (_siteNo != value)
                {
                    OnPropertyChanging(CribSchema.FIELDSITENO_PROP, _siteNo, "_siteNo");
                    _siteNo = value;
                    PropertyHasChanged(CribSchema.FIELDSITENO_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int16 _cribMember;
        private String _name;
        private String _siteID;
        private Int32? _siteNo;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _cribMember;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_cribMember";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_cribMember":
                        return _cribMember;
                    case "_name":
                        return _name;
                    case "_siteID":
                        return _siteID;
                    case "_siteNo":
                        return _siteNo;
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
                    case "_cribMember":
                        _cribMember = (Int16)value;
                        break;
                    case "_name":
                        _name = (String)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_siteNo":
                        _siteNo = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public Crib()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="Crib"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class CribSchema
    {
        public const string FIELDCRIBMEMBER_PROP = "CribMember";
        public const string FIELDNAME_PROP = "Name";
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSITENO_PROP = "SiteNo";
        public const string CribMember = "CRIB";
        public const string Name = "NAME";
        public const string SiteID = "SITEID";
        public const string SiteNo = "SITENO";
    }
}
