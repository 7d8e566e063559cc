// Stand-in for the Cassia terminal-services library (Cassia.TerminalServicesManager and its
// session interfaces), written from its one caller, CMLicenseManager.GetRemoteClientName.
// This machine has no terminal services: the manager reports no current session, so the
// caller falls back to the computer name.
using System.Net;

namespace Cassia
{
    /// <summary>A terminal-services session: its id, window station and client.</summary>
    public interface ITerminalServicesSession
    {
        int SessionId { get; }
        string WindowStationName { get; }
        string ClientName { get; }
        IPAddress ClientIPAddress { get; }
    }

    /// <summary>Reaches the terminal-services sessions of this server.</summary>
    public interface ITerminalServicesManager
    {
        ITerminalServicesSession CurrentSession { get; }
    }

    /// <summary>Terminal-services manager of a machine with no terminal sessions.</summary>
    public class TerminalServicesManager : ITerminalServicesManager
    {
        /// <summary>The session this process runs in; none here (null).</summary>
        public ITerminalServicesSession CurrentSession
        {
            get { return null; }
        }
    }
}
