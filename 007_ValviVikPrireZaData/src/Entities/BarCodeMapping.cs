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
    /// A bar code mapping: a .NET regular expression matched against the whole scanned code and the replacement that turns a match into the code the program reads, for one site (or every site when SITEID is null), applied in SEQUENCENO order.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BarCodeMapping : PersistBase<BarCodeMapping>,
        WelsaZa.IObjectHelper
    {
        #region BarCodeMappingNo

        /// <summary>
        /// Gets or sets the value for <see cref="BarCodeMappingNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BarCodeMappingSchema.BarCodeMappingNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 BarCodeMappingNo
        {
            get { return _barCodeMappingNo; }
            set
            {
                if (_barCodeMappingNo != value)
                {
                    OnPropertyChanging(BarCodeMappingSchema.FIELDBARCODEMAPPINGNO_PROP, _barCodeMappingNo, "_barCodeMappingNo");
                    _barCodeMappingNo = value;
                    PropertyHasChanged(BarCodeMappingSchema.FIELDBARCODEMAPPINGNO_PROP);
                }
            }
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BarCodeMappingSchema.SiteID"/>.
        /// </summary>
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    OnPropertyChanging(BarCodeMappingSchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(BarCodeMappingSchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region SequenceNo

        /// <summary>
        /// Gets or sets the value for <see cref="SequenceNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BarCodeMappingSchema.SequenceNo"/>.
        /// </summary>
        [DataMember]
        public Int32? SequenceNo
        {
            get { return _sequenceNo; }
            set
            {
                if (_sequenceNo != value)
                {
                    OnPropertyChanging(BarCodeMappingSchema.FIELDSEQUENCENO_PROP, _sequenceNo, "_sequenceNo");
                    _sequenceNo = value;
                    PropertyHasChanged(BarCodeMappingSchema.FIELDSEQUENCENO_PROP);
                }
            }
        }

        #endregion

        #region BarCodePattern

        /// <summary>
        /// Gets or sets the value for <see cref="BarCodePattern"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BarCodeMappingSchema.BarCodePattern"/>.
        /// </summary>
        [DataMember]
        public String BarCodePattern
        {
            get { return _barCodePattern; }
            set
            {
                if (_barCodePattern != value)
                {
                    OnPropertyChanging(BarCodeMappingSchema.FIELDBARCODEPATTERN_PROP, _barCodePattern, "_barCodePattern");
                    _barCodePattern = value;
                    PropertyHasChanged(BarCodeMappingSchema.FIELDBARCODEPATTERN_PROP);
                }
            }
        }

        #endregion

        #region Replacement

        /// <summary>
        /// Gets or sets the value for <see cref="Replacement"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BarCodeMappingSchema.Replacement"/>.
        /// </summary>
        [DataMember]
        public String Replacement
        {
            get { return _replacement; }
            set
            {
                if (_replacement != value)
                {
                    OnPropertyChanging(BarCodeMappingSchema.FIELDREPLACEMENT_PROP, _replacement, "_replacement");
                    _replacement = value;
                    PropertyHasChanged(BarCodeMappingSchema.FIELDREPLACEMENT_PROP);
                }
            }
        }

        #endregion

        #region Description

        /// <summary>
        /// Gets or sets the value for <see cref="Description"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BarCodeMappingSchema.Description"/>.
        /// </summary>
        [DataMember]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging(BarCodeMappingSchema.FIELDDESCRIPTION_PROP, _description, "_description");
                    _description = value;
                    PropertyHasChanged(BarCodeMappingSchema.FIELDDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _barCodeMappingNo;
        private String _siteID;
        private Int32? _sequenceNo;
        private String _barCodePattern;
        private String _replacement;
        private String _description;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _barCodeMappingNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_barCodeMappingNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_barCodeMappingNo":
                        return _barCodeMappingNo;
                    case "_siteID":
                        return _siteID;
                    case "_sequenceNo":
                        return _sequenceNo;
                    case "_barCodePattern":
                        return _barCodePattern;
                    case "_replacement":
                        return _replacement;
                    case "_description":
                        return _description;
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
                    case "_barCodeMappingNo":
                        _barCodeMappingNo = (Int32)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_sequenceNo":
                        _sequenceNo = (Int32?)value;
                        break;
                    case "_barCodePattern":
                        _barCodePattern = (String)value;
                        break;
                    case "_replacement":
                        _replacement = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public BarCodeMapping()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="BarCodeMapping"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class BarCodeMappingSchema
    {
        public const string FIELDBARCODEMAPPINGNO_PROP = "BarCodeMappingNo";
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSEQUENCENO_PROP = "SequenceNo";
        public const string FIELDBARCODEPATTERN_PROP = "BarCodePattern";
        public const string FIELDREPLACEMENT_PROP = "Replacement";
        public const string FIELDDESCRIPTION_PROP = "Description";
        public const string BarCodeMappingNo = "BARCODEMAPPINGNO";
        public const string SiteID = "SITEID";
        public const string SequenceNo = "SEQUENCENO";
        public const string BarCodePattern = "BARCODEPATTERN";
        public const string Replacement = "REPLACEMENT";
        public const string Description = "DESCRIPTION";
    }
}
