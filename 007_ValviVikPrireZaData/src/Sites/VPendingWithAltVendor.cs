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
    /// A pending order with its supplier contract (ALTVENDOR), bin (STATION) and item (INVENTRY) values,
    /// as the purchase screens show it.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class VPendingWithAltVendor : PersistBase<VPendingWithAltVendor>,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.ItemNumber"/>.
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
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Description1

        /// <summary>
        /// Gets or sets the value for <see cref="Description1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Description1"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String Description1
        {
            get { return _description1; }
            set
            {
                if (_description1 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDDESCRIPTION1_PROP, _description1, "_description1");
                    _description1 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDDESCRIPTION1_PROP);
                }
            }
        }

        #endregion

        #region Description2

        /// <summary>
        /// Gets or sets the value for <see cref="Description2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Description2"/>.
        /// </summary>
        [DataMember]
        public String Description2
        {
            get { return _description2; }
            set
            {
                if (_description2 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDDESCRIPTION2_PROP, _description2, "_description2");
                    _description2 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDDESCRIPTION2_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Crib"/>.
        /// </summary>
        [DataMember]
        public Int16? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.CribBin"/>.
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
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 3)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region NeedQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="NeedQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.NeedQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? NeedQuantity
        {
            get { return _needQuantity; }
            set
            {
                if (_needQuantity != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDNEEDQUANTITY_PROP, _needQuantity, "_needQuantity");
                    _needQuantity = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDNEEDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region SuggestedQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="SuggestedQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.SuggestedQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? SuggestedQuantity
        {
            get { return _suggestedQuantity; }
            set
            {
                if (_suggestedQuantity != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDSUGGESTEDQUANTITY_PROP, _suggestedQuantity, "_suggestedQuantity");
                    _suggestedQuantity = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDSUGGESTEDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Cost

        /// <summary>
        /// Gets or sets the value for <see cref="Cost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Cost"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCOST_PROP, _cost, "_cost");
                    _cost = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCOST_PROP);
                }
            }
        }

        #endregion

        #region DistCost

        /// <summary>
        /// Gets or sets the value for <see cref="DistCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.DistCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? DistCost
        {
            get { return _distCost; }
            set
            {
                if (_distCost != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDDISTCOST_PROP, _distCost, "_distCost");
                    _distCost = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDDISTCOST_PROP);
                }
            }
        }

        #endregion

        #region CostFlag

        /// <summary>
        /// Gets or sets the value for <see cref="CostFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.CostFlag"/>.
        /// </summary>
        [DataMember]
        public Int32? CostFlag
        {
            get { return _costFlag; }
            set
            {
                if (_costFlag != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCOSTFLAG_PROP, _costFlag, "_costFlag");
                    _costFlag = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCOSTFLAG_PROP);
                }
            }
        }

        #endregion

        #region AltVendorNo

        /// <summary>
        /// Gets or sets the value for <see cref="AltVendorNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.AltVendorNo"/>.
        /// </summary>
        [DataMember]
        public Int32? AltVendorNo
        {
            get { return _altVendorNo; }
            set
            {
                if (_altVendorNo != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDALTVENDORNO_PROP, _altVendorNo, "_altVendorNo");
                    _altVendorNo = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDALTVENDORNO_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.VendorNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier", 4)]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.VendorItemNumber"/>.
        /// </summary>
        [DataMember]
        public String VendorItemNumber
        {
            get { return _vendorItemNumber; }
            set
            {
                if (_vendorItemNumber != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDVENDORITEMNUMBER_PROP, _vendorItemNumber, "_vendorItemNumber");
                    _vendorItemNumber = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDVENDORITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ConfirmNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ConfirmNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.ConfirmNumber"/>.
        /// </summary>
        [DataMember]
        public String ConfirmNumber
        {
            get { return _confirmNumber; }
            set
            {
                if (_confirmNumber != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCONFIRMNUMBER_PROP, _confirmNumber, "_confirmNumber");
                    _confirmNumber = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCONFIRMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Special

        /// <summary>
        /// Gets or sets the value for <see cref="Special"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Special"/>.
        /// </summary>
        [DataMember]
        public String Special
        {
            get { return _special; }
            set
            {
                if (_special != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDSPECIAL_PROP, _special, "_special");
                    _special = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDSPECIAL_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region DatePromised

        /// <summary>
        /// Gets or sets the value for <see cref="DatePromised"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.DatePromised"/>.
        /// </summary>
        [DataMember]
        public DateTime? DatePromised
        {
            get { return _datePromised; }
            set
            {
                if (_datePromised != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDDATEPROMISED_PROP, _datePromised, "_datePromised");
                    _datePromised = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDDATEPROMISED_PROP);
                }
            }
        }

        #endregion

        #region DateRequired

        /// <summary>
        /// Gets or sets the value for <see cref="DateRequired"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.DateRequired"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateRequired
        {
            get { return _dateRequired; }
            set
            {
                if (_dateRequired != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDDATEREQUIRED_PROP, _dateRequired, "_dateRequired");
                    _dateRequired = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDDATEREQUIRED_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderDate

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.PendingOrderDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? PendingOrderDate
        {
            get { return _pendingOrderDate; }
            set
            {
                if (_pendingOrderDate != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDPENDINGORDERDATE_PROP, _pendingOrderDate, "_pendingOrderDate");
                    _pendingOrderDate = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDPENDINGORDERDATE_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderType

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.PendingOrderType"/>.
        /// </summary>
        [DataMember]
        public Byte? PendingOrderType
        {
            get { return _pendingOrderType; }
            set
            {
                if (_pendingOrderType != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDPENDINGORDERTYPE_PROP, _pendingOrderType, "_pendingOrderType");
                    _pendingOrderType = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDPENDINGORDERTYPE_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderUPCCode

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderUPCCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.PendingOrderUPCCode"/>.
        /// </summary>
        [DataMember]
        public String PendingOrderUPCCode
        {
            get { return _pendingOrderUPCCode; }
            set
            {
                if (_pendingOrderUPCCode != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDPENDINGORDERUPCCODE_PROP, _pendingOrderUPCCode, "_pendingOrderUPCCode");
                    _pendingOrderUPCCode = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDPENDINGORDERUPCCODE_PROP);
                }
            }
        }

        #endregion

        #region OriginalPODetail

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalPODetail"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.OriginalPODetail"/>.
        /// </summary>
        [DataMember]
        public Int32? OriginalPODetail
        {
            get { return _originalPODetail; }
            set
            {
                if (_originalPODetail != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDORIGINALPODETAIL_PROP, _originalPODetail, "_originalPODetail");
                    _originalPODetail = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDORIGINALPODETAIL_PROP);
                }
            }
        }

        #endregion

        #region RequiresInspection

        /// <summary>
        /// Gets or sets the value for <see cref="RequiresInspection"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.RequiresInspection"/>.
        /// </summary>
        [DataMember]
        public Byte? RequiresInspection
        {
            get { return _requiresInspection; }
            set
            {
                if (_requiresInspection != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDREQUIRESINSPECTION_PROP, _requiresInspection, "_requiresInspection");
                    _requiresInspection = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDREQUIRESINSPECTION_PROP);
                }
            }
        }

        #endregion

        #region ReqDetNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.ReqDetNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReqDetNo
        {
            get { return _reqDetNo; }
            set
            {
                if (_reqDetNo != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDREQDETNO_PROP, _reqDetNo, "_reqDetNo");
                    _reqDetNo = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDREQDETNO_PROP);
                }
            }
        }

        #endregion

        #region WONo

        /// <summary>
        /// Gets or sets the value for <see cref="WONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.WONo"/>.
        /// </summary>
        [DataMember]
        public Int32? WONo
        {
            get { return _wONo; }
            set
            {
                if (_wONo != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDWONO_PROP, _wONo, "_wONo");
                    _wONo = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDWONO_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.User1"/>.
        /// </summary>
        [DataMember]
        public String User1
        {
            get { return _user1; }
            set
            {
                if (_user1 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.User2"/>.
        /// </summary>
        [DataMember]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.User3"/>.
        /// </summary>
        [DataMember]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.User4"/>.
        /// </summary>
        [DataMember]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.User5"/>.
        /// </summary>
        [DataMember]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.User6"/>.
        /// </summary>
        [DataMember]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region MinOrder

        /// <summary>
        /// Gets or sets the value for <see cref="MinOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.MinOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? MinOrder
        {
            get { return _minOrder; }
            set
            {
                if (_minOrder != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDMINORDER_PROP, _minOrder, "_minOrder");
                    _minOrder = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDMINORDER_PROP);
                }
            }
        }

        #endregion

        #region AVMinOrder

        /// <summary>
        /// Gets or sets the value for <see cref="AVMinOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.AVMinOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? AVMinOrder
        {
            get { return _aVMinOrder; }
            set
            {
                if (_aVMinOrder != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDAVMINORDER_PROP, _aVMinOrder, "_aVMinOrder");
                    _aVMinOrder = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDAVMINORDER_PROP);
                }
            }
        }

        #endregion

        #region CaseSize

        /// <summary>
        /// Gets or sets the value for <see cref="CaseSize"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.CaseSize"/>.
        /// </summary>
        [DataMember]
        public Int32? CaseSize
        {
            get { return _caseSize; }
            set
            {
                if (_caseSize != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCASESIZE_PROP, _caseSize, "_caseSize");
                    _caseSize = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCASESIZE_PROP);
                }
            }
        }

        #endregion

        #region BlanketNumber

        /// <summary>
        /// Gets or sets the value for <see cref="BlanketNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.BlanketNumber"/>.
        /// </summary>
        [DataMember]
        public String BlanketNumber
        {
            get { return _blanketNumber; }
            set
            {
                if (_blanketNumber != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDBLANKETNUMBER_PROP, _blanketNumber, "_blanketNumber");
                    _blanketNumber = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDBLANKETNUMBER_PROP);
                }
            }
        }

        #endregion

        #region BinCapacity

        /// <summary>
        /// Gets or sets the value for <see cref="BinCapacity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.BinCapacity"/>.
        /// </summary>
        [DataMember]
        public Int32? BinCapacity
        {
            get { return _binCapacity; }
            set
            {
                if (_binCapacity != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDBINCAPACITY_PROP, _binCapacity, "_binCapacity");
                    _binCapacity = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDBINCAPACITY_PROP);
                }
            }
        }

        #endregion

        #region BinComment

        /// <summary>
        /// Gets or sets the value for <see cref="BinComment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.BinComment"/>.
        /// </summary>
        [DataMember]
        public String BinComment
        {
            get { return _binComment; }
            set
            {
                if (_binComment != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDBINCOMMENT_PROP, _binComment, "_binComment");
                    _binComment = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDBINCOMMENT_PROP);
                }
            }
        }

        #endregion

        #region StationQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="StationQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.StationQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? StationQuantity
        {
            get { return _stationQuantity; }
            set
            {
                if (_stationQuantity != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDSTATIONQUANTITY_PROP, _stationQuantity, "_stationQuantity");
                    _stationQuantity = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDSTATIONQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region StationAutoPurchase

        /// <summary>
        /// Gets or sets the value for <see cref="StationAutoPurchase"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.StationAutoPurchase"/>.
        /// </summary>
        [DataMember]
        public Boolean? StationAutoPurchase
        {
            get { return _stationAutoPurchase; }
            set
            {
                if (_stationAutoPurchase != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDSTATIONAUTOPURCHASE_PROP, _stationAutoPurchase, "_stationAutoPurchase");
                    _stationAutoPurchase = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDSTATIONAUTOPURCHASE_PROP);
                }
            }
        }

        #endregion

        #region Consignment

        /// <summary>
        /// Gets or sets the value for <see cref="Consignment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.Consignment"/>.
        /// </summary>
        [DataMember]
        public Int32? Consignment
        {
            get { return _consignment; }
            set
            {
                if (_consignment != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDCONSIGNMENT_PROP, _consignment, "_consignment");
                    _consignment = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDCONSIGNMENT_PROP);
                }
            }
        }

        #endregion

        #region AvgLeadTime

        /// <summary>
        /// Gets or sets the value for <see cref="AvgLeadTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.AvgLeadTime"/>.
        /// </summary>
        [DataMember]
        public Int32? AvgLeadTime
        {
            get { return _avgLeadTime; }
            set
            {
                if (_avgLeadTime != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDAVGLEADTIME_PROP, _avgLeadTime, "_avgLeadTime");
                    _avgLeadTime = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDAVGLEADTIME_PROP);
                }
            }
        }

        #endregion

        #region OverrideAvgLeadTime

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideAvgLeadTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.OverrideAvgLeadTime"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideAvgLeadTime
        {
            get { return _overrideAvgLeadTime; }
            set
            {
                if (_overrideAvgLeadTime != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDOVERRIDEAVGLEADTIME_PROP, _overrideAvgLeadTime, "_overrideAvgLeadTime");
                    _overrideAvgLeadTime = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDOVERRIDEAVGLEADTIME_PROP);
                }
            }
        }

        #endregion

        #region MonthlyUsage

        /// <summary>
        /// Gets or sets the value for <see cref="MonthlyUsage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.MonthlyUsage"/>.
        /// </summary>
        [DataMember]
        public Int32? MonthlyUsage
        {
            get { return _monthlyUsage; }
            set
            {
                if (_monthlyUsage != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDMONTHLYUSAGE_PROP, _monthlyUsage, "_monthlyUsage");
                    _monthlyUsage = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDMONTHLYUSAGE_PROP);
                }
            }
        }

        #endregion

        #region OverrideMonthlyUsage

        /// <summary>
        /// Gets or sets the value for <see cref="OverrideMonthlyUsage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.OverrideMonthlyUsage"/>.
        /// </summary>
        [DataMember]
        public Int32? OverrideMonthlyUsage
        {
            get { return _overrideMonthlyUsage; }
            set
            {
                if (_overrideMonthlyUsage != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDOVERRIDEMONTHLYUSAGE_PROP, _overrideMonthlyUsage, "_overrideMonthlyUsage");
                    _overrideMonthlyUsage = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDOVERRIDEMONTHLYUSAGE_PROP);
                }
            }
        }

        #endregion

        #region UsageThisMonth

        /// <summary>
        /// Gets or sets the value for <see cref="UsageThisMonth"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.UsageThisMonth"/>.
        /// </summary>
        [DataMember]
        public Int32? UsageThisMonth
        {
            get { return _usageThisMonth; }
            set
            {
                if (_usageThisMonth != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDUSAGETHISMONTH_PROP, _usageThisMonth, "_usageThisMonth");
                    _usageThisMonth = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDUSAGETHISMONTH_PROP);
                }
            }
        }

        #endregion

        #region ItemType

        /// <summary>
        /// Gets or sets the value for <see cref="ItemType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.ItemType"/>.
        /// </summary>
        [DataMember]
        public Int16? ItemType
        {
            get { return _itemType; }
            set
            {
                if (_itemType != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDITEMTYPE_PROP, _itemType, "_itemType");
                    _itemType = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDITEMTYPE_PROP);
                }
            }
        }

        #endregion

        #region InventryComment

        /// <summary>
        /// Gets or sets the value for <see cref="InventryComment"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.InventryComment"/>.
        /// </summary>
        [DataMember]
        public String InventryComment
        {
            get { return _inventryComment; }
            set
            {
                if (_inventryComment != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDINVENTRYCOMMENT_PROP, _inventryComment, "_inventryComment");
                    _inventryComment = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDINVENTRYCOMMENT_PROP);
                }
            }
        }

        #endregion

        #region BuyerGroupID

        /// <summary>
        /// Gets or sets the value for <see cref="BuyerGroupID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VPendingWithAltVendorSchema.BuyerGroupID"/>.
        /// </summary>
        [DataMember]
        public String BuyerGroupID
        {
            get { return _buyerGroupID; }
            set
            {
                if (_buyerGroupID != value)
                {
                    OnPropertyChanging(VPendingWithAltVendorSchema.FIELDBUYERGROUPID_PROP, _buyerGroupID, "_buyerGroupID");
                    _buyerGroupID = value;
                    PropertyHasChanged(VPendingWithAltVendorSchema.FIELDBUYERGROUPID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _itemNumber;//: StringField;
        private String _description1;//: StringField;
        private String _description2;//: StringField;
        private Int16? _crib;//: ShortField;
        private String _cribBin;//: StringField;
        private Int32? _quantity;//: IntegerField;
        private Int32? _needQuantity;//: IntegerField;
        private Int32? _suggestedQuantity;//: IntegerField;
        private Decimal? _cost;//: DecimalField;
        private Decimal? _distCost;//: DecimalField;
        private Int32? _costFlag;//: IntegerField;
        private Int32? _altVendorNo;//: IntegerField;
        private String _vendorNumber;//: StringField;
        private String _vendorItemNumber;//: StringField;
        private String _confirmNumber;//: StringField;
        private String _special;//: StringField;
        private String _comments;//: StringField;
        private DateTime? _datePromised;//: AnsiDateTimeField;
        private DateTime? _dateRequired;//: AnsiDateTimeField;
        private DateTime? _pendingOrderDate;//: AnsiDateTimeField;
        private Byte? _pendingOrderType;//: ByteField;
        private String _pendingOrderUPCCode;//: StringField;
        private Int32? _originalPODetail;//: IntegerField;
        private Byte? _requiresInspection;//: ByteField;
        private Int32? _reqDetNo;//: IntegerField;
        private Int32? _wONo;//: IntegerField;
        private String _user1;//: StringField;
        private String _user2;//: StringField;
        private String _user3;//: StringField;
        private String _user4;//: StringField;
        private String _user5;//: StringField;
        private String _user6;//: StringField;
        private Int32? _minOrder;//: IntegerField;
        private Int32? _aVMinOrder;//: IntegerField;
        private Int32? _caseSize;//: IntegerField;
        private String _blanketNumber;//: StringField;
        private Int32? _binCapacity;//: IntegerField;
        private String _binComment;//: StringField;
        private Int32? _stationQuantity;//: IntegerField;
        private Boolean? _stationAutoPurchase;//: FlagField;
        private Int32? _consignment;//: IntegerField;
        private Int32? _avgLeadTime;//: IntegerField;
        private Int32? _overrideAvgLeadTime;//: IntegerField;
        private Int32? _monthlyUsage;//: IntegerField;
        private Int32? _overrideMonthlyUsage;//: IntegerField;
        private Int32? _usageThisMonth;//: IntegerField;
        private Int16? _itemType;//: ShortField;
        private String _inventryComment;//: StringField;
        private String _buyerGroupID;//: StringField;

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
                    case "_itemNumber":
                        return _itemNumber;
                    case "_description1":
                        return _description1;
                    case "_description2":
                        return _description2;
                    case "_crib":
                        return _crib;
                    case "_cribBin":
                        return _cribBin;
                    case "_quantity":
                        return _quantity;
                    case "_needQuantity":
                        return _needQuantity;
                    case "_suggestedQuantity":
                        return _suggestedQuantity;
                    case "_cost":
                        return _cost;
                    case "_distCost":
                        return _distCost;
                    case "_costFlag":
                        return _costFlag;
                    case "_altVendorNo":
                        return _altVendorNo;
                    case "_vendorNumber":
                        return _vendorNumber;
                    case "_vendorItemNumber":
                        return _vendorItemNumber;
                    case "_confirmNumber":
                        return _confirmNumber;
                    case "_special":
                        return _special;
                    case "_comments":
                        return _comments;
                    case "_datePromised":
                        return _datePromised;
                    case "_dateRequired":
                        return _dateRequired;
                    case "_pendingOrderDate":
                        return _pendingOrderDate;
                    case "_pendingOrderType":
                        return _pendingOrderType;
                    case "_pendingOrderUPCCode":
                        return _pendingOrderUPCCode;
                    case "_originalPODetail":
                        return _originalPODetail;
                    case "_requiresInspection":
                        return _requiresInspection;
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
                    case "_minOrder":
                        return _minOrder;
                    case "_aVMinOrder":
                        return _aVMinOrder;
                    case "_caseSize":
                        return _caseSize;
                    case "_blanketNumber":
                        return _blanketNumber;
                    case "_binCapacity":
                        return _binCapacity;
                    case "_binComment":
                        return _binComment;
                    case "_stationQuantity":
                        return _stationQuantity;
                    case "_stationAutoPurchase":
                        return _stationAutoPurchase;
                    case "_consignment":
                        return _consignment;
                    case "_avgLeadTime":
                        return _avgLeadTime;
                    case "_overrideAvgLeadTime":
                        return _overrideAvgLeadTime;
                    case "_monthlyUsage":
                        return _monthlyUsage;
                    case "_overrideMonthlyUsage":
                        return _overrideMonthlyUsage;
                    case "_usageThisMonth":
                        return _usageThisMonth;
                    case "_itemType":
                        return _itemType;
                    case "_inventryComment":
                        return _inventryComment;
                    case "_buyerGroupID":
                        return _buyerGroupID;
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
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_description1":
                        _description1 = (String)value;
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
                    case "_needQuantity":
                        _needQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_suggestedQuantity":
                        _suggestedQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_cost":
                        _cost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_distCost":
                        _distCost = value == null ? (Decimal?)null : Convert.ToDecimal(value);
                        break;
                    case "_costFlag":
                        _costFlag = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_altVendorNo":
                        _altVendorNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_vendorNumber":
                        _vendorNumber = (String)value;
                        break;
                    case "_vendorItemNumber":
                        _vendorItemNumber = (String)value;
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
                    case "_datePromised":
                        _datePromised = (DateTime?)value;
                        break;
                    case "_dateRequired":
                        _dateRequired = (DateTime?)value;
                        break;
                    case "_pendingOrderDate":
                        _pendingOrderDate = (DateTime?)value;
                        break;
                    case "_pendingOrderType":
                        _pendingOrderType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_pendingOrderUPCCode":
                        _pendingOrderUPCCode = (String)value;
                        break;
                    case "_originalPODetail":
                        _originalPODetail = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_requiresInspection":
                        _requiresInspection = value == null ? (Byte?)null : Convert.ToByte(value);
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
                    case "_minOrder":
                        _minOrder = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_aVMinOrder":
                        _aVMinOrder = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_caseSize":
                        _caseSize = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_blanketNumber":
                        _blanketNumber = (String)value;
                        break;
                    case "_binCapacity":
                        _binCapacity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_binComment":
                        _binComment = (String)value;
                        break;
                    case "_stationQuantity":
                        _stationQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_stationAutoPurchase":
                        _stationAutoPurchase = (Boolean?)value;
                        break;
                    case "_consignment":
                        _consignment = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_avgLeadTime":
                        _avgLeadTime = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_overrideAvgLeadTime":
                        _overrideAvgLeadTime = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_monthlyUsage":
                        _monthlyUsage = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_overrideMonthlyUsage":
                        _overrideMonthlyUsage = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_usageThisMonth":
                        _usageThisMonth = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_itemType":
                        _itemType = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_inventryComment":
                        _inventryComment = (String)value;
                        break;
                    case "_buyerGroupID":
                        _buyerGroupID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public VPendingWithAltVendor()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="VPendingWithAltVendor"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class VPendingWithAltVendorSchema
    {
        public const string FIELDID_PROP = "Id";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDDESCRIPTION1_PROP = "Description1";
        public const string FIELDDESCRIPTION2_PROP = "Description2";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDCRIBBIN_PROP = "CribBin";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDNEEDQUANTITY_PROP = "NeedQuantity";
        public const string FIELDSUGGESTEDQUANTITY_PROP = "SuggestedQuantity";
        public const string FIELDCOST_PROP = "Cost";
        public const string FIELDDISTCOST_PROP = "DistCost";
        public const string FIELDCOSTFLAG_PROP = "CostFlag";
        public const string FIELDALTVENDORNO_PROP = "AltVendorNo";
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";
        public const string FIELDVENDORITEMNUMBER_PROP = "VendorItemNumber";
        public const string FIELDCONFIRMNUMBER_PROP = "ConfirmNumber";
        public const string FIELDSPECIAL_PROP = "Special";
        public const string FIELDCOMMENTS_PROP = "Comments";
        public const string FIELDDATEPROMISED_PROP = "DatePromised";
        public const string FIELDDATEREQUIRED_PROP = "DateRequired";
        public const string FIELDPENDINGORDERDATE_PROP = "PendingOrderDate";
        public const string FIELDPENDINGORDERTYPE_PROP = "PendingOrderType";
        public const string FIELDPENDINGORDERUPCCODE_PROP = "PendingOrderUPCCode";
        public const string FIELDORIGINALPODETAIL_PROP = "OriginalPODetail";
        public const string FIELDREQUIRESINSPECTION_PROP = "RequiresInspection";
        public const string FIELDREQDETNO_PROP = "ReqDetNo";
        public const string FIELDWONO_PROP = "WONo";
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";
        public const string FIELDMINORDER_PROP = "MinOrder";
        public const string FIELDAVMINORDER_PROP = "AVMinOrder";
        public const string FIELDCASESIZE_PROP = "CaseSize";
        public const string FIELDBLANKETNUMBER_PROP = "BlanketNumber";
        public const string FIELDBINCAPACITY_PROP = "BinCapacity";
        public const string FIELDBINCOMMENT_PROP = "BinComment";
        public const string FIELDSTATIONQUANTITY_PROP = "StationQuantity";
        public const string FIELDSTATIONAUTOPURCHASE_PROP = "StationAutoPurchase";
        public const string FIELDCONSIGNMENT_PROP = "Consignment";
        public const string FIELDAVGLEADTIME_PROP = "AvgLeadTime";
        public const string FIELDOVERRIDEAVGLEADTIME_PROP = "OverrideAvgLeadTime";
        public const string FIELDMONTHLYUSAGE_PROP = "MonthlyUsage";
        public const string FIELDOVERRIDEMONTHLYUSAGE_PROP = "OverrideMonthlyUsage";
        public const string FIELDUSAGETHISMONTH_PROP = "UsageThisMonth";
        public const string FIELDITEMTYPE_PROP = "ItemType";
        public const string FIELDINVENTRYCOMMENT_PROP = "InventryComment";
        public const string FIELDBUYERGROUPID_PROP = "BuyerGroupID";
    }
}
