/*
 * Creates, sizes, counts and updates crib bins (STATION records) through static helpers, mostly
 * delegating bin-name generation to BinGenerator and lookup to BinLocator. The unique-bin path
 * generates a free name from a prefix, builds a new station, sets it up from its crib and optional
 * crib space, then saves it. The temporary-bin path builds the same kind of station but leaves
 * saving to the caller, or to the overload that takes a transaction. Other helpers work out
 * bin-name lengths from the CRIBBIN column size, recompute a crib space's free space, and send a
 * COUNT telegram to retrieve a bin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla.WORMapper;

namespace ValviVik.PrireZa.BOL.Managers.BinManager
{
    public static class BinManager
    {
        /// <summary>
        /// Passes -1 for the attempt limit, storage space and crib space id, so neither the storage
        /// space nor the crib space is applied to the new station. Returns null when no bin was
        /// produced.
        /// </summary>
        public static string CreateUniqueCribBinWithPrefixEx(string Prefix, string SourceItemNumber)
        {
            string ReturnCribBin = null;
            CreateUniqueCribBinWithPrefixEx(Prefix, SourceItemNumber, out ReturnCribBin, -1, -1, -1);
            return ReturnCribBin;
        }
        public static bool CreateUniqueCribBinWithPrefixEx(string Prefix, string SourceItemNumber, out string ReturnCribBin, int maxNewCribBinAttempts, int nStorageSpace, int CribSpaceId)
        {
            ReturnCribBin = null;
            return CreateUniqueCribBinWithPrefix(Prefix, SourceItemNumber, out ReturnCribBin, maxNewCribBinAttempts, nStorageSpace, CribSpaceId);
        }
        /// <summary>
        /// Builds the temporary station, then writes it with Update inside the given transaction.
        /// Returns null without writing when no new station was built.
        /// </summary>
        public static ValviVik.PrireZa.Data.STATION CreateTemporaryBin(Csla.WORMapper.TransactionContext transaction, int nCrib, string SourceItemNumber)
        {
            ValviVik.PrireZa.Data.STATION pStation = CreateTemporaryBin(nCrib, SourceItemNumber);
            if (pStation != null)
            {
                pStation.Update(transaction);
            }
            return pStation;
        }
        /// <summary>
        /// The prefix pads the crib number to at least two digits, so crib 5 gives "05-$AUTO" and
        /// crib 123 gives "123-$AUTO".
        /// </summary>
        public static ValviVik.PrireZa.Data.STATION CreateTemporaryBin(int nCrib, string SourceItemNumber)
        {
            return CreateTemporaryCribBinWithPrefix(string.Format("{0:D2}-$AUTO", nCrib), SourceItemNumber, -1);
        }

        /// <summary>
        /// Returns an unsaved station, so the caller must persist it. Returns null if name
        /// generation fails or if a station with the generated name already exists.
        /// </summary>
        public static ValviVik.PrireZa.Data.STATION CreateTemporaryCribBinWithPrefix(string Prefix, string SourceItemNumber, int nMaxNewCribBinAttempts)
        {
            string CribBin;
            ValviVik.PrireZa.Data.STATION pStation = null;

            if (ValviVik.PrireZa.Data.Util.BinGenerator.GenerateUniqueCribBinWithPrefix(Prefix, out CribBin, nMaxNewCribBinAttempts))
            {
                pStation = ValviVik.PrireZa.Data.STATION.Get(CribBin);
                if (pStation == null)
                {
                    pStation = ValviVik.PrireZa.Data.STATION.Create();
                    pStation.CribBin = CribBin;
                    pStation.BinType = 1;
                    pStation.Item = SourceItemNumber;
                    pStation.Comments = "System Generated";
                    pStation.StopOrdering = true;
                    pStation.CountType = 1;
                    pStation.Quantity = 0;
                    pStation.BinQuantity = 0;
                }
                else
                {
                    pStation = null;
                }
            }
            return pStation;
        }
        /// <summary>
        /// If the generated name already belongs to a station, nothing is saved, but the method
        /// still returns true with that name. A missing crib or crib space throws
        /// RecordNotFoundException before anything is saved.
        /// </summary>
        public static bool CreateUniqueCribBinWithPrefix(string Prefix, string SourceItemNumber, out string ReturnCribBin, int nMaxNewCribBinAttempts, int nStorageSpace, int nCribSpaceId)
        {
            string CribBin;
            bool bCreated = ValviVik.PrireZa.Data.Util.BinGenerator.GenerateUniqueCribBinWithPrefix(Prefix, out CribBin, nMaxNewCribBinAttempts);
            if (bCreated)
            {
                ValviVik.PrireZa.Data.STATION pStation = ValviVik.PrireZa.Data.STATION.Get(CribBin);
                if (pStation == null)
                {
                    pStation = ValviVik.PrireZa.Data.STATION.Create();
                    pStation.CribBin = CribBin;
                    pStation.Item = SourceItemNumber;
                    pStation.Comments = "System Generated";
                    pStation.StopOrdering = true;
                    pStation.CountType = 1;
                    // A negative storage space leaves the field unset.
                    if (nStorageSpace >= 0)
                    {
                        pStation.StorageSpace = (short?)nStorageSpace;
                    }
                    // The crib is taken from the new station itself, so this lookup runs only
                    // after CribBin has been assigned.
                    ValviVik.PrireZa.Data.Crib pCrib = ValviVik.PrireZa.Data.Crib.GetCachedCrib((int)pStation.Crib);

                    if (pCrib != null)
                    {
                        // Primary and secondary bin setup needs the crib, which is why it runs
                        // only inside the found-crib branch.
                        ValviVik.PrireZa.Data.STATION.InitPrimarySecondaryBin(pCrib, pStation);
                        if (nCribSpaceId >= 0)
                        {
                            ValviVik.PrireZa.Data.CribSpace pCribSpace = ValviVik.PrireZa.Data.CribSpace.Get(nCribSpaceId);
                            if (pCribSpace == null)
                            {
                                throw new RecordNotFoundException(typeof(ValviVik.PrireZa.Data.CribSpace), nCribSpaceId);
                            }
                            pStation.CribSpaceId = nCribSpaceId;

                            // Only option value 1 changes the station. Other values keep the
                            // defaults above, and StopOrdering is already true from its initial
                            // assignment.
                            if (pCribSpace.AutoDeleteOption == 1)
                            {
                                pStation.AutoDelete = true;
                            }
                            if (pCribSpace.StopOrderingOption == 1)
                            {
                                pStation.StopOrdering = true;
                            }
                        }
                        pStation.Save();
                        bCreated = true;
                    }
                    else
                    {
                        throw new RecordNotFoundException(typeof(ValviVik.PrireZa.Data.Crib), (int)pStation.Crib);
                    }
                }
            }
            // Sets the out parameter on every path, so callers get null whenever the result is
            // false.
            if (bCreated)
            {
                ReturnCribBin = CribBin;
            }
            else
            {
                ReturnCribBin = null;
            }
            return bCreated;
        }
        public static bool GetDefaultUsageBin(int nCrib, string ItemNumber, out ValviVik.PrireZa.Data.STATION pStation)
        {
            return ValviVik.PrireZa.Data.Util.BinLocator.GetDefaultUsageBin(nCrib, ItemNumber, out pStation);
        }

        public static string GenerateRandomCribBinWithPrefix(string Prefix)
        {
            return ValviVik.PrireZa.Data.Util.BinGenerator.GenerateRandomCribBinWithPrefix(Prefix);
        }

        public static bool GenerateUniqueCribBinWithPrefix(string Prefix, out string CribBin, int maxNewCribBinAttempts)
        {
            return ValviVik.PrireZa.Data.Util.BinGenerator.GenerateUniqueCribBinWithPrefix(Prefix, out CribBin, maxNewCribBinAttempts);
        }
        public static int GetCribBinSize()
        {
            return Csla.WORMapper.DatabaseHelper.GetColumnSize(typeof(ValviVik.PrireZa.Data.STATION), "CRIBBIN");
        }
        /// <summary>
        /// Subtracts one for the hyphen and the width of the crib number, counted as at least two
        /// digits. For example, if the column size were 12, crib 5 would give 12-1-2=9 and crib
        /// 1234 would give 12-1-4=7.
        /// </summary>
        public static int GetBinSizeForCrib(int nCrib)
        {
            return BinManager.GetCribBinSize() - 1 - (nCrib < 100 ? 2 : (nCrib.ToString()).Length);
        }
        /// <summary>
        /// Clamps the result to the range 0 to 6. For example, with a column size of 12 and the
        /// prefix "01-$AUTO" (8 characters), the result is 12-1-8=3. A prefix longer than the
        /// column gives 0.
        /// </summary>
        public static int GetDefaultSuffixSize(string Prefix)
        {
            int maxSize = BinManager.GetCribBinSize();
            maxSize -= 1;           //hyphen
            maxSize -= Prefix.Length;
            if (maxSize < 0)
            {
                maxSize = 0;
            }
            if (maxSize > 6)
            {
                maxSize = 6;
            }
            return maxSize;
        }
        /// <summary>
        /// Loads the source station and hands the actual transfer to STATION.TransferUsage. The
        /// bUpdate flag is passed through unchanged.
        /// </summary>
        public static bool TransferUsage(Csla.WORMapper.TransactionContext transaction, string FromCribBin, string ToCribBin, bool bUpdate)
        {
            ValviVik.PrireZa.Data.STATION pStation = ValviVik.PrireZa.Data.STATION.Get(FromCribBin);
            return pStation.TransferUsage(transaction, ToCribBin, bUpdate);
        }
        /// <summary>
        /// A crib space id of 0 means there is nothing to recalculate. A null or non-positive
        /// capacity also skips the update, so FreeSpace is then left unchanged.
        /// </summary>
        public static void CalculateCribBinFreeSpace(int nCribSpaceId)
        {
            if (nCribSpaceId != 0)
            {
                ValviVik.PrireZa.Data.CribSpace pCribSpace = ValviVik.PrireZa.Data.CribSpace.Get(nCribSpaceId);
                if (pCribSpace == null)
                {
                    // When the application role is CMServer, a missing crib space is silently
                    // ignored; in every other role it raises an error.
                    if (ContextHelper.ApplicationRole != ContextHelper.ApplicationRoleType.CMServer)
                    {
                        throw new ValviVik.PrireZa.Util.WxException(String.Format(BOL.Properties.Resources.IDS_RECORDFROMTABLESWITHKEYNNOTFOUND, "CRIBSPACE", nCribSpaceId));
                    }
                    return;
                }
                int nTotalCapacity = pCribSpace.Capacity.GetValueOrDefault(); 
                if (nTotalCapacity > 0)
                {
                    // Used capacity is the sum of StorageSpace over every station in this crib
                    // space.
                    int nUsedCapacity = ValviVik.PrireZa.Data.STATION.Sum<int>("StorageSpace", "CRIBSPACEID={0}", nCribSpaceId);
                    // Free space never goes negative. For example, a capacity of 50 with 20 used
                    // gives 30, and with 60 used gives 0.
                    if (nTotalCapacity > nUsedCapacity)
                    {
                        pCribSpace.FreeSpace = (short)(nTotalCapacity - nUsedCapacity);
                    }
                    else
                    {
                        pCribSpace.FreeSpace = (short)0;
                    }
                    pCribSpace.Save();
                }
            }
        }
        public static bool RetrieveBin(string strCribBin)
        {
            return RetrieveBin(strCribBin, false);
        }
        public static bool RetrieveBin(string strCribBin, bool bCheckType)
        {
            return RetrieveBin(strCribBin, bCheckType, string.Format("Bin {0} Computer {1}", strCribBin, Environment.MachineName));
        }
        /// <summary>
        /// Returns false for an empty bin name or an unknown crib. Otherwise it sends the telegram
        /// and returns true.
        /// </summary>
        public static bool RetrieveBin(string strCribBin, bool bCheckType, string instructions)
        {
            if (string.IsNullOrEmpty(strCribBin))
            {
                return false;
            }
            // The crib is worked out from the bin name alone, so this lookup also works for a bin
            // that has no station record.
            ValviVik.PrireZa.Data.Crib pCrib = ValviVik.PrireZa.Data.Crib.GetCachedCrib(ValviVik.PrireZa.Data.STATION.CribOf(strCribBin));   // Use of cached Crib value
            if (pCrib == null)
            {
                return false;
            }
            // With type checking on, standard cribs are rejected with an ArgumentException because
            // they are not dispensers.
            if (bCheckType && pCrib.IsCribType(ValviVik.PrireZa.Data.CribTypes.Standard))
            {
                throw (new ArgumentException(String.Format(BOL.Properties.Resources.IDS_MSG_NOTDISPENSER, pCrib.CribMember)));
            }

            // The telegram defaults to zero quantities and the caller's instructions, which matter
            // when no station exists for the bin.
            ValviVik.PrireZa.BOL.ATR.CMAXTelegram telegram = ValviVik.PrireZa.Data.Util.TransactionableObject<ValviVik.PrireZa.BOL.ATR.CMAXTelegram>.Create();
            telegram.Action = "COUNT";
            telegram.Person = ValviVik.PrireZa.Data.EMPLOYEE.GetCurrentUserId();
            telegram.CribBin = strCribBin;
            telegram.Quantity = "0";
            telegram.BinQuantity = "0";
            telegram.Instructions = instructions;
    
            ValviVik.PrireZa.Data.STATION pStation = ValviVik.PrireZa.Data.STATION.Get(strCribBin);
            if (pStation != null)
            {
                // When the bin holds an item, the instructions name the item instead of the bin
                // and replace the caller's text.
                if (string.IsNullOrEmpty(pStation.Item) == false)
                {
                    telegram.Instructions = string.Format("Item {0} Computer {1}", pStation.Item, Environment.MachineName);
                }

                // Both Quantity and BinQuantity in the telegram are set from the station's
                // BinQuantity.
                if (pStation.BinQuantity != null)
                {
                    telegram.Quantity = pStation.BinQuantity.ToString();
                    telegram.BinQuantity = pStation.BinQuantity.ToString();
                }
            }

            ValviVik.PrireZa.BOL.ATR.CMaxManager.Global.DoCMAX(telegram);
            return true;

        }
        /// <summary>
        /// Marks the bin as full by setting its capacity to its current quantity. An empty name or
        /// an unknown bin is ignored.
        /// </summary>
        public static void SetCribBinToFull(string strCribBin)
        {
            if (string.IsNullOrEmpty(strCribBin))
            {
                return;
            }
            ValviVik.PrireZa.Data.STATION pStation = ValviVik.PrireZa.Data.STATION.Get(strCribBin);
            if (pStation != null)
            {
                pStation.BinCapacity = pStation.BinQuantity;
                pStation.Save();
            }
        }

    }
}
