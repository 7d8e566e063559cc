using System.Net.Sockets;

namespace ValviVik.PrireZa.BOL.ATR
{
    /// <summary>
    /// Socket connections of the CMax manager to the CMax machine servers.
    /// </summary>
    public static class Network
    {
        /// <summary>
        /// Opens a TCP connection to the server's port; null when it can not be reached.
        /// </summary>
        public static Socket ConnectSocket(string server, int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(server, port);
                return socket;
            }
            catch (SocketException)
            {
                socket.Close();
                return null;
            }
        }
    }
}
