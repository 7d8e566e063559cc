/*
 * Counts how many RFID-tracked items are currently out of a given crib and exposes the total as
 * TagsOut. GetTagsOut wraps its arguments in a private Criteria object and sends them through the
 * CSLA data portal. DataPortal_Fetch then calls GetTagStatus, which runs count queries against
 * VRFIDSTATUS and stores the result. With the no-ghosting flag it makes one count; otherwise it
 * sums separate counts for bin items, serialized items, optional stock items and staging items.
 */
using System;
using System.Linq;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.ATR
{
    [Serializable]
    public class ItemsOutStatus : BusinessBase<ItemsOutStatus>
    {
        private static PropertyInfo<int> TagsOutProperty = RegisterProperty(new PropertyInfo<int>("TagsOut"));
        // criteria class just to include needed parameters incase of future needs
        [Serializable]
        private class Criteria
        {
            public int RFIDCrib { get; set; }
            public bool fRFIDItemsOutNoGhosting { get; set; }
            public bool fRFIDAlertWhenExpendableItemsAreOUT { get; set; }
        }
        /// <summary>
        /// Returns only the count; the fetched business object itself is discarded.
        /// </summary>
        public static int GetTagsOut(int RFIDCrib, bool fRFIDItemsOutNoGhosting, bool fRFIDAlertWhenExpendableItemsAreOUT)
        {
            return Csla.DataPortal.Fetch<ItemsOutStatus>(new Criteria() { RFIDCrib = RFIDCrib, fRFIDItemsOutNoGhosting = fRFIDItemsOutNoGhosting, fRFIDAlertWhenExpendableItemsAreOUT = fRFIDAlertWhenExpendableItemsAreOUT }).TagsOut;
        }
        public int TagsOut
        {
            get { return GetProperty(TagsOutProperty); }
            set { SetProperty(TagsOutProperty, value); }
        }


        /// <summary>
        /// Any criteria object that is not this class's Criteria is ignored, leaving TagsOut at its
        /// default of 0.
        /// </summary>
        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria crit = criteria as Criteria;
            if (crit != null)
            {
                GetTagStatus(crit.RFIDCrib, crit.fRFIDItemsOutNoGhosting, crit.fRFIDAlertWhenExpendableItemsAreOUT);
            }
        }
        private void GetTagStatus(int RFIDCrib, bool fRFIDItemsOutNoGhosting, bool fRFIDAlertWhenExpendableItemsAreOUT)
        {
            int rowsCount = 0;

            int itemsOutCount = 0;

            int issuedCount = 0;
            int withdrawnCount = 0;
            // Shared base condition for every count. For crib 5 it reads "((Crib=5 and (Status=0
            // or Status=2)) OR (Crib=5 and Crib<>LastCrib))".
            string whereIsOut = string.Format("((Crib={0} and (Status={1} or Status={2})) OR (Crib={3} and Crib<>LastCrib))", RFIDCrib, 0, 2, RFIDCrib);
            if (fRFIDItemsOutNoGhosting)
            {
                // No-ghosting mode counts every row matching the base condition, with none of the
                // category filters below.
                itemsOutCount = VRFIDSTATUS.Count(whereIsOut);
            }
            else
            {
                // Non-serialized bin items whose Station row has a quantity above 0.
                rowsCount = VRFIDSTATUS.Count(string.Format("VRFIDStatus.CribBin IS NOT NULL and SerialID IS NULL and exists (select * from Station where Station.CribBin=VRFIDStatus.CribBin and Station.Quantity is not null and Station.Quantity>0) and {0}", whereIsOut));
                //When tool crib
                withdrawnCount = VRFIDSTATUS.Count(string.Format("SerialID IS NOT NULL and SerialStatus<>{0} and not exists (Select * from Transfers where Transfers.SerialID=VRFIDStatus.SerialID and Transfers.TransferStatus={1}) and {2}", (int)SerializedTransferStatus.Issued, (int)OpenCloseStatus.Open, whereIsOut));
                // Stock items are counted only when this flag is set; otherwise issuedCount stays
                // 0.
                if (fRFIDAlertWhenExpendableItemsAreOUT)
                {
                    //When station cab
                    issuedCount = VRFIDSTATUS.Count(string.Format("VRFIDStatus.ItemNumber IS NOT NULL and SerialID IS NULL and exists (select * from Inventry where Inventry.ItemNumber=VRFIDStatus.ItemNumber and Inventry.ItemType={0}) and {1}", (int)InventryType.Stock, whereIsOut));
                }
                //When staging area
                string whenStaging = string.Format("VRFIDSTATUS.CRIBBIN IS NULL AND VRFIDSTATUS.SERIALID IS NULL AND VRFIDSTATUS.ITEMNUMBER IS NOT NULL and exists (select * from Inventry where Inventry.ItemNumber=VRFIDStatus.ItemNumber and Inventry.ItemType<>{0}) AND {1}", (int)InventryType.Stock, whereIsOut);
                int stagingCount = 0;
                stagingCount = VRFIDSTATUS.Count(whenStaging);
                // Example: 3 bin rows, 1 serialized row, 0 stock rows (flag off) and 2 staging
                // rows give TagsOut = 6.
                itemsOutCount = rowsCount + withdrawnCount + issuedCount + stagingCount;
            }

            this.TagsOut = itemsOutCount;


        }

    }
}
