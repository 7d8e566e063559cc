/*
 * Keeps one employee's queue of pending request email notifications, stored as a named binary
 * image under that employee. Get loads it through the data portal, and LoadFrom builds it from an
 * image already in hand; both paths go through Initialize, which keeps the image dictionary in
 * _data and fetches the child list from it. The Add methods queue at most one notification per
 * status history number, each with a computed release time, and ExtractPendingNotifications takes
 * out the ones that are due. Update writes the list back into _data and saves the image, stamping
 * it with the earliest pending release time. Initialize has to run before Update or any Add
 * method, since they rely on _data and the list it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.Data;
using Csla;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers.Requests;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Diagnostics;

namespace ValviVik.PrireZa.BOL.Managers.Requests
{
    [Serializable()]
    public class EmailNotificationSet : TransactionableObject<EmailNotificationSet>
    {
        /// <summary>
        /// Image name that, together with the Employee source type and EmployeeID, locates the
        /// stored data both when fetching and when saving.
        /// </summary>
        private const string IMAGE_NAME = "REQUESTNOTIFICATIONS";

        #region Business Methods

        private static PropertyInfo<string> EmployeeIDProperty = RegisterProperty<string>(new PropertyInfo<string>("EmployeeID"));
        public string EmployeeID
        {
            get { return GetProperty(EmployeeIDProperty); }
            set { SetProperty(EmployeeIDProperty, value); }
        }

        private static PropertyInfo<EmailNotificationList> NotificationListProperty = RegisterProperty<EmailNotificationList>(new PropertyInfo<EmailNotificationList>("NotificationList"));
        public EmailNotificationList NotificationList
        {
            get { return GetProperty(NotificationListProperty); }
        }

        /// <summary>
        /// Dictionary the child list is read from and written to. It is set only in Initialize, and
        /// Update uses it to save.
        /// </summary>
        private BinaryImageDictionary _data;

        #endregion

        #region Factory Methods

        protected EmailNotificationSet()
        {
            // Prevent direct creation
            DisableIEditableObject = true;
        }

        public static EmailNotificationSet Get(string employeeID)
        {
            return DataPortal.Fetch<EmailNotificationSet>(new Criteria(employeeID));
        }

        public static EmailNotificationSet LoadFrom(BinaryImage bi)
        {
            // When the stored dictionary carries no employee id, the id is taken from the image
            // itself, so that Update saves back under the same employee.
            var l = LoadFrom(BinaryImageDictionary<BinaryImage, BinaryImageDictionary>.Get(bi));
            if (string.IsNullOrEmpty(l.EmployeeID))
            {
                l.LoadProperty(EmployeeIDProperty, bi.EmployeeID);
            }
            return l;
        }

        public static EmailNotificationSet LoadFrom(BinaryImageDictionary bi)
        {
            var l = Create();

            // Initialize loads the list from the given dictionary. MarkOld then flags the object
            // as existing and unchanged, because its content came from stored data.
            l.Initialize(bi);
            l.MarkOld();

            return l;
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            // Other criteria types are ignored, which leaves _data unset and the list unloaded.
            if (criteria is Criteria)
            {
                this.EmployeeID = ((Criteria)criteria).EmployeeID;
                var bi = BinaryImageDictionary<BinaryImage, BinaryImageDictionary>.Get(BinaryImage.ImageSourceTypes.Employee, this.EmployeeID, IMAGE_NAME);
                Initialize(bi);
            }
        }

        [Serializable()]
        public class Criteria
        {
            public string EmployeeID { get; protected set; }

            public Criteria(string employeeID)
            {
                this.EmployeeID = employeeID;
            }
        }

        private void Initialize(BinaryImageDictionary bid)
        {
            _data = bid;
            // The child list is read from the dictionary under the property's own name as the key,
            // and Update writes it back under the same key.
            this.LoadProperty(NotificationListProperty, DataPortal.FetchChild<EmailNotificationList>(new object[] { _data, NotificationListProperty.Name }));
        }

        public override void Update(TransactionContext transaction)
        {
            // The child update runs first so that _data holds the list's current contents. When
            // the list is empty, the dictionary is cleared, but the image is still saved, with a
            // null next date.
            DataPortal.UpdateChild(NotificationList, new object[] { _data, NotificationListProperty.Name });

            if (NotificationList.Count == 0)
            {
                _data.Clear();
                if (StaticLogger<Debug>.IsDebugEnabled)
                {
                    StaticLogger<Debug>.LogDebug("EmailNotificationSet: No pending notifications for {0}", EmployeeID);
                }
            }

            // Earliest release time among the pending notifications, stored as the saved image's
            // DateCreated. For example, release times of 10:05 and 09:30 give 09:30; an empty list
            // gives null.
            var nextDate = this.GetNextProcessDate();
            _data.Save(BinaryImage.ImageSourceTypes.Employee, EmployeeID, IMAGE_NAME, string.Empty, bi => bi.DateCreated = nextDate);

            if (NotificationList.Count > 0)
            {
                if (StaticLogger<Debug>.IsDebugEnabled)
                {
                    StaticLogger<Debug>.LogDebug("EmailNotificationSet: {0} pending notifications for {1}. Next notification at {2}", NotificationList.Count, EmployeeID, nextDate.HasValue ? nextDate.Value.ToString("G") : "(null)");
                }
            }
        }

        /// <summary>
        /// Linear scan for the smallest ReleaseTime. The null start value means the first item is
        /// always taken before any comparison is made.
        /// </summary>
        private DateTime? GetNextProcessDate()
        {
            DateTime? retVal = null;
            if (this.NotificationList.Count > 0)
            {
                foreach (var n in this.NotificationList)
                {
                    if (retVal == null || n.ReleaseTime < retVal)
                    {
                        retVal = n.ReleaseTime;
                    }
                }
            }

            return retVal;
        }

        public EmailNotification AddRouteNotification(Request request, RequestStatusHistory status, int notifyOption, int notifyHour)
        {
            // Notifications are unique per ReqStatHistoryNo. If a match exists, it is returned
            // unchanged, keeping its original message and release time, so a repeated call adds
            // nothing.
            var notification = NotificationList.FirstOrDefault(x => x.ReqStatHistoryNo == status.ReqStatHistoryNo);
            if (notification == null)
            {
                notification = this.NotificationList.AddNew();
                notification.EmployeeID = this.EmployeeID;
                notification.Message = string.Format("{0}: Request #{1}, {2} routed to {3} - {4} by {5} - {6}", status.ReqStatusDate, request.ReqNo, request.PrimaryDescription, status.ReqStatAssignedToID, status.ReqStatAssignedToName, status.ReqStatEmployeeID, status.ReqStatEmployeeName);
                // notifyOption is cast straight to NotifyType. Any value other than immediate,
                // daily or hourly makes GetReleaseTime throw ArgumentException.
                notification.NotifyType = (EmailNotificationOptions.NotifyType)notifyOption;
                notification.ReleaseTime = this.GetReleaseTime(notification.NotifyType, notifyHour);
                notification.ReqStatHistoryNo = status.ReqStatHistoryNo;
                notification.ReqNo = status.ReqNo;
                // A missing detail number is stored as 0.
                notification.ReqDetNo = status.ReqDetNo.GetValueOrDefault(0);

                if (StaticLogger<Debug>.IsDebugEnabled)
                {
                    StaticLogger<Debug>.LogDebug("AddRouteNotification: {0} ({1})", notification.Message, notification.ReqStatHistoryNo);
                }
            }

            return notification;
        }

        /// <summary>
        /// Daily with notifyHour 8 gives: at 07:30, today 08:00; at 08:00:30, still today 08:00,
        /// because 08:00 is not before 07:59:30; at 09:00, tomorrow 08:00. Hourly at 10:00:40 gives
        /// 10:00, and at 10:20 gives 11:00. The one-minute tolerance keeps a slot that has only
        /// just passed instead of pushing it a full period ahead. A notifyHour outside 0 to 23
        /// makes the DateTime constructor throw.
        /// </summary>
        private DateTime GetReleaseTime(EmailNotificationOptions.NotifyType notifyType, int notifyHour)
        {
            if (notifyType == EmailNotificationOptions.NotifyType.immediate)
            {
                return DateTimeHelper.Now.AddMinutes(3);        // Send model allow maximum of 2 minutes back date --> 1 minutes grace
            }
            else if (notifyType == EmailNotificationOptions.NotifyType.daily)
            {
                var now = DateTimeHelper.Now;
                var releaseDate = new DateTime(now.Year, now.Month, now.Day, notifyHour, 0, 0);
                if (releaseDate < now.AddMinutes(-1))
                    return releaseDate.AddDays(1);
                else
                    return releaseDate;
            }
            else if (notifyType == EmailNotificationOptions.NotifyType.hourly)
            {
                var now = DateTimeHelper.Now;
                var releaseDate = new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0);
                if (releaseDate < now.AddMinutes(-1))
                    return releaseDate.AddHours(1);
                else
                    return releaseDate;
            }
            else
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Same deduplication and release-time rules as AddRouteNotification. The message includes
        /// who made the change only when the status carries an employee id.
        /// </summary>
        public EmailNotification AddStatusNotification(Request request, RequestStatusHistory status, int notifyOption, int notifyHour)
        {
            var notification = NotificationList.FirstOrDefault(x => x.ReqStatHistoryNo == status.ReqStatHistoryNo);
            if (notification == null)
            {
                notification = this.NotificationList.AddNew();
                notification.EmployeeID = this.EmployeeID;

                if (string.IsNullOrEmpty(status.ReqStatEmployeeID))
                {
                    notification.Message = string.Format("{0}: Request #{1}, {2} changed to status '{3}'", status.ReqStatusDate, request.ReqNo, request.PrimaryDescription, RequestStatusList.GetDescription(status.ReqStatusNo));
                }
                else
                {
                    notification.Message = string.Format("{0}: Request #{1}, {2} changed to status '{3}' by {4} - {5}'", status.ReqStatusDate, request.ReqNo, request.PrimaryDescription, RequestStatusList.GetDescription(status.ReqStatusNo), status.ReqStatEmployeeID, status.ReqStatEmployeeName);
                }
                notification.NotifyType = (EmailNotificationOptions.NotifyType)notifyOption;
                notification.ReleaseTime = this.GetReleaseTime(notification.NotifyType, notifyHour);
                notification.ReqStatHistoryNo = status.ReqStatHistoryNo;
                notification.ReqNo = status.ReqNo;
                notification.ReqDetNo = status.ReqDetNo.GetValueOrDefault(0);

                if (StaticLogger<Debug>.IsDebugEnabled)
                {
                    StaticLogger<Debug>.LogDebug("AddStatusNotification: {0} ({1})", notification.Message, notification.ReqStatHistoryNo);
                }
            }

            return notification;
        }

        /// <summary>
        /// Detail variant of AddStatusNotification. The message shows the detail number and the
        /// parent request number, with the request number passed last in the argument list. The
        /// status text comes from the detail status list, using 0 when ReqDetStatusNo is null.
        /// </summary>
        public EmailNotification AddDetailStatusNotification(RequestDetail request, RequestStatusHistory status, int notifyOption, int notifyHour)
        {
            var notification = NotificationList.FirstOrDefault(x => x.ReqStatHistoryNo == status.ReqStatHistoryNo);
            if (notification == null)
            {
                notification = this.NotificationList.AddNew();
                notification.EmployeeID = this.EmployeeID;

                if (string.IsNullOrEmpty(status.ReqStatEmployeeID))
                {
                    notification.Message = string.Format("{0}: Request #{4} Request Detail #{1}, {2} changed to status '{3}'", status.ReqStatusDate, request.ReqDetNo, request.PrimaryDescription, RequestDetailStatusList.GetDescription(status.ReqDetStatusNo.GetValueOrDefault(0)), request.ReqNo);
                }
                else
                {
                    notification.Message = string.Format("{0}: Request #{6} Request Detail #{1}, {2} changed to status '{3}' by {4} - {5}'", status.ReqStatusDate, request.ReqDetNo, request.PrimaryDescription, RequestDetailStatusList.GetDescription(status.ReqDetStatusNo.GetValueOrDefault(0)), status.ReqStatEmployeeID, status.ReqStatEmployeeName, request.ReqNo);
                }
                notification.NotifyType = (EmailNotificationOptions.NotifyType)notifyOption;
                notification.ReleaseTime = this.GetReleaseTime(notification.NotifyType, notifyHour);
                notification.ReqStatHistoryNo = status.ReqStatHistoryNo;
                notification.ReqNo = status.ReqNo;
                notification.ReqDetNo = status.ReqDetNo.GetValueOrDefault(0);

                if (StaticLogger<Debug>.IsDebugEnabled)
                {
                    StaticLogger<Debug>.LogDebug("AddDetailStatusNotification: {0} ({1})", notification.Message, notification.ReqStatHistoryNo);
                }
            }

            return notification;
        }

        /// <summary>
        /// Return a list with the pending notifications
        /// </summary>
        /// <param name="bRemove">If true, remove it from the list (will commit update on Save())</param>
        /// <returns></returns>
        public List<EmailNotification> ExtractPendingNotifications(bool bRemove)
        {
            var retVal = new List<EmailNotification>();

            var now = DateTimeHelper.Now;
            // Walking backward lets RemoveAt(i) shift only items already visited, so no item is
            // skipped.
            for (int i = this.NotificationList.Count - 1; i >= 0; i--)
            {
                var n = this.NotificationList[i];
                // For example, an item due 8 seconds from now is extracted, while one due 15
                // seconds from now stays in the list.
                if (n.ReleaseTime <= now.AddSeconds(10))    // Send message immediately even if release time is few seconds ahead
                {
                    retVal.Add(n);
                    if (bRemove)
                    {
                        this.NotificationList.RemoveAt(i);
                    }
                    if (StaticLogger<Debug>.IsDebugEnabled)
                    {
                        StaticLogger<Debug>.LogDebug("Extracting notification: {0} ({1})", n.Message, n.ReqStatHistoryNo);
                    }
                }
            }

            // Sorts by ReqNo, then ReqDetNo, then ReqStatHistoryNo. This groups each request's
            // notifications in history order, whatever order the backward scan collected them in.
            retVal.Sort((x, y) =>
                            {
                                var diff = x.ReqNo.CompareTo(y.ReqNo);
                                if (diff == 0)
                                {
                                    diff = x.ReqDetNo.CompareTo(y.ReqDetNo);
                                    if (diff == 0)
                                    {
                                        diff = x.ReqStatHistoryNo.CompareTo(y.ReqStatHistoryNo);
                                    }
                                }
                                return diff;
                            });

            return retVal;
        }

        #endregion
    }
}
