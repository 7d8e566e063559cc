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
    /// A price change waiting on a bin: once the bin's older stock (Quantity) is used up, the bin takes
    /// this issue price, price type and consignment state.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class PendingPrice : PersistBase<PendingPrice>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// Gives the bin this price, price type and consignment state and takes the pending price
        /// off the bin's list (it is deleted when the bin is saved).
        /// </summary>
        public void ApplyPriceChange(STATION station)
        {
            if (PriceType.HasValue)
            {
                station.PriceType = PriceType;
            }
            station.OverrideIssuePrice = IssuePrice;
            station.Consignment = Consignment;
            station.PendingPriceList.Remove(this);
        }

        /// <summary>
        /// Averages the pending issue price with quantity more units at unitCost; with save the
        /// row is written in the transaction.
        /// </summary>
        public void ComputeNewAverageCost(TransactionContext transaction, int quantity, decimal unitCost, bool save)
        {
            int oldQuantity = Quantity.GetValueOrDefault();
            int total = oldQuantity + quantity;
            if (total != 0)
            {
                IssuePrice = ((IssuePrice.GetValueOrDefault() * oldQuantity) + (unitCost * quantity)) / total;
            }
            Quantity = total;
            if (save)
            {
                Update(transaction);
            }
        }

        #region PendingPriceNo

        /// <summary>
        /// Gets or sets the value for <see cref="PendingPriceNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.PendingPriceNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 PendingPriceNo
        {
            get { return _pendingPriceNo; }
            set
            {
                if (_pendingPriceNo != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDPENDINGPRICENO_PROP, _pendingPriceNo, "_pendingPriceNo");
                    _pendingPriceNo = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDPENDINGPRICENO_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region IssuePrice

        /// <summary>
        /// Gets or sets the value for <see cref="IssuePrice"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.IssuePrice"/>.
        /// </summary>
        [DataMember]
        public Decimal? IssuePrice
        {
            get { return _issuePrice; }
            set
            {
                if (_issuePrice != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDISSUEPRICE_PROP, _issuePrice, "_issuePrice");
                    _issuePrice = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDISSUEPRICE_PROP);
                }
            }
        }

        #endregion

        #region PriceType

        /// <summary>
        /// Gets or sets the value for <see cref="PriceType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.PriceType"/>.
        /// </summary>
        [DataMember]
        public Int16? PriceType
        {
            get { return _priceType; }
            set
            {
                if (_priceType != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDPRICETYPE_PROP, _priceType, "_priceType");
                    _priceType = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDPRICETYPE_PROP);
                }
            }
        }

        #endregion

        #region Consignment

        /// <summary>
        /// Gets or sets the value for <see cref="Consignment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.Consignment"/>.
        /// </summary>
        [DataMember]
        public Int32? Consignment
        {
            get { return _consignment; }
            set
            {
                if (_consignment != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDCONSIGNMENT_PROP, _consignment, "_consignment");
                    _consignment = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDCONSIGNMENT_PROP);
                }
            }
        }

        #endregion

        #region DateCreated

        /// <summary>
        /// Gets or sets the value for <see cref="DateCreated"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.DateCreated"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateCreated
        {
            get { return _dateCreated; }
            set
            {
                if (_dateCreated != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDDATECREATED_PROP, _dateCreated, "_dateCreated");
                    _dateCreated = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDDATECREATED_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _pendingPriceNo;//: IntegerField;
        private String _cribBin;//: StringField;
        private Int32? _quantity;//: IntegerField;
        private Decimal? _issuePrice;//: DecimalField;
        private Int16? _priceType;//: ShortField;
        private Int32? _consignment;//: IntegerField;
        private DateTime? _dateCreated;//: AnsiDateTimeField;
        private String _employeeID;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _pendingPriceNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_pendingPriceNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_pendingPriceNo":
                        return _pendingPriceNo;
                    case "_cribBin":
                        return _cribBin;
                    case "_quantity":
                        return _quantity;
                    case "_issuePrice":
                        return _issuePrice;
                    case "_priceType":
                        return _priceType;
                    case "_consignment":
                        return _consignment;
                    case "_dateCreated":
                        return _dateCreated;
                    case "_employeeID":
                        return _employeeID;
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
                    case "_pendingPriceNo":
                        _pendingPriceNo = Convert.ToInt32(value);
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_quantity":
                        _quantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_issuePrice":
                        _issuePrice = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_priceType":
                        _priceType = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_consignment":
                        _consignment = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_dateCreated":
                        _dateCreated = (DateTime?)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public PendingPrice()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="PendingPrice"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class PendingPriceSchema
    {
        public const string FIELDPENDINGPRICENO_PROP = "PendingPriceNo";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDISSUEPRICE_PROP = "IssuePrice";
        public const string FIELDPRICETYPE_PROP = "PriceType";
        public const string FIELDCONSIGNMENT_PROP = "Consignment";
        public const string FIELDDATECREATED_PROP = "DateCreated";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
    }
}
