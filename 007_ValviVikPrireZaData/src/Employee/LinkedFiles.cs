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
    /// A file linked to a record: KEYNAME is the record's key, TABLETYPE its kind (1 employee, ...).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class LinkedFiles : PersistBase<LinkedFiles>,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LinkedFilesSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(LinkedFilesSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(LinkedFilesSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region KeyName

        /// <summary>
        /// Gets or sets the value for <see cref="KeyName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LinkedFilesSchema.KeyName"/>.
        /// </summary>
        [DataMember]
        public String KeyName
        {
            get { return _keyName; }
            set
            {
                if (_keyName != value)
                {
                    OnPropertyChanging(LinkedFilesSchema.FIELDKEYNAME_PROP, _keyName, "_keyName");
                    _keyName = value;
                    PropertyHasChanged(LinkedFilesSchema.FIELDKEYNAME_PROP);
                }
            }
        }

        #endregion

        #region TableType

        /// <summary>
        /// Gets or sets the value for <see cref="TableType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LinkedFilesSchema.TableType"/>.
        /// </summary>
        [DataMember]
        public Int32? TableType
        {
            get { return _tableType; }
            set
            {
                if (_tableType != value)
                {
                    OnPropertyChanging(LinkedFilesSchema.FIELDTABLETYPE_PROP, _tableType, "_tableType");
                    _tableType = value;
                    PropertyHasChanged(LinkedFilesSchema.FIELDTABLETYPE_PROP);
                }
            }
        }

        #endregion

        #region FileName

        /// <summary>
        /// Gets or sets the value for <see cref="FileName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LinkedFilesSchema.FileName"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("File", 0)]
        public String FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    OnPropertyChanging(LinkedFilesSchema.FIELDFILENAME_PROP, _fileName, "_fileName");
                    _fileName = value;
                    PropertyHasChanged(LinkedFilesSchema.FIELDFILENAME_PROP);
                }
            }
        }

        #endregion

        #region Description

        /// <summary>
        /// Gets or sets the value for <see cref="Description"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LinkedFilesSchema.Description"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging(LinkedFilesSchema.FIELDDESCRIPTION_PROP, _description, "_description");
                    _description = value;
                    PropertyHasChanged(LinkedFilesSchema.FIELDDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PrintCodes

        /// <summary>
        /// Gets or sets the value for <see cref="PrintCodes"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LinkedFilesSchema.PrintCodes"/>.
        /// </summary>
        [DataMember]
        public Int32? PrintCodes
        {
            get { return _printCodes; }
            set
            {
                if (_printCodes != value)
                {
                    OnPropertyChanging(LinkedFilesSchema.FIELDPRINTCODES_PROP, _printCodes, "_printCodes");
                    _printCodes = value;
                    PropertyHasChanged(LinkedFilesSchema.FIELDPRINTCODES_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _keyName;//: StringField;
        private Int32? _tableType;//: IntegerField;
        private String _fileName;//: StringField;
        private String _description;//: StringField;
        private Int32? _printCodes;//: IntegerField;

        #endregion PersistentFields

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
                    case "_keyName":
                        return _keyName;
                    case "_tableType":
                        return _tableType;
                    case "_fileName":
                        return _fileName;
                    case "_description":
                        return _description;
                    case "_printCodes":
                        return _printCodes;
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
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_keyName":
                        _keyName = (String)value;
                        break;
                    case "_tableType":
                        _tableType = (Int32?)value;
                        break;
                    case "_fileName":
                        _fileName = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    case "_printCodes":
                        _printCodes = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public LinkedFiles()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="LinkedFiles"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class LinkedFilesSchema
    {
        public const string FIELDID_PROP = "Id";
        public const string FIELDKEYNAME_PROP = "KeyName";
        public const string FIELDTABLETYPE_PROP = "TableType";
        public const string FIELDFILENAME_PROP = "FileName";
        public const string FIELDDESCRIPTION_PROP = "Description";
        public const string FIELDPRINTCODES_PROP = "PrintCodes";
    }
}
