/*
 * Handles DevExpress upload control completion events for imports, images and linked files. Each
 * handler checks validity and builds a target path under a directory from app settings
 * (ImportUploadDirectory or LinkedFilesDirectory, defaulting to ~/Temp/ and ~/LinkedFiles/). Most
 * handlers save the file and record its name in SavedFile. Import handlers then report name,
 * content type and size to the client or pass the file to XmlHelper or ExcelParser. Inputs such as
 * RuleFile, ImportObject, JobId and SiteID and outputs such as SavedFile and uploadedList are
 * static members, so callers set them before an upload and read them after, and all requests share
 * the same values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using DevExpress.Web.ASPxUploadControl;
using ValidationSettings = DevExpress.Web.ASPxUploadControl.ValidationSettings;
using System.Data;
using System.Configuration;

namespace PrireZa.Web.Base.Util.Helper
{
    public class UploadControlHelper
    {
        /// <summary>
        /// {0} is the name part and {1} the extension including its dot.
        /// </summary>
        private const string DataFileFormat = "{0}{1}";

        /// <summary>
        /// Directories are app-relative paths; handlers resolve them with MapPath before saving.
        /// </summary>
        private static string UploadDirectory
        {
            get
            {
                return ConfigurationManager.AppSettings["ImportUploadDirectory"] != null
                    ? ConfigurationManager.AppSettings["ImportUploadDirectory"] 
                    : "~/Temp/";
            }
        }

        private static string LinkedFilesDirectory
        {
            get
            {
                return ConfigurationManager.AppSettings["LinkedFilesDirectory"] != null
                    ? ConfigurationManager.AppSettings["LinkedFilesDirectory"]
                    : "~/LinkedFiles/";
            }
        }

        /// <summary>
        /// Empties the file list kept in session under Storage if one exists; needs a current HTTP
        /// context with session state.
        /// </summary>
        public static void ClearImageCollection()
        {
            var storage = HttpContext.Current.Session["Storage"] as UploadControlFilesStorage;
            if (storage != null) storage.Files.Clear();
        }

        /// <summary>
        /// Per-session upload state: Files hands out the stored list instance itself, so clearing
        /// or adding through it changes the stored state; FileInputCount starts at 2.
        /// </summary>
        public class UploadControlFilesStorage
        {
            private List<string> files;
            public UploadControlFilesStorage()
            {
                files = new List<string>();
                FileInputCount = 2;
            }
            public int FileInputCount { get; set; }
            public List<string> Files { get { return files; } }
        }

        public static string ImportObject { get; set; }
        
        public static string RuleFile { get; set; }
        
        public static int JobId { get; set; }

        public static string SiteID { get; set; }

        public static string SavedFile { get; set; }

        /// <summary>
        /// Saves nothing: it only returns a client URL built from the upload directory and the
        /// file's extension, e.g. photo.png gives ~/Temp/.png, with a new GUID in the refresh query
        /// so each response differs.
        /// </summary>
        public static void ucCallbacks_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            if (e.UploadedFile.IsValid)
            {
                string resultFileUrl = UploadDirectory + string.Format(DataFileFormat, "", Path.GetExtension(e.UploadedFile.FileName));
                var context = sender as IUrlResolutionService;
                if (context != null) e.CallbackData = context.ResolveClientUrl(resultFileUrl) + "?refresh=" + Guid.NewGuid();
            }
        }
        
        public static void ucDataFileImport_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            if (!e.UploadedFile.IsValid) return;

            // Example: RuleFile Items and stock.xlsx give ~/Temp/Items-stock-<guid>.xlsx; the GUID
            // keeps repeat uploads of one file apart.
            string resultFileUrl = UploadDirectory + string.Format(DataFileFormat, RuleFile + "-" + Path.GetFileNameWithoutExtension(e.UploadedFile.FileName) + "-" + Guid.NewGuid(), Path.GetExtension(e.UploadedFile.FileName));
            e.UploadedFile.SaveAs(HttpContext.Current.Request.MapPath(resultFileUrl));
            // Only the file name, without the directory, is kept for later import steps.
            SavedFile = Path.GetFileName(resultFileUrl);

            var context = sender as IUrlResolutionService;
            if (context != null)
            {
                // Size is whole kilobytes by integer division: 12800 bytes shows as 12KB and
                // anything under 1024 bytes as 0KB.
                string callbackData = string.Format("{0} ({1}) {2}KB", e.UploadedFile.FileName, e.UploadedFile.ContentType, e.UploadedFile.ContentLength / 1024);
                e.CallbackData = callbackData;   
            }


        }

        public static void ucDataManagerFileImport_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            if (!e.UploadedFile.IsValid) return;

            string resultFileUrl = UploadDirectory + string.Format(DataFileFormat, RuleFile + "-" + Path.GetFileNameWithoutExtension(e.UploadedFile.FileName) + "-" + Guid.NewGuid(), Path.GetExtension(e.UploadedFile.FileName));
            e.UploadedFile.SaveAs(HttpContext.Current.Request.MapPath(resultFileUrl));
            SavedFile = Path.GetFileName(resultFileUrl);

            var context = sender as IUrlResolutionService;
            if (context != null)
            {
                string callbackData = string.Format("{0} ({1}) {2}KB", e.UploadedFile.FileName, e.UploadedFile.ContentType, e.UploadedFile.ContentLength / 1024);
                e.CallbackData = callbackData;   
            }

            // Runs after the save with the app-relative path, pairing the ImportObject set before
            // the upload with the new file's location.
            XmlHelper.XmlFileSave(ImportObject, resultFileUrl);


        }

        /// <summary>
        /// 20971520 bytes is 20 × 1024 × 1024, i.e. 20 MB, the same limit as for images.
        /// </summary>
        public static readonly ValidationSettings ValidationSettings = new ValidationSettings
        {
            AllowedFileExtensions = new[] { ".xls", ".xlsx", ".csv" },
            MaxFileSize = 20971520
        };

        public static readonly ValidationSettings ImageValidationSettings = new ValidationSettings
        {
            AllowedFileExtensions = new[] { ".gif", ".jpg", ".jpeg", ".png" },
            MaxFileSize = 20971520
        };

        /// <summary>
        /// Rows parsed by the latest spreadsheet upload, replaced by each parse handler and null
        /// until one runs.
        /// </summary>
        public static  List<string> uploadedList = null;
        public static DataSet machineConfigurationDataSet = null;

        public static void ucParseConfigFileImport_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            if (!e.UploadedFile.IsValid) return;
            // No GUID here: config.xlsx becomes ~/Temp/config-.xlsx, so uploads with the same file
            // name map to the same path.
            string resultFileUrl = UploadDirectory + string.Format("{0}", Path.GetFileNameWithoutExtension(e.UploadedFile.FileName) + "-" + Path.GetExtension(e.UploadedFile.FileName));
            e.UploadedFile.SaveAs(HttpContext.Current.Request.MapPath(resultFileUrl));
            SavedFile = Path.GetFileName(resultFileUrl);
            ExcelParser objParser = new ExcelParser(resultFileUrl);
            // Parsing is scoped by JobId and SiteID, which have to be set before the upload
            // arrives.
            uploadedList = objParser.ParseExcelFile(JobId, SiteID);
        }

        
        public static void ucParseSalesItem_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            if (!e.UploadedFile.IsValid) return;
            string resultFileUrl = UploadDirectory + string.Format("{0}", Path.GetFileNameWithoutExtension(e.UploadedFile.FileName) + "-" + Path.GetExtension(e.UploadedFile.FileName));
            e.UploadedFile.SaveAs(HttpContext.Current.Request.MapPath(resultFileUrl));
            SavedFile = Path.GetFileName(resultFileUrl);
            ExcelParser objParser = new ExcelParser(resultFileUrl);
            // Same naming and save as the configuration import, but parsed without a job or site.
            uploadedList = objParser.ParseExcelFile();
        }

        public static void ucFileUpload_LinkedFilesUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            if (!e.UploadedFile.IsValid) return;
            // Linked files keep their original name, e.g. manual.pdf becomes
            // ~/LinkedFiles/manual.pdf.
            string resultFileUrl = LinkedFilesDirectory + string.Format("{0}", Path.GetFileNameWithoutExtension(e.UploadedFile.FileName) + Path.GetExtension(e.UploadedFile.FileName));
            e.UploadedFile.SaveAs(HttpContext.Current.Request.MapPath(resultFileUrl));
            SavedFile = Path.GetFileName(resultFileUrl);
        }
    }
}
