/*
 * Represents one employee-to-site row as a persistable object keyed by EmployeeSiteNo. It carries
 * a nullable SiteAccessOption whose values 0 to 2 are named by the SiteAccessOptionValue enum
 * nested in this partial class. Property setters skip unchanged values; otherwise they raise
 * OnPropertyChanging, write the field and raise PropertyHasChanged, each with a name from
 * EmployeeSiteSchema. The IObjectHelper indexer exposes the same four fields under their
 * underscore names and writes them without those notifications, and the key methods report
 * EmployeeSiteNo.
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
    /// A site an employee may work at, with its access option (EmployeeSiteAccessOption).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EmployeeSite : PersistBase<EmployeeSite>,
        WelsaZa.IObjectHelper
    {
        #region EmployeeSiteNo

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeSiteNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSiteSchema.EmployeeSiteNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 EmployeeSiteNo
        {
            get { return _employeeSiteNo; }
            set
            {
                // Setting the same number twice raises notifications only the first time.
                if (_employeeSiteNo != value)
                {
                    OnPropertyChanging(EmployeeSiteSchema.FIELDEMPLOYEESITENO_PROP, _employeeSiteNo, "_employeeSiteNo");
                    _employeeSiteNo = value;
                    PropertyHasChanged(EmployeeSiteSchema.FIELDEMPLOYEESITENO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSiteSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                // Strings compare by contents: "E100" replacing an equal "E100" is skipped, while
                // "E100" replacing "e100" counts as a change because the check is case-sensitive.
                if (_employeeID != value)
                {
                    OnPropertyChanging(EmployeeSiteSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(EmployeeSiteSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region SiteID

        /// <summary>
        /// Gets or sets the value for <see cref="SiteID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSiteSchema.SiteID"/>.
        /// </summary>
        [DataMember]
        public String SiteID
        {
            get { return _siteID; }
            set
            {
                // SiteID is a string, so a null written here is stored and notified like any other
                // change.
                if (_siteID != value)
                {
                    OnPropertyChanging(EmployeeSiteSchema.FIELDSITEID_PROP, _siteID, "_siteID");
                    _siteID = value;
                    PropertyHasChanged(EmployeeSiteSchema.FIELDSITEID_PROP);
                }
            }
        }

        #endregion

        #region SiteAccessOption

        /// <summary>
        /// Gets or sets the value for <see cref="SiteAccessOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeSiteSchema.SiteAccessOption"/>.
        /// </summary>
        [DataMember]
        public Byte? SiteAccessOption
        {
            get { return _siteAccessOption; }
            set
            {
                // Moving from null to 0 counts as a change, even though 0 is the enum's None.
                if (_siteAccessOption != value)
                {
                    OnPropertyChanging(EmployeeSiteSchema.FIELDSITEACCESSOPTION_PROP, _siteAccessOption, "_siteAccessOption");
                    // Values outside the enum, such as 5, are stored as given; casting them to
                    // SiteAccessOptionValue yields an unnamed value.
                    _siteAccessOption = value;
                    PropertyHasChanged(EmployeeSiteSchema.FIELDSITEACCESSOPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _employeeSiteNo;//: IntegerField;
        private String _employeeID;//: StringField;
        private String _siteID;//: StringField;
        private Byte? _siteAccessOption;//: ByteField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // The key comes back boxed; a row never given a number reports 0.
            return _employeeSiteNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // This string matches the indexer's case label and the field name passed to
            // OnPropertyChanging in the key setter.
            return "_employeeSiteNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // The switch is on field names with underscores; any other string, such as the
                // property name "SiteID", is passed to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_employeeSiteNo":
                        return _employeeSiteNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_siteID":
                        return _siteID;
                    case "_siteAccessOption":
                        return _siteAccessOption;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // Skipping nulls while loading leaves fields at their current values, so a loaded
                // null never clears an option already set and never reaches the Int32 unboxing of
                // the key.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_employeeSiteNo":
                        // This cast requires a boxed Int32: a boxed Int16 or Int64 throws
                        // InvalidCastException, and a null outside loading throws
                        // NullReferenceException.
                        _employeeSiteNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_siteID":
                        _siteID = (String)value;
                        break;
                    case "_siteAccessOption":
                        _siteAccessOption = (Byte?)value;
                        break;
                    default:
                        // Names not listed above are handed on unchanged, together with their
                        // value.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public EmployeeSite()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EmployeeSite"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class EmployeeSiteSchema
    {
        /// <summary>
        /// These are public property names; the indexer's field names differ by a leading
        /// underscore and a lower-case first letter.
        /// </summary>
        public const string FIELDEMPLOYEESITENO_PROP = "EmployeeSiteNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDSITEID_PROP = "SiteID";
        public const string FIELDSITEACCESSOPTION_PROP = "SiteAccessOption";
    }
}
