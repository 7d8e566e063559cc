using System;


namespace ValviVik.PrireZa.BOL.Managers {
    /// <summary>
    /// Defines purge style behavior
    /// </summary>
    [Flags]
    public enum PurgeType: byte {
        /// <summary>
        /// Indicates no special style behavior is being performed
        /// </summary>
        All = 0,

        /// <summary>
        /// Instructs purging mechanism to remove standard, obsolete
        /// transaction history records, filtering on a specified date range    
        /// </summary>
        History = 1 << 0,

        /// <summary>
        /// Instructs purging mechanism to remove out of date/expired passwd records
        /// </summary>
        Passwds = 1 << 1,
    }
}
