using System;

namespace ValviVik.PrireZa.Util
{
    /// <summary>
    /// The logger category of the web API (StaticLogger&lt;APILogger&gt;).
    /// </summary>
    public sealed class APILogger
    {
        private APILogger()
        {
        }
    }
}
