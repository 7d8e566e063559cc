namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Reasons a user account is updated
	/// </summary>
	public enum LoginType:byte
	{
		/// <summary>
		/// The byte base type limits values to 0 to 255.
		/// </summary>
		Successful		= 0,
		Unsuccessful	= 1,
		UnsuccessfulAccess = 2,
		LoggedOff		= 3,
		LockedOut		= 4,
		Activate		= 5,
		Deactivate		= 6,
		PasswdChange	= 7,
		LongTermTermination = 8,
		InactivityTermination = 9,
		/// <summary>
		/// A device or application came on line (signed in through the REST service).
		/// </summary>
		OnLine			= 10,

		/// <summary>
		/// Max has the same value as the last member; it must be moved when a new type is appended.
		/// </summary>
		Max = OnLine
	}
}
