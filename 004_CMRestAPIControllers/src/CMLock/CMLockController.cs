/*
 * Accepts scan sessions from a CMLock device and turns them into inventory batch transactions, and
 * separately decides whether an employee's badge may open a lock. The scans endpoint deserializes
 * the raw body and hands the event to BoxLockParser. The parser walks the activities in id order,
 * tracking the current transaction mode, pending quantity digits and the last identifier scanned,
 * and emits one BatchLogHelper each time an identifier is closed off. The controller writes those
 * batches under a single batch log ID and queues one server job for it. The unlock endpoint
 * resolves the crib and the employee and checks vending access.
 */
using CMRestAPI.Filters.CMLock;
using CMRestAPI.Models.CMLock;
using CMRestBase;
using Csla.WORMapper;
using Newtonsoft.Json;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using ValviVik.PrireZa.BOL.API;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace CMRestAPI.Controllers.CMLock
{
    [SwaggerOperationFilter(typeof(CMLockApiKeyParameter))]
    [CMLockAuthorization]
    [RoutePrefix("api/v1")]
    public class CMLockController : ApiController
    {
        /// <summary>
        /// Always answers 200, whether the body could not be parsed, held no transactions or threw,
        /// so failures show up only in the logs.
        /// </summary>
        [Route("cmlock/scans/")]
        [HttpPost]
        public async Task<IHttpActionResult> CMLockScanCollection()
        {
            try
            {
                // The body is read as a string and deserialized by hand rather than bound as a
                // parameter, so input that maps to null is logged instead of rejected.
                var input = await this.Request.Content.ReadAsStringAsync();
                var lockModel      = JsonConvert.DeserializeObject<CMLockEventModel>(input);

                if (lockModel != null)
                {
                    var boxLock = new BoxLockParser(lockModel);

                    var transactions = boxLock.BatchTransactions;
                    if (transactions.Any())
                    {
                        // The first WriteToBatchLog call is given null and returns the new log ID;
                        // every later batch is written with that ID so all transactions from one
                        // lock session share a single batch log.
                        int? batchLogID = null;
                        foreach (var batch in transactions)
                        {
                            if (batchLogID == null)
                            {
                                batchLogID = ApiBatchHandler.WriteToBatchLog(batch, batchLogID);
                            }
                            else
                            {
                                ApiBatchHandler.WriteToBatchLog(batch, batchLogID);
                            }
                        }
                        // A null ID compares false here, so a job is queued only once a log ID has
                        // been obtained.
                        if (batchLogID >= 0)
                        {
                            ServerJobXMLRequest.Create(ProcessingCodes.BatchExecution, batchLogID.Value).Save();
                        }
                        StaticLogger<APILogger>.LogDebug($"Created {transactions.Count} batch records...");
                        EventLog.LogAnEvent($"Parsed {transactions.Count} batch transactions", EventLogTypes.Warning, "CMLock");
                    }
                    else
                    {
                        StaticLogger<APILogger>.LogInfo("Lock was closed with no transactions!");
                        // The event text adds only the details that are present, for example "Lock
                        // was closed with no transactions! Employee 'E1' Lock 'L7' Crib '3'".
                        var str = new StringBuilder("Lock was closed with no transactions!");
                        if (!string.IsNullOrEmpty(boxLock.EmployeeID))
                        {
                            str.Append($" Employee '{boxLock.EmployeeID}'");
                        }
                        if (!string.IsNullOrEmpty(boxLock.LockID))
                        {
                            str.Append($" Lock '{boxLock.LockID}'");
                        }
                        if (boxLock.Crib > 0)
                        {
                            str.Append($" Crib '{boxLock.Crib}'");
                        }
                        EventLog.LogAnEvent(str.ToString(), EventLogTypes.Information, "CMLock");
                    }
                }
                else
                {
                    StaticLogger<APILogger>.LogDebug("Unrecognized data...");
                }
            }
            catch (Exception lockFailException)
            {
                StaticLogger<APILogger>.LogErrorException("CMLock endpoint failed!", lockFailException);
            }

            return Ok();
        }

        [Route("cmlock/unlock/")]
        [HttpPost]
        public async Task<IHttpActionResult> Unlock(CMLockUnlockModel unlockModel)
        {
            try
            {
                // Rejects a missing body, a request with neither external ID above zero, or an
                // empty barcode; the crib warning is logged only for the missing-ID case.
                if (unlockModel == null || (unlockModel.locationExternalId <= 0 && unlockModel.lockExternalId <= 0) || string.IsNullOrEmpty(unlockModel.barcode))
                {
                    if (unlockModel != null && unlockModel.locationExternalId <= 0 && unlockModel.lockExternalId <= 0)
                    {
                        EventLog.LogAnEventWithUserX("CMLock [{0}] failed to unlock (no crib associated)", EventLogTypes.Warning, "CMLock", null, null, unlockModel.lockId);
                    }
                    return this.BadRequest();
                }
                else
                {
                    // The lock's own external ID wins over the location's: lockExternalId 5 with
                    // locationExternalId 2 resolves crib 5, and 0 with 2 resolves crib 2.
                    var externalID = unlockModel.lockExternalId > 0 ? unlockModel.lockExternalId : unlockModel.locationExternalId;
                    var crib = Crib.Get(externalID);
                    if (crib == null)
                    {
                        StaticLogger<APILogger>.LogInfo($"Invalid Crib value '{externalID}'");
                        EventLog.LogAnEventWithUserX("Failed to resolve Crib value '{0}' with lock [{1}]", EventLogTypes.Warning, "CMLock", null, null, externalID, unlockModel.lockId);
                        return this.BadRequest();
                    }
                    else
                    {
                        var employeeID = string.Empty;
                        // If the barcode resolver yields nothing, the raw barcode is used as the
                        // employee identifier.
                        BarCodeResolver.GetBarCodeID(unlockModel.barcode, out employeeID);
                        if (string.IsNullOrEmpty(employeeID) && !string.IsNullOrEmpty(unlockModel.barcode))
                        {
                            employeeID = unlockModel.barcode;
                        }
                        // Tries badge number, then local ID, then record ID, taking the first
                        // employee found, so a badge number match hides any employee whose ID
                        // equals the same text.
                        var user = EMPLOYEE.GetFirst("BADGENUMBER = {0}", "", employeeID) ?? EMPLOYEE.GetFirst("EMPLOYEELOCALID = {0}", "", employeeID) ?? EMPLOYEE.GetFirst("ID = {0}", "", employeeID);
                        if (user != null)
                        {
                            // Access is checked against the same ID used to look up the crib
                            // above.
                            if (user.HasVendingAccess(externalID))
                            {
                                EventLog.LogAnEventWithUserX("Unlocking lock [{0}]:Crib {1} for Employee {2} - {3}", EventLogTypes.Information, "CMLock", crib.CribMember.ToString(), user.Id, unlockModel.lockId, crib.CribMember, user.Id, user.Name);
                                return this.Ok();
                            }
                            else
                            {
                                EventLog.LogAnEventWithUserX("Access denied for lock [{0}]:Crib {1} for Employee {2} - {3}", EventLogTypes.Information, "CMLock", crib.CribMember.ToString(), user.Id, unlockModel.lockId, crib.CribMember, user.Id, user.Name);
                            }
                        }
                        else
                        {
                            EventLog.LogAnEventWithUserX("Failed to resolve Employee '{0}' with lock [{1}]", EventLogTypes.Warning, "CMLock", crib.CribMember.ToString(), null, unlockModel.barcode, unlockModel.lockId);
                            StaticLogger<APILogger>.LogInfo($"Unable to resolve Employee with value '{unlockModel.barcode}'");
                        }

                        // Both a denied employee and an unresolved employee end here with 401,
                        // while crib and input problems return 400.
                        return this.Unauthorized();
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, so unlike the scans endpoint this one lets
                // errors reach the caller.
                throw;
            }
        }
    }

    /// <summary>
    /// Built once per event: the constructor runs the whole parse, and BatchTransactions holds the
    /// result afterwards.
    /// </summary>
    class BoxLockParser
    {
        /// <summary>
        /// The identifier waiting to become a batch; null or empty means nothing is pending.
        /// </summary>
        private string _lastscan { get; set; }

        private int _currentQty { get; set; }

        private int _crib { get; set; }
        public int Crib
        {
            get
            {
                return _crib;
            }
        }

        private string _lockID { get; set; }
        public string LockID
        {
            get
            {
                return _lockID;
            }
        }

        /// <summary>
        /// Single-digit quantity scans collected since the last batch, joined in order into one
        /// number.
        /// </summary>
        private List<string> qtyScans { get; set; }

        /// <summary>
        /// Starts as issue-to-employee and is changed only by mode scans; each batch takes the mode
        /// current when it is made.
        /// </summary>
        private ValviVik.PrireZa.BOL.ATR.ATRTransType transactionType { get; set; }
        public List<BatchLogHelper> BatchTransactions { get; private set; }

        public string EmployeeID { get; set; }

        public BoxLockParser(CMLockEventModel boxlockEvent)
        {
            this.qtyScans = new List<string>();
            this.BatchTransactions = new List<BatchLogHelper>();
            this.transactionType = ValviVik.PrireZa.BOL.ATR.ATRTransType.atrIssueToEmployee;
            this._currentQty = 1;
            ParseBoxLockEvent(boxlockEvent);
        }

        private void ParseBoxLockEvent(CMLockEventModel boxlockEvent)
        {
            // The crib and employee come from the event metadata; the employee is resolved through
            // the barcode resolver and otherwise kept as sent.
            _crib = boxlockEvent.eventobject.metadata.cribnumber;

            var employee = boxlockEvent.eventobject.metadata.employee;

            var eid = string.Empty;
            BarCodeResolver.GetBarCodeID(employee, out eid);

            if (!string.IsNullOrEmpty(eid))
            {
                EmployeeID = eid;
            }
            else if (!string.IsNullOrEmpty(employee))
            {
                EmployeeID = employee;
            }

            // Scans are processed in id order, so mode, quantity and identifier scans apply in the
            // sequence the lock recorded them.
            var scanItems = boxlockEvent.eventobject.activities.OrderBy(x => x.id);

            StaticLogger<APILogger>.LogDebug($"Parsing {boxlockEvent.eventobject.activities.Count} scans...");

            if (scanItems.Any())
            {
                var scanItemCount = 0;
                foreach (var scan in scanItems)
                {
                    scanItemCount++;
                    // Overwritten on every activity, so the device ID in each batch uses the lock
                    // ID of the last activity read before that batch was made.
                    _lockID = scan.lockId;
                    //Scan type 9 is a barcode scan
                    //Scan type 2 is a logon
                    if (scan.activityType == 2 && string.IsNullOrEmpty(EmployeeID))
                    {
                        string employeeBadgeNumber = string.Empty;
                        ValviVik.PrireZa.BOL.Util.BarCodeResolver.GetBarCodeID(scan.title, out employeeBadgeNumber);
                        EmployeeID = employeeBadgeNumber;
                        continue;
                    }

                    if (scan.activityType != 9)
                    {
                        StaticLogger<APILogger>.LogDebug($"Skipping scan type '{scan.activityType}' on element {scanItemCount}...");
                        continue;
                    }

                    // A two-character value starting with Q adds its second character as a digit:
                    // Q1 then Q2 gives quantity 12.
                    if (scan.barcodevalue.ToUpper().StartsWith("Q") && scan.barcodevalue.Length == 2)
                    {
                        //Quantity scan
                        qtyScans.Add(scan.barcodevalue.Substring(1, 1));
                        continue;
                    }

                    // RESET drops the pending identifier and digits without making a batch.
                    if (scan.barcodevalue.ToUpper() == "RESET")
                    {
                        _currentQty = 1;
                        qtyScans.Clear();
                        _lastscan = null;
                        continue;
                    }

                    switch (scan.barcodevalue.ToUpper())
                    {
                        //Mode scans
                        case "ISSUE":
                        case "BULK":
                        case "BULKISSUE":
                        case "COUNT":
                        case "RETURN":
                            ModeScan(scan.barcodevalue.ToUpper());
                            break;
                        default:
                            //Identifier scan
                            IdentifierScan(scan.barcodevalue.ToUpper());
                            break;
                    }
                }
                // Flushes the final identifier, which no later scan has closed off.
                if (!string.IsNullOrEmpty(_lastscan))
                {
                    MakeABatch();
                }
            }
        }
        private void ModeScan(string mode)
        {
            // A mode change closes the pending identifier under the old mode before switching, so
            // an item scanned before RETURN is still issued.
            if (!string.IsNullOrEmpty(_lastscan))
            {
                //We're changing modes so batch up our last scan
                MakeABatch();
            }
            switch (mode)
            {
                case "ISSUE":
                    transactionType = ValviVik.PrireZa.BOL.ATR.ATRTransType.atrIssueToEmployee;
                    return;
                case "BULK":
                case "BULKISSUE":
                    transactionType = ValviVik.PrireZa.BOL.ATR.ATRTransType.atrBulkIssue;
                    return;
                case "COUNT":
                    transactionType = ValviVik.PrireZa.BOL.ATR.ATRTransType.atrStockCount;
                    return;
                case "RETURN":
                    transactionType = ValviVik.PrireZa.BOL.ATR.ATRTransType.atrReturnReceipt;
                    return;
                default:
                    return;
            }
        }

        private void IdentifierScan(string identifier)
        {
            //We have a new scan, let's finish the last one
            if (!string.IsNullOrEmpty(_lastscan))
            {
                MakeABatch();
            }
            _lastscan = identifier;
        }

        /// <summary>
        /// Does nothing when no identifier is pending, so callers can invoke it unconditionally.
        /// </summary>
        private void MakeABatch()
        {
            if (!string.IsNullOrEmpty(_lastscan))
            {
                int? qty = null;
                if (qtyScans.Any())
                {
                    // Digits that do not parse as an int, such as "QX" or too many digits, fall
                    // back to quantity 1.
                    if (!Int32.TryParse(string.Join(String.Empty, qtyScans), out int q))
                    {
                        //Invalid qty
                        qty = 1;
                    }
                    else
                    {
                        qty = q;
                    }
                    qtyScans.Clear();
                }
                // With no quantity scans the quantity stays null unless _currentQty is above 1.
                if (qty == null && this._currentQty > 1)
                {
                    qty = _currentQty;
                }
                // Bulk issues always carry a null quantity, discarding any scanned digits.
                if(this.transactionType == ValviVik.PrireZa.BOL.ATR.ATRTransType.atrBulkIssue)
                {
                    qty = null;
                }

                // RawBarcode holds the upper-cased identifier, and the employee is recorded as
                // both EmployeeID and IssuedTo.
                var batch = new BatchLogHelper
                {
                    type = transactionType,
                    Crib = _crib,
                    DeviceId = $"CMLock-{_lockID}",
                    EmployeeID = EmployeeID,
                    IssuedTo = EmployeeID,
                    TransDate = Csla.WORMapper.Util.DateTimeHelper.CurrentTime,
                    UseCMAgentProcessing = true,
                    RawBarcode = _lastscan,
                    Quantity = qty
                };

                BatchTransactions.Add(batch);

                _lastscan = null;
            }
        }

    }
}
