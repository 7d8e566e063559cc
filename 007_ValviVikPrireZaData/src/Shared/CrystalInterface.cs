using System;
using System.Collections.Generic;

namespace ValviVik.Crystal.Interface
{
    /// <summary>
    /// Type of a report selection field.
    /// </summary>
    public enum RType
    {
        rtString = 0,
        rtNumber = 1,
        rtDate = 2,
        String = rtString,
        RType_String = rtString,
        TYPE_SEL = 3
    }

    /// <summary>
    /// Sort direction of a report sort field; the None names leave the field unsorted.
    /// </summary>
    public enum RSort
    {
        R_None = 0,
        R_Asc = 1,
        R_Desc = 2,
        None = R_None,
        RSORT_NONE = R_None,
        Ascending = R_Asc,
        Descending = R_Desc,
        // A sort on the single item key, in ascending order.
        OneItemKey = 3
    }

    /// <summary>
    /// What to do with a report (flags, combined as needed): view, print, save as a file, send.
    /// </summary>
    [Flags]
    public enum PrintCode
    {
        PrintDefault = 0,
        View = 0x1,
        Print = 0x2,
        Printer = 0x4,
        PdfFile = 0x8,
        Excel = 0x10,
        CSV = 0x20,
        Text = 0x40,
        Rip = 0x80,
        Edi = 0x100,
        POP = 0x200,
        POPrint = 0x400,
        POSave = 0x800,
        eMail = 0x1000,
        eMailNotification = 0x2000
    }

    /// <summary>
    /// File formats a report can be exported to.
    /// </summary>
    public enum CmExportFormat
    {
        NoFormat = 0,
        Rpt = 1,
        Pdf = 2,
        PortableDocFormat = Pdf,
        Doc = 3,
        WordForWindows = Doc,
        Rtf = 4,
        Xls = 5,
        Xls7 = 6,
        Xls8 = 7,
        Xls97 = 8,
        Csv = 9,
        CharacterSeparatedValues = Csv,
        Tab = 10,
        Txt = 11,
        Text = Txt,
        Fix = 12,
        Htm4 = 13,
        Html = 14,
        Xml = 15
    }

    /// <summary>
    /// One report of the report engine: its file, formulas, selection, sorting, database logon,
    /// and its output (export to a file, print).
    /// </summary>
    public interface ICmCrystal : IDisposable
    {
        void SetRptName(string fileName);
        string GetRptName();
        void SetRptFriendlyName(string name);
        string GetRptFriendlyName();
        void Open();
        int GetNParams();
        bool SavedData();
        bool RFIDReport { get; set; }

        void SetFormula(string name, string text);
        void SetStringFormula(string name, string value);
        string GetFormula(string name);
        List<string> GetFormulaNames();

        void SetSelectionFormula(string formula);
        string GetSelectionFormula();
        void SetNthSortField(int n, string field, RSort direction, string label);
        void ClearGroups(string[] groupFields);

        List<string> GetTableNames();
        List<string> GetTableAndFieldNames();
        void SetTableLocation(string table, string location);
        bool SetLogOnInfo(string server, string database, string userName, string password, string provider);

        void Export(CmExportFormat format, string fileName);
        void SetPrinter(string driverName, string printerName, string portName);
        void PrintToPrinter(int copies, bool collate, int startPage, int endPage);
    }

    /// <summary>
    /// A viewer that shows a report.
    /// </summary>
    public interface ICmCrystalViewer
    {
        void SetReportSource(ICmCrystal report);
        void Show(ICmCrystal report);
    }

    /// <summary>
    /// A report-request control: gives the request it holds as text.
    /// </summary>
    public interface ICmCrystalControl
    {
        string GetReportString();
        void RemoveFluff();
    }

    /// <summary>
    /// Makes the engine's reports, viewers and controls (the implementation is named by the
    /// CmCrystalFactory app setting).
    /// </summary>
    public interface ICmCrystalFactory
    {
        ICmCrystal CreateReport();
        ICmCrystalViewer CreateViewer();
        ICmCrystalControl CreateControl(string fileName);
    }
}
