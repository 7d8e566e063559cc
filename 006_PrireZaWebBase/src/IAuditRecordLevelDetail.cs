namespace PrireZa.Web.Base
{
    /// <summary>
    /// A record whose audited changes the property page's audit history tab shows (the record is
    /// handed to the data layer's AuditHistory).
    /// </summary>
    public interface IAuditRecordLevelDetail
    {
    }
}
