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
    /// An allowed change of serial status, from FromStatus (Empty: the status as such) to ToStatus, with the flags that say what the change does.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class SerialStatusTransition : PersistBase<SerialStatusTransition>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusTransitionSchema.Id"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    OnPropertyChanging(SerialStatusTransitionSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(SerialStatusTransitionSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region FromStatus

        /// <summary>
        /// Gets or sets the value for <see cref="FromStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusTransitionSchema.FromStatus"/>.
        /// </summary>
        [DataMember]
        public GaugeStatuses FromStatus
        {
            get { return (GaugeStatuses)_fromStatus.GetValueOrDefault(); }
            set
            {
                Int32? newValue = (Int32?)(Int32)value;
                if (_fromStatus != newValue)
                {
                    OnPropertyChanging(SerialStatusTransitionSchema.FIELDFROMSTATUS_PROP, _fromStatus, "_fromStatus");
                    _fromStatus = newValue;
                    PropertyHasChanged(SerialStatusTransitionSchema.FIELDFROMSTATUS_PROP);
                }
            }
        }

        #endregion

        #region ToStatus

        /// <summary>
        /// Gets or sets the value for <see cref="ToStatus"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusTransitionSchema.ToStatus"/>.
        /// </summary>
        [DataMember]
        public GaugeStatuses ToStatus
        {
            get { return (GaugeStatuses)_toStatus.GetValueOrDefault(); }
            set
            {
                Int32? newValue = (Int32?)(Int32)value;
                if (_toStatus != newValue)
                {
                    OnPropertyChanging(SerialStatusTransitionSchema.FIELDTOSTATUS_PROP, _toStatus, "_toStatus");
                    _toStatus = newValue;
                    PropertyHasChanged(SerialStatusTransitionSchema.FIELDTOSTATUS_PROP);
                }
            }
        }

        #endregion

        #region Flags

        /// <summary>
        /// Gets or sets the value for <see cref="Flags"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusTransitionSchema.Flags"/>.
        /// </summary>
        [DataMember]
        public SerialStatusTransitionFlags Flags
        {
            get { return (SerialStatusTransitionFlags)_flags.GetValueOrDefault(); }
            set
            {
                Int64? newValue = (Int64?)(Int64)value;
                if (_flags != newValue)
                {
                    OnPropertyChanging(SerialStatusTransitionSchema.FIELDFLAGS_PROP, _flags, "_flags");
                    _flags = newValue;
                    PropertyHasChanged(SerialStatusTransitionSchema.FIELDFLAGS_PROP);
                }
            }
        }

        #endregion

        #region IsPrivileged

        /// <summary>
        /// Gets or sets the value for <see cref="IsPrivileged"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.SerialStatusTransitionSchema.IsPrivileged"/>.
        /// </summary>
        [DataMember]
        public Boolean IsPrivileged
        {
            get { return _isPrivileged; }
            set
            {
                if (_isPrivileged != value)
                {
                    OnPropertyChanging(SerialStatusTransitionSchema.FIELDISPRIVILEGED_PROP, _isPrivileged, "_isPrivileged");
                    _isPrivileged = value;
                    PropertyHasChanged(SerialStatusTransitionSchema.FIELDISPRIVILEGED_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private Int32? _fromStatus;//: IntegerField;
        private Int32? _toStatus;//: IntegerField;
        private Int64? _flags;//: LongField;
        private Boolean _isPrivileged;//: FlagField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _id;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_id";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_id":
                        return _id;
                    case "_fromStatus":
                        return _fromStatus;
                    case "_toStatus":
                        return _toStatus;
                    case "_flags":
                        return _flags;
                    case "_isPrivileged":
                        return _isPrivileged;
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
                    case "_id":
                        _id = (Int32)value;
                        break;
                    case "_fromStatus":
                        _fromStatus = (Int32?)value;
                        break;
                    case "_toStatus":
                        _toStatus = (Int32?)value;
                        break;
                    case "_flags":
                        _flags = (Int64?)value;
                        break;
                    case "_isPrivileged":
                        _isPrivileged = (Boolean)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public SerialStatusTransition()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="SerialStatusTransition"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table SERIALSTATUSTRANSITION.
    /// </summary>
    public static class SerialStatusTransitionSchema
    {
        public const string TableName = "SERIALSTATUSTRANSITION";

        public const string FIELDID_PROP = "Id";
        public const string FIELDFROMSTATUS_PROP = "FromStatus";
        public const string FIELDTOSTATUS_PROP = "ToStatus";
        public const string FIELDFLAGS_PROP = "Flags";
        public const string FIELDISPRIVILEGED_PROP = "IsPrivileged";

        public const string Id = "ID";
        public const string FromStatus = "FROMSTATUS";
        public const string ToStatus = "TOSTATUS";
        public const string Flags = "FLAGS";
        public const string IsPrivileged = "ISPRIVILEGED";
    }
}
