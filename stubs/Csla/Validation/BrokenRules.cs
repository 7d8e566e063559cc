// Stand-in for CSLA .NET 3.x: Csla.Validation.BrokenRule, BrokenRulesCollection and
// ValidationException, written from the calls this project makes.
using System;
using System.Collections.Generic;
using System.Text;

namespace Csla.Validation
{
    /// <summary>One rule that failed: its name, property, text and severity.</summary>
    [Serializable]
    public class BrokenRule
    {
        private readonly string _ruleName;
        private readonly string _description;
        private readonly string _property;
        private readonly RuleSeverity _severity;

        internal BrokenRule(string ruleName, string description, string property, RuleSeverity severity)
        {
            _ruleName = ruleName;
            _description = description;
            _property = property;
            _severity = severity;
        }

        internal BrokenRule(RuleMethod rule)
            : this(rule.RuleName, rule.RuleArgs.Description, rule.RuleArgs.PropertyName, rule.RuleArgs.Severity) { }

        public string RuleName { get { return _ruleName; } }
        public string Description { get { return _description; } }
        public string Property { get { return _property; } }
        public RuleSeverity Severity { get { return _severity; } }

        public override string ToString()
        {
            return _description;
        }
    }

    /// <summary>The broken rules of an object: read-only for its users.</summary>
    [Serializable]
    public class BrokenRulesCollection : Core.ReadOnlyBindingList<BrokenRule>
    {
        private int _errorCount;
        private int _warningCount;
        private int _infoCount;

        internal BrokenRulesCollection() { }

        /// <summary>A new empty collection, to merge other objects' broken rules into.</summary>
        public static BrokenRulesCollection CreateCollection()
        {
            return new BrokenRulesCollection();
        }

        public int ErrorCount { get { return _errorCount; } }
        public int WarningCount { get { return _warningCount; } }
        public int InformationCount { get { return _infoCount; } }

        private void Tally(RuleSeverity severity, int delta)
        {
            switch (severity)
            {
                case RuleSeverity.Error: _errorCount += delta; break;
                case RuleSeverity.Warning: _warningCount += delta; break;
                default: _infoCount += delta; break;
            }
        }

        private void AddRule(BrokenRule rule)
        {
            IsReadOnly = false;
            try { Add(rule); }
            finally { IsReadOnly = true; }
            Tally(rule.Severity, 1);
        }

        internal void Add(RuleMethod rule)
        {
            Remove(rule);
            AddRule(new BrokenRule(rule));
        }

        /// <summary>Takes the broken rule at index out of the list (the object's rules are not run again).</summary>
        public void RemoveAtDirect(int index)
        {
            BrokenRule item = this[index];
            IsReadOnly = false;
            try { RemoveAt(index); }
            finally { IsReadOnly = true; }
            Tally(item.Severity, -1);
        }

        internal void Remove(RuleMethod rule)
        {
            for (int index = Count - 1; index >= 0; index--)
            {
                BrokenRule item = this[index];
                if (item.RuleName == rule.RuleName && item.Property == rule.RuleArgs.PropertyName)
                {
                    IsReadOnly = false;
                    try { RemoveAt(index); }
                    finally { IsReadOnly = true; }
                    Tally(item.Severity, -1);
                }
            }
        }

        internal void ClearRules()
        {
            IsReadOnly = false;
            try { ClearItems(); }
            finally { IsReadOnly = true; }
            _errorCount = _warningCount = _infoCount = 0;
        }

        internal BrokenRulesCollection Copy()
        {
            BrokenRulesCollection result = new BrokenRulesCollection();
            foreach (BrokenRule rule in this)
                result.AddRule(rule);
            return result;
        }

        /// <summary>Adds the rules of another collection, their names prefixed with the source.</summary>
        public void Merge(string source, BrokenRulesCollection rules)
        {
            if (rules == null)
                return;
            foreach (BrokenRule rule in rules)
                AddRule(new BrokenRule(source + "." + rule.RuleName, rule.Description, rule.Property, rule.Severity));
        }

        /// <summary>The first broken Error rule of the property, or null.</summary>
        public BrokenRule GetFirstBrokenRule(string property)
        {
            return GetFirstMessage(property, RuleSeverity.Error);
        }

        public BrokenRule GetFirstBrokenRule(Core.IPropertyInfo property)
        {
            return GetFirstBrokenRule(property.Name);
        }

        /// <summary>The property's most severe broken rule, or null.</summary>
        public BrokenRule GetFirstMessage(string property)
        {
            return GetFirstMessage(property, RuleSeverity.Error)
                ?? GetFirstMessage(property, RuleSeverity.Warning)
                ?? GetFirstMessage(property, RuleSeverity.Information);
        }

        public BrokenRule GetFirstMessage(Core.IPropertyInfo property)
        {
            return GetFirstMessage(property.Name);
        }

        public BrokenRule GetFirstMessage(string property, RuleSeverity severity)
        {
            foreach (BrokenRule rule in this)
                if (rule.Property == property && rule.Severity == severity)
                    return rule;
            return null;
        }

        public BrokenRule GetFirstMessage(Core.IPropertyInfo property, RuleSeverity severity)
        {
            return GetFirstMessage(property.Name, severity);
        }

        public string[] ToArray()
        {
            List<string> result = new List<string>();
            foreach (BrokenRule rule in this)
                result.Add(rule.Description);
            return result.ToArray();
        }

        public string[] ToArray(RuleSeverity severity)
        {
            List<string> result = new List<string>();
            foreach (BrokenRule rule in this)
                if (rule.Severity == severity)
                    result.Add(rule.Description);
            return result.ToArray();
        }

        /// <summary>The descriptions, one per line.</summary>
        public override string ToString()
        {
            return string.Join(Environment.NewLine, ToArray());
        }

        public string ToString(RuleSeverity severity)
        {
            return string.Join(Environment.NewLine, ToArray(severity));
        }

        public string ToString(string separator)
        {
            return string.Join(separator, ToArray());
        }

        public string ToString(string separator, RuleSeverity severity)
        {
            return string.Join(separator, ToArray(severity));
        }
    }

    /// <summary>Raised when an invalid object is saved or a rule method fails.</summary>
    [Serializable]
    public class ValidationException : Exception
    {
        public ValidationException() { }
        public ValidationException(string message) : base(message) { }
        public ValidationException(string message, Exception innerException) : base(message, innerException) { }
        protected ValidationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
