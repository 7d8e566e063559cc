using System;

namespace WelsaZa.Internals
{
    /// <summary>Questions about key values.</summary>
    public static class EntityKey
    {
        /// <summary>
        /// Whether value means "no key": null, DBNull, or text that is empty or blank; with
        /// zeroIsNull a number equal to zero counts as no key too.
        /// </summary>
        public static bool IsNull(object value, bool zeroIsNull)
        {
            if (value == null || value == DBNull.Value) return true;
            string s = value as string;
            if (s != null) return s.Trim().Length == 0;
            if (zeroIsNull && value is IConvertible && !(value is DateTime) && !(value is bool) && !(value is char))
            {
                try { return Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture) == 0m; }
                catch (Exception) { return false; }
            }
            return false;
        }
    }
}
