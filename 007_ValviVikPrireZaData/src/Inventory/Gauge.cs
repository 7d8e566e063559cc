/*
 * Holds the stored calibration row of one gauge, keyed by its serial ID, as a PersistBase object
 * read and written through the Csla.WORMapper layer. Each public property wraps a private field.
 * Only when the new value differs does the setter report the old value and field name through
 * OnPropertyChanging, assign the field, and then report the property name through
 * PropertyHasChanged. The IObjectHelper indexer reaches the same fields by their field-name
 * strings and assigns them directly, with no notifications, skipping nulls while the object is
 * loading. GaugeSchema supplies the property names for those notifications and the GAUGE column
 * names, one of which the other partial half passes to GetField.
 */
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
    /// Calibration record of a gauge serial ID: its certify interval, dates, usage and clock.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Gauge : PersistBase<Gauge>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region SerialId

        /// <summary>
        /// Gets or sets the value for <see cref="SerialId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.SerialId"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Serial ID", 0)]
        public String SerialId
        {
            get { return _serialId; }
            set
            {
                // String inequality here is ordinal, so a serial ID that differs only in letter
                // case counts as a change and raises both notifications.
                if (_serialId != value)
                {
                    // The old value and the field name go out before the assignment, so change
                    // tracking still sees the value being replaced; PropertyHasChanged then gets
                    // only the property name.
                    OnPropertyChanging(GaugeSchema.FIELDSERIALID_PROP, _serialId, "_serialId");
                    // SerialId is the primary key returned by GetPrimaryKeyValue and the key that
                    // SerialItem and RefreshLastCertifyDate look up. Changing it therefore points
                    // both at a different serial row.
                    _serialId = value;
                    PropertyHasChanged(GaugeSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region CertifyInterval

        /// <summary>
        /// Gets or sets the value for <see cref="CertifyInterval"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.CertifyInterval"/>.
        /// </summary>
        [DataMember]
        public Int32 CertifyInterval
        {
            // Not nullable: a NULL column read while loading is skipped by the indexer and leaves
            // 0 here, which GetCertifyIntervalType then hands out as pCertifyInterval.
            get { return _certifyInterval; }
            set
            {
                if (_certifyInterval != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDCERTIFYINTERVAL_PROP, _certifyInterval, "_certifyInterval");
                    _certifyInterval = value;
                    PropertyHasChanged(GaugeSchema.FIELDCERTIFYINTERVAL_PROP);
                }
            }
        }

        #endregion

        #region CertifyIntervalType

        /// <summary>
        /// Gets or sets the value for <see cref="CertifyIntervalType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.CertifyIntervalType"/>.
        /// </summary>
        [DataMember]
        public IntervalTypes CertifyIntervalType
        {
            // A null stored type reads as 0, which is IntervalTypes.Days, also named Calendar. A
            // stored number outside the enum, such as 9, comes back as an undefined IntervalTypes
            // value; GetCertifyIntervalType returns -1 for that case instead.
            get { return (IntervalTypes)_certifyIntervalType.GetValueOrDefault(); }
            set
            {
                // The enum is narrowed to Int16 and then lifted to Int16? so it can be compared
                // with the stored field. With the field null, setting Days (0) still counts as a
                // change, because null != 0 under lifted comparison, and 0 is stored.
                Int16? newValue = (Int16?)(Int16)value;
                if (_certifyIntervalType != newValue)
                {
                    // The old value reported is the raw Int16? field, possibly null, not the enum
                    // the getter would show.
                    OnPropertyChanging(GaugeSchema.FIELDCERTIFYINTERVALTYPE_PROP, _certifyIntervalType, "_certifyIntervalType");
                    _certifyIntervalType = newValue;
                    PropertyHasChanged(GaugeSchema.FIELDCERTIFYINTERVALTYPE_PROP);
                }
            }
        }

        #endregion

        #region CertifyIntervalBaseDate

        /// <summary>
        /// Gets or sets the value for <see cref="CertifyIntervalBaseDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.CertifyIntervalBaseDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? CertifyIntervalBaseDate
        {
            get { return _certifyIntervalBaseDate; }
            set
            {
                // Lifted DateTime? comparison: null against any date is a change. Two dates
                // compare equal when their ticks match, whatever their Kind, so changing only Kind
                // raises no notification.
                if (_certifyIntervalBaseDate != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDCERTIFYINTERVALBASEDATE_PROP, _certifyIntervalBaseDate, "_certifyIntervalBaseDate");
                    _certifyIntervalBaseDate = value;
                    PropertyHasChanged(GaugeSchema.FIELDCERTIFYINTERVALBASEDATE_PROP);
                }
            }
        }

        #endregion

        #region CertifyIntervalMaxUsage

        /// <summary>
        /// Gets or sets the value for <see cref="CertifyIntervalMaxUsage"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.CertifyIntervalMaxUsage"/>.
        /// </summary>
        [DataMember]
        public Int32 CertifyIntervalMaxUsage
        {
            // Not nullable, like CertifyInterval: a NULL column leaves 0 after loading.
            // GetCertifyIntervalType returns this value as pUsageBeforeNextCertify.
            get { return _certifyIntervalMaxUsage; }
            set
            {
                if (_certifyIntervalMaxUsage != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDCERTIFYINTERVALMAXUSAGE_PROP, _certifyIntervalMaxUsage, "_certifyIntervalMaxUsage");
                    _certifyIntervalMaxUsage = value;
                    PropertyHasChanged(GaugeSchema.FIELDCERTIFYINTERVALMAXUSAGE_PROP);
                }
            }
        }

        #endregion

        #region LastCertifyDate

        /// <summary>
        /// Gets or sets the value for <see cref="LastCertifyDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.LastCertifyDate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Last Certified", 1)]
        public DateTime? LastCertifyDate
        {
            // RefreshLastCertifyDate assigns through this setter, so a re-read value that differs
            // from the one in memory is reported as a change like any user edit.
            get { return _lastCertifyDate; }
            set
            {
                if (_lastCertifyDate != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDLASTCERTIFYDATE_PROP, _lastCertifyDate, "_lastCertifyDate");
                    _lastCertifyDate = value;
                    PropertyHasChanged(GaugeSchema.FIELDLASTCERTIFYDATE_PROP);
                }
            }
        }

        #endregion

        #region NextCertifyDate

        /// <summary>
        /// Gets or sets the value for <see cref="NextCertifyDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.NextCertifyDate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Next Certify", 2)]
        public DateTime? NextCertifyDate
        {
            // CanReturnToService reads the field behind this property. It allows return when the
            // date is null or not yet passed against local DateTime.Now: with a next date of 10:00
            // today, at 09:00 it returns true and at 10:01 it returns false.
            get { return _nextCertifyDate; }
            set
            {
                if (_nextCertifyDate != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDNEXTCERTIFYDATE_PROP, _nextCertifyDate, "_nextCertifyDate");
                    _nextCertifyDate = value;
                    PropertyHasChanged(GaugeSchema.FIELDNEXTCERTIFYDATE_PROP);
                }
            }
        }

        #endregion

        #region SpecialCertifyDate

        /// <summary>
        /// Gets or sets the value for <see cref="SpecialCertifyDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.SpecialCertifyDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? SpecialCertifyDate
        {
            get { return _specialCertifyDate; }
            set
            {
                if (_specialCertifyDate != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDSPECIALCERTIFYDATE_PROP, _specialCertifyDate, "_specialCertifyDate");
                    _specialCertifyDate = value;
                    PropertyHasChanged(GaugeSchema.FIELDSPECIALCERTIFYDATE_PROP);
                }
            }
        }

        #endregion

        #region UsageSinceLastCertify

        /// <summary>
        /// Gets or sets the value for <see cref="UsageSinceLastCertify"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.UsageSinceLastCertify"/>.
        /// </summary>
        [DataMember]
        public Int32? UsageSinceLastCertify
        {
            // Nullable, unlike CertifyIntervalMaxUsage, so a NULL column stays null here rather
            // than becoming 0.
            get { return _usageSinceLastCertify; }
            set
            {
                if (_usageSinceLastCertify != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDUSAGESINCELASTCERTIFY_PROP, _usageSinceLastCertify, "_usageSinceLastCertify");
                    _usageSinceLastCertify = value;
                    PropertyHasChanged(GaugeSchema.FIELDUSAGESINCELASTCERTIFY_PROP);
                }
            }
        }

        #endregion

        #region DateClockStart

        /// <summary>
        /// Gets or sets the value for <see cref="DateClockStart"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.DateClockStart"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateClockStart
        {
            get { return _dateClockStart; }
            set
            {
                if (_dateClockStart != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDDATECLOCKSTART_PROP, _dateClockStart, "_dateClockStart");
                    _dateClockStart = value;
                    PropertyHasChanged(GaugeSchema.FIELDDATECLOCKSTART_PROP);
                }
            }
        }

        #endregion

        #region DateClockStop

        /// <summary>
        /// Gets or sets the value for <see cref="DateClockStop"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.DateClockStop"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateClockStop
        {
            get { return _dateClockStop; }
            set
            {
                if (_dateClockStop != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDDATECLOCKSTOP_PROP, _dateClockStop, "_dateClockStop");
                    _dateClockStop = value;
                    PropertyHasChanged(GaugeSchema.FIELDDATECLOCKSTOP_PROP);
                }
            }
        }

        #endregion

        #region DateOutOfService

        /// <summary>
        /// Gets or sets the value for <see cref="DateOutOfService"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.DateOutOfService"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateOutOfService
        {
            get { return _dateOutOfService; }
            set
            {
                if (_dateOutOfService != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDDATEOUTOFSERVICE_PROP, _dateOutOfService, "_dateOutOfService");
                    _dateOutOfService = value;
                    PropertyHasChanged(GaugeSchema.FIELDDATEOUTOFSERVICE_PROP);
                }
            }
        }

        #endregion

        #region InactiveDays

        /// <summary>
        /// Gets or sets the value for <see cref="InactiveDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.InactiveDays"/>.
        /// </summary>
        [DataMember]
        public Int32? InactiveDays
        {
            // Nullable: the indexer's null skip during load keeps this null, the same result a
            // direct null would give.
            get { return _inactiveDays; }
            set
            {
                if (_inactiveDays != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDINACTIVEDAYS_PROP, _inactiveDays, "_inactiveDays");
                    _inactiveDays = value;
                    PropertyHasChanged(GaugeSchema.FIELDINACTIVEDAYS_PROP);
                }
            }
        }

        #endregion

        #region InspectedTool

        /// <summary>
        /// Gets or sets the value for <see cref="InspectedTool"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.InspectedTool"/>.
        /// </summary>
        [DataMember]
        public Boolean InspectedTool
        {
            // Not nullable: a NULL column read while loading leaves the default false.
            get { return _inspectedTool; }
            set
            {
                if (_inspectedTool != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDINSPECTEDTOOL_PROP, _inspectedTool, "_inspectedTool");
                    _inspectedTool = value;
                    PropertyHasChanged(GaugeSchema.FIELDINSPECTEDTOOL_PROP);
                }
            }
        }

        #endregion

        #region OvrMaxInactiveDays

        /// <summary>
        /// Gets or sets the value for <see cref="OvrMaxInactiveDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.OvrMaxInactiveDays"/>.
        /// </summary>
        [DataMember]
        public Int32? OvrMaxInactiveDays
        {
            get { return _ovrMaxInactiveDays; }
            set
            {
                if (_ovrMaxInactiveDays != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDOVRMAXINACTIVEDAYS_PROP, _ovrMaxInactiveDays, "_ovrMaxInactiveDays");
                    _ovrMaxInactiveDays = value;
                    PropertyHasChanged(GaugeSchema.FIELDOVRMAXINACTIVEDAYS_PROP);
                }
            }
        }

        #endregion

        #region OvrReminderDays

        /// <summary>
        /// Gets or sets the value for <see cref="OvrReminderDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeSchema.OvrReminderDays"/>.
        /// </summary>
        [DataMember]
        public Int32? OvrReminderDays
        {
            get { return _ovrReminderDays; }
            set
            {
                if (_ovrReminderDays != value)
                {
                    OnPropertyChanging(GaugeSchema.FIELDOVRREMINDERDAYS_PROP, _ovrReminderDays, "_ovrReminderDays");
                    _ovrReminderDays = value;
                    PropertyHasChanged(GaugeSchema.FIELDOVRREMINDERDAYS_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        /// <summary>
        /// Each field name below also appears as a string in three places: the indexer cases, the
        /// third argument of OnPropertyChanging and, for _serialId, GetPrimaryKeyMember. A renamed
        /// field needs all of these strings changed with it.
        /// </summary>
        private String _serialId;//: StringField;
        private Int32 _certifyInterval;//: IntegerField;
        /// <summary>
        /// Stored as a nullable short while the property exposes IntervalTypes. Reads through the
        /// indexer see the raw Int16?, not the enum.
        /// </summary>
        private Int16? _certifyIntervalType;//: ShortField;
        private DateTime? _certifyIntervalBaseDate;//: AnsiDateTimeField;
        private Int32 _certifyIntervalMaxUsage;//: IntegerField;
        private DateTime? _lastCertifyDate;//: AnsiDateTimeField;
        private DateTime? _nextCertifyDate;//: AnsiDateTimeField;
        private DateTime? _specialCertifyDate;//: AnsiDateTimeField;
        private Int32? _usageSinceLastCertify;//: IntegerField;
        private DateTime? _dateClockStart;//: AnsiDateTimeField;
        private DateTime? _dateClockStop;//: AnsiDateTimeField;
        private DateTime? _dateOutOfService;//: AnsiDateTimeField;
        private Int32? _inactiveDays;//: IntegerField;
        private Boolean _inspectedTool;//: FlagField;
        private Int32? _ovrMaxInactiveDays;//: IntegerField;
        private Int32? _ovrReminderDays;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        /// <summary>
        /// Returns the serial ID as is, which is null on a new Gauge until SerialId is set.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _serialId;
        }

        /// <summary>
        /// Gives the field name rather than the property or column name. It matches the indexer
        /// case "_serialId".
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_serialId";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Gets or sets a persistent field by its private field name. The reads and writes touch
        /// the fields directly, so they bypass the change notifications of the public properties.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Nullable fields box to null when empty, and non-nullable ones box their current
                // value, so _certifyInterval never reads as null. Names not listed fall through to
                // IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_serialId":
                        return _serialId;
                    case "_certifyInterval":
                        return _certifyInterval;
                    case "_certifyIntervalType":
                        return _certifyIntervalType;
                    case "_certifyIntervalBaseDate":
                        return _certifyIntervalBaseDate;
                    case "_certifyIntervalMaxUsage":
                        return _certifyIntervalMaxUsage;
                    case "_lastCertifyDate":
                        return _lastCertifyDate;
                    case "_nextCertifyDate":
                        return _nextCertifyDate;
                    case "_specialCertifyDate":
                        return _specialCertifyDate;
                    case "_usageSinceLastCertify":
                        return _usageSinceLastCertify;
                    case "_dateClockStart":
                        return _dateClockStart;
                    case "_dateClockStop":
                        return _dateClockStop;
                    case "_dateOutOfService":
                        return _dateOutOfService;
                    case "_inactiveDays":
                        return _inactiveDays;
                    case "_inspectedTool":
                        return _inspectedTool;
                    case "_ovrMaxInactiveDays":
                        return _ovrMaxInactiveDays;
                    case "_ovrReminderDays":
                        return _ovrReminderDays;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value returns early, so a NULL column keeps the field at
                // its default: 0 or false for the non-nullable fields, null for the rest.
                if (value == null && IsLoading)
                {
                    return;
                }
                // Outside loading there is no null guard. A null sent for _certifyInterval,
                // _certifyIntervalMaxUsage or _inspectedTool throws NullReferenceException when it
                // is unboxed. Each cast also needs the exact boxed type, so a boxed Int64 for an
                // Int32 field throws InvalidCastException.
                switch (memberName)
                {
                    case "_serialId":
                        _serialId = (String)value;
                        break;
                    case "_certifyInterval":
                        _certifyInterval = (Int32)value;
                        break;
                    case "_certifyIntervalType":
                        // The value must be a boxed Int16 or null; a boxed Int32 or an
                        // IntervalTypes value fails this unbox with InvalidCastException.
                        _certifyIntervalType = (Int16?)value;
                        break;
                    case "_certifyIntervalBaseDate":
                        _certifyIntervalBaseDate = (DateTime?)value;
                        break;
                    case "_certifyIntervalMaxUsage":
                        _certifyIntervalMaxUsage = (Int32)value;
                        break;
                    case "_lastCertifyDate":
                        _lastCertifyDate = (DateTime?)value;
                        break;
                    case "_nextCertifyDate":
                        _nextCertifyDate = (DateTime?)value;
                        break;
                    case "_specialCertifyDate":
                        _specialCertifyDate = (DateTime?)value;
                        break;
                    case "_usageSinceLastCertify":
                        _usageSinceLastCertify = (Int32?)value;
                        break;
                    case "_dateClockStart":
                        _dateClockStart = (DateTime?)value;
                        break;
                    case "_dateClockStop":
                        _dateClockStop = (DateTime?)value;
                        break;
                    case "_dateOutOfService":
                        _dateOutOfService = (DateTime?)value;
                        break;
                    case "_inactiveDays":
                        _inactiveDays = (Int32?)value;
                        break;
                    case "_inspectedTool":
                        _inspectedTool = (Boolean)value;
                        break;
                    case "_ovrMaxInactiveDays":
                        _ovrMaxInactiveDays = (Int32?)value;
                        break;
                    case "_ovrReminderDays":
                        _ovrReminderDays = (Int32?)value;
                        break;
                    default:
                        // Unknown names are forwarded rather than rejected here, so whatever
                        // IObjectHelperUnknownSet does decides what happens to them.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public Gauge()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="Gauge"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table GAUGE.
    /// </summary>
    public static class GaugeSchema
    {
        /// <summary>
        /// Name of the table these constants describe.
        /// </summary>
        public const string TableName = "GAUGE";

        /// <summary>
        /// Property names, passed to OnPropertyChanging and PropertyHasChanged; they must match the
        /// public property names above.
        /// </summary>
        public const string FIELDSERIALID_PROP = "SerialId";
        public const string FIELDCERTIFYINTERVAL_PROP = "CertifyInterval";
        public const string FIELDCERTIFYINTERVALTYPE_PROP = "CertifyIntervalType";
        public const string FIELDCERTIFYINTERVALBASEDATE_PROP = "CertifyIntervalBaseDate";
        public const string FIELDCERTIFYINTERVALMAXUSAGE_PROP = "CertifyIntervalMaxUsage";
        public const string FIELDLASTCERTIFYDATE_PROP = "LastCertifyDate";
        public const string FIELDNEXTCERTIFYDATE_PROP = "NextCertifyDate";
        public const string FIELDSPECIALCERTIFYDATE_PROP = "SpecialCertifyDate";
        public const string FIELDUSAGESINCELASTCERTIFY_PROP = "UsageSinceLastCertify";
        public const string FIELDDATECLOCKSTART_PROP = "DateClockStart";
        public const string FIELDDATECLOCKSTOP_PROP = "DateClockStop";
        public const string FIELDDATEOUTOFSERVICE_PROP = "DateOutOfService";
        public const string FIELDINACTIVEDAYS_PROP = "InactiveDays";
        public const string FIELDINSPECTEDTOOL_PROP = "InspectedTool";
        public const string FIELDOVRMAXINACTIVEDAYS_PROP = "OvrMaxInactiveDays";
        public const string FIELDOVRREMINDERDAYS_PROP = "OvrReminderDays";

        /// <summary>
        /// Column names in upper case. RefreshLastCertifyDate passes LastCertifyDate from this
        /// group to GetField to read the stored value again.
        /// </summary>
        public const string SerialId = "SERIALID";
        public const string CertifyInterval = "CERTIFYINTERVAL";
        public const string CertifyIntervalType = "CERTIFYINTERVALTYPE";
        public const string CertifyIntervalBaseDate = "CERTIFYINTERVALBASEDATE";
        public const string CertifyIntervalMaxUsage = "CERTIFYINTERVALMAXUSAGE";
        public const string LastCertifyDate = "LASTCERTIFYDATE";
        public const string NextCertifyDate = "NEXTCERTIFYDATE";
        public const string SpecialCertifyDate = "SPECIALCERTIFYDATE";
        public const string UsageSinceLastCertify = "USAGESINCELASTCERTIFY";
        public const string DateClockStart = "DATECLOCKSTART";
        public const string DateClockStop = "DATECLOCKSTOP";
        public const string DateOutOfService = "DATEOUTOFSERVICE";
        public const string InactiveDays = "INACTIVEDAYS";
        public const string InspectedTool = "INSPECTEDTOOL";
        public const string OvrMaxInactiveDays = "OVRMAXINACTIVEDAYS";
        public const string OvrReminderDays = "OVRREMINDERDAYS";
    }
}
