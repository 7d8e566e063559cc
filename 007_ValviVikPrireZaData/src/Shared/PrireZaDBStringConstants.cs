using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Constant values stored in the database's coded columns.
    /// </summary>
    public static class PrireZaDBStringConstants
    {
        /// <summary>
        /// USAGETYPE a substitute (cross-referenced) item's use is recorded with: Related records
        /// the usage against the original item and its usage bin (the value TransferManager's
        /// TypedSetUsageFields tests for the same case).
        /// </summary>
        public enum AlternateUsageType
        {
            Related = 2
        }
    }
}
