/*
 * Models one vendor's share of a pending purchase run: it groups the parent Purchaser's order
 * lines by a vendor, site and blanket hash key, totals them with sales tax, sets quantities for
 * automatic purchasing, and turns the lines into a PO header with PO detail rows. Create loads
 * vendor and site profile data and fixes the hash key, after which EachOrderList finds this
 * vendor's lines again on each enumeration. ComputeTotals or PrePurchaseCheck fill the money
 * properties that the validation rules and ComputeAutoPurchaseQuantity read. Update then writes
 * the PO, adjusts stations and inventory transactions, deletes the pending orders and marks each
 * line processed.
 */
namespace ValviVik.PrireZa.BOL.Managers
{
    using System;
    using Csla;
    using Csla.WORMapper;
    using Csla.Validation;
    using ValviVik.PrireZa.BOL.Properties;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ValviVik.Crystal.Interface;
    using System.Text;
    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Data.Util;
    using WxUser;
    using ValviVik.PrireZa.BOL.Util;
    using ValviVik.PrireZa.Util;

    /// <summary>
    /// Class representing an OpenOrder for a specific vendor
    /// </summary>
    [Serializable]
    public class AVendor : TransactionableObject<AVendor>, IPrimaryDescription, IPODeliveryInfo
    {
        #region Price Types -- these correspond to the 'cost type' on a requisition
        /// <summary>
        /// Indicates a product with a fixed price for purchased and used
        /// </summary>
        private const int PRICETYPE_FIXED = 0;

        /// <summary>
        /// Indicates a product with a target price ratio for purchased, but not used
        /// </summary>
        private const int PRICETYPE_COST_RATIO = 1;

        /// <summary>
        /// Indicates a product with a surcharge price for purchased, but not used
        /// </summary>
        private const int PRICETYPE_SURCHARGE = 2;

        /// <summary>
        /// Indicates a product with a average cost
        /// </summary>
        private const int PRICETYPE_AVERAGECOST = 3;

        /// <summary>
        /// Indicates a product with a FIFO cost
        /// </summary>
        private const int PRICETYPE_FIFO = 4;
        #endregion

        #region Properties
        /// <summary>
        /// Recomputes every money total from the parent Purchaser's PO type, automatic mode and
        /// crib. When there is no Purchaser ancestor nothing runs, so OrderTotal, OrderMax,
        /// SalesTax and the other totals keep whatever values they held before.
        /// </summary>
        internal protected void ComputeTotals()
        {
            Purchaser purchaser = GetPurchaser();

            if (purchaser != null)
            {
                int CribToUse = 0;
                
                // The crib stays 0, which ComputeTotal treats as no site filter, only when the
                // selection flags equal exactly the Vendor flag; any other combination passes the
                // purchase crib so the totals are narrowed to that crib's site.
                if (purchaser.SelectionFlags != PendingOrder.SelectionFlags.Vendor)
                {
                    CribToUse = purchaser.PurchaseCrib;
                }

                ComputeTotal(purchaser.POType, purchaser.AutomaticMode, CribToUse);
            }
        }

        void ComputeTotal(PoType.Types iType, bool bAuto, int CribToUse)
        {
            // Get the total 
            decimal Tax = GlobalSettingsCache.SalesTax;
            // VSiteID starts as this vendor's own site and is replaced by the site that owns the
            // given crib; the loop below compares the two to decide which lines are counted.
            string VSiteID = SiteID;
            if (CribToUse != 0)
            {
                VSiteID = SiteProfile.GetSiteIDForCrib(CribToUse);
            }

            // The chained assignment zeroes the local Sum and the three accumulating properties
            // before the loop, so each call starts from nothing instead of adding onto totals from
            // an earlier call.
            decimal Sum = TotalTaxable = OrderTaxable = this.OrderMax = 0.0M;
            // EachOrderList filters the purchaser's lines by this vendor's hash key on each
            // enumeration, so only lines grouped under this vendor are summed here.
            foreach (EachOrderData eod in EachOrderList)
            {
                if (CribToUse != 0)
                {
                    // With a crib given, a line is skipped unless this vendor's SiteID matches the
                    // crib's site ignoring case, or the line is a new manual order. The site test
                    // does not depend on the line, so either every non-manual line counts or none
                    // of them does.
                    if (!(SiteID.Equals(VSiteID, StringComparison.OrdinalIgnoreCase) || eod.IsNewManualOrder))
                    {
                        continue;
                    }
                }

                if (iType == PoType.Types.Rework)
                {
                    // For rework, OrderMax only counts a line when its quantity (the suggested
                    // quantity when positive, otherwise the original one) and its bin minimum are
                    // both non-null and the quantity reaches the minimum. Example: suggested 0,
                    // original 12, bin minimum 10 adds MaxCost × 12; a null bin minimum adds
                    // nothing.
                    int? iQ = ((eod.SuggestedQuantity ?? 0) > 0) ? eod.SuggestedQuantity : eod.OriginalQuantity;
                    int? bmo = eod.BinMinOrder;
                    if (((iQ ?? 0) >= (bmo ?? 0)) && (iQ != null && bmo != null))
                    {
                        OrderMax += (eod.MaxCost ?? 0.0M) * (((eod.SuggestedQuantity ?? 0) > 0) ? (int)eod.SuggestedQuantity : (eod.OriginalQuantity ?? 0));
                    }
                }
                else
                {
                    // Every other PO type adds MaxCost times the same chosen quantity for each
                    // line; a null MaxCost or null original quantity contributes 0 rather than
                    // failing.
                    OrderMax += (eod.MaxCost ?? 0.0M) * (((eod.SuggestedQuantity ?? 0) > 0) ? (int)eod.SuggestedQuantity : (eod.OriginalQuantity ?? 0));
                }

                // The ordered sum uses ThisCost × OrderQuantity. Outside automatic mode every line
                // counts; in automatic mode only lines whose product or station allows auto
                // purchase count, or all lines when the global AutoPurchase setting is 2.
                if (!bAuto || eod.PS.AutoPurchase != 0 || eod.StationAutoPurchase || (GlobalSettingsCache.AutoPurchase == 2))
                {
                    Sum += (eod.ThisCost ?? 0.0M) * (eod.OrderQuantity ?? 0);
                }

                // Taxable lines feed two bases: OrderTaxable, under the same auto-purchase filter
                // as Sum, and TotalTaxable, which uses MaxCost and the chosen quantity for every
                // taxable line and later adds tax onto OrderMax.
                if ((eod.PS.SalesTaxable ?? 0) != 0)
                {
                    if (!bAuto || eod.PS.AutoPurchase != 0 || eod.StationAutoPurchase || (GlobalSettingsCache.AutoPurchase == 2))
                    {
                        OrderTaxable += (eod.ThisCost ?? 0.0M) * (eod.OrderQuantity ?? 0);
                    }

                    TotalTaxable += (eod.MaxCost ?? 0.0M) * (((eod.SuggestedQuantity ?? 0) > 0) ? (int)eod.SuggestedQuantity : (eod.OriginalQuantity ?? 0));
                }
            }

            // Tax is rounded to two places before it is added. Example at a 0.07 rate: a taxable
            // line of 10.00 × 3 and a non-taxable line of 5.00 × 2 give Sum 40.00, OrderTaxable
            // 30.00, SalesTax 2.10 and OrderWithTax 42.10.
            SalesTax = Math.Round(OrderTaxable * Tax, 2);
            OrderWithTax = Sum + SalesTax;
            // OrderMax ends as the maximum-cost total plus the rounded tax on TotalTaxable;
            // OrderTotal is assigned last and holds the untaxed ordered sum.
            OrderMax += Math.Round(TotalTaxable * Tax, 2);
            OrderTotal = Sum;
        }

        /// <summary>
        /// Returns ThisCost times OrderQuantity, falling back to SuggestedQuantity when
        /// OrderQuantity is null, and 0 when ThisCost is null or both quantities are null. Example:
        /// ThisCost 2.50, OrderQuantity null, SuggestedQuantity 4 gives 10.00.
        /// </summary>
        [Browsable(false)]
        decimal TotalCostForQuantityForOrder(EachOrderData eod)
        {
            if (eod.ThisCost == null)
                return 0.0M;

            if (eod.OrderQuantity != null)
                return ((decimal)(int)eod.OrderQuantity) * (decimal)eod.ThisCost;

            if (eod.SuggestedQuantity != null)
                return ((decimal)(int)eod.SuggestedQuantity) * (decimal)eod.ThisCost;

            return 0M;
        }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage
        {
            get { return GetProperty<string>(ErrorMessageProperty); }
            set { SetProperty<string>(ErrorMessageProperty, value); }
        }

        /// <summary>
        /// Gets the po object.
        /// </summary>
        /// <value>
        /// The po object.
        /// </value>
        public PO POObject
        {
            get { return GetProperty<PO>(POObjectProperty); }
            internal set { SetProperty<PO>(POObjectProperty, value); }
        }
        
        [DisplayColumn("Terms", 10)]
        public string Terms
        {
            get
            {
                return GetProperty<string>(TermsProperty);
            }
            set
            {
                SetProperty<string>(TermsProperty, value);
            }
        }
        
        /// <summary>
        /// Gets or sets the E mail address.
        /// </summary>
        /// <value>
        /// The E mail address.
        /// </value>
        public string EMailAddress
        {
            get { return GetProperty<string>(EMailAddressProperty); }
            set { SetProperty<string>(EMailAddressProperty, value); }
        }

        /// <summary>
        /// Gets or sets the bill1.
        /// </summary>
        /// <value>
        /// The bill1.
        /// </value>
        public string Bill1
        {
            get { return GetProperty<string>(Bill1Property); }
            set { SetProperty<string>(Bill1Property, value); }
        }

        /// <summary>
        /// Gets or sets the bill2.
        /// </summary>
        /// <value>
        /// The bill2.
        /// </value>
        public string Bill2
        {
            get { return GetProperty<string>(Bill2Property); }
            set { SetProperty<string>(Bill2Property, value); }
        }

        /// <summary>
        /// Gets or sets the bill3.
        /// </summary>
        /// <value>
        /// The bill3.
        /// </value>
        public string Bill3
        {
            get { return GetProperty<string>(Bill3Property); }
            set { SetProperty<string>(Bill3Property, value); }
        }

        /// <summary>
        /// Gets or sets the bill4.
        /// </summary>
        /// <value>
        /// The bill4.
        /// </value>
        public string Bill4
        {
            get { return GetProperty<string>(Bill4Property); }
            set { SetProperty<string>(Bill4Property, value); }
        }

        /// <summary>
        /// Gets or sets the freight.
        /// </summary>
        /// <value>
        /// The freight.
        /// </value>
        [DisplayColumnAttribute("Freight", 1)]
        public decimal Freight
        {
            get { return GetProperty<decimal>(FreightProperty); }
            set { SetProperty<decimal>(FreightProperty, value); }
        }

        /// <summary>
        /// Gets or sets the order with tax.
        /// </summary>
        /// <value>
        /// The order with tax.
        /// </value>
        [DisplayColumnAttribute("Total", 5)]
        public decimal OrderWithTax
        {
            get { return GetProperty<decimal>(OrderWithTaxProperty); }
            set { SetProperty<decimal>(OrderWithTaxProperty, value); }
        }

        /// <summary>
        /// Gets or sets the sales tax.
        /// </summary>
        /// <value>
        /// The sales tax.
        /// </value>
        [DisplayColumn("Tax", 4)]
        public decimal SalesTax
        {
            get { return GetProperty<decimal>(SalesTaxProperty); }
            set { SetProperty<decimal>(SalesTaxProperty, value); }
        }

        /// <summary>
        /// Gets or sets the total taxable.
        /// </summary>
        /// <value>
        /// The total taxable.
        /// </value>
        public decimal TotalTaxable
        {
            get { return GetProperty<decimal>(TotalTaxableProperty); }
            set { SetProperty<decimal>(TotalTaxableProperty, value); }
        }

        /// <summary>
        /// Gets or sets the order taxable.
        /// </summary>
        /// <value>
        /// The order taxable.
        /// </value>
        public decimal OrderTaxable
        {
            get { return GetProperty<decimal>(OrderTaxableProperty); }
            set { SetProperty<decimal>(OrderTaxableProperty, value); }
        }

        /// <summary>
        /// Gets or sets the blanket PO.
        /// </summary>
        /// <value>
        /// The blanket PO.
        /// </value>
        public string BlanketPO
        {
            get { return GetProperty<string>(BlanketPOProperty); }
            set { SetProperty<string>(BlanketPOProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fax phone.
        /// </summary>
        /// <value>
        /// The fax phone.
        /// </value>
        public string FaxPhone
        {
            get { return GetProperty<string>(FaxPhoneProperty); }
            set { SetProperty<string>(FaxPhoneProperty, value); }
        }

        /// <summary>
        /// Gets or sets the EDI phone.
        /// </summary>
        /// <value>
        /// The EDI phone.
        /// </value>
        public string EdiPhone
        {
            get { return GetProperty<string>(EdiPhoneProperty); }
            set { SetProperty<string>(EdiPhoneProperty, value); }
        }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>
        /// The phone.
        /// </value>
        public string Phone
        {
            get { return GetProperty<string>(PhoneProperty); }
            set { SetProperty<string>(PhoneProperty, value); }
        }

        /// <summary>
        /// Gets or sets the type of the order method.
        /// </summary>
        /// <value>
        /// The type of the order method.
        /// </value>
        public OrderMethodType OrderMethod
        {
            get { return GetProperty<OrderMethodType>(OrderMethodProperty); }
            set { SetProperty<OrderMethodType>(OrderMethodProperty, value); }
        }

        /// <summary>
        /// Gets or sets the type of the EDI format.
        /// </summary>
        /// <value>
        /// The type of the EDI format.
        /// </value>
        public EdiFormatType EDIFormatType
        {
            get { return GetProperty<EdiFormatType>(EDIFormatTypeProperty); }
            set { SetProperty<EdiFormatType>(EDIFormatTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the PO release number.
        /// </summary>
        /// <value>
        /// The PO release number.
        /// </value>
        public int POReleaseNumber
        {
            get { return GetProperty<int>(POReleaseNumberProperty); }
            set { SetProperty<int>(POReleaseNumberProperty, value); }
        }

        /// <summary>
        /// Gets or sets the order max.
        /// </summary>
        /// <value>
        /// The order max.
        /// </value>
        [DisplayColumnAttribute("All Items", 6)]
        public decimal OrderMax
        {
            get { return GetProperty<decimal>(OrderMaxProperty); }
            set { SetProperty<decimal>(OrderMaxProperty, value); }
        }

        /// <summary>
        /// Gets or sets the order total.
        /// </summary>
        /// <value>
        /// The order total.
        /// </value>
        [DisplayColumn("Ord $", 3)]
        public decimal OrderTotal
        {
            get { return GetProperty<decimal>(OrderTotalProperty); }
            set { SetProperty<decimal>(OrderTotalProperty, value); }
        }

        /// <summary>
        /// Gets or sets the min amount.
        /// </summary>
        /// <value>
        /// The min amount.
        /// </value>
        [DisplayColumn("Min $", 2)]
        public decimal MinAmount
        {
            get { return GetProperty<decimal>(MinAmountProperty); }
            set { SetProperty<decimal>(MinAmountProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vendor number.
        /// </summary>
        /// <value>
        /// The vendor number.
        /// </value>
        public string VendorNumber
        {
            get { return GetProperty<string>(VendorNumberProperty); }
            set { SetProperty<string>(VendorNumberProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the vendor.
        /// </summary>
        /// <value>
        /// The name of the vendor.
        /// </value>
        public string VendorName
        {
            get { return GetProperty<string>(VendorNameProperty); }
            set { SetProperty<string>(VendorNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the vendor PO.
        /// </summary>
        /// <value>
        /// The vendor PO.
        /// </value>
        [DisplayColumn("PO #", 7)]
        public string VendorPO
        {
            get
            {
                string sV = GetProperty<string>(VendorPOProperty);

                // An empty stored value is reported as null; null and any other text pass through
                // unchanged, so callers see one value for "no PO number".
                if (sV == string.Empty)
                    return null;
                else
                    return sV;
            }
            
            set
            {
                SetProperty<string>(VendorPOProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the date required.
        /// </summary>
        /// <value>
        /// The date required.
        /// </value>
        [DisplayColumn("Date Reqd", 8)]
        public string DateRequired
        {
            get { return GetProperty<string>(DateRequiredProperty); }
            set { SetProperty<string>(DateRequiredProperty, value); }
        }

        /// <summary>
        /// Gets or sets the shipping.
        /// </summary>
        /// <value>
        /// The shipping.
        /// </value>
        [DisplayColumn("Shipping Instructs", 9)]
        public string Shipping
        {
            get { return GetProperty<string>(ShippingProperty); }
            set { SetProperty<string>(ShippingProperty, value); }
        }

        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>
        /// The address1.
        /// </value>
        public string Address1
        {
            get { return GetProperty<string>(Address1Property); }
            set { SetProperty<string>(Address1Property, value); }
        }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        public string Address2
        {
            get { return GetProperty<string>(Address2Property); }
            set { SetProperty<string>(Address2Property, value); }
        }

        /// <summary>
        /// Gets or sets the address3.
        /// </summary>
        /// <value>
        /// The address3.
        /// </value>
        public string Address3
        {
            get { return GetProperty<string>(Address3Property); }
            set { SetProperty<string>(Address3Property, value); }
        }

        /// <summary>
        /// Gets or sets the address4.
        /// </summary>
        /// <value>
        /// The address4.
        /// </value>
        public string Address4
        {
            get { return GetProperty<string>(Address4Property); }
            set { SetProperty<string>(Address4Property, value); }
        }

        /// <summary>
        /// Gets or sets the ship to1.
        /// </summary>
        /// <value>
        /// The ship to1.
        /// </value>
        public string ShipTo1
        {
            get { return GetProperty<string>(ShipTo1Property); }
            set { SetProperty<string>(ShipTo1Property, value); }
        }

        /// <summary>
        /// Gets or sets the ship to2.
        /// </summary>
        /// <value>
        /// The ship to2.
        /// </value>
        public string ShipTo2
        {
            get { return GetProperty<string>(ShipTo2Property); }
            set { SetProperty<string>(ShipTo2Property, value); }
        }

        /// <summary>
        /// Gets or sets the ship to3.
        /// </summary>
        /// <value>
        /// The ship to3.
        /// </value>
        public string ShipTo3
        {
            get { return GetProperty<string>(ShipTo3Property); }
            set { SetProperty<string>(ShipTo3Property, value); }
        }

        /// <summary>
        /// Gets or sets the ship to4.
        /// </summary>
        /// <value>
        /// The ship to4.
        /// </value>
        public string ShipTo4
        {
            get { return GetProperty<string>(ShipTo4Property); }
            set { SetProperty<string>(ShipTo4Property, value); }
        }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment
        {
            get { return GetProperty<string>(CommentProperty); }
            set { SetProperty<string>(CommentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the site ID.
        /// </summary>
        /// <value>
        /// The site ID.
        /// </value>
        public string SiteID
        {
            get { return GetProperty<string>(SiteIDProperty); }
            set { SetProperty<string>(SiteIDProperty, value); }
        }

        /// <summary>
        /// Gets or sets the site buyer ID.
        /// </summary>
        /// <value>
        /// The site buyer ID.
        /// </value>
        public string SiteBuyerID
        {
            get { return GetProperty<string>(SiteBuyerIDProperty); }
            set { SetProperty<string>(SiteBuyerIDProperty, value); }
        }

        /// <summary>
        /// Gets or sets the blanket number.
        /// </summary>
        /// <value>
        /// The blanket number.
        /// </value>
        public string BlanketNumber
        {
            get { return GetProperty<string>(BlanketNumberProperty); }
            set { SetProperty<string>(BlanketNumberProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ovr auto purchase days.
        /// </summary>
        /// <value>
        /// The ovr auto purchase days.
        /// </value>
        public int OvrAutoPurchaseDays
        {
            get { return GetProperty<int>(OvrAutoPurchaseDaysProperty); }
            set { SetProperty<int>(OvrAutoPurchaseDaysProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [vendor inactive].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [vendor inactive]; otherwise, <c>false</c>.
        /// </value>
        public bool VendorInactive
        {
            get { return GetProperty<bool>(VendorInactiveProperty); }
            set { SetProperty<bool>(VendorInactiveProperty, value); }
        }

        /// <summary>
        /// Gets the vendor hash key.
        /// </summary>
        /// <value>
        /// The vendor hash key.
        /// </value>
        [DisplayColumn("Sup #", 0)]
        public string HashKey
        {
            // HashKey has no setter; Create loads it with LoadProperty once the vendor number,
            // site and blanket number are in place, and EachOrderList compares each line's key
            // against it.
            get
            {
                return GetProperty<string>(HashKeyProperty);
            }
        }

        /// <summary>
        /// Gets or sets the override RPTREX PO.
        /// </summary>
        /// <value>
        /// The override RPTREX PO.
        /// </value>
        public string OverrideRptRexPO
        {
            get { return GetProperty<string>(OverrideRptRexPOProperty); }
            set { SetProperty<string>(OverrideRptRexPOProperty, value); }
        }

        /// <summary>
        /// Gets or sets the site override auto purchase.
        /// </summary>
        /// <value>
        /// The site override auto purchase.
        /// </value>
        public int? SiteOvrAutoPurchaseDays
        {
            get { return GetProperty<int?>(SiteOvrAutoPurchaseDaysProperty); }
            set { SetProperty<int?>(SiteOvrAutoPurchaseDaysProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the PO printer.
        /// </summary>
        /// <value>
        /// The name of the PO printer.
        /// </value>
        public string POPrinterName
        {
            get { return GetProperty<string>(POPrinterNameProperty); }
            set { SetProperty<string>(POPrinterNameProperty, value); }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Prevents a default instance of the <see cref="AVendor"/> class from being created.
        /// </summary>
        protected AVendor()
        {
            // Switches off the base class's IEditableObject handling so bound controls do not
            // begin, cancel or commit edit levels on this object.
            DisableIEditableObject = true;
        }
        #endregion

        /// <summary>
        /// Parses the vendor's free-text required date with DateTime.TryParse under the current
        /// culture and keeps only the date part. Unparsable, empty or null text yields null, which
        /// lets Update fall through to its lead-time rule for the required date.
        /// </summary>
        DateTime? CheckDateEntry(string dateRequired)
        {
            DateTime d;
            if (!DateTime.TryParse(dateRequired, out d))
                return null;
            return d.Date;
        }

        /// <summary>
        /// Computes the purchase quantity.
        /// </summary>
        /// <param name="manualAutoPurchaseCommand">if <c>true</c> [manual auto purchase command].</param>
        /// <param name="iType">Type of the i.</param>
        public void ComputeAutoPurchaseQuantity(bool manualAutoPurchaseCommand, PoType.Types iType)
        {
            // Purchasing is allowed when either the ordered total or the all-items maximum reaches
            // the vendor minimum. Example: MinAmount 100, OrderTotal 60 and OrderMax 120 give
            // true; both totals below 100 give false and every quantity is then reset to 0.
            bool bPurchase = ((OrderTotal >= MinAmount) || (OrderMax >= MinAmount));
            ComputeAutoPurchaseQuantity(manualAutoPurchaseCommand, iType, bPurchase);
        }

        /// <summary>
        /// Computes the purchase quantity.
        /// </summary>
        /// <param name="manualAutoPurchaseCommand">if <c>true</c> manual auto purchase command.</param>
        /// <param name="iType">Type of the i.</param>
        public void ComputeAutoPurchaseQuantity(bool manualAutoPurchaseCommand, PoType.Types iType, bool bPurchase)
        {
            // The global AutoPurchase value is read once before the loop; its values 1 and 2
            // change which lines get a quantity in Purchase mode below.
            int iGlobalAutoPurchase = GlobalSettingsCache.AutoPurchase;
            foreach (EachOrderData eod in EachOrderList)
            {
                // Every line's OrderQuantity is reset to 0 first, so when bPurchase is false, or
                // the PO type is neither Rework nor Purchase, every line ends with nothing to
                // order.
                eod.OrderQuantity = 0;
                if (bPurchase)
                {
                    if (iType == PoType.Types.Rework)
                    {
                        int? iQ = ((eod.SuggestedQuantity ?? 0) > 0) ? eod.SuggestedQuantity : eod.OriginalQuantity;
                        int? bmo = eod.BinMinOrder;
                        // Rework lines get a quantity only under the same rule ComputeTotal uses
                        // for OrderMax: a non-null chosen quantity that reaches a non-null bin
                        // minimum.
                        if (((iQ ?? 0) >= (bmo ?? 0)) && (iQ != null && bmo != null))
                        {
                            eod.OrderQuantity = ((eod.SuggestedQuantity ?? 0) > 0) ? eod.SuggestedQuantity : eod.OriginalQuantity;
                        }
                    }
                    else if (iType == PoType.Types.Purchase)
                    {
                        // A Purchase line gets its quantity when the product or station allows
                        // auto purchase, when the global setting is 2, or when a manual
                        // auto-purchase command runs and the global setting is not 1.
                        if (eod.PS.AutoPurchase > 0
                            || eod.StationAutoPurchase
                            || (iGlobalAutoPurchase == 2)
                            || (manualAutoPurchaseCommand && (iGlobalAutoPurchase != 1)))
                        {
                            eod.OrderQuantity = ((eod.SuggestedQuantity ?? 0) > 0) ? eod.SuggestedQuantity : eod.OriginalQuantity;
                        }
                    }

                    // Each line is priced once bPurchase holds, whatever the PO type, and before
                    // its cost is added to the order total below.
                    eod.SetPrice();
                    if (iType == PoType.Types.Purchase)
                    {
                        if (eod.PS.AutoPurchase > 0
                            || eod.StationAutoPurchase
                            || (iGlobalAutoPurchase == 2)
                            || (manualAutoPurchaseCommand && (iGlobalAutoPurchase != 1)))
                        {
                            // Adds ThisCost × OrderQuantity for the lines chosen above onto the
                            // existing OrderTotal, which this method does not zero first; a null
                            // OrderQuantity adds 0 through the null-coalescing at the end.
                            OrderTotal += (decimal)eod.ThisCost * eod.OrderQuantity ?? 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the PO hash key
        /// </summary>
        /// <returns></returns>
        public string GetVendorHashKey()
        {
            // Builds the key that groups order lines under this vendor: the vendor number, then
            // '-' and the site unless the site is empty or exactly "DEFAULT", then '/' and the
            // blanket number when present. Example: vendor V100, site EAST, blanket B7 gives
            // "V100-EAST/B7"; site DEFAULT with no blanket gives "V100".
            StringBuilder sb = new StringBuilder(VendorNumber);

            if (!string.IsNullOrEmpty(SiteID) && (!SiteID.Equals("DEFAULT")))
            {
                sb.Append('-');
                sb.Append(SiteID);
            }

            if (!string.IsNullOrEmpty(BlanketNumber))
            {
                sb.Append('/');
                sb.Append(BlanketNumber);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Only automatic runs can be forced: when the purchaser asks for Ordered or Printed and
        /// this vendor's site profile has SitePOApprovalOption 1, Update lowers the status to
        /// Requested. A missing site profile or any other option value leaves the requested status
        /// unchanged.
        /// </summary>
        internal bool IsForceToRequestedStatus(Purchaser aPurchaser)
        {
            POStatuses NewPOStatus = aPurchaser.NewPOStatus;
            bool forceToRequestedStatus = false;
            if (aPurchaser.AutomaticMode)
            {
                if ((NewPOStatus == POStatuses.Ordered) || (NewPOStatus == POStatuses.Printed))
                {
                    SiteProfile anSP = SiteProfile.Get(SiteID);
                    if (anSP != null)
                    {
                        if (anSP.SitePOApprovalOption == 1)
                        {
                            forceToRequestedStatus = true;
                        }
                    }
                }
            }
            return forceToRequestedStatus;
        }

        /// <summary>
        /// Gets the auto-generated PO number by increasing the next po number global setting
        /// </summary>
        /// <returns></returns>
        public static string GetAutoPONumber()
        {
            // Returns the current next-PO value and stores its successor in the cache, so each
            // call hands out a new number. When the cached value is empty, the
            // Purchasing/NextPONumber setting is read with 1 as its default.
            string NextPONumber = GlobalSettingsCache.NextPONumber;
            if (string.IsNullOrEmpty(NextPONumber))
                NextPONumber = GlobalSettingsCache.Get("Purchasing", "NextPONumber", 1).ToString();

            GlobalSettingsCache.NextPONumber = KeyGenerator.GenerateNextKeyValue(NextPONumber);
            return NextPONumber;
        }

        /// <summary>
        /// Writes this vendor's picked lines as one PO and returns how many lines were processed;
        /// SavePONumber receives the new PO number, or stays 0 when nothing was written. The header
        /// is created for the first line that gets that far and reused for the rest, and every save
        /// goes through the caller's context.
        /// </summary>
        internal int Update(TransactionContext context, Purchaser aPurchaser, DateTime Now, out int SavePONumber)
        {
            POStatuses NewPOStatus = aPurchaser.NewPOStatus;
            // The target status may be lowered to Requested by the site approval rule before
            // anything is written; the header status and the OnOrder test further down both use
            // this adjusted value.
            if (IsForceToRequestedStatus(aPurchaser))
            {
                NewPOStatus = POStatuses.Requested;
            }

            // Global settings are read once so every line in this run uses the same tax percent
            // and auto-required and auto-promised flags; now is the date part of the run time and
            // is the base for lead-time dates.
            decimal salesTaxPercent = GlobalSettingsCache.SalesTaxPercentage;
            bool autoRequired = GlobalSettingsCache.AutoRequired;
            bool autoPromised = GlobalSettingsCache.AutoPromised;
            DateTime now = Now.Date;
            PoType.Types POType = aPurchaser.POType;
            // These locals live outside the line loop, so po, olDetail and alternateStation keep
            // the value from an earlier line unless reassigned; altStationUsesExtUPC is reset per
            // line and says whether a station was found for it.
            PO po = null;
            VENDOR v = null;
            PODETAIL olDetail = null;
            PODETAIL newDetail = null;
            PendingOrder pendingOrder = null;
            STATION alternateStation = null;
            INVENTRY invRec = null;
            Transfers transfer = null;

            SavePONumber = 0;
            int iProcessed = 0;
            AVendor vendorBeingPurchased = this;

            // A purchaser selecting by vendor uses crib 0, which PickedSomeForThisVendor treats as
            // no crib filter; any other selection passes the purchase crib.
            int iHashedCribSelection = (((aPurchaser.SelectionFlags) & PendingOrder.SelectionFlags.Vendor) == PendingOrder.SelectionFlags.Vendor) ? 0 : aPurchaser.PurchaseCrib;

            // Nothing is written, and 0 is returned, unless at least one unprocessed line with a
            // positive quantity passes the crib filter.
            if (vendorBeingPurchased.PickedSomeForThisVendor(iHashedCribSelection))
            {
                if (aPurchaser.AutomaticMode)
                {
                    // In automatic mode a vendor whose auto-purchase weekdays exclude today, or
                    // that is inactive, is skipped; CheckAutoPurchaseDays logs the skip itself.
                    if (!vendorBeingPurchased.CheckAutoPurchaseDays() || vendorBeingPurchased.VendorInactive)
                    {
                        return 0;
                    }
                }

                if (aPurchaser.AutomaticMode)
                {
                    // Automatic mode also writes only Purchase-type POs and only when OrderTotal
                    // has reached MinAmount, so the totals must already be computed when this
                    // runs.
                    if ((POType != PoType.Types.Purchase) || (vendorBeingPurchased.MinAmount > vendorBeingPurchased.OrderTotal))
                        return 0;
                }

                string vendorPO = string.Empty;

                foreach (EachOrderData eod in vendorBeingPurchased.EachOrderList)
                {
                    // Only lines with a positive OrderQuantity that are not yet flagged Processed
                    // are written; the flag set at the end of each line lets a repeated call skip
                    // lines already on a PO.
                    if (((eod.OrderQuantity ?? 0) > 0) && (eod.State & eodState.Processed) != eodState.Processed)
                    {
                        int thisEODID = eod.ID ?? 0;
                        try
                        {
                            bool altStationUsesExtUPC = false;
                            // The station to take stock from is searched in order: for returns,
                            // the original PO detail's alternate receive bin, then the transfer's
                            // tracking bin, then the reworked item's station in the same crib;
                            // finally, for any PO type, the line's own crib bin. The first station
                            // found wins.
                            if (POType == PoType.Types.Return)
                            {
                                // The detail where the receipt happened.
                                if ((eod.OriginalPODetail ?? 0) != 0)
                                {
                                    // olDetail is loaded here only for returns with an original
                                    // detail; the return split and the cost of type-2 details
                                    // further down read it.
                                    olDetail = PODETAIL.Get(eod.OriginalPODetail ?? 0);
                                    if ((olDetail != null) && !string.IsNullOrEmpty(olDetail.AltReceiveToCribBin))
                                    {
                                        alternateStation = STATION.Get(olDetail.AltReceiveToCribBin);
                                        altStationUsesExtUPC = alternateStation != null;
                                    }
                                }
                            }

                            // The pending order row must still exist; a missing one throws, which
                            // stops the whole update unless the catch below collects it.
                            pendingOrder = PendingOrder.Get((int)thisEODID);

                            if (pendingOrder == null)
                            {
                                throw new WxException(string.Format(Resources.IDS_PENDINGORDERRECORDWITHIDDNOTFOUND, thisEODID));
                            }

                            // The inventory record is only used for the rework fallback of
                            // returns; a missing record skips that fallback.
                            invRec = INVENTRY.Get(eod.ItemNumber);

                            if (!altStationUsesExtUPC && POType == PoType.Types.Return)
                            {
                                // original station
                                transfer = Transfers.GetFirst("PODetailID = {0}", string.Empty, eod.OriginalPODetail);
                                if (transfer != null && !string.IsNullOrEmpty(transfer.TrackingCribBin))
                                {
                                    alternateStation = STATION.Get(transfer.TrackingCribBin);
                                    altStationUsesExtUPC = alternateStation != null;
                                }

                                if (!altStationUsesExtUPC && invRec != null)
                                {
                                    // Items marked to receive new stock as rework look up the
                                    // station holding the reworked item number in the line's crib.
                                    if ((invRec.ReceiveNewAsRework ?? 0) > 0)
                                    {
                                        alternateStation = STATION.GetFirst("Crib = {0} AND Item = {1}", string.Empty, eod.Crib, invRec.ReworkedItemNumber);
                                        altStationUsesExtUPC = alternateStation != null;
                                    }
                                }
                            }

                            // For any PO type, a line with its own crib bin uses that bin's
                            // station when no earlier source produced one.
                            if (!altStationUsesExtUPC && !string.IsNullOrEmpty(eod.CribBin))
                            {
                                alternateStation = STATION.Get(eod.CribBin);
                                altStationUsesExtUPC = alternateStation != null;
                            }

                            // Header creation happens once per call because SavePONumber stays 0
                            // until the first PO is saved. For a vendor with release numbers the
                            // vendor PO is recomputed with bUpdate true, which increments and
                            // saves the vendor's release counter.
                            if (SavePONumber == 0)
                            {
                                if (vendorBeingPurchased.POReleaseNumber > 0)
                                {
                                    v = VENDOR.Get(vendorBeingPurchased.VendorNumber);
                                    vendorBeingPurchased.ComputeVendorPO(v, true);
                                }

                                po = PO.Create();

                                po.POStatusNo = (byte)NewPOStatus;
                                po.PODate = Now;
                                po.POStatusDate = po.PODate;
                                po.Vendor = vendorBeingPurchased.VendorNumber;
                                po.VendorPO = vendorBeingPurchased.VendorPO;
                                // An empty vendor PO falls back to GetAutoPONumber, which also
                                // advances the global next-PO counter; vendorPO keeps the chosen
                                // number for every detail row.
                                if (string.IsNullOrEmpty(po.VendorPO))
                                    po.VendorPO = GetAutoPONumber();

                                vendorPO = po.VendorPO;
                                po.DateRequired = vendorBeingPurchased.DateRequired;
                                po.Shipping = vendorBeingPurchased.Shipping;
                                po.Address1 = vendorBeingPurchased.Address1;
                                po.Address2 = vendorBeingPurchased.Address2;
                                po.Address3 = vendorBeingPurchased.Address3;
                                po.Address4 = vendorBeingPurchased.Address4;
                                po.Comments = vendorBeingPurchased.Comment;
                                po.ShipTo1 = vendorBeingPurchased.ShipTo1;
                                po.ShipTo2 = vendorBeingPurchased.ShipTo2;
                                po.ShipTo3 = vendorBeingPurchased.ShipTo3;
                                po.ShipTo4 = vendorBeingPurchased.ShipTo4;
                                po.BillTo1 = vendorBeingPurchased.Bill1;
                                po.BillTo2 = vendorBeingPurchased.Bill2;
                                po.BillTo3 = vendorBeingPurchased.Bill3;
                                po.BillTo4 = vendorBeingPurchased.Bill4;
                                po.Freight = vendorBeingPurchased.Freight;
                                po.Terms = vendorBeingPurchased.Terms;
                                po.Type = (int)POType;
                                po.BlanketPO = vendorBeingPurchased.BlanketPO;
                                po.Phone = vendorBeingPurchased.Phone;
                                po.FaxPhone = vendorBeingPurchased.FaxPhone;
                                po.EdiPhone = vendorBeingPurchased.EdiPhone;
                                po.EMailAddress = vendorBeingPurchased.EMailAddress;
                                po.SiteID = vendorBeingPurchased.SiteID;
                                // Header address, billing, shipping and contact fields are copied
                                // straight from this object, so Create and any edits made since
                                // decide what the PO shows.
                                po.SalesTaxPercent = salesTaxPercent;

                                // Automatic runs record the site buyer as creator; manual runs
                                // record the current user as both requestor and creator. The site
                                // buyer becomes the PO buyer in both cases.
                                if (aPurchaser.AutomaticMode)
                                {
                                    po.PoCreatedByID = vendorBeingPurchased.SiteBuyerID;
                                }
                                else
                                {
                                    po.PORequestorID = EMPLOYEE.GetCurrentUserId();
                                    po.PoCreatedByID = po.PORequestorID;
                                }
                                po.POBuyerID = vendorBeingPurchased.SiteBuyerID;

                                // Need to add text about POs returned from RTOS
                                // Note this is only for the first one found in one vendor
                                if (POType == PoType.Types.Return)
                                {
                                    // Return POs take their comment from the vendor PO number on
                                    // the first line's original PO detail only; the loop breaks
                                    // after that one line.
                                    string vendorPORTOS = string.Empty;
                                    foreach (EachOrderData eData in vendorBeingPurchased.EachOrderList)
                                    {
                                        vendorPORTOS = PODETAIL.GetField<string>("VendorPONumber", eData.OriginalPODetail);
                                        po.Comments = Resources.IDS_RETURNEDFROMPO + " " + vendorPORTOS;
                                        // we just need one eod
                                        break;
                                    }
                                }

                                // Saving the header assigns PONumber, which every detail row below
                                // takes through SavePONumber; the vendor is then marked for
                                // SaveNotReceivedVendor processing.
                                po.Update(context);

                                SavePONumber = po.PONumber;

                                MarkProcessingNeededFunctions.MarkProcessingNeeded(ProcessingCodes.SaveNotReceivedVendor, 0, 0, 0, vendorBeingPurchased.VendorNumber);
                            }

                            if (POType == PoType.Types.Return)
                            {
                                if ((eod.OriginalPODetail ?? 0) != 0)
                                {
                                    // For a return against an original detail, that detail is cut
                                    // to the returned quantity and stamped with the return date
                                    // and reason. When fewer than the original were returned and
                                    // inspection did not fail, a copy holds the rest. Example: 10
                                    // received, 4 returned leaves the original at 4 and a new
                                    // detail of 6.
                                    olDetail.Quantity = eod.OrderQuantity;
                                    {
                                        if (((eod.OriginalQuantity ?? 0) > (eod.OrderQuantity ?? 0))
                                            && (eod.CurrentStatus != EachOrderData.InspectionState.Failed))
                                        {
                                            newDetail = PODETAIL.Create(olDetail);
                                            newDetail.Quantity = eod.OriginalQuantity - eod.OrderQuantity;
                                            newDetail.Update(context);
                                        }
                                        olDetail.ReturnedDate = Now;
                                        olDetail.ReasonCode = aPurchaser.FailReasonCode;
                                        olDetail.Update(context);
                                    }
                                }
                            }
                            // The new detail copies the line's item, quantity and descriptions and
                            // points at the header through SavePONumber; a return with a station
                            // found is tied to that station's crib bin instead of the line's.
                            newDetail = PODETAIL.Create();
                            newDetail.DateOrdered = po.PODate;
                            newDetail.PONumber = SavePONumber;
                            newDetail.Item = eod.ItemNumber;
                            newDetail.Quantity = eod.OrderQuantity;
                            if ((POType == PoType.Types.Return) && altStationUsesExtUPC)
                                newDetail.CribBin = alternateStation.CribBin;
                            else
                                newDetail.CribBin = eod.CribBin;
                            newDetail.VendorNumber = eod.VendorNumber;
                            newDetail.ItemDescription = eod.ItemDescription;
                            newDetail.Crib = eod.Crib;
                            newDetail.UPCCode = eod.UPCCode;
                            newDetail.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
                            newDetail.Type = (int)POType;
                            // When the detail type value is 2 the cost comes from the original
                            // detail loaded above; otherwise it is the line's current ThisCost.
                            newDetail.Cost = (newDetail.Type == 2) ? olDetail.Cost : eod.ThisCost;
                            newDetail.BlanketPO = vendorBeingPurchased.BlanketPO;
                            newDetail.VendorPONumber = vendorPO;

                            newDetail.Description2 = eod.Description2;

                            newDetail.VendorItemNumber = eod.VendorItemNumber;
                            newDetail.Comments = eod.Comment;
                            newDetail.SalesTaxable = eod.PS.SalesTaxable;
                            // The promised date comes from the line; otherwise, with auto-promised
                            // on, it is now plus a lead time: the line's average, else the
                            // station's override, else its average, else the Purchasing/LeadTime
                            // setting defaulting to 7 days. Example: no line lead time and a
                            // station override of 3 give now + 3 days.
                            if (eod.Promised != null)
                            {
                                newDetail.PromisedDate = eod.Promised;
                            }
                            else
                            {
                                if (autoPromised)
                                {
                                    if (eod.AvgLeadTime != null)
                                    {
                                        newDetail.PromisedDate = now.Add(TimeSpan.FromDays((double)eod.AvgLeadTime));
                                    }
                                    else
                                    {
                                        if (alternateStation != null)
                                        {
                                            if ((alternateStation.AvgLeadTime != null) || (alternateStation.OverrideAvgLeadTime != null))
                                            {
                                                newDetail.PromisedDate = now.Add(TimeSpan.FromDays((double)(alternateStation.OverrideAvgLeadTime ?? alternateStation.AvgLeadTime ?? 0)));
                                            }
                                            else
                                            {
                                                newDetail.PromisedDate = now.Add(TimeSpan.FromDays(GlobalSettingsCache.Get("Purchasing", "LeadTime", 7)));
                                            }
                                        }
                                        else
                                        {
                                            newDetail.PromisedDate = now.Add(TimeSpan.FromDays(GlobalSettingsCache.Get("Purchasing", "LeadTime", 7)));
                                        }
                                    }
                                }
                                else
                                {
                                    // With auto-promised off and no date on the line, the promised
                                    // date stays empty.
                                    newDetail.PromisedDate = null;
                                }
                            }

                            // The required date comes from the line, else the vendor's
                            // DateRequired text if it parses, else now plus the line's average
                            // lead time when auto-required is on, else null.
                            if (eod.Required != null)
                            {
                                newDetail.RequiredDate = eod.Required;
                            }
                            else
                            {
                                newDetail.RequiredDate = CheckDateEntry(vendorBeingPurchased.DateRequired);
                                if (newDetail.RequiredDate == null)
                                {
                                    if ((eod.AvgLeadTime != null) && autoRequired)
                                    {
                                        newDetail.RequiredDate = now.Add(TimeSpan.FromDays((double)eod.AvgLeadTime));
                                    }
                                    else
                                    {
                                        newDetail.RequiredDate = null;
                                    }
                                }
                            }

                            newDetail.Special = eod.Special;
                            newDetail.ConfirmNumber = eod.ConfirmNumber;
                            newDetail.OriginalPODetail = (eod.OriginalPODetail ?? 0);
                            newDetail.DistCost = eod.DistCost;
                            newDetail.ReasonCode = aPurchaser.FailReasonCode;
                            // Alternate vendor and work order numbers are copied only when
                            // nonzero, so a 0 on the line leaves the detail's default.
                            if ((eod.AltVendorNo ?? 0) != 0)
                            {
                                newDetail.AltVendorNo = eod.AltVendorNo;
                            }

                            if ((eod.WONo ?? 0) != 0)
                            {
                                newDetail.WONo = eod.WONo;
                            }

                            // User fields are copied always; the inspection flag, item-with-order
                            // flag and custom field values only when the line has them.
                            UserTableInfo.CopyUserFields(eod, newDetail);
                            if (eod.RequiresInspection != null)
                                newDetail.RequiresInspection = eod.RequiresInspection;
                            if (eod.ItemWithOrder)
                                newDetail.ItemWithOrder = eod.ItemWithOrder;
                            if (eod.CustomFieldValues != null)
                                newDetail.FieldList.CopyValuesFrom(eod.CustomFieldValues);

                            // A linked requisition detail is read again and moved to PO status; if
                            // it no longer exists, an InvalidOperationException naming the
                            // PendingOrder ReqDetNo value aborts this line.
                            if (((eod.ReqDetNo ?? 0) != 0))
                            {
                                // Re-validate that this thing is still here.
                                RequestDetail reqDetAnyway = RequestDetail.Get(eod.ReqDetNo);
                                if (reqDetAnyway != null)
                                {
                                    newDetail.ReqDetNo = eod.ReqDetNo;
                                    reqDetAnyway.ReqDetStatusNo = (byte)RequisitionDetailStatuses.PO;
                                    reqDetAnyway.Update(context);
                                }
                                else
                                {
                                    throw new InvalidOperationException(string.Format(Properties.Resources.IDS_MSG_TABLESFIELDSHASINVALIDDATAN, nameof(PendingOrder), nameof(PendingOrder.ReqDetNo), eod.ReqDetNo));
                                }
                            }
                            // The first save assigns the detail Id. It is kept in originalSeqNo
                            // before any reload, because a pessimistic-reload table replaces
                            // newDetail with a refreshed copy; the Id later becomes the
                            // transaction's RelatedKey and the detail's OriginalSeqNo.
                            newDetail.Update(context);
                            int originalSeqNo = newDetail.Id;
                            if (TriggerTableHelper.IsPessimisticReload(nameof(PODETAIL)))
                                newDetail = newDetail.Refresh();
                            newDetail.OriginalSeqNo = originalSeqNo;

                            // Returning more than was originally received splits the excess into a
                            // separate ordinary detail. Example: original 5, return 8 leaves this
                            // detail at 5 and saves a copy of 3 with no OriginalPODetail; the
                            // lowered quantity here is persisted by the final save further down.
                            if ((POType == PoType.Types.Return) &&
                                eod.OriginalPODetail.HasValue &&
                                eod.OriginalPODetail > 0)
                            {
                                if (eod.OriginalQuantity.HasValue &&
                                    eod.OrderQuantity.HasValue &&
                                    (eod.OriginalQuantity < eod.OrderQuantity))
                                {
                                    olDetail = PODETAIL.Create(newDetail);
                                    olDetail.Quantity = (eod.OrderQuantity - eod.OriginalQuantity);
                                    // If someone turns off the ability to return more than remaining, there will now
                                    // be an issue as the PO Detail ID will be confused by a record which doesn't exist
                                    newDetail.Quantity = eod.OriginalQuantity;
                                    olDetail.OriginalPODetail = null; // not a return so no longer needed
                                    olDetail.Update(context);
                                }
                            }

                            // With AddToOriginalPOforReturns on, a replacement detail is cloned
                            // from the original with status, receipt, inspection and return dates
                            // cleared, the returned quantity, and a comment trimmed to the
                            // Comments column size; custom fields are blanked on request and the
                            // original PO's status is rechecked.
                            if (aPurchaser.AddToOriginalPOforReturns)
                            {
                                PODETAIL olDetailNow = PODETAIL.Get(eod.OriginalPODetail);
                                if (olDetailNow != null)
                                {
                                    olDetail = PODETAIL.Create(olDetailNow);
                                    olDetail.PODetailStatus = 0;
                                    olDetail.Quantity = eod.OrderQuantity;
                                    olDetail.Received = null;
                                    olDetail.ReceivedTime = null;
                                    olDetail.ToInspectionDate = null;
                                    olDetail.ReturnedDate = null;
                                    olDetail.Comments = DatabaseHelper.LimitTextToColumnSize(typeof(PODETAIL), nameof(PODETAIL.Comments), Resources.IDS_DASHREPLACEMENT);
                                    if (aPurchaser.ClearCustomFields)
                                    {
                                        foreach (var cf in olDetail.FieldList)
                                        {
                                            cf.Value = null;
                                        }
                                    }
                                    olDetail.Update(context);
                                    POManager.CheckPOStatus(context, olDetail.PONumber ?? 0);
                                }
                            }

                            // pendingOrder was checked non-null above, so once the detail is
                            // written the line is removed from the purchaser and its pending order
                            // row deleted.
                            if (pendingOrder != null)
                            {
                                eod.Delete();
                                pendingOrder.Delete(context);
                            }

                            if (altStationUsesExtUPC)
                            {
                                // For returns, the average cost is recomputed with the negated
                                // quantity unless inspection failed, and only then is the bin
                                // checked: a returned quantity above the bin quantity throws a
                                // WxException. Otherwise both station quantity and bin quantity
                                // drop by the returned amount.
                                if (POType == PoType.Types.Return)
                                {
                                    if (eod.CurrentStatus != EachOrderData.InspectionState.Failed)
                                    {
                                        BOL.Util.AverageCostComputers.ComputeNewAverageCost(
                                            context,
                                            alternateStation,
                                            -(int)eod.OrderQuantity,
                                            newDetail.Cost ?? 0);
                                    }
                                    if (eod.OrderQuantity > (alternateStation.BinQuantity ?? 0))
                                    {
                                        throw new WxException(string.Format(Resources.IDS_BINDOESNOTCONTAINSUFFICIENT, alternateStation.CribBin));
                                    }
                                    alternateStation.Quantity = (alternateStation.Quantity ?? 0) - (eod.OrderQuantity ?? 0);
                                    alternateStation.BinQuantity = (alternateStation.BinQuantity ?? 0) - (eod.OrderQuantity ?? 0);
                                }
                                else
                                {
                                    // Other types add to OnOrder only when the adjusted status
                                    // counts as on order and clear ForceOrder. Rework lowers
                                    // PendingRework without going below 0, so 3 pending minus 5
                                    // ordered becomes 0; purchases reset OrderNowQuantity.
                                    if (ValviVik.PrireZa.Data.PO.IncludeInOnOrder(NewPOStatus))
                                    {
                                        alternateStation.OnOrder = (alternateStation.OnOrder ?? 0) + (eod.OrderQuantity ?? 0);
                                    }
                                    alternateStation.ForceOrder = null;
                                    if (POType == PoType.Types.Rework)
                                    {
                                        if (alternateStation.PendingRework != null)
                                        {
                                            alternateStation.PendingRework = alternateStation.PendingRework - eod.OrderQuantity;
                                            if (alternateStation.PendingRework < 0)
                                            {
                                                alternateStation.PendingRework = 0;
                                            }
                                        }
                                    }
                                    else if (POType == PoType.Types.Purchase)
                                    {
                                        alternateStation.OrderNowQuantity = 0;
                                    }
                                }

                                if (!string.IsNullOrEmpty(eod.CribBin))
                                {
                                    // Rework and return lines with a crib bin get an inventory
                                    // transaction: rework records the positive quantity at zero
                                    // cost as type P, a return records the negated quantity and
                                    // ThisCost times it as type S. Example: a return of 4 at 2.50
                                    // writes quantity -4 and cost -10.00.
                                    if (POType == PoType.Types.Rework || POType == PoType.Types.Return)
                                    {
                                        TRANS trans = TRANS.Create();
                                        if (altStationUsesExtUPC)
                                        {
                                            trans.CribBin = alternateStation.CribBin;
                                            trans.Crib = alternateStation.Crib;
                                        }
                                        else
                                        {
                                            trans.CribBin = eod.CribBin;
                                            trans.Crib = eod.Crib;
                                        }
                                        trans.Item = eod.ItemNumber;
                                        if (altStationUsesExtUPC)
                                            trans.Binqty = alternateStation.BinQuantity;
                                        // The transaction is booked to the current user in both
                                        // manual and automatic runs, and carries the station's bin
                                        // quantity after the changes above.
                                        trans.Employee = EMPLOYEE.GetCurrentUserId();
                                        if (POType == PoType.Types.Rework)
                                        {
                                            trans.Quantity = eod.OrderQuantity;
                                            trans.Cost = 0.0M;
                                            trans.Type = "P";
                                            trans.TypeDescription = "PNTRW";
                                        }
                                        else if (POType == PoType.Types.Return)
                                        {
                                            trans.Quantity = -eod.OrderQuantity;
                                            trans.Cost = eod.ThisCost * trans.Quantity;
                                            trans.Type = "S";
                                            trans.TypeDescription = "RTOSP";
                                        }
                                        trans.Transdate = Now;
                                        // RelatedKey ties the transaction to the detail's first
                                        // saved Id, consignment follows the station, and a
                                        // non-empty fail reason code adds a TRANSDETAIL row.
                                        trans.RelatedKey = originalSeqNo.ToString();
                                        trans.Consignment = altStationUsesExtUPC ? (alternateStation.IsConsignment ? 1 : 0) : 0;
                                        trans.Update(context);

                                        if (!string.IsNullOrEmpty(aPurchaser.FailReasonCode))
                                        {
                                            TRANSDETAIL.CreateAndSave(context, trans, aPurchaser.FailReasonCode, null);
                                        }
                                    }
                                }

                                // The station's changed quantities are saved once per line, after
                                // the transaction.
                                alternateStation.Update(context);
                            }

                            // The detail is saved again with auditing switched off through the
                            // local context, persisting OriginalSeqNo and any quantity split made
                            // after the first save.
                            using (new AutoLocalContext<bool>(true, "AuditDisabled"))
                            {
                                newDetail.Update(context);
                            }
                            iProcessed++;
                            // Marking the line Processed keeps later passes, including
                            // PickedSomeForThisVendor and a repeated Update, from writing it
                            // again.
                            eod.State |= eodState.Processed;

                            // Work-order lines without a crib bin get the work order's cost
                            // recomputed; lines with a station request a delayed bin update of
                            // on-hand, plus bin quantity for returns.
                            if (eod.WONo.GetValueOrDefault() != 0 && string.IsNullOrEmpty(eod.CribBin))
                            {
                                WO.ComputeWOCost(context, eod.WONo.Value);
                            }
                            if (altStationUsesExtUPC)
                            {
                                alternateStation.DelayedUpdateBin(DelayedUpdateFlags.OnHand |
                                            ((POType == PoType.Types.Return) ? DelayedUpdateFlags.BinQuantity : 0));
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing line is only collected on the purchaser when running
                            // automatically and a PO already exists; the loop then goes on with
                            // the next line. Otherwise, including any failure before the header is
                            // saved, the exception propagates to the caller.
                            if ((SavePONumber != 0) && aPurchaser.AutomaticMode)
                            {
                                aPurchaser.AddException(this, ex);
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }
            }
            // The count includes only lines that finished every step; collected failures are not
            // counted.
            return iProcessed;
        }

        /// <summary>
        /// Gets the new object.
        /// </summary>
        /// <param name="vendorNumber">The vendor number.</param>
        /// <param name="SiteID">The site ID.</param>
        /// <param name="blanketNumber">The blanket number.</param>
        /// <returns></returns>
        public static AVendor Create(string vendorNumber, string SiteID, string blanketNumber)
        {
            // All money totals start at 0 so the object is usable even when the vendor record is
            // missing, in which case only the vendor number, blanket number and site are set and
            // the hash key is never loaded.
            AVendor NewAVendor = new AVendor { VendorNumber = vendorNumber, OrderTotal = 0M, MinAmount = 0M, Freight = 0M, SalesTax = 0M, OrderWithTax = 0M, OrderMax = 0M };
            NewAVendor.BlanketNumber = blanketNumber;
            // These fields are part of the hashkey and must be loaded first....
            NewAVendor.SiteID = SiteID;
            VENDOR v = VENDOR.Get(vendorNumber);
            if (v != null)
            {
                NewAVendor.Phone = v.Phone;
                NewAVendor.FaxPhone = v.FaxPhone;
                NewAVendor.EdiPhone = v.EDIPhone;
                NewAVendor.EMailAddress = v.EMailAddress;
                // Vendor contact data and minimum are copied; a null order method or EDI format
                // becomes enum value 0 and a null minimum becomes 0.
                NewAVendor.OrderMethod = (OrderMethodType)(v.OrderMethod ?? 0);
                NewAVendor.EDIFormatType = (EdiFormatType)(v.EDIFormat ?? 0);
                NewAVendor.MinAmount = v.MinAmount ?? 0;
                //	Set other vendor info (Not needed for hashing):
                NewAVendor.VendorName = v.VendorName;
                NewAVendor.DateRequired = v.Daterequired;
                NewAVendor.Shipping = v.Shipping;
                NewAVendor.Comment = v.POComment;
                NewAVendor.Address1 = v.VendorName;
                NewAVendor.Address2 = v.PurchaseAddress1;
                NewAVendor.Address3 = v.PurchaseAddress2;
                NewAVendor.Address4 = v.PurchaseCity;
                // The hash key is loaded only now, after vendor number, site and blanket number
                // are set, because GetVendorHashKey reads all three; LoadProperty stores it
                // without going through a property setter.
                NewAVendor.LoadProperty<string>(HashKeyProperty, NewAVendor.GetVendorHashKey());
                // ComputeVendorPO with bUpdate false fills VendorPO, BlanketPO and POReleaseNumber
                // without advancing the vendor's release counter; Update does that when the PO is
                // actually written.
                NewAVendor.ComputeVendorPO(v, false);
                NewAVendor.Terms = v.Terms;

                // The city line gets state and zip appended, with a comma only when a city exists.
                // Example: city Springfield, state ST, zip 12345 gives "Springfield, ST  12345";
                // with no city it is "ST  12345".
                if (!string.IsNullOrEmpty(NewAVendor.Address4))
                    NewAVendor.Address4 += ", ";

                NewAVendor.Address4 += string.Format("{0}  {1}", v.PurchaseState, v.PurchaseZip);

                if (string.IsNullOrEmpty(NewAVendor.Address3))
                {
                    // When the second purchase address is empty the city line moves up into
                    // Address3 and Address4 is cleared, so printed addresses have no blank middle
                    // line.
                    NewAVendor.Address3 = NewAVendor.Address4;
                    NewAVendor.Address4 = string.Empty;
                }

                NewAVendor.VendorInactive = v.VendorInactive ?? false;
                // Site specific delivery and billing information overrides the vendor's
                SiteProfile sp = SiteProfile.Get(NewAVendor.SiteID);
                if (sp != null)
                {
                    NewAVendor.ShipTo1 = sp.SiteShipTo1;
                    NewAVendor.ShipTo2 = sp.SiteShipTo2;
                    NewAVendor.ShipTo3 = sp.SiteShipTo3;
                    NewAVendor.ShipTo4 = sp.SiteShipTo4;
                    NewAVendor.Bill1 = sp.SiteBillTo1;
                    NewAVendor.Bill2 = sp.SiteBillTo2;
                    NewAVendor.Bill3 = sp.SiteBillTo3;
                    NewAVendor.Bill4 = sp.SiteBillTo4;
                    if (!string.IsNullOrEmpty(sp.SitePOComment))
                        NewAVendor.Comment = sp.SitePOComment;
                    if (!string.IsNullOrEmpty(sp.SiteShipping))
                        NewAVendor.Shipping = sp.SiteShipping;
                    NewAVendor.SiteBuyerID = sp.SiteBuyerID;
                    NewAVendor.SiteOvrAutoPurchaseDays = sp.SiteOvrAutoPurchaseDays;
                }
                // A null vendor auto-purchase days value becomes 0, which CheckAutoPurchaseDays
                // treats as no weekday restriction.
                NewAVendor.OvrAutoPurchaseDays = v.OvrAutoPurchaseDays ?? 0;
                NewAVendor.VendorInactive = v.VendorInactive ?? false;
                NewAVendor.OverrideRptRexPO = v.OverrideRptRexPO;
                NewAVendor.POPrinterName = v.POPrinterName;
            }
            return NewAVendor;
        }

        #region Required Overloads

        /// <summary>
        /// Gets the each order list.
        /// </summary>
        /// <value>
        /// The each order list.
        /// </value>
        public IEnumerable<EachOrderData> EachOrderList
        {
            get
            {
                // Filters the parent Purchaser's lines lazily to those whose hash key equals this
                // vendor's, running again on each enumeration so newly added lines appear; without
                // a Purchaser it yields nothing.
                Purchaser p = GetPurchaser();
                if (p == null)
                    yield break;

                foreach (EachOrderData eod in p.EachOrderList)
                {
                    if (eod.GetVendorHashKey() == HashKey)
                    {
                        yield return eod;
                    }
                }
            }
        }


        /// <summary>
        /// Finds the nearest Purchaser above this object; the as-cast yields null when there is no
        /// such ancestor.
        /// </summary>
        Purchaser GetPurchaser()
        {
            return GetAncestor(typeof(Purchaser)) as Purchaser;
        }

        #endregion

        #region Auto Purchase Days
        /// <summary>
        /// Determines whether [is purchase date] [the specified o vr_ auto_ purchase_ days].
        /// </summary>
        /// <returns></returns>
        public bool CheckAutoPurchaseDays()
        {
            // The public check always logs when the purchase is skipped.
            return CheckAutoPurchaseDays(true);
        }
        /// <summary>
        /// Check site and vendor record auto purchase days related to today's date
        /// </summary>
        /// <param name="bLogWhenSkipped">if <c>true</c> logs an event when the purchase is skipped.</param>
        /// <returns></returns>
        bool CheckAutoPurchaseDays(bool bLogWhenSkipped)
        {
            // The vendor's weekday mask is checked first. When it allows today, the site mask must
            // allow today too, and a null or 0 site value makes the result false at that step.
            bool checkedOk = CheckAutoPurchaseDays(OvrAutoPurchaseDays);
            if (checkedOk)
            {
                // Now site
                checkedOk = ((SiteOvrAutoPurchaseDays ?? 0) == 0) ? false : CheckAutoPurchaseDays((int)(SiteOvrAutoPurchaseDays ?? 0));
                // In either branch a failed check becomes a pass when IsManualOverride holds, and
                // the override is logged instead of the skip.
                if (!checkedOk && IsManualOverride())
                {
                    checkedOk = true;
                    EventLog.LogAnEvent("Auto-purchase manual override for Vendor '{0}', Site '{1}'. Site auto-purchase days ignored.",
                        EventLogTypes.Information, "AutoPurchase", SiteID, VendorNumber, SiteID);
                }

                // A skip is logged only when the check still fails after the override test and the
                // caller asked for logging.
                if (!checkedOk & bLogWhenSkipped)
                {
                    EventLog.LogAnEvent("Auto-purchase skipped for Vendor '{0}', Site '{1}' because of override auto-purchase days",
                        EventLogTypes.Information, "AutoPurchase", SiteID, VendorNumber, SiteID);
                }
            }
            else
            // Now just vendor
            {
                if (!checkedOk && IsManualOverride())
                {
                    checkedOk = true;
                    EventLog.LogAnEvent("Auto-purchase manual override for Vendor '{0}'. Vendor auto-purchase days ignored.",
                                            EventLogTypes.Information, "AutoPurchase", VendorNumber, VendorNumber);
                }

                if (!checkedOk & bLogWhenSkipped)
                {
                    EventLog.LogAnEvent("Auto-purchase skipped for Vendor '{0}' because of override auto-purchase days",
                        EventLogTypes.Information, "AutoPurchase", VendorNumber, VendorNumber);
                }
            }
            return checkedOk;

        }

        /// <summary>
        /// True only when a Purchaser ancestor was started by a manual auto-purchase command and
        /// the Options/AutoPurchaseManualOverride setting, default false, is on.
        /// </summary>
        bool IsManualOverride()
        {
            bool isManualOverride = false;
            Purchaser p = GetPurchaser();
            if (p != null && p.ManualAutoPurchaseCommand && GlobalSettingsCache.Get("Options", "AutoPurchaseManualOverride", false))
            {
                isManualOverride = true;
            }
            return isManualOverride;
        }

        /// <summary>
        /// Reads the days value as a bitmask over DayOfWeek, Sunday as bit 0 through Saturday as
        /// bit 6. Zero or negative means no restriction, and all seven bits set (0x7f) passes
        /// without reading the clock. Example: 0x3E sets bits 1 to 5, so Monday passes and Saturday
        /// or Sunday fail.
        /// </summary>
        static bool CheckAutoPurchaseDays(int OvrAutoPurchaseDays)
        {
            bool checkedOk = true;
            if (OvrAutoPurchaseDays > 0)
            {
                if ((OvrAutoPurchaseDays & 0x7f) != 0x7f)
                {
                    DateTime Now = Csla.WORMapper.Util.DateTimeHelper.Now;
                    int iDayOfWeek = (int)Now.DayOfWeek;
                    if ((OvrAutoPurchaseDays & ((1 << iDayOfWeek))) == 0)
                    {
                        checkedOk = false;
                    }
                }
            }

            return checkedOk;
        }
        #endregion

        /// <summary>
        /// Pickeds some for this vendor
        /// </summary>
        /// <returns></returns>
        public bool PickedSomeForThisVendor(int CribToUse)
        {
            // Returns true at the first unprocessed line with a positive OrderQuantity that passes
            // the crib filter. Crib 0 accepts any such line. With a crib, manual orders count;
            // otherwise the vendor's site must equal the crib's site (case-sensitive), or the
            // line's crib must equal the given crib when no site is found for it.
            bool bRtn = false;
            string VSiteID = string.Empty;
            if (CribToUse > 0)
            {
                // consignment purchase is only for one crib
                VSiteID = SiteProfile.GetSiteIDForCrib(CribToUse);
            }


            foreach (EachOrderData eod in EachOrderList)
            {
                if (((eod.OrderQuantity ?? 0) > 0) && (eod.State & eodState.Processed) != eodState.Processed)
                {
                    if (CribToUse != 0)
                    {
                        if (eod.IsNewManualOrder)
                            bRtn = true;
                        else
                        {
                            if (!string.IsNullOrEmpty(VSiteID))
                                bRtn = (SiteID == VSiteID);
                            else
                                bRtn = (((int?)eod.Crib) ?? 0) == CribToUse;
                        }
                    }
                    else
                        bRtn = true;

                    // The result is reassigned per line, so the loop stops at the first match; a
                    // non-matching line never clears an earlier match.
                    if (bRtn)
                        break;
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Copies the vendor's release number and sets VendorPO and BlanketPO from the static
        /// overload; bUpdate is passed through, so true advances the vendor's stored release
        /// number.
        /// </summary>
        void ComputeVendorPO(VENDOR v, bool bUpdate)
        {
            POReleaseNumber = v.POReleaseNumber ?? 0;
            string bPO;
            VendorPO = ComputeVendorPO(v, BlanketNumber, out bPO, bUpdate);
            BlanketPO = bPO;
        }
        /// <summary>
        /// Computes the vendor po.
        /// </summary>
        /// <returns></returns>
        public static string ComputeVendorPO(VENDOR v, string BlanketNumber, out string BlanketPO, bool bUpdate)
        {
            // BlanketPO starts as the vendor's VendorPO and is replaced by the blanket number when
            // one is given and differs ignoring case.
            string sReturn;
            BlanketPO = v.VendorPO ?? string.Empty;
            if (!string.IsNullOrEmpty(BlanketNumber))
            {
                if (!BlanketNumber.Equals(BlanketPO, StringComparison.CurrentCultureIgnoreCase))
                    BlanketPO = BlanketNumber;
            }
            // With a positive release number the result is the release alone when BlanketPO is
            // empty, otherwise "BlanketPO-release". Example: BL1 and release 5 give "BL1-5", and
            // with bUpdate the vendor is saved with release 6. Without a release number the result
            // is BlanketPO itself.
            if (v.POReleaseNumber != null && v.POReleaseNumber > 0)
            {
                if (string.IsNullOrEmpty(BlanketPO))
                    sReturn = string.Format("{0}", v.POReleaseNumber);	// vendor has no blank PO, which in this case REQUIRES us to AutoAssign
                else
                    sReturn = string.Format("{0}-{1}", BlanketPO, v.POReleaseNumber);


                if (bUpdate)
                {
                    v.POReleaseNumber = v.POReleaseNumber + 1;
                    v.Save();
                }
            }
            else
            {
                // Not a Blanket Vendor, so always the constant value, but must use the site variation...
                sReturn = BlanketPO;
            }
            return sReturn;
        }
        #region IPrimaryDescription Members

        string IPrimaryDescription.PrimaryDescription
        {
            // Shows as the vendor number and name joined by " - ", for example "V100 - North
            // Supply"; ToString returns the same text.
            get { return string.Format("{0} - {1}", VendorNumber, VendorName); }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return ((IPrimaryDescription)this).PrimaryDescription;
        }

        #endregion

        #region BUSINESS RULES

        /// <summary>
        /// Adds the business rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            // Rules are attached to the properties they watch: the inactive warning to
            // VendorNumber, re-run when VendorInactive changes through the dependency; the minimum
            // warning and approval check to OrderTotal, so assigning OrderTotal re-runs both.
            base.AddBusinessRules();

            ValidationRules.AddRule<AVendor>(WarnIfInactiveVendor, AVendor.VendorNumberProperty);
            ValidationRules.AddDependentProperty(VendorInactiveProperty, VendorNumberProperty);
            ValidationRules.AddRule<AVendor>(WarnIfOrderTotalLessThanMinAmount, OrderTotalProperty);
            ValidationRules.AddRule<AVendor>(CheckPOApprovalLimit, OrderTotalProperty);
        }

        /// <summary>
        /// RULE: Warns if vendor is inactive
        /// </summary>
        /// <param name="target"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected static bool WarnIfInactiveVendor(AVendor target, RuleArgs e)
        {
            // Reports an inactive vendor as a warning, not an error; returning false is how the
            // rule raises it.
            bool isValid = true;
            if (target.VendorInactive)
            {
                e.Description = string.Format(Resources.IDS_VENDORISINACTIVE, target.VendorNumber);
                e.Severity = RuleSeverity.Warning;
                isValid = false;
            }
            return isValid;

        }

        /// <summary>
        /// Warnings the order total less than minimum.
        /// RULE: Warns if order total lass than vendor's minimum amount
        /// </summary>
        /// <param name="AV">The target.</param>
        /// <param name="e">The e.</param>
        /// <returns></returns>
        protected static bool WarnIfOrderTotalLessThanMinAmount(AVendor AV, RuleArgs e)
        {
            // Warns only for an Ordered, non-return run whose vendor has some line to order and
            // whose OrderTotal is below MinAmount. Example: MinAmount 100 and OrderTotal 80 give
            // the warning with both amounts and "number - name".
            bool isValid = true;
            Purchaser p = AV.GetAncestor(typeof(Purchaser)) as Purchaser;
            if (p != null
                && p.NewPOStatus == POStatuses.Ordered
                && p.POType != PoType.Types.Return
                && AV.MinAmount > AV.OrderTotal
                && AV.PickedSomeForThisVendor(0))
            {
                e.Description = string.Format(Resources.IDS_ORDERTOTALISLESSTHATMIN, AV.OrderTotal, AV.MinAmount,
                    AV.VendorNumber + " - " + AV.VendorName);
                e.Severity = RuleSeverity.Warning;
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Encountereds the exceed PO approval restriction.
        /// RULE: Check if order is exceeding PO approval limit of current employee
        /// </summary>
        /// <param name="AV">The target.</param>
        /// <param name="e">The e.</param>
        /// <returns></returns>
        protected static bool CheckPOApprovalLimit(AVendor AV, RuleArgs e)
        {
            bool isValid = true;

            // The approval limit applies only in interactive sessions with a current employee that
            // has a limit, for Ordered or Printed non-return POs with lines to order. Exceeding it
            // is an Error, unlike the two warnings. Example: limit 500 and OrderTotal 650 fail;
            // exactly 500 passes.
            if (SecurityManager.Global.IsInteractive)
            {
                Purchaser p = AV.GetAncestor(typeof(Purchaser)) as Purchaser;
                if (p != null)
                {
                    EMPLOYEE emp = SecurityManager.Global.CurrentEmployee;
                    if (emp != null)
                    {
                        if (emp.POApprovalLimit != null)
                        {
                            if (p.NewPOStatus == POStatuses.Ordered || p.NewPOStatus == POStatuses.Printed)
                            {
                                if (p.POType != PoType.Types.Return && AV.PickedSomeForThisVendor(0))
                                {
                                    if (AV.OrderTotal > emp.POApprovalLimit)
                                    {
                                        e.Description = string.Format(Resources.IDS_MSG_POEXCEEDLIMITS, AV.HashKey, AV.OrderTotal, emp.POApprovalLimit);
                                            e.Severity = RuleSeverity.Error;
                                        isValid = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return isValid;
        }

        #endregion
        /// <summary>
        /// Totals are recomputed before the rules run, so the minimum and approval rules compare
        /// current amounts rather than stale ones.
        /// </summary>
        internal void PrePurchaseCheck()
        {
            ComputeTotals();
            ValidationRules.CheckRules();
        }

        #region Property Registrations
        /// <summary>
        /// Static CSLA registrations; each entry backs the GetProperty and SetProperty calls of the
        /// property with the same name above, and HashKey's entry is written only through
        /// LoadProperty in Create.
        /// </summary>
        private static PropertyInfo<string> ErrorMessageProperty = RegisterProperty<string>(new PropertyInfo<string>("ErrorMessage"));
        private static PropertyInfo<PO> POObjectProperty = RegisterProperty<PO>(new PropertyInfo<PO>("POObject"));
        private static PropertyInfo<string> TermsProperty = RegisterProperty<string>(new PropertyInfo<string>("Terms"));
        private static PropertyInfo<string> EMailAddressProperty = RegisterProperty<string>(new PropertyInfo<string>("EMailAddress"));
        private static PropertyInfo<string> Bill1Property = RegisterProperty<string>(new PropertyInfo<string>("Bill1"));
        private static PropertyInfo<string> Bill2Property = RegisterProperty<string>(new PropertyInfo<string>("Bill2"));
        private static PropertyInfo<string> Bill3Property = RegisterProperty<string>(new PropertyInfo<string>("Bill3"));
        private static PropertyInfo<string> Bill4Property = RegisterProperty<string>(new PropertyInfo<string>("Bill4"));
        private static PropertyInfo<decimal> FreightProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("Freight"));
        private static PropertyInfo<decimal> OrderWithTaxProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("OrderWithTax"));
        private static PropertyInfo<decimal> SalesTaxProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("SalesTax"));
        private static PropertyInfo<decimal> TotalTaxableProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("TotalTaxable"));
        private static PropertyInfo<decimal> OrderTaxableProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("OrderTaxable"));
        private static PropertyInfo<string> BlanketPOProperty = RegisterProperty<string>(new PropertyInfo<string>("BlanketPO"));
        private static PropertyInfo<string> FaxPhoneProperty = RegisterProperty<string>(new PropertyInfo<string>("FaxPhone"));
        private static PropertyInfo<string> EdiPhoneProperty = RegisterProperty<string>(new PropertyInfo<string>("EdiPhone"));
        private static PropertyInfo<string> PhoneProperty = RegisterProperty<string>(new PropertyInfo<string>("Phone"));
        private static PropertyInfo<OrderMethodType> OrderMethodProperty = RegisterProperty<OrderMethodType>(new PropertyInfo<OrderMethodType>("OrderMethod"));
        private static PropertyInfo<EdiFormatType> EDIFormatTypeProperty = RegisterProperty<EdiFormatType>(new PropertyInfo<EdiFormatType>("EDIFormatType"));
        private static PropertyInfo<int> POReleaseNumberProperty = RegisterProperty<int>(new PropertyInfo<int>("POReleaseNumber"));
        private static PropertyInfo<decimal> OrderMaxProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("OrderMax"));
        private static PropertyInfo<decimal> OrderTotalProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("OrderTotal"));
        private static PropertyInfo<decimal> MinAmountProperty = RegisterProperty<decimal>(new PropertyInfo<decimal>("MinAmount"));
        private static PropertyInfo<string> VendorNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("VendorNumber"));
        private static PropertyInfo<string> VendorNameProperty = RegisterProperty<string>(new PropertyInfo<string>("VendorName"));
        private static PropertyInfo<string> VendorPOProperty = RegisterProperty<string>(new PropertyInfo<string>("VendorPO"));
        private static PropertyInfo<string> DateRequiredProperty = RegisterProperty<string>(new PropertyInfo<string>("DateRequired"));
        private static PropertyInfo<string> ShippingProperty = RegisterProperty<string>(new PropertyInfo<string>("Shipping"));
        private static PropertyInfo<string> Address1Property = RegisterProperty<string>(new PropertyInfo<string>("Address1"));
        private static PropertyInfo<string> Address2Property = RegisterProperty<string>(new PropertyInfo<string>("Address2"));
        private static PropertyInfo<string> Address3Property = RegisterProperty<string>(new PropertyInfo<string>("Address3"));
        private static PropertyInfo<string> Address4Property = RegisterProperty<string>(new PropertyInfo<string>("Address4"));
        private static PropertyInfo<string> ShipTo1Property = RegisterProperty<string>(new PropertyInfo<string>("ShipTo1"));
        private static PropertyInfo<string> ShipTo2Property = RegisterProperty<string>(new PropertyInfo<string>("ShipTo2"));
        private static PropertyInfo<string> ShipTo3Property = RegisterProperty<string>(new PropertyInfo<string>("ShipTo3"));
        private static PropertyInfo<string> ShipTo4Property = RegisterProperty<string>(new PropertyInfo<string>("ShipTo4"));
        private static PropertyInfo<string> CommentProperty = RegisterProperty<string>(new PropertyInfo<string>("Comment"));
        private static PropertyInfo<string> SiteIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SiteID"));
        private static PropertyInfo<string> SiteBuyerIDProperty = RegisterProperty<string>(new PropertyInfo<string>("SiteBuyerID"));
        private static PropertyInfo<string> BlanketNumberProperty = RegisterProperty<string>(new PropertyInfo<string>("BlanketNumber"));
        private static PropertyInfo<int> OvrAutoPurchaseDaysProperty = RegisterProperty<int>(new PropertyInfo<int>("OvrAutoPurchaseDays"));
        private static PropertyInfo<bool> VendorInactiveProperty = RegisterProperty<bool>(new PropertyInfo<bool>("VendorInactive"));
        private static PropertyInfo<string> HashKeyProperty = RegisterProperty<string>(new PropertyInfo<string>("HashKey"));
        private static PropertyInfo<string> OverrideRptRexPOProperty = RegisterProperty<string>(new PropertyInfo<string>("OverrideRptRexPO"));
        private static PropertyInfo<int?> SiteOvrAutoPurchaseDaysProperty = RegisterProperty<int?>(new PropertyInfo<int?>("SiteOvrAutoPurchaseDays"));
        private static PropertyInfo<string> POPrinterNameProperty = RegisterProperty<string>(new PropertyInfo<string>("POPrinterName"));
        #endregion

    }
}
