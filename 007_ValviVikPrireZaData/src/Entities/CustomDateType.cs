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
    /// A kind of custom date range (fiscal period, shift week, ...): its number, which CUSTOMDATERANGE.RANGETYPE holds, and its description, which the "This ..." and "Last ..." date selections name.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CustomDateType : PersistBase<CustomDateType>,
        WelsaZa.IObjectHelper
    {
        #region CustomDateTypeNo

        /// <summary>
        /// Gets or sets the value for <see cref="CustomDateTypeNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CustomDateTypeSchema.CustomDateTypeNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 CustomDateTypeNo
        {
            get { return _customDateTypeNo; }
            set
            {
                if (_customDateTypeNo != value)
                {
                    OnPropertyChanging(CustomDateTypeSchema.FIELDCUSTOMDATETYPENO_PROP, _customDateTypeNo, "_customDateTypeNo");
                    _customDateTypeNo = value;
                    PropertyHasChanged(CustomDateTypeSchema.FIELDCUSTOMDATETYPENO_PROP);
                }
            }
        }

        #endregion

        #region TypeDescription

        /// <summary>
        /// Gets or sets the value for <see cref="TypeDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CustomDateTypeSchema.TypeDescription"/>.
        /// </summary>
        [DataMember]
        public String TypeDescription
        {
            get { return _typeDescription; }
            set
            {
                if (_typeDescription != value)
                {
                    OnPropertyChanging(CustomDateTypeSchema.FIELDTYPEDESCRIPTION_PROP, _typeDescription, "_typeDescription");
                    _typeDescription = value;
                    PropertyHasChanged(CustomDateTypeSchema.FIELDTYPEDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _customDateTypeNo;
        private String _typeDescription;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _customDateTypeNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_customDateTypeNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_customDateTypeNo":
                        return _customDateTypeNo;
                    case "_typeDescription":
                        return _typeDescription;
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
                    case "_customDateTypeNo":
                        _customDateTypeNo = (Int32)value;
                        break;
                    case "_typeDescription":
                        _typeDescription = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public CustomDateType()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="CustomDateType"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class CustomDateTypeSchema
    {
        public const string FIELDCUSTOMDATETYPENO_PROP = "CustomDateTypeNo";
        public const string FIELDTYPEDESCRIPTION_PROP = "TypeDescription";
        public const string CustomDateTypeNo = "CUSTOMDATETYPENO";
        public const string TypeDescription = "TYPEDESCRIPTION";
    }
}
