/*
 * Builds the read-only list of usage events for one gauge serial. Status history is read from the
 * certification base date, or else from the last certify date, or else from today. As the history
 * is replayed, the gauge's usage clock is run through each start or stop transition, and each row
 * is credited with the days that the clock added.
 */
using System;
using Csla;
using Csla.DataPortalClient;
using ValviVik.PrireZa.Data;
using Csla.Data;
using Csla.Core.FieldManager;
using Csla.WORMapper;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    /// <summary>
    /// GaugeUsageEventList object.
    /// </summary>
    [Serializable]
    public class GaugeUsageEventList : ReadOnlyListBase<GaugeUsageEventList, GaugeUsageEvent>
    {
        protected void Child_Fetch(string SerialID)
        {
            // The list is unlocked only while rows are added. The finally block restores the saved
            // event setting and relocks the list even when loading throws.
            bool oldState = this.RaiseListChangedEvents;
            this.IsReadOnly = false;
            try
            {
                AddUsageEvents(SerialID);
            }
            finally
            {
                this.RaiseListChangedEvents = oldState;
                this.IsReadOnly = true;
            }
        }

        private void AddUsageEvents(string SerialID)
        {
            // The replay starts from SelectedForCrib with reason code 0, so a first row in that
            // status causes no transition.
            int? nLastStatus = (int)GaugeStatuses.SelectedForCrib;
            int? nReasonCode = 0;

            Gauge gauge = Gauge.Get(SerialID);

            DateTime dtFetchStatusHistoryFrom;

            if (gauge.CertifyIntervalBaseDate != null)
            {
                dtFetchStatusHistoryFrom = gauge.CertifyIntervalBaseDate.Value;
            }
            else if(gauge.LastCertifyDate != null)
            {
                dtFetchStatusHistoryFrom = gauge.LastCertifyDate.Value;
            }
            else
            {
                dtFetchStatusHistoryFrom = Csla.WORMapper.Util.DateTimeHelper.CurrentDate;
            }

            WORMapperReadOnlyListBase<SerialStatusHistory> sshl = SerialStatusHistory.GetReadOnlyList
            ("serialId = {0} AND statusDate >= {1}", "StatusDate", SerialID, dtFetchStatusHistoryFrom);

            // Resets the clock fields on the fetched gauge object so the replay starts from zero
            // usage. This method does not save the gauge.
            gauge.UsageSinceLastCertify = 0;
            gauge.DateClockStart = null;
            gauge.DateClockStop = null;

            int? nIntervalType, nIntervalDays;
            SerialItemManager.TypedGetCertifyIntervalType(gauge, gauge.InventryGauge, out nIntervalType, out nIntervalDays);

            foreach (SerialStatusHistory ssh in sshl)
            {
                int nStatusDays = 0;

                // Snapshot of the usage before this row, taken to find out how many days the row
                // adds.
                int nX = gauge.UsageSinceLastCertify ?? 0;

                // Only a change of status is looked up as a transition. Repeated rows with the
                // same status keep 0 days.
                if (ssh.Status != nLastStatus)
                {
                    SerialStatusTransition sst = SerialStatusTransition.GetStatusTransition
                        (nLastStatus.Value, ssh.Status.Value, nReasonCode.Value);
                    nLastStatus = ssh.Status ?? 0;

                    // Only transitions flagged to start or stop the clock update the gauge. The
                    // days for the row are the growth in UsageSinceLastCertify, so going from 10
                    // to 14 credits 4.
                    if (sst != null && (sst.Flags & (SerialStatusTransitionFlags.StopClock | SerialStatusTransitionFlags.StartClock)) > 0)
                    {
                        SerialItemManager.TypedCheckGaugeClock(gauge, gauge.SerialItem, gauge.InventryGauge,
                        ssh.StatusDate.Value, (nIntervalDays??0), -1,
                        sst.Flags & (SerialStatusTransitionFlags.StopClock | SerialStatusTransitionFlags.StartClock));
                        nStatusDays = (gauge.UsageSinceLastCertify ?? 0) - nX;
                    }
                }

                // Every history row becomes an event, including those that have 0 days.
                Add(DataPortal.FetchChild<GaugeUsageEvent>(ssh, nStatusDays));
            }
        }
    }
}
