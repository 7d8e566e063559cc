/*
 * Moves files between this machine and an FTP server with FtpWebRequest: Send uploads a list of
 * local files, and Fetch downloads the remote files named by a FetchManager. Both build one
 * request per file, apply the UseSSL and UseActiveMode settings, and keep the control connection
 * alive between files only while more files remain. Errors for a single file are logged through
 * TransportClient and do not stop the batch. Fetch keeps its progress in the FetchManager
 * (SourceFileIndex and the delete queue), so it needs the manager's source list, paths and options
 * to be filled in before the call.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Util {
    public class FtpFileProcessor : BaseFileProcessor {

        /// <summary>
        /// Sets FtpWebRequest.EnableSsl on every upload and download request.
        /// </summary>
        public bool UseSSL { get; set; }
        /// <summary>
        /// False (the default) gives passive mode, since UsePassive is set to the inverse of this
        /// value.
        /// </summary>
        public bool UseActiveMode { get; set; }

        /// <summary>
        /// Returns false when the URI is not ftp, when the list is null or empty, or when a request
        /// does not come back as an FtpWebRequest; otherwise it returns true, and any per-file
        /// failures are only logged.
        /// </summary>
        public override bool Send(Uri destinationUri, List<TransportManager.FileToSend> filesToSend, ICredentials userCredentials) {
            // make sure we can do this
            if (destinationUri.Scheme != Uri.UriSchemeFtp) {
                return false;
            }
            if (filesToSend == null || filesToSend.Count < 1) {
                return false;
            }
            var returnValue = true;
            var isOffline = !NetworkInterface.GetIsNetworkAvailable();
            var filesSent = 0;
            var lastFile = filesToSend.Count;

            foreach (var fileToSend in filesToSend) {
                UriBuilder uploadFileUri = null;
                if (String.IsNullOrEmpty(fileToSend.TargetFileName)) {
                    uploadFileUri =
                        new UriBuilder(destinationUri + "/" +
                                       ExportManager.ExpandDateTimeTokens("Cm$DT$" + Path.GetExtension(fileToSend.FileName)));
                }
                else {
                    uploadFileUri =
                        new UriBuilder(destinationUri + "/" +
                                       ExportManager.ExpandDateTimeTokens(fileToSend.TargetFileName));
                }

                try {
                    var ftpReq = WebRequest.CreateDefault(uploadFileUri.Uri) as FtpWebRequest;
                    if (ftpReq == null) {
                        // This return ends the whole batch, so any files after this one are not
                        // tried.
                        return false;
                    }

                    ftpReq.Method = WebRequestMethods.Ftp.UploadFile;

                    var credsCopy = userCredentials as NetworkCredential;
                    var userInfo = Uri.UnescapeDataString(credsCopy.UserName).Split('\\');
                    if (userInfo.Length == 2) {
                        credsCopy.Domain = userInfo[0];
                        credsCopy.UserName = userInfo[1];
                    }
                    ftpReq.Credentials = credsCopy;

                    ftpReq.UsePassive = !UseActiveMode;
                    ftpReq.EnableSsl = UseSSL;
                    // filesSent counts attempts, not successes: with three files the values are
                    // 1<3 true, 2<3 true and 3<3 false, so only the last request closes the
                    // connection.
                    ftpReq.KeepAlive = (++filesSent < lastFile);
                    Stream requestStream = null;
                    FileStream fs = null;
                    var fileSuccess = false;

                    try {
                        //Will close stream when done
                        requestStream = ftpReq.GetRequestStream();

                        var buffer = new byte[2048];
                        var total = 0;
                        var readBytes = 0;

                        fs = File.OpenRead(fileToSend.FileName);
                        // The file is copied in 2048-byte chunks; the loop ends after the read
                        // that returns 0, whose zero-length write has no effect.
                        do {
                            readBytes = fs.Read(buffer, 0, 2048);
                            requestStream.Write(buffer, 0, readBytes);
                            total += readBytes;
                        } while (readBytes != 0);

                        fs.Close();
                        requestStream.Close();
                        fileSuccess = true;
                    }
                    catch (Exception e) {
                        if (fs != null) {
                            fs.Close();
                        }
                        if (requestStream != null) {
                            requestStream.Close();
                        }
                        TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                        continue;
                    }

                    if (fileSuccess) {
                        FtpWebResponse ftpResponse = null;
                        Stream responseStream = null;
                        try {
                            // For an FTP upload, GetResponse finishes the transfer and gives the
                            // server's result, so a failure reported by the server turns up here
                            // and not during the write.
                            ftpResponse = ((FtpWebResponse)(ftpReq.GetResponse()));
                            responseStream = ftpResponse.GetResponseStream();
                        }
                        catch (Exception e) {
                            TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                            continue;
                        }
                        finally {
                            if (responseStream != null) {
                                responseStream.Close();
                            }
                            if (ftpResponse != null) {
                                ftpResponse.Close();
                            }
                        }

                        TransportClient.LogFileUploadMessage(new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));

                        // The source file is moved only when the response came back without an
                        // exception.
                        TransportManager.MoveToSuccessDir(fileToSend.FileName);
                    }
                }
                catch (Exception e) {
                    TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                    // Dispatch the exception, we keep processing the files
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null manager. The returned count includes every name
        /// that passed FileIsAGetter, even those skipped because of overwrite or those that failed
        /// to download.
        /// </summary>
        public override int Fetch(FetchManager fm, ICredentials userCredentials) {
            var filesFetched = 0;

            // make sure we can do this
            if (fm == null) {
                throw new ArgumentNullException("fm", "Must pass in a valid FetchManager parameter. It cannot be null.");
            }

            // SourceFileIndex lives on the manager and is advanced before each file is processed,
            // so a later call carries on from where the last one stopped, not from the start of
            // the list.
            while (fm.SourceFileIndex < fm.SourceFileList.Length) {
                string fileToGet = fm.SourceFileList[fm.SourceFileIndex++];

                if (!fm.FileIsAGetter(fileToGet)) {
                    continue;
                }

                filesFetched++;

                fm.DestinationFileName = Path.Combine(fm.DestinationPath, fileToGet);

                // An existing destination file is kept unless OverwriteDestinationFile is set; the
                // skip is logged as a message event.
                if (File.Exists(fm.DestinationFileName) && !fm.OverwriteDestinationFile) {
                    EventLog.LogAnEvent("{0} not downloaded to avoid overwrite of existing file",
                                        EventLogTypes.MessageEvent, "Web Download", fm.DestinationFileName, fm.DestinationFileName);
                    continue;
                }

                fm.SourceUri = new UriBuilder(fm.DecoratedFileName + "/" + fileToGet);
                // The download is written to a "Stage" subfolder of DestinationPath, for example
                // DestinationPath\Stage\report.txt, not to DestinationFileName.
                fm.DestinationStageFileName = Path.Combine(fm.DestinationPath, "Stage");
                fm.DestinationStageFileName = Path.Combine(fm.DestinationStageFileName, fileToGet);

                try {
                    // Any failure to remove an earlier staged copy is ignored; File.Create below
                    // then replaces the file or fails inside the logged try.
                    File.Delete(fm.DestinationStageFileName);
                }
                catch (Exception e) {
                }

                try {
                    var fileReq = (FtpWebRequest)WebRequest.CreateDefault(fm.SourceUri.Uri);
                    fileReq.Method = WebRequestMethods.Ftp.DownloadFile;

                    if (!String.IsNullOrEmpty(fm.SourceUri.UserName)) {
                        string[] userInfo = Uri.UnescapeDataString(fm.SourceUri.UserName).Split('\\');
                        if (userInfo.Length == 2) {
                            fileReq.Credentials = new NetworkCredential(userInfo[1], fm.SourceUri.Password, userInfo[0]);
                        }
                        else {
                            fileReq.Credentials = new NetworkCredential(fm.SourceUri.UserName, fm.SourceUri.Password);
                        }
                    }
                    else {
                        fileReq.Credentials = userCredentials;
                    }

                    fileReq.UsePassive = !UseActiveMode;
                    fileReq.EnableSsl = UseSSL;
                    // The index has already been advanced, so with three names the values are 1<2
                    // true, 2<2 false and 3<2 false.
                    fileReq.KeepAlive = (fm.SourceFileIndex < fm.SourceFileList.Length - 1);

                    FtpWebResponse fileResp = null;
                    Stream requestStream = null;
                    FileStream fs = null;
                    StreamReader strmReader = null;

                    try {
                        fileResp = ((FtpWebResponse)fileReq.GetResponse());
                        requestStream = fileResp.GetResponseStream();
                        fs = File.Create(fm.DestinationStageFileName);

                        var buffer = new byte[4096];

                        var downloadStart = DateTime.Now;
                        int readLength = 0;
                        while ((readLength = requestStream.Read(buffer, 0, buffer.Length)) > 0) {
                            fs.Write(buffer, 0, readLength);
                        }
                        var downloadEnd = DateTime.Now;

                        // The source is queued for deletion only after the whole response stream
                        // has been copied without an exception.
                        if (fm.DeleteSourceFile && fm.SourceFilesToDelete != null) {
                            fm.SourceFilesToDelete.Enqueue(fileToGet);
                        }

                        downloadEnd.Subtract(downloadStart);
                    }
                    catch (Exception e) {
                        // The continue skips the success log, but the finally block still closes
                        // the response, the streams and the staged file.
                        TransportClient.LogFileDownloadError(e, null, fm);
                        continue;
                    }
                    finally {
                        if (strmReader != null) {
                            strmReader.Close();
                        }
                        else if (requestStream != null) {
                            requestStream.Close();
                        }
                        if (fs != null) {
                            fs.Close();
                        }
                        if (fileResp != null) {
                            fileResp.Close();
                        }
                    }

                    TransportClient.LogFileDownloadMessage(null, fm);
                }

                catch (Exception e) {
                    TransportClient.LogFileDownloadError(e, null, fm);
                }
            }

            // Preview runs once, after the loop, and only when the manager asks for it.
            if (fm.PreviewFilesFetchedWhenCompete) {
                fm.PreviewFetchedFiles();
            }

            return filesFetched;
        }
    }
}
