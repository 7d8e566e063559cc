/*
 * Represents one crib assignment of an employee as a persistable object keyed by EmployeeCribNo.
 * Each public setter writes its field only on a real change, bracketed by OnPropertyChanging and
 * PropertyHasChanged with the name from EmployeeCribSchema. The IObjectHelper indexer maps
 * underscore field names to the same four fields and writes them with no notifications, so
 * property code and mapper code share one set of fields. CribAccessOption is nullable, and the
 * CribAccessOptionValue enum nested in this partial class names the values 0, 1 and 2.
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
    /// A crib assigned to an employee, with its access option (CribAccessOption).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EmployeeCrib : PersistBase<EmployeeCrib>,
        WelsaZa.IObjectHelper
    {
        #region EmployeeCribNo

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeCribNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCribSchema.EmployeeCribNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 EmployeeCribNo
        {
            get { return _employeeCribNo; }
            set
            {
                // Equal values return early, so a write that changes nothing raises no
                // notifications.
                if (_employeeCribNo != value)
                {
                    OnPropertyChanging(EmployeeCribSchema.FIELDEMPLOYEECRIBNO_PROP, _employeeCribNo, "_employeeCribNo");
                    _employeeCribNo = value;
                    PropertyHasChanged(EmployeeCribSchema.FIELDEMPLOYEECRIBNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCribSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(EmployeeCribSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(EmployeeCribSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region Crib

        /// <summary>
        /// Gets or sets the value for <see cref="Crib"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCribSchema.Crib"/>.
        /// </summary>
        [DataMember]
        public Int16 Crib
        {
            get { return _crib; }
            set
            {
                if (_crib != value)
                {
                    OnPropertyChanging(EmployeeCribSchema.FIELDCRIB_PROP, _crib, "_crib");
                    _crib = value;
                    PropertyHasChanged(EmployeeCribSchema.FIELDCRIB_PROP);
                }
            }
        }

        #endregion

        #region CribAccessOption

        /// <summary>
        /// Gets or sets the value for <see cref="CribAccessOption"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeCribSchema.CribAccessOption"/>.
        /// </summary>
        [DataMember]
        public Byte? CribAccessOption
        {
            get { return _cribAccessOption; }
            set
            {
                // The comparison is lifted over nullables: null to null raises nothing, while null
                // to 0 or 0 to null counts as a change, so clearing the option is notified like
                // any other write.
                if (_cribAccessOption != value)
                {
                    OnPropertyChanging(EmployeeCribSchema.FIELDCRIBACCESSOPTION_PROP, _cribAccessOption, "_cribAccessOption");
                    // The value is stored as a raw byte. Casting it to CribAccessOptionValue gives
                    // None, PrimaryCrib or Local for 0 to 2, and an unnamed enum value for
                    // anything else.
                    _cribAccessOption = value;
                    PropertyHasChanged(EmployeeCribSchema.FIELDCRIBACCESSOPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        private Int32 _employeeCribNo;//: IntegerField;
        private String _employeeID;//: StringField;
        private Int16 _crib;//: ShortField;
        /// <summary>
        /// This field is nullable so the option can be left unset, unlike the Int32 and Int16
        /// fields, which hold 0 when never set.
        /// </summary>
        private Byte? _cribAccessOption;//: ByteField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // The key is returned boxed as an Int32, so it reads 0 on an object whose key was
            // never set.
            return _employeeCribNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_employeeCribNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_employeeCribNo":
                        return _employeeCribNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_crib":
                        return _crib;
                    case "_cribAccessOption":
                        return _cribAccessOption;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // During loading, a null leaves the field unchanged. CribAccessOption therefore
                // keeps its earlier value instead of being cleared, and null never reaches the
                // Int32 and Int16 unboxing casts.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_employeeCribNo":
                        _employeeCribNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_crib":
                        // Unboxing must match the type exactly: a boxed Int16 is accepted, but a
                        // boxed Int32 or Byte throws InvalidCastException even when the number
                        // would fit.
                        _crib = (Int16)value;
                        break;
                    case "_cribAccessOption":
                        // Outside loading, a null lands here as null and clears the option; a
                        // boxed byte becomes its value.
                        _cribAccessOption = (Byte?)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public EmployeeCrib()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EmployeeCrib"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class EmployeeCribSchema
    {
        public const string FIELDEMPLOYEECRIBNO_PROP = "EmployeeCribNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDCRIB_PROP = "Crib";
        public const string FIELDCRIBACCESSOPTION_PROP = "CribAccessOption";
    }
}
