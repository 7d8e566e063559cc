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
    /// A measurement a gauge is checked against: standard value, tolerance and limits.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class GaugeMeasurement : PersistBase<GaugeMeasurement>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region SerialId

        /// <summary>
        /// Gets or sets the value for <see cref="SerialId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.SerialId"/>.
        /// </summary>
        [DataMember]
        public String SerialId
        {
            get { return _serialId; }
            set
            {
                if (_serialId != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDSERIALID_PROP, _serialId, "_serialId");
                    _serialId = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region Description

        /// <summary>
        /// Gets or sets the value for <see cref="Description"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.Description"/>.
        /// </summary>
        [DataMember]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDDESCRIPTION_PROP, _description, "_description");
                    _description = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region Standard

        /// <summary>
        /// Gets or sets the value for <see cref="Standard"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.Standard"/>.
        /// </summary>
        [DataMember]
        public Decimal? Standard
        {
            get { return _standard; }
            set
            {
                if (_standard != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDSTANDARD_PROP, _standard, "_standard");
                    _standard = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDSTANDARD_PROP);
                }
            }
        }

        #endregion

        #region Tolerance

        /// <summary>
        /// Gets or sets the value for <see cref="Tolerance"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.Tolerance"/>.
        /// </summary>
        [DataMember]
        public Decimal? Tolerance
        {
            get { return _tolerance; }
            set
            {
                if (_tolerance != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDTOLERANCE_PROP, _tolerance, "_tolerance");
                    _tolerance = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDTOLERANCE_PROP);
                }
            }
        }

        #endregion

        #region MinValue

        /// <summary>
        /// Gets or sets the value for <see cref="MinValue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.MinValue"/>.
        /// </summary>
        [DataMember]
        public Decimal? MinValue
        {
            get { return _minValue; }
            set
            {
                if (_minValue != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDMINVALUE_PROP, _minValue, "_minValue");
                    _minValue = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDMINVALUE_PROP);
                }
            }
        }

        #endregion

        #region MaxValue

        /// <summary>
        /// Gets or sets the value for <see cref="MaxValue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.MaxValue"/>.
        /// </summary>
        [DataMember]
        public Decimal? MaxValue
        {
            get { return _maxValue; }
            set
            {
                if (_maxValue != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDMAXVALUE_PROP, _maxValue, "_maxValue");
                    _maxValue = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDMAXVALUE_PROP);
                }
            }
        }

        #endregion

        #region Units

        /// <summary>
        /// Gets or sets the value for <see cref="Units"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeMeasurementSchema.Units"/>.
        /// </summary>
        [DataMember]
        public String Units
        {
            get { return _units; }
            set
            {
                if (_units != value)
                {
                    OnPropertyChanging(GaugeMeasurementSchema.FIELDUNITS_PROP, _units, "_units");
                    _units = value;
                    PropertyHasChanged(GaugeMeasurementSchema.FIELDUNITS_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _serialId;//: StringField;
        private String _description;//: StringField;
        private Decimal? _standard;//: DecimalField;
        private Decimal? _tolerance;//: DecimalField;
        private Decimal? _minValue;//: DecimalField;
        private Decimal? _maxValue;//: DecimalField;
        private String _units;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_id";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
                    case "_serialId":
                        return _serialId;
                    case "_description":
                        return _description;
                    case "_standard":
                        return _standard;
                    case "_tolerance":
                        return _tolerance;
                    case "_minValue":
                        return _minValue;
                    case "_maxValue":
                        return _maxValue;
                    case "_units":
                        return _units;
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
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_serialId":
                        _serialId = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    case "_standard":
                        _standard = (Decimal?)value;
                        break;
                    case "_tolerance":
                        _tolerance = (Decimal?)value;
                        break;
                    case "_minValue":
                        _minValue = (Decimal?)value;
                        break;
                    case "_maxValue":
                        _maxValue = (Decimal?)value;
                        break;
                    case "_units":
                        _units = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public GaugeMeasurement()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="GaugeMeasurement"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table GAUGEMEASUREMENT.
    /// </summary>
    public static class GaugeMeasurementSchema
    {
        public const string TableName = "GAUGEMEASUREMENT";

        public const string FIELDID_PROP = "Id";
        public const string FIELDSERIALID_PROP = "SerialId";
        public const string FIELDDESCRIPTION_PROP = "Description";
        public const string FIELDSTANDARD_PROP = "Standard";
        public const string FIELDTOLERANCE_PROP = "Tolerance";
        public const string FIELDMINVALUE_PROP = "MinValue";
        public const string FIELDMAXVALUE_PROP = "MaxValue";
        public const string FIELDUNITS_PROP = "Units";

        public const string Id = "ID";
        public const string SerialId = "SERIALID";
        public const string Description = "DESCRIPTION";
        public const string Standard = "STANDARD";
        public const string Tolerance = "TOLERANCE";
        public const string MinValue = "MINVALUE";
        public const string MaxValue = "MAXVALUE";
        public const string Units = "UNITS";
    }
}
