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
    /// The routing row of a registered device (work station, vending machine, scan gun, ...): its key "RDC:&lt;DeviceId&gt;", the device, its type, the employee who registered it and whether it is inactive.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class DeviceRouting : PersistBase<DeviceRouting>,
        WelsaZa.IObjectHelper
    {
        #region DeviceRoutingKey

        /// <summary>
        /// Gets or sets the value for <see cref="DeviceRoutingKey"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DeviceRoutingSchema.DeviceRoutingKey"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public String DeviceRoutingKey
        {
            get { return _deviceRoutingKey; }
            set
            {
                if (_deviceRoutingKey != value)
                {
                    OnPropertyChanging(DeviceRoutingSchema.FIELDDEVICEROUTINGKEY_PROP, _deviceRoutingKey, "_deviceRoutingKey");
                    _deviceRoutingKey = value;
                    PropertyHasChanged(DeviceRoutingSchema.FIELDDEVICEROUTINGKEY_PROP);
                }
            }
        }

        #endregion

        #region DeviceId

        /// <summary>
        /// Gets or sets the value for <see cref="DeviceId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DeviceRoutingSchema.DeviceId"/>.
        /// </summary>
        [DataMember]
        public String DeviceId
        {
            get { return _deviceId; }
            set
            {
                if (_deviceId != value)
                {
                    OnPropertyChanging(DeviceRoutingSchema.FIELDDEVICEID_PROP, _deviceId, "_deviceId");
                    _deviceId = value;
                    PropertyHasChanged(DeviceRoutingSchema.FIELDDEVICEID_PROP);
                }
            }
        }

        #endregion

        #region EmployeeId

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DeviceRoutingSchema.EmployeeId"/>.
        /// </summary>
        [DataMember]
        public String EmployeeId
        {
            get { return _employeeId; }
            set
            {
                if (_employeeId != value)
                {
                    OnPropertyChanging(DeviceRoutingSchema.FIELDEMPLOYEEID_PROP, _employeeId, "_employeeId");
                    _employeeId = value;
                    PropertyHasChanged(DeviceRoutingSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region DeviceInactive

        /// <summary>
        /// Gets or sets the value for <see cref="DeviceInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DeviceRoutingSchema.DeviceInactive"/>.
        /// </summary>
        [DataMember]
        public Boolean? DeviceInactive
        {
            get { return _deviceInactive; }
            set
            {
                if (_deviceInactive != value)
                {
                    OnPropertyChanging(DeviceRoutingSchema.FIELDDEVICEINACTIVE_PROP, _deviceInactive, "_deviceInactive");
                    _deviceInactive = value;
                    PropertyHasChanged(DeviceRoutingSchema.FIELDDEVICEINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region DeviceType

        /// <summary>
        /// Gets or sets the value for <see cref="DeviceType"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DeviceRoutingSchema.DeviceType"/>.
        /// </summary>
        [DataMember]
        public Int32? DeviceType
        {
            get { return _deviceType; }
            set
            {
                if (_deviceType != value)
                {
                    OnPropertyChanging(DeviceRoutingSchema.FIELDDEVICETYPE_PROP, _deviceType, "_deviceType");
                    _deviceType = value;
                    PropertyHasChanged(DeviceRoutingSchema.FIELDDEVICETYPE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _deviceRoutingKey;
        private String _deviceId;
        private String _employeeId;
        private Boolean? _deviceInactive;
        private Int32? _deviceType;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _deviceRoutingKey;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_deviceRoutingKey";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_deviceRoutingKey":
                        return _deviceRoutingKey;
                    case "_deviceId":
                        return _deviceId;
                    case "_employeeId":
                        return _employeeId;
                    case "_deviceInactive":
                        return _deviceInactive;
                    case "_deviceType":
                        return _deviceType;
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
                    case "_deviceRoutingKey":
                        _deviceRoutingKey = (String)value;
                        break;
                    case "_deviceId":
                        _deviceId = (String)value;
                        break;
                    case "_employeeId":
                        _employeeId = (String)value;
                        break;
                    case "_deviceInactive":
                        _deviceInactive = (Boolean?)value;
                        break;
                    case "_deviceType":
                        _deviceType = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public DeviceRouting()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="DeviceRouting"/>, as PropertyHasChanged and the rules take them, and its columns.
    /// </summary>
    public static partial class DeviceRoutingSchema
    {
        public const string FIELDDEVICEROUTINGKEY_PROP = "DeviceRoutingKey";
        public const string FIELDDEVICEID_PROP = "DeviceId";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeId";
        public const string FIELDDEVICEINACTIVE_PROP = "DeviceInactive";
        public const string FIELDDEVICETYPE_PROP = "DeviceType";
        public const string DeviceRoutingKey = "DEVICEROUTINGKEY";
        public const string DeviceId = "DEVICEID";
        public const string EmployeeId = "EMPLOYEEID";
        public const string DeviceInactive = "DEVICEINACTIVE";
        public const string DeviceType = "DEVICETYPE";
    }
}
