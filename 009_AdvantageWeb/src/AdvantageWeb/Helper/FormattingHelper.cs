using System.Reflection;

namespace AdvantageWeb.Helper
{
    /// <summary>
    /// Texts that the pages show about a record.
    /// </summary>
    public static class FormattingHelper
    {
        /// <summary>
        /// The name of the record's kind for messages: its FriendlyTypeName where the record has
        /// one (EMPLOYEE: "Employee"), else its class name.
        /// </summary>
        public static string GetFriendlyName(object obj)
        {
            if (obj == null)
                return string.Empty;
            PropertyInfo p = obj.GetType().GetProperty("FriendlyTypeName", BindingFlags.Instance | BindingFlags.Public);
            string name = p != null && p.PropertyType == typeof(string) ? (string)p.GetValue(obj, null) : null;
            return string.IsNullOrEmpty(name) ? obj.GetType().Name : name;
        }
    }
}
