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
    /// A site as the multi-site data warehouse lists it: its id, number, name and phone (read only).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SiteProfile : PersistBase<SiteProfile>,
        WelsaZa.IObjectHelper
    {
        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.SiteProfileSchema.SiteID"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region SiteName

        /// <summary>
        /// Gets or sets the value for <see cref="SiteName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.SiteProfileSchema.SiteName"/>.
        /// </summary>
        [DataMember]
        public String SiteName
        {
            get { return _siteName; }
            set
            {
                if (_siteName != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITENAME_PROP, _siteName, "_siteName");
                    _siteName = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITENAME_PROP);
                }
            }
        }

        #endregion

        #region SiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.SiteProfileSchema.SiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteNo
        {
            get { return _siteNo; }
            set
            {
                if (_siteNo != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITENO_PROP, _siteNo, "_siteNo");
                    _siteNo = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITENO_PROP);
                }
            }
        }

        #endregion

        #region SitePhone

        /// <summary>
        /// Gets or sets the value for <see cref="SitePhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.SiteProfileSchema.SitePhone"/>.
        /// </summary>
        [DataMember]
        public String SitePhone
        {
            get { return _sitePhone; }
            set
            {
                if (_sitePhone != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEPHONE_PROP, _sitePhone, "_sitePhone");
                    _sitePhone = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEPHONE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _siteID;
        private String _siteName;
        private Int32? _siteNo;
        private String _sitePhone;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _siteID;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_siteID";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_siteID":
                        return _siteID;
                    case "_siteName":
                        return _siteName;
                    case "_siteNo":
                        return _siteNo;
                    case "_sitePhone":
                        return _sitePhone;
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
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_siteName":
                        _siteName = (String)value;
                        break;
                    case "_siteNo":
                        _siteNo = (Int32?)value;
                        break;
                    case "_sitePhone":
                        _sitePhone = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public SiteProfile()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="SiteProfile"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class SiteProfileSchema
    {
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSITENAME_PROP = "SiteName";
        public const string FIELDSITENO_PROP = "SiteNo";
        public const string FIELDSITEPHONE_PROP = "SitePhone";
        public const string SiteID = "SITEID";
        public const string SiteName = "SITENAME";
        public const string SiteNo = "SITENO";
        public const string SitePhone = "SITEPHONE";
    }
}
