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
    /// A work order definition (template): description, type, status and owner of the orders made from it.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class WODef : PersistBase<WODef>,
        WelsaZa.IObjectHelper
    {
        #region WODefNo

        /// <summary>
        /// Gets or sets the value for <see cref="WODefNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WODefSchema.WODefNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 WODefNo
        {
            get { return _wODefNo; }
            set
            {
                if (_wODefNo != value)
                {
                    OnPropertyChanging(WODefSchema.FIELDWODEFNO_PROP, _wODefNo, "_wODefNo");
                    _wODefNo = value;
                    PropertyHasChanged(WODefSchema.FIELDWODEFNO_PROP);
                }
            }
        }

        #endregion

        #region WODefDescription

        /// <summary>
        /// Gets or sets the value for <see cref="WODefDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WODefSchema.WODefDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 0)]
        public String WODefDescription
        {
            get { return _wODefDescription; }
            set
            {
                if (_wODefDescription != value)
                {
                    OnPropertyChanging(WODefSchema.FIELDWODEFDESCRIPTION_PROP, _wODefDescription, "_wODefDescription");
                    _wODefDescription = value;
                    PropertyHasChanged(WODefSchema.FIELDWODEFDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region WOTypeNo

        /// <summary>
        /// Gets or sets the value for <see cref="WOTypeNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WODefSchema.WOTypeNo"/>.
        /// </summary>
        [DataMember]
        public Int16? WOTypeNo
        {
            get { return _wOTypeNo; }
            set
            {
                if (_wOTypeNo != value)
                {
                    OnPropertyChanging(WODefSchema.FIELDWOTYPENO_PROP, _wOTypeNo, "_wOTypeNo");
                    _wOTypeNo = value;
                    PropertyHasChanged(WODefSchema.FIELDWOTYPENO_PROP);
                }
            }
        }

        #endregion

        #region WOStatusNo

        /// <summary>
        /// Gets or sets the value for <see cref="WOStatusNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WODefSchema.WOStatusNo"/>.
        /// </summary>
        [DataMember]
        public Int16? WOStatusNo
        {
            get { return _wOStatusNo; }
            set
            {
                if (_wOStatusNo != value)
                {
                    OnPropertyChanging(WODefSchema.FIELDWOSTATUSNO_PROP, _wOStatusNo, "_wOStatusNo");
                    _wOStatusNo = value;
                    PropertyHasChanged(WODefSchema.FIELDWOSTATUSNO_PROP);
                }
            }
        }

        #endregion

        #region WODefOwner

        /// <summary>
        /// Gets or sets the value for <see cref="WODefOwner"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.WODefSchema.WODefOwner"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Owner", 1)]
        public String WODefOwner
        {
            get { return _wODefOwner; }
            set
            {
                if (_wODefOwner != value)
                {
                    OnPropertyChanging(WODefSchema.FIELDWODEFOWNER_PROP, _wODefOwner, "_wODefOwner");
                    _wODefOwner = value;
                    PropertyHasChanged(WODefSchema.FIELDWODEFOWNER_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _wODefNo;//: IntegerField;
        private String _wODefDescription;//: StringField;
        private Int16? _wOTypeNo;//: ShortField;
        private Int16? _wOStatusNo;//: ShortField;
        private String _wODefOwner;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _wODefNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_wODefNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_wODefNo":
                        return _wODefNo;
                    case "_wODefDescription":
                        return _wODefDescription;
                    case "_wOTypeNo":
                        return _wOTypeNo;
                    case "_wOStatusNo":
                        return _wOStatusNo;
                    case "_wODefOwner":
                        return _wODefOwner;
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
                    case "_wODefNo":
                        _wODefNo = Convert.ToInt32(value);
                        break;
                    case "_wODefDescription":
                        _wODefDescription = (String)value;
                        break;
                    case "_wOTypeNo":
                        _wOTypeNo = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_wOStatusNo":
                        _wOStatusNo = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_wODefOwner":
                        _wODefOwner = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public WODef()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="WODef"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class WODefSchema
    {
        public const string FIELDWODEFNO_PROP = "WODefNo";
        public const string FIELDWODEFDESCRIPTION_PROP = "WODefDescription";
        public const string FIELDWOTYPENO_PROP = "WOTypeNo";
        public const string FIELDWOSTATUSNO_PROP = "WOStatusNo";
        public const string FIELDWODEFOWNER_PROP = "WODefOwner";
    }
}
