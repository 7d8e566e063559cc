using ValviVik.PrireZa.BOL.Managers;

namespace ValviVik.PrireZa.BOL.Util
{
    public partial class TransportClient
    {
        /// <summary>
        /// The transports a client can be set up for (ids of TransportClientList): the schemes
        /// keep the numbers of TransportScheme; mail and SFTP are named by sentinels.
        /// </summary>
        public enum Protocols
        {
            SMTPSentinel = TransportScheme.email,
            file = TransportScheme.file,
            ftp = TransportScheme.ftp,
            http = TransportScheme.http,
            https = TransportScheme.https,
            SFTPSentinel = TransportScheme.sftp,
        }
    }
}
