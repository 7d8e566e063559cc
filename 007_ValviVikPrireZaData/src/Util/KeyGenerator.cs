using System;
using System.Text;

using Csla.WORMapper;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Next keys for records with user-visible keys (EMPLOYEE.ID, ITEMSERIAL, ...), kept per type
    /// name as options in section "NextKeys" of GLOBALSETTINGS. A key ends in digits that count up:
    /// the key after "E0009" is "E0010"; a key without digits gets "1" appended.
    /// </summary>
    public static class KeyGenerator
    {
        public const string Section = "NextKeys";
        private static readonly object _lock = new object();

        /// <summary>
        /// Takes the stored next key of the type (its first key is "1") and stores the one after
        /// it, skipping keys already in use.
        /// </summary>
        public static string GetNextKey<T>() where T : WORMapperBusinessBase<T>
        {
            lock (_lock)
            {
                string key = GlobalSettingsCache.Get(Section, typeof(T).Name, "1");
                CollisionIncrementKey<T>(ref key);
                GlobalSettingsCache.Write(Section, typeof(T).Name, GenerateNextKeyValue(key));
                return key;
            }
        }

        /// <summary>
        /// The stored next key of the type name, stepping the stored value on.
        /// </summary>
        public static string GetNextKey(string typeName)
        {
            lock (_lock)
            {
                string key = GlobalSettingsCache.Get(Section, typeName, "1");
                GlobalSettingsCache.Write(Section, typeName, GenerateNextKeyValue(key));
                return key;
            }
        }

        /// <summary>
        /// After a record was saved with a key the user gave, the next generated key starts after
        /// it when that key is of the same form and higher than the stored one.
        /// </summary>
        public static void SetNextKey<T>(string usedKey) where T : WORMapperBusinessBase<T>
        {
            if (string.IsNullOrEmpty(usedKey))
            {
                return;
            }
            lock (_lock)
            {
                string stored = GlobalSettingsCache.Get(Section, typeof(T).Name, "1");
                string next = GenerateNextKeyValue(usedKey);
                if (SamePrefix(stored, next) && CompareKeys(next, stored) > 0)
                {
                    GlobalSettingsCache.Write(Section, typeof(T).Name, next);
                }
            }
        }

        /// <summary>
        /// Steps key on while a record of T already has it; false when no free key was found.
        /// </summary>
        public static bool CollisionIncrementKey<T>(ref string key) where T : WORMapperBusinessBase<T>
        {
            for (int i = 0; i < 1000; i++)
            {
                if (WORMapperBusinessBase<T>.Get(key) == null)
                {
                    return true;
                }
                key = GenerateNextKeyValue(key);
            }
            return false;
        }

        /// <summary>
        /// Adds one to the trailing digits, keeping their width unless they overflow it.
        /// </summary>
        public static string GenerateNextKeyValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return "1";
            }
            int end = key.Length;
            int start = end;
            while (start > 0 && char.IsDigit(key[start - 1]))
            {
                start--;
            }
            if (start == end)
            {
                return key + "1";
            }
            StringBuilder digits = new StringBuilder(key.Substring(start));
            int pos = digits.Length - 1;
            while (pos >= 0)
            {
                if (digits[pos] == '9')
                {
                    digits[pos] = '0';
                    pos--;
                }
                else
                {
                    digits[pos] = (char)(digits[pos] + 1);
                    break;
                }
            }
            if (pos < 0)
            {
                digits.Insert(0, '1');
            }
            return key.Substring(0, start) + digits.ToString();
        }

        private static string Prefix(string key)
        {
            int start = key.Length;
            while (start > 0 && char.IsDigit(key[start - 1]))
            {
                start--;
            }
            return key.Substring(0, start);
        }

        private static bool SamePrefix(string a, string b)
        {
            return string.Equals(Prefix(a), Prefix(b), StringComparison.OrdinalIgnoreCase);
        }

        private static int CompareKeys(string a, string b)
        {
            string da = a.Substring(Prefix(a).Length).TrimStart('0');
            string db = b.Substring(Prefix(b).Length).TrimStart('0');
            if (da.Length != db.Length)
            {
                return da.Length.CompareTo(db.Length);
            }
            return string.CompareOrdinal(da, db);
        }
    }
}
