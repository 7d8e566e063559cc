using System;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
	/// <summary>
	/// Summary description for ReturnBinFlags.
	/// </summary>
	[Flags]
	public enum ReturnBinFlags
	{
		Committed     = 1 << 0,
		OverridePrice = 1 << 1,

		/// <summary>
		/// Bits 3 to 6 are unused here, and BatchTrans has the same bit as
		/// IssueBinFlags.BatchTrans.
		/// </summary>
		UpdateHomeCrib	= 1<<2,

		BatchTrans	  = 1<<7,
	}
}
