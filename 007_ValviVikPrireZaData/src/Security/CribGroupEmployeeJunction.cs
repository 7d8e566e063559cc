/*
 * Persistent link row that places an employee (EmployeeId, a string) in a crib group (GroupId),
 * identified by JunctionId. Each setter skips unchanged values; otherwise it reports the old value
 * and backing field name through OnPropertyChanging, stores the value, then calls
 * PropertyHasChanged with the schema constant. Field access by name for the mapper goes through
 * the explicit IObjectHelper indexer, which hands every name to the base class helpers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// An employee that belongs to a crib group.
    /// </summary>
    [Serializable()]
    [DataContract]
    public partial class CribGroupEmployeeJunction : PersistBase<CribGroupEmployeeJunction>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// JunctionId is the primary key returned by GetPrimaryKeyValue.
        /// </summary>
        [DataMember]
        public Int32 JunctionId
        {
            get { return _junctionId; }
            set
            {
                if (_junctionId != value)
                {
                    // The old value is passed before the field changes, together with the backing
                    // field name "_junctionId".
                    OnPropertyChanging(CribGroupEmployeeJunctionSchema.FIELDJUNCTIONID_PROP, _junctionId, "_junctionId");
                    _junctionId = value;
                    PropertyHasChanged(CribGroupEmployeeJunctionSchema.FIELDJUNCTIONID_PROP);
                }
            }
        }

        [DataMember]
        public Int32 GroupId
        {
            get { return _groupId; }
            set
            {
                if (_groupId != value)
                {
                    // Same ordering as JunctionId: the old group id is reported first, then
                    // replaced.
                    OnPropertyChanging(CribGroupEmployeeJunctionSchema.FIELDGROUPID_PROP, _groupId, "_groupId");
                    _groupId = value;
                    PropertyHasChanged(CribGroupEmployeeJunctionSchema.FIELDGROUPID_PROP);
                }
            }
        }

        [DataMember]
        public String EmployeeId
        {
            get { return _employeeId; }
            set
            {
                // For strings, != compares by value, so assigning an equal string raises no
                // notifications. Null and "" count as different, so switching between them does
                // notify.
                if (_employeeId != value)
                {
                    // The old employee id, which may be null, is reported before the new one is
                    // stored.
                    OnPropertyChanging(CribGroupEmployeeJunctionSchema.FIELDEMPLOYEEID_PROP, _employeeId, "_employeeId");
                    _employeeId = value;
                    PropertyHasChanged(CribGroupEmployeeJunctionSchema.FIELDEMPLOYEEID_PROP);
                }
            }
        }

        private Int32 _junctionId;
        private Int32 _groupId;
        /// <summary>
        /// Keep this name in step with the "_employeeId" string used in the setter.
        /// </summary>
        private String _employeeId;

        public override object GetPrimaryKeyValue()
        {
            // The primary key is the junction id, not the group and employee pair.
            return _junctionId;
        }

        /// <summary>The mapper reads and writes the persistent fields by their names.</summary>
        object WelsaZa.IObjectHelper.this[string memberName]
        {
            // Every member name, "_employeeId" included, is forwarded unmatched to
            // IObjectHelperUnknownGet; writes go to IObjectHelperUnknownSet.
            get { return IObjectHelperUnknownGet(memberName); }
            set { IObjectHelperUnknownSet(memberName, value); }
        }

        public CribGroupEmployeeJunction()
        {
        }
    }

    public static partial class CribGroupEmployeeJunctionSchema
    {
        public const string FIELDJUNCTIONID_PROP = "JunctionId";
        public const string FIELDGROUPID_PROP = "GroupId";
        /// <summary>
        /// Must equal the property name; the setter passes it to both notifications.
        /// </summary>
        public const string FIELDEMPLOYEEID_PROP = "EmployeeId";
    }
}
