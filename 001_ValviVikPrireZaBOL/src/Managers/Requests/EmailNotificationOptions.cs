/*
 * Holds one employee's e-mail notification settings as pairs of integers: a notify option and an
 * hour for each of route, close, reject, defer, receive and release events. Get runs
 * DataPortal_Fetch, which loads these values from the employee's settings image, keyed by each
 * registered property's name. DataPortal_Update writes them back into that same dictionary and
 * saves it. The two GetNotificationType overloads turn a request or request-detail status into its
 * option, cast to NotifyType, and its hour. The *HourValue properties show each stored hour as a
 * time on today's date for editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;

using ValviVik.PrireZa.BOL.Util;
using System.Reflection;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers.Requests
{
    [Serializable]
    public class EmailNotificationOptions : TransactionableObject<EmailNotificationOptions>
    {
        /// <summary>
        /// Used with the EmployeeSettings source type and the employee ID to locate the stored
        /// dictionary, both when fetching and when saving.
        /// </summary>
        const string IMAGE_NAME = "REQUESTOPTIONS";

        #region Properties

        /// <summary>
        /// Each event has an Option, holding a NotifyType as an int, and an Hour, holding 0 to 23.
        /// Fetch and Update rely on these registered names being the dictionary keys.
        /// </summary>
        private static PropertyInfo<int> RouteNotifyOptionProperty = RegisterProperty<int>(p => p.RouteNotifyOption);
        public int RouteNotifyOption
        {
            get { return GetProperty<int>(RouteNotifyOptionProperty); }
            set { SetProperty<int>(RouteNotifyOptionProperty, value); }
        }

        private static PropertyInfo<int> RouteNotifyHourProperty = RegisterProperty<int>(p => p.RouteNotifyHour);
        public int RouteNotifyHour
        {
            get { return GetProperty<int>(RouteNotifyHourProperty); }
            set { SetProperty<int>(RouteNotifyHourProperty, value); }
        }

        private static PropertyInfo<int> CloseNotifyOptionProperty = RegisterProperty<int>(p => p.CloseNotifyOption);
        public int CloseNotifyOption
        {
            get { return GetProperty<int>(CloseNotifyOptionProperty); }
            set { SetProperty<int>(CloseNotifyOptionProperty, value); }
        }

        private static PropertyInfo<int> CloseNotifyHourProperty = RegisterProperty<int>(p => p.CloseNotifyHour);
        public int CloseNotifyHour
        {
            get { return GetProperty<int>(CloseNotifyHourProperty); }
            set { SetProperty<int>(CloseNotifyHourProperty, value); }
        }

        private static PropertyInfo<int> RejectNotifyOptionProperty = RegisterProperty<int>(p => p.RejectNotifyOption);
        public int RejectNotifyOption
        {
            get { return GetProperty<int>(RejectNotifyOptionProperty); }
            set { SetProperty<int>(RejectNotifyOptionProperty, value); }
        }

        private static PropertyInfo<int> RejectNotifyHourProperty = RegisterProperty<int>(p => p.RejectNotifyHour);
        public int RejectNotifyHour
        {
            get { return GetProperty<int>(RejectNotifyHourProperty); }
            set { SetProperty<int>(RejectNotifyHourProperty, value); }
        }

        private static PropertyInfo<int> DeferNotifyOptionProperty = RegisterProperty<int>(p => p.DeferNotifyOption);
        public int DeferNotifyOption
        {
            get { return GetProperty<int>(DeferNotifyOptionProperty); }
            set { SetProperty<int>(DeferNotifyOptionProperty, value); }
        }

        private static PropertyInfo<int> DeferNotifyHourProperty = RegisterProperty<int>(p => p.DeferNotifyHour);
        public int DeferNotifyHour
        {
            get { return GetProperty<int>(DeferNotifyHourProperty); }
            set { SetProperty<int>(DeferNotifyHourProperty, value); }
        }

        private static PropertyInfo<int> ReceiveNotifyOptionProperty = RegisterProperty<int>(p => p.ReceiveNotifyOption);
        public int ReceiveNotifyOption
        {
            get { return GetProperty<int>(ReceiveNotifyOptionProperty); }
            set { SetProperty<int>(ReceiveNotifyOptionProperty, value); }
        }

        private static PropertyInfo<int> ReceiveNotifyHourProperty = RegisterProperty<int>(p => p.ReceiveNotifyHour);
        public int ReceiveNotifyHour
        {
            get { return GetProperty<int>(ReceiveNotifyHourProperty); }
            set { SetProperty<int>(ReceiveNotifyHourProperty, value); }
        }

        private static PropertyInfo<int> ReleaseNotifyOptionProperty = RegisterProperty<int>(p => p.ReleaseNotifyOption);
        public int ReleaseNotifyOption
        {
            get { return GetProperty<int>(ReleaseNotifyOptionProperty); }
            set { SetProperty<int>(ReleaseNotifyOptionProperty, value); }
        }

        private static PropertyInfo<int> ReleaseNotifyHourProperty = RegisterProperty<int>(p => p.ReleaseNotifyHour);
        public int ReleaseNotifyHour
        {
            get { return GetProperty<int>(ReleaseNotifyHourProperty); }
            set { SetProperty<int>(ReleaseNotifyHourProperty, value); }
        }

        /// <summary>
        /// Builds a time of day on today's date; for example 14 gives today at 14:00, and 25 would
        /// roll over into 01:00 tomorrow.
        /// </summary>
        public static DateTime GetTime(int Time)
        {
            return DateTime.Today.AddHours(Time);
        }

        /// <summary>
        /// Keeps only the hour, so minutes are dropped: 14:45 is stored as 14.
        /// </summary>
        public static int SetTime(DateTime Time)
        {
            return ((DateTime)Time).Hour;
        }
        #endregion

        #region Dynamic Properties

        /// <summary>
        /// Only Rejected and Closed request statuses have settings; any other status gives (none,
        /// 0), meaning no notification. The route settings are not read by either overload.
        /// </summary>
        public KeyValuePair<NotifyType, int> GetNotificationType(Request.Status status)
        {
            switch (status)
            {
                case Request.Status.Rejected:
                    return new KeyValuePair<NotifyType,int>((NotifyType)RejectNotifyOption, RejectNotifyHour);
                case Request.Status.Closed:
                    return new KeyValuePair<NotifyType, int>((NotifyType)CloseNotifyOption, CloseNotifyHour);
                default:
                    return new KeyValuePair<NotifyType, int>(NotifyType.none, 0);
            }
        }

        /// <summary>
        /// Several detail statuses share one setting: UnresolvedRejected and Rejected use the
        /// reject pair, and PartiallyComplete and Complete use the receive pair.
        /// </summary>
        public KeyValuePair<NotifyType, int> GetNotificationType(RequestDetail.Status status)
        {
            switch (status)
            {
                case RequestDetail.Status.UnresolvedRejected:
                case RequestDetail.Status.Rejected:
                    return new KeyValuePair<NotifyType, int>((NotifyType)RejectNotifyOption, RejectNotifyHour);
                case RequestDetail.Status.Closed:
                    return new KeyValuePair<NotifyType, int>((NotifyType)CloseNotifyOption, CloseNotifyHour);
                case RequestDetail.Status.Deferred:
                    return new KeyValuePair<NotifyType, int>((NotifyType)DeferNotifyOption, DeferNotifyHour);
                case RequestDetail.Status.Released:
                    return new KeyValuePair<NotifyType, int>((NotifyType)ReleaseNotifyOption, ReleaseNotifyHour);
                case RequestDetail.Status.PartiallyComplete:
                case RequestDetail.Status.Complete:
                    return new KeyValuePair<NotifyType, int>((NotifyType)ReceiveNotifyOption, ReceiveNotifyHour);
                default:
                    return new KeyValuePair<NotifyType, int>(NotifyType.none, 0);
            }
        }

        /// <summary>
        /// The getter rebuilds the time from the stored hour on each read, so only the hour
        /// survives a round trip through the setter.
        /// </summary>
        public DateTime RouteNotifyHourValue
        {
            get { return GetTime(RouteNotifyHour); }
            set
            {
                // The comparison uses the full time, so choosing 14:30 when 14:00 is stored stores
                // 14 again but still raises the change notification.
                if (value != this.RouteNotifyHourValue)
                {
                    RouteNotifyHour = SetTime(value);
                    PropertyHasChanged("RouteNotifyHourValue");
                }
            }
        }

        public DateTime CloseNotifyHourValue
        {
            get { return GetTime(CloseNotifyHour); }
            set
            {
                if (value != this.CloseNotifyHourValue)
                {
                    CloseNotifyHour = SetTime(value);
                    PropertyHasChanged("CloseNotifyHourValue");
                }
            }
        }

        public DateTime ReleaseNotifyHourValue
        {
            get { return GetTime(ReleaseNotifyHour); }
            set
            {
                if (value != this.ReleaseNotifyHourValue)
                {
                    ReleaseNotifyHour = SetTime(value);
                    PropertyHasChanged("ReleaseNotifyHourValue");
                }
            }
        }

        public DateTime RejectNotifyHourValue
        {
            get { return GetTime(RejectNotifyHour); }
            set
            {
                if (value != this.RejectNotifyHourValue)
                {
                    RejectNotifyHour = SetTime(value);
                    PropertyHasChanged("RejectNotifyHourValue");
                }
            }
        }

        public DateTime ReceiveNotifyHourValue
        {
            get { return GetTime(ReceiveNotifyHour); }
            set
            {
                if (value != this.ReceiveNotifyHourValue)
                {
                    ReceiveNotifyHour = SetTime(value);
                    PropertyHasChanged("ReceiveNotifyHourValue");
                }
            }
        }

        public DateTime DeferNotifyHourValue
        {
            get { return GetTime(DeferNotifyHour); }
            set
            {
                if (value != this.DeferNotifyHourValue)
                {
                    DeferNotifyHour = SetTime(value);
                    PropertyHasChanged("DeferNotifyHourValue");
                }
            }
        }
        #endregion

        [Serializable]
        public class Criteria
        {
            public Criteria(string employeeID)
            {
                this.EmployeeID = employeeID;
            }

            public string EmployeeID { get; protected set; }
        }

        protected EmailNotificationOptions()
        {
            DisableIEditableObject = true;
        }

        /// <summary>
        /// Stored options are cast to this enum, so 0 is none (also the default for missing
        /// values), 1 immediate, 2 hourly and 3 daily.
        /// </summary>
        public enum NotifyType
        {
            none,
            immediate,
            hourly,
            daily
        }

        /// <summary>
        /// The dictionary read in DataPortal_Fetch is kept so DataPortal_Update can write into it.
        /// Objects therefore have to come from Get before they are saved.
        /// </summary>
        private BinaryImageDictionary _data = null;
        private string _employeeID;

        /// <summary>
        /// The employee ID passes through Criteria to DataPortal_Fetch, which also keeps it as the
        /// save key.
        /// </summary>
        public static EmailNotificationOptions Get(string employeeID)
        {
            return DataPortal.Fetch<EmailNotificationOptions>(new Criteria(employeeID));
        }

        protected override bool TokenRequired { get { return false; } }

        /// <summary>
        /// Any other criteria type loads nothing and leaves _data unset.
        /// </summary>
        protected override void DataPortal_Fetch(object criteria)
        {
            if (criteria is Criteria)
            {
                this._employeeID = ((Criteria)criteria).EmployeeID;
                BinaryImageDictionary d = BinaryImageDictionary.Get(
                            BinaryImage.ImageSourceTypes.EmployeeSettings,
                            this._employeeID,
                            EmailNotificationOptions.IMAGE_NAME);
                _data = d;
                // Each property is loaded even when its key is absent or null, defaulting to 0, so
                // a new employee gets option none and hour 0 for every event.
                foreach (IPropertyInfo property in FieldManager.GetRegisteredProperties())
                {
                    if (d.Contains(property.Name))
                    {
                        if (d[property.Name] != null)
                        {
                            // This unboxing cast needs the stored object to be a boxed int; any
                            // other type throws InvalidCastException.
                            this.LoadProperty(property, (int)d[property.Name]);
                        }
                        else
                        {
                            this.LoadProperty(property, 0);
                        }
                    }
                    else
                    {
                        this.LoadProperty(property, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Entries in the dictionary that are not registered properties are left as they are, and
        /// the whole image is saved again.
        /// </summary>
        protected override void DataPortal_Update()
        {
            foreach (IPropertyInfo property in FieldManager.GetRegisteredProperties())
            {
                // The properties are ints, so ReadProperty returns a boxed value, and each
                // registered property is written back.
                if (this.ReadProperty(property) != null) { _data[property.Name] = this.ReadProperty(property); }
            }
            _data.Save(BinaryImage.ImageSourceTypes.EmployeeSettings, this._employeeID, EmailNotificationOptions.IMAGE_NAME);
        }
    }
}
