/*
 * Creates work orders from scheduled work order definitions and then updates those schedules.
 * GetListFilter builds a query from FilterOption, SchedDate and ReasonCode, and WoDefSchedules
 * holds the result in _schedules until ResetList or RefreshList runs. Callers mark schedules
 * through CreateWO, singly or with SelectAll and DeselectAll. Update then runs CreateWorkOrders in
 * the given transaction, which creates a WO for each marked schedule, links any reservation, may
 * roll the schedule forward and saves it. When AutoReset is set, the cached list is dropped after
 * Update so the next read queries again.
 */
#region
using System;
using System.Collections.Generic;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Workflow;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Workflow;
using GlobalSettingsCache = ValviVik.PrireZa.Data.Util.GlobalSettingsCache;
#endregion

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class WoFromSchedObject : TransactionableObject<WoFromSchedObject>
    {
        /// <summary>
        /// Values for FilterOption. GetListFilter only checks for FILTER_DATE, so any other value
        /// filters by ReasonCode, not just FILTER_REASONCODE.
        /// </summary>
        public const int FILTER_DATE = 0;
        public const int FILTER_REASONCODE = 1;

        /// <summary>
        /// Null means not loaded yet; WoDefSchedules fills it on first read.
        /// </summary>
        private IList<WODefSchedule> _schedules;

        private WoFromSchedObject()
        { /* require use of factory methods */
            DisableIEditableObject = true;
        }

        protected override void DataPortal_Create()
        {
            // New objects start filtered to today, reset their list after Update, and use "*ALL",
            // which GetListFilter matches case-insensitively to mean any non-null reason code.
            SchedDate = DateTimeHelper.CurrentDate;
            LoadProperty(AutoResetProperty, true);
            ReasonCode = "*ALL";
        }

        #region Properties

        private static PropertyInfo<string> EmployeeProperty = RegisterProperty<string>(new PropertyInfo<string>("Employee"));
        public string Employee
        {
            get { return GetProperty(EmployeeProperty); }
            set { SetProperty(EmployeeProperty, value); }
        }

        private static PropertyInfo<DateTime> SchedDateProperty = RegisterProperty<DateTime>(new PropertyInfo<DateTime>("SchedDate"));
        public DateTime SchedDate
        {
            get { return GetProperty(SchedDateProperty); }
            set { SetProperty(SchedDateProperty, value); }
        }

        private static PropertyInfo<string> ReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("ReasonCode"));
        public string ReasonCode
        {
            get { return GetProperty(ReasonCodeProperty); }
            set { SetProperty(ReasonCodeProperty, value); }
        }

        private static PropertyInfo<bool> AutoPrintProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AutoPrint"));
        public bool AutoPrint
        {
            get { return GetProperty(AutoPrintProperty); }
            set { SetProperty(AutoPrintProperty, value); }
        }

        public IList<WODefSchedule> WoDefSchedules
        {
            get
            {
                // The list is loaded lazily with the filter settings in place at the time of the
                // read; later changes to SchedDate or ReasonCode have no effect until ResetList or
                // RefreshList is called.
                if (_schedules == null)
                    RefreshList();

                return _schedules;
            }
        }

        public void ResetList()
        {
            _schedules = null;
        }

        public void RefreshList()
        {
            var filter = GetListFilter();

            _schedules = WODefSchedule.GetList(filter.GetFilterString(), string.Empty, filter.Parameters);
        }

        private static PropertyInfo<int> FilterOptionProperty = RegisterProperty<int>(new PropertyInfo<int>("FilterOption"));
        public int FilterOption
        {
            get { return GetProperty(FilterOptionProperty); }
            set { SetProperty(FilterOptionProperty, value); }
        }

        private static PropertyInfo<bool> AutoResetProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AutoReset"));
        public bool AutoReset
        {
            get { return GetProperty(AutoResetProperty); }
            set { SetProperty(AutoResetProperty, value); }
        }

        public SQLFilterBuilder GetListFilter()
        {
            var filter = new SQLFilterBuilder();

            if (FilterOption == FILTER_DATE)
            {
                // The end date is midnight after SchedDate, whatever its time of day. NEXTWODATE <
                // endDate therefore takes every schedule due on or before that day, including
                // overdue ones.
                var endDate = SchedDate.Date.AddDays(1);
                filter.AppendFormat(
                    "WoNo IS NULL AND NEXTWODATE < {0} AND NOT WODEFSCHEDULEINACTIVE = {1} AND EXISTS(SELECT * FROM WODEF WHERE WODEF.WODEFNO = WODEFSCHEDULE.WODEFNO AND NOT WODEF.WODEFINACTIVE = {2})",
                    endDate, true, true);
            }
            else if (string.Compare(ReasonCode, "*ALL", StringComparison.OrdinalIgnoreCase) == 0)
                filter.AppendFormat(
                    "WONo IS NULL AND ReasonCode IS NOT NULL AND NOT WODefScheduleInactive = {0} AND EXISTS(SELECT * FROM WODEF WHERE WODEF.WODEFNO = WODEFSCHEDULE.WODEFNO AND NOT WODEF.WODEFINACTIVE = {1})",
                    true, true);
            else
                filter.AppendFormat(
                    "WONo IS NULL AND ReasonCode = {0} AND NOT WODefScheduleInactive = {1} AND EXISTS(SELECT * FROM WODEF WHERE WODEF.WODEFNO = WODEFSCHEDULE.WODEFNO AND NOT WODEF.WODEFINACTIVE = {2})",
                    ReasonCode, true, true);
            // Appended to whichever branch ran: it keeps schedules that have no asset or whose
            // asset is active.
            filter.AppendFormat(
                " AND (WODEFSCHEDULE.ASSETNO IS NULL OR EXISTS (SELECT * FROM ASSET WHERE WODEFSCHEDULE.ASSETNO = ASSET.ASSETNO AND NOT ASSET.ASSETINACTIVE = {0}))",
                true);
            return filter;
        }
        #endregion

        public void SelectAll()
        {
            foreach (WODefSchedule sched in WoDefSchedules)
            {
                sched.CreateWO = true;
            }
        }

        public void DeselectAll()
        {
            foreach (WODefSchedule sched in WoDefSchedules)
            {
                sched.CreateWO = false;
            }
        }

        /// <summary>
        /// Only schedules marked with CreateWO get a work order; all are written through the same
        /// transaction context.
        /// </summary>
        public void CreateWorkOrders(bool autoPrint, string employeeId, TransactionContext context)
        {
            foreach (WODefSchedule sched in WoDefSchedules)
            {
                if (sched.CreateWO)
                {
                    CreateScheduledWO(sched, employeeId, context);
                }
            }
        }

        public void CreateScheduledWO(WODefSchedule sched, string employeeId, TransactionContext context)
        {
            int woNo = 0;
            // -1 is passed to WO.Create when the schedule has no due-days override.
            int woDueDays = -1;
            int reservationNo = 0;
            Reservation wodefReservation = null;

            WODef wodef = null;
            // The definition is read only when AutoAssignWOToOwner is on; otherwise wodef stays
            // null and the owner assignment below is skipped.
            if (GlobalSettingsCache.Get("Options", "AutoAssignWOToOwner", false))
                wodef = WODef.Get(sched.WODefNo);

            // The reservation is looked up only in enterprise mode with CheckWONeeds on (default
            // true). Otherwise reservationNo stays 0 and no reservation is linked.
            if (ContextHelper.IsEnterprise && GlobalSettingsCache.Get("Purchasing", "CheckWONeeds", true))
            {
                wodefReservation =
                        Reservation.GetFirst("RESERVATION.RESERVATIONWODEFSCHEDULENO={0}", String.Empty,
                                             sched.WODefScheduleNo);
                if (wodefReservation != null)
                    reservationNo = wodefReservation.ReservationNo;
            }

            if (sched.OvrWODueDays != null)
            {
                woDueDays = (int) sched.OvrWODueDays;
            }

            WO wo = WO.Create(context, sched.WODefNo, sched.AssetNo,
                                        employeeId, WOTypes.Standard,
                                        sched.ReasonCode, reservationNo,
                                        woDueDays);
            woNo = wo.WONo;
            // Storing the new WO number on the schedule excludes it from later lists, because
            // every filter requires WoNo IS NULL.
            sched.WONo = woNo;
            // Check if WO is to be seeded initially with Owner if AutoAssignWOToOwner is enabled in SystemSettings
            if (wodef != null && !string.IsNullOrEmpty(wodef.WODefOwner))
                WO.SetStatus(context, wo, (short)WOStatuses.Assigned, null, DateTimeHelper.CurrentTime, wodef.WODefOwner, WO.Flags.RaiseLaborSavedEvent);

            // With WOSchedReset off, the schedule is changed here: interval type 6 schedules are
            // made inactive, and all others are rolled forward.
            if (!GlobalSettingsCache.Get("Options", "WOSchedReset", false))
            {
                if (sched.IntervalType == 6)
                    sched.WODefScheduleInactive = true;
                else
                {
                    // The base moves to the date just served, and the overrides are cleared, so
                    // the next due date is worked out from the new base.
                    if (sched.NextWODate != null)
                        sched.BaseDate = sched.NextWODate;

                    sched.OverrideNextWODate = null;
                    sched.OverrideNextRunUnits = null;

                    if (sched.NextRunUnits != null)
                    {
                        sched.BaseRunUnits = sched.NextRunUnits;
                        sched.LastRunUnits = sched.NextRunUnits;
                    }
                    else
                        sched.LastRunUnits = null;
                }
            }

            // A non-zero reservationNo can only come from a found reservation, so wodefReservation
            // is not null here.
            if (ContextHelper.IsEnterprise && reservationNo != 0)
            {
                wodefReservation.ReservationWONo = wo.WONo;
                wodefReservation.Update(context);
            }

            // Saved last, so the WO number and any rolled-forward values are written in the same
            // transaction as the work order.
            sched.Update(context);
        }

        public override void Update(TransactionContext transaction)
        {
            // Uses the Employee property as the creator.
            CreateWorkOrders(false, Employee, transaction);

            // Dropping the cache makes the next WoDefSchedules read query again, so schedules that
            // now have a WO number no longer appear.
            if (AutoReset)
                ResetList();
        }
    }
}
