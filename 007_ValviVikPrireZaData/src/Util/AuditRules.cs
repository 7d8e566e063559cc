using System;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Whether changes to an entity's table are audited: the table has an enabled TABLEAUDIT row
    /// or TABLEAUDITFIELD rows for its fields.
    /// </summary>
    public static class AuditRules
    {
        /// <summary>
        /// True when audit rules exist for the table the entity type is mapped to; false for a
        /// type that is not mapped.
        /// </summary>
        public static bool RulesExistFor(Type entityType)
        {
            string table = GetTableName(entityType);
            if (string.IsNullOrEmpty(table))
            {
                return false;
            }
            return WORMapperBusinessBase<TableAudit>.Count("UPPER(TABLENAME)=UPPER({0}) AND AUDITENABLED = TRUE", table) > 0
                || WORMapperBusinessBase<TableAuditField>.Count("UPPER(TABLENAME)=UPPER({0})", table) > 0;
        }

        private static string GetTableName(Type entityType)
        {
            if (entityType == null)
            {
                return null;
            }
            try
            {
                WelsaZa.EntityMap map = Cfg.GetEntityMap(entityType, null);
                return map == null ? null : map.Table;
            }
            catch (Exception)
            {
                // Not a mapped entity.
                return null;
            }
        }
    }
}
