/*
 * Converts option values to stored text and back. ToText writes what TryConvert reads; TryConvert
 * also accepts looser forms and returns false for the parse errors it catches instead of throwing.
 */
using System;
using System.Globalization;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Converts option values to and from the text they are stored as (GLOBALSETTINGS.KEYVALUE,
    /// appSettings): booleans as 1/0, numbers and dates invariant.
    /// </summary>
    internal static class SettingText
    {
        internal static string ToText(object value)
        {
            if (value == null) return null;
            if (value is bool) return ((bool)value) ? "1" : "0";
            // Enums are stored as their integer, e.g. a value of 5 becomes "5"; Enum.Parse in
            // TryConvert accepts that numeric text back.
            if (value is Enum) return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
            // The "s" pattern has no offset, so the DateTime's Kind is not kept in the text.
            if (value is DateTime) return ((DateTime)value).ToString("s", CultureInfo.InvariantCulture);
            IFormattable f = value as IFormattable;
            return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        internal static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            // A nullable target converts as its underlying type, so int? reads like int.
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            string s = text.Trim();
            try
            {
                if (t == typeof(string) || t == typeof(object))
                {
                    // Strings keep the untrimmed text, so stored spaces survive.
                    value = text;
                }
                else if (t == typeof(bool))
                {
                    bool b;
                    double d;
                    // True/false in any case, any number (e.g. "2" gives true, "0.0" false), or
                    // yes/no.
                    if (bool.TryParse(s, out b)) value = b;
                    else if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d)) value = d != 0;
                    else if (string.Equals(s, "yes", StringComparison.OrdinalIgnoreCase)) value = true;
                    else if (string.Equals(s, "no", StringComparison.OrdinalIgnoreCase)) value = false;
                    else return false;
                }
                else if (t.IsEnum)
                {
                    value = Enum.Parse(t, s, true);
                }
                else if (t == typeof(DateTime))
                {
                    value = DateTime.Parse(s, CultureInfo.InvariantCulture);
                }
                else if (s.Length == 0)
                {
                    // Empty text fails for numeric types rather than becoming zero.
                    return false;
                }
                else if (string.Equals(s, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(s, "false", StringComparison.OrdinalIgnoreCase))
                {
                    value = Convert.ChangeType(bool.Parse(s) ? 1 : 0, t, CultureInfo.InvariantCulture);
                }
                else
                {
                    // Text goes through decimal first, so "1.5" read as int becomes 2 (Convert
                    // rounds half to even); a value out of the type's range throws
                    // OverflowException and returns false.
                    value = Convert.ChangeType(decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (FormatException) { return false; }
            catch (OverflowException) { return false; }
            catch (InvalidCastException) { return false; }
            catch (ArgumentException) { return false; }
        }
    }
}
