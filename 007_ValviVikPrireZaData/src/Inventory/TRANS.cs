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
    /// Transaction row: one issue, return, receipt, transfer, adjustment or count of an item in a bin.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TRANS : PersistBase<TRANS>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Transnumber

        /// <summary>
        /// Gets or sets the value for <see cref="Transnumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Transnumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Trans. No.", 0)]
        public Int32 Transnumber
        {
            get { return _transnumber; }
            set
            {
                if (_transnumber != value)
                {
                    OnPropertyChanging(TransSchema.FIELDTRANSNUMBER_PROP, _transnumber, "_transnumber");
                    _transnumber = value;
                    PropertyHasChanged(TransSchema.FIELDTRANSNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Transdate

        /// <summary>
        /// Gets or sets the value for <see cref="Transdate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Transdate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Date", 1)]
        public DateTime? Transdate
        {
            get { return _transdate; }
            set
            {
                if (_transdate != value)
                {
                    OnPropertyChanging(TransSchema.FIELDTRANSDATE_PROP, _transdate, "_transdate");
                    _transdate = value;
                    PropertyHasChanged(TransSchema.FIELDTRANSDATE_PROP);
                }
            }
        }

        #endregion

        #region Type

        /// <summary>
        /// Gets or sets the value for <see cref="Type"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Type"/>.
        /// </summary>
        [DataMember]
        public String Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    OnPropertyChanging(TransSchema.FIELDTYPE_PROP, _type, "_type");
                    _type = value;
                    PropertyHasChanged(TransSchema.FIELDTYPE_PROP);
                }
            }
        }

        #endregion

        #region TypeDescription

        /// <summary>
        /// Gets or sets the value for <see cref="TypeDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.TypeDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Transaction", 2)]
        public String TypeDescription
        {
            get { return _typeDescription; }
            set
            {
                if (_typeDescription != value)
                {
                    OnPropertyChanging(TransSchema.FIELDTYPEDESCRIPTION_PROP, _typeDescription, "_typeDescription");
                    _typeDescription = value;
                    PropertyHasChanged(TransSchema.FIELDTYPEDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region SubType

        /// <summary>
        /// Gets or sets the value for <see cref="SubType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.SubType"/>.
        /// </summary>
        [DataMember]
        public Int32? SubType
        {
            get { return _subType; }
            set
            {
                if (_subType != value)
                {
                    OnPropertyChanging(TransSchema.FIELDSUBTYPE_PROP, _subType, "_subType");
                    _subType = value;
                    PropertyHasChanged(TransSchema.FIELDSUBTYPE_PROP);
                }
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Gets or sets the value for <see cref="Status"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Status"/>.
        /// </summary>
        [DataMember]
        public Int16 Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    OnPropertyChanging(TransSchema.FIELDSTATUS_PROP, _status, "_status");
                    _status = value;
                    PropertyHasChanged(TransSchema.FIELDSTATUS_PROP);
                }
            }
        }

        #endregion

        #region Employee

        /// <summary>
        /// Gets or sets the value for <see cref="Employee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Employee"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Employee", 3)]
        public String Employee
        {
            get { return _employee; }
            set
            {
                if (_employee != value)
                {
                    OnPropertyChanging(TransSchema.FIELDEMPLOYEE_PROP, _employee, "_employee");
                    _employee = value;
                    PropertyHasChanged(TransSchema.FIELDEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region IssuedTo

        /// <summary>
        /// Gets or sets the value for <see cref="IssuedTo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.IssuedTo"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Issued To", 4)]
        public String IssuedTo
        {
            get { return _issuedTo; }
            set
            {
                if (_issuedTo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDISSUEDTO_PROP, _issuedTo, "_issuedTo");
                    _issuedTo = value;
                    PropertyHasChanged(TransSchema.FIELDISSUEDTO_PROP);
                }
            }
        }

        #endregion

        #region Item

        /// <summary>
        /// Gets or sets the value for <see cref="Item"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Item"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 5)]
        public String Item
        {
            get { return _item; }
            set
            {
                if (_item != value)
                {
                    OnPropertyChanging(TransSchema.FIELDITEM_PROP, _item, "_item");
                    _item = value;
                    PropertyHasChanged(TransSchema.FIELDITEM_PROP);
                }
            }
        }

        #endregion

        #region OldItem

        /// <summary>
        /// Gets or sets the value for <see cref="OldItem"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.OldItem"/>.
        /// </summary>
        [DataMember]
        public String OldItem
        {
            get { return _oldItem; }
            set
            {
                if (_oldItem != value)
                {
                    OnPropertyChanging(TransSchema.FIELDOLDITEM_PROP, _oldItem, "_oldItem");
                    _oldItem = value;
                    PropertyHasChanged(TransSchema.FIELDOLDITEM_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Crib"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 6)]
        public Int16? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(TransSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(TransSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region Bin

        /// <summary>
        /// Gets or sets the value for <see cref="Bin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Bin"/>.
        /// </summary>
        [DataMember]
        public String Bin
        {
            get { return _bin; }
            set
            {
                if (_bin != value)
                {
                    OnPropertyChanging(TransSchema.FIELDBIN_PROP, _bin, "_bin");
                    _bin = value;
                    PropertyHasChanged(TransSchema.FIELDBIN_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 7)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(TransSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(TransSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region OtherCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="OtherCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.OtherCribBin"/>.
        /// </summary>
        [DataMember]
        public String OtherCribBin
        {
            get { return _otherCribBin; }
            set
            {
                if (_otherCribBin != value)
                {
                    OnPropertyChanging(TransSchema.FIELDOTHERCRIBBIN_PROP, _otherCribBin, "_otherCribBin");
                    _otherCribBin = value;
                    PropertyHasChanged(TransSchema.FIELDOTHERCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region OtherSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="OtherSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.OtherSiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? OtherSiteNo
        {
            get { return _otherSiteNo; }
            set
            {
                if (_otherSiteNo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDOTHERSITENO_PROP, _otherSiteNo, "_otherSiteNo");
                    _otherSiteNo = value;
                    PropertyHasChanged(TransSchema.FIELDOTHERSITENO_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 8)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(TransSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(TransSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Binqty

        /// <summary>
        /// Gets or sets the value for <see cref="Binqty"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Binqty"/>.
        /// </summary>
        [DataMember]
        public Int32? Binqty
        {
            get { return _binqty; }
            set
            {
                if (_binqty != value)
                {
                    OnPropertyChanging(TransSchema.FIELDBINQTY_PROP, _binqty, "_binqty");
                    _binqty = value;
                    PropertyHasChanged(TransSchema.FIELDBINQTY_PROP);
                }
            }
        }

        #endregion

        #region Cost

        /// <summary>
        /// Gets or sets the value for <see cref="Cost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Cost"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Cost", 9)]
        public Decimal? Cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    OnPropertyChanging(TransSchema.FIELDCOST_PROP, _cost, "_cost");
                    _cost = value;
                    PropertyHasChanged(TransSchema.FIELDCOST_PROP);
                }
            }
        }

        #endregion

        #region NewPrice

        /// <summary>
        /// Gets or sets the value for <see cref="NewPrice"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.NewPrice"/>.
        /// </summary>
        [DataMember]
        public Decimal? NewPrice
        {
            get { return _newPrice; }
            set
            {
                if (_newPrice != value)
                {
                    OnPropertyChanging(TransSchema.FIELDNEWPRICE_PROP, _newPrice, "_newPrice");
                    _newPrice = value;
                    PropertyHasChanged(TransSchema.FIELDNEWPRICE_PROP);
                }
            }
        }

        #endregion

        #region Consignment

        /// <summary>
        /// Gets or sets the value for <see cref="Consignment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.Consignment"/>.
        /// </summary>
        [DataMember]
        public Int32? Consignment
        {
            get { return _consignment; }
            set
            {
                if (_consignment != value)
                {
                    OnPropertyChanging(TransSchema.FIELDCONSIGNMENT_PROP, _consignment, "_consignment");
                    _consignment = value;
                    PropertyHasChanged(TransSchema.FIELDCONSIGNMENT_PROP);
                }
            }
        }

        #endregion

        #region BatchId

        /// <summary>
        /// Gets or sets the value for <see cref="BatchId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.BatchId"/>.
        /// </summary>
        [DataMember]
        public Int32? BatchId
        {
            get { return _batchId; }
            set
            {
                if (_batchId != value)
                {
                    OnPropertyChanging(TransSchema.FIELDBATCHID_PROP, _batchId, "_batchId");
                    _batchId = value;
                    PropertyHasChanged(TransSchema.FIELDBATCHID_PROP);
                }
            }
        }

        #endregion

        #region LotNo

        /// <summary>
        /// Gets or sets the value for <see cref="LotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.LotNo"/>.
        /// </summary>
        [DataMember]
        public Int32? LotNo
        {
            get { return _lotNo; }
            set
            {
                if (_lotNo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDLOTNO_PROP, _lotNo, "_lotNo");
                    _lotNo = value;
                    PropertyHasChanged(TransSchema.FIELDLOTNO_PROP);
                }
            }
        }

        #endregion

        #region SerialID

        /// <summary>
        /// Gets or sets the value for <see cref="SerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.SerialID"/>.
        /// </summary>
        [DataMember]
        public String SerialID
        {
            get { return _serialID; }
            set
            {
                if (_serialID != value)
                {
                    OnPropertyChanging(TransSchema.FIELDSERIALID_PROP, _serialID, "_serialID");
                    _serialID = value;
                    PropertyHasChanged(TransSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region RelatedKey

        /// <summary>
        /// Gets or sets the value for <see cref="RelatedKey"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.RelatedKey"/>.
        /// </summary>
        [DataMember]
        public String RelatedKey
        {
            get { return _relatedKey; }
            set
            {
                if (_relatedKey != value)
                {
                    OnPropertyChanging(TransSchema.FIELDRELATEDKEY_PROP, _relatedKey, "_relatedKey");
                    _relatedKey = value;
                    PropertyHasChanged(TransSchema.FIELDRELATEDKEY_PROP);
                }
            }
        }

        #endregion

        #region ItemClass

        /// <summary>
        /// Gets or sets the value for <see cref="ItemClass"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.ItemClass"/>.
        /// </summary>
        [DataMember]
        public String ItemClass
        {
            get { return _itemClass; }
            set
            {
                if (_itemClass != value)
                {
                    OnPropertyChanging(TransSchema.FIELDITEMCLASS_PROP, _itemClass, "_itemClass");
                    _itemClass = value;
                    PropertyHasChanged(TransSchema.FIELDITEMCLASS_PROP);
                }
            }
        }

        #endregion

        #region ExpectedAccuracy

        /// <summary>
        /// Gets or sets the value for <see cref="ExpectedAccuracy"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.ExpectedAccuracy"/>.
        /// </summary>
        [DataMember]
        public Int32? ExpectedAccuracy
        {
            get { return _expectedAccuracy; }
            set
            {
                if (_expectedAccuracy != value)
                {
                    OnPropertyChanging(TransSchema.FIELDEXPECTEDACCURACY_PROP, _expectedAccuracy, "_expectedAccuracy");
                    _expectedAccuracy = value;
                    PropertyHasChanged(TransSchema.FIELDEXPECTEDACCURACY_PROP);
                }
            }
        }

        #endregion

        #region CycleCountClassNo

        /// <summary>
        /// Gets or sets the value for <see cref="CycleCountClassNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.CycleCountClassNo"/>.
        /// </summary>
        [DataMember]
        public Int32? CycleCountClassNo
        {
            get { return _cycleCountClassNo; }
            set
            {
                if (_cycleCountClassNo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDCYCLECOUNTCLASSNO_PROP, _cycleCountClassNo, "_cycleCountClassNo");
                    _cycleCountClassNo = value;
                    PropertyHasChanged(TransSchema.FIELDCYCLECOUNTCLASSNO_PROP);
                }
            }
        }

        #endregion

        #region RepairCalCycle

        /// <summary>
        /// Gets or sets the value for <see cref="RepairCalCycle"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.RepairCalCycle"/>.
        /// </summary>
        [DataMember]
        public Int16? RepairCalCycle
        {
            get { return _repairCalCycle; }
            set
            {
                if (_repairCalCycle != value)
                {
                    OnPropertyChanging(TransSchema.FIELDREPAIRCALCYCLE_PROP, _repairCalCycle, "_repairCalCycle");
                    _repairCalCycle = value;
                    PropertyHasChanged(TransSchema.FIELDREPAIRCALCYCLE_PROP);
                }
            }
        }

        #endregion

        #region ReservationNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.ReservationNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReservationNo
        {
            get { return _reservationNo; }
            set
            {
                if (_reservationNo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDRESERVATIONNO_PROP, _reservationNo, "_reservationNo");
                    _reservationNo = value;
                    PropertyHasChanged(TransSchema.FIELDRESERVATIONNO_PROP);
                }
            }
        }

        #endregion

        #region TransRFIDNo

        /// <summary>
        /// Gets or sets the value for <see cref="TransRFIDNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.TransRFIDNo"/>.
        /// </summary>
        [DataMember]
        public Int32? TransRFIDNo
        {
            get { return _transRFIDNo; }
            set
            {
                if (_transRFIDNo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDTRANSRFIDNO_PROP, _transRFIDNo, "_transRFIDNo");
                    _transRFIDNo = value;
                    PropertyHasChanged(TransSchema.FIELDTRANSRFIDNO_PROP);
                }
            }
        }

        #endregion

        #region TransUsage

        /// <summary>
        /// Gets or sets the value for <see cref="TransUsage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.TransUsage"/>.
        /// </summary>
        [DataMember]
        public Int32? TransUsage
        {
            get { return _transUsage; }
            set
            {
                if (_transUsage != value)
                {
                    OnPropertyChanging(TransSchema.FIELDTRANSUSAGE_PROP, _transUsage, "_transUsage");
                    _transUsage = value;
                    PropertyHasChanged(TransSchema.FIELDTRANSUSAGE_PROP);
                }
            }
        }

        #endregion

        #region UsageCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="UsageCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.UsageCribBin"/>.
        /// </summary>
        [DataMember]
        public String UsageCribBin
        {
            get { return _usageCribBin; }
            set
            {
                if (_usageCribBin != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSAGECRIBBIN_PROP, _usageCribBin, "_usageCribBin");
                    _usageCribBin = value;
                    PropertyHasChanged(TransSchema.FIELDUSAGECRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region UsageItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="UsageItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.UsageItemNumber"/>.
        /// </summary>
        [DataMember]
        public String UsageItemNumber
        {
            get { return _usageItemNumber; }
            set
            {
                if (_usageItemNumber != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSAGEITEMNUMBER_PROP, _usageItemNumber, "_usageItemNumber");
                    _usageItemNumber = value;
                    PropertyHasChanged(TransSchema.FIELDUSAGEITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region UsageType

        /// <summary>
        /// Gets or sets the value for <see cref="UsageType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.UsageType"/>.
        /// </summary>
        [DataMember]
        public Byte? UsageType
        {
            get { return _usageType; }
            set
            {
                if (_usageType != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSAGETYPE_PROP, _usageType, "_usageType");
                    _usageType = value;
                    PropertyHasChanged(TransSchema.FIELDUSAGETYPE_PROP);
                }
            }
        }

        #endregion

        #region WONo

        /// <summary>
        /// Gets or sets the value for <see cref="WONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.WONo"/>.
        /// </summary>
        [DataMember]
        public Int32? WONo
        {
            get { return _wONo; }
            set
            {
                if (_wONo != value)
                {
                    OnPropertyChanging(TransSchema.FIELDWONO_PROP, _wONo, "_wONo");
                    _wONo = value;
                    PropertyHasChanged(TransSchema.FIELDWONO_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.User1"/>.
        /// </summary>
        [DataMember]
        public String User1
        {
            get { return _user1; }
            set
            {
                if (_user1 != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(TransSchema.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.User2"/>.
        /// </summary>
        [DataMember]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(TransSchema.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.User3"/>.
        /// </summary>
        [DataMember]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(TransSchema.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.User4"/>.
        /// </summary>
        [DataMember]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(TransSchema.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.User5"/>.
        /// </summary>
        [DataMember]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(TransSchema.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransSchema.User6"/>.
        /// </summary>
        [DataMember]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(TransSchema.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(TransSchema.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _transnumber;//: IntegerField;
        private DateTime? _transdate;//: AnsiDateTimeField;
        private String _type;//: StringField;
        private String _typeDescription;//: StringField;
        private Int32? _subType;//: IntegerField;
        private Int16 _status;//: ShortField;
        private String _employee;//: StringField;
        private String _issuedTo;//: StringField;
        private String _item;//: StringField;
        private String _oldItem;//: StringField;
        private Int16? _crib;//: ShortField;
        private String _bin;//: StringField;
        private String _cribBin;//: StringField;
        private String _otherCribBin;//: StringField;
        private Int32? _otherSiteNo;//: IntegerField;
        private Int32? _quantity;//: IntegerField;
        private Int32? _binqty;//: IntegerField;
        private Decimal? _cost;//: DecimalField;
        private Decimal? _newPrice;//: DecimalField;
        private Int32? _consignment;//: IntegerField;
        private Int32? _batchId;//: IntegerField;
        private Int32? _lotNo;//: IntegerField;
        private String _serialID;//: StringField;
        private String _relatedKey;//: StringField;
        private String _itemClass;//: StringField;
        private Int32? _expectedAccuracy;//: IntegerField;
        private Int32? _cycleCountClassNo;//: IntegerField;
        private Int16? _repairCalCycle;//: ShortField;
        private Int32? _reservationNo;//: IntegerField;
        private Int32? _transRFIDNo;//: IntegerField;
        private Int32? _transUsage;//: IntegerField;
        private String _usageCribBin;//: StringField;
        private String _usageItemNumber;//: StringField;
        private Byte? _usageType;//: ByteField;
        private Int32? _wONo;//: IntegerField;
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
            return _transnumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_transnumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_transnumber":
                        return _transnumber;
                    case "_transdate":
                        return _transdate;
                    case "_type":
                        return _type;
                    case "_typeDescription":
                        return _typeDescription;
                    case "_subType":
                        return _subType;
                    case "_status":
                        return _status;
                    case "_employee":
                        return _employee;
                    case "_issuedTo":
                        return _issuedTo;
                    case "_item":
                        return _item;
                    case "_oldItem":
                        return _oldItem;
                    case "_crib":
                        return _crib;
                    case "_bin":
                        return _bin;
                    case "_cribBin":
                        return _cribBin;
                    case "_otherCribBin":
                        return _otherCribBin;
                    case "_otherSiteNo":
                        return _otherSiteNo;
                    case "_quantity":
                        return _quantity;
                    case "_binqty":
                        return _binqty;
                    case "_cost":
                        return _cost;
                    case "_newPrice":
                        return _newPrice;
                    case "_consignment":
                        return _consignment;
                    case "_batchId":
                        return _batchId;
                    case "_lotNo":
                        return _lotNo;
                    case "_serialID":
                        return _serialID;
                    case "_relatedKey":
                        return _relatedKey;
                    case "_itemClass":
                        return _itemClass;
                    case "_expectedAccuracy":
                        return _expectedAccuracy;
                    case "_cycleCountClassNo":
                        return _cycleCountClassNo;
                    case "_repairCalCycle":
                        return _repairCalCycle;
                    case "_reservationNo":
                        return _reservationNo;
                    case "_transRFIDNo":
                        return _transRFIDNo;
                    case "_transUsage":
                        return _transUsage;
                    case "_usageCribBin":
                        return _usageCribBin;
                    case "_usageItemNumber":
                        return _usageItemNumber;
                    case "_usageType":
                        return _usageType;
                    case "_wONo":
                        return _wONo;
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
                    case "_transnumber":
                        _transnumber = (Int32)value;
                        break;
                    case "_transdate":
                        _transdate = (DateTime?)value;
                        break;
                    case "_type":
                        _type = (String)value;
                        break;
                    case "_typeDescription":
                        _typeDescription = (String)value;
                        break;
                    case "_subType":
                        _subType = (Int32?)value;
                        break;
                    case "_status":
                        _status = (Int16)value;
                        break;
                    case "_employee":
                        _employee = (String)value;
                        break;
                    case "_issuedTo":
                        _issuedTo = (String)value;
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_oldItem":
                        _oldItem = (String)value;
                        break;
                    case "_crib":
                        _crib = (Int16?)value;
                        break;
                    case "_bin":
                        _bin = (String)value;
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_otherCribBin":
                        _otherCribBin = (String)value;
                        break;
                    case "_otherSiteNo":
                        _otherSiteNo = (Int32?)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_binqty":
                        _binqty = (Int32?)value;
                        break;
                    case "_cost":
                        _cost = (Decimal?)value;
                        break;
                    case "_newPrice":
                        _newPrice = (Decimal?)value;
                        break;
                    case "_consignment":
                        _consignment = (Int32?)value;
                        break;
                    case "_batchId":
                        _batchId = (Int32?)value;
                        break;
                    case "_lotNo":
                        _lotNo = (Int32?)value;
                        break;
                    case "_serialID":
                        _serialID = (String)value;
                        break;
                    case "_relatedKey":
                        _relatedKey = (String)value;
                        break;
                    case "_itemClass":
                        _itemClass = (String)value;
                        break;
                    case "_expectedAccuracy":
                        _expectedAccuracy = (Int32?)value;
                        break;
                    case "_cycleCountClassNo":
                        _cycleCountClassNo = (Int32?)value;
                        break;
                    case "_repairCalCycle":
                        _repairCalCycle = (Int16?)value;
                        break;
                    case "_reservationNo":
                        _reservationNo = (Int32?)value;
                        break;
                    case "_transRFIDNo":
                        _transRFIDNo = (Int32?)value;
                        break;
                    case "_transUsage":
                        _transUsage = (Int32?)value;
                        break;
                    case "_usageCribBin":
                        _usageCribBin = (String)value;
                        break;
                    case "_usageItemNumber":
                        _usageItemNumber = (String)value;
                        break;
                    case "_usageType":
                        _usageType = (Byte?)value;
                        break;
                    case "_wONo":
                        _wONo = (Int32?)value;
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
        public TRANS()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="TRANS"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table TRANS.
    /// </summary>
    public static class TransSchema
    {
        public const string TableName = "TRANS";

        public const string FIELDTRANSNUMBER_PROP = "Transnumber";
        public const string FIELDTRANSDATE_PROP = "Transdate";
        public const string FIELDTYPE_PROP = "Type";
        public const string FIELDTYPEDESCRIPTION_PROP = "TypeDescription";
        public const string FIELDSUBTYPE_PROP = "SubType";
        public const string FIELDSTATUS_PROP = "Status";
        public const string FIELDEMPLOYEE_PROP = "Employee";
        public const string FIELDISSUEDTO_PROP = "IssuedTo";
        public const string FIELDITEM_PROP = "Item";
        public const string FIELDOLDITEM_PROP = "OldItem";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDBIN_PROP = "Bin";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDOTHERCRIBBIN_PROP = "OtherCribBin";
        public const string FIELDOTHERSITENO_PROP = "OtherSiteNo";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDBINQTY_PROP = "Binqty";
        public const string FIELDCOST_PROP = "Cost";
        public const string FIELDNEWPRICE_PROP = "NewPrice";
        public const string FIELDCONSIGNMENT_PROP = "Consignment";
        public const string FIELDBATCHID_PROP = "BatchId";
        public const string FIELDLOTNO_PROP = "LotNo";
        public const string FIELDSERIALID_PROP = "SerialID";
        public const string FIELDRELATEDKEY_PROP = "RelatedKey";
        public const string FIELDITEMCLASS_PROP = "ItemClass";
        public const string FIELDEXPECTEDACCURACY_PROP = "ExpectedAccuracy";
        public const string FIELDCYCLECOUNTCLASSNO_PROP = "CycleCountClassNo";
        public const string FIELDREPAIRCALCYCLE_PROP = "RepairCalCycle";
        public const string FIELDRESERVATIONNO_PROP = "ReservationNo";
        public const string FIELDTRANSRFIDNO_PROP = "TransRFIDNo";
        public const string FIELDTRANSUSAGE_PROP = "TransUsage";
        public const string FIELDUSAGECRIBBIN_PROP = "UsageCribBin";
        public const string FIELDUSAGEITEMNUMBER_PROP = "UsageItemNumber";
        public const string FIELDUSAGETYPE_PROP = "UsageType";
        public const string FIELDWONO_PROP = "WONo";
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";

        public const string Transnumber = "TRANSNUMBER";
        public const string Transdate = "TRANSDATE";
        public const string Type = "TYPE";
        public const string TypeDescription = "TYPEDESCRIPTION";
        public const string SubType = "SUBTYPE";
        public const string Status = "STATUS";
        public const string Employee = "EMPLOYEE";
        public const string IssuedTo = "ISSUEDTO";
        public const string Item = "ITEM";
        public const string OldItem = "OLDITEM";
        public const string Crib = "CRIB";
        public const string Bin = "BIN";
        public const string CribBin = "CRIBBIN";
        public const string OtherCribBin = "OTHERCRIBBIN";
        public const string OtherSiteNo = "OTHERSITENO";
        public const string Quantity = "QUANTITY";
        public const string Binqty = "BINQTY";
        public const string Cost = "COST";
        public const string NewPrice = "NEWPRICE";
        public const string Consignment = "CONSIGNMENT";
        public const string BatchId = "BATCHID";
        public const string LotNo = "LOTNO";
        public const string SerialID = "SERIALID";
        public const string RelatedKey = "RELATEDKEY";
        public const string ItemClass = "ITEMCLASS";
        public const string ExpectedAccuracy = "EXPECTEDACCURACY";
        public const string CycleCountClassNo = "CYCLECOUNTCLASSNO";
        public const string RepairCalCycle = "REPAIRCALCYCLE";
        public const string ReservationNo = "RESERVATIONNO";
        public const string TransRFIDNo = "TRANSRFIDNO";
        public const string TransUsage = "TRANSUSAGE";
        public const string UsageCribBin = "USAGECRIBBIN";
        public const string UsageItemNumber = "USAGEITEMNUMBER";
        public const string UsageType = "USAGETYPE";
        public const string WONo = "WONO";
        public const string User1 = "USER1";
        public const string User2 = "USER2";
        public const string User3 = "USER3";
        public const string User4 = "USER4";
        public const string User5 = "USER5";
        public const string User6 = "USER6";
    }
}
