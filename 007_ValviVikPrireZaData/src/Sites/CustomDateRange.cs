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
    /// A named reporting period (for example a fiscal month) of a custom date type: its first and last day.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CustomDateRange : PersistBase<CustomDateRange>,
        WelsaZa.IObjectHelper
    {
        #region CustomDateRangeNo

        /// <summary>
        /// Gets or sets the value for <see cref="CustomDateRangeNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CustomDateRangeSchema.CustomDateRangeNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 CustomDateRangeNo
        {
            get { return _customDateRangeNo; }
            set
            {
                if (_customDateRangeNo != value)
                {
                    OnPropertyChanging(CustomDateRangeSchema.FIELDCUSTOMDATERANGENO_PROP, _customDateRangeNo, "_customDateRangeNo");
                    _customDateRangeNo = value;
                    PropertyHasChanged(CustomDateRangeSchema.FIELDCUSTOMDATERANGENO_PROP);
                }
            }
        }

        #endregion

        #region RangeType

        /// <summary>
        /// Gets or sets the value for <see cref="RangeType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CustomDateRangeSchema.RangeType"/>.
        /// </summary>
        [DataMember]
        public Int32? RangeType
        {
            get { return _rangeType; }
            set
            {
                if (_rangeType != value)
                {
                    OnPropertyChanging(CustomDateRangeSchema.FIELDRANGETYPE_PROP, _rangeType, "_rangeType");
                    _rangeType = value;
                    PropertyHasChanged(CustomDateRangeSchema.FIELDRANGETYPE_PROP);
                }
            }
        }

        #endregion

        #region BeginDate

        /// <summary>
        /// Gets or sets the value for <see cref="BeginDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CustomDateRangeSchema.BeginDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? BeginDate
        {
            get { return _beginDate; }
            set
            {
                if (_beginDate != value)
                {
                    OnPropertyChanging(CustomDateRangeSchema.FIELDBEGINDATE_PROP, _beginDate, "_beginDate");
                    _beginDate = value;
                    PropertyHasChanged(CustomDateRangeSchema.FIELDBEGINDATE_PROP);
                }
            }
        }

        #endregion

        #region EndDate

        /// <summary>
        /// Gets or sets the value for <see cref="EndDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CustomDateRangeSchema.EndDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate != value)
                {
                    OnPropertyChanging(CustomDateRangeSchema.FIELDENDDATE_PROP, _endDate, "_endDate");
                    _endDate = value;
                    PropertyHasChanged(CustomDateRangeSchema.FIELDENDDATE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _customDateRangeNo;//: IntegerField;
        private Int32? _rangeType;//: IntegerField;
        private DateTime? _beginDate;//: AnsiDateTimeField;
        private DateTime? _endDate;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _customDateRangeNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_customDateRangeNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_customDateRangeNo":
                        return _customDateRangeNo;
                    case "_rangeType":
                        return _rangeType;
                    case "_beginDate":
                        return _beginDate;
                    case "_endDate":
                        return _endDate;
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
                    case "_customDateRangeNo":
                        _customDateRangeNo = Convert.ToInt32(value);
                        break;
                    case "_rangeType":
                        _rangeType = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_beginDate":
                        _beginDate = (DateTime?)value;
                        break;
                    case "_endDate":
                        _endDate = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public CustomDateRange()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="CustomDateRange"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class CustomDateRangeSchema
    {
        public const string FIELDCUSTOMDATERANGENO_PROP = "CustomDateRangeNo";
        public const string FIELDRANGETYPE_PROP = "RangeType";
        public const string FIELDBEGINDATE_PROP = "BeginDate";
        public const string FIELDENDDATE_PROP = "EndDate";
    }
}
