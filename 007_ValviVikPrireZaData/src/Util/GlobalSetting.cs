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
    /// One option of the installation: SECTIONNAME and KEYNAME name it, KEYVALUE holds it as text. GlobalSettingsCache reads and writes these rows.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class GlobalSetting : PersistBase<GlobalSetting>,
        WelsaZa.IObjectHelper
    {
        #region GlobalSettingNo

        /// <summary>
        /// Gets or sets the value for <see cref="GlobalSettingNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GlobalSettingSchema.GlobalSettingNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 GlobalSettingNo
        {
            get { return _globalSettingNo; }
            set
            {
                if (_globalSettingNo != value)
                {
                    OnPropertyChanging(GlobalSettingSchema.FIELDGLOBALSETTINGNO_PROP, _globalSettingNo, "_globalSettingNo");
                    _globalSettingNo = value;
                    PropertyHasChanged(GlobalSettingSchema.FIELDGLOBALSETTINGNO_PROP);
                }
            }
        }

        #endregion

        #region SectionName

        /// <summary>
        /// Gets or sets the value for <see cref="SectionName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GlobalSettingSchema.SectionName"/>.
        /// </summary>
        [DataMember]
        public String SectionName
        {
            get { return _sectionName; }
            set
            {
                if (_sectionName != value)
                {
                    OnPropertyChanging(GlobalSettingSchema.FIELDSECTIONNAME_PROP, _sectionName, "_sectionName");
                    _sectionName = value;
                    PropertyHasChanged(GlobalSettingSchema.FIELDSECTIONNAME_PROP);
                }
            }
        }

        #endregion

        #region KeyName

        /// <summary>
        /// Gets or sets the value for <see cref="KeyName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GlobalSettingSchema.KeyName"/>.
        /// </summary>
        [DataMember]
        public String KeyName
        {
            get { return _keyName; }
            set
            {
                if (_keyName != value)
                {
                    OnPropertyChanging(GlobalSettingSchema.FIELDKEYNAME_PROP, _keyName, "_keyName");
                    _keyName = value;
                    PropertyHasChanged(GlobalSettingSchema.FIELDKEYNAME_PROP);
                }
            }
        }

        #endregion

        #region KeyValue

        /// <summary>
        /// Gets or sets the value for <see cref="KeyValue"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.GlobalSettingSchema.KeyValue"/>.
        /// </summary>
        [DataMember]
        public String KeyValue
        {
            get { return _keyValue; }
            set
            {
                if (_keyValue != value)
                {
                    OnPropertyChanging(GlobalSettingSchema.FIELDKEYVALUE_PROP, _keyValue, "_keyValue");
                    _keyValue = value;
                    PropertyHasChanged(GlobalSettingSchema.FIELDKEYVALUE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _globalSettingNo;//: IntegerField;
        private String _sectionName;//: StringField;
        private String _keyName;//: StringField;
        private String _keyValue;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _globalSettingNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_globalSettingNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_globalSettingNo":
                        return _globalSettingNo;
                    case "_sectionName":
                        return _sectionName;
                    case "_keyName":
                        return _keyName;
                    case "_keyValue":
                        return _keyValue;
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
                    case "_globalSettingNo":
                        _globalSettingNo = (Int32)value;
                        break;
                    case "_sectionName":
                        _sectionName = (String)value;
                        break;
                    case "_keyName":
                        _keyName = (String)value;
                        break;
                    case "_keyValue":
                        _keyValue = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public GlobalSetting()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="GlobalSetting"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class GlobalSettingSchema
    {
        public const string FIELDGLOBALSETTINGNO_PROP = "GlobalSettingNo";
        public const string FIELDSECTIONNAME_PROP = "SectionName";
        public const string FIELDKEYNAME_PROP = "KeyName";
        public const string FIELDKEYVALUE_PROP = "KeyValue";
    }
}
