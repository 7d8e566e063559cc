// Stands in for IIS: the request and the answer as they cross between the listener and the
// application's domain.
using System;

namespace WebHost
{
    [Serializable]
    public class RequestData
    {
        public string Method;
        public string HttpVersion;
        public string RawUrl;
        public string Path;
        public string Query;
        public string RemoteAddress;
        public int RemotePort;
        public string[] HeaderNames;
        public string[] HeaderValues;
        public byte[] Body;
    }

    [Serializable]
    public class ResponseData
    {
        public int Status;
        public string StatusDescription;
        public string[] HeaderNames;
        public string[] HeaderValues;
        public byte[] Body;
    }
}
