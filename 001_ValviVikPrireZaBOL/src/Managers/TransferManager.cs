/*
 * Collects TransferRequest objects in TransferList and, when Update runs, carries out each request
 * that is not yet complete, opening a separate database transaction for each one. Static helpers
 * around the manager create Transfers rows for pending orders, trying sources in a fixed
 * escalating order and reserving stock on the source bin as they go. Other helpers build a
 * return-to-home-crib transfer that uses a temporary tracking bin, and delete purchasing transfers
 * once a bin no longer needs them. Factories load or build requests, add them through AddTransfer
 * and then save the manager. A nested command splits one transfer among substitute items.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ValviVik.PrireZa.BOL.Managers.BinManager;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Managers.Rework;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;


namespace ValviVik.PrireZa.BOL.Managers {
    /// <summary>
    /// Serializable so instances can pass through the CSLA DataPortal. The only per-instance state
    /// is the lazily built request list, the helper objects, the batch id and the batch date.
    /// </summary>
    [Serializable()]
    public class TransferManager : TransactionableObject<TransferManager>, IBatchId {
        /// <summary>
        /// TRANSFERS.TRANSFERTYPE values that other managers give the transfers they make: Track is
        /// the tracking transfer of received stock on its way to its crib.
        /// </summary>
        public enum TransferTypeConstants
        {
            Track = (int)Transfers.TransferTypes.TrackingTransfer
        }

        /// <summary>
        /// Bit values 1 and 2 are distinct, so the two options can be OR-ed into a single mask.
        /// </summary>
        const int ATF_UPDATERECORD = 0x0001;
        const int ATF_NOAUTOSELECT = 0x0002;

        #region Properties
        /// <summary>
        /// Left null until the TransferList property is first read. That property creates it, so
        /// callers never see null, and Update walks this list.
        /// </summary>
        private TransferRequestList _transferList;
        /// <summary>
        /// Built on first read of TransSyncHelper unless a caller has already assigned one through
        /// the setter.
        /// </summary>
        TransSync _TransSyncHelper;
        /// <summary>
        /// Starts at 0, not null, so a new manager reports a batch id of 0 until a caller sets one.
        /// </summary>
        private int? _batchId = 0;

        DateTime _batchTransDate;


        /// <summary>
        /// Created on first use through LotHelper. The same instance is reused for the life of this
        /// manager.
        /// </summary>
        LotNumberManager _lotHelper;

        #endregion Properties

        #region CreateBusinessObject
        /// <summary>
        /// The constructor is private, so instances come only through Create and the DataPortal.
        /// AutoBeginTrans is switched off here, and Update opens its own transaction for each
        /// transfer through ExecuteInTransaction.
        /// </summary>
        private TransferManager() { AutoBeginTrans = false; }

        public static TransferManager Create() {
            // The DataPortal builds and initializes the object, which is the CSLA way to obtain a
            // new root instance.
            return DataPortal.Create<TransferManager>();
        }
        #endregion

        public override bool IsValid {
            get {
                // The manager is valid only when its own rules pass and TransferList reports every
                // request as valid. A single bad request therefore blocks the whole manager.
                return base.IsValid && TransferList.IsValid;
            }
        }

        public TransferRequestList TransferList {
            get {
                if (_transferList == null) {
                    // Created on first read, so adding a request never has to check for null.
                    _transferList = TransferRequestList.Create();
                }
                return _transferList;
            }
        }

        public TransSync TransSyncHelper {
            get {
                if (_TransSyncHelper == null) {
                    // A default TransSync is built here only when nothing was assigned through the
                    // setter first.
                    _TransSyncHelper = new TransSync();
                }
                return _TransSyncHelper;
            }
            set {
                // Lets a caller share one TransSync across several managers. Assigning null makes
                // the next read build a fresh one.
                _TransSyncHelper = value;
            }
        }


        public DateTime BatchTransDate {
            get {
                return _batchTransDate;
            }
            set {
                _batchTransDate = value;
            }
        }


        internal LotNumberManager LotHelper {
            get {
                if (_lotHelper == null) {
                    // Built lazily and then reused for the life of this manager.
                    _lotHelper = new LotNumberManager();
                }
                return _lotHelper;
            }
        }

        /// <summary>
        /// Each member is a separate power of two, so values can be combined with bitwise OR; fNone
        /// (0) means no flag is set.
        /// </summary>
        [Flags]
        enum QuantityFlags {
            fNone = 0,
            fIncreaseQuantity = 0x0001,
            fDecreaseQuantity = 0x0002,
            fSubstitute = 0x0004,
            fFixedQuantity = 0x0008,
        }

        #region IBatchId Members

        /// <summary>
        /// Nullable to satisfy IBatchId. The backing field starts at 0 rather than null.
        /// </summary>
        public int? BatchId {
            get {
                return _batchId;
            }
            set {
                _batchId = value;
            }
        }

        #endregion

        /// <summary>
        /// Adds the request without preprocessing. This overload passes through the two-argument
        /// overload and ends in the three-argument one, like every other overload.
        /// </summary>
        public void AddTransfer(TransferRequest pTransfer) {
            AddTransfer(pTransfer, false);
        }

        /// <summary>
        /// With bPreProcess true, the request is added only when PreProcessTransferRequest(null)
        /// succeeds, and the return value reports that outcome. With bPreProcess false, the request
        /// is always added and the method returns true.
        /// </summary>
        public bool AddTransfer(TransferRequest pTransfer, bool bPreProcess) {
            bool retVal = true;

            if (bPreProcess) {
                retVal = pTransfer.PreProcessTransferRequest(null);
            }

            if (retVal) {
                this.AddTransfer(pTransfer, false, false);
            }
            return retVal;
        }

        public void AddTransfer(TransferRequest pTransfer, bool bUpdateRecord, bool bNoAutoSelect) {
            // Every AddTransfer path ends here, appending the request to the end of TransferList.
            this.TransferList.Add(pTransfer);
        }


        #region Transfer and Pick Serial Items

        // Can this serial ID be read before it must be transfered?
        public static bool IsSerialIDScheduledForTransfer(string SerialID) {
            // Counts Transfers rows of any type with this serial id, so a single row of any status
            // makes the answer true.
            return Transfers.Count("SERIALID={0}", SerialID) > 0;
        }


        /// <summary>
        /// Returns the multiple that transfer quantities are rounded up to for an item leaving a
        /// given crib bin. When the Purchasing/AutoTransferCaseSize setting is on and the bin's
        /// crib does not transfer in package size, the item's alternate vendor CaseSize is used.
        /// Otherwise a positive station OverrideDefaultQty is used, and failing that the item's
        /// DefaultQty. For example, with the setting off, an override of 0 and DefaultQty 12, the
        /// result is 12. A missing record leaves the default of 1.
        /// </summary>
        private static int GetTransferCaseSize(string ItemNumber, string CribBin) {
            const int CASE_SIZE_DEFAULT = 1;

            int caseSize = CASE_SIZE_DEFAULT;
            bool transfersArePackages = false;

            // By item vendor's case size.
            //
            bool autoTransferCaseSize = GlobalSettingsCache.Get("Purchasing", "AutoTransferCaseSize", false);
            if (autoTransferCaseSize) {
                // The crib number is taken from the crib bin name through STATION.CribOf before
                // its cached settings are read.
                transfersArePackages = Crib.GetCachedCrib(STATION.CribOf(CribBin)).TransferInPackageSize.GetValueOrDefault(false);
            }

            // Use case size instead of local minimum package.
            //
            if (autoTransferCaseSize && !transfersArePackages) {
                // Vendor path: a missing item or vendor record, or a null CaseSize, leaves the
                // size at 1.
                INVENTRY inventry = INVENTRY.Get(ItemNumber);

                AltVendor av = null;
                if (inventry != null) {
                    av = AltVendor.Get(inventry.AltVendorNo);
                }

                if (av != null) {
                    caseSize = av.CaseSize.GetValueOrDefault(CASE_SIZE_DEFAULT);
                }
            }
            else {
                // Attempt to pick up a packaging size from either the bin of
                // the inventory item information.
                //
                STATION station = STATION.Get(CribBin);
                if (station != null) {
                    // Only a positive override counts. A null or 0 override falls through to the
                    // item's DefaultQty.
                    if (station.OverrideDefaultQty.GetValueOrDefault(0) > 0) {
                        caseSize = station.OverrideDefaultQty.GetValueOrDefault(CASE_SIZE_DEFAULT);
                        // Jumps past the item lookup, so a station override always wins over the
                        // item's DefaultQty.
                        goto ValidateAndReturnResults;
                    }
                }

                // Look into the item information for the default qty.
                //
                INVENTRY inventory = INVENTRY.Get(ItemNumber);
                if (inventory != null) {
                    // A null DefaultQty becomes 1. A missing item record leaves the size at 1 as
                    // well.
                    caseSize = inventory.DefaultQty.GetValueOrDefault(CASE_SIZE_DEFAULT);
                }
            }

        // Shared exit for every path. A source that stores 0 is turned into 1, so callers that
        // take the quantity modulo the case size never divide by zero. Other values, including
        // negative ones, are returned as they are.
        ValidateAndReturnResults:
            if (caseSize == 0) {
                caseSize = CASE_SIZE_DEFAULT;
            }

            return caseSize;
        }

        /// <summary>
        /// Builds a one-unit serialized ADD_TO_ASSEMBLY request that moves the serial from its own
        /// bin to the kit's bin and records the kit's serial id. It then completes the request at
        /// once through CompleteOneTransfer, which saves the manager and returns it.
        /// </summary>
        public static TransferManager AddToAssembly(ItemSerial itemSerial, ItemSerial kit) {
            TransferRequest TR = TransferRequest.Create();

            TR.TransferType = Transfers.TransferTypes.ADD_TO_ASSEMBLY;
            TR.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
            TR.TsfQuantity = TR.Quantity = 1;
            TR.CribBinFrom = itemSerial.CribBin;
            TR.CribBinTo = kit.CribBin;

            TR.ItemNumber = itemSerial.ItemNumber;
            TR.SerialId = itemSerial.SerialID;
            TR.KitSerialId = kit.SerialID;

            // A null item type becomes 0 before the cast to ItemTypes.
            TR.ItemType = (ItemTypes)itemSerial.ItemType.GetValueOrDefault();

            TR.Serialized = true;


            // When inactive gauges may be issued, a gauge that is ACTIVE or in REWORK moves with
            // its bin quantity. Otherwise only an ACTIVE gauge does. Any other status sets
            // NoBinQuantity.
            if (ItemSerial.AllowIssueInactiveGauge()) {
                if (!itemSerial.IsStatus(GaugeStatuses.ACTIVE) && !itemSerial.IsStatus(GaugeStatuses.REWORK))
                    TR.Flags |= TransferFlags.NoBinQuantity;
            }
            else {
                if (!itemSerial.IsStatus(GaugeStatuses.ACTIVE))
                    TR.Flags |= TransferFlags.NoBinQuantity;
            }


            return CompleteOneTransfer(TR);
        }

        /// <summary>
        /// Returns the first bin, ordered by CribBin, in the given crib that holds the item. If
        /// there is none, it proposes a name of the form crib-item: crib 3 with item "ABC" gives
        /// "03-ABC". That name is used and a station is saved at once when it fits in 15 characters
        /// and no station has it yet. Otherwise BinManager builds a unique name from the prefix
        /// "03-AUTO" and the item number.
        /// </summary>
        public static String GetCribBinForItemWithCreate(short? Crib, string ItemNumber) {
            {
                STATION STItem = STATION.GetFirst("Crib = {0} AND ITEM = {1}", "CribBin", Crib, ItemNumber);
                if (STItem != null) {
                    return STItem.CribBin;
                }
            }

            // Longest crib bin name this method will create directly. Longer names go to the
            // unique-name path.
            const int CBCHARS_LEN = 15;

            string pszCribBin = String.Format("{0:00}-{1}", Crib, ItemNumber);
            if (pszCribBin.Length <= CBCHARS_LEN
                && STATION.Get(pszCribBin) == null) {
                STATION STItem = STATION.Create();
                STItem.CribBin = pszCribBin;
                // The nullable crib is cast to short, so a null crib throws
                // InvalidOperationException at this point.
                STItem.Crib = (short)Crib;
                STItem.Bin = ItemNumber;
                STItem.Item = ItemNumber;
                STItem.Comments = "System Generated";
                // Saved right away and outside any caller's TransactionContext, so the new station
                // persists even if the caller's transaction later rolls back.
                STItem.Save();
            }
            else {
                // The name is too long or the station already exists...  Make a special one...
                // 
                pszCribBin = BinManager.BinManager.CreateUniqueCribBinWithPrefixEx(
                    String.Format("{0:00}-AUTO", Crib),
                    ItemNumber
                    );
            }

            return pszCribBin;
        }

        /// <summary>
        /// Same choice as the crib-bin overload but keyed by crib number. The vendor CaseSize is
        /// used when the setting is on and the crib does not transfer in package size; otherwise
        /// the item's DefaultQty is used. No station OverrideDefaultQty is read, so both branches
        /// of the station check yield the same value.
        /// </summary>
        private static int GetTransferCaseSize(string ItemNumber, int crib) {
            int caseSize = 1;
            bool transfersArePackages = false;

            bool autoTransferCaseSize = GlobalSettingsCache.Get("Purchasing", "AutoTransferCaseSize", false);
            if (autoTransferCaseSize) {
                transfersArePackages = Crib.GetCachedCrib(crib).TransferInPackageSize.GetValueOrDefault(false);
            }

            var station = ValviVik.PrireZa.Data.STATION.GetFirst("Crib = {0} AND ITEM = {1}", "CRIBBIN", crib, ItemNumber);
            ValviVik.PrireZa.Data.INVENTRY inventry = ValviVik.PrireZa.Data.INVENTRY.Get(ItemNumber);

            ValviVik.PrireZa.Data.AltVendor av = null;
            if (inventry != null) {
                av = ValviVik.PrireZa.Data.AltVendor.Get(inventry.AltVendorNo);
            }

            if (station == null) {
                if (autoTransferCaseSize && !transfersArePackages) {
                    if (av != null) {
                        caseSize = av.CaseSize.GetValueOrDefault(1);
                    }
                }
                else {
                    if (inventry != null) {
                        caseSize = inventry.DefaultQty.GetValueOrDefault(1);
                    }
                }
            }
            else {
                if (autoTransferCaseSize && !transfersArePackages) {
                    if (av != null) {
                        caseSize = av.CaseSize.GetValueOrDefault(1);
                    }
                }
                else {
                    if (inventry != null) {
                        caseSize = inventry.DefaultQty.GetValueOrDefault(1);
                    }
                }
            }

            // A stored 0 becomes 1, so the value is always safe to use as a modulus divisor.
            if (caseSize == 0)
                caseSize = 1;

            return caseSize;
        }

        #endregion Transfer and Pick Serial Items


        #region  Pending Orders

        /// <summary>
        /// Finds a source for one pending order and writes a transfer for it within context. Levels
        /// run in order: canned local surplus, local excess, item stock from crib, crib stock from
        /// crib, then remote excess. A level runs only when CurrentTransferLevel is below its enum
        /// value, and levels 1, 2 and 5 also need AllTransfers. The first level that succeeds
        /// returns its transfer type as an int. If none succeeds the method returns 0. When CribBin
        /// has no station, only the stop-list branch runs.
        /// </summary>
        public static int AllocatePendingOrder(TransactionContext context,
            string CribBin, Transfers.TransferTypes CurrentTransferLevel,
            int OrderQuantity, int MinTransferQuantity,
            int PendingOrderID, int SavedForceOrder,
            bool AllTransfers) {
            // A candidate source bin must be able to cover the whole OrderQuantity.
            int nMinTransferQuantity = OrderQuantity;

            STATION st = STATION.Get(CribBin);
            if (st != null) {

                // level 1 - If crib bin is canned local surplus with appropriate quantities,
                //				 generate a canned local surplus transfer
                if (AllTransfers && CurrentTransferLevel < Transfers.TransferTypes.LOCAL_CANNED_SURPLUS_TRANSFER) {
                    // Placeholders: {0} the crib order type, {1} the destination bin (excluded),
                    // {2} the item, {3} the quantity required and {4} true for IsSurplus.
                    // Available stock is Quantity minus TransfersOut, and bins with the most stock
                    // are tried first.
                    string cbFilter = "CRIBBIN <> {1} AND ITEM = {2} AND (Quantity - TransfersOut) >= {3} AND (IsSurplus = {4} OR EXISTS (SELECT * FROM CRIB WHERE CRIB = STATION.CRIB AND CribOrderType = {0}))";
                    STATION tempStation = STATION.
                        GetFirst(cbFilter, "Quantity DESC",
                            (int)Crib.CribOrderTypes.COUSTOM, CribBin, st.Item,
                            nMinTransferQuantity, true
                            );

                    // level 1 - If CribBin is canned local surplus with appropriate quantities,
                    //				 generate a canned local surplus transfer
                    if (tempStation != null) {
                        Transfers tr = Transfers.Create();
                        tr.CribBinFrom = tempStation.CribBin;
                        tr.CribBinTo = CribBin;
                        tr.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
                        tr.TimeOrdered = tr.DateOrdered.Value.ToShortTimeString();
                        tr.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                        tr.ItemNumber = st.Item;
                        // Takes the smaller of the source's Quantity and OrderQuantity.
                        tr.Quantity = (tempStation.Quantity > OrderQuantity) ? OrderQuantity : tempStation.Quantity;
                        tr.Why = Properties.Resources.IDS_LOCALSURPLUS;
                        tr.TransferType = (int)Transfers.TransferTypes.LOCAL_CANNED_SURPLUS_TRANSFER;
                        tr.PendingOrderID = PendingOrderID;

                        // Check if saveforceorder from the PENDORD
                        if (CurrentTransferLevel != Transfers.TransferTypes.DO_NOT_USE) {
                            tr.SaveForceOrder = SavedForceOrder;
                        }
                        else {
                            tr.SaveForceOrder = st.ForceOrder;
                        }

                        // Raises the source bin's TransfersOut by the transfer quantity, so later
                        // lookups within this run see less available stock. The source is written
                        // before the transfer, both within the same context.
                        tempStation.DelayedUpdateBin(DelayedUpdateFlags.transfersOut);
                        tempStation.TransfersOut = tempStation.TransfersOut.GetValueOrDefault(0) + tr.Quantity;

                        tempStation.Update(context);
                        tr.Update(context);

                        // Clear the force order from the station record
                        st.ForceOrder = null;
                        // Order-now is reset together with the force order, and the destination
                        // station is written within the same context as the transfer.
                        st.OrderNowQuantity = 0;
                        st.Update(context);

                        return (int)Transfers.TransferTypes.LOCAL_CANNED_SURPLUS_TRANSFER;
                    }
                }
                if (AllTransfers && CurrentTransferLevel < Transfers.TransferTypes.LOCAL_EXCESS_TRANSFER) {
                    // level 2 - If CribBin is local excess with appropriate quantities,
                    //				 generate a local excess transfer
                    STATION tempStation = STATION.
                        GetFirst("CRIBBIN <> {0} AND ITEM={1} AND ExcessQuantity IS NOT NULL AND ExcessQuantity >= {2}", "ExcessQuantity DESC", CribBin, st.Item, nMinTransferQuantity);

                    if (tempStation != null) {
                        // The case size comes from the source bin, because the transfer leaves
                        // from there.
                        int caseSize = GetTransferCaseSize(tempStation.Item, tempStation.CribBin);

                        // The excess must be strictly greater than one case. An excess equal to
                        // the case size never produces a level-2 transfer.
                        if (tempStation.ExcessQuantity > caseSize) {
                            Transfers tr = Transfers.Create();
                            tr.CribBinFrom = tempStation.CribBin;
                            tr.CribBinTo = CribBin;
                            tr.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
                            tr.TimeOrdered = tr.DateOrdered.Value.ToShortTimeString();
                            tr.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                            tr.ItemNumber = st.Item;
                            tr.Quantity = (tempStation.ExcessQuantity > OrderQuantity) ? OrderQuantity : tempStation.ExcessQuantity;
                            // Verify we are ordering full cases...

                            int modQty = tr.Quantity.GetValueOrDefault(0) % caseSize;
                            if (modQty > 0) {
                                tr.Quantity = tr.Quantity + (caseSize - modQty);

                                if (tr.Quantity > tempStation.ExcessQuantity) {
                                    tr.Quantity -= caseSize;
                                }
                            }

                            tr.Why = Properties.Resources.IDS_LOCALEXCESS;
                            tr.TransferType = (int)Transfers.TransferTypes.LOCAL_EXCESS_TRANSFER;
                            tr.PendingOrderID = PendingOrderID;

                            // Check if saveforceorder from the PENDORD
                            if (CurrentTransferLevel != Transfers.TransferTypes.DO_NOT_USE) {
                                tr.SaveForceOrder = SavedForceOrder;
                            }
                            else {
                                tr.SaveForceOrder = st.ForceOrder;
                            }

                            tempStation.DelayedUpdateBin(DelayedUpdateFlags.transfersOut);
                            // This level uses up the source's ExcessQuantity rather than raising
                            // TransfersOut.
                            tempStation.ExcessQuantity -= tr.Quantity;

                            tempStation.Update(context);
                            tr.Update(context);

                            // Clear the force order from the station record
                            st.ForceOrder = null;
                            st.OrderNowQuantity = 0;
                            st.Update(context);

                            return (int)Transfers.TransferTypes.LOCAL_EXCESS_TRANSFER;
                        }
                    }
                }
                // level 3 - If Item is set up for transfer from another crib (item stock from)
                //				 generate one
                if (CurrentTransferLevel < Transfers.TransferTypes.ITEM_STOCK_FROM_CRIB) {
                    INVENTRY inventry = INVENTRY.Get(st.Item);
                    // Skipped when the item has no stock-from crib or that crib is the
                    // destination's own crib.
                    if (inventry != null && inventry.ItemStockFromCrib != null && inventry.ItemStockFromCrib != st.Crib) {
                        Transfers tr = Transfers.Create();
                        // The source bin is found in the stock-from crib, or created there if no
                        // bin holds the item.
                        tr.CribBinFrom = ValviVik.PrireZa.BOL.Managers.TransferManager.GetCribBinForItemWithCreate(inventry.ItemStockFromCrib, st.Item);
                        tr.CribBinTo = CribBin;
                        tr.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
                        tr.TimeOrdered = tr.DateOrdered.Value.ToShortTimeString();
                        tr.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                        tr.ItemNumber = st.Item;
                        tr.Quantity = OrderQuantity;
                        int caseSize = ValviVik.PrireZa.BOL.Managers.TransferManager.GetTransferCaseSize(tr.ItemNumber, tr.CribBinFrom);
                        // The order is rounded up to whole cases with no upper limit, because the
                        // source's stock is not checked here. For example, an order of 10 with
                        // case 6 becomes 12.
                        int modQty = tr.Quantity.GetValueOrDefault(0) % caseSize;
                        if (modQty > 0) {
                            tr.Quantity = (tr.Quantity + (caseSize - modQty));
                        }

                        tr.Why = Properties.Resources.IDS_ITEMSTOCKFROMCRIB;
                        tr.TransferType = (int)Transfers.TransferTypes.ITEM_STOCK_FROM_CRIB;
                        tr.PendingOrderID = PendingOrderID;

                        // Check if saveforceorder from the PENDORD
                        if (CurrentTransferLevel != Transfers.TransferTypes.DO_NOT_USE) {
                            tr.SaveForceOrder = SavedForceOrder;
                        }
                        else {
                            tr.SaveForceOrder = st.ForceOrder;
                        }
                        // The static overload marks the source by bin name, since no station
                        // object is loaded for it.
                        STATION.DelayedUpdateBin(tr.CribBinFrom, DelayedUpdateFlags.transfersOut);
                        tr.Update(context);

                        // Clear the force order from the station record
                        st.ForceOrder = null;
                        st.OrderNowQuantity = 0;
                        st.Update(context);

                        return (int)Transfers.TransferTypes.ITEM_STOCK_FROM_CRIB;
                    }
                }
                // level 4 - If crib is set up for transfer from another crib (crib stock from)
                //				 generate one
                if (CurrentTransferLevel < Transfers.TransferTypes.CRIB_STOCK_FROM_CRIB) {
                    // Level 4 works like level 3, but the source crib comes from the destination
                    // crib's CribStockFromCrib setting instead of the item.
                    Crib pCrib = Crib.GetCachedCrib(st.Crib);
                    if (pCrib.CribStockFromCrib != null && pCrib.CribStockFromCrib != st.Crib) {
                        Transfers tr = Transfers.Create();
                        tr.CribBinFrom = GetCribBinForItemWithCreate(pCrib.CribStockFromCrib, st.Item);
                        tr.CribBinTo = CribBin;
                        tr.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
                        tr.TimeOrdered = tr.DateOrdered.Value.ToShortTimeString();
                        tr.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                        tr.ItemNumber = st.Item;
                        tr.Quantity = OrderQuantity;
                        int caseSize = GetTransferCaseSize(tr.ItemNumber, tr.CribBinFrom);
                        int modQty = tr.Quantity.GetValueOrDefault(0) % caseSize;
                        if (modQty > 0) {
                            tr.Quantity += (caseSize - modQty);
                        }

                        tr.Why = Properties.Resources.IDS_CRIBSTOCKFROMCRIB;
                        tr.TransferType = (int)Transfers.TransferTypes.CRIB_STOCK_FROM_CRIB;
                        tr.PendingOrderID = PendingOrderID;

                        // Check if saveforceorder from the PENDORD
                        if (CurrentTransferLevel != Transfers.TransferTypes.DO_NOT_USE) {
                            tr.SaveForceOrder = SavedForceOrder;
                        }
                        else {
                            tr.SaveForceOrder = st.ForceOrder;
                        }
                        STATION.DelayedUpdateBin(tr.CribBinFrom, DelayedUpdateFlags.transfersOut);
                        tr.Update(context);

                        // Clear the force order from the station record
                        st.ForceOrder = null;
                        st.OrderNowQuantity = 0;
                        st.Update(context);

                        return (int)Transfers.TransferTypes.CRIB_STOCK_FROM_CRIB;
                    }
                }
                // level 5 - If the item has surplus at another site under the same catalog number,
                //				 report a remote excess transfer
                if (AllTransfers && CurrentTransferLevel < Transfers.TransferTypes.REMOTE_EXCESS_TRANSFER && GlobalSettingsCache.IsWarehouseEnabled) {
                    STATION station = STATION.Get(CribBin);
                    if (station != null) {
                        // Requires a non-zero catalog number, because the other-site search is
                        // keyed by CINo.
                        if (station.CINo != null && station.CINo != 0) {

                            // Zero-quantity catalog bins, bins with no inventory item and items
                            // flagged NoInterSiteTransfers are all skipped.
                            if (station.ItemType != (int)Station.BinTypes.ZERO_QTY_CATALOG &&
                                station.InventoryItem != null) {
                                if (station.InventoryItem.NoInterSiteTransfers.GetValueOrDefault(false) == false) {
                                    // does it exist anywhere else under the same CINo ?  If so, create a transfer...
                                    SQLFilterBuilder filterBuilder = ValviVik.PrireZa.Data.DW.STATION.GetSurplusBinFilter(station.CINo.Value, nMinTransferQuantity);
                                    // The filter comes from the DW STATION helper for this CINo
                                    // and the order quantity, and any matching bin is enough.
                                    var other_station = PrireZa.Data.DW.STATION.GetFirst(filterBuilder.GetFilterString(), string.Empty, filterBuilder.Parameters);

                                    if (other_station != null) {
                                        return (int)Transfers.TransferTypes.REMOTE_EXCESS_TRANSFER;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else {
                // stop-list lines - need to look for:
                // 1.	Item stock from crib, if configured

                if (CurrentTransferLevel < Transfers.TransferTypes.ITEM_STOCK_FROM_CRIB) {
                    PendingOrder po = PendingOrder.Get(PendingOrderID);
                    if (po != null) {
                        if (po.ItemNumber != null) {
                            INVENTRY inventry = INVENTRY.Get(po.ItemNumber);
                            if (inventry != null) {
                                if (inventry.ItemStockFromCrib != null
                                    && inventry.ItemStockFromCrib != Crib.CurrentCrib.CribMember) {
                                    Transfers tr = Transfers.Create();
                                    tr.CribBinFrom = GetCribBinForItemWithCreate(inventry.ItemStockFromCrib, po.ItemNumber);
                                    // Only CribTo is set here, not CribBinTo, because the
                                    // destination has no station record.
                                    tr.CribTo = po.Crib;
                                    tr.DateOrdered = Csla.WORMapper.Util.DateTimeHelper.Now;
                                    tr.TimeOrdered = tr.DateOrdered.Value.ToShortTimeString();
                                    tr.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
                                    tr.ItemNumber = po.ItemNumber;
                                    tr.Quantity = OrderQuantity;
                                    int caseSize = GetTransferCaseSize(tr.ItemNumber, tr.CribBinFrom);
                                    int modQty = tr.Quantity.GetValueOrDefault(0) % caseSize;
                                    if (modQty > 0) {
                                        tr.Quantity = (tr.Quantity + (caseSize - modQty));
                                    }


                                    tr.Why = Properties.Resources.IDS_ITEMSTOCKFROMCRIB;
                                    tr.TransferType = (int)Transfers.TransferTypes.ITEM_STOCK_FROM_CRIB;
                                    tr.PendingOrderID = PendingOrderID;

                                    // Check if saveforceorder from the PENDORD
                                    if (CurrentTransferLevel != Transfers.TransferTypes.DO_NOT_USE) {
                                        // There is no station to copy ForceOrder from, so at level
                                        // DO_NOT_USE SaveForceOrder is left unset.
                                        tr.SaveForceOrder = SavedForceOrder;
                                    }

                                    STATION.DelayedUpdateBin(tr.CribBinFrom, DelayedUpdateFlags.transfersOut);
                                    tr.Update(context);

                                    return (int)Transfers.TransferTypes.ITEM_STOCK_FROM_CRIB;
                                }
                            }
                        }
                    }
                }
            }

            // 0 means no transfer was written and no remote source was found. The caller leaves
            // the pending order's type unchanged.
            return 0;
        }


        /// <summary>
        /// Runs AllocatePendingOrder for every matching pending order, starting at DO_NOT_USE. A
        /// matching order is one that is typeless, a normal need request or a print-purchase need.
        /// The set is optionally limited to the crib's area and excludes cribs with an order review
        /// option unless a SuggestedQuantity exists. It is then narrowed by the AutoPurchase
        /// setting. Each order's type is updated from the result, and the whole list is written
        /// once within context.
        /// </summary>
        public static void AllocateAllPendingOrders(TransactionContext context, PendingOrder.SelectionFlags iPendingSelect, int nCrib, bool AllTransfers) {

            // When the setting matches none of the cases below, no purchase-option filter is
            // added.
            int nAutoPurchase = GlobalSettingsCache.Get("Options", "AutoPurchase", 0);
            string filter = String.Format("(PENDINGORDERTYPE IS NULL OR PENDINGORDERTYPE = {0} OR PENDINGORDERTYPE = {1})",
                (byte)PendingOrderType.Types.NORMAL_NEED_REQUEST, (byte)PendingOrderType.Types.PRINT_PURCHASE_NEED);

            if (iPendingSelect == PendingOrder.SelectionFlags.currentCribNeeds) {
                Crib cb = Crib.Get(nCrib);
                if (cb != null) {
                    // AppendAreaFilter extends the filter by reference. If the crib is not found,
                    // no area restriction is applied.
                    cb.AppendAreaFilter(ref filter);
                }
            }

            // Make sure to not process any pending orders for cribs where the review option is set
            filter += " AND (PendingOrder.SuggestedQuantity IS NOT NULL OR PendingOrder.CRIB IN (SELECT CRIB FROM CRIB WHERE CRIB.ORDERREVIEWOPTION IS NULL OR CRIB.ORDERREVIEWOPTION = 0))";

            switch (nAutoPurchase) {
                // Keeps only pending orders that have an explicit Quantity.
                case PendingOrder.PurchaseOption.ByReorder:		// by reorder
                    filter += " AND PendingOrder.Quantity IS NOT NULL";
                    break;

                case PendingOrder.PurchaseOption.ByAlpha:	// by alpha
                    // Keeps rows that have a vendor AutoPurchase row or a station AutoPurchase
                    // row.
                    filter += " AND (EXISTS(Select AltVendor.AutoPurchase FROM AltVendor WHERE AltVendor.RecNumber = AltVendorNo) OR EXISTS(Select Station.StationAutoPurchase FROM Station WHERE Station.CribBin = CribBin))";
                    break;

                case PendingOrder.PurchaseOption.BatchPrint:	// batch print
                    break;
            }

            int nPENDORD = 0;

            var poList = PendingOrder.GetList(filter);

            foreach (PendingOrder po in poList) {
                nPENDORD++;

                if (!string.IsNullOrEmpty(po.CribBin)) {

                    //Attempt to allocate transfers for each pending order record...
                    int nTransferType = AllocatePendingOrder(
                            context,
                            po.CribBin, Transfers.TransferTypes.DO_NOT_USE,
                            po.Quantity.HasValue ? po.Quantity.Value :
                            po.SuggestedQuantity.HasValue ? po.SuggestedQuantity.Value : po.NeedQuantity.Value,
                            po.MinOrderQuantity ?? 0,
                            po.Id, 0,
                            AllTransfers
                        );

                    // The remote level writes no transfer, yet the order is still marked
                    // REMOTE_TRANSFER_CREATED here.
                    if (nTransferType == (int)Transfers.TransferTypes.REMOTE_EXCESS_TRANSFER) {
                        // A remote transfer was created, mark this pending order as remote...
                        po.PendingOrderType = (byte)PendingOrderType.Types.REMOTE_TRANSFER_CREATED;
                    }
                    else if (nTransferType != 0) {
                        // A local transfer was created, mark this pending order as local...
                        po.PendingOrderType = (byte)PendingOrderType.Types.LOCAL_TRANSFER_CREATED;
                    }
                }
            }

            // All PendingOrderType changes are written in a single list update within the caller's
            // context.
            poList.Update(context);
        }
        #endregion Pending Orders


        #region Return to Home Crib

        /// <summary>
        /// Uses bToCurrentBin false and throws away the station and the generated-bin flag.
        /// </summary>
        internal static Transfers CreateReturnToHomeCribTransfer(TransactionContext context, ItemSerial is1, int nFromCrib) {
            STATION station_unused; bool bGeneratedTrackingBin_unused;
            return CreateReturnToHomeCribTransfer(context, is1, nFromCrib, false, out station_unused, out bGeneratedTrackingBin_unused);
        }

        /// <summary>
        /// Reuses the serial's single existing return transfer when it runs from nFromCrib to the
        /// effective home crib and the serial sits in that transfer's tracking bin or in a
        /// tracking-type bin. In every other case, all existing return transfers are deleted. A new
        /// transfer is then built with a temporary tracking bin named "CC-$T&lt;counter&gt;", and
        /// pStation and bGenTempBin report that bin.
        /// </summary>
        internal static Transfers CreateReturnToHomeCribTransfer(TransactionContext context, ItemSerial is1, int nFromCrib,
            bool bToCurrentBin, out STATION pStation, out bool bGenTempBin) {

            pStation = null;
            bGenTempBin = false;
            // These are the serial's RETURN_TO_HOME_CRIB transfers.
            WORMapperBusinessListBase<Transfers> list = TransferManager.GetTrackingTransfers(is1.SerialID);
            int homeCrib = is1.GetEffectiveHomeCrib();

            if (list.Count > 0) {
                if (list.Count == 1) {
                    Transfers t = list[0];
                    if (t.CribFrom == nFromCrib && t.CribTo == homeCrib) {
                        if (!string.IsNullOrEmpty(is1.CribBin)) {
                            pStation = STATION.Get(is1.CribBin);
                        }
                        if (string.Equals(is1.CribBin, t.TrackingCribBin) ||
                            pStation != null && (pStation.IsBinType(STATION.BinTypes.TRACKING))) {
                            // The stored record is re-read and returned. pStation holds the
                            // serial's current bin, and bGenTempBin stays false.
                            return t.Refresh();
                        }
                    }
                }

                // Reached with several transfers or one that does not match. Deleting them all
                // ensures the serial has at most one return transfer after this call.
                DeleteSerializedTrackingTransfers(context, list);
            }

            Transfers tr = Transfers.Create();
            int nCrib = nFromCrib;
            DateTime now = Csla.WORMapper.Util.DateTimeHelper.Now;

            tr.DateOrdered = now;

            //Saving record...  This will generate our batch record for the tracking bin...
            tr.Update(context);

            // From and to cribs are set only after the first save, then written by the second
            // Update below.
            tr.CribFrom = (short)nFromCrib;
            tr.CribTo = (short)homeCrib;

            // The destination bin is set only when requested and the serial already lies in its
            // home crib. Otherwise CribBinTo stays empty.
            if (bToCurrentBin && homeCrib.Equals(STATION.CribOf(is1.CribBin))) {
                tr.CribBinTo = is1.CribBin;
            }

            tr.TrackingCrib = tr.CribFrom;


            //
            //  Some data integrity measures
            //
            tr.ItemNumber = is1.ItemNumber;
            tr.Quantity = 1;


            // The saved record's Counter serves as both the batch id and the bin suffix. For
            // example, crib 5 with counter 1234 gives the bin name "05-$T1234".
            int nBatchId = tr.Counter;
            bool bMultiUse = true;          // Always on.
            string pszCribBin = string.Format("{0:00}-$T{1}", nCrib, nBatchId);
            // The formatted name always contains "-$T", so this branch always runs and a tracking
            // bin is always created.
            if (!string.IsNullOrEmpty(pszCribBin)) {

                // The tracking bin holds no stock, stops ordering, is typed TRACKING and is marked
                // AutoDelete. Its comment is trimmed to fit the column.
                pStation = STATION.Create();
                pStation.CribBin = pszCribBin;
                pStation.Quantity = 0;
                pStation.BinQuantity = 0;
                pStation.CountType = 0;
                pStation.DateLastReceipt = now;
                pStation.BinType = (byte)STATION.BinTypes.TRACKING;
                pStation.Item = is1.ItemNumber;
                pStation.StopOrdering = true;
                pStation.Comments = STATION.TrimToFitDatabaseField(string.Format("Return Serial ID '{0}' to Home Crib {1}", is1.SerialID, tr.CribTo),
                                                "Comments");
                pStation.AutoDelete = true;
                pStation.Update(context);
                bGenTempBin = true;
            }

            tr.TransferBatchId = nBatchId;
            tr.CribBinFrom = pszCribBin;
            tr.TrackingCribBin = pszCribBin;
            tr.TransferType = (int)Transfers.TransferTypes.RETURN_TO_HOME_CRIB;
            // bMultiUse is always true, so the status is always 1, which the existing comment
            // calls picked.
            tr.TransferStatus = (byte)(bMultiUse ? 1 : 0);  // Transfer doesn't need pick step, set it to "picked"

            tr.Why = "Return to Home Crib";
            tr.PODetailID = 0;
            // Both sites are the current site, because this is a move within one site.
            tr.FromSiteNo = tr.ToSiteNo = (short)SiteProfile.GetCurrentSiteNo();


            // In some cases, we know who did it, so we might as well keep from a stocktake or something...
            tr.SerialId = is1.SerialID;
            tr.OrderingEmployee = EMPLOYEE.GetCurrentUserId();
            // The second write stores every field filled in after the first save.
            tr.Update(context);
            return tr;
        }


        /// <summary>
        /// Deletes all tracking transfers for a specified serial id.
        /// </summary>
        /// <param name="context">Context to write transfer deletion within.</param>
        /// <param name="pszSerialID">Serial ID to delete tracking tranasfers for.</param>
        internal static void DeleteSerializedTrackingTransfers(TransactionContext context, string pszSerialID) {
            WORMapperBusinessListBase<Transfers> list = GetTrackingTransfers(pszSerialID);
            DeleteSerializedTrackingTransfers(context, list);
        }

        /// <summary>
        /// Deletes the tracking transfers in the given list.
        /// </summary>
        /// <param name="context">Context to write transfer deletion within.</param>
        /// <param name="list">Tracking transfers to delete.</param>
        internal static void DeleteSerializedTrackingTransfers(TransactionContext context, WORMapperBusinessListBase<Transfers> list) {
            // Each transfer is removed through its own TransferDeleter, looked up by Counter and
            // written within the caller's context.
            foreach (Transfers t in list) {
                TransferDeleter td = TransferDeleter.Create(t.Counter, true, string.Empty);
                td.Update(context);
            }
        }

        internal static WORMapperBusinessListBase<Transfers> GetTrackingTransfers(string pszSerialID) {
            // Selects by serial id and the RETURN_TO_HOME_CRIB type only, so transfers of other
            // types for the serial are left alone.
            return Transfers.GetList("SERIALID={0} AND TransferType={1}", string.Empty,
                new object[] { pszSerialID, (int)Transfers.TransferTypes.RETURN_TO_HOME_CRIB });
        }

        #endregion Return to Home Crib


        #region PMx Support

        /// <summary>
        /// Wraps each transfer of the PO detail in a TransferRequest with no flags and has it
        /// delete its tracks, without purging serial records.
        /// </summary>
        internal static void DeleteTracksForPODetail(TransactionContext context, int poDetailID) {
            WORMapperBusinessListBase<Transfers> list = Transfers.GetList("PODetailID = {0}", string.Empty, poDetailID);
            foreach (Transfers t in list) {
                TransferRequest tr = TransferRequest.Create(t, TransferFlags.Null);
                tr.DeleteMyTracks(context, false);
            }
        }


        /// <summary>
        /// Same as above for requests already built, with the serial-record purge choice passed
        /// through.
        /// </summary>
        internal static void DeleteTracksInList(TransactionContext context, IList<TransferRequest> list, bool PurgeSerialRecords) {
            foreach (TransferRequest tr in list) {
                tr.DeleteMyTracks(context, PurgeSerialRecords);
            }
        }

        /// <summary>
        /// Deletes the transfer when its destination no longer needs it. It is deleted when the
        /// item record is missing, or when the bin quantity exceeds order point - on order - other
        /// transfers in + transfers out + reservation add and also reaches ReservationMinQty.
        /// Example: order point 20, on order 5, other transfers in 2, out 3 and reservation add 0
        /// give a threshold of 16. A bin of 18 means the transfer is deleted. Returns true only
        /// when it deleted.
        /// </summary>
        public static bool DeleteTransferIfNoLongerNeededForPurchaseNeed(Transfers transfer, int TsfQuantity) {
            bool retVal = false;

            STATION toStation = STATION.Get(transfer.CribBinTo);
            if (toStation != null) {
                // Find the potential change in the net inventory situation...
                // Or minus what we save in reservations...
                // Minus what we save in stock from bin...
                // How else can we save an order by transfer?
                // Unless we have more on hand then the order point...
                //    Take bin quantity
                //    Remove averaged reservations, if any...
                //    Compare total net to the order point...
                int moreNeeded = 0;
                moreNeeded += toStation.TransfersOut.GetValueOrDefault(0);// This station would order tr.Quantity
                moreNeeded += toStation.ReservationAddQty.GetValueOrDefault(0);	// If reservation, add that much inventory waiting...
                // This transfer's own quantity is removed from the bin's incoming total, floored
                // at zero. For example, TransfersIn 12 with TsfQuantity 10 leaves 2.
                int qtyFromToStation = Math.Max(toStation.TransfersIn.GetValueOrDefault(0) - TsfQuantity,		// Any transfers into the bin is subtracted out,
                    0);												// But only to a limit of zero.

                STATION itemStockFromStation = null;			// Any other BIN that will count the same

                INVENTRY inventry = toStation.InventoryItem;
                bool bHasExtraSources = false;

                int adjustedOrderPoint = toStation.OrderPoint.GetValueOrDefault(0);

                // An override of 0 or more replaces the order point. A null or -1 override keeps
                // OrderPoint.
                if (toStation.OverrideOrderPoint.HasValue && toStation.OverrideOrderPoint.Value > -1) {
                    adjustedOrderPoint = toStation.OverrideOrderPoint.Value;
                }

                int qtyInBin = toStation.Quantity.GetValueOrDefault(0);
                int qtyOnOrder = toStation.OnOrder.GetValueOrDefault(0);            // This transfer would lower this quantity

                if (inventry != null) {
                    if (inventry.IsNewReworkableItem() && inventry.IncludeReworked.GetValueOrDefault(0) != 0) {
                        // Useable, if asked, and available from rework...
                        itemStockFromStation = ItemToRework.GetFirstReworkBin(toStation.Crib, inventry.ReworkedItemNumber);
                        if (itemStockFromStation != null) {
                            bHasExtraSources = true;
                        }
                    }

                    if (inventry.IsItemType(ItemTypes.INPLANT_INVENTORY)) {
                        // inplant...
                        if (inventry.UseInPlantQuantity.GetValueOrDefault() == 1) {    // Use the bin quantity
                            qtyInBin = toStation.BinQuantity.GetValueOrDefault(0);

                            if (bHasExtraSources) {
                                qtyInBin += itemStockFromStation.BinQuantity.GetValueOrDefault(0);
                            }
                        }
                        else {
                            // Compare the total quantities in other bins under this inventory...
                            if (bHasExtraSources) {
                                // Otherwise stock is added only when a rework bin exists: its bin
                                // quantity and on-order amount. Then the number of transfer rows
                                // into that bin for this site (or no site) is added to on order,
                                // which is a row count rather than a quantity.
                                qtyInBin += itemStockFromStation.BinQuantity.GetValueOrDefault(0);
                                qtyInBin += itemStockFromStation.OnOrder.GetValueOrDefault(0);

                                // Broken in setup....  loading a MISTRN without setting sitenobalwhat...
                                int other_toSiteForMistrn = Transfers.Count("CribBinTo = {0} AND (ToSiteNo IS NULL OR ToSiteNo= {1})",
                                                                            itemStockFromStation.CribBin, SiteProfile.GetCurrentSiteNo());
                                qtyOnOrder += other_toSiteForMistrn;
                            }
                        }
                    }
                    else {
                        if (inventry.IsItemType(ItemTypes.DURABLE_ITEM)) {
                            // Durable items switch to BinQuantity when either the item flag or the
                            // global DurableByBinQuantity setting is on.
                            if (inventry.UseInPlantQuantity.GetValueOrDefault(0) == 1 ||
                                GlobalSettingsCache.Get("Purchasing", "DurableByBinQuantity", false)) {
                                qtyInBin = toStation.BinQuantity.GetValueOrDefault(0);
                            }
                        }
                    }
                }

                if (inventry == null || ((qtyInBin > (adjustedOrderPoint - qtyOnOrder - qtyFromToStation + moreNeeded)) &&
                    (qtyInBin >= toStation.ReservationMinQty.GetValueOrDefault(0)))) {
                    // This transfer isn't needed to get back to an effective order point....
                    //
                    TransferDeleter td = TransferDeleter.Create(transfer, true, string.Empty);

                    // Saved directly rather than within any caller's context, so each deletion
                    // stands on its own.
                    td.Save();

                    retVal = true;
                }

            }


            return retVal;
        }


        /// <summary>
        /// Runs the need check for every open purchasing transfer, ordered by Counter. An open
        /// transfer has status null, 0 or 2, one of the listed types, no saved force order, and a
        /// source site that is the current one or null. Each is checked with its full Quantity, a
        /// null Quantity counting as 0.
        /// </summary>
        public static void DeleteAllPurchasingTransfersNoLongerNeeded() {
            WORMapperBusinessListBase<Transfers> list = Transfers.
                GetList("(TransferStatus Is NULL OR TransferStatus In(0,2)) AND TransferType In(2,8,9,10,11,12) AND " +
                    "(SaveForceOrder IS NULL OR SaveForceOrder = 0) AND (FromSiteNo IS NULL OR FromSiteNo = {0})", "Counter",
                    (short)SiteProfile.GetCurrentSiteNo());

            foreach (Transfers tr in list) {
                DeleteTransferIfNoLongerNeededForPurchaseNeed(tr, tr.Quantity.GetValueOrDefault(0));
            }
        }

        #endregion PMx Support

        #region SPC

        internal static TransferManager CompleteOneTransfer(TransactionContext context, TransferRequest tr) {
            return CompleteOneTransfer(context, tr, null);
        }

        /// <summary>
        /// Unless IsFlagSet reports the InitiateOnly, Track or CompleteTransfer mask,
        /// CompleteTransfer is added so that Update carries the request out. InitFunc can configure
        /// the manager before Update runs within the caller's context. The manager is returned for
        /// inspecting results.
        /// </summary>
        internal static TransferManager CompleteOneTransfer(TransactionContext context, TransferRequest tr, Action<TransferManager> InitFunc) {

            TransferManager tm = Create();
            if (!tr.IsFlagSet(TransferFlags.InitiateOnly | TransferFlags.Track | TransferFlags.CompleteTransfer)) {
                tr.Flags |= TransferFlags.CompleteTransfer;
            }
            tm.AddTransfer(tr);
            if (InitFunc != null) {
                InitFunc(tm);
            }
            tm.Update(context);

            return tm;
        }

        /// <summary>
        /// Same flag rule as above, but the manager is saved through Save rather than a caller's
        /// context. Callers must use the returned instance.
        /// </summary>
        public static TransferManager CompleteOneTransfer(TransferRequest tr) {
            TransferManager tm = Create();
            if (!tr.IsFlagSet(TransferFlags.InitiateOnly | TransferFlags.Track | TransferFlags.CompleteTransfer)) {
                tr.Flags |= TransferFlags.CompleteTransfer;
            }
            tm.AddTransfer(tr);
            return tm.Save();
        }
        #endregion

        #region Transfer auto-fill process

        /// <summary>
        /// A factory (used by other applications) to create a manager based on events occurring during performance of transfers.
        /// This method will continue to execute as long as transfers can be generated.  That is, once we attempt to transact
        /// a local serial ID as described in TransferRequest, if we find more items local to the transfer, we will generate more 
        /// transfers and complete those as well, etc...
        /// </summary>
        public static TransferManager CreateForAutoComplete(string filter, bool bAutoSelectSerialID, params object[] parameters) {

            // This code mimics the display of transfer items into a List<TransferRequest>.
            // It then proceeds to find out the serial IDs that are needed and fill it up.
            // for the user
            TransferManager tm = Create();

            // Each loaded request is flagged AutoDelete, CompleteTransfer and AutoComplete, in
            // COUNTER order.
            tm.LoadTransfers(filter, TransferFlags.AutoDelete | TransferFlags.CompleteTransfer | TransferFlags.AutoComplete, parameters);

            // Auto select the SerialID of the item as though the user had selected it if there is only one available
            if (bAutoSelectSerialID) {
                tm.AutoSelectTransferListSerialID();
            }

            // Sets TsfQuantity to the full Quantity, because Update skips any request whose
            // TsfQuantity is not positive.
            foreach (TransferRequest tr in tm.TransferList) {
                tr.TsfQuantity = tr.Quantity;
            }

            return tm;
        }


        /// <summary>
        /// Fills in missing serial ids for USER_MOVE requests that have a source bin. It asks a
        /// selector limited to that bin for serials up to TsfQuantity, or Quantity when TsfQuantity
        /// is 0. The loop walks backwards, so requests appended during the walk sit above the index
        /// and are never revisited.
        /// </summary>
        private void AutoSelectTransferListSerialID() {
            // For transfers, ask for serialID if it was not scanned

            for (int i = TransferList.Count - 1; i >= 0; i--) {
                TransferRequest TR = TransferList[i];

                if (TR.TransferType == Transfers.TransferTypes.USER_MOVE) {
                    if (!String.IsNullOrEmpty(TR.CribBinFrom)) {
                        if (String.IsNullOrEmpty(TR.SerialId)) {
                            SerialIDSelector pSelector = new SerialIDSelector();
                            pSelector.AllCribs = false;
                            pSelector.ItemNumber = TR.ItemNumber;
                            pSelector.CribBin = TR.CribBinFrom;
                            if (TR.TsfQuantity > 0) {
                                pSelector.TargetQuantity = TR.TsfQuantity;
                            }
                            else {
                                pSelector.TargetQuantity = TR.Quantity;
                            }

                            if (pSelector.SourceItemSerialList.Count > 0) {

                                Transfers t = TR.GetTransfer();

                                foreach (ItemSerial IS in pSelector.SourceItemSerialList) {
                                    // While the current request's Quantity exceeds 1, each serial
                                    // is split off onto a new one-unit transfer. The rest stays on
                                    // the source transfer, and the loop re-checks the rebuilt
                                    // request each time.
                                    if (TR.Quantity > 1) {
                                        //Use first transfer request return, to ensure that we have batch IDs
                                        TransferSplitter ts = TransferSplitter.AssignSerialID(t, TR, IS.SerialID);
                                        TransferRequest newTR = TransferRequest.Create(ts.NewTransfer, TR.Flags);

                                        t = ts.SourceTransfer;
                                        TR = TransferRequest.Create(t, TR.Flags);

                                        // The slot is replaced with a request built from the
                                        // updated source transfer, so the list tracks the
                                        // remainder.
                                        TransferList[i] = TR;
                                        newTR.TsfQuantity = 1;

                                        TransferList.Add(newTR);

                                    }
                                    else {
                                        // The last unit takes this serial directly, is saved, and
                                        // ends the selection for this request.
                                        TR.TsfQuantity = 1;
                                        TR.SerialId = t.SerialId = IS.SerialID;
                                        // Save returns the saved instance, and t is reassigned to
                                        // it.
                                        t = t.Save();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        public static TransferManager AutoCompleteTransfers(string filter, bool bAutoSelectSerialID, params object[] parameters) {


            // This code mimics the display of transfer items into a List<TransferRequest>.
            // It then proceeds to find out the serial IDs that are needed and fill it up.
            // for the user
            var tm = Create();

            // Same loading as CreateForAutoComplete, but TsfQuantity is left as loaded and nothing
            // is selected here.
            tm.LoadTransfers(filter, TransferFlags.AutoDelete | TransferFlags.CompleteTransfer | TransferFlags.AutoComplete, parameters);

            if (tm.TransferList.Count > 0) {
                // TransferItems saves and returns a new instance, so tm is reassigned. An empty
                // list returns the unsaved manager.
                tm = tm.TransferItems();
            }
            return tm;
        }

        public bool LoadTransfers(string filter, TransferFlags nFlags, params object[] parameters) {

            bool bRetVal = false;
            // Matching requests load in COUNTER order. Requests already in TransferList are kept,
            // and the new ones are appended after them.
            TransferRequestList list = TransferRequestList.GetList(filter, "COUNTER", parameters);

            if (list.Count > 0) {
                bRetVal = true;

                // Add transfers to list
                foreach (TransferRequest tr in list) {
                    // The given flags are OR-ed onto whatever flags each loaded request already
                    // carries.
                    tr.Flags |= nFlags;
                    AddTransfer(tr);
                }

            }

            // True when at least one transfer matched the filter.
            return bRetVal;
        }


        public int CompletedTransferCount {
            get {
                // Counts requests flagged Complete. IncompleteTransferCount below is the rest of
                // the list.
                return TransferList.Count(x => x.IsFlagSet(TransferFlags.Complete));
            }
        }

        public int IncompleteTransferCount {
            get {
                return TransferList.Count - CompletedTransferCount;
            }
        }

        public TransferManager TransferItems() {
            // Save(true) uses CSLA's forceUpdate, so the save runs even if the object is not
            // marked dirty, and the new instance is returned.
            return Save(true);
        }

        /// <summary>
        /// Reports requests whose stored transfer cannot be read or has changed status since
        /// loading. A request whose GetTransfer throws InvalidOperationException maps to null. A
        /// request whose stored TransferStatus differs maps to that Transfers record and receives
        /// an ErrorMessage. An empty result means every readable transfer still matches.
        /// </summary>
        public Dictionary<TransferRequest, Transfers> CheckTransferStatuses() {
            Dictionary<TransferRequest, Transfers> list = new Dictionary<TransferRequest, Transfers>();

            foreach (TransferRequest tr in this.TransferList) {
                Transfers t = null;
                try {
                    t = tr.GetTransfer();
                }
                catch (InvalidOperationException) {
                    list.Add(tr, null);
                    continue;
                }

                if (t != null) {
                    // A null stored status is compared as 0.
                    if (t.TransferStatus.GetValueOrDefault((byte)0) != (byte)tr.TransferStatus) {
                        tr.ErrorMessage = string.Format("Transfer #{0} status changed before processing", t.Counter);
                        list.Add(tr, t);
                    }
                }
            }

            return list;
        }




        #endregion

        public override void Update(TransactionContext context) {
            foreach (TransferRequest t in TransferList) {
                // A request is processed only when it is not yet Complete, has a positive
                // TsfQuantity and passes preprocessing. Each one gets its own transaction on
                // Transfers.DatabaseKey.
                if (!t.IsFlagSet(TransferFlags.Complete) && t.TsfQuantity > 0 && t.PreProcessTransferRequest(null)) {
                    try {
                        TransactionContext.ExecuteInTransaction(Transfers.DatabaseKey, transaction => {
                            t.TransferItem(transaction, this);
                        });
                    }
                    catch (Exception ex) {
                        // Any message the transfer already set is kept, and only an empty message
                        // is filled from the exception.
                        if (string.IsNullOrEmpty(t.ErrorMessage)) {
                            t.ErrorMessage = ex.Message;
                        }
                        // Rethrows with the original stack. Requests after the failing one are not
                        // attempted.
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Argument is the transfer, Argument2 its request and Argument3 maps each IXRefUsage
        /// substitute to a quantity. Any part not covered by substitutes is split off first. Each
        /// substitute then takes its quantity from the remaining transfer, which is repointed to
        /// the substitute's bin, crib and item.
        /// </summary>
        [Serializable()]
        public class SubstituteItemsCommand : TransactionalCommand<TransferManager.SubstituteItemsCommand, Transfers, TransferRequest, Dictionary<object, int>> {

            protected override void Execute(TransactionContext context) {
                Transfers transfer = Argument;
                TransferRequest request = Argument2;
                Dictionary<object, int> substitutes = Argument3;
                TransferRequest remaining = null;

                // The original item and usage bin are read before any change, so every substituted
                // piece records the same originals.
                string originalItemNumber = string.IsNullOrEmpty(request.OriginalItemNumber) ? request.ItemNumber : request.OriginalItemNumber;
                string usageItemNumber = string.IsNullOrEmpty(request.UsageItemNumber) ? request.ItemNumber : request.UsageItemNumber;
                string usageCribBin = string.IsNullOrEmpty(request.UsageCribBin) ? request.CribBinFrom : request.UsageCribBin;

                // For example, substitutes of 4 and 3 against a request of 10 sum to 7, so a
                // splitter divides the transfer by the uncovered 3.
                int substituteQuantity = substitutes.Sum(x => x.Value);

                if (request.Quantity > substituteQuantity) {
                    TransferSplitter splitter = TransferSplitter.Create(transfer, request, request.Quantity - substituteQuantity);
                    splitter.AutoSave = true;
                    splitter.Update(context);
                    // The loop goes on with the splitter's NewTransfer. When the substitutes cover
                    // the whole request, it works on the request itself.
                    remaining = TransferRequest.Create(splitter.NewTransfer, request.Flags);
                }
                else {
                    remaining = request;
                }

                foreach (KeyValuePair<object, int> pair in substitutes) {
                    // Keys must be IXRefUsage. Any other key type throws InvalidCastException.
                    IXRefUsage substitute = (IXRefUsage)pair.Key;
                    int quantity = pair.Value;

                    request = remaining;
                    // The transfer is re-read from the current request on each pass, because the
                    // previous pass may have split or updated it.
                    transfer = request.GetTransfer();

                    // When more than this substitute's quantity remains, the quantity is split off
                    // again. The loop continues on the new piece, while the current transfer takes
                    // this substitute.
                    if (request.Quantity > quantity) {
                        TransferSplitter splitter = TransferSplitter.Create(transfer, request, quantity);
                        splitter.AutoSave = true;
                        splitter.Update(context);
                        remaining = TransferRequest.Create(splitter.NewTransfer, request.Flags);
                    }

                    transfer.CribBinFrom = substitute.CribBin;
                    transfer.CribFrom = substitute.Crib;
                    transfer.ItemNumber = substitute.RelatedItemNumber;
                    transfer.OriginalItemNumber = originalItemNumber;

                    // The catalog number is refreshed from the substitute item only when CNS is
                    // enabled.
                    if (ContextHelper.IsCNSEnabled) {
                        transfer.CINo = INVENTRY.GetField<int>("CINo", substitute.RelatedItemNumber);
                    }

                    TypedSetUsageFields(transfer, substitute, usageItemNumber, usageCribBin);
                    transfer.Update(context);
                }
            }

            /// <summary>
            /// Copies the substitute's usage type onto the transfer. For type 2, the usage item is
            /// the substitute's ItemNumber, and the original usage bin is kept only when that item
            /// is the original item. Any other type clears both usage fields. A type-2 transfer
            /// still lacking a usage bin takes BinManager's default usage bin in the substitute's
            /// crib, or stays empty if there is none.
            /// </summary>
            public static void TypedSetUsageFields(Transfers r, IXRefUsage pSub, string OriginalItemNumber, string OriginalCribBin) {
                r.UsageType = (byte?)pSub.UsageType;

                if (pSub.UsageType == 2) {
                    r.UsageItemNumber = pSub.ItemNumber;
                    if (pSub.ItemNumber == OriginalItemNumber) {
                        r.UsageCribBin = OriginalCribBin;
                    }
                }
                else {
                    r.UsageItemNumber = null;
                    r.UsageCribBin = null;
                }

                // Checks the value just assigned, so only type-2 transfers that did not keep the
                // original bin look up a default.
                if (r.UsageType == 2 && string.IsNullOrEmpty(r.UsageCribBin)) {
                    STATION usageStation = null;
                    if (BinManager.BinManager.GetDefaultUsageBin(pSub.Crib, r.UsageItemNumber, out usageStation)) {
                        r.UsageCribBin = usageStation.CribBin;
                    }
                }
            }
        }
    }
}
