namespace ValviVik.PrireZa.Data.Util
{
    public partial class UserTableInfo
    {
        /// <summary>
        /// The value a transaction takes for this user field when none is given (the section's
        /// DefaultValue setting); empty when the field has no default.
        /// </summary>
        public string DefaultValue
        {
            get { return GlobalSettingsCache.Get("UserTable" + _tableIndex, "DefaultValue", string.Empty); }
        }
    }
}
