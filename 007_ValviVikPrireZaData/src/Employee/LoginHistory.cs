/*
 * Maps one row of login history to an object whose public properties and a string-keyed indexer
 * read and write the same private fields. Application code goes through the properties, which skip
 * unchanged values and bracket each real change with OnPropertyChanging before and
 * PropertyHasChanged after. The indexer reaches the fields by their private names and raises no
 * notification. The primary-key overrides return the key value and that same private name.
 * LoginDate is the only field passed through Utilities.StripMilliseconds after assignment.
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
    /// One sign-in event of an employee (LOGINEVENTTYPE says which).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class LoginHistory : PersistBase<LoginHistory>,
        WelsaZa.IObjectHelper
    {
        #region LoginHistoryNo

        /// <summary>
        /// Gets or sets the value for <see cref="LoginHistoryNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LoginHistorySchema.LoginHistoryNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 LoginHistoryNo
        {
            get { return _loginHistoryNo; }
            set
            {
                // Nothing is raised when the value is unchanged. OnPropertyChanging gets the old
                // value and the private field name, and PropertyHasChanged afterwards gets the
                // public property name, so both strings must stay in step with the field and the
                // schema constant.
                if (_loginHistoryNo != value)
                {
                    OnPropertyChanging(LoginHistorySchema.FIELDLOGINHISTORYNO_PROP, _loginHistoryNo, "_loginHistoryNo");
                    _loginHistoryNo = value;
                    PropertyHasChanged(LoginHistorySchema.FIELDLOGINHISTORYNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LoginHistorySchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(LoginHistorySchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(LoginHistorySchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region LoginDate

        /// <summary>
        /// Gets or sets the value for <see cref="LoginDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LoginHistorySchema.LoginDate"/>.
        /// </summary>
        [DataMember]
        public DateTime? LoginDate
        {
            get { return _loginDate; }
            set
            {
                // The comparison uses the incoming value, before StripMilliseconds runs. If that
                // call alters the value, setting the same incoming value again compares unequal to
                // the stored one and raises the change a second time. With nullable comparison,
                // null against any date counts as a change.
                if (_loginDate != value)
                {
                    OnPropertyChanging(LoginHistorySchema.FIELDLOGINDATE_PROP, _loginDate, "_loginDate");
                    _loginDate = value;
                    // Runs after the assignment and before PropertyHasChanged, so listeners see
                    // the value as this call leaves it. The indexer setter for _loginDate does not
                    // call it, so dates set that way are kept as given.
                    Utilities.StripMilliseconds(ref _loginDate);
                    PropertyHasChanged(LoginHistorySchema.FIELDLOGINDATE_PROP);
                }
            }
        }

        #endregion

        #region LoginEventType

        /// <summary>
        /// Gets or sets the value for <see cref="LoginEventType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LoginHistorySchema.LoginEventType"/>.
        /// </summary>
        [DataMember]
        public Byte? LoginEventType
        {
            get { return _loginEventType; }
            set
            {
                // For Byte?, a switch from null to 0 compares unequal and raises the change, while
                // 0 to 0 raises nothing.
                if (_loginEventType != value)
                {
                    OnPropertyChanging(LoginHistorySchema.FIELDLOGINEVENTTYPE_PROP, _loginEventType, "_loginEventType");
                    _loginEventType = value;
                    PropertyHasChanged(LoginHistorySchema.FIELDLOGINEVENTTYPE_PROP);
                }
            }
        }

        #endregion

        #region LoginMachine

        /// <summary>
        /// Gets or sets the value for <see cref="LoginMachine"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.LoginHistorySchema.LoginMachine"/>.
        /// </summary>
        [DataMember]
        public String LoginMachine
        {
            get { return _loginMachine; }
            set
            {
                if (_loginMachine != value)
                {
                    OnPropertyChanging(LoginHistorySchema.FIELDLOGINMACHINE_PROP, _loginMachine, "_loginMachine");
                    _loginMachine = value;
                    PropertyHasChanged(LoginHistorySchema.FIELDLOGINMACHINE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// Each field is also reached by its own name as a string in the indexer and, for the key,
        /// in GetPrimaryKeyMember, so renaming a field means changing those strings too.
        /// </summary>
        private Int32 _loginHistoryNo;//: IntegerField;
        private String _employeeID;//: StringField;
        private DateTime? _loginDate;//: AnsiDateTimeField;
        private Byte? _loginEventType;//: ByteField;
        private String _loginMachine;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _loginHistoryNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // Must equal the key's case label in the indexer; any other string would send lookups
            // of the key through the indexer to IObjectHelperUnknownGet.
            return "_loginHistoryNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Names not listed are handed to IObjectHelperUnknownGet, and its result is
                // returned as is.
                switch (memberName)
                {
                    case "_loginHistoryNo":
                        return _loginHistoryNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_loginDate":
                        return _loginDate;
                    case "_loginEventType":
                        return _loginEventType;
                    case "_loginMachine":
                        return _loginMachine;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While IsLoading is true, a null value is dropped and the field keeps its current
                // value, so a null never reaches the Int32 unbox for _loginHistoryNo. Outside
                // loading, a null reaches the casts: it becomes null for the nullable and string
                // fields but throws NullReferenceException for _loginHistoryNo.
                if (value == null && IsLoading)
                {
                    return;
                }
                // These assignments bypass the properties, so no change notification is raised and
                // StripMilliseconds is not applied. A boxed value of another type, such as an
                // Int64 for _loginHistoryNo, fails the unbox with InvalidCastException.
                switch (memberName)
                {
                    case "_loginHistoryNo":
                        _loginHistoryNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_loginDate":
                        _loginDate = (DateTime?)value;
                        break;
                    case "_loginEventType":
                        _loginEventType = (Byte?)value;
                        break;
                    case "_loginMachine":
                        _loginMachine = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public LoginHistory()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="LoginHistory"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class LoginHistorySchema
    {
        public const string FIELDLOGINHISTORYNO_PROP = "LoginHistoryNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDLOGINDATE_PROP = "LoginDate";
        public const string FIELDLOGINEVENTTYPE_PROP = "LoginEventType";
        public const string FIELDLOGINMACHINE_PROP = "LoginMachine";
    }
}
