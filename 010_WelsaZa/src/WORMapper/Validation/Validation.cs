using System;
using System.Collections.Generic;
using Csla.Validation;
using Csla.WORMapper.Util;

namespace Csla.WORMapper.Validation
{
    /// <summary>Validation rules that need the mapper (keys that must exist, names that must be unique).</summary>
    public static class CommonRules
    {
        /// <summary>Arguments of DependencyPropertyKeyValueExists: the key property and the object property it finds.</summary>
        public class DependencyRuleArgs : RuleArgs
        {
            public DependencyRuleArgs(Csla.Core.IPropertyInfo keyProperty, Csla.Core.IPropertyInfo objectProperty)
                : base(keyProperty)
            {
                ObjectPropertyName = objectProperty.Name;
            }

            public DependencyRuleArgs(string keyPropertyName, Csla.Core.IPropertyInfo objectProperty)
                : base(keyPropertyName)
            {
                ObjectPropertyName = objectProperty.Name;
            }

            public string ObjectPropertyName { get; private set; }
        }

        /// <summary>
        /// The key property is empty, or the object property (found by that key) is not null:
        /// a key that finds nothing breaks the rule.
        /// </summary>
        public static bool DependencyPropertyKeyValueExists(object target, RuleArgs e)
        {
            object key = ReflectHelper.GetPropertyValue(target, e.PropertyName);
            if (key == null || (key is string && ((string)key).Trim().Length == 0)) return true;
            DependencyRuleArgs args = e as DependencyRuleArgs;
            if (args == null) return true;
            object obj = ReflectHelper.GetPropertyValue(target, args.ObjectPropertyName);
            if (obj != null) return true;
            e.Description = string.Format("{0} '{1}' does not exist.", e.PropertyFriendlyName ?? e.PropertyName, key);
            return false;
        }

        /// <summary>The property's value is not the key of an existing T (other than the target itself).</summary>
        public static bool UniqueName<T>(object target, RuleArgs e) where T : WORMapperBusinessBase<T>
        {
            object value = ReflectHelper.GetPropertyValue(target, e.PropertyName);
            if (value == null || (value is string && ((string)value).Length == 0)) return true;
            T existing = WORMapperBusinessBase<T>.Get(value);
            if (existing == null || ReferenceEquals(existing, target)) return true;
            e.Description = string.Format("{0} '{1}' already exists.", e.PropertyFriendlyName ?? e.PropertyName, value);
            return false;
        }

        public class MaxLengthRuleArgs : RuleArgs
        {
            public MaxLengthRuleArgs(string propertyName, int maxLength)
                : base(propertyName)
            {
                MaxLength = maxLength;
            }

            public int MaxLength { get; private set; }
        }

        /// <summary>The text property is not longer than MaxLength.</summary>
        public static bool StringMaxLength(object target, RuleArgs e)
        {
            MaxLengthRuleArgs args = e as MaxLengthRuleArgs;
            if (args == null) return true;
            object v = ReflectHelper.GetPropertyValue(target, e.PropertyName);
            string s = v == null ? null : v.ToString();
            if (s == null || s.Length <= args.MaxLength) return true;
            e.Description = string.Format("{0} can not exceed {1} characters.", e.PropertyFriendlyName ?? e.PropertyName, args.MaxLength);
            return false;
        }
    }

    /// <summary>Thrown when an object is saved while it breaks rules; carries the object.</summary>
    [Serializable]
    public class ValidationExceptionEx : Csla.Validation.ValidationException
    {
        [NonSerialized]
        private object _businessObject;

        public ValidationExceptionEx(object businessObject)
            : base(MessageOf(businessObject))
        {
            _businessObject = businessObject;
        }

        public ValidationExceptionEx(object businessObject, string message)
            : base(message)
        {
            _businessObject = businessObject;
        }

        protected ValidationExceptionEx(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public object BusinessObject
        {
            get { return _businessObject; }
        }

        private static string MessageOf(object o)
        {
            Csla.Core.BusinessBase bb = o as Csla.Core.BusinessBase;
            if (bb != null && bb.BrokenRulesCollection.Count > 0)
                return bb.BrokenRulesCollection.ToString();
            return "Object is not valid and can not be saved.";
        }
    }

    /// <summary>Questions about an object's broken rules.</summary>
    public static class BrokenRulesAnalyzer
    {
        /// <summary>Whether a rule of that name (the method name) is broken.</summary>
        public static bool RuleIsBroken(BrokenRulesCollection rules, string ruleName)
        {
            return FindBrokenRule(rules, ruleName, null) != null;
        }

        /// <summary>The broken rule of that name (and property, when given), or null.</summary>
        public static BrokenRule FindBrokenRule(BrokenRulesCollection rules, string ruleName, string propertyName)
        {
            if (rules == null) return null;
            foreach (BrokenRule r in rules)
            {
                if (!string.IsNullOrEmpty(propertyName) && !string.Equals(r.Property, propertyName, StringComparison.Ordinal)) continue;
                if (RuleNameMatches(r.RuleName, ruleName)) return r;
            }
            return null;
        }

        /// <summary>The first broken rule of error severity (else any), or null.</summary>
        public static BrokenRule GetFirstBrokenRule(BrokenRulesCollection rules)
        {
            if (rules == null) return null;
            foreach (BrokenRule r in rules)
                if (r.Severity == RuleSeverity.Error) return r;
            foreach (BrokenRule r in rules)
                return r;
            return null;
        }

        /// <summary>
        /// Whether target (a business object, or a list of them) has a broken rule; reason is the
        /// description of the first one found (error severity first).
        /// </summary>
        public static bool GetFirstBrokenRule(object target, out string reason)
        {
            reason = null;
            foreach (BrokenObject o in BrokenObjectsCollection.Create(target))
            {
                BrokenRule r = GetFirstBrokenRule(o.BrokenRulesCollection);
                if (r != null)
                {
                    reason = r.Description;
                    return true;
                }
            }
            return false;
        }

        /// <summary>The descriptions of the error-severity broken rules, one a line.</summary>
        public static string GetErrorString(BrokenRulesCollection rules)
        {
            return rules == null ? string.Empty : rules.ToString(RuleSeverity.Error);
        }

        /// <summary>Checks again the rules of every property that has a broken rule.</summary>
        public static void RecheckRules(ValidationRules validationRules, BrokenRulesCollection rules)
        {
            if (validationRules == null || rules == null) return;
            List<string> props = new List<string>();
            foreach (BrokenRule r in rules)
                if (!props.Contains(r.Property)) props.Add(r.Property);
            foreach (string p in props)
                validationRules.CheckRules(p);
        }

        private static bool RuleNameMatches(string fullName, string name)
        {
            if (fullName == null || name == null) return false;
            if (string.Equals(fullName, name, StringComparison.OrdinalIgnoreCase)) return true;
            // rule names look like "rule://Type/Method/Property" or "Method"
            string[] parts = fullName.Split('/', ':');
            foreach (string p in parts)
                if (string.Equals(p, name, StringComparison.OrdinalIgnoreCase)) return true;
            return fullName.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    /// <summary>A business object with broken rules, found in an object graph.</summary>
    public class BrokenObject
    {
        public BrokenObject(Csla.Core.BusinessBase businessObject)
        {
            BusinessObject = businessObject;
        }

        public Csla.Core.BusinessBase BusinessObject { get; private set; }

        public BrokenRulesCollection BrokenRulesCollection
        {
            get { return BusinessObject.BrokenRulesCollection; }
        }
    }

    /// <summary>
    /// The business objects with broken rules in an object graph: the object itself and the
    /// items of lists it is or holds through its properties, each object once.
    /// </summary>
    public class BrokenObjectsCollection : List<BrokenObject>
    {
        public static BrokenObjectsCollection Create(object businessObject)
        {
            BrokenObjectsCollection list = new BrokenObjectsCollection();
            list.Collect(businessObject, new HashSet<object>(), 0);
            return list;
        }

        private void Collect(object o, HashSet<object> seen, int depth)
        {
            if (o == null || depth > 8 || o is string || !seen.Add(o))
                return;
            Csla.Core.BusinessBase bo = o as Csla.Core.BusinessBase;
            if (bo != null)
            {
                if (bo.BrokenRulesCollection != null && bo.BrokenRulesCollection.Count > 0)
                    Add(new BrokenObject(bo));
                foreach (System.Reflection.PropertyInfo p in o.GetType().GetProperties())
                {
                    if (p.GetIndexParameters().Length > 0 || !typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType) || p.PropertyType == typeof(string))
                        continue;
                    if (!typeof(Csla.Core.IBusinessObject).IsAssignableFrom(p.PropertyType))
                        continue;
                    object v;
                    try { v = p.GetValue(o, null); } catch { continue; }
                    Collect(v, seen, depth + 1);
                }
                return;
            }
            System.Collections.IEnumerable items = o as System.Collections.IEnumerable;
            if (items != null)
                foreach (object item in items)
                    Collect(item, seen, depth + 1);
        }
    }
}
