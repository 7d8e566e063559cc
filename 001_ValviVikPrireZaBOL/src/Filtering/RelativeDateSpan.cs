namespace ValviVik.PrireZa.BOL.Filtering
{

	/// <summary>
	/// Enumerates date relation spans
	/// </summary>
	public enum RelativeDateSpan
	{
		/// <summary>
		/// Implicit values 0 to 3; a new span added at the end keeps existing values unchanged.
		/// </summary>
		Days,
		Weeks,
		Months,
		Years
	}

}
