using System;

namespace ValviVik.PrireZa.Data
{
    public partial class SiteTransfers
    {
        /// <summary>
        /// Where a site transfer stands in its synchronisation.
        /// </summary>
        public enum SiteTransferStatus
        {
            Queued = 0,
            Sent = 1,
            Received = 2
        }

        /// <summary>
        /// Kind of row, stored as a byte in RecordType.
        /// </summary>
        public enum SiteTransferType
        {
            Transfer = 0,
            PullRequest = 1
        }

        public bool IsFromSiteStatus(TransferStatuses status)
        {
            return _fromSiteTransferStatus.HasValue && _fromSiteTransferStatus.Value == (byte)status;
        }

        public bool IsToSiteStatus(TransferStatuses status)
        {
            return _toSiteTransferStatus.HasValue && _toSiteTransferStatus.Value == (byte)status;
        }
    }
}
