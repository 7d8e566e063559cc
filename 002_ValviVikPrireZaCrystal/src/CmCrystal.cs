#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;

using Csla.WORMapper;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Util;

#endregion Using Directives

namespace ValviVik.PrireZa.Crystal
{
    /// <summary>
    /// Static entry points for printing, previewing, exporting and rendering report requests.
    /// Report objects come from a factory chosen by configuration. Names ending in .REX, .FCH and
    /// .SEND go to the export, fetch and send managers instead.
    /// </summary>
    public class CmCrystal
    {
        #region Private Constructors

        /// <summary>
        /// Private constructor, because all members are static.
        /// </summary>
        private CmCrystal()
        {
        }

        #endregion Private Constructors

        //---------------------------------

        static string _crystalInterfaceProvider = string.Empty;

        static ICmCrystalFactory _crystalFactory;


        /// <summary>
        /// Gets the name of the crystal interface factory.
        /// </summary>
        /// <value>The name of the crystal interface factory.</value>
        private static string CrystalInterfaceFactoryName
        {
            get
            {
                // The provider name is read from the CmCrystalFactory app setting once and cached.
                // An absent or empty setting falls back to the built-in assembly-qualified type
                // name, so this getter never returns empty.
                if (string.IsNullOrEmpty(_crystalInterfaceProvider))
                {
                    string cmFactory = System.Configuration.ConfigurationManager.AppSettings["CmCrystalFactory"];
                    if (string.IsNullOrEmpty(cmFactory)) cmFactory = "ValviVik.Crystal.Crystal2008.CmCrystalFactory,CMCrystal2008";
                    _crystalInterfaceProvider = cmFactory;
                }
                return _crystalInterfaceProvider;
            }
        }

        //---------------------------------

        /// <summary>
        /// Gets the crystal interface factory.
        /// </summary>
        /// <value>The crystal interface factory.</value>
        private static ICmCrystalFactory CrystalInterfaceFactory
        {
            get
            {
                // The factory type is loaded by name and instantiated once per process.
                // Type.GetType with throwOnError true throws when the type or assembly cannot be
                // found, instead of leaving the factory null. The type needs a public
                // parameterless constructor.
                if (_crystalFactory == null)
                {
                    string cmFactory = CrystalInterfaceFactoryName;
                    if (!string.IsNullOrEmpty(cmFactory))
                    {
                        Type cmType = Type.GetType(cmFactory, true);
                        _crystalFactory = (ICmCrystalFactory)Activator.CreateInstance(cmType);
                    }
                }
                return _crystalFactory;
            }
        }
        #region Create Methods - Report, Viewer, Control

        /// <summary>
        /// Creates an instance of the crystal report.
        /// </summary>
        /// <param name="therangerbo">The rangerbo.</param>
        /// <returns></returns>
        public static ICmCrystal Create(RangerBO therangerbo)
        {
            return CrystalInterfaceFactory.CreateReport();
        }


        /// <summary>
        /// Creates a Crystal Viewer.
        /// </summary>
        /// <returns></returns>
        public static ICmCrystalViewer CreateViewer()
        {
            return CrystalInterfaceFactory.CreateViewer();
        }

        public static ICmCrystalControl CreateCrystalControl(string filename)
        {
            return CrystalInterfaceFactory.CreateControl(filename);
        }


        #endregion Create Methods - Report, Viewer, Control

        #region First Level Reporting methods

        /// <summary>
        /// Rebuilds the exception chain as plain Exception objects holding only the messages. A
        /// with inner B becomes Exception(A.Message, Exception(B.Message)); the original types and
        /// stack traces are dropped.
        /// </summary>
        static private Exception PlainException(Exception e)
        {
            if (e.InnerException == null) return new Exception(e.Message);
            else return new Exception(e.Message, PlainException(e.InnerException));
        }

        /// <summary>
        /// Exports one opened, logged-on report to a file and applies the export-tracking formulas
        /// around it. Reports with parameters are always refused. fileNameDesired receives the
        /// requested output name when the decorated name carries one; wantTmpFile forces the export
        /// into the temp file even then.
        /// </summary>
        static private TransportManager.AddedFileInfo ExportForExport(ICmCrystal cRpt,
            string decoratedFileName, ref string fileNameDesired, bool wantTmpFile)
        {
            // Both branches throw; only the wording differs, pointing a PrintLocally user to the
            // Preview window.
            if (cRpt.GetNParams() > 0)
            {
                if (RangerBO.PrintLocally())
                    throw new Exception(
                    String.Format("Reports requiring parameters must use the Preview window - {0}",
                    cRpt.GetRptName()));
                else
                    throw new Exception(
                    String.Format("Reports requiring parameters may not be used with a DataPortal - {0}",
                    cRpt.GetRptName()));
            }
            string sql;
            string TrackingTable = null;
            string TrackingFormula = null;
            DateTime runTime = Csla.WORMapper.Util.DateTimeHelper.CurrentTime;
            string TrackingTable2 = string.Empty;
            string TrackingFormula2 = cRpt.GetFormula("ExportTrackingField");
            // read formula "ExportTrackingFieldString" if the first fails (no Flag)
            string TrackingFormula2String = cRpt.GetFormula("ExportTrackingFieldString");
            // read formula "PreExportSQL"
            string preExportSQL = cRpt.GetFormula("PreExportSQL");
            // read formula "TrackExportDate"
            string ExportDateFormula = cRpt.GetFormula("TrackExportDate");
            // trackByInt must be taken here, before ParseFormulaField rewrites TrackingFormula2
            // through its ref argument. The post-export step chooses its branch from this flag,
            // not from the rewritten strings.
            bool trackByInt = !string.IsNullOrEmpty(TrackingFormula2);
            // Three tracking modes are tried in turn, and only the first one present applies: an
            // integer flag field (ExportTrackingField), then a string flag field
            // (ExportTrackingFieldString), then an export date window (TrackExportDate). If none
            // is set, PreExportSQL alone may still run.
            if (!string.IsNullOrEmpty(TrackingFormula2))
            {
                TrackingTable2 = string.Empty;
                string dummy = string.Empty;
                TrackingFormula2String = RangerBO.ParseFormulaField(TrackingFormula2,
                                                                     ref TrackingTable2, ref TrackingFormula2, ref dummy);
                // we don't want to track with string fields (valid fields are 
                // nullable and fit into int 4)
                if (!string.IsNullOrEmpty(TrackingFormula2String))
                {
                    // Integer tracking marks every untouched (NULL) row with 2 before the export,
                    // limited by the report's tracking selection criteria. The export then selects
                    // only rows equal to 2, and the post-export step turns 2 into 1, so each row
                    // is exported once.
                    sql = String.Format("Update {0}{1} SET {2} = 2 WHERE {2} IS NULL {3}",
                        TrackingTable2, dummy, TrackingFormula2String,
                        RangerBO.GetTrackingSelectionCriteria(cRpt));
                    SQLCommand<int, SQLCommand>.Execute(sql);
                    // Doubled braces give literal braces in String.Format, so table "T" and field
                    // "F" yield the Crystal formula {T.F} = 2.
                    TrackingFormula = string.Format("{{{0}.{1}}} = 2", TrackingTable2, TrackingFormula2);
                }
            }
            else if (!string.IsNullOrEmpty(TrackingFormula2String))
            {
                TrackingTable2 = string.Empty;
                string dummy = string.Empty;
                TrackingFormula2String = RangerBO.ParseFormulaField(TrackingFormula2String,
                                                                     ref TrackingTable2, ref TrackingFormula2, ref dummy);
                // When PreExportSQL is present it replaces the 'N' marking, and no tracking clause
                // is added to the selection formula. That SQL runs only when Importing.Rule allows
                // SQL execution.
                if (!string.IsNullOrEmpty(TrackingFormula2String))
                {
                    // use PreExport sql if available
                    if (!string.IsNullOrEmpty(preExportSQL))
                    {
                        // The formula value has one wrapping character at each end, which
                        // Substring(1, Length - 2) drops; a 12-character value keeps characters 1
                        // through 10. The value needs at least two characters.
                        if (BOL.Importing.Rule.CanExecuteSql())
                            SQLCommand<int, SQLCommand>.Execute(preExportSQL.Substring(1, preExportSQL.Length - 2));
                    }
                    else
                    {
                        // String tracking marks NULL rows 'N' before the export. After the export
                        // those rows get the export timestamp, so 'N' marks rows taken by a run
                        // that has not finished.
                        sql = String.Format("Update {0}{1} SET {2} = 'N' WHERE {2} IS NULL {3}",
                            TrackingTable2, dummy, TrackingFormula2String,
                            RangerBO.GetTrackingSelectionCriteria(cRpt));
                        SQLCommand<int, SQLCommand>.Execute(sql);
                        TrackingFormula = string.Format("{{{0}.{1}}} = 'N'", TrackingTable2, TrackingFormula2);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(ExportDateFormula))
            {
                // A value such as "Orders.ShipDate" is split at the first dot into table and
                // field. Everything up to a double quote before the table is cut, and everything
                // from a double quote after the field is cut. With no dot, or a dot at position 0,
                // TrackingTable stays null and the whole value is used as the field.
                int dotted = ExportDateFormula.IndexOf('.');
                if (dotted > 0)
                {
                    TrackingTable = ExportDateFormula.Substring(0, dotted);
                    int lParen = TrackingTable.IndexOf('"');
                    if (lParen > -1) TrackingTable = TrackingTable.Substring(lParen + 1);
                    ExportDateFormula = ExportDateFormula.Substring(dotted + 1);
                    lParen = ExportDateFormula.IndexOf('"');
                    if (lParen > -1) ExportDateFormula = ExportDateFormula.Substring(0, lParen);
                }
                // The last run time is stored per table under "RptDate". A table with no stored
                // value uses the fallback string, which is parsed with the invariant culture and
                // so must stay in month/day/year form.
                string LastRpt = Data.Util.GlobalSettingsCache.Get("RptDate",
                                                                     TrackingTable, "1/1/80");
                DateTime previousRunTime = DateTime.Parse(LastRpt,
                    System.Globalization.DateTimeFormatInfo.InvariantInfo);
                // The window is open at the previous run and closed at this run, so consecutive
                // runs neither skip nor repeat a row, provided the run time is written back after
                // the export. "yyyy,M,d,H,m,s" gives unpadded comma-separated parts for Crystal's
                // DateTime(year, month, day, hour, minute, second); 9:05:03 ends in 9,5,3.
                TrackingFormula = string.Format("{0} > DateTime({1}) and {0} <= DateTime({2})",
                                                 ExportDateFormula, previousRunTime.ToString("yyyy,M,d,H,m,s"),
                                                 runTime.ToString("yyyy,M,d,H,m,s"));
            }
            else if (!string.IsNullOrEmpty(preExportSQL) && BOL.Importing.Rule.CanExecuteSql())
                SQLCommand<int, SQLCommand>.Execute(preExportSQL.Substring(1, preExportSQL.Length - 2));
            //---------------------------------------
            // stuff any selection formula into the property
            if (!String.IsNullOrEmpty(TrackingFormula))
            {
                // An existing selection formula is kept and the tracking clause is ANDed to it,
                // each side in parentheses. For example, "{a.b}=1" and "{T.F} = 2" give "({a.b}=1)
                // AND ({T.F} = 2)".
                string oldSelectionFormula = cRpt.GetSelectionFormula();
                if (!String.IsNullOrEmpty(oldSelectionFormula))
                    TrackingFormula = string.Format("({0}) AND ({1})", oldSelectionFormula, TrackingFormula);
                cRpt.SetSelectionFormula(TrackingFormula);
            }
            //---------------------------------------
            int sensitivity = Data.Reports.GetSensitivity(cRpt.GetRptName());
            //---------------------------------------
            TransportManager.ParseEMailAddressArgs parseArgs = 
                new TransportManager.ParseEMailAddressArgs(decoratedFileName);
            // decoratedFileName is parsed for disposition, export format, extension and an
            // optional export file name. The temp file name depends on both the report's
            // sensitivity and that disposition.
            TransportManager.ParseEMailAddress(parseArgs);

            string tmpFile = TransportManager.GetTempExportFileName(sensitivity, parseArgs.ReportDisposition);

            // Drops the last four characters, a dot and three-letter extension, from the temp name
            // and appends DesiredExtension. "abc.tmp" with ".pdf" becomes "abc.pdf", so
            // DesiredExtension carries its own dot.
            tmpFile = tmpFile.Substring(0, tmpFile.Length - 4) + parseArgs.DesiredExtension;

            //
            // now if FileNameDesired supplied in parseArgs (from EMailAddress), the override any
            // crystal temp file with this name, otherwise stay with temp file with new extension
            //
            if (!String.IsNullOrEmpty(parseArgs.ExportFileName))
            {
                // A name with a directory part is used as given, with only its extension replaced.
                // A bare name goes under the temp export path for this sensitivity, after its
                // date/time tokens are expanded.
                if (System.IO.Path.GetDirectoryName(parseArgs.ExportFileName).Length > 0)
                {
                    fileNameDesired = parseArgs.ExportFileName;
                    if (!string.IsNullOrEmpty(parseArgs.DesiredExtension))
                    {
                        fileNameDesired = System.IO.Path.ChangeExtension(fileNameDesired, parseArgs.DesiredExtension);
                    }
                }
                else
                    fileNameDesired = System.IO.Path.Combine(TransportManager.GetTempExportPath(sensitivity),
                        Csla.WORMapper.Utility.ExpandDateTimeTokens(parseArgs.ExportFileName));
                // File.Delete does not throw for an absent file. Only a file that cannot be
                // removed, for example locked or without access, makes the export fall back to the
                // temp file name.
                try { System.IO.File.Delete(fileNameDesired); }
                catch (Exception) { wantTmpFile = true; }
            }
            else wantTmpFile = true;
            // The data portal caller passes wantTmpFile true, so the server always writes the temp
            // file. fileNameDesired still carries the requested name back to the caller.
            if (wantTmpFile || String.IsNullOrEmpty(fileNameDesired))
                // file name is the tmp export file name with a new extension
                cRpt.Export(parseArgs.cmExportFormat, tmpFile);
            else
                // file name is actually the export file name
                cRpt.Export(parseArgs.cmExportFormat, fileNameDesired);
            //-------------------------------------
            string postExportSQL = cRpt.GetFormula("PostExportSQL");
            // use PostExport sql if available
            if (!string.IsNullOrEmpty(postExportSQL))
            {
                if (BOL.Importing.Rule.CanExecuteSql())
                    SQLCommand<int, SQLCommand>.Execute(postExportSQL.Substring(1, postExportSQL.Length - 2));
            }
            else if (!trackByInt && !string.IsNullOrEmpty(TrackingFormula2String))
            {
                string dummy = string.Empty;
                TrackingFormula2String = RangerBO.ParseFormulaField(TrackingFormula2String,
                                                                     ref TrackingTable2, ref TrackingFormula2, ref dummy);
                if (!string.IsNullOrEmpty(TrackingFormula2String))
                {
                    // The timestamp goes into the tracking field itself as "yyyy-MM-dd HH:mm:ss"
                    // (24-hour, zero-padded), replacing the 'N' marker.
                    sql = String.Format("Update {0} SET {1} = '{2}' WHERE {1} = 'N'",
                        TrackingTable2, TrackingFormula2,
                        Csla.WORMapper.Util.DateTimeHelper.CurrentTime.ToString(
                        "yyyy-MM-dd HH:mm:ss"));
                    SQLCommand<int, SQLCommand>.Execute(sql);
                }
            }
            else if (!string.IsNullOrEmpty(TrackingFormula2))
            {
                string mdummy = string.Empty;
                // TrackingFormula2 holds only the field by now, so "Table.Field" is parsed again
                TrackingFormula2String = RangerBO.ParseFormulaField(TrackingFormula2String,
                                                                     ref TrackingTable2, ref TrackingFormula2, ref mdummy);

                if (!string.IsNullOrEmpty(TrackingFormula2String))
                {
                    // Only rows marked 2 are moved to 1; rows left NULL or already 1 are
                    // untouched.
                    sql = String.Format("Update {0} SET {1} = 1 WHERE {1} = 2",
                        TrackingTable2, TrackingFormula2);
                    SQLCommand<int, SQLCommand>.Execute(sql);
                }
            }
            else if (!string.IsNullOrEmpty(TrackingTable))
                Data.Util.GlobalSettingsCache.Write("RptDate",
                                                      TrackingTable, runTime.ToString("G",
                    System.Globalization.DateTimeFormatInfo.InvariantInfo));
            // give preference to temp name - user should have chance to flip back to real name
            if (wantTmpFile || String.IsNullOrEmpty(fileNameDesired))
                return new TransportManager.AddedFileInfo(tmpFile, sensitivity, true);
            else
                return new TransportManager.AddedFileInfo(fileNameDesired, sensitivity, true);
        }


        /// <summary>
        /// Exports the single report request locally.
        /// </summary>
        /// <param name="crr">The CRR.</param>
        static private List<TransportManager.AddedFileInfo> ExportReportRequestLocal
            (CmReportRequest crr)
        {
            TransportManager.ParseEMailAddressArgs parseArgs =
                new TransportManager.ParseEMailAddressArgs(crr.EMailAddress);

            List<TransportManager.AddedFileInfo> list = new List<TransportManager.AddedFileInfo>();
            // The loop runs once even when PONumbers is empty (i == 0 always enters), and once per
            // PO number otherwise. Each pass sets RangerBO1.PONumber before the report is created.
            for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
            {
                if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];
                // Each pass creates and disposes its own report object; only the AddedFileInfo
                // outlives the pass.
                using (ICmCrystal cRpt = Create(crr.RangerBO1))
                {
                    crr.CheckPO(); // throws from NullPO or BadPO
                    crr.RangerBO1.SomeSelectionFormula = crr.SelectionFormula;

                    cRpt.SetRptName(RangerBO.MakeFullReportName(crr.RptName));
                    cRpt.Open();
                    if (cRpt.GetNParams() > 0)
                        throw new Exception(
                                String.Format("Reports requiring parameters must use the Preview window - {0}",
                                (String.IsNullOrEmpty(crr.RptFriendlyName) ? crr.RptName : crr.RptFriendlyName)));

                    crr.RangerBO1.CrystalLogon(cRpt);

                    crr.Setup(cRpt);

                    // reset
                    crr.IsForExport = true;

                    string fileNameDesired = string.Empty;

                    // just before we create the file
                    if (crr.RangerBO1.PONumber > 0)
                        POManager.IncrementPrintCount(crr.RangerBO1.PONumber);

                    // Only the first pass can take its output name from EMailAddress, and
                    // parseArgs is parsed only there; later passes reuse its DesiredExtension.
                    // Otherwise a pass with a PO gets "PO Seq <number><ext>", so PO 1234 with
                    // ".pdf" gives "PO Seq 1234.pdf". With no PO and no OutputFileName, the pass
                    // gets a GUID temp name tagged by EmbellishFileName. In all remaining cases
                    // the existing OutputFileName is kept.
                    if (i == 0 && !string.IsNullOrEmpty(crr.EMailAddress))
                    {
                        // just want streaming method from the email scheme parsing
                        TransportManager.ParseEMailAddress(parseArgs);
                        crr.OutputFileName = ExportManager.ExpandDateTimeTokens(crr.EMailAddress);
                    }
                    else
                    {
                        if (crr.PONumbers.Count > i)
                            crr.OutputFileName = String.Format("PO Seq {0}{1}", crr.RangerBO1.PONumber, parseArgs.DesiredExtension);
                        else if (i > 0 || String.IsNullOrEmpty(crr.OutputFileName))
                        {    // for multi-set of po's put these into the dir of today's date!
                            crr.OutputFileName = TransportManager.GetTempFileNameFromGuid(parseArgs.DesiredExtension);
                            crr.OutputFileName = EmbellishFileName(crr.OutputFileName, crr.ExportFormat);
                        }
                        //else use crr.OutputFileName
                    }
                    // The local path passes wantTmpFile false, so a desired name from the
                    // decoration is written directly when it can be deleted first.
                    TransportManager.AddedFileInfo fName =
                        CmCrystal.ExportForExport(cRpt, crr.OutputFileName, ref fileNameDesired, false);

                    list.Add(fName);
                }
            }
            return list;
        }

        /// <summary>
        /// Analyzes the name of the file and stuffs the format according to the embedded
        /// office equivalent.
        /// </summary>
        /// <param name="nameIn">The name in.</param>
        /// <param name="format">The format.</param>
        /// <returns>filename</returns>
        static public string EmbellishFileName(string nameIn, CmExportFormat format)
        {
            // Prefixes a format tag and sets the matching extension; "abc.tmp" with
            // PortableDocFormat becomes "Pdf:abc.Pdf". Formats not listed return the name
            // unchanged.
            string retval = nameIn;
            if (format == CmExportFormat.Rpt)
            {
                retval = "Rpt:" + nameIn;
                retval = System.IO.Path.ChangeExtension(retval, ".Rpt");
            }
            else if (format == CmExportFormat.PortableDocFormat)
            {
                retval = "Pdf:" + nameIn;
                retval = System.IO.Path.ChangeExtension(retval, ".Pdf");
            }
            else if (format == CmExportFormat.Xml)
            {
                retval = "Xml:" + nameIn;
                retval = System.IO.Path.ChangeExtension(retval, ".Xml");
            }
            else if (format == CmExportFormat.WordForWindows)
            {
                retval = "Doc:" + nameIn;
                retval = System.IO.Path.ChangeExtension(retval, ".Doc");
            }
            else if (format == CmExportFormat.CharacterSeparatedValues)
            {
                retval = "Csv:" + nameIn;
                retval = System.IO.Path.ChangeExtension(retval, ".Csv");
            }
            else if (format == CmExportFormat.Text)
            { 
                retval = "Txt:" + nameIn;
                retval = System.IO.Path.ChangeExtension(retval, ".Txt");
            }
            return retval;
        }

        /// <summary>
        /// Exports the single report request
        /// </summary>
        /// <param name="crr">The CRR.</param>
        /// <returns></returns>
        static public List<TransportManager.AddedFileInfo> ExportReportRequest(CmReportRequest crr)
        {
            List<TransportManager.AddedFileInfo> list = new List<TransportManager.AddedFileInfo>();
            // Dispatch is by report extension, compared in upper case. .REX, .FCH and .SEND are
            // handled before the PrintLocally test, so they always run in this process. .FCH and
            // .SEND add nothing to the result, and any other extension than .RPT without
            // PrintLocally returns an empty list.
            string ext = System.IO.Path.GetExtension(crr.RptName).ToUpperInvariant();
            if (ext == ".REX")
            {
                // Each PO number gets its own ExportManager run, and every written file is tagged
                // with the report's sensitivity.
                for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
                {
                    if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];
                    ExportManager expManager = new ExportManager(crr);
                    crr.RangerBO1.SetUpReport(expManager);
                    expManager.ReadRexFile(RangerBO.MakeFullReportName(crr.RptName));
                    expManager.Export();
                    int sensitivity = Data.Reports.GetSensitivity(crr.RptName);
                    foreach (string fileWritten in expManager.FilesWritten)
                    {
                        list.Add(new TransportManager.AddedFileInfo(fileWritten, sensitivity, false));
                    }
                }
            }
            else if (ext == ".FCH")
            {
                FetchManager.Fetch(RangerBO.MakeFullReportName(crr.RptName));
            }
            else if (ext == ".SEND")
            {
                SendManager.Send(RangerBO.MakeFullReportName(crr.RptName));
            }
            else if (RangerBO.PrintLocally())
                list.AddRange(ExportReportRequestLocal(crr));
            else if (ext == ".RPT")
            {
                for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
                {
                    if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];
                    crr.CheckPO(); // throws from NullPO or BadPO
                    string realFilename = string.Empty;
                    crr.IsForExport = true;
                    // The print count is raised before the remote export, so it is counted even if
                    // the export then throws.
                    if (crr.PONumbers.Count > 0) POManager.IncrementPrintCount(crr.PONumbers[i]);
                    //
                    // Using latest technology to ship one array of bytes across world.
                    //
                    ExportReturnInfo ri = Csla.WORMapper.CommandWithArg<
                        ExportReturnInfo, RptFileWithData,
                        CmReportRequest>.Execute(crr);
                    // With no desired name from the server, the bytes go to a temp export name. A
                    // desired name has its date/time tokens expanded here, on the receiving side.
                    if (String.IsNullOrEmpty(ri.FileNameDesired))
                        realFilename = TransportManager.GetTempExportFileName(crr.RptName,
                            TransportScheme.Legacy);
                    else
                        realFilename = ExportManager.ExpandDateTimeTokens(ri.FileNameDesired);

                    System.IO.File.Delete(realFilename);

                    using (System.IO.FileStream fs = System.IO.File.Create(realFilename,
                        4096, System.IO.FileOptions.None))
                    {
                        fs.Write(ri.FileData, 0, ri.FileData.Length);
                        fs.Close();
                    }
                    // tag it with the sensitivity ..
                    list.Add(new TransportManager.AddedFileInfo(realFilename,
                        Data.Reports.GetSensitivity(crr.RptName), true));
                }
            }
            return list;
        }

        /// <summary>
        /// Exports the report requests chosen - multiple
        /// </summary>
        /// <param name="crr">The CRR.</param>
        /// <returns></returns>
        static public List<TransportManager.AddedFileInfo> ExportReportsChosen(CmReportRequest crr)
        {
            List<TransportManager.AddedFileInfo> retlist = new List<TransportManager.AddedFileInfo>();
            // Walks the chain of single requests from GetFirstCrrSingle until GetNextCrrSingle
            // returns null, concatenating results in that order.
            for (CmReportRequest crrSingle = crr.GetFirstCrrSingle();
            (crrSingle != null); crrSingle = crrSingle.GetNextCrrSingle())
            {
                retlist.AddRange(ExportReportRequest(crrSingle));
            }
            return retlist;
        }

        static private bool? _allowServerPrint;
        static bool AllowServerPrint
        {
            get
            {
                // Read once per process. Only the value "false", in any case, turns server
                // printing off; an absent or different value leaves it on.
                if (!_allowServerPrint.HasValue)
                {
                    string allow = System.Configuration.ConfigurationManager.AppSettings["AllowServerPrint"];
                    if (string.Equals(allow, "false", StringComparison.OrdinalIgnoreCase))
                        _allowServerPrint = false;
                    else _allowServerPrint = true;
                }
                return (_allowServerPrint.Value);
            }
        }

        /// <summary>
        /// Prints the single report request locally.
        /// </summary>
        /// <param name="crr">The CRR.</param>
        static private void PrintReportRequestLocal(CmReportRequest crr)
        {
            // The host name prefix is matched ignoring case. A refused print is logged as a
            // warning and returns normally, not by exception.
            string hostname = System.Net.Dns.GetHostName();
            // do NOT use POlite mfrs config'd for print error. It's user must use a local print mfr
            if (hostname.StartsWith("ExampleSrv", StringComparison.CurrentCultureIgnoreCase) ||
                !AllowServerPrint)
            {
                Data.EventLog.LogAnEvent("Print Request refused for CMOL/CMAgent servers",
                    Data.EventLogTypes.Warning, "Print Refused", string.IsNullOrEmpty(crr.AgentDescription) ? crr.RptFriendlyName : crr.AgentDescription);
                return;
            }
            for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
            {
                if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];
                using (ICmCrystal cRpt = Create(crr.RangerBO1))
                {
                    crr.CheckPO(); // throws from NullPO or BadPO
                    crr.RangerBO1.SomeSelectionFormula = crr.SelectionFormula;

                    cRpt.SetRptName(RangerBO.MakeFullReportName(crr.RptName));
                    cRpt.Open();
                    if (cRpt.GetNParams() > 0)
                        throw new Exception(
                                String.Format("Reports requiring parameters must use the Preview window - {0}",
                                (String.IsNullOrEmpty(crr.RptFriendlyName) ? crr.RptName : crr.RptFriendlyName)));
                    crr.RangerBO1.CrystalLogon(cRpt);

                    crr.Setup(cRpt);

                    if (!string.IsNullOrEmpty(crr.Printer)) crr.RangerBO1.Printer = crr.Printer;

                    crr.RangerBO1.SetUpPrinter(cRpt);
                    try
                    {
                        cRpt.PrintToPrinter(1, false, 0, 0);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Trouble printing to printer - check default print", ex);
                    }
                }
            }
            // Print counts are raised only after every pass has printed, so an exception in any
            // pass leaves all counts unchanged.
            foreach (int ponum in crr.PONumbers) POManager.IncrementPrintCount(ponum);
        }
        /// <summary>
        /// A second level method to the printing methods.
        /// </summary>
        /// <param name="crr">The CRR.</param>
        static public void PrintReportRequest(CmReportRequest crr)
        {
            // PrintDefault is resolved from the local Options/PrintPreview setting and written
            // back to the request, so later steps see only View or Print.
            if (crr.ThePrintCode == PrintCode.PrintDefault)
            {
                if (Data.Util.LocalSettingsCache.Get("Options", "PrintPreview", false))
                    crr.ThePrintCode = PrintCode.View;
                else
                    crr.ThePrintCode = PrintCode.Print;
            }
            if (crr.ThePrintCode == PrintCode.View)
                ViewReportRequest(crr);
            else
            {
                string ext = System.IO.Path.GetExtension(crr.RptName).ToUpperInvariant();
                // Fetching and sending uses same BatchJob crr as any print (or eMail) request
                // We need do nothing here but treat it like a file processor, so we
                // can ignore the print preference.
                // It's TransportManager's decoration of the RptName (file name)
                // that announces the mfr type .. we know our mfrs can handle it.
                if (ext == ".REX")
                {
                    ExportManager expManager = new ExportManager(crr);
                    crr.RangerBO1.SetUpReport(expManager);
                    expManager.ReadRexFile(RangerBO.MakeFullReportName(crr.RptName));
                    expManager.Export();
                }
                else if (ext == ".FCH")
                {
                    FetchManager.Fetch(RangerBO.MakeFullReportName(crr.RptName));
                }
                else if (ext == ".SEND")
                {
                    SendManager.Send(RangerBO.MakeFullReportName(crr.RptName));
                }
                // If we are a Batch job something has decorated the filename w/ a print
                // decoration. Even local agent GUIs (don't have PrintLocally set) but have
                // a print decoration we don't want a preview, we want to print to printer.
                // In case user is geared to PrintLocally we don't ever want to execute a
                // ViewReport - should preview anytime we are in GUI mode.
                else if (ext == ".RPT" && RangerBO.PrintLocally())
                    PrintReportRequestLocal(crr);
                //If this is a CMOL / nagent process we want each report previously routed through
                //the storage mechanism and then printed to the default printer..
                else if (ext == ".RPT")
                {
                    // Server-side print path: the report is rendered through the data portal into
                    // bytes, written to a local file, reopened as a report and printed here. The
                    // same host-name and AllowServerPrint refusal applies.
                    string hostname = System.Net.Dns.GetHostName();
                    // do NOT use POlite mfrs config'd for print error. It's user must use a local print mfr
                    if (hostname.StartsWith("ExampleSrv", StringComparison.CurrentCultureIgnoreCase) ||
                        !AllowServerPrint)
                    {
                        Data.EventLog.LogAnEvent("Print Request refused for CMOL/CMAgent servers",
                            Data.EventLogTypes.Warning, "Print Refused", string.IsNullOrEmpty(crr.AgentDescription) ? crr.RptFriendlyName : crr.AgentDescription);
                        return;
                    }
                    for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
                    {
                        if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];

                        using (ICmCrystal cRpt = Create(crr.RangerBO1))
                        {

                            crr.CheckPO(); // throws from NullPO or BadPO
                            string oldName = crr.RangerBO1.OutputFileName;
                            // With no output file name on RangerBO1, the temp name is built with
                            // sensitivity 0 and the legacy scheme. File.Create overwrites any file
                            // of that name.
                            if (string.IsNullOrEmpty(crr.RangerBO1.OutputFileName))
                                oldName = TransportManager.GetTempExportFileName(0,
                                    TransportScheme.Legacy);

                            using (System.IO.FileStream fs = System.IO.File.Create(
                                oldName, 4096, System.IO.FileOptions.None))
                            {
                                //
                                // Using latest technology to ship one array of bytes across world.
                                //
                                ExportReturnInfo ri = Csla.WORMapper.CommandWithArg<
                                    ExportReturnInfo, RptFileWithData,
                                    CmReportRequest>.Execute(crr);

                                fs.Write(ri.FileData, 0, ri.FileData.Length);
                                fs.Close();
                            }
                            // The file is deleted straight after Open, so printing relies on what
                            // cRpt already holds. The printer setup gets the original report name
                            // because the opened name is the temp file.
                            cRpt.SetRptName(oldName);
                            cRpt.Open();
                            if (cRpt.GetNParams() > 0)
                            {
                                if (RangerBO.PrintLocally())
                                    throw new Exception(
                                    String.Format("Reports requiring parameters must use the Preview window - {0}",
                                    (String.IsNullOrEmpty(crr.RptFriendlyName) ? crr.RptName : crr.RptFriendlyName)));
                                else
                                    throw new Exception(
                                        String.Format("Reports requiring parameters may not be used with a DataPortal - {0}",
                                        (String.IsNullOrEmpty(crr.RptFriendlyName) ? crr.RptName : crr.RptFriendlyName)));
                            }

                            //-------------------------------- ignorning potential errors here

                            System.IO.File.Delete(oldName);

                            if (!string.IsNullOrEmpty(crr.Printer)) crr.RangerBO1.Printer = crr.Printer;

                            crr.RangerBO1.SetupPrinterWithOriginalFilename(cRpt, crr.RptName);
                            try
                            {
                                cRpt.PrintToPrinter(1, false, 0, 0);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Trouble printing to printer - check default printer", ex);
                            }
                        }
                    }
                    foreach (int ponum in crr.PONumbers) POManager.IncrementPrintCount(ponum);
                }
            }
        }

        /// <summary>
        /// Prints the report requests chosen.
        /// </summary>
        /// <param name="crr">The CRR.</param>
        static public void PrintReportsChosen(CmReportRequest crr)
        {
            for (CmReportRequest crrSingle = crr.GetFirstCrrSingle();
            (crrSingle != null); crrSingle = crrSingle.GetNextCrrSingle())
            {
                PrintReportRequest(crrSingle);
            }
        }

        static private void ViewReportRequestLocal(CmReportRequest crr)
        {
            for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
            {
                if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];

                ICmCrystal cRpt = Create(crr.RangerBO1);

                cRpt.SetRptFriendlyName(crr.RptFriendlyName);

                crr.CheckPO(); // throws from NullPO or BadPO
                crr.RangerBO1.SomeSelectionFormula = crr.SelectionFormula;

                // Computer does NOT dispose Report before viewer finished.  If
                // I use "using" will lose functionality of reading parameters and
                // conversions between viewer and report server.
                cRpt.SetRptName(RangerBO.MakeFullReportName(crr.RptName));
                cRpt.Open();
                // A viewer already attached to the request, set by GetCmReportRequest, is reused;
                // otherwise each pass creates a new one.
                ICmCrystalViewer cmViewer = (ICmCrystalViewer)crr.MyViewer;
                if (cmViewer == null)
                    cmViewer = CreateViewer();
                cmViewer.SetReportSource(cRpt);

                crr.RangerBO1.CrystalLogon(cRpt);

                crr.Setup(cRpt);

                crr.RangerBO1.SetUpPrinter(cRpt);

                cmViewer.Show(cRpt);
            }
        }

        /// <summary>
        /// A second level method for the Viewing methods
        /// </summary>
        /// <param name="crr">The CRR.</param>
        static public void ViewReportRequest(CmReportRequest crr)
        {
            // Viewing throws in the CMAgent role instead of being skipped.
            if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMAgent)
                throw new Exception("Cannot use report viewer from CmAgent");
            if (crr.PONumbers.Count > 0)
            {
                // With PO numbers, everything from the first '+' in RptName is cut, so "A.Rpt+x"
                // becomes "A.Rpt". The request's RptName stays changed.
                string[] rptParsed = crr.RptName.Split(new char[] { '+' });
                crr.RptName = rptParsed[0];
            }
            string ext = System.IO.Path.GetExtension(crr.RptName).ToUpperInvariant();
            if (ext == ".REX")
            {  // preview as notepad, if preview is on
                ExportManager expManager = new ExportManager(crr);
                crr.RangerBO1.SetUpReport(expManager);
                expManager.ReadRexFile(RangerBO.MakeFullReportName(crr.RptName));
                expManager.Export();
                foreach (string fileWritten in expManager.FilesWritten)
                    CmCrystal.Shell.Execute("Notepad.Exe", "open", fileWritten);
            }
            else if (ext == ".FCH")
            {
                FetchManager.Fetch(RangerBO.MakeFullReportName(crr.RptName));
            }
            else if (RangerBO.PrintLocally())
                ViewReportRequestLocal(crr);
            else
            {
                for (int i = 0; (i == 0 || i < crr.PONumbers.Count); ++i)
                {
                    if (crr.PONumbers.Count > 0) crr.RangerBO1.PONumber = crr.PONumbers[i];

                    ICmCrystal cRpt = Create(crr.RangerBO1);

                    cRpt.SetRptFriendlyName(crr.RptFriendlyName);

                    crr.CheckPO(); // throws from NullPO or BadPO

                    string oldName = crr.RangerBO1.OutputFileName;
                    if (string.IsNullOrEmpty(crr.RangerBO1.OutputFileName))
                        oldName = TransportManager.GetTempExportFileName(0,
                            TransportScheme.Legacy);

                    using (System.IO.FileStream fs = System.IO.File.Create(
                        oldName, 4096, System.IO.FileOptions.None))
                    {
                        //
                        // Using latest technology to ship one array of bytes across world.
                        //
                        ExportReturnInfo ri = Csla.WORMapper.CommandWithArg<
                            ExportReturnInfo, RptFileWithData,
                            CmReportRequest>.Execute(crr);

                        fs.Write(ri.FileData, 0, ri.FileData.Length);
                        fs.Close();
                    }

                    cRpt.SetRptName(oldName);
                    cRpt.Open();

                    // The temp report file is deleted right after Open, before the viewer is
                    // shown.
                    System.IO.File.Delete(oldName);

                    ICmCrystalViewer cmViewer = (ICmCrystalViewer)crr.MyViewer;
                    if (cmViewer == null)
                        cmViewer = CreateViewer();

                    cmViewer.SetReportSource(cRpt);

                    if (!string.IsNullOrEmpty(crr.Printer)) crr.RangerBO1.Printer = crr.Printer;

                    crr.RangerBO1.SetUpPrinter(cRpt);

                    cmViewer.Show(cRpt);
                }
            }
        }

        /// <summary>
        /// A second level method to preview printing methods - multiple reports
        /// </summary>
        /// <param name="crr">The CRR.</param>
        static public void ViewReportsChosen(CmReportRequest crr)
        {
            for (CmReportRequest crrSingle = crr.GetFirstCrrSingle();
            (crrSingle != null); crrSingle = crrSingle.GetNextCrrSingle())
            {
                ViewReportRequest(crrSingle);
            }
        }

        /// <summary>
        /// Third (and final) level reporting method.
        /// </summary>
        /// <param name="crr">The CRR.</param>
        /// <returns></returns>
        static public List<TransportManager.AddedFileInfo>
            RenderReportRequest(CmReportRequest crr)
        {
            List<TransportManager.AddedFileInfo> addedList = new List<TransportManager.AddedFileInfo>();
            TransportManager transport = null;
            string ext = string.Empty;
            // ------------------------------------------------------
            // The double booleans below tells us if we do an exported file name, then export
            // on its own merits, regardless of whether we wish to export it to eMail or not.
            // ------------------------------------------------------
            if (!string.IsNullOrEmpty(crr.RptName))
                ext = System.IO.Path.GetExtension(crr.RptName).ToUpperInvariant();
            bool isRex = (ext == ".REX");
            bool isFch = (ext == ".FCH");
            bool isRpt = (ext == ".RPT");
            bool isSend = (ext == ".SEND");
            bool isAgent =
                ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMAgent;
            bool isEdi = ((crr.ThePrintCode & PrintCode.Edi) != 0);
            bool isPO = (crr.PONumbers.Count > 0);
            // Excel, PDF, CSV and Text requests are honoured only on an agent; elsewhere this
            // method returns an empty list.
            bool isExportRequest = ((crr.ThePrintCode
                & (PrintCode.Excel | PrintCode.PdfFile | PrintCode.CSV | PrintCode.Text)) != 0);
            // View should NOT come in client-server configuration ..
            bool isPreview = (((crr.ThePrintCode & PrintCode.View) == PrintCode.View)
                 && !(ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMAgent));
            // the crystal parse of rex is always an export
            bool isRexExport = isRex;
            // isPrint includes POPrint but not eDi - these are report outputs
            bool isPrint = (((crr.ThePrintCode & (PrintCode.Print | PrintCode.POPrint)) != 0) && !isEdi);
            // none of the other widgets should be parsed by crystal - take form of export
            bool isOther = ((crr.ThePrintCode & (PrintCode.POSave
                | PrintCode.POP | PrintCode.eMail | PrintCode.Rip)) != 0);
            // eMail and Save take on same semantics
            bool isEmail = isOther;
            // isExport starts true for .REX names and for any POSave, POP, eMail or Rip code. The
            // transport disposition below may clear it.
            bool isExport = isRexExport | isOther;

            // do NOT honor CMOL directives
            if (!isAgent && isExportRequest) // checked up hierarchy stack - but must be sure
                return addedList;
            // The early return above comes before CustomFormatFile and the default names, so a
            // refused request leaves crr unchanged. CustomFormatFile replaces RptName before the
            // EDI and PO defaults are tried.
            if (!string.IsNullOrEmpty(crr.CustomFormatFile))
                crr.RptName = crr.CustomFormatFile;
            // hack to find EDI format if present
            if (isEdi && string.IsNullOrEmpty(crr.RptName))
                crr.RptName = "EDI.Rex";
            else if (isPO && string.IsNullOrEmpty(crr.RptName))
                crr.RptName = "PO.Rpt";
            // -------------------------------------------------------------------------------
            // Preview mode: if preview still on, just do it, do not save, print, eMail ...
            // -------------------------------------------------------------------------------
            if (isPreview)
                ViewReportRequest(crr);
            // ---------------------------------------------------------------
            // Print Mode: do not save, eMail, preview ..
            // ---------------------------------------------------------------
            if (isPrint)
            {
                if (isRpt)
                {
                    // no eMailing ever, but always export and print
                    PrintReportRequest(crr);
                }
                // may be a regular print for CMOL or CmAgent - just do it
                if (isPO && isAgent)
                {
                    // Only PONumbers[0] is logged, even when several POs were printed.
                    Data.EventLog.LogAnEvent("Agent Print PO {0}", Data.EventLogTypes.Information,
                        "Agent Print PO", crr.PONumbers[0].ToString(), crr.PONumbers[0]);
                }
            }
            // ---------------------------------------------------------------
            // Fetch, parse files and optionally deposit - no print, no eMail
            // ---------------------------------------------------------------
            if (isFch)
            {
                int received = FetchManager.Fetch(RangerBO.MakeFullReportName(crr.RptName));
                if (isAgent && received > 0)
                    Data.EventLog.LogAnEvent("Agent Fetched {0} File(s)", Data.EventLogTypes.Information,
                        "Agent Fetch", received.ToString(), received);

            }
            // ---------------------------------------------------------------
            // Send Files - no eMail body or attachments, no print, no preview
            // ---------------------------------------------------------------
            if (isSend)
            {
                int sent = SendManager.Send(RangerBO.MakeFullReportName(crr.RptName));
                if (isAgent && sent > 0)
                    Data.EventLog.LogAnEvent("Agent Sent {0} File(s)", Data.EventLogTypes.Information,
                        "Agent Send", sent.ToString(), sent);
            }
            // ---------------------------------------------------------------
            // Determine if we go after a transport mfr - take over from
            // Crystal saving the export file.
            // ---------------------------------------------------------------
            if (isEmail)
            { // need to parse the value argument out of decoration here..
                // transport is created only here, so the later e-mail block, guarded by isEmail,
                // always has one. A File disposition keeps the export and drops e-mail. A Crystal
                // disposition drops e-mail, and for non-Rex reports the export too.
                transport = TransportManager.Create(TransportScheme.Legacy);
                transport.ParseRawAddress(crr.EMailAddress);
                if (transport.ParseEMailAddressParts.ReportDisposition == TransportScheme.File)
                    isEmail = false;
                else if (transport.ParseEMailAddressParts.ReportDisposition == TransportScheme.Crystal)
                {
                    isEmail = false;
                    if (!isRexExport)
                        isExport = false;
                }
                // -------
                // if these tokens still on the table here - are FROM CmAgent - remove them - server config handles
                // -------
                if (isAgent && transport.ParseEMailAddressParts.ReportDisposition == TransportScheme.Email &&
                    Data.Util.GlobalSettingsCache.Get("Advanced", "DisableServerEMail", false))
                    isEmail = false;
            }
            // ---------------------------------------------------------------
            // Do exports to disk and mail - doesn't matter
            // ---------------------------------------------------------------
            if (isExport)
            {
                if (!string.IsNullOrEmpty(crr.RptName))
                {
                    if (isRex)
                    {
                        ExportManager expManager = new ExportManager(crr);
                        // This works around possibility that Rex swiped this property for export name
                        if (string.IsNullOrEmpty(crr.RangerBO1.SomeSelectionFormula) &&
                            !string.IsNullOrEmpty(crr.SelectionFormula))
                            crr.RangerBO1.SomeSelectionFormula = crr.SelectionFormula;

                        crr.RangerBO1.SetUpReport(expManager);

                        // Flip back to original file name if was in tokenized form
                        if (transport != null && transport.Scheme == TransportScheme.File &&
                            !string.IsNullOrEmpty(transport.FileFilename))
                            expManager.OverrideFileName = transport.FileFilename;

                        expManager.ReadRexFile(RangerBO.MakeFullReportName(crr.RptName));
                        expManager.Export();
                        int sensitivity = Data.Reports.GetSensitivity(crr.RptName);
                        foreach (string fileWritten in expManager.FilesWritten)
                        {
                            addedList.Add(new TransportManager.AddedFileInfo(fileWritten, sensitivity, false));
                        }
                    }
                    else if (isRpt)
                        addedList.AddRange(ExportReportRequest(crr));
                }
            }
            // ---------------------------------------------------------------------
            // Now that client could have sets of exports (PO's are the only thing)
            // do the eMailing once for all files
            // ---------------------------------------------------------------------
            if (isEmail)
            {
                transport.EMailMessage = crr.Message;
                if (string.IsNullOrEmpty(transport.EMailSubject))
                    transport.EMailSubject = crr.Subject;
                // MaxAttachmentSize is compared with FileInfo.Length in bytes, and 0 or less means
                // no limit. The limit applies only to the Email scheme. Oversized files are logged
                // and left out of the mail but are still returned in addedList.
                int maxAttach = Data.Util.GlobalSettingsCache.Get("Advanced", "MaxAttachmentSize", 0);
                foreach (TransportManager.AddedFileInfo filData in addedList)
                {
                    if (transport.Scheme == TransportScheme.Email && maxAttach > 0)
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(filData.FileName);
                        if (fi.Length > maxAttach)
                        {
                            Data.EventLog.LogAnEvent("EMail Attachment {0} too large {1}",
                                Data.EventLogTypes.Information, "EMail Attachment",
                                System.IO.Path.GetFileName(filData.FileName), filData.FileName, fi.Length);
                            continue;
                        }
                    }
                    transport.AddFile(filData);
                }
                // Send runs even when no file was added, so a message-only mail still goes out.
                transport.Send();
                if (isPO && isAgent)
                    Data.EventLog.LogAnEvent("Agent Sent PO {0}", Data.EventLogTypes.Information,
                        "Agent Send PO", crr.PONumbers[0].ToString(), crr.PONumbers[0]);
                else if (isAgent)
                {
                    if (addedList.Count == 0)
                        Data.EventLog.LogAnEvent("Agent Sent Message", Data.EventLogTypes.Information,
                            "Agent Send EMail", crr.EMailAddress);
                    else if (addedList.Count == 1)
                        Data.EventLog.LogAnEvent("Agent Sent File - {0}", Data.EventLogTypes.Information,
                            "Agent Send File", crr.EMailAddress, addedList[0].FileName);
                    else
                        Data.EventLog.LogAnEvent("Agent Sent {0} Files Starting With - {1}",
                            Data.EventLogTypes.Information,
                            "Agent Send File", crr.EMailAddress, addedList.Count, addedList[0].FileName);
                }
            }
            else if (isAgent && isExport && addedList.Count > 0)
                // agent did a file export - and wasn't eMailing it along (we do announce eMail)
                Data.EventLog.LogAnEvent("Agent Exported {0}", Data.EventLogTypes.Information,
                    "Agent Export", System.IO.Path.GetFileName(addedList[0].FileName), addedList[0].FileName);
            // return final results
            return addedList;
        }

        /// <summary>
        /// Third (and final) level reporting method.
        /// </summary>
        /// <param name="crr">The CRR.</param>
        /// <returns></returns>
        static public List<TransportManager.AddedFileInfo>
            RenderReportsChosen(CmReportRequest crr)
        {
            // A request with no RangerBO1 or no chosen reports is rendered as a single request.
            // Otherwise each single request in the chain is rendered and the results are
            // concatenated.
            if (crr.RangerBO1 == null || crr.RangerBO1.ReportsChoosen.Count == 0)
                return RenderReportRequest(crr);
            else
            {
                List<TransportManager.AddedFileInfo> retlist = new List<TransportManager.AddedFileInfo>();
                for (CmReportRequest crrSingle = crr.GetFirstCrrSingle();
                (crrSingle != null); crrSingle = crrSingle.GetNextCrrSingle())
                {
                    retlist.AddRange(RenderReportRequest(crrSingle));
                }
                return retlist;
            }
        }
        #endregion First Level Reporting methods

        #region Middle Level - ReportList control Methods

        /// <summary>
        /// Prints the list of report requests.
        /// </summary>
        /// <param name="cmCrystalList">The cm crystal list.</param>
        static public void PrintList(CmCrystalList cmCrystalList)
        {
            foreach (CmReportRequest crr in cmCrystalList)
            {
                PrintReportRequest(crr);
            }
        }

        /// <summary>
        /// Exports the list of report requests.
        /// </summary>
        /// <param name="cmCrystalList">The cm crystal list.</param>
        /// <returns></returns>
        static public List<TransportManager.AddedFileInfo> ExportList(CmCrystalList cmCrystalList)
        {
            List<TransportManager.AddedFileInfo> retlist = new List<TransportManager.AddedFileInfo>();
            foreach (CmReportRequest crr in cmCrystalList)
            {
                retlist.AddRange(ExportReportsChosen(crr));
            }
            return retlist;
        }

        /// <summary>
        /// Preview prints the list of reports.
        /// </summary>
        /// <param name="cmCrystalList">The cm crystal list.</param>
        static public void ViewList(CmCrystalList cmCrystalList)
        {
            foreach (CmReportRequest crr in cmCrystalList)
            {
                ViewReportRequest(crr);
            }
        }

        /// <summary>
        /// Renders list into files and eMails all of complete file set.
        /// </summary>
        /// <param name="cmCrystalList">The cm crystal list.</param>
        /// <returns></returns>
        static public List<TransportManager.AddedFileInfo> RenderList(CmCrystalList cmCrystalList)
        {
            List<TransportManager.AddedFileInfo> retlist = new List<TransportManager.AddedFileInfo>();
            foreach (CmReportRequest crr in cmCrystalList)
            {
                retlist.AddRange(RenderReportsChosen(crr));
            }
            return retlist;
        }
        #endregion Middle Level - ReportList control Methods

        #region Batch Job Processing - Agent Scenario

        /// <summary>
        /// Automatics the deliver list.
        /// </summary>
        /// <param name="cmCrystalList">The cm crystal list.</param>
        static public void AutoDeliverList(CmCrystalList cmCrystalList)
        {
            foreach (CmReportRequest crr in cmCrystalList)
            {
            }
        }

        #endregion Batch Job Processing - Agent Scenario

        #region Low Level Sugar Methods

        ///<summary>
        /// Prints a report for a single record with a Selection Formula
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="printCode"></param>
        /// <param name="printer"></param>
        static public void PrintOneRecordReport(string reportFile, string aSelectionFormula,
            PrintCode printCode, string printer)
        {
            PrintReportRequest(new CmReportRequest(reportFile, aSelectionFormula,
                printCode, printer));
        }

        ///<summary>
        /// Prints a report for a single record with a Selection Formula
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="printCode"></param>
        static public void PrintOneRecordReport(string reportFile, string aSelectionFormula, PrintCode printCode)
        {
            PrintOneRecordReport(reportFile, aSelectionFormula, printCode, "");
        }

        ///<summary>Prints a report for a single record with a Selection Formula</summary>
        ///<param name="reportFile">name of report; can be full name if C:\code\foo</param>
        ///<param name="aSelectionFormula"></param>
        static public void PrintOneRecordReport(string reportFile, string aSelectionFormula)
        {
            PrintOneRecordReport(reportFile, aSelectionFormula, PrintCode.Print, "");
        }

        ///<summary>
        /// Prints a report for a single record using a selection formula
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="TableDotField">in the form "tablename'.'fieldname" no quotes of any kind</param>
        /// <param name="value"></param>
        /// <param name="printCode"></param>
        static public void PrintOneRecordReport(string reportFile,
            string TableDotField, string value, PrintCode printCode)
        {
            // Builds a Crystal equality formula with the value in single quotes: ("Orders.Id",
            // "A7") gives {Orders.Id}='A7'.
            PrintOneRecordReport(reportFile, "{" + TableDotField + "}='" + value + "'", printCode);
        }

        ///<summary>
        /// Prints a report for a single record using a selection formula
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="TableDotField">in the form "tablename'.'fieldname" no quotes of any kind</param>
        /// <param name="Value"></param>
        static public void PrintOneRecordReport(string reportFile, string TableDotField, string Value)
        {
            PrintOneRecordReport(reportFile, "{" + TableDotField + "}='" + Value + "'");
        }

        ///<summary>
        /// Prints a report for a single record using a selection formula
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="TableDotField">in the form "tablename'.'fieldname" no quotes of any kind</param>
        /// <param name="value"></param>
        /// <param name="printCode"></param>
        static public void PrintOneRecordReport(string reportFile,
            string TableDotField, int value, PrintCode printCode)
        {
            // Integer values go unquoted: ("Orders.Id", 7) gives {Orders.Id}=7.
            PrintOneRecordReport(reportFile, "{" + TableDotField + "}=" + value.ToString(), printCode);
        }

        ///<summary>
        /// Prints a report for a single record using a selection formula
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="TableDotField">in the form "tablename'.'fieldname" no quotes of any kind</param>
        /// <param name="Value"></param>
        static public void PrintOneRecordReport(string reportFile,
            string TableDotField, int Value)
        {
            PrintOneRecordReport(reportFile, "{" + TableDotField + "}=" + Value.ToString());
        }

        /// <summary>
        /// Prints any report - with any size selection formula along with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile">The report file.</param>
        /// <param name="printCode">The print code.</param>
        /// <param name="aSelectionFormula">a selection formula.</param>
        /// <param name="eMailAddress">The e mail address.</param>
        /// <param name="rangeLabel">The range label.</param>
        /// <param name="aFormula">a formula.</param>
        /// <param name="aValue">a value.</param>
        /// <param name="bFormula">b formula.</param>
        /// <param name="bValue">b value.</param>
        /// <param name="cFormula">The c formula.</param>
        /// <param name="cValue">The c value.</param>
        static public void PrintAReport(string reportFile, PrintCode printCode,
            string aSelectionFormula, string eMailAddress, string rangeLabel,
            string aFormula, string aValue, string bFormula,
            string bValue, string cFormula, string cValue)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode,
                aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue, bFormula,
                bValue, cFormula, cValue));
        }

        ///<summary>
        /// Prints any report - with any size selection formula along 
        /// with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="eMailAddress"></param>
        /// <param name="rangeLabel"></param>
        /// <param name="aFormula"></param>
        /// <param name="aValue"></param>
        /// <param name="bFormula"></param>
        /// <param name="bValue"></param>
        static public void PrintAReport(string reportFile, PrintCode printCode,
            string aSelectionFormula, string eMailAddress, string rangeLabel,
            string aFormula, string aValue, string bFormula,
            string bValue)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode,
                aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue, bFormula,
                bValue));
        }

        ///<summary>
        /// Prints any report - with any size selection formula along 
        /// with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="eMailAddress"></param>
        /// <param name="rangeLabel"></param>
        /// <param name="aFormula"></param>
        /// <param name="aValue"></param>
        static public void PrintAReport(string reportFile, PrintCode printCode,
            string aSelectionFormula, string eMailAddress, string rangeLabel,
            string aFormula, string aValue)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode,
                aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue));
        }

        ///<summary>
        /// Prints any report - with any size selection formula along 
        /// with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="eMailAddress"></param>
        /// <param name="rangeLabel"></param>
        static public void PrintAReport(string reportFile, PrintCode printCode,
            string aSelectionFormula, string eMailAddress, string rangeLabel)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode,
                aSelectionFormula, eMailAddress, rangeLabel));
        }

        ///<summary>
        /// Prints any report - with any size selection formula along 
        /// with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="eMailAddress"></param>
        static public void PrintAReport(string reportFile, PrintCode printCode,
            string aSelectionFormula, string eMailAddress)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode,
                aSelectionFormula, eMailAddress));
        }

        ///<summary>
        /// Prints any report - with any size selection formula along 
        /// with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        static public void PrintAReport(string reportFile, PrintCode printCode,
            string aSelectionFormula)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode, aSelectionFormula));
        }

        ///<summary>
        /// Prints any report - with any size selection formula along 
        /// with a goodly number of ambivalent attributes.
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        static public void PrintAReport(string reportFile, PrintCode printCode)
        {
            PrintReportRequest(new CmReportRequest(reportFile, printCode));
        }

        ///<summary>
        /// Prints any report if it exists
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        /// <param name="eMailAddress"></param>
        /// <param name="rangeLabel"></param>
        static public void PrintAReportIfExists(string reportFile, PrintCode printCode,
            string aSelectionFormula, string eMailAddress, string rangeLabel)
        {
            string dummy = null;
            // The resolved name comes back through dummy. When the report cannot be found, nothing
            // is printed and no error is raised.
            if (RangerBO.FullReportNameExists(ref dummy, reportFile))
                PrintAReport(reportFile, printCode, aSelectionFormula, eMailAddress,
                    rangeLabel);
        }

        ///<summary>
        /// Prints any report if it exists
        /// </summary>
        /// <param name="reportFile"></param>
        /// <param name="printCode"></param>
        /// <param name="aSelectionFormula"></param>
        static public void PrintAReportIfExists(string reportFile, PrintCode printCode,
            string aSelectionFormula)
        {
            string dummy = null;
            if (RangerBO.FullReportNameExists(ref dummy, reportFile))
                PrintAReport(reportFile, printCode, aSelectionFormula);
        }
        #endregion Low Level Methods

        #region Custom CmReportRequest/Crystal Wire Methods

        /// <summary>
        /// Just in case there is a logic error.
        /// </summary>
        private class Debug : StaticLogger<Debug> { }

        /// <summary>
        /// Gets the report request.
        /// </summary>
        /// <param name="ic">The ic.</param>
        /// <returns></returns>
        public static CmReportRequest
            GetCmReportRequest(ICmCrystalControl ic)
        {
            // The report string is read before RemoveFluff is called on the control. The control
            // is kept as MyViewer, so a later view casts it to ICmCrystalViewer and reuses it.
            CmReportRequest retVal =
                new CmReportRequest(ic.GetReportString());
            retVal.MyViewer = ic;
            ic.RemoveFluff();
            return retVal;
        }
        #endregion Custom CmReportRequest/Crystal Wire Methods

        #region Client-Server Crystal


        static public class Shell
        {
            public static void Execute(string fileName, string command, string parameter)
            {
                // Verb takes effect only with UseShellExecute true, and an empty command falls
                // back to "open". ErrorDialog lets the shell show its own dialog when the file
                // cannot be started.
                if (String.IsNullOrEmpty(command)) command = "open";
                ProcessStartInfo psi = new ProcessStartInfo(fileName);
                psi.UseShellExecute = true;
                psi.Verb = command;
                psi.Arguments = parameter;
                psi.ErrorDialog = true;
                try
                {
                    Process.Start(psi);
                }
                catch (Exception)
                {
                    // squelch for now since this is debug only ..
                }
            }
        }


        /// <summary>
        /// Used to get a Crystal Viewer to the client machine.
        /// </summary>
        /// 
        [Serializable()]
        protected class ExportReturnInfo
        {
            /// <summary>
            /// Serializable because it travels back through the data portal as the command result.
            /// </summary>
            private byte[] _fileData = null;
            /// <summary>
            /// This is a public field, not only a property, because ExportForExport fills it
            /// through a ref argument, which a property cannot be.
            /// </summary>
            public string _fileNameDesired = string.Empty;
            public byte[] FileData
            {
                get { return _fileData; }
                set { _fileData = value; }
            }
            public string FileNameDesired
            {
                get { return _fileNameDesired; }
                set { _fileNameDesired = value; }
            }
        }

        // RptExporter and these methods are used over the internet 
        // this must be done carefully so we minimize trips over the internet
        [Serializable()]
        private class RptFileWithData :
            Csla.WORMapper.CommandWithArg<
                ExportReturnInfo, RptFileWithData, CmReportRequest>
        {
            /// <summary>
            /// Runs on the data portal side: renders the request's report to a file, returns its
            /// bytes plus the desired file name, and deletes the file. The argument and its
            /// RangerBO1 must be non-null, and reports with parameters are refused.
            /// </summary>
            protected override void DataPortal_Execute()
            {
                Debug.LogDebug("RptFileWithData: DataPortal_Execute()");
                if (_arg == null) throw new System.ArgumentNullException();
                if (_arg.RangerBO1 == null) throw new System.ArgumentException();
                _arg.CheckPO(); // throws from NullPO or BadPO
                using (ICmCrystal cRpt = Create(_arg.RangerBO1))
                {
                    if (cRpt == null) throw new System.InvalidOperationException("No crystal interface created");
                    Debug.LogDebug("RptFileWithData: iCmCrystal created");
                    string realFilename = string.Empty;
                    try
                    {
                        Debug.LogDebug("RptFileWithData: iCmCrystal (before SelectionFormula)");
                        _arg.RangerBO1.SomeSelectionFormula = _arg.SelectionFormula;
                        Debug.LogDebug("RptFileWithData: iCmCrystal (before MakeFullReportName)");
                        string tmpFormat = RangerBO.MakeFullReportName(_arg.RptName);
                        Debug.LogDebug("RptFileWithData: iCmCrystal (before SetRptName with name: {0})", tmpFormat);
                        cRpt.SetRptName(tmpFormat);
                        Debug.LogDebug("RptFileWithData: iCmCrystal (before open)");
                        cRpt.Open();
                        Debug.LogDebug("RptFileWithData: iCmCrystal open");
                        if (cRpt.GetNParams() > 0)
                        {
                            if (RangerBO.PrintLocally())
                                throw new System.Exception(
                                    string.Format("Reports requiring parameters must use the Preview window - {0}",
                                    (String.IsNullOrEmpty(_arg.RptFriendlyName) ? _arg.RptName : _arg.RptFriendlyName)));
                            else
                                throw new System.Exception(
                                    string.Format("Reports requiring parameters may not be used with a DataPortal - {0}",
                                    (String.IsNullOrEmpty(_arg.RptFriendlyName) ? _arg.RptName : _arg.RptFriendlyName)));
                        }
                        _arg.RangerBO1.CrystalLogon(cRpt);

                        Debug.LogDebug("RptFileWithData: iCmCrystal logon complete");

                        _arg.Setup(cRpt);

                        // create the result object to pass back through the wire
                        _result = new ExportReturnInfo();

                        // With IsForExport, ExportForExport runs with wantTmpFile true, so the
                        // tracking formulas apply and the data always comes from the temp file.
                        // Otherwise a plain export in _arg.ExportFormat goes to a fresh temp file.
                        if (_arg.IsForExport)
                        {
                            Debug.LogDebug("RptFileWithData: before export");
                            TransportManager.AddedFileInfo retTmpFile =
                                CmCrystal.ExportForExport(cRpt, _arg.OutputFileName, ref _result._fileNameDesired, true);
                            Debug.LogDebug("RptFileWithData: after export");

                            realFilename = retTmpFile.FileName;
                        }
                        else
                        {
                            Debug.LogDebug("RptFileWithData: before export (2)");
                            realFilename = System.IO.Path.GetTempFileName();
                            cRpt.Export(_arg.ExportFormat, realFilename);
                            Debug.LogDebug("RptFileWithData: after export (2)");
                        }

                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorException(ex.Message, ex);
                        // The full exception is logged, then rethrown as a plain message chain.
                        throw PlainException(ex);
                    }

                    if (string.IsNullOrEmpty(realFilename))
                        throw new System.InvalidOperationException("Temporary file name for report was not generated");

                    using (System.IO.FileStream fs = new System.IO.FileStream(realFilename,
                        System.IO.FileMode.Open))
                    {
                        // The whole file is buffered in memory, and the (int) cast limits the read
                        // to lengths that fit an int. The finally block deletes the temp file
                        // whether or not the read succeeds.
                        _result.FileData = new byte[fs.Length];
                        try
                        {
                            try
                            {
                                Debug.LogDebug("RptFileWithData: before stream read");
                                System.IO.StreamReader sr = new System.IO.StreamReader(fs);
                                fs.Read(_result.FileData, 0, (int)fs.Length);
                                Debug.LogDebug("RptFileWithData: after stream read");
                            }
                            catch (System.Runtime.Serialization.SerializationException)
                            {
                                throw;
                            }
                        }
                        finally
                        {
                            fs.Close();
                            System.IO.File.Delete(realFilename);
                        }
                    }

                }
            }
        }
        #endregion Client-Server Crystal
    }
}
