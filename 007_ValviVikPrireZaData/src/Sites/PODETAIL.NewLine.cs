namespace ValviVik.PrireZa.Data
{
    public partial class PODETAIL
    {
        /// <summary>
        /// A new line of the (saved) order po: its order number, vendor, vendor PO number and type
        /// come from the order.
        /// </summary>
        public static PODETAIL Create(PO po)
        {
            PODETAIL d = Create();
            d.PONumber = po.PONumber;
            d.VendorNumber = po.Vendor;
            d.VendorPONumber = po.VendorPO;
            d.Type = po.Type;
            return d;
        }
    }
}
