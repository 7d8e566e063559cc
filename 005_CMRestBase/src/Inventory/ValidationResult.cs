using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csla.Validation;

namespace CMRestBase.Results
{
    /// <summary>
    /// The answer of a validate route for one posted record: the record's key, whether it may be
    /// submitted, and the broken rules (errors, warnings, information) that say why not.
    /// </summary>
    [DataContract]
    public class ValidationResult
    {
        public ValidationResult()
        {
            isvalid = true;
            brokenrules = new List<ValidationRule>();
        }

        /// <summary>A result for the record key, valid until an error is added.</summary>
        public ValidationResult(string key)
            : this()
        {
            this.key = key;
        }

        /// <summary>A result for the record key; a message makes it an error.</summary>
        public ValidationResult(string key, string message)
            : this(key)
        {
            if (!string.IsNullOrEmpty(message))
            {
                AddError("Error", message);
            }
        }

        /// <summary>The broken rules of a business object, and whether it is valid.</summary>
        public ValidationResult(BrokenRulesCollection rules, bool isValid)
            : this(rules, isValid, null)
        {
        }

        public ValidationResult(BrokenRulesCollection rules, bool isValid, string key)
            : this(key)
        {
            isvalid = isValid;
            if (rules != null)
            {
                foreach (BrokenRule rule in rules)
                {
                    brokenrules.Add(new ValidationRule(rule.RuleName, rule.Description, rule.Property, rule.Severity));
                }
            }
        }

        /// <summary>The broken rules and validity of a business object, keyed by its ToString.</summary>
        public ValidationResult(Csla.Core.BusinessBase obj)
            : this(obj.BrokenRulesCollection, obj.IsValid, obj.ToString())
        {
        }

        [DataMember]
        public string key { get; set; }

        [DataMember]
        public bool isvalid { get; set; }

        [DataMember]
        public List<ValidationRule> brokenrules { get; set; }

        /// <summary>Adds an error: the record is not valid any more.</summary>
        public void AddError(string ruleName, string description, string property = null)
        {
            brokenrules.Add(new ValidationRule(ruleName, description, property, RuleSeverity.Error));
            isvalid = false;
        }

        /// <summary>Takes in the broken rules of another result of the same record.</summary>
        public void CombineValidationResult(ValidationResult other)
        {
            if (other == null)
                return;
            brokenrules.AddRange(other.brokenrules);
            isvalid = isvalid && other.isvalid;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}{2}", key, isvalid ? "valid" : "invalid",
                string.Concat(brokenrules.Select(r => "; " + r.description)));
        }
    }

    /// <summary>One broken rule of a validation result.</summary>
    [DataContract]
    public class ValidationRule
    {
        public ValidationRule()
        {
        }

        public ValidationRule(string rulename, string description, string property, RuleSeverity severity)
        {
            this.rulename = rulename;
            this.description = description;
            this.property = property;
            this.severity = severity.ToString();
        }

        [DataMember]
        public string rulename { get; set; }

        [DataMember]
        public string description { get; set; }

        [DataMember]
        public string property { get; set; }

        [DataMember]
        public string severity { get; set; }
    }
}
