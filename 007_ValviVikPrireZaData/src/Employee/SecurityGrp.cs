/*
 * Holds one security group row as a persisted object with an integer key and a name. Each public
 * setter raises OnPropertyChanging and PropertyHasChanged only when the value really changes,
 * passing the property name from SecurityGrpSchema and the backing field name. The IObjectHelper
 * indexer reads and writes the same backing fields by their field names, without those
 * notifications. GetPrimaryKeyMember names the key field in that same underscore form, so the
 * field names, the indexer cases and the key member name must stay in step.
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
    /// A security group: a named set of functions (SECURITYGRPACCESS rows) given to employees.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SecurityGrp : PersistBase<SecurityGrp>,
        WelsaZa.IObjectHelper
    {
        #region SecurityGrpId

        /// <summary>
        /// Gets or sets the value for <see cref="SecurityGrpId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SecurityGrpSchema.SecurityGrpId"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 SecurityGrpId
        {
            get { return _securityGrpId; }
            set
            {
                // Equal values skip the whole block, so assigning 5 to a group that already holds
                // 5 raises no events and leaves the change state untouched.
                if (_securityGrpId != value)
                {
                    OnPropertyChanging(SecurityGrpSchema.FIELDSECURITYGRPID_PROP, _securityGrpId, "_securityGrpId");
                    _securityGrpId = value;
                    PropertyHasChanged(SecurityGrpSchema.FIELDSECURITYGRPID_PROP);
                }
            }
        }

        #endregion

        #region SecurityGrpName

        /// <summary>
        /// Gets or sets the value for <see cref="SecurityGrpName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SecurityGrpSchema.SecurityGrpName"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Group", 0)]
        public String SecurityGrpName
        {
            get { return _securityGrpName; }
            set
            {
                // String inequality compares by value, so assigning an equal name from another
                // string instance raises nothing; null to null likewise raises nothing.
                if (_securityGrpName != value)
                {
                    OnPropertyChanging(SecurityGrpSchema.FIELDSECURITYGRPNAME_PROP, _securityGrpName, "_securityGrpName");
                    _securityGrpName = value;
                    PropertyHasChanged(SecurityGrpSchema.FIELDSECURITYGRPNAME_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _securityGrpId;//: IntegerField;
        private String _securityGrpName;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _securityGrpId;
        }

        /// <summary>
        /// Returns the field name, not the property name, and so matches the "_securityGrpId" case
        /// of the indexer below.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_securityGrpId";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_securityGrpId":
                        return _securityGrpId;
                    case "_securityGrpName":
                        return _securityGrpName;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null for any member is skipped, so the field keeps its earlier
                // value (0 or null on a fresh object) instead of reaching the casts.
                if (value == null && IsLoading)
                {
                    return;
                }
                // Outside loading, a null sent for "_securityGrpId" fails the unboxing cast to
                // Int32 and throws, while a null sent for "_securityGrpName" is stored as null.
                switch (memberName)
                {
                    case "_securityGrpId":
                        _securityGrpId = (Int32)value;
                        break;
                    case "_securityGrpName":
                        _securityGrpName = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public SecurityGrp()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="SecurityGrp"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class SecurityGrpSchema
    {
        /// <summary>
        /// These must equal the public property names, since the setters report their changes under
        /// these strings.
        /// </summary>
        public const string FIELDSECURITYGRPID_PROP = "SecurityGrpId";
        public const string FIELDSECURITYGRPNAME_PROP = "SecurityGrpName";
    }
}
