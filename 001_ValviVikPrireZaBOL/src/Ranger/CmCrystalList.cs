/*
 * Collects report requests in a BindingList, so each addition raises its list-changed
 * notification. Every Add method wraps one CmReportRequest constructor and differs only in which
 * arguments it supplies. The formula-building overloads turn a field name and a single value into
 * a selection formula before queuing it. AddAReportIfExists first asks RangerBO whether the report
 * file resolves to a full name and queues it only on success.
 */
using System;
using System.ComponentModel;

namespace ValviVik.PrireZa.BOL.Ranger
{
  [Serializable()]
  public class CmCrystalList : BindingList<CmReportRequest>
  {
    public CmCrystalList() : base()
    {
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside the single-quoted literal that the
    /// string overloads build, e.g. O'Brien becomes O''Brien. Null stays null, and concatenating
    /// null yields an empty literal, giving {Table.Field}=''.
    /// </summary>
    private static string QuoteValue(string value)
    {
      return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Overloads that take a ready-made selection formula pass it to CmReportRequest unchanged; it
    /// is neither quoted nor checked.
    /// </summary>
    public void AddOneRecordReport(string reportFile, string aSelectionFormula, ValviVik.Crystal.Interface.PrintCode printCode, string printer)
    {
      this.Add(new CmReportRequest(reportFile, aSelectionFormula, printCode, printer));
    }
    public void AddOneRecordReport(string reportFile, string aSelectionFormula, ValviVik.Crystal.Interface.PrintCode printCode)
    {
      this.Add(new CmReportRequest(reportFile, aSelectionFormula, printCode));
    }
    public void AddOneRecordReport(string reportFile, string aSelectionFormula)
    {
      this.Add(new CmReportRequest(reportFile, aSelectionFormula));
    }
    public void AddOneRecordReport(string reportFile)
    {
      this.Add(new CmReportRequest(reportFile));
    }
    /// <summary>
    /// Builds a formula of the form {TableDotField}='value' from the escaped value. For example,
    /// field A.B and value x'y give {A.B}='x''y'.
    /// </summary>
    public void AddOneRecordReport(string reportFile, string TableDotField, string value, ValviVik.Crystal.Interface.PrintCode printCode)
    {
      this.Add(new CmReportRequest(reportFile, "{" + TableDotField + "}='" + QuoteValue(value) + "'", printCode));
    }
    public void AddOneRecordReport(string reportFile, string TableDotField, string Value, string printer)
    {
      this.Add(new CmReportRequest(reportFile, "{" + TableDotField + "}='" + QuoteValue(Value) + "'", printer));
    }
    public void AddOneRecordReport(string reportFile, string TableDotField, string Value)
    {
      this.Add(new CmReportRequest(reportFile, "{" + TableDotField + "}='" + QuoteValue(Value) + "'"));
    }
    /// <summary>
    /// Integer overloads write the number unquoted, so field A.B and value 42 give {A.B}=42. The
    /// trailing empty string adds nothing to the formula.
    /// </summary>
    public void AddOneRecordReport(string reportFile, string TableDotField, int value, ValviVik.Crystal.Interface.PrintCode printCode)
    {
      this.Add(new CmReportRequest(reportFile, "{" + TableDotField + "}=" + value + "", printCode));
    }
    public void AddOneRecordReport(string reportFile, string TableDotField, int Value, string printer)
    {
      this.Add(new CmReportRequest(reportFile, "{" + TableDotField + "}=" + Value + "", printer));
    }
    public void AddOneRecordReport(string reportFile, string TableDotField, int Value)
    {
      this.Add(new CmReportRequest(reportFile, "{" + TableDotField + "}=" + Value + ""));
    }

    /// <summary>
    /// Each AddAReport overload forwards its arguments in the same order to the matching
    /// CmReportRequest constructor. The formula and value pairs can be dropped only from the end, c
    /// before b before a.
    /// </summary>
    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel,
        string aFormula, string aValue, string bFormula, string bValue, string cFormula, string cValue)
    {
      this.Add(new CmReportRequest(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue, bFormula, bValue, cFormula, cValue));
    }
    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel,
        string aFormula, string aValue, string bFormula, string bValue)
    {
      this.Add(new CmReportRequest(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue, bFormula, bValue));
    }
    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel,
        string aFormula, string aValue)
    {
      this.Add(new CmReportRequest(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel, aFormula, aValue));
    }
    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel)
    {
      this.Add(new CmReportRequest(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel));
    }

    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula, string eMailAddress)
    {
      this.Add(new CmReportRequest(reportFile, printCode, aSelectionFormula, eMailAddress));
    }
    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula)
    {
      this.Add(new CmReportRequest(reportFile, printCode, aSelectionFormula));
    }
    public void AddAReport(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode)
    {
      this.Add(new CmReportRequest(reportFile, printCode));
    }

    /// <summary>
    /// The full name that FullReportNameExists returns by ref is discarded, and the unresolved
    /// reportFile is what gets queued. If the lookup returns false, nothing is added and no error
    /// is raised.
    /// </summary>
    public void AddAReportIfExists(string reportFile, ValviVik.Crystal.Interface.PrintCode printCode, string aSelectionFormula, string eMailAddress, string rangeLabel)
    {
      string stReportFullName = null;

      if (RangerBO.FullReportNameExists(ref stReportFullName, reportFile))
      {
        this.AddAReport(reportFile, printCode, aSelectionFormula, eMailAddress, rangeLabel);
      }

    }

    /// <summary>
    /// The AddAPO overloads queue a request identified by poNumber instead of by a report file
    /// name.
    /// </summary>
    public void AddAPO(Int32 poNumber)
    {
      this.Add(new CmReportRequest(poNumber));
    }
    public void AddAPO(Int32 poNumber, ValviVik.Crystal.Interface.PrintCode pc)
    {
      this.Add(new CmReportRequest(poNumber, pc));
    }
    public void AddAPO(Int32 poNumber, Int16? orderMethod, string emailAddress, string ediEMailAddress, string customFormatFile)
    {
      this.Add(new CmReportRequest(poNumber, orderMethod, emailAddress, ediEMailAddress, customFormatFile));
    }

  }
}
