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
    /// Transfer between sites, kept in step with the sending and receiving site.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SiteTransfers : PersistBase<SiteTransfers>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region SiteTransferNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteTransferNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.SiteTransferNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 SiteTransferNo
        {
            get { return _siteTransferNo; }
            set
            {
                if (_siteTransferNo != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDSITETRANSFERNO_PROP, _siteTransferNo, "_siteTransferNo");
                    _siteTransferNo = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDSITETRANSFERNO_PROP);
                }
            }
        }

        #endregion

        #region SiteTransferBatchID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteTransferBatchID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.SiteTransferBatchID"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteTransferBatchID
        {
            get { return _siteTransferBatchID; }
            set
            {
                if (_siteTransferBatchID != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDSITETRANSFERBATCHID_PROP, _siteTransferBatchID, "_siteTransferBatchID");
                    _siteTransferBatchID = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDSITETRANSFERBATCHID_PROP);
                }
            }
        }

        #endregion

        #region RecordType

        /// <summary>
        /// Gets or sets the value for <see cref="RecordType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.RecordType"/>.
        /// </summary>
        [DataMember]
        public Byte? RecordType
        {
            get { return _recordType; }
            set
            {
                if (_recordType != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDRECORDTYPE_PROP, _recordType, "_recordType");
                    _recordType = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDRECORDTYPE_PROP);
                }
            }
        }

        #endregion

        #region OriginatingSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="OriginatingSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.OriginatingSiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? OriginatingSiteNo
        {
            get { return _originatingSiteNo; }
            set
            {
                if (_originatingSiteNo != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDORIGINATINGSITENO_PROP, _originatingSiteNo, "_originatingSiteNo");
                    _originatingSiteNo = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDORIGINATINGSITENO_PROP);
                }
            }
        }

        #endregion

        #region FromSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="FromSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.FromSiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? FromSiteNo
        {
            get { return _fromSiteNo; }
            set
            {
                if (_fromSiteNo != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDFROMSITENO_PROP, _fromSiteNo, "_fromSiteNo");
                    _fromSiteNo = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDFROMSITENO_PROP);
                }
            }
        }

        #endregion

        #region FromCrib

        /// <summary>
        /// Gets or sets the value for <see cref="FromCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.FromCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? FromCrib
        {
            get { return _fromCrib; }
            set
            {
                if (_fromCrib != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDFROMCRIB_PROP, _fromCrib, "_fromCrib");
                    _fromCrib = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDFROMCRIB_PROP);
                }
            }
        }

        #endregion

        #region FromCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="FromCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.FromCribBin"/>.
        /// </summary>
        [DataMember]
        public String FromCribBin
        {
            get { return _fromCribBin; }
            set
            {
                if (_fromCribBin != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDFROMCRIBBIN_PROP, _fromCribBin, "_fromCribBin");
                    _fromCribBin = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDFROMCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region ToSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="ToSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.ToSiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ToSiteNo
        {
            get { return _toSiteNo; }
            set
            {
                if (_toSiteNo != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDTOSITENO_PROP, _toSiteNo, "_toSiteNo");
                    _toSiteNo = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDTOSITENO_PROP);
                }
            }
        }

        #endregion

        #region ToCrib

        /// <summary>
        /// Gets or sets the value for <see cref="ToCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.ToCrib"/>.
        /// </summary>
        [DataMember]
        public Int32? ToCrib
        {
            get { return _toCrib; }
            set
            {
                if (_toCrib != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDTOCRIB_PROP, _toCrib, "_toCrib");
                    _toCrib = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDTOCRIB_PROP);
                }
            }
        }

        #endregion

        #region ToCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="ToCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.ToCribBin"/>.
        /// </summary>
        [DataMember]
        public String ToCribBin
        {
            get { return _toCribBin; }
            set
            {
                if (_toCribBin != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDTOCRIBBIN_PROP, _toCribBin, "_toCribBin");
                    _toCribBin = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDTOCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.CINo"/>.
        /// </summary>
        [DataMember]
        public Int32? CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region SerialID

        /// <summary>
        /// Gets or sets the value for <see cref="SerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.SerialID"/>.
        /// </summary>
        [DataMember]
        public String SerialID
        {
            get { return _serialID; }
            set
            {
                if (_serialID != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDSERIALID_PROP, _serialID, "_serialID");
                    _serialID = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region QtyRequested

        /// <summary>
        /// Gets or sets the value for <see cref="QtyRequested"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.QtyRequested"/>.
        /// </summary>
        [DataMember]
        public Int32? QtyRequested
        {
            get { return _qtyRequested; }
            set
            {
                if (_qtyRequested != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDQTYREQUESTED_PROP, _qtyRequested, "_qtyRequested");
                    _qtyRequested = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDQTYREQUESTED_PROP);
                }
            }
        }

        #endregion

        #region QtyActual

        /// <summary>
        /// Gets or sets the value for <see cref="QtyActual"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.QtyActual"/>.
        /// </summary>
        [DataMember]
        public Int32? QtyActual
        {
            get { return _qtyActual; }
            set
            {
                if (_qtyActual != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDQTYACTUAL_PROP, _qtyActual, "_qtyActual");
                    _qtyActual = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDQTYACTUAL_PROP);
                }
            }
        }

        #endregion

        #region QtyMinAccepted

        /// <summary>
        /// Gets or sets the value for <see cref="QtyMinAccepted"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.QtyMinAccepted"/>.
        /// </summary>
        [DataMember]
        public Int32? QtyMinAccepted
        {
            get { return _qtyMinAccepted; }
            set
            {
                if (_qtyMinAccepted != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDQTYMINACCEPTED_PROP, _qtyMinAccepted, "_qtyMinAccepted");
                    _qtyMinAccepted = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDQTYMINACCEPTED_PROP);
                }
            }
        }

        #endregion

        #region RequestorID

        /// <summary>
        /// Gets or sets the value for <see cref="RequestorID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.RequestorID"/>.
        /// </summary>
        [DataMember]
        public String RequestorID
        {
            get { return _requestorID; }
            set
            {
                if (_requestorID != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDREQUESTORID_PROP, _requestorID, "_requestorID");
                    _requestorID = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDREQUESTORID_PROP);
                }
            }
        }

        #endregion

        #region FromSiteTransferStatus

        /// <summary>
        /// Gets or sets the value for <see cref="FromSiteTransferStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.FromSiteTransferStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? FromSiteTransferStatus
        {
            get { return _fromSiteTransferStatus; }
            set
            {
                if (_fromSiteTransferStatus != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDFROMSITETRANSFERSTATUS_PROP, _fromSiteTransferStatus, "_fromSiteTransferStatus");
                    _fromSiteTransferStatus = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDFROMSITETRANSFERSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ToSiteTransferStatus

        /// <summary>
        /// Gets or sets the value for <see cref="ToSiteTransferStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.ToSiteTransferStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? ToSiteTransferStatus
        {
            get { return _toSiteTransferStatus; }
            set
            {
                if (_toSiteTransferStatus != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDTOSITETRANSFERSTATUS_PROP, _toSiteTransferStatus, "_toSiteTransferStatus");
                    _toSiteTransferStatus = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDTOSITETRANSFERSTATUS_PROP);
                }
            }
        }

        #endregion

        #region FromSiteSyncTime

        /// <summary>
        /// Gets or sets the value for <see cref="FromSiteSyncTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.FromSiteSyncTime"/>.
        /// </summary>
        [DataMember]
        public DateTime? FromSiteSyncTime
        {
            get { return _fromSiteSyncTime; }
            set
            {
                if (_fromSiteSyncTime != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDFROMSITESYNCTIME_PROP, _fromSiteSyncTime, "_fromSiteSyncTime");
                    _fromSiteSyncTime = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDFROMSITESYNCTIME_PROP);
                }
            }
        }

        #endregion

        #region ToSiteSyncTime

        /// <summary>
        /// Gets or sets the value for <see cref="ToSiteSyncTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.ToSiteSyncTime"/>.
        /// </summary>
        [DataMember]
        public DateTime? ToSiteSyncTime
        {
            get { return _toSiteSyncTime; }
            set
            {
                if (_toSiteSyncTime != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDTOSITESYNCTIME_PROP, _toSiteSyncTime, "_toSiteSyncTime");
                    _toSiteSyncTime = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDTOSITESYNCTIME_PROP);
                }
            }
        }

        #endregion

        #region SyncGeneration

        /// <summary>
        /// Gets or sets the value for <see cref="SyncGeneration"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.SyncGeneration"/>.
        /// </summary>
        [DataMember]
        public Int32? SyncGeneration
        {
            get { return _syncGeneration; }
            set
            {
                if (_syncGeneration != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDSYNCGENERATION_PROP, _syncGeneration, "_syncGeneration");
                    _syncGeneration = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDSYNCGENERATION_PROP);
                }
            }
        }

        #endregion

        #region DateCreated

        /// <summary>
        /// Gets or sets the value for <see cref="DateCreated"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.DateCreated"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateCreated
        {
            get { return _dateCreated; }
            set
            {
                if (_dateCreated != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDDATECREATED_PROP, _dateCreated, "_dateCreated");
                    _dateCreated = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDDATECREATED_PROP);
                }
            }
        }

        #endregion

        #region DateInitiated

        /// <summary>
        /// Gets or sets the value for <see cref="DateInitiated"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.DateInitiated"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateInitiated
        {
            get { return _dateInitiated; }
            set
            {
                if (_dateInitiated != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDDATEINITIATED_PROP, _dateInitiated, "_dateInitiated");
                    _dateInitiated = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDDATEINITIATED_PROP);
                }
            }
        }

        #endregion

        #region LastModifiedTime

        /// <summary>
        /// Gets or sets the value for <see cref="LastModifiedTime"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SiteTransfersSchema.LastModifiedTime"/>.
        /// </summary>
        [DataMember]
        public DateTime? LastModifiedTime
        {
            get { return _lastModifiedTime; }
            set
            {
                if (_lastModifiedTime != value)
                {
                    OnPropertyChanging(SiteTransfersSchema.FIELDLASTMODIFIEDTIME_PROP, _lastModifiedTime, "_lastModifiedTime");
                    _lastModifiedTime = value;
                    PropertyHasChanged(SiteTransfersSchema.FIELDLASTMODIFIEDTIME_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _siteTransferNo;//: IntegerField;
        private Int32? _siteTransferBatchID;//: IntegerField;
        private Byte? _recordType;//: ByteField;
        private Int32? _originatingSiteNo;//: IntegerField;
        private Int32? _fromSiteNo;//: IntegerField;
        private Int32? _fromCrib;//: IntegerField;
        private String _fromCribBin;//: StringField;
        private Int32? _toSiteNo;//: IntegerField;
        private Int32? _toCrib;//: IntegerField;
        private String _toCribBin;//: StringField;
        private Int32? _cINo;//: IntegerField;
        private String _serialID;//: StringField;
        private Int32? _qtyRequested;//: IntegerField;
        private Int32? _qtyActual;//: IntegerField;
        private Int32? _qtyMinAccepted;//: IntegerField;
        private String _requestorID;//: StringField;
        private Byte? _fromSiteTransferStatus;//: ByteField;
        private Byte? _toSiteTransferStatus;//: ByteField;
        private DateTime? _fromSiteSyncTime;//: AnsiDateTimeField;
        private DateTime? _toSiteSyncTime;//: AnsiDateTimeField;
        private Int32? _syncGeneration;//: IntegerField;
        private DateTime? _dateCreated;//: AnsiDateTimeField;
        private DateTime? _dateInitiated;//: AnsiDateTimeField;
        private DateTime? _lastModifiedTime;//: AnsiDateTimeField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _siteTransferNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_siteTransferNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_siteTransferNo":
                        return _siteTransferNo;
                    case "_siteTransferBatchID":
                        return _siteTransferBatchID;
                    case "_recordType":
                        return _recordType;
                    case "_originatingSiteNo":
                        return _originatingSiteNo;
                    case "_fromSiteNo":
                        return _fromSiteNo;
                    case "_fromCrib":
                        return _fromCrib;
                    case "_fromCribBin":
                        return _fromCribBin;
                    case "_toSiteNo":
                        return _toSiteNo;
                    case "_toCrib":
                        return _toCrib;
                    case "_toCribBin":
                        return _toCribBin;
                    case "_cINo":
                        return _cINo;
                    case "_serialID":
                        return _serialID;
                    case "_qtyRequested":
                        return _qtyRequested;
                    case "_qtyActual":
                        return _qtyActual;
                    case "_qtyMinAccepted":
                        return _qtyMinAccepted;
                    case "_requestorID":
                        return _requestorID;
                    case "_fromSiteTransferStatus":
                        return _fromSiteTransferStatus;
                    case "_toSiteTransferStatus":
                        return _toSiteTransferStatus;
                    case "_fromSiteSyncTime":
                        return _fromSiteSyncTime;
                    case "_toSiteSyncTime":
                        return _toSiteSyncTime;
                    case "_syncGeneration":
                        return _syncGeneration;
                    case "_dateCreated":
                        return _dateCreated;
                    case "_dateInitiated":
                        return _dateInitiated;
                    case "_lastModifiedTime":
                        return _lastModifiedTime;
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
                    case "_siteTransferNo":
                        _siteTransferNo = (Int32)value;
                        break;
                    case "_siteTransferBatchID":
                        _siteTransferBatchID = (Int32?)value;
                        break;
                    case "_recordType":
                        _recordType = (Byte?)value;
                        break;
                    case "_originatingSiteNo":
                        _originatingSiteNo = (Int32?)value;
                        break;
                    case "_fromSiteNo":
                        _fromSiteNo = (Int32?)value;
                        break;
                    case "_fromCrib":
                        _fromCrib = (Int32?)value;
                        break;
                    case "_fromCribBin":
                        _fromCribBin = (String)value;
                        break;
                    case "_toSiteNo":
                        _toSiteNo = (Int32?)value;
                        break;
                    case "_toCrib":
                        _toCrib = (Int32?)value;
                        break;
                    case "_toCribBin":
                        _toCribBin = (String)value;
                        break;
                    case "_cINo":
                        _cINo = (Int32?)value;
                        break;
                    case "_serialID":
                        _serialID = (String)value;
                        break;
                    case "_qtyRequested":
                        _qtyRequested = (Int32?)value;
                        break;
                    case "_qtyActual":
                        _qtyActual = (Int32?)value;
                        break;
                    case "_qtyMinAccepted":
                        _qtyMinAccepted = (Int32?)value;
                        break;
                    case "_requestorID":
                        _requestorID = (String)value;
                        break;
                    case "_fromSiteTransferStatus":
                        _fromSiteTransferStatus = (Byte?)value;
                        break;
                    case "_toSiteTransferStatus":
                        _toSiteTransferStatus = (Byte?)value;
                        break;
                    case "_fromSiteSyncTime":
                        _fromSiteSyncTime = (DateTime?)value;
                        break;
                    case "_toSiteSyncTime":
                        _toSiteSyncTime = (DateTime?)value;
                        break;
                    case "_syncGeneration":
                        _syncGeneration = (Int32?)value;
                        break;
                    case "_dateCreated":
                        _dateCreated = (DateTime?)value;
                        break;
                    case "_dateInitiated":
                        _dateInitiated = (DateTime?)value;
                        break;
                    case "_lastModifiedTime":
                        _lastModifiedTime = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public SiteTransfers()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="SiteTransfers"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table SITETRANSFERS.
    /// </summary>
    public static class SiteTransfersSchema
    {
        public const string TableName = "SITETRANSFERS";

        public const string FIELDSITETRANSFERNO_PROP = "SiteTransferNo";
        public const string FIELDSITETRANSFERBATCHID_PROP = "SiteTransferBatchID";
        public const string FIELDRECORDTYPE_PROP = "RecordType";
        public const string FIELDORIGINATINGSITENO_PROP = "OriginatingSiteNo";
        public const string FIELDFROMSITENO_PROP = "FromSiteNo";
        public const string FIELDFROMCRIB_PROP = "FromCrib";
        public const string FIELDFROMCRIBBIN_PROP = "FromCribBin";
        public const string FIELDTOSITENO_PROP = "ToSiteNo";
        public const string FIELDTOCRIB_PROP = "ToCrib";
        public const string FIELDTOCRIBBIN_PROP = "ToCribBin";
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDSERIALID_PROP = "SerialID";
        public const string FIELDQTYREQUESTED_PROP = "QtyRequested";
        public const string FIELDQTYACTUAL_PROP = "QtyActual";
        public const string FIELDQTYMINACCEPTED_PROP = "QtyMinAccepted";
        public const string FIELDREQUESTORID_PROP = "RequestorID";
        public const string FIELDFROMSITETRANSFERSTATUS_PROP = "FromSiteTransferStatus";
        public const string FIELDTOSITETRANSFERSTATUS_PROP = "ToSiteTransferStatus";
        public const string FIELDFROMSITESYNCTIME_PROP = "FromSiteSyncTime";
        public const string FIELDTOSITESYNCTIME_PROP = "ToSiteSyncTime";
        public const string FIELDSYNCGENERATION_PROP = "SyncGeneration";
        public const string FIELDDATECREATED_PROP = "DateCreated";
        public const string FIELDDATEINITIATED_PROP = "DateInitiated";
        public const string FIELDLASTMODIFIEDTIME_PROP = "LastModifiedTime";

        public const string SiteTransferNo = "SITETRANSFERNO";
        public const string SiteTransferBatchID = "SITETRANSFERBATCHID";
        public const string RecordType = "RECORDTYPE";
        public const string OriginatingSiteNo = "ORIGINATINGSITENO";
        public const string FromSiteNo = "FROMSITENO";
        public const string FromCrib = "FROMCRIB";
        public const string FromCribBin = "FROMCRIBBIN";
        public const string ToSiteNo = "TOSITENO";
        public const string ToCrib = "TOCRIB";
        public const string ToCribBin = "TOCRIBBIN";
        public const string CINo = "CINO";
        public const string SerialID = "SERIALID";
        public const string QtyRequested = "QTYREQUESTED";
        public const string QtyActual = "QTYACTUAL";
        public const string QtyMinAccepted = "QTYMINACCEPTED";
        public const string RequestorID = "REQUESTORID";
        public const string FromSiteTransferStatus = "FROMSITETRANSFERSTATUS";
        public const string ToSiteTransferStatus = "TOSITETRANSFERSTATUS";
        public const string FromSiteSyncTime = "FROMSITESYNCTIME";
        public const string ToSiteSyncTime = "TOSITESYNCTIME";
        public const string SyncGeneration = "SYNCGENERATION";
        public const string DateCreated = "DATECREATED";
        public const string DateInitiated = "DATEINITIATED";
        public const string LastModifiedTime = "LASTMODIFIEDTIME";
    }
}
