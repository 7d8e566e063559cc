namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    /// <summary>
    /// Identifies types of usage records  
    /// </summary>
    public enum UsageType : byte
    {
        /// <summary>
        /// Indicates an invalid usage type
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates a normal usage record from a crib in the enterprise 
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Indicates a usage record from a crib external to the enterprise
        /// </summary>
        OtherCribBin = 2,

        /// <summary>
        /// Usage charged to the issuing bin itself (a normal usage record)
        /// </summary>
        Job = Normal,

        /// <summary>
        /// Usage charged at the transaction's own bin (a normal usage record)
        /// </summary>
        Onsite = Normal,

        /// <summary>
        /// Usage charged to the separate usage bin (UsageCribBin)
        /// </summary>
        StockUsage = OtherCribBin,

        /// <summary>
        /// Usage charged to another crib bin
        /// </summary>
        CribBin = OtherCribBin,

        /// <summary>
        /// Usage charged elsewhere than the transaction's bin
        /// </summary>
        Other = OtherCribBin,

        /// <summary>
        /// The same as Normal
        /// </summary>
        NormalUsage = Normal
    }
}
