/*
 * Manages per-machine license seats held as License rows in the database, on top of a native
 * license manager base class. The current application role picks the license type. Initialize
 * loads the key. CheckLicensing re-checks at most once per EXPT_INTERVAL, or whenever the instance
 * is unlicensed; it calls GetCookie to claim or refresh a seat and then RegisterLicense, and
 * ReleaseCookie hands the seat back. Each row written is sealed with a key guard computed from its
 * fields and the database server name, and IsLicenseValid rejects rows whose guard no longer
 * matches. Static helpers cache mobile license checks and keep a demo counter in two BudgetDetail
 * rows plus a global setting.
 */
using System;
using CPPNativeProxy = ValviVik.CPPNativeProxy;
using System.Diagnostics;
using Csla;
using Csla.Data;
using Csla.Validation;
using SecurityManager = ValviVik.PrireZa.BOL.WxUser.SecurityManager;
using StoneHelper = ValviVik.PrireZa.BOL.Util.StoneHelper;
using GlobalSettingsCache = ValviVik.PrireZa.Data.Util.GlobalSettingsCache;
using System.Net.Sockets;
using System.Configuration;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using Csla.WORMapper.Util;
using Cassia;

namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// The attribute names the static OnDatabaseReset method below, which re-installs the site
	/// profile count delegate on SiteProfile.
	/// </summary>
	[DatabaseResetAttribute("OnDatabaseReset", "")]
	public class CMLicenseManager : CPPNativeProxy.LicenseManagerBase
	{
        internal const int MAX_UNREGISTERED_DURATION = 4800;
        internal const string UNREGISTERED = "<Unregistered>";

        /// <summary>
        /// The terminal-services manager and session are created lazily by GetRemoteClientName and
        /// cleared by Initialize, so a new key re-reads the session; _serverName is filled lazily
        /// by ServerName and also cleared there.
        /// </summary>
        private ITerminalServicesManager _manager;
        private ITerminalServicesSession _session;
        private string _serverName;

        # region LicensingManager Overrides

        /// <summary>
        /// The license type comes from the current application role through GetLicenseType, so
        /// constructing this with no recognised role throws InvalidOperationException.
        /// </summary>
        public CMLicenseManager()
            : base(GetLicenseType())
        { 
        }

        /// <summary>
        /// Points SiteProfile.CheckSiteCountProxy back at CheckSiteProfileCount after a reset.
        /// </summary>
        public static void OnDatabaseReset(string databaseKey)
        {
            InitSiteProfileCountProxy();
        }

        /// <summary>
        /// Maps the running application role to the license type whose rows it claims; any role not
        /// listed in the switch, including an unset one, throws.
        /// </summary>
        private static CPPNativeProxy.LicenseManagerBase.LicenseType GetLicenseType()
		{
			CPPNativeProxy.LicenseManagerBase.LicenseType type = CPPNativeProxy.LicenseManagerBase.LicenseType.Unspecified;
			switch (ContextHelper.ApplicationRole)
			{
				case ContextHelper.ApplicationRoleType.PrireZa:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.PrireZa;
					break;
				case ContextHelper.ApplicationRoleType.Admin:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.Admin;
					break;
				case ContextHelper.ApplicationRoleType.CMVend:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.CMVend;
					break;
				case ContextHelper.ApplicationRoleType.Remote:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.Remote;
					break;
				case ContextHelper.ApplicationRoleType.CMServer:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.Server;
					break;
				case ContextHelper.ApplicationRoleType.Web:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.Web;
					break;
				// CMRadio gets the Remote type, so its seats are searched for and counted among
				// the Remote rows.
				case ContextHelper.ApplicationRoleType.CMRadio:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.Remote;
					break;
				case ContextHelper.ApplicationRoleType.CMSupply:
				case ContextHelper.ApplicationRoleType.CMProxy:
                case ContextHelper.ApplicationRoleType.Integration:
					type = CPPNativeProxy.LicenseManagerBase.LicenseType.Unspecified;
					break;
				default:
					throw new InvalidOperationException("Application role must be provided");
			}

			return type;
        }

        /// <summary>
        /// Lets a caller fix the license type directly instead of deriving it from the role.
        /// </summary>
        public CMLicenseManager( CPPNativeProxy.LicenseManagerBase.LicenseType licenseType )
            : base( licenseType )
        {
        }

        /// <summary>
        /// Clears the cached session, server name and manager before the base loads the key; the
        /// method reports Valid whatever the base call found.
        /// </summary>
        public override CPPNativeProxy.LicenseManagerBase.ReturnCode Initialize(string licenseCode)
        {
            //licensecode can be modified in the case of demo licenses
            _session = null;
            _serverName = null;
            _manager = null;
            base.Initialize(licenseCode);
            // _licenseCode is set by base.Initialize, so this must follow it; the cached result is
            // what IsLicenseController(false) returns later.
            _isLicenseController = KeyStoneHelper.IsLicenseController(_licenseCode) > 0;
            //In the event of Demo License Expiring
            if (IsDemoLicense && !_licenseKey.IsValid)
                base.Initialize(string.Empty);
            return CPPNativeProxy.LicenseManagerBase.ReturnCode.Valid;
        }

        // Generate unique machine ID based on Computer Name and hardware ID
        public override string GetMachineID()
        {
            // Only these two exact types build an ID here; any other subclass that does not
            // override this method gets NotSupportedException.
            if (GetType() == typeof(CMLicenseManager) || GetType() == typeof(CMServerLicenseManager))
            {
                string machineID = "";
                string computerName = string.Empty;

                // On a local session, or when no remote client name is found, the ID is the
                // computer name plus the hardware ID, e.g. "PC1-[hwid]"; in a remote session it is
                // the client name with its IP address, and no hardware ID is appended.
                if (!System.Windows.Forms.SystemInformation.TerminalServerSession
                    || !GetRemoteClientName(ref computerName))
                {
                    computerName = System.Windows.Forms.SystemInformation.ComputerName;
                    //Append HardWareID if it is available     
                    string hardwareID = GetHardWareID();
                    if (!string.IsNullOrEmpty(hardwareID))
                        machineID = string.Format("{0}-[{1}]", computerName, hardwareID);
                    else
                        machineID = computerName;
                }
                else
                {
                    machineID = computerName;
                }

                // Appends the qualifier and, if the result is longer than the MachineID column,
                // keeps only its rightmost len characters; e.g. with len 20 and a 26-character
                // string, the first 6 characters of the computer name are dropped so the qualifier
                // stays whole.
                if (!string.IsNullOrEmpty(_machineQualifier))
                {
                    int len = DatabaseHelper.GetColumnSize(typeof(ValviVik.PrireZa.Data.License), "MachineID");
                    string s = machineID + "-" + _machineQualifier;
                    if (s.Length <= len)
                    {
                        machineID = s;
                    }
                    else
                    {
                        machineID = s.Substring(s.Length - len);
                    }
                }

                return machineID;
            }

            throw new NotSupportedException();
        }

		#endregion     
        
        /// <summary>
        /// Builds the same "name-[hardwareID]" form as the local branch of GetMachineID, but for a
        /// caller-supplied name.
        /// </summary>
        internal static string FormatComputerName(string strComputerName)
        {
            string retValue;
            string hardwareID = _GetHardWareID();
            //Append HardWareID if it is available        
            if (!string.IsNullOrEmpty(hardwareID))
                retValue = string.Format("{0}-[{1}]", strComputerName, hardwareID);
            else
                retValue = strComputerName;
            return retValue;
        }
        
        protected string GetHardWareID()
        {
            return _GetHardWareID();
        }

        /// <summary>
        /// Formats the value from KeyStoneHelper.GetRandyIDValue into the hardware ID text used in
        /// machine IDs and registration.
        /// </summary>
        private static string _GetHardWareID()
        {
            uint hardwareIdValue = KeyStoneHelper.GetRandyIDValue();
            if (hardwareIdValue>= 0)
            {
                return KeyStoneHelper.FormatHardwareID(hardwareIdValue);
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the server's stored hardware ID setting and, when it has the "name-[id]" form,
        /// returns only the text between the last '[' and the last ']'; e.g. "SRV-[ABC]" gives
        /// "ABC". A value without a closing bracket after the last '[' comes back unchanged, and a
        /// missing setting gives an empty string.
        /// </summary>
        public static string GetServerHardwareId()
        {
            string hardwareId = GlobalSettingsCache.Get("Server", "HardwareID", string.Empty);
            if (!string.IsNullOrEmpty(hardwareId))
            {
                int i = hardwareId.LastIndexOf('[');
                if (i >= 0)
                {
                    int j = hardwareId.LastIndexOf(']');
                    if (j > i)
                    {
                        hardwareId = hardwareId.Substring(i + 1, j - i - 1);
                    }
                }
            }
            return hardwareId;
        }

        /// <summary>
        /// A row passes only when its stored KeyGuard equals the guard recomputed from its current
        /// fields and its expiration lies fewer than EXPT_SANITYDAYS days from now in either
        /// direction; a null KeyGuard never matches. Any field edit must therefore be followed by
        /// SetKeyGuard.
        /// </summary>
        internal bool IsLicenseValid(ValviVik.PrireZa.Data.License license)
        {
            int? guard = license.KeyGuard;
            int expectGuard = CalcKeyGuard(license);
            if (guard == expectGuard && license.Expiration != null)
            {
                return Math.Abs((license.Expiration.Value - DateTimeHelper.Now).Days) < CPPNativeProxy.LicenseManagerBase.EXPT_SANITYDAYS;
            }
            return false;
        }

        /// <summary>
        /// Session 0 or the "Console" window station counts as local and returns false, so
        /// GetMachineID falls back to the local computer name.
        /// </summary>
        private bool GetRemoteClientName(ref string strComputerName)
        {
            if (_manager == null)
            {
                _manager = new TerminalServicesManager();
                _session = _manager.CurrentSession;
            }

            if (_session != null)
            {
                if (_session.SessionId == 0 ||
                    String.Equals("Console", _session.WindowStationName))
                    return false;

                strComputerName = _session.ClientName;
                if (_session.ClientIPAddress != null)
                    strComputerName = string.Format("{0}-[{1}]", strComputerName, _session.ClientIPAddress.ToString());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty name for MSSQL and otherwise the server of the License table's
        /// database, cached after the first read. The name feeds every key guard, so a change of
        /// server invalidates every sealed row.
        /// </summary>
        public string ServerName
        {
            get
            {
                if (ContextHelper.DatabaseType == WelsaZa.Provider.MSSQL)
                    _serverName = String.Empty;
                else if (String.IsNullOrEmpty(_serverName))
                    _serverName = Cfg.DatabaseServerName(WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.DatabaseKey);
                return _serverName;
            }
        }

        /// <summary>
        /// Read once per process from appSettings: only the text "true" in any letter case turns it
        /// on, and a missing or other value turns it off.
        /// </summary>
        private static bool ForceDefaultSiteWebLicense
        {
            get
            {
                if (_forceDefaultSiteWebLicense == null)
                {
                    if (string.Equals(ConfigurationManager.AppSettings["ForceDefaultSiteWebLicense"], "true", StringComparison.OrdinalIgnoreCase))
                        _forceDefaultSiteWebLicense = true;
                    else
                        _forceDefaultSiteWebLicense = false;
                }
                return _forceDefaultSiteWebLicense.Value;
            }
        }

        /// <summary>
        /// Picks the site recorded on web license rows: normally the context site, but when
        /// ForceDefaultSiteWebLicense is set it is the current employee's site, falling back to the
        /// context site when there is no employee or no site on them.
        /// </summary>
        private string WebLicenseSiteID
        {
            get
            {
                if (!ForceDefaultSiteWebLicense)
                    return ContextHelper.SiteID;
                EMPLOYEE emp = SecurityManager.Global.CurrentEmployee;
                if (emp != null && !String.IsNullOrEmpty(emp.EmployeeSiteID))
                    return emp.EmployeeSiteID;
                return ContextHelper.SiteID;
            }
        }

        #region lazy loading

        /// <summary>
        /// Null until ForceDefaultSiteWebLicense first reads the setting.
        /// </summary>
        private static bool? _forceDefaultSiteWebLicense = null;
        /// <summary>
        /// Serialises GetMobileServiceLicenseCount's cache, which _prevMSCheck, _prevMScode and
        /// _prevMSLicenseCount share.
        /// </summary>
        private static object _syncLock = new object();
        private static DateTime _prevMSCheck = DateTime.MinValue;

        #endregion

        #region KeyStone                

        /// <summary>
        /// Sealed so subclasses cannot change where the key is stored; StoneHelper does the reading
        /// and writing.
        /// </summary>
        public sealed override string GetKeyStoneFromDatabase(bool bPrimary)
        {
            return StoneHelper.GetKeyStoneFromDatabase(bPrimary);
        }
        
        public sealed override void WriteKeyStoneToDatabase(string KeyStone, bool bPrimary)
        {
            StoneHelper.WriteKeyStoneToDatabase(KeyStone, bPrimary);
        }

        #endregion


        #region License Manager

        public bool CheckLicensing()
        {
            return CheckLicensing(false);
        }

        /// <summary>
        /// Requires Initialize to have run. A type of zero or below needs no seat and returns true
        /// at once. The busy flag is static and shared by every instance, so while one check runs,
        /// other calls just return the last cached _isLicensed.
        /// </summary>
        public virtual bool CheckLicensing(bool flush)
        {
            Trace.Assert(_init);

            if (_licenseType <= 0)
                return true;

            // If the role changed since construction, the seat held under the old type is released
            // before switching, so one machine never keeps seats of two types.
            if (_licenseType != GetLicenseType())
            {
                ReleaseCookie();
                _licenseType = GetLicenseType();
            }

            if (!CPPNativeProxy.LicenseManagerBase.IsBusy)
            {
                CPPNativeProxy.LicenseManagerBase._isBusy = true;

                try
                {
                    // Math.Abs makes a clock moved backwards also trigger a re-check, once the
                    // jump exceeds EXPT_INTERVAL seconds.
                    TimeSpan time = DateTimeHelper.CurrentTime - (DateTime)_referenceTime;

                    if (!IsLicensed || Math.Abs(time.TotalSeconds) > EXPT_INTERVAL)
                    {
                        bool bForceRelease = false;
                        // The reference time is moved and _isLicensed cleared before any database
                        // work, so a check that throws leaves the instance unlicensed.
                        _referenceTime = DateTimeHelper.CurrentTime;
                        _isLicensed = false;                     
                        _checkCount++;
                        
                        /* If it is not a demo license, the license controller is checked first
                         * on the first login; while no controller is running, the license is deferred.
                         */
						if (_licenseType != CPPNativeProxy.LicenseManagerBase.LicenseType.Web &&
                            IsLicenseController(false) &&
                            !IsDemoLicense &&
                            _checkCount == 1 &&
                            !IsControllerRunning )
                        {
                            _deferred = true;
                            _isLicensed = true;
                            RegisterLicense(_isLicensed, _deferred);
                            return _isLicensed;
                        }
                        _deferred = false;
              
                        //Update Count
                        if (IsDemoLicense && GetDemoCodeCount() > MAX_DEMO_COUNT)
                            throw new LicenseException(Properties.Resources.IDS_MSG_TRIALEXPIRED);

                        // With bForceRelease false, the licensed state is exactly what GetCookie
                        // returns.
                        if (!bForceRelease && !GetCookie((int)_licenseType))
                            _isLicensed = false;
                        else
                            _isLicensed = true;

                        RegisterLicense(_isLicensed, _deferred);
                    }
                }
                catch (Exception)
                {
                    _referenceTime = default(DateTime);   //When database has connection issue, _referenceTime will not be set, system always lead to exception
                    throw;
                }
                finally
                {
                    // Clearing the shared flag in finally keeps a failed check from blocking every
                    // later check in the process.
                    CPPNativeProxy.LicenseManagerBase._isBusy = false;
                }
            }

            return _isLicensed;
        }

        /// <summary>
        /// Recomputes the machine and hardware IDs on each call rather than using the cached
        /// _machineID, and sends them with the current license flag to RegisterCommand.
        /// </summary>
        internal void RegisterLicense(bool isLicensed, bool _deferred)
        {
            RegisterCommand.ExecuteRegisterCommand(this.GetMachineID(), this.GetHardWareID(), _licenseFlag, isLicensed);
        }

        /// <summary>
        /// Re-sends the registration only while the instance holds a license.
        /// </summary>
        public void RegisterLicense()
        {
            if (_isLicensed)
                RegisterLicense(_isLicensed, _deferred);
        }

        /// <summary>
        /// Returns 99 unless the global "Settings/Count" value equals BudgetDetail row 1, so the
        /// two copies act as a cross-check. When they match and the stored key is not a full
        /// license with a Guard that differs from row 2, the count is bumped and saved; e.g. count
        /// 3, row 2 holding 111 and a key guard of 222 return 4 and store 4 and 222.
        /// </summary>
        protected int GetDemoCodeCount()
        {
            int count = 99;
            int currCount = GlobalSettingsCache.Get("Settings", "Count", 
                0);
            if (currCount == BudgetDetail.GetField<int>("BudgetTransNumber", 1))
            {
                count = currCount;

                int demoCount = BudgetDetail.GetField<int>("BudgetTransNumber", 2);
                
                CPPNativeProxy.KeyStoneEx currLicense = new CPPNativeProxy.KeyStoneEx(GetKeyStoneFromDatabase(true));

                if (!currLicense.IsFullLicense && currLicense.Guard > 0 && demoCount != currLicense.Guard)
                {
                    count++;
                    SetDemoCodeCount(count, currLicense);
                }
            }
            return count;
        }

        #region SetDemoCountCommand

        /// <summary>
        /// Writes the counter to the global setting and to BudgetDetail rows 1 and 2 inside one
        /// transactional command.
        /// </summary>
        [Serializable]
        class SetDemoCountCommand : TransactionalCommand<SetDemoCountCommand, SetDemoCountCommand.Parameters>
        {
            [Serializable]
            internal class Parameters
            {
                public int Count { get; set; }
                public CPPNativeProxy.KeyStoneEx License { get; set; }
            }

            #region methods

            /// <summary>
            /// Row 2 is deleted whenever a key is passed and recreated only for a non-full key, so
            /// it always holds the guard of the last demo key counted; row 1 is created with
            /// TransNumber 1 if missing.
            /// </summary>
            protected override void Execute(TransactionContext context)
            {
                BudgetDetail data = context.GetObject<BudgetDetail>(1);
                if (_arg.License != null)
                    BudgetDetail.DeleteByKey(2);
                GlobalSettingsCache.Write("Settings", "Count", _arg.Count);
                if (data == null)
                {
                    data = WORMapperBusinessBase<BudgetDetail>.Create();
                    data.TransNumber = 1;                    
                }
                data.BudgetTransNumber = _arg.Count;
                data.Update(context);

                if (_arg.License != null && !_arg.License.IsFullLicense)
                {
                    data = WORMapperBusinessBase<BudgetDetail>.Create();
                    data.TransNumber = 2;             
                    data.BudgetTransNumber = _arg.License.Guard;
                    data.Update(context);
                }
            }

            #endregion
        }

        /// <summary>
        /// Set demo code count 
        /// </summary>
        public static void SetDemoCodeCount(int nCount, CPPNativeProxy.KeyStoneEx pStone)
        {
            // Passing a null key updates only the counter and leaves row 2 as it is.
            SetDemoCountCommand.Execute(new SetDemoCountCommand.Parameters { Count = nCount, License = pStone });
        }
        #endregion



        /// <summary>
        /// Swallows any exception from ReleaseCookie and reports whether the release ran to
        /// completion.
        /// </summary>
        public bool FailSafeReleaseCookie()
        {
            bool result = false;

            try
            {
                ReleaseCookie();
                result = true;
            }
            catch
            { }

            return result;
        }

		public void ReleaseCookie()
		{
            ReleaseCookie(true);
        }

        /// <summary>
        /// Site licenses on non-server machines are skipped because all such machines share the
        /// SITEMACHINEID row. A demo client deletes its row; any other holder returns the seat by
        /// clearing MachineID and CheckInTime, but only for a valid, unexpired row. Errors are
        /// swallowed, and the instance is always marked unlicensed and re-registered.
        /// </summary>
        public void ReleaseCookie(bool bForce)
		{
			int licenseType = (int)_licenseType;
			bool bSiteLicense = IsSiteLicense(licenseType);
            bool bServer = ContextHelper.ApplicationRole == ContextHelper.ApplicationRoleType.CMServer;
            string machineID = (bSiteLicense) ? SITEMACHINEID : _machineID;
            
            if (!((!bServer) && bSiteLicense) && IsLicensed)
            {
                ValviVik.PrireZa.Data.License boLicense = null;

                try
                {
                    if (!bServer && IsDemoLicense)
                        licenseType = 0;

                    // With site filtering, a web seat is first looked up for this site and, if
                    // none matches, for any site.
                    if (licenseType == (int)CPPNativeProxy.LicenseManagerBase.LicenseType.Web && GlobalSettingsCache.EnableSiteFiltering)
                        boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0} AND MachineID = {1} AND LICENSESITEID={2}",
                            string.Empty, licenseType, machineID, WebLicenseSiteID);

                    if (boLicense == null)
                        boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0} AND MachineID = {1}",
                            string.Empty, licenseType, machineID);

                    if (!bServer && IsDemoLicense)
                    {
                        if (boLicense != null)
                        {
                            boLicense.Delete();
                            boLicense.Save();
                        }
                    }
                    else
                    {
                        if (boLicense != null && IsLicenseValid(boLicense) && boLicense.Expiration != null &&
                           boLicense.Expiration > DateTimeHelper.CurrentTime)
                        {
                            // A cleared MachineID makes the row match GetCookie's "MachineID IS
                            // NULL" search for the next machine; RemainingTime is kept.
                            boLicense.MachineID = null;
                            boLicense.CheckInTime = null;
                            // The guard covers MachineID and CheckInTime, so the row must be
                            // resealed after clearing them or it would fail IsLicenseValid.
                            SetKeyGuard(ref boLicense);
                            Trace.Assert(IsLicenseValid(boLicense));
                            boLicense.Save();
                        }
                    }
                }
                catch (DataPortalException)
                { }
                catch (Exception)
                { }   
            }      

			_isLicensed = false;

            RegisterLicense(_isLicensed, _deferred);
		}

        protected int CalcKeyGuard(ValviVik.PrireZa.Data.License boLicense)
        {
            return CalcKeyGuard(ServerName, boLicense);
        }

        /// <summary>
        /// Builds the machine ID used in the guard: the row's MachineID, or empty when it is null,
        /// plus "-" and the site ID when site filtering is on; e.g. "PC1" and site "S01" give
        /// "PC1-S01".
        /// </summary>
        private static string GetMachineID( ValviVik.PrireZa.Data.License boLicense )
        {
            string retValue = String.IsNullOrEmpty(boLicense.MachineID ) ? String.Empty : boLicense.MachineID;
            if ( !String.IsNullOrEmpty( boLicense.LicenseSiteID ) && GlobalSettingsCache.EnableSiteFiltering )
            {
                retValue += "-" + boLicense.LicenseSiteID;
            }            
            return retValue;
        }
        
        /// <summary>
        /// The guard mixes the row Id, that machine ID, the server name, expiration, check-in time,
        /// type, remaining time and flag, with nulls replaced by MinValue or 0. RefreshTime and
        /// KeyGuard itself are not inputs, so RefreshTime can change without resealing.
        /// </summary>
        private static int CalcKeyGuard(string ServerName, ValviVik.PrireZa.Data.License boLicense)
        {
            int id = boLicense.Id;
            string machineID = GetMachineID(boLicense);
            string serverName = String.IsNullOrEmpty(ServerName) ? String.Empty : ServerName;
            int guard = KeyStoneHelper.GetKeyGuard(id, machineID, serverName,
                boLicense.Expiration ?? DateTime.MinValue, boLicense.CheckInTime ?? DateTime.MinValue,
                (int)(boLicense.LicenseType ?? 0), (int)(boLicense.RemainingTime ?? 0), boLicense.LicenseFlag ?? 0);
            return guard;
        }

        protected void SetKeyGuard(ref ValviVik.PrireZa.Data.License boLicense)
        {
            SetKeyGuard(ServerName, ref boLicense);
        }

        /// <summary>
        /// A new row is saved first so that it has the Id the guard depends on; the reference is
        /// replaced with the saved instance. The caller must still save again to persist the guard.
        /// </summary>
        internal static void SetKeyGuard(string ServerName, ref ValviVik.PrireZa.Data.License boLicense)
        {
            if (boLicense.IsNew)
                boLicense = boLicense.Save();
            boLicense.KeyGuard = CalcKeyGuard(ServerName, boLicense);
        }

		private bool IsLicenseController()
		{
            return IsLicenseController(true);
		}

        /// <summary>
        /// For a demo key on a replicable "Base" database, the primary check asks whether this
        /// database server is the configured primary server. Otherwise it compares the loaded code
        /// with _primaryLicenseCode. The non-primary check returns the value cached by Initialize.
        /// </summary>
        public bool IsLicenseController( bool bPrimary )
        {
            if (IsDemoLicense && Cfg.IsReplicable("Base"))
            {
                if (bPrimary)
                    return IsPrimaryReplica;
                else
                    return _isLicenseController;
            }
            else
            {
                if (bPrimary)
                    return _licenseCode == _primaryLicenseCode;
                else 
                    return _isLicenseController;
            }
            
        }

        /// <summary>
        /// True while any Server row has an expiration in the future. The server pushes that
        /// expiration 2*EXPT_INTERVAL ahead on each check, so a stopped server stops counting after
        /// that span. Lookup errors read as not running.
        /// </summary>
        public bool IsControllerRunning
        {
            get
            {

                ValviVik.PrireZa.Data.License boLicense = null;
                bool retValue = false;

                try
                {                  
                        boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0}", string.Empty, (int)CPPNativeProxy.LicenseManagerBase.LicenseType.Server);

                    if (boLicense != null)
                    {
                        if (boLicense.Expiration > DateTimeHelper.CurrentTime)
                        {
                            retValue = true;
                        }
                    }


                }
                catch (Exception)
                { }

                return retValue;
            }
        }

		/// <summary>
		/// Site licensing applies only to non-demo clients, and a demo client with an unexpired key
		/// uses type 0. The row is found by type and machine ID, and then the server, demo or
		/// general branch runs. Each branch either succeeds, throws, or in silent mode breaks out
		/// with false, so the loop repeats only through the retry below.
		/// </summary>
		protected bool GetCookie(int type)
		{
		    ValviVik.PrireZa.Data.License boLicense = null;
			bool bRetVal = false;
			bool bSiteLicense = false;
            int retries = 0;

            bool bServer = ContextHelper.ApplicationRoleType.CMServer == ContextHelper.ApplicationRole;

            if (!IsDemoLicense && !bServer)
            {
                bSiteLicense = IsSiteLicense(type);
            }
            else if (!bServer && !IsLicenseExpired)
            {
                type = 0;
            }

            string machineID = (bSiteLicense) ? SITEMACHINEID : _machineID;
            do
            {
                try
                {
                    if (!bSiteLicense && type == (int)CPPNativeProxy.LicenseManagerBase.LicenseType.Web && GlobalSettingsCache.EnableSiteFiltering)
                        boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0} AND MachineID = {1} AND LICENSESITEID={2}",
                            string.Empty, type, machineID, WebLicenseSiteID);
                    else
                        boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0} AND MachineID = {1}",
                            string.Empty, type, machineID);

                    if (bServer)
                    {
                        #region Server

                        // The server first looks for its own row and otherwise takes over any
                        // Server row. It refuses when that row is unexpired and still names a
                        // machine, and creates a new row when none exists.
                        if (boLicense == null)
                        {
                            boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0}",
                                string.Empty, (int)CPPNativeProxy.LicenseManagerBase.LicenseType.Server);
                            if (boLicense != null)
                            {
                                if (boLicense.Expiration > DateTimeHelper.CurrentTime)
                                {
                                    if (!string.IsNullOrEmpty(boLicense.MachineID))
                                    {
                                        throw new LicenseException(string.Format(
                                            Properties.Resources.IDS_CMSERVERLICENSEISCURRENTLYHELDBYMACHINES, boLicense.MachineID));
                                    }
                                }
                            }
                            else
                            {
                                //controller not found - create a new one;
                                boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.Create();
                            }
                        }

                        boLicense.MachineID = machineID;
                        boLicense.RefreshTime = DateTimeHelper.CurrentTime;
                        // The server's lease runs for twice the check interval, e.g. 600 seconds
                        // if EXPT_INTERVAL were 300, so one late check does not let it lapse.
                        boLicense.Expiration = boLicense.RefreshTime.Value +
                                               TimeSpan.FromSeconds(2*CPPNativeProxy.LicenseManagerBase.EXPT_INTERVAL);
                        boLicense.CheckInTime = boLicense.RefreshTime; //time server last ran
                        boLicense.LicenseType = (short) type;
                        SetKeyGuard(ref boLicense);

                        Trace.Assert(IsLicenseValid(boLicense));
                        boLicense = boLicense.Save();
                        bRetVal = true;
                        #endregion
                    }
                    else if (IsDemoLicense && !IsLicenseExpired)
                    {
                        #region Demo

                        // A demo seat is created or reused for this machine, leased for one
                        // interval, stored with the Unspecified type, and tagged with the web site
                        // when site filtering is on.
                        if (boLicense == null)
                        {
                            boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.Create();
                        }

                        boLicense.MachineID = _machineID;
                        boLicense.CheckInTime = DateTimeHelper.CurrentTime;
                        boLicense.RefreshTime = boLicense.CheckInTime;
                        boLicense.Expiration = boLicense.RefreshTime.Value +
                                               TimeSpan.FromSeconds(CPPNativeProxy.LicenseManagerBase.EXPT_INTERVAL);
                        boLicense.LicenseType = (short)CPPNativeProxy.LicenseManagerBase.LicenseType.Unspecified;
                        if (type == (int)CPPNativeProxy.LicenseManagerBase.LicenseType.Web && GlobalSettingsCache.EnableSiteFiltering)
                            boLicense.LicenseSiteID = WebLicenseSiteID;
                        SetKeyGuard(ref boLicense);

                        Trace.Assert(IsLicenseValid(boLicense));
                        boLicense = boLicense.Save();
                        bRetVal = true;
                        #endregion
                    }
                    else 
                    {
                        #region General

                        // With no row held by this machine, a free row of the same type is taken;
                        // for type 6 with site filtering, only free rows of the current site
                        // qualify.
                        if (!bSiteLicense && boLicense == null)
                        {
                            if (type == 6 && GlobalSettingsCache.EnableSiteFiltering)
                                boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0} AND MachineID IS NULL AND LICENSESITEID={1}",
                                    string.Empty, type, WebLicenseSiteID);
                            else
                                boLicense = WORMapperBusinessBase<ValviVik.PrireZa.Data.License>.GetFirst("LicenseType = {0} AND MachineID IS NULL",
                                    string.Empty, type);
                        }


                        if (boLicense != null)
                        {
                            // A row whose guard no longer matches is refused; in silent mode the
                            // loop exits and GetCookie returns false instead of throwing.
                            if (!IsLicenseValid(boLicense))
                            {
                                if (_runSilent)
                                    break;
                                throw new LicenseException(Properties.Resources.IDS_CMLICENSEERRORLICENSEKEYSMUSTBERESETFROMCMLICENSECONTROLLER);
                            }

                            // A site license just needs an unexpired shared row and is not written
                            // back.
                            if (bSiteLicense)
                            {
                                // Site License
                                if (boLicense.Expiration < DateTimeHelper.CurrentTime)
                                {
                                    if (_runSilent)
                                        break;
                                    throw new LicenseException(Properties.Resources.IDS_CMLICENSEERRORLICENSEKEYSMUSTBERESETFROMCMLICENSECONTROLLER);
                                }

                                bRetVal = true;
                            }
                            else
                            {
                                // The zero check comes before the deduction below, so a row can
                                // fall to 0 and still succeed this time, then fail on the next
                                // check.
                                if (boLicense.RemainingTime == null || boLicense.RemainingTime <= 0)
                                {
                                    if (_runSilent)
                                        break;
                                    throw new LicenseException(Properties.Resources.IDS_CMHASNOTAUTHORIZEDOPERATIONFORMACHINE);
                                } 

                                DateTime time = DateTimeHelper.CurrentTime;

                                // Moving to a new machine costs one unit. The same machine is
                                // charged the seconds since its last check-in, floored at 0; e.g.
                                // 1000 remaining and a check-in 120 seconds ago leave 880.
                                if (boLicense.MachineID != _machineID)
                                {
                                    boLicense.MachineID = _machineID;
                                    boLicense.RemainingTime = (boLicense.RemainingTime != null) ?
                                        boLicense.RemainingTime - 1 : (int?)null;
                                }
                                else if (boLicense.CheckInTime != null)
                                {
                                    boLicense.RemainingTime = boLicense.RemainingTime -
                                        (int)(time - boLicense.CheckInTime.Value).TotalSeconds;
                                    if (boLicense.RemainingTime <= 0)
                                        boLicense.RemainingTime = 0;
                                }

                                boLicense.CheckInTime = time;
                                SetKeyGuard(ref boLicense);

                                Trace.Assert(IsLicenseValid(boLicense));
                                boLicense = boLicense.Save();
                                bRetVal = true;
                            }

                            if (bRetVal)
                            {
                                Trace.Assert(boLicense != null);
                                // LicenseFlag must be non-null here; its value becomes the flag
                                // sent by RegisterLicense.
                                this._licenseFlag = (CPPNativeProxy.StoneFlags)boLicense.LicenseFlag.Value;
                            }
                        }
                        else
                        {
                            if (_runSilent)
                                break;
                            throw new LicenseException(Properties.Resources.IDS_LICENSENOTCURRENTLYAVAILABLEFORTHISMACHINE);
                        }
                        #endregion
                    }
				}
				catch ( Exception e ) {
                    // Only a PersistenceException as the innermost cause is retried, up to 10
                    // times with no pause, giving 11 attempts in all; any other error propagates.
                    if ((ValviVik.PrireZa.Util.ExceptionHelper.GetInnermostException(e) is WelsaZa.PersistenceException) && retries < 10)
                    {
                        // Database was locked for writing, try again a few times before giving up        
                        retries++;
                        continue;
                    }
                    else {
                        throw;
                    }
				}
			}while (!bRetVal);

		    return bRetVal;
		}

        #endregion

        #region Site Count

        /// <summary>
        /// True only when both the "Advanced/PrimaryServerName" setting and the "Base" server name
        /// are non-empty and match, ignoring case.
        /// </summary>
        public bool IsPrimaryReplica
        {
            get 
            {
                bool bRetVal = false;
                string primaryServerName = GlobalSettingsCache.Get("Advanced", "PrimaryServerName", "");
                if (!String.IsNullOrEmpty(primaryServerName))
                {
                    string servername = Cfg.DatabaseServerName("Base");
                    bRetVal = !String.IsNullOrEmpty(servername) &&
                        String.Compare(servername, primaryServerName, StringComparison.OrdinalIgnoreCase) == 0;
                }
                return bRetVal;            
            }  
        }


        /// <summary>
        /// Valid only for demo keys. A date before today counts as expired, and so does one more
        /// than 180 days ahead.
        /// </summary>
        protected bool IsLicenseExpired
        {
            get
            {
                Trace.Assert(_init && IsDemoLicense);
                DateTime expir = _licenseKey.Expiration;
                DateTime now = DateTimeHelper.CurrentDate;
                return expir < now || expir > now + TimeSpan.FromDays(180);
            }
        }

        public string MachineQualifier
        {
            get
            {
                return _machineQualifier;
            }
            // Setting a different qualifier recomputes the cached _machineID, so later seat
            // lookups use the new ID; setting the same value does nothing.
            protected set
            {
                if (!String.Equals(value, _machineQualifier))
                {
                    _machineQualifier = value;
                    _machineID = GetMachineID();
                }                
            }
        }

        /// <summary>
        /// Ascii85 turns the 16 GUID bytes into 20 characters, with no delimiter marks, and uses
        /// them as the qualifier.
        /// </summary>
        public void SetMachineQualifier(Guid guid)
        {
            Ascii85 macid = new Ascii85();
            macid.EnforceMarks = false;
            MachineQualifier = macid.Encode(guid.ToByteArray());
        }

        public int CheckSiteCount()
        {
            return CheckSiteCount(true);
        }

        /// <summary>
        /// A demo key qualifies, as does a key with Profiles 1 and a zero count for all five
        /// application types checked.
        /// </summary>
        public static bool IsValidMobileViewLicense(CPPNativeProxy.KeyStoneEx key)
        {
            return key.IsDemoLicense ||
                (key.Profiles == 1 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Copper) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Admin) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.PrireZa) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.CMVend) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Remote) == 0);
        }

        #region lazy loading
        private static string _prevMVcode = null;
        private static bool _prevMVLicensed = false;
        private static string _prevMScode;
        private static int _prevMSLicenseCount;
        #endregion
        /// <summary>
        /// The result is cached against the stored code, so the key is decoded and its expiration
        /// compared only when the code changes.
        /// </summary>
        public static bool IsMobileViewLicensed()
        {
            string code = StoneHelper.GetMobileViewLicenseFromDatabase();
            if (string.Equals(code, _prevMVcode))
                return _prevMVLicensed;
            CPPNativeProxy.KeyStoneEx license = new CPPNativeProxy.KeyStoneEx(code, GetServerHardwareId()); //optional verification using hardwareid
            _prevMVcode = code;
            _prevMVLicensed = license.IsValid && IsValidMobileViewLicense(license) &&
                license.Expiration > DateTimeHelper.CurrentDate;
            return _prevMVLicensed;
        }

        public void WriteMobileViewLicenseToDatabase(string KeyStone)
        {
            StoneHelper.WriteMobileViewLicenseToDatabase(KeyStone);
        }

        public string GetMobileViewLicenseFromDatabase()
        {
            return StoneHelper.GetMobileViewLicenseFromDatabase();
        }

        /// <summary>
        /// Like the mobile view check, but it needs Profiles 2 and at least one Web seat.
        /// </summary>
        public static bool IsValidMobileServiceLicense(CPPNativeProxy.KeyStoneEx key)
        {
            return key.IsDemoLicense ||
                (key.Profiles == 2 &&
                key.Web > 0 && //will do site verification later
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Copper) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Admin) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.PrireZa) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.CMVend) == 0 &&
                key.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Remote) == 0);
        }

        /// <summary>
        /// Reuses the last count while the code is unchanged and fewer than EXPT_INTERVAL seconds
        /// have passed since the last decode; otherwise it decodes again and restarts the timer.
        /// </summary>
        public static int GetMobileServiceLicenseCount()
        {
            lock (_syncLock)
            {
                string code = GetMobileServiceLicenseFromDatabase();
                if (string.Equals(code, _prevMScode))
                {
                    TimeSpan time = DateTime.Now - _prevMSCheck;
                    if (time.TotalSeconds < CPPNativeProxy.LicenseManagerBase.EXPT_INTERVAL)
                        return _prevMSLicenseCount;
                }
                CPPNativeProxy.KeyStoneEx license = new CPPNativeProxy.KeyStoneEx(code, GetServerHardwareId()); //optional verification using hardwareid
                _prevMScode = code;
                _prevMSCheck = DateTime.Now;
                _prevMSLicenseCount = GetMobileServiceLicenseCount(license);
                return _prevMSLicenseCount;
            }
        }

        /// <summary>
        /// Returns 0 for an invalid or non-mobile-service key, -1 for a valid one past its
        /// expiration, and otherwise the key's Web count.
        /// </summary>
        public static int GetMobileServiceLicenseCount(CPPNativeProxy.KeyStoneEx key)
        {
            int count = 0;
            if (key.IsValid && IsValidMobileServiceLicense(key))
            {
                if (key.Expiration < DateTimeHelper.CurrentDate)
                    count = -1;
                else
                    count = key.Web;
            }            

            return count;
        }

        public static void WriteMobileServiceLicenseToDatabase(string KeyStone)
        {
            StoneHelper.WriteMobileServiceLicenseToDatabase(KeyStone);
        }

        public static string GetMobileServiceLicenseFromDatabase()
        {
            return StoneHelper.GetMobileServiceLicenseFromDatabase();
        }

        /// <summary>
        /// Returns int.MaxValue whatever the flag.
        /// </summary>
        public int CheckSiteCount(bool bThrowException)
        {
            return int.MaxValue;
        }

        public static void InitSiteProfileCountProxy()
        {
            ValviVik.PrireZa.Data.SiteProfile.CheckSiteCountProxy = CheckSiteProfileCount;
        }

        /// <summary>
        /// Installed as SiteProfile.CheckSiteCountProxy and, like CheckSiteCount, returns
        /// int.MaxValue.
        /// </summary>
        internal static int CheckSiteProfileCount(bool bThrowException)
        {
            return int.MaxValue;
        }

        public int CheckBinLimit()
        {
            return CheckBinLimit(true);
        }

        /// <summary>
        /// Returns 1 whatever the flag.
        /// </summary>
        public int CheckBinLimit(bool bThrowException)
        {
            return 1;
        }

        #endregion

        #region ILicenseProvider Members

        /// <summary>
        /// A demo key reports SITECOUNT for every type. Otherwise only Admin, PrireZa, Remote and
        /// CMVend read a count from the key, and every other type, Web and Server included, gives
        /// 0.
        /// </summary>
        public int GetEncodedLicenseCount(CPPNativeProxy.LicenseManagerBase.LicenseType type)
        {
            int count = 0;
            if (IsDemoLicense)
            {
                count = CPPNativeProxy.LicenseManagerBase.SITECOUNT;
            }
            else
            {
                switch (type)
                {
                    case CPPNativeProxy.LicenseManagerBase.LicenseType.Admin:
                        count = _licenseKey.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Admin);
                        break;
                    case CPPNativeProxy.LicenseManagerBase.LicenseType.PrireZa:
                        count = _licenseKey.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.PrireZa);
                        break;
                    case CPPNativeProxy.LicenseManagerBase.LicenseType.Remote:
                        count = _licenseKey.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.Remote);
                        break;
                    case CPPNativeProxy.LicenseManagerBase.LicenseType.CMVend:
                        count = _licenseKey.GetLicenseCount(CPPNativeProxy.KeyStoneEx.ApplicationType.CMVend);
                        break;
                    default:
                        count = 0;
                        break;
                }
            }

            return count;
        }

        #endregion

        /// <summary>
        /// When a key is stored, a manager built for the current role initialises it and refuses
        /// the upgrade if the key is stale, citing its expiration date; with no stored key nothing
        /// is checked.
        /// </summary>
        public static void LicenseUpgradeCheck()
        {
            string licenseData = GlobalSettings.GetField<string>("String", "Copper_KeyStone");
            if (!String.IsNullOrEmpty(licenseData))
            {
                CMLicenseManager licenseManager = new CMLicenseManager();
                licenseManager.Initialize(licenseData);
                if (licenseManager.IsStale)
                {
                    throw new LicenseException("Database cannot be upgraded. " + Properties.Resources.IDS_THELICENSETORECEIVEUPDATEDPRIREZAPROGRAMSEXPIREDON + " " + licenseManager.ExpirationDate.ToShortDateString());
                }
            }
        }
    }
}
