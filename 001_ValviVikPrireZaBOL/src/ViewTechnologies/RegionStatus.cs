/*
 * Downloads region zone statuses from a fixed REST address and parses the JSON array into Zone
 * objects. Download or parse failures propagate to the caller.
 */
using System;
using System.Net;
using System.Collections.Generic;

namespace ValviVik.PrireZa.BOL.ViewTechnologies
{
	public class RegionStatus
	{
		public static List<Zone> GetZones() {
			string requestUrl = @"http://203.0.113.13:8111/mantis-rest/api/regions/status/zones";
			Uri serviceUri = new Uri(requestUrl);
			List<Zone> result = new List<Zone>();
			using (WebClient wc = new System.Net.WebClient())
			{
				result = JsonHelper.From<List<Zone>>(wc.DownloadString(serviceUri));

			}
			return result;
		}
	}
}
