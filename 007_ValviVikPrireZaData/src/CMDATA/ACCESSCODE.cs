/*
 * Each property setter does nothing when the value is unchanged; otherwise it calls
 * OnPropertyChanging with the old value, stores the new one, then calls PropertyHasChanged. The
 * primary key is the access code itself, named both by value and by field. The IObjectHelper
 * indexer reads and writes the same fields by their field names and calls no change notification.
 */
using System;
using System.Runtime.Serialization;

using WelsaZa;

using Csla.WORMapper;

namespace CMDATA
{
    /// <summary>
    /// An item access code (ACCESSCODE row): items carry one (INVENTRY.AccessCode) and an employee
    /// may take the items whose code his EMPLOYEE.AccessCode holds. ToString gives the code, as
    /// the employee page appends the chosen codes into EMPLOYEE.AccessCode.
    /// </summary>
    [Serializable()]
    [DataContract]
    public partial class ACCESSCODE : PersistBase<ACCESSCODE>, IObjectHelper
    {
        private String _accessCode;
        private String _description;

        /// <summary>
        /// DataObjectField(true, false) marks AccessCode as the primary key and not an identity
        /// column.
        /// </summary>
        [System.ComponentModel.DataObjectField(true, false)]
        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Access Code", 0)]
        public String AccessCode
        {
            get { return _accessCode; }
            set
            {
                if (_accessCode != value)
                {
                    // Called before the assignment so that the old value, still in the field, is
                    // passed along.
                    OnPropertyChanging("AccessCode", _accessCode, "_accessCode");
                    _accessCode = value;
                    PropertyHasChanged("AccessCode");
                }
            }
        }

        [DataMember]
        [ValviVik.PrireZa.Util.DisplayColumn("Description", 1)]
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    OnPropertyChanging("Description", _description, "_description");
                    _description = value;
                    PropertyHasChanged("Description");
                }
            }
        }

        public override object GetPrimaryKeyValue()
        {
            return _accessCode;
        }

        /// <summary>
        /// The field name, not the property name, matching the "_accessCode" case of the
        /// IObjectHelper indexer.
        /// </summary>
        protected override string GetPrimaryKeyMember()
        {
            return "_accessCode";
        }

        object IObjectHelper.this[string memberName]
        {
            get
            {
                switch (memberName)
                {
                    case "_accessCode":
                        return _accessCode;
                    case "_description":
                        return _description;
                    default:
                        // Member names these cases lack go to the base class helper.
                        return IObjectHelperUnknownGet(memberName);
                }
            }
            set
            {
                // While loading, a null value is skipped and the field keeps what it holds.
                if (value == null && IsLoading)
                {
                    return;
                }
                switch (memberName)
                {
                    case "_accessCode":
                        _accessCode = (String)value;
                        break;
                    case "_description":
                        _description = (String)value;
                        break;
                    default:
                        IObjectHelperUnknownSet(memberName, value);
                        break;
                }
            }
        }

        /// <summary>
        /// Null when no code is set.
        /// </summary>
        public override string ToString()
        {
            return _accessCode;
        }
    }
}
