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
    /// A need waiting to be ordered or transferred: the item, bin and quantities, the supplier contract
    /// chosen for it and where the need came from (PENDINGORDERTYPE, TYPE, original PO line, work order).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class PendingOrder : PersistBase<PendingOrder>,
        ISupportCustomFields,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// TYPE values of a pending order that are not PO types.
        /// </summary>
        public enum PendingOrderTypes
        {
            Inventory = 0,
            VisibleExit = 11,
            // Orders written by the batch purchaser, the offsite purchaser and portable clients.
            BatchPurchaser = 12,
            OffsitePurchaser = 13,
            Portable = 14
        }

        /// <summary>
        /// Which needs an automatic purchase takes (the Options/AutoPurchase setting).
        /// </summary>
        public static class PurchaseOption
        {
            public const int ByReorder = 1;
            public const int ByAlpha = 2;
            public const int BatchPrint = 3;
        }

        /// <summary>
        /// Which pending orders a purchase run selects.
        /// </summary>
        [Flags]
        public enum SelectionFlags
        {
            None = 0,
            currentCribNeeds = 0x01,
            AllCribs = 0x02,
            Vendor = 0x04,
            FromUserId = 0x08,
            Buyer = 0x10,
            UseCrsSelect = 0x20,
            UseCrib = 0x40
        }

        /// <summary>
        /// A pending order for a PO line (a return, breach or other follow-up of that line).
        /// </summary>
        public static PendingOrder Create(PODETAIL detail, PoType.Types type)
        {
            PendingOrder p = Create();
            p.Type = (int)type;
            p.OriginalPODetail = detail.Id;
            p.ItemNumber = detail.Item;
            p.Description1 = detail.ItemDescription;
            p.Description2 = detail.Description2;
            p.Crib = detail.Crib;
            p.CribBin = detail.CribBin;
            p.Quantity = detail.Quantity;
            p.NeedQuantity = detail.Quantity;
            p.Cost = detail.Cost;
            p.DistCost = detail.DistCost;
            p.AltVendorNo = detail.AltVendorNo;
            p.VendorNumber = detail.VendorNumber;
            p.VendorItemNumber = detail.VendorItemNumber;
            p.RequiresInspection = detail.RequiresInspection;
            p.SalesTaxable = detail.SalesTaxable;
            p.WONo = detail.WONo;
            p.PendingOrderDate = DateTimeHelper.Now;
            return p;
        }

        /// <summary>
        /// Sets PENDINGORDERTYPE of one pending order in the transaction.
        /// </summary>
        public static void SetPendingOrderType(TransactionContext transaction, int id, global::ValviVik.PrireZa.Data.PendingOrderType.Types type)
        {
            SetField(transaction, "PENDINGORDERTYPE", id, (byte)type);
        }

        /// <summary>
        /// Whether the supplier contract is marked for automatic purchase.
        /// </summary>
        [Browsable(false)]
        public bool AutoPurchase
        {
            get
            {
                AltVendor av = this.AltVendor;
                return av != null && av.AutoPurchase.GetValueOrDefault() == 1;
            }
        }

        /// <summary>
        /// The name of the supplier.
        /// </summary>
        [Browsable(false)]
        public string SupplierName
        {
            get
            {
                VENDOR v = string.IsNullOrEmpty(VendorNumber) ? null : VENDOR.Get(VendorNumber);
                return v == null ? null : v.VendorName;
            }
        }

        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.ItemNumber"/>.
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
                    OnPropertyChanging(PendingOrderSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Description1

        /// <summary>
        /// Gets or sets the value for <see cref="Description1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Description1"/>.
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
                    OnPropertyChanging(PendingOrderSchema.FIELDDESCRIPTION1_PROP, _description1, "_description1");
                    _description1 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDDESCRIPTION1_PROP);
                }
            }
        }

        #endregion

        #region Description2

        /// <summary>
        /// Gets or sets the value for <see cref="Description2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Description2"/>.
        /// </summary>
        [DataMember]
        public String Description2
        {
            get { return _description2; }
            set
            {
                if (_description2 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDDESCRIPTION2_PROP, _description2, "_description2");
                    _description2 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDDESCRIPTION2_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Crib"/>.
        /// </summary>
        [DataMember]
        public Int16? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region CribBin

        /// <summary>
        /// Gets or sets the value for <see cref="CribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.CribBin"/>.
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
                    OnPropertyChanging(PendingOrderSchema.FIELDCRIBBIN_PROP, _cribBin, "_cribBin");
                    _cribBin = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Quantity"/>.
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
                    OnPropertyChanging(PendingOrderSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region NeedQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="NeedQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.NeedQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? NeedQuantity
        {
            get { return _needQuantity; }
            set
            {
                if (_needQuantity != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDNEEDQUANTITY_PROP, _needQuantity, "_needQuantity");
                    _needQuantity = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDNEEDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region SuggestedQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="SuggestedQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.SuggestedQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? SuggestedQuantity
        {
            get { return _suggestedQuantity; }
            set
            {
                if (_suggestedQuantity != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDSUGGESTEDQUANTITY_PROP, _suggestedQuantity, "_suggestedQuantity");
                    _suggestedQuantity = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDSUGGESTEDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region MinOrderQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="MinOrderQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.MinOrderQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? MinOrderQuantity
        {
            get { return _minOrderQuantity; }
            set
            {
                if (_minOrderQuantity != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDMINORDERQUANTITY_PROP, _minOrderQuantity, "_minOrderQuantity");
                    _minOrderQuantity = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDMINORDERQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Cost

        /// <summary>
        /// Gets or sets the value for <see cref="Cost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Cost"/>.
        /// </summary>
        [DataMember]
        public Decimal? Cost
        {
            get { return _cost; }
            set
            {
                if (_cost != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDCOST_PROP, _cost, "_cost");
                    _cost = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDCOST_PROP);
                }
            }
        }

        #endregion

        #region DistCost

        /// <summary>
        /// Gets or sets the value for <see cref="DistCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.DistCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? DistCost
        {
            get { return _distCost; }
            set
            {
                if (_distCost != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDDISTCOST_PROP, _distCost, "_distCost");
                    _distCost = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDDISTCOST_PROP);
                }
            }
        }

        #endregion

        #region CostFlag

        /// <summary>
        /// Gets or sets the value for <see cref="CostFlag"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.CostFlag"/>.
        /// </summary>
        [DataMember]
        public Int32? CostFlag
        {
            get { return _costFlag; }
            set
            {
                if (_costFlag != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDCOSTFLAG_PROP, _costFlag, "_costFlag");
                    _costFlag = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDCOSTFLAG_PROP);
                }
            }
        }

        #endregion

        #region AltVendorNo

        /// <summary>
        /// Gets or sets the value for <see cref="AltVendorNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.AltVendorNo"/>.
        /// </summary>
        [DataMember]
        public Int32? AltVendorNo
        {
            get { return _altVendorNo; }
            set
            {
                if (_altVendorNo != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDALTVENDORNO_PROP, _altVendorNo, "_altVendorNo");
                    _altVendorNo = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDALTVENDORNO_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.VendorNumber"/>.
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
                    OnPropertyChanging(PendingOrderSchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region VendorItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.VendorItemNumber"/>.
        /// </summary>
        [DataMember]
        public String VendorItemNumber
        {
            get { return _vendorItemNumber; }
            set
            {
                if (_vendorItemNumber != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDVENDORITEMNUMBER_PROP, _vendorItemNumber, "_vendorItemNumber");
                    _vendorItemNumber = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDVENDORITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ConfirmNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ConfirmNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.ConfirmNumber"/>.
        /// </summary>
        [DataMember]
        public String ConfirmNumber
        {
            get { return _confirmNumber; }
            set
            {
                if (_confirmNumber != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDCONFIRMNUMBER_PROP, _confirmNumber, "_confirmNumber");
                    _confirmNumber = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDCONFIRMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Special

        /// <summary>
        /// Gets or sets the value for <see cref="Special"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Special"/>.
        /// </summary>
        [DataMember]
        public String Special
        {
            get { return _special; }
            set
            {
                if (_special != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDSPECIAL_PROP, _special, "_special");
                    _special = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDSPECIAL_PROP);
                }
            }
        }

        #endregion

        #region Comments

        /// <summary>
        /// Gets or sets the value for <see cref="Comments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Comments"/>.
        /// </summary>
        [DataMember]
        public String Comments
        {
            get { return _comments; }
            set
            {
                if (_comments != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDCOMMENTS_PROP, _comments, "_comments");
                    _comments = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region DatePromised

        /// <summary>
        /// Gets or sets the value for <see cref="DatePromised"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.DatePromised"/>.
        /// </summary>
        [DataMember]
        public DateTime? DatePromised
        {
            get { return _datePromised; }
            set
            {
                if (_datePromised != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDDATEPROMISED_PROP, _datePromised, "_datePromised");
                    _datePromised = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDDATEPROMISED_PROP);
                }
            }
        }

        #endregion

        #region DateRequired

        /// <summary>
        /// Gets or sets the value for <see cref="DateRequired"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.DateRequired"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateRequired
        {
            get { return _dateRequired; }
            set
            {
                if (_dateRequired != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDDATEREQUIRED_PROP, _dateRequired, "_dateRequired");
                    _dateRequired = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDDATEREQUIRED_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderDate

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.PendingOrderDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? PendingOrderDate
        {
            get { return _pendingOrderDate; }
            set
            {
                if (_pendingOrderDate != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDPENDINGORDERDATE_PROP, _pendingOrderDate, "_pendingOrderDate");
                    _pendingOrderDate = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDPENDINGORDERDATE_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderType

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.PendingOrderType"/>.
        /// </summary>
        [DataMember]
        public Byte? PendingOrderType
        {
            get { return _pendingOrderType; }
            set
            {
                if (_pendingOrderType != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDPENDINGORDERTYPE_PROP, _pendingOrderType, "_pendingOrderType");
                    _pendingOrderType = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDPENDINGORDERTYPE_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderUPCCode

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderUPCCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.PendingOrderUPCCode"/>.
        /// </summary>
        [DataMember]
        public String PendingOrderUPCCode
        {
            get { return _pendingOrderUPCCode; }
            set
            {
                if (_pendingOrderUPCCode != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDPENDINGORDERUPCCODE_PROP, _pendingOrderUPCCode, "_pendingOrderUPCCode");
                    _pendingOrderUPCCode = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDPENDINGORDERUPCCODE_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderBatchID

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderBatchID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.PendingOrderBatchID"/>.
        /// </summary>
        [DataMember]
        public Int32? PendingOrderBatchID
        {
            get { return _pendingOrderBatchID; }
            set
            {
                if (_pendingOrderBatchID != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDPENDINGORDERBATCHID_PROP, _pendingOrderBatchID, "_pendingOrderBatchID");
                    _pendingOrderBatchID = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDPENDINGORDERBATCHID_PROP);
                }
            }
        }

        #endregion

        #region Type

        /// <summary>
        /// Gets or sets the value for <see cref="Type"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.Type"/>.
        /// </summary>
        [DataMember]
        public Int32? Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDTYPE_PROP, _type, "_type");
                    _type = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDTYPE_PROP);
                }
            }
        }

        #endregion

        #region OriginalPODetail

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalPODetail"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.OriginalPODetail"/>.
        /// </summary>
        [DataMember]
        public Int32? OriginalPODetail
        {
            get { return _originalPODetail; }
            set
            {
                if (_originalPODetail != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDORIGINALPODETAIL_PROP, _originalPODetail, "_originalPODetail");
                    _originalPODetail = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDORIGINALPODETAIL_PROP);
                }
            }
        }

        #endregion

        #region RequiresInspection

        /// <summary>
        /// Gets or sets the value for <see cref="RequiresInspection"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.RequiresInspection"/>.
        /// </summary>
        [DataMember]
        public Byte? RequiresInspection
        {
            get { return _requiresInspection; }
            set
            {
                if (_requiresInspection != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDREQUIRESINSPECTION_PROP, _requiresInspection, "_requiresInspection");
                    _requiresInspection = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDREQUIRESINSPECTION_PROP);
                }
            }
        }

        #endregion

        #region SalesTaxable

        /// <summary>
        /// Gets or sets the value for <see cref="SalesTaxable"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.SalesTaxable"/>.
        /// </summary>
        [DataMember]
        public Int16? SalesTaxable
        {
            get { return _salesTaxable; }
            set
            {
                if (_salesTaxable != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDSALESTAXABLE_PROP, _salesTaxable, "_salesTaxable");
                    _salesTaxable = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDSALESTAXABLE_PROP);
                }
            }
        }

        #endregion

        #region ReqDetNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReqDetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.ReqDetNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReqDetNo
        {
            get { return _reqDetNo; }
            set
            {
                if (_reqDetNo != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDREQDETNO_PROP, _reqDetNo, "_reqDetNo");
                    _reqDetNo = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDREQDETNO_PROP);
                }
            }
        }

        #endregion

        #region WONo

        /// <summary>
        /// Gets or sets the value for <see cref="WONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.WONo"/>.
        /// </summary>
        [DataMember]
        public Int32? WONo
        {
            get { return _wONo; }
            set
            {
                if (_wONo != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDWONO_PROP, _wONo, "_wONo");
                    _wONo = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDWONO_PROP);
                }
            }
        }

        #endregion

        #region User1

        /// <summary>
        /// Gets or sets the value for <see cref="User1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.User1"/>.
        /// </summary>
        [DataMember]
        public String User1
        {
            get { return _user1; }
            set
            {
                if (_user1 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDUSER1_PROP, _user1, "_user1");
                    _user1 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDUSER1_PROP);
                }
            }
        }

        #endregion

        #region User2

        /// <summary>
        /// Gets or sets the value for <see cref="User2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.User2"/>.
        /// </summary>
        [DataMember]
        public String User2
        {
            get { return _user2; }
            set
            {
                if (_user2 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDUSER2_PROP, _user2, "_user2");
                    _user2 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDUSER2_PROP);
                }
            }
        }

        #endregion

        #region User3

        /// <summary>
        /// Gets or sets the value for <see cref="User3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.User3"/>.
        /// </summary>
        [DataMember]
        public String User3
        {
            get { return _user3; }
            set
            {
                if (_user3 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDUSER3_PROP, _user3, "_user3");
                    _user3 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDUSER3_PROP);
                }
            }
        }

        #endregion

        #region User4

        /// <summary>
        /// Gets or sets the value for <see cref="User4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.User4"/>.
        /// </summary>
        [DataMember]
        public String User4
        {
            get { return _user4; }
            set
            {
                if (_user4 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDUSER4_PROP, _user4, "_user4");
                    _user4 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDUSER4_PROP);
                }
            }
        }

        #endregion

        #region User5

        /// <summary>
        /// Gets or sets the value for <see cref="User5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.User5"/>.
        /// </summary>
        [DataMember]
        public String User5
        {
            get { return _user5; }
            set
            {
                if (_user5 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDUSER5_PROP, _user5, "_user5");
                    _user5 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDUSER5_PROP);
                }
            }
        }

        #endregion

        #region User6

        /// <summary>
        /// Gets or sets the value for <see cref="User6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.PendingOrderSchema.User6"/>.
        /// </summary>
        [DataMember]
        public String User6
        {
            get { return _user6; }
            set
            {
                if (_user6 != value)
                {
                    OnPropertyChanging(PendingOrderSchema.FIELDUSER6_PROP, _user6, "_user6");
                    _user6 = value;
                    PropertyHasChanged(PendingOrderSchema.FIELDUSER6_PROP);
                }
            }
        }

        #endregion

        #region AltVendor

        [NonSerialized]
        [NotUndoable]
        private AltVendor _altVendor;

        /// <summary>
        /// The AltVendor row that <see cref="AltVendorNo"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public AltVendor AltVendor
        {
            get
            {
                if (!_altVendorNo.HasValue)
                {
                    return null;
                }
                if (_altVendor == null || !object.Equals(_altVendor.GetPrimaryKeyValue(), _altVendorNo.Value))
                {
                    _altVendor = AltVendor.Get(_altVendorNo.Value);
                }
                return _altVendor;
            }
        }

        #endregion

        #region BinObject

        [NonSerialized]
        [NotUndoable]
        private STATION _binObject;

        /// <summary>
        /// The STATION row that <see cref="CribBin"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public STATION BinObject
        {
            get
            {
                if (string.IsNullOrEmpty(_cribBin))
                {
                    return null;
                }
                if (_binObject == null || !object.Equals(_binObject.GetPrimaryKeyValue(), _cribBin))
                {
                    _binObject = STATION.Get(_cribBin);
                }
                return _binObject;
            }
        }

        #endregion

        #region ItemObject

        [NonSerialized]
        [NotUndoable]
        private INVENTRY _itemObject;

        /// <summary>
        /// The INVENTRY row that <see cref="ItemNumber"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public INVENTRY ItemObject
        {
            get
            {
                if (string.IsNullOrEmpty(_itemNumber))
                {
                    return null;
                }
                if (_itemObject == null || !object.Equals(_itemObject.GetPrimaryKeyValue(), _itemNumber))
                {
                    _itemObject = INVENTRY.Get(_itemNumber);
                }
                return _itemObject;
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
        private Int32? _minOrderQuantity;//: IntegerField;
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
        private Int32? _pendingOrderBatchID;//: IntegerField;
        private Int32? _type;//: IntegerField;
        private Int32? _originalPODetail;//: IntegerField;
        private Byte? _requiresInspection;//: ByteField;
        private Int16? _salesTaxable;//: ShortField;
        private Int32? _reqDetNo;//: IntegerField;
        private Int32? _wONo;//: IntegerField;
        private String _user1;//: StringField;
        private String _user2;//: StringField;
        private String _user3;//: StringField;
        private String _user4;//: StringField;
        private String _user5;//: StringField;
        private String _user6;//: StringField;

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
                    case "_minOrderQuantity":
                        return _minOrderQuantity;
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
                    case "_pendingOrderBatchID":
                        return _pendingOrderBatchID;
                    case "_type":
                        return _type;
                    case "_originalPODetail":
                        return _originalPODetail;
                    case "_requiresInspection":
                        return _requiresInspection;
                    case "_salesTaxable":
                        return _salesTaxable;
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
                    case "_minOrderQuantity":
                        _minOrderQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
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
                    case "_pendingOrderBatchID":
                        _pendingOrderBatchID = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_type":
                        _type = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_originalPODetail":
                        _originalPODetail = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_requiresInspection":
                        _requiresInspection = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_salesTaxable":
                        _salesTaxable = value == null ? (Int16?)null : Convert.ToInt16(value);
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
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public PendingOrder()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="PendingOrder"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class PendingOrderSchema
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
        public const string FIELDMINORDERQUANTITY_PROP = "MinOrderQuantity";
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
        public const string FIELDPENDINGORDERBATCHID_PROP = "PendingOrderBatchID";
        public const string FIELDTYPE_PROP = "Type";
        public const string FIELDORIGINALPODETAIL_PROP = "OriginalPODetail";
        public const string FIELDREQUIRESINSPECTION_PROP = "RequiresInspection";
        public const string FIELDSALESTAXABLE_PROP = "SalesTaxable";
        public const string FIELDREQDETNO_PROP = "ReqDetNo";
        public const string FIELDWONO_PROP = "WONo";
        public const string FIELDUSER1_PROP = "User1";
        public const string FIELDUSER2_PROP = "User2";
        public const string FIELDUSER3_PROP = "User3";
        public const string FIELDUSER4_PROP = "User4";
        public const string FIELDUSER5_PROP = "User5";
        public const string FIELDUSER6_PROP = "User6";
    }

    /// <summary>
    /// PENDINGORDER.PENDINGORDERTYPE values (a byte).
    /// </summary>
    public static class PendingOrderType
    {
        public enum Types : byte
        {
            NORMAL_NEED_REQUEST = 0,
            PRINT_PURCHASE_NEED = 1,
            LOCAL_TRANSFER_CREATED = 2,
            REMOTE_TRANSFER_CREATED = 3,
            Partial = 4,
            Completed = 5,
            ManualReplenishment = 6,
            Portable = PendingOrder.PendingOrderTypes.Portable
        }
    }
}
