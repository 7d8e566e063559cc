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
    /// Space tracking of a crib: capacity, free space and what happens when it runs out.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class CribSpace : PersistBase<CribSpace>,
        WelsaZa.IObjectHelper
    {
        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSpaceSchema.Crib"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public Int32 Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(CribSpaceSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(CribSpaceSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region Capacity

        /// <summary>
        /// Gets or sets the value for <see cref="Capacity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSpaceSchema.Capacity"/>.
        /// </summary>
        [DataMember]
        public Int32? Capacity
        {
            get { return _capacity; }
            set
            {
                if (_capacity != value)
                {
                    OnPropertyChanging(CribSpaceSchema.FIELDCAPACITY_PROP, _capacity, "_capacity");
                    _capacity = value;
                    PropertyHasChanged(CribSpaceSchema.FIELDCAPACITY_PROP);
                }
            }
        }

        #endregion

        #region FreeSpace

        /// <summary>
        /// Gets or sets the value for <see cref="FreeSpace"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSpaceSchema.FreeSpace"/>.
        /// </summary>
        [DataMember]
        public Int16? FreeSpace
        {
            get { return _freeSpace; }
            set
            {
                if (_freeSpace != value)
                {
                    OnPropertyChanging(CribSpaceSchema.FIELDFREESPACE_PROP, _freeSpace, "_freeSpace");
                    _freeSpace = value;
                    PropertyHasChanged(CribSpaceSchema.FIELDFREESPACE_PROP);
                }
            }
        }

        #endregion

        #region StopOrderingOption

        /// <summary>
        /// Gets or sets the value for <see cref="StopOrderingOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSpaceSchema.StopOrderingOption"/>.
        /// </summary>
        [DataMember]
        public Int32? StopOrderingOption
        {
            get { return _stopOrderingOption; }
            set
            {
                if (_stopOrderingOption != value)
                {
                    OnPropertyChanging(CribSpaceSchema.FIELDSTOPORDERINGOPTION_PROP, _stopOrderingOption, "_stopOrderingOption");
                    _stopOrderingOption = value;
                    PropertyHasChanged(CribSpaceSchema.FIELDSTOPORDERINGOPTION_PROP);
                }
            }
        }

        #endregion

        #region AutoDeleteOption

        /// <summary>
        /// Gets or sets the value for <see cref="AutoDeleteOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CribSpaceSchema.AutoDeleteOption"/>.
        /// </summary>
        [DataMember]
        public Int32? AutoDeleteOption
        {
            get { return _autoDeleteOption; }
            set
            {
                if (_autoDeleteOption != value)
                {
                    OnPropertyChanging(CribSpaceSchema.FIELDAUTODELETEOPTION_PROP, _autoDeleteOption, "_autoDeleteOption");
                    _autoDeleteOption = value;
                    PropertyHasChanged(CribSpaceSchema.FIELDAUTODELETEOPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _crib;//: IntegerField;
        private Int32? _capacity;//: IntegerField;
        private Int16? _freeSpace;//: ShortField;
        private Int32? _stopOrderingOption;//: IntegerField;
        private Int32? _autoDeleteOption;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _crib;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_crib";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_crib":
                        return _crib;
                    case "_capacity":
                        return _capacity;
                    case "_freeSpace":
                        return _freeSpace;
                    case "_stopOrderingOption":
                        return _stopOrderingOption;
                    case "_autoDeleteOption":
                        return _autoDeleteOption;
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
                    case "_crib":
                        _crib = Convert.ToInt32(value);
                        break;
                    case "_capacity":
                        _capacity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_freeSpace":
                        _freeSpace = value == null ? (Int16?)null : Convert.ToInt16(value);
                        break;
                    case "_stopOrderingOption":
                        _stopOrderingOption = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_autoDeleteOption":
                        _autoDeleteOption = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public CribSpace()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="CribSpace"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class CribSpaceSchema
    {
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDCAPACITY_PROP = "Capacity";
        public const string FIELDFREESPACE_PROP = "FreeSpace";
        public const string FIELDSTOPORDERINGOPTION_PROP = "StopOrderingOption";
        public const string FIELDAUTODELETEOPTION_PROP = "AutoDeleteOption";
    }
}
