using System;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Util
{
	/// <summary>
	/// Defines behavior that must be implemented by object to be
	/// used select pending orders
	/// </summary>
	public interface IPendingOrderSelector {
		/// <summary>
		/// Action, AllBuyers and AutomaticMode are read-only; the other members can be set by the
		/// caller.
		/// </summary>
		PurchaseActionType Action { get; }
		bool AllBuyers { get; }
		bool AutomaticMode { get; }
		bool IncludeAutoPurchase { get; set; }
		int PurchaseCrib { get; set; }
		/// <summary>
		/// A null BatchId means no batch is given.
		/// </summary>
		int? BatchId { get; set; }
		SQLFilterBuilder GetItemFilter( );
	}

	/// <summary>
	/// Defines actions which can be taken on pending orders
	/// </summary>
	public enum PurchaseActionType {
		/// <summary>
		/// Authorize is 0 and so is the default action.
		/// </summary>
		Authorize,
		Request,
		Return,
		Review,
		Rework,
		/// <summary>
		/// The name the web API gives the review of pending purchases: the same action as Review.
		/// </summary>
		ReviewPurchase = Review
	}
}
