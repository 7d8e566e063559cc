namespace CMRestAPI.Providers
{
    /// <summary>
    /// The logger category of the service's controllers (StaticLogger&lt;CMRestAPI.Providers.APILogger&gt;).
    /// </summary>
    public sealed class APILogger
    {
        private APILogger()
        {
        }
    }
}
