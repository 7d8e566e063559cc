using System;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// How a vendor's purchase orders are delivered (VENDOR.ORDERMETHOD).
    /// </summary>
    public enum OrderMethodType
    {
        Printer = 0,
        Email = 1,
        Edi = 2,
        Option = 3
    }
}
