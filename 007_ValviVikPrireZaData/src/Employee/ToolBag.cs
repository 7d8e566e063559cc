/*
 * Holds one tool bag record as an integer key, an employee ID and a description, for a mapper
 * built on PersistBase. Public setters report a change only when the value differs. They call
 * OnPropertyChanging with the old value and the field's private name before the write, and
 * PropertyHasChanged with the ToolBagSchema name after it. The mapper instead reads and writes the
 * raw fields through the IObjectHelper indexer, keyed by those same private names, which
 * GetPrimaryKeyMember also uses to name the key.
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
    /// An employee's tool bag (its contents are TOOLBAGDETAIL rows).
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class ToolBag : PersistBase<ToolBag>,
        WelsaZa.IObjectHelper
    {
        #region ToolBagNo

        /// <summary>
        /// Gets or sets the value for <see cref="ToolBagNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ToolBagSchema.ToolBagNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 ToolBagNo
        {
            get { return _toolBagNo; }
            set
            {
                // Setting the current value again is a no-op: neither notification call is made.
                if (_toolBagNo != value)
                {
                    // The third argument is the private field name, the same string the indexer
                    // and GetPrimaryKeyMember use, so all of them have to change together if the
                    // field is renamed.
                    OnPropertyChanging(ToolBagSchema.FIELDTOOLBAGNO_PROP, _toolBagNo, "_toolBagNo");
                    _toolBagNo = value;
                    PropertyHasChanged(ToolBagSchema.FIELDTOOLBAGNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ToolBagSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                if (_employeeID != value)
                {
                    OnPropertyChanging(ToolBagSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(ToolBagSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region ToolBagDescription

        /// <summary>
        /// Gets or sets the value for <see cref="ToolBagDescription"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.ToolBagSchema.ToolBagDescription"/>.
        /// </summary>
        [DataMember]
        public String ToolBagDescription
        {
            get { return _toolBagDescription; }
            set
            {
                if (_toolBagDescription != value)
                {
                    OnPropertyChanging(ToolBagSchema.FIELDTOOLBAGDESCRIPTION_PROP, _toolBagDescription, "_toolBagDescription");
                    _toolBagDescription = value;
                    PropertyHasChanged(ToolBagSchema.FIELDTOOLBAGDESCRIPTION_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// These field names are part of the mapping contract: the indexer switches on them as
        /// literal strings, so renaming a field without updating those strings sends the indexer to
        /// IObjectHelperUnknownGet and IObjectHelperUnknownSet instead.
        /// </summary>
        private Int32 _toolBagNo;//: IntegerField;
        private String _employeeID;//: StringField;
        private String _toolBagDescription;//: StringField;

        #endregion PersistentFields

        #region Primary key

        /// <summary>
        /// Returns the key boxed as Int32; a bag not yet numbered reports 0, the field's default.
        /// </summary>
        public override object GetPrimaryKeyValue()
        {
            return _toolBagNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_toolBagNo";
        }
        #endregion

        #region IObjectHelper
        /// <summary>
        /// Gives the mapper name-based access to the fields without going through the property
        /// setters, so writes made here make no OnPropertyChanging or PropertyHasChanged calls.
        /// </summary>
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_toolBagNo":
                        return _toolBagNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_toolBagDescription":
                        return _toolBagDescription;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While IsLoading, a null value such as a database null is skipped and the field
                // keeps what it had, for example 0 for _toolBagNo or null for the strings; outside
                // loading the null goes on to the casts below.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_toolBagNo":
                        // Unboxing needs an exact boxed Int32: null here throws
                        // NullReferenceException, and a boxed Int64 or decimal throws
                        // InvalidCastException.
                        _toolBagNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_toolBagDescription":
                        _toolBagDescription = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        public ToolBag()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="ToolBag"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class ToolBagSchema
    {
        public const string FIELDTOOLBAGNO_PROP = "ToolBagNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDTOOLBAGDESCRIPTION_PROP = "ToolBagDescription";
    }
}
