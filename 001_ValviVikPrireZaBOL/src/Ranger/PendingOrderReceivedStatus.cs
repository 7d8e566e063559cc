namespace ValviVik.PrireZa.BOL.Ranger
{
	/// <summary>
	/// Receive status a purchase order report selects its lines by (RangerBO.ReceivedStatus):
	/// 0 open lines, 1 (the default) no receive filter, 2 received lines, 3 lines in inspection,
	/// 4 returned lines.
	/// </summary>
	public enum PendingOrderReceivedStatus
	{
		Open = 0,
		Received = 1,
		ReceivedItems = 2,
		InInspection = 3,
		Returned = 4
	}
}
