/*
 * Data-portal command that takes a folder name as its argument and looks under "ATR\layouts\<arg>"
 * below the web application's root. It lists that folder's XML files, each with a Base64 MD5 hash,
 * and returns them with the folder's relative URL. IsWithinFolder must pass before the folder is
 * read. Exceptions are caught inside the try block and reported in Details instead of being
 * thrown.
 */
using Csla;
using Csla.WORMapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Web;

namespace ValviVik.PrireZa.BOL.ATR
{
    [Serializable()]
    public class RemoteScreenLayouts : CommandWithArg<RemoteScreenLayoutResult, RemoteScreenLayouts, string>
    {
        protected override void DataPortal_Execute()
        {
            string layoutsDir = "layouts";
            _result = new RemoteScreenLayoutResult();
            var currentDevicePath = Path.Combine(layoutsDir, _arg);
            try
            {
                // Uses the application's physical root, so the lookup only works when hosted under
                // ASP.NET.
                var atrPath = System.Web.HttpRuntime.AppDomainAppPath + "\\ATR";
                var basePath = Path.Combine(atrPath, currentDevicePath);
                // The containment check comes first, so a path that resolves outside the layouts
                // folder is never probed or read.
                if (IsWithinFolder(Path.Combine(atrPath, layoutsDir), basePath) && Directory.Exists(basePath))
                {
                    _result.LayoutFiles = GetLayoutFiles(basePath);
                    _result.URLPath = layoutsDir + "/" + _arg + "/";
                    // When the folder is missing or rejected, LayoutFiles stays null, so
                    // LayoutsAvailable is false and URLPath is unset.
                    if (_result.LayoutFiles != null)
                        _result.Details = $"Found {_result.LayoutFiles.Count} layout files";
                }
                else
                    _result.Details = $"No layouts available in path '{basePath}'";
            }
            catch (Exception ex)
            {
                _result.Details = $"Error attempting to fetch layouts: {ex.Message}";
            }

        }

        /// <summary>
        /// GetFullPath collapses ".." segments before comparing. The appended separator keeps a
        /// sibling such as "layouts2" from matching "layouts". The folder itself also counts, so an
        /// empty argument lists the layouts root.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string full = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        private Dictionary<string, string> GetLayoutFiles(string layoutPath)
        {
            Dictionary<string, string> layouts = new Dictionary<string, string>();
            // GetFiles returns full paths, so Combine yields the same path; the dictionary key
            // keeps only the file name.
            foreach (string file in Directory.GetFiles(layoutPath, "*.xml"))
                layouts.Add(Path.GetFileName(file), HashFile(Path.Combine(layoutPath, file)));
            return layouts;
        }

        /// <summary>
        /// Reads the whole file into memory; the 16-byte MD5 digest encodes to a 24-character
        /// Base64 string.
        /// </summary>
        public static string HashFile(string filePath)
        {
            byte[] readText = File.ReadAllBytes(filePath);
            MD5 md5 = MD5.Create();
            return Convert.ToBase64String(md5.ComputeHash(readText));
        }


    }

    [Serializable()]
    public class RemoteScreenLayoutResult
    {
        public bool LayoutsAvailable
        {
            get { return LayoutFiles != null && LayoutFiles.Count > 0; }
        }
        public Dictionary<string, string> LayoutFiles { get; set; } // file name + hash
        public string Details { get; set; }
        public string URLPath { get; set; }
    }

}
