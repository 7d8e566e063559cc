using System;

namespace ValviVik.PrireZa.Data
{
    public partial class InventryGauge
    {
        /// <summary>
        /// The permission category that guards the gauges of this item: "Gauge", or "Tool" for an
        /// item that is a tool.
        /// </summary>
        public string GetPermissionCategory()
        {
            INVENTRY item = string.IsNullOrEmpty(_itemNumber) ? null : INVENTRY.Get(_itemNumber);
            return (item != null && item.IsItemType(ItemTypes.Tool)) ? "Tool" : "Gauge";
        }
    }
}
