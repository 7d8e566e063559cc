using System;
using System.Collections.Generic;

namespace ValviVik.PrireZa.BOL.Util
{
    /// <summary>
    /// The switches of the process's command line: a switch starts with '-' or '/', and the
    /// arguments after it (up to the next switch) are its arguments ("-CRIB 5": switch -CRIB,
    /// argument 0 is "5"). Switches compare without case.
    /// </summary>
    public class CommandLineParser
    {
        private static CommandLineParser _global;
        private readonly Dictionary<string, List<string>> _switches = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public CommandLineParser(string[] args)
        {
            List<string> current = null;
            foreach (string arg in args ?? new string[0])
            {
                if (IsSwitch(arg))
                {
                    string name = "-" + arg.Substring(1);
                    if (!_switches.TryGetValue(name, out current))
                    {
                        current = new List<string>();
                        _switches[name] = current;
                    }
                }
                else if (current != null)
                {
                    current.Add(arg);
                }
            }
        }

        /// <summary>The parser of this process's command line (its arguments after the program).</summary>
        public static CommandLineParser Global
        {
            get
            {
                if (_global == null)
                {
                    string[] all = Environment.GetCommandLineArgs();
                    string[] args = new string[Math.Max(0, all.Length - 1)];
                    Array.Copy(all, 1, args, 0, args.Length);
                    _global = new CommandLineParser(args);
                }
                return _global;
            }
        }

        public bool HasSwitch(string name)
        {
            return _switches.ContainsKey(Normalize(name));
        }

        /// <summary>Argument index of the switch, or defaultValue when the switch or the argument is missing.</summary>
        public string GetSafeArgument(string name, int index, string defaultValue)
        {
            List<string> args;
            if (_switches.TryGetValue(Normalize(name), out args) && index >= 0 && index < args.Count)
            {
                return args[index];
            }
            return defaultValue;
        }

        private static bool IsSwitch(string arg)
        {
            return !string.IsNullOrEmpty(arg) && arg.Length > 1 && (arg[0] == '-' || arg[0] == '/');
        }

        private static string Normalize(string name)
        {
            return IsSwitch(name) ? "-" + name.Substring(1) : "-" + name;
        }
    }
}
