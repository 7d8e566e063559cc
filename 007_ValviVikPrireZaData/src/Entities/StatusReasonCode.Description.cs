using System;

namespace ValviVik.PrireZa.Data
{
    public partial class StatusReasonCode
    {
        /// <summary>
        /// The description of the reason code; empty for no code or an unknown one.
        /// </summary>
        public static string GetReasonCodeDescription(string reasonCode)
        {
            if (string.IsNullOrEmpty(reasonCode))
            {
                return string.Empty;
            }
            return GetField<string>(StatusReasonCodeSchema.ReasonDescription, reasonCode) ?? string.Empty;
        }
    }
}
