/*
 * Builds the record selection formula and range label for a Crystal report, or a SQL filter for an
 * export, from the parameters a user picked in the Ranger window. Both SetUpReport overloads start
 * from any custom selection formula. They then either filter on purchase orders or append sequence
 * ranges, date ranges, saved checkbox selections, extra ranges, free-form text and flag-driven
 * conditions. They do this through SelectionAppend and LabelAppend, which grow the selection and
 * label strings passed by reference. The report overload also sets report formulas, table
 * locations and site filtering, and applies everything to the report at the end; the export
 * overload strips braces so Crystal-style fragments read as SQL and hands the result to the
 * ExportManager.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using Csla;
using Csla.Core;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.Data.Util;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using Newtonsoft.Json;

namespace ValviVik.PrireZa.BOL.Ranger
{
    #region RangerBO
    /// <summary>
    /// Pseudo Business Object. used to capture Ranger parameters 
    /// </summary> 
    public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
    {
        #region DBFunction methods
        /// <summary>
        /// Populates Crystal Report field list with all selections and ranges that were selected by the user
        /// in the Ranger agent window.
        /// Also does processing that was found in each Crystal Report's VBA (did it here to solve problems - Yukon support)
        /// </summary>
        /// <param name="cRpt">Crystal Report Name</param>
        public void SetUpReport(ValviVik.Crystal.Interface.ICmCrystal cRpt)
        {
            #region local vars
            //used for Sales Tax(IDS_LID_POTAX)
            int divide100 = 100;
            //used multiple times
            string selection = string.Empty;
            // start off with just the report name for the REPORT R NAME in each *.rpt.
            // Needed so we can perform special case processing
            string fileName = string.Empty;
            // Collects the readable description of each filter applied; it is written to the
            // report's RangeLabel formula at the end.
            string label = string.Empty;
            // Exclusive upper bound of a date filter, always the chosen day plus one.
            DateTime? endDate = null;
            // Names of the report's tables, fetched once and used to screen the saved checkbox
            // selections.
            System.Collections.Generic.List<string> tableNames;
            
            //count usage of this report
            this.UpdateReportUsageCount(cRpt.GetRptFriendlyName());
            #endregion

            //custom Selection coming from user
            if (SomeSelectionFormula != null)
            {
                // A custom formula becomes the starting selection; the purchase order branch
                // replaces it outright, while the other branch appends later criteria to it.
                selection = SomeSelectionFormula;
            }

            //handle traditional PO report
            if ((PONumber > 0) ||(POSelectList.Count > 0))
            {
                // NOTE: The PO reports used to display the selection formula on the
                // report. 90% of the time it would only be a PO selection criteria.
                // This looked ugly so I decided to be selective.
                if (POSelectList.Count > 1)
                {
                    // With several orders the IN list is built and closed after the last element,
                    // e.g. list 5, 7, 9 gives {PO.PONumber} IN [5,7,9].
                    selection = "{PO.PONumber} IN [";
                    foreach (int poNo in POSelectList)
                    {
                        // we want to add a comma between po values,
                        // except after the last one; doing the comma check
                        // for each iteration is faster than doing a .LastIndexOf()
                        selection += poNo == POSelectList.Last()
                        ? string.Format("{0}]", poNo.ToString()) : string.Format("{0},", poNo.ToString());
                    }
                }
                else if (POSelectList.Count == 1)
                {
                    // A single listed order is copied into PONumber, so the equality filter and
                    // the later PO lookup both use it.
                    PONumber = POSelectList[0];
                    // shorthand for datateam report designer lists
                    selection = string.Format("{{PO.PONumber}} = {0}", PONumber);
                }
                else
                {
                    // shorthand for datateam report designer lists
                    selection = string.Format("{{PO.PONumber}} = {0}", PONumber);
                }
            
            

                // Global sales tax percent, parsed with the invariant culture so a value such as
                // 8.5 reads the same under any locale, then divided by 100 and formatted with the
                // current culture's N format; e.g. 8 becomes 0.08 and is sent as "0.08".
                string salesTaxRate = GlobalSettingsCache.Get("Options", "SalesTax", "0");
                double salesTax = Convert.ToDouble(salesTaxRate, CultureInfo.InvariantCulture);
                salesTax = salesTax / divide100;
                salesTaxRate = string.Format( "{0:N}", salesTax);
                // With only a list, PONumber can still be zero, so the first listed order supplies
                // the header data: company, title and tax rate.
                PO po = PO.Get(PONumber == 0 ? POSelectList[0] : PONumber);
                if (po != null)
                {
                    // Orders with no SiteID use the DEFAULT site profile for the header company
                    // name, phone and fax.
                    SiteProfile site = SiteProfile.Get(string.IsNullOrEmpty(po.SiteID) ? "DEFAULT" : po.SiteID);
                    if (site != null)
                    {
                        // Header fields are set only when a profile is found.
                        cRpt.SetStringFormula("CompanyName", site.SiteCompanyName);
                        cRpt.SetStringFormula("PhoneNumber", site.SitePhone);
                        cRpt.SetStringFormula("FaxNumber", site.SiteFaxPhone);
                    }
                    // The order's own tax percent, when present, overrides the global option and
                    // is scaled by 100 the same way.
                    if (po.SalesTaxPercent != null)
                    {
                        salesTaxRate = string.Format("{0:N}", po.SalesTaxPercent / divide100);
                    }
                    // The title is chosen by first match: the status checks (pending approval,
                    // quote, approved, rejected) win over the type checks (work order, returns),
                    // and anything else gets the plain purchase order title.
                    if (po.IsPOStatus(POStatuses.PendingApproval))
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_REQUISITION);
                    }
                    else if (po.IsPOStatus(POStatuses.Quote))
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_REQUESTFORQUOTE);
                    }
                    else if (po.IsPOStatus(POStatuses.Approved))
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_POAPPROVED);
                    }
                    else if (po.IsPOStatus(POStatuses.Rejected))
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_POREJECTED);
                    }
                    else if (po.IsPOType(PoType.Types.WorkOrder))
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_REWORKORDER);
                    }
                    else if (po.IsPOType(PoType.Types.Returns))
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_PORETURNS);
                    }
                    else
                    {
                        cRpt.SetStringFormula("Title", Properties.Resources.IDS_PURCHASEORDER);
                    }
                }
                // Sent even when the order is not found, in which case the global rate stands.
                cRpt.SetStringFormula("SalesTaxRate", salesTaxRate);
            }
            else
            {
                // Only non-PO reports get the common company name and the range processing below.
                SetCompanyName(cRpt);//--------------------------------------------------COMMON FUNCTION-----------------------

                // Strips the directory so the special-case checks compare the bare file name, e.g.
                // a path ending in \AnStkOut.Rpt gives AnStkOut.Rpt; a path with no backslash is
                // used whole.
                string reportPath = cRpt.GetRptName();
                int pos = reportPath.LastIndexOf("\\");
                fileName = reportPath;
                if (pos > -1)
                {
                    fileName = reportPath.Substring(pos + 1);
                }

                #region Range on
                //auto check range
                if (!string.IsNullOrEmpty(Sequence1))
                {
                    var seldata = new SelDataClass();
                    seldata.LoadForSection(SectionId);

                    // The section's selection data maps Sequence1 to its label and data type; both
                    // are stored on this object before RangeOn runs.
                    RangerSelectionData rs = seldata.RangerSelectionDataFromSequence(Sequence1);
                    LabelName = rs.LabelName;
                    Sequence1Type = rs.Type;
                    
                    // Appends the main sequence range to both label and selection; it also
                    // receives the bare file name.
                    RangeOn(rs.LabelName, Sequence1, rs.Type, From, To, ref label, ref selection, fileName);
                    
                }
                #endregion

                #region DateRange
                //date range
                SetDateFromDateSelectionType();
                if (DateFrom != null || DateTo != null)
                {
                    // Starts from the stored date selection and is replaced by whichever listed
                    // entry matches the chosen label.
                    RangerDateData rd = DateSelection;

                    //retrieve everything from list
                    DateDataClass dates = new DateDataClass();
                    dates.LoadForSection(SectionId);


                    // An entry matches when its LabelID or LabelName equals DateSelectionLabel,
                    // ignoring case. The match can be against the value as stored or after a
                    // resource lookup in en-US or in the current UI culture, so a label shown
                    // translated still finds its entry.
                    foreach (RangerDateData datum in dates)
                    {
                        //same as the sql register loop but with the mixed language implementation
                        //the problem is that on that sql block we are manipulating the rd variable,
                        //there's no easy way to do so with the label arrays !!!
                        if ( (!string.IsNullOrEmpty(datum.LabelID) &&
                              (string.Equals(datum.LabelID, DateSelectionLabel, StringComparison.OrdinalIgnoreCase) ||
                               DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelID, new CultureInfo("en-US")), StringComparison.OrdinalIgnoreCase) ||
                               DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelID), StringComparison.OrdinalIgnoreCase)))

                            || (!string.IsNullOrEmpty(datum.LabelName) &&
                                (string.Equals(datum.LabelName, DateSelectionLabel, StringComparison.OrdinalIgnoreCase) ||
                                    DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelName, new CultureInfo("en-US")), StringComparison.OrdinalIgnoreCase) ||
                                    DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelName), StringComparison.OrdinalIgnoreCase))))
                        {
                            rd = datum;

                            //to handle crystal lookup
                            string name = rd.DataName;
                            if (string.Compare(fileName, "AnStkOut.Rpt", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                name = "TRANS.Transdate";
                            }
                            else if (string.Compare(fileName, "AnOrderP.Rpt", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                name = "PODETAIL.DateOrdered";
                            }
                            else if (string.Compare(fileName, "ANDead.rpt", StringComparison.OrdinalIgnoreCase) == 0 ||
                                        string.Compare(fileName, "ANInvval.rpt", StringComparison.OrdinalIgnoreCase) == 0 ||
                                        string.Compare(fileName, "ANOvrStk.rpt", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // These three reports also get StartDate and EndDate formulas; the
                                // selection below is still appended for them.
                                cRpt.SetFormula("StartDate", CryDate(DateFrom, false));
                                cRpt.SetFormula("EndDate", CryDate(DateTo, false));
                            }
                            else if (string.Compare(fileName, "AllSitesUsagePerHour.rpt", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // This report gets no date criterion from the matching entry, and
                                // the loop moves on to the next entry.
                                continue;
                            }

                            // Each date case ends the loop, so at most one entry adds a date
                            // filter.
                            if ((DateFrom != null) && (DateTo != null))
                            {
                                endDate = DateTo;
                                DateTime tempDate = endDate.Value;
                                endDate = tempDate.AddDays(1); // want < next day after ranger given date
                                // In the format string {{ and }} emit literal braces, so {{{0}}}
                                // gives the field reference {name}. The upper bound is the day
                                // after DateTo and exclusive, so records timed during the last day
                                // still qualify; e.g. From day 1 to day 10 gives {name} >=
                                // Date(y,m,1) AND {name} < Date(y,m,11).
                                string ff = string.Format("{{{0}}} >= Date({1},{2},{3}) AND {{{0}}} < Date({4},{5},{6})", name,
                                    DateFrom.Value.Year, DateFrom.Value.Month, DateFrom.Value.Day,
                                    endDate.Value.Year, endDate.Value.Month, endDate.Value.Day);

                                SelectionAppend( ff, ref selection);
                                LabelAppend(String.Format("{0} {1} - {2}", rd.LabelName, DateFrom.Value.ToShortDateString(),
                                   DateTo.Value.ToShortDateString()), ref label);

                                break;
                            }
                            // A From date alone filters that single day: from that day up to, but
                            // not including, the next.
                            if (DateFrom != null)
                            {
                                endDate = DateFrom;
                                DateTime tempDate = endDate.Value;
                                endDate = tempDate.AddDays(1); // want < next day after ranger given date
                                SelectionAppend(string.Format("{{{0}}} >= Date({1},{2},{3}) AND {{{0}}} < Date({4},{5},{6})", name,
                                    DateFrom.Value.Year, DateFrom.Value.Month, DateFrom.Value.Day,
                                    endDate.Value.Year, endDate.Value.Month, endDate.Value.Day), ref selection);

                                LabelAppend(String.Format("{0} = {1}", rd.LabelName, DateFrom.Value.ToShortDateString()), ref label);
                                break;
                            }
                            // A To date alone keeps everything before the day after it, so the To
                            // day itself is included.
                            if (DateTo != null)
                            {
                                endDate = DateTo;
                                DateTime tempDate = endDate.Value;
                                endDate = tempDate.AddDays(1); // want < next day after ranger given date
                                SelectionAppend(string.Format("{{{0}}} < Date({1},{2},{3})", name,
                                    endDate.Value.Year, endDate.Value.Month, endDate.Value.Day), ref selection);

                                LabelAppend(String.Format("{0} <= {1}", rd.LabelName, DateTo.Value.ToShortDateString()), ref label);
                                break;
                            }
                        }//if we found the DateRange object
                    } //foreach item in list(we need only one)
                }//if we selected a date range-------------------------END--------------------DateRange-----------------------------
                #endregion

                // Read after the range and date steps; the checkbox screening below is its only
                // use.
                tableNames = cRpt.GetTableNames();

                #region additional criteria - saved checkbox clicked items
                foreach (ChecksSaver item in SelectionList)
                {
                    // Each item is added by default. It is left out only when its column is in
                    // Table.Field form and the report has no table of that name, ignoring case.
                    bool skip = true;
                    // special case -> we want to use UsageID instead of GaugeType
                    if (item.SelectionName == "ItemTypes")
                    {
                        // ItemTypes selections filter with this object's GaugeType.
                        item.GaugeType = this.GaugeType;
                    }
                    else if (item.SelectionName == "SerialStatus") //Server with ASGCM-5 -  Search has multiple returned results
                    {
						//table name should be database table name
                        if (String.Compare(fileName, "serialhs.rpt", StringComparison.OrdinalIgnoreCase) == 0)//if serial history then use different table for search
                            item.SetDbColumnName("SerialStatusHistory.Status");
                        else
                            item.SetDbColumnName("SerialStatus.Status");
                    }

                    //DePrecate Services
                    var paramCheck = item.ColumnName.Split(new char[] { '.' });
                    // Columns that do not split into exactly two parts are never screened and are
                    // always added.
                    if (paramCheck.Length == 2)
                    {
                        // List.Find returns null when no table name matches, which clears skip.
                        if (tableNames.Find(x => x.Equals(paramCheck[0], StringComparison.OrdinalIgnoreCase)) == null)
                        {
                            skip = false;
                        }
                    }

                    if (skip)
                    {
                        // Appends the item's condition to the selection and its description to the
                        // label.
                        item.AddSelections(ref selection, ref label); //append onto both(label and selection report fields)
                    }
                }
                #endregion

                #region Additional Ranges - Range on
                //additional ranges
                if(AdditionalCriteria != null)
                {
                    // Each valid extra range goes through the same RangeOn path as the main
                    // sequence; invalid ones are ignored.
                    foreach (RangerReportCriteria item in AdditionalCriteria)
                    {
                        if (item.IsValid)
                        {
                            RangeOn(item.LabelName, item.From, item.To, ref label, ref selection, fileName);

                        }
                    }
                }
                #endregion

                #region FreeForm Label and Selections
                //free form label
                if (!string.IsNullOrEmpty(FreeFormLabel))
                {
                    // Free-form label and formula text are appended as typed.
                    LabelAppend(FreeFormLabel, ref label);
                }
                //free form crystal format 
                if (!string.IsNullOrEmpty(FreeFormCrystal)) //$ {ITEM.CostOUM} = {STATION.CostUM}
                {
                    SelectionAppend(FreeFormCrystal, ref selection);
                }
                #endregion

                #region Additional Criteria - needs special case code
                //start day ---------------------
                //for daily reports
                if (Days != null)
                {
                    // Days and Weeks are passed to the report as formula text only when set.
                    cRpt.SetFormula("Days", Days.ToString());
                }
                //start week 
                //for weekly reports
                if (Weeks != null)
                {
                    cRpt.SetFormula("Weeks", Weeks.ToString());
                }
                //stations
                if (BinConsignment == 1)
                {
                    // BinConsignment, OneTimePendingOrder, OneTime, Consignment, TransferStatus
                    // and WoTransConsignment all work alike: 1 and 2 add opposite conditions with
                    // matching labels, and any other value adds nothing.
                    SelectionAppend("{STATION.Consignment} = 1", ref selection);
                    LabelAppend(Properties.Resources.IDS_CONSIGNMENTITEMS, ref label);
                }
                else if (BinConsignment == 2)
                {
                    SelectionAppend("(IsNull({STATION.Consignment}) or {STATION.Consignment} <> 1)", ref selection);
                    LabelAppend(Properties.Resources.IDS_NONCONSIGNMENTITEMS, ref label);
                }
                // For InactiveLots, true only notes the fact in the label, false filters out
                // inactive lots, and null does neither.
                if (InactiveLots == true)
                {
                    LabelAppend("Includes Inactive Lots", ref label);
                }
                else if (InactiveLots == false)
                {
                    // ToNumber converts the stored flag before comparing it with 0; a null flag
                    // counts as active.
                    SelectionAppend("(IsNull({LotNumber.LotInactive}) OR ToNumber({LotNumber.LotInactive}) = 0)", ref selection);
                }
                if (OneTimePendingOrder == 1)
                {
                    SelectionAppend("IsNull({PendingOrder.CribBin})", ref selection);
                    LabelAppend(Properties.Resources.IDS_ONETIMEITEMS, ref label);
                }
                else if (OneTimePendingOrder == 2)
                {
                    SelectionAppend("NOT IsNull({PendingOrder.CribBin})", ref selection);
                    LabelAppend(Properties.Resources.IDS_NOONETIMEITEMS, ref label);
                }
                if (OneTime == 1)
                {
                    SelectionAppend("(IsNull({PODETAIL.CribBin}) AND IsNull({PODETAIL.AltReceiveToCribBin}))", ref selection);
                    LabelAppend(Properties.Resources.IDS_ONETIMEITEMS, ref label);
                }
                else if (OneTime == 2)
                {
                    SelectionAppend("(NOT IsNull({PODETAIL.CribBin}) OR NOT IsNull({PODETAIL.AltReceiveToCribBin}))", ref selection);
                    LabelAppend(Properties.Resources.IDS_NOONETIMEITEMS, ref label);
                }
                // ReceivedStatus 0, 2, 3 and 4 each add a status condition and a label; any other
                // value, including 1, adds nothing.
                if (ReceivedStatus == 0)
                {
                    //check on new PO_DETAIL status field MR_Issued
                    SelectionAppend("IsNull({PODETAIL.Received}) AND IsNull({PODETAIL.ToInspectionDate}) AND {PODETAIL.Type} <> 2", ref selection);
                    LabelAppend(Properties.Resources.IDS_OPENITEMS, ref label);
                }
                else if (ReceivedStatus == 2)
                {
                    SelectionAppend("NOT IsNull({PODETAIL.Received})", ref selection);
                    LabelAppend(Properties.Resources.IDS_RECEIVEDITEMS, ref label);
                }
                else if (ReceivedStatus == 3)
                {
                    SelectionAppend("IsNull({PODETAIL.Received}) AND NOT IsNull({PODETAIL.ToInspectionDate})", ref selection);
                    LabelAppend(Properties.Resources.IDS_ITEMSININSPECTION, ref label);
                }
                else if (ReceivedStatus == 4)
                {
                    SelectionAppend("NOT IsNull({PODETAIL.ReturnedDate})", ref selection);
                    LabelAppend(Properties.Resources.IDS_RETURNEDITEMS, ref label);
                }
                if (Consignment == 1)
                {
                    SelectionAppend("{TRANS.Consignment} = 1", ref selection);
                    LabelAppend(Properties.Resources.IDS_CONSIGNMENTITEMS, ref label);
                }
                else if (Consignment == 2)
                {
                    SelectionAppend("(IsNull({TRANS.Consignment}) or {TRANS.Consignment} <> 1)", ref selection);
                    LabelAppend(Properties.Resources.IDS_NONCONSIGNMENTITEMS, ref label);
                }


                // Work order filtering applies only to the DateRangeTrans dialog when PM is
                // licensed.
                if (RptDialog == RptDlg.DateRangeTrans && ContextHelper.IsPMLicensed)
                {

                    if (IncludeNormal == 0)
                    {
                        // IncludeNormal 0 keeps transactions without a work order number and adds
                        // no label; 2 adds only a label and keeps both kinds.
                        SelectionAppend("IsNull({TRANS.WONo})", ref selection);
                    }
                    else if (IncludeNormal == 1)
                    {
                        SelectionAppend("Not IsNull({TRANS.WONo})", ref selection);
                        LabelAppend(Properties.Resources.IDS_WORKORDERTRANSACTIONS, ref label);
                    }
                    else if (IncludeNormal == 2)
                    {
                        LabelAppend(Properties.Resources.IDS_NORMALANDWORKORDER, ref label);
                    }
                }
                if (TransferStatus == 1)
                {
                    SelectionAppend("(IsNull({Transfers.TransferStatus}) or {Transfers.TransferStatus} = 0)", ref selection);
                    LabelAppend(Properties.Resources.IDS_FULLTRANSFERSONLY, ref label);
                }
                else if (TransferStatus == 2)
                {
                    SelectionAppend("{Transfers.TransferStatus} = 1", ref selection);
                    LabelAppend(Properties.Resources.IDS_INTRANSITTRANSFERSONLY, ref label);
                }
                if (WoTransConsignment == 1)
                {
                    SelectionAppend("{TRANS.Consignment} = 1", ref selection);
                    LabelAppend(Properties.Resources.IDS_CONSIGNMENTITEMS, ref label);
                }
                else if (WoTransConsignment == 2)
                {
                    SelectionAppend("(IsNull({TRANS.Consignment}) or {TRANS.Consignment} <> 1)", ref selection);
                    LabelAppend(Properties.Resources.IDS_NONCONSIGNMENTITEMS, ref label);
                }
                // These two reports get extra selection and label text from SetUpRedFlags.
                if (string.Compare(fileName, "RedCurr.Rpt", StringComparison.OrdinalIgnoreCase) == 0 || 
                    string.Compare(fileName, "RedHist.Rpt", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    SetUpRedFlags(fileName, ref selection, ref label, cRpt);
                }
                if (RptDialog == RptDlg.UserAssign || RptDialog == RptDlg.UserTrans)
                {
                    SetAddressFormulae(cRpt); //---------------------------------COMMON FUNCTION----------------------       
                }
                // A positive batch ID limits the report to labels from that run.
                if (this.BinLabelBatchID > 0)
                {
                    SelectionAppend(string.Format("{{BINLABEL.UniqueLabelRun}} = {0}", BinLabelBatchID), ref selection);
                }

                #region User1...5 PROCESSING!!!-----------------------------------------------------!!!IMPORTANT!!!
                if (UserReportNo > 0)
                {
                    // UserReportNo is one-based, so user report 1 reads element 0 of the global
                    // list.
                    UserTableInfo ut = UserTableInfoList.GlobalList[UserReportNo - 1];
                    // A zero barcode character sends an empty string rather than "0".
                    if (ut.BarCodeCharacter == 0)
                    {
                        cRpt.SetStringFormula("BarCodeCode", string.Empty);
                    }
                    else
                    {
                        cRpt.SetStringFormula("BarCodeCode", ut.BarCodeCharacter.ToString());
                    }
                }
                #endregion //User1...5 PROCESSING!!!-----------------------------------------------------!!!IMPORTANT!!!
                #endregion

                #region Sequences(label) - always the last thing called
                // Called last so the sequence text follows every other part of the label.
                SetSequence(cRpt, ref label); //for every report-----------COMMON FUNCTION--------!!!!!!!!!!!!
                #endregion
            }
            #region DataRestriction code
            if (!string.IsNullOrEmpty(DataRestriction))
            {
                // Applied on both the PO and non-PO paths.
                SelectionAppend(DataRestriction, ref selection);
            }
            #endregion DataRestriction code
            #region Site Filtering
            // Site filtering applies unless the dialog is one of the three asset reports listed.
            if (EnforceSiteFiltering && SiteFilterManager.IsSiteFilteringActive && 
                this.RptDialog != RptDlg.AssetHierarchyDetail &&
                this.RptDialog != RptDlg.AssetConditionDetail &&
                this.RptDialog != RptDlg.AssetMaintenanceHistoryLog)
            {
                string siteFilter = this.GetReportFilterString(true);

                //get table and filednames from crystal
                var crystalNames = cRpt.GetTableAndFieldNames().Where(f => f.IndexOf("SiteID", StringComparison.CurrentCultureIgnoreCase) >= 0);

                //if there are more than one table/field selected, we are going to create a formula section for each
                //this prevents us from duplicated a table selection AND ensures those that are selected
                //are in fact the ones involved with the selection
                if (crystalNames.Count() > 0)
                {
                    foreach (string s in crystalNames)
                    {
                        // Records with a null site are kept; otherwise the field must satisfy the
                        // filter text, e.g. field T.SiteID gives (IsNull({T.SiteID}) OR {T.SiteID}
                        // followed by the filter text).
                        SelectionAppend(string.Format("(IsNull({{{0}}}) OR {{{0}}} {1})", s, siteFilter), ref selection);
                    }
                }
                else
                    throw new InvalidOperationException("Report does not contain a field that supports Site Filtering");
            }
            #endregion Site Filtering

            // Selection and label reach the report only here, after every step has appended to
            // them.
            cRpt.SetSelectionFormula(selection);
            cRpt.SetStringFormula("RangeLabel", label);

            //LU5521 Need to switch the index table
            if (UserReportNo > 0)
            {
                // When the configured table differs from User1, the report's User1 table is
                // remapped to it, upper-cased. For UserAsgn.Rpt with user report 2 or more,
                // UserItem1 is also pointed at UserItemN, e.g. report 3 uses UserItem3. The title
                // is wrapped in double quotes so the formula text is a string literal, e.g. name
                // Tools gives "Tools Master Listing".
                UserTableInfo ut = UserTableInfoList.GlobalList[UserReportNo - 1];

                //SET CORRECT USER# TABLE LOCATION FOR THE REPORT
                if (string.Compare("User1", ut.Table, StringComparison.OrdinalIgnoreCase) != 0)
                    cRpt.SetTableLocation("User1", ut.Table.ToUpperInvariant());

                //IF SECONDARY, SET IT TO THAT OBJECT AS WELL IF ITS THE UserAssignmentTableCorrection ReportGoTo
                if ((UserReportNo > 1) && (string.Compare(fileName, "UserAsgn.Rpt", StringComparison.OrdinalIgnoreCase) == 0))
                    cRpt.SetTableLocation("UserItem1", "UserItem" + UserReportNo.ToString());

                //SET THE REPORT TITLE
                cRpt.SetFormula("ReportTitle", string.Format("\"{0} Master Listing\"", ut.Name));
            }

            // add the appropriate values to the report so it knows whether or not to process barcode font
            cRpt.RFIDReport = this.RFIDLabel;

        }

        /// <summary>
        /// Populates Export Manager SQL statement list with all selections and ranges that were selected by the user
        /// in the Ranger agent window.
        /// </summary>
        /// <param name="em">Export Manager</param>
        public void SetUpReport(ExportManager em)
        {
            // Holds SQL conditions rather than Crystal formulas; it ends up in the export's
            // AdditionalFilter.
            string selection;
            // Exclusive date bound as formatted by GetDateString.
            string endDate;
            // Passes null where the report overload passes the report's friendly name.
            this.UpdateReportUsageCount(null);
            if (!string.IsNullOrEmpty(Sequence1))
            {
                // Only stores the label and type; SqlRangeOn below reads Sequence1Type from here.
                var seldata = new SelDataClass();
                seldata.LoadForSection(SectionId);

                RangerSelectionData rs = seldata.RangerSelectionDataFromSequence(Sequence1);
                LabelName = rs.LabelName;
                Sequence1Type = rs.Type;
            }

            // there's not really a way to handle user reports with this object
            // The UserReportNo is just going to be omitted

            //custom Selection coming from user
            selection = SomeSelectionFormula;
            // A null custom selection becomes empty, so appends start from nothing.
            if (selection == null)
            {
                selection = string.Empty;
            }

            // A PO number replaces the whole selection and skips every other criterion except
            // DataRestriction. The number is also put in the first export variable as a decimal.
            // Only PONumber is checked here, not POSelectList.
            if (PONumber > 0)
            {
                // shorthand for datateam report designer lists
                selection = string.Format("PONumber = {0}", PONumber);
                //for the export engine the selection parameter or field starts with @1
                em.TheVars[0] = (decimal) PONumber;
            }
            else
            {
                // Main sequence range as SQL, using the same From and To as the report path.
                SqlRangeOn(Sequence1, Sequence1Type, From, To, ref selection);

                #region DateRange
                //date range
                SetDateFromDateSelectionType();
                if (DateFrom != null || DateTo != null)
                {
                    RangerDateData rd = DateSelection;

                    //retrieve everything from list
                    DateDataClass dates = new DateDataClass();
                    dates.LoadForSection(SectionId);


                    // Same label matching as the report overload; non-matching entries are
                    // skipped.
                    foreach (RangerDateData datum in dates)
                    {
                        if ((!string.IsNullOrEmpty(datum.LabelID) &&
                              (string.Equals(datum.LabelID, DateSelectionLabel, StringComparison.OrdinalIgnoreCase) ||
                               DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelID, new CultureInfo("en-US")), StringComparison.OrdinalIgnoreCase) ||
                               DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelID), StringComparison.OrdinalIgnoreCase)))

                           || (!string.IsNullOrEmpty(datum.LabelName) &&
                               (string.Equals(datum.LabelName, DateSelectionLabel, StringComparison.OrdinalIgnoreCase) ||
                                   DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelName, new CultureInfo("en-US")), StringComparison.OrdinalIgnoreCase) ||
                                   DateSelectionLabel.Equals(Properties.Resources.ResourceManager.GetString(datum.LabelName), StringComparison.OrdinalIgnoreCase))))
                        {
                            rd = datum;
                        }
                        else
                        {
                            continue;
                        }
                        // No per-file field remapping happens here; the entry's DataName is the
                        // column.
                        string name = rd.DataName;
                        if (DateFrom != null && DateTo != null)
                        {
                            // Same exclusive upper bound as the report path, e.g. To on day 10
                            // gives column < day 11, with dates formatted by GetDateString. Each
                            // case ends the loop.
                            endDate = GetDateString(DateTo.Value.AddDays(1));
                            SelectionAppend(string.Format("{0} >= {1} AND {0} < {2}", name, GetDateString(DateFrom), endDate), ref selection);
                            break;
                        }
                        else if (DateFrom != null)
                        {
                            endDate = GetDateString(DateFrom.Value.AddDays(1));
                            SelectionAppend(string.Format("{0} >= {1} AND {0} < {2}", name, GetDateString(DateFrom), endDate), ref selection);
                            break;
                        }
                        else if (DateTo != null)
                        {
                            endDate = GetDateString(DateTo.Value.AddDays(1));
                            SelectionAppend(string.Format("{0} < {1}", name, endDate), ref selection);
                            break;
                        }
                    } //foreach item in list(we need only one)
                }//if we selected a date range-------------------------END--------------------DateRange-----------------------------
                #endregion

                #region additional criteria - saved checkbox clicked items
                // Unlike the report path, there is no table-name screening: every saved selection
                // is appended, and SerialStatus always uses the SerialStatus table.
                foreach (ChecksSaver item in SelectionList)
                {
                    // special case -> we want to use UsageID instead of GaugeType
                    if (item.SelectionName == "ItemTypes")
                    {
                        item.GaugeType = this.GaugeType;
                    }
                    else if (item.SelectionName == "SerialStatus") 
                    {
                        item.SetDbColumnName("SerialStatus.Status");
                    }
                    item.SqlAddSelections(ref selection);
                }
                #endregion

                #region Additional Ranges - Range on
                //additional ranges
                foreach (RangerReportCriteria item in AdditionalCriteria)
                {
                    // Each valid additional range is appended as SQL through SqlRangeOn.
                    if (item.IsValid)
                    {
                        SqlRangeOn(item.LabelName, item.From, item.To, ref selection);
                    }
                }
                #endregion

                #region FreeForm Crystal
                //free form crystal format 
                if (!string.IsNullOrEmpty(FreeFormCrystal)) //$ {ITEM.CostOUM} = {STATION.CostUM}
                {
                    // Removing braces turns Crystal field references into plain columns, e.g.
                    // {ITEM.CostOUM} = {STATION.CostUM} becomes ITEM.CostOUM = STATION.CostUM;
                    // nothing else is translated.
                    string freeForm = FreeFormCrystal.Replace("{", "");
                    freeForm = freeForm.Replace("}", "");
                    SelectionAppend(freeForm, ref selection);
                }
                #endregion

                #region Additional Criteria - needs special case code
                //stations
                if (BinConsignment == 1)
                {
                    // The flag blocks use the same flag values as the report overload, written as
                    // SQL IS NULL tests and without label text.
                    SelectionAppend("STATION.Consignment = 1", ref selection);
                }
                else if (BinConsignment == 2)
                {
                    SelectionAppend("(STATION.Consignment IS NULL or STATION.Consignment = 0)", ref selection);
                }
                // Only false adds a condition; true and null add nothing.
                if (InactiveLots == false)
                {
                    SelectionAppend("(LotNumber.LotInactive IS NULL OR LotNumber.LotInactive = 0)", ref selection);
                }
                if (OneTimePendingOrder == 1)
                {
                    SelectionAppend("PendingOrder.CribBin IS NULL", ref selection);
                }
                else if (OneTimePendingOrder == 2)
                {
                    SelectionAppend("PendingOrder.CribBin IS NOT NULL", ref selection);
                }
                if (OneTime == 1)
                {
                    SelectionAppend("PODETAIL.CribBin IS NULL AND PODETAIL.AltReceiveToCribBin IS NULL", ref selection);
                }
                else if (OneTime == 2)
                {
                    SelectionAppend("(PODETAIL.CribBin IS NOT NULL OR PODETAIL.AltReceiveToCribBin IS NOT NULL)", ref selection);
                }
                // ReceivedStatus values 0, 2, 3 and 4 match the report path; other values add
                // nothing.
                if (ReceivedStatus == 0)
                {
                    SelectionAppend("(PODETAIL.Received IS NULL AND PODETAIL.ToInspectionDate IS NULL AND PODETAIL.Type <> 2)", ref selection);
                }
                else if (ReceivedStatus == 2)
                {
                    SelectionAppend("PODETAIL.Received IS NOT NULL", ref selection);
                }
                else if (ReceivedStatus == 3)
                {
                    SelectionAppend("(PODETAIL.Received IS NULL AND PODETAIL.ToInspectionDate IS NOT NULL)", ref selection);
                }
                else if (ReceivedStatus == 4)
                {
                    SelectionAppend("PODETAIL.ReturnedDate IS NOT NULL", ref selection);
                }
                if (Consignment == 1)
                {
                    SelectionAppend("TRANS.Consignment = 1", ref selection);
                }
                else if (Consignment == 2)
                {
                    SelectionAppend("(TRANS.Consignment IS NULL or TRANS.Consignment <> 1)", ref selection);
                }
                // IncludeNormal values other than 0 and 1 add no condition.
                if (RptDialog == RptDlg.DateRangeTrans && ContextHelper.IsPMLicensed)
                {
                    if (IncludeNormal == 0)
                    {
                        SelectionAppend("TRANS.WONo IS NULL", ref selection);
                    }
                    else if(IncludeNormal == 1)
                    {
                        SelectionAppend("TRANS.WONo IS NOT NULL", ref selection);
                    }
                }
                if (TransferStatus == 1)
                {
                    SelectionAppend("(Transfers.TransferStatus IS NULL or Transfers.TransferStatus = 0)", ref selection);
                }
                else if (TransferStatus == 2)
                {
                    SelectionAppend("Transfers.TransferStatus = 1", ref selection);
                }
                if (WoTransConsignment == 1)
                {
                    SelectionAppend("TRANS.Consignment = 1", ref selection);
                }
                else if (WoTransConsignment == 2)
                {
                    SelectionAppend("(TRANS.Consignment IS NULL or TRANS.Consignment <> 1)", ref selection);
                }
                #endregion
            }

            #region DataRestriction code
            if (!string.IsNullOrEmpty(DataRestriction))
            {
                // Braces are stripped so a Crystal-style restriction reads as SQL.
                string restriction = DataRestriction.Replace("{", "");
                restriction = restriction.Replace("}", "");
                SelectionAppend(restriction, ref selection);
            }
            #endregion DataRestriction code
            // The finished filter is handed to the export only here.
            em.AdditionalFilter = selection;
        }
        #endregion // DBFunction Methods
    } 
#endregion // RangerBO
    
}
