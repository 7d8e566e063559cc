using System;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// Reads scanned bar codes. A code that starts with the trigger '/' carries its kind before
    /// the id: one letter ("/E1234": employee 1234, "/W...": work order, "/I...": item ...) or one
    /// of the transfer prefixes "$T", "$TG", "$U", "$UG" ("/$TG55": transfer group 55). A code
    /// without the trigger has no kind. The resolver can also translate plain codes through the
    /// database (DBOption, setting "Options"/"BarCodeDatabaseOption": 0 none, 1 unknown codes,
    /// 2 all): an employee badge number gives "/E" + the employee id, an item UPC code gives
    /// "/I" + the item number.
    /// </summary>
    public class BarCodeResolver
    {
        public const char Trigger = '/';

        private static readonly string[] TransferPrefixes = { "$TG", "$UG", "$T", "$U" };

        public enum DatabaseOption
        {
            None = 0,
            Unknown = 1,
            All = 2,
        }

        public BarCodeResolver()
        {
            Reset();
        }

        /// <summary>Reads the resolver's option again (and forgets the bar code mappings read).</summary>
        public void Reset()
        {
            DBOption = (DatabaseOption)GlobalSettingsCache.Get("Options", "BarCodeDatabaseOption", 0);
            BarCodeParsingManager.Reset();
        }

        /// <summary>When the database is asked to translate codes.</summary>
        public DatabaseOption DBOption { get; set; }

        /// <summary>
        /// The kind of the code ("E", "$TG", ...; empty when the code has no trigger or no kind);
        /// id gets the rest of the code (empty when there is no kind).
        /// </summary>
        public static string GetBarCodeID(string code, out string id)
        {
            id = string.Empty;
            if (string.IsNullOrEmpty(code) || code[0] != Trigger || code.Length < 2)
                return string.Empty;

            string body = code.Substring(1);
            foreach (string prefix in TransferPrefixes)
            {
                if (body.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    id = body.Substring(prefix.Length);
                    return prefix;
                }
            }
            if (char.IsLetter(body[0]))
            {
                id = body.Substring(1);
                return char.ToUpperInvariant(body[0]).ToString();
            }
            return string.Empty;
        }

        /// <summary>Whether the code names its kind after the trigger.</summary>
        public static bool HasIdentifier(string code)
        {
            string id;
            return !string.IsNullOrEmpty(GetBarCodeID(code, out id));
        }

        /// <summary>The code without blanks around it and without the Code 39 start/stop characters ('*').</summary>
        public static string ExtractBarCode(string code)
        {
            if (string.IsNullOrEmpty(code))
                return code ?? string.Empty;
            string s = code.Trim();
            if (s.Length >= 2 && s[0] == '*' && s[s.Length - 1] == '*')
                s = s.Substring(1, s.Length - 2);
            return s;
        }

        /// <summary>
        /// Translates the code (with or without the trigger) through the database: an employee's
        /// badge number becomes "/E" + the employee id, an item's UPC code "/I" + the item number.
        /// False, and the code unchanged, when nothing matches.
        /// </summary>
        public bool TranslateBarCode(ref string code)
        {
            if (DBOption == DatabaseOption.None || string.IsNullOrEmpty(code))
                return false;

            string raw = code[0] == Trigger ? code.Substring(1) : code;
            if (raw.Length == 0)
                return false;

            EMPLOYEE emp = Csla.WORMapper.WORMapperBusinessBase<EMPLOYEE>.GetFirst("BADGENUMBER={0}", string.Empty, raw);
            if (emp != null)
            {
                code = Trigger + "E" + emp.Id;
                return true;
            }

            INVENTRY item = Csla.WORMapper.WORMapperBusinessBase<INVENTRY>.GetFirst("UPCCODE={0}", string.Empty, raw);
            if (item != null)
            {
                code = Trigger + "I" + item.ItemNumber;
                return true;
            }
            return false;
        }
    }
}
