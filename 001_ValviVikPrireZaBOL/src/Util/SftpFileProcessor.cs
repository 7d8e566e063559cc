using System;
using System.Collections.Generic;
using System.Net;
using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// The processor of sftp addresses. This build carries no SSH library, so an sftp transport
    /// can not send or fetch: both say so with NotSupportedException (the transport logs it).
    /// </summary>
    public class SftpFileProcessor : BaseFileProcessor
    {
        public string SshKeyFile { get; set; }
        public string SshPassphrase { get; set; }
        public bool SkipCurrentDirectory { get; set; }

        public override bool Send(Uri destinationUri, List<TransportManager.FileToSend> filesToSend, ICredentials userCredentials)
        {
            throw new NotSupportedException("SFTP transport is not available: no SSH library in this build.");
        }

        public override int Fetch(FetchManager fm, ICredentials userCredentials)
        {
            throw new NotSupportedException("SFTP transport is not available: no SSH library in this build.");
        }
    }
}
