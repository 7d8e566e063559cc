using System;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Where and how a vendor's purchase order is sent: delivery method, addresses, printer and
    /// report overrides.
    /// </summary>
    public interface IPODeliveryInfo
    {
        OrderMethodType OrderMethod { get; }
        EdiFormatType EDIFormatType { get; }
        string EMailAddress { get; }
        string EdiPhone { get; }
        string POPrinterName { get; }
        string OverrideRptRexPO { get; }
    }
}
