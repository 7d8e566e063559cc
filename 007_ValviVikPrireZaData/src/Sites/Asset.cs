/*
 * Asset is a persistable record with four values: a number that serves as its primary key, an ID,
 * a description and a location. Its public properties store a new value only when it differs from
 * the current one, reporting the change before and after the store. The IObjectHelper indexer
 * reads and writes the same backing fields by their field-name strings, and the primary-key
 * overrides name and return one of those fields. AssetSchema supplies the property-name strings
 * that the setters pass along.
 */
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
    /// An asset (machine or tool location) that work orders and tags name.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class Asset : PersistBase<Asset>,
        WelsaZa.IObjectHelper
    {
        #region AssetNo

        /// <summary>
        /// Gets or sets the value for <see cref="AssetNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AssetSchema.AssetNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Asset", 0)]
        public Int32 AssetNo
        {
            get { return _assetNo; }
            set
            {
                // Assigning the value already held does nothing, and neither notification is
                // raised. The string setters below use the string equality operator, which
                // compares contents rather than references.
                if (_assetNo != value)
                {
                    // The old value and the backing field's name are passed before the field is
                    // overwritten. PropertyHasChanged gets the property name afterwards, so the
                    // two calls bracket the store in that order.
                    OnPropertyChanging(AssetSchema.FIELDASSETNO_PROP, _assetNo, "_assetNo");
                    _assetNo = value;
                    PropertyHasChanged(AssetSchema.FIELDASSETNO_PROP);
                }
            }
        }

        #endregion

        #region AssetID

        /// <summary>
        /// Gets or sets the value for <see cref="AssetID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AssetSchema.AssetID"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Asset ID", 1)]
        public String AssetID
        {
            get { return _assetID; }
            set
            {
                if (_assetID != value)
                {
                    OnPropertyChanging(AssetSchema.FIELDASSETID_PROP, _assetID, "_assetID");
                    _assetID = value;
                    PropertyHasChanged(AssetSchema.FIELDASSETID_PROP);
                }
            }
        }

        #endregion

        #region AssetDescription

        /// <summary>
        /// Gets or sets the value for <see cref="AssetDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AssetSchema.AssetDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 2)]
        public String AssetDescription
        {
            get { return _assetDescription; }
            set
            {
                if (_assetDescription != value)
                {
                    OnPropertyChanging(AssetSchema.FIELDASSETDESCRIPTION_PROP, _assetDescription, "_assetDescription");
                    _assetDescription = value;
                    PropertyHasChanged(AssetSchema.FIELDASSETDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region AssetLocation

        /// <summary>
        /// Gets or sets the value for <see cref="AssetLocation"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.AssetSchema.AssetLocation"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Location", 3)]
        public String AssetLocation
        {
            get { return _assetLocation; }
            set
            {
                if (_assetLocation != value)
                {
                    OnPropertyChanging(AssetSchema.FIELDASSETLOCATION_PROP, _assetLocation, "_assetLocation");
                    _assetLocation = value;
                    PropertyHasChanged(AssetSchema.FIELDASSETLOCATION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// Each field's name also appears as a string in the indexer cases and in
        /// GetPrimaryKeyMember, so renaming a field means changing those strings as well.
        /// </summary>
        private Int32 _assetNo;//: IntegerField;
        private String _assetID;//: StringField;
        private String _assetDescription;//: StringField;
        private String _assetLocation;//: StringField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the current number boxed as an object. An Asset that was never assigned a number
        /// returns 0.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _assetNo;
        }

        /// <summary>
        /// Returns "_assetNo", which the indexer accepts as a key, so the primary key can be read
        /// and written by this name through it.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_assetNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Reaches the fields directly and skips the property setters, so nothing set here goes
        /// through their equality check or change notifications.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_assetNo":
                        return _assetNo;
                    case "_assetID":
                        return _assetID;
                    case "_assetDescription":
                        return _assetDescription;
                    case "_assetLocation":
                        return _assetLocation;
                    default:
                        // Any other name is passed to IObjectHelperUnknownGet, and its result is
                        // returned unchanged.
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value leaves the field as it is: null for a string on a
                // new object, 0 for the number. Outside loading, a null is stored.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_assetNo":
                        // Convert accepts numeric or numeric-string values, so a boxed long 42 or
                        // the string "42" both become 42. A null that reaches this line outside
                        // loading becomes 0, and a value beyond the Int32 range throws
                        // OverflowException.
                        _assetNo = Convert.ToInt32(value);
                        break;
                    case "_assetID":
                        _assetID = (String)value;
                        break;
                    case "_assetDescription":
                        _assetDescription = (String)value;
                        break;
                    case "_assetLocation":
                        _assetLocation = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public Asset()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="Asset"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class AssetSchema
    {
        /// <summary>
        /// Each constant equals its property's name, and the setters pass these to both
        /// notification calls. A renamed property needs its constant changed to match.
        /// </summary>
        public const string FIELDASSETNO_PROP = "AssetNo";
        public const string FIELDASSETID_PROP = "AssetID";
        public const string FIELDASSETDESCRIPTION_PROP = "AssetDescription";
        public const string FIELDASSETLOCATION_PROP = "AssetLocation";
    }
}
