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
    /// A column description of the data dictionary: the table and column, its label and data type, the
    /// table and field its values come from, and whether field security applies.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class DataDictionary : PersistBase<DataDictionary>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// DATADICTIONARY.DATATYPE values of custom fields.
        /// </summary>
        public enum CustomFieldDataType : byte
        {
            String = 0,
            Integer = 1,
            Decimal = 2,
            CURRENCY_ST = 3,
            DateTime = 4,
            Boolean = 5
        }

        /// <summary>
        /// The data type of the column.
        /// </summary>
        [Browsable(false)]
        public CustomFieldDataType? DataType
        {
            get { return DataTypeCode.HasValue ? (CustomFieldDataType?)DataTypeCode.Value : null; }
        }

        #region DataDictionaryNo

        /// <summary>
        /// Gets or sets the value for <see cref="DataDictionaryNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.DataDictionaryNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 DataDictionaryNo
        {
            get { return _dataDictionaryNo; }
            set
            {
                if (_dataDictionaryNo != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDDATADICTIONARYNO_PROP, _dataDictionaryNo, "_dataDictionaryNo");
                    _dataDictionaryNo = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDDATADICTIONARYNO_PROP);
                }
            }
        }

        #endregion

        #region BaseTable

        /// <summary>
        /// Gets or sets the value for <see cref="BaseTable"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.BaseTable"/>.
        /// </summary>
        [DataMember]
        public String BaseTable
        {
            get { return _baseTable; }
            set
            {
                if (_baseTable != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDBASETABLE_PROP, _baseTable, "_baseTable");
                    _baseTable = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDBASETABLE_PROP);
                }
            }
        }

        #endregion

        #region ColumnName

        /// <summary>
        /// Gets or sets the value for <see cref="ColumnName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.ColumnName"/>.
        /// </summary>
        [DataMember]
        public String ColumnName
        {
            get { return _columnName; }
            set
            {
                if (_columnName != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDCOLUMNNAME_PROP, _columnName, "_columnName");
                    _columnName = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDCOLUMNNAME_PROP);
                }
            }
        }

        #endregion

        #region ColumnLabel

        /// <summary>
        /// Gets or sets the value for <see cref="ColumnLabel"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.ColumnLabel"/>.
        /// </summary>
        [DataMember]
        public String ColumnLabel
        {
            get { return _columnLabel; }
            set
            {
                if (_columnLabel != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDCOLUMNLABEL_PROP, _columnLabel, "_columnLabel");
                    _columnLabel = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDCOLUMNLABEL_PROP);
                }
            }
        }

        #endregion

        #region DataTypeCode

        /// <summary>
        /// Gets or sets the value for <see cref="DataTypeCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.DataTypeCode"/>.
        /// </summary>
        [DataMember]
        public Byte? DataTypeCode
        {
            get { return _dataTypeCode; }
            set
            {
                if (_dataTypeCode != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDDATATYPECODE_PROP, _dataTypeCode, "_dataTypeCode");
                    _dataTypeCode = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDDATATYPECODE_PROP);
                }
            }
        }

        #endregion

        #region DataSrcTable

        /// <summary>
        /// Gets or sets the value for <see cref="DataSrcTable"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.DataSrcTable"/>.
        /// </summary>
        [DataMember]
        public String DataSrcTable
        {
            get { return _dataSrcTable; }
            set
            {
                if (_dataSrcTable != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDDATASRCTABLE_PROP, _dataSrcTable, "_dataSrcTable");
                    _dataSrcTable = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDDATASRCTABLE_PROP);
                }
            }
        }

        #endregion

        #region DataSrcField

        /// <summary>
        /// Gets or sets the value for <see cref="DataSrcField"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.DataSrcField"/>.
        /// </summary>
        [DataMember]
        public String DataSrcField
        {
            get { return _dataSrcField; }
            set
            {
                if (_dataSrcField != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDDATASRCFIELD_PROP, _dataSrcField, "_dataSrcField");
                    _dataSrcField = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDDATASRCFIELD_PROP);
                }
            }
        }

        #endregion

        #region FieldSecEnforced

        /// <summary>
        /// Gets or sets the value for <see cref="FieldSecEnforced"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DataDictionarySchema.FieldSecEnforced"/>.
        /// </summary>
        [DataMember]
        public Boolean? FieldSecEnforced
        {
            get { return _fieldSecEnforced; }
            set
            {
                if (_fieldSecEnforced != value)
                {
                    OnPropertyChanging(DataDictionarySchema.FIELDFIELDSECENFORCED_PROP, _fieldSecEnforced, "_fieldSecEnforced");
                    _fieldSecEnforced = value;
                    PropertyHasChanged(DataDictionarySchema.FIELDFIELDSECENFORCED_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _dataDictionaryNo;//: IntegerField;
        private String _baseTable;//: StringField;
        private String _columnName;//: StringField;
        private String _columnLabel;//: StringField;
        private Byte? _dataTypeCode;//: ByteField;
        private String _dataSrcTable;//: StringField;
        private String _dataSrcField;//: StringField;
        private Boolean? _fieldSecEnforced;//: FlagField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _dataDictionaryNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_dataDictionaryNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_dataDictionaryNo":
                        return _dataDictionaryNo;
                    case "_baseTable":
                        return _baseTable;
                    case "_columnName":
                        return _columnName;
                    case "_columnLabel":
                        return _columnLabel;
                    case "_dataTypeCode":
                        return _dataTypeCode;
                    case "_dataSrcTable":
                        return _dataSrcTable;
                    case "_dataSrcField":
                        return _dataSrcField;
                    case "_fieldSecEnforced":
                        return _fieldSecEnforced;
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
                    case "_dataDictionaryNo":
                        _dataDictionaryNo = Convert.ToInt32(value);
                        break;
                    case "_baseTable":
                        _baseTable = (String)value;
                        break;
                    case "_columnName":
                        _columnName = (String)value;
                        break;
                    case "_columnLabel":
                        _columnLabel = (String)value;
                        break;
                    case "_dataTypeCode":
                        _dataTypeCode = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_dataSrcTable":
                        _dataSrcTable = (String)value;
                        break;
                    case "_dataSrcField":
                        _dataSrcField = (String)value;
                        break;
                    case "_fieldSecEnforced":
                        _fieldSecEnforced = (Boolean?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public DataDictionary()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="DataDictionary"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class DataDictionarySchema
    {
        public const string FIELDDATADICTIONARYNO_PROP = "DataDictionaryNo";
        public const string FIELDBASETABLE_PROP = "BaseTable";
        public const string FIELDCOLUMNNAME_PROP = "ColumnName";
        public const string FIELDCOLUMNLABEL_PROP = "ColumnLabel";
        public const string FIELDDATATYPECODE_PROP = "DataTypeCode";
        public const string FIELDDATASRCTABLE_PROP = "DataSrcTable";
        public const string FIELDDATASRCFIELD_PROP = "DataSrcField";
        public const string FIELDFIELDSECENFORCED_PROP = "FieldSecEnforced";
    }
}
