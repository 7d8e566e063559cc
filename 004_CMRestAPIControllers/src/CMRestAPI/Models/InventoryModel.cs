/*
 * Defines the REST data contracts for inventory items, linked files, pending orders,
 * purchase-order lines, receiving and site cards, plus plain request and response shapes. Each
 * class that implements ICMMapping copies fields in two directions. ConvertTo writes the model's
 * editable fields onto a data-layer record, creating one through that record's Create factory when
 * the reference passed is null. ConvertFrom fills the model from a record and returns the same
 * instance, so it can be chained after new. The two directions differ: ids, audit stamps,
 * looked-up names and collections are read by ConvertFrom but not written back by ConvertTo, and
 * Item.ConvertFrom builds its file list with LinkedFile.ConvertFrom.
 */
namespace CMRestAPI.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
	using ValviVik.PrireZa.Data;
	using CMRestBase.Models;
	using CMRestAPI.Controllers;
	using ValviVik.PrireZa.BOL;

	//------------------------------------------------------------------
    // Item (INVENTRY) model to mirror dcmsInventoryModel
    [DataContract]
    public class Item : ICMMapping<Item, INVENTRY>
    {
		[DataMember]
		public string itemnumber { get; set; }
		[DataMember]
		public string description1 { get; set; }
		[DataMember]
		public string description2 { get; set; }
		[DataMember]
		public string comments { get; set; }
		[DataMember]
		public int? defaultqty { get; set; }
		/// <summary>
		/// inactiveitem is nullable and is copied in both directions. The plain bools isreturnable
		/// and isserialized below are only read from the record.
		/// </summary>
		[DataMember]
		public bool? inactiveitem { get; set; }
		[DataMember]
		public bool isreturnable { get; set; }
		[DataMember]
		public bool isserialized { get; set; }
		[DataMember]
		public decimal issueprice { get; set; }
		[DataMember]
		public string issueunitofmeasure { get; set; }
		[DataMember]
		public string itemstatuscode { get; set; }
		[DataMember]
		public short? itemtype { get; set; }
		[DataMember]
		public string itemtypedescription { get; set; }
		[DataMember]
		public string manufacturer { get; set; }
		[DataMember]
		public string mfrnumber { get; set; }
		[DataMember]
		public decimal? price { get; set; }
		[DataMember]
		public short? pricetype { get; set; }
		[DataMember]
		public int? serialized { get; set; }
		[DataMember]
		public string shortdesc { get; set; }
		[DataMember]
		public string upccode { get; set; }
		[DataMember]
		public string vendornumber { get; set; }
		/// <summary>
		/// The element type is the data-layer ItemSerial, not the SerialId model, so serial entries
		/// are sent in the record's own shape.
		/// </summary>
		[DataMember]
		public IList<ItemSerial> serialidcollection { get; set; }
		[DataMember]
		public IList<LinkedFile> linkedfileslist { get; set; }
		[DataMember]
		public IList<STATION> bincollection { get; set; }

		// Forward mapping method
		public void ConvertTo(ref INVENTRY obj)
		{
			// Because obj is passed by ref, a null argument is replaced with a fresh
			// INVENTRY.Create() record that the caller's variable then holds; a non-null record is
			// updated in place.
			if (obj == null)
			{
				obj = INVENTRY.Create();
			}

			// Only these sixteen fields are written back. isreturnable, isserialized, issueprice,
			// itemtypedescription, vendornumber and the three collections are ignored on the way
			// in, so values a client posts for them do not reach the record.
			obj.Comments = comments;
			obj.DefaultQty = defaultqty;
			obj.Description1 = description1;
			obj.Description2 = description2;
			obj.InactiveItem = inactiveitem;
			obj.IssueUnitOfMeasure = issueunitofmeasure;
			obj.ItemNumber = itemnumber;
			obj.ItemStatusCode = itemstatuscode;
			obj.ItemType = itemtype;
			obj.Manufacturer = manufacturer;
			obj.MfrNumber = mfrnumber;
			obj.Price = price;
			obj.PriceType = pricetype;
			obj.Serialized = serialized;
			obj.ShortDesc = shortdesc;
			obj.UPCCode = upccode;
		}

		// Backward mapping method
		public Item ConvertFrom(INVENTRY obj)
		{
			// A null record throws NullReferenceException here. BinCollection and
			// SerialIDCollection are assigned as they come, with no per-element mapping; only
			// LinkedFilesList is projected, and a null LinkedFilesList makes Select throw
			// ArgumentNullException.
			bincollection = obj.BinCollection;
			comments = obj.Comments;
			defaultqty = obj.DefaultQty;
			description1 = obj.Description1;
			description2 = obj.Description2;
			inactiveitem = obj.InactiveItem;
			isreturnable = obj.IsReturnable;
			isserialized = obj.IsSerialized;
			issueprice = obj.IssuePrice;
			issueunitofmeasure = obj.IssueUnitOfMeasure;
			itemnumber = obj.ItemNumber;
			itemstatuscode = obj.ItemStatusCode;
			itemtype = obj.ItemType;
			itemtypedescription = obj.ItemTypeDescription;
			manufacturer = obj.Manufacturer;
			mfrnumber = obj.MfrNumber;
			price = obj.Price;
			pricetype = obj.PriceType;
			serialized = obj.Serialized;
			shortdesc = obj.ShortDesc;
			upccode = obj.UPCCode;
			vendornumber = obj.VendorNumber;
			serialidcollection = obj.SerialIDCollection;

			// do the collection separately
			linkedfileslist = obj.LinkedFilesList.Select(q => (LinkedFile)new LinkedFile().ConvertFrom(q)).ToList();
			// Each LinkedFiles entry became a new LinkedFile in a new List, in the same order as
			// the source. Returning this lets callers write new Item().ConvertFrom(record) as one
			// expression.
			return this;
		}
	}

	//------------------------------------------------------------------
	// LinkedFile (LINKEDFILES) model to mirror dcmsInventoryModel
	[DataContract]
	public class LinkedFile : ICMMapping<LinkedFile, LinkedFiles>
	{
		[DataMember]
		public string description { get; set; }
		[DataMember]
		public string filename { get; set; }
		[DataMember]
		public int id { get; set; }
		[DataMember]
		public string keyname { get; set; }
		[DataMember]
		public int? tabletype { get; set; }

		// Forward mapping method
		public void ConvertTo(ref LinkedFiles obj)
		{
			if (obj == null)
			{
				obj = LinkedFiles.Create();
			}

			// id is not written, so the record keeps whatever Id it already has; the Id only flows
			// outward, in ConvertFrom.
			obj.Description = description;
			obj.FileName = filename;
			obj.KeyName = keyname;
			obj.TableType = tabletype;
		}

		// Backward mapping method
		public LinkedFile ConvertFrom(LinkedFiles obj)
		{
			description = obj.Description;
			filename = obj.FileName;
			id = obj.Id;
			keyname = obj.KeyName;
			tabletype = obj.TableType;
			return this;
		}
	}

	//------------------------------------------------------------------
	// SimpleOrderData (SimpleOrderData) model to Return a subset of order data
	public class SimpleOrderData
	{
		public string ItemNumber { get; set; }
		public string SupplierId { get; set; }
		public string CribBin { get; set; }
		public int? Quantity { get; set; }
		public string SupplierItemNumber { get; set; }
		public string ItemDesc1 { get; set; }
		public string ItemDesc2 { get; set; }
	}

	//------------------------------------------------------------------
	// OrderData for Posting non-order (Inventory) Table
	public class OrderData
	{
		/// <summary>
		/// orderquantity is a non-nullable int, so it stays 0 when not supplied, unlike the
		/// nullable Quantity in SimpleOrderData.
		/// </summary>
		public int id { get; set; }
		public string itemnumber { get; set; }
		public string supplierid { get; set; }
		public string cribbin { get; set; }
		public int? crib { get; set; }
		public int orderquantity { get; set; }
		public string supplieritemnumber { get; set; }
		public string description { get; set; }
	}

	//------------------------------------------------------------------
	// ReceiveOneItemList (ReceiveOneItemList) model to Return a subset of order data
	[CollectionDataContract]
	public class ReceiveOneItemList : System.Collections.ObjectModel.Collection<ReceiveOneItem>
	{
	}

	//------------------------------------------------------------------
	// ReceiveOneItem (ReceiveOneItem) model to Return a subset of order data
	[DataContract]
	public class ReceiveOneItem
	{
		[DataMember]
		public int PODetailID { get; set; }
		[DataMember]
		public string CribBin { get; set; }
		[DataMember]
		public int? Quantity { get; set; }
		[DataMember]
		public string Item { get; set; }
		[DataMember]
		public string ItemDescription { get; set; }
		[DataMember]
		public string AlternateCribBinForReceive { get; set; }
		[DataMember]
		public int? Crib { get; set; }
		[DataMember]
		public DateTime? DateOrdered { get; set; }
		[DataMember]
		public int? PONumber { get; set; }
		[DataMember]
		public string VendorItemNumber { get; set; }
		[DataMember]
		public string VendorNumber { get; set; }
		[DataMember]
		public string VendorPONumber { get; set; }
	}

	//------------------------------------------------------------------
	// ReceiveInfo for Receive
	public class ReceiveInfo
	{
		/// <summary>
		/// Every numeric and flag field here is non-nullable, so one left unset reads as 0 or false
		/// rather than null.
		/// </summary>
		public int PODetailID { get; set; }
		public string EmployeeID { get; set; }
		public int ReceiveQuantity { get; set; }
		public int LotNo { get; set; }
		public bool MarkedComplete { get; set; }
		public bool CheckListComplete { get; set; }
		public string AlternateCribBinForReceive { get; set; }
		public bool RemoteCribControl { get; set; }
		public string remotecribcode { get; set; }
	}

	//------------------------------------------------------------------
	// PendingOrder (PendingOrder) model to mirror dcmsInventoryModel
	[DataContract]
	public class PendingOrder : ICMMapping<PendingOrder, ValviVik.PrireZa.Data.PendingOrder>
	{
		[DataMember]
		public int? altvendorno { get; set; }
		[DataMember]
		public bool autopurchase { get; set; }
		[DataMember]
		public string comments { get; set; }
		[DataMember]
		public decimal? cost { get; set; }
		[DataMember]
		public short? crib { get; set; }
		[DataMember]
		public string cribbin { get; set; }
		[DataMember]
		public string description1 { get; set; }
		[DataMember]
		public string description2 { get; set; }
		[DataMember]
		public int id { get; set; }
		[DataMember]
		public string itemnumber { get; set; }
		[DataMember]
		public int? minorderquantity { get; set; }
		[DataMember]
		public int? needquantity { get; set; }
		[DataMember]
		public DateTime? pendingorderdate { get; set; }
		[DataMember]
		public byte? pendingordertype { get; set; }
		[DataMember]
		public string pendingorderupccode { get; set; }
		[DataMember]
		public int? quantity { get; set; }
		[DataMember]
		public string special { get; set; }
		[DataMember]
		public int? suggestedquantity { get; set; }
		[DataMember]
		public string suppliername { get; set; }
		[DataMember]
		public string vendoritemnumber { get; set; }
		[DataMember]
		public string vendornumber { get; set; }

		// Forward mapping method
		public void ConvertTo(ref ValviVik.PrireZa.Data.PendingOrder obj)
		{
			if (obj == null)
			{
				// The data type is written in full because, inside this namespace, the bare name
				// PendingOrder resolves to this model class.
				obj = ValviVik.PrireZa.Data.PendingOrder.Create();
			}

			// id, autopurchase and suppliername are read in ConvertFrom but are not written here,
			// so the record's own values for them survive an update.
			obj.AltVendorNo = altvendorno;
			obj.Comments = comments;
			obj.Cost = cost;
			obj.Crib = crib;
			obj.CribBin = cribbin;
			obj.Description1 = description1;
			obj.Description2 = description2;
			obj.ItemNumber = itemnumber;
			obj.MinOrderQuantity = minorderquantity;
			obj.NeedQuantity = needquantity;
			obj.PendingOrderDate = pendingorderdate;
			obj.PendingOrderType = pendingordertype;
			obj.PendingOrderUPCCode = pendingorderupccode;
			obj.Quantity = quantity;
			obj.Special = special;
			obj.SuggestedQuantity = suggestedquantity;
			obj.VendorItemNumber = vendoritemnumber;
			obj.VendorNumber = vendornumber;
		}

		// Backward mapping method
		public PendingOrder ConvertFrom(ValviVik.PrireZa.Data.PendingOrder obj)
		{
			altvendorno = obj.AltVendorNo;
			autopurchase = obj.AutoPurchase;
			comments = obj.Comments;
			cost = obj.Cost;
			crib = obj.Crib;
			cribbin = obj.CribBin;
			description1 = obj.Description1;
			description2 = obj.Description2;
			id = obj.Id;
			itemnumber = obj.ItemNumber;
			minorderquantity = obj.MinOrderQuantity;
			needquantity = obj.NeedQuantity;
			pendingorderdate = obj.PendingOrderDate;
			pendingordertype = obj.PendingOrderType;
			pendingorderupccode = obj.PendingOrderUPCCode;
			quantity = obj.Quantity;
			special = obj.Special;
			suggestedquantity = obj.SuggestedQuantity;
			suppliername = obj.SupplierName;
			vendoritemnumber = obj.VendorItemNumber;
			vendornumber = obj.VendorNumber;
			return this;
		}
	}

	//------------------------------------------------------------------
	// PODetail (PODetail) model to mirror dcmsInventoryModel
	[DataContract]
	public class PODetail : ICMMapping<PODetail, ValviVik.PrireZa.Data.PODETAIL>
	{
		[DataMember]
		public decimal? cost { get; set; }
		[DataMember]
		public short? crib { get; set; }
		[DataMember]
		public string cribbin { get; set; }
		[DataMember]
		public DateTime? dateordered { get; set; }
		[DataMember]
		public string itemdescription { get; set; }
		[DataMember]
		public string description2 { get; set; }
		[DataMember]
		public CustomFieldList fieldlist { get; set; }
		[DataMember]
		public int id { get; set; }
		[DataMember]
		public string item { get; set; }
		[DataMember]
		public DateTime? suggestedquantity { get; set; }
		[DataMember]
		public byte? requiresinspection { get; set; }
		[DataMember]
		public short? salestaxable { get; set; }
		[DataMember]
		public DateTime? podetailadddate { get; set; }
		[DataMember]
		public string podetailadduid { get; set; }
		[DataMember]
		public DateTime? podetailupdatedate { get; set; }
		[DataMember]
		public string podetailupdateuid { get; set; }
		[DataMember]
		public byte? podetailstatus { get; set; }
		[DataMember]
		public int? ponumber { get; set; }
		[DataMember]
		public string postatusdescription { get; set; }
		[DataMember]
		public DateTime? promiseddate { get; set; }
		[DataMember]
		public int? quantity { get; set; }
		[DataMember]
		public string reasoncode { get; set; }
		[DataMember]
		public DateTime? received { get; set; }
		[DataMember]
		public string receivedtime { get; set; }
		[DataMember]
		public string receivedtocribbin { get; set; }
		[DataMember]
		public string suppliername { get; set; }
		[DataMember]
		public string user1 { get; set; }
		[DataMember]
		public string user2 { get; set; }
		[DataMember]
		public string user3 { get; set; }
		[DataMember]
		public string user4 { get; set; }
		[DataMember]
		public string user5 { get; set; }
		[DataMember]
		public string user6 { get; set; }
		[DataMember]
		public string vendoritemnumber { get; set; }
		[DataMember]
		public string vendorname { get; set; }
		[DataMember]
		public string vendornumber { get; set; }
		[DataMember]
		public string vendorponumber { get; set; }

		// Forward mapping method
		public void ConvertTo(ref ValviVik.PrireZa.Data.PODETAIL obj)
		{
			if (obj == null)
			{
				obj = ValviVik.PrireZa.Data.PODETAIL.Create();
			}

			// Only the editable line fields go back. id, ponumber, postatusdescription, fieldlist,
			// the add and update stamps, the received fields, vendornumber, vendorname and
			// vendorponumber stay as the record already has them.
			obj.Cost = cost;
			obj.Crib = crib;
			obj.CribBin = cribbin;
			obj.DateOrdered = dateordered;
			obj.Description2 = description2;
			obj.Item = item;
			obj.ItemDescription = itemdescription;
			obj.PODetailStatus = podetailstatus;
			obj.PromisedDate = promiseddate;
			obj.Quantity = quantity;
			obj.ReasonCode = reasoncode;
			obj.RequiresInspection = requiresinspection;
			obj.SalesTaxable = salestaxable;
			obj.User1 = user1;
			obj.User2 = user2;
			obj.User3 = user3;
			obj.User4 = user4;
			obj.User5 = user5;
			obj.User6 = user6;
			obj.VendorItemNumber = vendoritemnumber;
		}

		// Backward mapping method
		public PODetail ConvertFrom(ValviVik.PrireZa.Data.PODETAIL obj)
		{
			cost = obj.Cost;
			crib = obj.Crib;
			// The cast makes the compiler bind FieldList as declared on RetrieveBase<PODETAIL>,
			// not any member of the same name declared on PODETAIL itself.
			fieldlist = ((RetrieveBase<ValviVik.PrireZa.Data.PODETAIL>)obj).FieldList;
			id = obj.Id;
			podetailadddate = obj.PodetailAdddate;
			podetailadduid = obj.PodetailAdduid;
			podetailstatus = obj.PODetailStatus;
			podetailupdatedate = obj.PodetailUpdatedate;
			podetailupdateuid = obj.PodetailUpdateuid;
			ponumber = obj.PONumber;
			postatusdescription = obj.POStatusDescription;
			promiseddate = obj.PromisedDate;
			reasoncode = obj.ReasonCode;
			received = obj.Received;
			receivedtime = obj.ReceivedTime;
			receivedtocribbin = obj.ReceivedToCribBin;
			requiresinspection = obj.RequiresInspection;
			salestaxable = obj.SalesTaxable;
			user1 = obj.User1;
			user2 = obj.User2;
			user3 = obj.User3;
			user4 = obj.User4;
			user5 = obj.User5;
			user6 = obj.User6;
			vendoritemnumber = obj.VendorItemNumber;
			vendornumber = obj.VendorNumber;
			cribbin = obj.CribBin;
			dateordered = obj.DateOrdered;
			itemdescription = obj.ItemDescription;
			description2 = obj.Description2;
			item = obj.Item;
			quantity = obj.Quantity;
			vendorname = obj.VendorName;
			vendorponumber = obj.VendorPONumber;

			// Returns this so a caller can map and use the result in one expression; fields not
			// assigned above keep their prior values on a reused instance.
			return this;
		}
	}

	//------------------------------------------------------------------
	// InternalServerErrorObject to return the posted object with an error status
	public class InternalServerErrorObject
	{
		/// <summary>
		/// Pairs the body the client posted with an HTTP status code and a message, so an error
		/// reply can echo the object that failed.
		/// </summary>
		public object postobject { get; set; }
		public System.Net.HttpStatusCode statuscode { get; set; }
		public string message { get; set; }
	}

	//------------------------------------------------------------------
	// SiteCard (SiteCard) model to send Site Profile Form data
	[DataContract]
	public class SiteCard : ICMMapping<SiteCard, ValviVik.PrireZa.Data.SiteProfile>
	{
		[DataMember]
		public string siteid { get; set; }
		[DataMember]
		public string sitename { get; set; }
		[DataMember]
		public string siteaddress { get; set; }
		[DataMember]
		public string coordinates { get; set; }
		[DataMember]
		public IList<LinkedFile> linkedfileslist { get; set; }
		[DataMember]
		public int openorders { get; set; }
		[DataMember]
		public int countsdue { get; set; }
		[DataMember]
		public int cribscount { get; set; }

		// Forward mapping method
		public void ConvertTo(ref ValviVik.PrireZa.Data.SiteProfile obj)
		{
			if (obj == null)
			{
				obj = ValviVik.PrireZa.Data.SiteProfile.Create();
			}
			// Only SiteName is written back. The address and coordinate strings are composites
			// built in ConvertFrom and are not split back into the record's separate fields.
			obj.SiteName = sitename;
		}

		// Backward mapping method
		public SiteCard ConvertFrom(ValviVik.PrireZa.Data.SiteProfile obj)
		{
			siteid = obj.SiteID;
			sitename = obj.SiteName;
			// The four ship-to lines are joined with single spaces, and a null line renders as
			// empty. For example, "1 Main St", "Suite 2", null, null give "1 Main St Suite 2  "
			// with two trailing spaces.
			siteaddress = $"{obj.SiteShipTo1} {obj.SiteShipTo2} {obj.SiteShipTo3} {obj.SiteShipTo4}";
			// For example, Latitude 45.5 and Longitude -122.6 give "45.5,-122.6" under a culture
			// that uses '.' for decimals, since interpolation formats with the current culture.
			coordinates = $"{obj.Latitude},{obj.Longitude}";
			// linkedfileslist, openorders, countsdue and cribscount are not touched here, so they
			// keep null or 0 unless something sets them after mapping.
			return this;
		}
	}
}
