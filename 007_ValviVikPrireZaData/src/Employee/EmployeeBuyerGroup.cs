/*
 * Maps one row that links an employee to a buyer group, with three columns: an integer number as
 * the key, an employee ID and a buyer group ID. Setters compare the values, call
 * OnPropertyChanging, assign the field and report the EmployeeBuyerGroupSchema name to
 * PropertyHasChanged. The IObjectHelper indexer reads and writes the three fields directly by
 * member name for the persistence layer, bypassing the setters. Unlike the other two fields, the
 * key is a value type, which shapes how it is compared, boxed and unboxed.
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
    /// A buyer group an employee buys for.
    /// </summary>
    [Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute()]
    [System.ComponentModel.DataObject(true)]
    public partial class EmployeeBuyerGroup : PersistBase<EmployeeBuyerGroup>,
        WelsaZa.IObjectHelper
    {
        #region EmployeeBuyerGroupNo

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeBuyerGroupNo"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeBuyerGroupSchema.EmployeeBuyerGroupNo"/>.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, true)]
        [DataMember]
        public Int32 EmployeeBuyerGroupNo
        {
            // DataObjectField marks this property as both the primary key and an identity. A new
            // object holds 0 until a value is set or loaded.
            get { return _employeeBuyerGroupNo; }
            set
            {
                // This is an int comparison, so setting 0 on a new object, which already holds 0,
                // raises no change.
                if (_employeeBuyerGroupNo != value)
                {
                    OnPropertyChanging(EmployeeBuyerGroupSchema.FIELDEMPLOYEEBUYERGROUPNO_PROP, _employeeBuyerGroupNo, "_employeeBuyerGroupNo");
                    _employeeBuyerGroupNo = value;
                    PropertyHasChanged(EmployeeBuyerGroupSchema.FIELDEMPLOYEEBUYERGROUPNO_PROP);
                }
            }
        }

        #endregion

        #region EmployeeID

        /// <summary>
        /// Gets or sets the value for <see cref="EmployeeID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeBuyerGroupSchema.EmployeeID"/>.
        /// </summary>
        [DataMember]
        public String EmployeeID
        {
            get { return _employeeID; }
            set
            {
                // The text comparison is ordinal, so an ID that differs only in case counts as a
                // change and is reported.
                if (_employeeID != value)
                {
                    OnPropertyChanging(EmployeeBuyerGroupSchema.FIELDEMPLOYEEID_PROP, _employeeID, "_employeeID");
                    _employeeID = value;
                    PropertyHasChanged(EmployeeBuyerGroupSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        #endregion

        #region BuyerGroupID

        /// <summary>
        /// Gets or sets the value for <see cref="BuyerGroupID"/>.<br />
        /// This field is used in matching the value of <see cref="ValviVik.PrireZa.Data.EmployeeBuyerGroupSchema.BuyerGroupID"/>.
        /// </summary>
        [DataMember]
        public String BuyerGroupID
        {
            get { return _buyerGroupID; }
            set
            {
                if (_buyerGroupID != value)
                {
                    OnPropertyChanging(EmployeeBuyerGroupSchema.FIELDBUYERGROUPID_PROP, _buyerGroupID, "_buyerGroupID");
                    _buyerGroupID = value;
                    PropertyHasChanged(EmployeeBuyerGroupSchema.FIELDBUYERGROUPID_PROP);
                }
            }
        }

        #endregion

        #region PersistentFields

        /// <summary>
        /// The key is a value type, so it is never null; a fresh object starts at 0.
        /// </summary>
        private Int32 _employeeBuyerGroupNo;//: IntegerField;
        private String _employeeID;//: StringField;
        private String _buyerGroupID;//: StringField;

        #endregion PersistentFields

        #region Primary key

        public override object GetPrimaryKeyValue()
        {
            // The int is returned boxed as an object, so two keys with the same number are equal
            // under Equals but are not the same reference.
            return _employeeBuyerGroupNo;
        }

        protected override string GetPrimaryKeyMember()
        {
            return "_employeeBuyerGroupNo";
        }
        #endregion

        #region IObjectHelper
        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    // The key comes back boxed, while the other two cases return the text as it
                    // is.
                    case "_employeeBuyerGroupNo":
                        return _employeeBuyerGroupNo;
                    case "_employeeID":
                        return _employeeID;
                    case "_buyerGroupID":
                        return _buyerGroupID;
                    default:
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // A null during loading is skipped, which also keeps the Int32 key from being
                // unboxed from null.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_employeeBuyerGroupNo":
                        // The unboxing cast needs a boxed Int32 exactly. A boxed long or decimal
                        // throws InvalidCastException, and a null outside loading throws
                        // NullReferenceException.
                        _employeeBuyerGroupNo = (Int32)value;
                        break;
                    case "_employeeID":
                        _employeeID = (String)value;
                        break;
                    case "_buyerGroupID":
                        _buyerGroupID = (String)value;
                        break;
                    default:
                        // Member names that match no field go to IObjectHelperUnknownSet.
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// A new object starts with key 0 and both IDs null.
        /// </summary>
        public EmployeeBuyerGroup()
        {
        }
    }

    /// <summary>
    /// Property names of <see cref="EmployeeBuyerGroup"/>, as PropertyHasChanged and the rules take them.
    /// </summary>
    public static partial class EmployeeBuyerGroupSchema
    {
        /// <summary>
        /// Each value equals its property's name, because the setters pass these constants to
        /// OnPropertyChanging and PropertyHasChanged.
        /// </summary>
        public const string FIELDEMPLOYEEBUYERGROUPNO_PROP = "EmployeeBuyerGroupNo";
        public const string FIELDEMPLOYEEID_PROP = "EmployeeID";
        public const string FIELDBUYERGROUPID_PROP = "BuyerGroupID";
    }
}
