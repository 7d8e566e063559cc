/*
 * Builds a zone record tagged with a crib number, then creates it on a remote REST service by
 * posting it as JSON, or removes it there by id. Attribute holds a name/value pair that
 * DataContractJsonSerializer writes as JSON fields. A CribZone starts with two attributes, and
 * more can be appended before Assign is called. Assign posts the zone to the host from
 * GlobalSettingsCache followed by "zones", and Delete sends DELETE to that URL plus "/" and
 * zoneId. Failures are written to the console and rethrown, except an HTTP error response in
 * Assign, which is logged and swallowed.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Linq;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.ViewTechnologies
{
	[DataContract]
	public class Attribute
	{
		[DataMember]
		public string name;
		[DataMember]
		public string value;

		public Attribute (string _name, string _value)
		{
			name = _name;
			value = _value;
		}

	}

	[DataContract]
	public class CribZone
	{
		[DataMember]
		public string zoneId;
		[DataMember]
		public List<Attribute> attributes;
		/// <summary>
		/// Every zone starts with "crib" set to the number as text (7 gives "7") and "vcrib" set to
		/// "true". The list is created first because AddAttribute appends to it.
		/// </summary>
		public CribZone(int _cribNumber, string _zoneId)
		{
			attributes = new List<Attribute> ();
			string V = _cribNumber.ToString ();
			AddAttribute ("crib", V);
			AddAttribute ("vcrib", "true");
			zoneId = _zoneId;
		}

		/// <summary>
		/// Names are not checked, so adding an existing name puts a second entry with that name
		/// into the serialized list.
		/// </summary>
		public void AddAttribute (string _name, string _value)
		{
			attributes.Add (new Attribute(_name,  _value));
		}

		public void Assign()
		{
			// Wrapping the zone in an array makes the posted body a JSON array holding one object.
			CribZone[] cribZones = new CribZone[1] { this };
			// The host setting is joined directly to "zones", so it needs a trailing slash. The
			// empty default gives just "zones", which the Uri constructor rejects before the try
			// block.
			var request = (HttpWebRequest)WebRequest.Create (new  Uri (GlobalSettingsCache.Get ("VT", "Host", "") + "zones"));
			request.Method = "POST";
			request.ContentType = "application/json; charset=utf-8";
			try
			{

				DataContractJsonSerializer ser = new DataContractJsonSerializer (cribZones.GetType());
				MemoryStream ms = new MemoryStream ();
				ser.WriteObject (ms, cribZones);
				string jsonString = Encoding.UTF8.GetString (ms.ToArray());

				// The body is written and the stream closed before GetResponse, which sends the
				// request.
				using (StreamWriter sw = new StreamWriter (request.GetRequestStream ())) {
					Console.WriteLine (jsonString);
					sw.Write (jsonString);
					sw.Close ();
					try
					{
						// GetResponse throws a WebException for non-success status codes, so only
						// successful responses reach the next line.
						var response = request.GetResponse() as HttpWebResponse;
						var responseValue = response.StatusCode; 
						response.Close ();
					}
					catch (ProtocolViolationException ve) {
						Console.WriteLine (ve.Message);
						throw;
					}
					catch (NotSupportedException ne) {
						Console.WriteLine (ne.Message);
						throw;
					}
					catch (WebException we) {
						// Without a response, such as after a connection failure, the exception
						// propagates. With an HTTP error response, the message is logged and
						// Assign returns normally.
						if (we.Response == null)
							throw;
						using (var webResponse = we.Response) {
							var errResponse = (HttpWebResponse)webResponse;
							var errResponseValue= ((HttpWebResponse)webResponse).StatusCode;
							errResponse.Close ();

							switch(errResponseValue) 
							{
							case HttpStatusCode.BadRequest :
								break;
							case HttpStatusCode.Unauthorized :
								break;
							case HttpStatusCode.PaymentRequired :
								break;
							case HttpStatusCode.Forbidden :
								break;
							case HttpStatusCode.NotFound :
								break;
							}
							Console.WriteLine (we.Message);
						}
					}
				}
			}
			catch (InvalidOperationException ie) {
				Console.WriteLine (ie.Message);
				throw;
				}
			catch(Exception e) {
				Console.WriteLine(e.Message);
				throw;
			}
		}

		public void Delete()
		{
			// zoneId is appended without escaping, so it must already be a valid path segment.
			var request = (HttpWebRequest)WebRequest.Create (new  Uri (GlobalSettingsCache.Get ("VT", "Host", "") + "zones" +"/" + zoneId));
			request.Method = "DELETE";
			request.ContentType = "application/json; charset=utf-8";
			try {
				using (var response = request.GetResponse ()) {
					Console.WriteLine(response.ToString());
				}
			}
			catch(Exception e) {
				Console.WriteLine(e.Message);
				throw;
			}
		}
	}
}
