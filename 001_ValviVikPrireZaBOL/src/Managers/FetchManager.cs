using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using ValviVik.PrireZa.BOL.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Fetches files from a source (ftp, http(s), sftp or file address) into a local folder, as a
    /// fetch rule file says. The rule file is read like a send rule file (SendManager): "//"
    /// starts a comment, "&lt;&lt; address" is the source, "&gt;&gt; folder" the destination,
    /// "FileSpec pattern" a file (or wildcard pattern) to fetch, "DeleteSourceFile" removes what
    /// was fetched from the source, "Overwrite" replaces files already in the destination,
    /// "Preview" lists the fetched files when done; a line "Start" ends the settings.
    /// </summary>
    public class FetchManager
    {
        private readonly List<string> _fileSpecs = new List<string>();
        private readonly List<string> _filesFetched = new List<string>();
        private readonly Queue<string> _sourceFilesToDelete = new Queue<string>();
        private TransportManager _tManager;
        private TransportClient _tClient;

        private FetchManager()
        {
            SourceFileList = new string[0];
        }

        public FetchManager(string fetchTemplateFile)
            : this()
        {
            byte[] procFile = Csla.WORMapper.CommandWithArg<byte[], OpenPortalFile, string>.Execute(fetchTemplateFile);
            using (StreamReader sr = new StreamReader(new MemoryStream(procFile)))
            {
                List<string> rawLines = new List<string>();
                while (sr.Peek() > -1)
                {
                    rawLines.Add(sr.ReadLine());
                }
                ProcessFetchLines(rawLines);
            }
        }

        #region Properties

        /// <summary>The source address ("&lt;&lt;" line).</summary>
        public string SourceAddress { get; set; }

        /// <summary>The source address without a trailing '/', to which file names are appended.</summary>
        public string DecoratedFileName
        {
            get { return (SourceAddress ?? string.Empty).TrimEnd('/'); }
        }

        /// <summary>The address of the file being fetched.</summary>
        public UriBuilder SourceUri { get; set; }

        /// <summary>The names of the files at the source; SourceFileIndex is the next one to look at.</summary>
        public string[] SourceFileList { get; set; }

        public int SourceFileIndex { get; set; }

        /// <summary>The folder the files are fetched into ("&gt;&gt;" line).</summary>
        public string DestinationPath { get; set; }

        /// <summary>Where the file being fetched ends up.</summary>
        public string DestinationFileName { get; set; }

        /// <summary>Where the file being fetched is written until it is complete.</summary>
        public string DestinationStageFileName { get; set; }

        public bool OverwriteDestinationFile { get; set; }

        public bool DeleteSourceFile { get; set; }

        /// <summary>Fetched source files still to be deleted from the source.</summary>
        public Queue<string> SourceFilesToDelete
        {
            get { return _sourceFilesToDelete; }
        }

        public bool PreviewFilesFetchedWhenCompete { get; set; }

        /// <summary>The destination files fetched so far.</summary>
        public List<string> FilesFetched
        {
            get { return _filesFetched; }
        }

        public List<string> FileSpecs
        {
            get { return _fileSpecs; }
        }

        /// <summary>The transport of the source address.</summary>
        public TransportManager TManager
        {
            get
            {
                if (_tManager == null)
                {
                    _tManager = TransportManager.Create();
                }
                return _tManager;
            }
        }

        #endregion

        #region Rule file

        private void ProcessFetchLines(List<string> rawLines)
        {
            foreach (string rawString in rawLines)
            {
                if (rawString.StartsWith("//") || rawString.Trim().Length == 0) continue;
                int commentLocation = rawString.IndexOf("//");
                // "//" inside an address (ftp://...) is not a comment.
                if (commentLocation > 0 && rawString[commentLocation - 1] == ':')
                {
                    commentLocation = rawString.IndexOf("//", commentLocation + 2);
                }
                string cleanString = (commentLocation > 0 ? rawString.Substring(0, commentLocation) : rawString).Trim();

                if (string.Compare(cleanString, "Start", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    break;
                }
                if (cleanString.StartsWith("<<"))
                {
                    SourceAddress = cleanString.Substring(2).Trim();
                }
                else if (cleanString.StartsWith(">>"))
                {
                    DestinationPath = cleanString.Substring(2).Trim();
                }
                else if (cleanString.StartsWith("FileSpec", StringComparison.OrdinalIgnoreCase))
                {
                    _fileSpecs.Add(cleanString.Substring(8).Trim());
                }
                else if (cleanString.StartsWith("DeleteSourceFile", StringComparison.OrdinalIgnoreCase))
                {
                    DeleteSourceFile = true;
                }
                else if (cleanString.StartsWith("Overwrite", StringComparison.OrdinalIgnoreCase))
                {
                    OverwriteDestinationFile = true;
                }
                else if (cleanString.StartsWith("Preview", StringComparison.OrdinalIgnoreCase))
                {
                    PreviewFilesFetchedWhenCompete = true;
                }
            }
        }

        #endregion

        #region Fetching

        /// <summary>Whether the source file is one of the files to fetch (any FileSpec matches; no FileSpec: every file).</summary>
        public bool FileIsAGetter(string fileName)
        {
            if (_fileSpecs.Count == 0)
            {
                return true;
            }
            foreach (string spec in _fileSpecs)
            {
                string pattern = "^" + Regex.Escape(spec).Replace("\\*", ".*").Replace("\\?", ".") + "$";
                if (Regex.IsMatch(fileName, pattern, RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Fetches the files of the rule into the destination folder; the number fetched.</summary>
        public int Fetch()
        {
            if (string.IsNullOrEmpty(SourceAddress) || string.IsNullOrEmpty(DestinationPath))
            {
                return 0;
            }
            Directory.CreateDirectory(DestinationPath);
            Directory.CreateDirectory(Path.Combine(DestinationPath, "Stage"));
            TManager.ParseRawAddress(SourceAddress);

            string protocol = TManager.Scheme == TransportScheme.sftp ? "SFTP" : TManager.Scheme.ToString().ToUpperInvariant();
            _tClient = null;
            foreach (TransportClientList.NameValuePair pair in TransportClientList.GetList())
            {
                if (string.Equals(pair.Value, protocol, StringComparison.OrdinalIgnoreCase))
                {
                    _tClient = TransportClient.GetTransportClient(pair);
                }
            }
            if (_tClient == null)
            {
                throw new InvalidOperationException(string.Format("No transport client for {0}.", protocol));
            }

            SourceFileList = ListSource();
            SourceFileIndex = 0;
            _filesFetched.Clear();
            _tClient.Fetch(this);
            if (DeleteSourceFile)
            {
                DeleteWebSourceFile();
            }
            return _filesFetched.Count;
        }

        /// <summary>The names of the files at the source: a folder or FTP directory is listed; otherwise the FileSpecs are the names.</summary>
        private string[] ListSource()
        {
            Uri source = new Uri(DecoratedFileName);
            if (source.Scheme == Uri.UriSchemeFile)
            {
                List<string> names = new List<string>();
                foreach (string f in Directory.GetFiles(source.LocalPath))
                {
                    names.Add(Path.GetFileName(f));
                }
                return names.ToArray();
            }
            if (source.Scheme == Uri.UriSchemeFtp)
            {
                FtpWebRequest list = (FtpWebRequest)WebRequest.Create(source.AbsoluteUri + "/");
                list.Method = WebRequestMethods.Ftp.ListDirectory;
                list.Credentials = SourceCredentials(source);
                list.UsePassive = !_tClient.UseActiveMode;
                list.EnableSsl = _tClient.UseSsl;
                List<string> names = new List<string>();
                using (WebResponse response = list.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            names.Add(Path.GetFileName(line.Trim()));
                        }
                    }
                }
                return names.ToArray();
            }
            return _fileSpecs.FindAll(s => s.IndexOf('*') < 0 && s.IndexOf('?') < 0).ToArray();
        }

        private ICredentials SourceCredentials(Uri source)
        {
            string[] userInfo = source.UserInfo.Split(':');
            if (userInfo.Length >= 2)
            {
                return new NetworkCredential(Uri.UnescapeDataString(userInfo[0]), Uri.UnescapeDataString(userInfo[1]));
            }
            return string.IsNullOrEmpty(_tClient.Username) ? null : new NetworkCredential(_tClient.Username, _tClient.Password);
        }

        /// <summary>Deletes the fetched files queued in SourceFilesToDelete from the source.</summary>
        public void DeleteWebSourceFile()
        {
            while (_sourceFilesToDelete.Count > 0)
            {
                string name = _sourceFilesToDelete.Dequeue();
                Uri uri = new Uri(DecoratedFileName + "/" + name);
                try
                {
                    if (uri.Scheme == Uri.UriSchemeFile)
                    {
                        File.Delete(uri.LocalPath);
                    }
                    else if (uri.Scheme == Uri.UriSchemeFtp)
                    {
                        FtpWebRequest delete = (FtpWebRequest)WebRequest.Create(uri);
                        delete.Method = WebRequestMethods.Ftp.DeleteFile;
                        delete.Credentials = SourceCredentials(uri);
                        delete.GetResponse().Close();
                    }
                }
                catch (WebException e)
                {
                    Trace.WriteLine(string.Format("Could not delete {0} from the source: {1}", uri, e.Message));
                }
            }
        }

        /// <summary>Lists the files fetched (the server has no viewer to open them in).</summary>
        public void PreviewFetchedFiles()
        {
            foreach (string file in _filesFetched)
            {
                Trace.WriteLine("Fetched " + file);
            }
        }

        /// <summary>Runs the fetch rule file through the data portal; the number of files fetched.</summary>
        public static int Fetch(string fetchRulFile)
        {
            return Csla.WORMapper.CommandWithArg<int, FetchRulFileObject, string>.Execute(fetchRulFile);
        }

        [Serializable]
        class FetchRulFileObject : Csla.WORMapper.CommandWithArg<int, FetchRulFileObject, string>
        {
            protected override void DataPortal_Execute()
            {
                FetchManager fetchManager = new FetchManager(_arg);
                _result = fetchManager.Fetch();
            }
        }

        #endregion
    }
}
