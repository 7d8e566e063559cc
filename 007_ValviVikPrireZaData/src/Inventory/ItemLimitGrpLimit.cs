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
    /// Limit of an item limit group for one craft code.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ItemLimitGrpLimit : PersistBase<ItemLimitGrpLimit>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpLimitSchema.Id"/>.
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
                    OnPropertyChanging(ItemLimitGrpLimitSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(ItemLimitGrpLimitSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region ItemLimitGrpNo

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitGrpNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpLimitSchema.ItemLimitGrpNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimitGrpNo
        {
            get { return _itemLimitGrpNo; }
            set
            {
                if (_itemLimitGrpNo != value)
                {
                    OnPropertyChanging(ItemLimitGrpLimitSchema.FIELDITEMLIMITGRPNO_PROP, _itemLimitGrpNo, "_itemLimitGrpNo");
                    _itemLimitGrpNo = value;
                    PropertyHasChanged(ItemLimitGrpLimitSchema.FIELDITEMLIMITGRPNO_PROP);
                }
            }
        }

        #endregion

        #region CraftCode

        /// <summary>
        /// Gets or sets the value for <see cref="CraftCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpLimitSchema.CraftCode"/>.
        /// </summary>
        [DataMember]
        public String CraftCode
        {
            get { return _craftCode; }
            set
            {
                if (_craftCode != value)
                {
                    OnPropertyChanging(ItemLimitGrpLimitSchema.FIELDCRAFTCODE_PROP, _craftCode, "_craftCode");
                    _craftCode = value;
                    PropertyHasChanged(ItemLimitGrpLimitSchema.FIELDCRAFTCODE_PROP);
                }
            }
        }

        #endregion

        #region ItemLimit

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpLimitSchema.ItemLimit"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimit
        {
            get { return _itemLimit; }
            set
            {
                if (_itemLimit != value)
                {
                    OnPropertyChanging(ItemLimitGrpLimitSchema.FIELDITEMLIMIT_PROP, _itemLimit, "_itemLimit");
                    _itemLimit = value;
                    PropertyHasChanged(ItemLimitGrpLimitSchema.FIELDITEMLIMIT_PROP);
                }
            }
        }

        #endregion

        #region ItemLimitInterval

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitInterval"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpLimitSchema.ItemLimitInterval"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimitInterval
        {
            get { return _itemLimitInterval; }
            set
            {
                if (_itemLimitInterval != value)
                {
                    OnPropertyChanging(ItemLimitGrpLimitSchema.FIELDITEMLIMITINTERVAL_PROP, _itemLimitInterval, "_itemLimitInterval");
                    _itemLimitInterval = value;
                    PropertyHasChanged(ItemLimitGrpLimitSchema.FIELDITEMLIMITINTERVAL_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private Int32? _itemLimitGrpNo;//: IntegerField;
        private String _craftCode;//: StringField;
        private Int32? _itemLimit;//: IntegerField;
        private Int32? _itemLimitInterval;//: IntegerField;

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
                    case "_itemLimitGrpNo":
                        return _itemLimitGrpNo;
                    case "_craftCode":
                        return _craftCode;
                    case "_itemLimit":
                        return _itemLimit;
                    case "_itemLimitInterval":
                        return _itemLimitInterval;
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
                    case "_itemLimitGrpNo":
                        _itemLimitGrpNo = (Int32?)value;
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
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ItemLimitGrpLimit()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ItemLimitGrpLimit"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMLIMITGRPLIMIT.
    /// </summary>
    public static class ItemLimitGrpLimitSchema
    {
        public const string TableName = "ITEMLIMITGRPLIMIT";

        public const string FIELDID_PROP = "Id";
        public const string FIELDITEMLIMITGRPNO_PROP = "ItemLimitGrpNo";
        public const string FIELDCRAFTCODE_PROP = "CraftCode";
        public const string FIELDITEMLIMIT_PROP = "ItemLimit";
        public const string FIELDITEMLIMITINTERVAL_PROP = "ItemLimitInterval";

        public const string Id = "ID";
        public const string ItemLimitGrpNo = "ITEMLIMITGRPNO";
        public const string CraftCode = "CRAFTCODE";
        public const string ItemLimit = "ITEMLIMIT";
        public const string ItemLimitInterval = "ITEMLIMITINTERVAL";
    }
}
