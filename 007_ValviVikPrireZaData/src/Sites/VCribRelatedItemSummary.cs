/*
 * Holds one row pairing an item with a related item, a relationship type and a crib, together with
 * a summed bin quantity, as a persistable object. Each public property wraps a private field and
 * raises change notifications through the base class only when the assigned value differs. The
 * IObjectHelper indexer gives by-name read and write access to the same private fields without
 * those notifications. The primary key is _rowKey. The schema class supplies the property-name
 * strings that the setters pass to the base class.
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
    /// The quantity of an item related to another item (ITEMRELATIONSHIP) in each crib.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class VCribRelatedItemSummary : PersistBase<VCribRelatedItemSummary>,
        WelsaZa.IObjectHelper
    {
        #region RowKey

        /// <summary>
        /// Gets or sets the value for <see cref="RowKey"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribRelatedItemSummarySchema.RowKey"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        public String RowKey
        {
            get { return _rowKey; }
            set
            {
                // Strings compare by value and Int32? uses lifted equality, so null to null or "A"
                // to "A" is not a change and raises no notifications.
                if (_rowKey != value)
                {
                    // The old value and the private field name are passed before the assignment,
                    // so the previous value is still available when the change begins.
                    OnPropertyChanging(VCribRelatedItemSummarySchema.FIELDROWKEY_PROP, _rowKey, "_rowKey");
                    _rowKey = value;
                    // This runs only after the field holds the new value, and it takes the public
                    // property name ("RowKey"), not the field name.
                    PropertyHasChanged(VCribRelatedItemSummarySchema.FIELDROWKEY_PROP);
                }
            }
        }

        #endregion

        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribRelatedItemSummarySchema.ItemNumber"/>.
        /// </summary>
        [DataMember]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(VCribRelatedItemSummarySchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(VCribRelatedItemSummarySchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region RelatedItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="RelatedItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribRelatedItemSummarySchema.RelatedItemNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Related Item", 0)]
        public String RelatedItemNumber
        {
            get { return _relatedItemNumber; }
            set
            {
                if (_relatedItemNumber != value)
                {
                    OnPropertyChanging(VCribRelatedItemSummarySchema.FIELDRELATEDITEMNUMBER_PROP, _relatedItemNumber, "_relatedItemNumber");
                    _relatedItemNumber = value;
                    PropertyHasChanged(VCribRelatedItemSummarySchema.FIELDRELATEDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region RelationshipTypeId

        /// <summary>
        /// Gets or sets the value for <see cref="RelationshipTypeId"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribRelatedItemSummarySchema.RelationshipTypeId"/>.
        /// </summary>
        [DataMember]
        public Int32? RelationshipTypeId
        {
            get { return _relationshipTypeId; }
            set
            {
                // With Int32?, null and 5 are unequal, so assigning 5 over null raises both
                // notifications, and so does assigning null over 5.
                if (_relationshipTypeId != value)
                {
                    OnPropertyChanging(VCribRelatedItemSummarySchema.FIELDRELATIONSHIPTYPEID_PROP, _relationshipTypeId, "_relationshipTypeId");
                    _relationshipTypeId = value;
                    PropertyHasChanged(VCribRelatedItemSummarySchema.FIELDRELATIONSHIPTYPEID_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribRelatedItemSummarySchema.Crib"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Crib", 1)]
        public Int32? Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(VCribRelatedItemSummarySchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(VCribRelatedItemSummarySchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region SumBinQuantity

        /// <summary>
        /// Gets or sets the value for <see cref="SumBinQuantity"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.VCribRelatedItemSummarySchema.SumBinQuantity"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Quantity", 2)]
        public Int32? SumBinQuantity
        {
            get { return _sumBinQuantity; }
            set
            {
                if (_sumBinQuantity != value)
                {
                    OnPropertyChanging(VCribRelatedItemSummarySchema.FIELDSUMBINQUANTITY_PROP, _sumBinQuantity, "_sumBinQuantity");
                    _sumBinQuantity = value;
                    PropertyHasChanged(VCribRelatedItemSummarySchema.FIELDSUMBINQUANTITY_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// The exact field names, with their underscores, are the keys matched by the indexer and
        /// returned by GetPrimaryKeyMember, so renaming a field means changing those strings too.
        /// </summary>
        private String _rowKey;//: StringField;
        private String _itemNumber;//: StringField;
        private String _relatedItemNumber;//: StringField;
        private Int32? _relationshipTypeId;//: IntegerField;
        private Int32? _crib;//: IntegerField;
        private Int32? _sumBinQuantity;//: IntegerField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the current key value, which is null on a newly constructed object until RowKey
        /// is set or loaded.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _rowKey;
        }

        /// <summary>
        /// This must match the "_rowKey" case label in the indexer, so the key field can be reached
        /// by this name.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_rowKey";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Reads and writes the private fields by field name, bypassing the property setters, so no
        /// OnPropertyChanging or PropertyHasChanged calls happen here.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_rowKey":
                        return _rowKey;
                    case "_itemNumber":
                        return _itemNumber;
                    case "_relatedItemNumber":
                        return _relatedItemNumber;
                    case "_relationshipTypeId":
                        return _relationshipTypeId;
                    case "_crib":
                        return _crib;
                    case "_sumBinQuantity":
                        return _sumBinQuantity;
                    default:
                        // Any name not among the six fields is handed to the base class's
                        // unknown-member getter rather than failing here.
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While IsLoading is true, a null value is ignored and the field keeps what it
                // already holds; outside loading, null is assigned normally.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_rowKey":
                        // This is a direct cast, so a non-null value that is not a string throws
                        // InvalidCastException.
                        _rowKey = (String)value;
                        break;
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_relatedItemNumber":
                        _relatedItemNumber = (String)value;
                        break;
                    case "_relationshipTypeId":
                        // Convert.ToInt32 accepts other numeric types and numeric strings, for
                        // example the long 7 becomes 7 and the string "12" becomes 12. A decimal
                        // 2.5 becomes 2 and 3.5 becomes 4, because ties round to even. Values
                        // outside the Int32 range throw OverflowException.
                        _relationshipTypeId = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_crib":
                        _crib = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    case "_sumBinQuantity":
                        // This uses the same conversion as the other integer fields, so a summed
                        // quantity outside the Int32 range fails here with OverflowException
                        // instead of wrapping.
                        _sumBinQuantity = value == null ? (Int32?)null : Convert.ToInt32(value);
                        break;
                    default:
                        // Unknown names are passed with their value to the base class's
                        // unknown-member setter.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// The parameterless constructor leaves every field null, including the key.
        /// </summary>
        public VCribRelatedItemSummary()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="VCribRelatedItemSummary"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class VCribRelatedItemSummarySchema
    {
        /// <summary>
        /// These constants hold the public property names, which differ from the private field
        /// names used by the indexer, for example "RowKey" versus "_rowKey".
        /// </summary>
        public const string FIELDROWKEY_PROP = "RowKey";
        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDRELATEDITEMNUMBER_PROP = "RelatedItemNumber";
        public const string FIELDRELATIONSHIPTYPEID_PROP = "RelationshipTypeId";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDSUMBINQUANTITY_PROP = "SumBinQuantity";
    }
}
