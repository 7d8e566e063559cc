namespace CMRestAPI.Models
{
	using System;
	using ValviVik.PrireZa.BOL.Managers;

	//------------------------------------------------------------------
	/// <summary>
	/// A transfer as the transfers routes take and list it: its counter (negative for a new one),
	/// item, the bins it moves between, the quantity ordered and the quantity to transfer now,
	/// and the serial id of a serialized item.
	/// </summary>
	public class TransferItem
	{
		public int id { get; set; }
		public string itemnumber { get; set; }
		public string description1 { get; set; }
		public string cribbinfrom { get; set; }
		public string cribbinto { get; set; }
		public int cribfrom { get; set; }
		public int cribto { get; set; }
		public int? quantity { get; set; }
		public int tsfquantity { get; set; }
		public string serialid { get; set; }
		public DateTime dateordered { get; set; }
		public string transferstatus { get; set; }

		// Backward mapping method
		public TransferItem ConvertFrom(TransferRequest obj)
		{
			id = obj.Counter;
			itemnumber = obj.ItemNumber;
			description1 = obj.Description1;
			cribbinfrom = obj.CribBinFrom;
			cribbinto = obj.CribBinTo;
			cribfrom = obj.CribFrom;
			cribto = obj.CribTo;
			quantity = obj.Quantity;
			tsfquantity = obj.TsfQuantity;
			serialid = obj.SerialId;
			dateordered = obj.DateOrdered;
			transferstatus = obj.TransferStatus.ToString();
			return this;
		}
	}
}
