/*
 * Builds read-only status rows for network stations from NetStatX records. Create copies each
 * record, looks up the station's crib for a display name and site, decides whether the station is
 * inactive, then runs the validation rules. StatusIndicator is the only rule, and it does not
 * reject anything: it grades the station's last report against time thresholds from NetStatX's
 * frequency settings and stores the resulting severity and text in StatusLevel and
 * StatusDescription. Saving persists nothing except deletion, which removes the row by station
 * number inside a transaction.
 */
using System;
using System.Collections.Generic;
using Csla;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using Csla.Validation;
using Csla.Properties;
using ValviVik.PrireZa.Data.Util;
using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.BOL.ATR
{
    [Serializable()]
    [Permission(PermissionType.Read, null)]
    [Permission(PermissionType.Write, null)]
    [Permission(PermissionType.Search, "")]
    [Permission(PermissionType.List, "Misc:Security")]
    public class NetStatDetail : TransactionableObject<NetStatDetail>, IActiveRecord
    {

		#region Method

		/// <summary>
		/// Creation runs on the client and adds nothing to the base behaviour; instances are filled
		/// by the static Create below.
		/// </summary>
		[RunLocal]
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
        }

        internal static NetStatDetail Create(NetStatX data)
        {
            // Starts from a blank object and sets every value with LoadProperty, which stores it
            // without running rules per property; the rules run once at the end.
            var created = Create();

            ValviVik.PrireZa.Data.Crib crib = ValviVik.PrireZa.Data.Crib.GetCachedCrib(data.StationNumber);
            // When the crib is not cached, Name carries a not-found message naming the station
            // number and SiteID stays unset.
            if (crib != null)
            {
                created.LoadProperty<string>(NameProperty, crib.Name);
                created.LoadProperty<string>(SiteIDProperty, crib.SiteID);
            }
            else
                created.LoadProperty<string>(NameProperty, $"Crib [{data.StationNumber}] not found");
            created.LoadProperty<Int32>(StationNumberProperty, data.StationNumber);
            created.LoadProperty<int?>(StationOwnerProperty, data.StationOwner);
            created.LoadProperty(StationTypeProperty, data.StationType);
            // Action must be loaded before the inactivity test below, because IsShutDownAction
            // reads it.
            created.LoadProperty<string>(ActionProperty, data.Action);
            created.LoadProperty<DateTime?>(LogTimeProperty, data.LogTime);

            var now = DateTimeHelper.Now;
            // A missing LogTime becomes DateTime.MinValue, so it always counts as old. Example: a
            // report 40 days old with no sync date is inactive; with a sync 5 days ago the first
            // test fails, but if Action ends with "Shutdown" the 7-day THRESHOLD_IGNORE test still
            // marks it inactive.
            if (data.LogTime.GetValueOrDefault() < now.AddDays(-THRESHOLD_INACTIVE_DAYS) && (!data.LastSyncDate.HasValue || data.LastSyncDate.HasValue && data.LastSyncDate.Value < now.AddDays(-THRESHOLD_INACTIVE_DAYS)))
                created.LoadProperty(InactiveProperty, true);
            else if (created.IsShutDownAction && data.LogTime.GetValueOrDefault() < now.AddSeconds(-THRESHOLD_IGNORE))
                created.LoadProperty(InactiveProperty, true);
            created.LoadProperty<DateTime?>(LastSyncDateProperty, data.LastSyncDate);
            created.LoadProperty<string>(ClientVersionProperty, data.ClientVersion);
            created.LoadProperty<string>(DeviceComputerNameProperty, data.DeviceComputerName);
            created.LoadProperty<int?>(BatteryLevelProperty, data.BatteryLevel);
            created.LoadProperty<string>(SystemInfoProperty, data.HomeData);

            // Runs StatusIndicator now that LogTime, Action and Inactive are all set, which fills
            // StatusLevel and StatusDescription.
            created.ValidationRules.CheckRules();
            // Marks the object as existing rather than new, which DataPortal_DeleteSelf requires
            // before it deletes anything.
            created.MarkOld();

            return created;
        }

        #endregion
        #region Validation

        /// <summary>
        /// Always valid, so the broken rule that StatusIndicator records for display never blocks
        /// the object.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Only a pending delete reaches the data portal; any other save returns this same
        /// unchanged instance.
        /// </summary>
        public override NetStatDetail Save()
        {
            if (this.IsDeleted)
                return base.Save();
            else
                return this;
        }

        protected override void DataPortal_DeleteSelf()
        {
            if (!this.IsNew)
                TransactionContext.ExecuteInTransaction(DatabaseKey, (context) => { Delete(context); });
        }

        /// <summary>
        /// After removing the row by station number, resets StationNumber to 0 and marks the object
        /// old again.
        /// </summary>
        private object Delete(TransactionContext context)
        {
            DeleteByKey(this.StationNumber);
            LoadProperty<Int32>(StationNumberProperty, 0);
            MarkOld();
            return this;
        }

        [DisplayColumn("Name", 0)]
        public string Name
        {
            get { return GetProperty<string>(NameProperty); }
        }

        [DisplayColumn("Reported At", 1)]
        public DateTime? LogTime
        {
            get { return GetProperty<DateTime?>(LogTimeProperty); }
        }

        [DisplayColumn("Crib", 2)]
        public int? StationNumber
        {
            // The stored value is a non-nullable Int32, so this never returns null.
            get { return GetProperty<Int32>(StationNumberProperty); }
        }

		[DisplayColumn("Primary Crib", 3)]
		public int? StationOwner
		{
			get { return GetProperty<int?>(StationOwnerProperty); }
		}

		[DisplayColumn("Machine Type", 3)]
        public int? StationType
        {
            get { return GetProperty<Int32>(StationTypeProperty); }
        }

        [DisplayColumn("Last Status", 4)]
        public string Action
        {
            get { return GetProperty<string>(ActionProperty); }
        }

        [DisplayColumn("Site ID", 5)]
        public string SiteID
        {
            get { return GetProperty<string>(SiteIDProperty); }
        }

        public bool Inactive
        {
            get { return GetProperty<bool>(InactiveProperty); }
        }

        [DisplayColumn("Last Sync", 6)]
        public DateTime? LastSyncDate
        {
            get { return GetProperty<DateTime?>(LastSyncDateProperty); }
        }

        [DisplayColumn("Version", 7)]
        public string ClientVersion
        {
            get { return GetProperty<string>(ClientVersionProperty); }
        }

        [DisplayColumn("System Info", 8)]
        public string SystemInfo
        {
            get { return GetProperty<string>(SystemInfoProperty); }
        }

        [DisplayColumn("Status Level", 5)]
        public string StatusLevel
        {
            get { return GetProperty<string>(StatusLevelProperty); }
        }

        [DisplayColumn("Status Description", 5)]
        public string StatusDescription
        {
            get { return GetProperty<string>(StatusDescriptionProperty); }
        }

		[DisplayColumn("Computer Name", -1)]
		public string DeviceComputerName
		{
			get { return GetProperty<string>(DeviceComputerNameProperty); }
		}

		[DisplayColumn("Battery Level", -1)]
		public int? BatteryLevel
		{
			get { return GetProperty<int?>(BatteryLevelProperty); }
		}

		/// <summary>
		/// The warning, error, ignore and margin values are seconds, THRESHOLD_INACTIVE_DAYS is
		/// days and THRESHOLD_ERROR_MULTIPLE is a factor; THRESHOLD_IGNORE is 604800 seconds, which
		/// is seven days.
		/// </summary>
		private const int THRESHOLD_WARNING = 600;
        private const int THRESHOLD_ERROR = 1800;
        private const int THRESHOLD_IGNORE = 7 * 24 * 60 * 60;
        private const int THRESHOLD_INACTIVE_DAYS = 30;
        private const int THRESHOLD_MARGIN = 30;
        private const int THRESHOLD_ERROR_MULTIPLE = 2;

        public bool IsErrorAction
        {
            // Case-sensitive substring test on the last status text.
            get { return !string.IsNullOrEmpty(Action) && (Action.Contains("Error") || Action.Contains("Fail")); }
        }

        public bool IsShutDownAction
        {
            get { return !string.IsNullOrEmpty(Action) && (Action.EndsWith("Shutdown") || Action.EndsWith("Closed")); }
        }


        /// <summary>
        /// Decides whether the last report is old enough to count as an error. Regular frequency
        /// allows 1800 seconds; Constant never errors. Repeated allows two intervals plus the
        /// margin: an interval of 5 minutes gives 2*300+30 = 630 seconds.
        /// </summary>
        private static bool IsError(DateTime now, DateTime logTime)
        {
            switch (NetStatX.GetFrequencyType())
            {
                case NetStatX.FrequencyType.Regular:
                    return logTime < now.AddSeconds(-THRESHOLD_ERROR);
                case NetStatX.FrequencyType.Constant:
                    return false;
                case NetStatX.FrequencyType.Repeated:
                    return logTime < now.AddSeconds(-(THRESHOLD_ERROR_MULTIPLE * (NetStatX.GetFrequencyInterval() * 60) + THRESHOLD_MARGIN));
            }
            return false;
        }

        /// <summary>
        /// Same scheme with a shorter limit: 600 seconds for Regular, and one interval plus the
        /// margin for Repeated, which is 330 seconds for a 5-minute interval.
        /// </summary>
        private static bool IsWarning(DateTime now, DateTime logTime)
        {
            switch (NetStatX.GetFrequencyType())
            {
                case NetStatX.FrequencyType.Regular:
                    return logTime < now.AddSeconds(-THRESHOLD_WARNING);
                case NetStatX.FrequencyType.Constant:
                    return false;
                case NetStatX.FrequencyType.Repeated:
                    return logTime < now.AddSeconds(-((NetStatX.GetFrequencyInterval() * 60) + THRESHOLD_MARGIN));
            }
            return false;
        }

        #region Rules Methods

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // The rule is attached to Name, and the two dependent properties make changes to
            // LogTime or Action rerun it.
            ValidationRules.AddRule<NetStatDetail>(StatusIndicator, NameProperty);
            ValidationRules.AddDependentProperty(LogTimeProperty, NameProperty);
            ValidationRules.AddDependentProperty(ActionProperty, NameProperty);
        }

        /// <summary>
        /// The checks run in order, and the first match wins. Inactive rows return true and leave
        /// the status fields untouched. Every other branch returns false, so a broken rule is
        /// recorded with the chosen severity. A shutdown action outranks staleness, and staleness
        /// outranks an error action. With no LogTime, the MinValue default makes IsError true under
        /// Regular or Repeated, so "Status could not be determined" is reached only under Constant
        /// frequency.
        /// </summary>
        protected static bool StatusIndicator(NetStatDetail target, RuleArgs e)
        {
            bool retValue = false;

            DateTime logTime = target.LogTime.GetValueOrDefault();
            DateTime now = DateTimeHelper.Now;
            if (target.Inactive)
                return true;
            else if (target.IsShutDownAction || IsError(now, logTime))
            {
                if (target.IsShutDownAction)
                {
                    e.Severity = RuleSeverity.Warning;
                    e.Description = $"Machine has been shut down since {logTime.ToString()}";
                }
                else
                {
                    e.Severity = RuleSeverity.Error;
                    e.Description = $"No report from machine since {logTime.ToString()}";
                }
            }
            else if (target.IsErrorAction)
            {
                e.Severity = RuleSeverity.Error;
                e.Description = $"Machine last reported an error at {logTime}";
            }
            else if (IsWarning(now, logTime))
            {
                e.Severity = RuleSeverity.Warning;
                e.Description = $"No report from machine since {logTime.ToString()}";
            }
            else if (target.LogTime != null)
            {
                e.Severity = RuleSeverity.Information;
                e.Description = $"OK";
            }
            else
            {
                e.Severity = RuleSeverity.Error;
                e.Description = $"Status could not be determined";
            }

            // Copies the outcome into the displayed status properties, so grids can show it
            // without reading broken rules.
            target.LoadProperty(StatusLevelProperty, e.Severity);
            target.LoadProperty<string>(StatusDescriptionProperty, e.Description);

            return retValue;
        }

        #endregion


        #region IActiveRecord Members

        public bool IsActiveRecord
        {
            get
            {
                // Only rows not flagged inactive by Create count as active.
                return !Inactive;
            }
        }

        #endregion

        #region Properties

        private static PropertyInfo<string> NameProperty = RegisterProperty<string>(new PropertyInfo<string>("Name"));
        private static PropertyInfo<DateTime?> LogTimeProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("LogTime"));
        private static PropertyInfo<Int32> StationNumberProperty = RegisterProperty<Int32>(new PropertyInfo<Int32>("StationNumber"));
        private static PropertyInfo<int?> StationOwnerProperty = RegisterProperty<int?>(new PropertyInfo<int?>("StationOwner"));
        private static PropertyInfo<Int32> StationTypeProperty = RegisterProperty<Int32>(new PropertyInfo<Int32>("StationType"));
        private static PropertyInfo<string> ActionProperty = RegisterProperty<string>(new PropertyInfo<string>("Action"));
        private static PropertyInfo<string> SiteIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SiteID"));
        private static PropertyInfo<bool> InactiveProperty = RegisterProperty<bool>(new PropertyInfo<bool>("Inactive"));
        private static PropertyInfo<DateTime?> LastSyncDateProperty = RegisterProperty<DateTime?>(new PropertyInfo<DateTime?>("LastSyncDate"));
        private static PropertyInfo<string> ClientVersionProperty = RegisterProperty<string>(new PropertyInfo<string>("ClientVersion"));
        private static PropertyInfo<string> SystemInfoProperty = RegisterProperty<string>(new PropertyInfo<string>("SystemInfo"));
        private static PropertyInfo<string> StatusLevelProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusLevelProperty"));
        private static PropertyInfo<string> StatusDescriptionProperty = RegisterProperty<string>(new PropertyInfo<string>("StatusDescriptionProperty"));
        private static PropertyInfo<string> DeviceComputerNameProperty = RegisterProperty<string>(new PropertyInfo<string>("DeviceComputerName"));
        private static PropertyInfo<int?> BatteryLevelProperty = RegisterProperty<int?>(new PropertyInfo<int?>("BatteryLevel"));

        #endregion

    }
}
