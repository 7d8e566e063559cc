/*
 * Maps one row of table CYCLECOUNTSETTINGS, keyed by CycleCountSettingsNo, onto a persistable
 * object. Each property setter does nothing when the value is unchanged; otherwise it reports the
 * old value through OnPropertyChanging, stores the new one and reports it through
 * PropertyHasChanged, both times with the name from CycleCountSettingsSchema. The IObjectHelper
 * indexer reads and writes the backing fields directly by their field names, the same naming
 * GetPrimaryKeyMember uses, so those writes raise no change notifications. The scheduling code
 * reads Crib to pick a crib's rows, CycleBeginDate for the cycle window and AutoScheduleOption to
 * decide whether automatic scheduling runs.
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
    /// Cycle count settings of a crib: when its counting cycle began and what is counted or updated automatically.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CycleCountSettings : PersistBase<CycleCountSettings>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region CycleCountSettingsNo

        /// <summary>
        /// Gets or sets the value for <see cref="CycleCountSettingsNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountSettingsSchema.CycleCountSettingsNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 CycleCountSettingsNo
        {
            get { return _cycleCountSettingsNo; }
            set
            {
                if (_cycleCountSettingsNo != value)
                {
                    // OnPropertyChanging runs before the assignment, so it receives the value
                    // being replaced along with the field name.
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDCYCLECOUNTSETTINGSNO_PROP, _cycleCountSettingsNo, "_cycleCountSettingsNo");
                    _cycleCountSettingsNo = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDCYCLECOUNTSETTINGSNO_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountSettingsSchema.Crib"/>.
        /// </summary>
        [DataMember]
        public Int16? Crib
        {
            // Null marks a row for all cribs: LoadCache falls back to the CRIB IS NULL rows only
            // when the crib has none of its own, and the statistics constructor reads a null Crib
            // as 0 through GetValueOrDefault.
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region CycleBeginDate

        /// <summary>
        /// Gets or sets the value for <see cref="CycleBeginDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountSettingsSchema.CycleBeginDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? CycleBeginDate
        {
            // Null means no cycle has begun: CheckDateRollover then sets it to today, CycleEndDate
            // counts a year from today, and BeginDate reports DateTime.MinValue, which CalcDates
            // and ScheduleBins replace with today. Once set, CheckDateRollover moves it on a whole
            // year at a time, so a begin 14 months back becomes 2 months back.
            get { return _cycleBeginDate; }
            set
            {
                // The comparison includes the time of day, so the same date with a different time
                // counts as a change; CheckDateRollover stores only .Date values, which drops any
                // time part it finds.
                if (_cycleBeginDate != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDCYCLEBEGINDATE_PROP, _cycleBeginDate, "_cycleBeginDate");
                    _cycleBeginDate = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDCYCLEBEGINDATE_PROP);
                }
            }
        }

        #endregion

        #region AutoUpdateSerialIDOption

        /// <summary>
        /// Gets or sets the value for <see cref="AutoUpdateSerialIDOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountSettingsSchema.AutoUpdateSerialIDOption"/>.
        /// </summary>
        [DataMember]
        public Byte? AutoUpdateSerialIDOption
        {
            get { return _autoUpdateSerialIDOption; }
            set
            {
                if (_autoUpdateSerialIDOption != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDAUTOUPDATESERIALIDOPTION_PROP, _autoUpdateSerialIDOption, "_autoUpdateSerialIDOption");
                    _autoUpdateSerialIDOption = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDAUTOUPDATESERIALIDOPTION_PROP);
                }
            }
        }

        #endregion

        #region AutoCountSerialIDBinOption

        /// <summary>
        /// Gets or sets the value for <see cref="AutoCountSerialIDBinOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountSettingsSchema.AutoCountSerialIDBinOption"/>.
        /// </summary>
        [DataMember]
        public Byte? AutoCountSerialIDBinOption
        {
            get { return _autoCountSerialIDBinOption; }
            set
            {
                if (_autoCountSerialIDBinOption != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDAUTOCOUNTSERIALIDBINOPTION_PROP, _autoCountSerialIDBinOption, "_autoCountSerialIDBinOption");
                    _autoCountSerialIDBinOption = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDAUTOCOUNTSERIALIDBINOPTION_PROP);
                }
            }
        }

        #endregion

        #region AutoScheduleOption

        /// <summary>
        /// Gets or sets the value for <see cref="AutoScheduleOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CycleCountSettingsSchema.AutoScheduleOption"/>.
        /// </summary>
        [DataMember]
        public Byte? AutoScheduleOption
        {
            // ScheduleBins called with autoOnly returns at once when this is null or 0, since
            // GetValueOrDefault() maps null to 0; any other value lets it schedule.
            get { return _autoScheduleOption; }
            set
            {
                if (_autoScheduleOption != value)
                {
                    OnPropertyChanging(CycleCountSettingsSchema.FIELDAUTOSCHEDULEOPTION_PROP, _autoScheduleOption, "_autoScheduleOption");
                    _autoScheduleOption = value;
                    PropertyHasChanged(CycleCountSettingsSchema.FIELDAUTOSCHEDULEOPTION_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _cycleCountSettingsNo;//: IntegerField;
        private Int16? _crib;//: ShortField;
        private DateTime? _cycleBeginDate;//: AnsiDateTimeField;
        private Byte? _autoUpdateSerialIDOption;//: ByteField;
        private Byte? _autoCountSerialIDBinOption;//: ByteField;
        private Byte? _autoScheduleOption;//: ByteField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        /// <summary>
        /// The key is returned boxed as an Int32; GetPrimaryKeyMember names the same field with the
        /// string the indexer's cases use.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _cycleCountSettingsNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_cycleCountSettingsNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Names are the private field names, not the property or column names; any other
                // name goes to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_cycleCountSettingsNo":
                        return _cycleCountSettingsNo;
                    case "_crib":
                        return _crib;
                    case "_cycleBeginDate":
                        return _cycleBeginDate;
                    case "_autoUpdateSerialIDOption":
                        return _autoUpdateSerialIDOption;
                    case "_autoCountSerialIDBinOption":
                        return _autoCountSerialIDBinOption;
                    case "_autoScheduleOption":
                        return _autoScheduleOption;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While the object is loading, a null is skipped and the field keeps its current
                // value, for a new object null in the nullable fields and 0 in
                // _cycleCountSettingsNo. Outside loading a null is stored, except that unboxing
                // null to Int32 for _cycleCountSettingsNo throws NullReferenceException.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_cycleCountSettingsNo":
                        // Unboxing needs the exact type: a boxed Int64 or Int16 here, or a boxed
                        // Int32 passed for _crib below, throws InvalidCastException.
                        _cycleCountSettingsNo = (Int32)value;
                        break;
                    case "_crib":
                        _crib = (Int16?)value;
                        break;
                    case "_cycleBeginDate":
                        _cycleBeginDate = (DateTime?)value;
                        break;
                    case "_autoUpdateSerialIDOption":
                        _autoUpdateSerialIDOption = (Byte?)value;
                        break;
                    case "_autoCountSerialIDBinOption":
                        _autoCountSerialIDBinOption = (Byte?)value;
                        break;
                    case "_autoScheduleOption":
                        _autoScheduleOption = (Byte?)value;
                        break;
                    // Unknown names reach IObjectHelperUnknownSet only after the null check above,
                    // so a null for them is also skipped while loading.
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public CycleCountSettings()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="CycleCountSettings"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table CYCLECOUNTSETTINGS.
    /// </summary>
    public static partial class CycleCountSettingsSchema
    {
        /// <summary>
        /// The column names below are the ones the string filters use, such as CRIB and
        /// CYCLECOUNTSETTINGSNO in the GetList calls of LoadCache.
        /// </summary>
        public const string TableName = "CYCLECOUNTSETTINGS";

        /// <summary>
        /// Each _PROP value equals its property's name as passed to OnPropertyChanging and
        /// PropertyHasChanged; renaming a property without its constant makes the notifications
        /// name a property that no longer exists.
        /// </summary>
        public const string FIELDCYCLECOUNTSETTINGSNO_PROP = "CycleCountSettingsNo";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDCYCLEBEGINDATE_PROP = "CycleBeginDate";
        public const string FIELDAUTOUPDATESERIALIDOPTION_PROP = "AutoUpdateSerialIDOption";
        public const string FIELDAUTOCOUNTSERIALIDBINOPTION_PROP = "AutoCountSerialIDBinOption";
        public const string FIELDAUTOSCHEDULEOPTION_PROP = "AutoScheduleOption";

        public const string CycleCountSettingsNo = "CYCLECOUNTSETTINGSNO";
        public const string Crib = "CRIB";
        public const string CycleBeginDate = "CYCLEBEGINDATE";
        public const string AutoUpdateSerialIDOption = "AUTOUPDATESERIALIDOPTION";
        public const string AutoCountSerialIDBinOption = "AUTOCOUNTSERIALIDBINOPTION";
        public const string AutoScheduleOption = "AUTOSCHEDULEOPTION";
    }
}
