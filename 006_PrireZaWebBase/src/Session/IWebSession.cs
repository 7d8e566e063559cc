using System;
using System.Web;

namespace PrireZa.Web.Base.Session
{
    /// <summary>
    /// Where a configured web data name lives: the user's session, the application state or the
    /// global cache (the parent element's name in the session configuration).
    /// </summary>
    public enum SessionDataType
    {
        None = 0,
        UserSession = 1,
        Application = 2,
        GlobalCache = 3
    }

    /// <summary>
    /// A configured session, application or cache name, and whether it survives a new workflow.
    /// </summary>
    public interface IWebData
    {
        string Name { get; }
        bool IsSticky { get; }
        SessionDataType GetDataType();
    }

    /// <summary>
    /// The web session model that SessionVariables.SessionManager hands out (SessionManager).
    /// </summary>
    public interface IWebSession
    {
        IWebData[] GetUserSession();
        IWebData[] GetApplication();
        IWebData[] GetGlobalCache();
        void Flush(HttpContext context, bool isNewWorkflow);
        void FlushAll(HttpContext context);
    }
}
