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
    /// A stored file or image: its bytes, name and where it came from.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BinaryImage : PersistBase<BinaryImage>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region BinaryImageNo

        /// <summary>
        /// Gets or sets the value for <see cref="BinaryImageNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.BinaryImageNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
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

        #region ImageDescription

        /// <summary>
        /// Gets or sets the value for <see cref="ImageDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.ImageDescription"/>.
        /// </summary>
        [DataMember]
        public String ImageDescription
        {
            get { return _imageDescription; }
            set
            {
                if (_imageDescription != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDIMAGEDESCRIPTION_PROP, _imageDescription, "_imageDescription");
                    _imageDescription = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDIMAGEDESCRIPTION_PROP);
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

        #region FileExt

        /// <summary>
        /// Gets or sets the value for <see cref="FileExt"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BinaryImageSchema.FileExt"/>.
        /// </summary>
        [DataMember]
        public String FileExt
        {
            get { return _fileExt; }
            set
            {
                if (_fileExt != value)
                {
                    OnPropertyChanging(BinaryImageSchema.FIELDFILEEXT_PROP, _fileExt, "_fileExt");
                    _fileExt = value;
                    PropertyHasChanged(BinaryImageSchema.FIELDFILEEXT_PROP);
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
                    PropertyHasChanged(BinaryImageSchema.FIELDDATECREATED_PROP);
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

        #region Fields

        #region PersistentFields

        private Int32 _binaryImageNo;//: IntegerField;
        private Int32? _imageSourceType;//: IntegerField;
        private String _imageDescription;//: StringField;
        private String _fileName;//: StringField;
        private String _fileExt;//: StringField;
        private Byte[] _imageData;//: ImageField;
        private Int32? _imageDataCRC;//: IntegerField;
        private DateTime? _dateCreated;//: AnsiDateTimeField;
        private String _employeeID;//: StringField;

        #endregion PersistentFields

        #endregion Fields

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
                    case "_imageDescription":
                        return _imageDescription;
                    case "_fileName":
                        return _fileName;
                    case "_fileExt":
                        return _fileExt;
                    case "_imageData":
                        return _imageData;
                    case "_imageDataCRC":
                        return _imageDataCRC;
                    case "_dateCreated":
                        return _dateCreated;
                    case "_employeeID":
                        return _employeeID;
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
                    case "_binaryImageNo":
                        _binaryImageNo = (Int32)value;
                        break;
                    case "_imageSourceType":
                        _imageSourceType = (Int32?)value;
                        break;
                    case "_imageDescription":
                        _imageDescription = (String)value;
                        break;
                    case "_fileName":
                        _fileName = (String)value;
                        break;
                    case "_fileExt":
                        _fileExt = (String)value;
                        break;
                    case "_imageData":
                        _imageData = (Byte[])value;
                        break;
                    case "_imageDataCRC":
                        _imageDataCRC = (Int32?)value;
                        break;
                    case "_dateCreated":
                        _dateCreated = (DateTime?)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public BinaryImage()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="BinaryImage"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table BINARYIMAGE.
    /// </summary>
    public static class BinaryImageSchema
    {
        public const string TableName = "BINARYIMAGE";

        public const string FIELDBINARYIMAGENO_PROP = "BinaryImageNo";
        public const string FIELDIMAGESOURCETYPE_PROP = "ImageSourceType";
        public const string FIELDIMAGEDESCRIPTION_PROP = "ImageDescription";
        public const string FIELDFILENAME_PROP = "FileName";
        public const string FIELDFILEEXT_PROP = "FileExt";
        public const string FIELDIMAGEDATA_PROP = "ImageData";
        public const string FIELDIMAGEDATACRC_PROP = "ImageDataCRC";
        public const string FIELDDATECREATED_PROP = "DateCreated";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";

        public const string BinaryImageNo = "BINARYIMAGENO";
        public const string ImageSourceType = "IMAGESOURCETYPE";
        public const string ImageDescription = "IMAGEDESCRIPTION";
        public const string FileName = "FILENAME";
        public const string FileExt = "FILEEXT";
        public const string ImageData = "IMAGEDATA";
        public const string ImageDataCRC = "IMAGEDATACRC";
        public const string DateCreated = "DATECREATED";
        public const string EmployeeID = "EMPLOYEEID";
    }
}
