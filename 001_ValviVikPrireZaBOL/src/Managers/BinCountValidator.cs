/*
 * Records a counted quantity for a crib bin as valid, either for one bin through Validate or for
 * many through ValidateBinCounts, which also hands back the counts it could not record. The Update
 * override passes CribBin, ActualCount and its transaction to MarkBinCountValid. That method looks
 * the bin up as a STATION and, when the station has a cycle-count statistics object, either
 * recomputes the serialized last-count date or records the count through BinQuantityChanger, then
 * saves the station.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.WORMapper;
using Csla.Validation;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    [Serializable]
    public class BinCountValidator : TransactionableObject<BinCountValidator>
    {
        #region properties

        private static PropertyInfo<string> CribBinProperty = RegisterProperty(new PropertyInfo<string>("CribBin"));
        public string CribBin
        {
            get { return GetProperty(CribBinProperty); }
            set { SetProperty(CribBinProperty, value); }
        }

        private static PropertyInfo<int?> ActualCountProperty = RegisterProperty(new PropertyInfo<int?>("ActualCount"));
        public int? ActualCount
        {
            get { return GetProperty(ActualCountProperty); }
            set { SetProperty(ActualCountProperty, value); }
        }

        #endregion

        #region construction

        private BinCountValidator()
        {
        }

        /// <summary>A validator of the bin's count with no actual count given.</summary>
        public static BinCountValidator Create(string cribBin)
        {
            // With a null count, MarkBinCountValid falls back to the station's current
            // BinQuantity.
            return Create(cribBin, null);
        }

        public static BinCountValidator Create(string cribBin, int? actualCount)
        {
            var bcv = new BinCountValidator()
            {
                CribBin = cribBin,
                ActualCount = actualCount
            };
            return bcv;
        }
        #endregion construction

        #region methods
        
        public BinCountValidator Validate()
        {
            // Returns what Save returns, not necessarily this instance, so callers should keep the
            // returned object.
            return this.Save();
        }


        public override void Update(TransactionContext transaction)
        {
            MarkBinCountValid(CribBin, ActualCount, null, transaction);
        }

        #endregion

        #region static methods

        /// <summary>
        /// Validate a list of bin counts. Counts that can not be validated
        /// are returned to the caller.
        /// </summary>
        public static List<BinQuantityChangerArgs> ValidateBinCounts(System.Collections.Generic.IList<ItemInventory> list)
        {
            // Collects the counts that were not recorded, each flagged true, so the caller can
            // handle them another way.
            List<BinQuantityChangerArgs> unknownList = new List<BinQuantityChangerArgs>();
            foreach (ItemInventory iInv in list)
            {
                // Items with no BinCount are skipped entirely: they are neither saved nor
                // returned.
                if (iInv.BinCount.HasValue)
                {
                    RuleArgs args = new RuleArgs("BinCount");
                    ItemInventory.CheckCountAccuracy(iInv, args);
                    // Only an Information result goes on. Items whose check gives any other
                    // severity are dropped without being saved or returned.
                    if (args.Severity == RuleSeverity.Information)
                    {
                        // A missing stored quantity reads as 0. If it is null and the item's
                        // BinQuantity is 5, the two differ, so the count is returned rather than
                        // saved.
                        int expectedQty = STATION.GetField<int?>("BinQuantity", iInv.CribBin).GetValueOrDefault();

                        if (iInv.BinQuantity.GetValueOrDefault(0) != expectedQty) 
                        {                             
                            unknownList.Add(new BinQuantityChangerArgs(iInv.CribBin, iInv.BinCount.Value, true));
                        }
                        else
                        {
                            BinCountValidator cv = Create(iInv.CribBin, iInv.BinCount);
                            try
                            {
                                cv.Save();
                            }
                            catch (Exception exc)
                            {
                                // Only a ValidationException at the innermost level sends the
                                // count back to the caller. Any other error is rethrown and stops
                                // the loop, so later items are not processed.
                                Exception ex = exc.GetInnermostException();
                                if (ex is ValidationException)
                                {
                                    unknownList.Add(new BinQuantityChangerArgs(iInv.CribBin, iInv.BinCount.Value, true));
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }
            }
            return unknownList;
        }

        #endregion static methods

        #region implementation

        private static bool MarkBinCountValid(string cribBin, int? actualCount, DateTime? referenceTime, TransactionContext context)
        {
            var station = STATION.Get(cribBin);
            // An unknown bin fails the whole update with an exception.
            if (station == null)
                throw new Exception(string.Format("Bin {0} not found", cribBin));
            int  serializedBin = station.Serialized.GetValueOrDefault();
            var csObj = station.GetCycleCountStatisticsObject(false);
            // Without a statistics object nothing is changed or saved, yet the method still
            // returns true.
            if (csObj != null)
            { 
                var itemInventory = ItemInventory.Get(cribBin);
                // The bin is taken as serialized only when Serialized is 1, the cache object
                // exists and its auto-count option is nonzero.
                if (serializedBin == 1 && csObj.CacheObject != null
                    && !csObj.CacheObject.AutoCountSerialIDBinOption.GetValueOrDefault().Equals(0))
                {  // this bin is serializedBin
                    station.ComputeSerializedDateLastCount();
                    if (itemInventory != null)
                    {
                        // For serialized bins, the item inventory record is deleted rather than
                        // updated.
                        itemInventory.Delete();
                        itemInventory.Save();
                    }
                }
                else
                {
                    // Given no actual count, this records the current BinQuantity as counted.
                    var chgArgs = BinQuantityChanger.Create(station, actualCount.HasValue ? actualCount.Value : station.BinQuantity.GetValueOrDefault());
                    chgArgs.CountOptions = InventoryManager.CountFlags.fRecordCounted;
                    chgArgs.Update(context);
                }
                // The station is saved in both branches, after any serialized date recompute.
                station.Save();
            }
            // Returns true whenever it does not throw, so failures reach the caller only as
            // exceptions.
            return true;
        }
        
        #endregion implementation
    }
}
