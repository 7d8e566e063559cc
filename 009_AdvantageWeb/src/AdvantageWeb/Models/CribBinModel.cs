using ValviVik.PrireZa.Data;

namespace AdvantageWeb.Models
{
    /// <summary>
    /// The crib bin property page's tabs (CribBinController): which STATION properties each tab
    /// posts and saves. Tab "0" is the bin itself, "1" its ordering values (the overrides that
    /// an empty field clears).
    /// </summary>
    public class CribBinModel : PropertyPageHelperModel<CribBinModel>
    {
        public static class PropertyPageHelper
        {
            /// <summary>
            /// The fields of the tab, in the page's order; a new PropertyPageInfo each call.
            /// </summary>
            public static PropertyPageInfo GetTabProperties(string tab)
            {
                PropertyPageInfo info = new PropertyPageInfo { ObjectType = typeof(STATION), TabIndex = tab };
                switch (tab)
                {
                    case "0":
                        info.AddProperty("Bin");
                        info.AddProperty("Item");
                        info.AddProperty("Comments");
                        info.AddProperty("BinCapacity");
                        info.AddProperty("CriticalPoint");
                        info.AddProperty("StopIssue");
                        info.AddProperty("StopOrdering");
                        break;
                    case "1":
                        info.AddProperty("MinOrder");
                        info.AddProperty("Maximum");
                        info.AddProperty("OverrideOrderPoint");
                        info.AddProperty("ForceOrder");
                        info.AddProperty("OverrideOrderQuantity");
                        info.AddProperty("OverrideAvgLeadTime");
                        info.AddProperty("OverrideMonthlyUsage");
                        info.AddProperty("OverrideSafetyStock");
                        break;
                }
                return info;
            }
        }
    }
}
