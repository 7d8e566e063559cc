using System;

namespace ValviVik.PrireZa.Data
{
    public partial class StatusReasonCode
    {
        private Int16? _serialStatus;

        /// <summary>
        /// The serial status (GaugeStatuses) the code may be given with; null for every status.
        /// </summary>
        public Int16? SerialStatus
        {
            get { return _serialStatus; }
            set
            {
                if (_serialStatus != value)
                {
                    OnPropertyChanging("SerialStatus", _serialStatus, "_serialStatus");
                    _serialStatus = value;
                    PropertyHasChanged("SerialStatus");
                }
            }
        }
    }
}
