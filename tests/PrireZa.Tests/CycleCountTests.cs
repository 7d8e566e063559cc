/*
 * Tests cycle count scheduling and the serial version counter against a live database. Each test
 * makes its own crib from FreeKeys and its own GUID-derived item and bin names, so runs do not
 * collide with rows already stored. The scheduling test needs a fixed call order. The settings
 * cache is loaded for the crib, and CalcDates, CalcCurrentlyScheduled and CalcBinsToSched fill the
 * statistics object before ScheduleBins runs inside a transaction. The count test saves two
 * electronic counts through BinQuantityChanger and reads back the COUNT transactions to check how
 * the second links to the first.
 */
using System;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.Data;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>
    /// Cycle count scheduling of the data layer (CycleCountSettings, CycleCountStatisticsObj) and
    /// the serial's quantity-on-hand version, on the prireza database that .ci/db makes.
    /// </summary>
    public class CycleCountTests
    {
        /// <summary>A new crib with a count cycle beginning today.</summary>
        private static CycleCountSettings NewCycle(short crib)
        {
            // Saves a crib row for the number first; the settings below then name that crib.
            Crib row = Crib.Create();
            row.CribMember = crib;
            row.Save();
            CycleCountSettings settings = CycleCountSettings.Create();
            settings.Crib = crib;
            settings.CycleBeginDate = DateTime.Today;
            // Returns the saved settings, which the scheduling test builds its statistics object
            // from and whose key it filters the inventory rows on.
            return settings.Save();
        }

        [Fact]
        public void Scheduling_all_bins_of_a_class_writes_one_count_row_per_bin()
        {
            short crib = FreeKeys.Crib();
            CycleCountSettings settings = NewCycle(crib);
            // Eight hex characters of a new GUID make names unique to this run, for example
            // CC1a2b3c4d0, CC1a2b3c4d1 and CC1a2b3c4d2 for the three bins.
            string prefix = "CC" + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 0; i < 3; i++)
            {
                STATION s = STATION.Create();
                s.CribBin = prefix + i;
                s.Crib = crib;
                // All three bins hold the same item, named by the prefix itself.
                s.Item = prefix;
                s.Save();
            }

            // Loading the cache for this crib must leave exactly one settings entry, the cycle
            // made by NewCycle.
            CycleCountSettings.LoadCache(crib);
            Assert.Single(CycleCountSettings.SettingsCache);
            CycleCountStatisticsObj obj = new CycleCountStatisticsObj(settings);
            obj.Crib = crib;
            obj.CalcDates();
            obj.CalcCurrentlyScheduled();
            obj.CalcBinsToSched();
            // Traced: 3 bins in the crib and none scheduled yet, so 3 remain, and 1 bin is
            // reported to schedule.
            Assert.Equal(3, obj.TotalBins);
            Assert.Equal(0, obj.SchedBins);
            Assert.Equal(3, obj.RemainBins);
            Assert.Equal(1, obj.BinsToSched);

            // ScheduleBins runs inside a Base transaction. The count below expects all 3 bins to
            // get an uncounted row under these settings, more than the 1 that BinsToSched
            // reported.
            TransactionContext.ExecuteInTransaction("Base", ctx => obj.ScheduleBins(ctx, -1, OrderType.Schedule, false));
            Assert.Equal(3, ItemInventory.Count("CYCLECOUNTSETTINGSNO={0} AND DATECOUNTED IS NULL AND CRIB={1}", settings.CycleCountSettingsNo, crib));
            // Recomputing after the schedule must see the 3 rows just written.
            obj.CalcCurrentlyScheduled();
            Assert.Equal(3, obj.SchedBins);
            // The bin cache is reached through the type, so it is cleared here to keep this crib's
            // bins out of later tests.
            CycleCountStatisticsObj.CacheCribBin.ClearCache();
        }

        [Fact]
        public void A_second_count_in_the_cycle_refers_to_the_first_count_of_the_bin()
        {
            short crib = FreeKeys.Crib();
            NewCycle(crib);
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            INVENTRY item = INVENTRY.Create();
            item.ItemNumber = "C" + tag;
            item.ItemType = (short)ItemTypes.Stock;
            item.Save();
            STATION s = STATION.Create();
            s.CribBin = crib + "-" + tag;
            s.Crib = crib;
            s.Item = item.ItemNumber;
            s.BinQuantity = 10;
            s.Quantity = 10;
            s.Save();

            // as CountController: two counts of the bin, each an electronic count
            ContextHelper.ApplicationRole = ContextHelper.ApplicationRoleType.PrireZa;
            // Counts of 8 and then 7 on a bin of 10. Each pass fetches the bin again, so the
            // second changer starts from what the first one stored.
            foreach (int counted in new[] { 8, 7 })
            {
                BinQuantityChanger changer = BinQuantityChanger.Create(STATION.Get(s.CribBin));
                changer.NewBinQuantity = counted;
                changer.CountOptions = InventoryManager.CountFlags.ElectronicCount;
                changer.CountDateTime = DateTime.Now;
                // The broken rules text becomes the failure message if the changer is not valid.
                Assert.True(changer.IsValid, changer.BrokenRulesCollection.ToString());
                changer.Save();
            }

            // The first COUNT of the bin is the one with the lowest TRANSNUMBER, and the second is
            // the next one above it.
            TRANS first = TRANS.GetFirst("CRIBBIN={0} AND TYPEDESCRIPTION='COUNT'", "TRANSNUMBER", s.CribBin);
            TRANS second = TRANS.GetFirst("CRIBBIN={0} AND TYPEDESCRIPTION='COUNT' AND TRANSNUMBER>{1}", "TRANSNUMBER", s.CribBin, first.Transnumber);
            Assert.Equal(7, STATION.Get(s.CribBin).BinQuantity);
            // The second count's RelatedKey holds the first count's transaction number as text.
            Assert.Equal(first.Transnumber.ToString(), second.RelatedKey);
        }

        [Fact]
        public void Serial_versions_increase_and_are_stored()
        {
            // Two reads of NextVersion must give rising values, so each read hands out a new
            // version.
            long v1 = QuantityOnHand.NextVersion;
            long v2 = QuantityOnHand.NextVersion;
            Assert.True(v2 > v1);

            ItemSerial s = ItemSerial.Create();
            s.SerialID = "V" + Guid.NewGuid().ToString("N").Substring(0, 10);
            s.Version = v2;
            s.Save();
            // Reading the serial back by its ID checks that the version was stored, not only set
            // on the object.
            Assert.Equal(v2, ItemSerial.Get(s.SerialID).Version);
        }
    }
}
