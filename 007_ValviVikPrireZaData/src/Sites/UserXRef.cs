using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
    /// A link between rows of two user tables (FromIDType/ToIDType give the table numbers).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class UserXRef : PersistBase<UserXRef>,
        WelsaZa.IObjectHelper
    {
        #region XRefNo

        /// <summary>
        /// Gets or sets the value for <see cref="XRefNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.UserXRefSchema.XRefNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 XRefNo
        {
            get { return _xRefNo; }
            set
            {
                if (_xRefNo != value)
                {
                    OnPropertyChanging(UserXRefSchema.FIELDXREFNO_PROP, _xRefNo, "_xRefNo");
                    _xRefNo = value;
                    PropertyHasChanged(UserXRefSchema.FIELDXREFNO_PROP);
                }
            }
        }

        #endregion

        #region FromID

        /// <summary>
        /// Gets or sets the value for <see cref="FromID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.UserXRefSchema.FromID"/>.
        /// </summary>
        [DataMember]
        public String FromID
        {
            get { return _fromID; }
            set
            {
                if (_fromID != value)
                {
                    OnPropertyChanging(UserXRefSchema.FIELDFROMID_PROP, _fromID, "_fromID");
                    _fromID = value;
                    PropertyHasChanged(UserXRefSchema.FIELDFROMID_PROP);
                }
            }
        }

        #endregion

        #region FromIDType

        /// <summary>
        /// Gets or sets the value for <see cref="FromIDType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.UserXRefSchema.FromIDType"/>.
        /// </summary>
        [DataMember]
        public Byte? FromIDType
        {
            get { return _fromIDType; }
            set
            {
                if (_fromIDType != value)
                {
                    OnPropertyChanging(UserXRefSchema.FIELDFROMIDTYPE_PROP, _fromIDType, "_fromIDType");
                    _fromIDType = value;
                    PropertyHasChanged(UserXRefSchema.FIELDFROMIDTYPE_PROP);
                }
            }
        }

        #endregion

        #region ToID

        /// <summary>
        /// Gets or sets the value for <see cref="ToID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.UserXRefSchema.ToID"/>.
        /// </summary>
        [DataMember]
        public String ToID
        {
            get { return _toID; }
            set
            {
                if (_toID != value)
                {
                    OnPropertyChanging(UserXRefSchema.FIELDTOID_PROP, _toID, "_toID");
                    _toID = value;
                    PropertyHasChanged(UserXRefSchema.FIELDTOID_PROP);
                }
            }
        }

        #endregion

        #region ToIDType

        /// <summary>
        /// Gets or sets the value for <see cref="ToIDType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.UserXRefSchema.ToIDType"/>.
        /// </summary>
        [DataMember]
        public Byte? ToIDType
        {
            get { return _toIDType; }
            set
            {
                if (_toIDType != value)
                {
                    OnPropertyChanging(UserXRefSchema.FIELDTOIDTYPE_PROP, _toIDType, "_toIDType");
                    _toIDType = value;
                    PropertyHasChanged(UserXRefSchema.FIELDTOIDTYPE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _xRefNo;//: IntegerField;
        private String _fromID;//: StringField;
        private Byte? _fromIDType;//: ByteField;
        private String _toID;//: StringField;
        private Byte? _toIDType;//: ByteField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _xRefNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_xRefNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_xRefNo":
                        return _xRefNo;
                    case "_fromID":
                        return _fromID;
                    case "_fromIDType":
                        return _fromIDType;
                    case "_toID":
                        return _toID;
                    case "_toIDType":
                        return _toIDType;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_xRefNo":
                        _xRefNo = Convert.ToInt32(value);
                        break;
                    case "_fromID":
                        _fromID = (String)value;
                        break;
                    case "_fromIDType":
                        _fromIDType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_toID":
                        _toID = (String)value;
                        break;
                    case "_toIDType":
                        _toIDType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public UserXRef()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="UserXRef"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class UserXRefSchema
    {
        public const string FIELDXREFNO_PROP = "XRefNo";
        public const string FIELDFROMID_PROP = "FromID";
        public const string FIELDFROMIDTYPE_PROP = "FromIDType";
        public const string FIELDTOID_PROP = "ToID";
        public const string FIELDTOIDTYPE_PROP = "ToIDType";
    }
}
