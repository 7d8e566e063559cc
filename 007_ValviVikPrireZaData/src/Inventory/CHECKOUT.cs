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
    /// What an employee has checked out: item, bin, quantity, serial ID and the due date.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CHECKOUT : PersistBase<CHECKOUT>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.Id"/>.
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
                    OnPropertyChanging(CheckoutSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(CheckoutSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region Employee

        /// <summary>
        /// Gets or sets the value for <see cref="Employee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.Employee"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Employee", 0)]
        public String Employee
        {
            get { return _employee; }
            set
            {
                if (_employee != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDEMPLOYEE_PROP, _employee, "_employee");
                    _employee = value;
                    PropertyHasChanged(CheckoutSchema.FIELDEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region Item

        /// <summary>
        /// Gets or sets the value for <see cref="Item"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.Item"/>.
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
                    OnPropertyChanging(CheckoutSchema.FIELDITEM_PROP, _item, "_item");
                    _item = value;
                    PropertyHasChanged(CheckoutSchema.FIELDITEM_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 2)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(CheckoutSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region SerialID

        /// <summary>
        /// Gets or sets the value for <see cref="SerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.SerialID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Serial ID", 3)]
        public String SerialID
        {
            get { return _serialID; }
            set
            {
                if (_serialID != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDSERIALID_PROP, _serialID, "_serialID");
                    _serialID = value;
                    PropertyHasChanged(CheckoutSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region LotNo

        /// <summary>
        /// Gets or sets the value for <see cref="LotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.LotNo"/>.
        /// </summary>
        [DataMember]
        public Int32? LotNo
        {
            get { return _lotNo; }
            set
            {
                if (_lotNo != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDLOTNO_PROP, _lotNo, "_lotNo");
                    _lotNo = value;
                    PropertyHasChanged(CheckoutSchema.FIELDLOTNO_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 4)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(CheckoutSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Cost

        /// <summary>
        /// Gets or sets the value for <see cref="Cost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.Cost"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDCOST_PROP, _cost, "_cost");
                    _cost = value;
                    PropertyHasChanged(CheckoutSchema.FIELDCOST_PROP);
                }
            }
        }

        #endregion

        #region Consignment

        /// <summary>
        /// Gets or sets the value for <see cref="Consignment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.Consignment"/>.
        /// </summary>
        [DataMember]
        public Int32? Consignment
        {
            get { return _consignment; }
            set
            {
                if (_consignment != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDCONSIGNMENT_PROP, _consignment, "_consignment");
                    _consignment = value;
                    PropertyHasChanged(CheckoutSchema.FIELDCONSIGNMENT_PROP);
                }
            }
        }

        #endregion

        #region DateIssued

        /// <summary>
        /// Gets or sets the value for <see cref="DateIssued"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.DateIssued"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Issued", 5)]
        public DateTime? DateIssued
        {
            get { return _dateIssued; }
            set
            {
                if (_dateIssued != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDDATEISSUED_PROP, _dateIssued, "_dateIssued");
                    _dateIssued = value;
                    PropertyHasChanged(CheckoutSchema.FIELDDATEISSUED_PROP);
                }
            }
        }

        #endregion

        #region DATEDUE

        /// <summary>
        /// Gets or sets the value for <see cref="DATEDUE"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.DATEDUE"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Due", 6)]
        public DateTime? DATEDUE
        {
            get { return _dATEDUE; }
            set
            {
                if (_dATEDUE != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDDATEDUE_PROP, _dATEDUE, "_dATEDUE");
                    _dATEDUE = value;
                    PropertyHasChanged(CheckoutSchema.FIELDDATEDUE_PROP);
                }
            }
        }

        #endregion

        #region CheckOutRFIDNo

        /// <summary>
        /// Gets or sets the value for <see cref="CheckOutRFIDNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.CheckOutRFIDNo"/>.
        /// </summary>
        [DataMember]
        public Int32? CheckOutRFIDNo
        {
            get { return _checkOutRFIDNo; }
            set
            {
                if (_checkOutRFIDNo != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDCHECKOUTRFIDNO_PROP, _checkOutRFIDNo, "_checkOutRFIDNo");
                    _checkOutRFIDNo = value;
                    PropertyHasChanged(CheckoutSchema.FIELDCHECKOUTRFIDNO_PROP);
                }
            }
        }

        #endregion

        #region CheckoutFODControl

        /// <summary>
        /// Gets or sets the value for <see cref="CheckoutFODControl"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.CheckoutFODControl"/>.
        /// </summary>
        [DataMember]
        public Byte? CheckoutFODControl
        {
            get { return _checkoutFODControl; }
            set
            {
                if (_checkoutFODControl != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDCHECKOUTFODCONTROL_PROP, _checkoutFODControl, "_checkoutFODControl");
                    _checkoutFODControl = value;
                    PropertyHasChanged(CheckoutSchema.FIELDCHECKOUTFODCONTROL_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.User1"/>.
        /// </summary>
        [DataMember]
        public String User1
        {
            get { return _user1; }
            set
            {
                if (_user1 != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(CheckoutSchema.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.User2"/>.
        /// </summary>
        [DataMember]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(CheckoutSchema.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.User3"/>.
        /// </summary>
        [DataMember]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(CheckoutSchema.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.User4"/>.
        /// </summary>
        [DataMember]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(CheckoutSchema.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.User5"/>.
        /// </summary>
        [DataMember]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(CheckoutSchema.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CheckoutSchema.User6"/>.
        /// </summary>
        [DataMember]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(CheckoutSchema.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(CheckoutSchema.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _employee;//: StringField;
        private String _item;//: StringField;
        private String _cribBin;//: StringField;
        private String _serialID;//: StringField;
        private Int32? _lotNo;//: IntegerField;
        private Int32? _quantity;//: IntegerField;
        private Decimal? _cost;//: DecimalField;
        private Int32? _consignment;//: IntegerField;
        private DateTime? _dateIssued;//: AnsiDateTimeField;
        private DateTime? _dATEDUE;//: AnsiDateTimeField;
        private Int32? _checkOutRFIDNo;//: IntegerField;
        private Byte? _checkoutFODControl;//: ByteField;
        private String _user1;//: StringField;
        private String _user2;//: StringField;
        private String _user3;//: StringField;
        private String _user4;//: StringField;
        private String _user5;//: StringField;
        private String _user6;//: StringField;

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
                    case "_employee":
                        return _employee;
                    case "_item":
                        return _item;
                    case "_cribBin":
                        return _cribBin;
                    case "_serialID":
                        return _serialID;
                    case "_lotNo":
                        return _lotNo;
                    case "_quantity":
                        return _quantity;
                    case "_cost":
                        return _cost;
                    case "_consignment":
                        return _consignment;
                    case "_dateIssued":
                        return _dateIssued;
                    case "_dATEDUE":
                        return _dATEDUE;
                    case "_checkOutRFIDNo":
                        return _checkOutRFIDNo;
                    case "_checkoutFODControl":
                        return _checkoutFODControl;
                    case "_user1":
                        return _user1;
                    case "_user2":
                        return _user2;
                    case "_user3":
                        return _user3;
                    case "_user4":
                        return _user4;
                    case "_user5":
                        return _user5;
                    case "_user6":
                        return _user6;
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
                    case "_employee":
                        _employee = (String)value;
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_serialID":
                        _serialID = (String)value;
                        break;
                    case "_lotNo":
                        _lotNo = (Int32?)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_cost":
                        _cost = (Decimal?)value;
                        break;
                    case "_consignment":
                        _consignment = (Int32?)value;
                        break;
                    case "_dateIssued":
                        _dateIssued = (DateTime?)value;
                        break;
                    case "_dATEDUE":
                        _dATEDUE = (DateTime?)value;
                        break;
                    case "_checkOutRFIDNo":
                        _checkOutRFIDNo = (Int32?)value;
                        break;
                    case "_checkoutFODControl":
                        _checkoutFODControl = (Byte?)value;
                        break;
                    case "_user1":
                        _user1 = (String)value;
                        break;
                    case "_user2":
                        _user2 = (String)value;
                        break;
                    case "_user3":
                        _user3 = (String)value;
                        break;
                    case "_user4":
                        _user4 = (String)value;
                        break;
                    case "_user5":
                        _user5 = (String)value;
                        break;
                    case "_user6":
                        _user6 = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public CHECKOUT()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="CHECKOUT"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table CHECKOUT.
    /// </summary>
    public static class CheckoutSchema
    {
        public const string TableName = "CHECKOUT";

        public const string FIELDID_PROP = "Id";
        public const string FIELDEMPLOYEE_PROP = "Employee";
        public const string FIELDITEM_PROP = "Item";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDSERIALID_PROP = "SerialID";
        public const string FIELDLOTNO_PROP = "LotNo";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDCOST_PROP = "Cost";
        public const string FIELDCONSIGNMENT_PROP = "Consignment";
        public const string FIELDDATEISSUED_PROP = "DateIssued";
        public const string FIELDDATEDUE_PROP = "DATEDUE";
        public const string FIELDCHECKOUTRFIDNO_PROP = "CheckOutRFIDNo";
        public const string FIELDCHECKOUTFODCONTROL_PROP = "CheckoutFODControl";
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";

        public const string Id = "ID";
        public const string Employee = "EMPLOYEE";
        public const string Item = "ITEM";
        public const string CribBin = "CRIBBIN";
        public const string SerialID = "SERIALID";
        public const string LotNo = "LOTNO";
        public const string Quantity = "QUANTITY";
        public const string Cost = "COST";
        public const string Consignment = "CONSIGNMENT";
        public const string DateIssued = "DATEISSUED";
        public const string DATEDUE = "DATEDUE";
        public const string CheckOutRFIDNo = "CHECKOUTRFIDNO";
        public const string CheckoutFODControl = "CHECKOUTFODCONTROL";
        public const string User1 = "USER1";
        public const string User2 = "USER2";
        public const string User3 = "USER3";
        public const string User4 = "USER4";
        public const string User5 = "USER5";
        public const string User6 = "USER6";
    }
}
