/*
 * Holds one reason code and its description as a persistable entity keyed by the code string. Each
 * property setter raises change notifications only when the new value differs, while the
 * IObjectHelper indexer reads and writes the backing fields directly by member name, with no
 * notifications. StatusReasonCodeSchema pairs each property name, as passed to PropertyHasChanged,
 * with its column name. Those names, the "_reasonCode" strings and the indexer's case labels must
 * stay in step with one another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Csla;
using Csla.Validation;

using WelsaZa;

using ValviVik.PrireZa.Data.Util;

using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A reason code that may be given with a serial status change (ITEMSERIAL.STATUSREASONCODE): the code and its description.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class StatusReasonCode : PersistBase<StatusReasonCode>,
        WelsaZa.IObjectHelper
    {
        #region ReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="ReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StatusReasonCodeSchema.ReasonCode"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public String ReasonCode
        {
            get { return _reasonCode; }
            set
            {
                // String equality is by value, so assigning an equal code, or null over null,
                // raises no change events.
                if (_reasonCode != value)
                {
                    // The third argument is the backing-field name. It matches the indexer's case
                    // label and GetPrimaryKeyMember, so renaming the field means changing all
                    // three.
                    OnPropertyChanging(StatusReasonCodeSchema.FIELDREASONCODE_PROP, _reasonCode, "_reasonCode");
                    _reasonCode = value;
                    PropertyHasChanged(StatusReasonCodeSchema.FIELDREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region ReasonDescription

        /// <summary>
        /// Gets or sets the value for <see cref="ReasonDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.StatusReasonCodeSchema.ReasonDescription"/>.
        /// </summary>
        [DataMember]
        public String ReasonDescription
        {
            get { return _reasonDescription; }
            set
            {
                if (_reasonDescription != value)
                {
                    OnPropertyChanging(StatusReasonCodeSchema.FIELDREASONDESCRIPTION_PROP, _reasonDescription, "_reasonDescription");
                    _reasonDescription = value;
                    PropertyHasChanged(StatusReasonCodeSchema.FIELDREASONDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _reasonCode;
        private String _reasonDescription;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // The key is the code string itself, so it is null until a code is set.
            return _reasonCode;
        }

        protected override string GetPrimaryKeyMember()
        {
            // This string must equal the "_reasonCode" case label below, because the key member is
            // named, not referenced.
            return "_reasonCode";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Unknown member names fall through to IObjectHelperUnknownGet and IObjectHelperUnknownSet
        /// instead of failing here.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_reasonCode":
                        return _reasonCode;
                    case "_reasonDescription":
                        return _reasonDescription;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value is skipped, so the field keeps its current value,
                // which is null on a new object. Outside loading, a null is stored.
                if (value == null && IsLoading)
                {
                    return;
                }
                // These writes bypass the property setters, so no change notifications are raised.
                switch (memberName)
                {
                    case "_reasonCode":
                        // A value that is neither null nor a string makes this cast throw
                        // InvalidCastException.
                        _reasonCode = (String)value;
                        break;
                    case "_reasonDescription":
                        _reasonDescription = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public StatusReasonCode()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="StatusReasonCode"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class StatusReasonCodeSchema
    {
        public const string FIELDREASONCODE_PROP = "ReasonCode";
        public const string FIELDREASONDESCRIPTION_PROP = "ReasonDescription";
        /// <summary>
        /// The column is named STATUSREASONCODE, not REASONCODE, unlike the property name.
        /// </summary>
        public const string ReasonCode = "STATUSREASONCODE";
        public const string ReasonDescription = "REASONDESCRIPTION";
    }
}
