namespace ValviVik.PrireZa.BOL.Managers.IssueManager {
    /// <summary>
    /// Identifies various issuing actions being performed by stationaries
    /// </summary>
	public enum Actions
	{
		/// <summary>
		/// IssueIt is 0 and so is the default action; the values are implicit, so order matters to
		/// any stored value.
		/// </summary>
		IssueIt,
		TransferRebuild,
		TransferRework,
		TransferScrap,
		ReturnToRework,
		TransferQtyIn,
		TransferQtyOut,
		Reissue,
		/// <summary>
		/// The same action as IssueIt.
		/// </summary>
		IssueItem = IssueIt,
		Issue = IssueIt,
		/// <summary>
		/// No action chosen yet; IssueBin.Initialize turns it into IssueIt.
		/// </summary>
		Undetermined = -1
	}

}
