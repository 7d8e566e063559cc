/*
 * Builds a report's row filter and its human-readable range label from this object's selection
 * state, and drives printing and disk export for Crystal-style reports. SetupReport is the main
 * path. It records usage, picks the report's SQL data source, and grows a WHERE body and a label
 * through SelectionAppend and LabelAppend. These are built either from purchase-order numbers or
 * from sequence, date, saved-selection, extra-criteria and flag properties. It then adds site
 * filtering, appends the WHERE clause to the SQL text and sets the RangeLabel parameter before
 * linked files are set up. ExportToDiskFile chooses a folder, a file name built by
 * GenerateExportFilename, and an export format, while the static helpers rewrite Crystal selection
 * formulas into SQL text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Diagnostics;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik.Crystal.Interface;

namespace ValviVik.PrireZa.BOL.Ranger
{
    /// <summary>
    ///     Nascent BOL presentation for CFX report processing
    /// </summary>
    public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
    {
        #region Implements Standard CFX interface

        #region non-CFX Interface -driven reports

        /// <summary>
        /// Usage is recorded before the null check, so a call with a null report still counts a
        /// render. Everything else only edits the report passed in: its parameters and the SQL text
        /// of one data source.
        /// </summary>
        public void SetupReport(Stimulsoft.Report.StiReport StimulsoftReport, string reportName = null)
        {
            // Divides the PO's own tax percent, so 8.25 becomes 0.0825; the "{0:N}" format then
            // renders it with the culture's default decimals, "0.08" under en-US.
            const int CONVERT_TO_PERCENTAGE = 100;

            UpdateReportUsageCount(reportName);

            // strSelJoin collects the WHERE body, strLabel the readable description, and
            // strTrackingJoin the bare report file name handed to StimulsoftRangeOn.
            string strSelJoin = string.Empty;
            string strTrackingJoin = string.Empty;
            string strLabel = string.Empty;
            if (StimulsoftReport == null) return;
            // Defaults to the first data source; the as-cast gives null when that source is not a
            // SQL source.
            var q = StimulsoftReport.DataSources[0] as Stimulsoft.Report.Dictionary.StiSqlSource;
            if (!string.IsNullOrEmpty(StiDataSourceFilterName))
            {
                // Alias comparison ignores case and the loop does not break, so when several
                // aliases match, the last one wins.
                foreach (Stimulsoft.Report.Dictionary.StiDataSource ds in StimulsoftReport.DataSources)
                {
                    if (ds.Alias.Equals(StiDataSourceFilterName, StringComparison.OrdinalIgnoreCase))
                    {
                        q = ds as Stimulsoft.Report.Dictionary.StiSqlSource;
                    }
                }
            }

            #region Handles PO invoices

            // A non-empty POSelectList takes precedence over PONumber; either one switches to the
            // purchase-order path and skips all the range and flag criteria below.
            if (PONumber > 0 || POSelectList.Count > 0)
            {
                if (POSelectList.Count > 0)
                {
                    strSelJoin = "PO.PONumber IN (";
                    // The closing parenthesis is written when the current number equals the list's
                    // last element, so [3, 7] yields "PO.PONumber IN (3,7)".
                    foreach (int poNo in POSelectList)
                    {
                        strSelJoin += (poNo == POSelectList.Last()) ? string.Format("{0})", poNo.ToString()) : string.Format("{0},", poNo.ToString());
                    }
                }
                else
                {
                    strSelJoin = string.Format("PO.PONumber = {0}", PONumber);
                }

                // The global setting defaults to "0" and is parsed with the invariant culture, so
                // "8.25" becomes 8.25 and then 0.0825 after the division.
                string strTaxRate = GlobalSettingsCache.Get("Options", "SalesTax", "0");

                double taxRate = Convert.ToDouble(strTaxRate, CultureInfo.InvariantCulture);
                taxRate = taxRate / 100;
                strTaxRate = string.Format("{0:N}", taxRate);

                // With PONumber 0 the first selected PO supplies the options used for the whole
                // batch.
                PO po = PO.Get((PONumber == 0) ? POSelectList[0] : PONumber); // Gets the Re-Order report's options when the PO Number is 0

                if (po != null)
                {
                    // A PO without a SiteID falls back to the "DEFAULT" site profile.
                    SiteProfile siteProfile = SiteProfile.Get((string.IsNullOrEmpty(po.SiteID)) ? "DEFAULT" : po.SiteID);

                    if (siteProfile != null)
                    {
                        SetStimulsoftParameter(StimulsoftReport, "CompanyName", siteProfile.SiteCompanyName);
                        SetStimulsoftParameter(StimulsoftReport, "PhoneNumber", siteProfile.SitePhone);
                        SetStimulsoftParameter(StimulsoftReport, "FaxNumber", siteProfile.SiteFaxPhone);
                    }

                    // A tax percent stored on the PO overrides the global rate computed above.
                    if (po.SalesTaxPercent.HasValue) strTaxRate = string.Format("{0:N}", po.SalesTaxPercent / CONVERT_TO_PERCENTAGE);
                }

                // Set even when the PO lookup returned null, in which case the global rate is
                // used.
                SetStimulsoftParameter(StimulsoftReport, "SalesTaxRate", strTaxRate);
            }
            #endregion

            else
            {
                SetStimulsoftParameter(StimulsoftReport, "CompanyName", SiteProfile.DefaultSiteProfile.SiteCompanyName);
                SetStimulsoftUserLabels(StimulsoftReport);
                SetStimulsoftHeaderAndFooter(StimulsoftReport);

                SetStimulsoftDatabaseDates(StimulsoftReport);

                // Reduces the report path to its file name, so "C:\R\Stock" gives "Stock"; without
                // a backslash the whole name is used.
                string strReportName = StimulsoftReport.ReportFile;
                int nSlashPos = strReportName.LastIndexOf(@"\");
                strTrackingJoin = strReportName;
                if (nSlashPos > -1)
                {
                    strTrackingJoin = strReportName.Substring(nSlashPos + 1);
                }

                // Resolves Sequence1 through the section's selection data, and as a side effect
                // stores the matched label name and type on this object before the range clause is
                // built.
                if (!string.IsNullOrEmpty(Sequence1))
                {
                    SelDataClass seldata = new SelDataClass();
                    seldata.LoadForSection(SectionId);
                    RangerSelectionData tSel = seldata.RangerSelectionDataFromSequence(Sequence1);
                    LabelName = tSel.LabelName;
                    Sequence1Type = tSel.Type;

                    StimulsoftRangeOn(tSel.LabelName, Sequence1, tSel.Type, From, To, ref strLabel, ref strSelJoin, strTrackingJoin);
                }

                // Called before DateFrom and DateTo are read, so the date selection type can set
                // them first.
                SetDateFromDateSelectionType();

                if (DateFrom != null || DateTo != null)
                {
                    RangerDateData prDateChosen = DateSelection;
                    DateDataClass seldata1 = new DateDataClass();
                    seldata1.LoadForSection(SectionId);
                    // Only the first matching date entry is used; each branch below breaks, and at
                    // least one branch always applies because DateFrom or DateTo is non-null here.
                    foreach (RangerDateData theData in seldata1)
                    {
                        // This hack is necessary due to the fact that there is a ListItem that has a DisplayMember and ValueMember of something else (MENU20280ToMENU20285)
                        if (theData.LabelID == DateSelectionLabel || DateSelectionLabel.Equals(Resources.ResourceManager.GetString(theData.LabelID, new CultureInfo("en-US")), StringComparison.OrdinalIgnoreCase) || DateSelectionLabel.Equals(Resources.ResourceManager.GetString(theData.LabelID), StringComparison.OrdinalIgnoreCase))
                        {
                            prDateChosen = theData;

                            string strColName = prDateChosen.DataName;
                            if (DateFrom != null && DateTo != null)
                            {
                                // The upper bound is the day after DateTo with a strict less-than,
                                // so every time on DateTo itself is included; month and day are
                                // written without zero padding.
                                DateTime dtTo = DateTo.Value.AddDays(1);
                                string strSQLOn = "{0} >= '{1}-{2}-{3}' AND {0} < '{4}-{5}-{6}'";
                                SelectionAppend(string.Format(strSQLOn, strColName, DateFrom.Value.Year, DateFrom.Value.Month, DateFrom.Value.Day, dtTo.Year, dtTo.Month, dtTo.Day), ref strSelJoin);
                                LabelAppend(string.Format("{0} {1} - {2}", prDateChosen.LabelName, DateFrom.Value.ToShortDateString(), DateTo.Value.ToShortDateString()), ref strLabel);
                                break;
                            }
                           
                            if (DateFrom != null)
                            {
                                // With only DateFrom the filter is a one-day window, from that day
                                // up to but not including the next.
                                DateTime dtTo = DateFrom.Value.AddDays(1);
                                string strSQLOn = "{0} >= '{1}-{2}-{3}' AND {0} < '{4}-{5}-{6}'";
                                SelectionAppend(string.Format(strSQLOn, strColName, DateFrom.Value.Year, DateFrom.Value.Month, DateFrom.Value.Day, dtTo.Year, dtTo.Month, dtTo.Day), ref strSelJoin);
                                LabelAppend(string.Format("{0} = {1}", prDateChosen.LabelName, DateFrom.Value.ToShortDateString()), ref strLabel);
                                break;
                            }
                           
                            // last case (DateTo != null)
                            if (DateTo != null)
                            {
                                // With only DateTo, everything before the following day is
                                // selected, matching the "<=" shown in the label.
                                DateTime dtTo = DateTo.Value.AddDays(1);
                                string strSQLOn = "{0} < '{1}-{2}-{3}'";
                                SelectionAppend(string.Format(strSQLOn, strColName, dtTo.Year, dtTo.Month, dtTo.Day), ref strSelJoin);
                                LabelAppend(string.Format("{0} <= {1}", prDateChosen.LabelName, DateTo.Value.ToShortDateString()), ref strLabel);
                                break;
                            }
                        }
                    }
                }

                // Table names found in the report's SQL, used to drop saved selections on tables
                // the query does not reference.
                List<string> tables = GetTablesInSQL(q.SqlCommand);

                foreach (ChecksSaver savedsel in SelectionList)
                {
                    // A selection is kept unless its column has exactly the form table.column and
                    // that table is missing from the query; columns with no dot or several dots
                    // are always added.
                    bool bAddThis = true;

                    if (savedsel.SelectionName == "ItemTypes")
                    {
                        // ItemTypes selections take the current GaugeType before their criteria
                        // are generated.
                        savedsel.GaugeType = GaugeType;
                    }
                    else if (savedsel.SelectionName == "SerialStatus")
                    {
                        //// Special handling for SerialStatus as there is no native report field for it
                        savedsel.SetDbColumnName("SerialStatus.Status");
                    }

                    // Runs after the SerialStatus override, so its forced column name is the one
                    // checked against the query's tables.
                    string[] colInfo = savedsel.ColumnName.Split('.');
                    if (colInfo.Length == 2)
                    {
                        if (tables.Find(x => x.Equals(colInfo[0], StringComparison.CurrentCultureIgnoreCase)) == null)
                        {
                            bAddThis = false;
                        }
                    }

                    if (bAddThis)
                    {
                        savedsel.AddSelections(ref strSelJoin, ref strLabel);
                    }
                }

                if (AdditionalCriteria != null)
                {
                    // Only criteria that report themselves valid contribute a clause and a label
                    // entry.
                    foreach (RangerReportCriteria theAdd in AdditionalCriteria)
                    {
                        if (theAdd.IsValid)
                        {
                            StimulsoftRangeOn(theAdd.LabelName, theAdd.From, theAdd.To, ref strLabel, ref strSelJoin, strTrackingJoin);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(FreeFormLabel))
                {
                    LabelAppend(FreeFormLabel, ref strLabel);
                }

                if (!string.IsNullOrEmpty(FreeFormCrystal))
                {
                    SelectionAppend(FreeFormCrystal, ref strSelJoin);
                }

                // Turns Crystal-style syntax into SQL text: braces dropped, double quotes become
                // single quotes, brackets become parentheses, so {ITEM.Code} = "A" becomes
                // ITEM.Code = 'A'. It runs after the free-form criteria so they are converted too,
                // but before the fixed SQL clauses below.
                strSelJoin = strSelJoin.Replace("{", string.Empty);
                strSelJoin = strSelJoin.Replace("}", string.Empty);
                strSelJoin = strSelJoin.Replace("\"", "'");
                strSelJoin = strSelJoin.Replace("[", "(");
                strSelJoin = strSelJoin.Replace("]", ")");

                // 1 keeps only consignment bins, 2 excludes them (NULL counts as non-consignment),
                // and any other value adds nothing.
                if (BinConsignment == 1) // "Only"
                {
                    SelectionAppend("STATION.Consignment = 1", ref strSelJoin);
                    LabelAppend(Resources.IDS_CONSIGNMENTITEMS, ref strLabel);
                }
                else if (BinConsignment == 2) // "Exclude Consignment"
                {
                    SelectionAppend("(STATION.Consignment IS NULL OR STATION.Consignment <> 1)", ref strSelJoin);
                    LabelAppend(Resources.IDS_NONCONSIGNMENTITEMS, ref strLabel);
                }

                if (Consignment == 1) // "Only"
                {
                    SelectionAppend("TRANS.Consignment = 1", ref strSelJoin);
                    LabelAppend(Resources.IDS_CONSIGNMENTITEMS, ref strLabel);
                }
                else if (Consignment == 2) // "Exclude Consignment"
                {
                    SelectionAppend("(TRANS.Consignment IS NULL OR TRANS.Consignment <> 1)", ref strSelJoin);
                    LabelAppend(Resources.IDS_NONCONSIGNMENTITEMS, ref strLabel);
                }

                // The work-order split applies only to the Usage dialog with a PM licence; value 0
                // filters without adding a label, and 2 labels without filtering.
                if (RptDialog == RptDlg.Usage && ContextHelper.IsPMLicensed)
                {
                    if (IncludeNormal == 0) // "Exclude Work Order"
                    {
                        SelectionAppend("TRANS.WONo IS NULL", ref strSelJoin);
                    }
                    else if (IncludeNormal == 1) // "Only Work Orders"
                    {
                        SelectionAppend("TRANS.WONo IS NOT NULL", ref strSelJoin);
                        LabelAppend(Resources.IDS_WORKORDERTRANSACTIONS, ref strLabel);
                    }
                    else if (IncludeNormal == 2) // "All"
                    {
                        LabelAppend(Resources.IDS_NORMALANDWORKORDER, ref strLabel);
                    }
                }

                if (TransferStatus == 1) // "Complete"
                {
                    // A NULL or 0 transfer status both count as complete.
                    SelectionAppend("(Transfers.TransferStatus IS NULL OR Transfers.TransferStatus = 0)", ref strSelJoin);
                    LabelAppend(Resources.IDS_FULLTRANSFERSONLY, ref strLabel);
                }
                else if (TransferStatus == 2) // "In Transit"
                {
                    SelectionAppend("Transfers.TransferStatus = 1", ref strSelJoin);
                    LabelAppend(Resources.IDS_INTRANSITTRANSFERSONLY, ref strLabel);
                }

                if (WoTransConsignment == 1) // "Only"
                {
                    SelectionAppend("TRANS.Consignment = 1", ref strSelJoin);
                    LabelAppend(Resources.IDS_CONSIGNMENTITEMS, ref strLabel);
                }
                else if (WoTransConsignment == 2) // "Exclude Consignment"
                {
                    SelectionAppend("(TRANS.Consignment IS NULL or TRANS.Consignment <> 1)", ref strSelJoin);
                    LabelAppend(Resources.IDS_NONCONSIGNMENTITEMS, ref strLabel);
                }

                // Only a positive batch ID restricts bin labels to that run.
                if (BinLabelBatchID > 0)
                {
                    SelectionAppend(string.Format("BINLABEL.UniqueLabelRun = {0}", BinLabelBatchID), ref strSelJoin);
                }

                // Runs last in this branch and receives the label by reference, so it can still
                // change the accumulated label text.
                SetStimulsoftSequence(StimulsoftReport, ref strLabel);
            }

            // Applies to both the PO branch and the range branch. It throws when no FROM table is
            // found in the query.
            if (EnforceSiteFiltering)
            {
                string parentTable = GetParentTableFromSQL(q.SqlCommand);
                if (string.IsNullOrEmpty(parentTable))
                {
                    throw new InvalidOperationException("FROM table could not be found in report query!");
                }

                // The returned filter is a format string whose {0} is filled with the quoted
                // employee ID below.
                string siteFilterSelectionFilter = SiteFilterManager.Global.GetSiteFilterString(parentTable);
                string siteEntryString;

                // On the CM server with no signed-in employee, the configured SiteFilterEmployeeID
                // stands in for the current user.
                if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer && WxUser.SecurityManager.Global.CurrentEmployee == null)
                {
                    siteEntryString = string.Format(siteFilterSelectionFilter, QuoteSqlLiteral(SiteFilterEmployeeID));
                }
                else
                {
                    siteEntryString = string.Format(siteFilterSelectionFilter, QuoteSqlLiteral(WxUser.SecurityManager.Global.CurrentEmployee.Id));
                }

                SelectionAppend(siteEntryString, ref strSelJoin);
            }

            if (!string.IsNullOrEmpty(strSelJoin))
            {
                // The WHERE clause is appended to the end of the data source's existing SQL text,
                // and only when some criterion exists.
                q.SqlCommand += string.Format(" WHERE {0}", strSelJoin);
            }

            if (!string.IsNullOrEmpty(strLabel))
            {
                // The RangeLabel parameter is left untouched when no criterion produced label
                // text.
                SetStimulsoftParameter(StimulsoftReport, "RangeLabel", strLabel);
            }

            // Must happen after the SQL command is properly hammered out
            SetupLinkedFiles(StimulsoftReport);
        }

        /// <summary>
        /// With exactly one chosen report, the record is matched by friendly name, section and file
        /// name; otherwise the name passed in is used with the section. A null RenderCount counts
        /// as 0, so the first render stores 1. Every exception is logged and swallowed, so failing
        /// statistics never stop a report from being set up.
        /// </summary>
        public void UpdateReportUsageCount(string reportFriendlyName = null)
        {
            try
            {
                Reports prReport = null;

                if (ReportsChoosen.Count == 1)
                {
                    prReport = Reports.GetFirst("ReportName={0} AND ReportSectionID={1} AND ReportFileName = {2}", string.Empty, ReportsChoosen[0].ReportFriendlyName, SectionId, ReportsChoosen[0].ReportFilename);
                }
                else if (!string.IsNullOrEmpty(reportFriendlyName))
                {
                    prReport = Reports.GetFirst("ReportName={0} AND ReportSectionID={1}", string.Empty, reportFriendlyName, SectionId);
                }

                if (prReport != null)
                {
                    prReport.RenderCount = prReport.RenderCount.GetValueOrDefault(0) + 1;
                    prReport = (Reports)prReport.Save();
                }
                else
                {
                    StaticLogger<Debug>.LogWarn("Could not record report statistics - Report record not found!");
                }
            }
            catch (Exception ex)
            {
                StaticLogger<Debug>.LogErrorException("Could not record report statistics!", ex);
            }
        }

        /// <summary>
        /// Builds the comparison suffix for a site-ID column from the user's site profiles: several
        /// sites give "IN ('A','B')", or "IN ['A','B']" for Crystal syntax, and a single site gives
        /// "= 'A'". The employee is chosen the same way as in SetupReport's site filtering.
        /// </summary>
        private string GetReportFilterString(bool isCrystal)
        {
            string selectionFilter = string.Empty;
            IList<SiteProfile> siteProfileList = null;
            if (ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer && WxUser.SecurityManager.Global.CurrentEmployee == null)
            {
                siteProfileList = EMPLOYEE.Get(SiteFilterEmployeeID).GetSiteProfileList();
            }
            else
            {
                siteProfileList = WxUser.SecurityManager.Global.CurrentEmployee.GetSiteProfileList();
            }

            if (siteProfileList.Count > 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(!isCrystal ? "IN (" : "IN [");

                for (int i = 0; i < siteProfileList.Count; i++)
                {
                    sb.Append(QuoteSqlLiteral(siteProfileList[i].SiteID));
                    if (i + 1 != siteProfileList.Count)
                    {
                        sb.Append(",");
                    }
                }

                sb.Append(!isCrystal ? ")" : "]");
                selectionFilter = sb.ToString();
            }
            else
            {
                selectionFilter = "= " + QuoteSqlLiteral(siteProfileList[0].SiteID);
            }

            return selectionFilter;
        }

        /// <summary>
        ///     Wraps a value in single quotes for use as a literal, doubling any embedded quotes
        /// </summary>
        private static string QuoteSqlLiteral(object value)
        {
            // The value is converted with the invariant culture and any embedded quote is doubled,
            // so ab'c becomes 'ab''c'; a null value becomes an empty string, giving ''.
            return string.Format("'{0}'", Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''"));
        }

        #endregion
        #endregion

        #region Methods to support processing driven by RangerDlg

        public void SetUpPrinter(ICmCrystal cRpt)
        {
            // Passes no original file name, so the label-report check falls back to the report's
            // own file name.
            SetupPrinterWithOriginalFilename(cRpt, string.Empty);
        }

        /// <summary>
        /// The printer is chosen in this order: an explicit Printer unless it equals the
        /// default-printer resource text, then the report's "Specific Printer" formula with its
        /// quotes trimmed, then the crib's label printer for label reports. When none applies, the
        /// report keeps its printer.
        /// </summary>
        public void SetupPrinterWithOriginalFilename(ICmCrystal cRpt, string originalfilename)
        {
            string specificPrinter = cRpt.GetFormula("Specific Printer");
            string printerName = string.Empty;

            if (Printer != Resources.IDS_DEFAULTPRINTERFORREPORT)
            {
                printerName = Printer;
            }
            else if (!string.IsNullOrEmpty(specificPrinter))
            {
                printerName = specificPrinter.Trim('"');
            }
            else if (ReportFileIsLabel(!string.IsNullOrEmpty(originalfilename) ? originalfilename : Path.GetFileName(cRpt.GetRptName())) && !string.IsNullOrEmpty(Crib.CurrentCrib.LabelPrinterName))
            {
                printerName = Crib.CurrentCrib.LabelPrinterName;
            }

            if (!string.IsNullOrEmpty(printerName))
            {
                string portName = string.Empty;
                string driverName = string.Empty;
                // Driver and port are passed as empty strings; only the printer name is set.
                cRpt.SetPrinter(driverName, printerName, portName);
            }
        }

        /// <summary>
        /// Returns email as the scheme unless the transport uses the file scheme, or fax for a
        /// "fax:" type. The full output path is returned through ExportFileName, under DropBoxPath
        /// or the temp folder, with a separator ensured. Export is skipped in the CMVend role and
        /// for "xmlp21:", but the path is still produced.
        /// </summary>
        public TransportScheme ExportToDiskFile(ICmCrystal Rpt, TransportManager tm, ref string ExportFileName, int PoNumber)
        {
            StringBuilder exportPath = new StringBuilder();
            TransportScheme scheme = TransportScheme.email;
            if (tm.Scheme == TransportScheme.file)
            {
                scheme = TransportScheme.file;
            }

            string dropBoxPath = GlobalSettingsCache.DropBoxPath;
            if (!string.IsNullOrEmpty(dropBoxPath))
            {
                exportPath.Append(dropBoxPath);
            }
            else
            {
                exportPath.Append(Path.GetTempPath());
            }

            string exportFolder = exportPath.ToString();
            CmExportFormat exportFormat;
            if (!exportFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                exportPath.Append(Path.DirectorySeparatorChar);
            }

            // Prefix matching is case-sensitive and first match wins; some prefixes share a format
            // ("Xls7T:" with Xls7, "XlsT:" with Xls8, "TabT:" with Tab), and any unknown type
            // exports as Pdf.
            if (tm.FileExportType.StartsWith("xls:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xls"));
                exportFormat = CmExportFormat.Xls;
            }
            else if (tm.FileExportType.StartsWith("Xls7:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xls"));
                exportFormat = CmExportFormat.Xls7;
            }
            else if (tm.FileExportType.StartsWith("Xls7T:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xls"));
                exportFormat = CmExportFormat.Xls7;
            }
            else if (tm.FileExportType.StartsWith("Xls8:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xls"));
                exportFormat = CmExportFormat.Xls8;
            }
            else if (tm.FileExportType.StartsWith("XlsT:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xls"));
                exportFormat = CmExportFormat.Xls8;
            }
            else if (tm.FileExportType.StartsWith("Xls97:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xls"));
                exportFormat = CmExportFormat.Xls97;
            }
            else if (tm.FileExportType.StartsWith("tab:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Tab"));
                exportFormat = CmExportFormat.Tab;
            }
            else if (tm.FileExportType.StartsWith("TabT:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Tab"));
                exportFormat = CmExportFormat.Tab;
            }
            else if (tm.FileExportType.StartsWith("word:") || tm.FileExportType.StartsWith("doc:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Doc"));
                exportFormat = CmExportFormat.Doc;
            }
            else if (tm.FileExportType.StartsWith("fix:"))
            {
                // Passing no extension lets GenerateExportFilename derive one from the export
                // type, so "fix:" gives ".Fix".
                exportPath.Append(GenerateExportFilename(tm));
                exportFormat = CmExportFormat.Fix;
            }
            else if (tm.FileExportType.StartsWith("htm4:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Htm"));
                exportFormat = CmExportFormat.Htm4;
            }
            else if (tm.FileExportType.StartsWith("htm:") || tm.FileExportType.StartsWith("Html:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Htm"));
                exportFormat = CmExportFormat.Html;
            }
            else if (tm.FileExportType.StartsWith("rtf:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Rtf"));
                exportFormat = CmExportFormat.Rtf;
            }
            else if (tm.FileExportType.StartsWith("csv:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Csv"));
                exportFormat = CmExportFormat.Csv;
            }
            else if (tm.FileExportType.StartsWith("Cmr:") || tm.FileExportType.StartsWith("Rpt:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Cmr"));
                exportFormat = CmExportFormat.Rpt;
            }
            else if (tm.FileExportType.StartsWith("No:"))
            {
                exportPath.Append(GenerateExportFilename(tm));
                exportFormat = CmExportFormat.NoFormat;
            }
            else if (tm.FileExportType.StartsWith("Txt:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Txt"));
                exportFormat = CmExportFormat.Txt;
            }
            else if (tm.FileExportType.StartsWith("Pdf:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Pdf"));
                exportFormat = CmExportFormat.Pdf;
            }
            else if (tm.FileExportType.StartsWith("Xml:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "Xml"));
                exportFormat = CmExportFormat.Xml;
            }
            else
            {
                exportPath.Append(GenerateExportFilename(tm, "Pdf"));
                exportFormat = CmExportFormat.Pdf;
            }

            // An exact "fax:" type falls through to the Pdf default above. Another generated name
            // with a "fax" extension is then appended to the path, and the scheme becomes fax.
            if (tm.FileExportType.Equals("fax:"))
            {
                exportPath.Append(GenerateExportFilename(tm, "fax"));
                scheme = TransportScheme.fax;
            }

            ExportFileName = exportPath.ToString();

            if (ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMVend)
            {
                if (!tm.FileExportType.Equals("xmlp21:"))
                {
                    // The report must be opened before its parameter count is read; reports with
                    // parameters throw, and the logon must precede the export.
                    Rpt.Open();
                    if (Rpt.GetNParams() > 0)
                    {
                        throw new Exception(string.Format("Reports requiring parameters must use the Preview window - {0}", Rpt.GetRptName()));
                    }

                    CrystalLogon(Rpt);
                    Rpt.Export(exportFormat, ExportFileName);
                }
            }

            return scheme;
        }

        /// <summary>
        /// Leaves the extension to be derived from the transport's export type.
        /// </summary>
        private static string GenerateExportFilename(TransportManager tm)
        {
            return GenerateExportFilename(tm, null);
        }

        /// <summary>
        /// A null transport yields an empty name. Web schemes use WebFilename with trailing spaces
        /// trimmed and date tokens expanded, and the file scheme uses only the file-name part of
        /// FileFilename, and only when it has an extension. Otherwise "CFX" is joined to a random
        /// name without its extension, such as "CFXabcdefgh".
        /// </summary>
        private static string GenerateExportFilename(TransportManager tm, string extensionToSet)
        {
            if (tm == null)
            {
                return string.Empty;
            }

            StringBuilder filename = new StringBuilder();
            bool useGeneratedName = true;

            if (tm.Scheme == TransportScheme.ftp || tm.Scheme == TransportScheme.http || tm.Scheme == TransportScheme.https)
            {
                useGeneratedName = string.IsNullOrEmpty(tm.WebFilename);
                if (!useGeneratedName)
                {
                    filename.Append(Csla.WORMapper.Utility.ExpandDateTimeTokens(tm.WebFilename.TrimEnd()));
                }
            }
            else if (tm.Scheme == TransportScheme.file)
            {
                useGeneratedName = string.IsNullOrEmpty(tm.FileFilename);
                if (!useGeneratedName)
                {
                    if (Path.HasExtension(tm.FileFilename))
                    {
                        filename.Append(Csla.WORMapper.Utility.ExpandDateTimeTokens(Path.GetFileName(tm.FileFilename)));
                    }
                    else
                    {
                        useGeneratedName = true;
                    }
                }
            }

            if (useGeneratedName)
            {
                filename.Append("CFX");
                string randomName = Path.GetRandomFileName();
                randomName = randomName.Remove(randomName.LastIndexOf('.'));
                filename.Append(randomName);
            }

            // An extension is added only when the name lacks one, so a supplied name keeps its
            // own. The type "fix:" loses its last character and becomes "Fix", "fax" becomes
            // "Fax", and a type of just ":" falls back to "Cmr".
            if (!Path.HasExtension(filename.ToString()))
            {
                if (!filename.ToString().EndsWith("."))
                {
                    filename.Append(".");
                }

                if (string.IsNullOrEmpty(extensionToSet))
                {
                    extensionToSet = tm.FileExportType.Substring(0, tm.FileExportType.Length - 1);
                }

                if (string.IsNullOrEmpty(extensionToSet))
                {
                    extensionToSet = "Cmr";
                }

                filename.Append(extensionToSet.Substring(0, 1).ToUpperInvariant() + extensionToSet.Substring(1));
            }

            return filename.ToString();
        }

        /// <summary>
        /// Accepts only text with exactly one dot, not at position 0; otherwise it returns an empty
        /// string and leaves every ref argument unchanged. For "ITEM.Code~J" with surrounding
        /// quotes, the table becomes ITEM, the field Code, the join info J, and the result is
        /// "ITEM.Code".
        /// </summary>
        public static string ParseFormulaField(string inField, ref string strTrackingTable, ref string strTrackingField, ref string strJoinInfo)
        {
            string fieldName = string.Empty;
            if (inField.IndexOf('.') > 0)
            {
                string[] fieldParts = inField.Split('.');
                if (fieldParts.Length == 2)
                {
                    strTrackingTable = fieldParts[0];
                    int quotePos = strTrackingTable.IndexOf('"');
                    if (quotePos > -1)
                    {
                        strTrackingTable = strTrackingTable.Substring(quotePos + 1);
                    }

                    strTrackingField = fieldParts[1];
                    string[] joinParts = strTrackingField.Split('~');
                    strJoinInfo = string.Empty;
                    if (joinParts.Length > 1)
                    {
                        strTrackingField = joinParts[0];
                        strJoinInfo = joinParts[1];
                        quotePos = strJoinInfo.IndexOf('"');
                        if (quotePos > -1)
                        {
                            strJoinInfo = strJoinInfo.Substring(0, quotePos);
                        }
                    }

                    quotePos = strTrackingField.IndexOf('"');
                    if (quotePos > -1)
                    {
                        strTrackingField = strTrackingField.Substring(0, quotePos);
                    }

                    fieldName = strTrackingTable + "." + strTrackingField;
                }
            }

            return fieldName;
        }

        /// <summary>
        /// A null or empty formula is returned as is; otherwise braces are removed, null tests and
        /// Date(...) calls are translated, and the result is wrapped as "AND (...)" so it can
        /// follow an existing condition.
        /// </summary>
        public static string GetTrackingSelectionCriteria(ICmCrystal Rpt)
        {
            string selectionCriteria = Rpt.GetSelectionFormula();
            if (!string.IsNullOrEmpty(selectionCriteria))
            {
                selectionCriteria = StringUtility.RemoveThisCharacter(selectionCriteria, '{');
                selectionCriteria = StringUtility.RemoveThisCharacter(selectionCriteria, '}');
                selectionCriteria = StringUtility.TranslateIsNull(selectionCriteria);
                selectionCriteria = TranslateDates(selectionCriteria);
                selectionCriteria = "AND (" + selectionCriteria + ")";
            }

            return selectionCriteria;
        }

        /// <summary>
        /// Each "Date(" occurrence is replaced with the text from GetDateString for its arguments,
        /// up to the first closing parenthesis, and the search restarts from the beginning after
        /// every replacement.
        /// </summary>
        public static string TranslateDates(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return strIn;
            }

            string result = strIn;
            int datePos = result.IndexOf("Date(");
            while (datePos > -1)
            {
                int openPos = result.IndexOf('(', datePos);
                int closePos = result.IndexOf(')', datePos);
                string dateArguments = result.Substring(openPos + 1, closePos - openPos - 1);
                result = result.Substring(0, datePos) + GetDateString(dateArguments) + result.Substring(closePos + 1);
                datePos = result.IndexOf("Date(");
            }

            return result;
        }

        public static string GetDateString(string dtString)
        {
            string datePattern = @"\b(?<year>\d{2,4}),(?<month>\d{1,2}),(?<day>\d{1,2})\b";
            // Arguments in year,month,day form become "#month/day/year#" for Access and "d
            // 'year-month-day'" otherwise; arguments that do not match the pattern pass through
            // unchanged.
            string replacement = ContextHelper.DatabaseType == WelsaZa.Provider.Access ? "#${month}/${day}/${year}#" : "d '${year}-${month}-${day}'";
            return Regex.Replace(dtString, datePattern, replacement);
        }

        /// <summary>
        /// dt must have a value; reading Value on a null argument throws InvalidOperationException.
        /// </summary>
        public static string GetDateString(DateTime? dt)
        {
            return DatabaseHelper.GetDateTimeString(dt.Value);
        }

        /// <summary>
        ///  Create a string that describes the selections made for the report
        /// </summary>
        /// <param name="theAdd"></param>
        /// <param name="label"></param>
        public static void LabelAppend(string theAdd, ref string label)
        {
            // Entries are separated by ", ", so adding "A" and then "B" gives "A, B"; a null label
            // is treated as empty.
            if (!string.IsNullOrEmpty(label))
            {
                label = label + ", ";
            }

            label = label + theAdd;
        }

        /// <summary>
        ///     Add selection data to the selection string
        /// </summary>
        /// <param name="theAdd">string to add</param>
        /// <param name="selection">where to add it to</param>
        public static void SelectionAppend(string theAdd, ref string selection)
        {
            // The existing text is parenthesised before each AND to keep OR groups intact: "a OR
            // b" plus "c" gives "(a OR b) AND c", and adding "d" gives "((a OR b) AND c) AND d".
            if (!string.IsNullOrEmpty(selection))
            {
                selection = "(" + selection + ") AND ";
            }

            selection = selection + theAdd;
        }

        #endregion
    }
}
