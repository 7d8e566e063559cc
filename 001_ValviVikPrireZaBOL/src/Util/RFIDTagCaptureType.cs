namespace ValviVik.PrireZa.BOL.Util
{
	/// <summary>
	/// Identifies RFID tag types
	/// </summary>
	public enum RFIDTagCaptureType {
		/// <summary>
		/// None is 0 and so is the default capture type.
		/// </summary>
		None,
		Employee,
		Item,
		SerializedItem,
		CribBin,
		Lookup
	}
}
