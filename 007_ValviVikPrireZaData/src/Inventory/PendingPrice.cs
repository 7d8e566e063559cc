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

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Price change waiting on a bin: the next Quantity issued from the bin go at IssuePrice.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class PendingPrice : PersistBase<PendingPrice>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingPriceSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(PendingPriceSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(PendingPriceSchema.FIELDID_PROP);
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
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 0)]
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
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 1)]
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
        [ValviVik.PrireZa.Util.DisplayColumn("Price", 2)]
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

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _cribBin;//: StringField;
        private Int32? _quantity;//: IntegerField;
        private Decimal? _issuePrice;//: DecimalField;
        private Int16? _priceType;//: ShortField;
        private Int32? _consignment;//: IntegerField;
        private DateTime? _dateCreated;//: AnsiDateTimeField;
        private String _employeeID;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_id";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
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
                // Nulls are ignored while loading, so fields keep the defaults set at construction
                // or creation instead of being cleared.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_issuePrice":
                        _issuePrice = (Decimal?)value;
                        break;
                    case "_priceType":
                        _priceType = (Int16?)value;
                        break;
                    case "_consignment":
                        _consignment = (Int32?)value;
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
            }  // set

        }
        #endregion

        // ctors
        public PendingPrice()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="PendingPrice"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table PENDINGPRICE.
    /// </summary>
    public static class PendingPriceSchema
    {
        public const string TableName = "PENDINGPRICE";

        public const string FIELDID_PROP = "Id";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDISSUEPRICE_PROP = "IssuePrice";
        public const string FIELDPRICETYPE_PROP = "PriceType";
        public const string FIELDCONSIGNMENT_PROP = "Consignment";
        public const string FIELDDATECREATED_PROP = "DateCreated";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";

        public const string Id = "ID";
        public const string CribBin = "CRIBBIN";
        public const string Quantity = "QUANTITY";
        public const string IssuePrice = "ISSUEPRICE";
        public const string PriceType = "PRICETYPE";
        public const string Consignment = "CONSIGNMENT";
        public const string DateCreated = "DATECREATED";
        public const string EmployeeID = "EMPLOYEEID";
    }
}
