// Stands in for IIS: the worker request that carries one HTTP request into ASP.NET (method, path,
// query, headers with cookies, body) and collects its answer (status, headers with Set-Cookie
// and Location, body).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Web;
using Microsoft.Win32.SafeHandles;

namespace WebHost
{
    internal class HostWorkerRequest : HttpWorkerRequest
    {
        private readonly RequestData _request;
        private readonly string _physicalPath;
        private readonly int _port;
        private readonly ManualResetEvent _ended = new ManualResetEvent(false);
        private readonly MemoryStream _body = new MemoryStream();
        private readonly List<string> _headerNames = new List<string>();
        private readonly List<string> _headerValues = new List<string>();
        private int _status = 200;
        private string _statusDescription = "OK";

        public HostWorkerRequest(RequestData request, string physicalPath, int port)
        {
            _request = request;
            _physicalPath = physicalPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            _port = port;
        }

        public ResponseData WaitForResponse()
        {
            _ended.WaitOne();
            lock (_body)
            {
                return new ResponseData
                {
                    Status = _status,
                    StatusDescription = _statusDescription,
                    HeaderNames = _headerNames.ToArray(),
                    HeaderValues = _headerValues.ToArray(),
                    Body = _body.ToArray()
                };
            }
        }

        private string FindHeader(string name)
        {
            for (int i = 0; i < _request.HeaderNames.Length; i++)
                if (string.Equals(_request.HeaderNames[i], name, StringComparison.OrdinalIgnoreCase))
                    return _request.HeaderValues[i];
            return null;
        }

        // --- the request ---

        public override string GetHttpVerbName() { return _request.Method; }
        public override string GetHttpVersion() { return _request.HttpVersion; }
        public override string GetRawUrl() { return _request.RawUrl; }
        public override string GetUriPath() { return _request.Path; }
        public override string GetFilePath() { return _request.Path; }
        public override string GetFilePathTranslated() { return MapPath(_request.Path); }
        public override string GetPathInfo() { return string.Empty; }
        public override string GetQueryString() { return _request.Query; }
        public override byte[] GetQueryStringRawBytes() { return Encoding.UTF8.GetBytes(_request.Query); }
        public override string GetRemoteAddress() { return _request.RemoteAddress; }
        public override int GetRemotePort() { return _request.RemotePort; }
        public override string GetLocalAddress() { return "127.0.0.1"; }
        public override int GetLocalPort() { return _port; }
        public override string GetProtocol() { return "http"; }
        /// <summary>
        /// Always false: this host serves plain http only, where IIS answers true for a request
        /// that came over https.
        /// </summary>
        public override bool IsSecure() { return false; }
        public override string GetAppPath() { return "/"; }
        public override string GetAppPathTranslated() { return _physicalPath; }

        public override string GetServerName()
        {
            string host = FindHeader("Host");
            if (string.IsNullOrEmpty(host)) return "127.0.0.1";
            int colon = host.LastIndexOf(':');
            return colon > 0 && host.IndexOf(']') < colon ? host.Substring(0, colon) : host;
        }

        public override string MapPath(string virtualPath)
        {
            if (string.IsNullOrEmpty(virtualPath) || virtualPath == "/")
                return _physicalPath;
            string relative = virtualPath.TrimStart('~').TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(_physicalPath, relative);
        }

        public override string GetKnownRequestHeader(int index)
        {
            return FindHeader(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return FindHeader(name);
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var unknown = new List<string[]>();
            for (int i = 0; i < _request.HeaderNames.Length; i++)
                if (GetKnownRequestHeaderIndex(_request.HeaderNames[i]) < 0)
                    unknown.Add(new[] { _request.HeaderNames[i], _request.HeaderValues[i] });
            return unknown.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _request.Body; }
        public override int GetPreloadedEntityBodyLength() { return _request.Body.Length; }
        public override int GetPreloadedEntityBody(byte[] buffer, int offset)
        {
            Buffer.BlockCopy(_request.Body, 0, buffer, offset, _request.Body.Length);
            return _request.Body.Length;
        }
        public override int GetTotalEntityBodyLength() { return _request.Body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        /// <summary>
        /// Both reads give 0 bytes because the whole body is preloaded, whereas IIS reads any part
        /// that was not preloaded from the connection.
        /// </summary>
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override int ReadEntityBody(byte[] buffer, int offset, int size) { return 0; }

        // --- the answer ---

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _status = statusCode;
            _statusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            lock (_body)
            {
                _headerNames.Add(name);
                _headerValues.Add(value);
            }
        }

        /// <summary>
        /// The length ASP.NET computes is dropped here; Program sets Content-Length from the
        /// collected body instead.
        /// </summary>
        public override void SendCalculatedContentLength(int contentLength) { }
        public override void SendCalculatedContentLength(long contentLength) { }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            lock (_body) _body.Write(data, 0, length);
        }

        public override void SendResponseFromMemory(IntPtr data, int length)
        {
            if (length <= 0) return;
            var bytes = new byte[length];
            Marshal.Copy(data, bytes, 0, length);
            SendResponseFromMemory(bytes, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                CopyFrom(file, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var file = new FileStream(new SafeFileHandle(handle, false), FileAccess.Read))
                CopyFrom(file, offset, length);
        }

        private void CopyFrom(FileStream file, long offset, long length)
        {
            if (length < 0) length = file.Length - offset;
            file.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[64 * 1024];
            while (length > 0)
            {
                int read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, length));
                if (read <= 0) break;
                SendResponseFromMemory(buffer, read);
                length -= read;
            }
        }

        /// <summary>
        /// Flushing sends nothing: the answer stays in memory until EndOfRequest, where IIS sends
        /// flushed output to the client at once.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }
        /// <summary>
        /// Always true, where IIS checks whether the client is still connected.
        /// </summary>
        public override bool IsClientConnected() { return true; }
        public override void CloseConnection() { }

        public override void EndOfRequest()
        {
            _ended.Set();
        }
    }
}
