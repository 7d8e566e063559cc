/*
 * Maps a file name's extension to a content type through a fixed, case-insensitive table. For an
 * extension that is missing or not in the table, the caller chooses between the general binary
 * type and null.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// The content (MIME) type of a file, from its extension.
    /// </summary>
    public static class MimeTypeUtil
    {
        public const string DefaultType = "application/octet-stream";

        /// <summary>
        /// Keys keep the leading dot because Path.GetExtension returns it that way.
        /// OrdinalIgnoreCase makes ".PDF" and ".pdf" the same key. Executable and report extensions
        /// are listed with the binary type, so they resolve even when useDefault is false.
        /// </summary>
        private static readonly Dictionary<string, string> _types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", "text/plain" }, { ".log", "text/plain" }, { ".csv", "text/csv" },
            { ".xml", "text/xml" }, { ".htm", "text/html" }, { ".html", "text/html" },
            { ".json", "application/json" }, { ".pdf", "application/pdf" }, { ".zip", "application/zip" },
            { ".rtf", "application/rtf" }, { ".doc", "application/msword" },
            { ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { ".xls", "application/vnd.ms-excel" },
            { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" },
            { ".gif", "image/gif" }, { ".bmp", "image/bmp" }, { ".tif", "image/tiff" }, { ".tiff", "image/tiff" },
            { ".exe", "application/octet-stream" }, { ".dll", "application/octet-stream" },
            { ".msi", "application/octet-stream" }, { ".rpt", "application/octet-stream" }
        };

        /// <summary>
        /// The content type of the file by its extension; for an unknown extension the general
        /// binary type when useDefault is set, otherwise null.
        /// </summary>
        public static string CheckType(string fileName, bool useDefault)
        {
            // A null or empty name gives an empty extension, and so does a name with no dot, such
            // as "README". Only the last dot counts: "report.final.XLSX" gives ".XLSX", which maps
            // to the spreadsheet type.
            string ext = string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetExtension(fileName);
            string type;
            if (!string.IsNullOrEmpty(ext) && _types.TryGetValue(ext, out type))
            {
                return type;
            }
            // For example, "data.xyz" gives "application/octet-stream" when useDefault is true and
            // null when it is false.
            return useDefault ? DefaultType : null;
        }
    }
}
