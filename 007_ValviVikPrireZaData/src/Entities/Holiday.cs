/*
 * Holds one holiday row, made of a number key, an optional date and a description, as a
 * persistable object. Properties notify only on real changes, and a string-keyed indexer lets the
 * PersistBase mapping read and write the private fields by name. HolidayNo is the primary key, and
 * HolidaySchema pairs each property name with its upper-case column name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A holiday: a date that is no work day when calibration dates are worked out.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Holiday : PersistBase<Holiday>,
        WelsaZa.IObjectHelper
    {
        #region HolidayNo

        /// <summary>
        /// Gets or sets the value for <see cref="HolidayNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.HolidaySchema.HolidayNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 HolidayNo
        {
            get { return _holidayNo; }
            set
            {
                // Equal values skip the block, so re-assigning the same number raises no
                // notification.
                if (_holidayNo != value)
                {
                    OnPropertyChanging(HolidaySchema.FIELDHOLIDAYNO_PROP, _holidayNo, "_holidayNo");
                    _holidayNo = value;
                    PropertyHasChanged(HolidaySchema.FIELDHOLIDAYNO_PROP);
                }
            }
        }

        #endregion

        #region HolidayDate

        /// <summary>
        /// Gets or sets the value for <see cref="HolidayDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.HolidaySchema.HolidayDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? HolidayDate
        {
            get { return _holidayDate; }
            set
            {
                // Lifted comparison on DateTime?: null to null is no change, null to a date is
                // one, and dates that differ only in Kind count as equal.
                if (_holidayDate != value)
                {
                    OnPropertyChanging(HolidaySchema.FIELDHOLIDAYDATE_PROP, _holidayDate, "_holidayDate");
                    _holidayDate = value;
                    PropertyHasChanged(HolidaySchema.FIELDHOLIDAYDATE_PROP);
                }
            }
        }

        #endregion

        #region HolidayDescription

        /// <summary>
        /// Gets or sets the value for <see cref="HolidayDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.HolidaySchema.HolidayDescription"/>.
        /// </summary>
        [DataMember]
        public String HolidayDescription
        {
            get { return _holidayDescription; }
            set
            {
                // String != compares contents, so "" and null differ and notify, but an equal copy
                // does not.
                if (_holidayDescription != value)
                {
                    OnPropertyChanging(HolidaySchema.FIELDHOLIDAYDESCRIPTION_PROP, _holidayDescription, "_holidayDescription");
                    _holidayDescription = value;
                    PropertyHasChanged(HolidaySchema.FIELDHOLIDAYDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _holidayNo;
        private DateTime? _holidayDate;
        private String _holidayDescription;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the boxed key, 0 until one is set or loaded.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _holidayNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_holidayNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Writes fields directly by field name, bypassing the setters and their notifications;
        /// unknown names fall to the base class handlers.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_holidayNo":
                        return _holidayNo;
                    case "_holidayDate":
                        return _holidayDate;
                    case "_holidayDescription":
                        return _holidayDescription;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null column leaves the field as it was, e.g. _holidayDate stays
                // null and _holidayNo stays 0.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_holidayNo":
                        // Unboxing needs a boxed Int32 exactly; any other numeric type throws
                        // InvalidCastException.
                        _holidayNo = (Int32)value;
                        break;
                    case "_holidayDate":
                        _holidayDate = (DateTime?)value;
                        break;
                    case "_holidayDescription":
                        _holidayDescription = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public Holiday()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="Holiday"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class HolidaySchema
    {
        /// <summary>
        /// Property names for the change calls, then the upper-case column names.
        /// </summary>
        public const string FIELDHOLIDAYNO_PROP = "HolidayNo";
        public const string FIELDHOLIDAYDATE_PROP = "HolidayDate";
        public const string FIELDHOLIDAYDESCRIPTION_PROP = "HolidayDescription";
        public const string HolidayNo = "HOLIDAYNO";
        public const string HolidayDate = "HOLIDAYDATE";
        public const string HolidayDescription = "HOLIDAYDESCRIPTION";
    }
}
