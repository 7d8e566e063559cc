/*
 * Maps a serial-numbered inventory unit between the data-layer ItemSerial record and a
 * serializable REST model. ConvertTo writes eight identifying and date fields back, creating the
 * record through ItemSerial.Create when given null. Reading has two forms. The two-argument
 * ConvertFrom copies a short listing subset when basicFetch is true and otherwise hands off to the
 * full one-argument overload, which also reads custom fields, class, type and status details.
 */
namespace CMRestAPI.Models
{
	using System;
	using System.Runtime.Serialization;
	using ValviVik.PrireZa.Data;
	using CMRestBase.Models;

	//------------------------------------------------------------------
	// SerialId (INVENTRYSERIAL) model to mirror dcmsInventoryModel
	[DataContract]
	public class SerialId : ICMMapping<SerialId, ItemSerial>
	{
		[DataMember]
		public string comments { get; set; }
		[DataMember]
		public string cribbin { get; set; }
		[DataMember]
		public DateTime? dateinservice { get; set; }
		[DataMember]
		public DateTime? datelastcount { get; set; }
		[DataMember]
		public DateTime? datelastissue { get; set; }
		[DataMember]
		public string description1 { get; set; }
		[DataMember]
		public string description2 { get; set; }
		[DataMember]
		public CustomFieldList fieldlist { get; set; }
		[DataMember]
		public int? homecrib { get; set; }
		[DataMember]
		public string itemclass { get; set; }
		[DataMember]
		public string itemdescription1 { get; set; }
		[DataMember]
		public string itemdescription2 { get; set; }
		[DataMember]
		public string itemnumber { get; set; }
		[DataMember]
		public short? itemtype { get; set; }
		[DataMember]
		public string mfrnumber { get; set; }
		[DataMember]
		public string serialid { get; set; }
		[DataMember]
		public string serialnumber { get; set; }
		[DataMember]
		public string serialstatusdescription { get; set; }
		[DataMember]
		public int? status { get; set; }
		[DataMember]
		public DateTime? statusdate { get; set; }
		[DataMember]
		public string statusreasoncode { get; set; }
		[DataMember]
		public string statusdescription { get; set; }

		// Forward mapping method
		public void ConvertTo(ref ItemSerial obj)
		{
			if (obj == null)
			{
				obj = ItemSerial.Create();
			}

			// Only these eight fields flow back. cribbin, the descriptions, datelastissue, status
			// and the status fields are not written, so the record keeps its own values for them.
			obj.Comments = comments;
			obj.DateInService = dateinservice;
			obj.DateLastCount = datelastcount;
			obj.HomeCrib = homecrib;
			obj.ItemNumber = itemnumber;
			obj.MfrNumber = mfrnumber;
			obj.SerialID = serialid;
			obj.SerialNumber = serialnumber;
		}

		// Backward mapping method
		public SerialId ConvertFrom(ItemSerial obj, bool basicFetch)
		{
			// With basicFetch false, both overloads give the same result. With true, comments, the
			// three dates, fieldlist, itemclass, itemtype, mfrnumber, statusdate, statusreasoncode
			// and statusdescription are skipped and keep whatever this instance held, which is
			// null for a new one.
			if (!basicFetch)
				return ConvertFrom(obj);

			cribbin = obj.CribBin;
			description1 = obj.Description1;
			description2 = obj.Description2;
			homecrib = obj.HomeCrib;
			itemdescription1 = obj.ItemDescription1;
			itemdescription2 = obj.ItemDescription2;
			itemnumber = obj.ItemNumber;
			serialid = obj.SerialID;
			serialnumber = obj.SerialNumber;
			serialstatusdescription = obj.SerialStatusDescription;
			status = obj.Status;

			return this;
		}

		// Backward mapping method
		public SerialId ConvertFrom(ItemSerial obj)
		{
			comments = obj.Comments;
			cribbin = obj.CribBin;
			dateinservice = obj.DateInService;
			datelastcount = obj.DateLastCount;
			datelastissue = obj.DateLastIssue;
			description1 = obj.Description1;
			description2 = obj.Description2;
			// The cast binds FieldList as declared on RetrieveBase<ItemSerial>, not any member of
			// the same name on ItemSerial.
			fieldlist = ((RetrieveBase<ItemSerial>)obj).FieldList;
			homecrib = obj.HomeCrib;
			itemclass = obj.ItemClass;
			itemdescription1 = obj.ItemDescription1;
			itemdescription2 = obj.ItemDescription2;
			itemnumber = obj.ItemNumber;
			itemtype = obj.ItemType;
			mfrnumber = obj.MfrNumber;
			serialid = obj.SerialID;
			serialnumber = obj.SerialNumber;
			serialstatusdescription = obj.SerialStatusDescription;
			status = obj.Status;
			statusdate = obj.StatusDate;
			statusreasoncode = obj.StatusReasonCode;
			// statusdescription is filled from SerialStatusDescription, so after a full fetch it
			// equals serialstatusdescription; the basic fetch leaves it unset.
			statusdescription = obj.SerialStatusDescription;
			return this;
		}
	}
}
