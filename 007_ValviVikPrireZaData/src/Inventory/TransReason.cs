/*
 * Persistent row of table TRANSREASON: a reason code, which is also the primary key, and its
 * description. Each setter acts only when the value differs: it fires OnPropertyChanging with the
 * old value and field name, writes the field, then calls PropertyHasChanged with the property
 * name. The IObjectHelper indexer reads and writes the two backing fields by their field names
 * directly, with no change events. TransReasonSchema holds the property and column names.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Csla;
using Csla.Validation;

using WelsaZa;

using System.ComponentModel;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Reason code that a transaction can be given.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TransReason : PersistBase<TransReason>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region TransReasonCode

        /// <summary>
        /// Gets or sets the value for <see cref="TransReasonCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReasonSchema.TransReasonCode"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Reason", 0)]
        public String TransReasonCode
        {
            get { return _transReasonCode; }
            set
            {
                // String != compares contents, so an equal code held in a different string
                // instance fires no events.
                if (_transReasonCode != value)
                {
                    // Changing the code also changes what GetPrimaryKeyValue returns, since the
                    // key is this same field.
                    OnPropertyChanging(TransReasonSchema.FIELDTRANSREASONCODE_PROP, _transReasonCode, "_transReasonCode");
                    _transReasonCode = value;
                    PropertyHasChanged(TransReasonSchema.FIELDTRANSREASONCODE_PROP);
                }
            }
        }

        #endregion

        #region TransReasonDescription

        /// <summary>
        /// Gets or sets the value for <see cref="TransReasonDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransReasonSchema.TransReasonDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String TransReasonDescription
        {
            get { return _transReasonDescription; }
            set
            {
                // Only a differing description fires the events; null and an empty string count as
                // different.
                if (_transReasonDescription != value)
                {
                    OnPropertyChanging(TransReasonSchema.FIELDTRANSREASONDESCRIPTION_PROP, _transReasonDescription, "_transReasonDescription");
                    _transReasonDescription = value;
                    PropertyHasChanged(TransReasonSchema.FIELDTRANSREASONDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        /// <summary>
        /// The field-name strings used by the indexer and GetPrimaryKeyMember must match these
        /// names exactly.
        /// </summary>
        private String _transReasonCode;//: StringField;
        private String _transReasonDescription;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        /// <summary>
        /// Returns the code string itself, which is null until a code is set or loaded.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _transReasonCode;
        }

        /// <summary>
        /// Names the same field as the indexer's first case label.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_transReasonCode";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Exact, case-sensitive match on field names; any other name goes to
                // IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_transReasonCode":
                        return _transReasonCode;
                    case "_transReasonDescription":
                        return _transReasonDescription;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Nulls are ignored during loading, so a null column keeps the field's current
                // value rather than clearing it.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_transReasonCode":
                        // A non-string value throws InvalidCastException here; null is accepted
                        // when not loading.
                        _transReasonCode = (String)value;
                        break;
                    case "_transReasonDescription":
                        _transReasonDescription = (String)value;
                        break;
                    default:
                        // Unknown names are passed on to IObjectHelperUnknownSet rather than
                        // dropped.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public TransReason()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="TransReason"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table TRANSREASON.
    /// </summary>
    public static class TransReasonSchema
    {
        public const string TableName = "TRANSREASON";

        public const string FIELDTRANSREASONCODE_PROP = "TransReasonCode";
        public const string FIELDTRANSREASONDESCRIPTION_PROP = "TransReasonDescription";

        /// <summary>
        /// Column names, the upper-case forms of the property names.
        /// </summary>
        public const string TransReasonCode = "TRANSREASONCODE";
        public const string TransReasonDescription = "TRANSREASONDESCRIPTION";
    }
}
