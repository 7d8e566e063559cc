using System;

namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Summary description for ISTransferTransitionFlags.
	/// </summary>
	[FlagsAttribute]
	public enum ISTransferTransitionFlags
	{
		/// <summary>
		/// Single-bit values, so the two can be set together.
		/// </summary>
		None					= 0,
		IST_DELETETRACK			= 1<<0,
		IST_SETSERIALIDOFFSITE	= 1<<1,
	}
}
