/*
 * Copies one station record into another object field by field, converting most numeric and flag
 * values to fixed CLR types with Convert and passing text-like fields through unchanged. Both
 * sides are dynamic, so every member is resolved at run time.
 */
using System;
using System.Data.OleDb;
using PrireZa.ImportManager.Data;

namespace PrireZa.ImportManager.Data.Util
{
    public partial class Utilities
    {
        /// <summary>
        /// A member missing on either object throws at run time. Since the fields are assigned in
        /// order, a failure partway leaves s partly updated.
        /// </summary>
        internal static void CopyStationData(dynamic rec,dynamic s)
        {
            // CribBin, Comments, Bin, Item, StockFromCribBin and PrimaryCribBin are copied as they
            // are, with no conversion.
            s.CribBin =  rec.CribBin;
            s.Comments = rec.Comments;
            // Crib is narrowed to Int16, so values outside -32768..32767 throw OverflowException.
            s.Crib =  Convert.ToInt16(rec.Crib);
            s.Bin =  rec.Bin;
            s.Item =  rec.Item;
            // Convert.ToInt32 rounds fractional input to the nearest even integer, so 2.5 gives 2
            // and 3.5 gives 4.
            s.MinOrder =  Convert.ToInt32(rec.MinOrder);
            // Convert.ToBoolean treats any nonzero number as true and parses the strings "True"
            // and "False".
            s.StopOrdering =  Convert.ToBoolean(rec.StopOrdering);
            s.OverrideOrderPoint =  Convert.ToInt32(rec.OverrideOrderPoint);
            s.Maximum =  Convert.ToInt32(rec.Maximum);
            s.OverrideOrderQuantity =  Convert.ToInt32(rec.OverrideOrderQuantity);
            s.OverrideAvgLeadTime =  Convert.ToInt32(rec.OverrideAvgLeadTime);
            s.OverrideMaxLeadTime =  Convert.ToInt32(rec.OverrideMaxLeadTime);
            s.OverrideMonthlyUsage =  Convert.ToInt32(rec.OverrideMonthlyUsage);
            s.OverrideSafetyStock =  Convert.ToInt32(rec.OverrideSafetyStock);
            s.BinCapacity =  Convert.ToInt32(rec.BinCapacity);
            s.StockFromCribBin =  rec.StockFromCribBin;
            s.CountType =  Convert.ToInt32(rec.CountType);
            s.OverrideDefaultQty =  Convert.ToInt32(rec.OverrideDefaultQty);
            s.Consignment =  Convert.ToInt32(rec.Consignment);
            s.OverrideIssuePrice =  Convert.ToDecimal(rec.OverrideIssuePrice);
            // SByte only holds -128..127, so a PriceType of 200 throws OverflowException.
            s.PriceType =  Convert.ToSByte(rec.PriceType);
            s.StationAutoPurchase =  Convert.ToBoolean(rec.StationAutoPurchase);
            s.CriticalPoint =  Convert.ToInt32(rec.CriticalPoint);
            s.IsSurplus =  Convert.ToBoolean(rec.IsSurplus);
            s.OverrideExcessFloor =  Convert.ToInt32(rec.OverrideExcessFloor);
            // Byte fields accept only 0..255; a negative value throws.
            s.BinType =  Convert.ToByte(rec.BinType);
            s.StationCheckOutTimeLimit =  Convert.ToSByte(rec.StationCheckOutTimeLimit);
            s.StorageSpace =  Convert.ToSByte(rec.StorageSpace);
            s.CribSpaceId =  Convert.ToInt32(rec.CribSpaceId);
            s.PrimaryCribBin =  rec.PrimaryCribBin;
            s.AutoDelete =  Convert.ToBoolean(rec.AutoDelete);
            s.FIFOTrackingOption =  Convert.ToByte(rec.FIFOTrackingOption);
            s.OvrAltVendorNo =  Convert.ToInt32(rec.OvrAltVendorNo);
            s.StopIssue =  Convert.ToBoolean(rec.StopIssue);
            s.OvrCycleCountClassNo =  Convert.ToInt32(rec.OvrCycleCountClassNo);
            s.StationLotNo =  Convert.ToInt32(rec.StationLotNo);
            s.ConsignmentOption =  Convert.ToByte(rec.ConsignmentOption);
        }
    }
}
