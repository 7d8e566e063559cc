/*
 * Holds one gauge certification row as a persistable object. Public properties expose the values
 * and private fields store them, and a string-keyed indexer lets the PersistBase mapping read and
 * write those fields by field name. Each property setter does nothing when the value is unchanged;
 * otherwise it reports the old value through OnPropertyChanging, writes the field, then calls
 * PropertyHasChanged with the name from GaugeCertifySchema. GaugeCertifyNo is the primary key,
 * given both as a value and as the field name "_gaugeCertifyNo" that the indexer accepts, so those
 * strings must stay in step.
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
    /// A certification of a gauge (serial ID) against a calibration reference: when, by which master gauge, and by whom.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class GaugeCertify : PersistBase<GaugeCertify>,
        WelsaZa.IObjectHelper
    {
        #region GaugeCertifyNo

        /// <summary>
        /// Gets or sets the value for <see cref="GaugeCertifyNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeCertifySchema.GaugeCertifyNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 GaugeCertifyNo
        {
            get { return _gaugeCertifyNo; }
            // DataObjectField(true, true) above marks this as the primary key and an identity
            // column for data-binding tools, and setting it changes what GetPrimaryKeyValue
            // returns.
            set
            {
                // Equal values skip the whole block, so assigning the same number twice raises no
                // change notification.
                if (_gaugeCertifyNo != value)
                {
                    // The old value and the field name go out before the field is written, so the
                    // callee still sees the value being replaced.
                    OnPropertyChanging(GaugeCertifySchema.FIELDGAUGECERTIFYNO_PROP, _gaugeCertifyNo, "_gaugeCertifyNo");
                    _gaugeCertifyNo = value;
                    PropertyHasChanged(GaugeCertifySchema.FIELDGAUGECERTIFYNO_PROP);
                }
            }
        }

        #endregion

        #region SerialId

        /// <summary>
        /// Gets or sets the value for <see cref="SerialId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeCertifySchema.SerialId"/>.
        /// </summary>
        [DataMember]
        public String SerialId
        {
            get { return _serialId; }
            set
            {
                if (_serialId != value)
                {
                    OnPropertyChanging(GaugeCertifySchema.FIELDSERIALID_PROP, _serialId, "_serialId");
                    _serialId = value;
                    PropertyHasChanged(GaugeCertifySchema.FIELDSERIALID_PROP);
                }
            }
        }

        #endregion

        #region CalibrationReferenceID

        /// <summary>
        /// Gets or sets the value for <see cref="CalibrationReferenceID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeCertifySchema.CalibrationReferenceID"/>.
        /// </summary>
        [DataMember]
        public Int32? CalibrationReferenceID
        {
            get { return _calibrationReferenceID; }
            set
            {
                // Lifted != on Int32?: null against null counts as equal and raises nothing, while
                // null to 5 or 5 to null counts as a change.
                if (_calibrationReferenceID != value)
                {
                    OnPropertyChanging(GaugeCertifySchema.FIELDCALIBRATIONREFERENCEID_PROP, _calibrationReferenceID, "_calibrationReferenceID");
                    _calibrationReferenceID = value;
                    PropertyHasChanged(GaugeCertifySchema.FIELDCALIBRATIONREFERENCEID_PROP);
                }
            }
        }

        #endregion

        #region CertifyDate

        /// <summary>
        /// Gets or sets the value for <see cref="CertifyDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeCertifySchema.CertifyDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? CertifyDate
        {
            get { return _certifyDate; }
            set
            {
                // Same lifted comparison; DateTime equality compares ticks only, so two dates that
                // differ only in Kind count as unchanged and raise no notification.
                if (_certifyDate != value)
                {
                    OnPropertyChanging(GaugeCertifySchema.FIELDCERTIFYDATE_PROP, _certifyDate, "_certifyDate");
                    _certifyDate = value;
                    PropertyHasChanged(GaugeCertifySchema.FIELDCERTIFYDATE_PROP);
                }
            }
        }

        #endregion

        #region MasterGaugeID

        /// <summary>
        /// Gets or sets the value for <see cref="MasterGaugeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeCertifySchema.MasterGaugeID"/>.
        /// </summary>
        [DataMember]
        public String MasterGaugeID
        {
            get { return _masterGaugeID; }
            set
            {
                // String != compares contents, so a new string with the same characters is no
                // change, but "" and null are different and do notify.
                if (_masterGaugeID != value)
                {
                    OnPropertyChanging(GaugeCertifySchema.FIELDMASTERGAUGEID_PROP, _masterGaugeID, "_masterGaugeID");
                    _masterGaugeID = value;
                    PropertyHasChanged(GaugeCertifySchema.FIELDMASTERGAUGEID_PROP);
                }
            }
        }

        #endregion

        #region CertifiedBy

        /// <summary>
        /// Gets or sets the value for <see cref="CertifiedBy"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GaugeCertifySchema.CertifiedBy"/>.
        /// </summary>
        [DataMember]
        public String CertifiedBy
        {
            get { return _certifiedBy; }
            set
            {
                if (_certifiedBy != value)
                {
                    OnPropertyChanging(GaugeCertifySchema.FIELDCERTIFIEDBY_PROP, _certifiedBy, "_certifiedBy");
                    _certifiedBy = value;
                    PropertyHasChanged(GaugeCertifySchema.FIELDCERTIFIEDBY_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// Backing fields; their names are the exact strings the indexer cases and
        /// GetPrimaryKeyMember use, so renaming one means changing those strings too.
        /// </summary>
        private Int32 _gaugeCertifyNo;
        private String _serialId;
        private Int32? _calibrationReferenceID;
        private DateTime? _certifyDate;
        private String _masterGaugeID;
        private String _certifiedBy;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the boxed number, which is 0 for a row whose key has never been set.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _gaugeCertifyNo;
        }

        /// <summary>
        /// Gives the field name, not the property name, spelled exactly as the indexer's case label
        /// for the key.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_gaugeCertifyNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Reads and writes the private fields by name without going through the property setters,
        /// so values put in here raise no OnPropertyChanging or PropertyHasChanged calls; names not
        /// listed go to the base class handlers.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_gaugeCertifyNo":
                        return _gaugeCertifyNo;
                    case "_serialId":
                        return _serialId;
                    case "_calibrationReferenceID":
                        return _calibrationReferenceID;
                    case "_certifyDate":
                        return _certifyDate;
                    case "_masterGaugeID":
                        return _masterGaugeID;
                    case "_certifiedBy":
                        return _certifiedBy;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While IsLoading, a null is dropped and the field keeps what it had: a null
                // CERTIFYDATE leaves _certifyDate null, and a null key leaves _gaugeCertifyNo at
                // 0. Outside loading, nulls reach the casts below.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_gaugeCertifyNo":
                        // Unboxing cast: the value must be a boxed Int32, and a boxed long or
                        // short here throws InvalidCastException.
                        _gaugeCertifyNo = (Int32)value;
                        break;
                    case "_serialId":
                        _serialId = (String)value;
                        break;
                    case "_calibrationReferenceID":
                        // A boxed int unboxes into Int32? directly; a null reaches this line only
                        // when the object is not loading, and then clears the field.
                        _calibrationReferenceID = (Int32?)value;
                        break;
                    case "_certifyDate":
                        _certifyDate = (DateTime?)value;
                        break;
                    case "_masterGaugeID":
                        _masterGaugeID = (String)value;
                        break;
                    case "_certifiedBy":
                        _certifiedBy = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public GaugeCertify()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="GaugeCertify"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class GaugeCertifySchema
    {
        /// <summary>
        /// Property names passed to OnPropertyChanging and PropertyHasChanged; each must match its
        /// property's name exactly.
        /// </summary>
        public const string FIELDGAUGECERTIFYNO_PROP = "GaugeCertifyNo";
        public const string FIELDSERIALID_PROP = "SerialId";
        public const string FIELDCALIBRATIONREFERENCEID_PROP = "CalibrationReferenceID";
        public const string FIELDCERTIFYDATE_PROP = "CertifyDate";
        public const string FIELDMASTERGAUGEID_PROP = "MasterGaugeID";
        public const string FIELDCERTIFIEDBY_PROP = "CertifiedBy";
        /// <summary>
        /// Upper-case column names, the ones the property summaries refer to for matching.
        /// </summary>
        public const string GaugeCertifyNo = "GAUGECERTIFYNO";
        public const string SerialId = "SERIALID";
        public const string CalibrationReferenceID = "CALIBRATIONREFERENCEID";
        public const string CertifyDate = "CERTIFYDATE";
        public const string MasterGaugeID = "MASTERGAUGEID";
        public const string CertifiedBy = "CERTIFIEDBY";
    }
}
