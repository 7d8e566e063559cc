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
    /// The quantity of an item in a crib, summed over the crib's bins, with the crib's site.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class VCribItemSummary : PersistBase<VCribItemSummary>,
        WelsaZa.IObjectHelper
    {
        #region SummaryKey

        /// <summary>
        /// Gets or sets the value for <see cref="SummaryKey"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.SummaryKey"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public String SummaryKey
        {
            get { return _summaryKey; }
            set
            {
                if (_summaryKey != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDSUMMARYKEY_PROP, _summaryKey, "_summaryKey");
                    _summaryKey = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDSUMMARYKEY_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.Crib"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 0)]
        public Int32? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region Item

        /// <summary>
        /// Gets or sets the value for <see cref="Item"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.Item"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 1)]
        public String Item
        {
            get { return _item; }
            set
            {
                if (_item != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDITEM_PROP, _item, "_item");
                    _item = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDITEM_PROP);
                }
            }
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.SiteID"/>.
        /// </summary>
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region SiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.SiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteNo
        {
            get { return _siteNo; }
            set
            {
                if (_siteNo != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDSITENO_PROP, _siteNo, "_siteNo");
                    _siteNo = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDSITENO_PROP);
                }
            }
        }

        #endregion

        #region SumBinQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="SumBinQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.SumBinQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 2)]
        public Int32? SumBinQuantity
        {
            get { return _sumBinQuantity; }
            set
            {
                if (_sumBinQuantity != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDSUMBINQUANTITY_PROP, _sumBinQuantity, "_sumBinQuantity");
                    _sumBinQuantity = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDSUMBINQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region SumQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="SumQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribItemSummarySchema.SumQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? SumQuantity
        {
            get { return _sumQuantity; }
            set
            {
                if (_sumQuantity != value)
                {
                    OnPropertyChanging(VCribItemSummarySchema.FIELDSUMQUANTITY_PROP, _sumQuantity, "_sumQuantity");
                    _sumQuantity = value;
                    PropertyHasChanged(VCribItemSummarySchema.FIELDSUMQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _summaryKey;//: StringField;
        private Int32? _crib;//: IntegerField;
        private String _item;//: StringField;
        private String _siteID;//: StringField;
        private Int32? _siteNo;//: IntegerField;
        private Int32? _sumBinQuantity;//: IntegerField;
        private Int32? _sumQuantity;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _summaryKey;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_summaryKey";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_summaryKey":
                        return _summaryKey;
                    case "_crib":
                        return _crib;
                    case "_item":
                        return _item;
                    case "_siteID":
                        return _siteID;
                    case "_siteNo":
                        return _siteNo;
                    case "_sumBinQuantity":
                        return _sumBinQuantity;
                    case "_sumQuantity":
                        return _sumQuantity;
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
                    case "_summaryKey":
                        _summaryKey = (String)value;
                        break;
                    case "_crib":
                        _crib = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_siteNo":
                        _siteNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_sumBinQuantity":
                        _sumBinQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_sumQuantity":
                        _sumQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public VCribItemSummary()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="VCribItemSummary"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class VCribItemSummarySchema
    {
        public const string FIELDSUMMARYKEY_PROP = "SummaryKey";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDITEM_PROP = "Item";
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSITENO_PROP = "SiteNo";
        public const string FIELDSUMBINQUANTITY_PROP = "SumBinQuantity";
        public const string FIELDSUMQUANTITY_PROP = "SumQuantity";
    }
}
