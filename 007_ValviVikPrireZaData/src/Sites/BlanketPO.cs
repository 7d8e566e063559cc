/*
 * Maps one blanket purchase order row onto a persistent object. Four private fields hold the
 * column values, and each public property setter reports the change to the PersistBase base class
 * before and after it writes its field. The mapper reaches the same fields without going through
 * the setters, using the IObjectHelper indexer, which names them by their private field names.
 * Those names must match the strings passed to OnPropertyChanging and returned by
 * GetPrimaryKeyMember. BlanketPONo is the key, the item contracts come as a child list registered
 * once for the type, and the custom-field half of the class saves its values after the row itself
 * is saved.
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
    /// A blanket purchase order of a supplier, with the item contracts on it (<see cref="AltVendorList"/>).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class BlanketPO : PersistBase<BlanketPO>,
        ISupportCustomFields,
        WelsaZa.IObjectHelper
    {
        #region BlanketPONo

        /// <summary>
        /// Gets or sets the value for <see cref="BlanketPONo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BlanketPOSchema.BlanketPONo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 BlanketPONo
        {
            get { return _blanketPONo; }
            set
            {
                if (_blanketPONo != value)
                {
                    // OnPropertyChanging runs before the assignment, so it receives the old value
                    // along with the property name and the field name. The equality check above
                    // means that assigning the same number again raises neither notification.
                    OnPropertyChanging(BlanketPOSchema.FIELDBLANKETPONO_PROP, _blanketPONo, "_blanketPONo");
                    _blanketPONo = value;
                    PropertyHasChanged(BlanketPOSchema.FIELDBLANKETPONO_PROP);
                }
            }
        }

        #endregion

        #region VendorNumber

        /// <summary>
        /// Gets or sets the value for <see cref="VendorNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BlanketPOSchema.VendorNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Supplier", 0)]
        public String VendorNumber
        {
            get { return _vendorNumber; }
            set
            {
                if (_vendorNumber != value)
                {
                    OnPropertyChanging(BlanketPOSchema.FIELDVENDORNUMBER_PROP, _vendorNumber, "_vendorNumber");
                    _vendorNumber = value;
                    PropertyHasChanged(BlanketPOSchema.FIELDVENDORNUMBER_PROP);
                }
            }
        }

        #endregion

        #region BlanketNumber

        /// <summary>
        /// Gets or sets the value for <see cref="BlanketNumber"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BlanketPOSchema.BlanketNumber"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Blanket PO", 1)]
        public String BlanketNumber
        {
            get { return _blanketNumber; }
            set
            {
                if (_blanketNumber != value)
                {
                    OnPropertyChanging(BlanketPOSchema.FIELDBLANKETNUMBER_PROP, _blanketNumber, "_blanketNumber");
                    _blanketNumber = value;
                    PropertyHasChanged(BlanketPOSchema.FIELDBLANKETNUMBER_PROP);
                }
            }
        }

        #endregion

        #region ExpirationDate

        /// <summary>
        /// Gets or sets the value for <see cref="ExpirationDate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.BlanketPOSchema.ExpirationDate"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Expires", 2)]
        public DateTime? ExpirationDate
        {
            get { return _expirationDate; }
            set
            {
                // This is a nullable comparison. Null to null counts as equal and skips
                // notification, while null to a date or a date to null counts as a change.
                if (_expirationDate != value)
                {
                    OnPropertyChanging(BlanketPOSchema.FIELDEXPIRATIONDATE_PROP, _expirationDate, "_expirationDate");
                    _expirationDate = value;
                    PropertyHasChanged(BlanketPOSchema.FIELDEXPIRATIONDATE_PROP);
                }
            }
        }

        #endregion

        #region AltVendorList (child)

        /// <summary>
        /// Static, so the property information is registered once for the type. The getter below
        /// passes it to GetRelatedChildList to fetch the AltVendor list for this order.
        /// </summary>
        private static PropertyInfo<WORMapperBusinessListBase<AltVendor>> AltVendorListProperty =
            RegisterProperty<WORMapperBusinessListBase<AltVendor>>(new PropertyInfo<WORMapperBusinessListBase<AltVendor>>("AltVendorList"));

        [Browsable(false)]
        [ReadOnly(true)]
        public WORMapperBusinessListBase<AltVendor> AltVendorList
        {
            get
            {
                return GetRelatedChildList<AltVendor>(AltVendorListProperty);
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _blanketPONo;//: IntegerField;
        private String _vendorNumber;//: StringField;
        private String _blanketNumber;//: StringField;
        private DateTime? _expirationDate;//: AnsiDateTimeField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// This must return the field that GetPrimaryKeyMember names, and that name is also a case
        /// in the IObjectHelper indexer. Renaming _blanketPONo means changing all three places.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _blanketPONo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_blanketPONo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Reads and writes fields by private field name, skipping the property setters, so no
        /// change notification is raised. A name not listed is passed on to IObjectHelperUnknownGet
        /// or IObjectHelperUnknownSet.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_blanketPONo":
                        return _blanketPONo;
                    case "_vendorNumber":
                        return _vendorNumber;
                    case "_blanketNumber":
                        return _blanketNumber;
                    case "_expirationDate":
                        return _expirationDate;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value is ignored and the field keeps what it has, for
                // example null for _blanketNumber or 0 for a new object's key. Outside loading,
                // null still reaches the cases: the strings and the date become null, and
                // Convert.ToInt32(null) sets the key to 0.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_blanketPONo":
                        // Convert.ToInt32 accepts any convertible value, so a stored 17 read as a
                        // long or a decimal becomes 17. A value outside the Int32 range throws
                        // OverflowException.
                        _blanketPONo = Convert.ToInt32(value);
                        break;
                    case "_vendorNumber":
                        // The cast needs a string or null; any other type throws
                        // InvalidCastException.
                        _vendorNumber = (String)value;
                        break;
                    case "_blanketNumber":
                        _blanketNumber = (String)value;
                        break;
                    case "_expirationDate":
                        // Unboxing to DateTime? works only for a boxed DateTime or null; a date
                        // held as a string would throw InvalidCastException.
                        _expirationDate = (DateTime?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public BlanketPO()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="BlanketPO"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class BlanketPOSchema
    {
        /// <summary>
        /// Each constant value must equal its property name, because the setters pass these
        /// constants to OnPropertyChanging and PropertyHasChanged as the name of the changed
        /// property.
        /// </summary>
        public const string FIELDBLANKETPONO_PROP = "BlanketPONo";
        public const string FIELDVENDORNUMBER_PROP = "VendorNumber";
        public const string FIELDBLANKETNUMBER_PROP = "BlanketNumber";
        public const string FIELDEXPIRATIONDATE_PROP = "ExpirationDate";
    }
}
