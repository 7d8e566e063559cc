/*
 * Holds the settings of one report request as an editable CSLA object: the chosen report dialog,
 * its section number and UI control name, four sort levels, range and date filters, printer,
 * output file, per-report flags, checked selection lists and extra criteria. Choosing a dialog
 * through RptDialog fills SectionId and RptControlName from one of two tables, and IsWarehouse
 * picks the table. Update stores the whole object, binary-serialized, in a BinaryImage tied to the
 * ReportSchedule it belongs to. ReadFromBinaryImage reverses that, or rebuilds the object from an
 * ActionItems stream through LoadActionItems. LoadActionItems decodes report-specific items by the
 * current RptDialog, so the dialog item must come before them in the stream.
 */
using System;
using System.Collections.Generic;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Internals;
using Csla.Validation;
using System.Collections.Specialized;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using ValviVik.PrireZa.Data.Util;
using ValviVik.Crystal.Interface;
using ValviVik.Crystal;

namespace ValviVik.PrireZa.Data.Ranger
{
    /// <summary>
    /// [Serializable] is required because Update writes this object with BinaryFormatter and
    /// ReadFromBinaryImage reads it back, so every field goes into the stored BLOB, the lists and
    /// criteria included. Renaming, removing or retyping a field changes that stored format and can
    /// stop images saved earlier from deserializing.
    /// </summary>
    [Serializable]
    public class RangerDO : TransactionableObject<RangerDO>
    {
         /// <summary>
         /// Written only by the RptDialog setter from its tables and by LoadActionItems when a
         /// RangerData item has L1 = 6. No other code in this class changes it.
         /// </summary>
         private int _sectionId = -1;
        /// <summary>Type of the SECTION entry used in config email.
        /// Default is not in our records, so will be ignored (for now).</summary>
        public int SectionId
        {
            get { return _sectionId; }
            set
            {
                // Int32.Equals compares by value, so assigning the number already held skips
                // PropertyHasChanged and raises no notification.
                if (!_sectionId.Equals(value))
                {
                    _sectionId = value;
                    PropertyHasChanged("SectionId");
                }
            }
        }
        /// <summary>
        /// Chooses which of the two mapping tables the RptDialog setter uses, and defaults to the
        /// non-warehouse table. The mapping runs only when RptDialog receives a different dialog,
        /// so SectionId and RptControlName follow whatever warehouse flag is set at that moment.
        /// </summary>
        bool _isWarehouse = false;
        public bool IsWarehouse
        {
            get { return _isWarehouse; }
            set
            {
                if (!_isWarehouse.Equals(value))
                {
                    _isWarehouse = value;
                    RptDialog = _rptDialog;
                    PropertyHasChanged("IsWarehouse");
                }
            }
        }

        /// <summary>
        /// Holds a fully qualified type name under ValviVik.PrireZa.UI.Controls.Ranger, written by
        /// the RptDialog mapping. This class only stores the string and never resolves it to a
        /// type.
        /// </summary>
        string _rptControlName;
        public string RptControlName
        {
            get { return _rptControlName; }
            set
            {
                // String.Compare with ignoreCase false is case-sensitive and ranks null below
                // every string. Null to null is therefore no change, while null to "" or "abc" to
                // "ABC" is a change. Every string property in this class uses the same test.
                if (String.Compare(_rptControlName, value, false) != 0)
                {
                    _rptControlName = value;
                    PropertyHasChanged("RptControlName");
                }
            }
        }

        /// <summary>
        /// Starts at the enum's zero value. Assigning that same value to a new object does nothing,
        /// because the setter acts only on a different value.
        /// </summary>
        RptDlg _rptDialog;
        public RptDlg RptDialog
        {
            get { return _rptDialog; }
            set
            {
                // Enum values compare by their numbers. An equal assignment returns at once and
                // leaves SectionId and RptControlName untouched.
                if (value != _rptDialog)
                {
                    _rptDialog = value;
                    PropertyHasChanged("RptDialog");

                    // Each branch sets SectionId and RptControlName through their own setters, so
                    // each raises its own change notification when it differs. A dialog with no
                    // case in the active table leaves both values as they were. For example, with
                    // IsWarehouse true, choosing Expire on a new object keeps SectionId at -1 and
                    // RptControlName at null.
                    if (_isWarehouse)
                    {
                        // Warehouse table. Unlike the other table, it has no case for Analyze,
                        // BinInv, BinLabel, CommonNumber, EmployeeCards, Expire, RedFlag,
                        // SerialLabels, EventLog, POLabels, PO or RequestDetail.
                        switch (_rptDialog)
                        {
                            // Example: with IsWarehouse true, Assets gives SectionId 50, while the
                            // non-warehouse table gives 25 for the same dialog with the same
                            // control name.
                            case(RptDlg.Assets):
                                SectionId = 50;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAssetControl";
                                break;
                            case(RptDlg.BinStatus):
                                SectionId = 39;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptBinControl";
                                break;
                            case(RptDlg.Checkout):
                                SectionId = 48;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCheckoutControl";
                                break;
                            case(RptDlg.Employee):
                                SectionId = 60;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEmployeeControl";
                                break;
                            case(RptDlg.Inventory):
                                SectionId = 40;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptInventoryControl";
                                break;
                            case(RptDlg.Kit):
                                SectionId = 42;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptKitControl";
                                break;
                            case(RptDlg.Labor):
                                SectionId = 51;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLaborControl";
                                break;
                            case(RptDlg.LotNo):
                                SectionId = 52;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLotControl";
                                break;
                            case(RptDlg.PendingOrder):
                                SectionId = 68;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPendingOrderControl";
                                break;
                            case(RptDlg.PODetail):
                                SectionId = 53;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPODetailControl";
                                break;
                            case(RptDlg.Receipts):
                                SectionId = 45;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReceiptsControl";
                                break;
                            case(RptDlg.Reserve):
                                SectionId = 46;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReservationsControl";
                                break;
                            case(RptDlg.Rework):
                                SectionId = 47;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReworkControl";
                                break;
                            case(RptDlg.Serial):
                                SectionId = 41;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSerialControl";
                                break;
                            case(RptDlg.Tasks):
                                SectionId = 54;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTaskControl";
                                break;
                            case(RptDlg.Transactions):
                                SectionId = 44;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransactionControl";
                                break;
                            case(RptDlg.User):
                                SectionId = 61;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUserControl";
                                break;
                            case(RptDlg.Vendor):
                                SectionId = 43;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSupplierControl";
                                break;
                            case(RptDlg.Wo):
                                SectionId = 56;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoControl";
                                break;
                            case(RptDlg.WoDef):
                                SectionId = 57;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoDefControl";
                                break;
                            case(RptDlg.WoSchedule):
                                SectionId = 58;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoScheduleControl";
                                break;
                            case(RptDlg.WoTrans):
                                SectionId = 59;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoTransControl";
                                break;
                            case(RptDlg.Transfers):
                                SectionId = 55;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransferControl";
                                break;
                            case(RptDlg.AdditionalRpts):
                                SectionId = 49;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAddlReportsControl";
                                break;
                            case(RptDlg.User1):
                                SectionId = 61;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser1Control";
                                break;
                            case(RptDlg.User2):
                                SectionId = 62;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser2Control";
                                break;
                            case(RptDlg.User3):
                                SectionId = 63;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser3Control";
                                break;
                            case(RptDlg.User4):
                                SectionId = 64;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser4Control";
                                break;
                            case(RptDlg.User5):
                                SectionId = 65;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser5Control";
                                break;
                            case(RptDlg.User6):
                                SectionId = 66;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser6Control";
                                break;
                        }
                    }
                    else
                    {
                        // Non-warehouse table. It covers every dialog of the warehouse table plus
                        // the twelve that table lacks. For each shared dialog it uses the same
                        // control name but a different section number.
                        switch (_rptDialog)
                        {
                            case(RptDlg.Analyze):
                                SectionId = 23;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAnalyzerControl";
                                break;
                            case(RptDlg.Assets):
                                SectionId = 25;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAssetControl";
                                break;
                            case(RptDlg.BinInv):
                                SectionId = 15;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCycleCountControl";
                                break;
                            case(RptDlg.BinLabel):
                                SectionId = 18;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptBinLabelControl";
                                break;
                            case(RptDlg.BinStatus):
                                SectionId = 1;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptBinControl";
                                break;
                            case(RptDlg.Checkout):
                                SectionId = 22;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCheckoutControl";
                                break;
                            case(RptDlg.CommonNumber):
                                SectionId = 38;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptCommonNumberControl";
                                break;
                            case(RptDlg.Employee):
                                SectionId = 37;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEmployeeControl";
                                break;
                            case(RptDlg.EmployeeCards):
                                SectionId = 19;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEmployeeCardControl";
                                break;
                            case(RptDlg.Expire):
                                SectionId = 16;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptExpirationControl";
                                break;
                            // Example: with IsWarehouse false, Inventory sets SectionId 2. If
                            // IsWarehouse then becomes true, switching to another dialog and back
                            // to Inventory sets 40.
                            case(RptDlg.Inventory):
                                SectionId = 2;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptInventoryControl";
                                break;
                            case(RptDlg.Kit):
                                SectionId = 10;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptKitControl";
                                break;
                            case(RptDlg.Labor):
                                SectionId = 26;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLaborControl";
                                break;
                            case(RptDlg.LotNo):
                                SectionId = 27;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptLotControl";
                                break;
                            case(RptDlg.PendingOrder):
                                SectionId = 67;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPendingOrderControl";
                                break;
                            case(RptDlg.PODetail):
                                SectionId = 29;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPODetailControl";
                                break;
                            case(RptDlg.Receipts):
                                SectionId = 13;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReceiptsControl";
                                break;
                            case(RptDlg.RedFlag):
                                SectionId = 14;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptRedFlagControl";
                                break;
                            case(RptDlg.Reserve):
                                SectionId = 17;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReservationsControl";
                                break;
                            case(RptDlg.Rework):
                                SectionId = 21;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptReworkControl";
                                break;
                            case(RptDlg.Serial):
                                SectionId = 3;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSerialControl";
                                break;
                            case(RptDlg.SerialLabels):
                                SectionId = 20;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSerialLabelControl";
                                break;
                            case(RptDlg.Tasks):
                                SectionId = 31;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTaskControl";
                                break;
                            case(RptDlg.Transactions):
                                SectionId = 12;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransactionControl";
                                break;
                            case(RptDlg.User):
                                SectionId = 4;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUserControl";
                                break;
                            case(RptDlg.Vendor):
                                SectionId = 11;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptSupplierControl";
                                break;
                            case(RptDlg.Wo):
                                SectionId = 33;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoControl";
                                break;
                            case(RptDlg.WoDef):
                                SectionId = 34;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoDefControl";
                                break;
                            case(RptDlg.WoSchedule):
                                SectionId = 35;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoScheduleControl";
                                break;
                            case(RptDlg.WoTrans):
                                SectionId = 36;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptWoTransControl";
                                break;
                            case(RptDlg.Transfers):
                                SectionId = 32;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptTransferControl";
                                break;
                            case(RptDlg.EventLog):
                                SectionId = 69;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptEventLogControl";
                                break;
                            case(RptDlg.AdditionalRpts):
                                SectionId = 24;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptAddlReportsControl";
                                break;
                            case(RptDlg.User1):
                                SectionId = 4;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser1Control";
                                break;
                            case(RptDlg.User2):
                                SectionId = 5;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser2Control";
                                break;
                            case(RptDlg.User3):
                                SectionId = 6;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser3Control";
                                break;
                            case(RptDlg.User4):
                                SectionId = 7;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser4Control";
                                break;
                            case(RptDlg.User5):
                                SectionId = 8;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser5Control";
                                break;
                            case(RptDlg.User6):
                                SectionId = 9;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptUser6Control";
                                break;
                            case(RptDlg.POLabels):
                                SectionId = 30;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPOLabelsControl";
                                break;
                            case(RptDlg.PO):
                                SectionId = 28;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptPOControl";
                                break;
                            case(RptDlg.RequestDetail):
                                SectionId = 72;
                                RptControlName = "ValviVik.PrireZa.UI.Controls.Ranger.RptRequestDetailControl";
                                break;
                        }
                    }
                    PropertyHasChanged("RptDialog");
                }
            }
        }

        /// <summary>
        /// LoadActionItems never reads or writes this flag, so it is kept only in the
        /// binary-serialized form that Update writes.
        /// </summary>
        bool _noSort = false;
        /// <summary>
        /// If true, use the last sort order
        /// </summary>
        /// <remarks>Applies only to the Asset and Receipts reports</remarks>
        public bool NoSort
        {
            get { return _noSort; }
            set
            {
                if (!_noSort.Equals(value))
                {
                    _noSort = value;
                    PropertyHasChanged("NoSort");
                }
            }
        }

        /// <summary>
        /// Loaded from S3 of the RangerData item with L1 = 4, together with From, To and
        /// DateSelectionType from the same item.
        /// </summary>
        string _printer;
        public string Printer
        {
            get { return _printer; }
            set
            {
                if (String.Compare(_printer, value, false) != 0)
                {
                    _printer = value;
                    PropertyHasChanged("Printer");
                }
            }
        }

        /// <summary>
        /// Starts as an empty string rather than null. No ActionItem handling in this class sets
        /// it.
        /// </summary>
        string _reportRptName = String.Empty;
        public string ReportRptName
        {
            get { return _reportRptName; }
            set
            {
                if (String.Compare(_reportRptName, value, false) != 0)
                {
                    _reportRptName = value;
                    PropertyHasChanged("ReportRptName");
                }
            }
        }
        
        /// <summary>
        /// Loaded from S1 of the report-specific item with L1 = 1, and only when the current dialog
        /// is PODetail, Receipts or Transactions.
        /// </summary>
        string _outputFileName = String.Empty;
        /// <summary>Output filename saved to database</summary>
        /// <remarks>This gets search and replaced for certain date fields</remarks>
        public string OutputFileName
        {
            get { return _outputFileName; }
            set
            {
                if (String.Compare(_outputFileName, value, false) != 0)
                {
                    _outputFileName = value;
                    PropertyHasChanged("OutputFileName");
                }
            }
        }

        /// <summary>
        /// Keys are report file names and values are captions, as the RedFlag load shows with
        /// "RedCurr.Rpt". NameValueCollection.Add on a key that already exists appends the value
        /// instead of replacing it. Loading the same report item twice therefore leaves one key
        /// holding both values, comma-joined.
        /// </summary>
        NameValueCollection _reportsChoosen = new NameValueCollection();
        /// <summary>Reports selected in the listbox on certain window</summary>
        public NameValueCollection ReportsChoosen
        {
            get { return _reportsChoosen; }
            set
            {
                // Equals on a NameValueCollection is a reference check, so a different collection
                // with identical contents still counts as a change. Assigning null stores null,
                // and later Add calls in LoadActionItems would then throw NullReferenceException.
                // This setter calls OnPropertyChanged rather than PropertyHasChanged, and the
                // IsDirty override does not look at this collection.
                if (!_reportsChoosen.Equals(value))
                {
                    _reportsChoosen = value;
                    OnPropertyChanged("ReportsChoosen");
                }
            }
        }
        
        // can't use (SelectionList), code gen doesn't know about List<T>
        List<ChecksSaver> _selectionList = null;
        /// <summary>
        /// Created on first read, so callers never receive null. There is no setter, so entries
        /// change only by adding to the list, as LoadActionItems does. Those additions are not
        /// counted by the IsDirty override.
        /// </summary>
        public List<ChecksSaver> SelectionList
        {
            get
            {
                // The lazy creation also covers an object restored from a BLOB in which this field
                // was saved as null.
                if (_selectionList == null)
                    _selectionList = new List<ChecksSaver>();
                return _selectionList;
            }
        }

        AdditionalCriteriaList _additionalCriteria = null;
        public AdditionalCriteriaList AdditionalCriteria
        {
            get
            {
                if (_additionalCriteria == null)
                {
                    // Created on first read by AdditionalCriteriaList.Create and passed to
                    // CslaHelper.ResetChildEditLevel with this object's EditLevel and BindingEdit
                    // before it is returned. IsDirty and IsValid both read this property, so
                    // checking either one creates the list.
                    _additionalCriteria = AdditionalCriteriaList.Create();
                    CslaHelper.ResetChildEditLevel(_additionalCriteria, EditLevel, BindingEdit);
                }
                return _additionalCriteria;
            }
        }

        #region Sort Combos
        

        /// <summary>
        /// Sequence1 to Sequence4 and Dir1 to Dir4 form four sort levels. LoadActionItems fills the
        /// sequences from S2 to S5 of the RangerData item with L1 = 2, and the directions from L2
        /// to L5 of the item with L1 = 1.
        /// </summary>
        string _sequence1;
        public string Sequence1
        {
            get { return _sequence1; }
            set
            {
                if (String.Compare(_sequence1, value, false) != 0)
                {
                    _sequence1 = value;
                    PropertyHasChanged("Sequence1");
                }
            }
        }

        string _sequence2;
        public string Sequence2
        {
            get { return _sequence2; }
            set
            {
                if (String.Compare(_sequence2, value, false) != 0)
                {
                    _sequence2 = value;
                    PropertyHasChanged("Sequence2");
                }
            }
        }

        string _sequence3;
        public string Sequence3
        {
            get { return _sequence3; }
            set
            {
                if (String.Compare(_sequence3, value, false) != 0)
                {
                    _sequence3 = value;
                    PropertyHasChanged("Sequence3");
                }
            }
        }

        string _sequence4;
        public string Sequence4
        {
            get { return _sequence4; }
            set
            {
                if (String.Compare(_sequence4, value, false) != 0)
                {
                    _sequence4 = value;
                    PropertyHasChanged("Sequence4");
                }
            }
        }

        /// <summary>
        /// RSort values arrive through an integer cast in LoadActionItems with no range check. A
        /// stored number outside the enum's named members is kept as it is.
        /// </summary>
        RSort _dir1;
        public RSort Dir1
        {
            get { return _dir1; }
            set
            {
                if (!_dir1.Equals(value))
                {
                    _dir1 = value;
                    PropertyHasChanged("Dir1");
                }
            }
        }

        RSort _dir2;
        public RSort Dir2
        {
            get { return _dir2; }
            set
            {
                if (!_dir2.Equals(value))
                {
                    _dir2 = value;
                    PropertyHasChanged("Dir2");
                }
            }
        }

        RSort _dir3;
        public RSort Dir3
        {
            get { return _dir3; }
            set
            {
                if (!_dir3.Equals(value))
                {
                    _dir3 = value;
                    PropertyHasChanged("Dir3");
                }
            }
        }

        RSort _dir4;
        public RSort Dir4
        {
            get { return _dir4; }
            set
            {
                if (!_dir4.Equals(value))
                {
                    _dir4 = value;
                    PropertyHasChanged("Dir4");
                }
            }
        }

        #endregion

        /// <summary>
        /// From and To stay as text and are not parsed here. They are loaded from S4 and S5 of the
        /// RangerData item with L1 = 4.
        /// </summary>
        string _from;
        public string From
        {
            get { return _from; }
            set
            {
                if (String.Compare(_from, value, false) != 0)
                {
                    _from = value;
                    PropertyHasChanged("From");
                }
            }
        }

        string _to;
        public string To
        {
            get { return _to; }
            set
            {
                if (String.Compare(_to, value, false) != 0)
                {
                    _to = value;
                    PropertyHasChanged("To");
                }
            }
        }

        /// <summary>
        /// Loaded from S2 of the RangerData item with L1 = 9. An item with L1 = 8 is accepted and
        /// skipped without changing anything.
        /// </summary>
        string _dateSelectionLabel;
        public string DateSelectionLabel
        {
            get { return _dateSelectionLabel; }
            set
            {
                if (String.Compare(_dateSelectionLabel, value, false) != 0)
                {
                    _dateSelectionLabel = value;
                    PropertyHasChanged("DateSelectionLabel");
                }
            }
        }

        /// <summary>
        /// Loaded from S6 of the RangerData item with L1 = 4.
        /// </summary>
        string _dateSelectionType;
        public string DateSelectionType
        {
            get { return _dateSelectionType; }
            set
            {
                if (String.Compare(_dateSelectionType, value, false) != 0)
                {
                    _dateSelectionType = value;
                    PropertyHasChanged("DateSelectionType");
                }
            }
        }

        /// <summary>
        /// Nullable Equals treats two nulls as equal and a null against a value as different.
        /// Clearing an unset date therefore raises nothing, while clearing a set one does. DateFrom
        /// and DateTo are loaded from DT1 and DT2 of the RangerData item with L1 = 5.
        /// </summary>
        DateTime? _dateFrom = null;
        public DateTime? DateFrom
        {
            get { return _dateFrom; }
            set
            {
                if (!_dateFrom.Equals(value))
                {
                    _dateFrom = value;
                    PropertyHasChanged("DateFrom");
                }
            }
        }

        DateTime? _dateTo = null;
        public DateTime? DateTo
        {
            get { return _dateTo; }
            set
            {
                if (!_dateTo.Equals(value))
                {
                    _dateTo = value;
                    PropertyHasChanged("DateTo");
                }
            }
        }

        /// <summary>
        /// Loaded from L2 of the item with L1 = 1, and only when the current dialog is BinStatus.
        /// </summary>
        int _binConsignment;
        public int BinConsignment
        {
            get { return _binConsignment; }
            set
            {
                if (!_binConsignment.Equals(value))
                {
                    _binConsignment = value;
                    PropertyHasChanged("BinConsignment");
                }
            }
        }

        /// <summary>
        /// Set by three different report items: L2 of the Inventory item with L1 = 1, L3 of the
        /// Serial item with L1 = 1, and L2 of the Transactions item with L1 = 2. Its meaning
        /// therefore depends on the current dialog.
        /// </summary>
        int _gaugeType;
        public int GaugeType
        {
            get { return _gaugeType; }
            set
            {
                if (!_gaugeType.Equals(value))
                {
                    _gaugeType = value;
                    PropertyHasChanged("GaugeType");
                }
            }
        }

        /// <summary>
        /// Loaded from L2 of the Transactions item with L1 = 1. It is separate from BinConsignment
        /// and WoTransConsignment, which other dialogs load.
        /// </summary>
        int _consignment;
        public int Consignment
        {
            get { return _consignment; }
            set
            {
                if (!_consignment.Equals(value))
                {
                    _consignment = value;
                    PropertyHasChanged("Consignment");
                }
            }
        }

        /// <summary>
        /// Loaded from L3 of the item with L1 = 1 when the dialog is PODetail or Receipts.
        /// </summary>
        int _oneTime;
        public int OneTime
        {
            get { return _oneTime; }
            set
            {
                if (!_oneTime.Equals(value))
                {
                    _oneTime = value;
                    PropertyHasChanged("OneTime");
                }
            }
        }

        /// <summary>
        /// LoadActionItems does not set it, so only the serialized form written by Update carries
        /// it.
        /// </summary>
        int _oneTimePendingOrder;
        public int OneTimePendingOrder
        {
            get { return _oneTimePendingOrder; }
            set
            {
                if (!_oneTimePendingOrder.Equals(value))
                {
                    _oneTimePendingOrder = value;
                    PropertyHasChanged("OneTimePendingOrder");
                }
            }
        }

        /// <summary>
        /// Loaded from L2 of the WoTrans item with L1 = 1.
        /// </summary>
        int _woTransConsignment;
        public int WoTransConsignment
        {
            get { return _woTransConsignment; }
            set
            {
                if (!_woTransConsignment.Equals(value))
                {
                    _woTransConsignment = value;
                    PropertyHasChanged("WoTransConsignment");
                }
            }
        }

        /// <summary>
        /// Loaded from L6 of the Transactions item with L1 = 1. L3 to L5 of that item are not read.
        /// </summary>
        int _includeNormal;
        public int IncludeNormal
        {
            get { return _includeNormal; }
            set
            {
                if (!_includeNormal.Equals(value))
                {
                    _includeNormal = value;
                    PropertyHasChanged("IncludeNormal");
                }
            }
        }

        /// <summary>
        /// Loaded from S2 of the RangerData item with L1 = 1.
        /// </summary>
        string _freeFormLabel = String.Empty;
        /// <summary>Label from Free Form Dialog</summary>
        public string FreeFormLabel
        {
            get { return _freeFormLabel; }
            set
            {
                if (String.Compare(_freeFormLabel, value, false) != 0)
                {
                    _freeFormLabel = value;
                    PropertyHasChanged("FreeFormLabel");
                }
            }
        }

        /// <summary>
        /// Loaded from S1 of the same L1 = 1 RangerData item that carries FreeFormLabel and the
        /// sort directions.
        /// </summary>
        string _freeFormCrystal = String.Empty;
        /// <summary>Crystal name from Free Form Dialog</summary>
        public string FreeFormCrystal
        {
            get { return _freeFormCrystal; }
            set
            {
                if (String.Compare(_freeFormCrystal, value, false) != 0)
                {
                    _freeFormCrystal = value;
                    PropertyHasChanged("FreeFormCrystal");
                }
            }
        }

        /// <summary>
        /// Null until set. The Expire item with L1 = 1 supplies L2, which an int-to-int? conversion
        /// wraps implicitly.
        /// </summary>
        int? _weeks;
        public int? Weeks
        {
            get { return _weeks; }
            set
            {
                if (!_weeks.Equals(value))
                {
                    _weeks = value;
                    PropertyHasChanged("Weeks");
                }
            }
        }

        /// <summary>
        /// Starts at 1, while the other integer filters start at 0. Loaded from L2 of the PODetail
        /// item with L1 = 1.
        /// </summary>
        int _receivedStatus = 1;
        public int ReceivedStatus
        {
            get { return _receivedStatus; }
            set
            {
                if (!_receivedStatus.Equals(value))
                {
                    _receivedStatus = value;
                    PropertyHasChanged("ReceivedStatus");
                }
            }
        }

        /// <summary>
        /// LoadActionItems does not set it, so it keeps 0 unless code or a deserialized image
        /// supplies another value.
        /// </summary>
        int _userReportNo = 0;
        public int UserReportNo
        {
            get { return _userReportNo; }
            set
            {
                if (!_userReportNo.Equals(value))
                {
                    _userReportNo = value;
                    PropertyHasChanged("UserReportNo");
                }
            }
        }

        /// <summary>
        /// Shared by three dialogs: the L1 = 1 items of Checkout, LotNo and Serial all write L2
        /// here. The value therefore belongs to whichever dialog is current.
        /// </summary>
        int? _days;
        public int? Days
        {
            get { return _days; }
            set
            {
                if (!_days.Equals(value))
                {
                    _days = value;
                    PropertyHasChanged("Days");
                }
            }
        }

        /// <summary>
        /// LoadActionItems does not set it.
        /// </summary>
        int _transferStatus;
        public int TransferStatus
        {
            get { return _transferStatus; }
            set
            {
                if (!_transferStatus.Equals(value))
                {
                    _transferStatus = value;
                    PropertyHasChanged("TransferStatus");
                }
            }
        }

        /// <summary>
        /// Three states, null until loaded. The LotNo item with L1 = 1 maps an L3 of 0 to false and
        /// any other value, negative ones included, to true.
        /// </summary>
        bool? _inactiveLots;
        public bool? InactiveLots
        {
            get { return _inactiveLots; }
            set
            {
                if (!_inactiveLots.Equals(value))
                {
                    _inactiveLots = value;
                    PropertyHasChanged("InactiveLots");
                }
            }
        }

        /// <summary>
        /// Loaded from L6 of the RedFlag item with L1 = 1, while ItemRedFlag comes from L4 of the
        /// same item.
        /// </summary>
        int _employeeRedFlag;
        public int EmployeeRedFlag
        {
            get { return _employeeRedFlag; }
            set
            {
                if (!_employeeRedFlag.Equals(value))
                {
                    _employeeRedFlag = value;
                    PropertyHasChanged("EmployeeRedFlag");
                }
            }
        }

        int _itemRedFlag;
        public int ItemRedFlag
        {
            get { return _itemRedFlag; }
            set
            {
                if (!_itemRedFlag.Equals(value))
                {
                    _itemRedFlag = value;
                    PropertyHasChanged("ItemRedFlag");
                }
            }
        }

        /// <summary>
        /// Only User1RedFlag has its own RedFlag item, L1 = 3. User2 to User6 share the L1 = 2
        /// item, taking L2 through L6 in order.
        /// </summary>
        int _user1RedFlag;
        public int User1RedFlag
        {
            get { return _user1RedFlag; }
            set
            {
                if (!_user1RedFlag.Equals(value))
                {
                    _user1RedFlag = value;
                    PropertyHasChanged("User1RedFlag");
                }
            }
        }

        int _user2RedFlag;
        public int User2RedFlag
        {
            get { return _user2RedFlag; }
            set
            {
                if (!_user2RedFlag.Equals(value))
                {
                    _user2RedFlag = value;
                    PropertyHasChanged("User2RedFlag");
                }
            }
        }

        int _user3RedFlag;
        public int User3RedFlag
        {
            get { return _user3RedFlag; }
            set
            {
                if (!_user3RedFlag.Equals(value))
                {
                    _user3RedFlag = value;
                    PropertyHasChanged("User3RedFlag");
                }
            }
        }

        int _user4RedFlag;
        public int User4RedFlag
        {
            get { return _user4RedFlag; }
            set
            {
                if (!_user4RedFlag.Equals(value))
                {
                    _user4RedFlag = value;
                    PropertyHasChanged("User4RedFlag");
                }
            }
        }

        int _user5RedFlag;
        public int User5RedFlag
        {
            get { return _user5RedFlag; }
            set
            {
                if (!_user5RedFlag.Equals(value))
                {
                    _user5RedFlag = value;
                    PropertyHasChanged("User5RedFlag");
                }
            }
        }

        int _user6RedFlag;
        public int User6RedFlag
        {
            get { return _user6RedFlag; }
            set
            {
                if (!_user6RedFlag.Equals(value))
                {
                    _user6RedFlag = value;
                    PropertyHasChanged("User6RedFlag");
                }
            }
        }

        #region "Additional Methods and Ports"

        /// <summary>
        /// The identity returned by GetIdValue. A new object gets a fresh Guid. A deserialized one
        /// keeps the Guid stored with it, because BinaryFormatter restores fields without running
        /// field initializers.
        /// </summary>
        Guid _guid = Guid.NewGuid();

        /// <summary>
        /// Private, so instances come only from Create, through the data portal, or from
        /// deserialization. BinaryFormatter does not call this constructor when restoring an
        /// object.
        /// </summary>
        private RangerDO() 
        {
            /* require use of factory methods */
            DisableIEditableObject = true;
        }

        /// <summary>
        /// Returns null when the image is missing, has no data, has an unrecognized
        /// ImageSourceType, or is a ScheduledReportFile whose stream ends right after its
        /// ProcessingNeeded block. ScheduledReportNew data is deserialized whole.
        /// ScheduledReportFile data is read as a ProcessingNeeded block followed by ActionItems,
        /// which LoadActionItems replays onto a new instance.
        /// </summary>
        public static RangerDO ReadFromBinaryImage(int binaryImageNo, out BinaryImage.ImageSourceTypes imageType)
        {
            RangerDO ret = null;
            // The out parameter must be assigned on every path. CameraImage is the value reported
            // whenever no object is built.
            imageType = BinaryImage.ImageSourceTypes.CameraImage;

            // A null result, or an image whose ImageData is null, skips all reading and ends in a
            // null return.
            BinaryImage bi = BinaryImage.Get(binaryImageNo);

            if (bi != null && bi.ImageData != null)
            {
                using (MemoryStream strm = new MemoryStream(bi.ImageData))
                {
                    // ImageSourceType is stored as a byte, so each enum value is cast to byte for
                    // the comparison.
                    if (bi.ImageSourceType == (byte)BinaryImage.ImageSourceTypes.ScheduledReportNew)
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The cast throws InvalidCastException if the stream holds some other
                        // type. Errors from Deserialize are not caught here and reach the caller.
                        ret = (RangerDO)bf.Deserialize(strm);
                        imageType = BinaryImage.ImageSourceTypes.ScheduledReportNew;
                    }
                    else if (bi.ImageSourceType == (byte)BinaryImage.ImageSourceTypes.ScheduledReportFile)
                    {
                        ProcessingNeeded pn = new ProcessingNeeded();
                        // ReadStream moves the stream past the ProcessingNeeded block, and the
                        // ActionItems are read from where it stops.
                        pn.ReadStream(strm);
                        // A Length greater than Position means bytes remain after that block. With
                        // none left, no object is built and null is returned.
                        if (strm.Length > strm.Position)
                        {
                            ActionItems ais = new ActionItems();
                            ais.ReadStream(strm);
                            // Create runs the data portal and the validation rules first, so the
                            // items are applied to a normal new object through its setters.
                            ret = Create();  
                            // Replays the items in stream order, and only this path applies the
                            // dialog-dependent decoding in LoadActionItems.
                            ret.LoadActionItems(ais);
                            imageType = BinaryImage.ImageSourceTypes.ScheduledReportFile;
                        }
                    }
                }
            }
            if (ret!=null)
            {
                // MarkOld flags the object as an existing record. On the ScheduledReportFile path
                // it runs after LoadActionItems, so the setter calls made while loading do not
                // leave it marked as a new object.
                ret.MarkOld();
            }
            return ret;
        }

        public override bool IsDirty
        {
            get
            {
                // The object is dirty if either the base reports so or the criteria list does.
                // SelectionList and ReportsChoosen are not consulted. Reading AdditionalCriteria
                // here creates the list if it is absent.
                return base.IsDirty || AdditionalCriteria.IsDirty ;
            }
        }

        public override bool IsValid
        {
            get
            {
                // Both the base rules and the criteria list must pass. As with IsDirty, this read
                // creates the list if it is absent.
                return base.IsValid && AdditionalCriteria.IsValid;
            }
        }

        #endregion

        #region Load from ActionItems

        /// <summary>
        /// Will load the collection of ActionItems into the RangerDO.
        /// </summary>
        /// <param name="ais"></param>
        public void LoadActionItems(ActionItems ais)
        {
            // Items are applied in stream order through the property setters, so a later item
            // overwrites an earlier one and each change raises notifications. RptDlgData items are
            // decoded by the RptDialog already loaded. The SectionId from an L1 = 6 item overrides
            // the dialog mapping only if it comes after the L1 = 0 item. An L1 = 7 warehouse flag
            // changes the mapping only if it is set before the dialog.
            foreach (ActionItem ai in ais)
            {
                // RangerData items carry the general settings, and L1 selects which fields of the
                // item feed which properties.
                if (ai.Action == ActionItem.AIAction.RangerData)
                {
                    switch (ai.L1)
                    {
                        case 0:
                            // Casting L2 to RptDlg also runs the SectionId and RptControlName
                            // mapping when the dialog differs from the current one.
                            RptDialog = (RptDlg)ai.L2;
                            break;
                        case 1:
                            // This item mixes text and numbers: S1 and S2 give the free-form
                            // names, and L2 to L5 give the four sort directions.
                            FreeFormCrystal = ai.S1;
                            Dir1 = (RSort)ai.L2;
                            FreeFormLabel = ai.S2;
                            Dir2 = (RSort)ai.L3;
                            Dir3 = (RSort)ai.L4;
                            Dir4 = (RSort)ai.L5;
                            break;
                        case 2:
                            // S1 of this item is not read, because the four sort columns start at
                            // S2.
                            Sequence1 = ai.S2;
                            Sequence2 = ai.S3;
                            Sequence3 = ai.S4;
                            Sequence4 = ai.S5;
                            break;
                        case 3:
                            // Each L1 = 3 item appends one criterion built from that item. This
                            // method does not check for repeats.
                            AdditionalCriteria.Add(RangerReportCriteria.CreateFromActionItem(ai));
                            break;
                        case 4:
                            // S1 and S2 of this item are not read.
                            Printer = ai.S3;
                            From = ai.S4;
                            To = ai.S5;
                            DateSelectionType = ai.S6;
                            break;
                        case 5:
                            // Applied as given, with no check that DateFrom comes before DateTo.
                            DateFrom = ai.DT1;
                            DateTo = ai.DT2;
                            break;
                        case 6: // section id used in saving email settings
                            // Reads L3, not L2 as the dialog item does. It overrides the mapped
                            // number only when this item comes later.
                            SectionId = ai.L3;
                            break;
                        case 7: // iswarehouse
                            // Zero means false and any other value means true.
                            if (ai.L3 == 0)
                                IsWarehouse = false;
                            else
                                IsWarehouse = true;
                            break;
                        // not loaded
                        case 8:
                            // datelabel
                            break;
                        case 9:
                            DateSelectionLabel = ai.S2;
                            break;
                    }
                }
                else if (ai.Action == ActionItem.AIAction.RangerListSelections)
                {
                    // Each selection item adds one checked entry to a named ChecksSaver, creating
                    // the saver on first use. For example, two SLS_WOStatus items with L1 = 3 and
                    // 5 produce one "WoStatus" saver whose Checks hold keys "3" and "5". L2 values
                    // outside the listed cases are ignored.
                    ChecksSaver cs = null;
                    switch ((SaveListType)ai.L2)
                    {
                        case SaveListType.SLS_AssemblyStatus:
                            // GetChecksList looks a saver up by SelectionName. The name passed
                            // here must match the first argument of ChecksSaver.Create below, or a
                            // new saver would be added for each item.
                            cs = GetChecksList("AssemblyStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("AssemblyStatus", "ItemSerial.AssemblyStatus", "Assembly Status", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_EventLogType:
                            cs = GetChecksList("EventLogTypes");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("EventLogTypes", "EventLog.EventLogType", "Event Log Retention", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_ItemType:
                            cs = GetChecksList("ItemTypes");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("ItemTypes", "Inventry.ItemType", "Item Type", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_PendingOrderType:
                            cs = GetChecksList("PendingOrderType");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("PendingOrderType", "PendingOrderType.PendingOrderTypeNo", "Pending Order Type", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_POStatus:
                            cs = GetChecksList("POStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("POStatus", "PO.PoStatusNo", "PO Status", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_POType:
                            cs = GetChecksList("POType");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("POType", "PODETAIL.Type", "PO Type", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_ReportList:
                            // The report list goes to ReportsChoosen, not SelectionList, keyed by
                            // S2 with S1 as the caption.
                            ReportsChoosen.Add(ai.S2, ai.S1);
                            break;
                        case SaveListType.SLS_ReservationStatus:
                            cs = GetChecksList("ReservationStatus");
                            if (cs == null)
                            {
                                // ReservationStatus is the only list keyed by byte (ktByte). The
                                // other numeric lists use ktShort.
                                cs = ChecksSaver.Create("ReservationStatus", "Reservation.ReservationStatus", "Reservation Status", enumListKeyType.ktByte, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_SerialStatus:
                            cs = GetChecksList("SerialStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("SerialStatus", "SerialStatus.Status", "Serial Status", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_TransType:
                            cs = GetChecksList("TransTypes");
                            if (cs == null)
                            {
                                // Transaction types are keyed by text: S1 is the key and the saver
                                // uses ktString with KK. The numeric lists instead key on
                                // L1.ToString() with KV.
                                cs = ChecksSaver.Create("TransTypes", "Trans.TypeDescription", "Transaction", enumListKeyType.ktString, enumKVUse.KK);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.S1, ai.S2);
                            break;
                        case SaveListType.SLS_WOStatus:
                            cs = GetChecksList("WoStatus");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("WoStatus", "WO.WOStatusNo", "WO Status", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                        case SaveListType.SLS_WOType:
                            cs = GetChecksList("WoType");
                            if (cs == null)
                            {
                                cs = ChecksSaver.Create("WoType", "WO.WOTypeNo", "WO Type", enumListKeyType.ktShort, enumKVUse.KV);
                                SelectionList.Add(cs);
                            }
                            cs.Checks.Add(ai.L1.ToString(), ai.S2);
                            break;
                    }
                }
                else if (ai.Action == ActionItem.AIAction.RptDlgData)
                {
                    // Report-specific items are decoded by the dialog already set, so the same L1
                    // and L2 layout feeds different properties for different dialogs. Dialogs
                    // without a case here drop these items.
                    switch (RptDialog)
                    {
                        case RptDlg.BinStatus: 
                            switch (ai.L1) 
                            { 
                                case (1): BinConsignment = ai.L2; break; 
                            } break;
                        case RptDlg.Checkout: 
                            switch (ai.L1) 
                            { 
                                case (1): Days = ai.L2; break; 
                            } break;
                        case RptDlg.Expire: 
                            switch (ai.L1) 
                            { 
                                case (1): Weeks = ai.L2; break; 
                            } break;
                        case RptDlg.Inventory: 
                            switch (ai.L1) 
                            { 
                                case (1): GaugeType = ai.L2; break; 
                            } break;
                        case RptDlg.PODetail: 
                            switch (ai.L1) 
                            { 
                                // For PODetail one item fills three properties: ReceivedStatus
                                // from L2, OneTime from L3 and OutputFileName from S1.
                                case (1): ReceivedStatus = ai.L2; OneTime = ai.L3; OutputFileName = ai.S1; break; 
                            } break;
                        case RptDlg.LotNo: 
                            switch (ai.L1) 
                            { 
                                case (1): 
                                    // LotNo reads Days from L2 and the inactive-lots flag from L3
                                    // of the same item.
                                    Days = ai.L2; 
                                    if (ai.L3 == 0) 
                                        InactiveLots = false; 
                                    else 
                                        InactiveLots = true; 
                                    break; 
                            } break;
                        case RptDlg.Receipts: 
                            switch (ai.L1) 
                            { 
                                case (1): OneTime = ai.L3; OutputFileName = ai.S1; break; 
                            } break;
                        case RptDlg.Serial: 
                            switch (ai.L1) 
                            { 
                                // Serial reads GaugeType from L3, whereas Inventory reads it from
                                // L2.
                                case (1): Days = ai.L2; GaugeType = ai.L3; break; 
                            } break;
                        case RptDlg.RedFlag: 
                            switch (ai.L1) 
                            { 
                                case (1): 
                                    // L2 and L3 act as flags choosing which of the two fixed
                                    // report files go into ReportsChoosen. Any nonzero value
                                    // counts as chosen, and zero adds nothing.
                                    if (ai.L2 != 0) ReportsChoosen.Add("RedCurr.Rpt", "Current Red Flags");
                                    if (ai.L3 != 0) ReportsChoosen.Add("RedHist.Rpt", "Red Flag History");
                                    // L5 of this item is not read: ItemRedFlag is taken from L4
                                    // and EmployeeRedFlag from L6.
                                    ItemRedFlag = ai.L4; 
                                    EmployeeRedFlag = ai.L6; 
                                    break;
                                case (2): 
                                    User2RedFlag = ai.L2; 
                                    User3RedFlag = ai.L3; 
                                    User4RedFlag = ai.L4; 
                                    User5RedFlag = ai.L5; 
                                    User6RedFlag = ai.L6; 
                                    break;
                                case (3): 
                                    User1RedFlag = ai.L2; 
                                    break;
                            } break;
                        case RptDlg.Transactions: 
                            switch (ai.L1) 
                            { 
                                // Transactions uses two items: L1 = 1 carries the file name and
                                // the consignment flags, and L1 = 2 carries GaugeType.
                                case (1): OutputFileName = ai.S1; Consignment = ai.L2; IncludeNormal = ai.L6; break; 
                                case (2): GaugeType = ai.L2; break; 
                            } break;
                        case RptDlg.WoTrans:
                            switch (ai.L1)
                            { 
                                case (1): WoTransConsignment = ai.L2; break; 
                            } break;
                    }
                }
            }
        }

        /// <summary>
        /// The per-instance Guid serves as the object's identity. A copy restored from a BLOB keeps
        /// the identity it was saved with.
        /// </summary>
        protected override object GetIdValue()
        {
            return _guid;
        }

        #endregion

        #region Factory Methods
        /// <summary>
        /// Create a new instance.
        /// </summary>
        protected override void DataPortal_Create()
        {
            // Only runs the validation rules on the empty object, so its broken-rule state is
            // known from the start. No data is read.
            ValidationRules.CheckRules();
        }
        [RunLocal] // doesn't need server code go get null/empty record
        public static RangerDO Create()
        {
            // DataPortal.Create builds the object through the private constructor and then calls
            // DataPortal_Create on it.
            return DataPortal.Create<RangerDO>();
        }
        #endregion
        #region checks list - used by both mobile and browser
        /// <summary>Finds a checks list by name only</summary>
        public ChecksSaver GetChecksList(string name)
        {
            // A linear, case-sensitive, culture-aware comparison. The first saver with that name
            // wins, and null is returned when none matches, including for an empty list. Reading
            // SelectionList here creates it if it is absent.
            foreach (ChecksSaver cs in SelectionList)
            {
                if (String.Compare(name, cs.SelectionName) == 0)
                    return cs;
            }
            return null;
        }
        #endregion

        // use as a replacement for Save, to save the BLOB
        public override void Update(TransactionContext context)
        {
            // GetBaseObject supplies the schedule record this object belongs to. Without a
            // ReportSchedule, the call fails with InvalidOperationException before anything is
            // written.
            ReportSchedule rs = this.GetBaseObject() as ReportSchedule;
            if (rs == null)
                throw new InvalidOperationException();

            BinaryImage bi = null;

            // A missing or zero BinaryImageNo means no image exists yet, so a new BinaryImage is
            // made. Otherwise the existing record is loaded and its contents replaced.
            if (!rs.BinaryImageNo.HasValue || rs.BinaryImageNo.GetValueOrDefault() == 0)
            {
                bi = new BinaryImage(false);
            }
            else
            {
                bi = BinaryImage.Get(rs.BinaryImageNo);
            }

            // Always tagged ScheduledReportNew, so an image first read in ScheduledReportFile form
            // is rewritten as a serialized object. It then reads back through the BinaryFormatter
            // path of ReadFromBinaryImage.
            bi.ImageSourceType = (byte)BinaryImage.ImageSourceTypes.ScheduledReportNew;
            // Cleared because the bytes set below replace the image's previous data.
            bi.ImageDataCRC = null;

            using (MemoryStream strm = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                try
                {
                    // Serializes the whole graph, including SelectionList, ReportsChoosen,
                    // AdditionalCriteria and the identity Guid. Any non-serializable object
                    // reachable from these fields makes this throw, and the exception reaches the
                    // caller unchanged.
                    bf.Serialize(strm, this);
                    bi.ImageData = strm.ToArray();
                }
                catch (Exception)
                {
                    throw;
                }

            }
            // Saved in the caller's transaction context before the number is copied back, so rs
            // receives the number the saved image carries, including a newly created one.
            bi.Update(context);

            rs.BinaryImageNo = bi.BinaryImageNo;

            // Marks this object as stored once the image and the schedule's reference to it are
            // set.
            this.MarkOld();
        }

    }
}
