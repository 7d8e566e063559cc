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
    /// Transaction type: its code (TRANS.TypeDescription, e.g. ISSUE), its one-letter kind (TRANS.Type) and its description.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TransType : PersistBase<TransType>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region TypeDescription

        /// <summary>
        /// Gets or sets the value for <see cref="TypeDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransTypeSchema.TypeDescription"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Code", 0)]
        public String TypeDescription
        {
            get { return _typeDescription; }
            set
            {
                if (_typeDescription != value)
                {
                    OnPropertyChanging(TransTypeSchema.FIELDTYPEDESCRIPTION_PROP, _typeDescription, "_typeDescription");
                    _typeDescription = value;
                    PropertyHasChanged(TransTypeSchema.FIELDTYPEDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region TransTypeMember

        /// <summary>
        /// Gets or sets the value for <see cref="TransTypeMember"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransTypeSchema.TransTypeMember"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Type", 1)]
        public String TransTypeMember
        {
            get { return _transTypeMember; }
            set
            {
                if (_transTypeMember != value)
                {
                    OnPropertyChanging(TransTypeSchema.FIELDTRANSTYPEMEMBER_PROP, _transTypeMember, "_transTypeMember");
                    _transTypeMember = value;
                    PropertyHasChanged(TransTypeSchema.FIELDTRANSTYPEMEMBER_PROP);
                }
            }
        }

        #endregion

        #region Description

        /// <summary>
        /// Gets or sets the value for <see cref="Description"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransTypeSchema.Description"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 2)]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging(TransTypeSchema.FIELDDESCRIPTION_PROP, _description, "_description");
                    _description = value;
                    PropertyHasChanged(TransTypeSchema.FIELDDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _typeDescription;//: StringField;
        private String _transTypeMember;//: StringField;
        private String _description;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _typeDescription;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_typeDescription";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_typeDescription":
                        return _typeDescription;
                    case "_transTypeMember":
                        return _transTypeMember;
                    case "_description":
                        return _description;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Nulls are ignored while loading, so fields keep the defaults set at construction
                // or creation instead of being cleared.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_typeDescription":
                        _typeDescription = (String)value;
                        break;
                    case "_transTypeMember":
                        _transTypeMember = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public TransType()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="TransType"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table TRANSTYPE.
    /// </summary>
    public static class TransTypeSchema
    {
        public const string TableName = "TRANSTYPE";

        public const string FIELDTYPEDESCRIPTION_PROP = "TypeDescription";
        public const string FIELDTRANSTYPEMEMBER_PROP = "TransTypeMember";
        public const string FIELDDESCRIPTION_PROP = "Description";

        public const string TypeDescription = "TYPEDESCRIPTION";
        public const string TransTypeMember = "TRANSTYPE";
        public const string Description = "DESCRIPTION";
    }
}
