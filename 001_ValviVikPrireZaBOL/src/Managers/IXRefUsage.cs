using System;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// A substitute (cross-referenced) item offered for a request: its item, how its use is
    /// recorded (UsageType, as PrireZaDBStringConstants.AlternateUsageType) and its special
    /// instructions.
    /// </summary>
    public interface IXRefUsage
    {
        string ItemNumber { get; }
        int UsageType { get; }
        string SpecialInstructions { get; }
    }
}
