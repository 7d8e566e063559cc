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

namespace ValviVik.PrireZa.Data.DW
{
    /// <summary>
    /// An item as the multi-site data warehouse lists it, with its site number and common item number.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class INVENTRY : PersistBase<INVENTRY>,
        Csla.WORMapper.ISimpleTransaction,
        WelsaZa.IObjectHelper
    {
        #region ItemNumber

        /// <summary>
        /// Gets or sets the value for <see cref="ItemNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.InventrySchema.ItemNumber"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMemberAttribute()]
        [ValviVik.PrireZa.Util.DisplayColumn("Item", 0)]
        public String ItemNumber
        {
            get { return _itemNumber; }
            set
            {
                if (_itemNumber != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDITEMNUMBER_PROP, _itemNumber, "_itemNumber");
                    _itemNumber = value;
                    PropertyHasChanged(InventrySchema.FIELDITEMNUMBER_PROP);
                }
            }
        }

        #endregion

        #region Description1

        /// <summary>
        /// Gets or sets the value for <see cref="Description1"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.InventrySchema.Description1"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description 1", 1)]
        public String Description1
        {
            get { return _description1; }
            set
            {
                if (_description1 != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDDESCRIPTION1_PROP, _description1, "_description1");
                    _description1 = value;
                    PropertyHasChanged(InventrySchema.FIELDDESCRIPTION1_PROP);
                }
            }
        }

        #endregion

        #region CINo

        /// <summary>
        /// Gets or sets the value for <see cref="CINo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.InventrySchema.CINo"/>.
        /// </summary>
        [DataMember]
        public Int32? CINo
        {
            get { return _cINo; }
            set
            {
                if (_cINo != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDCINO_PROP, _cINo, "_cINo");
                    _cINo = value;
                    PropertyHasChanged(InventrySchema.FIELDCINO_PROP);
                }
            }
        }

        #endregion

        #region SiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="SiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.DW.InventrySchema.SiteNo"/>.
        /// </summary>
        [DataMember]
        public Int32? SiteNo
        {
            get { return _siteNo; }
            set
            {
                if (_siteNo != value)
                {
                    OnPropertyChanging(InventrySchema.FIELDSITENO_PROP, _siteNo, "_siteNo");
                    _siteNo = value;
                    PropertyHasChanged(InventrySchema.FIELDSITENO_PROP);
                }
            }
        }

        #endregion

        #region Fields

        #region PersistentFields

        private String _itemNumber;//: StringField;
        private String _description1;//: StringField;
        private Int32? _cINo;//: IntegerField;
        private Int32? _siteNo;//: IntegerField;

        #endregion PersistentFields

        #endregion Fields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _itemNumber;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_itemNumber";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_itemNumber":
                        return _itemNumber;
                    case "_description1":
                        return _description1;
                    case "_cINo":
                        return _cINo;
                    case "_siteNo":
                        return _siteNo;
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
                    case "_itemNumber":
                        _itemNumber = (String)value;
                        break;
                    case "_description1":
                        _description1 = (String)value;
                        break;
                    case "_cINo":
                        _cINo = (Int32?)value;
                        break;
                    case "_siteNo":
                        _siteNo = (Int32?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }  // set

        }
        #endregion

        // ctors
        public INVENTRY()
        {

        }
    }

    /// <summary>
    /// Names of the persistent members of <see cref="INVENTRY"/>: the FIELD..._PROP constants hold the
    /// property names that OnPropertyChanging/PropertyHasChanged report; the other constants hold
    /// the column names of table INVENTRY.
    /// </summary>
    public static class InventrySchema
    {
        public const string TableName = "INVENTRY";

        public const string FIELDITEMNUMBER_PROP = "ItemNumber";
        public const string FIELDDESCRIPTION1_PROP = "Description1";
        public const string FIELDCINO_PROP = "CINo";
        public const string FIELDSITENO_PROP = "SiteNo";

        public const string ItemNumber = "ITEMNUMBER";
        public const string Description1 = "DESCRIPTION1";
        public const string CINo = "CINO";
        public const string SiteNo = "SITENO";
    }
}
