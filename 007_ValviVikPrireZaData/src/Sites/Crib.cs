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
    /// A crib (store): its number, name, site and area, the kind of machine it is and its ordering,
    /// transfer and FOD options. The current crib of the client is kept by <see cref="Provider"/>.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Crib : PersistBase<Crib>,
        IComparable<Crib>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// STATION.BINTYPE values as transfer filters use them: Standard as STATION.BinTypes has it;
        /// Other marks bins that take no part in transfers.
        /// </summary>
        public enum BinType : byte
        {
            Standard = 1,
            Other = 11
        }

        /// <summary>
        /// The byte values of the crib's yes/no columns (for example ENABLESITETRANSFERS).
        /// </summary>
        public enum YesNo : byte
        {
            No = 0,
            Yes = 1
        }

        /// <summary>
        /// Values of CRIBORDERTYPE as given SQL compares them; same values as the top-level
        /// <see cref="ValviVik.PrireZa.Data.CribOrderTypes"/>.
        /// </summary>
        public enum CribOrderTypes
        {
            Standard = 0,
            Replenish = 1,
            COUSTOM = 2
        }

        #region Current crib

        /// <summary>
        /// Keeps the current crib when no other provider is set (one per process).
        /// </summary>
        private class LocalCurrentCribProvider : ICurrentCribProvider
        {
            private int _currentCrib = 1;

            public event EventHandler CribChanged;

            public int CurrentCrib
            {
                get { return _currentCrib; }
                set
                {
                    if (_currentCrib != value)
                    {
                        _currentCrib = value;
                        if (CribChanged != null)
                        {
                            CribChanged(null, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        private static ICurrentCribProvider _provider = new LocalCurrentCribProvider();

        /// <summary>
        /// Where the current crib number comes from (the web sets its own provider).
        /// </summary>
        public static ICurrentCribProvider Provider
        {
            get { return _provider; }
            set { _provider = value ?? new LocalCurrentCribProvider(); }
        }

        public static int CurrentCribNo
        {
            get { return Provider.CurrentCrib; }
        }

        /// <summary>
        /// The cached row of <see cref="CurrentCribNo"/>.
        /// </summary>
        public static Crib CurrentCrib
        {
            get { return GetCachedCrib(CurrentCribNo); }
        }

        #endregion

        #region Cache

        private static readonly object _cacheLock = new object();
        private static Dictionary<int, Crib> _cribCache;

        private static Dictionary<int, Crib> CribCache
        {
            get
            {
                lock (_cacheLock)
                {
                    if (_cribCache == null)
                    {
                        Dictionary<int, Crib> d = new Dictionary<int, Crib>();
                        foreach (Crib c in GetList(string.Empty, "CRIB"))
                        {
                            d[c.CribMember] = c;
                        }
                        _cribCache = d;
                    }
                    return _cribCache;
                }
            }
        }

        /// <summary>
        /// Drops the cached cribs; the next read loads them again.
        /// </summary>
        public static void InvalidateCache()
        {
            lock (_cacheLock)
            {
                _cribCache = null;
            }
        }

        /// <summary>
        /// SITENO follows the crib's site, as the transfer filters compare it with the bins'.
        /// </summary>
        protected override void OnSave(TransactionContext transaction)
        {
            SiteProfile sp = string.IsNullOrEmpty(SiteID) ? null : SiteProfile.SiteProfileCache.ReadCache(SiteID);
            SiteNo = sp == null ? (int?)null : sp.SiteNo;
        }

        protected override void OnSaved(TransactionContext transaction)
        {
            InvalidateCache();
        }

        /// <summary>
        /// The crib row from the cache; a crib not cached yet is read and added. Null when the
        /// crib does not exist.
        /// </summary>
        public static Crib GetCachedCrib(int crib)
        {
            Dictionary<int, Crib> cache = CribCache;
            Crib c;
            lock (_cacheLock)
            {
                if (cache.TryGetValue(crib, out c))
                {
                    return c;
                }
            }
            c = Get(crib);
            if (c != null)
            {
                lock (_cacheLock)
                {
                    cache[crib] = c;
                }
            }
            return c;
        }

        /// <summary>
        /// "number - name" of the crib, or just the number when the crib is unknown.
        /// </summary>
        public static string GetCachedCribDescription(int? crib)
        {
            if (!crib.HasValue)
            {
                return string.Empty;
            }
            Crib c = GetCachedCrib(crib.Value);
            if (c == null || string.IsNullOrEmpty(c.Name))
            {
                return crib.Value.ToString();
            }
            return string.Format("{0} - {1}", crib.Value, c.Name);
        }

        /// <summary>
        /// Every crib row, sorted by number; with reload the cache is read again first.
        /// </summary>
        public static List<Crib> GetAllCachedCribs(bool reload)
        {
            if (reload)
            {
                InvalidateCache();
            }
            List<Crib> l;
            lock (_cacheLock)
            {
                l = new List<Crib>(CribCache.Values);
            }
            l.Sort();
            return l;
        }

        #endregion

        #region Areas

        /// <summary>
        /// Cribs share an area when both have the same non-empty CRIBAREA; a crib is always in its
        /// own area.
        /// </summary>
        public static bool InSameArea(int crib1, int crib2)
        {
            if (crib1 == crib2)
            {
                return true;
            }
            Crib c1 = GetCachedCrib(crib1);
            Crib c2 = GetCachedCrib(crib2);
            if (c1 == null || c2 == null || string.IsNullOrEmpty(c1.CribArea))
            {
                return false;
            }
            return string.Equals(c1.CribArea, c2.CribArea, StringComparison.OrdinalIgnoreCase);
        }

        public bool InSameArea(int crib)
        {
            return InSameArea(this.CribMember, crib);
        }

        public static string GetCurrentArea()
        {
            Crib c = CurrentCrib;
            return c == null ? null : c.CribArea;
        }

        /// <summary>
        /// The cribs in this crib's area (only this crib when it has no area); with
        /// excludeSelf, without this crib.
        /// </summary>
        public static List<Crib> GetAreaCribList(Crib crib, bool excludeSelf)
        {
            List<Crib> l = new List<Crib>();
            if (crib == null)
            {
                return l;
            }
            foreach (Crib c in GetAllCachedCribs(false))
            {
                if (c.CribMember == crib.CribMember)
                {
                    if (!excludeSelf)
                    {
                        l.Add(c);
                    }
                }
                else if (!string.IsNullOrEmpty(crib.CribArea) && string.Equals(c.CribArea, crib.CribArea, StringComparison.OrdinalIgnoreCase))
                {
                    l.Add(c);
                }
            }
            return l;
        }

        public static List<int> GetAreaCribList(int crib, bool excludeSelf)
        {
            return GetAreaCribList(GetCachedCrib(crib), excludeSelf).Select(c => (int)c.CribMember).ToList();
        }

        /// <summary>
        /// Every crib.
        /// </summary>
        public static WORMapperBusinessListBase<Crib> GetAll()
        {
            return GetList(string.Empty, "CRIB");
        }

        /// <summary>
        /// "fieldName IN (..)" over the cribs of the area of crib.
        /// </summary>
        public static SQLFilterBuilder GetAreaCribListFilter(int crib, string fieldName, bool excludeSelf)
        {
            Crib c = GetCachedCrib(crib);
            List<int> cribs = new List<int>();
            if (c == null)
            {
                if (!excludeSelf)
                {
                    cribs.Add(crib);
                }
            }
            else
            {
                foreach (Crib a in GetAreaCribList(c, excludeSelf))
                {
                    cribs.Add(a.CribMember);
                }
            }
            return GetCribListFilter(cribs, fieldName);
        }

        /// <summary>
        /// "fieldName IN (..)" over the given cribs (a false condition for none).
        /// </summary>
        public static SQLFilterBuilder GetCribListFilter(IEnumerable<int> cribs, string fieldName)
        {
            SQLFilterBuilder f = new SQLFilterBuilder();
            List<int> l = cribs == null ? new List<int>() : cribs.ToList();
            if (l.Count == 0)
            {
                f.Append("1=0");
                return f;
            }
            f.Append(fieldName);
            f.Append(" IN (");
            for (int i = 0; i < l.Count; i++)
            {
                if (i > 0)
                {
                    f.Append(",");
                }
                f.AppendFormat("{0}", l[i]);
            }
            f.Append(")");
            return f;
        }

        /// <summary>
        /// The area condition on fieldName as plain SQL text (crib numbers are integers).
        /// </summary>
        public string GetAreaFilter(string fieldName)
        {
            List<Crib> l = GetAreaCribList(this, false);
            if (l.Count == 0)
            {
                return string.Format("{0} = {1}", fieldName, CribMember);
            }
            return string.Format("{0} IN ({1})", fieldName, string.Join(",", l.Select(c => c.CribMember.ToString()).ToArray()));
        }

        public string GetAreaFilter()
        {
            return GetAreaFilter("CRIB");
        }

        public static string GetCurrentAreaFilter(string fieldName)
        {
            Crib c = CurrentCrib;
            return c == null ? string.Format("{0} = {1}", fieldName, CurrentCribNo) : c.GetAreaFilter(fieldName);
        }

        public static string GetCurrentAreaFilter()
        {
            return GetCurrentAreaFilter("CRIB");
        }

        public void AppendAreaFilter(SQLFilterBuilder filter)
        {
            AppendAreaFilter(filter, "CRIB");
        }

        /// <summary>
        /// Adds " AND " and the area condition after the filter's text (just the condition when
        /// the filter is empty), as the ref string form does.
        /// </summary>
        public void AppendAreaFilter(SQLFilterBuilder filter, string fieldName)
        {
            if (!filter.IsEmpty)
            {
                filter.Append(" AND ");
            }
            filter.Append(GetAreaFilter(fieldName));
        }

        public void AppendAreaFilter(ref string filter)
        {
            filter = string.IsNullOrEmpty(filter) ? GetAreaFilter() : filter + " AND " + GetAreaFilter();
        }

        public static void AppendCurrentAreaFilter(ref string filter)
        {
            string area = GetCurrentAreaFilter();
            filter = string.IsNullOrEmpty(filter) ? area : filter + " AND " + area;
        }

        #endregion

        #region Types and options

        public bool IsCribType(CribTypes type)
        {
            return CribType.GetValueOrDefault() == (int)type;
        }

        public bool IsCribOrderType(global::ValviVik.PrireZa.Data.CribOrderTypes type)
        {
            return CribOrderType.GetValueOrDefault() == (byte)type;
        }

        /// <summary>
        /// Sets the machine type of a crib; a crib other than the main crib of the machine is
        /// marked as the main crib's device crib.
        /// </summary>
        public static void SetCribType(int cribNumber, int cribType, int mainCrib)
        {
            Crib c = Get(cribNumber);
            if (c == null)
            {
                return;
            }
            c.CribType = cribType;
            c.DeviceCrib = (cribNumber == mainCrib) ? (int?)null : mainCrib;
            c.Save();
        }

        /// <summary>
        /// FOD control applies when the crib has FOD on and the item or the employee is under FOD
        /// control.
        /// </summary>
        public bool IsFODControl(INVENTRY item, EMPLOYEE employee)
        {
            if (CribFODOption.GetValueOrDefault() == (byte)CribFodTypes.NoFOD)
            {
                return false;
            }
            if (item != null && item.ItemFODControl.GetValueOrDefault() != 0)
            {
                return true;
            }
            return employee != null && !employee.IsFODControl(EMPLOYEE.FODOptions.None);
        }

        /// <summary>
        /// The address that ATR alerts of this crib go to.
        /// </summary>
        public string GetATRAlertEMailAddress()
        {
            return ATRAlertEMailAddress;
        }

        /// <summary>
        /// The site of the crib.
        /// </summary>
        [Browsable(false)]
        public SiteProfile SiteProfile
        {
            get { return string.IsNullOrEmpty(SiteID) ? null : SiteProfile.SiteProfileCache.ReadCache(SiteID); }
        }

        /// <summary>
        /// The user-table settings that apply at this crib.
        /// </summary>
        public UserTableInfoList GetUserTableInfo()
        {
            return UserTableInfoList.GlobalList;
        }

        public static UserTableInfoList GetUserTableInfo(int crib)
        {
            Crib c = GetCachedCrib(crib);
            return c == null ? UserTableInfoList.GlobalList : c.GetUserTableInfo();
        }

        public int CompareTo(Crib other)
        {
            return CribMember.CompareTo(other.CribMember);
        }

        #endregion

        #region CribMember

        /// <summary>
        /// Gets or sets the value for <see cref="CribMember"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribMember"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 0)]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.Name"/>.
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.SiteID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site", 2)]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.SiteNo"/>.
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

        #region CribArea

        /// <summary>
        /// Gets or sets the value for <see cref="CribArea"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribArea"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Area", 3)]
        public String CribArea
        {
            get { return _cribArea; }
            set
            {
                if (_cribArea != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBAREA_PROP, _cribArea, "_cribArea");
                    _cribArea = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBAREA_PROP);
                }
            }
        }

        #endregion

        #region CribType

        /// <summary>
        /// Gets or sets the value for <see cref="CribType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribType"/>.
        /// </summary>
        [DataMember]
        public Int32? CribType
        {
            get { return _cribType; }
            set
            {
                if (_cribType != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBTYPE_PROP, _cribType, "_cribType");
                    _cribType = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBTYPE_PROP);
                }
            }
        }

        #endregion

        #region DeviceCrib

        /// <summary>
        /// Gets or sets the value for <see cref="DeviceCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.DeviceCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? DeviceCrib
        {
            get { return _deviceCrib; }
            set
            {
                if (_deviceCrib != value)
                {
                    OnPropertyChanging(CribSchema.FIELDDEVICECRIB_PROP, _deviceCrib, "_deviceCrib");
                    _deviceCrib = value;
                    PropertyHasChanged(CribSchema.FIELDDEVICECRIB_PROP);
                }
            }
        }

        #endregion

        #region PrimaryCrib

        /// <summary>
        /// Gets or sets the value for <see cref="PrimaryCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.PrimaryCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? PrimaryCrib
        {
            get { return _primaryCrib; }
            set
            {
                if (_primaryCrib != value)
                {
                    OnPropertyChanging(CribSchema.FIELDPRIMARYCRIB_PROP, _primaryCrib, "_primaryCrib");
                    _primaryCrib = value;
                    PropertyHasChanged(CribSchema.FIELDPRIMARYCRIB_PROP);
                }
            }
        }

        #endregion

        #region CribOrderType

        /// <summary>
        /// Gets or sets the value for <see cref="CribOrderType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribOrderType"/>.
        /// </summary>
        [DataMember]
        public Byte? CribOrderType
        {
            get { return _cribOrderType; }
            set
            {
                if (_cribOrderType != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBORDERTYPE_PROP, _cribOrderType, "_cribOrderType");
                    _cribOrderType = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBORDERTYPE_PROP);
                }
            }
        }

        #endregion

        #region ItemCentricOption

        /// <summary>
        /// Gets or sets the value for <see cref="ItemCentricOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.ItemCentricOption"/>.
        /// </summary>
        [DataMember]
        public Byte? ItemCentricOption
        {
            get { return _itemCentricOption; }
            set
            {
                if (_itemCentricOption != value)
                {
                    OnPropertyChanging(CribSchema.FIELDITEMCENTRICOPTION_PROP, _itemCentricOption, "_itemCentricOption");
                    _itemCentricOption = value;
                    PropertyHasChanged(CribSchema.FIELDITEMCENTRICOPTION_PROP);
                }
            }
        }

        #endregion

        #region CribFODOption

        /// <summary>
        /// Gets or sets the value for <see cref="CribFODOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribFODOption"/>.
        /// </summary>
        [DataMember]
        public Byte? CribFODOption
        {
            get { return _cribFODOption; }
            set
            {
                if (_cribFODOption != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBFODOPTION_PROP, _cribFODOption, "_cribFODOption");
                    _cribFODOption = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBFODOPTION_PROP);
                }
            }
        }

        #endregion

        #region CribStockFromCrib

        /// <summary>
        /// Gets or sets the value for <see cref="CribStockFromCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribStockFromCrib"/>.
        /// </summary>
        [DataMember]
        public Int16? CribStockFromCrib
        {
            get { return _cribStockFromCrib; }
            set
            {
                if (_cribStockFromCrib != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBSTOCKFROMCRIB_PROP, _cribStockFromCrib, "_cribStockFromCrib");
                    _cribStockFromCrib = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBSTOCKFROMCRIB_PROP);
                }
            }
        }

        #endregion

        #region ReturnToCrib

        /// <summary>
        /// Gets or sets the value for <see cref="ReturnToCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.ReturnToCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? ReturnToCrib
        {
            get { return _returnToCrib; }
            set
            {
                if (_returnToCrib != value)
                {
                    OnPropertyChanging(CribSchema.FIELDRETURNTOCRIB_PROP, _returnToCrib, "_returnToCrib");
                    _returnToCrib = value;
                    PropertyHasChanged(CribSchema.FIELDRETURNTOCRIB_PROP);
                }
            }
        }

        #endregion

        #region RestrictQtyChangeToATR

        /// <summary>
        /// Gets or sets the value for <see cref="RestrictQtyChangeToATR"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.RestrictQtyChangeToATR"/>.
        /// </summary>
        [DataMember]
        public Boolean? RestrictQtyChangeToATR
        {
            get { return _restrictQtyChangeToATR; }
            set
            {
                if (_restrictQtyChangeToATR != value)
                {
                    OnPropertyChanging(CribSchema.FIELDRESTRICTQTYCHANGETOATR_PROP, _restrictQtyChangeToATR, "_restrictQtyChangeToATR");
                    _restrictQtyChangeToATR = value;
                    PropertyHasChanged(CribSchema.FIELDRESTRICTQTYCHANGETOATR_PROP);
                }
            }
        }

        #endregion

        #region RequireWOForIssue

        /// <summary>
        /// Gets or sets the value for <see cref="RequireWOForIssue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.RequireWOForIssue"/>.
        /// </summary>
        [DataMember]
        public Boolean? RequireWOForIssue
        {
            get { return _requireWOForIssue; }
            set
            {
                if (_requireWOForIssue != value)
                {
                    OnPropertyChanging(CribSchema.FIELDREQUIREWOFORISSUE_PROP, _requireWOForIssue, "_requireWOForIssue");
                    _requireWOForIssue = value;
                    PropertyHasChanged(CribSchema.FIELDREQUIREWOFORISSUE_PROP);
                }
            }
        }

        #endregion

        #region TransferInPackageSize

        /// <summary>
        /// Gets or sets the value for <see cref="TransferInPackageSize"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.TransferInPackageSize"/>.
        /// </summary>
        [DataMember]
        public Boolean? TransferInPackageSize
        {
            get { return _transferInPackageSize; }
            set
            {
                if (_transferInPackageSize != value)
                {
                    OnPropertyChanging(CribSchema.FIELDTRANSFERINPACKAGESIZE_PROP, _transferInPackageSize, "_transferInPackageSize");
                    _transferInPackageSize = value;
                    PropertyHasChanged(CribSchema.FIELDTRANSFERINPACKAGESIZE_PROP);
                }
            }
        }

        #endregion

        #region TrackSpaceOption

        /// <summary>
        /// Gets or sets the value for <see cref="TrackSpaceOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.TrackSpaceOption"/>.
        /// </summary>
        [DataMember]
        public Byte? TrackSpaceOption
        {
            get { return _trackSpaceOption; }
            set
            {
                if (_trackSpaceOption != value)
                {
                    OnPropertyChanging(CribSchema.FIELDTRACKSPACEOPTION_PROP, _trackSpaceOption, "_trackSpaceOption");
                    _trackSpaceOption = value;
                    PropertyHasChanged(CribSchema.FIELDTRACKSPACEOPTION_PROP);
                }
            }
        }

        #endregion

        #region EnableSiteTransfers

        /// <summary>
        /// Gets or sets the value for <see cref="EnableSiteTransfers"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.EnableSiteTransfers"/>.
        /// </summary>
        [DataMember]
        public Byte? EnableSiteTransfers
        {
            get { return _enableSiteTransfers; }
            set
            {
                if (_enableSiteTransfers != value)
                {
                    OnPropertyChanging(CribSchema.FIELDENABLESITETRANSFERS_PROP, _enableSiteTransfers, "_enableSiteTransfers");
                    _enableSiteTransfers = value;
                    PropertyHasChanged(CribSchema.FIELDENABLESITETRANSFERS_PROP);
                }
            }
        }

        #endregion

        #region CribVendorOption

        /// <summary>
        /// Gets or sets the value for <see cref="CribVendorOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribVendorOption"/>.
        /// </summary>
        [DataMember]
        public Byte? CribVendorOption
        {
            get { return _cribVendorOption; }
            set
            {
                if (_cribVendorOption != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBVENDOROPTION_PROP, _cribVendorOption, "_cribVendorOption");
                    _cribVendorOption = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBVENDOROPTION_PROP);
                }
            }
        }

        #endregion

        #region CribVendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="CribVendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.CribVendorNumber"/>.
        /// </summary>
        [DataMember]
        public String CribVendorNumber
        {
            get { return _cribVendorNumber; }
            set
            {
                if (_cribVendorNumber != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCRIBVENDORNUMBER_PROP, _cribVendorNumber, "_cribVendorNumber");
                    _cribVendorNumber = value;
                    PropertyHasChanged(CribSchema.FIELDCRIBVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region OrderReviewOption

        /// <summary>
        /// Gets or sets the value for <see cref="OrderReviewOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.OrderReviewOption"/>.
        /// </summary>
        [DataMember]
        public Byte? OrderReviewOption
        {
            get { return _orderReviewOption; }
            set
            {
                if (_orderReviewOption != value)
                {
                    OnPropertyChanging(CribSchema.FIELDORDERREVIEWOPTION_PROP, _orderReviewOption, "_orderReviewOption");
                    _orderReviewOption = value;
                    PropertyHasChanged(CribSchema.FIELDORDERREVIEWOPTION_PROP);
                }
            }
        }

        #endregion

        #region LabelPrinterName

        /// <summary>
        /// Gets or sets the value for <see cref="LabelPrinterName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.LabelPrinterName"/>.
        /// </summary>
        [DataMember]
        public String LabelPrinterName
        {
            get { return _labelPrinterName; }
            set
            {
                if (_labelPrinterName != value)
                {
                    OnPropertyChanging(CribSchema.FIELDLABELPRINTERNAME_PROP, _labelPrinterName, "_labelPrinterName");
                    _labelPrinterName = value;
                    PropertyHasChanged(CribSchema.FIELDLABELPRINTERNAME_PROP);
                }
            }
        }

        #endregion

        #region ATRAlertEMailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="ATRAlertEMailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.ATRAlertEMailAddress"/>.
        /// </summary>
        [DataMember]
        public String ATRAlertEMailAddress
        {
            get { return _aTRAlertEMailAddress; }
            set
            {
                if (_aTRAlertEMailAddress != value)
                {
                    OnPropertyChanging(CribSchema.FIELDATRALERTEMAILADDRESS_PROP, _aTRAlertEMailAddress, "_aTRAlertEMailAddress");
                    _aTRAlertEMailAddress = value;
                    PropertyHasChanged(CribSchema.FIELDATRALERTEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(CribSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(CribSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int16 _cribMember;//: ShortField;
        private String _name;//: StringField;
        private String _siteID;//: StringField;
        private Int32? _siteNo;//: IntegerField;
        private String _cribArea;//: StringField;
        private Int32? _cribType;//: IntegerField;
        private Int32? _deviceCrib;//: IntegerField;
        private Int32? _primaryCrib;//: IntegerField;
        private Byte? _cribOrderType;//: ByteField;
        private Byte? _itemCentricOption;//: ByteField;
        private Byte? _cribFODOption;//: ByteField;
        private Int16? _cribStockFromCrib;//: ShortField;
        private Int32? _returnToCrib;//: IntegerField;
        private Boolean? _restrictQtyChangeToATR;//: FlagField;
        private Boolean? _requireWOForIssue;//: FlagField;
        private Boolean? _transferInPackageSize;//: FlagField;
        private Byte? _trackSpaceOption;//: ByteField;
        private Byte? _enableSiteTransfers;//: ByteField;
        private Byte? _cribVendorOption;//: ByteField;
        private String _cribVendorNumber;//: StringField;
        private Byte? _orderReviewOption;//: ByteField;
        private String _labelPrinterName;//: StringField;
        private String _aTRAlertEMailAddress;//: StringField;
        private String _comments;//: StringField;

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
                    case "_cribArea":
                        return _cribArea;
                    case "_cribType":
                        return _cribType;
                    case "_deviceCrib":
                        return _deviceCrib;
                    case "_primaryCrib":
                        return _primaryCrib;
                    case "_cribOrderType":
                        return _cribOrderType;
                    case "_itemCentricOption":
                        return _itemCentricOption;
                    case "_cribFODOption":
                        return _cribFODOption;
                    case "_cribStockFromCrib":
                        return _cribStockFromCrib;
                    case "_returnToCrib":
                        return _returnToCrib;
                    case "_restrictQtyChangeToATR":
                        return _restrictQtyChangeToATR;
                    case "_requireWOForIssue":
                        return _requireWOForIssue;
                    case "_transferInPackageSize":
                        return _transferInPackageSize;
                    case "_trackSpaceOption":
                        return _trackSpaceOption;
                    case "_enableSiteTransfers":
                        return _enableSiteTransfers;
                    case "_cribVendorOption":
                        return _cribVendorOption;
                    case "_cribVendorNumber":
                        return _cribVendorNumber;
                    case "_orderReviewOption":
                        return _orderReviewOption;
                    case "_labelPrinterName":
                        return _labelPrinterName;
                    case "_aTRAlertEMailAddress":
                        return _aTRAlertEMailAddress;
                    case "_comments":
                        return _comments;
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
                        _cribMember = Convert.ToInt16(value);
                        break;
                    case "_name":
                        _name = (String)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_siteNo":
                        _siteNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_cribArea":
                        _cribArea = (String)value;
                        break;
                    case "_cribType":
                        _cribType = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_deviceCrib":
                        _deviceCrib = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_primaryCrib":
                        _primaryCrib = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_cribOrderType":
                        _cribOrderType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_itemCentricOption":
                        _itemCentricOption = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_cribFODOption":
                        _cribFODOption = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_cribStockFromCrib":
                        _cribStockFromCrib = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_returnToCrib":
                        _returnToCrib = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_restrictQtyChangeToATR":
                        _restrictQtyChangeToATR = (Boolean?)value;
                        break;
                    case "_requireWOForIssue":
                        _requireWOForIssue = (Boolean?)value;
                        break;
                    case "_transferInPackageSize":
                        _transferInPackageSize = (Boolean?)value;
                        break;
                    case "_trackSpaceOption":
                        _trackSpaceOption = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_enableSiteTransfers":
                        _enableSiteTransfers = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_cribVendorOption":
                        _cribVendorOption = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_cribVendorNumber":
                        _cribVendorNumber = (String)value;
                        break;
                    case "_orderReviewOption":
                        _orderReviewOption = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_labelPrinterName":
                        _labelPrinterName = (String)value;
                        break;
                    case "_aTRAlertEMailAddress":
                        _aTRAlertEMailAddress = (String)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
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
    /// Property names of <see cref="Crib"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class CribSchema
    {
        public const string FIELDCRIBMEMBER_PROP = "CribMember";
        public const string FIELDNAME_PROP = "Name";
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSITENO_PROP = "SiteNo";
        public const string FIELDCRIBAREA_PROP = "CribArea";
        public const string FIELDCRIBTYPE_PROP = "CribType";
        public const string FIELDDEVICECRIB_PROP = "DeviceCrib";
        public const string FIELDPRIMARYCRIB_PROP = "PrimaryCrib";
        public const string FIELDCRIBORDERTYPE_PROP = "CribOrderType";
        public const string FIELDITEMCENTRICOPTION_PROP = "ItemCentricOption";
        public const string FIELDCRIBFODOPTION_PROP = "CribFODOption";
        public const string FIELDCRIBSTOCKFROMCRIB_PROP = "CribStockFromCrib";
        public const string FIELDRETURNTOCRIB_PROP = "ReturnToCrib";
        public const string FIELDRESTRICTQTYCHANGETOATR_PROP = "RestrictQtyChangeToATR";
        public const string FIELDREQUIREWOFORISSUE_PROP = "RequireWOForIssue";
        public const string FIELDTRANSFERINPACKAGESIZE_PROP = "TransferInPackageSize";
        public const string FIELDTRACKSPACEOPTION_PROP = "TrackSpaceOption";
        public const string FIELDENABLESITETRANSFERS_PROP = "EnableSiteTransfers";
        public const string FIELDCRIBVENDOROPTION_PROP = "CribVendorOption";
        public const string FIELDCRIBVENDORNUMBER_PROP = "CribVendorNumber";
        public const string FIELDORDERREVIEWOPTION_PROP = "OrderReviewOption";
        public const string FIELDLABELPRINTERNAME_PROP = "LabelPrinterName";
        public const string FIELDATRALERTEMAILADDRESS_PROP = "ATRAlertEMailAddress";
        public const string FIELDCOMMENTS_PROP = "Comments";
    }

    /// <summary>
    /// Machine types of a crib, as CRIB.CRIBTYPE holds them.
    /// </summary>
    public enum CribTypes
    {
        Standard = 0,
        KeySuite = 1,
        Mini = 2,
        VTT = 3,
        DispensableInventory = 4,
        Consumables = 5,
        WeighStation = 6,
        WeighInventory = 7,
        Cassetes = 8
    }

    /// <summary>
    /// How a crib orders, as CRIB.CRIBORDERTYPE holds it.
    /// </summary>
    public enum CribOrderTypes
    {
        Standard = 0,
        Replenish = 1,
        COUSTOM = 2
    }

    /// <summary>
    /// CRIB.CRIBFODOPTION values.
    /// </summary>
    public enum CribFodTypes : byte
    {
        NoFOD = 0,
        FOD = 1
    }

    /// <summary>
    /// Supplies and keeps the current crib number of the client (desktop, web session, ...).
    /// </summary>
    public interface ICurrentCribProvider
    {
        event EventHandler CribChanged;
        int CurrentCrib { get; set; }
    }
}
