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
    /// Item class and the issue restriction it puts on its items.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ITEMCLASS : PersistBase<ITEMCLASS>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region ItemClass

        /// <summary>
        /// Gets or sets the value for <see cref="ItemClass"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemClassSchema.ItemClass"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Class", 0)]
        public String ItemClass
        {
            get { return _itemClass; }
            set
            {
                if (_itemClass != value)
                {
                    OnPropertyChanging(ItemClassSchema.FIELDITEMCLASS_PROP, _itemClass, "_itemClass");
                    _itemClass = value;
                    PropertyHasChanged(ItemClassSchema.FIELDITEMCLASS_PROP);
                }
            }
        }

        #endregion

        #region Description

        /// <summary>
        /// Gets or sets the value for <see cref="Description"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemClassSchema.Description"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging(ItemClassSchema.FIELDDESCRIPTION_PROP, _description, "_description");
                    _description = value;
                    PropertyHasChanged(ItemClassSchema.FIELDDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region ItemRestrictionOption

        /// <summary>
        /// Gets or sets the value for <see cref="ItemRestrictionOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemClassSchema.ItemRestrictionOption"/>.
        /// </summary>
        [DataMember]
        public Byte? ItemRestrictionOption
        {
            get { return _itemRestrictionOption; }
            set
            {
                if (_itemRestrictionOption != value)
                {
                    OnPropertyChanging(ItemClassSchema.FIELDITEMRESTRICTIONOPTION_PROP, _itemRestrictionOption, "_itemRestrictionOption");
                    _itemRestrictionOption = value;
                    PropertyHasChanged(ItemClassSchema.FIELDITEMRESTRICTIONOPTION_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _itemClass;//: StringField;
        private String _description;//: StringField;
        private Byte? _itemRestrictionOption;//: ByteField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _itemClass;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_itemClass";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_itemClass":
                        return _itemClass;
                    case "_description":
                        return _description;
                    case "_itemRestrictionOption":
                        return _itemRestrictionOption;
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
                    case "_itemClass":
                        _itemClass = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    case "_itemRestrictionOption":
                        _itemRestrictionOption = (Byte?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ITEMCLASS()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ITEMCLASS"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMCLASS.
    /// </summary>
    public static class ItemClassSchema
    {
        public const string TableName = "ITEMCLASS";

        public const string FIELDITEMCLASS_PROP = "ItemClass";
        public const string FIELDDESCRIPTION_PROP = "Description";
        public const string FIELDITEMRESTRICTIONOPTION_PROP = "ItemRestrictionOption";

        public const string ItemClass = "ITEMCLASS";
        public const string Description = "DESCRIPTION";
        public const string ItemRestrictionOption = "ITEMRESTRICTIONOPTION";
    }
}
