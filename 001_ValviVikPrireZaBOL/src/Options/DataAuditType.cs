namespace ValviVik.PrireZa.BOL.Options
{
    /// <summary>
    /// How a table or a column is audited (TABLEAUDIT.TABLEAUDITTYPE, TABLEAUDITFIELD.FIELDAUDITTYPE).
    /// </summary>
    public enum DataAuditType
    {
        None = 0,
        Table = 1,
        Field = 2,
    }
}
