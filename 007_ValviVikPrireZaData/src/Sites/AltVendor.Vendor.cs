namespace ValviVik.PrireZa.Data
{
    public partial class AltVendor
    {
        /// <summary>The supplier (VENDOR row) of this contract, or null when it has none.</summary>
        public VENDOR GetVendor()
        {
            return string.IsNullOrEmpty(VendorNumber) ? null : VENDOR.Get(VendorNumber);
        }
    }
}
