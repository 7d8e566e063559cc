/*
 * Issues, resolves and retires API sessions for devices, keeping a process-wide dictionary of live
 * sessions and a persisted copy of each as a serialized BinaryImage row. A session token encrypts
 * user, device, app and token type; clients present either that token or a return token that wraps
 * it with a timestamp, and Detokenize unwraps both forms. InitiateSession creates and stores
 * sessions, CheckSession validates a token per request (reloading persisted sessions after a
 * restart) and sets the request context, and Logout and the two Unregister overloads drop them. A
 * six-minute timer expires idle temporary sessions, and ClearGhostSessions sweeps persisted rows
 * that no longer match a device routing record. All reads and writes of the dictionary go through
 * _sessionLock.
 */
using CMRestBase.Resources;
using Csla.WORMapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Mobile;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;

namespace CMRestBase
{
    public partial class ApiSessionManager
    {
        /// <summary>
        /// Comma-separated list of eight Area:Permission pairs, handed to RegisterDataPortalClient
        /// in the constructor.
        /// </summary>
        public const string RequiredPermissions = "Transaction:Issue Items,Transaction:Stock Adjustments,Purchasing:Receive Inventory,Transaction:Return Items,Purchasing:Create Purchase Orders,Purchasing:Edit Purchase Orders,Cycle Counting:Adjust Bins,Cycle Counting:Count Bins";

        /// <summary>
        /// Key for every token encryption and decryption here (InitiateSession, IsLicenceAvailable,
        /// GenerateReturnToken, Detokenize), so tokens issued under one key cannot be read under
        /// another.
        /// </summary>
        private const string TokenKey = "TOKEN_KEY_PLACEHOLDER";
        /// <summary>
        /// Held in a field so the System.Threading.Timer stays referenced and keeps firing
        /// ClearSessionsCallback.
        /// </summary>
        private Timer _clearSessionsTimer;


        #region Properties
        /// <summary>
        /// False when construction failed; Global retries initialization on each access until it
        /// succeeds.
        /// </summary>
        bool Initialized { get; set; }
        #endregion

        /// <summary>
        /// Forces database setup and reloads the custom fields for "Base"; if either throws,
        /// Initialized is not set.
        /// </summary>
        private void InitializeAPISessionManager()
        {
            GlobalSettings.ForceDatabaseInitialization();
            ContextHelper.CustomFieldManager.ReloadCustomFields("Base");
            Initialized = true;
        }

        #region Construction
        /// <summary>
        /// The timer's due time is 0, so the first expiry sweep runs at once, then every 360000 ms
        /// (6 × 60000). Any failure is logged rather than thrown, so the singleton still exists
        /// with Initialized false.
        /// </summary>
        private ApiSessionManager()
        {
            try
            {
                _clearSessionsTimer = new Timer(ClearSessionsCallback, null, 0, 6 * 60000);
                RegisterDataPortalClient.RequiredPermissions = RequiredPermissions;
                RegisterDataPortalClient.ValidateDeviceID = false;
                InitializeAPISessionManager();
                Initialized = true;
            }
            catch (Exception e)
            {
                Initialized = false;
                StaticLogger<APILogger>.LogError("Failed to initialize APISessionManager:{0}", e.Message);
            }
        }

        /// <summary>
        /// Holder for the lazy singleton: the explicit static constructor stops C# from marking the
        /// type beforefieldinit, so the instance is built on the first read of _instance and the
        /// runtime guarantees that happens once.
        /// </summary>
        private class Creator
        {
            static Creator() { }
            internal static readonly ApiSessionManager _instance = new ApiSessionManager();
        }
        #endregion

        /// <summary>
        /// Entry point for all instance members; if construction or an earlier retry failed,
        /// initialization is run again here, and an exception from that retry reaches the caller.
        /// </summary>
        public static ApiSessionManager Global
        {
            get 
            { 
                if(!Creator._instance.Initialized)
                {
                    Creator._instance.InitializeAPISessionManager();
                }
                return Creator._instance;
            }
        }
        #region Token operations

        /// <summary>
        /// Guards _sessions; the timer callback runs on a thread-pool thread while request threads
        /// call CheckSession, InitiateSession, Logout and Unregister.
        /// </summary>
        private object _sessionLock = new object();

        /// <summary>
        /// Keyed by the inner user token (the one InitiateSession encrypts), not by the return
        /// token, so both token forms find the same entry.
        /// </summary>
        private Dictionary<string, CMApiSession> _sessions = new Dictionary<string, CMApiSession>();

        /// <summary>
        /// Keeps tokens out of logs: null, empty or up to 8 characters give "***", longer ones keep
        /// only the last four, e.g. a 12-character "abcdefghijkl" logs as "***ijkl".
        /// </summary>
        private static string MaskToken(string token)
        {
            if (string.IsNullOrEmpty(token) || token.Length <= 8)
            {
                return "***";
            }
            return "***" + token.Substring(token.Length - 4);
        }

        /// <summary>
        /// With isUserToken true, the decrypted text is user:device:app[:tokenType], e.g.
        /// "u1:dev9:appX:Temporary" yields all four fields. Otherwise the token is a return token
        /// whose decrypted text is userToken:timestamp, and the user token is decrypted again for
        /// the fields. Format and cryptographic failures return empty strings, but
        /// ArgumentException (too few parts or an unknown token type name in Enum.Parse) propagates
        /// to the caller.
        /// </summary>
        public static void Detokenize(string token, out string userId, out string deviceId, out string appId, bool isUserToken, out string userToken, out CMApiSession.tokenTypes tokenType)
        {
            tokenType = CMApiSession.tokenTypes.Temporary;
            try
            {
                var detoken = XmlDataObject.DecryptStringAES(token, TokenKey);
                // RemoveEmptyEntries drops empty segments, so "u1::appX" gives two parts and does
                // not reach the three-part branches.
                var parts = (detoken.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries));
                if (parts.Length < 2)
                {
                    throw new ArgumentException(ApiKeywords.invalidToken);
                }
                // A user token that decrypts to only two parts does not throw here; it falls into
                // the return-token branch below.
                if (isUserToken && parts.Length >= 3)
                {
                        userId = parts[0];
                        deviceId = parts[1];
                        appId = parts[2];
                    userToken = token;
                    if (parts.Length == 4)
                    {
                        tokenType = (CMApiSession.tokenTypes)Enum.Parse(typeof(CMApiSession.tokenTypes), parts[3]);
                    }
                }
                else
                {
                    // For return tokens userToken is the inner user token, which is the dictionary
                    // key; parts[1] is the timestamp and is not used.
                    userToken = parts[0];
                    var deviceId1 = parts[1];

                    // The second decryption must give at least user, device and app, otherwise the
                    // token is rejected with ArgumentException.
                    var detoken1 = XmlDataObject.DecryptStringAES(userToken, TokenKey);
                    parts = detoken1.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                    if (parts.Length >= 3)
                    {
                        userId = parts[0];
                        deviceId = parts[1];
                        appId = parts[2];
                        if (parts.Length == 4)
                        {
                            tokenType = (CMApiSession.tokenTypes)Enum.Parse(typeof(CMApiSession.tokenTypes), parts[3]);
                        }
                    }
                    else
                    {
                        throw new ArgumentException(ApiKeywords.invalidToken);
                    }

                }
            }
            catch (FormatException fe)
            {
                // Out parameters must be assigned on every normal exit; callers treat an empty
                // userId or userToken as an unreadable token.
                StaticLogger<APILogger>.LogErrorException("Format Exception", fe);
                userId = String.Empty;
                deviceId = String.Empty;
                userToken = String.Empty;
                appId = String.Empty;
            }
            catch (System.Security.Cryptography.CryptographicException ce)
            {
                StaticLogger<APILogger>.LogErrorException("Cryptographic Exception", ce);
                userId = String.Empty;
                deviceId = String.Empty;
                userToken = String.Empty;
                appId = String.Empty;
            }
        }

        /// <summary>
        /// Returns null for an undecryptable token, an unknown user/device pair, a token type with
        /// no persisted match, or a failed licence check. On success it also logs in the session's
        /// identity and fills ContextHelper for the current request, and it updates the session's
        /// activity time.
        /// </summary>
        public CMApiSession CheckSession(string token, bool isUserToken, DeviceRouting.DeviceTypes? deviceType = null)
        {
            string user = String.Empty;
            string _; string userToken = String.Empty;
            string appId = String.Empty; CMApiSession.tokenTypes tokenType = CMApiSession.tokenTypes.Temporary;
            CMApiSession session = null;
            try
            {
                // Any exception from Detokenize, including ArgumentException, ends the check with
                // null before the lock is taken.
                Detokenize(token, out user, out _, out appId, isUserToken, out userToken, out tokenType);
            }
            catch (Exception)
            {
                return null;
            }

            lock (_sessionLock)
            {
                // Employee lookup goes through InMemoryCache under "session-{token}-{user}", so
                // the access level comes from the cache where an entry for this key exists and
                // from the database otherwise.
                var userData = InMemoryCache.Global.GetOrSet(string.Format("session-{0}-{1}", token, user), () =>
                {
                    return WORMapperBusinessBase<EMPLOYEE>.GetFirst("ID = {0}", "", user);
                });

                // Cached sessions only get the current access level copied in; other employee
                // changes are not reloaded here.
                if (_sessions.ContainsKey(userToken))
                {
                    session = _sessions[userToken];
                    if (userData != null)
                    {
                        if (userData.EmployeeAccessLevel.HasValue)
                        {
                            session.Employee.EmployeeAccessLevel = userData.EmployeeAccessLevel;
                        }
                    }
                }
                else
                {
                    StaticLogger<APILogger>.LogDebug($"[{MaskToken(token)}] Checking user:{user} deviceId:{_}");
                    // Nothing is loaded from storage without both a user and a device, so an empty
                    // field from Detokenize leaves session null.
                    if (!String.IsNullOrEmpty(user) && !String.IsNullOrEmpty(_))
                    {
                        // Persisted sessions are stored with EmployeeID = user and FileName =
                        // deviceId, the same keys InitiateSession writes and Logout deletes.
                        var imgs = WORMapperBusinessBase<BinaryImage>.GetList("IMAGESOURCETYPE = {0} AND EMPLOYEEID = {1} AND FILENAME = {2}", "", BinaryImage.ImageSourceTypes.MobileSessionInfo, user, _);
                        bool tokenFound = false;
                        foreach (var img in imgs)
                        {
                            // The same session variable is passed by ref on every iteration; the
                            // loop stops at the first deserialized session whose token type
                            // matches the token's.
                            BinaryImageHelper<BinaryImage>.DeserializeBinary(img, ref session);
                            if (session != null && session.TokenType == tokenType)
                            {
                                tokenFound = true;
                                session.InitiateLicenseManager(_);
                                session.BinaryImageNo = img.BinaryImageNo;
                                if (userData != null)
                                {
                                    if (userData.EmployeeAccessLevel.HasValue)
                                    {
                                        session.Employee.EmployeeAccessLevel = userData.EmployeeAccessLevel;
                                    }
                                }
                                session.WxId = WxIdentity.GetUserIdentity(WORMapperBusinessBase<EMPLOYEE>.Get(user));

                                // Rebuilds the dictionary entry after a restart so the next call
                                // takes the cached branch.
                                _sessions.Add(userToken, session);
                                break;
                            }
                        }

                        // Clears a session deserialized from a row whose token type did not match,
                        // so it is not returned.
                        if (!tokenFound)
                        {
                            session = null;
                        }
                    }
                }

                // The session keeps the device type of the latest caller that supplied one; a null
                // deviceType leaves it unchanged.
                if (session != null)
                {
                    if (deviceType != null)
                    {
                        if (session.DeviceType != (int) deviceType)
                        {
                            session.DeviceType = (int)deviceType.Value;
                        }
                    }
                }
            }

            StaticLogger<APILogger>.LogDebug($"[{MaskToken(token)}] Checking Session Licensing ... ");
            // The licence check runs outside the lock, so it does not hold up other sessions.
            if (session != null && session.CheckSessionLicensing())
            {
                try
                {
                    // Login and context setup are per request; if any step throws, the session is
                    // logged out and null is returned.
                    WxPrincipal.Login(session.WxId);
                    if (session.Crib != null)
                    {
                        ContextHelper.CurrentCrib = session.Crib.Value;
                    }
                    ContextHelper.IsAPI = true;
                    ContextHelper.EmployeeAccessLevel = session.Employee.EmployeeAccessLevel.GetValueOrDefault();
            
                    session.UpdateSessionActivity();
                    StaticLogger<APILogger>.LogDebug($"[{MaskToken(token)}] Session Activity Updated!");
                }
                catch (Exception e)
                {
                    StaticLogger<APILogger>.LogErrorException("CheckSession Exception", e);
                    // Logout decrypts the token as a return token, so the entry it removes depends
                    // on the token form passed to CheckSession.
                    Logout(token);
                    session = null;
                }
            }
            else
            {
                StaticLogger<APILogger>.LogDebug($"[{MaskToken(token)}] Session is null ??");
                session = null;
            }
            return session;
        }

        /// <summary>
        /// Expects a return token. Removes every cached session on the same device, whatever its
        /// user, and deletes their stored rows and the device routing record; an unreadable token
        /// throws instead.
        /// </summary>
        public void Unregister(string token)
        {
            StaticLogger<APILogger>.LogDebug("Unregister - {0} ", MaskToken(token));
            string user, _, deviceId; string userToken = null;
            CMApiSession.tokenTypes tokenType = CMApiSession.tokenTypes.Temporary;
            // FormatException and CryptographicException leave userToken empty, which reaches the
            // throw below.
            Detokenize(token, out user, out deviceId, out _, false, out userToken, out tokenType);
            if (!String.IsNullOrEmpty(userToken))
            {
                lock (_sessionLock)
                {
                if (_sessions != null && _sessions.Count > 0)
                {
                    CMApiSession session;
                    // Only the session for this user token is told to unregister its device; the
                    // other sessions on the device are only removed.
                    _sessions.TryGetValue(userToken, out session);
                    if(session != null)
                    {
                        session.UnregisterDevice();
                    }
                    // Keys are copied to a list first because the dictionary cannot be changed
                    // while it is being enumerated.
                    var sessionsToRemove = _sessions.Where(sk => sk.Value.DeviceId == deviceId).Select(sk => sk.Key).ToList();
                    foreach(var key in sessionsToRemove)
                    {
                        var sess = _sessions[key];

                        WORMapperBusinessBase<BinaryImage>.DeleteByKey(sess.BinaryImageNo);
                        StaticLogger<APILogger>.LogInfo("Deleted Session Binary Image for device - {0} for Crib - {1} by User - {2}", sess.DeviceId, sess.Crib, user);

                        _sessions.Remove(key);
                    }
                }
                }

                // Routing records are keyed "RDC:" plus the device id, the same key
                // ClearGhostSessions looks up.
                var deviceRoutingKey = $"RDC:{deviceId}";
                StaticLogger<APILogger>.LogInfo("Attempt to delete routing record for device - {0} by User - {1}", deviceRoutingKey, user);
                WORMapperBusinessBase<DeviceRouting>.DeleteByKey(deviceRoutingKey);
            }
            else
            {
                // Reached when the token could not be decrypted or gave no user token.
                throw new Exception(ApiKeywords.unableUnregisterInvalidUserToken);
            }
        }
        /// <summary>
        /// Unregisters the first cached session matching both crib and device, then drops every
        /// cached vending-machine session of that crib, deletes all stored session rows for the
        /// device and finally its routing record.
        /// </summary>
        public void Unregister(int? crib, string deviceId, string userId)
        {
            StaticLogger<APILogger>.LogDebug("Unregister Crib - {0} ", crib);
            lock (_sessionLock)
            {
            if (_sessions != null && _sessions.Count > 0)
            {
                CMApiSession sess = null;
                // Only the first match is unregistered; the break stops the search.
                foreach (var kvp in _sessions)
                {
                    if (kvp.Value.Crib == crib && kvp.Value.DeviceId == deviceId)
                    {
                        sess = kvp.Value;
                        break;
                    }
                }

                if (sess != null)
                {
                    sess.UnregisterDevice();
                }

                // This removal filters by crib and vending-machine type, not by deviceId, so
                // vending sessions of other devices in the same crib are removed too.
                var sessionsToRemove = _sessions.Where(sk => sk.Value.Crib == crib && sk.Value.DeviceType == Convert.ToInt32(DeviceRouting.DeviceTypes.VendingMachine)).Select(sk => sk.Key).ToList();

                foreach (var key in sessionsToRemove)
                {
                    var sesswion = _sessions[key];

                    WORMapperBusinessBase<BinaryImage>.DeleteByKey(sesswion.BinaryImageNo);
                    StaticLogger<APILogger>.LogInfo("Deleted Session Binary Image for device - {0} for Crib - {1} by User - {2}", sesswion.DeviceId, sesswion.Crib, userId);

                    _sessions.Remove(key);
                }
            }

            }
            // Runs after the lock is released and removes stored rows for the device that are not
            // in memory, such as ones left by an earlier process.
            ClearGhostSessions(BinaryImage.ImageSourceTypes.MobileSessionInfo, deviceId);
                
            var deviceRoutingKey = $"RDC:{deviceId}";
            StaticLogger<APILogger>.LogInfo("Attempt to delete routing record for device - {0} for crib {1} by User - {2}", deviceRoutingKey, crib, userId);
            WORMapperBusinessBase<DeviceRouting>.DeleteByKey(deviceRoutingKey);

        }

        /// <summary>
        /// Expects a return token. Removes the cached session and deletes the stored rows for this
        /// user on this device; rows for other users on the device stay.
        /// </summary>
        public void Logout(string token)
        {
            StaticLogger<APILogger>.LogDebug("Logout - {0} ", MaskToken(token));
            string user, _, userToken; string appId = null;
            CMApiSession.tokenTypes tokenType = CMApiSession.tokenTypes.Temporary;
            // A failed decryption yields empty strings, so Remove gets an empty key and the
            // database delete below is skipped.
            Detokenize(token, out user, out _, out appId, false, out userToken, out tokenType);
            
            lock (_sessionLock)
            {
                _sessions.Remove(userToken);
            }

            if (!String.IsNullOrEmpty(user) && !String.IsNullOrEmpty(_))
            {
                //Remove only user session binaries
                WORMapperBusinessBase<BinaryImage>.DeleteAllDirect("IMAGESOURCETYPE = {0} AND EMPLOYEEID = {1} AND FILENAME = {2}", BinaryImage.ImageSourceTypes.MobileSessionInfo,user,_);
            }
        }

        /// <summary>
        /// Generates a return token that wraps the given user token with a timestamp
        /// </summary>
        /// <param name="userToken"></param>
        /// <returns></returns>
        public static string GenerateReturnToken(string userToken)
        {
            // Appends the current local time with ':' and '/' turned into '-', so Detokenize's
            // split on ':' yields exactly the user token and the timestamp.
            return XmlDataObject.EncryptStringAES(string.Format("{0}:{1}", userToken, DateTime.Now.ToString().Replace(':', '-').Replace("/", "-")), TokenKey);
        }

        /// <summary>
        /// Tokens are deterministic: the same user, device, app and type always give the same
        /// token, so a repeat call returns the existing session. Crib values of 0 or less are
        /// stored as null. When the licence check fails, the new session is returned without being
        /// saved or cached.
        /// </summary>
        public CMApiSession InitiateSession(string user, string deviceId, string appId, ContextHelper.ApplicationRoleType appType, string site = null,
            int? crib = null, DeviceRouting.DeviceTypes deviceType = 0, CMApiSession.tokenTypes tokenType = CMApiSession.tokenTypes.Temporary)
        {
            // Token text is user:device:app:tokenType, the four-part form Detokenize reads with
            // isUserToken true.
            var token = XmlDataObject.EncryptStringAES(string.Format("{0}:{1}:{2}:{3}", user, deviceId, appId, tokenType), TokenKey);
            CMApiSession sess = null;
            if (!String.IsNullOrEmpty(token))
            {
                // CheckSession first looks in memory, then reloads from storage, so a session
                // persisted before a restart is reused rather than duplicated.
                sess = CheckSession(token, true, deviceType);
                if(sess == null)
                {
                    lock (_sessionLock)
                    {
                        // Second check under the lock, because another thread may have added the
                        // same token since the unlocked CheckSession above.
                        if (_sessions.ContainsKey(token))
                        {
                            return CheckSession(token, true, deviceType);
                        }
                        sess = new CMApiSession(deviceId, appType, deviceType)
                        {
                            AppId = appId,
                            Crib = (crib != null && crib > 0) ? crib : new int?(),
                            SiteId = site,
                            UserId = user,
                            Token = token,
                            TokenType = tokenType,
                            WxId = WxIdentity.GetUserIdentity(WORMapperBusinessBase<EMPLOYEE>.Get(user))
                        };


                        sess.LastActivity = DateTime.Now;

                        // Only a licensed session is persisted and cached; the stored row is what
                        // CheckSession reloads after a restart.
                        if (sess.CheckSessionLicensing())
                        {
                            // EmployeeID and FileName hold user and device id, the columns every
                            // lookup and delete in this class filters on.
                            BinaryImage img = WORMapperBusinessBase<BinaryImage>.Create();
                            img.EmployeeID = user;
                            img.FileName = deviceId;
                            img.DateCreated = sess.LastActivity;
                            img.ImageSourceType = (int)BinaryImage.ImageSourceTypes.MobileSessionInfo;
                            BinaryImageHelper<BinaryImage>.SerializeBinary(img, sess);
                            img = img.Save();
                            sess.BinaryImageNo = img.BinaryImageNo;
                            // The new token is the key here, matching the userToken that
                            // Detokenize returns for either token form.
                            _sessions.Add(token, sess);
                        }
                    }
                }
            }
            return sess;
        }
        /// <summary>
        /// Answers the licence question without side effects on the cache: an existing valid
        /// session gives true, otherwise a throwaway session is built and checked. Work stations
        /// are reported available without a check. Unlike InitiateSession, crib is copied as given.
        /// </summary>
        public bool IsLicenceAvailable(string user, string deviceId, string appId, ContextHelper.ApplicationRoleType appType, string site = null,
            int? crib = null, DeviceRouting.DeviceTypes deviceType = 0, CMApiSession.tokenTypes tokenType = CMApiSession.tokenTypes.Temporary)
        {
            var token = XmlDataObject.EncryptStringAES(string.Format("{0}:{1}:{2}:{3}", user, deviceId, appId, tokenType), TokenKey);
            CMApiSession sess = null;
            bool licenceAvailable = true;
            if (!String.IsNullOrEmpty(token))
            {
                // A null device type leaves the stored session's device type unchanged;
                // CheckSession returns only sessions that already passed the licence check.
                sess = CheckSession(token, true, null);
                if (sess == null)
                {
                    sess = new CMApiSession(deviceId, appType, deviceType)
                    {
                        AppId = appId,
                        Crib = crib,
                        SiteId = site,
                        UserId = user,
                        Token = token,
                        TokenType = tokenType,
                        WxId = WxIdentity.GetUserIdentity(WORMapperBusinessBase<EMPLOYEE>.Get(user))
                    };
                    var now = DateTime.Now;
                    sess.LastActivity = now;
                    // DeviceType is set by the CMApiSession constructor from the deviceType
                    // argument, so this compares the requested type.
                    if(sess.DeviceType != (int)DeviceRouting.DeviceTypes.WorkStation)
                    {
                        licenceAvailable = sess.CheckSessionLicensing();
                    }
                    
                }
            }
            return licenceAvailable;
        }

        #endregion
        /// <summary>
        /// Runs on the timer thread; any exception, including a non-numeric expiration setting, is
        /// logged and the next tick tries again.
        /// </summary>
        private void ClearSessionsCallback(object state)
        {
            try
            {
            var hours = GetExpirationInterval();
            var now = DateTime.Now;

            lock (_sessionLock)
            {
                // Only Temporary sessions expire here; with the default of 168 hours, a session
                // idle 169 hours is removed and its stored row deleted, while other token types
                // stay however long they are idle.
                var binaryImagesToClear = _sessions.Where(s => now.Subtract(s.Value.LastActivity).TotalHours > hours && s.Value.TokenType == CMApiSession.tokenTypes.Temporary).Select(s => s.Key).ToList();
                foreach (string key in binaryImagesToClear)
                {
                    WORMapperBusinessBase<BinaryImage>.DeleteByKey(_sessions[key].BinaryImageNo);
                    _sessions.Remove(key);
                }
            }
            }
            catch (Exception ex)
            {
                StaticLogger<APILogger>.LogErrorException("Clear sessions error", ex);
            }
        }

        /// <summary>
        /// Two passes: first every stored session row is deserialized and classified, then the
        /// marked rows are deleted. A failure while classifying one row is logged and the scan
        /// moves on; a failure while deleting stops the remaining deletes.
        /// </summary>
        public static async Task ClearGhostSessions()
        {
            var hours = GetExpirationInterval();
            // Rows are selected by the literal source-type value in this filter.
            var images = WORMapperBusinessBase<BinaryImage>.GetList("IMAGESOURCETYPE=15");
            var collection = new List<BinarySessionInfo>();
            foreach (var img in images)
            {
                CMApiSession session = null;
                try
                {
                    BinaryImageHelper<BinaryImage>.DeserializeBinary(img, ref session);
                    if (session != null)
                    {
                        // Check to see if device routing is missing
                        var deviceRouting = WORMapperBusinessBase<DeviceRouting>.Get($"RDC:{session.DeviceId}");
                        // A row without a routing record is marked and its other checks are
                        // skipped.
                        if (deviceRouting == null)
                        {
                            collection.Add(new BinarySessionInfo(session, img.BinaryImageNo, "Device Routing record is missing"));
                            continue;
                        }
                        // Check to see if its a mobile device token and it has not expired
                        if (session.TokenType == CMApiSession.tokenTypes.Temporary)
                        {
                            if (DateTime.Now.Subtract(session.LastActivity).TotalHours > hours)
                            {
                                collection.Add(new BinarySessionInfo(session, img.BinaryImageNo, "Mobile Token is expired"));
                                continue;
                            }
                        }
                        else if (session.DeviceType == Convert.ToInt32(DeviceRouting.DeviceTypes.VendingMachine))
                        {
                            // Compares against all other rows for the same device id, which
                            // InitiateSession stores in FileName.
                            var imagesWithSameDevice = images.Where(x => x.FileName == session.DeviceId).ToList();
                            if (imagesWithSameDevice != null && imagesWithSameDevice.Count > 1)
                            {
                                foreach (var imgDevice in imagesWithSameDevice)
                                {
                                    CMApiSession loginSession = null;
                                    BinaryImageHelper<BinaryImage>.DeserializeBinary(imgDevice, ref loginSession);
                                    if (loginSession != null)
                                    {
                                        // A non-temporary vending row is dropped when another
                                        // non-temporary row for the same device has later
                                        // activity, so only the most recently active one survives;
                                        // the row itself never matches because its time is not
                                        // later than its own.
                                        if (loginSession.TokenType != CMApiSession.tokenTypes.Temporary &&
                                            loginSession.LastActivity > session.LastActivity)
                                        {
                                            collection.Add(new BinarySessionInfo(session, img.BinaryImageNo, "Duplicate Vending records"));
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // An unreadable sibling row marks the current row, once
                                        // per unreadable sibling, so the same image number can be
                                        // listed more than once; the later GetFirst then finds
                                        // nothing and the repeat is skipped.
                                        collection.Add(new BinarySessionInfo(session, img.BinaryImageNo, "Unable to deserialize session"));
                                    }

                                }
                            }
                        }
                    }
                    else
                    {
                        StaticLogger<APILogger>.LogError($"Deserialization Error for BinaryImage #{img.BinaryImageNo}");
                        collection.Add(new BinarySessionInfo(session, img.BinaryImageNo, "Deserialization Error"));
                    }
                }
                catch (Exception ex)
                {
                    StaticLogger<APILogger>.LogErrorException("Undentify ghost Session records error", ex);
                }
            }
            // Deleting
            try
            {
                // Each row is fetched again by number, so one already gone is skipped rather than
                // failing.
                foreach (var item in collection)
                {
                    var deleteImage = WORMapperBusinessBase<BinaryImage>.GetFirst("BinaryImageNo = {0}", "", item.BinaryImageNo);
                    if (deleteImage != null)
                    {
                        // Delete only marks the object; Save performs the delete.
                        deleteImage.Delete();
                        deleteImage.Save();
                        StaticLogger<APILogger>.LogInfo("Deleted Session Binary Image for device - {0}, crib {1} session last activity {2}. Reason - {3}", item.DeviceId, item.Crib, item.LastActivity, item.Reason);
                    }
                }
            }
            catch (Exception ex)
            {
                StaticLogger<APILogger>.LogErrorException("Clear ghost Session records error", ex);
            }
        }

        /// <summary>
        /// Deletes every stored row of the given source type for the device, whatever the user, and
        /// logs the count when it is positive; errors are logged, not thrown.
        /// </summary>
        private void ClearGhostSessions(BinaryImage.ImageSourceTypes imageSourceType, string deviceId)
        {
            try
            {
                // The delete result is cast to int? so a null result skips the log rather than
                // failing.
                var deletedRecords = (int?)WORMapperBusinessBase<BinaryImage>.DeleteAllDirect("IMAGESOURCETYPE = {0} AND FILENAME = {1}", imageSourceType, deviceId);
                if (deletedRecords != null && deletedRecords > 0)
                {
                    StaticLogger<APILogger>.LogInfo("Clear {0} ghost session(s) for device - {1} ", deletedRecords, deviceId);
                }
            }
            catch (Exception ex)
            {
                StaticLogger<APILogger>.LogErrorException($"Clear ghost Session records error for device ID {deviceId}", ex);
            }
        }

        /// <summary>
        /// Hours a temporary session may stay idle, read from the TokenExpirationInterval app
        /// setting.
        /// </summary>
        public static long GetExpirationInterval()
        {
            // A missing setting converts to 0 and any value of 0 or less becomes 168 hours; a
            // non-numeric value throws FormatException to the caller.
            var interval = Convert.ToInt64(ConfigurationManager.AppSettings["TokenExpirationInterval"]);
            if (interval <= 0)
            {
                interval = 7 * 24; //Seven days
            }
            return interval;
        }

    }
}
