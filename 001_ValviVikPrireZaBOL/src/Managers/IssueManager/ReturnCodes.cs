namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	/// <summary>
	/// Codes used when performing a return
	/// </summary>
	public enum ReturnCodes
	{
		/// <summary>
		/// Numbering starts at 1, so default(ReturnCodes), which is 0, matches no named code.
		/// </summary>
		ReturnIt = 1,
		Scrap,
		ReturnRework,
		ReturnUnusable,
		ReturnInRepair,
		ReturnToCalibration,
		ReturnNew,
		Lost,
	}
}
