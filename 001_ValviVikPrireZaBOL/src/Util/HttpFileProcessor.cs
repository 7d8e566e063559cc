/*
 * Uploads each file as an HTTP POST form upload to one http or https address, adding the
 * configured custom headers to every request, and leaves fetching to the base class. Send works
 * file by file, logging each outcome and moving each sent file through TransportManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Sends files to an http(s) address (each file POSTed as a form upload, with the transport's
    /// custom headers) and fetches from one (BaseFileProcessor.Fetch).
    /// </summary>
    public class HttpFileProcessor : BaseFileProcessor
    {
        private readonly List<string> _customHeaders;

        public HttpFileProcessor()
            : this(null)
        {
        }

        /// <param name="customHeaders">"name:value" entries (a trailing NUL of each entry is dropped).</param>
        public HttpFileProcessor(List<string> customHeaders)
        {
            // A null header list becomes empty, so Send can loop over it without checks.
            _customHeaders = customHeaders ?? new List<string>();
        }

        public override bool Send(Uri destinationUri, List<TransportManager.FileToSend> filesToSend, ICredentials userCredentials)
        {
            // Any other scheme, or no address at all, returns false before any file is touched.
            if (destinationUri == null || (destinationUri.Scheme != Uri.UriSchemeHttp && destinationUri.Scheme != Uri.UriSchemeHttps))
                return false;
            if (filesToSend == null || filesToSend.Count < 1)
                return false;

            // One failed file does not stop the rest; the result stays true only when every
            // upload, log and move succeeded.
            bool allSent = true;
            foreach (TransportManager.FileToSend fileToSend in filesToSend)
            {
                TransportClient.SendEm se = new TransportClient.SendEm(fileToSend.FileName, destinationUri.ToString());
                try
                {
                    // A fresh client per file gets each custom header added exactly once for that
                    // request.
                    using (WebClient client = new WebClient())
                    {
                        if (userCredentials != null)
                            client.Credentials = userCredentials;
                        foreach (string header in _customHeaders)
                        {
                            string h = (header ?? string.Empty).TrimEnd('\0');
                            // For example "X-Key: abc\0" gives header X-Key with value abc; an
                            // entry with no colon, or one starting with a colon, is skipped.
                            int colon = h.IndexOf(':');
                            if (colon > 0)
                                client.Headers.Add(h.Substring(0, colon).Trim(), h.Substring(colon + 1).Trim());
                        }
                        client.UploadFile(destinationUri, "POST", fileToSend.FileName);
                    }
                    TransportClient.LogFileUploadMessage(se);
                    // Only a file whose upload returned is moved to the success folder; an
                    // exception from the log or the move also marks the send as failed.
                    TransportManager.MoveToSuccessDir(fileToSend.FileName);
                }
                catch (Exception e)
                {
                    allSent = false;
                    TransportClient.LogFileUploadError(e, se);
                }
            }
            return allSent;
        }
    }
}
