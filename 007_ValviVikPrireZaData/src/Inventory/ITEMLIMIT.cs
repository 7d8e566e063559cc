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
    /// Issue limit of an item for a craft code: at most ItemLimit items per ItemLimitInterval.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ITEMLIMIT : PersistBase<ITEMLIMIT>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitSchema.Id"/>.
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
                    OnPropertyChanging(ItemLimitSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(ItemLimitSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 0)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(ItemLimitSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(ItemLimitSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region CraftCode

        /// <summary>
        /// Gets or sets the value for <see cref="CraftCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitSchema.CraftCode"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Craft Code", 1)]
        public String CraftCode
        {
            get { return _craftCode; }
            set
            {
                if (_craftCode != value)
                {
                    OnPropertyChanging(ItemLimitSchema.FIELDCRAFTCODE_PROP, _craftCode, "_craftCode");
                    _craftCode = value;
                    PropertyHasChanged(ItemLimitSchema.FIELDCRAFTCODE_PROP);
                }
            }
        }

        #endregion

        #region ItemLimit

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitSchema.ItemLimit"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Limit", 2)]
        public Int32? ItemLimit
        {
            get { return _itemLimit; }
            set
            {
                if (_itemLimit != value)
                {
                    OnPropertyChanging(ItemLimitSchema.FIELDITEMLIMIT_PROP, _itemLimit, "_itemLimit");
                    _itemLimit = value;
                    PropertyHasChanged(ItemLimitSchema.FIELDITEMLIMIT_PROP);
                }
            }
        }

        #endregion

        #region ItemLimitInterval

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitInterval"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitSchema.ItemLimitInterval"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimitInterval
        {
            get { return _itemLimitInterval; }
            set
            {
                if (_itemLimitInterval != value)
                {
                    OnPropertyChanging(ItemLimitSchema.FIELDITEMLIMITINTERVAL_PROP, _itemLimitInterval, "_itemLimitInterval");
                    _itemLimitInterval = value;
                    PropertyHasChanged(ItemLimitSchema.FIELDITEMLIMITINTERVAL_PROP);
                }
            }
        }

        #endregion

        #region ItemLimitOption

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitSchema.ItemLimitOption"/>.
        /// </summary>
        [DataMember]
        public Byte? ItemLimitOption
        {
            get { return _itemLimitOption; }
            set
            {
                if (_itemLimitOption != value)
                {
                    OnPropertyChanging(ItemLimitSchema.FIELDITEMLIMITOPTION_PROP, _itemLimitOption, "_itemLimitOption");
                    _itemLimitOption = value;
                    PropertyHasChanged(ItemLimitSchema.FIELDITEMLIMITOPTION_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _itemNumber;//: StringField;
        private String _craftCode;//: StringField;
        private Int32? _itemLimit;//: IntegerField;
        private Int32? _itemLimitInterval;//: IntegerField;
        private Byte? _itemLimitOption;//: ByteField;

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
                    case "_itemNumber":
                        return _itemNumber;
                    case "_craftCode":
                        return _craftCode;
                    case "_itemLimit":
                        return _itemLimit;
                    case "_itemLimitInterval":
                        return _itemLimitInterval;
                    case "_itemLimitOption":
                        return _itemLimitOption;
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
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_craftCode":
                        _craftCode = (String)value;
                        break;
                    case "_itemLimit":
                        _itemLimit = (Int32?)value;
                        break;
                    case "_itemLimitInterval":
                        _itemLimitInterval = (Int32?)value;
                        break;
                    case "_itemLimitOption":
                        _itemLimitOption = (Byte?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ITEMLIMIT()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ITEMLIMIT"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMLIMIT.
    /// </summary>
    public static class ItemLimitSchema
    {
        public const string TableName = "ITEMLIMIT";

        public const string FIELDID_PROP = "Id";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDCRAFTCODE_PROP = "CraftCode";
        public const string FIELDITEMLIMIT_PROP = "ItemLimit";
        public const string FIELDITEMLIMITINTERVAL_PROP = "ItemLimitInterval";
        public const string FIELDITEMLIMITOPTION_PROP = "ItemLimitOption";

        public const string Id = "ID";
        public const string ItemNumber = "ITEMNUMBER";
        public const string CraftCode = "CRAFTCODE";
        public const string ItemLimit = "ITEMLIMIT";
        public const string ItemLimitInterval = "ITEMLIMITINTERVAL";
        public const string ItemLimitOption = "ITEMLIMITOPTION";
    }
}
