using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using A = DocumentFormat.OpenXml.Drawing;
using xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using PrireZa.ImportManager.Data;


namespace PrireZa.Web.Base.Util
{
    /// <summary>
    /// Reads an uploaded workbook with the Open XML SDK and hands each sheet, chosen by a substring
    /// of its name, to an import routine. The workbook is reopened for every sheet read.
    /// </summary>
    public class ExcelParser
    {
        public string ExcelFilePath { get; set; }

        public ExcelParser()
        {
        }

        public ExcelParser(string filepath)
        {
            // MapPath needs a live HttpContext, so this constructor only works inside a web
            // request; use the parameterless one and set ExcelFilePath elsewhere.
            ExcelFilePath = HttpContext.Current.Request.MapPath(filepath);
        }

        /// <summary>
        /// reads each worksheet based on name and loads records into staging tables for import
        /// </summary>
        /// <returns></returns>
        public List<string> ParseExcelFile()
        {
            // Nothing is ever added to this list, so callers always get an empty list back; the
            // imports report only through their own side effects.
            List<string> sheetData = new List<string>();
            Sheets sheets = GetExcelSheetNames();
            if (sheets != null)
            {
                foreach (Sheet sheet in sheets)
                {
                    // The name match is a case-insensitive substring test, so any sheet whose name
                    // contains "Items" is imported, and several such sheets are each imported.
                    if (sheet.Name.Value.IndexOf("Items", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // we have found the Items sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportSalesItem(dataSet);
                    }
                }
            }
            else
                throw new Exception("No tabs were found or loaded");

            return sheetData;
        }

        /// <summary>
        /// Every rule below is a separate if, not else-if, so one sheet whose name matches several
        /// keywords is read and imported once for each match.
        /// </summary>
        public List<string> ParseExcelFile(Int32 JobId, string SiteID)
        {
            List<string> sheetData = new List<string>();
            Sheets sheets = GetExcelSheetNames();
            if (sheets != null)
            {
                foreach (Sheet sheet in sheets)
                {
                    // A machine record is created per matching sheet, before its rows are read,
                    // and the sheet name goes to it.
                    if (sheet.Name.Value.IndexOf("Prostock", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // we have found the Machines sheets
                        PrireZa.ImportManager.Data.Machine machine = Utilities.CreateMachineRecord(JobId, sheet.Name, 1);
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.CreateMachineItemRecord(machine, dataSet);
                    }
                    if (sheet.Name.Value.IndexOf("Employee", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // we have found the Employee sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportEmployeeData(SiteID, JobId, dataSet);
                    }
                    if (sheet.Name.Value.IndexOf("CribBin", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        // we have found the Station sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportStationData(SiteID, JobId, dataSet);
                    }
                    // The user table must be visible before either name test applies. The sheet
                    // matches by the fixed "User1" or by the table's configured menu text. If that
                    // text is empty, IndexOf returns 0, so every sheet would match.
                    if ((CheckUserTableVisible(1) && sheet.Name.Value.IndexOf("User1", StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (CheckUserTableVisible(1) && sheet.Name.Value.IndexOf(CheckUserTable(1), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        // we have found the User1 sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportUser1Data(SiteID, JobId, dataSet);
                    }
                    if ((CheckUserTableVisible(2) && sheet.Name.Value.IndexOf("User2", StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (CheckUserTableVisible(2) && sheet.Name.Value.IndexOf(CheckUserTable(2), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        // we have found the User2 sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportUser2Data(SiteID, JobId, dataSet);
                    }
                    if ((CheckUserTableVisible(3) && sheet.Name.Value.IndexOf("User3", StringComparison.OrdinalIgnoreCase) >= 0) ||
                         (CheckUserTableVisible(3) && sheet.Name.Value.IndexOf(CheckUserTable(3), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        // we have found the User3 sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportUser3Data(SiteID, JobId, dataSet);
                    }
                    if ((CheckUserTableVisible(4) && sheet.Name.Value.IndexOf("User4", StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (CheckUserTableVisible(4) && sheet.Name.Value.IndexOf(CheckUserTable(4), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        // we have found the User4 sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportUser4Data(SiteID, JobId, dataSet);
                    }
                    if ((CheckUserTableVisible(5) && sheet.Name.Value.IndexOf("User5", StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (CheckUserTableVisible(5) && sheet.Name.Value.IndexOf(CheckUserTable(5), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        // we have found the User5 sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportUser5Data(SiteID, JobId, dataSet);
                    }
                    if ((CheckUserTableVisible(6) && sheet.Name.Value.IndexOf("User6", StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (CheckUserTableVisible(6) && sheet.Name.Value.IndexOf(CheckUserTable(6), StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        // we have found the User6 sheet
                        DataTable dataSet = ReadExcelFile(ExcelFilePath, sheet);
                        Utilities.ImportUser6Data(SiteID, JobId, dataSet);
                    }
                }
            }
            else
                throw new Exception("No tabs were found or loaded");

            return sheetData;
        }


        /// <summary>
        /// The index is 1-based; GlobalList must hold at least index entries or the lookup throws.
        /// </summary>
        private string CheckUserTable(int index)
        {
            UserTableInfo ut = UserTableInfoList.GlobalList[index - 1];
            return ut.MenuItemText;
        }

        private bool CheckUserTableVisible(int index)
        {
            UserTableInfo ut = UserTableInfoList.GlobalList[index - 1];
            // Tables flagged as employee tables are excluded, because employees come in through
            // the Employee sheet.
            return ut.IsTableEntry && !ut.IsEmployeeTable;
        }

        /// <summary>
        /// Read the Excel file and store it in a DataSet
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="tabName">Sheet to be read</param>
        /// <returns></returns>
        internal static DataTable ReadExcelFile(string filename, Sheet tabName)
        {
            //Initialize DataSet
            var datatable = new DataTable();
            try
            {
                using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(filename, false))
                {
                    //Read the requested sheet
                    WorkbookPart workbookPart = spreadSheetDocument.WorkbookPart;
                    var sheets =
                        spreadSheetDocument.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>();

                    // The sheet's relationship Id picks its worksheet part; the sheets list above
                    // is unused.
                    WorksheetPart workSheet = (WorksheetPart)spreadSheetDocument.WorkbookPart.GetPartById(tabName.Id);
                    
                    SheetData sheetData = workSheet.Worksheet.Elements<SheetData>().First();

                    var rows = sheetData.Descendants<Row>();
                    // An empty sheet returns a table with no columns and no rows, so the header
                    // removal below is skipped.
                    if (rows.Count() == 0)
                    {
                        return datatable;
                    }

                    // Column names come from the first row's cells. Duplicate or blank header text
                    // is left to DataTable.Columns.Add to handle.
                    foreach (Cell cell in rows.ElementAt(0))
                    {
                        datatable.Columns.Add(GetValueOfCell(spreadSheetDocument, cell));
                    }
                    //Add Rows in DataTable
                    foreach (Row row in rows) //this will also include your header row...
                    {
                        DataRow tempRow = datatable.NewRow();

                        // Cells are placed by the column of their reference, or by their position
                        // when they have none. Cells beyond the header's columns are skipped.
                        for (int i = 0; i < row.Descendants<Cell>().Count(); i++)
                        {
                            Cell cell = row.Descendants<Cell>().ElementAt(i);
                            int col = cell.CellReference != null ? GetColumnIndex(GetColumnName(cell.CellReference.Value)) : i;
                            if (col < datatable.Columns.Count)
                            {
                                tempRow[col] = GetValueOfCell(spreadSheetDocument, cell);
                            }
                        }

                        datatable.Rows.Add(tempRow);
                    }
                }
                // remove the header row
                datatable.Rows.RemoveAt(0);
                return datatable;
            }
            catch (IOException ex)
            {
                // Rethrowing keeps only the message, so the stack trace and inner exception are
                // lost.
                throw new IOException(ex.Message);
            }
        }

        /// <summary>
        /// Retrieve the value of a cell
        /// </summary>
        /// <param name="spreadsheetdocument">The open spreadsheet document</param>
        /// <param name="cell"></param>
        /// <returns>The value of the cell, as a string</returns>
        private static string GetValueOfCell(SpreadsheetDocument spreadsheetdocument, Cell cell)
        {
            // Get the SharedStringTablePart.
            SharedStringTablePart stringTablePart = spreadsheetdocument.WorkbookPart.SharedStringTablePart;

            // For shared strings, the code looks up the corresponding
            // value in the shared string table. Other values are returned as stored.
            if (cell.CellValue == null)
            {
                // A cell with no stored value reads as an empty string, not null.
                return string.Empty;
            }
            string value = cell.CellValue.InnerText;

            if (cell.DataType != null)
            {
                switch (cell.DataType.Value)
                {
                    case CellValues.SharedString:
                        // For shared strings, look up the value in the shared strings table.
                        int index = Int32.Parse(value);

                        // The shared string's text is returned in place of its index.
                        value = stringTablePart.SharedStringTable.ChildElements[index].InnerText;
                        break;
                }
            }

            // Numbers, dates and booleans come back as their stored text; for example, a date
            // arrives as its serial number.
            return value;
        }

        //This method extracts the column name from the Cell reference
        private static string GetColumnName(string cellReference)
        {
            //Create a regular expression to match the column name portion of the cell name.
            Regex regex = new Regex("[A-Za-z]+");
            Match match = regex.Match(cellReference);

            return match.Value;
        }

        //This method calculates the index corresponding to a column name
        private static int GetColumnIndex(string columnName)
        {
            int columnIndex = 0;
            int factor = 1;

            //From right to left, get each column char, change it to ascii number (A=1,...,Z=26) and make sum
            for (int pos = columnName.Length - 1; pos >= 0; pos--)
            {
                if (Char.IsLetter(columnName[pos]))
                {
                    // The result is made 0-based once at the end. Only uppercase letters map correctly.
                    columnIndex += factor * ((columnName[pos] - 'A') + 1);
                    factor *= 26;
                }
            }
            return columnIndex - 1;
        }


        internal Sheets GetExcelSheetNames()
        {
            Sheets sheets = null;
            // The returned Sheets element stays in memory after the document is disposed, but it
            // is not bound to the open package; ReadExcelFile reopens the file for each sheet.
            using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(ExcelFilePath, false))
            {
                WorkbookPart workbookPart = spreadSheetDocument.WorkbookPart;
                sheets = workbookPart.Workbook.Sheets;
            }
            return sheets;
        }

    }
}
