namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Enumerates login method to be applied when connecting to an email server
	/// </summary>
	public enum SmtpLoginMethod
	{
		/// <summary>
		/// NoLoginMethod is 0, so an unset method means no authentication.
		/// </summary>
		NoLoginMethod,
		CramMD5Method,
		AuthLoginMethod,
		LoginPlainMethod
	}

}
