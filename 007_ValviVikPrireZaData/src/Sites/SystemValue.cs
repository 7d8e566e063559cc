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
    /// One value of a fixed code list (table SYSTEMVALUE): the list it belongs to, its code (a number,
    /// or text for lists keyed by text) and its description. The NameValueLists read these rows.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SystemValue : PersistBase<SystemValue>,
        INameValueBase<int, string>,
        INameValueBase<string, string>,
        WelsaZa.IObjectHelper
    {
        Csla.NameValueListBase<int, string>.NameValuePair INameValueBase<int, string>.ToNameValuePair()
        {
            return new Csla.NameValueListBase<int, string>.NameValuePair(ValueKey.GetValueOrDefault(), ValueText);
        }

        Csla.NameValueListBase<string, string>.NameValuePair INameValueBase<string, string>.ToNameValuePair()
        {
            return new Csla.NameValueListBase<string, string>.NameValuePair(ValueCode, ValueText);
        }

        #region SystemValueNo

        /// <summary>
        /// Gets or sets the value for <see cref="SystemValueNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SystemValueSchema.SystemValueNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 SystemValueNo
        {
            get { return _systemValueNo; }
            set
            {
                if (_systemValueNo != value)
                {
                    OnPropertyChanging(SystemValueSchema.FIELDSYSTEMVALUENO_PROP, _systemValueNo, "_systemValueNo");
                    _systemValueNo = value;
                    PropertyHasChanged(SystemValueSchema.FIELDSYSTEMVALUENO_PROP);
                }
            }
        }

        #endregion

        #region ListName

        /// <summary>
        /// Gets or sets the value for <see cref="ListName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SystemValueSchema.ListName"/>.
        /// </summary>
        [DataMember]
        public String ListName
        {
            get { return _listName; }
            set
            {
                if (_listName != value)
                {
                    OnPropertyChanging(SystemValueSchema.FIELDLISTNAME_PROP, _listName, "_listName");
                    _listName = value;
                    PropertyHasChanged(SystemValueSchema.FIELDLISTNAME_PROP);
                }
            }
        }

        #endregion

        #region ValueKey

        /// <summary>
        /// Gets or sets the value for <see cref="ValueKey"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SystemValueSchema.ValueKey"/>.
        /// </summary>
        [DataMember]
        public Int32? ValueKey
        {
            get { return _valueKey; }
            set
            {
                if (_valueKey != value)
                {
                    OnPropertyChanging(SystemValueSchema.FIELDVALUEKEY_PROP, _valueKey, "_valueKey");
                    _valueKey = value;
                    PropertyHasChanged(SystemValueSchema.FIELDVALUEKEY_PROP);
                }
            }
        }

        #endregion

        #region ValueCode

        /// <summary>
        /// Gets or sets the value for <see cref="ValueCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SystemValueSchema.ValueCode"/>.
        /// </summary>
        [DataMember]
        public String ValueCode
        {
            get { return _valueCode; }
            set
            {
                if (_valueCode != value)
                {
                    OnPropertyChanging(SystemValueSchema.FIELDVALUECODE_PROP, _valueCode, "_valueCode");
                    _valueCode = value;
                    PropertyHasChanged(SystemValueSchema.FIELDVALUECODE_PROP);
                }
            }
        }

        #endregion

        #region ValueText

        /// <summary>
        /// Gets or sets the value for <see cref="ValueText"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SystemValueSchema.ValueText"/>.
        /// </summary>
        [DataMember]
        public String ValueText
        {
            get { return _valueText; }
            set
            {
                if (_valueText != value)
                {
                    OnPropertyChanging(SystemValueSchema.FIELDVALUETEXT_PROP, _valueText, "_valueText");
                    _valueText = value;
                    PropertyHasChanged(SystemValueSchema.FIELDVALUETEXT_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _systemValueNo;//: IntegerField;
        private String _listName;//: StringField;
        private Int32? _valueKey;//: IntegerField;
        private String _valueCode;//: StringField;
        private String _valueText;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _systemValueNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_systemValueNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_systemValueNo":
                        return _systemValueNo;
                    case "_listName":
                        return _listName;
                    case "_valueKey":
                        return _valueKey;
                    case "_valueCode":
                        return _valueCode;
                    case "_valueText":
                        return _valueText;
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
                    case "_systemValueNo":
                        _systemValueNo = Convert.ToInt32(value);
                        break;
                    case "_listName":
                        _listName = (String)value;
                        break;
                    case "_valueKey":
                        _valueKey = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_valueCode":
                        _valueCode = (String)value;
                        break;
                    case "_valueText":
                        _valueText = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public SystemValue()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="SystemValue"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class SystemValueSchema
    {
        public const string FIELDSYSTEMVALUENO_PROP = "SystemValueNo";
        public const string FIELDLISTNAME_PROP = "ListName";
        public const string FIELDVALUEKEY_PROP = "ValueKey";
        public const string FIELDVALUECODE_PROP = "ValueCode";
        public const string FIELDVALUETEXT_PROP = "ValueText";
    }
}
