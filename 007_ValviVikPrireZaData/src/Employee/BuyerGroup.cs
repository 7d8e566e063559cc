/*
 * Maps a buyer group row to an object with two text columns: an ID that serves as the key, and a
 * description. Each property setter compares the new value with the old one, calls
 * OnPropertyChanging while the field still holds the old value, assigns the field and then reports
 * the BuyerGroupSchema name to PropertyHasChanged. The IObjectHelper indexer reads and writes the
 * same fields directly by their member names, which are also what GetPrimaryKeyMember returns. The
 * two sets of names differ ("BuyerGroupID" against "_buyerGroupID"), so renaming a field means
 * updating both.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    /// A buyer group: the items and employees that purchase together.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BuyerGroup : PersistBase<BuyerGroup>,
        WelsaZa.IObjectHelper
    {
        #region BuyerGroupID

        /// <summary>
        /// Gets or sets the value for <see cref="BuyerGroupID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BuyerGroupSchema.BuyerGroupID"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Buyer Group", 0)]
        public String BuyerGroupID
        {
            get { return _buyerGroupID; }
            set
            {
                // The comparison is ordinal and case-sensitive, so changing "abc" to "ABC" counts
                // as a change. Setting the same text again raises neither OnPropertyChanging nor
                // PropertyHasChanged.
                if (_buyerGroupID != value)
                {
                    // The old value and the field's member name are passed before the field is
                    // written, so OnPropertyChanging runs while the previous value is still in
                    // place.
                    OnPropertyChanging(BuyerGroupSchema.FIELDBUYERGROUPID_PROP, _buyerGroupID, "_buyerGroupID");
                    _buyerGroupID = value;
                    PropertyHasChanged(BuyerGroupSchema.FIELDBUYERGROUPID_PROP);
                }
            }
        }

        #endregion

        #region BuyerGroupDesc

        /// <summary>
        /// Gets or sets the value for <see cref="BuyerGroupDesc"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BuyerGroupSchema.BuyerGroupDesc"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String BuyerGroupDesc
        {
            get { return _buyerGroupDesc; }
            set
            {
                if (_buyerGroupDesc != value)
                {
                    OnPropertyChanging(BuyerGroupSchema.FIELDBUYERGROUPDESC_PROP, _buyerGroupDesc, "_buyerGroupDesc");
                    _buyerGroupDesc = value;
                    PropertyHasChanged(BuyerGroupSchema.FIELDBUYERGROUPDESC_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private String _buyerGroupID;//: StringField;
        private String _buyerGroupDesc;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // The key is the ID text itself, so a new object that has no ID yet returns null.
            return _buyerGroupID;
        }

        protected override string GetPrimaryKeyMember()
        {
            // Must equal the indexer's case label for the key field, underscore included.
            return "_buyerGroupID";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_buyerGroupID":
                        return _buyerGroupID;
                    case "_buyerGroupDesc":
                        return _buyerGroupDesc;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null that arrives while IsLoading is true is dropped, so the field keeps the
                // value it already had instead of becoming null.
                if (value == null && IsLoading)
                {
                    return;
                }
                // These writes go straight to the fields and skip the property setters, so no
                // change notification is raised. A value that is not a string makes the cast throw
                // InvalidCastException.
                switch (memberName)
                {
                    case "_buyerGroupID":
                        _buyerGroupID = (String)value;
                        break;
                    case "_buyerGroupDesc":
                        _buyerGroupDesc = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public BuyerGroup()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="BuyerGroup"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class BuyerGroupSchema
    {
        public const string FIELDBUYERGROUPID_PROP = "BuyerGroupID";
        public const string FIELDBUYERGROUPDESC_PROP = "BuyerGroupDesc";
    }
}
