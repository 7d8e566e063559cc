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
    /// View: the limits that item limit groups put on each of their items, per craft code.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class VGrpItemLimit : PersistBase<VGrpItemLimit>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region ItemLimitGrpNo

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitGrpNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VGrpItemLimitSchema.ItemLimitGrpNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        public Int32 ItemLimitGrpNo
        {
            get { return _itemLimitGrpNo; }
            set
            {
                if (_itemLimitGrpNo != value)
                {
                    OnPropertyChanging(VGrpItemLimitSchema.FIELDITEMLIMITGRPNO_PROP, _itemLimitGrpNo, "_itemLimitGrpNo");
                    _itemLimitGrpNo = value;
                    PropertyHasChanged(VGrpItemLimitSchema.FIELDITEMLIMITGRPNO_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VGrpItemLimitSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(VGrpItemLimitSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(VGrpItemLimitSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region CraftCode

        /// <summary>
        /// Gets or sets the value for <see cref="CraftCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VGrpItemLimitSchema.CraftCode"/>.
        /// </summary>
        [DataMember]
        public String CraftCode
        {
            get { return _craftCode; }
            set
            {
                if (_craftCode != value)
                {
                    OnPropertyChanging(VGrpItemLimitSchema.FIELDCRAFTCODE_PROP, _craftCode, "_craftCode");
                    _craftCode = value;
                    PropertyHasChanged(VGrpItemLimitSchema.FIELDCRAFTCODE_PROP);
                }
            }
        }

        #endregion

        #region ItemLimit

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimit"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VGrpItemLimitSchema.ItemLimit"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimit
        {
            get { return _itemLimit; }
            set
            {
                if (_itemLimit != value)
                {
                    OnPropertyChanging(VGrpItemLimitSchema.FIELDITEMLIMIT_PROP, _itemLimit, "_itemLimit");
                    _itemLimit = value;
                    PropertyHasChanged(VGrpItemLimitSchema.FIELDITEMLIMIT_PROP);
                }
            }
        }

        #endregion

        #region ItemLimitInterval

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitInterval"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VGrpItemLimitSchema.ItemLimitInterval"/>.
        /// </summary>
        [DataMember]
        public Int32? ItemLimitInterval
        {
            get { return _itemLimitInterval; }
            set
            {
                if (_itemLimitInterval != value)
                {
                    OnPropertyChanging(VGrpItemLimitSchema.FIELDITEMLIMITINTERVAL_PROP, _itemLimitInterval, "_itemLimitInterval");
                    _itemLimitInterval = value;
                    PropertyHasChanged(VGrpItemLimitSchema.FIELDITEMLIMITINTERVAL_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _itemLimitGrpNo;//: IntegerField;
        private String _itemNumber;//: StringField;
        private String _craftCode;//: StringField;
        private Int32? _itemLimit;//: IntegerField;
        private Int32? _itemLimitInterval;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _itemLimitGrpNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_itemLimitGrpNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_itemLimitGrpNo":
                        return _itemLimitGrpNo;
                    case "_itemNumber":
                        return _itemNumber;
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
                    case "_itemLimitGrpNo":
                        _itemLimitGrpNo = (Int32)value;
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
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public VGrpItemLimit()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="VGrpItemLimit"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table VGRPITEMLIMIT.
    /// </summary>
    public static class VGrpItemLimitSchema
    {
        public const string TableName = "VGRPITEMLIMIT";

        public const string FIELDITEMLIMITGRPNO_PROP = "ItemLimitGrpNo";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDCRAFTCODE_PROP = "CraftCode";
        public const string FIELDITEMLIMIT_PROP = "ItemLimit";
        public const string FIELDITEMLIMITINTERVAL_PROP = "ItemLimitInterval";

        public const string ItemLimitGrpNo = "ITEMLIMITGRPNO";
        public const string ItemNumber = "ITEMNUMBER";
        public const string CraftCode = "CRAFTCODE";
        public const string ItemLimit = "ITEMLIMIT";
        public const string ItemLimitInterval = "ITEMLIMITINTERVAL";
    }
}
