/*
 * Holds one row of an employee's security audit history: an integer audit number, the employee ID,
 * an optional date, a UID string and a description. Each public setter compares with the stored
 * value, calls OnPropertyChanging with the old value and private field name, writes the field,
 * then calls PropertyHasChanged with the VSecAuditHistorySchema name. SecAuditDate adds one step,
 * passing the stored date to Utilities.StripMilliseconds before the change is reported. The mapper
 * reaches the fields directly through the IObjectHelper indexer by their private names. SecAuditNo
 * is the primary key, marked through DataObjectField as a key but not as an identity.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    /// Read-only view of the security changes made to employees (SECAUDITHISTORY).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class VSecAuditHistory : PersistBase<VSecAuditHistory>,
        WelsaZa.IObjectHelper
    {
        #region SecAuditNo

        /// <summary>
        /// Gets or sets the value for <see cref="SecAuditNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VSecAuditHistorySchema.SecAuditNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public Int32 SecAuditNo
        {
            get { return _secAuditNo; }
            set
            {
                // Compares before notifying, so assigning the same number again makes no calls.
                if (_secAuditNo != value)
                {
                    // The old value is passed before the field is overwritten; swapping this line
                    // with the assignment would hand OnPropertyChanging the new value as the old
                    // one.
                    OnPropertyChanging(VSecAuditHistorySchema.FIELDSECAUDITNO_PROP, _secAuditNo, "_secAuditNo");
                    _secAuditNo = value;
                    PropertyHasChanged(VSecAuditHistorySchema.FIELDSECAUDITNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VSecAuditHistorySchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(VSecAuditHistorySchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(VSecAuditHistorySchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region SecAuditDate

        /// <summary>
        /// Gets or sets the value for <see cref="SecAuditDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VSecAuditHistorySchema.SecAuditDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? SecAuditDate
        {
            get { return _secAuditDate; }
            set
            {
                // The lifted != on DateTime? treats null and any date as different and two nulls
                // as equal, so clearing an already empty date makes no calls while clearing a set
                // date does.
                if (_secAuditDate != value)
                {
                    OnPropertyChanging(VSecAuditHistorySchema.FIELDSECAUDITDATE_PROP, _secAuditDate, "_secAuditDate");
                    _secAuditDate = value;
                    // Runs on the stored field after the assignment and before PropertyHasChanged,
                    // so whatever it alters is in place when the change is reported. The
                    // comparison above used the unaltered incoming value, and the indexer write of
                    // _secAuditDate does not call it, so dates set by the mapper are kept as
                    // given.
                    Utilities.StripMilliseconds(ref _secAuditDate);
                    PropertyHasChanged(VSecAuditHistorySchema.FIELDSECAUDITDATE_PROP);
                }
            }
        }

        #endregion

        #region SecAuditUID

        /// <summary>
        /// Gets or sets the value for <see cref="SecAuditUID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VSecAuditHistorySchema.SecAuditUID"/>.
        /// </summary>
        [DataMember]
        public String SecAuditUID
        {
            get { return _secAuditUID; }
            set
            {
                if (_secAuditUID != value)
                {
                    OnPropertyChanging(VSecAuditHistorySchema.FIELDSECAUDITUID_PROP, _secAuditUID, "_secAuditUID");
                    _secAuditUID = value;
                    PropertyHasChanged(VSecAuditHistorySchema.FIELDSECAUDITUID_PROP);
                }
            }
        }

        #endregion

        #region SecAuditDescription

        /// <summary>
        /// Gets or sets the value for <see cref="SecAuditDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VSecAuditHistorySchema.SecAuditDescription"/>.
        /// </summary>
        [DataMember]
        public String SecAuditDescription
        {
            get { return _secAuditDescription; }
            set
            {
                if (_secAuditDescription != value)
                {
                    OnPropertyChanging(VSecAuditHistorySchema.FIELDSECAUDITDESCRIPTION_PROP, _secAuditDescription, "_secAuditDescription");
                    _secAuditDescription = value;
                    PropertyHasChanged(VSecAuditHistorySchema.FIELDSECAUDITDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// These private names double as mapping keys: the indexer, GetPrimaryKeyMember and the
        /// OnPropertyChanging calls all refer to them as string literals.
        /// </summary>
        private Int32 _secAuditNo;//: IntegerField;
        private String _employeeID;//: StringField;
        /// <summary>
        /// Nullable, so a row with no date is held as null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? _secAuditDate;//: AnsiDateTimeField;
        private String _secAuditUID;//: StringField;
        private String _secAuditDescription;//: StringField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the audit number boxed as Int32, 0 until one is set or loaded.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _secAuditNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_secAuditNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Reads and writes the five fields by private name without going through the setters, so
        /// it makes no change calls; names it does not know go to IObjectHelperUnknownGet and
        /// IObjectHelperUnknownSet.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_secAuditNo":
                        return _secAuditNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_secAuditDate":
                        return _secAuditDate;
                    case "_secAuditUID":
                        return _secAuditUID;
                    case "_secAuditDescription":
                        return _secAuditDescription;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // During loading, a null value leaves the field as it was instead of being
                // written, which keeps the non-nullable _secAuditNo clear of a null unbox. Outside
                // loading, null reaches the casts, where it is stored for the string and date
                // fields and throws for _secAuditNo.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_secAuditNo":
                        // Needs an exact boxed Int32; a boxed Int64 or decimal throws
                        // InvalidCastException.
                        _secAuditNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_secAuditDate":
                        // Accepts null or a boxed DateTime, stored without the StripMilliseconds
                        // step the property setter applies.
                        _secAuditDate = (DateTime?)value;
                        break;
                    case "_secAuditUID":
                        _secAuditUID = (String)value;
                        break;
                    case "_secAuditDescription":
                        _secAuditDescription = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public VSecAuditHistory()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="VSecAuditHistory"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class VSecAuditHistorySchema
    {
        public const string FIELDSECAUDITNO_PROP = "SecAuditNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDSECAUDITDATE_PROP = "SecAuditDate";
        public const string FIELDSECAUDITUID_PROP = "SecAuditUID";
        public const string FIELDSECAUDITDESCRIPTION_PROP = "SecAuditDescription";
    }
}
