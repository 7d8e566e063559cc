using System;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// A substitute (cross-referenced) item offered for a request: the original item, the related
    /// item that replaces it and the crib bin it comes from, how its use is recorded (UsageType, as
    /// PrireZaDBStringConstants.AlternateUsageType) and its special instructions.
    /// </summary>
    public interface IXRefUsage
    {
        string ItemNumber { get; }
        string RelatedItemNumber { get; }
        string CribBin { get; }
        short Crib { get; }
        int UsageType { get; }
        string SpecialInstructions { get; }
    }
}
