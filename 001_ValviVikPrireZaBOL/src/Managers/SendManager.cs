/*
 * Reads a send template of line directives and turns it into source and destination paths, file
 * lists, transport overrides and custom headers, then hands the files to a TransportManager. The
 * constructor fetches the template as bytes, splits it into lines and parses them, so an instance
 * is configured once it exists. Send expands the file specs against SourcePath, queues each file,
 * points the transport at DestinationPath and sends. The static Send runs that whole sequence
 * inside a command object and returns the number of files queued.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Managers
{
    public class SendManager
    {
        bool _deleteSourceFile;
        bool _prependProphetSiteID;
        /// <summary>
        /// The override flags start false and the parser only ever sets them to true.
        /// </summary>
        bool _overrideToActive = false;
        bool _overrideToPassive = false;
        bool _overrideUseSSL = false;
        bool _overrideNoSSL = false;
        string _overrideSSHKeyFile = String.Empty;
        string _overrideSSHPassphrase = String.Empty;
        /// <summary>
        /// Wildcard patterns from FileSpec lines, expanded into FilesToSend only when Send runs.
        /// </summary>
        StringCollection _fileSpecsToSend = new StringCollection();
        /// <summary>
        /// Entries from SpecificFile lines as written, plus full paths of spec matches once Send
        /// has run.
        /// </summary>
        StringCollection _filesToSend = new StringCollection();
        StringCollection _filesSent = new StringCollection();
        TransportManager _tManager;
        TransportClient _tClient;
        List<string> _customHeaders = new List<string>();

        public bool DeleteSourceFile
        {
            get
            {
                return _deleteSourceFile;
            }
            set
            {
                _deleteSourceFile = value;
            }
        }

        public bool PrependProphetSiteID
        {
            get
            {
                return _prependProphetSiteID;
            }
            set
            {
                _prependProphetSiteID = value;
            }
        }

        public bool OverrideToActive
        {
            get
            {
                return _overrideToActive;
            }
            set
            {
                _overrideToActive = value;
            }
        }

        public bool OverrideToPassive
        {
            get
            {
                return _overrideToPassive;
            }
            set
            {
                _overrideToPassive = value;
            }
        }

        public bool OverrideUseSSL
        {
            get
            {
                return _overrideUseSSL;
            }
            set
            {
                _overrideUseSSL = value;
            }
        }

        public bool OverrideNoSSL
        {
            get
            {
                return _overrideNoSSL;
            }
            set
            {
                _overrideNoSSL = value;
            }
        }

        public string OverrideSSHKeyFile
        {
            get
            {
                return _overrideSSHKeyFile;
            }
            set
            {
                _overrideSSHKeyFile = value;
            }
        }

        public string OverrideSSHPassphrase
        {
            get
            {
                return _overrideSSHPassphrase;
            }
            set
            {
                _overrideSSHPassphrase = value;
            }
        }

        public TransportManager TManager
        {
            get
            {
                // Created on first access, so the SkipCurrentDirectory directive and Send share
                // one transport unless another is assigned.
                if (_tManager == null)
                {
                    _tManager = TransportManager.Create();
                }
                return _tManager;
            }
            set
            {
                _tManager = value;
            }
        }


        public ValviVik.PrireZa.BOL.Util.TransportClient TClient
        {
            get
            {
                return _tClient;
            }
            set
            {
                _tClient = value;
            }
        }

        public string DestinationPath
        {
            get;
            set;
        }

        public string SourcePath
        {
            get;
            set;
        }

        public StringCollection FileSpecsToSend
        {
            get
            {
                return _fileSpecsToSend;
            }
            set
            {
                _fileSpecsToSend = value;
            }
        }

        public StringCollection FilesToSend
        {
            get
            {
                return _filesToSend;
            }
            set
            {
                _filesToSend = value;
            }
        }

        public StringCollection FilesSent
        {
            get
            {
                return _filesSent;
            }
            set
            {
                _filesSent = value;
            }
        }

        public List<string> CustomHeaders
        {
            get
            {
                return _customHeaders;
            }
        }

        private SendManager()
        {
        }

        public SendManager(string sendTemplateFile)
        {
            // Parsing happens during construction, so every property reflects the template as soon
            // as the object exists.
            ReadSendFile(sendTemplateFile);
        }

        void ProcessSendLines(List<string> rawLines)
        {
            // Directives are applied in file order until a line reading Start in any case; every
            // later line is ignored. Matching is by prefix, so a keyword followed by extra text
            // still counts, and a line matching no keyword is skipped.
            bool firstChance = false;
            string cleanString = string.Empty;
            foreach (string rawString in rawLines)
            {
                // if arrow is first two bytes on line, don't stip the command
                if (rawString.StartsWith(">>"))
                {
                    // Destination lines are only trimmed, not comment-stripped, because a URL
                    // scheme separator contains // and would otherwise be cut off.
                    cleanString = rawString.Trim();
                }
                else
                {
                    // run to end: empty or skip zero-length string, or ignore comment of whole line
                    if (rawString.StartsWith("//") || rawString.Length == 0) continue;
                    // remove inline comments but preserve spaces on file spec
                    int commentLocation = rawString.IndexOf("//");
                    // Index 0 cannot occur since whole-line comments were skipped; a line of only
                    // spaces passes the empty check and trims to an empty string that matches
                    // nothing.
                    if (commentLocation > 0)
                    {
                        cleanString = rawString.Substring(0, commentLocation).Trim();
                    }
                    else
                    {
                        cleanString = rawString.Trim();
                    }
                }

                if (!firstChance)
                {
                    if (string.Compare(cleanString, "Start", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        firstChance = true;
                    }
                    else if (cleanString.StartsWith("<<"))
                    {
                        SourcePath = cleanString.Substring(2).Trim();
                        // Source tokens map to subfolders of the update path, falling back to an
                        // Update folder under DataPath; for example an empty update path turns
                        // $AutoSend into DataPath\Update\AutoSend.
                        if (string.Compare(SourcePath, "$AutoSend", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            string updatePath = GlobalSettingsCache.UpdatePath;
                            if (string.IsNullOrEmpty(updatePath))
                            {
                                updatePath = System.IO.Path.Combine(GlobalSettingsCache.DataPath, "Update");
                            }
                            SourcePath = System.IO.Path.Combine(updatePath, "AutoSend");
                        }
                        else if (string.Compare(SourcePath, "$Prophet21", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            string updatePath = GlobalSettingsCache.UpdatePath;
                            if (string.IsNullOrEmpty(updatePath))
                            {
                                updatePath = System.IO.Path.Combine(GlobalSettingsCache.DataPath, "Update");
                            }
                            SourcePath = System.IO.Path.Combine(updatePath, "Prophet21");
                        }
                        else if (string.Compare(SourcePath, "$Custom", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            SourcePath = RangerBO.GetCustomPath();
                        }
                    }
                    else if (cleanString.StartsWith(">>"))
                    {
                        DestinationPath = cleanString.Substring(2).Trim();
                        // The destination token becomes the configured outgoing FTP address; if
                        // none is configured the token text itself remains the destination.
                        if (string.Compare(DestinationPath, "$ProphetFtpUpldFolder", StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            Uri prophetOutgoingUri = GlobalSettingsCache.Prophet21OutgoingFtpAddress;
                            if (prophetOutgoingUri != null)
                            {
                                DestinationPath = prophetOutgoingUri.ToString();
                            }
                        }
                    }
                    else if (cleanString.StartsWith("PrependProphetSiteID", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The site prefix is applied at parse time, so only FileSpec lines after
                        // this directive receive it.
                        PrependProphetSiteID = true;
                    }
                    else if (cleanString.StartsWith("Active", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Active and Passive, like UseSSL and NoSSL, are set independently of each
                        // other.
                        OverrideToActive = true;
                    }
                    else if (cleanString.StartsWith("Passive", StringComparison.CurrentCultureIgnoreCase))
                    {
                        OverrideToPassive = true;
                    }
                    else if (cleanString.StartsWith("UseSSL", StringComparison.CurrentCultureIgnoreCase))
                    {
                        OverrideUseSSL = true;
                    }
                    else if (cleanString.StartsWith("NoSSL", StringComparison.CurrentCultureIgnoreCase))
                    {
                        OverrideNoSSL = true;
                    }
                    else if (cleanString.StartsWith("SSHKeyFile", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The offset 10 is the length of SSHKeyFile, so the trimmed remainder is
                        // the key file path; 13 likewise skips SSHPassphrase.
                        OverrideSSHKeyFile = cleanString.Substring(10).Trim();
                    }
                    else if (cleanString.StartsWith("SSHPassphrase", StringComparison.CurrentCultureIgnoreCase))
                    {
                        OverrideSSHPassphrase = cleanString.Substring(13).Trim();
                    }
                    else if (cleanString.StartsWith("FileSpec"))
                    {
                        // Unlike the options above, FileSpec and SpecificFile match
                        // case-sensitively. Example: with SiteID 01 and the line FileSpec *.txt,
                        // the stored pattern is 01*.txt.
                        string prependage = string.Empty;
                        if (PrependProphetSiteID)
                        {
                            prependage = GlobalSettingsCache.Get("Options", "SiteID", string.Empty);
                        }

                        FileSpecsToSend.Add(prependage + cleanString.Substring(8).Trim());
                    }
                    else if (cleanString.StartsWith("SpecificFile"))
                    {
                        string specifiedFile = cleanString.Substring(12).Trim();
                        // A specific file is kept only if it exists under SourcePath or as given,
                        // checked at parse time, so the source line must come earlier; a missing
                        // file is dropped without notice. The name is stored as written and
                        // resolved again in Send.
                        if (SourcePath != null && File.Exists(Path.Combine(SourcePath, specifiedFile)))
                        {
                            FilesToSend.Add(specifiedFile);
                        }
                        else if (File.Exists(specifiedFile))
                        {
                            FilesToSend.Add(specifiedFile);
                        }
                    }
                    else if (cleanString.StartsWith("AddHeader", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The header text is stored verbatim after the keyword and reaches the
                        // transport only when Send runs.
                        string customHeaderValue = cleanString.Substring(9).Trim();
                        CustomHeaders.Add(customHeaderValue);
                    }
                    else if (cleanString.StartsWith("SkipCurrentDirectory", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Goes straight to the transport, creating it if needed, instead of
                        // waiting for Send.
                        TManager.SFTPSkipCurrentDirectory = true;
                    }
                }
            }
        }

        private void ReadSendStream(Stream stream)
        {
            List<string> rawLines = new List<string>();

            StreamReader sr = new StreamReader(stream);

            // Peek returns -1 at end of stream, so every line, blank ones included, is collected;
            // closing the reader also closes the underlying stream.
            while (sr.Peek() > -1)
            {
                rawLines.Add(sr.ReadLine());
            }

            sr.Close();
            ProcessSendLines(rawLines);
        }

        private void ReadSendFile(string sendFileName)
        {
            // The template arrives as a byte array from a command given the file name and is
            // parsed from memory.
            byte[] procFile = Csla.WORMapper.CommandWithArg<byte[], OpenPortalFile, string>.Execute(sendFileName);

            var procStream = new MemoryStream(procFile);

            ReadSendStream(procStream);
        }

        private void GetSourceFiles()
        {
            foreach (string fileSpec in FileSpecsToSend)
            {
                try
                {
                    // GetFiles returns full paths of matches in SourcePath only; any failure, such
                    // as a missing directory or a null SourcePath, is swallowed, so that spec
                    // contributes nothing.
                    FilesToSend.AddRange(Directory.GetFiles(SourcePath, fileSpec, SearchOption.TopDirectoryOnly));
                }
                catch (Exception)
                { }
            }
        }

        public int Send()
        {
            // The returned count is the number of entries queued for the transport, not a count
            // confirmed delivered.
            GetSourceFiles();
            foreach (string fileToSend in FilesToSend)
            {
                string fileNameForTransport;

                // Path.Combine returns its second argument unchanged when that is rooted, so full
                // paths from GetFiles pass through; relative names are tried under SourcePath
                // first and used as written if that file is missing.
                string fullyQualifiedFileName = SourcePath != null ? Path.Combine(SourcePath, fileToSend) : fileToSend;
                if (File.Exists(fullyQualifiedFileName))
                {
                    fileNameForTransport = fullyQualifiedFileName;
                }
                else
                {
                    fileNameForTransport = fileToSend;
                }


                TManager.AddFile(new TransportManager.AddedFileInfo(fileNameForTransport));
            }

            // The destination is parsed only after every file has been queued.
            TManager.ParseRawAddress(DestinationPath);

            TManager.CustomHeaders = CustomHeaders;

            TManager.Send();

            return FilesToSend.Count;
        }

        public static int Send(string sendRulFile)
        {
            // Runs the template load and send inside SendRulFileObject and returns its file count.
            return Csla.WORMapper.CommandWithArg<int, SendRulFileObject, string>.Execute(sendRulFile);
        }

        [Serializable]
        class SendRulFileObject : Csla.WORMapper.CommandWithArg<int, SendRulFileObject, string>
        {
            protected override void DataPortal_Execute()
            {
                // _arg holds the template file name passed to the static Send; the queued file
                // count becomes the command result.
                SendManager sendmanager = new SendManager(_arg);
                _result = sendmanager.Send();
            }
        }
    }
}
