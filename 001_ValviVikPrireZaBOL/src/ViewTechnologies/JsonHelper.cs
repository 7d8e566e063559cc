/*
 * Converts objects to and from JSON with DataContractJsonSerializer. To serializes using the
 * runtime type and decodes the bytes as UTF-8.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;


namespace ValviVik.PrireZa.BOL.ViewTechnologies
{
	public class JsonHelper
	{
		public static string To<T>(T obj)
		{
			string json = null;
			using (MemoryStream stream = new MemoryStream())
			{
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
				serializer.WriteObject(stream, obj);
				json = Encoding.UTF8.GetString(stream.ToArray());
			}
			return json;
		}

		public static T From<T>(string json)
		{
			// T needs a public parameterless constructor. This instance only supplies the type and
			// is replaced by the parsed value.
			T obj = Activator.CreateInstance<T>();
			// These bytes are UTF-16, which the serializer detects when reading.
			using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json)))
			{
				DataContractJsonSerializer JSONserializer = new DataContractJsonSerializer(obj.GetType());
				obj = (T)JSONserializer.ReadObject(ms);
			}
			return obj;
		}
	}
}
