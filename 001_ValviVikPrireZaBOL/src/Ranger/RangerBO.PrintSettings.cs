/*
 * Holds the report-printing helpers of RangerBO, and they share that object's state. SetSequence
 * turns up to four grouping fields (Sequence1–4 with Dir1–4) into group titles and sort fields on
 * a Crystal report, and appends the first group's name to the caller's label text. PrintLocally,
 * ClientHasPurchasedWarehouse and UseDotNetViewer are static checks. ReportFileIsLabel classifies
 * a report by file name. SetDateFromDateSelectionType reads the DateSelectionType keyword and
 * overwrites DateFrom and DateTo with the matching range, relative to today.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using Csla;
using Csla.Data;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Ranger;
using ValviVik.PrireZa.Data.Util;
using ValviVik.Crystal.Interface;

namespace ValviVik.PrireZa.BOL.Ranger
{
    /// <summary>
    /// This class provides a central point from which to perform
    /// all BO type things
    /// </summary>
    public partial class RangerBO : TransactionableObject<RangerBO>, IRangerBO
    {
        #region Print reports
        /// <summary>
        /// Set Crystal template report sequence
        /// </summary>
        public void SetSequence(ICmCrystal cRpt, ref string label)
        {
            // Wraps each sequence field name in braces to form a Crystal field reference; a null
            // or empty sequence yields "{}". All four are passed so every grouping is cleared
            // before new ones are set.
            string[] stringParams = new[] { "{" + Sequence1 + "}", "{" + Sequence2 + "}", "{" + Sequence3 + "}", "{" + Sequence4 + "}" };
            cRpt.ClearGroups(stringParams);
            // Grouping is set up only when both the first sequence and LabelName are present.
            // Levels nest, so Sequence3 is read only if Sequence2 is set, and so on. With
            // Sequence1 and Sequence3 set but Sequence2 empty, only sort field 0 is applied.
            if (!String.IsNullOrEmpty(Sequence1) && !String.IsNullOrEmpty(LabelName))
            {
                // Adds the IDS_BY resource text plus LabelName to the caller's label through the
                // ref parameter.
                LabelAppend(Properties.Resources.IDS_BY + " " + LabelName, ref label);
                cRpt.SetStringFormula("GroupTitle", LabelName);

                cRpt.SetFormula("GroupID", "{" + Sequence1 + "}");
                // Level 0 uses LabelName as its display name, while deeper levels take theirs from
                // the section's selection data.
                cRpt.SetNthSortField(0, Sequence1, Dir1, LabelName);
                if (!String.IsNullOrEmpty(Sequence2))
                {
                    // The selection data for SectionId is loaded once here and reused to look up
                    // the display labels of levels 2 to 4.
                    var TestSelectionFilterDataList = new SelDataClass();
                    TestSelectionFilterDataList.LoadForSection(SectionId);
                    cRpt.SetStringFormula("GroupTitle2", TestSelectionFilterDataList.LabelFromDataName(Sequence2));
                    // LabelFromDataName is called twice per level, once for the group title
                    // formula and once for the sort field's display name.
                    cRpt.SetNthSortField(1, Sequence2, Dir2, TestSelectionFilterDataList.LabelFromDataName(Sequence2));
                    if (!String.IsNullOrEmpty(Sequence3))
                    {
                        cRpt.SetStringFormula("GroupTitle3", TestSelectionFilterDataList.LabelFromDataName(Sequence3));
                        cRpt.SetNthSortField(2, Sequence3, Dir3, TestSelectionFilterDataList.LabelFromDataName(Sequence3));
                        if (!String.IsNullOrEmpty(Sequence4))
                        {
                            cRpt.SetStringFormula("GroupTitle4", TestSelectionFilterDataList.LabelFromDataName(Sequence4));
                            cRpt.SetNthSortField(3, Sequence4, Dir4, TestSelectionFilterDataList.LabelFromDataName(Sequence4));
                        }
                    }
                }
            }
        }//SetSequence
        /// <summary>
        /// Reads the warehouse flag from the global settings cache.
        /// </summary>
        public static Boolean ClientHasPurchasedWarehouse()
        {
            return GlobalSettingsCache.IsWarehouseEnabled;
        }

        /// <summary>
        /// Print reports locally from the client is supported if
        /// the application IS NOT a webapplication OR
        /// the application IS a local executable (PrireZa.webclient.exe)
        /// </summary>
        /// <returns>Boolean</returns>
        public static Boolean PrintLocally()
        {
            // printLocal is a fresh local on every call, so the result is recomputed each time. It
            // is true exactly when the data portal proxy setting equals "Local", using an ordinal,
            // case-sensitive comparison.
            Boolean? printLocal = null;
            if (printLocal == null)
            {
                if (ApplicationContext.DataPortalProxy == "Local")
                { printLocal = true; }
                else
                { printLocal = false; }
            }

            return printLocal.Value;
        }

        public static bool UseDotNetViewer()
        {
            // Returns true regardless of any state.
            return true;
        }

        /// <summary>
        /// Determine whether the specified reportFile is a label by examining the file name and allowing 
        /// for a file path.
        /// </summary>
        /// <param name="reportFile">The file path and name to examine.</param>
        public Boolean ReportFileIsLabel(string reportFile)
        {
            // Only a backslash counts as a path separator here, so a name after a forward slash
            // keeps its path prefix. A null reportFile throws at LastIndexOf.
            string s = reportFile;

            //Remove any file path info.
            int i = reportFile.LastIndexOf(@"\");
            if (i > -1)
            {
                // Takes everything after the last backslash; "C:\rpt\Label5.rpt" becomes
                // "Label5.rpt". A trailing backslash leaves an empty name, which then returns
                // false.
                s = reportFile.Substring(i + 1, reportFile.Length - i - 1);
            }

            // Any name starting with "label", in any case and with any extension, is a label.
            // Other names must match one of the fixed file names exactly, ignoring case.
            if (s.StartsWith("label", StringComparison.OrdinalIgnoreCase)) { return true; }
            if (String.Compare(s, "binbrop.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "binoth1.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "binoth2.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "binmbrop.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "binloth1.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "binloth2.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "userlab.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "serialpt.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "seriallb.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "empllab1.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "empllab2.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "tsflabel.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }
            if (String.Compare(s, "translab.rpt", StringComparison.OrdinalIgnoreCase) == 0) { return true; }

            return false;
        }

        /// <summary>
        /// Compares the keyword with both the en-US resource text and the text for the original
        /// culture (or the thread's current culture when none was saved), so a value stored in
        /// either language is recognised. DateSelectionType must not be null here, because Equals
        /// is called on it first.
        /// </summary>
        public void SetDateFromDateSelectionType()
        {
            // Both resource sets are requested with createIfNotExists and tryParents set to true,
            // so a culture without its own resources falls back to a parent culture.
            ResourceSet enUSResSet = Properties.Resources.ResourceManager.GetResourceSet(new CultureInfo("en-US"), true, true);
            ResourceSet originalCultureResSet = Properties.Resources.ResourceManager.GetResourceSet(_originalCulture == null ? Thread.CurrentThread.CurrentCulture : _originalCulture, true, true);


            // The IDS_SPECIFY keyword means the user entered dates directly, so DateFrom and
            // DateTo are left untouched.
            if ((!this.DateSelectionType.Equals(enUSResSet.GetString("IDS_SPECIFY"), StringComparison.OrdinalIgnoreCase)) &&
                (!this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_SPECIFY"), StringComparison.OrdinalIgnoreCase)))
            {
                if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_WEEKS 4"), StringComparison.OrdinalIgnoreCase))
                    ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_WEEKS 4"), StringComparison.OrdinalIgnoreCase)))
                {
                    // Open start and an end 28 days ahead; on the 1st of a 31-day month, DateTo is
                    // the 29th.
                    this.DateFrom = null;
                    this.DateTo = DateTime.Today.AddDays(28);

                }
                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_WEEKS"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_WEEKS"), StringComparison.OrdinalIgnoreCase)))
                {
                    // The range is open at the start and ends Weeks*7 days from today: Weeks = 3
                    // gives today + 21. A null Weeks clears DateTo too.
                    this.DateFrom = null;
                    if (this.Weeks == null) { this.DateTo = null; }
                    else
                        this.DateTo = DateTime.Today.AddDays((int)(this.Weeks * 7));
                }
                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_YESTERDAY"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_YESTERDAY"), StringComparison.OrdinalIgnoreCase)))
                {
                    // Yesterday is the start, with no end bound.
                    this.DateFrom = DateTime.Today.AddDays(-1);
                    this.DateTo = null;
                }
                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_TODAY"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_TODAY"), StringComparison.OrdinalIgnoreCase)))
                {
                    this.DateFrom = DateTime.Today;
                    this.DateTo = null;
                }
                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_PREVIOUS3DAYS"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_PREVIOUS3DAYS"), StringComparison.OrdinalIgnoreCase)))
                {
                    // The range ends yesterday and excludes today: if today is the 10th, it runs
                    // from the 7th to the 9th.
                    this.DateFrom = DateTime.Today.AddDays(-3);
                    this.DateTo = DateTime.Today.AddDays(-1);

                }
                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_PREVIOUS7DAYS"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_PREVIOUS7DAYS"), StringComparison.OrdinalIgnoreCase)))
                {
                    // Seven days ago through yesterday; if today is the 10th, that is the 3rd to
                    // the 9th.
                    this.DateFrom = DateTime.Today.AddDays(-7);
                    this.DateTo = DateTime.Today.AddDays(-1);

                }
                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_LASTWEEK"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_LASTWEEK"), StringComparison.OrdinalIgnoreCase)))
                {

                    // DayOfWeek counts from Sunday = 0, so subtracting it gives this week's
                    // Sunday. On Wednesday the 12th that is Sunday the 9th, and the range runs
                    // from Sunday the 2nd to Saturday the 8th. Because DateTime.Now is used, both
                    // bounds keep the current time of day.
                    DateTime ThisWeekSunday = DateTime.Now.AddDays(-(int)(DateTime.Now.DayOfWeek));
                    this.DateFrom = ThisWeekSunday.AddDays(-7);
                    this.DateTo = ThisWeekSunday.AddDays(-1);

                }

                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_THISMONTH"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_THISMONTH"), StringComparison.OrdinalIgnoreCase)))
                {

                    // DaysInMonth gives the real last day, such as 29 for February in a leap year.
                    this.DateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                    this.DateTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month), CultureInfo.InvariantCulture.Calendar);

                }

                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_LASTMONTH"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_LASTMONTH"), StringComparison.OrdinalIgnoreCase)))
                {
                    // One month is subtracted from the first of the current month, so in January
                    // this rolls back to 1 December of the previous year. DateTo is built from
                    // DateFrom so that it uses that month's length.
                    this.DateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar).AddMonths(-1);
                    this.DateTo = new DateTime(this.DateFrom.Value.Year, this.DateFrom.Value.Month, DateTime.DaysInMonth(this.DateFrom.Value.Year, this.DateFrom.Value.Month), CultureInfo.InvariantCulture.Calendar);
                }

                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_THISYEAR"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_THISYEAR"), StringComparison.OrdinalIgnoreCase)))
                {

                    // The whole current calendar year, from 1 January to 31 December.
                    this.DateFrom = new DateTime(DateTime.Today.Year, 1, 1, CultureInfo.InvariantCulture.Calendar);
                    this.DateTo = new DateTime(DateTime.Today.Year, 12, 31, CultureInfo.InvariantCulture.Calendar);
                }

                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_LASTYEAR"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_LASTYEAR"), StringComparison.OrdinalIgnoreCase)))
                {
                    // Both bounds of the current year shifted back one year; 31 December stays
                    // valid in every year.
                    this.DateFrom = new DateTime(DateTime.Today.Year, 1, 1, CultureInfo.InvariantCulture.Calendar).AddYears(-1);
                    this.DateTo = new DateTime(DateTime.Today.Year, 12, 31, CultureInfo.InvariantCulture.Calendar).AddYears(-1);

                }

                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_THISSEMIMONTH"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_THISSEMIMONTH"), StringComparison.OrdinalIgnoreCase)))
                {

                    // Splits the month into days 1–15 and 16 to the last day, and picks the half
                    // that contains today.
                    if (DateTime.Today.Day < 16)
                    {
                        this.DateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                        this.DateTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15, CultureInfo.InvariantCulture.Calendar);
                    }
                    else
                    {
                        this.DateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 16, CultureInfo.InvariantCulture.Calendar);
                        this.DateTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month), CultureInfo.InvariantCulture.Calendar);
                    }
                }

                else if ((this.DateSelectionType.Equals(enUSResSet.GetString("IDS_LASTSEMIMONTH"), StringComparison.OrdinalIgnoreCase))
                ||
                    (this.DateSelectionType.Equals(originalCultureResSet.GetString("IDS_LASTSEMIMONTH"), StringComparison.OrdinalIgnoreCase)))
                {

                    // In the first half of the month, the previous semi-month is the second half
                    // of last month. The 16th minus one month gives 16 December when today is in
                    // January, and the end comes from that month's length.
                    if (DateTime.Today.Day < 16)
                    {
                        this.DateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 16, CultureInfo.InvariantCulture.Calendar).AddMonths(-1);
                        this.DateTo = new DateTime(this.DateFrom.Value.Year, this.DateFrom.Value.Month, DateTime.DaysInMonth(this.DateFrom.Value.Year, this.DateFrom.Value.Month), CultureInfo.InvariantCulture.Calendar);

                    }
                    else
                    {
                        // In the second half, the previous semi-month is the 1st–15th of the
                        // current month.
                        this.DateFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1, CultureInfo.InvariantCulture.Calendar);
                        this.DateTo = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 15, CultureInfo.InvariantCulture.Calendar);
                    }
                }

                // Custom Date Range selection
                else if (this.DateSelectionType != null && this.DateSelectionType.Length > 5)
                {
                    // Drops the first five characters, the length of "This " or "Last ", and uses
                    // the rest as the type description, so "This Quarter" looks up "Quarter". The
                    // lookup runs whatever the prefix is.
                    CustomDateType cdt = CustomDateType.GetFirst("TypeDescription = {0}", "", this.DateSelectionType.Substring(5));
                    CustomDateRange cdr = null;

                    if (cdt != null)
                    {
                        // Get Date Range for "THIS"
                        if (this.DateSelectionType.StartsWith("This "))
                        {
                            // Finds the range of this type that ends soonest among those ending
                            // today or later. Sorting EndDate ascending makes the first match the
                            // one that includes or follows today.
                            cdr = CustomDateRange.GetFirst("RangeType = {0} AND {1} <= EndDate", "EndDate ASC", cdt.CustomDateTypeNo, DateTime.Today);
                        }
                        // Get Date range for "LAST"
                        else if (this.DateSelectionType.StartsWith("Last "))
                        {
                            // Finds the range of this type that ended most recently, on or before
                            // today. A range ending exactly today counts as both "This" and
                            // "Last".
                            cdr = CustomDateRange.GetFirst("RangeType = {0} AND EndDate <= {1}", "EndDate DESC", cdt.CustomDateTypeNo, DateTime.Today);
                        }
                    }

                    // Both dates come from the stored range. When no type or range matches, or the
                    // prefix is neither "This " nor "Last " (checked case-sensitively), both dates
                    // are cleared instead.
                    if (cdr != null)
                    {
                        this.DateFrom = cdr.BeginDate;
                        this.DateTo = cdr.EndDate;
                        return;
                    }
                    else
                    {
                        this.DateFrom = null;
                        this.DateTo = null;
                    }
                }
                else
                {
                    // Any other unrecognised keyword clears both bounds.
                    this.DateFrom = null;
                    this.DateTo = null;
                }

            }

        }
        #endregion
    }
}
