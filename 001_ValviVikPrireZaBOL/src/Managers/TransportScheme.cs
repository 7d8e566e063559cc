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
		/// <summary>
		/// Not chosen yet: a transport made with Legacy takes its scheme from the address it parses.
		/// </summary>
		Legacy,
		/// <summary>
		/// A report that is shown in the report viewer rather than sent.
		/// </summary>
		Crystal,
		/// <summary>
		/// The names that report dispositions use for the file and e-mail schemes.
		/// </summary>
		File = file,
		Email = email,
	}
}
