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
    /// One audited change of a record: table, key value, column, old and new value, who and when.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TableAuditHistory : PersistBase<TableAuditHistory>,
        WelsaZa.IObjectHelper
    {
        #region AuditNo

        /// <summary>
        /// Gets or sets the value for <see cref="AuditNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.AuditNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 AuditNo
        {
            get { return _auditNo; }
            set
            {
                if (_auditNo != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDAUDITNO_PROP, _auditNo, "_auditNo");
                    _auditNo = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDAUDITNO_PROP);
                }
            }
        }

        #endregion

        #region TableName

        /// <summary>
        /// Gets or sets the value for <see cref="TableName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.TableName"/>.
        /// </summary>
        [DataMember]
        public String TableName
        {
            get { return _tableName; }
            set
            {
                if (_tableName != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDTABLENAME_PROP, _tableName, "_tableName");
                    _tableName = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDTABLENAME_PROP);
                }
            }
        }

        #endregion

        #region KeyValue

        /// <summary>
        /// Gets or sets the value for <see cref="KeyValue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.KeyValue"/>.
        /// </summary>
        [DataMember]
        public String KeyValue
        {
            get { return _keyValue; }
            set
            {
                if (_keyValue != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDKEYVALUE_PROP, _keyValue, "_keyValue");
                    _keyValue = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDKEYVALUE_PROP);
                }
            }
        }

        #endregion

        #region ColumnName

        /// <summary>
        /// Gets or sets the value for <see cref="ColumnName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.ColumnName"/>.
        /// </summary>
        [DataMember]
        public String ColumnName
        {
            get { return _columnName; }
            set
            {
                if (_columnName != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDCOLUMNNAME_PROP, _columnName, "_columnName");
                    _columnName = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDCOLUMNNAME_PROP);
                }
            }
        }

        #endregion

        #region OldValue

        /// <summary>
        /// Gets or sets the value for <see cref="OldValue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.OldValue"/>.
        /// </summary>
        [DataMember]
        public String OldValue
        {
            get { return _oldValue; }
            set
            {
                if (_oldValue != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDOLDVALUE_PROP, _oldValue, "_oldValue");
                    _oldValue = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDOLDVALUE_PROP);
                }
            }
        }

        #endregion

        #region NewValue

        /// <summary>
        /// Gets or sets the value for <see cref="NewValue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.NewValue"/>.
        /// </summary>
        [DataMember]
        public String NewValue
        {
            get { return _newValue; }
            set
            {
                if (_newValue != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDNEWVALUE_PROP, _newValue, "_newValue");
                    _newValue = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDNEWVALUE_PROP);
                }
            }
        }

        #endregion

        #region AuditUID

        /// <summary>
        /// Gets or sets the value for <see cref="AuditUID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.AuditUID"/>.
        /// </summary>
        [DataMember]
        public String AuditUID
        {
            get { return _auditUID; }
            set
            {
                if (_auditUID != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDAUDITUID_PROP, _auditUID, "_auditUID");
                    _auditUID = value;
                    PropertyHasChanged(TableAuditHistorySchema.FIELDAUDITUID_PROP);
                }
            }
        }

        #endregion

        #region AuditDate

        /// <summary>
        /// Gets or sets the value for <see cref="AuditDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditHistorySchema.AuditDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? AuditDate
        {
            get { return _auditDate; }
            set
            {
                if (_auditDate != value)
                {
                    OnPropertyChanging(TableAuditHistorySchema.FIELDAUDITDATE_PROP, _auditDate, "_auditDate");
                    _auditDate = value;
                    Utilities.StripMilliseconds(ref _auditDate);
                    PropertyHasChanged(TableAuditHistorySchema.FIELDAUDITDATE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _auditNo;//: IntegerField;
        private String _tableName;//: StringField;
        private String _keyValue;//: StringField;
        private String _columnName;//: StringField;
        private String _oldValue;//: StringField;
        private String _newValue;//: StringField;
        private String _auditUID;//: StringField;
        private DateTime? _auditDate;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _auditNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_auditNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_auditNo":
                        return _auditNo;
                    case "_tableName":
                        return _tableName;
                    case "_keyValue":
                        return _keyValue;
                    case "_columnName":
                        return _columnName;
                    case "_oldValue":
                        return _oldValue;
                    case "_newValue":
                        return _newValue;
                    case "_auditUID":
                        return _auditUID;
                    case "_auditDate":
                        return _auditDate;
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
                    case "_auditNo":
                        _auditNo = (Int32)value;
                        break;
                    case "_tableName":
                        _tableName = (String)value;
                        break;
                    case "_keyValue":
                        _keyValue = (String)value;
                        break;
                    case "_columnName":
                        _columnName = (String)value;
                        break;
                    case "_oldValue":
                        _oldValue = (String)value;
                        break;
                    case "_newValue":
                        _newValue = (String)value;
                        break;
                    case "_auditUID":
                        _auditUID = (String)value;
                        break;
                    case "_auditDate":
                        _auditDate = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public TableAuditHistory()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="TableAuditHistory"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class TableAuditHistorySchema
    {
        public const string FIELDAUDITNO_PROP = "AuditNo";
        public const string FIELDTABLENAME_PROP = "TableName";
        public const string FIELDKEYVALUE_PROP = "KeyValue";
        public const string FIELDCOLUMNNAME_PROP = "ColumnName";
        public const string FIELDOLDVALUE_PROP = "OldValue";
        public const string FIELDNEWVALUE_PROP = "NewValue";
        public const string FIELDAUDITUID_PROP = "AuditUID";
        public const string FIELDAUDITDATE_PROP = "AuditDate";
    }
}
