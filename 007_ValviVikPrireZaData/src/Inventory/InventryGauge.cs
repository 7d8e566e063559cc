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
    /// Gauge settings of a gauge item.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class InventryGauge : PersistBase<InventryGauge>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventryGaugeSchema.ItemNumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(InventryGaugeSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(InventryGaugeSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region MaxInactiveDays

        /// <summary>
        /// Gets or sets the value for <see cref="MaxInactiveDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventryGaugeSchema.MaxInactiveDays"/>.
        /// </summary>
        [DataMember]
        public Int32? MaxInactiveDays
        {
            get { return _maxInactiveDays; }
            set
            {
                if (_maxInactiveDays != value)
                {
                    OnPropertyChanging(InventryGaugeSchema.FIELDMAXINACTIVEDAYS_PROP, _maxInactiveDays, "_maxInactiveDays");
                    _maxInactiveDays = value;
                    PropertyHasChanged(InventryGaugeSchema.FIELDMAXINACTIVEDAYS_PROP);
                }
            }
        }

        #endregion

        #region ReminderDays

        /// <summary>
        /// Gets or sets the value for <see cref="ReminderDays"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.InventryGaugeSchema.ReminderDays"/>.
        /// </summary>
        [DataMember]
        public Int32? ReminderDays
        {
            get { return _reminderDays; }
            set
            {
                if (_reminderDays != value)
                {
                    OnPropertyChanging(InventryGaugeSchema.FIELDREMINDERDAYS_PROP, _reminderDays, "_reminderDays");
                    _reminderDays = value;
                    PropertyHasChanged(InventryGaugeSchema.FIELDREMINDERDAYS_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _itemNumber;//: StringField;
        private Int32? _maxInactiveDays;//: IntegerField;
        private Int32? _reminderDays;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _itemNumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_itemNumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_itemNumber":
                        return _itemNumber;
                    case "_maxInactiveDays":
                        return _maxInactiveDays;
                    case "_reminderDays":
                        return _reminderDays;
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
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_maxInactiveDays":
                        _maxInactiveDays = (Int32?)value;
                        break;
                    case "_reminderDays":
                        _reminderDays = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public InventryGauge()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="InventryGauge"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table INVENTRYGAUGE.
    /// </summary>
    public static class InventryGaugeSchema
    {
        public const string TableName = "INVENTRYGAUGE";

        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDMAXINACTIVEDAYS_PROP = "MaxInactiveDays";
        public const string FIELDREMINDERDAYS_PROP = "ReminderDays";

        public const string ItemNumber = "ITEMNUMBER";
        public const string MaxInactiveDays = "MAXINACTIVEDAYS";
        public const string ReminderDays = "REMINDERDAYS";
    }
}
