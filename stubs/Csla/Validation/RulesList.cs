// Stand-in for CSLA .NET 3.x: the stores of validation rules per type and per object (Csla.Validation).
using System;
using System.Collections.Generic;

namespace Csla.Validation
{
    /// <summary>The rules and dependent properties of one type, or of one instance.</summary>
    internal class RulesList
    {
        private readonly Dictionary<string, List<RuleMethod>> _rules = new Dictionary<string, List<RuleMethod>>();
        private readonly Dictionary<string, List<string>> _dependents = new Dictionary<string, List<string>>();

        public void AddRule(RuleMethod rule)
        {
            List<RuleMethod> list;
            if (!_rules.TryGetValue(rule.RuleArgs.PropertyName, out list))
            {
                list = new List<RuleMethod>();
                _rules.Add(rule.RuleArgs.PropertyName, list);
            }
            // stable order: by priority, then as added
            int index = list.Count;
            while (index > 0 && list[index - 1].Priority > rule.Priority)
                index--;
            list.Insert(index, rule);
        }

        public void AddDependentProperty(string propertyName, string dependentPropertyName)
        {
            List<string> list;
            if (!_dependents.TryGetValue(propertyName, out list))
            {
                list = new List<string>();
                _dependents.Add(propertyName, list);
            }
            if (!list.Contains(dependentPropertyName))
                list.Add(dependentPropertyName);
        }

        public List<RuleMethod> GetRules(string propertyName)
        {
            List<RuleMethod> list;
            _rules.TryGetValue(propertyName, out list);
            return list;
        }

        public List<string> GetDependents(string propertyName)
        {
            List<string> list;
            _dependents.TryGetValue(propertyName, out list);
            return list;
        }

        public IEnumerable<string> Properties { get { return _rules.Keys; } }
    }

    /// <summary>The rules shared by all objects of a type, filled once through AddBusinessRules.</summary>
    internal static class SharedValidationRules
    {
        private static readonly Dictionary<Type, RulesList> _types = new Dictionary<Type, RulesList>();

        public static RulesList Get(Type type)
        {
            lock (_types)
            {
                RulesList result;
                _types.TryGetValue(type, out result);
                return result;
            }
        }

        public static void Set(Type type, RulesList rules)
        {
            lock (_types)
                _types[type] = rules;
        }

        public static object SyncRoot(Type type)
        {
            return type;
        }
    }
}
