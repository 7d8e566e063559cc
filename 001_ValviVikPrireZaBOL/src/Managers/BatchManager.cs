/*
 * Turns a text batch file into saved BatchLog rows and later hands the pending rows on for
 * processing. ImportBatchFile reads the file and drops empty lines. It takes the first line as the
 * device ID and passes each later line to ImportBatchTrans, which checks for duplicates, parses
 * the fields and saves one BatchLog. A batch ID is passed by ref from row to row, so every row
 * from one file shares the BatchLogNo of the first row saved. CheckBatchLog then sends rows with
 * status 0 through BatchTransactionSet and counts the outcomes, while the error-tolerance helpers
 * compare a required level with the configured one.
 */
using Csla.WORMapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    public class BatchManager
    {
        /// <summary>
        /// Indices into a split transaction line; only FILE_COL_DATE and FILE_COL_EMPLOYEE are
        /// read, by the enhanced duplicate check in ImportBatchTrans.
        /// </summary>
        const int FILE_COL_DEVICEID = 0, FILE_COL_DATE = 1, FILE_COL_EMPLOYEE = 2, FILE_COL_MODE = 3;
        /// <summary>
        /// Header length limit used when the BatchDeviceId column size cannot be read.
        /// </summary>
        const int DEFAULT_DEVICEID_LEN = 50;
        private BatchAssistant _pAssistant;
        /// <summary>
        /// Static, so the looked-up length is shared by every caller in the process once
        /// DeviceIDLength has filled it.
        /// </summary>
        static int? _deviceIDLength;

        /// <summary>
        /// CheckBatchErrorTolerance compares these by their order, so Low &lt; Medium &lt; High.
        /// </summary>
        public enum ErrorTolerance
        {
            Low,
            Medium,
            High,
        }

        /// <summary>
        /// The stored integer is cast without a range check, so the default 0 gives Low and a value
        /// outside 0..2 gives an unnamed enum value.
        /// </summary>
        public static ErrorTolerance GetErrorTolerance()
        {
            return (ErrorTolerance)GlobalSettingsCache.Get("Options", "BatchErrorTolerance", 0);
        }

        /// <summary>
        /// Both branches assign a value, so after the first read this returns the cached length. If
        /// the lookup throws once, 50 stays in the cache for the rest of the process.
        /// </summary>
        public static int? DeviceIDLength
        {
            get
            {
                if (!_deviceIDLength.HasValue)
                {
                    try
                    {
                        _deviceIDLength = DatabaseHelper.GetColumnSize(typeof(BatchLog), "BatchDeviceId");
                    }
                    catch (Exception)
                    {
                        _deviceIDLength = DEFAULT_DEVICEID_LEN;
                    }
                }
                return _deviceIDLength;
            }
        }

        /// <summary>
        /// Imports the batch file.
        /// </summary>
        /// <param name="szFile">Name of the file.</param>
        /// <param name="bMoveFile">if set to <c>true</c> [b move file].</param>
        /// <returns></returns>
        /// <exception cref="WxException">
        /// Cound Not Open Batch File {0}
        /// or
        /// File has invalid batch file format. Header is invalid.
        /// or
        /// Could Not Move File to the batch directory
        /// </exception>
        public static int ImportBatchFile(string szFile, bool bMoveFile, out bool rowsFailed, out int TotalRecords)
        {
            // Starts at 0 so that the first row saved by ImportBatchTrans creates the batch ID,
            // which is then reused for every later line of this file.
            int lBatchID = 0;

            TotalRecords = 0;

            EventLog.LogAnEvent("BATCH: Begin Batch Import: File {0}", EventLogTypes.BatchInfo, "BATCH IMPORT", string.Empty, szFile);

            string[] fileData = null;
            string szDevId, szMessage;
            try
            {
                fileData = File.ReadAllLines(szFile);
                if (fileData != null && fileData.Length > 0)
                {
                    // Only lines that are truly empty are dropped; a line of spaces stays and is
                    // parsed, and it fails as a transaction.
                    fileData = fileData.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                    // The header is not counted: a file with 5 lines, one of them blank, gives 4
                    // kept lines and TotalRecords 3.
                    TotalRecords = fileData.Length > 0 ? fileData.Length - 1 : 0;
                }
            }
            catch (Exception ex)
            {
                szMessage = string.Format("Cound Not Open Batch File {0}", szFile);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szFile);
                throw new WxException(szMessage, ex);
            }

            // A header is rejected when the file has no kept line, when the header is longer than
            // DeviceIDLength, or when it has a tab. For example, "DEV01" passes with a limit of
            // 50, but a data line such as "DEV01\t1" used as a header is rejected.
            if (fileData.Length < 1 || fileData[0].Length > DeviceIDLength || fileData[0].Contains("\t"))
            {
                szMessage = string.Format(Resources.IDS_FILESHASINVALIDBATCHFILEFORMATHEADERINVALID, szFile);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", string.Empty, szFile);
                throw new WxException(szMessage);
            }

            // The header text becomes BatchDeviceId for every row and is the key for sequence
            // numbers and duplicate checks.
            szDevId = fileData[0];
            WriteLogMessage(Resources.IDS_LOADINGBATCHTRANSACTIONSFROMFILES, szFile);
            rowsFailed = false;
            // nLine indexes the filtered array, so the line number in error messages counts only
            // non-empty lines after the header.
            for (int nLine = 1; nLine < fileData.Length; nLine++)
            {
                try
                {
                    ImportBatchTrans(szFile, ref lBatchID, szDevId, fileData[nLine], nLine);
                }
                catch (Exception ex)
                {
                    rowsFailed = true;
                    szMessage = string.Format("BatchTransactionSet: Exception occurred in line {0}.{1}", nLine + 1, ex.Message);
                    BatchAssistant.Logger.LogInfo(szMessage, ValviVik.PrireZa.Util.ExceptionHelper.GetInnermostException(ex));
                    continue;
                }
            }
            if (rowsFailed)
                EventLog.LogAnEvent(Resources.IDS_BATCHIMPORTERROR, EventLogTypes.BatchError, "Import Batch Error", Path.GetFileName(szFile));

            if (bMoveFile)
            {
                // On the CMServer role the file is moved into the BATCH folder under the update
                // path. On other roles it is stored as an update-file BinaryImage and the local
                // copy is deleted.
                if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer)
                {
                    // create path to update directory
                    string path = Path.Combine(GlobalSettingsCache.UpdatePath, "BATCH");

                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    string szDest = Path.Combine(path, Path.GetFileName(szFile));
                    // File.Move throws when the destination exists, so an older file with the same
                    // name is removed first.
                    if (File.Exists(szDest))
                    {
                        File.Delete(szDest);
                    }

                    bool success;
                    try
                    {
                        File.Move(szFile, szDest);
                        success = true;
                    }
                    catch (Exception)
                    {
                        success = false;
                    }

                    // A failed move throws after all rows have been imported; those rows are not
                    // undone.
                    if (!success)
                    {
                        EventLog.LogAnEvent(Resources.IDS_COULDNOTMOVEFILETOTHEBATCHDIRECTORY, EventLogTypes.BatchInfo, "BATCH IMPORT", szFile);
                        throw new WxException(Resources.IDS_COULDNOTMOVEFILETOTHEBATCHDIRECTORY);
                    }
                }
                else
                {
                    // copy file to update and delete clients. Will be generated by server on the next update. 
                    BinaryImage b = BinaryImage.LoadFile(szFile, "Move BCH file to Batch subdirectory of update folder", BinaryImage.ImageSourceTypes.UpdateFile, 0, @"Batch\" + Path.GetFileName(szFile));
                    // The image is saved before the source is deleted, so the file content is
                    // stored before the local copy goes away.
                    b.Save();

                    File.Delete(szFile);
                }
                // The end event is logged only when bMoveFile is set.
                szMessage = string.Format("BATCH: End Batch Import: File {0}", szFile);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szFile);
            }
            // Returns 0 when no row was saved, for example when the file had only a header or
            // every line was a duplicate or failed.
            return lBatchID;
        }

        public static BatchLog ImportBatchTrans(string szKey, ref int lBatchId, string strDeviceID, string line, int nLine)
        {
            BatchLog rBatch = BatchLog.Create();
            int seqNo;
            // With EnableBatchCSV on (the default), commas split fields too. "12,01/05/2020
            // 10:00,EMP1,ISS,Q5" gives 5 fields: sequence, date, employee, mode and one optional
            // token.
            string[] elem = line.Split(GlobalSettingsCache.Get("Options", "EnableBatchCSV", true)? new[] { '\t', '\n',',' } : new[] { '\t', '\n' });
            int nFields = elem.Length;
            if (nFields > 0)
            {
                if (string.Equals(elem[0], "auto", StringComparison.OrdinalIgnoreCase))
                {
                    // "auto" takes the highest sequence number stored for this device plus 1. With
                    // a max of 41 the row gets 42, and with no rows it gets 1. A non-numeric value
                    // other than "auto" makes int.Parse throw, and that fails the line.
                    seqNo = (BatchLog.Max<int>("BatchSequenceNo", "BATCHDEVICEID={0}", strDeviceID) ?? 0 ) + 1;
                }
                else
                {
                    seqNo = int.Parse(elem[0]);
                }
            }
            else
            {
                string szMessage;
                szMessage = string.Format(Resources.IDS_ERRORATLINEDSEQUENCENO, nLine);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szKey);
                throw new WxException(szMessage);
            }

            // By default a row is a duplicate when one with the same device and sequence number is
            // already stored.
            var validationFilter = new SQLFilterBuilder("BatchDeviceID={0} AND BatchSequenceNo={1}", strDeviceID, seqNo);
            // When the app setting EnhancedDuplicateDetection is "true" (any case), the employee
            // and the date also have to match. If the line has fewer than 3 fields, or the date
            // does not parse, the catch leaves the filter on device and sequence only, because
            // nothing is appended before the parse.
            if (Boolean.TrueString.Equals(ConfigurationManager.AppSettings["EnhancedDuplicateDetection"], StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    String strEmployee = elem[FILE_COL_EMPLOYEE];
                    DateTime dDate = DateTime.Parse(elem[FILE_COL_DATE], CultureInfo.CreateSpecificCulture("en-US"));
                    if (!String.IsNullOrEmpty(strEmployee))
                    {
                        validationFilter.AppendFormat(" AND BatchEmployee={0}", strEmployee);
                    }
                    // A date equal to DateTime.MinValue is not added to the filter.
                    if (dDate > DateTime.MinValue)
                    {
                        validationFilter.AppendFormat(" AND BatchTransDate={0}", dDate);
                    }
                }
                catch (Exception)
                {
                }
            }

            // A duplicate is logged and returns null without saving, and lBatchId is left
            // unchanged.
            bool b = BatchLog.Count(validationFilter.GetFilterString(), validationFilter.Parameters) > 0;
            if (b)
            {
                string szMessage = string.Format(Resources.IDS_DUPLICATERECORDSKIPPEDBATCHDEVICEIDSAND, strDeviceID, seqNo);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szKey);
                WriteLogMessage(szMessage);

                return null;
            }

            rBatch.BatchDeviceId = strDeviceID;
            rBatch.BatchSequenceNo = seqNo;

            if (nFields > 1)
            {
                // The current time is used when IgnoreBatchDateTime is set or the field is "auto".
                // Otherwise the en-US culture reads "03/04/2021" as March 4, and text that does
                // not parse throws and fails the line.
                if (GlobalSettingsCache.Get("Options", "IgnoreBatchDateTime", false) || string.Equals( elem[1],"auto", StringComparison.OrdinalIgnoreCase ) )
                {
                    rBatch.BatchTransDate = DateTimeHelper.CurrentTime;
                }
                else
                {
                    rBatch.BatchTransDate = DateTime.Parse(elem[1], CultureInfo.CreateSpecificCulture("en-US"));
                }

            }
            else
            {
                string szMessage = string.Format(Resources.IDS_ERRORATLINEDDATETIME, nLine);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szKey);
                throw new WxException(szMessage);
            }
            if (nFields > 2)
            {
                rBatch.BatchEmployee = elem[2];
            }
            else
            {
                string szMessage = string.Format(Resources.IDS_ERRORATLINEDEMPLOYEE, nLine);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szKey);
                throw new WxException(szMessage);
            }
            if (nFields > 3)
            {
                // Modes are upper-cased before truncation, so "return+" becomes "RETURN+" and then
                // "RETUR".
                rBatch.BatchMode = elem[3].ToUpperInvariant();
                // As of 3/15/2021 all batch modes that had more than 5 characters were up-converted
                // to 4 characters so somewhere in the BatchAssistant, CompleteTransaction or SaveRecord
                // the mode was ignored. So truncate modes greater than 5 characters (allow one for
                // the '+' indicator). This conversion is only done inside the Prireza Framework.
                if (rBatch.BatchMode.Length > 5)
                {
                    rBatch.BatchMode = rBatch.BatchMode.Remove(5);
                }
            }
            else
            {
                string szMessage = string.Format(Resources.IDS_ERRORATLINEDMODE, nLine);
                EventLog.LogAnEvent(szMessage, EventLogTypes.BatchInfo, "BATCH IMPORT", szKey);
                throw new WxException(szMessage);
            }
            // Fields from index 4 on are optional tokens: the first character picks the target
            // field and the rest is the value. An empty field, such as one left by a trailing
            // comma, maps to ' ', hits the default branch and fails the line.
            for (int i = 4; i < nFields; i++)
            {
                string strElem = elem[i];
                char cChar = strElem.Length > 0 ? strElem[0] : ' ';
                switch (cChar)
                {
                    case 'E':
                        rBatch.BatchIssuedTo = strElem.Substring(1);
                        break;
                    case '1':
                        rBatch.BatchUser1 = strElem.Substring(1);
                        break;
                    case '2':
                        rBatch.BatchUser2 = strElem.Substring(1);
                        break;
                    case '3':
                        rBatch.BatchUser3 = strElem.Substring(1);
                        break;
                    case '4':
                        rBatch.BatchUser4 = strElem.Substring(1);
                        break;
                    case '5':
                        rBatch.BatchUser5 = strElem.Substring(1);
                        break;
                    case '6':
                        rBatch.BatchUser6 = strElem.Substring(1);
                        break;
                    case 'W':
                        rBatch.BatchWOID = strElem.Substring(1);
                        break;
                    case 'I':
                        rBatch.BatchItemQualifier = strElem.Substring(1);
                        break;
                    // "Q/Q1234" gives 1234 and "Q25" gives 25. Only overflow is caught: it stores
                    // quantity 0 and marks the row Failed2, but the row is still saved. Text that
                    // is not a number throws FormatException and fails the whole line.
                    case 'Q':
                        String szQty = string.Empty;
                        try
                        {
                            // This applies only to the PKT file format ("Q/Q1234")
                            if (strElem.Length > 3 && strElem[1] == '/' && strElem[2] == 'Q')
                            {
                                szQty = strElem.Substring(3);
                            }
                            else
                            {
                                szQty = strElem.Substring(1);
                            }
                            rBatch.BatchQuantity = int.Parse(szQty);
                        }
                        catch (OverflowException)
                        {
                            rBatch.BatchQuantity = 0;
                            rBatch.BatchLogMsg = $"Invalid Quantity value '{szQty}'";
                            rBatch.BatchStatusCode = (int)BatchStatusCode.Failed2;
                        }
                        break;
                    case 'C':
                        // "C/$C12" and "C12" both give crib 12. A value outside the short range
                        // makes short.Parse throw.
                        if (strElem.Length > 4 && strElem[1] == '/' && strElem[2] == '$' && strElem[3] == 'C')
                        {
                            rBatch.BatchCrib = (short) (short.Parse(strElem.Substring(4)));
                        }
                        else
                            rBatch.BatchCrib = short.Parse(strElem.Substring(1));
                        break;
                    case 'H':
                        if (strElem.Length > 4 && strElem[1] == '/' && strElem[2] == '$' && strElem[3] == 'C')
                        {
                            rBatch.BatchHomeCrib = (short)(short.Parse(strElem.Substring(4)));
                        }
                        else
                            rBatch.BatchHomeCrib = short.Parse(strElem.Substring(1));
                        break;
                    case 'R':
                        rBatch.BatchReasonCode = strElem.Substring(1);
                        break;
                    case 'T':
                        rBatch.BatchTransferID = strElem.Substring(1);
                        break;
                    // "$R12345" passes "12345" to LoadRFIDData. Any other "$" token, including a
                    // bare "$R", is unrecognized.
                    case '$':
                        if (strElem.Length > 2 && strElem[1] == 'R')
                        {
                            LoadRFIDData(rBatch, strElem.Substring(2));
                            break;
                        }
                        WxException.Throw(Resources.IDS_ERRORATLINEDUNRECOGNIZEDTOKENS, nLine, strElem);
                        break;
                    default:
                        WxException.Throw(Resources.IDS_ERRORATLINEDUNRECOGNIZEDTOKENS, nLine, strElem);
                        break;
                }
            }

            // A Failed2 status set earlier, by quantity overflow, is kept; every other row is
            // marked pending.
            if (rBatch.BatchStatusCode.GetValueOrDefault() != (int)BatchStatusCode.Failed2)
            {
                rBatch.BatchStatusCode = (int)BatchStatusCode.Processed0;
                rBatch.BatchLogMsg = Resources.IDS_PROCESSINGPENDING;
            }

            rBatch.BatchStatusDate = DateTimeHelper.CurrentTime;

            // Rows that break validation rules are still saved, marked failed by
            // ClearBrokenFields.
            if (!rBatch.IsValid)
            {
                ClearBrokenFields(rBatch);
            }

            // The first row is saved twice: once to get its BatchLogNo, then again to store that
            // number as its own BatchLogBatchId. If it gets 907, every later row of the file also
            // gets 907.
            if (lBatchId == 0)
            {
                rBatch = rBatch.Save();
                lBatchId = rBatch.BatchLogNo;
            }
            rBatch.BatchLogBatchId = lBatchId;
            rBatch = rBatch.Save();
            return rBatch;

        }
        /// <summary>
        /// Marks an invalid row Failed2 and stores the broken-rule text, trimmed to the BatchLogMsg
        /// column, unless the row is already Failed2 and so keeps its earlier message. It then
        /// removes ForeignKeyExists error rules from the collection, so a row whose only broken
        /// rules were those counts as valid.
        /// </summary>
        private static void ClearBrokenFields(BatchLog r)
        {
            if (!r.IsValid)
            {
                Csla.Validation.BrokenRulesCollection l = r.BrokenRulesCollection;
                if (r.BatchStatusCode.GetValueOrDefault() != (int)BatchStatusCode.Failed2)
                {
                    r.BatchStatusCode = (int)BatchStatusCode.Failed2;
                    r.BatchLogMsg = BatchLog.TrimToFitDatabaseField(BrokenRulesAnalyzer.GetErrorString(l), "BatchLogMsg");
                }
                // Walking backwards keeps the indices not yet visited stable while items are
                // removed.
                for (int i = l.Count - 1; i >= 0; i--)
                {
                    Csla.Validation.BrokenRule rule = l[i];

                    if (rule.Severity == Csla.Validation.RuleSeverity.Error && rule.RuleName.Contains("ForeignKeyExists"))
                    {
                        // remove from list but maintain business state
                        l.RemoveAtDirect(i);
                    }
                }
            }
        }

        /// <summary>
        /// A value of up to 10 characters that parses as an int is looked up by RFID number, so
        /// "12345" calls RFID.Get(12345). Anything else, such as "ABC123", is matched against the
        /// RFID column. No match throws ArgumentException, which fails the line. A tag that yields
        /// no qualifier leaves the row unchanged.
        /// </summary>
        public static void LoadRFIDData(BatchLog r, string rfid)
        {
            int rfidNo;
            RFID rfidTag = null;

            //Modified to accept RFID prefix, RFID Number or RFID number + suffix
            if (rfid.Length <= 10 && int.TryParse(rfid, out rfidNo))
            {
                rfidTag = RFID.Get(rfidNo);
            }
            else
            {
                rfidTag = RFID.GetFirst("RFID={0}", string.Empty, rfid);
            }
            if (rfidTag != null)
            {
                String strIQ;
                if (GetBatchItemQualifier(rfidTag, out strIQ))
                {
                    r.BatchRFIDNo = rfidTag.RFIDNo;
                    r.BatchItemQualifier = strIQ;
                }
            }
            else
            {
                throw new ArgumentException(string.Format(Resources.IDS_INVALIDRFIDVALUE_0, rfid));
            }
        }

        /// <summary>
        /// Priority is CribBin, then SerialID, then ItemNumber. A crib bin holding exactly one
        /// serial gives "/S" plus that serial; otherwise it gives "/B" plus the bin. Returns false
        /// only when all three fields are empty, and the qualifier is then empty.
        /// </summary>
        public static bool GetBatchItemQualifier(RFID rfid, out String BatchItemQualifier)
        {
            bool b = true;
            BatchItemQualifier = string.Empty;
            if (!String.IsNullOrEmpty(rfid.CribBin))
            {
                if (1 == ItemSerial.Count("CRIBBIN={0}", rfid.CribBin))
                {
                    BatchItemQualifier = @"/S" + ItemSerial.GetField<string>("SERIALID", "CRIBBIN", rfid.CribBin);
                }
                else 
                {
                    BatchItemQualifier = @"/B" + rfid.CribBin;
                }
            }
            else if (!String.IsNullOrEmpty(rfid.SerialID))
            {
                BatchItemQualifier = @"/S" + rfid.SerialID;
            }
            else if (!String.IsNullOrEmpty(rfid.ItemNumber))
            {
                BatchItemQualifier = @"/I" + rfid.ItemNumber;
            }
            else
            {
                b = false;
            }
            return b;
        }

        private static void WriteLogMessage(string pszMessage, params object[] args)
        {
            // Goes to the debug level of the shared batch logger.
            BatchAssistant.Logger.LogDebug(pszMessage, args);
        }

        public static int CheckBatchLog(int lBatchId, out int lFailures)
        {
            // Same as the overload below with no extra filter.
            return CheckBatchLog(lBatchId, out lFailures, (SQLFilterBuilder)string.Empty);
        }

        public static int CheckBatchLog(int lBatchId, out int lFailures, SQLFilterBuilder lpszFilter)
        {
            // Only rows with status 0 are processed. The caller's filter is added with AND, and a
            // batch ID of 0 or less means rows from all batches.
            SQLFilterBuilder whereClause = (SQLFilterBuilder)"BatchStatusCode = 0";

            if (lpszFilter != null && !lpszFilter.IsEmpty)
            {
                whereClause.AppendWhereSQL("AND", lpszFilter);
            }

            if (lBatchId > 0)
            {
                whereClause.AppendWhereSQL("AND", "BatchLogBatchId = {0}", lBatchId);
            }

            BatchTransactionSet pSet = BatchTransactionSet.ProcessBatchLog(whereClause);

            // The out value counts Failed2 transactions, and the return value counts those that
            // reached Processed1.
            lFailures = pSet.TransactionList.Count(item => item.IsStatus(BatchStatusCode.Failed2));
            return pSet.TransactionList.Count(item => item.IsStatus(BatchStatusCode.Processed1));
        }

        internal static bool CheckBatchErrorTolerance(ErrorTolerance errorTolerance)
        {
            // Configured Medium makes Low and Medium true and High false.
            return errorTolerance <= GetErrorTolerance();
        }

        internal static void LogBatchBypassedError(string pszTrans, string pszAction, string CribBin, string SerialID, string pszMessage)
        {
            // An empty CribBin or SerialID is shown as an empty string in the message, and the
            // extra text follows a ": ".
            var msg = string.Format(Resources.IDS_MSG_BATCHTRANSACTIONACTIONSKIPPED,
                pszAction, pszTrans, 
                !String.IsNullOrEmpty(CribBin) ? CribBin : "",
                !String.IsNullOrEmpty(SerialID) ? SerialID : "");
            if (!string.IsNullOrEmpty(pszMessage))
            {
                msg += ": ";
                msg += pszMessage;
            }
            // The event source is the serial ID if there is one, otherwise the crib bin, otherwise
            // empty.
            EventLog.LogAnEvent(msg, EventLogTypes.BatchError, ValviVik.PrireZa.BOL.Properties.Resources.IDR_BATCHTYPE, !String.IsNullOrEmpty(SerialID) ? SerialID : !String.IsNullOrEmpty(CribBin)? CribBin : "");

        }

        public static void PurgeReconciledTransactions()
        {
           // Deletes every row with status 1 directly in the database, across all batches.
           BatchLog.DeleteAllDirect("BATCHSTATUSCODE=1");
        }
    }
}
