using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.Data.Util;


namespace ValviVik.PrireZa.BOL.Ranger
{
    /// <summary>
    /// This is the team Ranger object that does the "real" work of setting up and running Crystal Reports.
    /// 
    /// The guts of this module are in the criteria dialogs and the ReportViewer module ( the Crystal Report
    /// designer assistant module that uses the field specs and prints the report.)
    /// 
    /// This is intended for use by the definer, in application reports.
    /// 
    /// These objects handle 2 types of reports behind the scenes: those that use the Data Access tool
    /// and are fully documented in the RangesReports.DOC file, and others.
    /// </summary>
    public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
    {
        #region LanguageSetings

        #region UI Culture changing
        /// <summary>
        /// Switches the current thread's culture to the one named by LanguageCode. A two-letter
        /// code is first widened to a full culture name. Any exception is swallowed, so a bad code
        /// leaves the thread's culture as it was.
        /// </summary>
        private void EnforceUICulture()
        {
            string newLanguage = LanguageCode;
            try
            {
                // Only codes of one or two characters are widened. Longer values such as "de-AT"
                // go straight to the CultureInfo constructor as they are.
                if (string.IsNullOrEmpty(newLanguage) == false && newLanguage.Length <= 2)
                {
                    System.Globalization.CultureInfo[] ciAllCI = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures);

                    // Prefers the culture whose region repeats the language code, compared
                    // ignoring case. For example, "fr" picks "fr-FR" and "de" picks "de-DE".
                    System.Globalization.CultureInfo ciTest = ciAllCI.FirstOrDefault(q => q.Name.Equals(string.Format("{0}-{0}",newLanguage), StringComparison.InvariantCultureIgnoreCase));
                    
                    if(ciTest != null)
                    {
                        newLanguage = ciTest.Name;
                    }
                    else
                    {
                        // If there is no exact pair, takes the first culture, in the order
                        // GetCultures returns them, whose name contains "<code>-". This is a
                        // case-sensitive match, so "pt" could become "pt-BR" or "pt-PT" depending
                        // on that order.
                        ciTest = ciAllCI.FirstOrDefault(q => q.Name.Contains(string.Format("{0}-",newLanguage)));
                        if(ciTest != null)
                        {
                            newLanguage = ciTest.Name;
                        }
                        else
                        {
                            // A short code that matches no culture at all falls back to US English
                            // instead of being passed to the CultureInfo constructor.
                            newLanguage = "en-US";
                        }
                    }
                }
                // Skips the switch when the UI culture already has that name, so no new
                // CultureInfo objects are made for a culture that is already set.
                if (string.IsNullOrEmpty(newLanguage) == false && 
                    (Thread.CurrentThread.CurrentUICulture.Name.Equals(newLanguage, StringComparison.OrdinalIgnoreCase) == false))
                {
                    // The UI culture and the formatting culture are both set. Resource lookups and
                    // date or number formatting then follow the same language.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(newLanguage);
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(newLanguage);
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Sets the Culture (application language) for the current thread. This should be executed in pairs with the
        /// RestoreCulture so that the original culture is restored.
        /// </summary>
        public void SetCulture()
        {
            // The null check on _originalCulture keeps a second SetCulture, made before
            // RestoreCulture, from overwriting the saved cultures with the report culture. If that
            // happened, the original could never be restored.
            if (string.IsNullOrEmpty(LanguageCode) == false &&
                _originalCulture == null) //Ensure the culture is not set twice
            {
                // These must be saved before EnforceUICulture changes the thread. RestoreCulture
                // puts back exactly these two values.
                _originalUICulture = Thread.CurrentThread.CurrentUICulture;
                _originalCulture = Thread.CurrentThread.CurrentCulture;

                this.EnforceUICulture();
            }
        }

        /// <summary>
        /// Restores the origianl UI culture and Cultures.
        /// </summary>
        public void RestoreCulture()
        {
            // Does nothing unless SetCulture saved the cultures first. Clearing _originalCulture
            // lets the next SetCulture save the thread's state again.
            if (_originalCulture != null)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = _originalUICulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = _originalCulture;
                _originalCulture = null;
            }
        }
        #endregion

        #endregion

        #region PropertyInfos

        private static PropertyInfo<bool> IsWarehouseProperty = RegisterProperty<bool>(new PropertyInfo<bool>("IsWarehouse"));
        private static PropertyInfo<int> SectionIdProperty = RegisterProperty<int>(new PropertyInfo<int>("SectionId"));

        private static PropertyInfo<string> RptControlNameProperty = RegisterProperty<string>(new PropertyInfo<string>("RptControlName"));
        private static PropertyInfo<string> StiDataSourceFilterNameProperty = RegisterProperty<string>(new PropertyInfo<string>("StiDataSourceFilterName"));
        private static PropertyInfo<RptDlg> RptDialogProperty = RegisterProperty<RptDlg>(new PropertyInfo<RptDlg>("RptDialog"));
        private static PropertyInfo<bool> NoSortProperty = RegisterProperty<bool>(new PropertyInfo<bool>("NoSort"));
        private static PropertyInfo<string> PrinterProperty = RegisterProperty<string>(new PropertyInfo<string>("Printer"));
        private static PropertyInfo<string> ReportRptNameProperty = RegisterProperty<string>(new PropertyInfo<string>("ReportRptName"));
        private static PropertyInfo<string> OutputFileNameProperty = RegisterProperty<string>(new PropertyInfo<string>("OutputFileName"));
        private static PropertyInfo<AdditionalCriteriaList> AdditionalCriteriaProperty = RegisterProperty<AdditionalCriteriaList>(new PropertyInfo<AdditionalCriteriaList>("AdditionalCriteria"));
        private static PropertyInfo<ChecksSaverList> SelectionListProperty = RegisterProperty<ChecksSaverList>(new PropertyInfo<ChecksSaverList>("SelectionList"));
        private static PropertyInfo<ChosenReportsList> ReportsChoosenProperty = RegisterProperty<ChosenReportsList>(new PropertyInfo<ChosenReportsList>("ReportsChoosen"));
        private static PropertyInfo<string> Sequence1Property = RegisterProperty<string>(new PropertyInfo<string>("Sequence1"));
        private static PropertyInfo<string> Sequence2Property = RegisterProperty<string>(new PropertyInfo<string>("Sequence2"));
        private static PropertyInfo<string> Sequence3Property = RegisterProperty<string>(new PropertyInfo<string>("Sequence3"));

        private static PropertyInfo<string> Sequence4Property = RegisterProperty<string>(new PropertyInfo<string>("Sequence4"));

        private static PropertyInfo<string> Seq1SelectionProperty = RegisterProperty<string>(new PropertyInfo<string>("Seq1Selection"));
        private static PropertyInfo<string> Seq2SelectionProperty = RegisterProperty<string>(new PropertyInfo<string>("Seq2Selection"));
        private static PropertyInfo<string> Seq3SelectionProperty = RegisterProperty<string>(new PropertyInfo<string>("Seq3Selection"));
        private static PropertyInfo<string> Seq4SelectionProperty = RegisterProperty<string>(new PropertyInfo<string>("Seq4Selection"));

        private static PropertyInfo<RSort> Dir1Property = RegisterProperty<RSort>(new PropertyInfo<RSort>("Dir1"));
        private static PropertyInfo<RSort> Dir2Property = RegisterProperty<RSort>(new PropertyInfo<RSort>("Dir2"));
        private static PropertyInfo<RSort> Dir3Property = RegisterProperty<RSort>(new PropertyInfo<RSort>("Dir3"));
        private static PropertyInfo<RSort> Dir4Property = RegisterProperty<RSort>(new PropertyInfo<RSort>("Dir4"));
        private static PropertyInfo<string> FromProperty = RegisterProperty<string>(new PropertyInfo<string>("From"));
        private static PropertyInfo<string> ToProperty = RegisterProperty<string>(new PropertyInfo<string>("To"));
        private static PropertyInfo<string> DateSelectionLabelProperty = RegisterProperty<string>(new PropertyInfo<string>("DateSelectionLabel"));
        private static PropertyInfo<string> DateSelectionTypeProperty = RegisterProperty<string>(new PropertyInfo<string>("DateSelectionType"));
        private static PropertyInfo<string> LanguageCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("LanguageCode"));

        private static PropertyInfo<DateTime?> DateFromProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("DateFrom"));
        private static PropertyInfo<DateTime?> DateToProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("DateTo"));
        private static PropertyInfo<int> BinConsignmentProperty = RegisterProperty<int>(new PropertyInfo<int>("BinConsignment"));
        private static PropertyInfo<int> GaugeTypeProperty = RegisterProperty<int>(new PropertyInfo<int>("GaugeType"));
        private static PropertyInfo<int> ConsignmentProperty = RegisterProperty<int>(new PropertyInfo<int>("Consignment"));
        private static PropertyInfo<int> IncludeNormalProperty = RegisterProperty<int>(new PropertyInfo<int>("IncludeNormal"));
        private static PropertyInfo<string> FreeFormLabelProperty = RegisterProperty<string>(new PropertyInfo<string>("FreeFormLabel"));
        private static PropertyInfo<string> FreeFormCrystalProperty = RegisterProperty<string>(new PropertyInfo<string>("FreeFormCrystal"));
        private static PropertyInfo<int> OneTimeProperty = RegisterProperty<int>(new PropertyInfo<int>("OneTime"));
        private static PropertyInfo<int> OneTimePendingOrderProperty = RegisterProperty<int>(new PropertyInfo<int>("OneTimePendingOrder"));
        private static PropertyInfo<int> WoTransConsignmentProperty = RegisterProperty<int>(new PropertyInfo<int>("WoTransConsignment"));
        private static PropertyInfo<int?> WeeksProperty = RegisterProperty<int?>(new PropertyInfo<int?>("Weeks"));
        private static PropertyInfo<int> ReceivedStatusProperty = RegisterProperty<int>(new PropertyInfo<int>("ReceivedStatus"));
        private static PropertyInfo<int?> DaysProperty = RegisterProperty<int?>(new PropertyInfo<int?>("Days"));
        private static PropertyInfo<int> TransferStatusProperty = RegisterProperty<int>(new PropertyInfo<int>("TransferStatus"));

        private static PropertyInfo<bool?> InactiveLotsProperty = RegisterProperty<bool?>(new PropertyInfo<bool?>("InactiveLots"));
        private static PropertyInfo<int> UserReportNoProperty = RegisterProperty<int>(new PropertyInfo<int>("UserReportNo"));
        private static PropertyInfo<int> EmployeeRedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("EmployeeRedFlag"));
        private static PropertyInfo<int> ItemRedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("ItemRedFlag"));
        private static PropertyInfo<int> User1RedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("User1RedFlag"));
        private static PropertyInfo<int> User2RedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("User2RedFlag"));
        private static PropertyInfo<int> User3RedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("User3RedFlag"));
        private static PropertyInfo<int> User4RedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("User4RedFlag"));
        private static PropertyInfo<int> User5RedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("User5RedFlag"));
        private static PropertyInfo<int> User6RedFlagProperty = RegisterProperty<int>(new PropertyInfo<int>("User6RedFlag"));

        private static PropertyInfo<string> StimulsoftReportProperty = RegisterProperty<string>(new PropertyInfo<string>("StimulsoftReport"));

        private static PropertyInfo<string> CrystalRptRequestProperty = RegisterProperty<string>(new PropertyInfo<string>("CrystalRptRequest"));
        private static PropertyInfo<string> RFIDEPCPrefixProperty = RegisterProperty<string>(new PropertyInfo<string>("RFIDEPCPrefix"));
        private static PropertyInfo<string> RFIDEPCValueProperty = RegisterProperty<string>(new PropertyInfo<string>("RFIDEPCValue"));
        private static PropertyInfo<bool> RFIDLabelProperty = RegisterProperty<bool>(new PropertyInfo<bool>("RFIDLabel"));
        private static PropertyInfo<bool> RFIDPrintGenericLabelProperty = RegisterProperty<bool>(new PropertyInfo<bool>("RFIDPrintGenericLabel"));
        private static PropertyInfo<string> RFIDOneItemKeyProperty = RegisterProperty<string>(new PropertyInfo<string>("RFIDOneItemKey"));
        private static PropertyInfo<short> RFIDOneItemTypeProperty = RegisterProperty<short>(new PropertyInfo<short>("RFIDOneItemType"));
        private static PropertyInfo<System.Collections.Generic.Dictionary<string, int>> RFIDMultiItemKeysProperty = RegisterProperty<Dictionary<string, int>>(new PropertyInfo<Dictionary<string, int>>("RFIDMultiItemKeys"));

        #endregion

        /// <summary>
        /// Serializes the saving of the child lists of ranger objects.
        /// </summary>
        private static readonly object _messageLocker = new object();

        /// <summary>
        /// Runs one child save of Update, inside the transaction context of the update.
        /// </summary>
        private void ExecuteUpdateAction(Action action)
        {
            action();
        }

        /// <summary>
        /// This method performs a Save operation on all associated child objects when saving the parent.
        /// </summary>
        public override void Update(TransactionContext transaction)
        {
            // The first save of a new object creates the image record that will hold its settings.
            if (BinaryImageObject == null)
            {
                BinaryImageObject = BinaryImage.Create();
            }
            // Tag 8 is the value RangerBOsContainingReportName filters on and reads back as XML. A
            // record saved with any other tag would not be found there.
            BinaryImageObject.ImageSourceType = (int)BinaryImage.ImageSourceTypes.Ranger;
            // The stored CRC is cleared because the image bytes are replaced just below.
            BinaryImageObject.ImageDataCRC = null;
            using (var tempS = new MemoryStream())
            {
                // The settings are written to XML before the record's Update call, so the saved
                // bytes reflect the current property values.
                this.WriteXml(tempS);
                BinaryImageObject.ImageData = tempS.ToArray();
            }
            BinaryImageObject.Update(transaction);

            // Child lists are saved only if their fields were ever loaded or set. Fields that were
            // never touched are left unsaved.
            lock (_messageLocker)
            {
                if (FieldManager.FieldExists(AdditionalCriteriaProperty))
                    this.ExecuteUpdateAction(() => DataPortal.UpdateChild(AdditionalCriteria));
                if (FieldManager.FieldExists(ReportsChoosenProperty))
                    this.ExecuteUpdateAction(() => DataPortal.UpdateChild(ReportsChoosen));
                if (FieldManager.FieldExists(SelectionListProperty))
                    this.ExecuteUpdateAction(() => DataPortal.UpdateChild(SelectionList));
            }
            // MarkOld runs after the image and all children are saved, so later saves treat this
            // object as existing.
            MarkOld();
            if (IsDirty) { }
        }

        /// <summary>
        /// Determines if the object is dirty, as reported by the base class.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty;
            }
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            // Any criteria that is not an int loads no image record. The object then has no stored
            // settings.
            if (criteria is int)
            {
                BinaryImageObject = BinaryImage.Get((int)criteria);
            }
        }

        protected override void UndoChangesComplete()
        {
            base.UndoChangesComplete();
        }

        /// <summary>
        /// Called by the report dialog on construction, to enable Site Filtering in reports, based on the
        /// requestor's identity.
        /// </summary>
        /// <param name="employeeID"></param>
        public void SetEmployeeForSiteFilter(string employeeID)
        {
            SiteFilterEmployeeID = employeeID;
            EnforceSiteFiltering = true;
        }

        /// <summary>
        /// This function finds the RangerBO objects that contain reports that use the reportName file.
        /// Values in reportName must already have been screened for Null so that don't accidentally match
        /// blanks.
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public static List<IRangerBO> RangerBOsContainingReportName(string reportName)
        {
            List<IRangerBO> resultList = new List<IRangerBO>();
            // Loads every image record tagged 8. Each one is turned into a RangerBO so its chosen
            // reports can be compared.
            var bios = BinaryImage.GetList("IMAGESOURCETYPE=8");
            foreach (var bio in bios)
            {
                // Each record gets its own RangerBO, so matches returned in the list do not share
                // state.
                var rbo = RangerBO.Create();
                rbo.BinaryImageObject = bio;
                // A record with no image data is skipped, and no RangerBO for it is added to the
                // result.
                if (bio != null && bio.ImageData != null)
                {
                    using (var ms = new MemoryStream(bio.ImageData))
                    {
                        if (bio.ImageSourceType == (int)BinaryImage.ImageSourceTypes.Ranger)
                        {
                            try
                            {
                                rbo.ReadXml(ms);
                            }
                            catch (Exception)
                            {
                                // XML that cannot be read is retagged 11, but only in memory: this
                                // method never saves the record. The record is then skipped and
                                // is not checked for a match below.
                                bio.ImageSourceType = (int)BinaryImage.ImageSourceTypes.Unusable;
                                continue;
                            }
                        }
                        else if (bio.ImageSourceType == (int)BinaryImage.ImageSourceTypes.ScheduledReportFile)
                        {
                            // A record tagged 3 holds a ProcessingNeeded block first. It is read
                            // only to move the stream past it; its contents are discarded.
                            new ProcessingNeeded().ReadStream(ms);
                            // An ActionItems block follows only if bytes remain after the first
                            // block. A record holding just the first block loads no action items.
                            if (ms.Length > ms.Position)
                            {
                                ActionItems rai = new ActionItems();
                                rai.ReadStream(ms);
                                rbo.LoadActionItems(rai);
                            }
                        }
                    } // usign
                    foreach (var chosenReport in rbo.ReportsChoosen)
                    {
                        // The comparison is an exact, case-sensitive string match. Paths that
                        // differ only in case or separators do not match. A RangerBO is added once
                        // for every chosen report that matches, so it can appear more than once in
                        // the list.
                        if (chosenReport.ReportFilename == reportName)
                        {
                            resultList.Add(rbo);
                        }
                    }
                }
            }
            return resultList;
        }
        
        /// <summary>
        /// Modifies the path of each chosen report of this RangerBO that matches oldPath to newPath.
        /// The modified RangerBO needs to be resaved, including it's child objects so that binary images
        /// stored in non-standard formats are also modified with the new filename.
        /// 
        /// To get the RangerBO objects that contain a given path, use RangerBOsContainingReportName.
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="newPath"></param>
        public void ModifyChosenReportPath(string oldPath, string newPath)
        {
            foreach (var chosenReport in ReportsChoosen)
            {
                // Uses the same exact match as RangerBOsContainingReportName, so every entry found
                // there is renamed here. The change stays in memory until the object is saved
                // again.
                if (chosenReport.ReportFilename == oldPath)
                {
                    chosenReport.ReportFilename = newPath;
                }
            }
        }

        #region CommandObjects

        [Serializable]
        public class ReportFileExistsOnDataPortal : CommandWithArg<bool, RangerBO.ReportFileExistsOnDataPortal, String>
        {
            protected override void DataPortal_Execute()
            {
                // The full path is built and checked on the data portal side, so the file's
                // existence is tested where that code runs.
                string fullFilePath = MakeFullReportName(this._arg);
                this._result = File.Exists(fullFilePath);
            }
        }
        #endregion

    }
    
    /// <summary>
    /// This is a descriptive object for the criteria selection entitled
    /// "Previous xx-valued Transactions"
    /// </summary>
    [Serializable()]
    public class RangerDateData : IEquatable<RangerDateData>
    {
        private string _labelName = null;
        public string LabelName
        {
            get { return _labelName; }
            set { _labelName = value; }
        }
        private string _labelID = null;
        public string LabelID
        {
            get { return _labelID; }
            set { _labelID = value; }
        }

        private string _dataName = null;
        public string DataName
        {
            get { return _dataName; }
            set { _dataName = value; }
        }

        /// <summary>
        /// The DataName is not translated, but the Label is, if the Resources system has a translation
        /// for the label value entered.
        /// </summary>
        /// <param name="labelname"></param>
        /// <param name="dataname"></param>
        public RangerDateData(string labelname,string dataname)
        {
            // GetString returns null when the resources have no entry for this label. LabelID
            // keeps the untranslated key either way.
            LabelName = Properties.Resources.ResourceManager.GetString(labelname);
            LabelID = labelname;
            // DataName is passed through RangerBO.UppercaseTablename rather than translated, so it
            // stays the same in every culture.
            DataName = RangerBO.UppercaseTablename(dataname);
        }
        public RangerDateData()
        {
            LabelName = null;
            DataName = null;
        }

        public bool Equals(RangerDateData other)
        {
            // Two instances count as equal when their LabelID values match. LabelName and DataName
            // are not compared.
            return LabelID == other.LabelID;
        }
    }
}
