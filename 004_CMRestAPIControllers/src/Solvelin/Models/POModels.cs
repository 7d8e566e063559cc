/*
 * Defines a purchase order line as Solvelin posts it, along with the Swagger example of it. Dates,
 * crib and quantity are nullable, so a value left out of the JSON stays null rather than zero.
 */
using System;
using Swashbuckle.Examples;

namespace CMRestAPI.Models.Solvelin
{
    /// <summary>A purchase order line as Solvelin sends it to solvelin/po/, with its order's number.</summary>
    public class PODetailModel
    {
        public string VendorPO { get; set; }
        public string SiteID { get; set; }
        public DateTime? PODate { get; set; }
        public string Item { get; set; }
        public short? Crib { get; set; }
        public string Bin { get; set; }
        public string ItemDescription { get; set; }
        public DateTime? DateOrdered { get; set; }
        public int? Quantity { get; set; }
    }

    public class PODetailModelExample : IExamplesProvider
    {
        /// <summary>
        /// The example dates use DateTime.Today, so the documented sample changes with the day it
        /// is generated.
        /// </summary>
        public object GetExamples()
        {
            return new PODetailModel
            {
                VendorPO = "PO-1000",
                SiteID = "MAIN",
                PODate = DateTime.Today,
                Item = "ITEM-1",
                Crib = 1,
                Bin = "A1",
                ItemDescription = "Drill bit 6 mm",
                DateOrdered = DateTime.Today,
                Quantity = 10
            };
        }
    }
}
