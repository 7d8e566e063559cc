/*
 * Records serial status history, works out when gauges next need certification, and decides
 * whether a gauge is due for calibration or may be issued. The RecalcGaugeDates overloads find the
 * InventryGauge and serial item, then hand off to TypedRecalcGaugeDates. That method picks a
 * baseline date and sets Gauge.NextCertifyDate according to the interval type from
 * TypedGetCertifyIntervalType. Clock-type intervals go through TypedCheckGaugeClock, which counts
 * days with HolidayManager.HolidayCache and uses FirstDayCharge and FirstDayUsageCredit for the
 * start day. ProjectNextCertifyDate runs the same recalculation on clones, and CanIssueGauge turns
 * IsDueForCalibration's verdict into a message and a yes or no. The recalculation methods change
 * Gauge fields in memory and do not save the gauge themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Properties;
using DateTimeHelper = Csla.WORMapper.Util.DateTimeHelper;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    // 
    // This manager handles all the details of managing gagues and special items.
    // These details include setting and maintaining all the database parameters 
    // such as the statuses and the calibration values.  Certify events, Missing
    // gauges and gauge mastering.
    // 
    public static class SerialItemManager
    {
        /// <summary>
        /// Sentinel usage value: IsDueForCalibration treats -1 as a request to estimate usage from
        /// the running clock, and TypedCheckGaugeClock computes elapsed clock usage when it gets a
        /// negative usage while stopping the clock.
        /// </summary>
        public const int CURRENTUSAGE = -1;
        /// <summary>
        /// Same -1 value that AssembleSerialId passes as the sequence argument to
        /// StatusSetter.SetStatus.
        /// </summary>
        public const int CURRENTSEQUENCE = -1;
        /// <summary>
        /// Null bin and parent values, matching what the short RecordStatusHistory overload passes
        /// for these columns.
        /// </summary>
        public const string DEFAULTBIN = null;
        public const string DEFAULTPARENT = null;
        // 
        /// <summary>
        /// Adds a status history line for a serial that is assigned to no employee and has no
        /// reason, bin or parent recorded.
        /// </summary>
        public static void RecordStatusHistory(string serialId, int status, string employeeId, DateTime date)
        {
            RecordStatusHistory(serialId, status, employeeId, date, null, null, null, null);
        }

        // 
        // This method adds a new line to the SerialStatusHistory table with all the needed information
        // 
        // 
        // The ID of the serial item (if status is controlled out, then treated as TOOL_ID).
        // The new status value.
        // The employee that performed the status change.
        // Date and time of the status change.
        // The employee to which the serial item is assigned.
        public static void RecordStatusHistory(string serialId, int status, string employeeId, DateTime date, string assignedEmployeeId, string statusReasonCode, string cribBin, string parentId)
        {
            // Each call creates a new history row, so calling twice with the same values records
            // two entries.
            SerialStatusHistory ssh = SerialStatusHistory.Create();
            ssh.SerialId = serialId;
            ssh.Status = status;
            ssh.EmployeeId = employeeId;
            ssh.StatusDate = date;
            ssh.SerialIDEmployee = assignedEmployeeId;
            ssh.StatusReasonCode = statusReasonCode;
            ssh.CribBin = cribBin;
            ssh.ParentId = parentId;
            // The row is saved only when its business rules pass; otherwise the broken rules are
            // appended to the message so the caller can see why the insert was refused.
            if (ssh.IsSavable)
            {
                ssh.Save();
            }
            else
            {
                throw new Exception(Resources.IDS_CANNOTUPDATESERIALSTATUSHISTORY + ssh.BrokenRulesCollection.ToString());
            }
            
            // The local option defaults to false, so the gauge lookup below runs only when the
            // option has been set.
            if (LocalSettingsCache.Get("Options", "AutoGaugeStatusChangeReport", false))
            {
                ItemSerial item = ItemSerial.Get(serialId);
                if (item != null && item.IsItemType(ItemTypes.Gauge))
                {
                    // Doubled braces come out as literal braces in String.Format, so serial A1
                    // gives {SerialStatusHistory.SerialId} = 'A1'.
                    string criteria = String.Format("{{SerialStatusHistory.SerialId}} = '{0}'",
                        serialId);
                }
            }
        }

        /// <summary>
        /// Projects with current usage and no flags, writing the result to the out parameter; the
        /// clones used below leave the caller's gauge and serial unchanged.
        /// </summary>
        public static void ProjectNextCertifyDate(ItemSerial g, out DateTime? pProjectedCertifyDate)
        {
            ProjectNextCertifyDate(g, out pProjectedCertifyDate, CURRENTUSAGE,
                SerialStatusTransitionFlags.None);
        }

        /// <summary>
        /// Takes the gauge from the serial item, so a serial with no gauge reaches the
        /// expiration-date fallback below.
        /// </summary>
        private static void ProjectNextCertifyDate(ItemSerial g, out DateTime? pProjectedCertifyDate,
            int lUsage, SerialStatusTransitionFlags nFlags)
        {
            ProjectNextCertifyDate(g, g.Gauge, out pProjectedCertifyDate, lUsage, nFlags);
        }

        /// <summary>
        /// With no gauge there is no calibration schedule, so the serial's own ExpirationDate is
        /// reported as the projected date.
        /// </summary>
        internal static void ProjectNextCertifyDate(ItemSerial is1, Gauge g1,
            out DateTime? pProjectedCertifyDate,
            int lUsage, SerialStatusTransitionFlags nFlags)
        {
            if (g1 == null)
            {
                pProjectedCertifyDate = is1.ExpirationDate;
            }
            else
            {
                // Works on clones of both the serial item and the gauge, so projecting a date
                // never alters the caller's records. The inactive days are added to g2, the
                // gauge that the recalculation below works on.
                ItemSerial is2 = is1.Clone();
                Gauge g2 = g1.Clone();
                // An inactive serial has its time in the current status added to the clone's
                // inactive days; for example, 5 stored days plus a status set 10 days ago gives
                // 15.
                if (is2.IsStatus(GaugeStatuses.Inactive))
                {
                    int inactiveDays = GetStatusDuration(is2).Days;
                    g2.InactiveDays = g2.InactiveDays.GetValueOrDefault(0) +
                        inactiveDays;
                    // Switching the clone to CheckedIn keeps the recalculation out of its inactive
                    // branch, so the normal interval rules apply with the extra inactive days
                    // added.
                    is2.Status = (int)GaugeStatuses.CheckedIn;
                }

                // If no clock flag is set, MASKUSAGEWHILEPROJECTINGDATE is added so
                // TypedCheckGaugeClock projects a date forward from the clock start instead of
                // stopping the clock.
                if ((nFlags & (SerialStatusTransitionFlags.MASKUSAGEWHILEPROJECTINGDATE |
                    SerialStatusTransitionFlags.CLOCKINSTOPPED |
                    SerialStatusTransitionFlags.DATE_CLOCK_STOP_NOW)) == 0)
                {
                    nFlags |= SerialStatusTransitionFlags.MASKUSAGEWHILEPROJECTINGDATE;
                }

                RecalcGaugeDates(g2, is2, lUsage, nFlags, out pProjectedCertifyDate);
            }
        }

        // 
        // This is the public interface for determining gauge data values such
        // as CurrentUsage, NextCertDate and Status.  Using data from gage table as
        // well as serial.  Also location information is important for some things
        // 
        // This method determines the ID that has location info.  NC5 records have it,
        // and gauges in NC50 models have it.  It also tells what type of record is used.
        // 
        // This method calls other methods in hte manager to first create a gauge record if
        // it does not exist, and then to set all the gauge date fields.
        // 
        public static int RecalcGaugeDates(Gauge g, ItemSerial itemSerial)
        {
            // Uses the current-usage sentinel and no flags, and drops the projected date.
            return RecalcGaugeDates(g, itemSerial, CURRENTUSAGE,
                SerialStatusTransitionFlags.None);
        }

        public static int RecalcGaugeDates(Gauge g, ItemSerial itemSerial, int usage,
            SerialStatusTransitionFlags flags)
        {
            DateTime? projectedCertifyDate;
            return RecalcGaugeDates(g, itemSerial, usage, flags, out projectedCertifyDate);
        }

        public static int RecalcGaugeDates(Gauge g, ItemSerial itemSerial, int usage,
            SerialStatusTransitionFlags flags,
            out DateTime? projectedCertifyDate)
        {
            // Returns 0 without touching the gauge when the inventory gauge or the serial item
            // cannot be found; a completed recalculation returns 1.
            InventryGauge pig = g.InventryGauge;
            projectedCertifyDate = null;

            if (pig == null)
            {
                return 0;
            }

            if (itemSerial == null)
            {
                // A null serial argument falls back to the gauge's own serial item.
                itemSerial = g.SerialItem;
                if (itemSerial == null)
                {
                    return 0;
                }
            }

            return RecalcGaugeDates(g, pig, itemSerial, usage, flags, out projectedCertifyDate);
        }

        public static int RecalcGaugeDates(Gauge g, InventryGauge pig, ItemSerial itemSerial,
            int usage, SerialStatusTransitionFlags flags, out DateTime? projectedCertifyDate)
        {
            // Forwards unchanged; TypedRecalcGaugeDates throws if any of the three objects is
            // null.
            return TypedRecalcGaugeDates(g, pig, itemSerial, usage, flags, out projectedCertifyDate);
        }

        // 
        // 
        // This method checks to see whether a gauge can be issued.  The main criteria is
        // the whether the gauge is current as far as the delivery of the gauge is concerned and
        // not checkin for instance
        // 
        public static bool CanIssueGauge(ISerialized r)
        {
            // No gauge record for the serial means there is no calibration to check, so the item
            // may be issued.
            Gauge lGauge = Gauge.Get(r.SerialIdProperty);
            
            if (lGauge == null)
            {
                return true; // not a gauge no calibration necessary
            }

            return CanIssueGauge(lGauge);
        }

        public static bool CanIssueGauge(ItemSerial r)
        {
            // Same rule as the ISerialized overload, but the gauge is reached through the serial
            // item.
            Gauge lGauge = r.Gauge;
            if (lGauge == null)
            {
                return true;
            }
            return CanIssueGauge(lGauge);
        }

        public static bool CanIssueGauge(Gauge gauge)
        {
            string tempStr;
            // Drops the message and returns only whether the gauge may be issued.
            return CanIssueGauge(gauge, out tempStr);
        }

        public static bool CanIssueGauge(Gauge r, out string msg)
        {
            // 
            // Check the calibration ranges of this gauge against the organizationally set allowances.
            // 
            msg = string.Empty;
            bool isErrorOrPast = false;
            bool mightIssue = false;
            string gauge = r.SerialId;
            // Passes 0 additional usage, so no usage is estimated from a running clock; only the
            // recorded usage and dates count.
            Gauge.CalibrationReason reason = IsDueForCalibration(r, r.InventryGauge, 0);
            switch (reason)
            {
                case Gauge.CalibrationReason.OverdueUsage:
                    msg = string.Format(Resources.IDS_CURRENTUSAGEFORGAUGEINDICATES, gauge);
                    isErrorOrPast = true;
                    break;
                case Gauge.CalibrationReason.NextDateExpired:
                    msg = string.Format(Resources.IDS_CALIBRATIONSCHEDULEINDICATES, gauge);
                    isErrorOrPast = true;
                    break;
                case Gauge.CalibrationReason.NoPreviousCertifyDate:
                    msg = string.Format(Resources.IDS_GAUGEDOESNOTHAVEAPREVIOUS, gauge);
                    isErrorOrPast = true;
                    break;
                case Gauge.CalibrationReason.ReminderTriggered:
                    msg = string.Format(Resources.IDS_CALIBRATIONSCHEDULEINDICATESGAUGEWILL, gauge);
                    isErrorOrPast = true;
                    break;
                case Gauge.CalibrationReason.NotDue:
                    //no change
                    break;
            }

            // A due gauge may still be issued while the global IssuePastDueGauge option (default
            // true) allows it, and a reminder never blocks issue. With the option off,
            // NextDateExpired returns false with the cannot-be-issued text appended, while
            // ReminderTriggered returns true with its message.
            if (isErrorOrPast)
            {
                if (!GlobalSettingsCache.Get("Options", "IssuePastDueGauge", true) &&
                    reason != Gauge.CalibrationReason.ReminderTriggered)
                {
                    msg = msg + Resources.IDS_GAUGECANNOTBEISSUED;
                }
                else
                {
                    mightIssue = true;
                }
            }
            else
            {
                mightIssue = true;
            }

            return mightIssue;
        }

        /// <summary>
        /// Measures from StatusDate, else from DateInService, else returns zero; a date in the
        /// future gives a negative span.
        /// </summary>
        public static TimeSpan GetStatusDuration(IStatusDate item)
        {
            TimeSpan ts;
            if (item.StatusDate != null)
            {
                ts = DateTimeHelper.Now.Subtract(item.StatusDate.Value);
            }
            else if (item.DateInService != null)
            {
                ts = DateTimeHelper.Now.Subtract(item.DateInService.Value);
            }
            else
            {
                ts = new TimeSpan(0, 0, 0, 0);
            }
            return ts;
        }
    

        /// <summary>
        /// Overload for callers that do not need the projected date.
        /// </summary>
        public static int TypedRecalcGaugeDates(Gauge g, InventryGauge pig, ItemSerial itemSerial,
            int usage, SerialStatusTransitionFlags flags)
        {
            DateTime? projectedCertifyDate;
            projectedCertifyDate = null;

            return TypedRecalcGaugeDates(g, pig, itemSerial, usage, flags, out projectedCertifyDate);
        }

        /// <summary>
        /// Checks with no additional usage pending.
        /// </summary>
        public static Gauge.CalibrationReason IsDueForCalibration(Gauge g, InventryGauge ig)
        {
            return IsDueForCalibration(g, ig, 0);
        }
                
        // 
        // 
        // This function gets called when the gauge is either issued or checked out.  The purpose 
        // of this function is to report whether the gauge associated with the given serial number 
        // is due for calibration.  However there are two cases to consider.
        // The first and most common is where the calibration information has not been rolled
        // up to the serial item (this happens with wire drawing dies).  In this case, there is
        // no status history record and the serial item has no entry in ITEMSERIAL for the NextCertifyDate.
        // Therefore for these gauges the gauge is considered not calibrated if there is no entry
        // in GAUGE.NEXTCERTIFYDATE.
        // 
        // However there are other gauges for which the calibration information is rolled up to
        // ITEMSERIAL, and in that case we need to check the dates.  If the
        // ITEMSERIAL.NextCertifyDate is less than the current time then the gauge is
        // reported as expired.
        // 
        // In this function, we want to check if the certify date has been rolled up to the
        // serial item and do the check.  This will happen automatically as the next cert date is
        // checked if it exists on the ITEMSERIAL record.
        // 
        // 
        // 
        // 
        // The serial ID of the tool about to be checked out or issued.
        // # of additional uses pending; default = 0 if omitted in the call
        // This function returns the reason the gauge is due for calibration, or NotDue.
        // 
        public static Gauge.CalibrationReason IsDueForCalibration(Gauge g, InventryGauge ig,
            int lAdditionalUsage)
        {
            Gauge.CalibrationReason due = Gauge.CalibrationReason.NotDue;

            // Missing usage counts as 0.
            int lUsage = g.UsageSinceLastCertify ?? 0;
            // By out parameter order, lMaximumUsage receives the certify interval and
            // lNominalUsage the usage-before-next-certify value from TypedGetCertifyIntervalType.
            int? lMaximumUsage = 0,
                lNominalUsage = 0;
            int lReminderDays;

            DateTime refTime = DateTimeHelper.CurrentTime;

            // DX-4570/ WX-4225
            if (g.SpecialCertifyDate != null 
               && g.NextCertifyDate != null 
               && g.SpecialCertifyDate == g.NextCertifyDate)
            {
                if (refTime > g.NextCertifyDate.GetValueOrDefault(refTime))
                {
                    due = Gauge.CalibrationReason.NextDateExpired;
                }
                else if ((lReminderDays = GetReminderDays(g, ig)) > 0)
                {
                    // Reminder window: with a next date on day 20 and 5 reminder days, any time
                    // after day 15 triggers the reminder.
                    System.DateTime upperLimitForEval = g.NextCertifyDate.Value.AddDays(-lReminderDays);
                    if (refTime > upperLimitForEval)
                    {
                        due = Gauge.CalibrationReason.ReminderTriggered;
                    }
                }
            }
            else
            {
                int certifyType;
                certifyType = TypedGetCertifyIntervalType(g, ig, out lMaximumUsage, out lNominalUsage);
                // A negative type or both limits at zero means the gauge has no schedule to check,
                // and the result stays NotDue.
                if (certifyType >= 0 && (lMaximumUsage > 0 || lNominalUsage > 0))
                {
                    // The -1 sentinel asks for usage to be estimated from the running clock up to
                    // now; with no clock start the estimate is 0.
                    if (lAdditionalUsage == SerialItemManager.CURRENTUSAGE)
                    {
                        if (certifyType == (short)Gauge.IntervalTypes.Clock ||
                                lNominalUsage > 0)
                        {
                            if (g.DateClockStart != null)
                            {
                                lAdditionalUsage = CalculateAdditionalUsage(g,
                                    new DateTime?(refTime));
                            }
                            else
                            {
                                lAdditionalUsage = 0;
                            }
                        }
                    }

                    if (certifyType == (short)Gauge.IntervalTypes.Clock)
                    {
                        if ((lReminderDays = GetReminderDays(g, ig)) > 0)
                        {
                            // Clock reminder fires when remaining usage is below the reminder
                            // days: a limit of 30, usage 20 and 6 pending leave 4, under 5
                            // reminder days.
                            if ((lMaximumUsage - (lUsage + lAdditionalUsage) < lReminderDays))
                            {
                                due = Gauge.CalibrationReason.ReminderTriggered;
                            }
                        }
                    }
                    else if (lNominalUsage > 0)
                    {
                        if ((lReminderDays = GetReminderDays(g, ig)) > 0)
                        {
                            if ((lNominalUsage - (lUsage + lAdditionalUsage)) < lReminderDays)
                            {
                                due = Gauge.CalibrationReason.ReminderTriggered;
                            }
                        }
                    }

                    // These checks run after the reminder checks and overwrite them, so a missing
                    // last certify date, then reached usage, then the next date take precedence in
                    // that order.
                    if (g.LastCertifyDate == null)
                    {
                        due = Gauge.CalibrationReason.NoPreviousCertifyDate;
                    }
                    else if ((lNominalUsage > 0 &&
                                (lUsage + lAdditionalUsage) >= lNominalUsage)
                            || ((certifyType == (int)Gauge.IntervalTypes.Clock ||
                                certifyType == (int)Gauge.IntervalTypes.Usage) &&
                                (lUsage + lAdditionalUsage) >= lMaximumUsage))
                    {
                        due = Gauge.CalibrationReason.OverdueUsage;
                    }
                    else if (g.NextCertifyDate != null)
                    {
                        // Compared with the current time including the time of day, unlike
                        // TypedRecalcGaugeDates, which works in whole dates.
                        if (refTime > g.NextCertifyDate)
                        {
                            due = Gauge.CalibrationReason.NextDateExpired;
                        }
                        else if ((lReminderDays = GetReminderDays(g, ig)) > 0 &&
                            refTime > g.NextCertifyDate.Value.AddDays(-lReminderDays))
                        {
                            due = Gauge.CalibrationReason.ReminderTriggered;
                        }
                    }
                }
            }

            return due;
        }

        //== WX-3506 - override alert setting stored per gauge
        private static int GetReminderDays(Gauge g, InventryGauge ig)
        {
            // A per-gauge override wins, then the inventory gauge value, then 0; callers test for
            // more than 0, so 0 turns reminders off.
            if (g.OvrReminderDays == null)
            {
                return ig.ReminderDays ?? 0;
            }
            return g.OvrReminderDays.Value;
        }

        public static int TypedRecalcGaugeDates(Gauge g, InventryGauge pig, ItemSerial itemSerial,
            int usage, SerialStatusTransitionFlags flags, out DateTime? projectedCertifyDate)
        {
            projectedCertifyDate = null;

            // All three objects are required, since the calculation reads gauge, inventory and
            // status data together.
            if (g == null || pig == null || itemSerial == null)
            {
                throw new ArgumentException(Resources.IDS_ATTEMPTTOCALCULATEGAUGEDATESWITHOUTREQUIREDDATA);
            }

            DateTime statusDate = DateTime.MinValue;
            DateTime? refTime = DateTime.MinValue;
            DateTime lRefTime = DateTime.MinValue;
            int? certifyInterval = 0;

            // Unless the caller asks to reuse it, LastCertifyDate is refreshed first because the
            // baseline below may be taken from it.
            if ((flags & SerialStatusTransitionFlags.REUSECURRENTLASTCERTIFYDATE) == 0)
            {
                g.RefreshLastCertifyDate();
            }

            short certifyType;
            int daysSinceStatusChange;
            int? maxUsage;

            // A gauge out for repair has no next certify date, so the projected date stays null.
            if (itemSerial.IsStatus(GaugeStatuses.OutforRepair))
            {
                g.NextCertifyDate = null;
            }
            else
            {
                if (itemSerial.StatusDate != null)
                {
                    statusDate = (DateTime)itemSerial.StatusDate;
                }

                daysSinceStatusChange = 0;
                maxUsage = 0;

                // 
                // Start with the basis dates which we'll use as baselines for the calculated dates.
                // 
                if (g.CertifyIntervalBaseDate == null)
                {
                    if (g.LastCertifyDate != null)
                    {
                        g.CertifyIntervalBaseDate = g.LastCertifyDate;
                    }
                    else
                    {
                        g.CertifyIntervalBaseDate = DateTimeHelper.Now;
                    }
                }

                lRefTime = (DateTime)g.CertifyIntervalBaseDate;

                // With no status date the baseline stands in, which makes inactive-day counts
                // start at the base date.
                if (statusDate == DateTime.MinValue)
                {
                    statusDate = lRefTime;
                }

                statusDate = statusDate.Date;       // don't need times for calculating next cert date
                lRefTime = lRefTime.Date;

                refTime = lRefTime;

                // Rejects a base date of DateTime.MinValue.
                if (refTime == null || refTime == DateTime.MinValue)
                {
                    throw new Exception(Resources.IDS_TIMEISNOTVALID);
                }

                // A base earlier than the last certification moves up to that certification, with
                // milliseconds stripped, and is stored back. Only refTime moves; the Months and
                // Years cases still measure their day counts from lRefTime.
                if (g.LastCertifyDate != null && refTime < g.LastCertifyDate)
                {
                    refTime = ValviVik.PrireZa.Data.Utilities.StripMilliseconds(
                        (DateTime)g.LastCertifyDate);
                    g.CertifyIntervalBaseDate = refTime;
                }

                // A special date later than the baseline overrides every interval rule; an older
                // one is cleared and the normal schedule is computed.
                if (g.SpecialCertifyDate != null && g.SpecialCertifyDate.Value > lRefTime)
                {
                    g.NextCertifyDate = g.SpecialCertifyDate;
                }
                else
                {
                    if (g.SpecialCertifyDate != null)
                    {
                        g.SpecialCertifyDate = null;
                    }

                    // certifyInterval receives the interval length and maxUsage the
                    // usage-before-next-certify limit, in the out parameter order.
                    certifyType = (short)TypedGetCertifyIntervalType(g, pig, out certifyInterval, out maxUsage);

                    // No valid type, or no interval and no usage limit, means no schedule and no
                    // next date.
                    if (certifyType < 0 || (certifyInterval == 0 && maxUsage == 0))
                    {
                        g.NextCertifyDate = null;
                    }
                    else if (itemSerial.IsStatus(GaugeStatuses.Inactive))
                    {
                        //============ gauge is currently retired
                        int lMaxInactDays;

                        // Maximum inactive days come from the per-gauge override, then from the
                        // inventory gauge, else 0.
                        if (g.OvrMaxInactiveDays != null)
                        {
                            lMaxInactDays = (int)g.OvrMaxInactiveDays;
                        }
                        else if (pig.MaxInactiveDays != null)
                        {
                            lMaxInactDays = (int)pig.MaxInactiveDays;
                        }
                        else
                        {
                            lMaxInactDays = 0;
                        }

                        if (lMaxInactDays > 0)
                        {
                            daysSinceStatusChange =
                                DateTimeHelper.Now.Subtract(statusDate).Days;

                            // Remaining allowance is the maximum minus stored inactive days minus
                            // days in the current inactive status; for example, 90 minus 30 minus
                            // 20 leaves 40, so the gauge is due in 40 days.
                            int ndays = lMaxInactDays - g.InactiveDays.GetValueOrDefault() -
                                daysSinceStatusChange;

                            if (ndays > 0)
                            {
                                g.NextCertifyDate =
                                    DateTimeHelper.CurrentDate.AddDays(ndays);
                            }
                            else
                            {
                                // When the allowance is used up, the date is the status date plus
                                // what remained when the status began, which is already past.
                                g.NextCertifyDate =
                                    statusDate.AddDays(lMaxInactDays - g.InactiveDays.GetValueOrDefault());
                            }

                            // A date on or before the baseline is moved to today so the gauge is
                            // due now rather than in the past.
                            if (g.NextCertifyDate == null ||
                                ((DateTime)g.NextCertifyDate) <= lRefTime)
                            {
                                // make it due today
                                g.NextCertifyDate = DateTimeHelper.CurrentDate;
                            }
                        }
                        else
                        {
                            // Without an inactive limit, usage above the limit makes the gauge due
                            // today unless it already has a later next date; otherwise it has no
                            // next date.
                            if (maxUsage > 0 &&
                                g.UsageSinceLastCertify > maxUsage)
                            {
                                if (g.NextCertifyDate == null ||
                                    ((DateTime)g.NextCertifyDate) <= lRefTime)
                                {
                                    g.NextCertifyDate = DateTimeHelper.CurrentDate;
                                }
                            }
                            else
                            {
                                g.NextCertifyDate = null;
                            }
                        }
                    }
                    else if (!Gauge.IsValidIntervalType(certifyType))
                    {
                        g.NextCertifyDate = null;
                    }
                    else
                    {
                        bool addIntervalDays = false;

                        switch ((Gauge.IntervalTypes)certifyType)
                        {
                            case Gauge.IntervalTypes.Clock:
                                // For Clock, the interval is passed as the usage limit and the
                                // clock's result, which may be null, becomes the next date.
                                DateTime userDefinedDate = DateTimeHelper.CurrentDate;
                                refTime = TypedCheckGaugeClock(g, itemSerial, pig, userDefinedDate,
                                    (int)certifyInterval, usage, flags);

                                g.NextCertifyDate = refTime;
                                break;

                            case Gauge.IntervalTypes.Days:
                                // For Days, the interval is the number of days added to the
                                // baseline below.
                                daysSinceStatusChange = (int)certifyInterval;
                                addIntervalDays = true;
                                break;

                            case Gauge.IntervalTypes.Months:
                                // Months become a day count from the baseline; a base on day 10 of
                                // a 30-day month plus one month gives 30 days.
                                DateTime dueDate = lRefTime.AddMonths(certifyInterval.GetValueOrDefault());
                                TimeSpan ts = dueDate.Subtract(lRefTime);
                                daysSinceStatusChange = ts.Days;
                                addIntervalDays = true;
                                break;

                            case Gauge.IntervalTypes.Years:
                                DateTime dueDtYr = lRefTime.AddYears(certifyInterval.GetValueOrDefault());
                                ts = dueDtYr.Date.Subtract(lRefTime);
                                daysSinceStatusChange = ts.Days;
                                addIntervalDays = true;
                                break;

                            case Gauge.IntervalTypes.Usage:
                                // Usage type: pending usage is added to the stored count before
                                // comparing with the interval.
                                if (usage > 0)
                                {
                                    g.UsageSinceLastCertify = g.UsageSinceLastCertify.GetValueOrDefault(0) + usage;
                                }
                                // Reaching the interval makes the gauge due today, pulling any
                                // later date back; for example, interval 500 with 490 used and 20
                                // more gives 510, due today. Below the interval there is no date.
                                if (certifyInterval > 0  && (int)certifyInterval <= g.UsageSinceLastCertify)
                                {
                                    if (g.NextCertifyDate == null)
                                    {
                                        g.NextCertifyDate = DateTimeHelper.CurrentDate;
                                    }
                                    else if (g.NextCertifyDate > DateTimeHelper.CurrentDate)
                                    {
                                        g.NextCertifyDate = DateTimeHelper.CurrentDate;
                                    }
                                }
                                else
                                {
                                    g.NextCertifyDate = null;
                                }
                                break;

                            default:
                                // A valid type not handled above is rejected rather than left
                                // without a date.
                                throw new Exception(Resources.IDS_INTERVALTYPEINVALID);
                        }

                        if (addIntervalDays)
                        {
                            // A zero interval gives no date even when the type is calendar based.
                            if (certifyInterval == 0)
                            {
                                g.NextCertifyDate = null;
                            }
                            else
                            {
                                TimeSpan daysToAdd = new TimeSpan(daysSinceStatusChange, 0, 0, 0);
                                // 
                                // WARNING: Certify intervals are calculated to the calendar day
                                // (or whatever unit timespan) specified.  Ex: 1 day is calculated
                                // as the SLC date plus one calendar day.  A status change made at
                                // 1:37PM would mature the gauge at the exact same time (1:37PM) on
                                // the calendar day specified in the interval.
                                //
                                refTime = refTime + daysToAdd;

                                //
                                // Now check to see if it's overdue because of not enough days.  If it is
                                // then set the next certify date back-dated to like the status was done that
                                // many days back.
                                // 
                                if (g.InactiveDays != null && g.InactiveDays > 0)
                                {
                                    int days = (int)g.InactiveDays;
                                    daysToAdd = new System.TimeSpan(days, 0, 0, 0);
                                    refTime = refTime + daysToAdd;
                                }
                                if (itemSerial.IsStatus(GaugeStatuses.Inactive))
                                {
                                    daysSinceStatusChange = DateTimeHelper.CurrentDate.Subtract(statusDate).Days;
                                    daysToAdd = new TimeSpan(daysSinceStatusChange, 0, 0, 0);
                                    refTime = refTime + daysToAdd;
                                }
                                // With a usage limit as well, the clock date is computed, and
                                // whichever of the calendar and clock dates is earlier wins.
                                if (maxUsage > 0)
                                {
                                    DateTime refDate = DateTimeHelper.CurrentDate;
                                    DateTime? usageDate = TypedCheckGaugeClock(g, itemSerial, pig, refDate,
                                        (int)maxUsage, usage, flags);
                                    if (usageDate.HasValue)
                                    {
                                        refDate = (DateTime)usageDate;
                                        if (refTime.HasValue && refDate < refTime)
                                        {
                                            refTime = usageDate;
                                        }
                                    }
                                }
                                g.NextCertifyDate = refTime;
                            }
                        }
                    }
                }
            }

            // The projected date is copied from the result so callers can read it without the
            // gauge.
            if (g.NextCertifyDate != null)
            {
                projectedCertifyDate = g.NextCertifyDate.Value;
            }

            // Reaching this point returns 1, including the cases that left the next date null.
            return 1;
        }
        //--- End: RecalcGaugeDates ----------------------------------

        public static bool IsValidDate(int day, int month, int year) 
        {
            // Building the DateTime is the test: day 30 of month 2, or a year outside 1 to 9999,
            // throws and gives false.
            try
            {
                DateTime testDate = new DateTime(year, month, day);
                return true;
            }
            catch (ArgumentOutOfRangeException) 
            {
                return false;
            }
        }
        // 
        // If the instrument requires a "clock" (period of time on test), this
        // function calculates the date when it will need to be checked out, after
        // accounting for any time on test which has already accrued.
        // 
        public static DateTime? TypedCheckGaugeClock(Gauge g, ItemSerial itemSerial,
            InventryGauge pig, DateTime refTime, int maxUsage, int usage,
            SerialStatusTransitionFlags flags)
        {
            // Starts from the gauge's current next date, which is returned unchanged when no
            // branch below assigns a result.
            DateTime? lNextCertifyDate = g.NextCertifyDate,
                      lResultDate = lNextCertifyDate;

            bool lHadNextCertifyDate = (lNextCertifyDate != null);
            int maximumUsage = maxUsage;
            int daysSinceStatusChange;
            // Only the interval type is used from this call; the limit comes from the maxUsage
            // argument.
            int certifyInterval =
                TypedGetCertifyIntervalType(g, pig);

            if ((flags & SerialStatusTransitionFlags.MASKUSAGEWHILEPROJECTINGDATE) != 0)
            {
                // Remaining usage plus the first-day credit is passed with the clock start to
                // HolidayCache.AdjustDate; for example, a limit of 30, 12 used and a credit of 1
                // gives 19.
                daysSinceStatusChange = (maximumUsage - ((int)g.UsageSinceLastCertify.GetValueOrDefault(0))) +
                    SerialItemManager.FirstDayUsageCredit(g, (DateTime)refTime);
                if (g.DateClockStart != null)
                {
                    lResultDate = HolidayManager.HolidayCache.AdjustDate(
                        (DateTime)g.DateClockStart, daysSinceStatusChange);
                }
                else
                {
                    // With no clock running, the clock is started at refTime on the gauge itself,
                    // so this branch changes the gauge it is given.
                    g.DateClockStart = refTime;
                    lResultDate = HolidayManager.HolidayCache.AdjustDate(
                        (DateTime)g.DateClockStart, daysSinceStatusChange);
                }
            }
            else if ((flags & SerialStatusTransitionFlags.CLOCKINSTOPPED) != 0)
            {
                // Stopping only applies to a running clock; otherwise the result is the unchanged
                // next date.
                if (g.DateClockStart != null)
                {
                    DateTime? lDateClockStop = refTime;
                    if ((flags & SerialStatusTransitionFlags.DATE_CLOCK_STOP_NOW) != 0)
                    {
                        // With DATE_CLOCK_STOP_NOW the stop date is cleared and no usage is added.
                        lDateClockStop = null;
                    }
                    else if (usage < 0)
                    {
                        // A negative usage means the elapsed clock time up to the stop date is
                        // computed and added to the stored usage.
                        usage = CalculateAdditionalUsage(g, lDateClockStop);
                        g.UsageSinceLastCertify = 
                            g.UsageSinceLastCertify.GetValueOrDefault(0) + usage;
                    }
                    else if (usage > 0)
                    {
                        g.UsageSinceLastCertify =
                            g.UsageSinceLastCertify.GetValueOrDefault(0) + usage;
                    }

                    daysSinceStatusChange =
                        maximumUsage - ((int)g.UsageSinceLastCertify.GetValueOrDefault(0));

                    // Recording the stop date and clearing the start marks the clock as stopped
                    // for later calls.
                    g.DateClockStop = lDateClockStop;
                    g.DateClockStart = null;

                    // Usage still left means no date; at or over the limit, such as 31 used of 30,
                    // the gauge is due at refTime.
                    if (daysSinceStatusChange > 0)
                    {
                        lResultDate = null;
                    }
                    else
                    {
                        lResultDate = refTime;
                    }
                }
            }
            else if ((Gauge.IntervalTypes)certifyInterval ==
                Gauge.IntervalTypes.Usage)
            {
                // For Usage type only a gauge without a next date is changed, and it becomes due
                // at refTime once the limit is used up.
                if (lHadNextCertifyDate == false)
                {
                    daysSinceStatusChange =
                        (maximumUsage - (int)g.UsageSinceLastCertify.GetValueOrDefault(0));
                    if (daysSinceStatusChange <= 0)
                    {
                        // make it satisfy!!!
                        lResultDate = refTime;
                    }
                }
            }
            else
            {   
                // A gauge in service, or one whose clock is running, gets its clock started from
                // the status date if needed, then is projected with the same formula as above.
                if (itemSerial.IsStatus(GaugeStatuses.InService) ||
                    g.DateClockStart != null)
                {
                    if (g.DateClockStart == null)
                    {
                        g.DateClockStart = itemSerial.StatusDate;
                    }

                    daysSinceStatusChange =
                        (maximumUsage - (int)g.UsageSinceLastCertify.GetValueOrDefault(0)) +
                        FirstDayUsageCredit(g, refTime);

                    lResultDate = HolidayManager.HolidayCache.AdjustDate(
                        (DateTime)g.DateClockStart, daysSinceStatusChange);
                }
                else if (g.DateClockStart == null)
                {
                    // With the clock stopped and usage left there is no date; once used up, the
                    // earliest of the existing date, the clock stop date and the status date is
                    // kept.
                    if (maximumUsage > g.UsageSinceLastCertify.GetValueOrDefault(0))
                    {
                        lResultDate = null;
                    }
                    else if (g.DateClockStop != null &&
                        (lResultDate == null || (DateTime)lResultDate > (DateTime)g.DateClockStop))
                    {
                        lResultDate = g.DateClockStop;
                    }
                    else if (lResultDate == null || (DateTime)lResultDate > (DateTime)itemSerial.StatusDate)
                    {
                        lResultDate = itemSerial.StatusDate;
                    }
                }
            }

            return lResultDate;
        }

        public static int CalculateAdditionalUsage(Gauge g, DateTime? dateClockStop)
        {
            // Holiday-cache elapsed time from clock start to the stop date, plus the first-day
            // charge; both dates must have values or the casts throw InvalidOperationException.
            return (HolidayManager.HolidayCache.ElapsedTime((DateTime)g.DateClockStart,
                    (DateTime)dateClockStop) + FirstDayCharge(g,(DateTime)g.DateClockStart));
        }

        public static int FirstDayCharge(Gauge g, DateTime refTimeDateClockStart)
        {
            int nUsageAdjustment = 0;

            // A clock stopped on a day the holiday cache marks as non-working charges nothing for
            // the first day.
            if (g.DateClockStop != null &&
                !HolidayManager.HolidayCache.IsWorkDay((DateTime)g.DateClockStop))
            {
                return nUsageAdjustment;
            }

            // The gauge's own clock start is preferred; the argument is used only when no clock is
            // running.
            DateTime lDateStart = (g.DateClockStart == null ?
                refTimeDateClockStart : (DateTime)g.DateClockStart);

            // When the clock stopped on or after the start day, the first day is charged only if
            // it is the last certify day and no usage is recorded yet.
            if (g.DateClockStop != null &&
                lDateStart.Date <= ((DateTime)g.DateClockStop).Date)
            {
                if (g.LastCertifyDate == null ||
                    ((DateTime)g.LastCertifyDate).Date != lDateStart.Date ||
                    g.UsageSinceLastCertify.GetValueOrDefault(0) != 0)
                {
                    return nUsageAdjustment;
                }
            }

            // All other cases, including a clock that was never stopped, charge one unit for the
            // first day.
            nUsageAdjustment++;
            return nUsageAdjustment;
        }

        public static int FirstDayUsageCredit(Gauge g, DateTime refTime)
        {
            int nUsageAdjustment = 0;

            // Gives one unit of credit exactly when the stop day is absent or a work day and the
            // first day was not charged, so charge and credit never both apply.
            if (g.DateClockStop == null ||
                HolidayManager.HolidayCache.IsWorkDay((DateTime)g.DateClockStop))
            {
                if (FirstDayCharge(g, refTime) == 0)
                {
                    nUsageAdjustment++;
                }
            }

            return nUsageAdjustment;
        }

        public static int TypedGetCertifyIntervalType(Gauge g, InventryGauge pig)
        {
            int? pCertifyInterval = null,
                 pUsageBeforeNextCertify = null;
            // Discards both out values and returns only the interval type.
            return TypedGetCertifyIntervalType(g, pig, out pCertifyInterval, out pUsageBeforeNextCertify);
        }

        public static int TypedGetCertifyIntervalType(Gauge g, InventryGauge pIG,
            out int? pCertifyInterval, out int? pUsageBeforeNextCertify)
        {
            // can't just use:  pCertifyInterval = (int)pIG.CertifyInterval
            // because if the rows return null then the int conversion fails.
            return Gauge.GetCertifyIntervalType(g, pIG, out pCertifyInterval,
                out pUsageBeforeNextCertify);
        }

        // 
        // This function performs a wx-locate using the station and cribbin relationship to
        // locate a station/cribbin based on the ParentSerial.
        public static string WxLocateSerialId(string serialId)
        {                                                                    
            // Walks up the parent chain to the first item with a crib bin and returns that item's
            // station crib bin; a missing item or a chain that ends without one gives an empty
            // string.
            ItemSerial lItemSerial = ItemSerial.Get(serialId);

            while (lItemSerial != null)
            {
                if (!string.IsNullOrEmpty(lItemSerial.CribBin))
                {
                    return lItemSerial.Station.CribBin;
                }
                else
                {
                    if (string.IsNullOrEmpty(lItemSerial.ParentID))
                    {
                        break;
                    }
                    lItemSerial = lItemSerial.ParentSerial;
                }
            }
            return "";
        }

        public static int RecalcInactiveDays(ItemSerial p_ItemSerial)
        {
            // Dates are recalculated first, which may set CertifyIntervalBaseDate; the serial must
            // have a gauge.
            Gauge g = p_ItemSerial.Gauge;

            SerialItemManager.RecalcGaugeDates(g, p_ItemSerial);

            if (g.CertifyIntervalBaseDate == null)
            {
                if (g.LastCertifyDate != null)
                {
                    g.CertifyIntervalBaseDate = g.LastCertifyDate;
                }
                else
                {
                    g.CertifyIntervalBaseDate = DateTimeHelper.CurrentTime;
                }
            }

            DateTime refTime = (DateTime)g.CertifyIntervalBaseDate;

            // Inactive days are rebuilt from history since the base date rather than added to the
            // old total.
            g.InactiveDays = 0;

            refTime = refTime.Date;

            // The span arithmetic below needs the rows in status-date order.
            WORMapperReadOnlyListBase<SerialStatusHistory> itemHistoryCollection =
                SerialStatusHistory.GetReadOnlyList("SerialID={0} AND StatusDate >= {1}",
                "STATUSDATE",  p_ItemSerial.SerialID, refTime);

            // Starting as Available means a first Inactive row opens an inactive span.
            int lastStatus = (int)GaugeStatuses.Available;

            foreach (SerialStatusHistory item in itemHistoryCollection)
            {
                // Repeated non-inactive rows are skipped so refTime stays at the start of that
                // run; repeated Inactive rows close and reopen the span, so days keep counting.
                if (item.Status == lastStatus && item.Status != (int)GaugeStatuses.Inactive)
                {
                    continue;
                }

                // A span that was Inactive adds the days up to this row; Inactive on day 3
                // followed by CheckedIn on day 10 adds 7. A span still open after the last row is
                // not counted.
                if (lastStatus == (int)GaugeStatuses.Inactive)
                {
                    g.InactiveDays = g.InactiveDays +
                        (item.StatusDate.Value - refTime).Days;
                }

                refTime = item.StatusDate.Value;
                lastStatus = item.Status ?? 0;
            }

            // Returns 0 whatever the history contains; the result is in g.InactiveDays.
            return 0;
        }

        public static StatusSetter SetStatus(string serialId,
            GaugeStatuses status, string cribBin, short sequence,
            string parentId, Transfers.TransferTypes transferType,
            SerialStatusTransitionFlags flags)
        {
            // Delegates to StatusSetter; the returned setter lets callers check the outcome.
            return StatusSetter.SetStatus(serialId, status, cribBin, sequence,
                parentId, transferType, flags);
        }

        public static StatusSetter SetStatus(string serialId, GaugeStatuses status, string cribBin)
        {
            return StatusSetter.SetStatus(serialId, status, cribBin); 
        }

        public static StatusSetter SetStatus(string serialId, GaugeStatuses status)
        {
            return StatusSetter.SetStatus(serialId, status);
        }

        public static bool AssembleSerialId(string SerialId, string ParentId)
        {
            // The child's status follows the parent: Assembled when the parent is in service or
            // assembled, otherwise CheckedOut.
            GaugeStatuses lAssemblyStatus =
                (GaugeStatuses)ItemSerial.GetField<int>("Status", ParentId);
            GaugeStatuses lCurrentStatus;
            if (lAssemblyStatus == GaugeStatuses.InService ||
                lAssemblyStatus == GaugeStatuses.Assembled)
            {
                lCurrentStatus = GaugeStatuses.Assembled;
            }
            else
            {
                lCurrentStatus = GaugeStatuses.CheckedOut;
            }

            // Sequence -1, the AssemblyCheckout transfer type and GENERATETRANSFERMSGS are fixed
            // for every assembly, and the setter's IsValid becomes the result.
            StatusSetter sstrsn = StatusSetter.SetStatus(SerialId,
                lCurrentStatus, null, -1, ParentId,
                Transfers.TransferTypes.AssemblyCheckout,
                SerialStatusTransitionFlags.GENERATETRANSFERMSGS);

            return sstrsn.IsValid;
        }

        //return true/false
        public static bool SetSerialIDAssemblyStatus(TransactionContext context, string SerialID, KitManager.AssemblyStatus status)
        {
            bool retVal = false;

            // A null or empty serial runs no command and returns false; otherwise it returns true
            // without looking at how many rows changed.
            if (!String.IsNullOrEmpty(SerialID))
            {
                context.ExecuteCommand<ItemSerial>(
                "UPDATE ItemSerial set AssemblyStatus={0} where SerialID={1}"
                , new object[] { (int)status, SerialID });

                retVal = true;
            }
            return retVal;
        }

        public static void SetAssemblyStatusForKit(TransactionContext context, string KitItemNumber, KitManager.AssemblyStatus status)
        {
                // Updates items with this item number, plus rows matched through VKITBOM where
                // SUBKITNUMBER equals the kit; the kit number is passed twice for the two
                // placeholders.
                context.ExecuteCommand("UPDATE ItemSerial set AssemblyStatus={0} " +
                    "where ItemNumber={1} OR EXISTS (SELECT * FROM VKITBOM WHERE ITEMNUMBER=KITNUMBER AND SUBKITNUMBER={2})" 
                    , new object[] { (int)status, KitItemNumber, KitItemNumber });
        }
 

        public static bool DoesGaugeUseUsageDaysForCalibrationScheduling(ItemSerial sid)
        {
            bool retVal = false;
            int? lUsage;
            int? lDays;
            // By out parameter order, lUsage receives the certify interval and lDays the
            // usage-before-next-certify value.
            int certifyType =
                TypedGetCertifyIntervalType(sid.Gauge, sid.InventryGauge,
                out lUsage, out lDays);

            if (Gauge.IsValidIntervalType((short)certifyType))
            {
                Gauge.IntervalTypes certifyIntervalType = (Gauge.IntervalTypes)certifyType;

                // True for a valid non-Usage type with a non-zero interval that is either Clock or
                // has lDays of 0; for example, Days with interval 30 and lDays 0 is true. A null
                // lDays on a non-Clock type gives false.
                if (lUsage.GetValueOrDefault(0) != 0 &&
                    certifyIntervalType != Gauge.IntervalTypes.Usage &&
                    (certifyIntervalType == Gauge.IntervalTypes.Clock || lDays == 0))
                {
                    retVal = true;
                }
            }

            return retVal;
        }

        public static STATION WxLocateSerialId(ItemSerial itemSerial)
        {                                                                    
            // Same parent walk as the string overload, but returns the station object, or null
            // when nothing in the chain has a crib bin.
            ItemSerial lItemSerial = itemSerial;

            while (lItemSerial != null)
            {
                if (!string.IsNullOrEmpty(lItemSerial.CribBin))
                {
                    return lItemSerial.Station;
                }
                else
                {
                    if (string.IsNullOrEmpty(lItemSerial.ParentID))
                    {
                        break;
                    }
                    lItemSerial = lItemSerial.ParentSerial;
                }
            }
            return null;
        }

        public static int GetCertifyCount(int CalibrationReferenceID, bool bLockedOnly)
        {
            int lCertifyCount = 0;

            // The locked count includes only certifications dated on or before the serial's
            // current status date; otherwise every certification for the reference is counted.
            if (bLockedOnly)
            {
                // NOTE: We cannot use DataAccess Limits here because we cannot add columns to
                // that DataAccess object.  We must use a SQLCommand for this.
                lCertifyCount =
                    SQLCommandScalarParamsEx<int>.ExecuteScalar(
                    "SELECT COUNT(*) AS CertifyCount " +
                    "FROM GaugeCertify " +
                    "INNER JOIN ITEMSERIAL ON GaugeCertify.SerialId = ItemSerial.SerialId " +
                    "WHERE CalibrationReferenceID={0} AND CertifyDate <= StatusDate",
                    CalibrationReferenceID); 
            }
            else
            {
                lCertifyCount = GaugeCertify.Count(
                    "CalibrationReferenceID={0}", CalibrationReferenceID);
            }

            return lCertifyCount;
        }
    }
}
