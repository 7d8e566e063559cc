using System;

namespace ValviVik.PrireZa.BOL.Managers {
	/// <summary>
	/// eode State
	/// </summary>
	[FlagsAttribute]public enum eodState
	{
		/// <summary>
		/// No state flag: a line as read from its pending order
		/// </summary>
		Normal = 0,

		/// <summary>
		/// Last order quantity was considered to be null prior to eod
		/// </summary>
		NullOrderQuantity = 1<<0,

		/// <summary>
		/// Suggested order quantity was considered to be null prior to eod
		/// </summary>
		/// <remarks>applies to non-automatic purchase items only</remarks>
		NullSuggestedQuantity = 1<<1,

		/// <summary>
		/// Set when line has or has not been processed
		/// </summary>
		/// <remarks>EOD is a two pass process. The flag differentiates the 
		/// collection from the process</remarks>
		Processed = 1<<2,

		/// <summary>
		/// Manual orders contain this flag
		/// </summary>
		NewManualOrder = 1<<3,
	}
}
