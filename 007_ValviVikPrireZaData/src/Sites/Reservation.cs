/*
 * Holds a reservation record whose setters raise change events and whose child list holds its
 * detail lines. AddToReservation appends a line to that in-memory list, and
 * CheckReservationComplete reads the stored lines again to work out and save the reservation
 * status inside the caller's transaction. The mapper reads and writes the private fields by name
 * through the IObjectHelper indexer, so those string names, the primary-key member and the fields
 * must agree. The status enums at the end give the byte values kept in the status columns of
 * reservations, reservation lines and request lines.
 */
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
    /// A reservation of items for an employee or work order, with its lines (<see cref="ReservationDetailList"/>).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Reservation : PersistBase<Reservation>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// RESERVATION.RESERVATIONTYPE values.
        /// </summary>
        public enum ReservationTypes : byte
        {
            /// <summary>
            /// These are the byte values stored in ReservationType; IsReservationType casts its
            /// argument to byte to compare against them.
            /// </summary>
            Standard = 0,
            ConsigmentControl = 1
        }

        /// <summary>
        /// The crib column of the reservation lines, for crib filters.
        /// </summary>
        public const string CribFieldName = "RESERVATIONCRIB";

        /// <summary>
        /// GetValueOrDefault turns a null status into 0, so a reservation with no stored status
        /// counts as Available (0). For example, with ReservationStatus null,
        /// IsReservationStatus(Available) returns true and IsReservationStatus(Complete) returns
        /// false.
        /// </summary>
        public bool IsReservationStatus(global::ValviVik.PrireZa.Data.ReservationStatus.Statuses status)
        {
            return ReservationStatus.GetValueOrDefault() == (byte)status;
        }

        /// <summary>
        /// A null ReservationType reads as 0, so it matches Standard.
        /// </summary>
        public bool IsReservationType(ReservationTypes type)
        {
            return ReservationType.GetValueOrDefault() == (byte)type;
        }

        /// <summary>
        /// Adds a line for quantity of item from a bin.
        /// </summary>
        public ReservationDetail AddToReservation(int crib, string itemNumber, string cribBin, int quantity)
        {
            // The line is created through the child list's AddNew and its fields are set
            // afterwards, so each assignment goes through the line's own change-notifying setter.
            ReservationDetail d = ReservationDetailList.AddNew();
            d.ReservationCrib = crib;
            d.ReservationItemNumber = itemNumber;
            d.ReservationCribBin = cribBin;
            d.ReservationQuantity = quantity;
            // The issued quantity starts at zero; CheckReservationComplete later compares it with
            // ReservationQuantity to decide whether the line is filled.
            d.ReservationActualQuantity = 0;
            // Available and Open share the value 0 in ReservationDetailStatus.Statuses, so a new
            // line counts as open under either name.
            d.ReservationDetailStatus = (byte)global::ValviVik.PrireZa.Data.ReservationDetailStatus.Statuses.Available;
            return d;
        }

        /// <summary>
        /// Sets the status from the lines (all filled: Complete; some issued: PartialAvailable) and
        /// saves a change in the transaction.
        /// </summary>
        public void CheckReservationComplete(TransactionContext transaction)
        {
            // The lines come from ReservationDetail.GetList with a RESERVATIONNO filter on this
            // reservation's key, not from the in-memory ReservationDetailList.
            List<ReservationDetail> lines = ReservationDetail.GetList("RESERVATIONNO={0}", string.Empty, ReservationNo).ToList();
            byte status;
            // The Count guard is needed because All returns true on an empty list, which would
            // mark a reservation with no lines Complete. A line counts as filled when actual is at
            // least the requested quantity, so over-issue also counts. Example: requested 5 and 3,
            // issued 5 and 3 gives Complete; issued 5 and 0 gives PartialAvailable; issued 0 and 0
            // gives Available.
            if (lines.Count > 0 && lines.All(l => l.ReservationActualQuantity >= l.ReservationQuantity))
            {
                status = (byte)global::ValviVik.PrireZa.Data.ReservationStatus.Statuses.Complete;
            }
            else if (lines.Any(l => l.ReservationActualQuantity > 0))
            {
                status = (byte)global::ValviVik.PrireZa.Data.ReservationStatus.Statuses.PartialAvailable;
            }
            else
            {
                status = (byte)global::ValviVik.PrireZa.Data.ReservationStatus.Statuses.Available;
            }
            // ReservationStatus is a Byte? compared with a byte, so a null stored status differs
            // from every computed value and gets written even when the result is Available. When
            // nothing changes, no update is sent.
            if (ReservationStatus != status)
            {
                ReservationStatus = status;
                // The save joins the transaction passed in, so it commits or rolls back with the
                // caller's other work.
                Update(transaction);
            }
        }

        #region ReservationNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservationNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Reservation", 0)]
        public Int32 ReservationNo
        {
            get { return _reservationNo; }
            set
            {
                if (_reservationNo != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVATIONNO_PROP, _reservationNo, "_reservationNo");
                    _reservationNo = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVATIONNO_PROP);
                }
            }
        }

        #endregion

        #region ReservedForEmployee

        /// <summary>
        /// Gets or sets the value for <see cref="ReservedForEmployee"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservedForEmployee"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Employee", 1)]
        public String ReservedForEmployee
        {
            get { return _reservedForEmployee; }
            set
            {
                if (_reservedForEmployee != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVEDFOREMPLOYEE_PROP, _reservedForEmployee, "_reservedForEmployee");
                    _reservedForEmployee = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVEDFOREMPLOYEE_PROP);
                }
            }
        }

        #endregion

        #region ReservationType

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservationType"/>.
        /// </summary>
        [DataMember]
        public Byte? ReservationType
        {
            get { return _reservationType; }
            set
            {
                if (_reservationType != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVATIONTYPE_PROP, _reservationType, "_reservationType");
                    _reservationType = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVATIONTYPE_PROP);
                }
            }
        }

        #endregion

        #region ReservationStatus

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservationStatus"/>.
        /// </summary>
        [DataMember]
        public Byte? ReservationStatus
        {
            get { return _reservationStatus; }
            set
            {
                if (_reservationStatus != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVATIONSTATUS_PROP, _reservationStatus, "_reservationStatus");
                    _reservationStatus = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVATIONSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ReservationWONo

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationWONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservationWONo"/>.
        /// </summary>
        [DataMember]
        public Int32? ReservationWONo
        {
            get { return _reservationWONo; }
            set
            {
                if (_reservationWONo != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVATIONWONO_PROP, _reservationWONo, "_reservationWONo");
                    _reservationWONo = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVATIONWONO_PROP);
                }
            }
        }

        #endregion

        #region ReservationSpecialInstructions

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationSpecialInstructions"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservationSpecialInstructions"/>.
        /// </summary>
        [DataMember]
        public String ReservationSpecialInstructions
        {
            get { return _reservationSpecialInstructions; }
            set
            {
                if (_reservationSpecialInstructions != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVATIONSPECIALINSTRUCTIONS_PROP, _reservationSpecialInstructions, "_reservationSpecialInstructions");
                    _reservationSpecialInstructions = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVATIONSPECIALINSTRUCTIONS_PROP);
                }
            }
        }

        #endregion

        #region ReservationDate

        /// <summary>
        /// Gets or sets the value for <see cref="ReservationDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReservationSchema.ReservationDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? ReservationDate
        {
            get { return _reservationDate; }
            set
            {
                if (_reservationDate != value)
                {
                    OnPropertyChanging(ReservationSchema.FIELDRESERVATIONDATE_PROP, _reservationDate, "_reservationDate");
                    _reservationDate = value;
                    PropertyHasChanged(ReservationSchema.FIELDRESERVATIONDATE_PROP);
                }
            }
        }

        #endregion

        #region ReservationDetailList (child)

        /// <summary>
        /// A CSLA registered property under the name "ReservationDetailList"; the getter below
        /// passes it to GetRelatedChildList to reach the child lines.
        /// </summary>
        private static PropertyInfo<WORMapperBusinessListBase<ReservationDetail>> ReservationDetailListProperty =
            RegisterProperty<WORMapperBusinessListBase<ReservationDetail>>(new PropertyInfo<WORMapperBusinessListBase<ReservationDetail>>("ReservationDetailList"));

        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<ReservationDetail> ReservationDetailList
        {
            get
            {
                return GetRelatedChildList<ReservationDetail>(ReservationDetailListProperty);
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// The mapper reaches these fields by the exact strings used in the indexer,
        /// GetPrimaryKeyMember and OnPropertyChanging, so renaming a field means updating all of
        /// those strings too.
        /// </summary>
        private Int32 _reservationNo;//: IntegerField;
        private String _reservedForEmployee;//: StringField;
        private Byte? _reservationType;//: ByteField;
        private Byte? _reservationStatus;//: ByteField;
        private Int32? _reservationWONo;//: IntegerField;
        private String _reservationSpecialInstructions;//: StringField;
        private DateTime? _reservationDate;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _reservationNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // This string must match the indexer case "_reservationNo", because it names the key
            // member for the mapper.
            return "_reservationNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Lets the mapper read and write each persistent field by its private name without
        /// reflection; names not listed fall through to the base helpers.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reservationNo":
                        return _reservationNo;
                    case "_reservedForEmployee":
                        return _reservedForEmployee;
                    case "_reservationType":
                        return _reservationType;
                    case "_reservationStatus":
                        return _reservationStatus;
                    case "_reservationWONo":
                        return _reservationWONo;
                    case "_reservationSpecialInstructions":
                        return _reservationSpecialInstructions;
                    case "_reservationDate":
                        return _reservationDate;
                    default:
                        // Names not handled here are passed to the base class's
                        // IObjectHelperUnknownGet.
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While the object is loading, a null column value is ignored and the field keeps
                // its current value. Outside loading, null clears nullable fields and sets
                // _reservationNo to 0, since Convert.ToInt32 returns 0 for a null object.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_reservationNo":
                        // Convert accepts any convertible numeric type from the data source, such
                        // as a long or decimal column value, and throws OverflowException if the
                        // value does not fit in an Int32.
                        _reservationNo = Convert.ToInt32(value);
                        break;
                    case "_reservedForEmployee":
                        _reservedForEmployee = (String)value;
                        break;
                    case "_reservationType":
                        // Convert.ToByte throws OverflowException for values outside 0 to 255, so
                        // a stored type above 255 fails the load instead of wrapping.
                        _reservationType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_reservationStatus":
                        _reservationStatus = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_reservationWONo":
                        _reservationWONo = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_reservationSpecialInstructions":
                        _reservationSpecialInstructions = (String)value;
                        break;
                    case "_reservationDate":
                        // This is a direct unboxing cast, so the value must be a boxed DateTime or
                        // null; any other type throws InvalidCastException.
                        _reservationDate = (DateTime?)value;
                        break;
                    default:
                        // Names not handled here are passed to the base class's
                        // IObjectHelperUnknownSet.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public Reservation()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="Reservation"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ReservationSchema
    {
        /// <summary>
        /// The values must equal the property names exactly, because the setters pass them to
        /// PropertyHasChanged and OnPropertyChanging.
        /// </summary>
        public const string FIELDRESERVATIONNO_PROP = "ReservationNo";
        public const string FIELDRESERVEDFOREMPLOYEE_PROP = "ReservedForEmployee";
        public const string FIELDRESERVATIONTYPE_PROP = "ReservationType";
        public const string FIELDRESERVATIONSTATUS_PROP = "ReservationStatus";
        public const string FIELDRESERVATIONWONO_PROP = "ReservationWONo";
        public const string FIELDRESERVATIONSPECIALINSTRUCTIONS_PROP = "ReservationSpecialInstructions";
        public const string FIELDRESERVATIONDATE_PROP = "ReservationDate";
    }

    /// <summary>
    /// RESERVATION.RESERVATIONSTATUS values (same numbers as
    /// <see cref="ValviVik.PrireZa.Data.NameValueLists.ReservationStatusTypes"/>).
    /// </summary>
    public static class ReservationStatus
    {
        /// <summary>
        /// Stored as bytes in ReservationStatus. CheckReservationComplete produces only Available,
        /// PartialAvailable and Complete; Cancelled is not set anywhere in the code shown.
        /// </summary>
        public enum Statuses : byte
        {
            Available = 0,
            PartialAvailable = 1,
            Complete = 2,
            Cancelled = 3
        }
    }

    /// <summary>
    /// RESERVATIONDETAIL.RESERVATIONDETAILSTATUS values.
    /// </summary>
    public static class ReservationDetailStatus
    {
        /// <summary>
        /// These const bytes allow the line statuses to be used where a compile-time byte constant
        /// is required, such as switch cases, without casting each time.
        /// </summary>
        public const byte Open = (byte)Statuses.Open;
        public const byte Partial = (byte)Statuses.Partial;
        public const byte Complete = (byte)Statuses.Complete;

        public enum Statuses : byte
        {
            Available = 0,
            /// <summary>
            /// Open is an alias of Available (both 0). Enum.ToString on 0 is not guaranteed to
            /// return a particular one of the two names, so do not rely on the text of this value.
            /// </summary>
            Open = 0,
            Partial = 1,
            Complete = 2
        }
    }
}

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// REQUESTDETAIL.REQDETSTATUSNO values (SYSTEMVALUE list 'RequestDetailStatus'); PO: the
    /// request line became a purchase order line.
    /// </summary>
    public enum RequisitionDetailStatuses : byte
    {
        /// <summary>
        /// Byte values of the request line status; code that stores or compares them must cast to
        /// byte, as the other status enums here are cast.
        /// </summary>
        Open = 0,
        Released = 1,
        PartiallyComplete = 2,
        Complete = 3,
        Closed = 4,
        Rejected = 5,
        Deferred = 6,
        UnresolvedRejected = 7,
        PO = 8
    }
}
