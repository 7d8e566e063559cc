using System;

namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Defines additional attributes that may be applied what initiating or completing a transfer
	/// </summary>
	[FlagsAttribute]public enum TransferFlags
	{
		/// <summary>
		/// Null is 0, so HasFlag(Null) is always true; compare with == instead.
		/// </summary>
		Null               = 0,
		Complete           = 1<<0,
		AutoDelete         = 1<<1,

		SerialStatus       = 1<<2,

		NoBinQuantity      = 1<<3,

		ScrapOut           = 1<<4,
		NoQuantity         = 1<<5,

		NoFillAndKill      = 1<<6,

		/// <summary>
		/// Bits 7 to 19 are unused, leaving room to add low flags beside the quantity-related ones.
		/// </summary>
		InitiateOnly       = 1<<20,
		UpdateQuantity     = 1<<21,

		Track              = 1<<22,


		CompleteTransfer   = 1<<23,
		ResetTransfer      = 1<<24,
		BatchTransfer      = 1<<25,

		/// <summary>
		/// for the destination id has been assigned
		/// </summary>
		SerialIdAssigned   = 1<<26,


		HomeCribSet		   = 1<<27,
		AltDestination     = 1<<28,
		AutoComplete	   = 1<<29,
	}
}
