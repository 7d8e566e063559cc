/*
 * Keeps the settings of one report run as CSLA managed properties, and turns the chosen report
 * dialog into a section number, a console control type name and, outside warehouse mode, a
 * data-source filter name. Assigning RptDialog runs a lookup in one of two tables, picked by
 * IsWarehouse. Assigning IsWarehouse writes RptDialog back to itself so the lookup reruns for the
 * new mode, which means the two may be set in either order. Sorting uses four sets of sequence,
 * selection text and direction, with boolean Ascending views over the directions, and setting
 * NoSort to true calls ClearSequence. The criteria, checkbox and chosen-report lists are created
 * empty on first read, and AddReport and RemoveReport keep the chosen list keyed by report file
 * name. The static Initialize gives ReportSchedule a factory that builds this object from a binary
 * image, and the class's DatabaseReset hook registers it again.
 */
using System;
using System.Linq;
using System.Web;
using Csla;
using Csla.Core;
using Csla.Serialization;
using Csla.WORMapper.Util;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.Crystal.Interface;

using System.Globalization;
namespace ValviVik.PrireZa.BOL.Ranger
{
    /// <summary>
    /// Holds the settings of a report run: the report dialog and its
    /// console configuration, sort sequences, date range, printer,
    /// additional criteria and the reports that were chosen.
    /// </summary>
    [Serializable]
    [Csla.WORMapper.Util.DatabaseReset(nameof(OnDatabaseReset))]
    public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
    {
        #region Business Methods

        /// <summary>
        /// The DatabaseReset attribute on the class names this method through nameof. The
        /// databaseKey argument is never read, so every call does the same thing: it repeats
        /// Initialize.
        /// </summary>
        public static void OnDatabaseReset(string databaseKey)
        {
            Initialize();
        }
        // Exposes the factory method to get a RangerBO object
        public static void Initialize()
        {

            // Stores a lambda in the static RangerBOFactory of ReportSchedule, so callers there
            // can get a RangerBO from a binary image through GetRangerBOFromBinaryImage without
            // naming this class. Because this is an assignment and not an event subscription,
            // repeated calls leave exactly one factory in place instead of stacking several.
            ValviVik.PrireZa.Data.ReportSchedule.RangerBOFactory = ((n) => { return GetRangerBOFromBinaryImage(n); });
            
        }

        // -----------------------------------------------------------------------------------
        //  Properties specific to this BO
        // -----------------------------------------------------------------------------------
                
        // Declare other things not declared elsewhere

        private CultureInfo _originalUICulture;

        /// <summary>
        /// Like _originalUICulture, this is a plain field and not a managed property. Assigning it
        /// runs no SetProperty rules and does not mark the object dirty.
        /// </summary>
        private CultureInfo _originalCulture;

        /// <summary>
        /// Main/parent DateData object representing the time period of report(s).
        /// Holds the value of the description of the DateSelection but
        /// not directly used to query the report data.
        /// </summary>
        private RangerDateData _dateSelection;

        /// <summary>
        /// Print Run specific properties
        /// </summary>
        private int _numberOfLabels;

        /// <summary>
        /// The print-run values are plain private fields with no property wrapper. They start at 0,
        /// and only code inside this class can change them.
        /// </summary>
        private int _startingLabel;

        /// <summary>
        /// Nullable, unlike the other print-run fields, so it can stay null instead of defaulting
        /// to 0.
        /// </summary>
        private int? _binLabelBatchID;

        private int _startingPONumber;

        /// <summary>
        /// The starting and ending PO numbers are stored independently; nothing here checks that
        /// the end is not below the start.
        /// </summary>
        private int _endingPONumber;

        /// <summary>
        /// Kept apart from the starting and ending pair and, like them, begins at 0 until this
        /// class assigns it.
        /// </summary>
        private int _pONumber;



        /// <summary>
        /// Selects which of the two lookup tables the RptDialog setter uses when it maps a dialog
        /// to a section and a control.
        /// </summary>
        public bool IsWarehouse
        {
            get { return GetProperty<bool>(IsWarehouseProperty); }
            set
            {
                // The new mode is stored first, so the RptDialog setter that runs next reads the
                // updated IsWarehouse value.
                SetProperty<bool>(IsWarehouseProperty, value);
                // Writing RptDialog back to itself reruns that setter's switch under the new mode.
                // Without this line, SectionId and RptControlName would keep the old mode's values
                // until the dialog was set again. For example, with rdItms chosen outside
                // warehouse mode SectionId is 2; setting IsWarehouse to true rewrites it to 40.
                RptDialog = RptDialog;
            }
        }

        /// <summary>
        /// Normally written by the RptDialog setter but still public. A direct assignment lasts
        /// only until RptDialog or IsWarehouse is set again, because both rerun the mapping.
        /// </summary>
        public int SectionId
        {
            get { return GetProperty<int>(SectionIdProperty); }
            set { SetProperty<int>(SectionIdProperty, value); }
    }

        /// <summary>
        /// Receives a namespace-qualified control type name from the RptDialog mapping. Like
        /// SectionId, it is overwritten each time the mapping reruns.
        /// </summary>
        public string RptControlName
        {
            get { return GetProperty<String>(RptControlNameProperty); }
            set { SetProperty<String>(RptControlNameProperty, value); }
        }

        /// <summary>
        /// Written only in the non-warehouse branch of the RptDialog mapping, and only for some
        /// dialogs. No branch ever clears it, so it keeps the last value any mapping wrote.
        /// </summary>
        public string StiDataSourceFilterName
        {
            get { return GetProperty<string>(StiDataSourceFilterNameProperty); }
            set { SetProperty<string>(StiDataSourceFilterNameProperty, value); }
        }


        /// <summary>
        /// Setting the dialog also fills SectionId, RptControlName and, for most non-warehouse
        /// dialogs, StiDataSourceFilterName. A dialog with no case in the active table leaves those
        /// properties unchanged.
        /// </summary>
        public RptDlg RptDialog
        {
            get { return GetProperty<RptDlg>(RptDialogProperty); }

            set
            {
                // The value is stored before the switch, which reads RptDialog back through the
                // getter and so sees the new value.
                SetProperty<RptDlg>(RptDialogProperty, value);

                /*This is a hack to get the console properly configured but our architecture is doesn't support a nice way to do it. */
                if(IsWarehouse)
                {
                    // The warehouse table sets only SectionId and RptControlName, so
                    // StiDataSourceFilterName keeps whatever an earlier non-warehouse mapping
                    // wrote. For example, "INVENTRY" remains after rdItms is switched into
                    // warehouse mode. Dialogs that appear only in the other table, such as
                    // rdCycleCount or rdBinLabels, hit no case here and leave every value
                    // unchanged.
                    switch (RptDialog)
                    {
                        case RptDlg.rdItmsAnalyzer:
                            // The same control type is used for rdItmsAnalyzer in both modes, but
                            // the section number differs: 50 here and 25 outside warehouse mode.
                            // Most dialogs follow this pattern of a shared control with
                            // mode-specific sections.
                            SectionId = 50;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAssetControl";
                            break;
                        case RptDlg.rdPrintRun:
                            // rdPrintRun maps to section 39 here, while the non-warehouse table
                            // gives it section 1.
                            SectionId = 39;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptBinControl";
                            break;
                        case RptDlg.rdCheckouts:
                            SectionId = 48;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCheckoutControl";
                            break;
                        case RptDlg.rdUsers:
                            SectionId = 60;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEmployeeControl";
                            break;
                        case RptDlg.rdItms:
                            SectionId = 40;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptInventoryControl";
                            break;
                        case RptDlg.rdKits:
                            SectionId = 42;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptKitControl";
                            break;
                        case RptDlg.rdLaborDetail:
                            SectionId = 51;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLaborControl";
                            break;
                        case RptDlg.rdLotCtrl:
                            SectionId = 52;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLotControl";
                            break;
                        case RptDlg.rdLstPOR:
                            SectionId = 68;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPendingOrderControl";
                            break;
                        case RptDlg.rdPOs:
                            SectionId = 53;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPODetailControl";
                            break;
                        case RptDlg.rdReceipts:
                            SectionId = 45;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReceiptsControl";
                            break;
                        case RptDlg.rdReservations:
                            SectionId = 46;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReservationsControl";
                            break;
                        case RptDlg.rdReworkRunCard:
                            SectionId = 47;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReworkControl";
                            break;
                        case RptDlg.rdSnLotAudit:
                            SectionId = 41;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSerialControl";
                            break;
                        case RptDlg.rdTasksDetailList:
                            SectionId = 54;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTaskControl";
                            break;
                        case RptDlg.rdTransactions:
                            SectionId = 44;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransactionControl";
                            break;
                        case RptDlg.rdUser1:
                            // rdUser1 takes section 61 together with RptUserControl, which has no
                            // number suffix.
                            SectionId = 61;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUserControl";
                            break;
                        case RptDlg.rdVendors:
                            SectionId = 43;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSupplierControl";
                            break;
                        case RptDlg.rdWoActivity:
                            SectionId = 56;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoControl";
                            break;
                        case RptDlg.rdWoDefinition:
                            SectionId = 57;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoDefControl";
                            break;
                        case RptDlg.rdWoSchedule:
                            SectionId = 58;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoScheduleControl";
                            break;
                        case RptDlg.rdWoTransactions:
                            SectionId = 59;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoTransControl";
                            break;
                        case RptDlg.rdXfer:
                            SectionId = 55;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransferControl";
                            break;
                        case RptDlg.rdAddlReports:
                            SectionId = 49;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAddlReportsControl";
                            break;
                        case RptDlg.rdUser2:
                            // rdUser2 also takes section 61 but pairs it with RptUser1Control.
                            // rdUser3 through rdUser7 then follow with sections 62 to 66, so from
                            // rdUser2 onward each control's suffix is one less than the dialog's
                            // number.
                            SectionId = 61;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser1Control";
                            break;
                        case RptDlg.rdUser3:
                            SectionId = 62;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser2Control";
                            break;
                        case RptDlg.rdUser4:
                            SectionId = 63;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser3Control";
                            break;
                        case RptDlg.rdUser5:
                            SectionId = 64;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser4Control";
                            break;
                        case RptDlg.rdUser6:
                            SectionId = 65;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser5Control";
                            break;
                        case RptDlg.rdUser7:
                            SectionId = 66;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser6Control";
                            break;
                    }
                }
                else
                {
                    // In the non-warehouse table, most cases also set StiDataSourceFilterName. The
                    // cases for rdPickLabel, rdExpiration, rdLaborDetail, rdUser1, rdAddlReports,
                    // rdPOLabels and rdRFIDLabels do not, so after one of them the filter still
                    // holds the previous dialog's value.
                    switch (RptDialog)
                    {
                        case RptDlg.rdPickLabel:
                            SectionId = 23;
                            // rdPickLabel appears only in this table. Its control type is the one
                            // whose name ends in AnalyzerControl, not the AssetControl used by
                            // rdItmsAnalyzer.
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAnalyzerControl";
                            break;
                        case RptDlg.rdItmsAnalyzer:
                            SectionId = 25;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAssetControl";
                            StiDataSourceFilterName = "Asset";
                            break;
                        case RptDlg.rdCycleCount:
                            SectionId = 15;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCycleCountControl";
                            StiDataSourceFilterName = "ItemInventory";
                            break;
                        case RptDlg.rdBinLabels:
                            SectionId = 18;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptBinLabelControl";
                            StiDataSourceFilterName = "BinLabel";
                            break;
                        case RptDlg.rdPrintRun:
                            SectionId = 1;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptBinControl";
                            // rdPrintRun and rdReworkRunCard share the filter name "STATION" while
                            // keeping different sections and controls.
                            StiDataSourceFilterName = "STATION";
                            break;
                        case RptDlg.rdCheckouts:
                            SectionId = 22;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCheckoutControl";
                            StiDataSourceFilterName = "CHECKOUT";
                            break;
                        case RptDlg.rdCommon:
                            SectionId = 38;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCommonNumberControl";
                            StiDataSourceFilterName = "CommonItem";
                            break;
                        case RptDlg.rdUsers:
                            SectionId = 37;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEmployeeControl";
                            StiDataSourceFilterName = "EMPLOYEE";
                            break;
                        case RptDlg.rdEmployeeCard:
                            SectionId = 19;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEmployeeCardControl";
                            // The filter "BinLabel" is shared by rdBinLabels, rdEmployeeCard and
                            // cdSNLabels, so the filter name alone does not identify the dialog.
                            StiDataSourceFilterName = "BinLabel";
                            break;
                        case RptDlg.rdExpiration:
                            SectionId = 16;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptExpirationControl";
                            break;
                        case RptDlg.rdItms:
                            SectionId = 2;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptInventoryControl";
                            StiDataSourceFilterName = "INVENTRY";
                            break;
                        case RptDlg.rdKits:
                            SectionId = 10;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptKitControl";
                            StiDataSourceFilterName = "Kit";
                            break;
                        case RptDlg.rdLaborDetail:
                            SectionId = 26;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLaborControl";
                            break;
                        case RptDlg.rdLotCtrl:
                            SectionId = 27;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLotControl";
                            StiDataSourceFilterName = "LotNumber";
                            break;
                        case RptDlg.rdLstPOR:
                            SectionId = 67;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPendingOrderControl";
                            StiDataSourceFilterName = "PendingOrder";
                            break;
                        case RptDlg.rdPOs:
                            SectionId = 29;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPODetailControl";
                            StiDataSourceFilterName = "PODETAIL";
                            break;
                        case RptDlg.rdReceipts:
                            SectionId = 13;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReceiptsControl";
                            // rdReceipts uses the same "PODETAIL" filter as rdPOs but has its own
                            // section, 13, and its own control.
                            StiDataSourceFilterName = "PODETAIL";
                            break;
                        case RptDlg.rdRedSn:
                            SectionId = 14;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptRedFlagControl";
                            StiDataSourceFilterName = "RedFlag";
                            break;
                        case RptDlg.rdReservations:
                            SectionId = 17;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReservationsControl";
                            StiDataSourceFilterName = "Reservation";
                            break;
                        case RptDlg.rdReworkRunCard:
                            SectionId = 21;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReworkControl";
                            StiDataSourceFilterName = "STATION";
                            break;
                        case RptDlg.rdSnLotAudit:
                            SectionId = 3;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSerialControl";
                            StiDataSourceFilterName = "ITEMSERIAL";
                            break;
                        // This case uses the cd prefix instead of rd but is handled exactly like
                        // the surrounding cases.
                        case RptDlg.cdSNLabels:
                            SectionId = 20;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSerialLabelControl";
                            StiDataSourceFilterName = "BinLabel";
                            break;
                        case RptDlg.rdTasksDetailList:
                            SectionId = 31;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTaskControl";
                            StiDataSourceFilterName = "Task";
                            break;
                        case RptDlg.rdTransactions:
                            SectionId = 12;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransactionControl";
                            StiDataSourceFilterName = "TRANS";
                            break;
                        case RptDlg.rdUser1:
                            SectionId = 4;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUserControl";
                            break;
                        case RptDlg.rdVendors:
                            SectionId = 11;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSupplierControl";
                            StiDataSourceFilterName = "VENDOR";
                            break;
                        case RptDlg.rdWoActivity:
                            SectionId = 33;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoControl";
                            StiDataSourceFilterName = "WO";
                            break;
                        case RptDlg.rdWoDefinition:
                            SectionId = 34;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoDefControl";
                            StiDataSourceFilterName = "WODEF";
                            break;
                        case RptDlg.rdWoSchedule:
                            SectionId = 35;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoScheduleControl";
                            StiDataSourceFilterName = "WOSCHEDULE";
                            break;
                        case RptDlg.rdWoTransactions:
                            SectionId = 36;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoTransControl";
                            StiDataSourceFilterName = "TRANS";
                            break;
                        case RptDlg.rdXfer:
                            SectionId = 32;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransferControl";
                            StiDataSourceFilterName = "Transfers";
                            break;
                        case RptDlg.rdSystemEvents:
                            // rdSystemEvents exists only in this table, so in warehouse mode it
                            // matches nothing and the earlier values stay.
                            SectionId = 69;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEventLogControl";
                            StiDataSourceFilterName = "EventLog";
                            break;
                        case RptDlg.rdAddlReports:
                            SectionId = 24;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAddlReportsControl";
                            break;
                        case RptDlg.rdUser2:
                            // rdUser2 uses section 4 here, the same number as rdUser1, but unlike
                            // rdUser1 it also sets the filter "USER1".
                            SectionId = 4;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser1Control";
                            StiDataSourceFilterName = "USER1";
                            break;
                        case RptDlg.rdUser3:
                            SectionId = 5;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser2Control";
                            StiDataSourceFilterName = "USER2";
                            break;
                        case RptDlg.rdUser4:
                            SectionId = 6;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser3Control";
                            StiDataSourceFilterName = "USER3";
                            break;
                        case RptDlg.rdUser5:
                            SectionId = 7;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser4Control";
                            StiDataSourceFilterName = "USER4";
                            break;
                        case RptDlg.rdUser6:
                            SectionId = 8;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser5Control";
                            StiDataSourceFilterName = "USER5";
                            break;
                        case RptDlg.rdUser7:
                            SectionId = 9;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser6Control";
                            StiDataSourceFilterName = "USER6";
                            break;
                        case RptDlg.rdPOLabels:
                            SectionId = 30;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPOLabelsControl";
                            break;
                        case RptDlg.rdPurchaseReceipt:
                            SectionId = 28;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPOControl";
                            StiDataSourceFilterName = "PO";
                            break;
                        case RptDlg.rdRequestWithDetail:
                            // rdRequestWithDetail and rdRFIDLabels, with sections 72 and 73,
                            // appear only in this table.
                            SectionId = 72;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptRequestDetailControl";
                            StiDataSourceFilterName = "RequestDetail";
                            break;
                        case RptDlg.rdRFIDLabels:
                            SectionId = 73;
                            RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptRFIDLabelControl";
                            break;

                    }
                } // if(IsWarehouse)
            }
        }

        public bool NoSort
        {
            get { return GetProperty<bool>(NoSortProperty); }
            set
            {
                SetProperty<bool>(NoSortProperty, value);
                // Only true triggers ClearSequence. Setting false just stores the flag and calls
                // nothing else.
                if (value == true)
                {
                    // ClearSequence runs after the flag has been stored, so anything it reads sees
                    // NoSort already true.
                    ClearSequence();
                }
            }
        }

        //  Printer data - defaulted to blank, filled in by form
        public string Printer
        {
            get { return GetProperty<String>(PrinterProperty); }
            set { SetProperty<String>(PrinterProperty, value); }
        }

        public string ReportRptName
        {
            // A plain managed string; nothing in this class derives it from ReportsChoosen or from
            // the dialog mapping.
            get { return GetProperty<String>(ReportRptNameProperty); }
            set { SetProperty<String>(ReportRptNameProperty, value); }
        }

        public string OutputFileName
        {
            // Stored as given; nothing here builds or checks the file name.
            get { return GetProperty<String>(OutputFileNameProperty); }
            set { SetProperty<String>(OutputFileNameProperty, value); }
        }

        //  Criteria list
        public ValviVik.PrireZa.Data.Ranger.AdditionalCriteriaList AdditionalCriteria
        {
            get
            {
                // FieldExists is false until the field has first been loaded or set. The first
                // read therefore creates an empty list with LoadProperty, which in CSLA neither
                // runs rules nor marks the object dirty, so merely reading this property leaves
                // IsDirty unchanged.
                if (!FieldManager.FieldExists(AdditionalCriteriaProperty))
                {
                    LoadProperty(AdditionalCriteriaProperty, new ValviVik.PrireZa.Data.Ranger.AdditionalCriteriaList());
                }
                // Later reads return the same list instance. Having no setter, the property lets
                // callers change the criteria only by adding to or removing from this list.
                return GetProperty<ValviVik.PrireZa.Data.Ranger.AdditionalCriteriaList>(AdditionalCriteriaProperty);
            }
        }
        // List of checkbox data saved

        public ValviVik.PrireZa.Data.Ranger.ChecksSaverList SelectionList
        {
            get
            {
                // Works the same way as AdditionalCriteria: an empty list is loaded without
                // changing dirty state the first time it is read.
                if (!FieldManager.FieldExists(SelectionListProperty))
                {
                    LoadProperty(SelectionListProperty, new ValviVik.PrireZa.Data.Ranger.ChecksSaverList());
                }
                return GetProperty<ValviVik.PrireZa.Data.Ranger.ChecksSaverList>(SelectionListProperty);
            }
            // Unlike the lazy load, assigning a list goes through SetProperty, so it is tracked as
            // a change to the object.
            set { SetProperty<ValviVik.PrireZa.Data.Ranger.ChecksSaverList>(SelectionListProperty, value); }
        }

        //  List of Reports that were selected
        public ValviVik.PrireZa.Data.Ranger.ChosenReportsList ReportsChoosen
        {
            get
            {
                // The lazy creation means AddReport and RemoveReport can use the chosen list on a
                // fresh object without assigning one first.
                if (!FieldManager.FieldExists(ReportsChoosenProperty))
                {
                    LoadProperty(ReportsChoosenProperty, new ValviVik.PrireZa.Data.Ranger.ChosenReportsList());
                }
                return GetProperty<ValviVik.PrireZa.Data.Ranger.ChosenReportsList>(ReportsChoosenProperty);
            }
            // A list assigned here skips AddReport's duplicate check, so it may contain the same
            // report file name more than once.
            set { SetProperty<ValviVik.PrireZa.Data.Ranger.ChosenReportsList>(ReportsChoosenProperty, value); }
        }
        // Method to add a Report to the Chosen list

        public void AddReport(ValviVik.PrireZa.Data.Reports r)
        {
            //  IF IT IS NOT ALREADY IN THE LIST
            if (ReportsChoosen.FirstOrDefault(x => x.ReportFilename == r.ReportFilename) == null)
            {
                //  ADD IT
                ReportsChoosen.Add(ValviVik.PrireZa.Data.Ranger.ChosenReport.Create(r.ReportFilename, r.ReportName));
            }
        }

        // Method to remove a Report from the Chosen list

        public void RemoveReport(ValviVik.PrireZa.Data.Reports r)
        {

            // The loop walks backward so that RemoveAt does not shift the indexes still to be
            // visited. Matching uses string ==, so file names must match exactly, including case;
            // if nothing matches, the list is left as it was.
            for (int i = ReportsChoosen.Count - 1; i >= 0; i--)
            {
                //If the report exists
                if (r.ReportFilename == ReportsChoosen[i].ReportFilename)
                {
                    //Remove it
                    ReportsChoosen.RemoveAt(i);
                    // Returning after the first hit removes only one entry, the last one with that
                    // file name. For example, with [a.rpt, b.rpt, a.rpt] and r = a.rpt, only index
                    // 2 is removed.
                    return;
                }
            }
        }

        /// <summary>
        /// Sequences to be sorted on
        /// </summary>

        public string Sequence1
        {
            // Sequence1 to Sequence4 are independent managed strings. No rule here keeps them
            // distinct from one another or in order.
            get { return GetProperty<string>(Sequence1Property); }
            set { SetProperty<string>(Sequence1Property, value); }
        }

        public string Sequence2
        {
            get { return GetProperty<string>(Sequence2Property); }
            set { SetProperty<string>(Sequence2Property, value); }
        }

        public string Sequence3
        {
            get { return GetProperty<string>(Sequence3Property); }
            set { SetProperty<string>(Sequence3Property, value); }
        }

        public string Sequence4
        {
            get { return GetProperty<string>(Sequence4Property); }
            set { SetProperty<string>(Sequence4Property, value); }
        }

        /// <summary>
        /// Text of the Sequences to be sorted on
        /// </summary>

        public string Seq1Selection
        {
            // The SeqNSelection texts are separate from the SequenceN values, so setting one does
            // not update the other.
            get { return GetProperty<string>(Seq1SelectionProperty); }
            set { SetProperty<string>(Seq1SelectionProperty, value); }
        }

        public string Seq2Selection
        {
            get { return GetProperty<string>(Seq2SelectionProperty); }
            set { SetProperty<string>(Seq2SelectionProperty, value); }
        }

        public string Seq3Selection
        {
            get { return GetProperty<string>(Seq3SelectionProperty); }
            set { SetProperty<string>(Seq3SelectionProperty, value); }
        }

        public string Seq4Selection
        {
            get { return GetProperty<string>(Seq4SelectionProperty); }
            set { SetProperty<string>(Seq4SelectionProperty, value); }
        }

        /// <summary>
        /// Only the first sequence has a type. This is an auto-property outside the FieldManager,
        /// so changing it is not tracked and does not mark the object dirty.
        /// </summary>
        public ValviVik.Crystal.Interface.RType Sequence1Type { get; set; }

        /// <summary>
        /// Sort direction
        /// </summary>

        public ValviVik.Crystal.Interface.RSort Dir1
        {
            get { return GetProperty<ValviVik.Crystal.Interface.RSort>(Dir1Property); }
            set { SetProperty<ValviVik.Crystal.Interface.RSort>(Dir1Property, value); }
        }

        public bool Ascending1
        {
            get
            {
                // Any RSort value other than Ascending reads as false, so every other value shows
                // as descending through this view.
                return Dir1 == ValviVik.Crystal.Interface.RSort.Ascending ? true : false;
            }
            set
            {
                // false is written as Descending, so writing Ascending1 and then reading it back
                // returns the same boolean.
                Dir1 = value == true ? ValviVik.Crystal.Interface.RSort.Ascending : ValviVik.Crystal.Interface.RSort.Descending;
            }
        }
        public ValviVik.Crystal.Interface.RSort Dir2
        {
            get { return GetProperty<ValviVik.Crystal.Interface.RSort>(Dir2Property); }
            set { SetProperty<ValviVik.Crystal.Interface.RSort>(Dir2Property, value); }
        }

        /// <summary>
        /// Same mapping as Ascending1, applied to Dir2 for the second sort level.
        /// </summary>
        public bool Ascending2
        {
            get
            {
                return Dir2 == ValviVik.Crystal.Interface.RSort.Ascending ? true : false;
            }
            set
            {
                Dir2 = value == true ? ValviVik.Crystal.Interface.RSort.Ascending : ValviVik.Crystal.Interface.RSort.Descending;
            }
        }

        public ValviVik.Crystal.Interface.RSort Dir3
        {
            get { return GetProperty<ValviVik.Crystal.Interface.RSort>(Dir3Property); }
            set { SetProperty<ValviVik.Crystal.Interface.RSort>(Dir3Property, value); }
        }

        /// <summary>
        /// Same mapping applied to Dir3 for the third sort level.
        /// </summary>
        public bool Ascending3
        {
            get
            {
                return Dir3 == ValviVik.Crystal.Interface.RSort.Ascending ? true : false;
            }
            set
            {
                Dir3 = value == true ? ValviVik.Crystal.Interface.RSort.Ascending : ValviVik.Crystal.Interface.RSort.Descending;
            }
        }

        public ValviVik.Crystal.Interface.RSort Dir4
        {
            get { return GetProperty<ValviVik.Crystal.Interface.RSort>(Dir4Property); }
            set { SetProperty<ValviVik.Crystal.Interface.RSort>(Dir4Property, value); }
        }

        /// <summary>
        /// Same mapping applied to Dir4 for the fourth sort level.
        /// </summary>
        public bool Ascending4
        {
            get
            {
                return Dir4 == ValviVik.Crystal.Interface.RSort.Ascending ? true : false;
            }
            set
            {
                Dir4 = value == true ? ValviVik.Crystal.Interface.RSort.Ascending : ValviVik.Crystal.Interface.RSort.Descending;
            }
        }

        /// <summary>
        /// From field of Date Range
        /// </summary>

        public string From
        {
            // From and To are strings kept separately from DateFrom and DateTo; nothing in this
            // class converts between the two pairs.
            get { return GetProperty<string>(FromProperty); }
            set { SetProperty<string>(FromProperty, value); }
        }

        /// <summary>
        /// To field of Date Range
        /// </summary>

        public string To
        {
            get { return GetProperty<string>(ToProperty); }
            set { SetProperty<string>(ToProperty, value); }
        }

        /// <summary>
        /// Date selection data.  Label of the date selection 
        /// </summary>

        public string DateSelectionLabel
        {
            // Written by the DateSelection setter but also public, so a direct assignment can make
            // it differ from the current DateSelection.
            get { return GetProperty<string>(DateSelectionLabelProperty); }
            set { SetProperty<string>(DateSelectionLabelProperty, value); }
        }

        /// <summary>
        /// Date selection data.  Type of the date selection 
        /// </summary>

        public string DateSelectionType
        {
            // Set independently of DateSelection; the DateSelection setter fills only the label,
            // not this type.
            get { return GetProperty<string>(DateSelectionTypeProperty); }
            set { SetProperty<string>(DateSelectionTypeProperty, value); }
        }



        public string LanguageCode
        {
            // A plain managed string with no link, in this class, to the saved culture fields.
            get { return GetProperty<string>(LanguageCodeProperty); }
            set { SetProperty<string>(LanguageCodeProperty, value); }
        }


        /// main DateSelection object.  Used to populate the description fields
        public RangerDateData DateSelection
        {
            get
            {
                // Backed by a private field rather than a managed property, so this object's
                // change tracking does not cover it.
                return _dateSelection;
            }

            set
            {
                // The field is assigned before its label is read. Assigning null therefore throws
                // a NullReferenceException on the next line, with the field already set to null.
                _dateSelection = value;
                // LabelID takes precedence and LabelName is used only when LabelID is null. For
                // example, LabelID "Q1" with LabelName "Quarter" gives "Q1", while a null LabelID
                // gives "Quarter".
                DateSelectionLabel = (_dateSelection.LabelID == null) ? _dateSelection.LabelName : _dateSelection.LabelID;
            }
        }

        /// <summary>
        /// The actual datefrom. contains whatever value is entered in Crystal options dialog.
        /// </summary>

        public DateTime? DateFrom
        {
            // Nullable, so it can hold no date. Nothing in this class fills it from From or
            // DateSelection.
            get { return GetProperty<DateTime?>(DateFromProperty); }
            set { SetProperty<DateTime?>(DateFromProperty, value); }
        }

        /// <summary>
        /// The actual dateto. contains whatever value is entered in Crystal options dialog.
        /// </summary>

        public DateTime? DateTo
        {
            // Stored independently of DateFrom; nothing here checks that it is later than
            // DateFrom.
            get { return GetProperty<DateTime?>(DateToProperty); }
            set { SetProperty<DateTime?>(DateToProperty, value); }
        }

        /// <summary>
        /// An auto-property that the DateSelection setter does not use; that setter reads the
        /// LabelName of the RangerDateData instead.
        /// </summary>
        public string LabelName { get; set; }

        /// <summary>
        /// BinConsignment member of IRangerBO interface.
        /// 
        /// Flag passed to reports to determine the type of inventory select.
        /// </summary>
        public int BinConsignment
        {
            // A plain managed int with no link, in this class, to Consignment.
            get { return GetProperty<int>(BinConsignmentProperty); }
            set { SetProperty<int>(BinConsignmentProperty, value); }

        }

        /// <summary>
        /// GaugeType member of IRangerBO interface
        /// </summary>
        public int GaugeType
        {
            // Stored as given; this class does not check its range.
            get { return GetProperty<int>(GaugeTypeProperty); }
            set { SetProperty<int>(GaugeTypeProperty, value); }
        }

        public int Consignment
        {
            // Kept separately from BinConsignment; setting one never changes the other.
            get { return GetProperty<int>(ConsignmentProperty); }
            set { SetProperty<int>(ConsignmentProperty, value); }
        }

        #endregion // Business Methods
    }
}
