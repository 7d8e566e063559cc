/*
 * Uploads a list of local files to a file-scheme destination through FileWebRequest, one file at a
 * time. Each file is read wholly into memory, written to the request stream with POST, and
 * confirmed by reading the response. When a file gets through, the upload is logged and
 * TransportManager.MoveToSuccessDir moves it. A failure at any stage is logged through
 * TransportClient.LogFileUploadError, and the loop goes on to the next file.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.Util {
    public class FileProcessor : BaseFileProcessor {

        /// <summary>
        /// Returns false only when the destination is not a file URI or the list is null or empty;
        /// past those checks it returns true whatever happens to individual files, so callers learn
        /// of per-file failures only from the log and from which files were moved.
        /// </summary>
        public override bool Send(Uri destinationUri, List<TransportManager.FileToSend> filesToSend, ICredentials userCredentials) {
            var returnValue = true;

            // make sure we can do this
            if (destinationUri.Scheme != Uri.UriSchemeFile) {
                return false;
            }

            if (filesToSend == null || filesToSend.Count < 1) {
                return false;
            }

            var isOffline = !NetworkInterface.GetIsNetworkAvailable();

            foreach (var fileToSend in filesToSend) {
                UriBuilder uploadFileUri = null;
                // With no target name, the name is "Cm$DT$" plus the source extension, expanded by
                // ExportManager.ExpandDateTimeTokens; for example "data.csv" becomes "Cm$DT$.csv"
                // before expansion. A target name given by the caller also goes through the same
                // expansion.
                if (String.IsNullOrEmpty(fileToSend.TargetFileName)) {
                    uploadFileUri =
                        new UriBuilder(destinationUri + "/" +
                                       ExportManager.ExpandDateTimeTokens("Cm$DT$" + Path.GetExtension(fileToSend.FileName)));
                }
                else {
                    uploadFileUri =
                        new UriBuilder(destinationUri + "/" + ExportManager.ExpandDateTimeTokens(fileToSend.TargetFileName));
                }

                try {
                    // The scheme check above is what makes this request a FileWebRequest.
                    var fileReq = WebRequest.CreateDefault(uploadFileUri.Uri) as FileWebRequest;
                    fileReq.Credentials = userCredentials;

                    var contentType = MimeTypeUtil.CheckType(fileToSend.FileName, true);

                    FileStream fs = null;

                    int fileSize = 0;
                    byte[] fileContents = null;
                    try {
                        var fi = new FileInfo(fileToSend.FileName);
                        fs = fi.OpenRead();
                        // The length goes through a string into an int, so a file longer than
                        // int.MaxValue bytes makes int.Parse throw; the catch below logs that and
                        // skips the file.
                        fileSize = int.Parse(fi.Length.ToString());
                        fileContents = new byte[fileSize];
                        // A single Read call is trusted to fill the whole buffer, which is then
                        // sent as the request body.
                        fs.Read(fileContents, 0, fileSize);
                        fs.Close();
                    }
                    catch (Exception e) {
                        if (fs != null) {
                            fs.Close();
                        }
                        TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                        // The stream is closed by hand on both paths, because there is no finally
                        // block here.
                        continue; // if we have an error reading the file, go to the next file
                    }

                    fileReq.Method = "POST";
                    fileReq.ContentType = contentType;
                    // ContentLength must match the bytes written below; the 5000 ms timeout
                    // applies to getting the request stream and the response.
                    fileReq.ContentLength = fileContents.Length;
                    fileReq.Timeout = 5000;

                    Stream requestStream = null;
                    var requestStreamSuccess = false;
                    try {
                        requestStream = fileReq.GetRequestStream();
                        requestStream.Write(fileContents, 0, fileContents.Length);
                        requestStream.Close();
                        requestStreamSuccess = true;
                    }
                    catch (Exception e) {
                        if (requestStream != null) {
                            requestStream.Close();
                        }
                        TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                    }

                    // The response is read only when the body was written; otherwise the error is
                    // already logged and the file stays where it is.
                    if (requestStreamSuccess) {
                        FileWebResponse fileWebResponse = null;
                        Stream requestW = null;
                        StreamReader strmReader = null;
                        try {
                            fileWebResponse = ((FileWebResponse)fileReq.GetResponse());
                            requestW = fileWebResponse.GetResponseStream();
                            strmReader = new StreamReader(requestW);

                            var strReaderS = strmReader.ReadToEnd();
                        }
                        catch (Exception e) {
                            TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                            // This continue skips the success log and the move, but the finally
                            // block still closes the response objects.
                            continue;
                        }
                        finally {
                            if (requestW != null) {
                                requestW.Close();
                            }

                            if (strmReader != null) {
                                strmReader.Close();
                            }

                            if (fileWebResponse != null) {
                                fileWebResponse.Close();
                            }
                        }

                        TransportClient.LogFileUploadMessage(new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));

                        // The file is moved only after the response has been read to the end, so a
                        // file left in place means it was not confirmed.
                        TransportManager.MoveToSuccessDir(fileToSend.FileName);
                    }
                }
                catch (Exception e) {
                    TransportClient.LogFileUploadError(e, new TransportClient.SendEm(fileToSend.FileName, uploadFileUri.Uri.ToString()));
                    // Dispatch the exception, report that something has failed.
                    continue;
                }
            }
            return returnValue;
        }
    }
}
