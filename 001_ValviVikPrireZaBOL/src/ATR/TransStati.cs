namespace ValviVik.PrireZa.BOL.ATR
{
    /// <summary>
    /// Status values of a TRANS row that the ATR transactions set (TRANS.Status): OUTOFSTOCK
    /// marks an issue recorded while its bin was out of stock. (Status 2 is the synced count
    /// that did not move the bin, set by BinQuantityChanger.)
    /// </summary>
    public enum TransStati : short
    {
        OUTOFSTOCK = 1
    }
}
