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

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The payment receipt of a transaction paid by card: dates, recipient, card, taxes with their labels, total, order (authorization) id, and whether it is mailed automatically.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TransReceipt : PersistBase<TransReceipt>,
        WelsaZa.IObjectHelper
    {
        #region TransReceiptNo

        /// <summary>
        /// Gets or sets the value for <see cref="TransReceiptNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.TransReceiptNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 TransReceiptNo
        {
            get { return _transReceiptNo; }
            set
            {
                if (_transReceiptNo != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTRANSRECEIPTNO_PROP, _transReceiptNo, "_transReceiptNo");
                    _transReceiptNo = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTRANSRECEIPTNO_PROP);
                }
            }
        }

        #endregion

        #region TransNo

        /// <summary>
        /// Gets or sets the value for <see cref="TransNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.TransNo"/>.
        /// </summary>
        [DataMember]
        public Int32? TransNo
        {
            get { return _transNo; }
            set
            {
                if (_transNo != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTRANSNO_PROP, _transNo, "_transNo");
                    _transNo = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTRANSNO_PROP);
                }
            }
        }

        #endregion

        #region TransactionDate

        /// <summary>
        /// Gets or sets the value for <see cref="TransactionDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.TransactionDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? TransactionDate
        {
            get { return _transactionDate; }
            set
            {
                if (_transactionDate != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTRANSACTIONDATE_PROP, _transactionDate, "_transactionDate");
                    _transactionDate = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTRANSACTIONDATE_PROP);
                }
            }
        }

        #endregion

        #region PostDate

        /// <summary>
        /// Gets or sets the value for <see cref="PostDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.PostDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? PostDate
        {
            get { return _postDate; }
            set
            {
                if (_postDate != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDPOSTDATE_PROP, _postDate, "_postDate");
                    _postDate = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDPOSTDATE_PROP);
                }
            }
        }

        #endregion

        #region RecipientName

        /// <summary>
        /// Gets or sets the value for <see cref="RecipientName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.RecipientName"/>.
        /// </summary>
        [DataMember]
        public String RecipientName
        {
            get { return _recipientName; }
            set
            {
                if (_recipientName != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDRECIPIENTNAME_PROP, _recipientName, "_recipientName");
                    _recipientName = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDRECIPIENTNAME_PROP);
                }
            }
        }

        #endregion

        #region EmailAddress

        /// <summary>
        /// Gets or sets the value for <see cref="EmailAddress"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.EmailAddress"/>.
        /// </summary>
        [DataMember]
        public String EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (_emailAddress != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDEMAILADDRESS_PROP, _emailAddress, "_emailAddress");
                    _emailAddress = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDEMAILADDRESS_PROP);
                }
            }
        }

        #endregion

        #region CardNumber

        /// <summary>
        /// Gets or sets the value for <see cref="CardNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.CardNumber"/>.
        /// </summary>
        [DataMember]
        public String CardNumber
        {
            get { return _cardNumber; }
            set
            {
                if (_cardNumber != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDCARDNUMBER_PROP, _cardNumber, "_cardNumber");
                    _cardNumber = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDCARDNUMBER_PROP);
                }
            }
        }

        #endregion

        #region CardType

        /// <summary>
        /// Gets or sets the value for <see cref="CardType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.CardType"/>.
        /// </summary>
        [DataMember]
        public String CardType
        {
            get { return _cardType; }
            set
            {
                if (_cardType != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDCARDTYPE_PROP, _cardType, "_cardType");
                    _cardType = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDCARDTYPE_PROP);
                }
            }
        }

        #endregion

        #region AuthorizationType

        /// <summary>
        /// Gets or sets the value for <see cref="AuthorizationType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.AuthorizationType"/>.
        /// </summary>
        [DataMember]
        public String AuthorizationType
        {
            get { return _authorizationType; }
            set
            {
                if (_authorizationType != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDAUTHORIZATIONTYPE_PROP, _authorizationType, "_authorizationType");
                    _authorizationType = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDAUTHORIZATIONTYPE_PROP);
                }
            }
        }

        #endregion

        #region OrderID

        /// <summary>
        /// Gets or sets the value for <see cref="OrderID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.OrderID"/>.
        /// </summary>
        [DataMember]
        public String OrderID
        {
            get { return _orderID; }
            set
            {
                if (_orderID != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDORDERID_PROP, _orderID, "_orderID");
                    _orderID = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDORDERID_PROP);
                }
            }
        }

        #endregion

        #region Tax1Label

        /// <summary>
        /// Gets or sets the value for <see cref="Tax1Label"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.Tax1Label"/>.
        /// </summary>
        [DataMember]
        public String Tax1Label
        {
            get { return _tax1Label; }
            set
            {
                if (_tax1Label != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTAX1LABEL_PROP, _tax1Label, "_tax1Label");
                    _tax1Label = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTAX1LABEL_PROP);
                }
            }
        }

        #endregion

        #region Tax2Label

        /// <summary>
        /// Gets or sets the value for <see cref="Tax2Label"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.Tax2Label"/>.
        /// </summary>
        [DataMember]
        public String Tax2Label
        {
            get { return _tax2Label; }
            set
            {
                if (_tax2Label != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTAX2LABEL_PROP, _tax2Label, "_tax2Label");
                    _tax2Label = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTAX2LABEL_PROP);
                }
            }
        }

        #endregion

        #region Tax3Label

        /// <summary>
        /// Gets or sets the value for <see cref="Tax3Label"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.Tax3Label"/>.
        /// </summary>
        [DataMember]
        public String Tax3Label
        {
            get { return _tax3Label; }
            set
            {
                if (_tax3Label != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTAX3LABEL_PROP, _tax3Label, "_tax3Label");
                    _tax3Label = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTAX3LABEL_PROP);
                }
            }
        }

        #endregion

        #region SalesTax1

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTax1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.SalesTax1"/>.
        /// </summary>
        [DataMember]
        public Decimal? SalesTax1
        {
            get { return _salesTax1; }
            set
            {
                if (_salesTax1 != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDSALESTAX1_PROP, _salesTax1, "_salesTax1");
                    _salesTax1 = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDSALESTAX1_PROP);
                }
            }
        }

        #endregion

        #region SalesTax2

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTax2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.SalesTax2"/>.
        /// </summary>
        [DataMember]
        public Decimal? SalesTax2
        {
            get { return _salesTax2; }
            set
            {
                if (_salesTax2 != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDSALESTAX2_PROP, _salesTax2, "_salesTax2");
                    _salesTax2 = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDSALESTAX2_PROP);
                }
            }
        }

        #endregion

        #region SalesTax3

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTax3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.SalesTax3"/>.
        /// </summary>
        [DataMember]
        public Decimal? SalesTax3
        {
            get { return _salesTax3; }
            set
            {
                if (_salesTax3 != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDSALESTAX3_PROP, _salesTax3, "_salesTax3");
                    _salesTax3 = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDSALESTAX3_PROP);
                }
            }
        }

        #endregion

        #region Total

        /// <summary>
        /// Gets or sets the value for <see cref="Total"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.Total"/>.
        /// </summary>
        [DataMember]
        public Decimal? Total
        {
            get { return _total; }
            set
            {
                if (_total != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDTOTAL_PROP, _total, "_total");
                    _total = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDTOTAL_PROP);
                }
            }
        }

        #endregion

        #region AutoSend

        /// <summary>
        /// Gets or sets the value for <see cref="AutoSend"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReceiptSchema.AutoSend"/>.
        /// </summary>
        [DataMember]
        public Boolean? AutoSend
        {
            get { return _autoSend; }
            set
            {
                if (_autoSend != value)
                {
                    OnPropertyChanging(TransReceiptSchema.FIELDAUTOSEND_PROP, _autoSend, "_autoSend");
                    _autoSend = value;
                    PropertyHasChanged(TransReceiptSchema.FIELDAUTOSEND_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _transReceiptNo;
        private Int32? _transNo;
        private DateTime? _transactionDate;
        private DateTime? _postDate;
        private String _recipientName;
        private String _emailAddress;
        private String _cardNumber;
        private String _cardType;
        private String _authorizationType;
        private String _orderID;
        private String _tax1Label;
        private String _tax2Label;
        private String _tax3Label;
        private Decimal? _salesTax1;
        private Decimal? _salesTax2;
        private Decimal? _salesTax3;
        private Decimal? _total;
        private Boolean? _autoSend;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _transReceiptNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_transReceiptNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_transReceiptNo":
                        return _transReceiptNo;
                    case "_transNo":
                        return _transNo;
                    case "_transactionDate":
                        return _transactionDate;
                    case "_postDate":
                        return _postDate;
                    case "_recipientName":
                        return _recipientName;
                    case "_emailAddress":
                        return _emailAddress;
                    case "_cardNumber":
                        return _cardNumber;
                    case "_cardType":
                        return _cardType;
                    case "_authorizationType":
                        return _authorizationType;
                    case "_orderID":
                        return _orderID;
                    case "_tax1Label":
                        return _tax1Label;
                    case "_tax2Label":
                        return _tax2Label;
                    case "_tax3Label":
                        return _tax3Label;
                    case "_salesTax1":
                        return _salesTax1;
                    case "_salesTax2":
                        return _salesTax2;
                    case "_salesTax3":
                        return _salesTax3;
                    case "_total":
                        return _total;
                    case "_autoSend":
                        return _autoSend;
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
                    case "_transReceiptNo":
                        _transReceiptNo = (Int32)value;
                        break;
                    case "_transNo":
                        _transNo = (Int32?)value;
                        break;
                    case "_transactionDate":
                        _transactionDate = (DateTime?)value;
                        break;
                    case "_postDate":
                        _postDate = (DateTime?)value;
                        break;
                    case "_recipientName":
                        _recipientName = (String)value;
                        break;
                    case "_emailAddress":
                        _emailAddress = (String)value;
                        break;
                    case "_cardNumber":
                        _cardNumber = (String)value;
                        break;
                    case "_cardType":
                        _cardType = (String)value;
                        break;
                    case "_authorizationType":
                        _authorizationType = (String)value;
                        break;
                    case "_orderID":
                        _orderID = (String)value;
                        break;
                    case "_tax1Label":
                        _tax1Label = (String)value;
                        break;
                    case "_tax2Label":
                        _tax2Label = (String)value;
                        break;
                    case "_tax3Label":
                        _tax3Label = (String)value;
                        break;
                    case "_salesTax1":
                        _salesTax1 = (Decimal?)value;
                        break;
                    case "_salesTax2":
                        _salesTax2 = (Decimal?)value;
                        break;
                    case "_salesTax3":
                        _salesTax3 = (Decimal?)value;
                        break;
                    case "_total":
                        _total = (Decimal?)value;
                        break;
                    case "_autoSend":
                        _autoSend = (Boolean?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public TransReceipt()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="TransReceipt"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class TransReceiptSchema
    {
        public const string FIELDTRANSRECEIPTNO_PROP = "TransReceiptNo";
        public const string FIELDTRANSNO_PROP = "TransNo";
        public const string FIELDTRANSACTIONDATE_PROP = "TransactionDate";
        public const string FIELDPOSTDATE_PROP = "PostDate";
        public const string FIELDRECIPIENTNAME_PROP = "RecipientName";
        public const string FIELDEMAILADDRESS_PROP = "EmailAddress";
        public const string FIELDCARDNUMBER_PROP = "CardNumber";
        public const string FIELDCARDTYPE_PROP = "CardType";
        public const string FIELDAUTHORIZATIONTYPE_PROP = "AuthorizationType";
        public const string FIELDORDERID_PROP = "OrderID";
        public const string FIELDTAX1LABEL_PROP = "Tax1Label";
        public const string FIELDTAX2LABEL_PROP = "Tax2Label";
        public const string FIELDTAX3LABEL_PROP = "Tax3Label";
        public const string FIELDSALESTAX1_PROP = "SalesTax1";
        public const string FIELDSALESTAX2_PROP = "SalesTax2";
        public const string FIELDSALESTAX3_PROP = "SalesTax3";
        public const string FIELDTOTAL_PROP = "Total";
        public const string FIELDAUTOSEND_PROP = "AutoSend";
        public const string TransReceiptNo = "TRANSRECEIPTNO";
        public const string TransNo = "TRANSNO";
        public const string TransactionDate = "TRANSACTIONDATE";
        public const string PostDate = "POSTDATE";
        public const string RecipientName = "RECIPIENTNAME";
        public const string EmailAddress = "EMAILADDRESS";
        public const string CardNumber = "CARDNUMBER";
        public const string CardType = "CARDTYPE";
        public const string AuthorizationType = "AUTHORIZATIONTYPE";
        public const string OrderID = "ORDERID";
        public const string Tax1Label = "TAX1LABEL";
        public const string Tax2Label = "TAX2LABEL";
        public const string Tax3Label = "TAX3LABEL";
        public const string SalesTax1 = "SALESTAX1";
        public const string SalesTax2 = "SALESTAX2";
        public const string SalesTax3 = "SALESTAX3";
        public const string Total = "TOTAL";
        public const string AutoSend = "AUTOSEND";
    }
}
