/*
 * Keeps the shared LICENSE table in step with the server's license key. Initialize picks which
 * stored key code to load, and CheckLicensing rechecks when unlicensed or once the interval has
 * passed, guarded by a static busy flag. BuildCookies writes a pool of license rows for each
 * licensed application type from the key's counts. Each pool is written by a nested CookieFactory,
 * which either refreshes, trims and extends the plain rows of that type, or merges per-site
 * allocations against existing rows for web-service licenses when site filtering is on. Failed
 * checks throw LicenseException unless the manager runs silent, in which case CheckLicensing
 * returns false.
 */
namespace ValviVik.PrireZa.BOL.Managers
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;

    using Csla;
    using Csla.WORMapper;

    using WelsaZa;

    using ValviVik.CPPNativeProxy;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using ValviVik.PrireZa.Util;
    using Csla.WORMapper.Util;

    public sealed class CMServerLicenseManager : CMLicenseManager
    {
        /// <summary>
        /// Set to make the next Initialize(licenseCode) purge every license row even when this
        /// server is not the license controller; it is cleared once that purge runs.
        /// </summary>
        private bool _flushLicense;

        #region Constructor
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public CMServerLicenseManager()
            : base()
        {
            _flushLicense = false;
        }

        public CMServerLicenseManager(ValviVik.CPPNativeProxy.LicenseManagerBase.LicenseType licenseType)
            : base(licenseType)
        {
            _flushLicense = false;
        }
        #endregion

        #region Properties
        protected bool FlushLicense
        {
            get { return _flushLicense; }
            set { _flushLicense = value; }
        }
        #endregion

        #region Implementation Jazz
        /// <summary>
        /// Runs the base initialization, then deletes all license rows when this is the license
        /// controller or a flush was requested, and for the controller stores its hardware ID and
        /// computer name under the Server settings. Returns Success only if the base left _init
        /// set, otherwise Estimate.
        /// </summary>
        public override LicenseManagerBase.ReturnCode Initialize(string licenseCode)
        {
            base.Initialize(licenseCode);
            if (_isLicenseController || this.FlushLicense)
            {
                // purge all the cookies
                PurgeAllCookies();
                this.FlushLicense = false;
            }

            if (_isLicenseController)
            {
                // Update the machine ID based on the license controller
                GlobalSettingsCache.Write("Server", "HardwareID", this.GetHardWareID());
                GlobalSettingsCache.Write("Server", "ComputerName", System.Windows.Forms.SystemInformation.ComputerName);

            }

            return _init ? LicenseManagerBase.ReturnCode.Success : LicenseManagerBase.ReturnCode.Estimate;
        }

        /// <summary>
        /// Chooses which stored key code to load: the primary one if it is a license controller,
        /// else a non-empty secondary one that is, else the primary anyway. The chosen code is
        /// reloaded only when it differs, ignoring case, from the current _licenseCode; otherwise
        /// nothing changes and Success is returned. Example: primary not a controller, secondary is
        /// one and already equals _licenseCode, so no reload happens.
        /// </summary>
        public override LicenseManagerBase.ReturnCode Initialize()
        {
            _primaryLicenseCode = GetKeyStoneFromDatabase();

            LicenseManagerBase.ReturnCode rc = ReturnCode.Success;

            // if the primary license code in the database is not a lcs, then
            // see if the secondary license code in the database is a lsc
            if (KeyStoneHelper.IsLicenseController(_primaryLicenseCode) > 0)
            {
                // rebuild only if different
                if(String.Compare(_primaryLicenseCode, _licenseCode, StringComparison.OrdinalIgnoreCase) != 0)
                    rc = Initialize(_primaryLicenseCode);
            }
            else
            {
                string _secondaryLicenseCode = GetKeyStoneFromDatabase(false);
                if (!String.IsNullOrEmpty(_secondaryLicenseCode) && KeyStoneHelper.IsLicenseController(_secondaryLicenseCode) > 0)
                {
                    if (String.Compare(_secondaryLicenseCode, _licenseCode, StringComparison.OrdinalIgnoreCase) != 0)
                        rc = Initialize(_secondaryLicenseCode);
                }
                else if (String.Compare(_primaryLicenseCode, _licenseCode, StringComparison.OrdinalIgnoreCase) != 0)
                    rc = Initialize(_primaryLicenseCode);
            }

            return rc;
        }

        /// <summary>
        /// Rechecks licensing and returns the resulting _isLicensed. While the static busy flag is
        /// set, a call skips the check and returns the last result. The check runs only when the
        /// manager is unlicensed or more than EXPT_INTERVAL seconds have passed since
        /// _referenceTime; flush is passed on to BuildCookies, where it clears the machine
        /// assignment of existing rows.
        /// </summary>
        public override bool CheckLicensing(bool flush)
        {
            Trace.Assert(_init);
            ContextHelper.ApplicationRoleType currentRole = ContextHelper.ApplicationRole;

            if (!CPPNativeProxy.LicenseManagerBase.IsBusy)
            {
                CPPNativeProxy.LicenseManagerBase._isBusy = true;

                try
                {
                    // Reload from the database first so a changed stored key code is in effect
                    // before the check.
                    Initialize();

                    // be sure some time has passed before checking license.
                    TimeSpan elapsed = DateTimeHelper.CurrentTime - (DateTime)_referenceTime;

                    // Math.Abs also treats a clock that moved back by more than the interval as
                    // elapsed. After a failure the catch sets _referenceTime to DateTime's
                    // default, year 1, so the next call's elapsed time is huge and the check
                    // reruns.
                    if (!IsLicensed || Math.Abs(elapsed.TotalSeconds) > LicenseManagerBase.EXPT_INTERVAL)
                    {
                        // Records whether the controller path already got a cookie, so the later
                        // GetCookie for the license type is short-circuited.
                        bool cookie = false;
                        // Restart the interval and assume unlicensed until the loop proves
                        // otherwise; _checkCount counts only checks that actually ran.
                        _referenceTime = DateTimeHelper.CurrentTime;
                        _isLicensed = false;
                        _checkCount++;
                        do
                        {

                            // furthermore, production license always require initial setup
                            // We allow the CMService to use temp code and auto-setup the database
                            if (ContextHelper.DatabaseType == Provider.OleDb && IsDemoLicense && Cfg.IsReplicable("Base"))
                            {
                                // A demo code on an OleDb database marked replicable is refused.
                                // In silent mode the jump to exitLblFailed only clears the busy
                                // flag, so the call returns the false set above instead of
                                // throwing.
                                if (_runSilent)
                                    goto exitLblFailed;
                                throw new LicenseException(Properties.Resources.IDS_CMSERVERCANNOTACCESSAREPLICABLEDATABASEUSINGATEMPCODE);
                            }


                            // then case, user must launch PrireZa to get prompted for license code
                            if (IsLicenseController(false))
                            {
                                string msg;
                                // Non-enterprise keys are refused on SQL Server Standard or
                                // Enterprise editions and on Oracle; the reason comes back in msg.
                                if (!this.CheckLimitedLicense(out msg))
                                    throw new LicenseException(msg);
                                // validate license with license coontroller
                                _isLicensed = cookie = GetCookie(5);
                                RegisterLicense(_isLicensed, false);
                                // Rewrite the license rows from the key's counts; with flush set,
                                // reused rows lose their MachineID and CheckInTime.
                                BuildCookies(flush);
                            }
                            else if (IsDemoLicense && !IsLicenseExpired)
                            {
                                // do nothing
                            }
                            else
                            {
                                // Neither a controller nor an unexpired demo: the same
                                // silent-or-throw handling as above.
                                if (_runSilent)
                                    goto exitLblFailed;
                                throw new LicenseException(Properties.Resources.IDS_CMSERVERCANNOTLICENSEORACCESSTHISDBUSINGTHECURRENTCODE);
                            }
                        }
                        while (!_isLicensed);

                        _deferred = false;

                        // If user uses demo license then he can only log in a limited number of times...
                        if (IsDemoLicense && GetDemoCodeCount() > LicenseManagerBase.MAX_DEMO_COUNT)
                        {
                            // Reached when GetDemoCodeCount is above MAX_DEMO_COUNT; a count equal
                            // to the maximum still passes.
                            throw new LicenseException(Properties.Resources.IDS_MSG_TRIALEXPIRED);
                        }
                        else if (cookie || GetCookie((int)_licenseType))
                        {
                            // The controller cookie from the loop is enough; otherwise a cookie
                            // for this manager's own license type must be obtained.
                            _isLicensed = true;
                        }
                        else
                        {
                            _isLicensed = false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Clear the busy flag and zero the reference time so the next call rechecks at
                    // once, then let the exception reach the caller.
                    CPPNativeProxy.LicenseManagerBase._isBusy = false;
                    _referenceTime = new DateTime();
                    throw;
                }
                // A normal end of the try and the silent-failure gotos both arrive here; the catch
                // path does not, since it rethrows.
                exitLblFailed:
                CPPNativeProxy.LicenseManagerBase._isBusy = false;
            }

            return _isLicensed;
        }

        #endregion

        #region Protected/Private methods and helpers

        protected void BuildCookies()
        {
            BuildCookies(false);
        }

        /// <summary>
        /// Writes the pools for the key loaded by Initialize.
        /// </summary>
        protected void BuildCookies(bool bFlush)
        {
            if (!_init)
                Initialize();
            BuildCookies(_licenseKey, bFlush);
        }

        /// <summary>
        /// For a demo license, rows whose EXPIRATION is before now are deleted and no pools are
        /// written. Otherwise the CM pool is always written, even with a count of zero, while the
        /// admin, remote, ToolTouch and web-service pools are written only when the key grants at
        /// least one; a pool whose count is zero is not rewritten here.
        /// </summary>
        protected void BuildCookies(KeyStoneEx key, bool bFlush)
        {
            if (!_init)
                Initialize();
            DateTime currentTime = DateTimeHelper.CurrentTime;
            if (IsDemoLicense)
            {
                License.DeleteAllDirect("EXPIRATION < {0}", currentTime);
                return;
            }

            // With a CM count of zero the factory keeps no rows: nActual equals nTotal at once and
            // every existing row of the type is deleted, unless the type is a site license, which
            // is forced to one row.
            SetCookieCount(CMLicenseConstant.LIC_PRIREZA, key.GetLicenseCount(KeyStoneEx.ApplicationType.CM), ValviVik.CPPNativeProxy.LicenseManagerBase.EXPT_PRIREZA, bFlush);


            if (key.GetLicenseCount(KeyStoneEx.ApplicationType.ADMIN) > 0)
                SetCookieCount(CMLicenseConstant.LIC_ADMIN, key.GetLicenseCount(KeyStoneEx.ApplicationType.ADMIN), ValviVik.CPPNativeProxy.LicenseManagerBase.EXPT_ADMIN, bFlush);

            if (key.GetLicenseCount(KeyStoneEx.ApplicationType.REMOTE) > 0)
                SetCookieCount(CMLicenseConstant.LIC_REMOTE, key.GetLicenseCount(KeyStoneEx.ApplicationType.REMOTE), ValviVik.CPPNativeProxy.LicenseManagerBase.EXPT_REMOTE, bFlush);
            if (key.GetLicenseCount(KeyStoneEx.ApplicationType.TT) > 0)
                SetCookieCount(CMLicenseConstant.LIC_TOOLTOUCH, key.GetLicenseCount(KeyStoneEx.ApplicationType.TT), ValviVik.CPPNativeProxy.LicenseManagerBase.EXPT_TOOLTOUCH, bFlush);

            if (key.Web > 0)
                SetCookieCount(CMLicenseConstant.LIC_WEBSERVICE, key.Web, ValviVik.CPPNativeProxy.LicenseManagerBase.EXPT_TOOLTOUCH, bFlush);


        }

        /// <summary>
        /// Forces the total to one row when the base reports nType as a site license, then hands
        /// all values to a CookieFactory and saves it; the factory's Update override holds the row
        /// logic. Always returns true.
        /// </summary>
        protected bool SetCookieCount(int nType, int nTotal, int nSeconds, bool bFlush)
        {
            bool bSiteLicenseOverride = base.IsSiteLicense(nType);
            DateTime expiration = DateTimeHelper.CurrentTime + TimeSpan.FromSeconds(nSeconds);

            if(bSiteLicenseOverride)
            {
                Trace.WriteLine($"Overriding cookie count for site license type {nType}:");
                nTotal = 1;
            }
            new CookieFactory
            {
                ServerName = this.ServerName,
                LicenseCount = nTotal,
                LicenseType = nType,
                TotalSeconds = nSeconds,
                Flush = bFlush,
                IsSiteLicense = bSiteLicenseOverride,
                LicenseFlag = (int)this._licenseFlag
            }.Save();
            return true;
        }

        /// <summary>
        /// Deletes every row in LICENSE, of all types and sites, in one statement.
        /// </summary>
        public void PurgeAllCookies()
        {
            SQLCommand<int, SQLCommand>.Execute("DELETE FROM LICENSE");
        }

        /// <summary>
        /// Returns false with a resource message only for non-enterprise keys, on SQL Server
        /// (SqlClient or BulkInsert) whose upper-cased version string names Standard or Enterprise
        /// edition, or on either Oracle provider. Example: a version reporting Express edition
        /// passes, as do OleDb and all enterprise keys, leaving the message empty.
        /// </summary>
        protected bool CheckLimitedLicense(out string nIDMessage)
        {
            bool rvalue = true;
            // Check for limted license
            nIDMessage = string.Empty;
            if (!IsEnterprise)
            {
                // Limited license - SQL version
                var databaseType = ContextHelper.DatabaseType;
                if (databaseType == Provider.SqlClient || databaseType == Provider.BulkInsert)
                {
                    string sqlversion = Cfg.SQLDatabaseVersion("Base").ToUpperInvariant();

                    if (sqlversion.Contains("STANDARD EDITION") || sqlversion.Contains("ENTERPRISE EDITION"))
                    {
                        nIDMessage = Properties.Resources.IDS_CMSERVERCANNOTLICENSESQLDATABASE;
                        rvalue = false;
                    }
                }
                else if (databaseType == Provider.OracleClient || databaseType == Provider.OracleLegacy)
                {
                    // Oracle server is not allowed.
                    nIDMessage = Properties.Resources.IDS_CMSERVERCANNOTLICENSEORACLEDATABASE;
                    rvalue = false;
                }
            }
            return rvalue;
        }

        #endregion

        #region Private Classes
        /// <summary>
        /// Holds one pool's settings in CSLA managed properties; its Update picks between the plain
        /// row writer and the per-site writer.
        /// </summary>
        [Serializable]
        class CookieFactory : TransactionableObject<CookieFactory>
        {
            public CookieFactory() { }
            public string ServerName
            {
                get => this.GetProperty(ServerNameProperty);
                set => this.SetProperty(ServerNameProperty, value);
            }
            public Int32 LicenseType
            {
                get => this.GetProperty(LicenseTypeProperty);
                set => this.SetProperty(LicenseTypeProperty, value);
            }
            public bool IsSiteLicense
            {
                get => this.GetProperty(IsSiteLicenseProperty);
                set => this.SetProperty(IsSiteLicenseProperty, value);
            }
            public Int32 LicenseCount
            {
                get => this.GetProperty(LicenseCountProperty);
                set => this.SetProperty(LicenseCountProperty, value);
            }
            public Int32 TotalSeconds
            {
                get => this.GetProperty(TotalSecondsProperty);
                set => this.SetProperty(TotalSecondsProperty, value);
            }
            public bool Flush
            {
                get => this.GetProperty(FlushProperty);
                set => this.SetProperty(FlushProperty, value);
            }
            public Int32 LicenseFlag
            {
                get => this.GetProperty(LicenseFlagProperty);
                set => this.SetProperty(LicenseFlagProperty, value);
            }


            /// <summary>
            /// Static registration with RegisterProperty backs the GetProperty and SetProperty
            /// calls above; names come from nameof so they follow renames.
            /// </summary>
            static PropertyInfo<string> ServerNameProperty = RegisterProperty(new PropertyInfo<string>(nameof(ServerName)));
            static PropertyInfo<int> LicenseTypeProperty = RegisterProperty(new PropertyInfo<int>(nameof(LicenseType)));
            static PropertyInfo<bool> IsSiteLicenseProperty = RegisterProperty(new PropertyInfo<bool>(nameof(IsSiteLicense)));
            static PropertyInfo<int> LicenseCountProperty = RegisterProperty(new PropertyInfo<int>(nameof(LicenseCount)));
            static PropertyInfo<int> TotalSecondsProperty = RegisterProperty(new PropertyInfo<int>(nameof(TotalSeconds)));
            static PropertyInfo<bool> FlushProperty = RegisterProperty(new PropertyInfo<bool>(nameof(Flush)));
            static PropertyInfo<int> LicenseFlagProperty = RegisterProperty(new PropertyInfo<int>(nameof(LicenseFlag)));

            /// <summary>
            /// One site's share of web-service rows; Count is decremented as rows are matched or
            /// created and is never allowed to go negative.
            /// </summary>
            sealed class SiteWebCount
            {
                private String _siteID;
                private int _nCount;

                public SiteWebCount(String siteID, int nCount)
                {
                    _siteID = siteID;
                    _nCount = nCount;
                }

                public String SiteID => _siteID;
                public Int32 Count
                {
                    get { return _nCount; }
                    set
                    {
                        if (value < 0)
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        _nCount = value;
                    }
                }

            }

            /// <summary>
            /// Web-service pools that are not site licenses are split across sites when site
            /// filtering is on; every other pool, a site-license web pool included, goes to the
            /// plain writer with the factory's own values.
            /// </summary>
            public override void Update(TransactionContext transaction)
            {
                if (!this.IsSiteLicense && this.LicenseType == CMLicenseConstant.LIC_WEBSERVICE && GlobalSettingsCache.EnableSiteFiltering)
                    WebLicenseGenerator.GenerateWebLicenses(transaction, this);
                else
                    this.SetCookieCount(transaction, this.LicenseType, this.LicenseCount, this.TotalSeconds, this.Flush);
            }

            /// <summary>
            /// Brings the rows of type nType to exactly nTotal, each refreshed with the new
            /// remaining time, refresh time, expiration, flag and key guard. Existing rows are
            /// reused in list order, surplus rows are deleted from the end and missing rows are
            /// created. Example: nTotal 3 with 5 rows refreshes rows 0 to 2 and deletes rows 4 and
            /// 3; nTotal 3 with 1 row refreshes row 0 and creates 2. A PersistenceException
            /// restarts the pass from a fresh read, so the method returns true only after a full
            /// pass.
            /// </summary>
            protected bool SetCookieCount(TransactionContext transaction, int nType, int nTotal, int nSeconds,  bool bFlush)
            {
                bool bResult = false;
                bool bSiteLicenseOverride = IsSiteLicense;
                bool bSearchDone = false;
                DateTime now = DateTimeHelper.CurrentTime;
                DateTime expiration = now + TimeSpan.FromSeconds(nSeconds);

                // The factory applies the same site-license cap of one row itself.
                if (bSiteLicenseOverride)
                {
                    Trace.WriteLine($"Overriding cookie count for site license type {nType}:");
                    nTotal = 1;
                }
                WORMapperEditableRootList<License> elist = null;
                while (bSearchDone == false)
                {
                    int nActual = 0;
                    try
                    {
                        elist = WORMapperBusinessBase<License>.GetEditableRootList("LicenseType = " + nType.ToString(), "");
                        int i;

                        License item = null;

                        // nActual counts rows handled; the loop stops at the end of the list or
                        // once nTotal rows are refreshed.
                        for (i = 0; i < elist.Count && nActual < nTotal; nActual++, i++)
                        {
                            item = elist[i];

                            // A site license's single row is bound to SITEMACHINEID instead of to
                            // a machine.
                            if(bSiteLicenseOverride)
                            {
                                Trace.Assert(nActual == 0);
                                // if special handling is going to result in there being > 1 license with the special safe guard site ID, we will have to modify the logic here.
                                item.MachineID = LicenseManagerBase.SITEMACHINEID;
                            }
                            else if(bFlush || item.RemainingTime != nSeconds)
                            {
                                // On a flush or a changed interval the row is taken off its
                                // machine and its check-in time cleared.
                                item.MachineID = null;
                                item.CheckInTime = null;
                            }

                            item.RemainingTime = nSeconds;
                            item.RefreshTime = now;
                            item.Expiration = expiration;
                            item.LicenseType = (short)nType;
                            item.LicenseFlag = (int)LicenseFlag;
                            // Plain rows belong to no site, which also removes any site ID left by
                            // the per-site writer.
                            item.LicenseSiteID = null;

                            CMLicenseManager.SetKeyGuard(ServerName, ref item);

                            Trace.Assert(item.IsValid);

                            elist.SaveItem(i);
                        }

                        // All nTotal rows exist, so any rows beyond them are deleted; with nTotal
                        // 0 every row of the type goes. Walking from the end keeps the indexes
                        // still to visit below any removed one.
                        if (nActual == nTotal)
                        {
                            for (int j = elist.Count - 1; j >= nTotal; j--)
                            {
                                item = elist[j];
                                item.Delete();
                                elist.SaveItem(j);
                            }
                        }
                        else
                        {
                            // Too few rows: create the rest, continuing nActual from where the
                            // reuse loop stopped.
                            for (i = nActual; i < nTotal; nActual++, i++)
                            {
                                item = WORMapperBusinessBase<License>.Create();
                                if (bSiteLicenseOverride)
                                {
                                    // Site license gets special handling compared to web license.
                                    Trace.Assert(nActual == 0);
                                    // if special handling is going to result in there being > 1 license with the special safe guard site ID, we will have to modify the logic here.
                                    item.MachineID = LicenseManagerBase.SITEMACHINEID;
                                }

                                item.RemainingTime = nSeconds;
                                item.RefreshTime = now;
                                item.Expiration = expiration;
                                item.LicenseType = (short)nType;
                                item.LicenseFlag = (int)LicenseFlag;

                                CMLicenseManager.SetKeyGuard(ServerName, ref item);

                                // New rows are written through the transaction, while reused rows
                                // above are saved through the list.
                                item.Update(transaction);

                                Trace.Assert(item.IsValid);
                            }
                        }

                        bResult = true;
                        bSearchDone = true;
                    }
                    catch (PersistenceException)
                    {
                        // ignore error, re-do search.
                    }
                }

                return bResult;
            }

            /// <summary>
            /// Merges the per-site allocation list against this type's rows, both keyed by site ID:
            /// a matched row is refreshed while its site still has count left, a row for an
            /// unlisted site is deleted, and a site without rows gets new ones.
            /// </summary>
            class WebLicenseGenerator : ListMergeEngine<SiteWebCount, License>
            {
                private List<SiteWebCount> _allocList;
                private WORMapperEditableRootList<License> _licenseList;
                private CookieFactory _factory;
                private TransactionContext _transaction;


                /// <summary>
                /// The constructor captures the times, allocations and rows; the merge then runs in
                /// the caller's transaction.
                /// </summary>
                public static void GenerateWebLicenses(TransactionContext context, CookieFactory factory)
                {
                    var engine = new WebLicenseGenerator(context, factory);

                    engine.DoMerge();

                    License.Count("LICENSETYPE={0}", factory.LicenseType);
                    License.GetEditableRootList("LICENSETYPE={0}", "LICENSESITEID", factory.LicenseType);
                }

                public int Seconds => this._factory.TotalSeconds;
                DateTime BaseTime { get; set; }
                DateTime ExpirationTime { get; set; }

                /// <summary>
                /// Starts each active site at its configured web count, null taken as 0, sorted by
                /// site ID, then fits the sum to nTotal. A shortfall is handed out one row per site
                /// in round-robin order; an excess is cut by letting sites keep their counts in
                /// order until nTotal runs out. Example: A 2, B 0, C 1 with nTotal 5 gives A 3, B
                /// 1, C 1; with nTotal 2 it gives A 2, B 0, C 0.
                /// </summary>
                List<SiteWebCount> GetAllocatedLicenseList(int nTotal)
                {
                    IList<SiteProfile> sites = SiteProfile.SiteProfileCache.GetList();
                    List<SiteWebCount> allocList = new List<SiteWebCount>();

                    int nGiven = 0;

                    foreach (SiteProfile siteProfile in sites)
                    {
                        if (siteProfile.SiteInactive == true)
                            continue;

                        string siteID = siteProfile.SiteID;

                        var webEntry = new SiteWebCount(siteID, siteProfile.SiteWebLicenseCount ?? 0);
                        nGiven += webEntry.Count;
                        allocList.Add(webEntry);
                    }

                    allocList.Sort((x, y) => x.SiteID.CompareTo(y.SiteID));

                    if (nTotal > nGiven)
                    {
                        // we need to allocate the unlisted sites.
                        int nNeeded = nTotal - nGiven;

                        // The Count check ends the loop when there is no active site, leaving the
                        // shortfall unallocated.
                        while (nNeeded > 0 && allocList.Count > 0)
                        {
                            foreach (SiteWebCount entry in allocList)
                            {
                                if (nNeeded <= 0)
                                    break;
                                entry.Count++;
                                nNeeded--;
                            }
                        }
                    }
                    else if (nTotal < nGiven)
                    {
                        // reduce the number of site licenses given.
                        int nLimited = nTotal;

                        foreach (SiteWebCount entry in allocList)
                        {
                            // Once nLimited reaches 0, every later site is capped to 0.
                            if (entry.Count > nLimited)
                                entry.Count = nLimited;
                            nLimited -= entry.Count;
                        }

                    }

                    return allocList;
                }

                /// <summary>
                /// Times are taken once so every row written in this merge shares the same refresh
                /// time and expiration.
                /// </summary>
                WebLicenseGenerator(TransactionContext transaction, CookieFactory factory)
                {
                    this._factory = factory;
                    this._transaction = transaction;
                    this.BaseTime = DateTimeHelper.Now;
                    this.ExpirationTime = this.BaseTime.AddSeconds(this._factory.TotalSeconds);
                    this._allocList = GetAllocatedLicenseList(this._factory.LicenseCount);
                    this._licenseList = WORMapperBusinessBase<License>.GetEditableRootList("LICENSETYPE={0}", "LICENSESITEID", this._factory.LicenseType);
                }


                protected override Int32 Compare(SiteWebCount leftItem, License rightItem)
                {
                    // Same ordering as the allocation sort; CompareTo(null) is positive, so a row
                    // without a site ID ranks before every site.
                    return leftItem.SiteID.CompareTo(rightItem.LicenseSiteID);
                }

                protected override AdvanceFlag UnmatchedRightItem(License rightItem)
                {
                    // A row whose site is not in the allocation list is deleted within the
                    // transaction.
                    rightItem.Delete(this._transaction);
                    return CollectionAdvanceFlag.AdvanceRightOnly;
                }

                protected override AdvanceFlag UnmatchedLeftItem(SiteWebCount leftItem)
                {
                    // Creates one row per remaining count for a site that has no rows, leaving its
                    // Count at 0; a site with Count 0 gets none.
                    if (leftItem.Count > 0)
                    {
                        while (leftItem.Count > 0)
                        {
                            this.CreateLicense(leftItem.SiteID);
                            leftItem.Count--;
                        }
                    }

                    return CollectionAdvanceFlag.AdvanceLeftOnly;
                }

                /// <summary>
                /// Unlike the plain writer, new web rows carry the site ID and are not bound to any
                /// machine.
                /// </summary>
                void CreateLicense(string siteID)
                {
                    License item = WORMapperBusinessBase<License>.Create();
                    item.RemainingTime = Seconds;
                    item.RefreshTime = BaseTime;
                    item.Expiration = ExpirationTime;
                    item.LicenseType = (short)_factory.LicenseType;
                    item.LicenseFlag = (int)_factory.LicenseFlag;
                    item.LicenseSiteID = siteID;

                    CMLicenseManager.SetKeyGuard(this._factory.ServerName, ref item);
                    item.Update(this._transaction);
                    Trace.Assert(item.IsValid);
                }

                /// <summary>
                /// Refreshes the row and uses up one of the site's count; advancing both lists lets
                /// the next row meet the same site entry again if it shares the site ID. Once the
                /// count is 0, only the site side advances and the row stays current for the next
                /// comparison.
                /// </summary>
                protected override AdvanceFlag MatchedItem(SiteWebCount leftItem, License rightItem)
                {
                    if (leftItem.Count > 0)
                    {
                        var item = rightItem;
                        // Same release rule as the plain writer: a flush or a changed interval
                        // clears MachineID and CheckInTime.
                        if (this._factory.Flush || item.RemainingTime != Seconds)
                        {
                            item.MachineID = null;
                            item.CheckInTime = null;
                        }

                        item.RemainingTime = Seconds;
                        item.RefreshTime = BaseTime;
                        item.Expiration = ExpirationTime;
                        item.LicenseType = (short)_factory.LicenseType;
                        item.LicenseFlag = (int)_factory.LicenseFlag;
                        item.LicenseSiteID = leftItem.SiteID;

                        CMLicenseManager.SetKeyGuard(this._factory.ServerName, ref item);


                        Debug.Assert(item.IsValid);

                        item.Update(this._transaction);
                        leftItem.Count--;
                        return CollectionAdvanceFlag.AdvanceBothLists;
                    }

                    return CollectionAdvanceFlag.AdvanceLeftOnly;
                }

                protected override IEnumerable<SiteWebCount> GetLeftList()
                {
                    return _allocList;
                }

                protected override IEnumerable<License> GetRightList()
                {
                    return _licenseList;
                }

                public override void DoMerge()
                {
                    base.DoMerge();
                }
            }
        }
        #endregion
    }
}
