/*
 * Tracks which session keys a page has registered, sorting them into page-level and
 * application-level name lists that are themselves kept in session state, so later requests can
 * clear page variables selectively or report keys nobody registered. A manager is built from
 * either a Page or a UserControl; most methods reach the session through WebPage, which for a
 * control is its hosting page. Flush clears session, application state and cache while sparing
 * entries named in IWebData lists looked up by SessionDataType, and FlushAll clears all three
 * outright.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using DevExpress.Web.Mvc;
using System.Collections;

namespace PrireZa.Web.Base.Session
{
    [Serializable]
    public class SessionManager : IWebSession
    {
        #region fields

        /// <summary>
        /// Session keys holding the two name lists; CheckForUnauthorizedState skips them so the
        /// lists never report themselves.
        /// </summary>
        protected const string SESSION_APPVARS_NAME = "SessionMgr_AppVars";
        protected const string SESSION_PAGEVARS_NAME = "SessionMgr_PageVars";
        const string SESSIONID_LoginErrorCode = "LoginErrorCode";

        #endregion

        #region properties
        private Dictionary<SessionDataType, IWebData[]> mWebData;

        /// <summary>
        /// For a manager built from a UserControl, the page is taken from the control's Page on
        /// first use and cached.
        /// </summary>
        public Page WebPage
        {
            get
            {
                if (m_WebPage != null)
                    return m_WebPage;
                else
                {
                    m_WebPage = WebUserControl.Page;
                    return m_WebPage;
                }
            }
        }

        public UserControl WebUserControl { get { return m_WebUserControl; } }

        protected Page m_WebPage = null;
        protected UserControl m_WebUserControl = null;
        protected List<string> m_AppVariables = null;
        protected List<string> m_PageVariables = null;
        protected List<string> m_DefaultAuthSessionVars = null;
        /// <summary>
        /// Keys that CheckForUnauthorizedState accepts without registration, copied into
        /// m_DefaultAuthSessionVars by each constructor.
        /// </summary>
        protected readonly string[] DEFAULT_AUTH_SESSIONVARS = { "ErrorMsg", "ErrorException", "LicenseMgr", "encryptedTicket" };

        /// <summary>
        /// App level state
        /// </summary>
        public List<string> AppVariables { get { return m_AppVariables; } }

        /// <summary>
        /// Page level state
        /// </summary>
        public List<string> PageVariables { get { return m_PageVariables; } }

        /// <summary>
        /// Stores the login error code
        /// </summary>
        public static string LoginErrorCode
        {
            get
            {
                // The as cast yields null when the entry is missing or holds a non-string value.
                return HttpContext.Current.Session[SESSIONID_LoginErrorCode] as string;
            }
            set
            {
                HttpContext.Current.Session[SESSIONID_LoginErrorCode] = value;
            }
        }
        #endregion

        #region constructor overloads
        /// <summary>
        /// Blocks parameterless construction, so every instance has a page or control to reach the
        /// session through.
        /// </summary>
        private SessionManager() { throw new Exception("Must initialize SessionManager with the current web page"); }

        /// <summary>
        /// Picks up the name lists left in session by earlier managers, or starts empty ones; an
        /// empty list is not written to session until a key is added or removed.
        /// </summary>
        public SessionManager(Page currentPage)
        {
            m_WebPage = currentPage;

            if (WebPage.Session[SESSION_APPVARS_NAME] == null)
                m_AppVariables = new List<string>();
            else
                m_AppVariables = (List<string>)WebPage.Session[SESSION_APPVARS_NAME];

            if (WebPage.Session[SESSION_PAGEVARS_NAME] == null)
                m_PageVariables = new List<string>();
            else
                m_PageVariables = (List<string>)WebPage.Session[SESSION_PAGEVARS_NAME];

            m_DefaultAuthSessionVars = new List<string>();
            m_DefaultAuthSessionVars.AddRange(DEFAULT_AUTH_SESSIONVARS);
        }
        /// <summary>
        /// Same as the page constructor but reads the session through the control; m_WebPage stays
        /// null until WebPage is first read.
        /// </summary>
        public SessionManager(UserControl currentUserControl)
        {
            m_WebUserControl = currentUserControl;

            if (WebUserControl.Session[SESSION_APPVARS_NAME] == null)
                m_AppVariables = new List<string>();
            else
                m_AppVariables = (List<string>)WebUserControl.Session[SESSION_APPVARS_NAME];

            if (WebUserControl.Session[SESSION_PAGEVARS_NAME] == null)
                m_PageVariables = new List<string>();
            else
                m_PageVariables = (List<string>)WebUserControl.Session[SESSION_PAGEVARS_NAME];

            m_DefaultAuthSessionVars = new List<string>();
            m_DefaultAuthSessionVars.AddRange(DEFAULT_AUTH_SESSIONVARS);
        }

        #endregion

        #region methods

        public void Save(SessionStateTypeEnum stateType, string key, object value)
        {
            // Registers the key before storing the value, so CheckForUnauthorizedState does not
            // report a key saved through this method.
            GetStateType(stateType, key);
            WebPage.Session[key] = value;
        }

        /// <summary>
        /// Adds the key to the list for the state type only if absent, so saving the same key twice
        /// keeps one entry, and writes the list back to session after each addition. A key saved
        /// once as Page and once as Application ends up in both lists.
        /// </summary>
        private void GetStateType(SessionStateTypeEnum stateType, string key)
        {
            switch (stateType)
            {
                case SessionStateTypeEnum.Application:
                    if (!m_AppVariables.Contains(key))
                    {
                        m_AppVariables.Add(key);
                        WebPage.Session[SESSION_APPVARS_NAME] = m_AppVariables;
                    }
                    break;
                case SessionStateTypeEnum.Page:
                    if (!m_PageVariables.Contains(key))
                    {
                        m_PageVariables.Add(key);
                        WebPage.Session[SESSION_PAGEVARS_NAME] = m_PageVariables;
                    }
                    break;
            }
        }

        public object this[string key]
        {
            get
            {
                // Plain read with no registration check; uses the page when one was given or
                // already resolved, otherwise the control's session.
                if (m_WebPage != null)
                    return m_WebPage.Session[key];
                else
                    return m_WebUserControl.Session[key];

            }
        }

        public void Remove(string key)
        {
            // Drops the value and its name from whichever lists contain it, writing a list back
            // only if it changed. This first call goes through WebPage, which also sets m_WebPage
            // for a control-based manager before the writes below that use the field.
            WebPage.Session.Remove(key);
            if (m_AppVariables.Remove(key))
                m_WebPage.Session[SESSION_APPVARS_NAME] = m_AppVariables;
            if (m_PageVariables.Remove(key))
                m_WebPage.Session[SESSION_PAGEVARS_NAME] = m_PageVariables;
        }

        public void ClearAll()
        {
            // Session.Clear also deletes the two list entries, so the emptied lists are stored
            // again for later managers to find.
            WebPage.Session.Clear();
            m_AppVariables.Clear();
            m_PageVariables.Clear();
            m_WebPage.Session[SESSION_APPVARS_NAME] = m_AppVariables;
            m_WebPage.Session[SESSION_PAGEVARS_NAME] = m_PageVariables;
        }

        /// <summary>
        /// Retrieve all unauthorized contents from session.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> CheckForUnauthorizedState()
        {
            Dictionary<string, object> _return = new Dictionary<string, object>();

            // Collects every key that is neither registered, a default auth key, nor one of the
            // list keys. Example: with session keys {"A", "LicenseMgr", "X"} and only "A"
            // registered, the result is {"X" -> its value}.
            foreach (string key in WebPage.Session.Keys)
            {
                if (!m_AppVariables.Contains(key) && !m_PageVariables.Contains(key) && !m_DefaultAuthSessionVars.Contains(key) &&
                    key != SESSION_APPVARS_NAME && key != SESSION_PAGEVARS_NAME)
                    _return.Add(key, WebPage.Session[key]);
            }
            // Returns null rather than an empty dictionary when nothing unregistered is found.
            if (_return.Keys.Count == 0)
                return null;
            else
                return _return;
        }

        public void ClearPageVarsExcept(string keepVarsCommaSep)
        {
            // Split keeps surrounding spaces, so "a, b" keeps "a" and " b"; a null string keeps
            // nothing.
            if (keepVarsCommaSep == null)
                ClearPageVarsExcept((IEnumerable<string>)null);
            else
                ClearPageVarsExcept(keepVarsCommaSep.Split(','));
        }

        public void ClearPageVarsExcept(IEnumerable<string> keepVars)
        {
            List<string> temp = new List<string>();
            if (keepVars != null)
            {
                foreach (string keep in keepVars)
                    temp.Add(keep);
            }
            // A "*" as the first kept name leaves all page variables in place; "*" elsewhere in
            // the list is treated as an ordinary name.
            if (temp.Count > 0 && temp[0] == "*")
                return;
            
            // Removing from m_PageVariables inside foreach would invalidate the enumerator, so
            // each outer pass removes at most one unkept name and breaks, restarting enumeration;
            // Count passes suffice. Example: page vars [a, b, c] keeping "b": pass 1 removes a,
            // pass 2 removes c, pass 3 finds nothing, leaving [b].
            int maxLoop = m_PageVariables.Count;         /* edit collection, prevent exception */
            for (int i = 0; i < maxLoop; i++)
            {
                foreach (string varname in m_PageVariables)
                {
                    if (!temp.Contains(varname))
                    {
                        WebPage.Session.Remove(varname);
                        m_PageVariables.Remove(varname);
                        break;
                    }
                }
            }
            // Stored even when nothing was removed.
            WebPage.Session[SESSION_PAGEVARS_NAME] = m_PageVariables;
        }

        /// <summary>
        /// Returns the IWebData array registered for user-session data; RemoveSession treats these
        /// names as the ones to spare.
        /// </summary>
        public IWebData[] GetUserSession()
        {
            return mWebData[SessionDataType.UserSession];
        }

        public IWebData[] GetApplication()
        {
            return mWebData[SessionDataType.Application];
        }

        public IWebData[] GetGlobalCache()
        {
            return mWebData[SessionDataType.GlobalCache];
        }

        /// <summary>
        /// User session and application entries are filtered by their IWebData lists, then
        /// RemoveCache handles the cache.
        /// </summary>
        public void Flush(HttpContext context, bool isNewWorkflow)
        {
            if (context == null)
            {
                throw new ArgumentException("context");
            }
            RemoveSession(SessionDataType.UserSession, context, isNewWorkflow);
            RemoveSession(SessionDataType.Application, context, isNewWorkflow);

            RemoveCache(SessionDataType.GlobalCache, context);
        }

        /// <summary>
        /// Builds the list of keys to delete first and removes them after enumerating, so the key
        /// collection is not changed mid-loop. Application keys named in the list are always kept;
        /// user-session keys named in the list are kept when the entry is sticky or isNewWorkflow
        /// is false.
        /// </summary>
        private void RemoveSession(SessionDataType sessionType, HttpContext context, bool isNewWorkflow)
        {

            /* get list of session, review for sticky, create remove list */
            List<string> removeList = new List<string>();

            ICollection sessionKeys = null;
            IWebData[] stickySessionList = null;


            if (sessionType == SessionDataType.UserSession)
            {
                sessionKeys = context.Session.Keys;
                stickySessionList = GetUserSession();
            }
            else if (sessionType == SessionDataType.Application)
            {
                sessionKeys = context.Application.Keys;
                stickySessionList = GetApplication();
            }

            if (sessionKeys != null && stickySessionList != null && stickySessionList.Length != 0)
            {
                foreach (string sessionKey in sessionKeys)
                {
                    bool isRemoveSession = true;
                    foreach (IWebData webData in stickySessionList)
                    {
                        if (sessionType == SessionDataType.Application && sessionKey.Equals(webData.Name))
                        {
                            isRemoveSession = false;
                            break;
                        }

                        // Example: session keys {x, y}, list holds x as not sticky. With
                        // isNewWorkflow true both x and y are removed; with false only y is
                        // removed.
                        if (sessionKey.Equals(webData.Name) &&
                            (webData.IsSticky || !isNewWorkflow))
                        {
                            isRemoveSession = false;
                            break;
                        }
                    }
                    if (isRemoveSession)
                        removeList.Add(sessionKey);
                }
            }
            // With no IWebData entries for the type, nothing is spared and the whole session or
            // application state is cleared.
            if (stickySessionList == null || stickySessionList.Length == 0)
            {
                if (sessionType == SessionDataType.UserSession)
                    FlushAllSession(context);
                else if (sessionType == SessionDataType.Application)
                    FlushAllApplicationSession(context);
            }
            else if (sessionType == SessionDataType.UserSession)
            {
                foreach (string key in removeList)
                {
                    context.Session.Remove(key);
                }
            }
            else if (sessionType == SessionDataType.Application)
            {
                foreach (string key in removeList)
                {
                    context.Application.Remove(key);
                }
            }
        }

        /// <summary>
        /// Gathers cache keys while enumerating and removes them afterwards, so the cache is not
        /// changed while it is enumerated.
        /// </summary>
        private void RemoveCache(SessionDataType sessionType, HttpContext context)
        {

            /* get list of session, review for sticky, create remove list */
            List<string> removeList = new List<string>();
            IWebData[] stickySessionList = null;
            System.Web.Caching.Cache cache = context.Cache;

            IDictionaryEnumerator itr = cache.GetEnumerator();
            while (itr.MoveNext())
            {
                string key = (string)itr.Key;

                bool isRemoveSession = true;
                if (stickySessionList != null)
                {
                    foreach (IWebData webData in stickySessionList)
                    {

                        if (key.Equals(webData.Name))
                        {
                            isRemoveSession = false;
                            break;
                        }
                    }
                }
                if (isRemoveSession)
                    removeList.Add(key);
            }
            foreach (string key in removeList)
            {
                context.Cache.Remove(key);
            }
        }


        /// <summary>
        /// Unlike Flush, spares nothing and throws ArgumentNullException rather than
        /// ArgumentException for a null context.
        /// </summary>
        public void FlushAll(HttpContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            FlushAllSession(context);
            FlushAllApplicationSession(context);
            FlushAllCache(context);
        }

        private void FlushAllSession(HttpContext context)
        {
            context.Session.Clear();

        }

        private void FlushAllApplicationSession(HttpContext context)
        {
            context.Application.Clear();
        }


        /// <summary>
        /// Copies every key out first, then removes each, so the cache is not modified during
        /// enumeration.
        /// </summary>
        private void FlushAllCache(HttpContext context)
        {
            /* create remove list */
            List<string> removeList = new List<string>();


            IDictionaryEnumerator itr = context.Cache.GetEnumerator();
            while (itr.MoveNext())
            {
                removeList.Add((string)itr.Key);
            }

            foreach (string key in removeList)
            {
                context.Cache.Remove(key);
            }
        }

        #endregion



        #region enum
        #region enum Type of Session State

        /// <summary>
        /// State Types
        /// </summary>
        /// <remarks>
        /// Page is the default state type, ie. a session that is only in effect while the page is open
        /// App is a application state type - ie. a session that persists through out all pages
        /// New session types may be added here.
        /// </remarks>
        public enum SessionStateTypeEnum
        {
            /// <summary>
            /// Page keys can be cleared selectively by ClearPageVarsExcept; Application keys are
            /// only removed by Remove or ClearAll.
            /// </summary>
            Page = 1,
            Application = 2
        }
        #endregion
        #endregion
    }
}
