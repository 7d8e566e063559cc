/*
 * Downloads the files a FetchManager lists from its source address into a stage folder under the
 * destination path, one WebClient request per file. It also raises the fetch and send completion
 * events for subclasses, which supply Send. Fetch reads and advances the FetchManager's
 * SourceFileIndex and sets its per-file fields (destination, stage and source names), which the
 * logging calls then read from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Base of the processors that send files to, and fetch files from, a transport's address
    /// (TransportClient picks one by the address's scheme). Fetching reads each file named by the
    /// FetchManager through WebClient (file, http, https), into the stage folder first and then
    /// into the destination, as the FTP processor does.
    /// </summary>
    public abstract class BaseFileProcessor : ISendProcessor, IFetchProcessor
    {
        public event UploadFileCompletedEventHandler SendCompleteHandler;

        public event AsyncCompletedEventHandler FetchCompleteHandler;

        public abstract bool Send(Uri destinationUri, List<TransportManager.FileToSend> filesToSend, ICredentials userCredentials);

        public virtual int Fetch(FetchManager fm, ICredentials userCredentials)
        {
            if (fm == null)
                throw new ArgumentNullException("fm", "Must pass in a valid FetchManager parameter. It cannot be null.");

            int filesFetched = 0;
            // The index lives on the FetchManager and is advanced before any skip, so each listed
            // file is visited once, and a later call resumes after the last file visited.
            while (fm.SourceFileIndex < fm.SourceFileList.Length)
            {
                string fileToGet = fm.SourceFileList[fm.SourceFileIndex++];
                if (!fm.FileIsAGetter(fileToGet))
                    continue;

                fm.DestinationFileName = Path.Combine(fm.DestinationPath, fileToGet);
                // An existing destination file is kept unless overwriting is allowed; such a file
                // is skipped with no download and no log entry.
                if (File.Exists(fm.DestinationFileName) && !fm.OverwriteDestinationFile)
                    continue;

                try
                {
                    fm.SourceUri = new UriBuilder(fm.DecoratedFileName + "/" + fileToGet);
                    string stageDir = Path.Combine(fm.DestinationPath, "Stage");
                    Directory.CreateDirectory(stageDir);
                    fm.DestinationStageFileName = Path.Combine(stageDir, fileToGet);
                    // A stage file left from an earlier run is removed, so no old copy remains
                    // there if this download fails.
                    if (File.Exists(fm.DestinationStageFileName))
                        File.Delete(fm.DestinationStageFileName);

                    using (WebClient client = new WebClient())
                    {
                        if (userCredentials != null)
                            client.Credentials = userCredentials;
                        client.DownloadFile(fm.SourceUri.Uri, fm.DestinationStageFileName);
                    }
                    // Only a successful download queues the source name for deletion; this method
                    // deletes nothing itself.
                    if (fm.DeleteSourceFile && fm.SourceFilesToDelete != null)
                        fm.SourceFilesToDelete.Enqueue(fileToGet);

                    TransportClient.LogFileDownloadMessage(null, fm);
                    filesFetched++;
                }
                catch (Exception e)
                {
                    // A failed file is logged and not counted, and the loop goes on with the next
                    // file.
                    TransportClient.LogFileDownloadError(e, null, fm);
                }
            }

            if (fm.PreviewFilesFetchedWhenCompete)
                fm.PreviewFetchedFiles();

            // Raised once per call, after the loop, even when no file was fetched; the
            // FetchManager is the event's user state.
            OnFetchComplete(new AsyncCompletedEventArgs(null, false, fm));
            return filesFetched;
        }

        protected void OnSendComplete(UploadFileCompletedEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot cause a call through null.
            UploadFileCompletedEventHandler handler = SendCompleteHandler;
            if (handler != null)
                handler(this, e);
        }

        protected void OnFetchComplete(AsyncCompletedEventArgs e)
        {
            AsyncCompletedEventHandler handler = FetchCompleteHandler;
            if (handler != null)
                handler(this, e);
        }
    }
}
