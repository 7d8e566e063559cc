namespace WelsaZa
{
	/// <summary>
	/// This DeltaType is not user-exposed.
	///  The delta can be relative, relative to null, or absolute.
	/// </summary>
	internal enum DeltaType
	{
		/// <summary>
		/// Members take implicit values 0, 1, 2; inserting one renumbers those after it.
		/// </summary>
		Relative,		//deltas are relative
		RelativeToNull, //deltas are relative only if the original value was null
		Absolute		//delta is based on OriginalData value 
	}
}
