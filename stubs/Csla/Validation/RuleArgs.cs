// Stand-in for CSLA .NET 3.x: Csla.Validation rule delegates, RuleArgs, DecoratedRuleArgs and
// RuleSeverity, written from the calls this project makes.
using System;
using System.Collections.Generic;
using Csla.Core;

namespace Csla.Validation
{
    /// <summary>How serious a broken rule is; only Error makes an object invalid.</summary>
    public enum RuleSeverity
    {
        Error,
        Warning,
        Information
    }

    /// <summary>A rule method: returns false when the rule is broken (and sets e.Description).</summary>
    public delegate bool RuleHandler(object target, RuleArgs e);

    /// <summary>A strongly typed rule method.</summary>
    public delegate bool RuleHandler<T, R>(T target, R e) where R : RuleArgs;

    /// <summary>The property a rule checks, and what the rule reports back.</summary>
    [Serializable]
    public class RuleArgs
    {
        private string _propertyName;
        private string _propertyFriendlyName;
        private string _description;
        private RuleSeverity _severity = RuleSeverity.Error;
        private bool _stopProcessing;

        public RuleArgs(string propertyName)
        {
            _propertyName = propertyName;
        }

        public RuleArgs(IPropertyInfo propertyInfo)
            : this(propertyInfo.Name, propertyInfo.FriendlyName) { }

        public RuleArgs(string propertyName, string friendlyName)
        {
            _propertyName = propertyName;
            _propertyFriendlyName = friendlyName;
        }

        public RuleArgs(string propertyName, RuleSeverity severity)
            : this(propertyName)
        {
            _severity = severity;
        }

        public RuleArgs(IPropertyInfo propertyInfo, RuleSeverity severity)
            : this(propertyInfo)
        {
            _severity = severity;
        }

        public RuleArgs(string propertyName, RuleSeverity severity, bool stopProcessing)
            : this(propertyName, severity)
        {
            _stopProcessing = stopProcessing;
        }

        public RuleArgs(IPropertyInfo propertyInfo, RuleSeverity severity, bool stopProcessing)
            : this(propertyInfo, severity)
        {
            _stopProcessing = stopProcessing;
        }

        public string PropertyName { get { return _propertyName; } }

        public string PropertyFriendlyName
        {
            get { return _propertyFriendlyName; }
            set { _propertyFriendlyName = value; }
        }

        /// <summary>The text of the broken rule; the rule sets it when it returns false.</summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public RuleSeverity Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }

        /// <summary>When set and the rule is broken, the property's later rules are skipped.</summary>
        public bool StopProcessing
        {
            get { return _stopProcessing; }
            set { _stopProcessing = value; }
        }

        /// <summary>The friendly name when one was given, else the property name.</summary>
        public static string GetPropertyName(RuleArgs e)
        {
            return string.IsNullOrEmpty(e.PropertyFriendlyName) ? e.PropertyName : e.PropertyFriendlyName;
        }

        /// <summary>The name of the rule's property shown for target: as GetPropertyName(e).</summary>
        public static string GetPropertyName(object target, RuleArgs e)
        {
            return GetPropertyName(e);
        }

        public override string ToString()
        {
            return _propertyName;
        }
    }

    /// <summary>RuleArgs that carry named values for the rule (limits, lengths, ...).</summary>
    [Serializable]
    public class DecoratedRuleArgs : RuleArgs
    {
        private readonly Dictionary<string, object> _decorations = new Dictionary<string, object>();

        public DecoratedRuleArgs(string propertyName) : base(propertyName) { }
        public DecoratedRuleArgs(IPropertyInfo propertyInfo) : base(propertyInfo) { }
        public DecoratedRuleArgs(string propertyName, string friendlyName) : base(propertyName, friendlyName) { }

        public DecoratedRuleArgs(string propertyName, Dictionary<string, object> args)
            : base(propertyName)
        {
            foreach (KeyValuePair<string, object> pair in args)
                _decorations[pair.Key] = pair.Value;
        }

        public object this[string key]
        {
            get
            {
                object result;
                _decorations.TryGetValue(key, out result);
                return result;
            }
            set { _decorations[key] = value; }
        }

        public override string ToString()
        {
            if (_decorations.Count == 0)
                return base.ToString();
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in _decorations)
                parts.Add(pair.Key + "=" + Convert.ToString(pair.Value));
            return base.ToString() + "?" + string.Join("&", parts.ToArray());
        }
    }
}
