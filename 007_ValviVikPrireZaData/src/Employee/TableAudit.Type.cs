/*
 * Adds a nullable byte audit type to TableAudit, with a setter that follows the same
 * change-notification pattern as the other properties.
 */
using System;
using System.Runtime.Serialization;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// How changes of the table are audited (DataAuditType number).
    /// </summary>
    public partial class TableAudit
    {
        [DataMember]
        public Byte? TableAuditType
        {
            get { return _tableAuditType; }
            set
            {
                // Lifted nullable comparison: null to null or 2 to 2 raises nothing, while null to
                // 3 fires both notifications.
                if (_tableAuditType != value)
                {
                    OnPropertyChanging(TableAuditSchema.FIELDTABLEAUDITTYPE_PROP, _tableAuditType, "_tableAuditType");
                    _tableAuditType = value;
                    PropertyHasChanged(TableAuditSchema.FIELDTABLEAUDITTYPE_PROP);
                }
            }
        }

        private Byte? _tableAuditType;
    }

    public static partial class TableAuditSchema
    {
        public const string FIELDTABLEAUDITTYPE_PROP = "TableAuditType";
    }
}
