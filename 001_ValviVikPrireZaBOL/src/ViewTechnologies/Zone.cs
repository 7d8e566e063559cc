/*
 * Represents a zone and its region as a JSON data contract, and deletes the zone on the remote
 * zones service by id.
 */
using System;

using System.Net;
using System.IO;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace ValviVik.PrireZa.BOL.ViewTechnologies
{
    [DataContract]
    public class Zone
    {
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string id { get; set; }
        [DataMember]
        public string regionId { get; set; }
        [DataMember]
        public string regionName { get; set; }

        public void Delete()
        {
            Zone[] zoneList = new Zone[] { this };

            // The zone id is appended to the fixed zones endpoint; a null id targets the endpoint
            // itself.
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(new Uri("http://203.0.113.10:8111/mantis-rest/api/zones/" + id));
            req.Method = "DELETE";
            req.ContentType = "application/json; charset=utf-8";

            try
            {
                using (var response = req.GetResponse())
                {
                    Console.WriteLine(response.ToString());
                }
            }
            catch (Exception e)
            {
                // Errors are logged to the console and rethrown.
                Console.WriteLine(e.Message);
                throw;
            }
        }
    }
}
