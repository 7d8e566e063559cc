namespace ValviVik.PrireZa.BOL.Managers.BinManager
{
	/// <summary>
	/// Defines options to be used when purging a bin record
	/// </summary>
	public enum PurgeBinOption
	{
		/// <summary>
		/// The options are ordered from least to most destructive, with the quantity adjusted to
		/// zero in each.
		/// </summary>
		AdjustQtyToZero,
		AdjustAndClearItemAssignment,
		AdjustAndDeleteBinRecord
	}

	/// <summary>
	/// Defines serial number bin 
	/// </summary>
	public enum PurgeBinSerialOption
	{
		/// <summary>
		/// UnassignedStatus is 0 and so is the default.
		/// </summary>
		UnassignedStatus,
		ScrappedStatus,
		DeleteSerialIDRecords
	}

	/// <summary>
	/// Defines how primary records are adjusted
	/// </summary>
	public enum PurgePrimaryOption
	{
		/// <summary>
		/// None is 0, so primary records are left unchanged unless an option is chosen.
		/// </summary>
		None,
		ReplaceItemForAllBins,
		RemoveItemBreakRelationship
	}

}
