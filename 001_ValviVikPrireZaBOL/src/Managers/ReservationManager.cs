/*
 * Maps transaction type descriptions to a quantity sign, and rewrites reservation detail lines
 * when related items stand in for the reserved one. SubstituteItems first splits the line so the
 * unfilled quantity sits on one detail. It then walks the substitute list, using SplitDetail to
 * carve off each entry's quantity and TypedSetUsageFields to record the usage item and bin. Each
 * split-off detail is appended to the reservation's detail list as it is created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.BOL.Managers.BinManager;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    public class ReservationManager
    {
        /// <summary>
        /// Lookup table for GetTransFactor, matched by exact, case-sensitive description; only
        /// RECVE carries +1.
        /// </summary>
        static ReservationTransFactor[] g_aReservationTransFactor = new ReservationTransFactor[]
        {
            new ReservationTransFactor("ISSUE", -1),
            new ReservationTransFactor("ADJUS", -1),
            new ReservationTransFactor("COUNT", -1),
            new ReservationTransFactor("SCRPR", -1),
            new ReservationTransFactor("SCRAP", -1),
            new ReservationTransFactor("CANCL", -1),
            new ReservationTransFactor("ISSUE", -1),
            new ReservationTransFactor("ISSRT", -1),
            new ReservationTransFactor("RETN", -1),
            new ReservationTransFactor("RECVE", +1),
            new ReservationTransFactor("TRIN", -1),
            new ReservationTransFactor("TROUT", -1),
            new ReservationTransFactor("TROX", -1),
            new ReservationTransFactor("TRIX", -1),
            new ReservationTransFactor("RETNW", -1),
        };

        public struct ReservationTransFactor
        {
            /// <summary>
            /// "Abbreviated description"
            /// </summary>
            public string TypeDescription;
            /// <summary>
            /// Sign for this transaction type: -1 or +1 in the table, 0 in the default struct
            /// returned when nothing matches.
            /// </summary>
            public int nSign;

            public ReservationTransFactor(string typeDescription, int sign)
            {
                TypeDescription = typeDescription;
                nSign = sign;
            }
        }


        /// <summary>
        /// occurs on Reservation Options dialog when changes are applied
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "Required by underlying design")]
        public static event System.EventHandler ReservationOptionsChanged;

        public static ReservationTransFactor GetTransFactor(TRANS trans)
        {
            // FirstOrDefault returns the first entry with an ordinally equal description; with no
            // match the caller gets a null description and nSign 0.
            return g_aReservationTransFactor.FirstOrDefault(x => string.Equals(trans.TypeDescription, x.TypeDescription));
        }

        /// <summary>
        /// sends out ReservationOptionsChanged event
        /// </summary>
        internal static void OnReservationOptionsChanged(object sender)
        {
            // Raises only when a handler is attached, always with empty arguments.
            if (ReservationOptionsChanged != null) ReservationOptionsChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Substitute a reservation detail with an related item from the list using preferences
        /// </summary>
        /// <param name="pReservation">Reservation to substitute</param>
        /// <param name="list">related item/bin and quantity</param>
        public static void SubstituteItems(Reservation pReservation, ReservationDetail r, Dictionary<object, int> list)
        {
            var rd = ReservationDetail.Create();
            ReservationDetail IssueRD = null;

            // Originals are captured before the loop because r is reassigned to split-off lines
            // and its fields are overwritten; a line substituted before keeps its first original
            // rather than the previous substitute.
            var OriginalItemNumber = String.IsNullOrEmpty(r.OriginalItemNumber) ? r.ReservationItemNumber : r.OriginalItemNumber;
            var OriginalUsageItemNumber = String.IsNullOrEmpty(r.UsageItemNumber) ? r.ReservationItemNumber : r.UsageItemNumber;
            var OriginalUsageCribBin = String.IsNullOrEmpty(r.UsageCribBin) ? r.ReservationCribBin : r.UsageCribBin;

            int nOpenQty = r.ReservationQuantity - r.ReservationActualQuantity;
            int nListQty = list.Sum(q => q.Value);

            // Example: quantity 10, nothing filled, list totalling 4: SplitDetail(r, 6) leaves r
            // at 6 for the original item, and the new detail of 4 takes the substitutes.
            if (nOpenQty > nListQty)
            {
                // split current line to accommodate qty
                IssueRD = SplitDetail(r, r.ReservationQuantity - nListQty);
                pReservation.ReservationDetailList.Add(IssueRD);
            }
            else if (r.ReservationActualQuantity > 0)
            {
                // split current line to fulfill remaining qty
                IssueRD = SplitDetail(r, r.ReservationActualQuantity);
                pReservation.ReservationDetailList.Add(IssueRD);
            }
            else
            {
                // leave current line as is and use that for the first substitute item 
                IssueRD = r;
            }            

            foreach (var kv in list)
            {
                // Every key must implement IXRefUsage or this cast throws; the value is the
                // quantity for that item.
                var item = ((IXRefUsage)kv.Key);
                var qty = kv.Value;

                // Only the first substitute with instructions fills the reservation's
                // instructions, and only while they are empty.
                if (String.IsNullOrEmpty(pReservation.ReservationSpecialInstructions) && !String.IsNullOrEmpty(item.SpecialInstructions)) pReservation.ReservationSpecialInstructions = item.SpecialInstructions;

                r = IssueRD;

                // split off any additional qty in excess of current reserve qty
                if (r.ReservationQuantity > qty)
                {
                    // Entries consume the line in enumeration order. Example: a line of 7 with
                    // entries 3 then 4: the first pass leaves r at 3 and splits off 4, which the
                    // second pass takes whole. An entry at or above the line's quantity causes no
                    // split.
                    IssueRD = SplitDetail(r, qty);
                    pReservation.ReservationDetailList.Add(IssueRD);
                }

                r.ReservationItemNumber = item.RelatedItemNumber;                
                // With no bin on the substitute, the item's default usage bin in that crib is
                // used, or the bin is cleared.
                if (String.IsNullOrEmpty(item.CribBin))
                {
                    STATION station;
                    if (BinManager.BinManager.GetDefaultUsageBin(item.Crib, r.ReservationItemNumber, out station))
                    {
                        r.ReservationCribBin = station.CribBin;
                    }
                    else r.ReservationCribBin = null; ;
                }
                else r.ReservationCribBin = item.CribBin;                               

                r.ReservationCrib = item.Crib;
                r.OriginalItemNumber = OriginalItemNumber;
                r.ReservationSerialID = null; // drop any serials on substitution, as they no longer apply

                TypedSetUsageFields(r, item, OriginalUsageItemNumber, OriginalUsageCribBin);
            }
        }

        /// <summary>
        /// Keeps nRemainingQty on r and moves the rest to a copy with no filled quantity and status
        /// 0, which the caller must add. Example: quantity 10, SplitDetail(r, 6) leaves r at 6 and
        /// returns 4.
        /// </summary>
        public static ReservationDetail SplitDetail(ReservationDetail r, int nRemainingQty)
        {
            var rdNew = r.CopyForCreate(true);
            rdNew.ReservationActualQuantity = 0;
            rdNew.ReservationQuantity = r.ReservationQuantity - nRemainingQty;
            rdNew.ReservationDetailStatus = 0;
            r.ReservationQuantity = nRemainingQty;
            return rdNew;
        }

        public static void TypedSetUsageFields(ReservationDetail r, IXRefUsage pSub, string OriginalItemNumber, string OriginalCribBin)
        {
            r.UsageType = (byte)pSub.UsageType;
            // For the Related type the usage item is the substitute's ItemNumber, and the original
            // bin survives only when that item is the original usage item; other types clear both
            // fields.
            if (pSub.UsageType == (int)PrireZaDBStringConstants.AlternateUsageType.Related)
            {
                r.UsageItemNumber = pSub.ItemNumber;
                r.UsageCribBin = pSub.ItemNumber == OriginalItemNumber ? OriginalCribBin : null;
            }
            else
            {
                r.UsageItemNumber = null;
                r.UsageCribBin = null;
            }
            // A Related line still without a usage bin falls back to the default usage bin in the
            // substitute's crib, staying empty if none is found.
            if (r.UsageType == (int)PrireZaDBStringConstants.AlternateUsageType.Related && string.IsNullOrEmpty(r.UsageCribBin))
            {
                STATION station;
                if (BinManager.BinManager.GetDefaultUsageBin(pSub.Crib, r.UsageItemNumber, out station))
                {
                    r.UsageCribBin = station.CribBin;
                }
            }
        }
    }
}
