/*
 * Turns a BatchLogHelper describing one transaction into a saved BatchLog row and returns that
 * row's number. The helper is a plain carrier filled by callers such as the adjust and receive
 * sets. WriteToBatchLog copies its fields, then picks an item qualifier, a status and a mode code,
 * and saves. Entries meant for agent processing are saved as Started; when no batch id is given
 * they are saved a second time so that the row becomes its own batch. Other entries are saved with
 * an error status and the helper's message.
 */
using System;
using System.Linq;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.API
{
    public class BatchLogHelper
    {
        public ATRTransType type { get; set; }
        public string DeviceId { get; set; }
        public int Crib { get; set; }
        public string CribBin { get; set; }
        public int? Quantity { get; set; }
        public string ReasonCode { get; set; }
        public int? LotNo { get; set; }
        public string Serialid { get; set; }
        public string ItemNumber { get; set; }
        public string EmployeeID { get; set; }
        public string IssuedTo { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime TransDate { get; set; }
        public string User1 { get; set; }
        public string User2 { get; set; }
        public string User3 { get; set; }
        public string User4 { get; set; }
        public string User5 { get; set; }
        public string User6 { get; set; }

        /// <summary>
        /// This should be set by the caller of the WriteToBatchLogMethod
        /// </summary>
        public int DeviceSequenceNo { get; set; }
        /// <summary>
        /// Selects, in WriteToBatchLog, between an agent-processing entry with status Started and
        /// an error entry, and decides whether the row is made its own batch after saving.
        /// </summary>
        public bool UseCMAgentProcessing { get;  set; }

        /// <summary>
        /// When set, used as the item qualifier instead of one built from bin, serial or item number
        /// </summary>
        public string RawBarcode { get; set; }
    };


    public static class ApiBatchHandler
    {

    /// <summary>
    /// Returns the saved row's BatchLogNo; batchlogbatchid, when given, places the row in an
    /// existing batch.
    /// </summary>
    public static int WriteToBatchLog(BatchLogHelper helper, int? batchlogbatchid = null)
        {
                var newBatchLog = BatchLog.Create();
                newBatchLog.BatchDeviceId = helper.DeviceId;
                newBatchLog.BatchSequenceNo = helper.DeviceSequenceNo;
                if (!string.IsNullOrEmpty(helper.RawBarcode)){
                    newBatchLog.BatchItemQualifier = helper.RawBarcode;
                }
                else {
                        // Without a RawBarcode, the item number wins over the serial and the
                        // serial wins over the bin. With CribBin 'A1', Serialid 'S9' and no
                        // ItemNumber the qualifier ends as '/SS9'; adding ItemNumber 'T4' makes it
                        // '/IT4'.
                        newBatchLog.BatchItemQualifier = "/B" + helper.CribBin;
                        if (!string.IsNullOrEmpty(helper.Serialid))
                        {
                            newBatchLog.BatchItemQualifier = "/S" + helper.Serialid;
                        }
                        if (!string.IsNullOrEmpty(helper.ItemNumber))
                        {
                            newBatchLog.BatchItemQualifier = "/I" + helper.ItemNumber;
                        }

                }
                
                // Crib is narrowed to short and also used as the home crib.
                newBatchLog.BatchCrib = (short)helper.Crib;
                newBatchLog.BatchHomeCrib = (short)helper.Crib;
                newBatchLog.BatchQuantity = helper.Quantity;
                newBatchLog.BatchIssuedTo = helper.IssuedTo;
                newBatchLog.BatchEmployee = helper.EmployeeID;
                newBatchLog.BatchStatusDate = DateTimeHelper.CurrentTime;
                if (helper.UseCMAgentProcessing)
                {
                    newBatchLog.BatchStatusCode = (int)BatchStatusCode.Started;
                    // The message is cut to the column size by TrimToFitDatabaseField; the
                    // helper's ErrorMessage is not stored on this path.
                    newBatchLog.BatchLogMsg =BatchLog.TrimToFitDatabaseField(String.Format("Device '{0}' transaction", helper.DeviceId), "BatchLogMsg");
                }
                else
                {
                    newBatchLog.BatchStatusCode = (int)BatchStatusCode.StatusError;	// Marks an entry that is not picked up by agent processing
                    newBatchLog.BatchLogMsg =BatchLog.TrimToFitDatabaseField(helper.ErrorMessage, "BatchLogMsg");
                }
                // Return, ReturnRework and ReturnRepair all share RETUR, and API_ADJUST_QTY and
                // Adjust both map to ADJUST. Any other type throws here, before anything is saved.
                switch (helper.type)
                {	// Set BatchMode to Check Function Required enum
                    case ATRTransType.Issue:
                        newBatchLog.BatchMode = "ISSUE";
                        break;
                    case ATRTransType.Return:
                        newBatchLog.BatchMode = "RETUR";
                        break;
                    case ATRTransType.ReturnNew:
                        newBatchLog.BatchMode = "RETNE";
                        break;
                    case ATRTransType.ReturnUsuable:
                        newBatchLog.BatchMode = "RETUN";
                        break;
                    case ATRTransType.Scrap:
                        newBatchLog.BatchMode = "RETSC";
                        break;
                    case ATRTransType.ReturnRework:
                        newBatchLog.BatchMode = "RETUR";
                        break;
                    case ATRTransType.ReturnRepair:
                        newBatchLog.BatchMode = "RETUR";
                        break;
                    case ATRTransType.ReturnCalibration:
                        newBatchLog.BatchMode = "RETCA";
                        break;
                    case ATRTransType.BulkIssue:
                        newBatchLog.BatchMode = "BULK";
                        break;
                    case ATRTransType.Stock:
                        newBatchLog.BatchMode = "STOCK";
                        break;
                    case ATRTransType.Receive:
                        newBatchLog.BatchMode = "RECVE";
                        break;
                    case ATRTransType.API_ADJUST_QTY:
                    case ATRTransType.Adjust:
                        newBatchLog.BatchMode = "ADJUST";
                        break;
                    case ATRTransType.Count:
                        newBatchLog.BatchMode = "COUNT";
                        break;
                    default:
                        throw new InvalidOperationException(string.Format("Invalid BatchLogHelper Trans Type: '{0}'", helper.type));
                }
                newBatchLog.BatchUser1 = helper.User1;
                newBatchLog.BatchUser2 = helper.User2;
                newBatchLog.BatchUser3 = helper.User3;
                newBatchLog.BatchUser4 = helper.User4;
                newBatchLog.BatchUser5 = helper.User5;
                newBatchLog.BatchUser6 = helper.User6;
                newBatchLog.BatchTransDate = helper.TransDate;
                // When no id is passed, the field is not touched here; the agent-processing branch
                // below fills it only if it is still null after saving.
                if (batchlogbatchid.HasValue)
                {
                    newBatchLog.BatchLogBatchId = batchlogbatchid.Value;
                }

            // Save returns the stored object, and every later read and the second save use that
            // returned copy rather than newBatchLog.
            var clonedBatchLog = newBatchLog.Save();
                if (helper.UseCMAgentProcessing)
                {
                    // Only agent-processing entries get this follow-up; error entries keep the
                    // batch id they were saved with. The batch id is copied from BatchLogNo as
                    // read back after the first save, so a second save is needed to store it.
                    if (clonedBatchLog.BatchLogBatchId == null)
                    {
                        // No batch id supplied by the caller: the entry forms its own batch
                        clonedBatchLog.BatchLogBatchId = clonedBatchLog.BatchLogNo;
                        clonedBatchLog = clonedBatchLog.Save();
                    }


                }
                return clonedBatchLog.BatchLogNo;
            }


        }
}
