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
    /// The stock of an item in a crib as the multi-site data warehouse sums it, with the crib's site (read only).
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.SummaryKey"/>.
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.Crib"/>.
        /// </summary>
        [DataMember]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.Item"/>.
        /// </summary>
        [DataMember]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.SiteID"/>.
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.SiteNo"/>.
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.SumBinQuantity"/>.
        /// </summary>
        [DataMember]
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
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.VCribItemSummarySchema.SumQuantity"/>.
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

        private String _summaryKey;
        private Int32? _crib;
        private String _item;
        private String _siteID;
        private Int32? _siteNo;
        private Int32? _sumBinQuantity;
        private Int32? _sumQuantity;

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
                        _crib = (Int32?)value;
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_siteNo":
                        _siteNo = (Int32?)value;
                        break;
                    case "_sumBinQuantity":
                        _sumBinQuantity = (Int32?)value;
                        break;
                    case "_sumQuantity":
                        _sumQuantity = (Int32?)value;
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
    /// Property names of <see cref="VCribItemSummary"/>, as PropertyHasChanged and the rules take them, and its columns.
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
        public const string SummaryKey = "SUMMARYKEY";
        public const string Crib = "CRIB";
        public const string Item = "ITEM";
        public const string SiteID = "SITEID";
        public const string SiteNo = "SITENO";
        public const string SumBinQuantity = "SUMBINQUANTITY";
        public const string SumQuantity = "SUMQUANTITY";
    }
}
