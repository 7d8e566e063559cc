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
    /// A line of a reservation: the item and bin reserved, the quantity reserved and issued, and what it
    /// is used for (UsageType, usage bin and item).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ReservationDetail : PersistBase<ReservationDetail>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// Any value the caller keeps with the line while it is edited (not stored).
        /// </summary>
        [NonSerialized]
        [NotUndoable]
        private object _tag;

        [Browsable(false)]
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// A new line with the columns of this one but the key; with clearQuantities the issued
        /// quantity starts at zero.
        /// </summary>
        public ReservationDetail CopyForCreate(bool clearQuantities)
        {
            ReservationDetail d = Create();
            IObjectHelper from = this;
            IObjectHelper to = d;
            foreach (string m in _copyMembers)
            {
                to[m] = from[m];
            }
            if (clearQuantities)
            {
                d.ReservationActualQuantity = 0;
            }
            return d;
        }

        #region ReservationDetailNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationDetailNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationDetailNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ReservationDetailNo
        {
            get { return _reservationDetailNo; }
            set
            {
                if (_reservationDetailNo != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONDETAILNO_PROP, _reservationDetailNo, "_reservationDetailNo");
                    _reservationDetailNo = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONDETAILNO_PROP);
                }
            }
        }

        #endregion

        #region ReservationNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReservationNo
        {
            get { return _reservationNo; }
            set
            {
                if (_reservationNo != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONNO_PROP, _reservationNo, "_reservationNo");
                    _reservationNo = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONNO_PROP);
                }
            }
        }

        #endregion

        #region ReservationCrib

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationCrib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationCrib"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 0)]
        public Int32? ReservationCrib
        {
            get { return _reservationCrib; }
            set
            {
                if (_reservationCrib != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONCRIB_PROP, _reservationCrib, "_reservationCrib");
                    _reservationCrib = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONCRIB_PROP);
                }
            }
        }

        #endregion

        #region ReservationCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationCribBin"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib Bin", 1)]
        public String ReservationCribBin
        {
            get { return _reservationCribBin; }
            set
            {
                if (_reservationCribBin != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONCRIBBIN_PROP, _reservationCribBin, "_reservationCribBin");
                    _reservationCribBin = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONCRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region ReservationItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 2)]
        public String ReservationItemNumber
        {
            get { return _reservationItemNumber; }
            set
            {
                if (_reservationItemNumber != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONITEMNUMBER_PROP, _reservationItemNumber, "_reservationItemNumber");
                    _reservationItemNumber = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region OriginalItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="OriginalItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.OriginalItemNumber"/>.
        /// </summary>
        [DataMember]
        public String OriginalItemNumber
        {
            get { return _originalItemNumber; }
            set
            {
                if (_originalItemNumber != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDORIGINALITEMNUMBER_PROP, _originalItemNumber, "_originalItemNumber");
                    _originalItemNumber = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDORIGINALITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ReservationSerialID

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationSerialID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationSerialID"/>.
        /// </summary>
        [DataMember]
        public String ReservationSerialID
        {
            get { return _reservationSerialID; }
            set
            {
                if (_reservationSerialID != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONSERIALID_PROP, _reservationSerialID, "_reservationSerialID");
                    _reservationSerialID = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONSERIALID_PROP);
                }
            }
        }

        #endregion

        #region ReservationQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 3)]
        public Int32 ReservationQuantity
        {
            get { return _reservationQuantity; }
            set
            {
                if (_reservationQuantity != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONQUANTITY_PROP, _reservationQuantity, "_reservationQuantity");
                    _reservationQuantity = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region ReservationActualQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationActualQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationActualQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Issued", 4)]
        public Int32 ReservationActualQuantity
        {
            get { return _reservationActualQuantity; }
            set
            {
                if (_reservationActualQuantity != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONACTUALQUANTITY_PROP, _reservationActualQuantity, "_reservationActualQuantity");
                    _reservationActualQuantity = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONACTUALQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region ReservationDetailStatus

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationDetailStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationDetailStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? ReservationDetailStatus
        {
            get { return _reservationDetailStatus; }
            set
            {
                if (_reservationDetailStatus != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONDETAILSTATUS_PROP, _reservationDetailStatus, "_reservationDetailStatus");
                    _reservationDetailStatus = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONDETAILSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ReservationComments

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationComments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationComments"/>.
        /// </summary>
        [DataMember]
        public String ReservationComments
        {
            get { return _reservationComments; }
            set
            {
                if (_reservationComments != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONCOMMENTS_PROP, _reservationComments, "_reservationComments");
                    _reservationComments = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region ReservationSpecialInstructions

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationSpecialInstructions"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.ReservationSpecialInstructions"/>.
        /// </summary>
        [DataMember]
        public String ReservationSpecialInstructions
        {
            get { return _reservationSpecialInstructions; }
            set
            {
                if (_reservationSpecialInstructions != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDRESERVATIONSPECIALINSTRUCTIONS_PROP, _reservationSpecialInstructions, "_reservationSpecialInstructions");
                    _reservationSpecialInstructions = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDRESERVATIONSPECIALINSTRUCTIONS_PROP);
                }
            }
        }

        #endregion

        #region UsageType

        /// <summary>
        /// Gets or sets the value for <see cref="UsageType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.UsageType"/>.
        /// </summary>
        [DataMember]
        public Byte? UsageType
        {
            get { return _usageType; }
            set
            {
                if (_usageType != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDUSAGETYPE_PROP, _usageType, "_usageType");
                    _usageType = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDUSAGETYPE_PROP);
                }
            }
        }

        #endregion

        #region UsageCribBin

        /// <summary>
        /// Gets or sets the value for <see cref="UsageCribBin"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.UsageCribBin"/>.
        /// </summary>
        [DataMember]
        public String UsageCribBin
        {
            get { return _usageCribBin; }
            set
            {
                if (_usageCribBin != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDUSAGECRIBBIN_PROP, _usageCribBin, "_usageCribBin");
                    _usageCribBin = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDUSAGECRIBBIN_PROP);
                }
            }
        }

        #endregion

        #region UsageItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="UsageItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationDetailSchema.UsageItemNumber"/>.
        /// </summary>
        [DataMember]
        public String UsageItemNumber
        {
            get { return _usageItemNumber; }
            set
            {
                if (_usageItemNumber != value)
                {
                    OnPropertyChanging(ReservationDetailSchema.FIELDUSAGEITEMNUMBER_PROP, _usageItemNumber, "_usageItemNumber");
                    _usageItemNumber = value;
                    PropertyHasChanged(ReservationDetailSchema.FIELDUSAGEITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ReservationObject

        [NonSerialized]
        [NotUndoable]
        private Reservation _reservationObject;

        /// <summary>
        /// The Reservation row that <see cref="ReservationNo"/> names, read on first use and again when the key changes.
        /// </summary>
        [Browsable(false)]
        public Reservation ReservationObject
        {
            get
            {
                if (!_reservationNo.HasValue)
                {
                    return null;
                }
                if (_reservationObject == null || !object.Equals(_reservationObject.GetPrimaryKeyValue(), _reservationNo.Value))
                {
                    _reservationObject = Reservation.Get(_reservationNo.Value);
                }
                return _reservationObject;
            }
        }

        #endregion

        /// <summary>
        /// The persistent members other than the key, as a copy of a row takes them.
        /// </summary>
        private static readonly string[] _copyMembers = new string[] { "_reservationNo", "_reservationCrib", "_reservationCribBin", "_reservationItemNumber", "_originalItemNumber", "_reservationSerialID", "_reservationQuantity", "_reservationActualQuantity", "_reservationDetailStatus", "_reservationComments", "_reservationSpecialInstructions", "_usageType", "_usageCribBin", "_usageItemNumber" };

        #region PersistentFields

        private Int32 _reservationDetailNo;//: IntegerField;
        private Int32? _reservationNo;//: IntegerField;
        private Int32? _reservationCrib;//: IntegerField;
        private String _reservationCribBin;//: StringField;
        private String _reservationItemNumber;//: StringField;
        private String _originalItemNumber;//: StringField;
        private String _reservationSerialID;//: StringField;
        private Int32 _reservationQuantity;//: IntegerField;
        private Int32 _reservationActualQuantity;//: IntegerField;
        private Byte? _reservationDetailStatus;//: ByteField;
        private String _reservationComments;//: StringField;
        private String _reservationSpecialInstructions;//: StringField;
        private Byte? _usageType;//: ByteField;
        private String _usageCribBin;//: StringField;
        private String _usageItemNumber;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _reservationDetailNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_reservationDetailNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reservationDetailNo":
                        return _reservationDetailNo;
                    case "_reservationNo":
                        return _reservationNo;
                    case "_reservationCrib":
                        return _reservationCrib;
                    case "_reservationCribBin":
                        return _reservationCribBin;
                    case "_reservationItemNumber":
                        return _reservationItemNumber;
                    case "_originalItemNumber":
                        return _originalItemNumber;
                    case "_reservationSerialID":
                        return _reservationSerialID;
                    case "_reservationQuantity":
                        return _reservationQuantity;
                    case "_reservationActualQuantity":
                        return _reservationActualQuantity;
                    case "_reservationDetailStatus":
                        return _reservationDetailStatus;
                    case "_reservationComments":
                        return _reservationComments;
                    case "_reservationSpecialInstructions":
                        return _reservationSpecialInstructions;
                    case "_usageType":
                        return _usageType;
                    case "_usageCribBin":
                        return _usageCribBin;
                    case "_usageItemNumber":
                        return _usageItemNumber;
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
                    case "_reservationDetailNo":
                        _reservationDetailNo = Convert.ToInt32(value);
                        break;
                    case "_reservationNo":
                        _reservationNo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reservationCrib":
                        _reservationCrib = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reservationCribBin":
                        _reservationCribBin = (String)value;
                        break;
                    case "_reservationItemNumber":
                        _reservationItemNumber = (String)value;
                        break;
                    case "_originalItemNumber":
                        _originalItemNumber = (String)value;
                        break;
                    case "_reservationSerialID":
                        _reservationSerialID = (String)value;
                        break;
                    case "_reservationQuantity":
                        _reservationQuantity = Convert.ToInt32(value);
                        break;
                    case "_reservationActualQuantity":
                        _reservationActualQuantity = Convert.ToInt32(value);
                        break;
                    case "_reservationDetailStatus":
                        _reservationDetailStatus = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_reservationComments":
                        _reservationComments = (String)value;
                        break;
                    case "_reservationSpecialInstructions":
                        _reservationSpecialInstructions = (String)value;
                        break;
                    case "_usageType":
                        _usageType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_usageCribBin":
                        _usageCribBin = (String)value;
                        break;
                    case "_usageItemNumber":
                        _usageItemNumber = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public ReservationDetail()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="ReservationDetail"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ReservationDetailSchema
    {
        public const string FIELDRESERVATIONDETAILNO_PROP = "ReservationDetailNo";
        public const string FIELDRESERVATIONNO_PROP = "ReservationNo";
        public const string FIELDRESERVATIONCRIB_PROP = "ReservationCrib";
        public const string FIELDRESERVATIONCRIBBIN_PROP = "ReservationCribBin";
        public const string FIELDRESERVATIONITEMNUMBER_PROP = "ReservationItemNumber";
        public const string FIELDORIGINALITEMNUMBER_PROP = "OriginalItemNumber";
        public const string FIELDRESERVATIONSERIALID_PROP = "ReservationSerialID";
        public const string FIELDRESERVATIONQUANTITY_PROP = "ReservationQuantity";
        public const string FIELDRESERVATIONACTUALQUANTITY_PROP = "ReservationActualQuantity";
        public const string FIELDRESERVATIONDETAILSTATUS_PROP = "ReservationDetailStatus";
        public const string FIELDRESERVATIONCOMMENTS_PROP = "ReservationComments";
        public const string FIELDRESERVATIONSPECIALINSTRUCTIONS_PROP = "ReservationSpecialInstructions";
        public const string FIELDUSAGETYPE_PROP = "UsageType";
        public const string FIELDUSAGECRIBBIN_PROP = "UsageCribBin";
        public const string FIELDUSAGEITEMNUMBER_PROP = "UsageItemNumber";
    }
}
