// Stands in for IIS: a small console host that serves one ASP.NET application folder on
// 127.0.0.1:PORT. HttpListener takes the requests here; each one is handed to the application's
// own domain (System.Web.Hosting), where ASP.NET runs its pipeline, and the answer is sent back.
// Start: mono WebHost.exe <app folder> <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Remoting;
using System.Threading;
using System.Web.Hosting;

namespace WebHost
{
    public static class Program
    {
        private static readonly object HostLock = new object();
        private static string _appFolder;
        private static int _port;
        private static AppHost _host;

        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[1], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("Usage: mono WebHost.exe <app folder> <port>");
                return 2;
            }
            string appFolder = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
            if (!Directory.Exists(appFolder))
            {
                Console.Error.WriteLine("WebHost: no such folder: " + appFolder);
                return 2;
            }
            _appFolder = appFolder;
            _port = port;

            // ApplicationHost creates the host object inside the application's domain, which
            // loads assemblies from the application's bin/ only: this program goes there too.
            CopyHostAssembly(appFolder);
            GetHost();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("WebHost: serving " + appFolder + " on http://127.0.0.1:" + port + "/");
            Console.Out.Flush();

            while (listener.IsListening)
            {
                HttpListenerContext context = listener.GetContext();
                var thread = new Thread(() => Serve(context)) { IsBackground = true };
                thread.Start();
            }
            return 0;
        }

        private static void CopyHostAssembly(string appFolder)
        {
            string source = typeof(Program).Assembly.Location;
            string binFolder = Path.Combine(appFolder, "bin");
            Directory.CreateDirectory(binFolder);
            string target = Path.Combine(binFolder, Path.GetFileName(source));
            if (File.Exists(target))
            {
                byte[] have = File.ReadAllBytes(target);
                byte[] want = File.ReadAllBytes(source);
                if (have.Length == want.Length && BytesEqual(have, want))
                    return;
            }
            File.Copy(source, target, true);
        }

        private static bool BytesEqual(byte[] a, byte[] b)
        {
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i]) return false;
            return true;
        }

        private static AppHost GetHost()
        {
            lock (HostLock)
            {
                if (_host == null)
                {
                    _host = (AppHost)ApplicationHost.CreateApplicationHost(typeof(AppHost), "/", _appFolder);
                    _host.Init(_appFolder, _port);
                }
                return _host;
            }
        }

        private static void DropHost(AppHost host)
        {
            lock (HostLock)
            {
                if (_host == host) _host = null;
            }
        }

        private static void Serve(HttpListenerContext context)
        {
            try
            {
                RequestData request = ReadRequest(context.Request);
                ResponseData response = null;
                // ASP.NET unloads its domain when bin/ or Web.config change: a new one is made.
                for (int attempt = 0; response == null; attempt++)
                {
                    AppHost host = GetHost();
                    try
                    {
                        response = host.Process(request);
                    }
                    catch (Exception e) when (attempt == 0 && (e is AppDomainUnloadedException || e is RemotingException))
                    {
                        DropHost(host);
                    }
                }
                WriteResponse(context, request, response);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("WebHost: " + e);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private static RequestData ReadRequest(HttpListenerRequest r)
        {
            var data = new RequestData();
            data.Method = r.HttpMethod;
            data.HttpVersion = "HTTP/" + r.ProtocolVersion.Major + "." + r.ProtocolVersion.Minor;
            string raw = r.RawUrl;
            if (raw.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                raw = r.Url.PathAndQuery;
            data.RawUrl = raw;
            int q = raw.IndexOf('?');
            data.Path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
            data.Query = q < 0 ? string.Empty : raw.Substring(q + 1);
            IPEndPoint remote = null;
            try
            {
                remote = r.RemoteEndPoint;
            }
            catch (NullReferenceException)
            {
                // Mono's listener has no end point once the client has gone.
            }
            data.RemoteAddress = remote != null ? remote.Address.ToString() : "127.0.0.1";
            data.RemotePort = remote != null ? remote.Port : 0;

            using (var body = new MemoryStream())
            {
                if (r.HasEntityBody)
                    r.InputStream.CopyTo(body);
                data.Body = body.ToArray();
            }

            // The body is read whole here, so ASP.NET is told its length (a chunked body too).
            var names = new List<string>();
            var values = new List<string>();
            foreach (string name in r.Headers.AllKeys)
            {
                if (string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                    continue;
                names.Add(name);
                values.Add(r.Headers[name]);
            }
            if (data.Body.Length > 0 || r.HasEntityBody)
            {
                names.Add("Content-Length");
                values.Add(data.Body.Length.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            data.HeaderNames = names.ToArray();
            data.HeaderValues = values.ToArray();
            return data;
        }

        private static void WriteResponse(HttpListenerContext context, RequestData request, ResponseData data)
        {
            HttpListenerResponse res = context.Response;
            res.StatusCode = data.Status;
            if (!string.IsNullOrEmpty(data.StatusDescription))
                res.StatusDescription = data.StatusDescription;
            for (int i = 0; i < data.HeaderNames.Length; i++)
            {
                string name = data.HeaderNames[i];
                string value = data.HeaderValues[i];
                switch (name.ToLowerInvariant())
                {
                    case "content-length":
                    case "transfer-encoding":
                    case "connection":
                    case "keep-alive":
                        break;
                    case "content-type":
                        res.ContentType = value;
                        break;
                    default:
                        try
                        {
                            res.Headers.Add(name, value);
                        }
                        catch (ArgumentException)
                        {
                        }
                        break;
                }
            }
            // The answer always goes out with the Content-Length of the whole buffered body and
            // never chunked, where IIS can send flushed output chunked before the request ends.
            res.ContentLength64 = data.Body.Length;
            if (data.Body.Length > 0 && request.Method != "HEAD")
                res.OutputStream.Write(data.Body, 0, data.Body.Length);
            res.Close();
        }
    }
}
