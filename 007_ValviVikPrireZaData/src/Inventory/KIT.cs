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
    /// Component row of a kit: the component item and its quantity in kit item KitNumber.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class KIT : PersistBase<KIT>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region Id

        /// <summary>
        /// Gets or sets the value for <see cref="Id"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.Id"/>.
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
                    OnPropertyChanging(KitSchema.FIELDID_PROP, _id, "_id");
                    _id = value;
                    PropertyHasChanged(KitSchema.FIELDID_PROP);
                }
            }
        }

        #endregion

        #region KitNumber

        /// <summary>
        /// Gets or sets the value for <see cref="KitNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.KitNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Kit", 0)]
        public String KitNumber
        {
            get { return _kitNumber; }
            set
            {
                if (_kitNumber != value)
                {
                    OnPropertyChanging(KitSchema.FIELDKITNUMBER_PROP, _kitNumber, "_kitNumber");
                    _kitNumber = value;
                    PropertyHasChanged(KitSchema.FIELDKITNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 1)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(KitSchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(KitSchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region KitSequence

        /// <summary>
        /// Gets or sets the value for <see cref="KitSequence"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.KitSequence"/>.
        /// </summary>
        [DataMember]
        public Int32? KitSequence
        {
            get { return _kitSequence; }
            set
            {
                if (_kitSequence != value)
                {
                    OnPropertyChanging(KitSchema.FIELDKITSEQUENCE_PROP, _kitSequence, "_kitSequence");
                    _kitSequence = value;
                    PropertyHasChanged(KitSchema.FIELDKITSEQUENCE_PROP);
                }
            }
        }

        #endregion

        #region Quantity

        /// <summary>
        /// Gets or sets the value for <see cref="Quantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.Quantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 2)]
        public Int32? Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity != value)
                {
                    OnPropertyChanging(KitSchema.FIELDQUANTITY_PROP, _quantity, "_quantity");
                    _quantity = value;
                    PropertyHasChanged(KitSchema.FIELDQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region Serialized

        /// <summary>
        /// Gets or sets the value for <see cref="Serialized"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.Serialized"/>.
        /// </summary>
        [DataMember]
        public Int32? Serialized
        {
            get { return _serialized; }
            set
            {
                if (_serialized != value)
                {
                    OnPropertyChanging(KitSchema.FIELDSERIALIZED_PROP, _serialized, "_serialized");
                    _serialized = value;
                    PropertyHasChanged(KitSchema.FIELDSERIALIZED_PROP);
                }
            }
        }

        #endregion

        #region KitDescription

        /// <summary>
        /// Gets or sets the value for <see cref="KitDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.KitSchema.KitDescription"/>.
        /// </summary>
        [DataMember]
        public String KitDescription
        {
            get { return _kitDescription; }
            set
            {
                if (_kitDescription != value)
                {
                    OnPropertyChanging(KitSchema.FIELDKITDESCRIPTION_PROP, _kitDescription, "_kitDescription");
                    _kitDescription = value;
                    PropertyHasChanged(KitSchema.FIELDKITDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _id;//: IntegerField;
        private String _kitNumber;//: StringField;
        private String _itemNumber;//: StringField;
        private Int32? _kitSequence;//: IntegerField;
        private Int32? _quantity;//: IntegerField;
        private Int32? _serialized;//: IntegerField;
        private String _kitDescription;//: StringField;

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
                    case "_kitNumber":
                        return _kitNumber;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_kitSequence":
                        return _kitSequence;
                    case "_quantity":
                        return _quantity;
                    case "_serialized":
                        return _serialized;
                    case "_kitDescription":
                        return _kitDescription;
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
                    case "_kitNumber":
                        _kitNumber = (String)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_kitSequence":
                        _kitSequence = (Int32?)value;
                        break;
                    case "_quantity":
                        _quantity = (Int32?)value;
                        break;
                    case "_serialized":
                        _serialized = (Int32?)value;
                        break;
                    case "_kitDescription":
                        _kitDescription = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public KIT()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="KIT"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table KIT.
    /// </summary>
    public static class KitSchema
    {
        public const string TableName = "KIT";

        public const string FIELDID_PROP = "Id";
        public const string FIELDKITNUMBER_PROP = "KitNumber";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDKITSEQUENCE_PROP = "KitSequence";
        public const string FIELDQUANTITY_PROP = "Quantity";
        public const string FIELDSERIALIZED_PROP = "Serialized";
        public const string FIELDKITDESCRIPTION_PROP = "KitDescription";

        public const string Id = "ID";
        public const string KitNumber = "KITNUMBER";
        public const string ItemNumber = "ITEMNUMBER";
        public const string KitSequence = "KITSEQUENCE";
        public const string Quantity = "QUANTITY";
        public const string Serialized = "SERIALIZED";
        public const string KitDescription = "KITDESCRIPTION";
    }
}
