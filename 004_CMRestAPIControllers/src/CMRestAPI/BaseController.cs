namespace CMRestAPI.Controllers
{
    /// <summary>
    /// The base of the service's controllers (Web API's ApiController through CMRestBase's). The
    /// actions behind CmAuthorize read their session from Request.Properties["CmSession"].
    /// </summary>
    public abstract class BaseController : CMRestBase.BaseController
    {
    }
}
