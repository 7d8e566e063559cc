/*
 * Maps one row linking a report number to a function id, keyed by ReportSecurityNo, in the same
 * layout as the other persisted classes. Public properties notify only on a real change, and an
 * IObjectHelper indexer reads and writes the private fields by name without notification.
 * Primary-key overrides return the key value and its field name. All three fields are non-nullable
 * Int32, so there is no null state to tell apart from zero.
 */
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
    /// A function a report needs.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ReportSecurity : PersistBase<ReportSecurity>,
        WelsaZa.IObjectHelper
    {
        #region ReportSecurityNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReportSecurityNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportSecuritySchema.ReportSecurityNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ReportSecurityNo
        {
            get { return _reportSecurityNo; }
            set
            {
                if (_reportSecurityNo != value)
                {
                    OnPropertyChanging(ReportSecuritySchema.FIELDREPORTSECURITYNO_PROP, _reportSecurityNo, "_reportSecurityNo");
                    _reportSecurityNo = value;
                    PropertyHasChanged(ReportSecuritySchema.FIELDREPORTSECURITYNO_PROP);
                }
            }
        }

        #endregion

        #region ReportNo

        /// <summary>
        /// Gets or sets the value for <see cref="ReportNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportSecuritySchema.ReportNo"/>.
        /// </summary>
        [DataMember]
        public Int32 ReportNo
        {
            get { return _reportNo; }
            set
            {
                // A new object starts with every field at 0, so setting ReportNo to 0 on it raises
                // nothing. Setting 5 calls OnPropertyChanging with old value 0 and then
                // PropertyHasChanged.
                if (_reportNo != value)
                {
                    OnPropertyChanging(ReportSecuritySchema.FIELDREPORTNO_PROP, _reportNo, "_reportNo");
                    _reportNo = value;
                    PropertyHasChanged(ReportSecuritySchema.FIELDREPORTNO_PROP);
                }
            }
        }

        #endregion

        #region FunctionId

        /// <summary>
        /// Gets or sets the value for <see cref="FunctionId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ReportSecuritySchema.FunctionId"/>.
        /// </summary>
        [DataMember]
        public Int32 FunctionId
        {
            get { return _functionId; }
            set
            {
                if (_functionId != value)
                {
                    OnPropertyChanging(ReportSecuritySchema.FIELDFUNCTIONID_PROP, _functionId, "_functionId");
                    _functionId = value;
                    PropertyHasChanged(ReportSecuritySchema.FIELDFUNCTIONID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _reportSecurityNo;//: IntegerField;
        private Int32 _reportNo;//: IntegerField;
        private Int32 _functionId;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the key boxed as object; an unsaved object gives 0 here, since the constructor
        /// sets nothing.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _reportSecurityNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // This string must equal the _reportSecurityNo case in the indexer, so the key can be
            // read and written through IObjectHelper by the name returned here.
            return "_reportSecurityNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Returns each field boxed; unknown names go to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_reportSecurityNo":
                        return _reportSecurityNo;
                    case "_reportNo":
                        return _reportNo;
                    case "_functionId":
                        return _functionId;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null arriving while IsLoading is true is ignored, leaving the field at its
                // current value (0 on a new object). Without this check, every case below would
                // throw NullReferenceException, since each unboxes to non-nullable Int32.
                if (value == null && IsLoading)
                {
                    return;
                }
                // These are direct field writes, so neither OnPropertyChanging nor
                // PropertyHasChanged is raised. An unmatched name is passed on to
                // IObjectHelperUnknownSet with the value unchanged.
                switch (memberName)
                {
                    case "_reportSecurityNo":
                        _reportSecurityNo = (Int32)value;
                        break;
                    case "_reportNo":
                        _reportNo = (Int32)value;
                        break;
                    case "_functionId":
                        _functionId = (Int32)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public ReportSecurity()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="ReportSecurity"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ReportSecuritySchema
    {
        public const string FIELDREPORTSECURITYNO_PROP = "ReportSecurityNo";
        public const string FIELDREPORTNO_PROP = "ReportNo";
        public const string FIELDFUNCTIONID_PROP = "FunctionId";
    }
}
