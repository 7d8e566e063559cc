/*
 * Holds one grant row that links a security group, by SecurityGrpId, to a function, by FunctionId,
 * and is keyed by its own SecurityGrpAccessNo. Each public setter compares first, then raises
 * OnPropertyChanging before the write and PropertyHasChanged after it, with the names from
 * SecurityGrpAccessSchema. The IObjectHelper indexer gives direct field access under the
 * underscore field names and skips those notifications. GetPrimaryKeyValue and GetPrimaryKeyMember
 * expose the key, the latter in the same underscore form the indexer uses.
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
    /// A function (or a whole function group) that a security group grants.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SecurityGrpAccess : PersistBase<SecurityGrpAccess>,
        WelsaZa.IObjectHelper
    {
        #region SecurityGrpAccessNo

        /// <summary>
        /// Gets or sets the value for <see cref="SecurityGrpAccessNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SecurityGrpAccessSchema.SecurityGrpAccessNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 SecurityGrpAccessNo
        {
            get { return _securityGrpAccessNo; }
            set
            {
                if (_securityGrpAccessNo != value)
                {
                    OnPropertyChanging(SecurityGrpAccessSchema.FIELDSECURITYGRPACCESSNO_PROP, _securityGrpAccessNo, "_securityGrpAccessNo");
                    _securityGrpAccessNo = value;
                    PropertyHasChanged(SecurityGrpAccessSchema.FIELDSECURITYGRPACCESSNO_PROP);
                }
            }
        }

        #endregion

        #region SecurityGrpId

        /// <summary>
        /// Gets or sets the value for <see cref="SecurityGrpId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SecurityGrpAccessSchema.SecurityGrpId"/>.
        /// </summary>
        [DataMember]
        public Int32 SecurityGrpId
        {
            get { return _securityGrpId; }
            set
            {
                // SecurityGrpId is a plain Int32, so a group id never assigned reads as 0, and
                // assigning the id already held raises nothing.
                if (_securityGrpId != value)
                {
                    OnPropertyChanging(SecurityGrpAccessSchema.FIELDSECURITYGRPID_PROP, _securityGrpId, "_securityGrpId");
                    _securityGrpId = value;
                    PropertyHasChanged(SecurityGrpAccessSchema.FIELDSECURITYGRPID_PROP);
                }
            }
        }

        #endregion

        #region FunctionId

        /// <summary>
        /// Gets or sets the value for <see cref="FunctionId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SecurityGrpAccessSchema.FunctionId"/>.
        /// </summary>
        [DataMember]
        public Int32 FunctionId
        {
            get { return _functionId; }
            set
            {
                // Changing FunctionId points the grant at another function; the old value goes to
                // OnPropertyChanging before the field is overwritten.
                if (_functionId != value)
                {
                    OnPropertyChanging(SecurityGrpAccessSchema.FIELDFUNCTIONID_PROP, _functionId, "_functionId");
                    _functionId = value;
                    PropertyHasChanged(SecurityGrpAccessSchema.FIELDFUNCTIONID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// This is the field behind SecurityGrpAccessNo, which DataObjectField(true, true) marks as
        /// primary key and identity for data-binding tools.
        /// </summary>
        private Int32 _securityGrpAccessNo;//: IntegerField;
        private Int32 _securityGrpId;//: IntegerField;
        private Int32 _functionId;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // Boxes the int, so callers receive an object holding an Int32; for example, 42 comes
            // back as (object)42.
            return _securityGrpAccessNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_securityGrpAccessNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_securityGrpAccessNo":
                        return _securityGrpAccessNo;
                    case "_securityGrpId":
                        return _securityGrpId;
                    case "_functionId":
                        return _functionId;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null during loading leaves the field as it was. Since all three fields are
                // Int32, the same null outside loading makes the unboxing casts below throw.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_securityGrpAccessNo":
                        _securityGrpAccessNo = (Int32)value;
                        break;
                    case "_securityGrpId":
                        _securityGrpId = (Int32)value;
                        break;
                    case "_functionId":
                        _functionId = (Int32)value;
                        break;
                    // Any name that matches none of the three fields, including a property name
                    // such as "FunctionId", is handed to IObjectHelperUnknownSet.
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public SecurityGrpAccess()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="SecurityGrpAccess"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class SecurityGrpAccessSchema
    {
        /// <summary>
        /// These property-name strings go to OnPropertyChanging and PropertyHasChanged, and they
        /// differ from the underscore field names the indexer switches on.
        /// </summary>
        public const string FIELDSECURITYGRPACCESSNO_PROP = "SecurityGrpAccessNo";
        public const string FIELDSECURITYGRPID_PROP = "SecurityGrpId";
        public const string FIELDFUNCTIONID_PROP = "FunctionId";
    }
}
