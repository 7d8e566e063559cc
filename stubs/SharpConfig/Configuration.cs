// Stand-in for the SharpConfig INI library: Configuration.Load(Stream, ParseFlags), sections
// (SettingCategory) looked up by name, settings looked up, changed and added, and GetText() that
// writes the file back with its comments, blank lines and order kept. Names are matched without
// regard to case.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SharpConfig
{
    [Flags]
    public enum ParseFlags
    {
        None = 0,
        /// <summary>Trim white space around section names, setting names and values.</summary>
        Trim = 0x1,
    }

    public class Configuration
    {
        private readonly List<string> _leadingLines = new List<string>();
        private readonly List<SettingCategory> _categories = new List<SettingCategory>();
        private string _newLine = Environment.NewLine;

        public Configuration()
        {
        }

        public List<SettingCategory> Categories
        {
            get { return _categories; }
        }

        /// <summary>The section of that name, or null when there is none.</summary>
        public SettingCategory this[string name]
        {
            get
            {
                foreach (var c in _categories)
                {
                    if (string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                        return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Reads INI text: "[name]" starts a section, "name=value" is a setting, lines starting
        /// with ';' or '#' and blank lines are kept as they are. Lines before the first section
        /// are kept too.
        /// </summary>
        public static Configuration Load(Stream stream, ParseFlags flags)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            string text;
            using (var reader = new StreamReader(stream, Encoding.UTF8, true))
            {
                text = reader.ReadToEnd();
            }
            return Parse(text, flags);
        }

        public static Configuration Parse(string text, ParseFlags flags)
        {
            var cfg = new Configuration();
            text = text ?? string.Empty;
            if (text.Contains("\r\n"))
                cfg._newLine = "\r\n";
            else if (text.Contains("\n"))
                cfg._newLine = "\n";

            bool trim = (flags & ParseFlags.Trim) != 0;
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int count = lines.Length;
            // A final newline leaves one empty piece that is not a line.
            if (count > 0 && lines[count - 1].Length == 0)
                count--;

            SettingCategory current = null;
            var pending = new List<string>();
            for (int n = 0; n < count; n++)
            {
                string line = lines[n];
                string t = line.Trim();
                if (t.Length == 0 || t[0] == ';' || t[0] == '#')
                {
                    pending.Add(line);
                    continue;
                }
                if (t[0] == '[' && t.IndexOf(']') > 0)
                {
                    if (current == null)
                        cfg._leadingLines.AddRange(pending);
                    else
                        current.TrailingLines.AddRange(pending);
                    pending.Clear();
                    string name = t.Substring(1, t.IndexOf(']') - 1);
                    current = new SettingCategory(trim ? name.Trim() : name) { SourceLine = line };
                    cfg._categories.Add(current);
                    continue;
                }
                int eq = line.IndexOf('=');
                string key = eq >= 0 ? line.Substring(0, eq) : line;
                string value = eq >= 0 ? line.Substring(eq + 1) : string.Empty;
                if (trim)
                {
                    key = key.Trim();
                    value = value.Trim();
                }
                var setting = new Setting(key, value);
                setting.LeadingLines.AddRange(pending);
                setting.SourceLine = line;
                pending.Clear();
                if (current == null)
                {
                    // A setting before any section goes to an unnamed section.
                    current = new SettingCategory(string.Empty);
                    cfg._categories.Add(current);
                }
                current.Settings.Add(setting);
            }
            if (current == null)
                cfg._leadingLines.AddRange(pending);
            else
                current.TrailingLines.AddRange(pending);
            return cfg;
        }

        /// <summary>The configuration as INI text.</summary>
        public string GetText()
        {
            var sb = new StringBuilder();
            foreach (var line in _leadingLines)
                sb.Append(line).Append(_newLine);
            foreach (var c in _categories)
                c.Write(sb, _newLine);
            return sb.ToString();
        }

        public override string ToString()
        {
            return GetText();
        }
    }

    /// <summary>One [section] and its settings.</summary>
    public class SettingCategory
    {
        private readonly List<Setting> _settings = new List<Setting>();
        private readonly List<string> _trailingLines = new List<string>();

        public SettingCategory(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public List<Setting> Settings
        {
            get { return _settings; }
        }

        /// <summary>The setting of that name, or null when there is none.</summary>
        public Setting this[string name]
        {
            get
            {
                foreach (var s in _settings)
                {
                    if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                        return s;
                }
                return null;
            }
        }

        internal string SourceLine { get; set; }

        internal List<string> TrailingLines
        {
            get { return _trailingLines; }
        }

        internal void Write(StringBuilder sb, string newLine)
        {
            if (SourceLine != null)
                sb.Append(SourceLine).Append(newLine);
            else if (Name.Length > 0)
                sb.Append('[').Append(Name).Append(']').Append(newLine);
            foreach (var s in _settings)
                s.Write(sb, newLine);
            foreach (var line in _trailingLines)
                sb.Append(line).Append(newLine);
        }
    }

    /// <summary>One name=value line.</summary>
    public class Setting
    {
        private readonly List<string> _leadingLines = new List<string>();
        private string _value;

        public Setting(string name, string value)
        {
            Name = name;
            _value = value ?? string.Empty;
        }

        public string Name { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                value = value ?? string.Empty;
                if (!string.Equals(_value, value, StringComparison.Ordinal))
                {
                    _value = value;
                    // A changed setting is written afresh instead of as read.
                    SourceLine = null;
                }
            }
        }

        internal string SourceLine { get; set; }

        internal List<string> LeadingLines
        {
            get { return _leadingLines; }
        }

        internal void Write(StringBuilder sb, string newLine)
        {
            foreach (var line in _leadingLines)
                sb.Append(line).Append(newLine);
            if (SourceLine != null)
                sb.Append(SourceLine);
            else
                sb.Append(Name).Append('=').Append(_value);
            sb.Append(newLine);
        }

        public override string ToString()
        {
            return Name + "=" + _value;
        }
    }
}
