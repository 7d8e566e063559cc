// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy.CommonExceptionHandling): the
// exception the proxy raises when the native engine cannot do what is asked.
using System;
using System.Runtime.Serialization;

namespace ValviVik.CPPNativeProxy.CommonExceptionHandling
{
    [Serializable]
    public class NativeProxyException : Exception
    {
        public NativeProxyException(string message)
            : base(message)
        {
        }

        protected NativeProxyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
