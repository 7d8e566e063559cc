/*
 * Expands a kit's bill of materials into KitEssence components, totals the recorded transfers
 * against them, and finds stock bins to pull them from. LoadOneKit walks kit details recursively,
 * descending into a sub-kit only when the assembly crib holds a bin for it, and may save new
 * SubKit serial records along the way. KitTransferComputer merges one serial's components with
 * that serial's transfer rows, both ordered by item number, to total announced and outgoing
 * quantities. KitBinFinder expands the kit and then allocates shortages from bins in the home
 * crib, then from other cribs in the same area, then from cribs elsewhere, writing each allocation
 * into the component's BinQuantities.
 */
namespace ValviVik.PrireZa.BOL.Managers.KitManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Csla.WORMapper;

    using ValviVik.PrireZa.Data;
    using ValviVik.PrireZa.Util;

    public static class KitManager
    {
        public const AssemblyStatus ASSEMBLY_STATUS_COMPLETED = AssemblyStatus.Completed;
        public const AssemblyStatus ASSEMBLY_STATUS_TRFR_PENDING = AssemblyStatus.TransferPending;
        public const AssemblyStatus ASSEMBLY_STATUS_VERIFY_REQUIRED = AssemblyStatus.VerifyRequired;

        /// <summary>
        /// Always returns true; components whose ParentId matches serialId get their transfer
        /// totals recomputed from zero, and the rest are left untouched.
        /// </summary>
        public static bool ComputeTransfers(string serialId, IList<KitEssence> kitItems)
        {
            KitTransferComputer.ComputeTransfers(serialId, kitItems);
            return true;
        }

        /// <summary>
        /// Returns null when kitNumber is not an inventory item, and throws when a kit detail has
        /// no item object. Quantities multiply down the tree: loading 3 of a kit whose sub-kit line
        /// says 2 loads that sub-kit's parts with quantity 6. A sub-kit with no bin in cribNumber
        /// is not expanded and comes back as a single component.
        /// </summary>
        public static List<KitEssence> LoadOneKit(string kitNumber, int quantity, string parentId, int cribNumber)
        {
            List<KitEssence> essences = new List<KitEssence>();
            INVENTRY item = INVENTRY.Get<INVENTRY>(kitNumber);



            if (item == null) { return null; }

            STATION binAssociatedWithSubKit = null;

            foreach (KIT subItem in item.KitDetails)
            {
                if (subItem.KitItemObject == null) { throw new Exception("Item associated with kit cannot befound"); }
                bool isSubKit = subItem.KitItemObject.IsItemType(ItemTypes.Kit);
                if (isSubKit)
                {
                    //find the bin for the found sub kit
                    binAssociatedWithSubKit = null;
                    // Ordered by BinQuantity descending, so the first row is the fullest bin; only
                    // whether one exists is used below.
                    WORMapperBusinessListBase<STATION> list = STATION.GetList<STATION>("CRIB={0} AND ITEM={1}", "BinQuantity DESC", cribNumber, subItem.ItemNumber);
                    if (list.Count > 0) { binAssociatedWithSubKit = list[0]; }
                }
                //if the item is a sub kit with a bin than will 
                if (isSubKit && binAssociatedWithSubKit != null)
                {
                    //check to see if the sub kit is serialized and create a serial for the sub kit if it is
                    if (subItem.KitItemObject.IsSerialized)
                    {
                        // Saves a new SubKit serial under parentId before recursing, and the
                        // sub-kit's components take that serial as their parent; with an empty
                        // parentId no record is made and an empty string is passed down as the
                        // parent.
                        essences.AddRange(KitManager.LoadOneKit(subItem.ItemNumber, (quantity * subItem.Quantity.Value), GenerateSubKitSerialId(subItem.ItemNumber, parentId), cribNumber));
                    }
                    else
                    {
                        // Components of a non-serialized sub-kit get a null parent, so
                        // ComputeTransfers for the kit's serial does not include them.
                        essences.AddRange(KitManager.LoadOneKit(subItem.ItemNumber, (quantity * subItem.Quantity.Value), null, cribNumber));
                    }
                }
                else
                {
                    // Leaf components and unbinned sub-kits are recorded with the enclosing kit's
                    // multiplied quantity and with the current parentId.
                    essences.Add(KitEssence.Create(subItem, quantity, parentId));
                }
            }
            return essences;
        }

        /// <summary>
        /// Returns string.Empty and writes nothing when parentId is empty. Otherwise the new id is
        /// one past the largest numeric suffix among existing SubKit serials: with SubKit7 and
        /// SubKit12 present it returns SubKit13, and with none it returns SubKit1.
        /// </summary>
        public static string GenerateSubKitSerialId(string itemNumber, string parentId)
        {
            string serialId = string.Empty;
            if (!string.IsNullOrEmpty(parentId))
            {
                int largestSubKitId = 0;
                var subKitSerials = ItemSerial.GetList<ItemSerial>("SerialId LIKE 'SubKit%'", "");
                int subKitIdNumber = int.MinValue;
                foreach (ItemSerial subKitSerial in subKitSerials)
                {
                    int parsedResult = int.MinValue;
                    // Serials whose text is not an integer after "SubKit" is removed are ignored;
                    // int.MinValue marks that none parsed.
                    if (int.TryParse(subKitSerial.SerialID.Replace("SubKit", ""), out parsedResult))
                        if (parsedResult > subKitIdNumber) { subKitIdNumber = parsedResult; };

                }
                if (subKitIdNumber != int.MinValue) { largestSubKitId = subKitIdNumber; }
                serialId = string.Format("SubKit{0}", largestSubKitId + 1);
                var s = ItemSerial.Create<ItemSerial>();
                s.SerialID = serialId;
                s.Status = 6;
                s.StatusDate = Csla.WORMapper.Util.DateTimeHelper.Now;
                s.DateInService = Csla.WORMapper.Util.DateTimeHelper.Now;
                s.ItemNumber = itemNumber;
                s.ParentID = parentId;
                // The serial record is saved here, before the caller uses the returned id.
                s.Save();
            }
            return serialId;
        }

        /// <summary>
        /// Merges one serial's kit components, on the left, with its transfer rows, on the right;
        /// Compare and the sorting done in the constructor line both lists up by item number.
        /// </summary>
        private class KitTransferComputer : ListMergeEngine<KitEssence, Transfers>
        {
            private List<KitEssence> _KEList = null;
            private IList<Transfers> _transferList = null;
            public static void ComputeTransfers(string serialId, IList<KitEssence> list)
            {
                new KitTransferComputer(serialId, list).DoMerge();
            }

            /// <summary>
            /// Keeps only components whose ParentId equals serialId and zeroes their transfer
            /// totals so that a rerun does not add onto old values. The transfer rows are loaded
            /// only if at least one component matched; otherwise _transferList stays null and
            /// DoMerge does nothing.
            /// </summary>
            private KitTransferComputer(string serialId, IList<KitEssence> list)
            {
                if (list.Count > 0)
                {
                    _KEList = new List<KitEssence>();
                    foreach (KitEssence ke in list)
                    {
                        if (serialId.Equals(ke.ParentId))
                        {
                            ke.TransferQtyIn = 0;
                            ke.TransferQtyOut = 0;
                            _KEList.Add(ke);
                        }
                    }
                    if (_KEList.Count > 0)
                    {
                        // Sorted by item number to follow the order in which the transfer rows are
                        // loaded.
                        _KEList.Sort(delegate(KitEssence a, KitEssence b) { return string.Compare(a.ItemNumber, b.ItemNumber); });
                        _transferList = Transfers.GetReadOnlyList<Transfers>("KitSerialId={0}", "TRANSFERS.ITEMNUMBER,TRANSFERTYPE,SERIALID", serialId);
                    }
                }
            }

            /// <summary>
            /// Orders a component against a transfer first by item number, ignoring case. For a
            /// serialized component of the same item: with no SerialId it is an expected arrival,
            /// equal only to Announce rows and otherwise sorting first; with a SerialId it is
            /// compared by serial to Out rows and sorts after every other row type. A
            /// non-serialized component is equal to every row of its item.
            /// </summary>
            protected override int Compare(KitEssence leftItem, Transfers rightItem)
            {
                int cmp = string.Compare(leftItem.ItemNumber, rightItem.ItemNumber, true);
                if (cmp == 0 && leftItem.Serialized)
                {
                    if (string.IsNullOrEmpty(leftItem.SerialId))
                    {
                        // Is announcement; need to force these to come first
                        if (rightItem.IsTransferType(Transfers.TransferTypes.Announce))
                            cmp = 0;
                        else
                            cmp = -1;
                    }
                    else if (rightItem.IsTransferType(Transfers.TransferTypes.Out))
                    {
                        cmp = string.Compare(leftItem.SerialId, rightItem.SerialId);
                    }
                    else cmp = 1;
                }
                return cmp;
            }

            /// <summary>
            /// Announce rows add to TransferQtyIn and Out rows add to TransferQtyOut; a missing
            /// quantity counts as zero, and rows of any other type change nothing.
            /// </summary>
            protected override AdvanceFlag MatchedItem(KitEssence leftItem, Transfers rightItem)
            {
                Transfers trans = (Transfers)rightItem;
                if (trans.IsTransferType(Transfers.TransferTypes.Announce))
                {
                    leftItem.TransferQtyIn += trans.Quantity.GetValueOrDefault(0);
                }
                else if (trans.IsTransferType(Transfers.TransferTypes.Out))
                {
                    leftItem.TransferQtyOut += trans.Quantity.GetValueOrDefault(0);
                }
                // Only the transfer list advances, so a component takes every row that matches it;
                // the next row that sorts after it moves the merge on to the next component.
                return AdvanceFlag.AdvanceRight;
            }

            protected override IEnumerable<KitEssence> GetLeftList()
            {
                return _KEList;
            }

            protected override IEnumerable<Transfers> GetRightList()
            {
                return _transferList;
            }

            /// <summary>
            /// Skips the merge when no component matched the serial and so no transfer list was
            /// loaded.
            /// </summary>
            public override void DoMerge()
            {
                if (_KEList != null && _transferList != null)
                {
                    base.DoMerge();
                }
            }
        }
    }

    /// <summary>
    /// ProcessObjects reads the kit item and target STATION that LoadObjects sets, and leaves a
    /// KitBinFinderResult in _result.
    /// </summary>
    [Serializable()]
    public class KitBinFinder : HelperBase<KitBinFinder>
    {


        /// <summary>
        /// BinList maps each chosen CribBin to the quantity to take from it, MissingComponents maps
        /// item numbers to what the last search left unallocated, and Components carries the
        /// essences with their per-bin allocations.
        /// </summary>
        [Serializable()]
        public class KitBinFinderResult
        {
            private Dictionary<string, int> _missingComponents;
            private Dictionary<string, int> _binList;
            private IList<KitEssence> _essences;
            public Dictionary<string, int> MissingComponents
            {
                get { return _missingComponents; }
                set { _missingComponents = value; }
            }
            public Dictionary<string, int> BinList
            {
                get { return _binList; }
                set { _binList = value; }
            }
            public IList<KitEssence> Components
            {
                get { return _essences; }
                set { _essences = value; }
            }
        }
        private string _kitItemNumber;
        private INVENTRY _kitItem;
        private Dictionary<string, int> _missingComponents;
        private string _cribBin;
        private STATION _assembleInto;
        private string _serialId;
        private int _kitQuantity;

        protected override void ProcessObjects()
        {
            // The serial id becomes the parent of top-level components, and the target bin's crib
            // decides which sub-kits get expanded.
            List<KitEssence> allComponents = KitManager.LoadOneKit(_kitItem.ItemNumber, _kitQuantity, _serialId, _assembleInto.Crib);
            Dictionary<string, int> combinedBins;
            //the below methods modifie allComponents
            var crib = Crib.Get<Crib>(_assembleInto.Crib);
            // First pass: clears earlier allocations and allocates from the target crib.
            combinedBins = GetComponentBinQuantities(allComponents, crib);
            List<KitEssence> currentMissingComponents = allComponents.FindAll(KitEssence.ShortageExists);
            if (currentMissingComponents.Count > 0)
            {
                //need to search other cribs in area
                var cribsInArea = Crib.GetList<Crib>("CribArea={0}", "", crib.CribArea);
                foreach (Crib cribToCheck in cribsInArea)
                {
                    // Skips any crib with the home crib's CribMember; before each crib is
                    // searched, shortages are recomputed from only the components still short.
                    if (cribToCheck.CribMember != crib.CribMember && cribToCheck.CribArea == crib.CribArea)
                    {
                        var tempBins = GetBins(ComputeComponentItemQuantities(currentMissingComponents), currentMissingComponents, cribToCheck);
                        // combinedBins is keyed by CribBin, so Add throws if a bin that was
                        // already chosen is returned again.
                        foreach (KeyValuePair<string, int> ret in tempBins) { combinedBins.Add(ret.Key, ret.Value); }
                        currentMissingComponents = currentMissingComponents.FindAll(KitEssence.ShortageExists);
                        if (currentMissingComponents.Count == 0) { break; }
                    }
                }
                // Second pass covers cribs in every other area and runs only if something is still
                // short after the same-area search.
                cribsInArea = Crib.GetAll<Crib>("CribArea");
                if ((currentMissingComponents = currentMissingComponents.FindAll(KitEssence.ShortageExists)).Count > 0)
                {
                    foreach (Crib cribToCheck in cribsInArea)
                    {
                        if (cribToCheck.CribMember != crib.CribMember && cribToCheck.CribArea != crib.CribArea)
                        {
                            var tempBins = GetBins(ComputeComponentItemQuantities(currentMissingComponents), currentMissingComponents, cribToCheck);
                            foreach (KeyValuePair<string, int> ret in tempBins) { combinedBins.Add(ret.Key, ret.Value); }
                            currentMissingComponents = currentMissingComponents.FindAll(KitEssence.ShortageExists);
                            if (currentMissingComponents.Count == 0) { break; }
                        }
                    }
                }
            }
            KitBinFinderResult bin_result = new KitBinFinderResult();
            bin_result.BinList = combinedBins;
            // Taken from the last GetBins call, so it holds only what that final search left
            // unallocated.
            bin_result.MissingComponents = _missingComponents;
            bin_result.Components = allComponents;
            _result = bin_result;
        }

        protected override void LoadObjects()
        {
            _kitItem = INVENTRY.Get<INVENTRY>(_kitItemNumber);
            _assembleInto = STATION.Get<STATION>(_cribBin);
        }

        private KitBinFinder(string kitItemNumber, string cribBin, string serialId, int quantity)
        {
            _kitItemNumber = kitItemNumber;
            _cribBin = cribBin;
            _serialId = serialId;
            _kitQuantity = quantity;
        }

        /// <summary>
        /// Returns null if Execute yields anything other than a KitBinFinderResult.
        /// </summary>
        public static KitBinFinderResult FindBins(string kitItemNumber, string cribBin, string serialId, int quantity)
        {
            return HelperBase<KitBinFinder>.Execute(
                new KitBinFinder(kitItemNumber, cribBin, serialId, quantity)) as KitBinFinderResult;
        }

        /// <summary>
        /// Allocates bom.Components against Crib.CurrentCrib only, without LoadObjects, kit
        /// expansion or a search of other cribs. BinList is assigned before MissingComponents in
        /// the initializer, so _missingComponents is already filled when it is read.
        /// </summary>
        internal static KitBinFinderResult FindBins(KitBOM bom)
        {
            Cfg.NotAllowedOnClient();

            var kbf = new KitBinFinder(bom.KitItemNumber, bom.CribBin, bom.KitSerialId, bom.Quantity);
            return new KitBinFinderResult
            {
                BinList = kbf.GetComponentBinQuantities(bom.Components, Crib.CurrentCrib),
                MissingComponents = kbf._missingComponents,
                Components = bom.Components
            };
        }


        private void ResetComponentBinQuantities(IList<KitEssence> kits)
        {
            foreach (KitEssence essence in kits)
            {
                essence.BinQuantities.Clear();
            }

        }
        /// <summary>
        /// Clears every component's BinQuantities so that this search starts from empty; the later
        /// searches of other cribs call GetBins directly and keep earlier allocations.
        /// </summary>
        private Dictionary<string, int> GetComponentBinQuantities(IList<KitEssence> kits, Crib currentCrib)
        {
            ResetComponentBinQuantities(kits);
            Dictionary<string, int> itemNumbers = ComputeComponentItemQuantities(kits);
            return GetBins(itemNumbers, kits, currentCrib);
        }

        /// <summary>
        /// Sums shortages by item number: two components of item A short by 3 and 5 give A = 8.
        /// Items with no shortage still get an entry of 0.
        /// </summary>
        private static Dictionary<string, int> ComputeComponentItemQuantities(IList<KitEssence> kits)
        {
            Dictionary<string, int> itemNumbers = new Dictionary<string, int>();

            // Find cribs from which to pull components
            foreach (KitEssence kit in kits)
            {
                if (!itemNumbers.ContainsKey(kit.ItemNumber))
                {
                    itemNumbers.Add(kit.ItemNumber, 0);
                }
                itemNumbers[kit.ItemNumber] += kit.ComputeShortage();
            }
            return itemNumbers;
        }

        /// <summary>
        /// Allocates stock for each item in itemNumbers and returns CribBin mapped to the quantity
        /// taken. Each item's bins come fullest first, and whole bins are taken until one covers
        /// the rest: needing 10 from bins of 8 and 4 records 8, leaves 2, then records 2 and drops
        /// the item. itemNumbers is changed in place, and what remains in it becomes
        /// _missingComponents.
        /// </summary>
        private Dictionary<string, int> GetBins(Dictionary<string, int> itemNumbers, IList<KitEssence> components, Crib currentCrib)
        {
            Dictionary<string, int> bins = new Dictionary<string, int>();
            List<STATION> binQuantities = new List<STATION>();
            foreach (KeyValuePair<string, int> pair in itemNumbers)
            {
                SQLFilterBuilder filter = new SQLFilterBuilder();
                // Bins of BinType 1 are left out; the crib then adds its own area condition to the
                // filter.
                filter.AppendFormat("Item={0} AND  (BinType IS NULL OR BinType <> 1) ", pair.Key);
                currentCrib.AppendAreaFilter(filter);
                var components_from_crib = STATION.GetReadOnlyList(filter.GetFilterString(), "BinQuantity DESC", filter.Parameters);

                if (components_from_crib.Count == 0)
                {
                    int defaultCrib;
                    // When the filter finds no bins, stock is looked up by crib member instead;
                    // the default crib it reports goes unused.
                    components_from_crib = ValviVik.PrireZa.Data.STATION.FindStockFromCribBin(pair.Key, currentCrib.CribMember, out defaultCrib);
                }

                if (components_from_crib.Count > 0)
                {
                    binQuantities.AddRange(components_from_crib);
                }

            }
            // Bins with no item, with an item already covered, or with no positive quantity are
            // passed over.
            foreach (STATION station in binQuantities)
            {
                if (station.Item != null)
                    if (itemNumbers.ContainsKey(station.Item))
                    {
                        if (station.BinQuantity.HasValue) //if crib bin we are getting is not invalid and has a quantity of greater than 0
                        {
                            if (station.BinQuantity.Value > 0)
                            {
                                //check to see if the itemnumber is in the dictionary
                                int itemQuantityNeeded = itemNumbers[station.Item];
                                int binQuantity = station.BinQuantity.GetValueOrDefault(0);
                                // The bin quantity is satisfied by just one bin, so remove it all, no need to add any up
                                if (binQuantity >= itemQuantityNeeded)
                                {
                                    // Records the remaining need, which after earlier partial bins
                                    // is only the rest; every component of this item gets an
                                    // allocation of its current shortage at this bin.
                                    bins.Add(station.CribBin, itemNumbers[station.Item]);
                                    itemNumbers.Remove(station.Item);
                                    foreach (KitEssence component in components)
                                    {
                                        if (component.ItemNumber.Equals(station.Item))
                                        {
                                            component.BinQuantities.Add(new KitEssence.ComponentQuantity(
                                                station.CribBin,
                                                component.ComputeShortage(),
                                                station.BinQuantity));
                                        }
                                    }
                                    // Stops scanning once every item is covered.
                                    if (itemNumbers.Count == 0) break;
                                }
                                else
                                {
                                    // The recorded value is the amount taken from this bin;
                                    // needing 10 from a bin of 4 records 4.
                                    itemNumbers[station.Item] -= station.BinQuantity.Value;
                                    bins.Add(station.CribBin, station.BinQuantity.Value);
                                    int amountAvailable = station.BinQuantity.Value;
                                    // Spreads the bin's stock over this item's components in list
                                    // order, topping up an allocation already made at the same bin
                                    // before creating one; components with no shortage are
                                    // skipped.
                                    for (int x = 0; x < components.Count && amountAvailable > 0; x++)
                                    {
                                        if (station.Item != components[x].ItemNumber) { continue; }
                                        int shortage = components[x].ComputeShortage();
                                        if (shortage <= 0) continue;
                                        KitEssence.ComponentQuantity qty = components[x].FindComponentQuantity(station.CribBin);
                                        if (qty == null)
                                        {
                                            qty = new KitEssence.ComponentQuantity(station.CribBin, 0, station.BinQuantity);
                                            components[x].BinQuantities.Add(qty);
                                        }
                                        if (amountAvailable >= shortage)
                                        {
                                            qty.Quantity += shortage;
                                            amountAvailable -= shortage;
                                        }
                                        else
                                        {
                                            qty.Quantity += amountAvailable;
                                            amountAvailable = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
            }
            // Fully covered items were removed above, so this holds the per-item remainder, and
            // items for which no stock was found keep their full need.
            _missingComponents = new Dictionary<string, int>(itemNumbers);
            return bins;
        }
    }
}
