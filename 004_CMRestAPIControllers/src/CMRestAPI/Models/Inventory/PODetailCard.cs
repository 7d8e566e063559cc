namespace CMRestAPI.Models
{
	//------------------------------------------------------------------
	/// <summary>
	/// A PO line as the podetails route lists it: the PODetail model; a basic fetch fills only
	/// id, crib, cribbin, dateordered, itemdescription, description2, item, quantity, vendorname
	/// and vendorponumber.
	/// </summary>
	public class PODetailCard : PODetail, CMRestBase.Models.ICMMapping<PODetailCard, ValviVik.PrireZa.Data.PODETAIL>
	{
		// Backward mapping method
		public new PODetailCard ConvertFrom(ValviVik.PrireZa.Data.PODETAIL obj)
		{
			base.ConvertFrom(obj);
			return this;
		}
	}
}
