/*
 * Models a ViewTechnologies tag with named attributes and syncs it with a REST service whose base
 * address comes from the VT/Host global setting. Assign serializes the tag as a one-element JSON
 * array and POSTs it to the tags endpoint. Delete sends a DELETE for the tag's id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.ViewTechnologies
{
    [DataContract]
    public class Tag
    {

        /// <summary>
        /// Private, but still serialized because of DataMember.
        /// </summary>
        [DataMember]
        private string tagId;

        [DataMember]
        public List<Attribute> attributes;

        /// <summary>
        /// Not marked DataMember, so it is left out of the JSON.
        /// </summary>
        string m_tagURI;

        public Tag(string _tagId)
        {
            tagId = _tagId;
            attributes = new List<Attribute>();
        }

        public void AddAttribute(string name, string value)
        {
            attributes.Add(new Attribute(name, value));
        }

        public void Assign()
        {
            Tag[] tagArray = new Tag[] { this };

            // The host setting is concatenated directly with "tags", so it must end with a slash
            // for the path to form correctly.
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(new Uri(GlobalSettingsCache.Get("VT", "Host", string.Empty) + "tags"));
            req.Method = "POST";
            req.ContentType = "application/json; charset=utf-8";

            try
            {
                // The body is a JSON array holding this tag, not a bare object.
                DataContractJsonSerializer ser = new DataContractJsonSerializer(tagArray.GetType());
                MemoryStream stream1 = new MemoryStream();
                ser.WriteObject(stream1, tagArray);
                string data = System.Text.Encoding.UTF8.GetString(stream1.ToArray());

                using (var streamWriter = new StreamWriter(req.GetRequestStream()))
                {
                    Console.WriteLine(data);

                    streamWriter.Write(data);
                    streamWriter.Close();

                    try
                    {
                        // A failed response is logged and rethrown here, then caught and logged
                        // again by the outer handler, which does not rethrow, so Assign reports no
                        // failure to its caller.
                        var response = req.GetResponse();
                        response.Close();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                        throw;
                    }
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void LoadTags()
        {
        }
        public void Delete()
        {
            Tag[] tagArray = new Tag[] { this };

            // The tag id is appended as the last path segment.
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(new Uri(GlobalSettingsCache.Get("VT", "Host", string.Empty) + "tags" + "/" + tagId));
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
                // Unlike Assign, Delete passes failures on to the caller after logging them.
                Console.WriteLine(e.Message);
                throw;
            }
        }
    }
}
