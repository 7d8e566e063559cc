using System;
using System.Collections.Generic;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Ranger
{
  /// <summary>
  /// One request to run a report: the report file, how it is delivered (print code, printer,
  /// e-mail address, output file), the selection formula and the ranger settings (RangerBO1)
  /// that build the report's selection from the criteria. A request whose ranger holds several
  /// chosen reports is walked with GetFirstCrrSingle/GetNextCrrSingle, one request per report.
  /// </summary>
  [Serializable()]
  public class CmReportRequest
  {
    #region Exceptions

    /// <summary>Thrown by CheckPO when a purchase order report has no PO number.</summary>
    [Serializable()]
    public class NullPO : Exception
    {
      public NullPO(string rptName)
        : base(string.Format("No purchase order number given for report {0}", rptName)) { }
    }

    /// <summary>Thrown by CheckPO when the PO number of a purchase order report has no PO.</summary>
    [Serializable()]
    public class BadPO : Exception
    {
      public BadPO(int poNumber)
        : base(string.Format("Purchase order {0} does not exist", poNumber)) { }
    }

    #endregion

    #region Fields

    private RangerBO _rangerBO1;
    private string _dataRestriction;
    private List<int> _poNumbers = new List<int>();
    private PrintCode _thePrintCode = PrintCode.PrintDefault;
    private bool _isPORequest;

    [NonSerialized()]
    private object _myViewer;

    // while walking the chosen reports: the request they came from and the index of this one
    private CmReportRequest _parent;
    private int _chosenIndex = -1;

    #endregion

    #region Constructors

    public CmReportRequest(string reportFile)
      : this(reportFile, PrintCode.PrintDefault, null)
    {
    }

    public CmReportRequest(string reportFile, string aSelectionFormula)
      : this(reportFile, PrintCode.PrintDefault, aSelectionFormula)
    {
    }

    public CmReportRequest(string reportFile, string aSelectionFormula, PrintCode printCode)
      : this(reportFile, printCode, aSelectionFormula)
    {
    }

    public CmReportRequest(string reportFile, string aSelectionFormula, PrintCode printCode, string printer)
      : this(reportFile, printCode, aSelectionFormula)
    {
      Printer = printer;
    }

    public CmReportRequest(string reportFile, string aSelectionFormula, string printer)
      : this(reportFile, PrintCode.PrintDefault, aSelectionFormula)
    {
      Printer = printer;
    }

    public CmReportRequest(string reportFile, PrintCode printCode)
      : this(reportFile, printCode, null)
    {
    }

    public CmReportRequest(string reportFile, PrintCode printCode, string aSelectionFormula)
    {
      RptName = reportFile;
      RptFriendlyName = reportFile;
      ThePrintCode = printCode;
      SelectionFormula = aSelectionFormula;
    }

    public CmReportRequest(string reportFile, PrintCode printCode, string aSelectionFormula, string eMailAddress)
      : this(reportFile, printCode, aSelectionFormula)
    {
      EMailAddress = eMailAddress;
    }

    public CmReportRequest(string reportFile, PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel)
      : this(reportFile, printCode, aSelectionFormula, eMailAddress)
    {
      RangeLabel = rangeLabel;
    }

    public CmReportRequest(string reportFile, PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel,
        string aFormula, string aValue)
      : this(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel)
    {
      AddFormula(aFormula, aValue);
    }

    public CmReportRequest(string reportFile, PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel,
        string aFormula, string aValue, string bFormula, string bValue)
      : this(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue)
    {
      AddFormula(bFormula, bValue);
    }

    public CmReportRequest(string reportFile, PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel,
        string aFormula, string aValue, string bFormula, string bValue, string cFormula, string cValue)
      : this(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue, bFormula, bValue)
    {
      AddFormula(cFormula, cValue);
    }

    /// <summary>
    /// A purchase order report (PO.Rpt) for one PO.
    /// </summary>
    public CmReportRequest(Int32 poNumber)
      : this(poNumber, PrintCode.POPrint)
    {
    }

    public CmReportRequest(Int32 poNumber, PrintCode printCode)
      : this(PORptName, printCode, null)
    {
      _isPORequest = true;
      PONumbers.Add(poNumber);
    }

    /// <summary>
    /// A purchase order report delivered the way the vendor takes orders: an EDI vendor gets it
    /// at its EDI address, an e-mail vendor at its e-mail address.
    /// </summary>
    public CmReportRequest(Int32 poNumber, Int16? orderMethod, string emailAddress, string ediEMailAddress, string customFormatFile)
      : this(poNumber, FromVendorDeliveryMethod(orderMethod.HasValue ? (ValviVik.PrireZa.BOL.Managers.OrderMethodType)orderMethod.Value : default(ValviVik.PrireZa.BOL.Managers.OrderMethodType)))
    {
      EMailAddress = ((ThePrintCode & PrintCode.Edi) != 0) ? ediEMailAddress : emailAddress;
      CustomFormatFile = customFormatFile;
    }

    /// <summary>
    /// Copy of a request for one of its ranger's chosen reports.
    /// </summary>
    private CmReportRequest(CmReportRequest parent, int chosenIndex)
    {
      _parent = parent;
      _chosenIndex = chosenIndex;
      _rangerBO1 = parent._rangerBO1;
      _dataRestriction = parent._dataRestriction;
      _poNumbers = new List<int>(parent._poNumbers);
      _thePrintCode = parent._thePrintCode;
      _isPORequest = parent._isPORequest;
      _myViewer = parent._myViewer;
      _formulas = new List<KeyValuePair<string, string>>(parent._formulas);
      SelectionFormula = parent.SelectionFormula;
      RangeLabel = parent.RangeLabel;
      Printer = parent.Printer;
      EMailAddress = parent.EMailAddress;
      OutputFileName = parent.OutputFileName;
      ExportFormat = parent.ExportFormat;
      CustomFormatFile = parent.CustomFormatFile;
      AgentDescription = parent.AgentDescription;
      Subject = parent.Subject;
      Message = parent.Message;
      IsForExport = parent.IsForExport;

      var chosen = parent._rangerBO1.ReportsChoosen[chosenIndex];
      RptName = chosen.ReportFilename;
      RptFriendlyName = string.IsNullOrEmpty(chosen.ReportFriendlyName) ? chosen.ReportFilename : chosen.ReportFriendlyName;
    }

    #endregion

    #region Properties

    /// <summary>The report of a purchase order request.</summary>
    public const string PORptName = "PO.Rpt";

    /// <summary>Report file name (as given: RangerBO.MakeFullReportName gives its path).</summary>
    public string RptName { get; set; }

    public string RptFriendlyName { get; set; }

    public PrintCode ThePrintCode
    {
      get { return _thePrintCode; }
      set { _thePrintCode = value; }
    }

    /// <summary>Selection formula that replaces the ranger's own selection.</summary>
    public string SelectionFormula { get; set; }

    /// <summary>Text of the report's RangeLabel formula, when the request gives one.</summary>
    public string RangeLabel { get; set; }

    public string Printer { get; set; }

    public string EMailAddress { get; set; }

    public string Subject { get; set; }

    public string Message { get; set; }

    public string OutputFileName { get; set; }

    public CmExportFormat ExportFormat { get; set; }

    public string CustomFormatFile { get; set; }

    /// <summary>What an agent log line calls this request.</summary>
    public string AgentDescription { get; set; }

    public bool IsForExport { get; set; }

    /// <summary>The viewer control the report is shown in (an ICmCrystalViewer).</summary>
    public object MyViewer
    {
      get { return _myViewer; }
      set { _myViewer = value; }
    }

    /// <summary>Purchase orders to print, one report run each.</summary>
    public List<int> PONumbers
    {
      get { return _poNumbers; }
    }

    /// <summary>
    /// The ranger settings the report's selection is built from. A request made without one
    /// gets a new RangerBO on first read.
    /// </summary>
    public RangerBO RangerBO1
    {
      get
      {
        if (_rangerBO1 == null)
        {
          _rangerBO1 = RangerBO.Create();
          if (_dataRestriction != null)
            _rangerBO1.DataRestriction = _dataRestriction;
          if (!string.IsNullOrEmpty(Printer))
            _rangerBO1.Printer = Printer;
          if (PONumbers.Count > 0)
            _rangerBO1.PONumber = PONumbers[0];
        }
        return _rangerBO1;
      }
      set
      {
        _rangerBO1 = value;
        if (_rangerBO1 != null && _dataRestriction != null)
          _rangerBO1.DataRestriction = _dataRestriction;
      }
    }

    /// <summary>
    /// Selection added to every report of the request (e.g. {CRIB.SITEID}='1'); kept on the
    /// ranger so its selection builders append it.
    /// </summary>
    public string DataRestriction
    {
      get { return _dataRestriction; }
      set
      {
        _dataRestriction = value;
        if (_rangerBO1 != null)
          _rangerBO1.DataRestriction = value;
      }
    }

    private List<KeyValuePair<string, string>> _formulas = new List<KeyValuePair<string, string>>();

    private void AddFormula(string formula, string value)
    {
      if (!string.IsNullOrEmpty(formula))
        _formulas.Add(new KeyValuePair<string, string>(formula, value));
    }

    #endregion

    #region Methods

    /// <summary>
    /// The print code of a purchase order sent by the vendor's order method.
    /// </summary>
    public static PrintCode FromVendorDeliveryMethod(ValviVik.PrireZa.BOL.Managers.OrderMethodType orderMethod)
    {
      switch (orderMethod)
      {
        case ValviVik.PrireZa.BOL.Managers.OrderMethodType.Edi:
          return PrintCode.Edi;
        case ValviVik.PrireZa.BOL.Managers.OrderMethodType.Email:
          return PrintCode.eMail;
        case ValviVik.PrireZa.BOL.Managers.OrderMethodType.Printer:
          return PrintCode.Printer;
        default:
          return PrintCode.POPrint;
      }
    }

    /// <summary>
    /// A purchase order request must name a PO (NullPO) that exists (BadPO).
    /// </summary>
    public void CheckPO()
    {
      bool isPO = _isPORequest
        || (ThePrintCode & (PrintCode.POPrint | PrintCode.POSave | PrintCode.POP)) != 0;
      if (!isPO) return;
      int poNumber = (_rangerBO1 != null && _rangerBO1.PONumber > 0) ? _rangerBO1.PONumber
        : (PONumbers.Count > 0 ? PONumbers[0] : 0);
      if (poNumber <= 0)
        throw new NullPO(RptName);
      if (PO.Get(poNumber) == null)
        throw new BadPO(poNumber);
    }

    /// <summary>
    /// Sets the opened report up: the ranger builds its selection, sort and formulas from its
    /// criteria (the request's selection formula taking the place of the ranger's own), then the
    /// request's range label and formulas are set.
    /// </summary>
    public void Setup(ICmCrystal cRpt)
    {
      if (cRpt == null) throw new ArgumentNullException("cRpt");
      RangerBO rbo = RangerBO1;
      rbo.SomeSelectionFormula = SelectionFormula;
      if (!string.IsNullOrEmpty(Printer))
        rbo.Printer = Printer;
      rbo.SetUpReport(cRpt);
      if (RangeLabel != null)
        cRpt.SetStringFormula("RangeLabel", RangeLabel);
      foreach (var f in _formulas)
        cRpt.SetFormula(f.Key, f.Value);
    }

    /// <summary>
    /// The first single-report request: one for the first chosen report of the ranger, or this
    /// request itself when its ranger has no chosen reports.
    /// </summary>
    public CmReportRequest GetFirstCrrSingle()
    {
      if (_rangerBO1 == null || _rangerBO1.ReportsChoosen.Count == 0)
        return this;
      return new CmReportRequest(this, 0);
    }

    /// <summary>
    /// The request for the next chosen report, null after the last one.
    /// </summary>
    public CmReportRequest GetNextCrrSingle()
    {
      if (_parent == null)
        return null;
      int next = _chosenIndex + 1;
      if (next >= _parent._rangerBO1.ReportsChoosen.Count)
        return null;
      return new CmReportRequest(_parent, next);
    }

    #endregion
  }
}
