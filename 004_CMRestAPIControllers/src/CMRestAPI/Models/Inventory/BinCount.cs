namespace CMRestAPI.Models
{
	//------------------------------------------------------------------
	/// <summary>
	/// A counted bin posted to mobile/count/validate, validatecyclecount and submit: the bin, the
	/// quantity counted, its lot number, and optionally the reason code, employee and count time.
	/// </summary>
	public class BinCount
	{
		public string CribBin { get; set; }
		public int Quantity { get; set; }
		public int? LotNo { get; set; }
		public string ReasonCode { get; set; }
		public string EmployeeId { get; set; }
		public string TransTime { get; set; }
	}
}
