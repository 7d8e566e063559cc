using System.Linq;
using ValviVik.PrireZa.BOL.Options;
using ValviVik.PrireZa.Data.Util;
using Xunit;

namespace PrireZa.Tests
{
    /// <summary>The business layer's option tree over the global settings in the database.</summary>
    public class OptionTests
    {
        private static OptionTreeObject ShowWarnings(OptionTreeObjectList list)
        {
            // Nodes without NodeData are skipped. First throws when no node carries this label, so
            // a changed resource ID fails here and does not pass unnoticed.
            return list.First(x => x.NodeData != null && x.NodeData.LabelResourceID == "IDS_OPTIONS_SHOWWARNINGS");
        }

        [Fact]
        public void An_option_saved_through_the_option_tree_reads_back()
        {
            OptionTreeObjectList list = OptionTreeObjectList.GetOptionList(OptionManager.CategoryType.Configuration);
            // true.Equals gives false for a null or non-bool OptionValue rather than throwing on a
            // cast.
            bool before = true.Equals(ShowWarnings(list).OptionValue);
            ShowWarnings(list).OptionValue = !before;
            list.Save();

            // Drops cached settings, so Get reads the row Save wrote and not a value cached before
            // it.
            GlobalSettingsCache.Reset();
            Assert.Equal(!before, GlobalSettingsCache.Get("Options", "Warnings", before));
            // A fresh tree shows that the value also reads back through the option tree.
            OptionTreeObjectList again = OptionTreeObjectList.GetOptionList(OptionManager.CategoryType.Configuration);
            Assert.Equal(!before, true.Equals(ShowWarnings(again).OptionValue));
        }
    }
}
