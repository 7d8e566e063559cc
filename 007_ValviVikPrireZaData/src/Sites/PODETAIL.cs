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
    /// A purchase order line: the item and bin it is for, quantities and cost, the supplier's numbers,
    /// and the dates it was ordered, promised, received, sent to inspection or returned.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class PODETAIL : RetrieveBase<PODETAIL>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// PODETAIL.PODETAILSTATUS values.
        /// </summary>
        public enum Statuses : byte
        {
            Open = 0,
            Received = 1,
            Closed = 2
        }

        /// <summary>
        /// A new line with every column of source but the key.
        /// </summary>
        public static PODETAIL Create(PODETAIL source)
        {
            PODETAIL d = Create();
            IObjectHelper from = source;
            IObjectHelper to = d;
            foreach (string m in _copyMembers)
            {
                to[m] = from[m];
            }
            return d;
        }

        /// <summary>
        /// A copy of source (see above) of another PO type.
        /// </summary>
        public static PODETAIL Create(PODETAIL source, PoType.Types type)
        {
            PODETAIL d = Create(source);
            d.Type = (int)type;
            return d;
        }

        public bool IsPOType(PoType.Types type)
        {
            return Type.GetValueOrDefault() == (int)type;
        }

        /// <summary>
        /// Drops the cached item row so that <see cref="InventoryItem"/> reads it again.
        /// </summary>
        public void InvalidateItem()
        {
            _inventoryItem = null;
        }

        /// <summary>
        /// The description of the status of the line's PO.
        /// </summary>
        [Browsable(false)]
        public string POStatusDescription
        {
            get
            {
                PO po = this.PO;
                if (po == null)
                {
                    return string.Empty;
                }
                return ValviVik.PrireZa.Data.NameValueLists.POStatusList.GetDescription((int)po.POStatusNo.GetValueOrDefault());
            }
        }

        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Line", 0)]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(PODETAILSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region PONumber

        /// <summary>
        /// Gets or sets the value for <see cref="PONumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PONumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("PO #", 1)]
        public Int32? PONumber
        {
            get { return _pONumber; }
            set
            {
                if (_pONumber != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPONUMBER_PROP, _pONumber, "_pONumber");
                    _pONumber = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPONUMBER_PROP);
                }
            }
        }

        #endregion

        #region Type

        /// <summary>
        /// Gets or sets the value for <see cref="Type"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Type"/>.
        /// </summary>
        [DataMember]
        public Int32? Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDTYPE_PROP, _type, "_type");
                    _type = value;
                    PropertyHasChanged(PODETAILSchema.FIELDTYPE_PROP);
                }
            }
        }

        #endregion

        #region PODetailStatus

        /// <summary>
        /// Gets or sets the value for <see cref="PODetailStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PODetailStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? PODetailStatus
        {
            get { return _pODetailStatus; }
            set
            {
                if (_pODetailStatus != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPODETAILSTATUS_PROP, _pODetailStatus, "_pODetailStatus");
                    _pODetailStatus = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPODETAILSTATUS_PROP);
                }
            }
        }

        #endregion

        #region Item

        /// <summary>
        /// Gets or sets the value for <see cref="Item"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Item"/>.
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
                    OnPropertyChanging(PODETAILSchema.FIELDITEM_PROP, _item, "_item");
                    _item = value;
                    PropertyHasChanged(PODETAILSchema.FIELDITEM_PROP);
                }
            }
        }

        #endregion

        #region ItemDescription

        /// <summary>
        /// Gets or sets the value for <see cref="ItemDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ItemDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 3)]
        public String ItemDescription
        {
            get { return _itemDescription; }
            set
            {
                if (_itemDescription != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDITEMDESCRIPTION_PROP, _itemDescription, "_itemDescription");
                    _itemDescription = value;
                    PropertyHasChanged(PODETAILSchema.FIELDITEMDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region Description2

        /// <summary>
        /// Gets or sets the value for <see cref="Description2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Description2"/>.
        /// </summary>
        [DataMember]
        public String Description2
        {
            get { return _description2; }
            set
            {
                if (_description2 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDDESCRIPTION2_PROP, _description2, "_description2");
                    _description2 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDDESCRIPTION2_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Crib"/>.
        /// </summary>
        [DataMember]
        public Int16? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(PODETAILSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.CribBin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 4)]
        public String CribBin
        {
            get { return _cribBin; }
            set
            {
                if (_cribBin != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(PODETAILSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 5)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(PODETAILSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region OriginalQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.OriginalQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? OriginalQuantity
        {
            get { return _originalQuantity; }
            set
            {
                if (_originalQuantity != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDORIGINALQUANTITY_PROP, _originalQuantity, "_originalQuantity");
                    _originalQuantity = value;
                    PropertyHasChanged(PODETAILSchema.FIELDORIGINALQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region OriginalSeqNo

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalSeqNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.OriginalSeqNo"/>.
        /// </summary>
        [DataMember]
        public Int32? OriginalSeqNo
        {
            get { return _originalSeqNo; }
            set
            {
                if (_originalSeqNo != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDORIGINALSEQNO_PROP, _originalSeqNo, "_originalSeqNo");
                    _originalSeqNo = value;
                    PropertyHasChanged(PODETAILSchema.FIELDORIGINALSEQNO_PROP);
                }
            }
        }

        #endregion

        #region OriginalPODetail

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalPODetail"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.OriginalPODetail"/>.
        /// </summary>
        [DataMember]
        public Int32? OriginalPODetail
        {
            get { return _originalPODetail; }
            set
            {
                if (_originalPODetail != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDORIGINALPODETAIL_PROP, _originalPODetail, "_originalPODetail");
                    _originalPODetail = value;
                    PropertyHasChanged(PODETAILSchema.FIELDORIGINALPODETAIL_PROP);
                }
            }
        }

        #endregion

        #region Cost

        /// <summary>
        /// Gets or sets the value for <see cref="Cost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Cost"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Cost", 6)]
        public Decimal? Cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDCOST_PROP, _cost, "_cost");
                    _cost = value;
                    PropertyHasChanged(PODETAILSchema.FIELDCOST_PROP);
                }
            }
        }

        #endregion

        #region DistCost

        /// <summary>
        /// Gets or sets the value for <see cref="DistCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.DistCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? DistCost
        {
            get { return _distCost; }
            set
            {
                if (_distCost != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDDISTCOST_PROP, _distCost, "_distCost");
                    _distCost = value;
                    PropertyHasChanged(PODETAILSchema.FIELDDISTCOST_PROP);
                }
            }
        }

        #endregion

        #region DateOrdered

        /// <summary>
        /// Gets or sets the value for <see cref="DateOrdered"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.DateOrdered"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateOrdered
        {
            get { return _dateOrdered; }
            set
            {
                if (_dateOrdered != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDDATEORDERED_PROP, _dateOrdered, "_dateOrdered");
                    _dateOrdered = value;
                    PropertyHasChanged(PODETAILSchema.FIELDDATEORDERED_PROP);
                }
            }
        }

        #endregion

        #region PromisedDate

        /// <summary>
        /// Gets or sets the value for <see cref="PromisedDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PromisedDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? PromisedDate
        {
            get { return _promisedDate; }
            set
            {
                if (_promisedDate != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPROMISEDDATE_PROP, _promisedDate, "_promisedDate");
                    _promisedDate = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPROMISEDDATE_PROP);
                }
            }
        }

        #endregion

        #region RequiredDate

        /// <summary>
        /// Gets or sets the value for <see cref="RequiredDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.RequiredDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? RequiredDate
        {
            get { return _requiredDate; }
            set
            {
                if (_requiredDate != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDREQUIREDDATE_PROP, _requiredDate, "_requiredDate");
                    _requiredDate = value;
                    PropertyHasChanged(PODETAILSchema.FIELDREQUIREDDATE_PROP);
                }
            }
        }

        #endregion

        #region Received

        /// <summary>
        /// Gets or sets the value for <see cref="Received"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Received"/>.
        /// </summary>
        [DataMember]
        public DateTime? Received
        {
            get { return _received; }
            set
            {
                if (_received != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDRECEIVED_PROP, _received, "_received");
                    _received = value;
                    PropertyHasChanged(PODETAILSchema.FIELDRECEIVED_PROP);
                }
            }
        }

        #endregion

        #region ReceivedTime

        /// <summary>
        /// Gets or sets the value for <see cref="ReceivedTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ReceivedTime"/>.
        /// </summary>
        [DataMember]
        public String ReceivedTime
        {
            get { return _receivedTime; }
            set
            {
                if (_receivedTime != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDRECEIVEDTIME_PROP, _receivedTime, "_receivedTime");
                    _receivedTime = value;
                    PropertyHasChanged(PODETAILSchema.FIELDRECEIVEDTIME_PROP);
                }
            }
        }

        #endregion

        #region ToInspectionDate

        /// <summary>
        /// Gets or sets the value for <see cref="ToInspectionDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ToInspectionDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? ToInspectionDate
        {
            get { return _toInspectionDate; }
            set
            {
                if (_toInspectionDate != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDTOINSPECTIONDATE_PROP, _toInspectionDate, "_toInspectionDate");
                    _toInspectionDate = value;
                    PropertyHasChanged(PODETAILSchema.FIELDTOINSPECTIONDATE_PROP);
                }
            }
        }

        #endregion

        #region ReturnedDate

        /// <summary>
        /// Gets or sets the value for <see cref="ReturnedDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ReturnedDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? ReturnedDate
        {
            get { return _returnedDate; }
            set
            {
                if (_returnedDate != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDRETURNEDDATE_PROP, _returnedDate, "_returnedDate");
                    _returnedDate = value;
                    PropertyHasChanged(PODETAILSchema.FIELDRETURNEDDATE_PROP);
                }
            }
        }

        #endregion

        #region AltReceiveToCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="AltReceiveToCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.AltReceiveToCribBin"/>.
        /// </summary>
        [DataMember]
        public String AltReceiveToCribBin
        {
            get { return _altReceiveToCribBin; }
            set
            {
                if (_altReceiveToCribBin != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDALTRECEIVETOCRIBBIN_PROP, _altReceiveToCribBin, "_altReceiveToCribBin");
                    _altReceiveToCribBin = value;
                    PropertyHasChanged(PODETAILSchema.FIELDALTRECEIVETOCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region ReceivedToCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="ReceivedToCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ReceivedToCribBin"/>.
        /// </summary>
        [DataMember]
        public String ReceivedToCribBin
        {
            get { return _receivedToCribBin; }
            set
            {
                if (_receivedToCribBin != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDRECEIVEDTOCRIBBIN_PROP, _receivedToCribBin, "_receivedToCribBin");
                    _receivedToCribBin = value;
                    PropertyHasChanged(PODETAILSchema.FIELDRECEIVEDTOCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region AltVendorNo

        /// <summary>
        /// Gets or sets the value for <see cref="AltVendorNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.AltVendorNo"/>.
        /// </summary>
        [DataMember]
        public Int32? AltVendorNo
        {
            get { return _altVendorNo; }
            set
            {
                if (_altVendorNo != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDALTVENDORNO_PROP, _altVendorNo, "_altVendorNo");
                    _altVendorNo = value;
                    PropertyHasChanged(PODETAILSchema.FIELDALTVENDORNO_PROP);
                }
            }
        }

        #endregion

        #region BlanketPO

        /// <summary>
        /// Gets or sets the value for <see cref="BlanketPO"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.BlanketPO"/>.
        /// </summary>
        [DataMember]
        public String BlanketPO
        {
            get { return _blanketPO; }
            set
            {
                if (_blanketPO != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDBLANKETPO_PROP, _blanketPO, "_blanketPO");
                    _blanketPO = value;
                    PropertyHasChanged(PODETAILSchema.FIELDBLANKETPO_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.VendorNumber"/>.
        /// </summary>
        [DataMember]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(PODETAILSchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorName

        /// <summary>
        /// Gets or sets the value for <see cref="VendorName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.VendorName"/>.
        /// </summary>
        [DataMember]
        public String VendorName
        {
            get { return _vendorName; }
            set
            {
                if (_vendorName != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDVENDORNAME_PROP, _vendorName, "_vendorName");
                    _vendorName = value;
                    PropertyHasChanged(PODETAILSchema.FIELDVENDORNAME_PROP);
                }
            }
        }

        #endregion

        #region VendorItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.VendorItemNumber"/>.
        /// </summary>
        [DataMember]
        public String VendorItemNumber
        {
            get { return _vendorItemNumber; }
            set
            {
                if (_vendorItemNumber != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDVENDORITEMNUMBER_PROP, _vendorItemNumber, "_vendorItemNumber");
                    _vendorItemNumber = value;
                    PropertyHasChanged(PODETAILSchema.FIELDVENDORITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorPONumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorPONumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.VendorPONumber"/>.
        /// </summary>
        [DataMember]
        public String VendorPONumber
        {
            get { return _vendorPONumber; }
            set
            {
                if (_vendorPONumber != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDVENDORPONUMBER_PROP, _vendorPONumber, "_vendorPONumber");
                    _vendorPONumber = value;
                    PropertyHasChanged(PODETAILSchema.FIELDVENDORPONUMBER_PROP);
                }
            }
        }

        #endregion

        #region ConfirmNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ConfirmNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ConfirmNumber"/>.
        /// </summary>
        [DataMember]
        public String ConfirmNumber
        {
            get { return _confirmNumber; }
            set
            {
                if (_confirmNumber != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDCONFIRMNUMBER_PROP, _confirmNumber, "_confirmNumber");
                    _confirmNumber = value;
                    PropertyHasChanged(PODETAILSchema.FIELDCONFIRMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Special

        /// <summary>
        /// Gets or sets the value for <see cref="Special"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Special"/>.
        /// </summary>
        [DataMember]
        public String Special
        {
            get { return _special; }
            set
            {
                if (_special != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDSPECIAL_PROP, _special, "_special");
                    _special = value;
                    PropertyHasChanged(PODETAILSchema.FIELDSPECIAL_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(PODETAILSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region ReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="ReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ReasonCode"/>.
        /// </summary>
        [DataMember]
        public String ReasonCode
        {
            get { return _reasonCode; }
            set
            {
                if (_reasonCode != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDREASONCODE_PROP, _reasonCode, "_reasonCode");
                    _reasonCode = value;
                    PropertyHasChanged(PODETAILSchema.FIELDREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region UPCCode

        /// <summary>
        /// Gets or sets the value for <see cref="UPCCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.UPCCode"/>.
        /// </summary>
        [DataMember]
        public String UPCCode
        {
            get { return _uPCCode; }
            set
            {
                if (_uPCCode != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUPCCODE_PROP, _uPCCode, "_uPCCode");
                    _uPCCode = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUPCCODE_PROP);
                }
            }
        }

        #endregion

        #region RequiresInspection

        /// <summary>
        /// Gets or sets the value for <see cref="RequiresInspection"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.RequiresInspection"/>.
        /// </summary>
        [DataMember]
        public Byte? RequiresInspection
        {
            get { return _requiresInspection; }
            set
            {
                if (_requiresInspection != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDREQUIRESINSPECTION_PROP, _requiresInspection, "_requiresInspection");
                    _requiresInspection = value;
                    PropertyHasChanged(PODETAILSchema.FIELDREQUIRESINSPECTION_PROP);
                }
            }
        }

        #endregion

        #region SalesTaxable

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTaxable"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.SalesTaxable"/>.
        /// </summary>
        [DataMember]
        public Int16? SalesTaxable
        {
            get { return _salesTaxable; }
            set
            {
                if (_salesTaxable != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDSALESTAXABLE_PROP, _salesTaxable, "_salesTaxable");
                    _salesTaxable = value;
                    PropertyHasChanged(PODETAILSchema.FIELDSALESTAXABLE_PROP);
                }
            }
        }

        #endregion

        #region ItemWithOrder

        /// <summary>
        /// Gets or sets the value for <see cref="ItemWithOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ItemWithOrder"/>.
        /// </summary>
        [DataMember]
        public Boolean? ItemWithOrder
        {
            get { return _itemWithOrder; }
            set
            {
                if (_itemWithOrder != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDITEMWITHORDER_PROP, _itemWithOrder, "_itemWithOrder");
                    _itemWithOrder = value;
                    PropertyHasChanged(PODETAILSchema.FIELDITEMWITHORDER_PROP);
                }
            }
        }

        #endregion

        #region ReqDetNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.ReqDetNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReqDetNo
        {
            get { return _reqDetNo; }
            set
            {
                if (_reqDetNo != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDREQDETNO_PROP, _reqDetNo, "_reqDetNo");
                    _reqDetNo = value;
                    PropertyHasChanged(PODETAILSchema.FIELDREQDETNO_PROP);
                }
            }
        }

        #endregion

        #region WONo

        /// <summary>
        /// Gets or sets the value for <see cref="WONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.WONo"/>.
        /// </summary>
        [DataMember]
        public Int32? WONo
        {
            get { return _wONo; }
            set
            {
                if (_wONo != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDWONO_PROP, _wONo, "_wONo");
                    _wONo = value;
                    PropertyHasChanged(PODETAILSchema.FIELDWONO_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.User1"/>.
        /// </summary>
        [DataMember]
        public String User1
        {
            get { return _user1; }
            set
            {
                if (_user1 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.User2"/>.
        /// </summary>
        [DataMember]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.User3"/>.
        /// </summary>
        [DataMember]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.User4"/>.
        /// </summary>
        [DataMember]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.User5"/>.
        /// </summary>
        [DataMember]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.User6"/>.
        /// </summary>
        [DataMember]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(PODETAILSchema.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region PodetailAdddate

        /// <summary>
        /// Gets or sets the value for <see cref="PodetailAdddate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PodetailAdddate"/>.
        /// </summary>
        [DataMember]
        public DateTime? PodetailAdddate
        {
            get { return _podetailAdddate; }
            set
            {
                if (_podetailAdddate != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPODETAILADDDATE_PROP, _podetailAdddate, "_podetailAdddate");
                    _podetailAdddate = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPODETAILADDDATE_PROP);
                }
            }
        }

        #endregion

        #region PodetailAdduid

        /// <summary>
        /// Gets or sets the value for <see cref="PodetailAdduid"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PodetailAdduid"/>.
        /// </summary>
        [DataMember]
        public String PodetailAdduid
        {
            get { return _podetailAdduid; }
            set
            {
                if (_podetailAdduid != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPODETAILADDUID_PROP, _podetailAdduid, "_podetailAdduid");
                    _podetailAdduid = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPODETAILADDUID_PROP);
                }
            }
        }

        #endregion

        #region PodetailUpdatedate

        /// <summary>
        /// Gets or sets the value for <see cref="PodetailUpdatedate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PodetailUpdatedate"/>.
        /// </summary>
        [DataMember]
        public DateTime? PodetailUpdatedate
        {
            get { return _podetailUpdatedate; }
            set
            {
                if (_podetailUpdatedate != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPODETAILUPDATEDATE_PROP, _podetailUpdatedate, "_podetailUpdatedate");
                    _podetailUpdatedate = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPODETAILUPDATEDATE_PROP);
                }
            }
        }

        #endregion

        #region PodetailUpdateuid

        /// <summary>
        /// Gets or sets the value for <see cref="PodetailUpdateuid"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PODETAILSchema.PodetailUpdateuid"/>.
        /// </summary>
        [DataMember]
        public String PodetailUpdateuid
        {
            get { return _podetailUpdateuid; }
            set
            {
                if (_podetailUpdateuid != value)
                {
                    OnPropertyChanging(PODETAILSchema.FIELDPODETAILUPDATEUID_PROP, _podetailUpdateuid, "_podetailUpdateuid");
                    _podetailUpdateuid = value;
                    PropertyHasChanged(PODETAILSchema.FIELDPODETAILUPDATEUID_PROP);
                }
            }
        }

        #endregion

        #region PO

        [NonSerialized]
        [NotUndoable]
        private PO _pO;

        /// <summary>
        /// The PO row that <see cref="PONumber"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public PO PO
        {
            get
            {
                if (!_pONumber.HasValue)
                {
                    return null;
                }
                if (_pO == null || !object.Equals(_pO.GetPrimaryKeyValue(), _pONumber.Value))
                {
                    _pO = PO.Get(_pONumber.Value);
                }
                return _pO;
            }
        }

        #endregion

        #region InventoryItem

        [NonSerialized]
        [NotUndoable]
        private INVENTRY _inventoryItem;

        /// <summary>
        /// The INVENTRY row that <see cref="Item"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public INVENTRY InventoryItem
        {
            get
            {
                if (string.IsNullOrEmpty(_item))
                {
                    return null;
                }
                if (_inventoryItem == null || !object.Equals(_inventoryItem.GetPrimaryKeyValue(), _item))
                {
                    _inventoryItem = INVENTRY.Get(_item);
                }
                return _inventoryItem;
            }
        }

        #endregion

        #region VAltVendorObject

        [NonSerialized]
        [NotUndoable]
        private VAltVendorWithBlanketPO _vAltVendorObject;

        /// <summary>
        /// The VAltVendorWithBlanketPO row that <see cref="AltVendorNo"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public VAltVendorWithBlanketPO VAltVendorObject
        {
            get
            {
                if (!_altVendorNo.HasValue)
                {
                    return null;
                }
                if (_vAltVendorObject == null || !object.Equals(_vAltVendorObject.GetPrimaryKeyValue(), _altVendorNo.Value))
                {
                    _vAltVendorObject = VAltVendorWithBlanketPO.Get(_altVendorNo.Value);
                }
                return _vAltVendorObject;
            }
        }

        #endregion

        /// <summary>
        /// The persistent members other than the key, as a copy of a row takes them.
        /// </summary>
        private static readonly string[] _copyMembers = new string[] { "_pONumber", "_type", "_pODetailStatus", "_item", "_itemDescription", "_description2", "_crib", "_cribBin", "_quantity", "_originalQuantity", "_originalSeqNo", "_originalPODetail", "_cost", "_distCost", "_dateOrdered", "_promisedDate", "_requiredDate", "_received", "_receivedTime", "_toInspectionDate", "_returnedDate", "_altReceiveToCribBin", "_receivedToCribBin", "_altVendorNo", "_blanketPO", "_vendorNumber", "_vendorName", "_vendorItemNumber", "_vendorPONumber", "_confirmNumber", "_special", "_comments", "_reasonCode", "_uPCCode", "_requiresInspection", "_salesTaxable", "_itemWithOrder", "_reqDetNo", "_wONo", "_user1", "_user2", "_user3", "_user4", "_user5", "_user6", "_podetailAdddate", "_podetailAdduid", "_podetailUpdatedate", "_podetailUpdateuid" };

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private Int32? _pONumber;//: IntegerField;
        private Int32? _type;//: IntegerField;
        private Byte? _pODetailStatus;//: ByteField;
        private String _item;//: StringField;
        private String _itemDescription;//: StringField;
        private String _description2;//: StringField;
        private Int16? _crib;//: ShortField;
        private String _cribBin;//: StringField;
        private Int32? _quantity;//: IntegerField;
        private Int32? _originalQuantity;//: IntegerField;
        private Int32? _originalSeqNo;//: IntegerField;
        private Int32? _originalPODetail;//: IntegerField;
        private Decimal? _cost;//: DecimalField;
        private Decimal? _distCost;//: DecimalField;
        private DateTime? _dateOrdered;//: AnsiDateTimeField;
        private DateTime? _promisedDate;//: AnsiDateTimeField;
        private DateTime? _requiredDate;//: AnsiDateTimeField;
        private DateTime? _received;//: AnsiDateTimeField;
        private String _receivedTime;//: StringField;
        private DateTime? _toInspectionDate;//: AnsiDateTimeField;
        private DateTime? _returnedDate;//: AnsiDateTimeField;
        private String _altReceiveToCribBin;//: StringField;
        private String _receivedToCribBin;//: StringField;
        private Int32? _altVendorNo;//: IntegerField;
        private String _blanketPO;//: StringField;
        private String _vendorNumber;//: StringField;
        private String _vendorName;//: StringField;
        private String _vendorItemNumber;//: StringField;
        private String _vendorPONumber;//: StringField;
        private String _confirmNumber;//: StringField;
        private String _special;//: StringField;
        private String _comments;//: StringField;
        private String _reasonCode;//: StringField;
        private String _uPCCode;//: StringField;
        private Byte? _requiresInspection;//: ByteField;
        private Int16? _salesTaxable;//: ShortField;
        private Boolean? _itemWithOrder;//: FlagField;
        private Int32? _reqDetNo;//: IntegerField;
        private Int32? _wONo;//: IntegerField;
        private String _user1;//: StringField;
        private String _user2;//: StringField;
        private String _user3;//: StringField;
        private String _user4;//: StringField;
        private String _user5;//: StringField;
        private String _user6;//: StringField;
        private DateTime? _podetailAdddate;//: AnsiDateTimeField;
        private String _podetailAdduid;//: StringField;
        private DateTime? _podetailUpdatedate;//: AnsiDateTimeField;
        private String _podetailUpdateuid;//: StringField;

        #endregion PersistentFields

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
                    case "_pONumber":
                        return _pONumber;
                    case "_type":
                        return _type;
                    case "_pODetailStatus":
                        return _pODetailStatus;
                    case "_item":
                        return _item;
                    case "_itemDescription":
                        return _itemDescription;
                    case "_description2":
                        return _description2;
                    case "_crib":
                        return _crib;
                    case "_cribBin":
                        return _cribBin;
                    case "_quantity":
                        return _quantity;
                    case "_originalQuantity":
                        return _originalQuantity;
                    case "_originalSeqNo":
                        return _originalSeqNo;
                    case "_originalPODetail":
                        return _originalPODetail;
                    case "_cost":
                        return _cost;
                    case "_distCost":
                        return _distCost;
                    case "_dateOrdered":
                        return _dateOrdered;
                    case "_promisedDate":
                        return _promisedDate;
                    case "_requiredDate":
                        return _requiredDate;
                    case "_received":
                        return _received;
                    case "_receivedTime":
                        return _receivedTime;
                    case "_toInspectionDate":
                        return _toInspectionDate;
                    case "_returnedDate":
                        return _returnedDate;
                    case "_altReceiveToCribBin":
                        return _altReceiveToCribBin;
                    case "_receivedToCribBin":
                        return _receivedToCribBin;
                    case "_altVendorNo":
                        return _altVendorNo;
                    case "_blanketPO":
                        return _blanketPO;
                    case "_vendorNumber":
                        return _vendorNumber;
                    case "_vendorName":
                        return _vendorName;
                    case "_vendorItemNumber":
                        return _vendorItemNumber;
                    case "_vendorPONumber":
                        return _vendorPONumber;
                    case "_confirmNumber":
                        return _confirmNumber;
                    case "_special":
                        return _special;
                    case "_comments":
                        return _comments;
                    case "_reasonCode":
                        return _reasonCode;
                    case "_uPCCode":
                        return _uPCCode;
                    case "_requiresInspection":
                        return _requiresInspection;
                    case "_salesTaxable":
                        return _salesTaxable;
                    case "_itemWithOrder":
                        return _itemWithOrder;
                    case "_reqDetNo":
                        return _reqDetNo;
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
                    case "_podetailAdddate":
                        return _podetailAdddate;
                    case "_podetailAdduid":
                        return _podetailAdduid;
                    case "_podetailUpdatedate":
                        return _podetailUpdatedate;
                    case "_podetailUpdateuid":
                        return _podetailUpdateuid;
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
                    case "_id":
                        _id = Convert.ToInt32(value);
                        break;
                    case "_pONumber":
                        _pONumber = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_type":
                        _type = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_pODetailStatus":
                        _pODetailStatus = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_item":
                        _item = (String)value;
                        break;
                    case "_itemDescription":
                        _itemDescription = (String)value;
                        break;
                    case "_description2":
                        _description2 = (String)value;
                        break;
                    case "_crib":
                        _crib = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_cribBin":
                        _cribBin = (String)value;
                        break;
                    case "_quantity":
                        _quantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_originalQuantity":
                        _originalQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_originalSeqNo":
                        _originalSeqNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_originalPODetail":
                        _originalPODetail = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_cost":
                        _cost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_distCost":
                        _distCost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_dateOrdered":
                        _dateOrdered = (DateTime?)value;
                        break;
                    case "_promisedDate":
                        _promisedDate = (DateTime?)value;
                        break;
                    case "_requiredDate":
                        _requiredDate = (DateTime?)value;
                        break;
                    case "_received":
                        _received = (DateTime?)value;
                        break;
                    case "_receivedTime":
                        _receivedTime = (String)value;
                        break;
                    case "_toInspectionDate":
                        _toInspectionDate = (DateTime?)value;
                        break;
                    case "_returnedDate":
                        _returnedDate = (DateTime?)value;
                        break;
                    case "_altReceiveToCribBin":
                        _altReceiveToCribBin = (String)value;
                        break;
                    case "_receivedToCribBin":
                        _receivedToCribBin = (String)value;
                        break;
                    case "_altVendorNo":
                        _altVendorNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_blanketPO":
                        _blanketPO = (String)value;
                        break;
                    case "_vendorNumber":
                        _vendorNumber = (String)value;
                        break;
                    case "_vendorName":
                        _vendorName = (String)value;
                        break;
                    case "_vendorItemNumber":
                        _vendorItemNumber = (String)value;
                        break;
                    case "_vendorPONumber":
                        _vendorPONumber = (String)value;
                        break;
                    case "_confirmNumber":
                        _confirmNumber = (String)value;
                        break;
                    case "_special":
                        _special = (String)value;
                        break;
                    case "_comments":
                        _comments = (String)value;
                        break;
                    case "_reasonCode":
                        _reasonCode = (String)value;
                        break;
                    case "_uPCCode":
                        _uPCCode = (String)value;
                        break;
                    case "_requiresInspection":
                        _requiresInspection = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_salesTaxable":
                        _salesTaxable = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_itemWithOrder":
                        _itemWithOrder = (Boolean?)value;
                        break;
                    case "_reqDetNo":
                        _reqDetNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_wONo":
                        _wONo = value == null ? (Int32?)null : Convert.ToInt32(value);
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
                    case "_podetailAdddate":
                        _podetailAdddate = (DateTime?)value;
                        break;
                    case "_podetailAdduid":
                        _podetailAdduid = (String)value;
                        break;
                    case "_podetailUpdatedate":
                        _podetailUpdatedate = (DateTime?)value;
                        break;
                    case "_podetailUpdateuid":
                        _podetailUpdateuid = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public PODETAIL()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="PODETAIL"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class PODETAILSchema
    {
        public const string FIELDID_PROP = "Id";
        public const string FIELDPONUMBER_PROP = "PONumber";
        public const string FIELDTYPE_PROP = "Type";
        public const string FIELDPODETAILSTATUS_PROP = "PODetailStatus";
        public const string FIELDITEM_PROP = "Item";
        public const string FIELDITEMDESCRIPTION_PROP = "ItemDescription";
        public const string FIELDDESCRIPTION2_PROP = "Description2";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDORIGINALQUANTITY_PROP = "OriginalQuantity";
        public const string FIELDORIGINALSEQNO_PROP = "OriginalSeqNo";
        public const string FIELDORIGINALPODETAIL_PROP = "OriginalPODetail";
        public const string FIELDCOST_PROP = "Cost";
        public const string FIELDDISTCOST_PROP = "DistCost";
        public const string FIELDDATEORDERED_PROP = "DateOrdered";
        public const string FIELDPROMISEDDATE_PROP = "PromisedDate";
        public const string FIELDREQUIREDDATE_PROP = "RequiredDate";
        public const string FIELDRECEIVED_PROP = "Received";
        public const string FIELDRECEIVEDTIME_PROP = "ReceivedTime";
        public const string FIELDTOINSPECTIONDATE_PROP = "ToInspectionDate";
        public const string FIELDRETURNEDDATE_PROP = "ReturnedDate";
        public const string FIELDALTRECEIVETOCRIBBIN_PROP = "AltReceiveToCribBin";
        public const string FIELDRECEIVEDTOCRIBBIN_PROP = "ReceivedToCribBin";
        public const string FIELDALTVENDORNO_PROP = "AltVendorNo";
        public const string FIELDBLANKETPO_PROP = "BlanketPO";
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";
        public const string FIELDVENDORNAME_PROP = "VendorName";
        public const string FIELDVENDORITEMNUMBER_PROP = "VendorItemNumber";
        public const string FIELDVENDORPONUMBER_PROP = "VendorPONumber";
        public const string FIELDCONFIRMNUMBER_PROP = "ConfirmNumber";
        public const string FIELDSPECIAL_PROP = "Special";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDREASONCODE_PROP = "ReasonCode";
        public const string FIELDUPCCODE_PROP = "UPCCode";
        public const string FIELDREQUIRESINSPECTION_PROP = "RequiresInspection";
        public const string FIELDSALESTAXABLE_PROP = "SalesTaxable";
        public const string FIELDITEMWITHORDER_PROP = "ItemWithOrder";
        public const string FIELDREQDETNO_PROP = "ReqDetNo";
        public const string FIELDWONO_PROP = "WONo";
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";
        public const string FIELDPODETAILADDDATE_PROP = "PodetailAdddate";
        public const string FIELDPODETAILADDUID_PROP = "PodetailAdduid";
        public const string FIELDPODETAILUPDATEDATE_PROP = "PodetailUpdatedate";
        public const string FIELDPODETAILUPDATEUID_PROP = "PodetailUpdateuid";
    }
}
