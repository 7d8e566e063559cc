using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Csla;
using Csla.Validation;

using WelsaZa;

using System.ComponentModel;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.DW
{
    /// <summary>
    /// A bin as the multi-site data warehouse lists it: the bin with the number and name of its site.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class STATION : PersistBase<STATION>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.CribBin"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 0)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(StationSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.Crib"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 1)]
        public Int16 Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(StationSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region Item

        /// <summary>
        /// Gets or sets the value for <see cref="Item"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.Item"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 2)]
        public String Item
        {
            get { return _item; }
            set
            {
                if (_item != value)
                {
                    OnPropertyChanging(StationSchema.FIELDITEM_PROP, _item, "_item");
                    _item = value;
                    PropertyHasChanged(StationSchema.FIELDITEM_PROP);
                }
            }
        }

        #endregion

        #region BinQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="BinQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.BinQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Bin Qty", 3)]
        public Int32? BinQuantity
        {
            get { return _binQuantity; }
            set
            {
                if (_binQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDBINQUANTITY_PROP, _binQuantity, "_binQuantity");
                    _binQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDBINQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region ExcessQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ExcessQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.ExcessQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? ExcessQuantity
        {
            get { return _excessQuantity; }
            set
            {
                if (_excessQuantity != value)
                {
                    OnPropertyChanging(StationSchema.FIELDEXCESSQUANTITY_PROP, _excessQuantity, "_excessQuantity");
                    _excessQuantity = value;
                    PropertyHasChanged(StationSchema.FIELDEXCESSQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.CINo"/>.
        /// </summary>
        [DataMember]
        public Int32? CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(StationSchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(StationSchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region SiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.SiteNo"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site", 4)]
        public Int32 SiteNo
        {
            get { return _siteNo; }
            set
            {
                if (_siteNo != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSITENO_PROP, _siteNo, "_siteNo");
                    _siteNo = value;
                    PropertyHasChanged(StationSchema.FIELDSITENO_PROP);
                }
            }
        }

        #endregion

        #region SiteName

        /// <summary>
        /// Gets or sets the value for <see cref="SiteName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.StationSchema.SiteName"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Site Name", 5)]
        public String SiteName
        {
            get { return _siteName; }
            set
            {
                if (_siteName != value)
                {
                    OnPropertyChanging(StationSchema.FIELDSITENAME_PROP, _siteName, "_siteName");
                    _siteName = value;
                    PropertyHasChanged(StationSchema.FIELDSITENAME_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _cribBin;//: StringField;
        private Int16 _crib;//: ShortField;
        private String _item;//: StringField;
        private Int32? _binQuantity;//: IntegerField;
        private Int32? _excessQuantity;//: IntegerField;
        private Int32? _cINo;//: IntegerField;
        private Int32 _siteNo;//: IntegerField;
        private String _siteName;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _cribBin;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_cribBin";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_cribBin":
                        return _cribBin;
                    case "_crib":
                        return _crib;
                    case "_item":
                        return _item;
                    case "_binQuantity":
                        return _binQuantity;
                    case "_excessQuantity":
                        return _excessQuantity;
                    case "_cINo":
                        return _cINo;
                    case "_siteNo":
                        return _siteNo;
                    case "_siteName":
                        return _siteName;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Nulls are ignored while loading, so fields keep the defaults set at construction
                // or creation instead of being cleared.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_crib":
                        _crib = (Int16)value;
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_binQuantity":
                        _binQuantity = (Int32?)value;
                        break;
                    case "_excessQuantity":
                        _excessQuantity = (Int32?)value;
                        break;
                    case "_cINo":
                        _cINo = (Int32?)value;
                        break;
                    case "_siteNo":
                        _siteNo = (Int32)value;
                        break;
                    case "_siteName":
                        _siteName = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public STATION()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="STATION"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table STATION.
    /// </summary>
    public static class StationSchema
    {
        public const string TableName = "STATION";

        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDITEM_PROP = "Item";
        public const string FIELDBINQUANTITY_PROP = "BinQuantity";
        public const string FIELDEXCESSQUANTITY_PROP = "ExcessQuantity";
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDSITENO_PROP = "SiteNo";
        public const string FIELDSITENAME_PROP = "SiteName";

        public const string CribBin = "CRIBBIN";
        public const string Crib = "CRIB";
        public const string Item = "ITEM";
        public const string BinQuantity = "BINQUANTITY";
        public const string ExcessQuantity = "EXCESSQUANTITY";
        public const string CINo = "CINO";
        public const string SiteNo = "SITENO";
        public const string SiteName = "SITENAME";
    }
}
