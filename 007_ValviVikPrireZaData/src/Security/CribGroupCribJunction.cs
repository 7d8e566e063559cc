/*
 * Persistent link row that places a crib (CribId) in a crib group (GroupId), identified by
 * JunctionId. Each setter does nothing for an unchanged value; otherwise it calls
 * OnPropertyChanging with the old value and the backing field's name, stores the value, then calls
 * PropertyHasChanged with the matching schema constant. The mapper reads and writes fields by name
 * through the explicit IObjectHelper indexer, which forwards every name to the base class helpers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// A crib that belongs to a crib group.
    /// </summary>
    [Serializable()]
    [DataContract]
    public partial class CribGroupCribJunction : PersistBase<CribGroupCribJunction>,
        WelsaZa.IObjectHelper
    {
        /// <summary>
        /// JunctionId is also the primary key that GetPrimaryKeyValue returns.
        /// </summary>
        [DataMember]
        public Int32 JunctionId
        {
            get { return _junctionId; }
            set
            {
                // Assigning the value already held raises neither notification.
                if (_junctionId != value)
                {
                    // OnPropertyChanging must run before the assignment, because it is handed the
                    // old value. The string "_junctionId" names the backing field, so renaming the
                    // field means changing this string too.
                    OnPropertyChanging(CribGroupCribJunctionSchema.FIELDJUNCTIONID_PROP, _junctionId, "_junctionId");
                    _junctionId = value;
                    PropertyHasChanged(CribGroupCribJunctionSchema.FIELDJUNCTIONID_PROP);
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
                    // Same pattern as JunctionId: the old group id is reported before it is
                    // overwritten.
                    OnPropertyChanging(CribGroupCribJunctionSchema.FIELDGROUPID_PROP, _groupId, "_groupId");
                    _groupId = value;
                    PropertyHasChanged(CribGroupCribJunctionSchema.FIELDGROUPID_PROP);
                }
            }
        }

        [DataMember]
        public Int32 CribId
        {
            get { return _cribId; }
            set
            {
                if (_cribId != value)
                {
                    // Same pattern: the old crib id is reported before it is overwritten.
                    OnPropertyChanging(CribGroupCribJunctionSchema.FIELDCRIBID_PROP, _cribId, "_cribId");
                    _cribId = value;
                    PropertyHasChanged(CribGroupCribJunctionSchema.FIELDCRIBID_PROP);
                }
            }
        }

        /// <summary>
        /// Backing fields named by the strings passed to OnPropertyChanging; keep those strings in
        /// step with these names.
        /// </summary>
        private Int32 _junctionId;
        private Int32 _groupId;
        private Int32 _cribId;

        public override object GetPrimaryKeyValue()
        {
            // Returns the key as a boxed Int32.
            return _junctionId;
        }

        /// <summary>The mapper reads and writes the persistent fields by their names.</summary>
        object WelsaZa.IObjectHelper.this[string memberName]
        {
            // No member name is matched here. Every lookup, including "_groupId" and "_cribId",
            // goes to IObjectHelperUnknownGet, and every write to IObjectHelperUnknownSet.
            get { return IObjectHelperUnknownGet(memberName); }
            set { IObjectHelperUnknownSet(memberName, value); }
        }

        public CribGroupCribJunction()
        {
        }
    }

    public static partial class CribGroupCribJunctionSchema
    {
        /// <summary>
        /// These values equal the property names and are what the setters pass to both change
        /// notifications.
        /// </summary>
        public const string FIELDJUNCTIONID_PROP = "JunctionId";
        public const string FIELDGROUPID_PROP = "GroupId";
        public const string FIELDCRIBID_PROP = "CribId";
    }
}
