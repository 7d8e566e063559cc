using System;
using System.Collections.Generic;

using Csla.WORMapper;
using WelsaZa;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Looks up one member of a record of T by its key (for example an employee's Name by ID) and
    /// remembers the answers, so a list of rows can show the text of a key column cheaply.
    /// </summary>
    [Serializable]
    public class LightWeightDescription<T> where T : WORMapperBusinessBase<T>
    {
        private readonly string _propertyName;
        private readonly Dictionary<string, string> _cache = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public LightWeightDescription(string propertyName)
        {
            _propertyName = propertyName;
        }

        /// <summary>
        /// The member's text for the record with this key; empty for an empty key or a missing
        /// record.
        /// </summary>
        /// <summary>Keeps description as the text of key (a value known already, so no read is needed).</summary>
        public void SetDescription(object key, string description)
        {
            if (key == null || (key is string && ((string)key).Length == 0))
            {
                return;
            }
            _cache[key.ToString()] = description ?? string.Empty;
        }

        public string GetDescription(object key)
        {
            if (key == null || (key is string && ((string)key).Length == 0))
            {
                return string.Empty;
            }
            string k = key.ToString();
            string text;
            if (!_cache.TryGetValue(k, out text))
            {
                T record = WORMapperBusinessBase<T>.Get(key);
                text = string.Empty;
                if (record != null)
                {
                    System.Reflection.PropertyInfo p = typeof(T).GetProperty(_propertyName);
                    object value = p == null ? null : p.GetValue(record, null);
                    text = value == null ? string.Empty : value.ToString();
                }
                _cache[k] = text;
            }
            return text;
        }
    }
}
