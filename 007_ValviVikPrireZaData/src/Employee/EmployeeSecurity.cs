/*
 * Represents one employee-to-security-group link as a persistable object keyed by
 * EmployeeSecurityNo, with the scope stored in the nullable ScopeType. Each public setter writes
 * its field only when the value differs. It brackets the write with OnPropertyChanging and
 * PropertyHasChanged, naming the property from EmployeeSecuritySchema and the backing field by its
 * underscore name. The IObjectHelper indexer reaches the same four fields by those underscore
 * names and writes them directly, without notifications. Primary-key lookup goes through
 * GetPrimaryKeyValue and GetPrimaryKeyMember.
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
    /// Links an employee to a security group in a scope (SCOPETYPE 0 primary, 1 secondary).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EmployeeSecurity : PersistBase<EmployeeSecurity>,
        WelsaZa.IObjectHelper
    {
        #region EmployeeSecurityNo

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeSecurityNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecuritySchema.EmployeeSecurityNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 EmployeeSecurityNo
        {
            get { return _employeeSecurityNo; }
            set
            {
                // Writing an unchanged key is a no-op and raises no notifications.
                if (_employeeSecurityNo != value)
                {
                    OnPropertyChanging(EmployeeSecuritySchema.FIELDEMPLOYEESECURITYNO_PROP, _employeeSecurityNo, "_employeeSecurityNo");
                    _employeeSecurityNo = value;
                    PropertyHasChanged(EmployeeSecuritySchema.FIELDEMPLOYEESECURITYNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeId

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecuritySchema.EmployeeId"/>.
        /// </summary>
        [DataMember]
        public String EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Here the property and its schema constant are spelled EmployeeId, while the
                // craft, crib and site rows use EmployeeID; the indexer label is "_employeeId" to
                // match.
                if (_employeeId != value)
                {
                    OnPropertyChanging(EmployeeSecuritySchema.FIELDEMPLOYEEID_PROP, _employeeId, "_employeeId");
                    _employeeId = value;
                    PropertyHasChanged(EmployeeSecuritySchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region SecurityGrpId

        /// <summary>
        /// Gets or sets the value for <see cref="SecurityGrpId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecuritySchema.SecurityGrpId"/>.
        /// </summary>
        [DataMember]
        public Int32 SecurityGrpId
        {
            get { return _securityGrpId; }
            set
            {
                // Group ids are plain Int32, so a link always carries some group number; an object
                // never assigned one holds 0.
                if (_securityGrpId != value)
                {
                    OnPropertyChanging(EmployeeSecuritySchema.FIELDSECURITYGRPID_PROP, _securityGrpId, "_securityGrpId");
                    _securityGrpId = value;
                    PropertyHasChanged(EmployeeSecuritySchema.FIELDSECURITYGRPID_PROP);
                }
            }
        }

        #endregion

        #region ScopeType

        /// <summary>
        /// Gets or sets the value for <see cref="ScopeType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecuritySchema.ScopeType"/>.
        /// </summary>
        [DataMember]
        public Byte? ScopeType
        {
            get { return _scopeType; }
            set
            {
                // This is a nullable comparison: setting null over 0 or 1 counts as a change, and
                // setting null over null does not.
                if (_scopeType != value)
                {
                    OnPropertyChanging(EmployeeSecuritySchema.FIELDSCOPETYPE_PROP, _scopeType, "_scopeType");
                    _scopeType = value;
                    PropertyHasChanged(EmployeeSecuritySchema.FIELDSCOPETYPE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _employeeSecurityNo;//: IntegerField;
        private String _employeeId;//: StringField;
        private Int32 _securityGrpId;//: IntegerField;
        /// <summary>
        /// Of the numeric fields, only the scope can be null; the link number and the group id read
        /// 0 when unset.
        /// </summary>
        private Byte? _scopeType;//: ByteField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _employeeSecurityNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // The returned name is the indexer's label for the key field, "_employeeSecurityNo",
            // not the property name "EmployeeSecurityNo".
            return "_employeeSecurityNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Lookup is exact: "_securityGrpId" finds the group id, while "_SecurityGrpId" or
                // "SecurityGrpId" goes to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_employeeSecurityNo":
                        return _employeeSecurityNo;
                    case "_employeeId":
                        return _employeeId;
                    case "_securityGrpId":
                        return _securityGrpId;
                    case "_scopeType":
                        return _scopeType;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null during loading is dropped before the switch, so the Int32 casts never see
                // it then; outside loading, a null for _securityGrpId throws
                // NullReferenceException when unboxed.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_employeeSecurityNo":
                        _employeeSecurityNo = (Int32)value;
                        break;
                    case "_employeeId":
                        _employeeId = (String)value;
                        break;
                    case "_securityGrpId":
                        _securityGrpId = (Int32)value;
                        break;
                    case "_scopeType":
                        // A boxed byte 1 becomes a scope of 1 here, but a boxed int 1 throws
                        // InvalidCastException, because unboxing to Byte? needs a byte.
                        _scopeType = (Byte?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public EmployeeSecurity()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EmployeeSecurity"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class EmployeeSecuritySchema
    {
        public const string FIELDEMPLOYEESECURITYNO_PROP = "EmployeeSecurityNo";
        /// <summary>
        /// The value is "EmployeeId", matching this class's property spelling.
        /// </summary>
        public const string FIELDEMPLOYEEID_PROP = "EmployeeId";
        public const string FIELDSECURITYGRPID_PROP = "SecurityGrpId";
        public const string FIELDSCOPETYPE_PROP = "ScopeType";
    }
}
