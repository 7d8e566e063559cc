namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
	/// <summary>
	/// Common actions that can be performed on an GaugeItem
	/// </summary>
	public enum GaugeItemActionType
	{
		/// <summary>
		/// ToCal is 0 and so is the default action.
		/// </summary>
		ToCal,
		FromCal,
		KitToCal
	}
}
