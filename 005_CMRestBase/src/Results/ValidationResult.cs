using System.Collections.Generic;
using Csla.Validation;

namespace CMRestBase.Results
{
    /// <summary>
    /// The answer of a validation: which record (key), whether it passed, and its messages
    /// (errors, warnings and information, each with the rule's name and the property).
    /// </summary>
    public class ValidationResult
    {
        public class ValidationMessage
        {
            public string rulename { get; set; }
            public string description { get; set; }
            public string property { get; set; }
            public string severity { get; set; }
        }

        public ValidationResult()
        {
            isvalid = true;
            messages = new List<ValidationMessage>();
        }

        /// <summary>A passing result for the record; add errors with AddError.</summary>
        public ValidationResult(string key)
            : this()
        {
            this.key = key;
        }

        /// <summary>The record with one error message (none when message is null).</summary>
        public ValidationResult(string key, string message)
            : this(key)
        {
            if (message != null)
            {
                AddError(null, message, null);
            }
        }

        /// <summary>The broken rules of a business object (a Csla object with BrokenRulesCollection and IsValid).</summary>
        public ValidationResult(object businessObject)
            : this()
        {
            Csla.Core.BusinessBase bo = businessObject as Csla.Core.BusinessBase;
            if (bo != null)
            {
                AddRules(bo.BrokenRulesCollection);
                isvalid = bo.IsValid;
                key = bo.ToString();
            }
            else if (businessObject != null)
            {
                key = businessObject.ToString();
            }
        }

        public ValidationResult(BrokenRulesCollection rules, bool isValid)
            : this(rules, isValid, null)
        {
        }

        public ValidationResult(BrokenRulesCollection rules, bool isValid, string key)
            : this(key)
        {
            AddRules(rules);
            isvalid = isValid;
        }

        public string key { get; set; }

        public bool isvalid { get; set; }

        public List<ValidationMessage> messages { get; set; }

        public void AddError(string ruleName, string description)
        {
            AddError(ruleName, description, null);
        }

        /// <summary>Adds an error message; the result no longer passes.</summary>
        public void AddError(string ruleName, string description, string property)
        {
            messages.Add(new ValidationMessage { rulename = ruleName, description = description, property = property, severity = RuleSeverity.Error.ToString() });
            isvalid = false;
        }

        /// <summary>Takes the other result's messages; the result passes only if both pass.</summary>
        public void CombineValidationResult(ValidationResult other)
        {
            if (other == null)
            {
                return;
            }
            messages.AddRange(other.messages);
            isvalid = isvalid && other.isvalid;
            if (string.IsNullOrEmpty(key))
            {
                key = other.key;
            }
        }

        private void AddRules(BrokenRulesCollection rules)
        {
            if (rules == null)
            {
                return;
            }
            foreach (BrokenRule rule in rules)
            {
                messages.Add(new ValidationMessage { rulename = rule.RuleName, description = rule.Description, property = rule.Property, severity = rule.Severity.ToString() });
            }
        }
    }
}
