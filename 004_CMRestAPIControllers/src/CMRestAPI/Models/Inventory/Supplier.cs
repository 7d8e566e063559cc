/*
 * Maps a supplier in both directions between the API shape and the data layer's VENDOR entity.
 * ConvertTo writes the model's fields onto a VENDOR, creating one when none is passed. ConvertFrom
 * reads the vendor's purchase address, contact details and inactive flag back into the model and
 * returns it. Only the members marked DataMember belong to the serialized contract.
 */
namespace CMRestAPI.Models
{
	using System.Runtime.Serialization;
	using CMRestBase.Models;
	using ValviVik.PrireZa.Data;

	//------------------------------------------------------------------
	// Supplier (VENDOR) model for the suppliers routes
	[DataContract]
	public class Supplier : ICMMapping<Supplier, VENDOR>
	{
		[DataMember]
		public string vendornumber { get; set; }
		[DataMember]
		public string vendorname { get; set; }
		[DataMember]
		public string address1 { get; set; }
		[DataMember]
		public string address2 { get; set; }
		[DataMember]
		public string city { get; set; }
		[DataMember]
		public string state { get; set; }
		[DataMember]
		public string zip { get; set; }
		[DataMember]
		public string phone { get; set; }
		[DataMember]
		public string fax { get; set; }
		[DataMember]
		public string email { get; set; }
		[DataMember]
		public bool? inactive { get; set; }

		// Forward mapping method
		public void ConvertTo(ref VENDOR obj)
		{
			// The ref parameter lets a caller pass null and get back the newly created VENDOR; a
			// VENDOR that is passed in is updated in place.
			if (obj == null)
			{
				obj = VENDOR.Create();
			}
			// The vendor number is written on existing entities too, so a model whose vendornumber
			// is null sets the entity's number to null.
			obj.VendorNumber = vendornumber;
			obj.VendorName = vendorname;
			obj.PurchaseAddress1 = address1;
			obj.PurchaseAddress2 = address2;
			obj.PurchaseCity = city;
			obj.PurchaseState = state;
			obj.PurchaseZip = zip;
			obj.Phone = phone;
			obj.FaxPhone = fax;
			obj.EMailAddress = email;
			obj.VendorInactive = inactive;
		}

		// Backward mapping method; a missing vendor (an item supplier whose VENDOR row is gone)
		// leaves the model empty.
		public Supplier ConvertFrom(VENDOR obj)
		{
			if (obj == null)
				return this;
			vendornumber = obj.VendorNumber;
			vendorname = obj.VendorName;
			address1 = obj.PurchaseAddress1;
			address2 = obj.PurchaseAddress2;
			city = obj.PurchaseCity;
			state = obj.PurchaseState;
			zip = obj.PurchaseZip;
			phone = obj.Phone;
			fax = obj.FaxPhone;
			email = obj.EMailAddress;
			inactive = obj.VendorInactive;
			return this;
		}
	}
}
