using System;

namespace ValviVik.PrireZa.Data.CSA
{
    /// <summary>
    /// SITETRANSFERS.RECORDTYPE values under the names the cross-site (offsite) code uses: a
    /// transfer, and a pull request from another site (SiteTransfers.SiteTransferType).
    /// </summary>
    public enum TransferTypes : byte
    {
        Transfer = SiteTransfers.SiteTransferType.Transfer,
        OffsitePullRequest = SiteTransfers.SiteTransferType.PullRequest
    }
}
