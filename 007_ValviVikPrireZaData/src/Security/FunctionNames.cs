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
    /// A permission: FUNCTIONGRPNAME and FUNCTIONNAME, named "Group:Function" by callers. A row without FUNCTIONNAME stands for its whole group.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class FunctionNames : PersistBase<FunctionNames>,
        WelsaZa.IObjectHelper
    {
        #region FunctionId

        /// <summary>
        /// Gets or sets the value for <see cref="FunctionId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.FunctionNamesSchema.FunctionId"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public Int32 FunctionId
        {
            get { return _functionId; }
            set
            {
                if (_functionId != value)
                {
                    OnPropertyChanging(FunctionNamesSchema.FIELDFUNCTIONID_PROP, _functionId, "_functionId");
                    _functionId = value;
                    PropertyHasChanged(FunctionNamesSchema.FIELDFUNCTIONID_PROP);
                }
            }
        }

        #endregion

        #region FunctionGrpName

        /// <summary>
        /// Gets or sets the value for <see cref="FunctionGrpName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.FunctionNamesSchema.FunctionGrpName"/>.
        /// </summary>
        [DataMember]
        public String FunctionGrpName
        {
            get { return _functionGrpName; }
            set
            {
                if (_functionGrpName != value)
                {
                    OnPropertyChanging(FunctionNamesSchema.FIELDFUNCTIONGRPNAME_PROP, _functionGrpName, "_functionGrpName");
                    _functionGrpName = value;
                    PropertyHasChanged(FunctionNamesSchema.FIELDFUNCTIONGRPNAME_PROP);
                }
            }
        }

        #endregion

        #region FunctionName

        /// <summary>
        /// Gets or sets the value for <see cref="FunctionName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.FunctionNamesSchema.FunctionName"/>.
        /// </summary>
        [DataMember]
        public String FunctionName
        {
            get { return _functionName; }
            set
            {
                if (_functionName != value)
                {
                    OnPropertyChanging(FunctionNamesSchema.FIELDFUNCTIONNAME_PROP, _functionName, "_functionName");
                    _functionName = value;
                    PropertyHasChanged(FunctionNamesSchema.FIELDFUNCTIONNAME_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _functionId;//: IntegerField;
        private String _functionGrpName;//: StringField;
        private String _functionName;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _functionId;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_functionId";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_functionId":
                        return _functionId;
                    case "_functionGrpName":
                        return _functionGrpName;
                    case "_functionName":
                        return _functionName;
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
                    case "_functionId":
                        _functionId = (Int32)value;
                        break;
                    case "_functionGrpName":
                        _functionGrpName = (String)value;
                        break;
                    case "_functionName":
                        _functionName = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public FunctionNames()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="FunctionNames"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class FunctionNamesSchema
    {
        public const string FIELDFUNCTIONID_PROP = "FunctionId";
        public const string FIELDFUNCTIONGRPNAME_PROP = "FunctionGrpName";
        public const string FIELDFUNCTIONNAME_PROP = "FunctionName";
    }
}
