using System;
using Swashbuckle.Examples;

namespace CMRestAPI.Models.Solvelin
{
    /// <summary>
    /// A bin (STATION row) as Solvelin sends it to solvelin/bins/: the crib and bin make the
    /// crib-bin key, locationid is Solvelin's own id of the bin (custom field UDFvl_id).
    /// </summary>
    public class BinModel
    {
        public short Crib { get; set; }
        public string Bin { get; set; }
        public string locationid { get; set; }
        public string ItemNumber { get; set; }
        public string UDFCPN { get; set; }
        public int? OverrideDefaultQty { get; set; }
        public int? OverrideOrderPoint { get; set; }
        public int? Maximum { get; set; }
        public int? Consignment { get; set; }
        public string UDFIsVMI { get; set; }
        public bool? StopOrdering { get; set; }
        public string UDFItemGroup { get; set; }
        public int? StationBinCapacity { get; set; }
        public byte? StationBinType { get; set; }
        public string StationPrimaryCribbin { get; set; }
    }

    public class BinModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new BinModel
            {
                Crib = 1,
                Bin = "A1",
                locationid = "1001",
                ItemNumber = "ITEM-1",
                UDFCPN = "CPN-1",
                OverrideDefaultQty = 1,
                OverrideOrderPoint = 5,
                Maximum = 20,
                Consignment = 0,
                UDFIsVMI = "N",
                StopOrdering = false,
                UDFItemGroup = "GROUP-1"
            };
        }
    }

    /// <summary>A change of a bin's quantity by Quantity (a delta, may be negative).</summary>
    public class BinQuantityModel
    {
        public string Cribbin { get; set; }
        public int Quantity { get; set; }
    }

    public class BinQuantityModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new BinQuantityModel { Cribbin = "01-A1", Quantity = 5 };
        }
    }

    /// <summary>A move of the bin CurrentCribbin to the crib-bin key NewLocation.</summary>
    public class BinChangeModel
    {
        public string CurrentCribbin { get; set; }
        public string NewLocation { get; set; }
    }

    public class BinChangeModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new BinChangeModel { CurrentCribbin = "01-A1", NewLocation = "01-A2" };
        }
    }
}
