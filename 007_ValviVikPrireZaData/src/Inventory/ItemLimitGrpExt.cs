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
    /// Item of an item limit group.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ItemLimitGrpExt : PersistBase<ItemLimitGrpExt>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpExtSchema.Id"/>.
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
                    OnPropertyChanging(ItemLimitGrpExtSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(ItemLimitGrpExtSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region ItemLimitGrpNo

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitGrpNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpExtSchema.ItemLimitGrpNo"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimitGrpNo
        {
            get { return _itemLimitGrpNo; }
            set
            {
                if (_itemLimitGrpNo != value)
                {
                    OnPropertyChanging(ItemLimitGrpExtSchema.FIELDITEMLIMITGRPNO_PROP, _itemLimitGrpNo, "_itemLimitGrpNo");
                    _itemLimitGrpNo = value;
                    PropertyHasChanged(ItemLimitGrpExtSchema.FIELDITEMLIMITGRPNO_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpExtSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(ItemLimitGrpExtSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(ItemLimitGrpExtSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private Int32? _itemLimitGrpNo;//: IntegerField;
        private String _itemNumber;//: StringField;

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
                    case "_itemNumber":
                        return _itemNumber;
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
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ItemLimitGrpExt()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ItemLimitGrpExt"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMLIMITGRPEXT.
    /// </summary>
    public static class ItemLimitGrpExtSchema
    {
        public const string TableName = "ITEMLIMITGRPEXT";

        public const string FIELDID_PROP = "Id";
        public const string FIELDITEMLIMITGRPNO_PROP = "ItemLimitGrpNo";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";

        public const string Id = "ID";
        public const string ItemLimitGrpNo = "ITEMLIMITGRPNO";
        public const string ItemNumber = "ITEMNUMBER";
    }
}
