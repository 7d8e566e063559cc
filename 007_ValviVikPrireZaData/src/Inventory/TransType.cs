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
    /// Transaction type: its code (TRANS.Type) and description (TRANS.TypeDescription).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class TransType : PersistBase<TransType>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Type

        /// <summary>
        /// Gets or sets the value for <see cref="Type"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransTypeSchema.Type"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Type", 0)]
        public String Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    OnPropertyChanging(TransTypeSchema.FIELDTYPE_PROP, _type, "_type");
                    _type = value;
                    PropertyHasChanged(TransTypeSchema.FIELDTYPE_PROP);
                }
            }
        }

        #endregion

        #region TypeDescription

        /// <summary>
        /// Gets or sets the value for <see cref="TypeDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.TransTypeSchema.TypeDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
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

        #region Fields

        #region PersistentFields

        private String _type;//: StringField;
        private String _typeDescription;//: StringField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _type;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_type";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_type":
                        return _type;
                    case "_typeDescription":
                        return _typeDescription;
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
                    case "_type":
                        _type = (String)value;
                        break;
                    case "_typeDescription":
                        _typeDescription = (String)value;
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

        public const string FIELDTYPE_PROP = "Type";
        public const string FIELDTYPEDESCRIPTION_PROP = "TypeDescription";

        public const string Type = "TYPE";
        public const string TypeDescription = "TYPEDESCRIPTION";
    }
}
