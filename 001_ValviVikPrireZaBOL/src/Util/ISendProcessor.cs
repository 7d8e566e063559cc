using System;
using System.Collections.Generic;
using System.Net;
using static ValviVik.PrireZa.BOL.Managers.TransportManager;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Defines behavior required of objects with a Send capability to resource host
    /// </summary>
    public interface ISendProcessor
    {

        /// <summary>
        /// The event uses the WebClient upload-completed signature from System.Net.
        /// </summary>
        event UploadFileCompletedEventHandler SendCompleteHandler;

        /// <summary>
        /// The method takes a list of files, so several files go to one destination URI in a single
        /// call.
        /// </summary>
        bool Send(
            Uri destinationUri,
            List<FileToSend> filesToSend,
            ICredentials userCredentials );
    }
}
