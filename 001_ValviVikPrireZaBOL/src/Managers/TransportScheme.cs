namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Enumerates different connection types that may be established with a host
	/// </summary>
	public enum TransportScheme
	{
		/// <summary>
		/// The lower-case names have the same spelling as URI scheme names. None is 0 and so is the
		/// default.
		/// </summary>
		None,
		email,
		file,
		ftp,
		http,
		https,
		fax,
		sftp,
	}
}
