using System;


namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	///  UST_DELETE flag is set when the transfer record needs to be
	/// deleted.
	///  UST_COMPLETE flag is set when the destination has shipped,
	/// but the receiver has not yet received.
	/// </summary>
	[FlagsAttribute]public enum SiteTransferFlags
	{
		/// <summary>
		/// Single-bit values; per the summary, UST_COMPLETE marks a transfer that has shipped but
		/// not yet been received.
		/// </summary>
		/// <summary>
		/// No flag: the site transfer is updated from the row as it stands.
		/// </summary>
		UST_UNSPECIFIED = 0,
		UST_DELETE  = 1<<0,
		UST_COMPLETE= 1<<1,

		UST_SPLIT   = 1<<2,
	}

}
