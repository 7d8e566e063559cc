/*
 * Fills a RangerBO's report settings from three sources and writes them back out as XML. A stored
 * BinaryImage's bytes are wrapped in a MemoryStream. Ranger images are parsed by ReadXml.
 * Scheduler images are read as process records followed by ActionItems, which LoadActionItems maps
 * onto properties and lists. WriteXml and ReadXml use the same element names, so an image written
 * by one can be read by the other. Inside LoadActionItems the order of items matters:
 * report-parameter and date items read RptDialog and DateSelectionType, which earlier items set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

using Csla;
using Csla.Data;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Ranger
{
    public partial class RangerBO : ValviVik.PrireZa.Data.Util.TransactionableObject<RangerBO>, ValviVik.PrireZa.Data.Ranger.IRangerBO
    {
        /// <summary>
        /// Walks the items in list order and dispatches on Action, then on a type code held in L1
        /// or L2. A later item for the same property overwrites an earlier one. ReportsChoosen,
        /// AdditionalCriteria and SelectionList are only appended to and never cleared here, so
        /// loading a second item set onto the same object adds to what is already there.
        /// </summary>
        public void LoadActionItems(ActionItems ais)
        {
            foreach (ActionItem ai in ais)
            {
                if (ai.Action == ActionItem.AIAction.ActionReport)
                {
                    // For report records, L1 says which kind of record this is, and the meaning of
                    // the L, S and DT fields depends on that kind.
                    switch (ai.L1)
                    {
                        case (int)ActionItem.AIActionType.ActionReportTypeSelected: // L2 of the ActionItem user record contains the selected report with a RptDlg enumeration
                            // This value chooses how every later ActionReportParams item is read,
                            // so this item has to come before those items in the list.
                            this.RptDialog = (RptDlg)ai.L2;
                            break;

                        case (int)ActionItem.AIActionType.ActionReportSortCriteria:
                            // The fields are not in positional order: Dir1 comes from L2 and Dir2
                            // to Dir4 from L3 to L5, while S1 and S2 hold the free-form names.
                            this.FreeFormCrystal = ai.S1;
                            this.Dir1 = (ValviVik.Crystal.Interface.RSort)ai.L2;
                            this.FreeFormLabel = ai.S2;
                            this.Dir2 = (ValviVik.Crystal.Interface.RSort)ai.L3;
                            this.Dir3 = (ValviVik.Crystal.Interface.RSort)ai.L4;
                            this.Dir4 = (ValviVik.Crystal.Interface.RSort)ai.L5;
                            break;

                        case (int)ActionItem.AIActionType.ActionReportSequenceCriteria:
                            // The four sequences come from S2 through S5. S1 is not read for this
                            // record kind.
                            this.Sequence1 = ai.S2;
                            this.Sequence2 = ai.S3;
                            this.Sequence3 = ai.S4;
                            this.Sequence4 = ai.S5;
                            break;

                        case (int)ActionItem.AIActionType.ActionReportAdditionalCriteria:
                            // Each item adds one criterion, so several items of this kind build up
                            // a list instead of replacing one another.
                            this.AdditionalCriteria.Add(RangerReportCriteria.CreateFromActionItem(ai));
                            break;

                        case (int)ActionItem.AIActionType.ActionPrintRecordCriteria:
                            this.Printer = ai.S3;
                            this.From = ai.S4;
                            this.To = ai.S5;
                            // The date and date-label cases below compare against this value, so
                            // this item must come before them; otherwise they test whatever
                            // DateSelectionType the object already held.
                            this.DateSelectionType = ai.S6;
                            break;

                        case (int)ActionItem.AIActionType.ActionPrintDateCriteria:
                            // With DateSelectionType "Specify" both dates become null; any other
                            // type, including null, copies DT1 and DT2.
                            this.DateFrom = this.DateSelectionType != "Specify" ? ai.DT1 : (DateTime?)null;
                            this.DateTo = this.DateSelectionType != "Specify" ? ai.DT2 : (DateTime?)null;
                            break;

                        case (int)ActionItem.AIActionType.ActionPrintSection:
                            this.SectionId = ai.L3;
                            break;

                        case (int)ActionItem.AIActionType.ActionPrintWarehouse:
                            // Any nonzero L3 counts as true, so L3 = 2 sets IsWarehouse to true
                            // and only 0 gives false.
                            if (ai.L3 == 0)
                                this.IsWarehouse = false;
                            else
                                this.IsWarehouse = true;
                            break;

                        case (int)ActionItem.AIActionType.ActionPrintDateLabelCriteria:
                            // Mirrors the date rule above: "Specify" clears the label to an empty
                            // string, and any other type takes S2.
                            this.DateSelectionLabel = this.DateSelectionType == "Specify" ? String.Empty : ai.S2;
                            break;
                    }
                }
                else if (ai.Action == ActionItem.AIAction.ActionCheck)
                {
                    // For check records, L2 holds a SaveListType naming the list. Each case looks
                    // up its ChecksSaver by selection name, creates and registers one if none
                    // exists yet, and then adds one key/value pair. Repeated items for the same
                    // list therefore collect in a single saver.
                    ChecksSaver cs = null;
                    switch ((SaveListType)ai.L2)
                    {
                        case SaveListType.SaveAssemblyStatus:
                            cs = this.GetChecksList("AssemblyStatus");
                            // A null result means no saver with this name exists yet. Registering
                            // the new one in SelectionList lets the next item of the same type
                            // find it.
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("AssemblyStatus", "ItemSerial.AssemblyStatus", "Assembly Status", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            // The key is L1 written as a decimal string and the value is S2. For
                            // example, L1 = 3 with S2 "Open" adds ("3", "Open").
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SaveEventLogEventLogTypes:
                            cs = this.GetChecksList("EventLogTypes");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("EventLogTypes", "EventLog.EventLogType", "Event Log Retention", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SaveInventryItemTypes:
                            cs = this.GetChecksList("ItemTypes");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("ItemTypes", "Inventry.ItemType", "Item Type", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SavePOPendingOrderType:
                            cs = this.GetChecksList("PendingOrderType");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("PendingOrderType", "PendingOrderType.PendingOrderTypeNo", "Pending Order Type", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SavePOStatus:
                            cs = this.GetChecksList("POStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("POStatus", "PO.PoStatusNo", "PO Status", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SavePOType:
                            cs = this.GetChecksList("POType");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("POType", "PODETAIL.Type", "PO Type", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SaveRangerReport:
                            // Report selections are not a check list: each item adds one chosen
                            // report built from the whole item.
                            this.ReportsChoosen.Add(ChosenReport.Get(ai));
                            break;

                        case SaveListType.SaveReservationStatus:
                            cs = this.GetChecksList("ReservationStatus");
                            if (cs == null)
                            {
                                // The key still comes from L1.ToString(), even though this saver
                                // is created with the Char key type rather than Int.
                                cs = ChecksSaver.Create("ReservationStatus", "Reservation.ReservationStatus", "Reservation Status", enumListKeyType.Char, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SaveSerialStatus:
                            cs = this.GetChecksList("SerialStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("SerialStatus", "SerialStatus.Status", "Serial Status", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SaveTransTypes:
                            cs = this.GetChecksList("TransTypes");
                            if (cs == null)
                            {
                                // Unlike the other lists, the key here is the string in S1 and the
                                // saver uses enumKVUse.Key. For example, S1 "ISSUE" with S2
                                // "Issue" adds ("ISSUE", "Issue").
                                cs = ChecksSaver.Create("TransTypes", "Trans.TypeDescription", "Transaction", enumListKeyType.String, enumKVUse.Key);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.S1, ai.S2);
                            break;

                        case SaveListType.SaveWOStatus:
                            cs = this.GetChecksList("WoStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("WoStatus", "WO.WOStatusNo", "WO Status", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;

                        case SaveListType.SaveWOType:
                            cs = this.GetChecksList("WoType");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("WoType", "WO.WOTypeNo", "WO Type", enumListKeyType.Int, enumKVUse.Value);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                    }
                }
                else if (ai.Action == ActionItem.AIAction.ActionReportParams)
                {
                    // Parameter records carry no type of their own and are read according to the
                    // RptDialog already on the object. Most cases apply their values only when L1
                    // equals AIActionChecked_True, so an unchecked record leaves the properties
                    // unchanged.
                    switch (this.RptDialog)
                    {
                        case RptDlg.RptDlg_Bin:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                                this.BinConsignment = ai.L2;
                            break;

                        case RptDlg.RptDlg_ConsignmentShortage:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                                this.Days = ai.L2;
                            break;

                        case RptDlg.RptDlg_DepartmentConsumption:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                                this.Weeks = ai.L2;
                            break;

                        case RptDlg.RptDlg_Gauge:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                                this.GaugeType = ai.L2;
                            break;

                        case RptDlg.RptDlg_POReceiving:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                            {
                                this.ReceivedStatus = ai.L2;
                                this.OneTime = ai.L3;
                                this.OutputFileName = ai.S1;
                            }
                            break;

                        case RptDlg.RptDlg_PurchaseHistory:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                            {
                                this.Days = ai.L2;
                                // Any nonzero L3 counts as true, for example L3 = 1 sets
                                // InactiveLots to true.
                                if (ai.L3 == 0)
                                    this.InactiveLots = false;
                                else
                                    this.InactiveLots = true;
                            }
                            break;

                        case RptDlg.RptDlg_PurchaseReceiving:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                            {
                                this.OneTime = ai.L3;
                                this.OutputFileName = ai.S1;
                            }
                            break;

                        case RptDlg.RptDlg_StockLocations:
                            if (ai.L1 == (int)ActionItem.AIActionChecked.AIActionChecked_True)
                            {
                                this.Days = ai.L2;
                                // For this dialog GaugeType comes from L3, not from L2 as in the
                                // Gauge and user-supplied cases.
                                this.GaugeType = ai.L3;
                            }
                            break;

                        case RptDlg.RptDlg_UserDefined:
                            // For user-defined reports, L1 picks the kind of sub-record rather
                            // than acting as a checked flag.
                            switch (ai.L1)
                            {
                                case (int)RptDlg_UsrDef.UserDefined_RedHist:
                                    // L2 and L3 are separate flags, and each one that is not
                                    // AIRedFlagFalse adds a fixed report. With both set,
                                    // "RedCurr.Rpt" is added before "RedHist.Rpt".
                                    if (ai.L2 != (int)ActionItem.AIActionType.AIRedFlagFalse)
                                        this.ReportsChoosen.Add(ChosenReport.Get("RedCurr.Rpt", "Current Red Flags"));
                                    if (ai.L3 != (int)ActionItem.AIActionType.AIRedFlagFalse)
                                        this.ReportsChoosen.Add(ChosenReport.Get("RedHist.Rpt", "Red Flag History"));

                                    this.ItemRedFlag = ai.L4;
                                    this.EmployeeRedFlag = ai.L6;

                                    break;

                                case (int)RptDlg_UsrDef.UserDefined_RedFlagStatus:
                                    this.User2RedFlag = ai.L2;
                                    this.User3RedFlag = ai.L3;
                                    this.User4RedFlag = ai.L4;
                                    this.User5RedFlag = ai.L5;
                                    this.User6RedFlag = ai.L6;
                                    break;

                                case (int)RptDlg_UsrDef.UserDefined_FreeFormRedFlag:
                                    this.User1RedFlag = ai.L2;
                                    break;
                            }
                            break;

                        case RptDlg.RptDlg_UsrSuppliedReport:
                            // For user-supplied reports, L1 again selects the kind of record, and
                            // no checked flag is tested.
                            switch (ai.L1)
                            {
                                case (int)ActionItem.AIActionType.ActionUserReportFilesOnly:
                                    this.OutputFileName = ai.S1;
                                    this.Consignment = ai.L2;
                                    this.IncludeNormal = ai.L6;
                                    break;

                                case (int)ActionItem.AIActionType.ActionUserReportGauge:
                                    this.GaugeType = ai.L2;
                                    break;
                            }
                            break;

                        case RptDlg.RptDlg_WorkOrderData:
                            // Here L1 is compared with the literal 1 rather than with the
                            // AIActionChecked enumeration.
                            if (ai.L1 == 1)
                                this.WoTransConsignment = ai.L2;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// imageType stays Other in any of these cases: the image is not found, it has no data, its
        /// source type is neither Ranger nor Scheduler, or a Scheduler stream ends right after its
        /// process records. Exceptions from ReadXml or the stream readers are not caught here,
        /// unlike in GetRangerBOFromBinaryImage.
        /// </summary>
        public void ReadFromBinaryImage(int binaryImageNo, out ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes imageType)
        {
            imageType = ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Other;
            ValviVik.PrireZa.Data.BinaryImage bi = ValviVik.PrireZa.Data.BinaryImage.Get(binaryImageNo);
            
            if (bi != null && bi.ImageData != null)
            {
                // The stream wraps the stored bytes and is disposed when the switch finishes.
                using (MemoryStream ms = new MemoryStream(bi.ImageData))
                {
                    switch (bi.ImageSourceType)
                    {
                        case (int)ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Ranger:
                            this.ReadXml(ms);
                            // The type is set only after ReadXml returns, so a parse failure never
                            // reports Ranger.
                            imageType = ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Ranger;
                            break;

                        case (int)ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Scheduler:
                            // Must be loaded in order:  Process records are objects stored with the size of each
                            // record at the at the begining of the record.  This is then followed by the 
                            // Action records which must come after the Process records
                            (new ValviVik.PrireZa.Data.Ranger.ProcessingNeeded()).ReadStream(ms);
                            // The ProcessingNeeded instance is not kept. The call is needed only
                            // to move the stream position past the process records. Any bytes left
                            // after that are the action items.
                            if (ms.Length > ms.Position)
                            {
                                ValviVik.PrireZa.Data.Ranger.ActionItems ais = new ValviVik.PrireZa.Data.Ranger.ActionItems();
                                ais.ReadStream(ms);
                                LoadActionItems(ais);
                                imageType = ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Scheduler;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the settings as nested XML under a RangerBO root. ReadXml reads back the same
        /// element names, so renaming an element here needs the same change there. Enumerations are
        /// written as integers. Closing the writer at the end also closes theStream, so the caller
        /// cannot use the stream afterwards.
        /// </summary>
        public void WriteXml(Stream theStream)
        {
            ValviVik.PrireZa.BOL.Util.WxXmlDocument doc = new ValviVik.PrireZa.BOL.Util.WxXmlDocument();

            // The writer must be attached before the first XmlPush, because every later write goes
            // through it.
            doc.MyWriter = new System.IO.StreamWriter(theStream);
            doc.XmlPush("RangerBO");
            doc.XmlWrite("IsWarehouse", IsWarehouse);
            doc.XmlWrite("SectionId", SectionId);
            doc.XmlWrite("RptControlName", RptControlName);
            doc.XmlWrite("RptDialog", (int)RptDialog);
            doc.XmlWrite("NoSort", NoSort);
            doc.XmlWrite("Printer", Printer);
            doc.XmlWrite("ReportRptName", ReportRptName);
            doc.XmlWrite("OutputFileName", OutputFileName);

            doc.XmlWrite("Sequence1", Sequence1);
            doc.XmlWrite("Sequence2", Sequence2);
            doc.XmlWrite("Sequence3", Sequence3);
            doc.XmlWrite("Sequence4", Sequence4);

            doc.XmlWrite("Dir1", (int)Dir1);
            doc.XmlWrite("Dir2", (int)Dir2);
            doc.XmlWrite("Dir3", (int)Dir3);
            doc.XmlWrite("Dir4", (int)Dir4);

            doc.XmlWrite("From", From);
            doc.XmlWrite("To", To);
            doc.XmlWrite("DateSelectionLabel", DateSelectionLabel);
            doc.XmlWrite("DateSelectionType", DateSelectionType);
            doc.XmlWrite("DateFrom", DateFrom);
            doc.XmlWrite("DateTo", DateTo);
            doc.XmlWrite("BinConsignment", BinConsignment);
            doc.XmlWrite("GaugeType", GaugeType);
            doc.XmlWrite("Consignment", Consignment);
            doc.XmlWrite("OneTime", OneTime);
            doc.XmlWrite("OneTimePendingOrder", OneTimePendingOrder);
            doc.XmlWrite("WoTransConsignment", WoTransConsignment);
            doc.XmlWrite("IncludeNormal", IncludeNormal);
            doc.XmlWrite("FreeFormLabel", FreeFormLabel);
            doc.XmlWrite("FreeFormCrystal", FreeFormCrystal);
            doc.XmlWrite("Weeks", Weeks);
            doc.XmlWrite("ReceivedStatus", ReceivedStatus);

            doc.XmlWrite("Days", Days);
            doc.XmlWrite("TransferStatus", TransferStatus);
            doc.XmlWrite("InactiveLots", InactiveLots);
            doc.XmlWrite("UserReportNo", UserReportNo);
            doc.XmlWrite("EmployeeRedFlag", EmployeeRedFlag);
            doc.XmlWrite("ItemRedFlag", ItemRedFlag);
            doc.XmlWrite("User1RedFlag", User1RedFlag);
            doc.XmlWrite("User2RedFlag", User2RedFlag);
            doc.XmlWrite("User3RedFlag", User3RedFlag);
            doc.XmlWrite("User4RedFlag", User4RedFlag);
            doc.XmlWrite("User5RedFlag", User5RedFlag);
            doc.XmlWrite("User6RedFlag", User6RedFlag);
            doc.XmlWrite("LanguageCode", LanguageCode);

            doc.XmlWrite("EnforceSiteFiltering", EnforceSiteFiltering);
            doc.XmlWrite("SiteFilterEmployeeID", SiteFilterEmployeeID);


            //Chosen Reports - any Ranger Action Items associated with themselves
            doc.XmlPush("ReportsChosen");
            // Only the file name and friendly name of each chosen report are stored.
            // ReportsChoosen.LoadFromXML rebuilds the list from these.
            for (int i = 0; i < this.ReportsChoosen.Count; i++)
            {
                doc.XmlPush("ReportChosen");
                doc.XmlWrite("Rpt", ReportsChoosen[i].ReportFilename);
                doc.XmlWrite("Name", ReportsChoosen[i].ReportFriendlyName);
                doc.XmlPop("ReportChosen");
            }
            doc.XmlPop("ReportsChosen");

            //Checklists type from Ranger Action Items
            if (this.SelectionList != null && this.SelectionList.Count > 0)
            {
                doc.XmlPush("CheckSavers");
                foreach (ChecksSaver cs in this.SelectionList)
                {
                    // The key and value use enumerations are stored as integers next to the pairs,
                    // so a reloaded saver keeps the same key handling it had when written.
                    doc.XmlPush("CheckSaver");
                    doc.XmlWrite("SelectionName", cs.SelectionName);
                    doc.XmlWrite("ColumnName", cs.ColumnName);
                    doc.XmlWrite("LabelName", cs.LabelName);
                    doc.XmlWrite("KvUse", (int)cs.KvUse);
                    doc.XmlWrite("ListKeyType", (int)cs.ListKeyType);

                    doc.XmlPush("Checks");
                    for (int i = 0; i < cs.Checks.Count; i++)
                    {
                        doc.XmlPush("Check");
                        doc.XmlWrite("Key", cs.Checks[i].Key);
                        doc.XmlWrite("Value", cs.Checks[i].Value);
                        doc.XmlPop("Check");
                    }
                    doc.XmlPop("Checks");
                    doc.XmlPop("CheckSaver");
                }
                doc.XmlPop("CheckSavers");
            }

            //Additional Criteria doesn't need to save SelectedType or SelectedreportType and that
            //has the search criteria in it from Ranger Action Items
            if (this.AdditionalCriteria.Count > 0)
            {
                doc.XmlPush("AdditionalCriteria");
                if (this.AdditionalCriteria != null)
                {
                    foreach (ValviVik.PrireZa.Data.Ranger.RangerReportCriteria rrc in this.AdditionalCriteria)
                    {
                        // Criteria that are not valid are skipped, so an AdditionalCriteria
                        // element can be empty when none pass. ReadXml also skips ReportCriteria
                        // elements without children.
                        if (rrc.IsValid)
                        {
                            doc.XmlPush("ReportCriteria");
                            doc.XmlWrite("LabelName", rrc.LabelName);
                            doc.XmlWrite("From", rrc.From);
                            doc.XmlWrite("To", rrc.To);
                            doc.XmlPop();
                        }
                    }
                }

                doc.XmlPop("AdditionalCriteria");
            }

            doc.XmlPop("RangerBO");
            // Closing flushes the buffered XML to theStream. Without it the output could be
            // incomplete.
            doc.MyWriter.Close();
        }
        /// <summary>
        /// Loads the whole stream as an XML document and reads properties from the RangerBO root
        /// element. If there is no root, nothing on the object changes. Nested sections are
        /// optional, and their contents are added to the existing collections, not replacing them.
        /// </summary>
        public void ReadXml(System.IO.Stream theStream)
        {
            ValviVik.PrireZa.BOL.Util.WxXmlDocument doc = new ValviVik.PrireZa.BOL.Util.WxXmlDocument();

            doc.Load(theStream);
            XmlNode myNode = doc.SelectSingleNode("RangerBO");

            if (myNode != null)
            {
                this.IsWarehouse = doc.GetBoolFromNode(myNode, "IsWarehouse");
                this.SectionId = doc.GetIntFromNode(myNode, "SectionId");
                this.RptControlName = doc.GetStringFromNode(myNode, "RptControlName");
                this.RptDialog = (ValviVik.PrireZa.Data.Ranger.RptDlg)doc.GetIntFromNode(myNode, "RptDialog");
                this.NoSort = doc.GetBoolFromNode(myNode, "NoSort");
                this.Printer = doc.GetStringFromNode(myNode, "Printer");
                this.ReportRptName = doc.GetStringFromNode(myNode, "ReportRptName");
                this.OutputFileName = doc.GetStringFromNode(myNode, "OutputFileName");

                this.Sequence1 = doc.GetStringFromNode(myNode, "Sequence1");
                this.Sequence2 = doc.GetStringFromNode(myNode, "Sequence2");
                this.Sequence3 = doc.GetStringFromNode(myNode, "Sequence3");
                this.Sequence4 = doc.GetStringFromNode(myNode, "Sequence4");

                this.Dir1 = (ValviVik.Crystal.Interface.RSort)doc.GetIntFromNode(myNode, "Dir1");
                this.Dir2 = (ValviVik.Crystal.Interface.RSort)doc.GetIntFromNode(myNode, "Dir2");
                this.Dir3 = (ValviVik.Crystal.Interface.RSort)doc.GetIntFromNode(myNode, "Dir3");
                this.Dir4 = (ValviVik.Crystal.Interface.RSort)doc.GetIntFromNode(myNode, "Dir4");

                this.From = doc.GetStringFromNode(myNode, "From");
                this.To = doc.GetStringFromNode(myNode, "To");
                this.DateSelectionLabel = doc.GetStringFromNode(myNode, "DateSelectionLabel");
                this.DateSelectionType = doc.GetStringFromNode(myNode, "DateSelectionType");
                // Both dates, Weeks, Days and InactiveLots use the nullable readers, so these
                // properties can come back null rather than as a default value.
                this.DateFrom = doc.GetNullableDateTimeFromNode(myNode, "DateFrom");
                this.DateTo = doc.GetNullableDateTimeFromNode(myNode, "DateTo");
                this.BinConsignment = doc.GetIntFromNode(myNode, "BinConsignment");
                this.GaugeType = doc.GetIntFromNode(myNode, "GaugeType");
                this.Consignment = doc.GetIntFromNode(myNode, "Consignment");
                this.OneTime = doc.GetIntFromNode(myNode, "OneTime");
                this.OneTimePendingOrder = doc.GetIntFromNode(myNode, "OneTimePendingOrder");
                this.WoTransConsignment = doc.GetIntFromNode(myNode, "WoTransConsignment");
                this.IncludeNormal = doc.GetIntFromNode(myNode, "IncludeNormal");
                this.FreeFormLabel = doc.GetStringFromNode(myNode, "FreeFormLabel");
                this.FreeFormCrystal = doc.GetStringFromNode(myNode, "FreeFormCrystal");
                this.Weeks = doc.GetNullableIntFromNode(myNode, "Weeks");
                // Unlike the other integer reads, this call passes an extra argument of 1.
                this.ReceivedStatus = doc.GetIntFromNode(myNode, "ReceivedStatus", 1);

                this.Days = doc.GetNullableIntFromNode(myNode, "Days");
                this.TransferStatus = doc.GetIntFromNode(myNode, "TransferStatus");
                this.InactiveLots = doc.GetNullableBoolFromNode(myNode, "InactiveLots");
                this.UserReportNo = doc.GetIntFromNode(myNode, "UserReportNo");
                this.EmployeeRedFlag = doc.GetIntFromNode(myNode, "EmployeeRedFlag");
                this.ItemRedFlag = doc.GetIntFromNode(myNode, "ItemRedFlag");
                this.User1RedFlag = doc.GetIntFromNode(myNode, "User1RedFlag");
                this.User2RedFlag = doc.GetIntFromNode(myNode, "User2RedFlag");
                this.User3RedFlag = doc.GetIntFromNode(myNode, "User3RedFlag");
                this.User4RedFlag = doc.GetIntFromNode(myNode, "User4RedFlag");
                this.User5RedFlag = doc.GetIntFromNode(myNode, "User5RedFlag");
                this.User6RedFlag = doc.GetIntFromNode(myNode, "User6RedFlag");
                this.LanguageCode = doc.GetStringFromNode(myNode, "LanguageCode");

                this.EnforceSiteFiltering = doc.GetBoolFromNode(myNode, "EnforceSiteFiltering");
                this.SiteFilterEmployeeID = doc.GetStringFromNode(myNode, "SiteFilterEmployeeID");

                // Each nested section is loaded only when its element exists. Older or sparse
                // images without chosen reports, check lists or criteria still load their scalar
                // settings.
                XmlNode ReportsChosenNode = myNode.SelectSingleNode("ReportsChosen");
                if (ReportsChosenNode != null)
                {
                    this.ReportsChoosen.LoadFromXML(doc, ReportsChosenNode);
                }

                XmlNode CheckSaversNdoe = myNode.SelectSingleNode("CheckSavers");
                if (CheckSaversNdoe != null)
                {
                    this.SelectionList.LoadFromXML(doc, CheckSaversNdoe);
                }

                XmlNode AdditionalCriteriaNdoe = myNode.SelectSingleNode("AdditionalCriteria");
                if (AdditionalCriteriaNdoe != null)
                {
                    foreach (XmlNode rrcNode in AdditionalCriteriaNdoe.SelectNodes("ReportCriteria"))
                    {
                        // A ReportCriteria element with no children holds nothing to build a
                        // criterion from, so it is skipped.
                        if (rrcNode.HasChildNodes)
                        {
                            this.AdditionalCriteria.Add(RangerReportCriteria.Get(doc, rrcNode));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new RangerBO from the stored image with the given number. The BinaryImage found
        /// is kept on the object, even when it is null or has no data, in which case the object
        /// keeps its created defaults. A Ranger image that fails to parse does not throw; instead
        /// the BinaryImage is flagged Unusable. The result is marked old before it is returned.
        /// </summary>
        public static RangerBO GetRangerBOFromBinaryImage(int? binaryImageNo)
        {
            RangerBO thisBO = RangerBO.Create();

            // The same BinaryImage instance is stored on the object and used below, so the
            // Unusable flag set on failure is visible through BinaryImageObject.
            BinaryImage bi = thisBO.BinaryImageObject = BinaryImage.Get(binaryImageNo);

            if (bi != null && bi.ImageData != null)
            {
                using (MemoryStream ms = new MemoryStream(bi.ImageData))
                {
                    switch (bi.ImageSourceType)
                    {
                        case (int)ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Ranger:
                            try
                            {
                            thisBO.ReadXml(ms);
                            }
                            catch(Exception)
                            {
                                // Only the in-memory BinaryImage is changed here. Properties that
                                // ReadXml set before the exception stay on the returned object.
                                bi.ImageSourceType = (int)ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Unusable;
                            }
                            break;

                        case (int)ValviVik.PrireZa.Data.BinaryImage.ImageSourceTypes.Scheduler:
                            // Must be loaded in order:  Process records are objects stored with the size of each
                            // record at the at the begining of the record.  This is then followed by the 
                            // Action records which must come after the Process records
                            (new ValviVik.PrireZa.Data.Ranger.ProcessingNeeded()).ReadStream(ms);
                            // Same layout as in ReadFromBinaryImage: skip the process records,
                            // then read action items only if bytes remain.
                            if (ms.Length > ms.Position)
                            {
                                ValviVik.PrireZa.Data.Ranger.ActionItems ais = new ValviVik.PrireZa.Data.Ranger.ActionItems();
                                ais.ReadStream(ms);
                                thisBO.LoadActionItems(ais);
                            }
                            break;
                    }
                }
            }

            // MarkOld is the CSLA call that marks the object as existing and unchanged, so filling
            // it from the image does not leave it looking new or edited.
            if (thisBO != null)
                thisBO.MarkOld();

            return thisBO;
        }
    }
}
