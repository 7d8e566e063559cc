namespace ValviVik.PrireZa.BOL.ATR
{
	/// <summary>
	/// Transaction types
	/// </summary>
	public enum ATRTransType
	{
		/// <summary>
		/// Members are implicitly numbered from 0, so a reorder changes any stored numeric value.
		/// </summary>
		Issue,
		Return,
		ReturnNew,
		ReturnUsuable,
		Scrap,
		ReturnRework,
		ReturnRepair,
		ReturnCalibration,
		BulkIssue, 
		Stock, 
		Receive, 
		Adjust, 
		Count,
		/// <summary>
		/// A bin quantity adjustment posted through the web API (mobile/adjust/submit).
		/// </summary>
		API_ADJUST_QTY,
		// The names the CMLock scan parser gives the same transactions (explicit values, so they
		// leave the numbering above as it is).
		atrIssueToEmployee = Issue,
		atrBulkIssue = BulkIssue,
		atrStockCount = Count,
		atrReturnReceipt = Return
	}
}
