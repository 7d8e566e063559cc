/*
 * Maps a craft code row to an object with four columns: a text code as the key, a description, a
 * nullable hourly rate and a site ID. Each property setter compares the values, calls
 * OnPropertyChanging with the old value and the member name, assigns the field and then reports
 * the CraftCodeSchema name to PropertyHasChanged. The IObjectHelper indexer gives the persistence
 * layer direct access to the four fields by member name, bypassing those setters. The add, delete,
 * edit and read permissions are declared under the Employee right names, not under names of their
 * own.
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
    /// A craft (trade) code that employees hold and item limits refer to.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowAdd, "Employee:Add Employee")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowDelete, "Employee:Delete Employee")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowEdit, "Employee:Edit Employee")]
    [PermissionAttribute(Csla.WORMapper.Util.PermissionType.AllowRead, "Employee:View Employee")]
    [System.ComponentModel.DataObject(true)]
    public partial class CraftCode : PersistBase<CraftCode>,
        WelsaZa.IObjectHelper
    {
        #region CraftCodeMember

        /// <summary>
        /// Gets or sets the value for <see cref="CraftCodeMember"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CraftCodeSchema.CraftCodeMember"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Craft Code", 0)]
        public String CraftCodeMember
        {
            get { return _craftCodeMember; }
            set
            {
                // String comparison is ordinal, and null and empty text are not equal, so changing
                // null to "" counts as a change.
                if (_craftCodeMember != value)
                {
                    OnPropertyChanging(CraftCodeSchema.FIELDCRAFTCODEMEMBER_PROP, _craftCodeMember, "_craftCodeMember");
                    _craftCodeMember = value;
                    PropertyHasChanged(CraftCodeSchema.FIELDCRAFTCODEMEMBER_PROP);
                }
            }
        }

        #endregion

        #region CraftDescription

        /// <summary>
        /// Gets or sets the value for <see cref="CraftDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CraftCodeSchema.CraftDescription"/>.
        /// </summary>
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String CraftDescription
        {
            get { return _craftDescription; }
            set
            {
                if (_craftDescription != value)
                {
                    OnPropertyChanging(CraftCodeSchema.FIELDCRAFTDESCRIPTION_PROP, _craftDescription, "_craftDescription");
                    _craftDescription = value;
                    PropertyHasChanged(CraftCodeSchema.FIELDCRAFTDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region CraftHourlyRate

        /// <summary>
        /// Gets or sets the value for <see cref="CraftHourlyRate"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CraftCodeSchema.CraftHourlyRate"/>.
        /// </summary>
        [DataMember]
        public Decimal? CraftHourlyRate
        {
            get { return _craftHourlyRate; }
            set
            {
                // The lifted decimal comparison treats null and 0 as different but 1.0 and 1.00 as
                // equal. A change of scale alone is therefore not reported, and the field keeps
                // the scale it already had.
                if (_craftHourlyRate != value)
                {
                    OnPropertyChanging(CraftCodeSchema.FIELDCRAFTHOURLYRATE_PROP, _craftHourlyRate, "_craftHourlyRate");
                    _craftHourlyRate = value;
                    PropertyHasChanged(CraftCodeSchema.FIELDCRAFTHOURLYRATE_PROP);
                }
            }
        }

        #endregion

        #region CraftCodeSiteID

        /// <summary>
        /// Gets or sets the value for <see cref="CraftCodeSiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.CraftCodeSchema.CraftCodeSiteID"/>.
        /// </summary>
        [DataMember]
        public String CraftCodeSiteID
        {
            get { return _craftCodeSiteID; }
            set
            {
                if (_craftCodeSiteID != value)
                {
                    OnPropertyChanging(CraftCodeSchema.FIELDCRAFTCODESITEID_PROP, _craftCodeSiteID, "_craftCodeSiteID");
                    _craftCodeSiteID = value;
                    PropertyHasChanged(CraftCodeSchema.FIELDCRAFTCODESITEID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// These fields hold the column values, and their names are the strings that the indexer
        /// and GetPrimaryKeyMember use.
        /// </summary>
        private String _craftCodeMember;//: StringField;
        private String _craftDescription;//: StringField;
        /// <summary>
        /// The rate is nullable, so a row can hold no rate at all, which is distinct from a rate of
        /// 0.
        /// </summary>
        private Decimal? _craftHourlyRate;//: DecimalField;
        private String _craftCodeSiteID;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // The code text is the key, so it is null on a new object until CraftCodeMember is set
            // or loaded.
            return _craftCodeMember;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_craftCodeMember";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Case labels must match the private field names exactly, underscore included; any
                // other name falls through to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_craftCodeMember":
                        return _craftCodeMember;
                    case "_craftDescription":
                        return _craftDescription;
                    case "_craftHourlyRate":
                        return _craftHourlyRate;
                    case "_craftCodeSiteID":
                        return _craftCodeSiteID;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value is ignored and the field keeps its current value.
                // Outside loading, a null is written through.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_craftCodeMember":
                        _craftCodeMember = (String)value;
                        break;
                    case "_craftDescription":
                        _craftDescription = (String)value;
                        break;
                    // The cast accepts a boxed decimal or null. A boxed double or int throws
                    // InvalidCastException, because unboxing needs the exact type.
                    case "_craftHourlyRate":
                        _craftHourlyRate = (Decimal?)value;
                        break;
                    case "_craftCodeSiteID":
                        _craftCodeSiteID = (String)value;
                        break;
                    default:
                        // Names that match no field are handed on to IObjectHelperUnknownSet
                        // rather than ignored here.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Leaves every field at its default: null texts and a null rate.
        /// </summary>
        public CraftCode()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="CraftCode"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class CraftCodeSchema
    {
        /// <summary>
        /// Each value must equal its property's name exactly, because the setters pass these
        /// constants to OnPropertyChanging and PropertyHasChanged.
        /// </summary>
        public const string FIELDCRAFTCODEMEMBER_PROP = "CraftCodeMember";
        public const string FIELDCRAFTDESCRIPTION_PROP = "CraftDescription";
        public const string FIELDCRAFTHOURLYRATE_PROP = "CraftHourlyRate";
        public const string FIELDCRAFTCODESITEID_PROP = "CraftCodeSiteID";
    }
}
