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
    /// One function granted (SECURITYTYPE 2) or denied (1) to an employee in a scope, beside the group rights.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EmployeeSecurityExt : PersistBase<EmployeeSecurityExt>,
        WelsaZa.IObjectHelper
    {
        #region EmployeeSecurityExtNo

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeSecurityExtNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecurityExtSchema.EmployeeSecurityExtNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 EmployeeSecurityExtNo
        {
            get { return _employeeSecurityExtNo; }
            set
            {
                // Equal values are ignored, so no change events fire and the object stays clean.
                if (_employeeSecurityExtNo != value)
                {
                    // Reports the old value before overwriting it; the field name passed must be
                    // the one the indexer accepts.
                    OnPropertyChanging(EmployeeSecurityExtSchema.FIELDEMPLOYEESECURITYEXTNO_PROP, _employeeSecurityExtNo, "_employeeSecurityExtNo");
                    _employeeSecurityExtNo = value;
                    PropertyHasChanged(EmployeeSecurityExtSchema.FIELDEMPLOYEESECURITYEXTNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeId

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecurityExtSchema.EmployeeId"/>.
        /// </summary>
        [DataMember]
        public String EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // Ordinal comparison: changing only the letter case of the id still raises both
                // events.
                if (_employeeId != value)
                {
                    OnPropertyChanging(EmployeeSecurityExtSchema.FIELDEMPLOYEEID_PROP, _employeeId, "_employeeId");
                    _employeeId = value;
                    PropertyHasChanged(EmployeeSecurityExtSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region FunctionId

        /// <summary>
        /// Gets or sets the value for <see cref="FunctionId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecurityExtSchema.FunctionId"/>.
        /// </summary>
        [DataMember]
        public Int32 FunctionId
        {
            get { return _functionId; }
            set
            {
                // The function id is not validated here against any known function.
                if (_functionId != value)
                {
                    OnPropertyChanging(EmployeeSecurityExtSchema.FIELDFUNCTIONID_PROP, _functionId, "_functionId");
                    _functionId = value;
                    PropertyHasChanged(EmployeeSecurityExtSchema.FIELDFUNCTIONID_PROP);
                }
            }
        }

        #endregion

        #region SecurityType

        /// <summary>
        /// Gets or sets the value for <see cref="SecurityType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecurityExtSchema.SecurityType"/>.
        /// </summary>
        [DataMember]
        public Byte? SecurityType
        {
            get { return _securityType; }
            set
            {
                // Null is neither 1 nor 2, and null versus a byte value counts as a change here.
                if (_securityType != value)
                {
                    // The old value passed on may be null, since SecurityType is nullable.
                    OnPropertyChanging(EmployeeSecurityExtSchema.FIELDSECURITYTYPE_PROP, _securityType, "_securityType");
                    _securityType = value;
                    PropertyHasChanged(EmployeeSecurityExtSchema.FIELDSECURITYTYPE_PROP);
                }
            }
        }

        #endregion

        #region ScopeType

        /// <summary>
        /// Gets or sets the value for <see cref="ScopeType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSecurityExtSchema.ScopeType"/>.
        /// </summary>
        [DataMember]
        public Byte? ScopeType
        {
            get { return _scopeType; }
            set
            {
                // Null and 0 are distinct, so moving between null and 0 raises the events.
                if (_scopeType != value)
                {
                    OnPropertyChanging(EmployeeSecurityExtSchema.FIELDSCOPETYPE_PROP, _scopeType, "_scopeType");
                    _scopeType = value;
                    PropertyHasChanged(EmployeeSecurityExtSchema.FIELDSCOPETYPE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _employeeSecurityExtNo;//: IntegerField;
        private String _employeeId;//: StringField;
        private Int32 _functionId;//: IntegerField;
        private Byte? _securityType;//: ByteField;
        private Byte? _scopeType;//: ByteField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _employeeSecurityExtNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // Must match the indexer key "_employeeSecurityExtNo" exactly, including the
            // underscore.
            return "_employeeSecurityExtNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Keys are the five underscored field names; they must stay in step with
        /// GetPrimaryKeyMember and the OnPropertyChanging calls.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_employeeSecurityExtNo":
                        return _employeeSecurityExtNo;
                    case "_employeeId":
                        return _employeeId;
                    case "_functionId":
                        return _functionId;
                    case "_securityType":
                        return _securityType;
                    case "_scopeType":
                        return _scopeType;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null read leaves the field at its default (0 or null), so the
                // Int32 casts never see null then.
                if (value == null && IsLoading)
                {
                    return;
                }
                // Direct field writes: nothing here raises OnPropertyChanging or
                // PropertyHasChanged.
                switch (memberName)
                {
                    case "_employeeSecurityExtNo":
                        // Unboxing needs an exact Int32; null outside loading throws
                        // NullReferenceException and a boxed Int64 throws InvalidCastException.
                        _employeeSecurityExtNo = (Int32)value;
                        break;
                    case "_employeeId":
                        _employeeId = (String)value;
                        break;
                    case "_functionId":
                        // Same unboxing rule: only a boxed Int32 is accepted.
                        _functionId = (Int32)value;
                        break;
                    case "_securityType":
                        // Null is accepted; a boxed Int16 or Int32 is rejected with
                        // InvalidCastException.
                        _securityType = (Byte?)value;
                        break;
                    case "_scopeType":
                        _scopeType = (Byte?)value;
                        break;
                    default:
                        // Names not listed above go to the base handling.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public EmployeeSecurityExt()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EmployeeSecurityExt"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class EmployeeSecurityExtSchema
    {
        public const string FIELDEMPLOYEESECURITYEXTNO_PROP = "EmployeeSecurityExtNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeId";
        public const string FIELDFUNCTIONID_PROP = "FunctionId";
        /// <summary>
        /// Each constant must equal its property name, as PropertyHasChanged takes these strings.
        /// </summary>
        public const string FIELDSECURITYTYPE_PROP = "SecurityType";
        public const string FIELDSCOPETYPE_PROP = "ScopeType";
    }
}
