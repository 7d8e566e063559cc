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
    /// A user-defined link between two keys of a table type (TABLETYPE 0: an item and its kit components).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ExtendUserData : PersistBase<ExtendUserData>,
        WelsaZa.IObjectHelper
    {
        #region ExtendUserDataNo

        /// <summary>
        /// Gets or sets the value for <see cref="ExtendUserDataNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ExtendUserDataSchema.ExtendUserDataNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ExtendUserDataNo
        {
            get { return _extendUserDataNo; }
            set
            {
                if (_extendUserDataNo != value)
                {
                    OnPropertyChanging(ExtendUserDataSchema.FIELDEXTENDUSERDATANO_PROP, _extendUserDataNo, "_extendUserDataNo");
                    _extendUserDataNo = value;
                    PropertyHasChanged(ExtendUserDataSchema.FIELDEXTENDUSERDATANO_PROP);
                }
            }
        }

        #endregion

        #region TableType

        /// <summary>
        /// Gets or sets the value for <see cref="TableType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ExtendUserDataSchema.TableType"/>.
        /// </summary>
        [DataMember]
        public Byte? TableType
        {
            get { return _tableType; }
            set
            {
                if (_tableType != value)
                {
                    OnPropertyChanging(ExtendUserDataSchema.FIELDTABLETYPE_PROP, _tableType, "_tableType");
                    _tableType = value;
                    PropertyHasChanged(ExtendUserDataSchema.FIELDTABLETYPE_PROP);
                }
            }
        }

        #endregion

        #region UDKey1

        /// <summary>
        /// Gets or sets the value for <see cref="UDKey1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ExtendUserDataSchema.UDKey1"/>.
        /// </summary>
        [DataMember]
        public String UDKey1
        {
            get { return _uDKey1; }
            set
            {
                if (_uDKey1 != value)
                {
                    OnPropertyChanging(ExtendUserDataSchema.FIELDUDKEY1_PROP, _uDKey1, "_uDKey1");
                    _uDKey1 = value;
                    PropertyHasChanged(ExtendUserDataSchema.FIELDUDKEY1_PROP);
                }
            }
        }

        #endregion

        #region UDKey2

        /// <summary>
        /// Gets or sets the value for <see cref="UDKey2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ExtendUserDataSchema.UDKey2"/>.
        /// </summary>
        [DataMember]
        public String UDKey2
        {
            get { return _uDKey2; }
            set
            {
                if (_uDKey2 != value)
                {
                    OnPropertyChanging(ExtendUserDataSchema.FIELDUDKEY2_PROP, _uDKey2, "_uDKey2");
                    _uDKey2 = value;
                    PropertyHasChanged(ExtendUserDataSchema.FIELDUDKEY2_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _extendUserDataNo;//: IntegerField;
        private Byte? _tableType;//: ByteField;
        private String _uDKey1;//: StringField;
        private String _uDKey2;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _extendUserDataNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_extendUserDataNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_extendUserDataNo":
                        return _extendUserDataNo;
                    case "_tableType":
                        return _tableType;
                    case "_uDKey1":
                        return _uDKey1;
                    case "_uDKey2":
                        return _uDKey2;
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
                    case "_extendUserDataNo":
                        _extendUserDataNo = Convert.ToInt32(value);
                        break;
                    case "_tableType":
                        _tableType = value == null ? (Byte?)null : Convert.ToByte(value);
                        break;
                    case "_uDKey1":
                        _uDKey1 = (String)value;
                        break;
                    case "_uDKey2":
                        _uDKey2 = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public ExtendUserData()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="ExtendUserData"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ExtendUserDataSchema
    {
        public const string FIELDEXTENDUSERDATANO_PROP = "ExtendUserDataNo";
        public const string FIELDTABLETYPE_PROP = "TableType";
        public const string FIELDUDKEY1_PROP = "UDKey1";
        public const string FIELDUDKEY2_PROP = "UDKey2";
    }
}
