/*
 * Carries one return request: the checkout, employee, crib and bin, item or serial, quantity, ATR
 * return mode and time as a string; it holds no logic.
 */
namespace CMRestAPI.Models
{
	using System;
	//-------------------------------------------------------
	/// <summary>
	/// Return item model
	/// </summary>
	public class ReturnItem
	{
		public int checkoutno { get; set; }
		public string employeeid { get; set; }
		public int cribnumber { get; set; }
		public string cribbin { get; set; }
		public string itemnumber { get; set; }
		public string serialid { get; set; }
		public int quantity { get; set; }
		public ValviVik.PrireZa.BOL.ATR.ATRTransType returnmode { get; set; }
		public String transtime { get; set; }
		public string remotecribcode { get; set; }
	}
}
