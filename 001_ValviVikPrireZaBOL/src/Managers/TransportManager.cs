using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using ValviVik.Crystal.Interface;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Sends files (exported reports, files named in a send rule) to a destination given as a raw
    /// address, through the transport client configured for its kind (SMTP, FTP, HTTP(S), file,
    /// SFTP).
    /// A raw address is "[format:]destination": the optional format token (xls, Xls7, Xls8, Xls97,
    /// XlsT, Xls7T, tab, TabT, word, doc, fix, htm4, htm, Html, rtf, csv, Cmr, Rpt, No, Txt, Pdf,
    /// Xml, fax, xmlp21) says how a report is exported; the destination is a URI (ftp://, http://,
    /// https://, sftp://, file://), a file path, "crystal" (shown, not sent) or e-mail addresses
    /// separated by ';' or ','.
    /// </summary>
    public class TransportManager
    {
        private static readonly string[] ExportTypes =
        {
            "xls", "Xls7", "Xls7T", "Xls8", "XlsT", "Xls97", "tab", "TabT", "word", "doc", "fix", "htm4",
            "htm", "Html", "rtf", "csv", "Cmr", "Rpt", "No", "Txt", "Pdf", "Xml", "fax", "xmlp21"
        };

        private readonly List<AddedFileInfo> _files = new List<AddedFileInfo>();
        private TransportScheme _scheme;
        private string _fileExportType = "Pdf:";
        private string _fileFilename = string.Empty;
        private string _webFilename = string.Empty;
        private string _webAddress = string.Empty;
        private List<string> _emailAddresses = new List<string>();
        private ParseEMailAddressArgs _parts = new ParseEMailAddressArgs(string.Empty);

        #region Nested types

        /// <summary>A file given to the transport: its path, its report sensitivity, and whether it is a temporary file deleted once sent.</summary>
        public class AddedFileInfo
        {
            public AddedFileInfo(string fileName)
                : this(fileName, 0, false)
            {
            }

            public AddedFileInfo(string fileName, int sensitivity, bool isTemporary)
            {
                FileName = fileName;
                Sensitivity = sensitivity;
                IsTemporary = isTemporary;
            }

            public string FileName { get; set; }
            public int Sensitivity { get; set; }
            public bool IsTemporary { get; set; }
        }

        /// <summary>A file to upload: its local path and the name it gets at the destination (empty: a generated name).</summary>
        public class FileToSend
        {
            public FileToSend(string fileName, string targetFileName)
            {
                FileName = fileName;
                TargetFileName = targetFileName;
            }

            public string FileName { get; set; }
            public string TargetFileName { get; set; }
        }

        /// <summary>
        /// The parts of a raw address (see the class summary) that a report export needs: where the
        /// report goes (ReportDisposition), its export format and file extension, and the file name
        /// wanted when it goes to a file.
        /// </summary>
        public class ParseEMailAddressArgs
        {
            public ParseEMailAddressArgs(string address)
            {
                Address = address ?? string.Empty;
                ReportDisposition = TransportScheme.Legacy;
                cmExportFormat = CmExportFormat.Pdf;
                DesiredExtension = ".pdf";
                ExportFileName = string.Empty;
                ExportType = "Pdf";
                Destination = string.Empty;
            }

            public string Address { get; private set; }
            public TransportScheme ReportDisposition { get; set; }
            public CmExportFormat cmExportFormat { get; set; }
            public string DesiredExtension { get; set; }
            public string ExportFileName { get; set; }
            /// <summary>The format token (without its colon).</summary>
            public string ExportType { get; set; }
            /// <summary>The address without its format token.</summary>
            public string Destination { get; set; }
        }

        #endregion

        #region Factory

        protected TransportManager()
        {
            _scheme = TransportScheme.None;
            CustomHeaders = new List<string>();
        }

        public static TransportManager Create()
        {
            return new TransportManager();
        }

        /// <summary>A transport that starts with the given scheme (Legacy: decided by the address parsed later).</summary>
        public static TransportManager Create(TransportScheme scheme)
        {
            TransportManager tm = new TransportManager();
            tm._scheme = scheme;
            return tm;
        }

        #endregion

        #region Properties

        /// <summary>How the files are sent, from the parsed address.</summary>
        public TransportScheme Scheme
        {
            get { return _scheme; }
        }

        /// <summary>The format token with its colon (e.g. "xls:"); "Pdf:" when the address gives none.</summary>
        public string FileExportType
        {
            get { return _fileExportType; }
        }

        /// <summary>The file name of a file destination (may hold date/time tokens).</summary>
        public string FileFilename
        {
            get { return _fileFilename; }
        }

        /// <summary>The file name (last path segment) of an ftp/http(s)/sftp destination, if it names one.</summary>
        public string WebFilename
        {
            get { return _webFilename; }
        }

        /// <summary>The destination URI of an ftp/http(s)/sftp/file transport.</summary>
        public string WebAddress
        {
            get { return _webAddress; }
        }

        /// <summary>The parts of the address last parsed.</summary>
        public ParseEMailAddressArgs ParseEMailAddressParts
        {
            get { return _parts; }
        }

        public List<string> CustomHeaders { get; set; }

        public bool SFTPSkipCurrentDirectory { get; set; }

        public string EMailMessage { get; set; }

        public string EMailSubject { get; set; }

        #endregion

        #region Address parsing

        /// <summary>Splits a raw address into its parts (see the class summary) and fills args from them.</summary>
        public static void ParseEMailAddress(ParseEMailAddressArgs args)
        {
            string address = (args.Address ?? string.Empty).Trim();
            string exportType = null;
            int colon = address.IndexOf(':');
            if (colon > 0)
            {
                string token = address.Substring(0, colon);
                exportType = Array.Find(ExportTypes, t => string.Equals(t, token, StringComparison.Ordinal))
                    ?? Array.Find(ExportTypes, t => string.Equals(t, token, StringComparison.OrdinalIgnoreCase));
                if (exportType != null)
                {
                    address = address.Substring(colon + 1).Trim();
                }
            }
            args.ExportType = exportType ?? "Pdf";
            args.Destination = address;
            args.cmExportFormat = ExportFormatOf(args.ExportType);
            args.DesiredExtension = ExtensionOf(args.cmExportFormat);

            args.ExportFileName = string.Empty;
            if (address.Length == 0 || string.Equals(address, "crystal", StringComparison.OrdinalIgnoreCase))
            {
                args.ReportDisposition = TransportScheme.Crystal;
            }
            else if (IsUri(address))
            {
                Uri uri = new Uri(address);
                if (uri.Scheme == Uri.UriSchemeFile)
                {
                    args.ReportDisposition = TransportScheme.File;
                    args.ExportFileName = uri.LocalPath;
                }
                else
                {
                    args.ReportDisposition = SchemeOf(uri.Scheme);
                }
            }
            else if (IsPath(address))
            {
                args.ReportDisposition = TransportScheme.File;
                args.ExportFileName = address;
            }
            else
            {
                args.ReportDisposition = string.Equals(args.ExportType, "fax", StringComparison.OrdinalIgnoreCase)
                    ? TransportScheme.fax
                    : TransportScheme.Email;
            }
        }

        /// <summary>Takes the destination of the raw address: scheme, format, file names, addresses.</summary>
        public void ParseRawAddress(string rawAddress)
        {
            ParseEMailAddressArgs args = new ParseEMailAddressArgs(rawAddress);
            ParseEMailAddress(args);
            _parts = args;
            _fileExportType = args.ExportType + ":";
            _fileFilename = string.Empty;
            _webFilename = string.Empty;
            _webAddress = string.Empty;
            _emailAddresses = new List<string>();

            string destination = args.Destination;
            switch (args.ReportDisposition)
            {
                case TransportScheme.File:
                    _scheme = TransportScheme.file;
                    string path = args.ExportFileName;
                    if (Path.HasExtension(path))
                    {
                        _fileFilename = Path.GetFileName(path);
                        path = Path.GetDirectoryName(path);
                    }
                    _webAddress = new Uri(Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path)).AbsoluteUri;
                    break;
                case TransportScheme.ftp:
                case TransportScheme.http:
                case TransportScheme.https:
                case TransportScheme.sftp:
                    _scheme = args.ReportDisposition;
                    Uri uri = new Uri(destination);
                    string last = uri.Segments.Length > 0 ? Uri.UnescapeDataString(uri.Segments[uri.Segments.Length - 1]) : string.Empty;
                    if (Path.HasExtension(last))
                    {
                        _webFilename = last;
                        _webAddress = destination.Substring(0, destination.Length - uri.Segments[uri.Segments.Length - 1].Length).TrimEnd('/');
                    }
                    else
                    {
                        _webAddress = destination.TrimEnd('/');
                    }
                    break;
                case TransportScheme.Crystal:
                    _scheme = TransportScheme.Crystal;
                    break;
                default:
                    _scheme = args.ReportDisposition == TransportScheme.fax ? TransportScheme.fax : TransportScheme.email;
                    foreach (string a in destination.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (a.Trim().Length > 0)
                        {
                            _emailAddresses.Add(a.Trim());
                        }
                    }
                    break;
            }
        }

        private static bool IsUri(string address)
        {
            Uri uri;
            return Uri.TryCreate(address, UriKind.Absolute, out uri) && !IsDrivePath(address)
                && (uri.Scheme == Uri.UriSchemeFile || uri.Scheme == Uri.UriSchemeFtp || uri.Scheme == Uri.UriSchemeHttp
                    || uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == "sftp");
        }

        private static bool IsDrivePath(string address)
        {
            return address.Length >= 3 && char.IsLetter(address[0]) && address[1] == ':' && (address[2] == '\\' || address[2] == '/');
        }

        private static bool IsPath(string address)
        {
            return IsDrivePath(address) || address.StartsWith("/") || address.StartsWith("\\\\") || address.StartsWith(".");
        }

        private static TransportScheme SchemeOf(string uriScheme)
        {
            switch (uriScheme)
            {
                case "ftp": return TransportScheme.ftp;
                case "http": return TransportScheme.http;
                case "https": return TransportScheme.https;
                case "sftp": return TransportScheme.sftp;
                default: return TransportScheme.file;
            }
        }

        private static CmExportFormat ExportFormatOf(string exportType)
        {
            switch (exportType.ToLowerInvariant())
            {
                case "xls": return CmExportFormat.Xls;
                case "xls7":
                case "xls7t": return CmExportFormat.Xls7;
                case "xls8":
                case "xlst": return CmExportFormat.Xls8;
                case "xls97": return CmExportFormat.Xls97;
                case "tab":
                case "tabt": return CmExportFormat.Tab;
                case "word":
                case "doc": return CmExportFormat.Doc;
                case "fix": return CmExportFormat.Fix;
                case "htm4": return CmExportFormat.Htm4;
                case "htm":
                case "html": return CmExportFormat.Html;
                case "rtf": return CmExportFormat.Rtf;
                case "csv": return CmExportFormat.Csv;
                case "cmr":
                case "rpt": return CmExportFormat.Rpt;
                case "no": return CmExportFormat.NoFormat;
                case "txt": return CmExportFormat.Txt;
                case "xml":
                case "xmlp21": return CmExportFormat.Xml;
                default: return CmExportFormat.Pdf;
            }
        }

        private static string ExtensionOf(CmExportFormat format)
        {
            switch (format)
            {
                case CmExportFormat.Rpt: return ".rpt";
                case CmExportFormat.Doc: return ".doc";
                case CmExportFormat.Rtf: return ".rtf";
                case CmExportFormat.Xls:
                case CmExportFormat.Xls7:
                case CmExportFormat.Xls8:
                case CmExportFormat.Xls97: return ".xls";
                case CmExportFormat.Csv: return ".csv";
                case CmExportFormat.Tab:
                case CmExportFormat.Txt:
                case CmExportFormat.Fix: return ".txt";
                case CmExportFormat.Htm4:
                case CmExportFormat.Html: return ".htm";
                case CmExportFormat.Xml: return ".xml";
                case CmExportFormat.NoFormat: return ".tmp";
                default: return ".pdf";
            }
        }

        #endregion

        #region Temporary export files

        /// <summary>The folder exports are written to before they are sent: the drop box path when set, else the system temp folder.</summary>
        public static string TempExportPath
        {
            get
            {
                string path = GlobalSettingsCache.DropBoxPath;
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "PrireZaExport");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The export folder of a report sensitivity: sensitive reports (above 0) get a sub-folder of their level.</summary>
        public static string GetTempExportPath(int sensitivity)
        {
            string path = TempExportPath;
            if (sensitivity > 0)
            {
                path = Path.Combine(path, "S" + sensitivity);
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>A new temporary export file name (with a 4-character ".tmp" extension) in the folder of the sensitivity.</summary>
        public static string GetTempExportFileName(int sensitivity, TransportScheme disposition)
        {
            return Path.Combine(GetTempExportPath(sensitivity), GetTempFileNameFromGuid(".tmp"));
        }

        /// <summary>A new temporary export file name for the report, in the folder of the report's sensitivity.</summary>
        public static string GetTempExportFileName(string rptName, TransportScheme disposition)
        {
            int sensitivity = string.IsNullOrEmpty(rptName) ? 0 : ValviVik.PrireZa.Data.Reports.GetSensitivity(rptName);
            return GetTempExportFileName(sensitivity, disposition);
        }

        /// <summary>A unique file name (no folder) with the extension given (with or without its dot).</summary>
        public static string GetTempFileNameFromGuid(string extension)
        {
            string ext = string.IsNullOrEmpty(extension) ? string.Empty : (extension.StartsWith(".") ? extension : "." + extension);
            return "CFX" + Guid.NewGuid().ToString("N") + ext;
        }

        /// <summary>Moves a file that was sent into the "Success" folder beside it (replacing one of the same name).</summary>
        public static void MoveToSuccessDir(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return;
            }
            string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(fileName)), "Success");
            Directory.CreateDirectory(dir);
            string target = Path.Combine(dir, Path.GetFileName(fileName));
            if (File.Exists(target))
            {
                File.Delete(target);
            }
            File.Move(fileName, target);
        }

        #endregion

        #region Sending

        public void AddFile(AddedFileInfo file)
        {
            if (file != null && !string.IsNullOrEmpty(file.FileName))
            {
                _files.Add(file);
            }
        }

        /// <summary>
        /// Sends the added files to the parsed destination through the configured transport client
        /// (mail with the files attached, or an upload), then deletes the temporary ones. False
        /// when nothing could be sent.
        /// </summary>
        public bool Send()
        {
            bool sent;
            switch (_scheme)
            {
                case TransportScheme.email:
                    sent = SendEMail();
                    break;
                case TransportScheme.ftp:
                case TransportScheme.http:
                case TransportScheme.https:
                case TransportScheme.file:
                case TransportScheme.sftp:
                    sent = Upload();
                    break;
                case TransportScheme.Crystal:
                    sent = false;
                    break;
                default:
                    throw new NotSupportedException(string.Format("No transport for destination '{0}' ({1}).", _parts.Address, _scheme));
            }

            foreach (AddedFileInfo file in _files)
            {
                if (file.IsTemporary && File.Exists(file.FileName))
                {
                    try { File.Delete(file.FileName); }
                    catch (IOException) { }
                }
            }
            _files.Clear();
            return sent;
        }

        private static TransportClient GetClient(string protocolName)
        {
            foreach (TransportClientList.NameValuePair pair in TransportClientList.GetList())
            {
                if (string.Equals(pair.Value, protocolName, StringComparison.OrdinalIgnoreCase))
                {
                    return TransportClient.GetTransportClient(pair);
                }
            }
            throw new InvalidOperationException(string.Format("No transport client for {0}.", protocolName));
        }

        private bool SendEMail()
        {
            if (_emailAddresses.Count == 0)
            {
                return false;
            }
            TransportClient client = GetClient("SMTP");
            using (MailMessage message = new MailMessage())
            {
                message.From = string.IsNullOrEmpty(client.SenderName)
                    ? new MailAddress(client.Address)
                    : new MailAddress(client.Address, client.SenderName);
                foreach (string address in _emailAddresses)
                {
                    message.To.Add(address);
                }
                message.Subject = EMailSubject ?? string.Empty;
                message.Body = EMailMessage ?? string.Empty;
                message.IsBodyHtml = string.Equals(client.MIMEType, "text/html", StringComparison.OrdinalIgnoreCase);
                foreach (AddedFileInfo file in _files)
                {
                    message.Attachments.Add(new Attachment(file.FileName));
                }
                return client.Send(message);
            }
        }

        private bool Upload()
        {
            if (_files.Count == 0 || string.IsNullOrEmpty(_webAddress))
            {
                return false;
            }
            string protocol = _scheme == TransportScheme.sftp ? "SFTP" : _scheme.ToString().ToUpperInvariant();
            TransportClient client = GetClient(protocol);
            client.SFTPSkipCurrentDirectory = SFTPSkipCurrentDirectory;

            List<FileToSend> files = new List<FileToSend>();
            foreach (AddedFileInfo file in _files)
            {
                string target = _scheme == TransportScheme.file ? _fileFilename : _webFilename;
                if (string.IsNullOrEmpty(target) || _files.Count > 1)
                {
                    target = Path.GetFileName(file.FileName);
                }
                files.Add(new FileToSend(file.FileName, target));
            }
            return client.Send(new Uri(_webAddress), files, true, CustomHeaders);
        }

        #endregion
    }
}
