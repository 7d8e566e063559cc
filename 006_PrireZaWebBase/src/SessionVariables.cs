/*
 * Gives static access to per-request web state through HttpContext.Current, so every member needs
 * a live HTTP context. SessionManager comes from Application state, which all users share. The
 * other members use the user's own Session. UserId, SiteId and SiteProfileList fill themselves on
 * first read from the identity, context or security manager and cache the result. ErrorMessage and
 * LoginErrorCode are plain stores.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using System.Web.Mvc;
using PrireZa.Web.Base.Session;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using Csla.WORMapper.Util;

namespace PrireZa.Web.Base
{
    /// <summary>
    /// First Release of PrireZa Web UI with Session of http
    /// </summary>
    public static class SessionVariables
    {

        /// <summary>
        /// These strings are the storage keys; renaming one orphans values already saved in live
        /// sessions under the old key.
        /// </summary>
        private const string SessionID_SessionManager = "SessionManager";
        private const string SessionID_ErrorMessage = "ErrorMessage";
        private const string Session_UserId = "Session_UserId";
        private const string Session_SiteId = "Session_SiteId";
        private const string Session_SiteProfileList = "Session_SiteProfileList";
        private const string SessionID_LoginErrorCode = "LoginErrorCode";

        


        /// <summary>
        /// Get current http Session information with class model IWebSession
        /// </summary>
        public static IWebSession SessionManager
        {
            get
            {
                // Returns null when nothing is stored under the key or the stored object is not an
                // IWebSession.
                IWebSession _IWebSession = HttpContext.Current.Application[SessionID_SessionManager] as IWebSession;
                return _IWebSession;
            }
        }


        /// <summary>
        /// Get current Error Message from current http Session
        /// </summary>
        public static string ErrorMessage
        {
            get
            {                
                return HttpContext.Current.Session[SessionID_ErrorMessage] as string;
            }
            set
            {               
                HttpContext.Current.Session[SessionID_ErrorMessage] = value;
            }
        }

        /// <summary>
        /// Get/Set Current User Id for http Session
        /// </summary>
        public static string UserId
        {
            get
            {   
                string userId = HttpContext.Current.Session[Session_UserId] as string;
                // An empty string counts as missing, so if ContextHelper also yields empty, every
                // read queries it again.
                if (string.IsNullOrEmpty(userId))
                {
                    userId = ContextHelper.UserID;            // Get User Id from Identity
                    HttpContext.Current.Session[Session_UserId] = userId;
                }
                return userId;
                
            }
            set
            {                
                // Assigning null or empty makes the next read fall back to ContextHelper.UserID
                // again.
                HttpContext.Current.Session[Session_UserId] = value;
            }
        }

        /// <summary>
        /// Get/Set Current SiteId for http Session
        /// </summary>
        public static string SiteId
        {
            get
            {

                string siteId = HttpContext.Current.Session[Session_SiteId] as string;

                if (string.IsNullOrEmpty(siteId))
                {
                    // Site ID
                    siteId = ContextHelper.SiteID;
                    HttpContext.Current.Session[Session_SiteId] = siteId;
                }
                return siteId;
            }
            set
            {
                // Only the literal text "null" is turned into a real null, which makes the next
                // read reload from ContextHelper.SiteID.
                HttpContext.Current.Session[Session_SiteId] =  (Convert.ToString(value) == "null")?null:value;
            }
        }

        /// <summary>
        /// Get/Set Current SiteProgile List for http Session
        /// </summary>
        public static IList<SiteProfile> SiteProfileList
        {
            get
            {

                IList<SiteProfile> siteProfileList = HttpContext.Current.Session[Session_SiteProfileList] as IList<SiteProfile>;


                // Only a null reloads the list; an empty list stored here stays cached and is
                // returned as is.
                if (siteProfileList == null)
                {
                    // Needs a current employee on the global security manager at the first read of
                    // each session.
                    siteProfileList = SecurityManager.Global.CurrentEmployee.GetSiteProfileList();
                    HttpContext.Current.Session[Session_SiteProfileList] = siteProfileList;
                }
                return siteProfileList;
            }
            set
            {
                HttpContext.Current.Session[Session_SiteProfileList] = value;
            }
        }


        /// <summary>
        /// Get/Set Current Login Error Code for http Session
        /// </summary>
        public static string LoginErrorCode
        {
            get
            {
                return HttpContext.Current.Session[SessionID_LoginErrorCode] as string;
            }

            set
            {
                HttpContext.Current.Session[SessionID_LoginErrorCode] = value;
            }
        }


       
    }
}
