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
    /// A transaction sent in by a device (batch), waiting to be processed or kept with its outcome: the
    /// device and sequence number, the mode (ISSUE, RETUR, COUNT, ...), the crib, bin, item, employee and
    /// user values, and its status and message.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BatchLog : PersistBase<BatchLog>,
        WelsaZa.IObjectHelper
    {
        public bool IsStatus(global::ValviVik.PrireZa.Data.BatchStatusCode status)
        {
            return BatchStatusCode.GetValueOrDefault() == (int)status;
        }

        #region BatchLogNo

        /// <summary>
        /// Gets or sets the value for <see cref="BatchLogNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchLogNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 BatchLogNo
        {
            get { return _batchLogNo; }
            set
            {
                if (_batchLogNo != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHLOGNO_PROP, _batchLogNo, "_batchLogNo");
                    _batchLogNo = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHLOGNO_PROP);
                }
            }
        }

        #endregion

        #region BatchLogBatchId

        /// <summary>
        /// Gets or sets the value for <see cref="BatchLogBatchId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchLogBatchId"/>.
        /// </summary>
        [DataMember]
        public Int32? BatchLogBatchId
        {
            get { return _batchLogBatchId; }
            set
            {
                if (_batchLogBatchId != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHLOGBATCHID_PROP, _batchLogBatchId, "_batchLogBatchId");
                    _batchLogBatchId = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHLOGBATCHID_PROP);
                }
            }
        }

        #endregion

        #region BatchDeviceId

        /// <summary>
        /// Gets or sets the value for <see cref="BatchDeviceId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchDeviceId"/>.
        /// </summary>
        [DataMember]
        public String BatchDeviceId
        {
            get { return _batchDeviceId; }
            set
            {
                if (_batchDeviceId != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHDEVICEID_PROP, _batchDeviceId, "_batchDeviceId");
                    _batchDeviceId = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHDEVICEID_PROP);
                }
            }
        }

        #endregion

        #region BatchSequenceNo

        /// <summary>
        /// Gets or sets the value for <see cref="BatchSequenceNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchSequenceNo"/>.
        /// </summary>
        [DataMember]
        public Int32 BatchSequenceNo
        {
            get { return _batchSequenceNo; }
            set
            {
                if (_batchSequenceNo != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHSEQUENCENO_PROP, _batchSequenceNo, "_batchSequenceNo");
                    _batchSequenceNo = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHSEQUENCENO_PROP);
                }
            }
        }

        #endregion

        #region BatchTransDate

        /// <summary>
        /// Gets or sets the value for <see cref="BatchTransDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchTransDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? BatchTransDate
        {
            get { return _batchTransDate; }
            set
            {
                if (_batchTransDate != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHTRANSDATE_PROP, _batchTransDate, "_batchTransDate");
                    _batchTransDate = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHTRANSDATE_PROP);
                }
            }
        }

        #endregion

        #region BatchEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="BatchEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchEmployee"/>.
        /// </summary>
        [DataMember]
        public String BatchEmployee
        {
            get { return _batchEmployee; }
            set
            {
                if (_batchEmployee != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHEMPLOYEE_PROP, _batchEmployee, "_batchEmployee");
                    _batchEmployee = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHEMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region BatchIssuedTo

        /// <summary>
        /// Gets or sets the value for <see cref="BatchIssuedTo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchIssuedTo"/>.
        /// </summary>
        [DataMember]
        public String BatchIssuedTo
        {
            get { return _batchIssuedTo; }
            set
            {
                if (_batchIssuedTo != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHISSUEDTO_PROP, _batchIssuedTo, "_batchIssuedTo");
                    _batchIssuedTo = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHISSUEDTO_PROP);
                }
            }
        }

        #endregion

        #region BatchMode

        /// <summary>
        /// Gets or sets the value for <see cref="BatchMode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchMode"/>.
        /// </summary>
        [DataMember]
        public String BatchMode
        {
            get { return _batchMode; }
            set
            {
                if (_batchMode != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHMODE_PROP, _batchMode, "_batchMode");
                    _batchMode = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHMODE_PROP);
                }
            }
        }

        #endregion

        #region BatchCrib

        /// <summary>
        /// Gets or sets the value for <see cref="BatchCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchCrib"/>.
        /// </summary>
        [DataMember]
        public Int16? BatchCrib
        {
            get { return _batchCrib; }
            set
            {
                if (_batchCrib != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHCRIB_PROP, _batchCrib, "_batchCrib");
                    _batchCrib = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHCRIB_PROP);
                }
            }
        }

        #endregion

        #region BatchHomeCrib

        /// <summary>
        /// Gets or sets the value for <see cref="BatchHomeCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchHomeCrib"/>.
        /// </summary>
        [DataMember]
        public Int16? BatchHomeCrib
        {
            get { return _batchHomeCrib; }
            set
            {
                if (_batchHomeCrib != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHHOMECRIB_PROP, _batchHomeCrib, "_batchHomeCrib");
                    _batchHomeCrib = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHHOMECRIB_PROP);
                }
            }
        }

        #endregion

        #region BatchItemQualifier

        /// <summary>
        /// Gets or sets the value for <see cref="BatchItemQualifier"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchItemQualifier"/>.
        /// </summary>
        [DataMember]
        public String BatchItemQualifier
        {
            get { return _batchItemQualifier; }
            set
            {
                if (_batchItemQualifier != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHITEMQUALIFIER_PROP, _batchItemQualifier, "_batchItemQualifier");
                    _batchItemQualifier = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHITEMQUALIFIER_PROP);
                }
            }
        }

        #endregion

        #region BatchQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="BatchQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchQuantity"/>.
        /// </summary>
        [DataMember]
        public Int32? BatchQuantity
        {
            get { return _batchQuantity; }
            set
            {
                if (_batchQuantity != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHQUANTITY_PROP, _batchQuantity, "_batchQuantity");
                    _batchQuantity = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region BatchReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="BatchReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchReasonCode"/>.
        /// </summary>
        [DataMember]
        public String BatchReasonCode
        {
            get { return _batchReasonCode; }
            set
            {
                if (_batchReasonCode != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHREASONCODE_PROP, _batchReasonCode, "_batchReasonCode");
                    _batchReasonCode = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region BatchTransferID

        /// <summary>
        /// Gets or sets the value for <see cref="BatchTransferID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchTransferID"/>.
        /// </summary>
        [DataMember]
        public String BatchTransferID
        {
            get { return _batchTransferID; }
            set
            {
                if (_batchTransferID != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHTRANSFERID_PROP, _batchTransferID, "_batchTransferID");
                    _batchTransferID = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHTRANSFERID_PROP);
                }
            }
        }

        #endregion

        #region BatchWOID

        /// <summary>
        /// Gets or sets the value for <see cref="BatchWOID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchWOID"/>.
        /// </summary>
        [DataMember]
        public String BatchWOID
        {
            get { return _batchWOID; }
            set
            {
                if (_batchWOID != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHWOID_PROP, _batchWOID, "_batchWOID");
                    _batchWOID = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHWOID_PROP);
                }
            }
        }

        #endregion

        #region BatchRFIDNo

        /// <summary>
        /// Gets or sets the value for <see cref="BatchRFIDNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchRFIDNo"/>.
        /// </summary>
        [DataMember]
        public Int32? BatchRFIDNo
        {
            get { return _batchRFIDNo; }
            set
            {
                if (_batchRFIDNo != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHRFIDNO_PROP, _batchRFIDNo, "_batchRFIDNo");
                    _batchRFIDNo = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHRFIDNO_PROP);
                }
            }
        }

        #endregion

        #region BatchUser1

        /// <summary>
        /// Gets or sets the value for <see cref="BatchUser1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchUser1"/>.
        /// </summary>
        [DataMember]
        public String BatchUser1
        {
            get { return _batchUser1; }
            set
            {
                if (_batchUser1 != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHUSER1_PROP, _batchUser1, "_batchUser1");
                    _batchUser1 = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHUSER1_PROP);
                }
            }
        }

        #endregion

        #region BatchUser2

        /// <summary>
        /// Gets or sets the value for <see cref="BatchUser2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchUser2"/>.
        /// </summary>
        [DataMember]
        public String BatchUser2
        {
            get { return _batchUser2; }
            set
            {
                if (_batchUser2 != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHUSER2_PROP, _batchUser2, "_batchUser2");
                    _batchUser2 = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHUSER2_PROP);
                }
            }
        }

        #endregion

        #region BatchUser3

        /// <summary>
        /// Gets or sets the value for <see cref="BatchUser3"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchUser3"/>.
        /// </summary>
        [DataMember]
        public String BatchUser3
        {
            get { return _batchUser3; }
            set
            {
                if (_batchUser3 != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHUSER3_PROP, _batchUser3, "_batchUser3");
                    _batchUser3 = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHUSER3_PROP);
                }
            }
        }

        #endregion

        #region BatchUser4

        /// <summary>
        /// Gets or sets the value for <see cref="BatchUser4"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchUser4"/>.
        /// </summary>
        [DataMember]
        public String BatchUser4
        {
            get { return _batchUser4; }
            set
            {
                if (_batchUser4 != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHUSER4_PROP, _batchUser4, "_batchUser4");
                    _batchUser4 = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHUSER4_PROP);
                }
            }
        }

        #endregion

        #region BatchUser5

        /// <summary>
        /// Gets or sets the value for <see cref="BatchUser5"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchUser5"/>.
        /// </summary>
        [DataMember]
        public String BatchUser5
        {
            get { return _batchUser5; }
            set
            {
                if (_batchUser5 != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHUSER5_PROP, _batchUser5, "_batchUser5");
                    _batchUser5 = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHUSER5_PROP);
                }
            }
        }

        #endregion

        #region BatchUser6

        /// <summary>
        /// Gets or sets the value for <see cref="BatchUser6"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchUser6"/>.
        /// </summary>
        [DataMember]
        public String BatchUser6
        {
            get { return _batchUser6; }
            set
            {
                if (_batchUser6 != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHUSER6_PROP, _batchUser6, "_batchUser6");
                    _batchUser6 = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHUSER6_PROP);
                }
            }
        }

        #endregion

        #region BatchStatusCode

        /// <summary>
        /// Gets or sets the value for <see cref="BatchStatusCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchStatusCode"/>.
        /// </summary>
        [DataMember]
        public Int32? BatchStatusCode
        {
            get { return _batchStatusCode; }
            set
            {
                if (_batchStatusCode != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHSTATUSCODE_PROP, _batchStatusCode, "_batchStatusCode");
                    _batchStatusCode = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHSTATUSCODE_PROP);
                }
            }
        }

        #endregion

        #region BatchStatusDate

        /// <summary>
        /// Gets or sets the value for <see cref="BatchStatusDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchStatusDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? BatchStatusDate
        {
            get { return _batchStatusDate; }
            set
            {
                if (_batchStatusDate != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHSTATUSDATE_PROP, _batchStatusDate, "_batchStatusDate");
                    _batchStatusDate = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHSTATUSDATE_PROP);
                }
            }
        }

        #endregion

        #region BatchLogMsg

        /// <summary>
        /// Gets or sets the value for <see cref="BatchLogMsg"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BatchLogSchema.BatchLogMsg"/>.
        /// </summary>
        [DataMember]
        public String BatchLogMsg
        {
            get { return _batchLogMsg; }
            set
            {
                if (_batchLogMsg != value)
                {
                    OnPropertyChanging(BatchLogSchema.FIELDBATCHLOGMSG_PROP, _batchLogMsg, "_batchLogMsg");
                    _batchLogMsg = value;
                    PropertyHasChanged(BatchLogSchema.FIELDBATCHLOGMSG_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _batchLogNo;//: IntegerField;
        private Int32? _batchLogBatchId;//: IntegerField;
        private String _batchDeviceId;//: StringField;
        private Int32 _batchSequenceNo;//: IntegerField;
        private DateTime? _batchTransDate;//: AnsiDateTimeField;
        private String _batchEmployee;//: StringField;
        private String _batchIssuedTo;//: StringField;
        private String _batchMode;//: StringField;
        private Int16? _batchCrib;//: ShortField;
        private Int16? _batchHomeCrib;//: ShortField;
        private String _batchItemQualifier;//: StringField;
        private Int32? _batchQuantity;//: IntegerField;
        private String _batchReasonCode;//: StringField;
        private String _batchTransferID;//: StringField;
        private String _batchWOID;//: StringField;
        private Int32? _batchRFIDNo;//: IntegerField;
        private String _batchUser1;//: StringField;
        private String _batchUser2;//: StringField;
        private String _batchUser3;//: StringField;
        private String _batchUser4;//: StringField;
        private String _batchUser5;//: StringField;
        private String _batchUser6;//: StringField;
        private Int32? _batchStatusCode;//: IntegerField;
        private DateTime? _batchStatusDate;//: AnsiDateTimeField;
        private String _batchLogMsg;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _batchLogNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_batchLogNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_batchLogNo":
                        return _batchLogNo;
                    case "_batchLogBatchId":
                        return _batchLogBatchId;
                    case "_batchDeviceId":
                        return _batchDeviceId;
                    case "_batchSequenceNo":
                        return _batchSequenceNo;
                    case "_batchTransDate":
                        return _batchTransDate;
                    case "_batchEmployee":
                        return _batchEmployee;
                    case "_batchIssuedTo":
                        return _batchIssuedTo;
                    case "_batchMode":
                        return _batchMode;
                    case "_batchCrib":
                        return _batchCrib;
                    case "_batchHomeCrib":
                        return _batchHomeCrib;
                    case "_batchItemQualifier":
                        return _batchItemQualifier;
                    case "_batchQuantity":
                        return _batchQuantity;
                    case "_batchReasonCode":
                        return _batchReasonCode;
                    case "_batchTransferID":
                        return _batchTransferID;
                    case "_batchWOID":
                        return _batchWOID;
                    case "_batchRFIDNo":
                        return _batchRFIDNo;
                    case "_batchUser1":
                        return _batchUser1;
                    case "_batchUser2":
                        return _batchUser2;
                    case "_batchUser3":
                        return _batchUser3;
                    case "_batchUser4":
                        return _batchUser4;
                    case "_batchUser5":
                        return _batchUser5;
                    case "_batchUser6":
                        return _batchUser6;
                    case "_batchStatusCode":
                        return _batchStatusCode;
                    case "_batchStatusDate":
                        return _batchStatusDate;
                    case "_batchLogMsg":
                        return _batchLogMsg;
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
                    case "_batchLogNo":
                        _batchLogNo = Convert.ToInt32(value);
                        break;
                    case "_batchLogBatchId":
                        _batchLogBatchId = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_batchDeviceId":
                        _batchDeviceId = (String)value;
                        break;
                    case "_batchSequenceNo":
                        _batchSequenceNo = Convert.ToInt32(value);
                        break;
                    case "_batchTransDate":
                        _batchTransDate = (DateTime?)value;
                        break;
                    case "_batchEmployee":
                        _batchEmployee = (String)value;
                        break;
                    case "_batchIssuedTo":
                        _batchIssuedTo = (String)value;
                        break;
                    case "_batchMode":
                        _batchMode = (String)value;
                        break;
                    case "_batchCrib":
                        _batchCrib = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_batchHomeCrib":
                        _batchHomeCrib = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_batchItemQualifier":
                        _batchItemQualifier = (String)value;
                        break;
                    case "_batchQuantity":
                        _batchQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_batchReasonCode":
                        _batchReasonCode = (String)value;
                        break;
                    case "_batchTransferID":
                        _batchTransferID = (String)value;
                        break;
                    case "_batchWOID":
                        _batchWOID = (String)value;
                        break;
                    case "_batchRFIDNo":
                        _batchRFIDNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_batchUser1":
                        _batchUser1 = (String)value;
                        break;
                    case "_batchUser2":
                        _batchUser2 = (String)value;
                        break;
                    case "_batchUser3":
                        _batchUser3 = (String)value;
                        break;
                    case "_batchUser4":
                        _batchUser4 = (String)value;
                        break;
                    case "_batchUser5":
                        _batchUser5 = (String)value;
                        break;
                    case "_batchUser6":
                        _batchUser6 = (String)value;
                        break;
                    case "_batchStatusCode":
                        _batchStatusCode = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_batchStatusDate":
                        _batchStatusDate = (DateTime?)value;
                        break;
                    case "_batchLogMsg":
                        _batchLogMsg = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public BatchLog()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="BatchLog"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class BatchLogSchema
    {
        public const string FIELDBATCHLOGNO_PROP = "BatchLogNo";
        public const string FIELDBATCHLOGBATCHID_PROP = "BatchLogBatchId";
        public const string FIELDBATCHDEVICEID_PROP = "BatchDeviceId";
        public const string FIELDBATCHSEQUENCENO_PROP = "BatchSequenceNo";
        public const string FIELDBATCHTRANSDATE_PROP = "BatchTransDate";
        public const string FIELDBATCHEMPLOYEE_PROP = "BatchEmployee";
        public const string FIELDBATCHISSUEDTO_PROP = "BatchIssuedTo";
        public const string FIELDBATCHMODE_PROP = "BatchMode";
        public const string FIELDBATCHCRIB_PROP = "BatchCrib";
        public const string FIELDBATCHHOMECRIB_PROP = "BatchHomeCrib";
        public const string FIELDBATCHITEMQUALIFIER_PROP = "BatchItemQualifier";
        public const string FIELDBATCHQUANTITY_PROP = "BatchQuantity";
        public const string FIELDBATCHREASONCODE_PROP = "BatchReasonCode";
        public const string FIELDBATCHTRANSFERID_PROP = "BatchTransferID";
        public const string FIELDBATCHWOID_PROP = "BatchWOID";
        public const string FIELDBATCHRFIDNO_PROP = "BatchRFIDNo";
        public const string FIELDBATCHUSER1_PROP = "BatchUser1";
        public const string FIELDBATCHUSER2_PROP = "BatchUser2";
        public const string FIELDBATCHUSER3_PROP = "BatchUser3";
        public const string FIELDBATCHUSER4_PROP = "BatchUser4";
        public const string FIELDBATCHUSER5_PROP = "BatchUser5";
        public const string FIELDBATCHUSER6_PROP = "BatchUser6";
        public const string FIELDBATCHSTATUSCODE_PROP = "BatchStatusCode";
        public const string FIELDBATCHSTATUSDATE_PROP = "BatchStatusDate";
        public const string FIELDBATCHLOGMSG_PROP = "BatchLogMsg";
    }

    /// <summary>
    /// BATCHLOG.BATCHSTATUSCODE values: 0 waits to be processed, 1 is done, 2 failed and may be
    /// retried, 3 failed for good.
    /// </summary>
    public enum BatchStatusCode
    {
        Processed0 = 0,
        Processed1 = 1,
        StatusComplete = 1,
        Failed = 2,
        StatusError = 2,
        Failed2 = 2,
        Started = 0,
        BatchProcessDone = 1
    }
}
