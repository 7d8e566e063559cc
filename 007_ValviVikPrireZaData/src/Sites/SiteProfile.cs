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
    /// A site: its name, addresses, purchasing defaults (buyer, approver, PO e-mail, shipping, comments),
    /// its parent and site group, and its crib access option. Read mostly through <see cref="SiteProfileCache"/>.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SiteProfile : PersistBase<SiteProfile>,
        INameValueBase<string, string>,
        WelsaZa.IObjectHelper
    {
        Csla.NameValueListBase<string, string>.NameValuePair INameValueBase<string, string>.ToNameValuePair()
        {
            return new Csla.NameValueListBase<string, string>.NameValuePair(SiteID, string.IsNullOrEmpty(SiteName) ? SiteID : SiteName);
        }

        #region Cache

        /// <summary>
        /// The site rows, read once and kept until a site is saved.
        /// </summary>
        public class SiteCache
        {
            private readonly object _lock = new object();
            private Dictionary<string, SiteProfile> _sites;

            private Dictionary<string, SiteProfile> Sites
            {
                get
                {
                    lock (_lock)
                    {
                        if (_sites == null)
                        {
                            Dictionary<string, SiteProfile> d = new Dictionary<string, SiteProfile>(StringComparer.OrdinalIgnoreCase);
                            foreach (SiteProfile sp in SiteProfile.GetList(string.Empty, "SITEID"))
                            {
                                d[sp.SiteID] = sp;
                            }
                            _sites = d;
                        }
                        return _sites;
                    }
                }
            }

            /// <summary>
            /// The site with that id, or null.
            /// </summary>
            public SiteProfile ReadCache(string siteID)
            {
                if (siteID == null)
                {
                    return null;
                }
                SiteProfile sp;
                Dictionary<string, SiteProfile> d = Sites;
                lock (_lock)
                {
                    return d.TryGetValue(siteID, out sp) ? sp : null;
                }
            }

            /// <summary>
            /// Every site, in site id order.
            /// </summary>
            public IList<SiteProfile> GetList()
            {
                Dictionary<string, SiteProfile> d = Sites;
                lock (_lock)
                {
                    return d.Values.OrderBy(s => s.SiteID, StringComparer.OrdinalIgnoreCase).ToList();
                }
            }

            public void Invalidate()
            {
                lock (_lock)
                {
                    _sites = null;
                }
            }
        }

        private static readonly SiteCache _siteProfileCache = new SiteCache();

        public static SiteCache SiteProfileCache
        {
            get { return _siteProfileCache; }
        }

        /// <summary>
        /// The DEFAULT site.
        /// </summary>
        public static SiteProfile DefaultSiteProfile
        {
            get { return SiteProfileCache.ReadCache("DEFAULT"); }
        }

        #endregion

        #region Sites of cribs

        /// <summary>
        /// The site number (SITENO) of the current crib's site; 0 when it has none.
        /// </summary>
        public static int GetCurrentSiteNo()
        {
            SiteProfile sp = SiteProfileCache.ReadCache(GetSiteIDForCrib(Crib.CurrentCribNo));
            return sp == null ? 0 : sp.SiteNo;
        }

        /// <summary>
        /// The site with that site number, or null.
        /// </summary>
        public static SiteProfile Get(int siteNo)
        {
            return SiteProfileCache.GetList().FirstOrDefault(s => s.SiteNo == siteNo);
        }

        public static string GetSiteIDForCrib(int crib)
        {
            Crib c = Crib.GetCachedCrib(crib);
            return (c == null || string.IsNullOrEmpty(c.SiteID)) ? "DEFAULT" : c.SiteID;
        }

        /// <summary>
        /// The name of the site with that site number (its id when it has no name, the number
        /// when there is no such site).
        /// </summary>
        public static string GetGlobalSiteName(int siteNo)
        {
            SiteProfile sp = Get(siteNo);
            if (sp == null)
            {
                return siteNo.ToString();
            }
            return string.IsNullOrEmpty(sp.SiteName) ? sp.SiteID : sp.SiteName;
        }

        #endregion

        #region Site count

        /// <summary>
        /// Set by the licence manager: given whether to throw, answers how many sites the licence
        /// allows. A new site beyond that count is refused.
        /// </summary>
        public static Func<bool, int> CheckSiteCountProxy { get; set; }

        protected override void OnSave(TransactionContext transaction)
        {
            if (this.IsNew)
            {
                Func<bool, int> check = CheckSiteCountProxy;
                int allowed = check == null ? 0 : check(true);
                if (Count(string.Empty) >= allowed)
                {
                    throw new InvalidOperationException("The licence allows no more sites.");
                }
            }
        }

        protected override void OnSaved(TransactionContext transaction)
        {
            SiteProfileCache.Invalidate();
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteID"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site ID", 0)]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteName"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Name", 1)]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32 SiteNo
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

        #region SiteDescription

        /// <summary>
        /// Gets or sets the value for <see cref="SiteDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 2)]
        public String SiteDescription
        {
            get { return _siteDescription; }
            set
            {
                if (_siteDescription != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEDESCRIPTION_PROP, _siteDescription, "_siteDescription");
                    _siteDescription = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region SiteCompanyName

        /// <summary>
        /// Gets or sets the value for <see cref="SiteCompanyName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteCompanyName"/>.
        /// </summary>
        [DataMember]
        public String SiteCompanyName
        {
            get { return _siteCompanyName; }
            set
            {
                if (_siteCompanyName != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITECOMPANYNAME_PROP, _siteCompanyName, "_siteCompanyName");
                    _siteCompanyName = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITECOMPANYNAME_PROP);
                }
            }
        }

        #endregion

        #region SitePhone

        /// <summary>
        /// Gets or sets the value for <see cref="SitePhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SitePhone"/>.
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

        #region SiteFaxPhone

        /// <summary>
        /// Gets or sets the value for <see cref="SiteFaxPhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteFaxPhone"/>.
        /// </summary>
        [DataMember]
        public String SiteFaxPhone
        {
            get { return _siteFaxPhone; }
            set
            {
                if (_siteFaxPhone != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEFAXPHONE_PROP, _siteFaxPhone, "_siteFaxPhone");
                    _siteFaxPhone = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEFAXPHONE_PROP);
                }
            }
        }

        #endregion

        #region SiteShipTo1

        /// <summary>
        /// Gets or sets the value for <see cref="SiteShipTo1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteShipTo1"/>.
        /// </summary>
        [DataMember]
        public String SiteShipTo1
        {
            get { return _siteShipTo1; }
            set
            {
                if (_siteShipTo1 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITESHIPTO1_PROP, _siteShipTo1, "_siteShipTo1");
                    _siteShipTo1 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITESHIPTO1_PROP);
                }
            }
        }

        #endregion

        #region SiteShipTo2

        /// <summary>
        /// Gets or sets the value for <see cref="SiteShipTo2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteShipTo2"/>.
        /// </summary>
        [DataMember]
        public String SiteShipTo2
        {
            get { return _siteShipTo2; }
            set
            {
                if (_siteShipTo2 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITESHIPTO2_PROP, _siteShipTo2, "_siteShipTo2");
                    _siteShipTo2 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITESHIPTO2_PROP);
                }
            }
        }

        #endregion

        #region SiteShipTo3

        /// <summary>
        /// Gets or sets the value for <see cref="SiteShipTo3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteShipTo3"/>.
        /// </summary>
        [DataMember]
        public String SiteShipTo3
        {
            get { return _siteShipTo3; }
            set
            {
                if (_siteShipTo3 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITESHIPTO3_PROP, _siteShipTo3, "_siteShipTo3");
                    _siteShipTo3 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITESHIPTO3_PROP);
                }
            }
        }

        #endregion

        #region SiteShipTo4

        /// <summary>
        /// Gets or sets the value for <see cref="SiteShipTo4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteShipTo4"/>.
        /// </summary>
        [DataMember]
        public String SiteShipTo4
        {
            get { return _siteShipTo4; }
            set
            {
                if (_siteShipTo4 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITESHIPTO4_PROP, _siteShipTo4, "_siteShipTo4");
                    _siteShipTo4 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITESHIPTO4_PROP);
                }
            }
        }

        #endregion

        #region SiteBillTo1

        /// <summary>
        /// Gets or sets the value for <see cref="SiteBillTo1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteBillTo1"/>.
        /// </summary>
        [DataMember]
        public String SiteBillTo1
        {
            get { return _siteBillTo1; }
            set
            {
                if (_siteBillTo1 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEBILLTO1_PROP, _siteBillTo1, "_siteBillTo1");
                    _siteBillTo1 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEBILLTO1_PROP);
                }
            }
        }

        #endregion

        #region SiteBillTo2

        /// <summary>
        /// Gets or sets the value for <see cref="SiteBillTo2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteBillTo2"/>.
        /// </summary>
        [DataMember]
        public String SiteBillTo2
        {
            get { return _siteBillTo2; }
            set
            {
                if (_siteBillTo2 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEBILLTO2_PROP, _siteBillTo2, "_siteBillTo2");
                    _siteBillTo2 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEBILLTO2_PROP);
                }
            }
        }

        #endregion

        #region SiteBillTo3

        /// <summary>
        /// Gets or sets the value for <see cref="SiteBillTo3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteBillTo3"/>.
        /// </summary>
        [DataMember]
        public String SiteBillTo3
        {
            get { return _siteBillTo3; }
            set
            {
                if (_siteBillTo3 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEBILLTO3_PROP, _siteBillTo3, "_siteBillTo3");
                    _siteBillTo3 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEBILLTO3_PROP);
                }
            }
        }

        #endregion

        #region SiteBillTo4

        /// <summary>
        /// Gets or sets the value for <see cref="SiteBillTo4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteBillTo4"/>.
        /// </summary>
        [DataMember]
        public String SiteBillTo4
        {
            get { return _siteBillTo4; }
            set
            {
                if (_siteBillTo4 != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEBILLTO4_PROP, _siteBillTo4, "_siteBillTo4");
                    _siteBillTo4 = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEBILLTO4_PROP);
                }
            }
        }

        #endregion

        #region SiteShipping

        /// <summary>
        /// Gets or sets the value for <see cref="SiteShipping"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteShipping"/>.
        /// </summary>
        [DataMember]
        public String SiteShipping
        {
            get { return _siteShipping; }
            set
            {
                if (_siteShipping != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITESHIPPING_PROP, _siteShipping, "_siteShipping");
                    _siteShipping = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITESHIPPING_PROP);
                }
            }
        }

        #endregion

        #region SitePOComment

        /// <summary>
        /// Gets or sets the value for <see cref="SitePOComment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SitePOComment"/>.
        /// </summary>
        [DataMember]
        public String SitePOComment
        {
            get { return _sitePOComment; }
            set
            {
                if (_sitePOComment != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEPOCOMMENT_PROP, _sitePOComment, "_sitePOComment");
                    _sitePOComment = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEPOCOMMENT_PROP);
                }
            }
        }

        #endregion

        #region SitePOEMailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="SitePOEMailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SitePOEMailAddress"/>.
        /// </summary>
        [DataMember]
        public String SitePOEMailAddress
        {
            get { return _sitePOEMailAddress; }
            set
            {
                if (_sitePOEMailAddress != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEPOEMAILADDRESS_PROP, _sitePOEMailAddress, "_sitePOEMailAddress");
                    _sitePOEMailAddress = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEPOEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region SiteBuyerID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteBuyerID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteBuyerID"/>.
        /// </summary>
        [DataMember]
        public String SiteBuyerID
        {
            get { return _siteBuyerID; }
            set
            {
                if (_siteBuyerID != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEBUYERID_PROP, _siteBuyerID, "_siteBuyerID");
                    _siteBuyerID = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEBUYERID_PROP);
                }
            }
        }

        #endregion

        #region SitePOApproverID

        /// <summary>
        /// Gets or sets the value for <see cref="SitePOApproverID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SitePOApproverID"/>.
        /// </summary>
        [DataMember]
        public String SitePOApproverID
        {
            get { return _sitePOApproverID; }
            set
            {
                if (_sitePOApproverID != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEPOAPPROVERID_PROP, _sitePOApproverID, "_sitePOApproverID");
                    _sitePOApproverID = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEPOAPPROVERID_PROP);
                }
            }
        }

        #endregion

        #region SitePOApprovalOption

        /// <summary>
        /// Gets or sets the value for <see cref="SitePOApprovalOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SitePOApprovalOption"/>.
        /// </summary>
        [DataMember]
        public Int32? SitePOApprovalOption
        {
            get { return _sitePOApprovalOption; }
            set
            {
                if (_sitePOApprovalOption != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEPOAPPROVALOPTION_PROP, _sitePOApprovalOption, "_sitePOApprovalOption");
                    _sitePOApprovalOption = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEPOAPPROVALOPTION_PROP);
                }
            }
        }

        #endregion

        #region SiteOvrAutoPurchaseDays

        /// <summary>
        /// Gets or sets the value for <see cref="SiteOvrAutoPurchaseDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteOvrAutoPurchaseDays"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteOvrAutoPurchaseDays
        {
            get { return _siteOvrAutoPurchaseDays; }
            set
            {
                if (_siteOvrAutoPurchaseDays != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEOVRAUTOPURCHASEDAYS_PROP, _siteOvrAutoPurchaseDays, "_siteOvrAutoPurchaseDays");
                    _siteOvrAutoPurchaseDays = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEOVRAUTOPURCHASEDAYS_PROP);
                }
            }
        }

        #endregion

        #region ParentSiteID

        /// <summary>
        /// Gets or sets the value for <see cref="ParentSiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.ParentSiteID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Parent Site", 3)]
        public String ParentSiteID
        {
            get { return _parentSiteID; }
            set
            {
                if (_parentSiteID != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDPARENTSITEID_PROP, _parentSiteID, "_parentSiteID");
                    _parentSiteID = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDPARENTSITEID_PROP);
                }
            }
        }

        #endregion

        #region SiteGroupID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteGroupID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteGroupID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site Group", 4)]
        public String SiteGroupID
        {
            get { return _siteGroupID; }
            set
            {
                if (_siteGroupID != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEGROUPID_PROP, _siteGroupID, "_siteGroupID");
                    _siteGroupID = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEGROUPID_PROP);
                }
            }
        }

        #endregion

        #region SiteCribAccessOption

        /// <summary>
        /// Gets or sets the value for <see cref="SiteCribAccessOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteCribAccessOption"/>.
        /// </summary>
        [DataMember]
        public Byte? SiteCribAccessOption
        {
            get { return _siteCribAccessOption; }
            set
            {
                if (_siteCribAccessOption != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITECRIBACCESSOPTION_PROP, _siteCribAccessOption, "_siteCribAccessOption");
                    _siteCribAccessOption = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITECRIBACCESSOPTION_PROP);
                }
            }
        }

        #endregion

        #region SiteInactive

        /// <summary>
        /// Gets or sets the value for <see cref="SiteInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteInactive"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Inactive", 5)]
        public Boolean? SiteInactive
        {
            get { return _siteInactive; }
            set
            {
                if (_siteInactive != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEINACTIVE_PROP, _siteInactive, "_siteInactive");
                    _siteInactive = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region SiteWebLicenseCount

        /// <summary>
        /// Gets or sets the value for <see cref="SiteWebLicenseCount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteWebLicenseCount"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteWebLicenseCount
        {
            get { return _siteWebLicenseCount; }
            set
            {
                if (_siteWebLicenseCount != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEWEBLICENSECOUNT_PROP, _siteWebLicenseCount, "_siteWebLicenseCount");
                    _siteWebLicenseCount = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEWEBLICENSECOUNT_PROP);
                }
            }
        }

        #endregion

        #region RecoveryVendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="RecoveryVendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.RecoveryVendorNumber"/>.
        /// </summary>
        [DataMember]
        public String RecoveryVendorNumber
        {
            get { return _recoveryVendorNumber; }
            set
            {
                if (_recoveryVendorNumber != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDRECOVERYVENDORNUMBER_PROP, _recoveryVendorNumber, "_recoveryVendorNumber");
                    _recoveryVendorNumber = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDRECOVERYVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region SiteDefaultLocale

        /// <summary>
        /// Gets or sets the value for <see cref="SiteDefaultLocale"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteDefaultLocale"/>.
        /// </summary>
        [DataMember]
        public String SiteDefaultLocale
        {
            get { return _siteDefaultLocale; }
            set
            {
                if (_siteDefaultLocale != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITEDEFAULTLOCALE_PROP, _siteDefaultLocale, "_siteDefaultLocale");
                    _siteDefaultLocale = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITEDEFAULTLOCALE_PROP);
                }
            }
        }

        #endregion

        #region SiteTimeZoneID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteTimeZoneID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.SiteTimeZoneID"/>.
        /// </summary>
        [DataMember]
        public String SiteTimeZoneID
        {
            get { return _siteTimeZoneID; }
            set
            {
                if (_siteTimeZoneID != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDSITETIMEZONEID_PROP, _siteTimeZoneID, "_siteTimeZoneID");
                    _siteTimeZoneID = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDSITETIMEZONEID_PROP);
                }
            }
        }

        #endregion

        #region Latitude

        /// <summary>
        /// Gets or sets the value for <see cref="Latitude"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.Latitude"/>.
        /// </summary>
        [DataMember]
        public Decimal? Latitude
        {
            get { return _latitude; }
            set
            {
                if (_latitude != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDLATITUDE_PROP, _latitude, "_latitude");
                    _latitude = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDLATITUDE_PROP);
                }
            }
        }

        #endregion

        #region Longitude

        /// <summary>
        /// Gets or sets the value for <see cref="Longitude"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteProfileSchema.Longitude"/>.
        /// </summary>
        [DataMember]
        public Decimal? Longitude
        {
            get { return _longitude; }
            set
            {
                if (_longitude != value)
                {
                    OnPropertyChanging(SiteProfileSchema.FIELDLONGITUDE_PROP, _longitude, "_longitude");
                    _longitude = value;
                    PropertyHasChanged(SiteProfileSchema.FIELDLONGITUDE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _siteID;//: StringField;
        private String _siteName;//: StringField;
        private Int32 _siteNo;//: IntegerField;
        private String _siteDescription;//: StringField;
        private String _siteCompanyName;//: StringField;
        private String _sitePhone;//: StringField;
        private String _siteFaxPhone;//: StringField;
        private String _siteShipTo1;//: StringField;
        private String _siteShipTo2;//: StringField;
        private String _siteShipTo3;//: StringField;
        private String _siteShipTo4;//: StringField;
        private String _siteBillTo1;//: StringField;
        private String _siteBillTo2;//: StringField;
        private String _siteBillTo3;//: StringField;
        private String _siteBillTo4;//: StringField;
        private String _siteShipping;//: StringField;
        private String _sitePOComment;//: StringField;
        private String _sitePOEMailAddress;//: StringField;
        private String _siteBuyerID;//: StringField;
        private String _sitePOApproverID;//: StringField;
        private Int32? _sitePOApprovalOption;//: IntegerField;
        private Int32? _siteOvrAutoPurchaseDays;//: IntegerField;
        private String _parentSiteID;//: StringField;
        private String _siteGroupID;//: StringField;
        private Byte? _siteCribAccessOption;//: ByteField;
        private Boolean? _siteInactive;//: FlagField;
        private Int32? _siteWebLicenseCount;//: IntegerField;
        private String _recoveryVendorNumber;//: StringField;
        private String _siteDefaultLocale;//: StringField;
        private String _siteTimeZoneID;//: StringField;
        private Decimal? _latitude;//: DecimalField;
        private Decimal? _longitude;//: DecimalField;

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
                    case "_siteDescription":
                        return _siteDescription;
                    case "_siteCompanyName":
                        return _siteCompanyName;
                    case "_sitePhone":
                        return _sitePhone;
                    case "_siteFaxPhone":
                        return _siteFaxPhone;
                    case "_siteShipTo1":
                        return _siteShipTo1;
                    case "_siteShipTo2":
                        return _siteShipTo2;
                    case "_siteShipTo3":
                        return _siteShipTo3;
                    case "_siteShipTo4":
                        return _siteShipTo4;
                    case "_siteBillTo1":
                        return _siteBillTo1;
                    case "_siteBillTo2":
                        return _siteBillTo2;
                    case "_siteBillTo3":
                        return _siteBillTo3;
                    case "_siteBillTo4":
                        return _siteBillTo4;
                    case "_siteShipping":
                        return _siteShipping;
                    case "_sitePOComment":
                        return _sitePOComment;
                    case "_sitePOEMailAddress":
                        return _sitePOEMailAddress;
                    case "_siteBuyerID":
                        return _siteBuyerID;
                    case "_sitePOApproverID":
                        return _sitePOApproverID;
                    case "_sitePOApprovalOption":
                        return _sitePOApprovalOption;
                    case "_siteOvrAutoPurchaseDays":
                        return _siteOvrAutoPurchaseDays;
                    case "_parentSiteID":
                        return _parentSiteID;
                    case "_siteGroupID":
                        return _siteGroupID;
                    case "_siteCribAccessOption":
                        return _siteCribAccessOption;
                    case "_siteInactive":
                        return _siteInactive;
                    case "_siteWebLicenseCount":
                        return _siteWebLicenseCount;
                    case "_recoveryVendorNumber":
                        return _recoveryVendorNumber;
                    case "_siteDefaultLocale":
                        return _siteDefaultLocale;
                    case "_siteTimeZoneID":
                        return _siteTimeZoneID;
                    case "_latitude":
                        return _latitude;
                    case "_longitude":
                        return _longitude;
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
                        _siteNo = Convert.ToInt32(value);
                        break;
                    case "_siteDescription":
                        _siteDescription = (String)value;
                        break;
                    case "_siteCompanyName":
                        _siteCompanyName = (String)value;
                        break;
                    case "_sitePhone":
                        _sitePhone = (String)value;
                        break;
                    case "_siteFaxPhone":
                        _siteFaxPhone = (String)value;
                        break;
                    case "_siteShipTo1":
                        _siteShipTo1 = (String)value;
                        break;
                    case "_siteShipTo2":
                        _siteShipTo2 = (String)value;
                        break;
                    case "_siteShipTo3":
                        _siteShipTo3 = (String)value;
                        break;
                    case "_siteShipTo4":
                        _siteShipTo4 = (String)value;
                        break;
                    case "_siteBillTo1":
                        _siteBillTo1 = (String)value;
                        break;
                    case "_siteBillTo2":
                        _siteBillTo2 = (String)value;
                        break;
                    case "_siteBillTo3":
                        _siteBillTo3 = (String)value;
                        break;
                    case "_siteBillTo4":
                        _siteBillTo4 = (String)value;
                        break;
                    case "_siteShipping":
                        _siteShipping = (String)value;
                        break;
                    case "_sitePOComment":
                        _sitePOComment = (String)value;
                        break;
                    case "_sitePOEMailAddress":
                        _sitePOEMailAddress = (String)value;
                        break;
                    case "_siteBuyerID":
                        _siteBuyerID = (String)value;
                        break;
                    case "_sitePOApproverID":
                        _sitePOApproverID = (String)value;
                        break;
                    case "_sitePOApprovalOption":
                        _sitePOApprovalOption = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_siteOvrAutoPurchaseDays":
                        _siteOvrAutoPurchaseDays = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_parentSiteID":
                        _parentSiteID = (String)value;
                        break;
                    case "_siteGroupID":
                        _siteGroupID = (String)value;
                        break;
                    case "_siteCribAccessOption":
                        _siteCribAccessOption = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_siteInactive":
                        _siteInactive = (Boolean?)value;
                        break;
                    case "_siteWebLicenseCount":
                        _siteWebLicenseCount = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_recoveryVendorNumber":
                        _recoveryVendorNumber = (String)value;
                        break;
                    case "_siteDefaultLocale":
                        _siteDefaultLocale = (String)value;
                        break;
                    case "_siteTimeZoneID":
                        _siteTimeZoneID = (String)value;
                        break;
                    case "_latitude":
                        _latitude = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_longitude":
                        _longitude = value == null ? (Decimal?)null : Convert.ToDecimal(value);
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
    /// Property names of <see cref="SiteProfile"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class SiteProfileSchema
    {
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSITENAME_PROP = "SiteName";
        public const string FIELDSITENO_PROP = "SiteNo";
        public const string FIELDSITEDESCRIPTION_PROP = "SiteDescription";
        public const string FIELDSITECOMPANYNAME_PROP = "SiteCompanyName";
        public const string FIELDSITEPHONE_PROP = "SitePhone";
        public const string FIELDSITEFAXPHONE_PROP = "SiteFaxPhone";
        public const string FIELDSITESHIPTO1_PROP = "SiteShipTo1";
        public const string FIELDSITESHIPTO2_PROP = "SiteShipTo2";
        public const string FIELDSITESHIPTO3_PROP = "SiteShipTo3";
        public const string FIELDSITESHIPTO4_PROP = "SiteShipTo4";
        public const string FIELDSITEBILLTO1_PROP = "SiteBillTo1";
        public const string FIELDSITEBILLTO2_PROP = "SiteBillTo2";
        public const string FIELDSITEBILLTO3_PROP = "SiteBillTo3";
        public const string FIELDSITEBILLTO4_PROP = "SiteBillTo4";
        public const string FIELDSITESHIPPING_PROP = "SiteShipping";
        public const string FIELDSITEPOCOMMENT_PROP = "SitePOComment";
        public const string FIELDSITEPOEMAILADDRESS_PROP = "SitePOEMailAddress";
        public const string FIELDSITEBUYERID_PROP = "SiteBuyerID";
        public const string FIELDSITEPOAPPROVERID_PROP = "SitePOApproverID";
        public const string FIELDSITEPOAPPROVALOPTION_PROP = "SitePOApprovalOption";
        public const string FIELDSITEOVRAUTOPURCHASEDAYS_PROP = "SiteOvrAutoPurchaseDays";
        public const string FIELDPARENTSITEID_PROP = "ParentSiteID";
        public const string FIELDSITEGROUPID_PROP = "SiteGroupID";
        public const string FIELDSITECRIBACCESSOPTION_PROP = "SiteCribAccessOption";
        public const string FIELDSITEINACTIVE_PROP = "SiteInactive";
        public const string FIELDSITEWEBLICENSECOUNT_PROP = "SiteWebLicenseCount";
        public const string FIELDRECOVERYVENDORNUMBER_PROP = "RecoveryVendorNumber";
        public const string FIELDSITEDEFAULTLOCALE_PROP = "SiteDefaultLocale";
        public const string FIELDSITETIMEZONEID_PROP = "SiteTimeZoneID";
        public const string FIELDLATITUDE_PROP = "Latitude";
        public const string FIELDLONGITUDE_PROP = "Longitude";
    }
}
