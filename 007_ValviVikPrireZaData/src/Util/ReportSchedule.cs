/*
 * Holds one scheduled report's three stored values: its number, its name, and the number of the
 * binary image that keeps its report selection. Each public property does nothing when given its
 * current value. On a real change it calls OnPropertyChanging with the ReportScheduleSchema
 * property name, the old value and the backing field's name, then writes the field, then calls
 * PropertyHasChanged. The IObjectHelper indexer reads and writes the same fields by their field
 * names, with the leading underscore, as GetPrimaryKeyMember also spells them. The schema
 * constants carry the property names without the underscore.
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
    /// A scheduled report; its report selection (RangerDO) is kept in BINARYIMAGE row BinaryImageNo.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ReportSchedule : PersistBase<ReportSchedule>,
        WelsaZa.IObjectHelper
    {
        #region ReportScheduleNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReportScheduleNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportScheduleSchema.ReportScheduleNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ReportScheduleNo
        {
            get { return _reportScheduleNo; }
            set
            {
                // Only a different number counts as a change. The old value and field name go out
                // before the field is written, and PropertyHasChanged is called only after it.
                if (_reportScheduleNo != value)
                {
                    OnPropertyChanging(ReportScheduleSchema.FIELDREPORTSCHEDULENO_PROP, _reportScheduleNo, "_reportScheduleNo");
                    _reportScheduleNo = value;
                    PropertyHasChanged(ReportScheduleSchema.FIELDREPORTSCHEDULENO_PROP);
                }
            }
        }

        #endregion

        #region ScheduleName

        /// <summary>
        /// Gets or sets the value for <see cref="ScheduleName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportScheduleSchema.ScheduleName"/>.
        /// </summary>
        [DataMember]
        public String ScheduleName
        {
            get { return _scheduleName; }
            set
            {
                // String != compares text, not references, so an equal string built elsewhere
                // raises no notices. Null and empty count as different values.
                if (_scheduleName != value)
                {
                    OnPropertyChanging(ReportScheduleSchema.FIELDSCHEDULENAME_PROP, _scheduleName, "_scheduleName");
                    _scheduleName = value;
                    PropertyHasChanged(ReportScheduleSchema.FIELDSCHEDULENAME_PROP);
                }
            }
        }

        #endregion

        #region BinaryImageNo

        /// <summary>
        /// Gets or sets the value for <see cref="BinaryImageNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportScheduleSchema.BinaryImageNo"/>.
        /// </summary>
        [DataMember]
        public Int32? BinaryImageNo
        {
            get { return _binaryImageNo; }
            set
            {
                // This is a lifted comparison on Int32?: null to null is no change, while null to
                // 5 or 5 to null is one.
                if (_binaryImageNo != value)
                {
                    OnPropertyChanging(ReportScheduleSchema.FIELDBINARYIMAGENO_PROP, _binaryImageNo, "_binaryImageNo");
                    _binaryImageNo = value;
                    PropertyHasChanged(ReportScheduleSchema.FIELDBINARYIMAGENO_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// These names must match the strings in the IObjectHelper indexer and GetPrimaryKeyMember,
        /// so renaming a field means changing those strings as well.
        /// </summary>
        private Int32 _reportScheduleNo;//: IntegerField;
        private String _scheduleName;//: StringField;
        private Int32? _binaryImageNo;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // Returns a boxed Int32, which stays 0 until a number is set or loaded.
            return _reportScheduleNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_reportScheduleNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Reaches the fields by their names without reflection. A name not listed here goes to
        /// IObjectHelperUnknownGet or IObjectHelperUnknownSet.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reportScheduleNo":
                        return _reportScheduleNo;
                    case "_scheduleName":
                        return _scheduleName;
                    case "_binaryImageNo":
                        return _binaryImageNo;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null is skipped and the field keeps its default (0 or null), so
                // no null reaches the Int32 unboxing below. Outside loading, a null for
                // _reportScheduleNo throws at that cast.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_reportScheduleNo":
                        _reportScheduleNo = (Int32)value;
                        break;
                    case "_scheduleName":
                        _scheduleName = (String)value;
                        break;
                    case "_binaryImageNo":
                        // Takes a boxed int or null; null clears the image number.
                        _binaryImageNo = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public ReportSchedule()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="ReportSchedule"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ReportScheduleSchema
    {
        /// <summary>
        /// Each string must equal its property's name exactly, because PropertyHasChanged is given
        /// these strings to name the changed property.
        /// </summary>
        public const string FIELDREPORTSCHEDULENO_PROP = "ReportScheduleNo";
        public const string FIELDSCHEDULENAME_PROP = "ScheduleName";
        public const string FIELDBINARYIMAGENO_PROP = "BinaryImageNo";
    }
}
