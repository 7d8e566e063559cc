/*
 * Gathers application-wide state behind static members so business objects can ask which database,
 * role, crib, site and user they run under. Most values are looked up on each read: an ASP.NET
 * session is checked first when one exists, then the Csla client or local context, then a setting
 * or database lookup, then a fixed default. Crib access is forwarded to the data layer's
 * Crib.Provider, and settings come from LocalSettingsCache and GlobalSettingsCache. The license
 * flags set through Flags feed IsEnterprise and IsPMLicensed. Flags should be set once the
 * database provider can be resolved, because its setter evaluates IsEnterprise at once.
 */
using System;
using System.Web;
using Csla;
using Csla.WORMapper;
using ValviVik.CPPNativeProxy;
using ValviVik.PrireZa.BOL.Managers;
using WelsaZa;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL
{
    /// <summary>
    /// This class is provided to store helper and utility functions/properties that the
    /// application uses. Examples include what the user's id is; what the application
    /// type is; and much more.
    /// </summary>
    /// <remarks>
    /// Enum values for applications in use.(used to identify the appliction using the objects)
    /// </remarks>
    public class ContextHelper
    {
        /// <summary>
        /// Bit flags holding license options; only the Lite and Controller bits are tested in this
        /// class.
        /// </summary>
        private static StoneFlags _flags;
        internal static StoneFlags Flags
        {
            get { return _flags; }
            // The flags are stored first, so the IsEnterprise value pushed into TriggerTableHelper
            // already reflects the new Lite bit together with the current database type.
            set { _flags = value; TriggerTableHelper.IsEnterprise = ContextHelper.IsEnterprise; }
        }
        /// <summary>
        /// ApplicationRole stores these values in the session or client context under "APPID", and
        /// returns Unknown when neither store holds one.
        /// </summary>
        public enum ApplicationRoleType
        {
            PrireZa,
            Admin,
            Remote,
            CMServer,
            CMVend,
            CMRadio,
            CMax,
            CMSupply,
            CMProxy,
            RptPrint,
            CMGate,
            Unknown,
            Web,
            AccuCheck,
            Integration,
            AttendantLogin,
            CMAgent,
            CMClient,
            Default,
        }

        public static WelsaZa.Provider DatabaseType
        {
            get
            {
                // Asks DatabaseHelper on every read rather than caching, so callers always see the
                // provider it currently reports.
                return DatabaseHelper.GetProvider().Provider;
            }
        }

        // Need to determine if this is an Enterprise version of PrireZa -- required for field/column names for some reason
        public static bool IsEnterprise
        {
            get
            {
                // True only when both conditions hold: the provider is not Access and the Lite bit
                // is clear. For example, a SQL provider with Flags = Lite gives false.
                return ContextHelper.IsAccessDatabase() == false && (Flags & StoneFlags.Lite) == 0;
            }
        }

        /// <summary>
        /// This method determines whether or not the data context is being accessed from 
        /// a Microsoft Access database.
        /// </summary>
        /// <remarks>
        /// Access prohibits certain SQL query structures, so this method is required to
        /// know whether or not those constructs should be used.
        /// </remarks>
        /// <returns>
        /// Returns true if and only if the database being acessed is
        /// Microsoft Access.
        /// </returns>
        public static bool IsAccessDatabase()
        {
            return DatabaseType == Provider.Access;
        }

        public static ApplicationRoleType ApplicationRole
        {
            get
            {
                // A web session takes priority; the Csla client context is checked only when there
                // is no HttpContext, no session, or no APPID entry in the session.
                if (HttpContext.Current != null && HttpContext.Current.Session != null)
                {
                    object obj = HttpContext.Current.Session["APPID"];
                    if (obj != null)
                    {
                        // Unboxes straight to the enum, so the stored object must be an
                        // ApplicationRoleType, as the setter writes it; any other type makes the
                        // cast throw.
                        return (ApplicationRoleType)obj;
                    }
                }
                if (ApplicationContext.ClientContext.Contains("APPID"))
                {
                    return (ApplicationRoleType)ApplicationContext.ClientContext["APPID"];
                }

                return ApplicationRoleType.Unknown;
            }
            set
            {
                // Writes to exactly one store, the session when one exists and otherwise the
                // client context, matching the order the getter reads them.
                if (HttpContext.Current != null && HttpContext.Current.Session != null)
                {
                    HttpContext.Current.Session["APPID"] = value;
                }
                else
                {
                    ApplicationContext.ClientContext["APPID"] = value;
                }
            }
        }

        public static bool ApplicationAllowsCribTransactions
        {
            get
            {
                // Seven roles may post crib transactions; every other role, including Unknown and
                // Web, gets false. ApplicationRole is read again for each comparison.
                return (ContextHelper.ApplicationRole == ApplicationRoleType.PrireZa) ||
                       (ContextHelper.ApplicationRole == ApplicationRoleType.CMax) ||
                       (ContextHelper.ApplicationRole == ApplicationRoleType.CMProxy) ||
                       (ContextHelper.ApplicationRole == ApplicationRoleType.CMRadio) ||
                       (ContextHelper.ApplicationRole == ApplicationRoleType.CMVend) ||
                       (ContextHelper.ApplicationRole == ApplicationRoleType.Remote) ||
                       (ContextHelper.ApplicationRole == ApplicationRoleType.CMServer);
            }
        }

        /// <summary>
        /// Event that is fired when the current crib has changed.
        /// </summary>
        public static event EventHandler CribChanged
        {
            // Handlers are attached to Crib.Provider itself, so this class holds no subscriber
            // list of its own.
            add { ValviVik.PrireZa.Data.Crib.Provider.CribChanged += value; }
            remove { ValviVik.PrireZa.Data.Crib.Provider.CribChanged -= value; }
        }

        /// <summary>
        /// Get or set the current crib that this client is bound to.
        /// </summary>
        public static int CurrentCrib
        {
            get
            {
                return ValviVik.PrireZa.Data.Crib.Provider.CurrentCrib;
            }
            set
            {
                ValviVik.PrireZa.Data.Crib.Provider.CurrentCrib = value;
            }
        }

        /// <summary>
        /// Determine the current crib for the client based on settings in the local database.
        /// </summary>
        public static void InitializeCurrentCrib()
        {
            // Crib 1 is kept when -CRIB is given with an empty argument.
            int nCrib = 1;

            if (CommandLineManager.Global.HasSwitch("-CRIB"))
            {
                // Takes the first argument after -CRIB, or an empty string when none follows.
                String sCrib = CommandLineManager.Global.GetSafeArgument("-CRIB", 0, "");

                if (string.IsNullOrEmpty(sCrib) == false)
                {
                    // Per Story 20130530-16145 - Service account does not have permissions to create string stream of environment variables
                    // -CRIB passed to the service
                    int.TryParse(sCrib, out nCrib);
                }
            }
            else
            {
                // Get the current crib to start up with from the database settings and cache it
                nCrib = LocalSettingsCache.Get(
                    "Station", "Station", 1);
            }

            CurrentCrib = nCrib;
        }

        public static bool IsPMLicensed
        {
            get
            {
                // Check to see if PM is enabled
                if (!LocalSettingsCache.Get(
                    "Options",
                    "EnablePM", true))
                {
                    return false;
                }

                return ((Flags & StoneFlags.Controller) != 0);
            }
        }

        public static bool IsBatchTransaction
        {
            get
            {
                // A missing key reads as false; the cast to bool runs only after Contains confirms
                // the entry exists.
                return ApplicationContext.LocalContext.Contains("BATCHTRANSACTION") && (bool)ApplicationContext.LocalContext["BATCHTRANSACTION"];
            }

            set
            {
                ApplicationContext.LocalContext["BATCHTRANSACTION"] = value;
            }
        }

        public static bool IsCNSEnabled
        {
            get
            {
                return GlobalSettingsCache.Get("CNS", "Enable", false);
            }
        }

        public static bool IsAPI { get; set; }

        public static bool? _isAgentDatabase = false;
        public static bool IsAgentDatabase
        {
            get
            {
                // The event log is queried only while the field is null; after that the cached
                // result is returned without touching the database.
                if (!_isAgentDatabase.HasValue)
                {
                    // Any event log row whose program name is CmAgent marks the database as an
                    // agent database; no such row gives false.
                    var logEntry = ValviVik.PrireZa.Data.EventLog.GetFirst(
                        "EventLogProgramName={0}",
                        String.Empty,
                        "CmAgent");

                    _isAgentDatabase = logEntry != null;
                }

                return _isAgentDatabase.Value;
            }
        }

        /// <summary>
        /// Returns the current user's id from the form that launched the app.
        /// </summary>
        public static string UserID
        {
            get
            {
                return ValviVik.PrireZa.Data.EMPLOYEE.GetCurrentUserId();
            }
        }

        public static byte? _employeeAccessLevel;
        public static byte EmployeeAccessLevel
        {
            get
            {
                // In a web session the session entry wins over the static cache. An absent session
                // entry clears the cache, so the level is reloaded for this session's user instead
                // of reusing a value cached for another request.
                if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["EmployeeAccessLevel"] != null)
                {
                    _employeeAccessLevel = Convert.ToByte(HttpContext.Current.Session["EmployeeAccessLevel"]);
                }
                else if (HttpContext.Current != null && HttpContext.Current.Session != null)
                {
                    _employeeAccessLevel = null;
                }

                if(!_employeeAccessLevel.HasValue)
                {
                    // Loads the level from the current user's employee record, where a null level
                    // becomes 0; an empty user id leaves the field null, and the getter then
                    // returns 0.
                    string userId = ValviVik.PrireZa.Data.EMPLOYEE.GetCurrentUserId();
                    if (!String.IsNullOrEmpty(userId))
                        _employeeAccessLevel = ValviVik.PrireZa.Data.EMPLOYEE.Get(userId).EmployeeAccessLevel.GetValueOrDefault();

                    if(HttpContext.Current != null && HttpContext.Current.Session != null)
                    {
                        // The value may be cached as null when no user was found, and the next
                        // read then repeats the lookup.
                        HttpContext.Current.Session["EmployeeAccessLevel"] = _employeeAccessLevel;
                    }

                }
                return _employeeAccessLevel.HasValue ? _employeeAccessLevel.Value : (byte)0;
            }
            set
            {
                // Outside the web, only this static field holds the value, and every caller in the
                // process shares it.
                _employeeAccessLevel = value;

                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Session["EmployeeAccessLevel"] = _employeeAccessLevel;
                }
            }
        }

        public static bool EnableGridServerMode
        {
            get
            {
                // An explicit value in the Csla local context overrides the default.
                if (ApplicationContext.LocalContext.Contains("ENABLEGRIDSERVERMODE"))
                    return (bool)ApplicationContext.LocalContext["ENABLEGRIDSERVERMODE"];
                return !ContextHelper.IsAccessDatabase(); // default non-Access applications to true, access to false
            }
            set
            {
                // For Access, setting false is dropped without being stored and setting true
                // throws, so the getter keeps returning false.
                if (!ContextHelper.IsAccessDatabase())
                    ApplicationContext.LocalContext["ENABLEGRIDSERVERMODE"] = value;
                else
                    if (value)
                        throw new System.InvalidOperationException("Grid server mode cannot be enabled for Access databases");
            }
        }

        public static int GridServerModeThreshold
        {
            get
            {
                if (ApplicationContext.LocalContext.Contains("GRIDSERVERMODETHRESHOLD"))
                    return (int)ApplicationContext.LocalContext["GRIDSERVERMODETHRESHOLD"];
                return -1; // a value of -1 means that threshold has not been queried from application-specific application config yet
            }
            set
            {
                // Any value is stored as given; storing -1 reads back the same as never having set
                // it.
                ApplicationContext.LocalContext["GRIDSERVERMODETHRESHOLD"] = value;
            }
        }

        public static string SiteID
        { 
            get 
            {
                if (HttpContext.Current != null && HttpContext.Current.Session != null)
                {
                    // SiteId should only come from Session here, not from cached values
                    object val = HttpContext.Current.Session["SiteId"];
                    // Once a session exists, the crib and the local context are never consulted,
                    // even when the session has no SiteId; a missing entry gives an empty string.
                    return (val == null) ? string.Empty : val.ToString();
                }

                // Outside a session, the current crib's site wins over a value stored by the
                // setter, which is read only when no crib is current.
                Data.Crib crib = ValviVik.PrireZa.Data.Crib.CurrentCrib;
                if(crib != null)
                {
                    return crib.SiteID;
                }

                if(ApplicationContext.LocalContext.Contains("SiteId"))
                { 
                    // The as cast yields null if something other than a string was stored under
                    // SiteId.
                    return ApplicationContext.LocalContext["SiteId"] as string;
                }

                return string.Empty;
            }

            set 
            { 
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Session["SiteId"] = value;
                }
                else
                {
                    ApplicationContext.LocalContext["SiteId"] = value;
                }
            }
        }

        public static string SelectedSiteID
        {
            get 
            {
                string selectedSiteId = String.Empty;

                // Read only from the session, so outside a web request the selection is always
                // empty.
                if (HttpContext.Current != null && HttpContext.Current.Session != null)
                {
                    if (HttpContext.Current.Session["SelectedSiteID"] != null)
                    {
                        selectedSiteId = HttpContext.Current.Session["SelectedSiteID"].ToString();
                    }
                }
                return selectedSiteId;
            }

            set
            {
                if (HttpContext.Current != null)
                {
                    HttpContext.Current.Session["SelectedSiteID"] = value;
                }
                else
                {
                    // The selection lives only in a session, so setting it without an HttpContext
                    // throws NotSupportedException.
                    throw new NotSupportedException("Cannot set Filtered by SITE ID except in web application");
                }
            }
        }

        public static int CribContext(object target)
        {
            // A target that supplies its own crib through ICribContext overrides the client's
            // current crib; a null target or any other object gets CurrentCrib.
            if (target is ValviVik.PrireZa.Data.Util.ICribContext)
                return (target as ValviVik.PrireZa.Data.Util.ICribContext).GetCrib();
            else
                return ContextHelper.CurrentCrib;
        }

        /// <summary>
        /// The nested class's static initializer creates a single CustomFieldManager, so every read
        /// of CustomFieldManager returns that same instance.
        /// </summary>
        private sealed class SingletonCustomFieldManager
        {
            public SingletonCustomFieldManager() { }
            public static CustomFieldManager _singleton = new CustomFieldManager();
        }
        public static CustomFieldManager CustomFieldManager
        {
            get
            {
                return SingletonCustomFieldManager._singleton;
            }
        }

        public static int GetAutoPurchaseStartHour(bool bLicenseController)
        {
            int hour = 0;

            // UseGlobalStartHour chooses whether HourToStart comes from the global or the local
            // settings. Either way the default is 0 with a licensed controller and 5 otherwise.
            if (GlobalSettingsCache.Get(
                "Advanced",
                "UseGlobalStartHour",
                false))
            {
                // get global settings
                hour = GlobalSettingsCache.Get(
                    "Options",
                    "HourToStart",
                    bLicenseController ? 0 : 5);

            }
            else
            {
                // get local settings
                hour = LocalSettingsCache.Get(
                    "Options",
                    "HourToStart",
                    bLicenseController ? 0 : 5);
            }

            // Wraps a stored hour into one day: 24 gives 0 and 29 gives 5.
            hour %= 24;
            return hour;
        }

        /// <summary>
        /// Initializes Csla.Wormapper to enable the RDBMS
        /// </summary>
        public static void InitDataPortal()
        {
            Csla.WORMapper.Cfg.InitDataPortal();
        }

        public static void DisableTransactionLicensing()
        {
            // Replaces the static token check delegate with one that returns true on every call,
            // until something assigns the delegate again.
            TokenProxy.CheckTokenDelegate = delegate() { return true; };
        }
    }
}
