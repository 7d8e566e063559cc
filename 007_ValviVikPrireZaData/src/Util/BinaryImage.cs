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
    /// A stored binary block (photo, saved report selection, mobile session, ...); IMAGESOURCETYPE says which.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BinaryImage : PersistBase<BinaryImage>,
        WelsaZa.IObjectHelper
    {
        #region BinaryImageNo

        /// <summary>
        /// Gets or sets the value for <see cref="BinaryImageNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.BinaryImageNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 BinaryImageNo
        {
            get { return _binaryImageNo; }
            set
            {
                if (_binaryImageNo != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDBINARYIMAGENO_PROP, _binaryImageNo, "_binaryImageNo");
                    _binaryImageNo = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDBINARYIMAGENO_PROP);
                }
            }
        }

        #endregion

        #region ImageSourceType

        /// <summary>
        /// Gets or sets the value for <see cref="ImageSourceType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.ImageSourceType"/>.
        /// </summary>
        [DataMember]
        public Int32? ImageSourceType
        {
            get { return _imageSourceType; }
            set
            {
                if (_imageSourceType != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDIMAGESOURCETYPE_PROP, _imageSourceType, "_imageSourceType");
                    _imageSourceType = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDIMAGESOURCETYPE_PROP);
                }
            }
        }

        #endregion

        #region ImageData

        /// <summary>
        /// Gets or sets the value for <see cref="ImageData"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.ImageData"/>.
        /// </summary>
        [DataMember]
        public Byte[] ImageData
        {
            get { return _imageData; }
            set
            {
                if (_imageData != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDIMAGEDATA_PROP, _imageData, "_imageData");
                    _imageData = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDIMAGEDATA_PROP);
                }
            }
        }

        #endregion

        #region ImageDataCRC

        /// <summary>
        /// Gets or sets the value for <see cref="ImageDataCRC"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.ImageDataCRC"/>.
        /// </summary>
        [DataMember]
        public Int32? ImageDataCRC
        {
            get { return _imageDataCRC; }
            set
            {
                if (_imageDataCRC != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDIMAGEDATACRC_PROP, _imageDataCRC, "_imageDataCRC");
                    _imageDataCRC = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDIMAGEDATACRC_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region FileName

        /// <summary>
        /// Gets or sets the value for <see cref="FileName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.FileName"/>.
        /// </summary>
        [DataMember]
        public String FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDFILENAME_PROP, _fileName, "_fileName");
                    _fileName = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDFILENAME_PROP);
                }
            }
        }

        #endregion

        #region DateCreated

        /// <summary>
        /// Gets or sets the value for <see cref="DateCreated"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.DateCreated"/>.
        /// </summary>
        [DataMember]
        public DateTime? DateCreated
        {
            get { return _dateCreated; }
            set
            {
                if (_dateCreated != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDDATECREATED_PROP, _dateCreated, "_dateCreated");
                    _dateCreated = value;
                    Utilities.StripMilliseconds(ref _dateCreated);
                    PropertyHasChanged(BinaryImageSchema.FIELDDATECREATED_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _binaryImageNo;//: IntegerField;
        private Int32? _imageSourceType;//: IntegerField;
        private Byte[] _imageData;//: ImageField;
        private Int32? _imageDataCRC;//: IntegerField;
        private String _employeeID;//: StringField;
        private String _fileName;//: StringField;
        private DateTime? _dateCreated;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _binaryImageNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_binaryImageNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_binaryImageNo":
                        return _binaryImageNo;
                    case "_imageSourceType":
                        return _imageSourceType;
                    case "_imageData":
                        return _imageData;
                    case "_imageDataCRC":
                        return _imageDataCRC;
                    case "_employeeID":
                        return _employeeID;
                    case "_fileName":
                        return _fileName;
                    case "_dateCreated":
                        return _dateCreated;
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
                    case "_binaryImageNo":
                        _binaryImageNo = (Int32)value;
                        break;
                    case "_imageSourceType":
                        _imageSourceType = (Int32?)value;
                        break;
                    case "_imageData":
                        _imageData = (Byte[])value;
                        break;
                    case "_imageDataCRC":
                        _imageDataCRC = (Int32?)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_fileName":
                        _fileName = (String)value;
                        break;
                    case "_dateCreated":
                        _dateCreated = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public BinaryImage()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="BinaryImage"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class BinaryImageSchema
    {
        public const string FIELDBINARYIMAGENO_PROP = "BinaryImageNo";
        public const string FIELDIMAGESOURCETYPE_PROP = "ImageSourceType";
        public const string FIELDIMAGEDATA_PROP = "ImageData";
        public const string FIELDIMAGEDATACRC_PROP = "ImageDataCRC";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDFILENAME_PROP = "FileName";
        public const string FIELDDATECREATED_PROP = "DateCreated";
    }
}
