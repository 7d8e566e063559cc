namespace ValviVik.PrireZa.BOL.Managers.KitManager {
    /// <summary>
    /// Enumerates possible kit assembly statuses
    /// </summary>
    public enum AssemblyStatus: byte {
        /// <summary>
        /// Indicates that this assembly is completed - nothing more to do
        /// </summary>
        Completed        = 0,

        /// <summary>
        /// Assembly is still waiting for part transfers to complete
        /// </summary>
        TransferPending  = 1,


        /// <summary>
        /// Assembly is still transferring, but not awaiting any transfers
        /// </summary>
        VerifyRequired   = 2,
        /// <summary>
        /// An assembly in service (nothing pending); the same as Completed
        /// </summary>
        Active           = Completed,
        /// <summary>
        /// An assembly being built, awaiting its part transfers; the same as TransferPending
        /// </summary>
        Building         = TransferPending,
    }
}
