using System;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Kinds of work queued for the server agent (SERVERJOB.PROCESSINGCODE).
    /// </summary>
    public enum ProcessingCodes
    {
        None = 0,
        Autopo = 1,
        CheckInventoryLevels = 2,
        EDI_PurchaseOrders = 3,
        SaveNotReceivedVendor = 4,
        SendMail = 5,
        BatchExecution = 6,
        DownloadATRTask = 7,
        AutoPrintPO = 8,
        DelayedUpdateBin = 9
    }
}
