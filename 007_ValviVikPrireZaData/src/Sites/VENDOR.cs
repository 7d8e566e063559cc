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
    /// A supplier: name, purchase address and contacts, how orders are sent (order method, EDI format)
    /// and the defaults that new purchase orders take from it.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class VENDOR : PersistBase<VENDOR>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// Whether the supplier's EDI format is the given one.
        /// </summary>
        public bool IsEDIFormat(EdiFormatType format)
        {
            return EDIFormat.GetValueOrDefault() == (int)format;
        }

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.VendorNumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier", 0)]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(VENDORSchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorName

        /// <summary>
        /// Gets or sets the value for <see cref="VendorName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.VendorName"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Name", 1)]
        public String VendorName
        {
            get { return _vendorName; }
            set
            {
                if (_vendorName != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDVENDORNAME_PROP, _vendorName, "_vendorName");
                    _vendorName = value;
                    PropertyHasChanged(VENDORSchema.FIELDVENDORNAME_PROP);
                }
            }
        }

        #endregion

        #region PurchaseAddress1

        /// <summary>
        /// Gets or sets the value for <see cref="PurchaseAddress1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.PurchaseAddress1"/>.
        /// </summary>
        [DataMember]
        public String PurchaseAddress1
        {
            get { return _purchaseAddress1; }
            set
            {
                if (_purchaseAddress1 != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPURCHASEADDRESS1_PROP, _purchaseAddress1, "_purchaseAddress1");
                    _purchaseAddress1 = value;
                    PropertyHasChanged(VENDORSchema.FIELDPURCHASEADDRESS1_PROP);
                }
            }
        }

        #endregion

        #region PurchaseAddress2

        /// <summary>
        /// Gets or sets the value for <see cref="PurchaseAddress2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.PurchaseAddress2"/>.
        /// </summary>
        [DataMember]
        public String PurchaseAddress2
        {
            get { return _purchaseAddress2; }
            set
            {
                if (_purchaseAddress2 != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPURCHASEADDRESS2_PROP, _purchaseAddress2, "_purchaseAddress2");
                    _purchaseAddress2 = value;
                    PropertyHasChanged(VENDORSchema.FIELDPURCHASEADDRESS2_PROP);
                }
            }
        }

        #endregion

        #region PurchaseCity

        /// <summary>
        /// Gets or sets the value for <see cref="PurchaseCity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.PurchaseCity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("City", 2)]
        public String PurchaseCity
        {
            get { return _purchaseCity; }
            set
            {
                if (_purchaseCity != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPURCHASECITY_PROP, _purchaseCity, "_purchaseCity");
                    _purchaseCity = value;
                    PropertyHasChanged(VENDORSchema.FIELDPURCHASECITY_PROP);
                }
            }
        }

        #endregion

        #region PurchaseState

        /// <summary>
        /// Gets or sets the value for <see cref="PurchaseState"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.PurchaseState"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("State", 3)]
        public String PurchaseState
        {
            get { return _purchaseState; }
            set
            {
                if (_purchaseState != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPURCHASESTATE_PROP, _purchaseState, "_purchaseState");
                    _purchaseState = value;
                    PropertyHasChanged(VENDORSchema.FIELDPURCHASESTATE_PROP);
                }
            }
        }

        #endregion

        #region PurchaseZip

        /// <summary>
        /// Gets or sets the value for <see cref="PurchaseZip"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.PurchaseZip"/>.
        /// </summary>
        [DataMember]
        public String PurchaseZip
        {
            get { return _purchaseZip; }
            set
            {
                if (_purchaseZip != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPURCHASEZIP_PROP, _purchaseZip, "_purchaseZip");
                    _purchaseZip = value;
                    PropertyHasChanged(VENDORSchema.FIELDPURCHASEZIP_PROP);
                }
            }
        }

        #endregion

        #region Phone

        /// <summary>
        /// Gets or sets the value for <see cref="Phone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.Phone"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Phone", 4)]
        public String Phone
        {
            get { return _phone; }
            set
            {
                if (_phone != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPHONE_PROP, _phone, "_phone");
                    _phone = value;
                    PropertyHasChanged(VENDORSchema.FIELDPHONE_PROP);
                }
            }
        }

        #endregion

        #region FaxPhone

        /// <summary>
        /// Gets or sets the value for <see cref="FaxPhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.FaxPhone"/>.
        /// </summary>
        [DataMember]
        public String FaxPhone
        {
            get { return _faxPhone; }
            set
            {
                if (_faxPhone != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDFAXPHONE_PROP, _faxPhone, "_faxPhone");
                    _faxPhone = value;
                    PropertyHasChanged(VENDORSchema.FIELDFAXPHONE_PROP);
                }
            }
        }

        #endregion

        #region EDIPhone

        /// <summary>
        /// Gets or sets the value for <see cref="EDIPhone"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.EDIPhone"/>.
        /// </summary>
        [DataMember]
        public String EDIPhone
        {
            get { return _eDIPhone; }
            set
            {
                if (_eDIPhone != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDEDIPHONE_PROP, _eDIPhone, "_eDIPhone");
                    _eDIPhone = value;
                    PropertyHasChanged(VENDORSchema.FIELDEDIPHONE_PROP);
                }
            }
        }

        #endregion

        #region EMailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="EMailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.EMailAddress"/>.
        /// </summary>
        [DataMember]
        public String EMailAddress
        {
            get { return _eMailAddress; }
            set
            {
                if (_eMailAddress != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDEMAILADDRESS_PROP, _eMailAddress, "_eMailAddress");
                    _eMailAddress = value;
                    PropertyHasChanged(VENDORSchema.FIELDEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region VendorPO

        /// <summary>
        /// Gets or sets the value for <see cref="VendorPO"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.VendorPO"/>.
        /// </summary>
        [DataMember]
        public String VendorPO
        {
            get { return _vendorPO; }
            set
            {
                if (_vendorPO != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDVENDORPO_PROP, _vendorPO, "_vendorPO");
                    _vendorPO = value;
                    PropertyHasChanged(VENDORSchema.FIELDVENDORPO_PROP);
                }
            }
        }

        #endregion

        #region Daterequired

        /// <summary>
        /// Gets or sets the value for <see cref="Daterequired"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.Daterequired"/>.
        /// </summary>
        [DataMember]
        public String Daterequired
        {
            get { return _daterequired; }
            set
            {
                if (_daterequired != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDDATEREQUIRED_PROP, _daterequired, "_daterequired");
                    _daterequired = value;
                    PropertyHasChanged(VENDORSchema.FIELDDATEREQUIRED_PROP);
                }
            }
        }

        #endregion

        #region Shipping

        /// <summary>
        /// Gets or sets the value for <see cref="Shipping"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.Shipping"/>.
        /// </summary>
        [DataMember]
        public String Shipping
        {
            get { return _shipping; }
            set
            {
                if (_shipping != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDSHIPPING_PROP, _shipping, "_shipping");
                    _shipping = value;
                    PropertyHasChanged(VENDORSchema.FIELDSHIPPING_PROP);
                }
            }
        }

        #endregion

        #region Terms

        /// <summary>
        /// Gets or sets the value for <see cref="Terms"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.Terms"/>.
        /// </summary>
        [DataMember]
        public String Terms
        {
            get { return _terms; }
            set
            {
                if (_terms != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDTERMS_PROP, _terms, "_terms");
                    _terms = value;
                    PropertyHasChanged(VENDORSchema.FIELDTERMS_PROP);
                }
            }
        }

        #endregion

        #region POComment

        /// <summary>
        /// Gets or sets the value for <see cref="POComment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.POComment"/>.
        /// </summary>
        [DataMember]
        public String POComment
        {
            get { return _pOComment; }
            set
            {
                if (_pOComment != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPOCOMMENT_PROP, _pOComment, "_pOComment");
                    _pOComment = value;
                    PropertyHasChanged(VENDORSchema.FIELDPOCOMMENT_PROP);
                }
            }
        }

        #endregion

        #region POPrinterName

        /// <summary>
        /// Gets or sets the value for <see cref="POPrinterName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.POPrinterName"/>.
        /// </summary>
        [DataMember]
        public String POPrinterName
        {
            get { return _pOPrinterName; }
            set
            {
                if (_pOPrinterName != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPOPRINTERNAME_PROP, _pOPrinterName, "_pOPrinterName");
                    _pOPrinterName = value;
                    PropertyHasChanged(VENDORSchema.FIELDPOPRINTERNAME_PROP);
                }
            }
        }

        #endregion

        #region POReleaseNumber

        /// <summary>
        /// Gets or sets the value for <see cref="POReleaseNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.POReleaseNumber"/>.
        /// </summary>
        [DataMember]
        public Int32? POReleaseNumber
        {
            get { return _pOReleaseNumber; }
            set
            {
                if (_pOReleaseNumber != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDPORELEASENUMBER_PROP, _pOReleaseNumber, "_pOReleaseNumber");
                    _pOReleaseNumber = value;
                    PropertyHasChanged(VENDORSchema.FIELDPORELEASENUMBER_PROP);
                }
            }
        }

        #endregion

        #region OrderMethod

        /// <summary>
        /// Gets or sets the value for <see cref="OrderMethod"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.OrderMethod"/>.
        /// </summary>
        [DataMember]
        public Int32? OrderMethod
        {
            get { return _orderMethod; }
            set
            {
                if (_orderMethod != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDORDERMETHOD_PROP, _orderMethod, "_orderMethod");
                    _orderMethod = value;
                    PropertyHasChanged(VENDORSchema.FIELDORDERMETHOD_PROP);
                }
            }
        }

        #endregion

        #region EDIFormat

        /// <summary>
        /// Gets or sets the value for <see cref="EDIFormat"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.EDIFormat"/>.
        /// </summary>
        [DataMember]
        public Int32? EDIFormat
        {
            get { return _eDIFormat; }
            set
            {
                if (_eDIFormat != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDEDIFORMAT_PROP, _eDIFormat, "_eDIFormat");
                    _eDIFormat = value;
                    PropertyHasChanged(VENDORSchema.FIELDEDIFORMAT_PROP);
                }
            }
        }

        #endregion

        #region OverrideRptRexPO

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideRptRexPO"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.OverrideRptRexPO"/>.
        /// </summary>
        [DataMember]
        public String OverrideRptRexPO
        {
            get { return _overrideRptRexPO; }
            set
            {
                if (_overrideRptRexPO != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDOVERRIDERPTREXPO_PROP, _overrideRptRexPO, "_overrideRptRexPO");
                    _overrideRptRexPO = value;
                    PropertyHasChanged(VENDORSchema.FIELDOVERRIDERPTREXPO_PROP);
                }
            }
        }

        #endregion

        #region MinAmount

        /// <summary>
        /// Gets or sets the value for <see cref="MinAmount"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.MinAmount"/>.
        /// </summary>
        [DataMember]
        public Int32? MinAmount
        {
            get { return _minAmount; }
            set
            {
                if (_minAmount != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDMINAMOUNT_PROP, _minAmount, "_minAmount");
                    _minAmount = value;
                    PropertyHasChanged(VENDORSchema.FIELDMINAMOUNT_PROP);
                }
            }
        }

        #endregion

        #region OvrAutoPurchaseDays

        /// <summary>
        /// Gets or sets the value for <see cref="OvrAutoPurchaseDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.OvrAutoPurchaseDays"/>.
        /// </summary>
        [DataMember]
        public Int32? OvrAutoPurchaseDays
        {
            get { return _ovrAutoPurchaseDays; }
            set
            {
                if (_ovrAutoPurchaseDays != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDOVRAUTOPURCHASEDAYS_PROP, _ovrAutoPurchaseDays, "_ovrAutoPurchaseDays");
                    _ovrAutoPurchaseDays = value;
                    PropertyHasChanged(VENDORSchema.FIELDOVRAUTOPURCHASEDAYS_PROP);
                }
            }
        }

        #endregion

        #region VendorInactive

        /// <summary>
        /// Gets or sets the value for <see cref="VendorInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VENDORSchema.VendorInactive"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Inactive", 5)]
        public Boolean? VendorInactive
        {
            get { return _vendorInactive; }
            set
            {
                if (_vendorInactive != value)
                {
                    OnPropertyChanging(VENDORSchema.FIELDVENDORINACTIVE_PROP, _vendorInactive, "_vendorInactive");
                    _vendorInactive = value;
                    PropertyHasChanged(VENDORSchema.FIELDVENDORINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _vendorNumber;//: StringField;
        private String _vendorName;//: StringField;
        private String _purchaseAddress1;//: StringField;
        private String _purchaseAddress2;//: StringField;
        private String _purchaseCity;//: StringField;
        private String _purchaseState;//: StringField;
        private String _purchaseZip;//: StringField;
        private String _phone;//: StringField;
        private String _faxPhone;//: StringField;
        private String _eDIPhone;//: StringField;
        private String _eMailAddress;//: StringField;
        private String _vendorPO;//: StringField;
        private String _daterequired;//: StringField;
        private String _shipping;//: StringField;
        private String _terms;//: StringField;
        private String _pOComment;//: StringField;
        private String _pOPrinterName;//: StringField;
        private Int32? _pOReleaseNumber;//: IntegerField;
        private Int32? _orderMethod;//: IntegerField;
        private Int32? _eDIFormat;//: IntegerField;
        private String _overrideRptRexPO;//: StringField;
        private Int32? _minAmount;//: IntegerField;
        private Int32? _ovrAutoPurchaseDays;//: IntegerField;
        private Boolean? _vendorInactive;//: FlagField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _vendorNumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_vendorNumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_vendorNumber":
                        return _vendorNumber;
                    case "_vendorName":
                        return _vendorName;
                    case "_purchaseAddress1":
                        return _purchaseAddress1;
                    case "_purchaseAddress2":
                        return _purchaseAddress2;
                    case "_purchaseCity":
                        return _purchaseCity;
                    case "_purchaseState":
                        return _purchaseState;
                    case "_purchaseZip":
                        return _purchaseZip;
                    case "_phone":
                        return _phone;
                    case "_faxPhone":
                        return _faxPhone;
                    case "_eDIPhone":
                        return _eDIPhone;
                    case "_eMailAddress":
                        return _eMailAddress;
                    case "_vendorPO":
                        return _vendorPO;
                    case "_daterequired":
                        return _daterequired;
                    case "_shipping":
                        return _shipping;
                    case "_terms":
                        return _terms;
                    case "_pOComment":
                        return _pOComment;
                    case "_pOPrinterName":
                        return _pOPrinterName;
                    case "_pOReleaseNumber":
                        return _pOReleaseNumber;
                    case "_orderMethod":
                        return _orderMethod;
                    case "_eDIFormat":
                        return _eDIFormat;
                    case "_overrideRptRexPO":
                        return _overrideRptRexPO;
                    case "_minAmount":
                        return _minAmount;
                    case "_ovrAutoPurchaseDays":
                        return _ovrAutoPurchaseDays;
                    case "_vendorInactive":
                        return _vendorInactive;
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
                    case "_vendorNumber":
                        _vendorNumber = (String)value;
                        break;
                    case "_vendorName":
                        _vendorName = (String)value;
                        break;
                    case "_purchaseAddress1":
                        _purchaseAddress1 = (String)value;
                        break;
                    case "_purchaseAddress2":
                        _purchaseAddress2 = (String)value;
                        break;
                    case "_purchaseCity":
                        _purchaseCity = (String)value;
                        break;
                    case "_purchaseState":
                        _purchaseState = (String)value;
                        break;
                    case "_purchaseZip":
                        _purchaseZip = (String)value;
                        break;
                    case "_phone":
                        _phone = (String)value;
                        break;
                    case "_faxPhone":
                        _faxPhone = (String)value;
                        break;
                    case "_eDIPhone":
                        _eDIPhone = (String)value;
                        break;
                    case "_eMailAddress":
                        _eMailAddress = (String)value;
                        break;
                    case "_vendorPO":
                        _vendorPO = (String)value;
                        break;
                    case "_daterequired":
                        _daterequired = (String)value;
                        break;
                    case "_shipping":
                        _shipping = (String)value;
                        break;
                    case "_terms":
                        _terms = (String)value;
                        break;
                    case "_pOComment":
                        _pOComment = (String)value;
                        break;
                    case "_pOPrinterName":
                        _pOPrinterName = (String)value;
                        break;
                    case "_pOReleaseNumber":
                        _pOReleaseNumber = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_orderMethod":
                        _orderMethod = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_eDIFormat":
                        _eDIFormat = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_overrideRptRexPO":
                        _overrideRptRexPO = (String)value;
                        break;
                    case "_minAmount":
                        _minAmount = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_ovrAutoPurchaseDays":
                        _ovrAutoPurchaseDays = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_vendorInactive":
                        _vendorInactive = (Boolean?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public VENDOR()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="VENDOR"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class VENDORSchema
    {
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";
        public const string FIELDVENDORNAME_PROP = "VendorName";
        public const string FIELDPURCHASEADDRESS1_PROP = "PurchaseAddress1";
        public const string FIELDPURCHASEADDRESS2_PROP = "PurchaseAddress2";
        public const string FIELDPURCHASECITY_PROP = "PurchaseCity";
        public const string FIELDPURCHASESTATE_PROP = "PurchaseState";
        public const string FIELDPURCHASEZIP_PROP = "PurchaseZip";
        public const string FIELDPHONE_PROP = "Phone";
        public const string FIELDFAXPHONE_PROP = "FaxPhone";
        public const string FIELDEDIPHONE_PROP = "EDIPhone";
        public const string FIELDEMAILADDRESS_PROP = "EMailAddress";
        public const string FIELDVENDORPO_PROP = "VendorPO";
        public const string FIELDDATEREQUIRED_PROP = "Daterequired";
        public const string FIELDSHIPPING_PROP = "Shipping";
        public const string FIELDTERMS_PROP = "Terms";
        public const string FIELDPOCOMMENT_PROP = "POComment";
        public const string FIELDPOPRINTERNAME_PROP = "POPrinterName";
        public const string FIELDPORELEASENUMBER_PROP = "POReleaseNumber";
        public const string FIELDORDERMETHOD_PROP = "OrderMethod";
        public const string FIELDEDIFORMAT_PROP = "EDIFormat";
        public const string FIELDOVERRIDERPTREXPO_PROP = "OverrideRptRexPO";
        public const string FIELDMINAMOUNT_PROP = "MinAmount";
        public const string FIELDOVRAUTOPURCHASEDAYS_PROP = "OvrAutoPurchaseDays";
        public const string FIELDVENDORINACTIVE_PROP = "VendorInactive";
    }

    /// <summary>
    /// VENDOR.EDIFORMAT values.
    /// </summary>
    public enum EdiFormatType
    {
        None = 0,
        Prophet21 = 1,
        Prophet21Interface = 2
    }
}
