/*
 * Holds the property accessors, validation rules, factory method and report-preparation helpers of
 * an editable object that collects report selections and drives Stimulsoft reports. Create builds
 * an instance through the data portal, where the rules are checked, then fills in defaults and
 * marks the object old. ResetSequence and ClearSequence fill the Sequence1–4, Dir1–4 and LabelName
 * values, which SetStimulsoftSequence later applies as sort and grouping on an StiReport.
 * StimulsoftRangeOn adds a filter clause and a readable label for one range to strings kept by the
 * caller. The other private helpers fill report variables, attach linked images as a related data
 * source, and scan query text for tables and site columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Csla;
using Csla.Data;
using Csla.Reflection;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Validation;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ValviVik.PrireZa.BOL.Ranger {
  /// <summary>
  /// RangerBO (editable root<see cref="TransactionableObject{T}"/> object).
  /// This is a generated <see cref="TransactionableObject{T}"/> base class.
  /// </summary>
  /// <remarks>
  /// The items of the collection are <see cref="RangerSelectionData"/> objects.
  /// \child <see cref="RangerSelectionData_List"/> Selected variables for reports / \item <see cref="RangerSelectionData_Info"/> Item in report variables (one variable included) / \child <see cref="Order_List"/> Order criterias
  /// </remarks>
  public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
  {
    #region property getters/setters
    public int IncludeNormal
    {
      get { return GetProperty(IncludeNormalProperty); }
      set { SetProperty(IncludeNormalProperty, value); }
    }

    /// <summary>
    /// FreeFormLabel.
    /// </summary>
    public string FreeFormLabel
    {
      get { return GetProperty(FreeFormLabelProperty); }
      set { SetProperty(FreeFormLabelProperty, value); }
    }

    public string FreeFormCrystal
    {
      get { return GetProperty(FreeFormCrystalProperty); }
      set { SetProperty(FreeFormCrystalProperty, value); }
    }

    /// <summary>
    /// OneTime.
    /// </summary>
    public int OneTime
    {
      get { return GetProperty(OneTimeProperty); }
      set { SetProperty(OneTimeProperty, value); }
    }
    public int OneTimePendingOrder
    {
      get { return GetProperty(OneTimePendingOrderProperty); }
      set { SetProperty(OneTimePendingOrderProperty, value); }
    }

    /// <summary>
    /// WoTransConsignment.
    /// </summary>
    public int WoTransConsignment
    {
      get { return GetProperty(WoTransConsignmentProperty); }
      set { SetProperty(WoTransConsignmentProperty, value); }
    }

    /// <summary>
    /// Weeks.
    /// </summary>
    public int? Weeks
    {
      get { return GetProperty(WeeksProperty); }
      set { SetProperty(WeeksProperty, value); }
    }

    /// <summary>
    /// ReceivedStatus.
    /// </summary>
    public int ReceivedStatus
    {
      get { return GetProperty(ReceivedStatusProperty); }
      set { SetProperty(ReceivedStatusProperty, value); }
    }

    /// <summary>
    /// Days.
    /// </summary>
    public int? Days
    {
      get { return GetProperty(DaysProperty); }
      set { SetProperty(DaysProperty, value); }
    }

    /// <summary>
    /// TransferStatus.
    /// </summary>
    public int TransferStatus
    {
      get { return GetProperty(TransferStatusProperty); }
      set { SetProperty(TransferStatusProperty, value); }
    }


    /// <summary>
    /// InactiveLots.
    /// </summary>
    public bool? InactiveLots
    {
      get { return GetProperty(InactiveLotsProperty); }
      set { SetProperty(InactiveLotsProperty, value); }
    }

    /// <summary>
    /// UserReportNo.
    /// </summary>
    public int UserReportNo
    {
      get { return GetProperty(UserReportNoProperty); }
      set { SetProperty(UserReportNoProperty, value); }
    }
    
    /// <summary>
    /// EmployeeRedFlag.
    /// </summary>
    public int EmployeeRedFlag
    {
      get { return GetProperty(EmployeeRedFlagProperty); }
      set { SetProperty(EmployeeRedFlagProperty, value); }
    }

    /// <summary>
    /// ItemRedFlag.
    /// </summary>
    public int ItemRedFlag
    {
      get { return GetProperty(ItemRedFlagProperty); }
      set { SetProperty(ItemRedFlagProperty, value); }
    }

    /// <summary>
    /// User1RedFlag.
    /// </summary>
    public int User1RedFlag
    {
      get { return GetProperty(User1RedFlagProperty); }
      set { SetProperty(User1RedFlagProperty, value); }
    }

    /// <summary>
    /// User2RedFlag.
    /// </summary>
    public int User2RedFlag
    {
      get { return GetProperty(User2RedFlagProperty); }
      set { SetProperty(User2RedFlagProperty, value); }
    }

    /// <summary>
    /// User3RedFlag.
    /// </summary>
    public int User3RedFlag
    {
      get { return GetProperty(User3RedFlagProperty); }
      set { SetProperty(User3RedFlagProperty, value); }
    }

    /// <summary>
    /// User4RedFlag.
    /// </summary>
    public int User4RedFlag
    {
      get { return GetProperty(User4RedFlagProperty); }
      set { SetProperty(User4RedFlagProperty, value); }
    }

    /// <summary>
    /// User5RedFlag.
    /// </summary>
    public int User5RedFlag
    {
      get { return GetProperty(User5RedFlagProperty); }
      set { SetProperty(User5RedFlagProperty, value); }
    }

    /// <summary>
    /// User6RedFlag.
    /// </summary>
    public int User6RedFlag
    {
      get { return GetProperty(User6RedFlagProperty); }
      set { SetProperty(User6RedFlagProperty, value); }
    }
   
    /// <summary>
    /// Derived from the attached BinaryImageObject, so it has no setter; it yields null when no
    /// image object is attached.
    /// </summary>
    public int? BinaryImageNo
    {
      get 
      {
        if (BinaryImageObject != null)
        {
          return BinaryImageObject.BinaryImageNo;
        }
        return null;
      }
     }

    /// <summary>
    /// Plain auto-property: changing it raises no property-changed notification and runs no rules.
    /// </summary>
    public BinaryImage BinaryImageObject { get; set; }
    
    public string SomeSelectionFormula{ get; set; }

    #endregion

    #region client only properties
    /// <summary>
    /// These client-side label settings keep their values in private fields and raise
    /// PropertyHasChanged under the property's name, so bound views and rules keyed on that name
    /// see the change.
    /// </summary>
    public int NumberOfLabels 
    { 
      get { return _numberOfLabels; } 
      set { _numberOfLabels = value; PropertyHasChanged("NumberOfLabels"); }
    }

    public int StartingLabel
    {
      get { return _startingLabel; }
      set { _startingLabel = value; PropertyHasChanged("StartingLabel"); }
    }

    public int? BinLabelBatchID
    {
      get { return _binLabelBatchID; }
      set { _binLabelBatchID = value; PropertyHasChanged("BinLabelBatchID"); }
    }

    /// <summary>
    /// The PO number properties below are plain field wrappers: unlike the label settings above,
    /// they raise no change notification.
    /// </summary>
    public int StartingPONumber
    {
      get { return _startingPONumber; }
      set { _startingPONumber = value; }
    }

    public int EndingPONumber
    {
      get { return _endingPONumber; }
      set { _endingPONumber = value; }
    }

    public int PONumber
    {
      get { return _pONumber; }
      set { _pONumber = value; }
    }

    public List<int> POSelectList
    {
      get { return _poSelectList; }
      set { _poSelectList = value; }
    }

    /// <summary>
    /// Created together with the object, so POSelectList is non-null until a caller assigns null.
    /// </summary>
    private List<int> _poSelectList = new List<int>();
    // guid used for identification.
    private Guid _guid = Guid.NewGuid();

    public string OneItemKey{get; set;}
    public string DataRestriction { get; set; }
    public bool EnforceSiteFiltering { get; set; }
    public string SiteFilterEmployeeID { get; set; }
    #endregion

    #region constructor
    /// <summary>
    /// Private, so instances come from the Create factory; IEditableObject handling is switched off
    /// for this object.
    /// </summary>
    private RangerBO()
    { 
      /* require use of factory method */
      DisableIEditableObject = true;
    }
    #endregion
    #region ICSLAValidation stuff

    /// <summary>
    ///   The id value to use for validation generation.
    /// </summary>
    protected override object GetIdValue()
    {
      // The per-instance guid serves as the identity value, because the object has no database key
      // of its own.
      return _guid;
    }
    #endregion

    #region Rules
    #region Days
    /// <summary>
    /// A negative Days value gives a Warning rather than an Error, so it is reported but does not
    /// make the object invalid.
    /// </summary>
    protected static bool ValidDays(RangerBO target, Csla.Validation.RuleArgs e)
    {
      bool retVal = true;
      // When Days is null the lifted comparison null < 0 is false, so an unset value passes.
      if (target.Days < 0)
      {
        e.Description = "Days value is normally positive";
        e.Severity = Csla.Validation.RuleSeverity.Warning;
        retVal = false;
      }
      return retVal;
    }
    #endregion
    #region sequential consigment stuff
    /// <summary>
    /// An empty or null EPC value passes; any other value must be hexadecimal only, and its length
    /// is limited separately by the 24-character rule in AddBusinessRules.
    /// </summary>
    protected static bool ValidRFIDEPCValue(RangerBO target, Csla.Validation.RuleArgs e)
    {
      bool retVal = true;
      if (!string.IsNullOrEmpty(target.RFIDEPCValue))
      {
        string input = target.RFIDEPCValue;
        // Anchored at both ends, so a single character outside 0-9, a-f or A-F fails the whole
        // value; for example "1A2b" passes and "1A2G" fails.
        Match m = Regex.Match(input, @"^[a-fA-F0-9]+$");
        retVal = m.Success;
        if (!retVal)
        {
          e.Description = "EPC can only contain characters 0-9,A-F";
          e.Severity = RuleSeverity.Error;
        }

      }
      return retVal;
    }
    /// <summary>
    /// Public and typed on object: it reads the checked value by reflection, using the rule's
    /// property name, so it can be attached to any object that has such a property.
    /// </summary>
    public static bool ValidRFIDPrefixValue(object target, Csla.Validation.RuleArgs e)
    {
      // The property value is turned into text before checking, so a value of another type is
      // validated through its string form.
      string input = ValviVik.PrireZa.Util.ReflectHelper.GetPropertyValue(target, e.PropertyName).ToString();
      bool success = true;
      if (!string.IsNullOrEmpty(input))
      {
        StringBuilder reason = new StringBuilder();
        bool is12 = false;

        // Both checks run and their messages are joined, so one description can report both
        // failures.
        if (input.Length > 12)
        {
          is12 = true;
          reason.Append("EPC Prefix must be less than 12 characters");
          e.Severity = RuleSeverity.Error;
        }
        Match m = Regex.Match(input, @"^[a-fA-F0-9]+$");
        bool good = m.Success;
        if (!good)
        {
          // For a 13-character value containing "G", the description reads "EPC Prefix must be
          // less than 12 characters and EPC can only contain characters 0-9,A-F".
          reason.Append(string.Format("{0}EPC can only contain characters 0-9,A-F", is12 ? " and " : string.Empty));
          e.Severity = RuleSeverity.Error;
        }
        e.Description = reason.ToString();
        // A value passes only when it is hexadecimal and at most 12 characters long; a
        // 12-character hex value such as "ABCDEF012345" passes.
        success = good && !is12;
      }

      return success;
    }
    #endregion
    #region AddBusinessRules
    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();
      // The generic AddRule form passes the typed RangerBO to each rule; each rule is tied to the
      // property name whose change triggers it.
      ValidationRules.AddRule<RangerBO>(ValidDays, "Days");
      ValidationRules.AddRule<RangerBO>(ValidRFIDEPCValue, "RFIDEPCValue");
      // RFIDEPCValue therefore has two rules: the hex-character check above and a 24-character
      // maximum from the CSLA common rules.
      ValidationRules.AddRule(CommonRules.StringMaxLength, new CommonRules.MaxLengthRuleArgs("RFIDEPCValue", 24));
      ValidationRules.AddRule<RangerBO>(ValidRFIDPrefixValue, "RFIDEPCPrefix");
    }
    #endregion
    #endregion
    #region DataPortal Create
    /// <summary>
    /// Runs when DataPortal.Create builds the object, so broken rules are recorded before Create
    /// assigns its defaults.
    /// </summary>
    protected override void DataPortal_Create()
    {
      //run the rules and markup any errors in the new object
      ValidationRules.CheckRules();
    }
    #endregion
    #region Factory Methods
    /// <summary>
    /// The factory method used to create a new object.
    /// </summary>
    [RunLocal]
    public static RangerBO Create()
    {
      // Every default below is assigned after the data portal create step, so these assignments
      // can trigger rules again through SetProperty.
      RangerBO returnObject = DataPortal.Create<RangerBO>();
      returnObject.IsWarehouse = false;
      returnObject.Printer = Properties.Resources.IDS_DEFAULTPRINTERFORREPORT;
      // Resets From, To, LabelName, the four sequences and the sort directions before the other
      // defaults are set.
      returnObject.ClearSequence();
      returnObject.BinConsignment = 0;
      returnObject.GaugeType = 0;
      returnObject.Consignment = 0;
      returnObject.IncludeNormal = 0;
      returnObject.OneTime = 0;
      returnObject.OneTimePendingOrder = 0;
      // New objects start filtered to received pending orders; SectionId -1 and null Weeks, Days
      // and InactiveLots mark those selections as unset.
      returnObject.ReceivedStatus = (int)PendingOrderReceivedStatus.Received;
      returnObject.SectionId = -1;
      returnObject.Weeks = null;
      returnObject.Days = null;
      returnObject.InactiveLots = null;
      returnObject.DateSelectionType = Properties.Resources.IDS_SPECIFY;
      returnObject.NumberOfLabels = 1;
      returnObject.StartingLabel = 1;
      returnObject.BinLabelBatchID = 0;
      returnObject.NoSort = false;
      // Called last, so the object leaves Create marked old and clean even though every default
      // above went through SetProperty.
      returnObject.MarkOld();
      return returnObject;
    }
    #endregion
    #region Sequence stuff

    /// <summary>
    /// Reset the report sequence.
    /// </summary>
    public void ResetSequence(SelDataClass SDC, RangerSelectionData RS)
    {
      // Copies the label, the four data names and the four directions from one selection entry;
      // only the first sequence also takes the entry's type.
      LabelName = RS.LabelName;
      Sequence1 = RS.DataName;
      Sequence1Type = RS.Type;
      Sequence2 = RS.DataName2;
      Sequence3 = RS.DataName3;
      Sequence4 = RS.DataName4;
      Dir1 = RS.Dir;
      Dir2 = RS.Dir2;
      Dir3 = RS.Dir3;
      Dir4 = RS.Dir4;
    }

    /// <summary>
    /// With resetFromTo true, the range bounds are cleared to empty strings before the sequence is
    /// copied; with false they keep their current values.
    /// </summary>
    public void ResetSequence(SelDataClass SDC, RangerSelectionData RS, bool resetFromTo)
    {
      if (resetFromTo)
      {
        From = string.Empty;
        To = string.Empty;
      }
      ResetSequence(SDC, RS);
    }

    /// <summary>
    /// Clear the report sequence.
    /// </summary>
    public void ClearSequence()
    {
      // Here the bounds become null, whereas the ResetSequence overload clears them to empty
      // strings; both count as no bound for string.IsNullOrEmpty checks.
      From = null;
      To = null;

      LabelName = string.Empty;
      Sequence1 = null;
      Sequence2 = null;
      Sequence3 = null;
      Sequence4 = null;

      // Every level falls back to ascending, so a later sort built from Dir1 gives "ASC" until a
      // direction is set.
      Dir1 = RSort.Ascending;
      Dir2 = RSort.Ascending;
      Dir3 = RSort.Ascending;
      Dir4 = RSort.Ascending;
    }
    #endregion
    /// <summary>
    /// Fix table name.
    /// </summary>
    public static string UppercaseTablename(string ccIn)
    {
      string ccRet = ccIn;
      string tablecc;

      // Only the part before the first dot is uppercased and the rest is kept as given; for
      // example "items.Code" becomes "ITEMS.Code".
      int report_index = ccRet.IndexOf(".");
      
      if (report_index > -1)
      {
        tablecc = ccRet.Substring(0, report_index).ToUpperInvariant() + ccIn.Substring(report_index, ccIn.Length - report_index);
      }
      else
      {
        // Without a dot the input is returned unchanged; an empty string also takes this path,
        // because IndexOf returns -1.
        return ccRet;
      }
      return tablecc; 
    }

    /// <summary>
    /// Is report file name existing.
    /// </summary>
    /// <param name="Nameout">Filename out.</param>
    /// <param name="NameIn">Filename in.</param>
    /// <returns>True is name exists. Otherwise false.</returns>
    public static bool FullReportNameExists(ref string Nameout, string NameIn)
    {
      // Nameout receives the full name even when the file does not exist, so the caller can still
      // use the built path.
      Nameout = MakeFullReportName(NameIn);
      return File.Exists(Nameout);
    }

    /// <summary>
    /// Get custom path.
    /// </summary>
    /// <returns>Path.</returns>
    public static string GetCustomPath()
    {
      // An empty setting gives the "Custom" folder under the data path; a relative setting is
      // resolved against the data path; a rooted setting is used as it is.
      string custompath = GlobalSettingsCache.CustomPath;
      if (string.IsNullOrEmpty(custompath))
      {
        custompath = Path.Combine(GlobalSettingsCache.DataPath, "Custom");
      }
      else
      {
        // For example, a data path "Data" with a custom setting "Rpt" gives "Data\Rpt", while an
        // absolute custom path is returned unchanged.
        if (!Path.IsPathRooted(custompath))
        {
          custompath = Path.Combine(GlobalSettingsCache.DataPath, custompath);
        }
      }
      return custompath;
    }

    /// <summary>
    /// Rerender change.
    /// </summary>
    public void ReportListChanged()
    {
      // Raises a change notification under the name "ReportsChoosen" so listeners bound to that
      // name refresh their view of the chosen reports.
      OnPropertyChanged("ReportsChoosen");
    }

    public void AddChecksList(ChecksSaver saver)
    {
      // Selection names must be unique in SelectionList; adding a second saver with the same name
      // throws instead of adding it.
      if (GetChecksList(saver.SelectionName) != null)
      {
        throw new InvalidOperationException(string.Format(@"Selection {0} already in list", saver.SelectionName));
      }
      SelectionList.Add(saver);
    }

    public ChecksSaver GetChecksList(string name)
    {
      foreach (var cs in SelectionList)
      {
        // Culture-aware and case-sensitive comparison: the first saver whose name compares equal
        // is returned, and null means no match.
        if (string.Compare(name, cs.SelectionName) == 0)
        {
          return cs;
        }
      }
      return null;
    }
    #region Stimulsoft
    public string StimulsoftReport
    {
      get { return GetProperty(StimulsoftReportProperty); }
      set { SetProperty(StimulsoftReportProperty, value); }
    }

    public bool RenderedInWeb { get; set; }
    
    /// <summary>
    /// A report counts as Stimulsoft as soon as StimulsoftReport holds any non-empty text;
    /// IsCrystal below does the same test on CrystalRptRequest.
    /// </summary>
    public bool IsStimulsoft { get { return !string.IsNullOrEmpty(StimulsoftReport); } }


    public string CrystalRptRequest
    {
      get { return GetProperty(CrystalRptRequestProperty); }
      set { SetProperty(CrystalRptRequestProperty, value); }
    }

    public bool IsCrystal { get { return !string.IsNullOrEmpty(CrystalRptRequest); }}

    /// <summary>
    /// Name of the data source used in the report.
    /// </summary>
    private string StiDataName { get {return RptDialog.ToString(); }}

    /// <summary>
    /// The parameter shadows the string property of the same name, so StimulsoftReport in this
    /// method is the StiReport object.
    /// </summary>
    private void SetupLinkedFiles(StiReport StimulsoftReport)
    {
      // Linking is driven by four report variables; it runs only when LinkFileType exists and has
      // a value.
      if (StimulsoftReport.Dictionary.Variables["LinkFileType"] != null && !string.IsNullOrEmpty(((StiVariable)StimulsoftReport.Dictionary.Variables["LinkFileType"]).Value))
      {
        string linkType = ((StiVariable)StimulsoftReport.Dictionary.Variables["LinkFileType"]).Value;
        string linkField = ((StiVariable)StimulsoftReport.Dictionary.Variables["LinkFileField"]).Value;
        string linkPrintCode = ((StiVariable)StimulsoftReport.Dictionary.Variables["LinkFilePrintCode"]).Value;
        string linkControlName = ((StiVariable)StimulsoftReport.Dictionary.Variables["LinkFileControlName"]).Value;

        // All four settings must be non-null before any linked files are read.
        if (linkType != null && linkField != null && linkPrintCode != null && linkControlName != null)
        {
          // Selects the linked files whose table type and print codes match the report's
          // variables.
          var images = LinkedFiles.GetList("TableType = {0} AND PrintCodes = {1}", string.Empty, linkType,   linkPrintCode);
          if (images != null)
          {
            DataTable table = new DataTable("Images");
            table.Columns.Add("ImageID", typeof(System.String));
            table.Columns.Add("ImageData", typeof(System.Byte[]));

            foreach (LinkedFiles image in images)
            {
              // Each file is re-encoded as PNG bytes so that the image column holds a single
              // uniform format. The Image object is disposed once its bytes are saved.
              using (Image img = Image.FromFile(image.FileName, true))
              using (var ms = new MemoryStream())
              {
                img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                table.Rows.Add(image.KeyName, ms.ToArray());
              }

            }

            // With no rows, nothing is registered and the report is left as loaded.
            if (table.Rows.Count > 0)
            {
              StimulsoftReport.RegData("Images", "Images", table);
              StimulsoftReport.Dictionary.Synchronize();
              // The Images table is the parent and the report's first data source the child,
              // joined on ImageID = the field named by LinkFileField, so each child row can reach
              // its image bytes through the relation.
              StimulsoftReport.Dictionary.Relations.Add(new StiDataRelation("ImageRelation",
                StimulsoftReport.Dictionary.DataSources["Images"],
                StimulsoftReport.Dictionary.DataSources[0],
                new string[] { "ImageID" },
                new string[] { linkField }));

              var component = StimulsoftReport.GetComponentByName(linkControlName) as StiImage;
              if (component != null)
              {
                // The image control reads ImageData through the relation, for a column path of the
                // form "<first source>.ImageRelation.ImageData".
                component.DataColumn = string.Format("{0}.ImageRelation.ImageData", StimulsoftReport.DataSources[0].Name);
              }
              // Keeps all registered data in the report's cache once the image table has been
              // added.
              StimulsoftReport.CacheAllData = true;
            }
          }
        }      
      }
    }

    /// <summary>
    /// Returns the first word after the first "FROM " in the query, or an empty string; the search
    /// is case-sensitive.
    /// </summary>
    private string GetParentTableFromSQL(string QueryString)
    {
      StringBuilder table = new StringBuilder();
      // An index of 0 is treated like not found, so a query that starts with "FROM " gives an
      // empty result.
      int fromIdx = QueryString.IndexOf("FROM ");
      if (fromIdx > 0)
      {
        bool eot=false;
        int idx = fromIdx + 5;
        while (!eot && idx < QueryString.Length)
        {
          string Chr = QueryString.Substring(idx, 1);
          // Characters are read up to the next space, CR, LF or the end of the text; for "SELECT *
          // FROM Items WHERE x" the result is "Items".
          if (!string.IsNullOrEmpty(Chr) && Chr != " " && Chr != "\r"  && Chr != "\n")
          {
            table.Append(Chr);
            idx++;
          }
          else
          {
            eot = true;
          }
        }
      }
      return table.ToString();
    }

    /// <summary>
    /// Compares each mapped entity type's short name (the text after its last dot) with the query
    /// text.
    /// </summary>
    private List<string> GetTablesInSQL(string QueryString)
    {
      List<string> tableList = new List<string>();
      List<string> tmpTableList = DatabaseHelper.GetMappedEntityTypes();
      foreach (var item in tmpTableList)
      {
        string tab = item.Split('.').Last();
        // A name counts as present when a space comes right before it, ignoring case; being a
        // substring search, " Item" is also found inside " Items".
        if (QueryString.IndexOf(string.Format(" {0}", tab), StringComparison.CurrentCultureIgnoreCase) > -1)
        {
          tableList.Add(tab);
        }
      }
      return tableList;
    }

    /// <summary>
    /// For each table found in the query, returns every column whose name contains "SiteID" in any
    /// case, in the form "Table.Column".
    /// </summary>
    private List<string> GetSiteFieldsFromSQL(string QueryString)
    {
      List<string> columnList = new List<string>();

      List<string> tableList = GetTablesInSQL(QueryString);

      foreach (var item in tableList)
      {
        // The table name is turned into a type name in the ValviVik.PrireZa.Data namespace of the
        // CMDATA assembly before its columns are read.
        ColumnInfoCollection columns = DatabaseHelper.GetColumnInfoCollection(Type.GetType(string.Format("ValviVik.PrireZa.Data.{0}, CMDATA", item)));

        foreach (var colItem in columns.Columns)
        {
          if (colItem.ColumnName.IndexOf ("SiteID", StringComparison.CurrentCultureIgnoreCase) >= 0)
          {
            columnList.Add(string.Format("{0}.{1}", item, colItem.ColumnName));
          }
        }
      }
      return columnList;
    }

    /// <summary>
    /// Adds one range test to selection and a readable text to label, both held by the caller; with
    /// an empty labelname, or with both bounds empty, neither string changes.
    /// </summary>
    private void StimulsoftRangeOn(string labelname, string dataName, ValviVik.Crystal.Interface.RType theType, string from, string to, ref string label, ref string selection, string baseRptName)
    {
      if (!string.IsNullOrEmpty(labelname))
      {
        bool doFrom = !string.IsNullOrEmpty(from);
        bool doTo = !string.IsNullOrEmpty(to);
        string quote = string.Empty;
        // String-typed fields are always quoted; for other types the quote is chosen per bound
        // below.
        if(theType == ValviVik.Crystal.Interface.RType.String)
          quote = "'";
        // Single quotes in the bounds are doubled for the selection text, while the label keeps
        // the values as typed.
        string safeFrom = doFrom ? from.Replace("'", "''") : from;
        string safeTo = doTo ? to.Replace("'", "''") : to;
        string fromQuote = quote;
        string toQuote = quote;
        // For non-string types, a bound that is not a plain decimal number is quoted; for example
        // from "5" stays 5, while from "A1" becomes 'A1'.
        if (quote.Length == 0)
        {
          if (doFrom && !IsNumericLiteral(from))
            fromQuote = "'";
          if (doTo && !IsNumericLiteral(to))
            toQuote = "'";
        }

        if (doFrom || doTo)
        {

          // Each new range is joined to earlier ones with AND.
          if (!string.IsNullOrEmpty(selection))
          {
            selection += " AND ";
          }
          if (doFrom)
          {
            // A from value of "Null" or "Not Null" (any case) becomes an IS NULL or IS NOT NULL
            // test, and the to bound is then dropped.
            if(string.Compare(from, "Null", StringComparison.OrdinalIgnoreCase)==0)
            {
              selection += string.Format("{0} IS NULL", dataName);
              doTo = false;
              to = string.Empty;
            }
            else if(string.Compare(from, "Not Null", StringComparison.OrdinalIgnoreCase)==0)
            {
              selection += string.Format("{0} IS NOT NULL", dataName);
              doTo = false;
              to = string.Empty;
            }
            else if (doTo)
              selection += string.Format("{0} >= {2}{1}{2} AND ", dataName, safeFrom, fromQuote);
            else
              selection += string.Format("{0} = {2}{1}{2}", dataName, safeFrom, fromQuote);

            // Label example: labelname "Qty", from "5", to "10" gives "Qty >= 5" here and " <= 10"
            // below, giving "Qty >= 5 <= 10".
            if (!string.IsNullOrEmpty(label))
            {
              label += ", ";
            }
            if (doFrom)
            {
              if (doTo)
                label += string.Format("{0} >= {1}", labelname, from);
              else
                label += string.Format("{0} = {1}", labelname, from);
            }
          }
          // The upper bound ends the clause started by ">= ... AND " above, or stands alone when
          // there is no lower bound.
          if (doTo)
          {
            // For string fields a "z" is appended to the upper bound so values that start with it
            // still fall inside; for example to "C" gives <= 'Cz', which admits "Cab".
            string zchr = "";
            if (theType == ValviVik.Crystal.Interface.RType.String)
              zchr += "z";
            // For a string field "T.Name" with from "A" and to "C", the complete text is "T.Name
            // >= 'A' AND T.Name <= 'Cz'".
            selection += string.Format("{0} <= {2}{1}{3}{2}", dataName, safeTo, toQuote, zchr);

            if (doFrom)
            {
              // With a lower bound the upper bound goes onto the same label entry; otherwise it
              // starts a new comma-separated entry.
              label += string.Format(" <= {0}{1}", to, zchr);
            }
            else
            {
              if (!string.IsNullOrEmpty(label))
              {
                label += ", ";
              }
              label += string.Format("{0} <= {1}{2}", labelname, to, zchr);
            }
          }
        }
      }
    }

    /// <summary>
    /// Uses the invariant culture and allows only surrounding spaces, a leading sign and a decimal
    /// point; "-3.5" counts as numeric, while "1,000" and "1e3" do not.
    /// </summary>
    private static bool IsNumericLiteral(string value)
    {
      decimal number;
      return decimal.TryParse(value,
        NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
        CultureInfo.InvariantCulture, out number);
    }

    /// <summary>
    /// Looks up the field name and type for the given label in the selection data of the current
    /// SectionId, then builds the range from them.
    /// </summary>
    public void StimulsoftRangeOn(string labelname, string from, string to, ref string label, ref string selection, string baseRptName)
    { 
        SelDataClass SDC = new SelDataClass();
        SDC.LoadForSection(SectionId);
        
        RangerSelectionData RS = SDC.RangerSelectionDataFromLabelName(labelname);
        StimulsoftRangeOn(labelname, RS.DataName, RS.Type, from, to, ref label, ref selection, baseRptName);
    }

    private void SetStimulsoftParameter(StiReport StimulsoftReport, string param, string value)
    {
      // this.StimulsoftReport is the string property, not the parameter, so variables are written
      // only when that string is non-null; variables missing from the report are skipped without
      // error.
      if (this.StimulsoftReport != null)
      {
        var variable = StimulsoftReport.Dictionary.Variables[param];
        if (variable != null)
        {
          variable.Value = value;
        }
      }
    }

    /// <summary>
    /// Applies Sequence1 as the sort of the first data band and binds GroupHeader0..3 to
    /// Sequence1..4. Each non-empty sequence must have the form "Table.Field" when the matching group header
    /// exists, because parts[1] is read without a check. A group header also requires a
    /// GroupHeaderTextN component whenever the field exists in the first data source.
    /// </summary>
    private void SetStimulsoftSequence(StiReport StimulsoftReport, ref string label)
    {
      // Sequencing needs both a first sequence and a label; otherwise neither the label nor the
      // report is changed.
      if (!string.IsNullOrEmpty(Sequence1) && !string.IsNullOrEmpty(LabelName))
      {
        LabelAppend(Properties.Resources.IDS_BY + " " + LabelName, ref label);

        if (StimulsoftReport != null)
        {
          // Only the first data band found among the report's components receives the sort.
          var b = StimulsoftReport.GetComponents();
          StiDataBand db = null;
          foreach (StiComponent sc in b)
          {
            if (sc.ComponentId == StiComponentId.StiDataBand)
            {
              db = sc as StiDataBand;
              break;
            }
          }
          if (db != null)
          {
            // OneItemKey is sorted like ascending; any other direction gives descending.
            String dir = (Dir1 == ValviVik.Crystal.Interface.RSort.Ascending || Dir1 == RSort.OneItemKey) ? "ASC" : "DESC";
            // The sort entry pairs the direction with the field's column name, with dots turned
            // into underscores; for example "Items.Code" gives { "ASC", "Items_Code" }.
            db.Sort = new string[] { dir, Sequence1.Replace('.', '_') };
          }

          // GroupHeader0 needs no separate sequence check, because the outer test already ensures
          // Sequence1 is non-empty.
          var gh0 = StimulsoftReport.GetComponentByName("GroupHeader0") as StiGroupHeaderBand;
          if (gh0 != null)
          {
            var parts = Sequence1.Split('.');
            var fieldName = parts[1];
            // Grouping is set only when the field exists in the first data source; otherwise the
            // header keeps its designed condition.
            if(StimulsoftReport.DataSources[0].GetColumnIndex(fieldName)>-1)
            {                
              // The condition and header text are expressions of the form "{<data name>.<field>}",
              // where the data name comes from RptDialog.
              gh0.Condition = new StiGroupConditionExpression(string.Format(@"{{{0}.{1}}}", StiDataName, fieldName));
              var csTextTitle = StimulsoftReport.GetComponentByName("GroupHeaderText0") as StiText;
              csTextTitle.Text = string.Format(@"{{{0}.{1}}}", StiDataName, Sequence1.Split('.')[1]);
            }
          }
          var gh1 = StimulsoftReport.GetComponentByName("GroupHeader1") as StiGroupHeaderBand;
          if (gh1 != null && !string.IsNullOrEmpty(Sequence2))
          {
            var parts = Sequence2.Split('.');
            var fieldName = parts[1];
            if (StimulsoftReport.DataSources[0].GetColumnIndex(fieldName) > -1)
            {
              gh1.Condition = new StiGroupConditionExpression(string.Format(@"{{{0}.{1}}}", StiDataName, fieldName));
              var csTextTitle = StimulsoftReport.GetComponentByName("GroupHeaderText1") as StiText;
              csTextTitle.Text = string.Format(@"{{{0}.{1}}}", StiDataName, Sequence2.Split('.')[1]);
            }
          }
          var gh2 = StimulsoftReport.GetComponentByName("GroupHeader2") as StiGroupHeaderBand;
          if (gh2 != null && !string.IsNullOrEmpty(Sequence3))
          {
            var parts = Sequence3.Split('.');
            var fieldName = parts[1];
            if (StimulsoftReport.DataSources[0].GetColumnIndex(fieldName) > -1)
            {
              gh2.Condition = new StiGroupConditionExpression(string.Format(@"{{{0}.{1}}}", StiDataName, fieldName));
              var csTextTitle = StimulsoftReport.GetComponentByName("GroupHeaderText2") as StiText;
              csTextTitle.Text = string.Format(@"{{{0}.{1}}}", StiDataName, Sequence3.Split('.')[1]);
            }
          }
          var gh3 = StimulsoftReport.GetComponentByName("GroupHeader3") as StiGroupHeaderBand;
          if (gh3 != null && !string.IsNullOrEmpty(Sequence4))
          {
            var parts = Sequence4.Split('.');
            var fieldName = parts[1];
            if (StimulsoftReport.DataSources[0].GetColumnIndex(fieldName) > -1)
            {
              gh3.Condition = new StiGroupConditionExpression(string.Format(@"{{{0}.{1}}}", StiDataName, fieldName));
              var csTextTitle = StimulsoftReport.GetComponentByName("GroupHeaderText3") as StiText;
              csTextTitle.Text = string.Format(@"{{{0}.{1}}}", StiDataName, Sequence4.Split('.')[1]);
            }
          }
        }

      }
    }


    /// <summary>
    /// Maps the first six user table entries to report variables User1Label to User6Label, so index
    /// 0 fills User1Label; unused or unnamed entries leave the report's default.
    /// </summary>
    private void SetStimulsoftUserLabels(StiReport StimulsoftReport)
    {
      UserTableInfoList userLabels = UserTableInfoList.GlobalList;
      for (int i = 0; i < 6; i++)
      {
        UserTableInfo userLabel = userLabels[i];
        if (userLabel != null && userLabel.IsUsed() && !string.IsNullOrEmpty(userLabel.Name))
        {
          string paramName = string.Format("User{0}Label", i + 1);
          SetStimulsoftParameter(StimulsoftReport, paramName, userLabel.Name);
        }
      }
    }


    private void SetStimulsoftHeaderAndFooter(StiReport StimulsoftReport)
    {
      // The report record is found by the StiReport's file name; with no record, the header and
      // footer variables are left as designed.
      Reports reportRecord = Reports.GetFirst("ReportFilename = {0}", string.Empty, StimulsoftReport.ReportFile);
      if (reportRecord != null)
      {
        if (!string.IsNullOrEmpty(reportRecord.ReportHeader))
        {
          SetStimulsoftParameter(StimulsoftReport, "CMHeader", reportRecord.ReportHeader);
        }

        if (!string.IsNullOrEmpty(reportRecord.ReportFooter))
        {
          SetStimulsoftParameter(StimulsoftReport, "CMFooter", reportRecord.ReportFooter);
        }
      }
    }


    /// <summary>
    /// All three values come from one time reading of DateTimeHelper.Now, so date, time and full
    /// timestamp agree; they are formatted with the standard "d", "T" and "G" patterns of the
    /// current culture.
    /// </summary>
    private void SetStimulsoftDatabaseDates(StiReport StimulsoftReport)
    {
      DateTime dbNow = DateTimeHelper.Now;
      // Override "today" with database server date.
      SetStimulsoftParameter(StimulsoftReport, "DatabaseToday", dbNow.ToString("d"));
      SetStimulsoftParameter(StimulsoftReport, "DatabaseTime", dbNow.ToString("T"));
      SetStimulsoftParameter(StimulsoftReport, "DatabaseNow", dbNow.ToString("G"));
    }

    #region RFID
    public string RFIDEPCPrefix
    {
      get
      {
        return GetProperty(RFIDEPCPrefixProperty);
      }
      set
      {
        SetProperty(RFIDEPCPrefixProperty, value);
      }
    }

    public string RFIDEPCValue
    {
      get
      {
        return GetProperty(RFIDEPCValueProperty);
      }
      set
      {
        SetProperty(RFIDEPCValueProperty, value);
      }
    }

    /// <summary>
    /// Flags stored as managed properties, so setting them goes through SetProperty like the other
    /// managed values of the object.
    /// </summary>
    public bool RFIDLabel
    {
      get
      {
        return GetProperty(RFIDLabelProperty);
      }
      set
      {
        SetProperty(RFIDLabelProperty, value);
      }
    }

    public bool RFIDPrintGenericLabel
    {
      get
      {
        return GetProperty(RFIDPrintGenericLabelProperty);
      }
      set
      {
        SetProperty(RFIDPrintGenericLabelProperty, value);
      }
    }

    /// <summary>
    /// Used for RFID Stimulsoft reports that only print a single label for a key.
    /// </summary>
    public string RFIDOneItemKey
    {
      get
      {
        return GetProperty(RFIDOneItemKeyProperty);
      }
      set
      {
        SetProperty(RFIDOneItemKeyProperty, value);
      }
    }

    /// <summary>
    /// Used for RFID Stimulsoft reports that only print a single label for a key.
    /// </summary>
    public short RFIDOneItemType
    {
      get
      {
        return GetProperty(RFIDOneItemTypeProperty);
      }
      set
      {
        SetProperty(RFIDOneItemTypeProperty, value);
      }
    }

    /// <summary>
    /// Used for RFID Stimulsoft reports that print multiple pages for specific item keys.
    /// </summary>
    public Dictionary<string, int> RFIDMultiItemKeys
    {
      // Maps each item key to a count; the dictionary itself is what is stored, so changing its
      // entries does not pass through SetProperty.
      get
      {
        return GetProperty(RFIDMultiItemKeysProperty);
      }
      set
      {
        SetProperty(RFIDMultiItemKeysProperty, value);
      }
    }

    #endregion
    #endregion
  }

}
