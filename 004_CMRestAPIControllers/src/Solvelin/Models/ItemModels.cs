using System.Collections.Generic;
using Swashbuckle.Examples;

namespace CMRestAPI.Models.Solvelin
{
    /// <summary>
    /// An item (INVENTRY row) as Solvelin sends it to solvelin/item/; ItemCode is the custom
    /// field UDFItemCode, the linked file is the item's first linked file.
    /// </summary>
    public class ItemModel
    {
        public string ItemNumber { get; set; }
        public string Description1 { get; set; }
        public string Description2 { get; set; }
        public string VendorNumber { get; set; }
        public string Manufacturer { get; set; }
        public string MfrNumber { get; set; }
        public short? ItemType { get; set; }
        public string Reworkable { get; set; }
        public string ItemCode { get; set; }
        public string LinkedFilePath { get; set; }
        public string LinkedFileDescription { get; set; }
    }

    public class ItemModelExample : IExamplesProvider
    {
        public object GetExamples()
        {
            return new ItemModel
            {
                ItemNumber = "ITEM-1",
                Description1 = "Drill bit 6 mm",
                Description2 = "HSS",
                VendorNumber = "V-1",
                Manufacturer = "ACME",
                MfrNumber = "DB-6",
                ItemType = 1,
                ItemCode = "DB"
            };
        }
    }

    /// <summary>The limit of an item for a craft code (ITEMLIMIT row).</summary>
    public class ItemLimitModel
    {
        public string ItemNumber { get; set; }
        public string CraftCode { get; set; }
        public int? ItemLimit { get; set; }
        public int? ItemLimitInterval { get; set; }
        public byte? Group { get; set; }
    }

    /// <summary>
    /// An item limit group: the group (by name and site), the complete list of its items and its
    /// limits by craft code.
    /// </summary>
    public class ItemLimitGroupModel
    {
        public ItemLimitGroupModel()
        {
            ItemNumbers = new List<string>();
            Limits = new List<ItemLimitGroupLimitModel>();
        }

        public string GroupName { get; set; }
        public string SiteID { get; set; }
        public string GroupDescription { get; set; }
        public string GroupComments { get; set; }
        public bool? GroupInactive { get; set; }
        public List<string> ItemNumbers { get; set; }
        public List<ItemLimitGroupLimitModel> Limits { get; set; }
        public bool DeleteMissingCraftCodes { get; set; }
    }

    /// <summary>One limit of an item limit group.</summary>
    public class ItemLimitGroupLimitModel
    {
        public string CraftCode { get; set; }
        public int? ItemLimit { get; set; }
        public int? ItemLimitInterval { get; set; }
    }
}
