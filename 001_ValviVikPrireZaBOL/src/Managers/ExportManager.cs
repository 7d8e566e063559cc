using System;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// The export manager of report and file exports. Holds the expansion of date/time tokens in
    /// export file names that the file processors use.
    /// </summary>
    public partial class ExportManager
    {
        /// <summary>The text with its date/time tokens replaced by the current date and time (Csla.WORMapper.Utility.ExpandDateTimeTokens: $DT$, $D$, $T$, ...).</summary>
        public static string ExpandDateTimeTokens(string text)
        {
            return Csla.WORMapper.Utility.ExpandDateTimeTokens(text);
        }
    }
}
