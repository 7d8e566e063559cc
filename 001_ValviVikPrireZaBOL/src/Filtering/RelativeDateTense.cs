namespace ValviVik.PrireZa.BOL.Filtering
{
	/// <summary>
	/// Enumerates relative date tenses
	/// </summary>
	public enum RelativeDateTense
	{
		/// <summary>
		/// Past is 0, so an unset tense reads as Past.
		/// </summary>
		Past,
		Next
	}

}
