using System;
using System.Linq;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers
{
	/// <summary>
	/// Defines a transition in the state of the transfer
	/// relative to the transaction status present at the remote site initiating the transfer.
	/// The state transition begins in the state identified by FromStatus.
	/// </summary>
	class ISTransferStatusTransition
	{
		/// <summary>
		/// A null fromStatus makes this transition apply from any status not matched explicitly.
		/// </summary>
		public ISTransferStatusTransition(TransferStatuses otherSiteStatus, TransferStatuses? fromStatus, TransferStatuses toStatus, ISTransferTransitionFlags flags)
		{
			OtherSiteStatus = otherSiteStatus;
			FromStatus = fromStatus;
			ToStatus = toStatus;
			Flags = flags;
		}

		/// <summary>
		/// The status we are matching the requesting site is set to.
		/// </summary>
		public TransferStatuses OtherSiteStatus { get; protected set; }
		/// <summary>
		/// The status we are coming from.  Null means from any status we didn't handle explicitly.
		/// </summary>
		public TransferStatuses? FromStatus { get; protected set; }
		/// <summary>
		/// The status we go to if all conditions are satisified.
		/// </summary>
		public TransferStatuses ToStatus { get; protected set; }
		/// <summary>
		/// Parameters of the transition.  Any number of ISTransferTransitionFlags.
		/// </summary>
		public ISTransferTransitionFlags Flags { get; protected set; }
	}
}
