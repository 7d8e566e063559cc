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
    /// A common item (common numbering across sites): the item number and descriptions that the items (INVENTRY.CINO) and bins of every site share.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CommonItem : PersistBase<CommonItem>,
        WelsaZa.IObjectHelper
    {
        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CommonItemSchema.CINo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(CommonItemSchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(CommonItemSchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region CINumber

        /// <summary>
        /// Gets or sets the value for <see cref="CINumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CommonItemSchema.CINumber"/>.
        /// </summary>
        [DataMember]
        public String CINumber
        {
            get { return _cINumber; }
            set
            {
                if (_cINumber != value)
                {
                    OnPropertyChanging(CommonItemSchema.FIELDCINUMBER_PROP, _cINumber, "_cINumber");
                    _cINumber = value;
                    PropertyHasChanged(CommonItemSchema.FIELDCINUMBER_PROP);
                }
            }
        }

        #endregion

        #region CIDescription1

        /// <summary>
        /// Gets or sets the value for <see cref="CIDescription1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CommonItemSchema.CIDescription1"/>.
        /// </summary>
        [DataMember]
        public String CIDescription1
        {
            get { return _cIDescription1; }
            set
            {
                if (_cIDescription1 != value)
                {
                    OnPropertyChanging(CommonItemSchema.FIELDCIDESCRIPTION1_PROP, _cIDescription1, "_cIDescription1");
                    _cIDescription1 = value;
                    PropertyHasChanged(CommonItemSchema.FIELDCIDESCRIPTION1_PROP);
                }
            }
        }

        #endregion

        #region CIDescription2

        /// <summary>
        /// Gets or sets the value for <see cref="CIDescription2"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CommonItemSchema.CIDescription2"/>.
        /// </summary>
        [DataMember]
        public String CIDescription2
        {
            get { return _cIDescription2; }
            set
            {
                if (_cIDescription2 != value)
                {
                    OnPropertyChanging(CommonItemSchema.FIELDCIDESCRIPTION2_PROP, _cIDescription2, "_cIDescription2");
                    _cIDescription2 = value;
                    PropertyHasChanged(CommonItemSchema.FIELDCIDESCRIPTION2_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _cINo;
        private String _cINumber;
        private String _cIDescription1;
        private String _cIDescription2;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _cINo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_cINo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_cINo":
                        return _cINo;
                    case "_cINumber":
                        return _cINumber;
                    case "_cIDescription1":
                        return _cIDescription1;
                    case "_cIDescription2":
                        return _cIDescription2;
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
                    case "_cINo":
                        _cINo = (Int32)value;
                        break;
                    case "_cINumber":
                        _cINumber = (String)value;
                        break;
                    case "_cIDescription1":
                        _cIDescription1 = (String)value;
                        break;
                    case "_cIDescription2":
                        _cIDescription2 = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public CommonItem()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="CommonItem"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class CommonItemSchema
    {
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDCINUMBER_PROP = "CINumber";
        public const string FIELDCIDESCRIPTION1_PROP = "CIDescription1";
        public const string FIELDCIDESCRIPTION2_PROP = "CIDescription2";
        public const string CINo = "CINO";
        public const string CINumber = "CINUMBER";
        public const string CIDescription1 = "CIDESCRIPTION1";
        public const string CIDescription2 = "CIDESCRIPTION2";
    }
}
