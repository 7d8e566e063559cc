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
    /// A supplier contract for an item: the supplier's item number, order minimum and case size, the
    /// cost with its quantity price breaks, and the blanket PO it belongs to, if any.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class AltVendor : PersistBase<AltVendor>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// The supplier's name.
        /// </summary>
        [Browsable(false)]
        public string VendorName
        {
            get
            {
                VENDOR v = string.IsNullOrEmpty(VendorNumber) ? null : VENDOR.Get(VendorNumber);
                return v == null ? null : v.VendorName;
            }
        }

        /// <summary>
        /// The number of the blanket PO the contract belongs to.
        /// </summary>
        [Browsable(false)]
        public string BlanketPONumber
        {
            get
            {
                BlanketPO b = BlanketPONo.HasValue ? BlanketPO.Get(BlanketPONo.Value) : null;
                return b == null ? null : b.BlanketNumber;
            }
        }

        /// <summary>
        /// The supplier contracts of an item that may be used: those without a blanket PO or
        /// whose blanket PO has not expired (all with includeExpired), plus the rows altVendorNo
        /// and itemAltVendorNo name. Columns as VALTVENDORWITHBLANKETPO has them.
        /// </summary>
        public static SQLFilterBuilder GetAltVendorListFilter(string vendorNumber, string itemNumber, bool includeExpired, int altVendorNo, int itemAltVendorNo)
        {
            SQLFilterBuilder f = new SQLFilterBuilder();
            f.AppendFormat("ITEMNUMBER = {0}", itemNumber);
            if (!string.IsNullOrEmpty(vendorNumber))
            {
                f.AppendFormat(" AND VENDORNUMBER = {0}", vendorNumber);
            }
            if (!includeExpired)
            {
                f.AppendFormat(" AND (BLANKETPONO IS NULL OR EXPIRATIONDATE IS NULL OR EXPIRATIONDATE >= {0} OR RECNUMBER = {1} OR RECNUMBER = {2})",
                    DateTimeHelper.Now.Date, altVendorNo, itemAltVendorNo);
            }
            return f;
        }

        public static SQLFilterBuilder GetAltVendorListFilter(string itemNumber, bool includeExpired, int altVendorNo, int itemAltVendorNo)
        {
            return GetAltVendorListFilter(null, itemNumber, includeExpired, altVendorNo, itemAltVendorNo);
        }

        #region RecNumber

        /// <summary>
        /// Gets or sets the value for <see cref="RecNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.RecNumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 RecNumber
        {
            get { return _recNumber; }
            set
            {
                if (_recNumber != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDRECNUMBER_PROP, _recNumber, "_recNumber");
                    _recNumber = value;
                    PropertyHasChanged(AltVendorSchema.FIELDRECNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 0)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(AltVendorSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.VendorNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier", 1)]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(AltVendorSchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.VendorItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier Item", 2)]
        public String VendorItemNumber
        {
            get { return _vendorItemNumber; }
            set
            {
                if (_vendorItemNumber != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDVENDORITEMNUMBER_PROP, _vendorItemNumber, "_vendorItemNumber");
                    _vendorItemNumber = value;
                    PropertyHasChanged(AltVendorSchema.FIELDVENDORITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region BlanketPONo

        /// <summary>
        /// Gets or sets the value for <see cref="BlanketPONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BlanketPONo"/>.
        /// </summary>
        [DataMember]
        public Int32? BlanketPONo
        {
            get { return _blanketPONo; }
            set
            {
                if (_blanketPONo != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBLANKETPONO_PROP, _blanketPONo, "_blanketPONo");
                    _blanketPONo = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBLANKETPONO_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region MinOrder

        /// <summary>
        /// Gets or sets the value for <see cref="MinOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.MinOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? MinOrder
        {
            get { return _minOrder; }
            set
            {
                if (_minOrder != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDMINORDER_PROP, _minOrder, "_minOrder");
                    _minOrder = value;
                    PropertyHasChanged(AltVendorSchema.FIELDMINORDER_PROP);
                }
            }
        }

        #endregion

        #region CaseSize

        /// <summary>
        /// Gets or sets the value for <see cref="CaseSize"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.CaseSize"/>.
        /// </summary>
        [DataMember]
        public Int32? CaseSize
        {
            get { return _caseSize; }
            set
            {
                if (_caseSize != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCASESIZE_PROP, _caseSize, "_caseSize");
                    _caseSize = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCASESIZE_PROP);
                }
            }
        }

        #endregion

        #region UnitOfMeasure

        /// <summary>
        /// Gets or sets the value for <see cref="UnitOfMeasure"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.UnitOfMeasure"/>.
        /// </summary>
        [DataMember]
        public String UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                if (_unitOfMeasure != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDUNITOFMEASURE_PROP, _unitOfMeasure, "_unitOfMeasure");
                    _unitOfMeasure = value;
                    PropertyHasChanged(AltVendorSchema.FIELDUNITOFMEASURE_PROP);
                }
            }
        }

        #endregion

        #region Cost

        /// <summary>
        /// Gets or sets the value for <see cref="Cost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Cost", 3)]
        public Decimal? Cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST_PROP, _cost, "_cost");
                    _cost = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST_PROP);
                }
            }
        }

        #endregion

        #region Cost1

        /// <summary>
        /// Gets or sets the value for <see cref="Cost1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost1"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost1
        {
            get { return _cost1; }
            set
            {
                if (_cost1 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST1_PROP, _cost1, "_cost1");
                    _cost1 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST1_PROP);
                }
            }
        }

        #endregion

        #region Cost2

        /// <summary>
        /// Gets or sets the value for <see cref="Cost2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost2"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost2
        {
            get { return _cost2; }
            set
            {
                if (_cost2 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST2_PROP, _cost2, "_cost2");
                    _cost2 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST2_PROP);
                }
            }
        }

        #endregion

        #region Cost3

        /// <summary>
        /// Gets or sets the value for <see cref="Cost3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost3"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost3
        {
            get { return _cost3; }
            set
            {
                if (_cost3 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST3_PROP, _cost3, "_cost3");
                    _cost3 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST3_PROP);
                }
            }
        }

        #endregion

        #region Cost4

        /// <summary>
        /// Gets or sets the value for <see cref="Cost4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost4"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost4
        {
            get { return _cost4; }
            set
            {
                if (_cost4 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST4_PROP, _cost4, "_cost4");
                    _cost4 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST4_PROP);
                }
            }
        }

        #endregion

        #region Cost5

        /// <summary>
        /// Gets or sets the value for <see cref="Cost5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost5"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost5
        {
            get { return _cost5; }
            set
            {
                if (_cost5 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST5_PROP, _cost5, "_cost5");
                    _cost5 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST5_PROP);
                }
            }
        }

        #endregion

        #region Cost6

        /// <summary>
        /// Gets or sets the value for <see cref="Cost6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.Cost6"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost6
        {
            get { return _cost6; }
            set
            {
                if (_cost6 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDCOST6_PROP, _cost6, "_cost6");
                    _cost6 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDCOST6_PROP);
                }
            }
        }

        #endregion

        #region BreakQuantity1

        /// <summary>
        /// Gets or sets the value for <see cref="BreakQuantity1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BreakQuantity1"/>.
        /// </summary>
        [DataMember]
        public Int32? BreakQuantity1
        {
            get { return _breakQuantity1; }
            set
            {
                if (_breakQuantity1 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBREAKQUANTITY1_PROP, _breakQuantity1, "_breakQuantity1");
                    _breakQuantity1 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBREAKQUANTITY1_PROP);
                }
            }
        }

        #endregion

        #region BreakQuantity2

        /// <summary>
        /// Gets or sets the value for <see cref="BreakQuantity2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BreakQuantity2"/>.
        /// </summary>
        [DataMember]
        public Int32? BreakQuantity2
        {
            get { return _breakQuantity2; }
            set
            {
                if (_breakQuantity2 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBREAKQUANTITY2_PROP, _breakQuantity2, "_breakQuantity2");
                    _breakQuantity2 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBREAKQUANTITY2_PROP);
                }
            }
        }

        #endregion

        #region BreakQuantity3

        /// <summary>
        /// Gets or sets the value for <see cref="BreakQuantity3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BreakQuantity3"/>.
        /// </summary>
        [DataMember]
        public Int32? BreakQuantity3
        {
            get { return _breakQuantity3; }
            set
            {
                if (_breakQuantity3 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBREAKQUANTITY3_PROP, _breakQuantity3, "_breakQuantity3");
                    _breakQuantity3 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBREAKQUANTITY3_PROP);
                }
            }
        }

        #endregion

        #region BreakQuantity4

        /// <summary>
        /// Gets or sets the value for <see cref="BreakQuantity4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BreakQuantity4"/>.
        /// </summary>
        [DataMember]
        public Int32? BreakQuantity4
        {
            get { return _breakQuantity4; }
            set
            {
                if (_breakQuantity4 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBREAKQUANTITY4_PROP, _breakQuantity4, "_breakQuantity4");
                    _breakQuantity4 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBREAKQUANTITY4_PROP);
                }
            }
        }

        #endregion

        #region BreakQuantity5

        /// <summary>
        /// Gets or sets the value for <see cref="BreakQuantity5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BreakQuantity5"/>.
        /// </summary>
        [DataMember]
        public Int32? BreakQuantity5
        {
            get { return _breakQuantity5; }
            set
            {
                if (_breakQuantity5 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBREAKQUANTITY5_PROP, _breakQuantity5, "_breakQuantity5");
                    _breakQuantity5 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBREAKQUANTITY5_PROP);
                }
            }
        }

        #endregion

        #region BreakQuantity6

        /// <summary>
        /// Gets or sets the value for <see cref="BreakQuantity6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.BreakQuantity6"/>.
        /// </summary>
        [DataMember]
        public Int32? BreakQuantity6
        {
            get { return _breakQuantity6; }
            set
            {
                if (_breakQuantity6 != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDBREAKQUANTITY6_PROP, _breakQuantity6, "_breakQuantity6");
                    _breakQuantity6 = value;
                    PropertyHasChanged(AltVendorSchema.FIELDBREAKQUANTITY6_PROP);
                }
            }
        }

        #endregion

        #region SalesTaxable

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTaxable"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.SalesTaxable"/>.
        /// </summary>
        [DataMember]
        public Int16? SalesTaxable
        {
            get { return _salesTaxable; }
            set
            {
                if (_salesTaxable != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDSALESTAXABLE_PROP, _salesTaxable, "_salesTaxable");
                    _salesTaxable = value;
                    PropertyHasChanged(AltVendorSchema.FIELDSALESTAXABLE_PROP);
                }
            }
        }

        #endregion

        #region AutoPurchase

        /// <summary>
        /// Gets or sets the value for <see cref="AutoPurchase"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.AutoPurchase"/>.
        /// </summary>
        [DataMember]
        public Byte? AutoPurchase
        {
            get { return _autoPurchase; }
            set
            {
                if (_autoPurchase != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDAUTOPURCHASE_PROP, _autoPurchase, "_autoPurchase");
                    _autoPurchase = value;
                    PropertyHasChanged(AltVendorSchema.FIELDAUTOPURCHASE_PROP);
                }
            }
        }

        #endregion

        #region DistCost

        /// <summary>
        /// Gets or sets the value for <see cref="DistCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.DistCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? DistCost
        {
            get { return _distCost; }
            set
            {
                if (_distCost != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDDISTCOST_PROP, _distCost, "_distCost");
                    _distCost = value;
                    PropertyHasChanged(AltVendorSchema.FIELDDISTCOST_PROP);
                }
            }
        }

        #endregion

        #region PriceExpiration

        /// <summary>
        /// Gets or sets the value for <see cref="PriceExpiration"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AltVendorSchema.PriceExpiration"/>.
        /// </summary>
        [DataMember]
        public DateTime? PriceExpiration
        {
            get { return _priceExpiration; }
            set
            {
                if (_priceExpiration != value)
                {
                    OnPropertyChanging(AltVendorSchema.FIELDPRICEEXPIRATION_PROP, _priceExpiration, "_priceExpiration");
                    _priceExpiration = value;
                    PropertyHasChanged(AltVendorSchema.FIELDPRICEEXPIRATION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _recNumber;//: IntegerField;
        private String _itemNumber;//: StringField;
        private String _vendorNumber;//: StringField;
        private String _vendorItemNumber;//: StringField;
        private Int32? _blanketPONo;//: IntegerField;
        private String _comments;//: StringField;
        private Int32? _minOrder;//: IntegerField;
        private Int32? _caseSize;//: IntegerField;
        private String _unitOfMeasure;//: StringField;
        private Decimal? _cost;//: DecimalField;
        private Decimal? _cost1;//: DecimalField;
        private Decimal? _cost2;//: DecimalField;
        private Decimal? _cost3;//: DecimalField;
        private Decimal? _cost4;//: DecimalField;
        private Decimal? _cost5;//: DecimalField;
        private Decimal? _cost6;//: DecimalField;
        private Int32? _breakQuantity1;//: IntegerField;
        private Int32? _breakQuantity2;//: IntegerField;
        private Int32? _breakQuantity3;//: IntegerField;
        private Int32? _breakQuantity4;//: IntegerField;
        private Int32? _breakQuantity5;//: IntegerField;
        private Int32? _breakQuantity6;//: IntegerField;
        private Int16? _salesTaxable;//: ShortField;
        private Byte? _autoPurchase;//: ByteField;
        private Decimal? _distCost;//: DecimalField;
        private DateTime? _priceExpiration;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _recNumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_recNumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_recNumber":
                        return _recNumber;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_vendorNumber":
                        return _vendorNumber;
                    case "_vendorItemNumber":
                        return _vendorItemNumber;
                    case "_blanketPONo":
                        return _blanketPONo;
                    case "_comments":
                        return _comments;
                    case "_minOrder":
                        return _minOrder;
                    case "_caseSize":
                        return _caseSize;
                    case "_unitOfMeasure":
                        return _unitOfMeasure;
                    case "_cost":
                        return _cost;
                    case "_cost1":
                        return _cost1;
                    case "_cost2":
                        return _cost2;
                    case "_cost3":
                        return _cost3;
                    case "_cost4":
                        return _cost4;
                    case "_cost5":
                        return _cost5;
                    case "_cost6":
                        return _cost6;
                    case "_breakQuantity1":
                        return _breakQuantity1;
                    case "_breakQuantity2":
                        return _breakQuantity2;
                    case "_breakQuantity3":
                        return _breakQuantity3;
                    case "_breakQuantity4":
                        return _breakQuantity4;
                    case "_breakQuantity5":
                        return _breakQuantity5;
                    case "_breakQuantity6":
                        return _breakQuantity6;
                    case "_salesTaxable":
                        return _salesTaxable;
                    case "_autoPurchase":
                        return _autoPurchase;
                    case "_distCost":
                        return _distCost;
                    case "_priceExpiration":
                        return _priceExpiration;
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
                    case "_recNumber":
                        _recNumber = Convert.ToInt32(value);
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_vendorNumber":
                        _vendorNumber = (String)value;
                        break;
                    case "_vendorItemNumber":
                        _vendorItemNumber = (String)value;
                        break;
                    case "_blanketPONo":
                        _blanketPONo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_minOrder":
                        _minOrder = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_caseSize":
                        _caseSize = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_unitOfMeasure":
                        _unitOfMeasure = (String)value;
                        break;
                    case "_cost":
                        _cost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_cost1":
                        _cost1 = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_cost2":
                        _cost2 = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_cost3":
                        _cost3 = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_cost4":
                        _cost4 = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_cost5":
                        _cost5 = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_cost6":
                        _cost6 = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_breakQuantity1":
                        _breakQuantity1 = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_breakQuantity2":
                        _breakQuantity2 = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_breakQuantity3":
                        _breakQuantity3 = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_breakQuantity4":
                        _breakQuantity4 = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_breakQuantity5":
                        _breakQuantity5 = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_breakQuantity6":
                        _breakQuantity6 = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_salesTaxable":
                        _salesTaxable = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_autoPurchase":
                        _autoPurchase = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_distCost":
                        _distCost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_priceExpiration":
                        _priceExpiration = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public AltVendor()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="AltVendor"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class AltVendorSchema
    {
        public const string FIELDRECNUMBER_PROP = "RecNumber";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";
        public const string FIELDVENDORITEMNUMBER_PROP = "VendorItemNumber";
        public const string FIELDBLANKETPONO_PROP = "BlanketPONo";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDMINORDER_PROP = "MinOrder";
        public const string FIELDCASESIZE_PROP = "CaseSize";
        public const string FIELDUNITOFMEASURE_PROP = "UnitOfMeasure";
        public const string FIELDCOST_PROP = "Cost";
        public const string FIELDCOST1_PROP = "Cost1";
        public const string FIELDCOST2_PROP = "Cost2";
        public const string FIELDCOST3_PROP = "Cost3";
        public const string FIELDCOST4_PROP = "Cost4";
        public const string FIELDCOST5_PROP = "Cost5";
        public const string FIELDCOST6_PROP = "Cost6";
        public const string FIELDBREAKQUANTITY1_PROP = "BreakQuantity1";
        public const string FIELDBREAKQUANTITY2_PROP = "BreakQuantity2";
        public const string FIELDBREAKQUANTITY3_PROP = "BreakQuantity3";
        public const string FIELDBREAKQUANTITY4_PROP = "BreakQuantity4";
        public const string FIELDBREAKQUANTITY5_PROP = "BreakQuantity5";
        public const string FIELDBREAKQUANTITY6_PROP = "BreakQuantity6";
        public const string FIELDSALESTAXABLE_PROP = "SalesTaxable";
        public const string FIELDAUTOPURCHASE_PROP = "AutoPurchase";
        public const string FIELDDISTCOST_PROP = "DistCost";
        public const string FIELDPRICEEXPIRATION_PROP = "PriceExpiration";
    }
}
