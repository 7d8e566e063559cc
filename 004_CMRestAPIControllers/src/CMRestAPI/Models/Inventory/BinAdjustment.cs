namespace CMRestAPI.Models
{
	//------------------------------------------------------------------
	/// <summary>
	/// A bin quantity adjustment posted to mobile/adjust/validate and submit: the bin, the new
	/// quantity, and optionally the reason code, employee and transaction time.
	/// </summary>
	public class BinAdjustment
	{
		public string CribBin { get; set; }
		public int NewQuantity { get; set; }
		public string ReasonCode { get; set; }
		public string EmployeeId { get; set; }
		public string TransTime { get; set; }
	}
}
