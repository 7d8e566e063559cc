using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// STATION.BINTYPE values beside those of STATION.BinTypes: AutoSort marks a bin whose stock is
    /// costed against its primary bin (STATION.PRIMARYCRIBBIN), as UnReceiveOneItem reads it.
    /// </summary>
    public enum BinType : byte
    {
        // Assumed: no part gives its value; 11 follows STATION.BinTypes' last (DisassemblyBin = 10)
        // and no SYSTEMVALUE 'BinType' row uses it, so no bin is auto-sort until one is given it.
        AutoSort = 11
    }
}
