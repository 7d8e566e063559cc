using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.CMLockAPI
{
    public class BoxLockAPIClient
    {
        /// <summary>
        /// Logger of the lock service client.
        /// </summary>
        private class Logger : ValviVik.PrireZa.Util.StaticLogger<Logger> { }

        /// <summary>
        /// One field is shared by every request method. Each method assigns a fresh WebClient here
        /// and disposes it at the end of its using block, so the instance is not safe for
        /// concurrent calls.
        /// </summary>
        WebClient client;
        private string api_key = string.Empty;
        private string boxLockEndpoint = string.Empty;

        /// <summary>
        /// CMLock Communication Type
        /// </summary>
        public enum ActivityType
        {
            /// <summary>
            /// If a user scans a package barcode to place inside the box. when value = 1
            /// </summary>
            Package_Delivery_ = 1,

            /// <summary>
            /// If a user scans their own user_barcode. when value = 2
            /// </summary>
            User_Barcode_Scan = 2,
            
            /// <summary>
            /// if a user gets unlocked through hyperlock — bluetooth (user must be on premise). when value = 3
            /// </summary>
            Unlock_over_Bluetooth = 3,

            /// <summary>
            /// If a master barcode gets scanned. when value = 4
            /// </summary>
            Master_Barcode_Scan = 4,

            /// <summary>
            /// If a user gets added to a Lock / OrganizationLocation. when value = 5
            /// </summary>
            User_Added_to_Account = 5,

            /// <summary>
            /// If battery is low. when value = 6
            /// </summary>
            Battery_Issue = 6,

            /// <summary>
            /// If wifi goes off with the box. when value = 7
            /// </summary>
            Wifi_Issue = 7,

            /// <summary>
            /// If the bolt has an operational issue (such as if it is stuck / unresponsive). when value = 8
            /// </summary>
            Lock_Issue = 8,

            /// <summary>
            /// If user scans a package barcode that do not exist in the Lock. when value = 9
            /// </summary>
            Unrecognized_PackageorBarcode_Scanned = 9,

            /// <summary>
            /// If a user scans their own package barcode, but our system shows the package isn’t qualified for the stage of “Out for delivery”. when value = 10
            /// </summary>
            Own_Package_Scanned_When_Not_Out_for_Delivery = 10,

            /// <summary>
            /// If a user scans their own package barcode, but our system shows the package has already been delivered. when value = 11
            /// </summary>
            Own_Package_Scanned_When_Already_Delivered = 11,

            /// <summary>
            /// If a user scans a package barcode that has been expired. when value = 12
            /// </summary>
            Expired_Barcode_Scanned = 12,

            /// <summary>
            /// If a box gets unlocked but did not have permission or was not associated with the box. when value = 13
            /// </summary>
            Unauthorized_Unlock_Attempt = 13,

            /// <summary>
            /// When a lock is closed. when value = 14
            /// </summary>
            Lock_Closed = 14,

            /// <summary>
            /// If a user presses the button but doesn’t have any packages in the box (24 hour window). when value = 15
            /// </summary>
            Expired_Press_Unlock_Access = 15,

            /// <summary>
            /// If someone presses the button to access their packages (see below). when value = 16
            /// </summary>
            Successful_Press_Unlock = 16,

            /// <summary>
            /// with a summary of the package ID and the current status of the package. when value = 17
            /// </summary>
            Status_Update = 17,

            /// <summary>
            /// If Parsyl gets triggered for a package inside the box. when value = 18
            /// </summary>
            Parsyl_Update = 18,

            /// <summary>
            /// Sets the lock to already connected (POST /lock/control/ack-already-connected) when value = 19
            /// </summary>
            Lock_Already_Connected = 19,

            /// <summary>
            /// Use when calling PUT /lock/ack-add to set that the user in the business app has acknowledged the lock has been added 
            /// and they've been redirected to the correct screen to scan package barcodes. when value = 20
            /// </summary>
            Lock_Added = 20,
        }

        /// <summary>
        /// CMLock
        /// </summary>
        /// <param name="api_key"></param>
        /// <param name="endpoint"></param>
        public BoxLockAPIClient(string api_key, string endpoint)
        {
            // Both values are stored as given. Every request URL is built by appending a path to
            // the endpoint, so the endpoint should carry no trailing slash.
            this.api_key = api_key;
            this.boxLockEndpoint = endpoint;
        }

        /// <summary>
        /// Send HTTP 
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string Send(string url) 
        {
            StreamReader sr;
            try
            {
                sr = new StreamReader(client.OpenRead(url));
                // The headers are cleared right after the request is opened, so the API key added
                // by the caller covers only this one request.
                client.Headers.Clear();

            }
            catch (Exception ex)
            {
                sr = null;
                // The failure is logged at debug level and then rethrown to the caller.
                Logger.LogDebug("Error on API Send: " + ex.Message);
                throw;
            }

            // This point is reached only when the open succeeded, so sr is set.
            return sr.ReadToEnd();
        }

        /// <summary>
        /// GetBoxLockUser
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public User GetBoxLockUser(string id)
        {
            using (client = new WebClient())
            {
                // The id is inserted without URL encoding, so reserved characters in it change the
                // path that is requested.
                string url = boxLockEndpoint +
                    string.Format("/user/v2/control/users/{0}", id);

                // The key must be added after the WebClient is created, because Send clears the
                // headers once each request has been opened.
                client.Headers.Add("X-API-Key", api_key);

                return JsonConvert.DeserializeObject<User>(Send(url));
            }
        }

        /// <summary>
        /// GetBoxLockById
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Lock GetBoxLockById(int id)
        {
            using (client = new WebClient())
            {
                string url = boxLockEndpoint +
                    string.Format("/lock/v2/control/locks/{0}", id);

                client.Headers.Add("X-API-Key", api_key);

                return JsonConvert.DeserializeObject<Lock>(Send(url));
            }
        }

        /// <summary>
        /// GetBoxLocks
        /// </summary>
        /// <returns></returns>
        public List<Lock> GetBoxLocks()
        {
            using (client = new WebClient())
            {
                string url = boxLockEndpoint +
                    string.Format("/lock/v2/control/locks");

                client.Headers.Add("X-API-Key", api_key);

                // Only the data list of the wrapper object is returned. A JSON null body makes the
                // deserialized wrapper null and this access throws.
                return JsonConvert.DeserializeObject<Locks>(Send(url)).data;
            }
        }

        /// <summary>
        /// GetBoxLockActivities
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Activities GetBoxLockActivities(int id)
        {
            using (client = new WebClient())
            {
                string url = boxLockEndpoint +
                    string.Format("/lock/v2/control/locks/{0}/activities/", id);

                client.Headers.Add("X-API-Key", api_key);

                return JsonConvert.DeserializeObject<Activities>(Send(url));
            }
        }

        /// <summary>
        /// GetBoxLockActivitiesByActivityTypes <see href="https://developers.boxlock.tech/api/activities/#tag/Activities-Control/operation/BoxLockService_GetActivities">Activity Types</see>
        /// </summary>
        /// <param name="id"></param>
        /// <param name="activityCodes"></param>
        /// <returns></returns>
        public List<Activity> GetBoxLockActivitiesByActivityTypes(string id, ActivityType[] activityCodes)
        {
            using (client = new WebClient())
            {
                string url = boxLockEndpoint +
                    string.Format("/lock/v2/control/locks/{0}/activities/?activityType=in:{1}",
                    id, 
                    string.Join(",", Array.ConvertAll(activityCodes, a => (int)a)));

                client.Headers.Add("X-API-Key", api_key);

                return JsonConvert.DeserializeObject<Activities>(Send(url)).data;
            }
        }

        /// <summary>
        /// GetBoxLockActivitiesByActivityTypes <see href="https://developers.boxlock.tech/api/activities/#tag/Activities-Control/operation/BoxLockService_GetActivities">Activity Types</see>
        /// </summary>
        /// <param name="id"></param>
        /// <param name="activityCodes"></param>
        /// <returns></returns>
        public List<Activity> GetBoxLockActivitiesByActivityTypes(string id, int[] activityCodes)
        {
            using (client = new WebClient())
            {
                string url = boxLockEndpoint + string.Format("/lock/v2/control/locks/{0}/activities/?activityType=in:{1}",
                                                                                        id,
                                                                                        string.Join(",", activityCodes));

                client.Headers.Add("X-API-Key", api_key);

                return JsonConvert.DeserializeObject<Activities>(Send(url)).data;
            }
        }

        /// <summary>
        /// Returns email from User ID
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string getEmail(string userId)
        {
            // A null user from deserialization makes this throw rather than return null.
            return GetBoxLockUser(userId).email;
        }
    }

    /// <summary>
    /// User
    /// </summary>
    public class User
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// uid
        /// </summary>
        public string uid { get; set; }

        /// <summary>
        /// name
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// email
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// phone
        /// </summary>
        public object phone { get; set; }

        /// <summary>
        /// role
        /// </summary>
        public int role { get; set; }

        /// <summary>
        /// session
        /// </summary>
        public object session { get; set; }

        /// <summary>
        /// address1
        /// </summary>
        public string address1 { get; set; }

        /// <summary>
        /// address2
        /// </summary>
        public object address2 { get; set; }
        /// <summary>
        /// zip
        /// </summary>
        public string zip { get; set; }

        /// <summary>
        /// businessUser
        /// </summary>
        public bool businessUser { get; set; }

        /// <summary>
        /// isDefaultEssUser
        /// </summary>
        public bool isDefaultEssUser { get; set; }

        /// <summary>
        /// organizationId
        /// </summary>
        public string organizationId { get; set; }

        /// <summary>
        /// locationId
        /// </summary>
        public string locationId { get; set; }

        /// <summary>
        /// cognitoId
        /// </summary>
        public object cognitoId { get; set; }

        /// <summary>
        /// customWebhookUrl
        /// </summary>
        public string customWebhookUrl { get; set; }


        /// <summary>
        /// createdAt
        /// </summary>
        public DateTime createdAt { get; set; }

        /// <summary>
        /// updatedAt
        /// </summary>
        public DateTime updatedAt { get; set; }

        /// <summary>
        /// organization_id
        /// </summary>
        public string organization_id { get; set; }

        /// <summary>
        /// location_id
        /// </summary>
        public string location_id { get; set; }
    }

    /// <summary>
    /// Users
    /// </summary>
    public class Users
    {
        /// <summary>
        /// data
        /// </summary>
        public List<User> data { get; set; }
    }

    /// <summary>
    /// Lock
    /// </summary>
    public class Lock
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// name
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// lockId
        /// </summary>
        public string lockId { get; set; }
        /// <summary>
        /// wifiNetwork
        /// </summary>
        public string wifiNetwork { get; set; }
        /// <summary>
        /// masterBarcode
        /// </summary>
        public string masterBarcode { get; set; }
        /// <summary>
        /// userId
        /// </summary>
        public string userId { get; set; }
        /// <summary>
        /// ruid
        /// </summary>
        public string ruid { get; set; }
        /// <summary>
        /// niceName
        /// </summary>
        public string niceName { get; set; }
        /// <summary>
        /// wifiRssi
        /// </summary>
        public int wifiRssi { get; set; }
        /// <summary>
        /// batteryLevel
        /// </summary>
        public int batteryLevel { get; set; }
        /// <summary>
        /// batteryCharging
        /// </summary>
        public int batteryCharging { get; set; }
        /// <summary>
        /// lockOpen
        /// </summary>
        public int lockOpen { get; set; }
        /// <summary>
        /// firmwareVersion
        /// </summary>
        public string firmwareVersion { get; set; }
        /// <summary>
        /// apiMode
        /// </summary>
        public object apiMode { get; set; }
        /// <summary>
        /// organizationId
        /// </summary>
        public string organizationId { get; set; }
        /// <summary>
        /// locationId
        /// </summary>
        public string locationId { get; set; }
        /// <summary>
        /// createdBy
        /// </summary>
        public string createdBy { get; set; }
        /// <summary>
        /// unsafeActionLastPermitted
        /// </summary>
        public object unsafeActionLastPermitted { get; set; }
        /// <summary>
        /// disconnectedNotificationState
        /// </summary>
        public int disconnectedNotificationState { get; set; }
        /// <summary>
        /// disconnectedAt
        /// </summary>
        public DateTime disconnectedAt { get; set; }
        /// <summary>
        /// batteryNotificationSentAt
        /// </summary>
        public object batteryNotificationSentAt { get; set; }
        /// <summary>
        /// lastOpenAt
        /// </summary>
        public object lastOpenAt { get; set; }
        /// <summary>
        /// modemMmc
        /// </summary>
        public object modemMmc { get; set; }
        /// <summary>
        /// modemMnc
        /// </summary>
        public object modemMnc { get; set; }
        /// <summary>
        /// modemCid
        /// </summary>
        public string modemCid { get; set; }
        /// <summary>
        /// modemCcid
        /// </summary>
        public object modemCcid { get; set; }
        /// <summary>
        /// modemLac
        /// </summary>
        public string modemLac { get; set; }
        /// <summary>
        /// modemQuality
        /// </summary>
        public int modemQuality { get; set; }
        /// <summary>
        /// lat
        /// </summary>
        public object lat { get; set; }
        /// <summary>
        /// lng
        /// </summary>
        public object lng { get; set; }
        /// <summary>
        /// externalId
        /// </summary>
        public string externalId { get; set; }
        /// <summary>
        /// capabilities
        /// </summary>
        public string capabilities { get; set; }
        /// <summary>
        /// createdAt
        /// </summary>
        public DateTime createdAt { get; set; }
        /// <summary>
        /// updatedAt
        /// </summary>
        public DateTime updatedAt { get; set; }
        /// <summary>
        /// organization_id
        /// </summary>
        public string organization_id { get; set; }
        /// <summary>
        /// user_id
        /// </summary>
        public string user_id { get; set; }
        /// <summary>
        /// location_id
        /// </summary>
        public string location_id { get; set; }
    }

    /// <summary>
    /// Locks
    /// </summary>
    public class Locks
    {
        /// <summary>
        /// data
        /// </summary>
        public List<Lock> data { get; set; }
    }

    /// <summary>
    /// Activity
    /// </summary>
    public class Activity
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// title
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// activityType
        /// </summary>
        public int activityType { get; set; }

        /// <summary>
        /// details
        /// </summary>
        public object details { get; set; }

        /// <summary>
        /// lockId
        /// </summary>
        public string lockId { get; set; }

        /// <summary>
        /// userId
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// barcodeId
        /// </summary>
        public object barcodeId { get; set; }

        /// <summary>
        /// locationId
        /// </summary>
        public string locationId { get; set; }

        /// <summary>
        /// organizationId
        /// </summary>
        public string organizationId { get; set; }

        /// <summary>
        /// modemMmc
        /// </summary>
        public object modemMmc { get; set; }

        /// <summary>
        /// modemMnc
        /// </summary>
        public object modemMnc { get; set; }

        /// <summary>
        /// modemCid
        /// </summary>
        public string modemCid { get; set; }

        /// <summary>
        /// modemLac
        /// </summary>
        public string modemLac { get; set; }

        /// <summary>
        /// lat
        /// </summary>
        public object lat { get; set; }

        /// <summary>
        /// lng
        /// </summary>
        public object lng { get; set; }

        /// <summary>
        /// additionalData
        /// </summary>
        public object additionalData { get; set; }

        /// <summary>
        /// createdAt
        /// </summary>
        public DateTime createdAt { get; set; }

        /// <summary>
        /// updatedAt
        /// </summary>
        public DateTime updatedAt { get; set; }

        /// <summary>
        /// barcode_id
        /// </summary>
        public object barcode_id { get; set; }

        /// <summary>
        /// lock_id
        /// </summary>
        public string lock_id { get; set; }

        /// <summary>
        /// location_id
        /// </summary>
        public string location_id { get; set; }

        /// <summary>
        /// user_id
        /// </summary>
        public int user_id { get; set; }
    }


    /// <summary>
    /// Activities
    /// </summary>
    public class Activities
    {
        /// <summary>
        /// data
        /// </summary>
        public List<Activity> data { get; set; }
    }

    /// <summary>
    /// NotificationRecord
    /// </summary>
    public class NotificationRecord
    {
        /// <summary>
        /// The process-wide static dictionary is not synchronized, and its entries are never
        /// removed, so it grows by one per distinct uppercased id.
        /// </summary>
        private static Dictionary<string, DateTime> _notifications = new Dictionary<string, DateTime>();

        /// <summary>
        /// SetNotified
        /// </summary>
        /// <param name="id"></param>
        /// <param name="dt"></param>
        public static void SetNotified(string id, DateTime dt)
        {
            // Keys are uppercased, so ids that differ only in case share one entry. A null id
            // throws a NullReferenceException.
            if (_notifications.ContainsKey(id.ToUpper()))
                _notifications[id.ToUpper()] = dt;
            else
                _notifications.Add(id.ToUpper(), dt);
        }

        /// <summary>
        /// IsNotified
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Boolean IsNotified(string id)
        {
            if (_notifications.ContainsKey(id.ToUpper()))
            {
                // The stored time acts as an expiry. The id counts as notified only while that
                // time is now or later in local time, and an entry in the past reads as not
                // notified.
                if (_notifications[id.ToUpper()] >= DateTime.Now)
                { 
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// GetNotificationCount
        /// </summary>
        /// <returns></returns>
        public static int GetNotificationCount()
        {
            // Expired entries are still counted, because they stay in the dictionary.
            return _notifications.Count;
        }

        /// <summary>
        /// GetNotifications
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, DateTime> GetNotifications()
        {
            // The live dictionary is returned, not a copy, so callers can change it and can race
            // with SetNotified.
            return _notifications;
        }

    }

}
