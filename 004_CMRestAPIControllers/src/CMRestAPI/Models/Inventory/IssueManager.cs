namespace CMRestAPI.Models
{
	using System.Collections.Generic;

	//------------------------------------------------------------------
	/// <summary>
	/// Issue request posted to mobile/issue/validate, submit and batchsubmit: who receives the
	/// issue, the user fields, and the bins (or items and cribs) with their quantities.
	/// </summary>
	public class IssueManager
	{
		public string employeeid { get; set; }
		public string issuedto { get; set; }
		public string siteguid { get; set; }
		public string siteid { get; set; }
		public string remotecribcode { get; set; }
		public string user1 { get; set; }
		public string user2 { get; set; }
		public string user3 { get; set; }
		public string user4 { get; set; }
		public string user5 { get; set; }
		public string user6 { get; set; }
		public string transtime { get; set; }
		public List<IssueBin> bins { get; set; } = new List<IssueBin>();
	}

	//------------------------------------------------------------------
	/// <summary>
	/// One line of an issue request: the bin (or, for batch submits, the item and crib), the
	/// quantity, and the lot number and serial id where the item tracks them.
	/// </summary>
	public class IssueBin
	{
		public string cribbin { get; set; }
		public string itemnumber { get; set; }
		public int cribnumber { get; set; }
		public int quantity { get; set; }
		public int lotno { get; set; }
		public string serialid { get; set; }
	}
}
