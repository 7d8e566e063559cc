using System;


namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
	/// <summary>
	/// Allows specific explosion flags to be set
	/// </summary>
	[Flags]
	public enum ExplodeFlags {
		/// <summary>
		/// No explosion options are flagged
		/// </summary>
		fNone        = 0,

		/// <summary>
		/// Retrieve all component serialIDs prior to index 'level'
		/// </summary>
		fAllSerialID = 1<<0,

		/// <summary>
		/// Explode only one level
		/// </summary>
		fOneLevel    = 1<<1,

		/// <summary>
		/// i.e. For determining serialIDs to issue.
		///  This condenses the sub-kit data.
		/// </summary>
		fIssue       = 1<<2,
	}
}
