/*
 * Holds one employee-to-craft-code row as a persistable business object built on PersistBase. Each
 * public setter changes its field only when the value differs, raising OnPropertyChanging before
 * the write and PropertyHasChanged after it, both keyed by a name from EmployeeCraftSchema. The
 * IObjectHelper indexer reaches the same three fields by their private field names and writes them
 * without those notifications. GetPrimaryKeyValue and GetPrimaryKeyMember expose EmployeeCraftNo
 * as the key.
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
    /// A craft code held by an employee.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EmployeeCraft : PersistBase<EmployeeCraft>,
        WelsaZa.IObjectHelper
    {
        #region EmployeeCraftNo

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeCraftNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCraftSchema.EmployeeCraftNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 EmployeeCraftNo
        {
            get { return _employeeCraftNo; }
            set
            {
                // The guard makes a repeated assignment a no-op: setting 7 when the field already
                // holds 7 raises neither notification.
                if (_employeeCraftNo != value)
                {
                    // The property name goes to the notification, and the field name is passed as
                    // its third argument; that string is the same one the indexer uses as its case
                    // label for this field.
                    OnPropertyChanging(EmployeeCraftSchema.FIELDEMPLOYEECRAFTNO_PROP, _employeeCraftNo, "_employeeCraftNo");
                    _employeeCraftNo = value;
                    PropertyHasChanged(EmployeeCraftSchema.FIELDEMPLOYEECRAFTNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCraftSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                // String != compares contents, so a different instance holding the same text
                // raises nothing, while a change from null to empty text does count as a change.
                if (_employeeID != value)
                {
                    OnPropertyChanging(EmployeeCraftSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(EmployeeCraftSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region CraftCode

        /// <summary>
        /// Gets or sets the value for <see cref="CraftCode"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCraftSchema.CraftCode"/>.
        /// </summary>
        [DataMember]
        public String CraftCode
        {
            get { return _craftCode; }
            set
            {
                if (_craftCode != value)
                {
                    OnPropertyChanging(EmployeeCraftSchema.FIELDCRAFTCODE_PROP, _craftCode, "_craftCode");
                    _craftCode = value;
                    PropertyHasChanged(EmployeeCraftSchema.FIELDCRAFTCODE_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// The indexer reads and writes these fields directly, so values set through it skip the
        /// change notifications the properties raise.
        /// </summary>
        private Int32 _employeeCraftNo;//: IntegerField;
        private String _employeeID;//: StringField;
        private String _craftCode;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            return _employeeCraftNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            // The returned name is the same string the indexer switches on for the key field.
            return "_employeeCraftNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                // Matching is exact and case-sensitive on field names: "_employeeID" is found,
                // while the property name "EmployeeID" falls through to IObjectHelperUnknownGet.
                switch (memberName)
                {
                    case "_employeeCraftNo":
                        return _employeeCraftNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_craftCode":
                        return _craftCode;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value is ignored and the field keeps what it holds, which
                // is 0 or null on a fresh object; outside loading, a null reaches the casts below.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_employeeCraftNo":
                        // Unboxing needs a boxed Int32 here; a null outside loading throws
                        // NullReferenceException, and a boxed long or short throws
                        // InvalidCastException.
                        _employeeCraftNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_craftCode":
                        _craftCode = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public EmployeeCraft()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EmployeeCraft"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class EmployeeCraftSchema
    {
        /// <summary>
        /// The constants hold property names, not the underscore field names that the indexer uses.
        /// </summary>
        public const string FIELDEMPLOYEECRAFTNO_PROP = "EmployeeCraftNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDCRAFTCODE_PROP = "CraftCode";
    }
}
