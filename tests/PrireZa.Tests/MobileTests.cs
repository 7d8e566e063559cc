using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Util;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>
    /// The business layer's device and transport code: the FTP processor that uploads export
    /// files.
    /// </summary>
    public class MobileTests
    {
        [Fact]
        public void An_ftp_upload_goes_to_the_target_name_of_the_file()
        {
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            // A free port on this machine with nothing listening: the upload fails at once, and
            // its failure names the address it went to.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string dir = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string local = Path.Combine(dir, "local.csv");
                File.WriteAllText(local, "a,b");
                List<TransportManager.FileToSend> files = new List<TransportManager.FileToSend>
                {
                    new TransportManager.FileToSend(local, "Target.csv")
                };

                Exception e = Assert.ThrowsAny<Exception>(() => new FtpFileProcessor().Send(
                    new Uri("ftp://127.0.0.1:" + port + "/out"), files, new NetworkCredential("u", "p")));
                Assert.Contains("/out/Target.csv", e.Message);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
