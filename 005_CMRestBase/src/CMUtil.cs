namespace CMUtil
{
    /// <summary>
    /// Item types as the REST clients name them (INVENTRY.ITEMTYPE; the values of
    /// ValviVik.PrireZa.Data.ItemTypes).
    /// </summary>
    public enum IType : short
    {
        Stock = 0,
        Expendable = 1,
        Tool = 2,
        Kit = 3,
        Assembly = 4,
        Gauge = 5,
        Asset = 6,
        Serialized = 7,
        Reworked = 8,
        Reworkable = 9,
        InPlantInventory = 10
    }
}
