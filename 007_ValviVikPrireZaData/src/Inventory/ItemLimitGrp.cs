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
    /// Item limit group: a set of items (ItemLimitGrpExt) sharing the limits per craft code (ItemLimitGrpLimit).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ItemLimitGrp : PersistBase<ItemLimitGrp>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region ItemLimitGrpNo

        /// <summary>
        /// Gets or sets the value for <see cref="ItemLimitGrpNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpSchema.ItemLimitGrpNo"/>.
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
                    OnPropertyChanging(ItemLimitGrpSchema.FIELDITEMLIMITGRPNO_PROP, _itemLimitGrpNo, "_itemLimitGrpNo");
                    _itemLimitGrpNo = value;
                    PropertyHasChanged(ItemLimitGrpSchema.FIELDITEMLIMITGRPNO_PROP);
                }
            }
        }

        #endregion

        #region GrpName

        /// <summary>
        /// Gets or sets the value for <see cref="GrpName"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpSchema.GrpName"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Group", 0)]
        public String GrpName
        {
            get { return _grpName; }
            set
            {
                if (_grpName != value)
                {
                    OnPropertyChanging(ItemLimitGrpSchema.FIELDGRPNAME_PROP, _grpName, "_grpName");
                    _grpName = value;
                    PropertyHasChanged(ItemLimitGrpSchema.FIELDGRPNAME_PROP);
                }
            }
        }

        #endregion

        #region GrpDescription

        /// <summary>
        /// Gets or sets the value for <see cref="GrpDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpSchema.GrpDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String GrpDescription
        {
            get { return _grpDescription; }
            set
            {
                if (_grpDescription != value)
                {
                    OnPropertyChanging(ItemLimitGrpSchema.FIELDGRPDESCRIPTION_PROP, _grpDescription, "_grpDescription");
                    _grpDescription = value;
                    PropertyHasChanged(ItemLimitGrpSchema.FIELDGRPDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region GrpComments

        /// <summary>
        /// Gets or sets the value for <see cref="GrpComments"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpSchema.GrpComments"/>.
        /// </summary>
        [DataMember]
        public String GrpComments
        {
            get { return _grpComments; }
            set
            {
                if (_grpComments != value)
                {
                    OnPropertyChanging(ItemLimitGrpSchema.FIELDGRPCOMMENTS_PROP, _grpComments, "_grpComments");
                    _grpComments = value;
                    PropertyHasChanged(ItemLimitGrpSchema.FIELDGRPCOMMENTS_PROP);
                }
            }
        }

        #endregion

        #region GrpInactive

        /// <summary>
        /// Gets or sets the value for <see cref="GrpInactive"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpSchema.GrpInactive"/>.
        /// </summary>
        [DataMember]
        public Boolean? GrpInactive
        {
            get { return _grpInactive; }
            set
            {
                if (_grpInactive != value)
                {
                    OnPropertyChanging(ItemLimitGrpSchema.FIELDGRPINACTIVE_PROP, _grpInactive, "_grpInactive");
                    _grpInactive = value;
                    PropertyHasChanged(ItemLimitGrpSchema.FIELDGRPINACTIVE_PROP);
                }
            }
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ItemLimitGrpSchema.SiteID"/>.
        /// </summary>
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                if (_siteID != value)
                {
                    OnPropertyChanging(ItemLimitGrpSchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(ItemLimitGrpSchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private Int32 _itemLimitGrpNo;//: IntegerField;
        private String _grpName;//: StringField;
        private String _grpDescription;//: StringField;
        private String _grpComments;//: StringField;
        private Boolean? _grpInactive;//: FlagField;
        private String _siteID;//: StringField;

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
                    case "_grpName":
                        return _grpName;
                    case "_grpDescription":
                        return _grpDescription;
                    case "_grpComments":
                        return _grpComments;
                    case "_grpInactive":
                        return _grpInactive;
                    case "_siteID":
                        return _siteID;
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
                    case "_grpName":
                        _grpName = (String)value;
                        break;
                    case "_grpDescription":
                        _grpDescription = (String)value;
                        break;
                    case "_grpComments":
                        _grpComments = (String)value;
                        break;
                    case "_grpInactive":
                        _grpInactive = (Boolean?)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public ItemLimitGrp()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="ItemLimitGrp"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table ITEMLIMITGRP.
    /// </summary>
    public static class ItemLimitGrpSchema
    {
        public const string TableName = "ITEMLIMITGRP";

        public const string FIELDITEMLIMITGRPNO_PROP = "ItemLimitGrpNo";
        public const string FIELDGRPNAME_PROP = "GrpName";
        public const string FIELDGRPDESCRIPTION_PROP = "GrpDescription";
        public const string FIELDGRPCOMMENTS_PROP = "GrpComments";
        public const string FIELDGRPINACTIVE_PROP = "GrpInactive";
        public const string FIELDSITEID_PROP = "SiteID";

        public const string ItemLimitGrpNo = "ITEMLIMITGRPNO";
        public const string GrpName = "GRPNAME";
        public const string GrpDescription = "GRPDESCRIPTION";
        public const string GrpComments = "GRPCOMMENTS";
        public const string GrpInactive = "GRPINACTIVE";
        public const string SiteID = "SITEID";
    }
}
