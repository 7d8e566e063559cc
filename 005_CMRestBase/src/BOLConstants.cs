namespace ValviVik.PrireZa.BOL
{
    /// <summary>
    /// Names of the database providers the REST controllers tell apart. It sits in the REST base
    /// (its only users are there): in the business layer it would hide the fingerprint reader's
    /// DPUruNet.Constants.
    /// </summary>
    public static class Constants
    {
        public const WelsaZa.Provider HANA = WelsaZa.Provider.Hana;
        public const WelsaZa.Provider SAPHANA = WelsaZa.Provider.SapHana;
    }
}
