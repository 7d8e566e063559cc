using System.Net;
using ValviVik.PrireZa.BOL.Managers;
using System.ComponentModel;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Defines behavior required of objects that fetch resources from a resource host
    /// </summary>
    public interface IFetchProcessor
    {
        /// <summary>
        /// The call returns an int count or status, and completion is also reported through
        /// FetchCompleteHandler.
        /// </summary>
        int Fetch( FetchManager fm, ICredentials userCredentials );

        event AsyncCompletedEventHandler FetchCompleteHandler;
    }
}
