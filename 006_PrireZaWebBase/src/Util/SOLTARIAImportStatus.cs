namespace PrireZa.Web.Base.Util
{
    /// <summary>
    /// Status of a staged (pending) import row, as its PendingRecStatusNo holds it: staged rows
    /// start at New, rows taken into the live tables are marked Success (the import manager's
    /// ImportingObject marks them so too).
    /// </summary>
    public enum SOLTARIAImportStatus : byte
    {
        New = 0,
        Success = 3
    }
}
