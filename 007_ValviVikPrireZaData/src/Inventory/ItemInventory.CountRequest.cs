using System;
using System.ComponentModel;

using Csla;
using Csla.Validation;
using Csla.WORMapper;

namespace ValviVik.PrireZa.Data
{
    public partial class ItemInventory
    {
        /// <summary>
        /// A count request for a bin, asked for now, not yet saved.
        /// </summary>
        public static ItemInventory Create(STATION bin)
        {
            ItemInventory inv = ItemInventory.Create();
            inv.CribBin = bin.CribBin;
            inv.Crib = bin.Crib;
            inv.ItemNumber = bin.Item;
            inv.BinQuantity = bin.BinQuantity;
            inv.ExpectedCount = bin.BinQuantity;
            inv.DateLastCount = bin.DateLastCount;
            inv.DateRequested = Csla.WORMapper.Util.DateTimeHelper.Now;
            return inv;
        }

        [Browsable(false)]
        public string Description1
        {
            get { INVENTRY i = string.IsNullOrEmpty(_itemNumber) ? null : INVENTRY.Get(_itemNumber); return i == null ? null : i.Description1; }
        }

        [Browsable(false)]
        public string Description2
        {
            get { INVENTRY i = string.IsNullOrEmpty(_itemNumber) ? null : INVENTRY.Get(_itemNumber); return i == null ? null : i.Description2; }
        }

        /// <summary>
        /// A count that matches the expected count (the bin quantity when none was set) is
        /// reported at Information severity; any other count as a warning naming both numbers.
        /// </summary>
        public static bool CheckCountAccuracy(ItemInventory target, RuleArgs e)
        {
            int expected = (target.ExpectedCount ?? target.BinQuantity).GetValueOrDefault();
            int counted = target.BinCount.GetValueOrDefault();
            if (counted == expected)
            {
                e.Severity = RuleSeverity.Information;
                return true;
            }
            e.Severity = RuleSeverity.Warning;
            e.Description = string.Format("Bin {0} was counted at {1}, {2} were expected", target.CribBin, counted, expected);
            return false;
        }
    }
}
