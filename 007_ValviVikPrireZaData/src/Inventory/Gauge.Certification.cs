using System;
using System.ComponentModel;

using Csla;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// The rest of Gauge: how its certify interval is counted, why it is due and its item and
    /// serial rows.
    /// </summary>
    public partial class Gauge
    {
        /// <summary>
        /// Unit of CertifyInterval, stored as a short in CertifyIntervalType.
        /// </summary>
        public enum IntervalTypes
        {
            Days = 0,
            Calendar = Days,
            ExactDays = 1,
            Months = 2,
            Years = 3,
            Usage = 4,
            Clock = 5
        }

        /// <summary>
        /// Why a gauge is (or is not) due for calibration.
        /// </summary>
        public enum CalibrationReason
        {
            NotDue = 0,
            Clear = NotDue,
            NoPreviousCertifyDate = 1,
            NextDateExpired = 2,
            OverdueUsage = 3,
            ReminderTriggered = 4
        }

        public static bool IsValidIntervalType(short intervalType)
        {
            return Enum.IsDefined(typeof(IntervalTypes), (int)intervalType);
        }

        [Browsable(false)]
        public ItemSerial SerialItem
        {
            get { return string.IsNullOrEmpty(_serialId) ? null : ItemSerial.Get(_serialId); }
        }

        /// <summary>
        /// The gauge settings of the serial's item.
        /// </summary>
        [Browsable(false)]
        public InventryGauge InventryGauge
        {
            get
            {
                ItemSerial s = SerialItem;
                return (s == null || string.IsNullOrEmpty(s.ItemNumber)) ? null : InventryGauge.Get(s.ItemNumber);
            }
        }

        /// <summary>
        /// The unit of the gauge's certify interval (IntervalTypes), with the interval and the
        /// usage allowed before the next certification; -1 and nulls when there is no gauge or its
        /// type is not a known one. The item's gauge settings (pIG) hold no interval of their own.
        /// </summary>
        public static int GetCertifyIntervalType(Gauge g, InventryGauge pIG, out int? pCertifyInterval, out int? pUsageBeforeNextCertify)
        {
            pCertifyInterval = null;
            pUsageBeforeNextCertify = null;
            if (g == null || !IsValidIntervalType(g._certifyIntervalType.GetValueOrDefault()))
                return -1;
            pCertifyInterval = g._certifyInterval;
            pUsageBeforeNextCertify = g._certifyIntervalMaxUsage;
            return (int)g.CertifyIntervalType;
        }

        /// <summary>
        /// Reads LastCertifyDate again from the stored GAUGE row (a new gauge keeps its own).
        /// </summary>
        public void RefreshLastCertifyDate()
        {
            if (IsNew || string.IsNullOrEmpty(_serialId))
                return;
            LastCertifyDate = GetField<DateTime?>(GaugeSchema.LastCertifyDate, _serialId);
        }

        /// <summary>
        /// A gauge may go back into service while its next certify date has not passed.
        /// </summary>
        public bool CanReturnToService()
        {
            return _nextCertifyDate == null || _nextCertifyDate.Value >= DateTime.Now;
        }
    }
}
