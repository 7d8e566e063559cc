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
    /// Transfer request row: a quantity of an item to move from one crib bin to another, with its type and status.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Transfers : PersistBase<Transfers>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Counter

        /// <summary>
        /// Gets or sets the value for <see cref="Counter"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.Counter"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Counter", 0)]
        public Int32 Counter
        {
            get { return _counter; }
            set
            {
                if (_counter != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDCOUNTER_PROP, _counter, "_counter");
                    _counter = value;
                    PropertyHasChanged(TransfersSchema.FIELDCOUNTER_PROP);
                }
            }
        }

        #endregion

        #region TransferType

        /// <summary>
        /// Gets or sets the value for <see cref="TransferType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.TransferType"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Type", 1)]
        public Int32? TransferType
        {
            get { return _transferType; }
            set
            {
                if (_transferType != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTRANSFERTYPE_PROP, _transferType, "_transferType");
                    _transferType = value;
                    PropertyHasChanged(TransfersSchema.FIELDTRANSFERTYPE_PROP);
                }
            }
        }

        #endregion

        #region TransferStatus

        /// <summary>
        /// Gets or sets the value for <see cref="TransferStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.TransferStatus"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Status", 2)]
        public Byte? TransferStatus
        {
            get { return _transferStatus; }
            set
            {
                if (_transferStatus != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTRANSFERSTATUS_PROP, _transferStatus, "_transferStatus");
                    _transferStatus = value;
                    PropertyHasChanged(TransfersSchema.FIELDTRANSFERSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 3)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(TransfersSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region OriginalItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.OriginalItemNumber"/>.
        /// </summary>
        [DataMember]
        public String OriginalItemNumber
        {
            get { return _originalItemNumber; }
            set
            {
                if (_originalItemNumber != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDORIGINALITEMNUMBER_PROP, _originalItemNumber, "_originalItemNumber");
                    _originalItemNumber = value;
                    PropertyHasChanged(TransfersSchema.FIELDORIGINALITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region CribFrom

        /// <summary>
        /// Gets or sets the value for <see cref="CribFrom"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.CribFrom"/>.
        /// </summary>
        [DataMember]
        public Int16? CribFrom
        {
            get { return _cribFrom; }
            set
            {
                if (_cribFrom != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDCRIBFROM_PROP, _cribFrom, "_cribFrom");
                    _cribFrom = value;
                    PropertyHasChanged(TransfersSchema.FIELDCRIBFROM_PROP);
                }
            }
        }

        #endregion

        #region CribBinFrom

        /// <summary>
        /// Gets or sets the value for <see cref="CribBinFrom"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.CribBinFrom"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("From", 4)]
        public String CribBinFrom
        {
            get { return _cribBinFrom; }
            set
            {
                if (_cribBinFrom != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDCRIBBINFROM_PROP, _cribBinFrom, "_cribBinFrom");
                    _cribBinFrom = value;
                    PropertyHasChanged(TransfersSchema.FIELDCRIBBINFROM_PROP);
                }
            }
        }

        #endregion

        #region CribTo

        /// <summary>
        /// Gets or sets the value for <see cref="CribTo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.CribTo"/>.
        /// </summary>
        [DataMember]
        public Int16? CribTo
        {
            get { return _cribTo; }
            set
            {
                if (_cribTo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDCRIBTO_PROP, _cribTo, "_cribTo");
                    _cribTo = value;
                    PropertyHasChanged(TransfersSchema.FIELDCRIBTO_PROP);
                }
            }
        }

        #endregion

        #region CribBinTo

        /// <summary>
        /// Gets or sets the value for <see cref="CribBinTo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.CribBinTo"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("To", 5)]
        public String CribBinTo
        {
            get { return _cribBinTo; }
            set
            {
                if (_cribBinTo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDCRIBBINTO_PROP, _cribBinTo, "_cribBinTo");
                    _cribBinTo = value;
                    PropertyHasChanged(TransfersSchema.FIELDCRIBBINTO_PROP);
                }
            }
        }

        #endregion

        #region TrackingCrib

        /// <summary>
        /// Gets or sets the value for <see cref="TrackingCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.TrackingCrib"/>.
        /// </summary>
        [DataMember]
        public Int16? TrackingCrib
        {
            get { return _trackingCrib; }
            set
            {
                if (_trackingCrib != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTRACKINGCRIB_PROP, _trackingCrib, "_trackingCrib");
                    _trackingCrib = value;
                    PropertyHasChanged(TransfersSchema.FIELDTRACKINGCRIB_PROP);
                }
            }
        }

        #endregion

        #region TrackingCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="TrackingCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.TrackingCribBin"/>.
        /// </summary>
        [DataMember]
        public String TrackingCribBin
        {
            get { return _trackingCribBin; }
            set
            {
                if (_trackingCribBin != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTRACKINGCRIBBIN_PROP, _trackingCribBin, "_trackingCribBin");
                    _trackingCribBin = value;
                    PropertyHasChanged(TransfersSchema.FIELDTRACKINGCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region FromSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="FromSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.FromSiteNo"/>.
        /// </summary>
        [DataMember]
        public Int16? FromSiteNo
        {
            get { return _fromSiteNo; }
            set
            {
                if (_fromSiteNo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDFROMSITENO_PROP, _fromSiteNo, "_fromSiteNo");
                    _fromSiteNo = value;
                    PropertyHasChanged(TransfersSchema.FIELDFROMSITENO_PROP);
                }
            }
        }

        #endregion

        #region ToSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="ToSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.ToSiteNo"/>.
        /// </summary>
        [DataMember]
        public Int16? ToSiteNo
        {
            get { return _toSiteNo; }
            set
            {
                if (_toSiteNo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTOSITENO_PROP, _toSiteNo, "_toSiteNo");
                    _toSiteNo = value;
                    PropertyHasChanged(TransfersSchema.FIELDTOSITENO_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 6)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(TransfersSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region UnitCost

        /// <summary>
        /// Gets or sets the value for <see cref="UnitCost"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.UnitCost"/>.
        /// </summary>
        [DataMember]
        public Decimal? UnitCost
        {
            get { return _unitCost; }
            set
            {
                if (_unitCost != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDUNITCOST_PROP, _unitCost, "_unitCost");
                    _unitCost = value;
                    PropertyHasChanged(TransfersSchema.FIELDUNITCOST_PROP);
                }
            }
        }

        #endregion

        #region OrderingEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="OrderingEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.OrderingEmployee"/>.
        /// </summary>
        [DataMember]
        public String OrderingEmployee
        {
            get { return _orderingEmployee; }
            set
            {
                if (_orderingEmployee != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDORDERINGEMPLOYEE_PROP, _orderingEmployee, "_orderingEmployee");
                    _orderingEmployee = value;
                    PropertyHasChanged(TransfersSchema.FIELDORDERINGEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region DateOrdered

        /// <summary>
        /// Gets or sets the value for <see cref="DateOrdered"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.DateOrdered"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateOrdered
        {
            get { return _dateOrdered; }
            set
            {
                if (_dateOrdered != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDDATEORDERED_PROP, _dateOrdered, "_dateOrdered");
                    _dateOrdered = value;
                    PropertyHasChanged(TransfersSchema.FIELDDATEORDERED_PROP);
                }
            }
        }

        #endregion

        #region TimeOrdered

        /// <summary>
        /// Gets or sets the value for <see cref="TimeOrdered"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.TimeOrdered"/>.
        /// </summary>
        [DataMember]
        public String TimeOrdered
        {
            get { return _timeOrdered; }
            set
            {
                if (_timeOrdered != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTIMEORDERED_PROP, _timeOrdered, "_timeOrdered");
                    _timeOrdered = value;
                    PropertyHasChanged(TransfersSchema.FIELDTIMEORDERED_PROP);
                }
            }
        }

        #endregion

        #region Why

        /// <summary>
        /// Gets or sets the value for <see cref="Why"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.Why"/>.
        /// </summary>
        [DataMember]
        public String Why
        {
            get { return _why; }
            set
            {
                if (_why != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDWHY_PROP, _why, "_why");
                    _why = value;
                    PropertyHasChanged(TransfersSchema.FIELDWHY_PROP);
                }
            }
        }

        #endregion

        #region SerialId

        /// <summary>
        /// Gets or sets the value for <see cref="SerialId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.SerialId"/>.
        /// </summary>
        [DataMember]
        public String SerialId
        {
            get { return _serialId; }
            set
            {
                if (_serialId != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSERIALID_PROP, _serialId, "_serialId");
                    _serialId = value;
                    PropertyHasChanged(TransfersSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region KitSerialId

        /// <summary>
        /// Gets or sets the value for <see cref="KitSerialId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.KitSerialId"/>.
        /// </summary>
        [DataMember]
        public String KitSerialId
        {
            get { return _kitSerialId; }
            set
            {
                if (_kitSerialId != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDKITSERIALID_PROP, _kitSerialId, "_kitSerialId");
                    _kitSerialId = value;
                    PropertyHasChanged(TransfersSchema.FIELDKITSERIALID_PROP);
                }
            }
        }

        #endregion

        #region LotNo

        /// <summary>
        /// Gets or sets the value for <see cref="LotNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.LotNo"/>.
        /// </summary>
        [DataMember]
        public Int32? LotNo
        {
            get { return _lotNo; }
            set
            {
                if (_lotNo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDLOTNO_PROP, _lotNo, "_lotNo");
                    _lotNo = value;
                    PropertyHasChanged(TransfersSchema.FIELDLOTNO_PROP);
                }
            }
        }

        #endregion

        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.CINo"/>.
        /// </summary>
        [DataMember]
        public Int32? CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(TransfersSchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region Serialized

        /// <summary>
        /// Gets or sets the value for <see cref="Serialized"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.Serialized"/>.
        /// </summary>
        [DataMember]
        public Int32? Serialized
        {
            get { return _serialized; }
            set
            {
                if (_serialized != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSERIALIZED_PROP, _serialized, "_serialized");
                    _serialized = value;
                    PropertyHasChanged(TransfersSchema.FIELDSERIALIZED_PROP);
                }
            }
        }

        #endregion

        #region PODetailID

        /// <summary>
        /// Gets or sets the value for <see cref="PODetailID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.PODetailID"/>.
        /// </summary>
        [DataMember]
        public Int32? PODetailID
        {
            get { return _pODetailID; }
            set
            {
                if (_pODetailID != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDPODETAILID_PROP, _pODetailID, "_pODetailID");
                    _pODetailID = value;
                    PropertyHasChanged(TransfersSchema.FIELDPODETAILID_PROP);
                }
            }
        }

        #endregion

        #region PendingOrderID

        /// <summary>
        /// Gets or sets the value for <see cref="PendingOrderID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.PendingOrderID"/>.
        /// </summary>
        [DataMember]
        public Int32? PendingOrderID
        {
            get { return _pendingOrderID; }
            set
            {
                if (_pendingOrderID != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDPENDINGORDERID_PROP, _pendingOrderID, "_pendingOrderID");
                    _pendingOrderID = value;
                    PropertyHasChanged(TransfersSchema.FIELDPENDINGORDERID_PROP);
                }
            }
        }

        #endregion

        #region SaveForceOrder

        /// <summary>
        /// Gets or sets the value for <see cref="SaveForceOrder"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.SaveForceOrder"/>.
        /// </summary>
        [DataMember]
        public Int32? SaveForceOrder
        {
            get { return _saveForceOrder; }
            set
            {
                if (_saveForceOrder != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSAVEFORCEORDER_PROP, _saveForceOrder, "_saveForceOrder");
                    _saveForceOrder = value;
                    PropertyHasChanged(TransfersSchema.FIELDSAVEFORCEORDER_PROP);
                }
            }
        }

        #endregion

        #region TransferBatchId

        /// <summary>
        /// Gets or sets the value for <see cref="TransferBatchId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.TransferBatchId"/>.
        /// </summary>
        [DataMember]
        public Int32? TransferBatchId
        {
            get { return _transferBatchId; }
            set
            {
                if (_transferBatchId != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDTRANSFERBATCHID_PROP, _transferBatchId, "_transferBatchId");
                    _transferBatchId = value;
                    PropertyHasChanged(TransfersSchema.FIELDTRANSFERBATCHID_PROP);
                }
            }
        }

        #endregion

        #region SiteTransferBatchID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteTransferBatchID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.SiteTransferBatchID"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteTransferBatchID
        {
            get { return _siteTransferBatchID; }
            set
            {
                if (_siteTransferBatchID != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSITETRANSFERBATCHID_PROP, _siteTransferBatchID, "_siteTransferBatchID");
                    _siteTransferBatchID = value;
                    PropertyHasChanged(TransfersSchema.FIELDSITETRANSFERBATCHID_PROP);
                }
            }
        }

        #endregion

        #region SiteTransferNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteTransferNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.SiteTransferNo"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteTransferNo
        {
            get { return _siteTransferNo; }
            set
            {
                if (_siteTransferNo != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSITETRANSFERNO_PROP, _siteTransferNo, "_siteTransferNo");
                    _siteTransferNo = value;
                    PropertyHasChanged(TransfersSchema.FIELDSITETRANSFERNO_PROP);
                }
            }
        }

        #endregion

        #region SiteTransferSyncTime

        /// <summary>
        /// Gets or sets the value for <see cref="SiteTransferSyncTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.SiteTransferSyncTime"/>.
        /// </summary>
        [DataMember]
        public DateTime SiteTransferSyncTime
        {
            get { return _siteTransferSyncTime; }
            set
            {
                if (_siteTransferSyncTime != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSITETRANSFERSYNCTIME_PROP, _siteTransferSyncTime, "_siteTransferSyncTime");
                    _siteTransferSyncTime = value;
                    PropertyHasChanged(TransfersSchema.FIELDSITETRANSFERSYNCTIME_PROP);
                }
            }
        }

        #endregion

        #region SyncGeneration

        /// <summary>
        /// Gets or sets the value for <see cref="SyncGeneration"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.SyncGeneration"/>.
        /// </summary>
        [DataMember]
        public Int32? SyncGeneration
        {
            get { return _syncGeneration; }
            set
            {
                if (_syncGeneration != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDSYNCGENERATION_PROP, _syncGeneration, "_syncGeneration");
                    _syncGeneration = value;
                    PropertyHasChanged(TransfersSchema.FIELDSYNCGENERATION_PROP);
                }
            }
        }

        #endregion

        #region LastModifiedTime

        /// <summary>
        /// Gets or sets the value for <see cref="LastModifiedTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.LastModifiedTime"/>.
        /// </summary>
        [DataMember]
        public DateTime? LastModifiedTime
        {
            get { return _lastModifiedTime; }
            set
            {
                if (_lastModifiedTime != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDLASTMODIFIEDTIME_PROP, _lastModifiedTime, "_lastModifiedTime");
                    _lastModifiedTime = value;
                    PropertyHasChanged(TransfersSchema.FIELDLASTMODIFIEDTIME_PROP);
                }
            }
        }

        #endregion

        #region UsageCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="UsageCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.UsageCribBin"/>.
        /// </summary>
        [DataMember]
        public String UsageCribBin
        {
            get { return _usageCribBin; }
            set
            {
                if (_usageCribBin != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDUSAGECRIBBIN_PROP, _usageCribBin, "_usageCribBin");
                    _usageCribBin = value;
                    PropertyHasChanged(TransfersSchema.FIELDUSAGECRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region UsageItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="UsageItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.UsageItemNumber"/>.
        /// </summary>
        [DataMember]
        public String UsageItemNumber
        {
            get { return _usageItemNumber; }
            set
            {
                if (_usageItemNumber != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDUSAGEITEMNUMBER_PROP, _usageItemNumber, "_usageItemNumber");
                    _usageItemNumber = value;
                    PropertyHasChanged(TransfersSchema.FIELDUSAGEITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region UsageType

        /// <summary>
        /// Gets or sets the value for <see cref="UsageType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransfersSchema.UsageType"/>.
        /// </summary>
        [DataMember]
        public Byte? UsageType
        {
            get { return _usageType; }
            set
            {
                if (_usageType != value)
                {
                    OnPropertyChanging(TransfersSchema.FIELDUSAGETYPE_PROP, _usageType, "_usageType");
                    _usageType = value;
                    PropertyHasChanged(TransfersSchema.FIELDUSAGETYPE_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _counter;//: IntegerField;
        private Int32? _transferType;//: IntegerField;
        private Byte? _transferStatus;//: ByteField;
        private String _itemNumber;//: StringField;
        private String _originalItemNumber;//: StringField;
        private Int16? _cribFrom;//: ShortField;
        private String _cribBinFrom;//: StringField;
        private Int16? _cribTo;//: ShortField;
        private String _cribBinTo;//: StringField;
        private Int16? _trackingCrib;//: ShortField;
        private String _trackingCribBin;//: StringField;
        private Int16? _fromSiteNo;//: ShortField;
        private Int16? _toSiteNo;//: ShortField;
        private Int32? _quantity;//: IntegerField;
        private Decimal? _unitCost;//: DecimalField;
        private String _orderingEmployee;//: StringField;
        private DateTime? _dateOrdered;//: AnsiDateTimeField;
        private String _timeOrdered;//: StringField;
        private String _why;//: StringField;
        private String _serialId;//: StringField;
        private String _kitSerialId;//: StringField;
        private Int32? _lotNo;//: IntegerField;
        private Int32? _cINo;//: IntegerField;
        private Int32? _serialized;//: IntegerField;
        private Int32? _pODetailID;//: IntegerField;
        private Int32? _pendingOrderID;//: IntegerField;
        private Int32? _saveForceOrder;//: IntegerField;
        private Int32? _transferBatchId;//: IntegerField;
        private Int32? _siteTransferBatchID;//: IntegerField;
        private Int32? _siteTransferNo;//: IntegerField;
        private DateTime _siteTransferSyncTime;//: AnsiDateTimeField;
        private Int32? _syncGeneration;//: IntegerField;
        private DateTime? _lastModifiedTime;//: AnsiDateTimeField;
        private String _usageCribBin;//: StringField;
        private String _usageItemNumber;//: StringField;
        private Byte? _usageType;//: ByteField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _counter;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_counter";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_counter":
                        return _counter;
                    case "_transferType":
                        return _transferType;
                    case "_transferStatus":
                        return _transferStatus;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_originalItemNumber":
                        return _originalItemNumber;
                    case "_cribFrom":
                        return _cribFrom;
                    case "_cribBinFrom":
                        return _cribBinFrom;
                    case "_cribTo":
                        return _cribTo;
                    case "_cribBinTo":
                        return _cribBinTo;
                    case "_trackingCrib":
                        return _trackingCrib;
                    case "_trackingCribBin":
                        return _trackingCribBin;
                    case "_fromSiteNo":
                        return _fromSiteNo;
                    case "_toSiteNo":
                        return _toSiteNo;
                    case "_quantity":
                        return _quantity;
                    case "_unitCost":
                        return _unitCost;
                    case "_orderingEmployee":
                        return _orderingEmployee;
                    case "_dateOrdered":
                        return _dateOrdered;
                    case "_timeOrdered":
                        return _timeOrdered;
                    case "_why":
                        return _why;
                    case "_serialId":
                        return _serialId;
                    case "_kitSerialId":
                        return _kitSerialId;
                    case "_lotNo":
                        return _lotNo;
                    case "_cINo":
                        return _cINo;
                    case "_serialized":
                        return _serialized;
                    case "_pODetailID":
                        return _pODetailID;
                    case "_pendingOrderID":
                        return _pendingOrderID;
                    case "_saveForceOrder":
                        return _saveForceOrder;
                    case "_transferBatchId":
                        return _transferBatchId;
                    case "_siteTransferBatchID":
                        return _siteTransferBatchID;
                    case "_siteTransferNo":
                        return _siteTransferNo;
                    case "_siteTransferSyncTime":
                        return _siteTransferSyncTime;
                    case "_syncGeneration":
                        return _syncGeneration;
                    case "_lastModifiedTime":
                        return _lastModifiedTime;
                    case "_usageCribBin":
                        return _usageCribBin;
                    case "_usageItemNumber":
                        return _usageItemNumber;
                    case "_usageType":
                        return _usageType;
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
                    case "_counter":
                        _counter = (Int32)value;
                        break;
                    case "_transferType":
                        _transferType = (Int32?)value;
                        break;
                    case "_transferStatus":
                        _transferStatus = (Byte?)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_originalItemNumber":
                        _originalItemNumber = (String)value;
                        break;
                    case "_cribFrom":
                        _cribFrom = (Int16?)value;
                        break;
                    case "_cribBinFrom":
                        _cribBinFrom = (String)value;
                        break;
                    case "_cribTo":
                        _cribTo = (Int16?)value;
                        break;
                    case "_cribBinTo":
                        _cribBinTo = (String)value;
                        break;
                    case "_trackingCrib":
                        _trackingCrib = (Int16?)value;
                        break;
                    case "_trackingCribBin":
                        _trackingCribBin = (String)value;
                        break;
                    case "_fromSiteNo":
                        _fromSiteNo = (Int16?)value;
                        break;
                    case "_toSiteNo":
                        _toSiteNo = (Int16?)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_unitCost":
                        _unitCost = (Decimal?)value;
                        break;
                    case "_orderingEmployee":
                        _orderingEmployee = (String)value;
                        break;
                    case "_dateOrdered":
                        _dateOrdered = (DateTime?)value;
                        break;
                    case "_timeOrdered":
                        _timeOrdered = (String)value;
                        break;
                    case "_why":
                        _why = (String)value;
                        break;
                    case "_serialId":
                        _serialId = (String)value;
                        break;
                    case "_kitSerialId":
                        _kitSerialId = (String)value;
                        break;
                    case "_lotNo":
                        _lotNo = (Int32?)value;
                        break;
                    case "_cINo":
                        _cINo = (Int32?)value;
                        break;
                    case "_serialized":
                        _serialized = (Int32?)value;
                        break;
                    case "_pODetailID":
                        _pODetailID = (Int32?)value;
                        break;
                    case "_pendingOrderID":
                        _pendingOrderID = (Int32?)value;
                        break;
                    case "_saveForceOrder":
                        _saveForceOrder = (Int32?)value;
                        break;
                    case "_transferBatchId":
                        _transferBatchId = (Int32?)value;
                        break;
                    case "_siteTransferBatchID":
                        _siteTransferBatchID = (Int32?)value;
                        break;
                    case "_siteTransferNo":
                        _siteTransferNo = (Int32?)value;
                        break;
                    case "_siteTransferSyncTime":
                        _siteTransferSyncTime = (DateTime)value;
                        break;
                    case "_syncGeneration":
                        _syncGeneration = (Int32?)value;
                        break;
                    case "_lastModifiedTime":
                        _lastModifiedTime = (DateTime?)value;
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
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public Transfers()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="Transfers"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table TRANSFERS.
    /// </summary>
    public static class TransfersSchema
    {
        public const string TableName = "TRANSFERS";

        public const string FIELDCOUNTER_PROP = "Counter";
        public const string FIELDTRANSFERTYPE_PROP = "TransferType";
        public const string FIELDTRANSFERSTATUS_PROP = "TransferStatus";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDORIGINALITEMNUMBER_PROP = "OriginalItemNumber";
        public const string FIELDCRIBFROM_PROP = "CribFrom";
        public const string FIELDCRIBBINFROM_PROP = "CribBinFrom";
        public const string FIELDCRIBTO_PROP = "CribTo";
        public const string FIELDCRIBBINTO_PROP = "CribBinTo";
        public const string FIELDTRACKINGCRIB_PROP = "TrackingCrib";
        public const string FIELDTRACKINGCRIBBIN_PROP = "TrackingCribBin";
        public const string FIELDFROMSITENO_PROP = "FromSiteNo";
        public const string FIELDTOSITENO_PROP = "ToSiteNo";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDUNITCOST_PROP = "UnitCost";
        public const string FIELDORDERINGEMPLOYEE_PROP = "OrderingEmployee";
        public const string FIELDDATEORDERED_PROP = "DateOrdered";
        public const string FIELDTIMEORDERED_PROP = "TimeOrdered";
        public const string FIELDWHY_PROP = "Why";
        public const string FIELDSERIALID_PROP = "SerialId";
        public const string FIELDKITSERIALID_PROP = "KitSerialId";
        public const string FIELDLOTNO_PROP = "LotNo";
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDSERIALIZED_PROP = "Serialized";
        public const string FIELDPODETAILID_PROP = "PODetailID";
        public const string FIELDPENDINGORDERID_PROP = "PendingOrderID";
        public const string FIELDSAVEFORCEORDER_PROP = "SaveForceOrder";
        public const string FIELDTRANSFERBATCHID_PROP = "TransferBatchId";
        public const string FIELDSITETRANSFERBATCHID_PROP = "SiteTransferBatchID";
        public const string FIELDSITETRANSFERNO_PROP = "SiteTransferNo";
        public const string FIELDSITETRANSFERSYNCTIME_PROP = "SiteTransferSyncTime";
        public const string FIELDSYNCGENERATION_PROP = "SyncGeneration";
        public const string FIELDLASTMODIFIEDTIME_PROP = "LastModifiedTime";
        public const string FIELDUSAGECRIBBIN_PROP = "UsageCribBin";
        public const string FIELDUSAGEITEMNUMBER_PROP = "UsageItemNumber";
        public const string FIELDUSAGETYPE_PROP = "UsageType";

        public const string Counter = "COUNTER";
        public const string TransferType = "TRANSFERTYPE";
        public const string TransferStatus = "TRANSFERSTATUS";
        public const string ItemNumber = "ITEMNUMBER";
        public const string OriginalItemNumber = "ORIGINALITEMNUMBER";
        public const string CribFrom = "CRIBFROM";
        public const string CribBinFrom = "CRIBBINFROM";
        public const string CribTo = "CRIBTO";
        public const string CribBinTo = "CRIBBINTO";
        public const string TrackingCrib = "TRACKINGCRIB";
        public const string TrackingCribBin = "TRACKINGCRIBBIN";
        public const string FromSiteNo = "FROMSITENO";
        public const string ToSiteNo = "TOSITENO";
        public const string Quantity = "QUANTITY";
        public const string UnitCost = "UNITCOST";
        public const string OrderingEmployee = "ORDERINGEMPLOYEE";
        public const string DateOrdered = "DATEORDERED";
        public const string TimeOrdered = "TIMEORDERED";
        public const string Why = "WHY";
        public const string SerialId = "SERIALID";
        public const string KitSerialId = "KITSERIALID";
        public const string LotNo = "LOTNO";
        public const string CINo = "CINO";
        public const string Serialized = "SERIALIZED";
        public const string PODetailID = "PODETAILID";
        public const string PendingOrderID = "PENDINGORDERID";
        public const string SaveForceOrder = "SAVEFORCEORDER";
        public const string TransferBatchId = "TRANSFERBATCHID";
        public const string SiteTransferBatchID = "SITETRANSFERBATCHID";
        public const string SiteTransferNo = "SITETRANSFERNO";
        public const string SiteTransferSyncTime = "SITETRANSFERSYNCTIME";
        public const string SyncGeneration = "SYNCGENERATION";
        public const string LastModifiedTime = "LASTMODIFIEDTIME";
        public const string UsageCribBin = "USAGECRIBBIN";
        public const string UsageItemNumber = "USAGEITEMNUMBER";
        public const string UsageType = "USAGETYPE";
    }
}
