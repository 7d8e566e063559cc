/*
 * Holds one table-audit setting row with a nullable flag for whether auditing is on, keyed by the
 * table name string rather than by a number. Setters notify only on a real change, through
 * OnPropertyChanging and PropertyHasChanged with the names in TableAuditSchema. The IObjectHelper
 * indexer gives direct access to the two backing fields by their underscore names, without
 * notifications.
 */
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
    /// A table whose changes are audited.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TableAudit : PersistBase<TableAudit>,
        WelsaZa.IObjectHelper
    {
        #region TableName

        /// <summary>
        /// Gets or sets the value for <see cref="TableName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditSchema.TableName"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public String TableName
        {
            get { return _tableName; }
            set
            {
                // String inequality is by value and case-sensitive, so changing "Orders" to
                // "ORDERS" counts as a change and fires both events.
                if (_tableName != value)
                {
                    OnPropertyChanging(TableAuditSchema.FIELDTABLENAME_PROP, _tableName, "_tableName");
                    _tableName = value;
                    PropertyHasChanged(TableAuditSchema.FIELDTABLENAME_PROP);
                }
            }
        }

        #endregion

        #region AuditEnabled

        /// <summary>
        /// Gets or sets the value for <see cref="AuditEnabled"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TableAuditSchema.AuditEnabled"/>.
        /// </summary>
        [DataMember]
        public Boolean? AuditEnabled
        {
            get { return _auditEnabled; }
            set
            {
                // AuditEnabled has three states: moving from null to false is a change and
                // notifies, while null to null does not.
                if (_auditEnabled != value)
                {
                    OnPropertyChanging(TableAuditSchema.FIELDAUDITENABLED_PROP, _auditEnabled, "_auditEnabled");
                    _auditEnabled = value;
                    PropertyHasChanged(TableAuditSchema.FIELDAUDITENABLED_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _tableName;//: StringField;
        private Boolean? _auditEnabled;//: FlagField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// The key is the table name itself, so assigning a new TableName changes the key that this
        /// method returns.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _tableName;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_tableName";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_tableName":
                        return _tableName;
                    case "_auditEnabled":
                        return _auditEnabled;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Null during loading is skipped for both fields, so a null arriving for
                // AuditEnabled leaves the field at its earlier value, which is null on a fresh
                // object. Outside loading, both casts accept null.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_tableName":
                        _tableName = (String)value;
                        break;
                    case "_auditEnabled":
                        _auditEnabled = (Boolean?)value;
                        break;
                    // The TableAuditType field declared in the other part of this class has no
                    // case here, so "_tableAuditType" reaches this default branch.
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public TableAudit()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="TableAudit"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class TableAuditSchema
    {
        /// <summary>
        /// These must match the public property names, since the setters report their changes under
        /// these strings.
        /// </summary>
        public const string FIELDTABLENAME_PROP = "TableName";
        public const string FIELDAUDITENABLED_PROP = "AuditEnabled";
    }
}
