/*
 * Maps one audited column to a persisted object with four fields, exposed as properties that raise
 * change notifications only when the value actually differs. The IObjectHelper indexer reads and
 * writes the same fields by their field names, so those names, the primary key member and the
 * indexer cases must stay in step. GetAll hands its sort straight to the base list loader.
 * TableAuditFieldSchema supplies the property names used in the change notifications.
 */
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
    /// A column whose changes are audited, and how (FieldAuditType).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TableAuditField : PersistBase<TableAuditField>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// Every audited column, in the given order.
        /// </summary>
        public static WORMapperBusinessListBase<TableAuditField> GetAll(string sort)
        {
            // The sort string goes to GetList unchanged. Passing an empty first argument is the
            // only thing this method adds.
            return GetList(string.Empty, sort);
        }

        #region TableAuditFieldNo

        /// <summary>
        /// Gets or sets the value for <see cref="TableAuditFieldNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditFieldSchema.TableAuditFieldNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 TableAuditFieldNo
        {
            get { return _tableAuditFieldNo; }
            set
            {
                // The equality guard means setting the same number again fires neither hook, so
                // the object is left untouched.
                if (_tableAuditFieldNo != value)
                {
                    // This runs before the assignment so the hook still sees the old value in the
                    // field. The third argument is the field name the indexer uses, not the
                    // property name.
                    OnPropertyChanging(TableAuditFieldSchema.FIELDTABLEAUDITFIELDNO_PROP, _tableAuditFieldNo, "_tableAuditFieldNo");
                    _tableAuditFieldNo = value;
                    PropertyHasChanged(TableAuditFieldSchema.FIELDTABLEAUDITFIELDNO_PROP);
                }
            }
        }

        #endregion

        #region TableName

        /// <summary>
        /// Gets or sets the value for <see cref="TableName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditFieldSchema.TableName"/>.
        /// </summary>
        [DataMember]
        public String TableName
        {
            get { return _tableName; }
            set
            {
                if (_tableName != value)
                {
                    OnPropertyChanging(TableAuditFieldSchema.FIELDTABLENAME_PROP, _tableName, "_tableName");
                    _tableName = value;
                    PropertyHasChanged(TableAuditFieldSchema.FIELDTABLENAME_PROP);
                }
            }
        }

        #endregion

        #region FieldName

        /// <summary>
        /// Gets or sets the value for <see cref="FieldName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditFieldSchema.FieldName"/>.
        /// </summary>
        [DataMember]
        public String FieldName
        {
            get { return _fieldName; }
            set
            {
                if (_fieldName != value)
                {
                    OnPropertyChanging(TableAuditFieldSchema.FIELDFIELDNAME_PROP, _fieldName, "_fieldName");
                    _fieldName = value;
                    PropertyHasChanged(TableAuditFieldSchema.FIELDFIELDNAME_PROP);
                }
            }
        }

        #endregion

        #region FieldAuditType

        /// <summary>
        /// Gets or sets the value for <see cref="FieldAuditType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditFieldSchema.FieldAuditType"/>.
        /// </summary>
        [DataMember]
        public Byte? FieldAuditType
        {
            get { return _fieldAuditType; }
            set
            {
                // This compares nullable values: null to 3 counts as a change, and so does 3 to
                // null. Null to null and 3 to 3 do not, so no hooks run for them.
                if (_fieldAuditType != value)
                {
                    OnPropertyChanging(TableAuditFieldSchema.FIELDFIELDAUDITTYPE_PROP, _fieldAuditType, "_fieldAuditType");
                    _fieldAuditType = value;
                    PropertyHasChanged(TableAuditFieldSchema.FIELDFIELDAUDITTYPE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// These field names appear as strings in GetPrimaryKeyMember and in both switches of the
        /// indexer. A rename must be made in every place.
        /// </summary>
        private Int32 _tableAuditFieldNo;//: IntegerField;
        private String _tableName;//: StringField;
        private String _fieldName;//: StringField;
        private Byte? _fieldAuditType;//: ByteField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _tableAuditFieldNo;
        }

        /// <summary>
        /// This must return the same string as the indexer's key for _tableAuditFieldNo, so the key
        /// can be reached by name.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_tableAuditFieldNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// The indexer reads and writes the backing fields directly by name and bypasses the
        /// property setters. Writes through it therefore raise no change notifications.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_tableAuditFieldNo":
                        return _tableAuditFieldNo;
                    case "_tableName":
                        return _tableName;
                    case "_fieldName":
                        return _fieldName;
                    case "_fieldAuditType":
                        return _fieldAuditType;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null leaves the field as it is, which is 0 or null on a new
                // object. Outside loading, a null goes on to the cases below. There,
                // Convert.ToInt32(null) gives 0, and the string and Byte? fields become null.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_tableAuditFieldNo":
                        // Convert accepts other numeric types and numeric strings, so a long 7 or
                        // the string "7" both give 7. A decimal 7.5 rounds to 8, while 6.5 rounds
                        // to 6. Values outside the Int32 range throw OverflowException.
                        _tableAuditFieldNo = Convert.ToInt32(value);
                        break;
                    case "_tableName":
                        // This is a direct cast, so any non-string value throws
                        // InvalidCastException.
                        _tableName = (String)value;
                        break;
                    case "_fieldName":
                        _fieldName = (String)value;
                        break;
                    case "_fieldAuditType":
                        // Only values from 0 to 255 fit, so 256 throws OverflowException. The
                        // explicit null check keeps a null value null here instead of turning it
                        // into 0.
                        _fieldAuditType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public TableAuditField()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="TableAuditField"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class TableAuditFieldSchema
    {
        /// <summary>
        /// Each constant must equal its property's name exactly, because the setters pass these
        /// strings to the change hooks.
        /// </summary>
        public const string FIELDTABLEAUDITFIELDNO_PROP = "TableAuditFieldNo";
        public const string FIELDTABLENAME_PROP = "TableName";
        public const string FIELDFIELDNAME_PROP = "FieldName";
        public const string FIELDFIELDAUDITTYPE_PROP = "FieldAuditType";
    }
}
