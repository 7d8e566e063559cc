using System;

namespace ValviVik.PrireZa.Data
{
    /// <summary>
    /// Values of INVENTRY.AUTOSCRAPOPTION: when an issued item is scrapped automatically.
    /// </summary>
    public enum AutoScrapOptions
    {
        None = 0,
        AtCheckout = 2
    }
}
