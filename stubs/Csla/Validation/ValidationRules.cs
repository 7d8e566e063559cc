// Stand-in for CSLA .NET 3.x: Csla.Validation.ValidationRules (per-type and per-instance rules,
// priorities, dependent properties, broken-rule tracking), written from the calls this project
// makes.
using System;
using System.Collections.Generic;
using System.Reflection;
using Csla.Core;

namespace Csla.Validation
{
    /// <summary>
    /// The validation rules of one business object. Rules added while the type's AddBusinessRules
    /// runs are shared by every object of the type; rules added at any other time (and through
    /// AddInstanceRule) belong to this object only. CheckRules runs a property's rules by
    /// priority: after an Error-severity rule broke, rules with a priority above
    /// ProcessThroughPriority are skipped, and a broken rule whose args say StopProcessing skips
    /// the rest.
    /// </summary>
    [Serializable]
    public class ValidationRules
    {
        [NonSerialized]
        private object _target;
        [NonSerialized]
        private RulesList _typeRules;
        [NonSerialized]
        private RulesList _instanceRules;
        [NonSerialized]
        private RulesList _loadingTypeRules;
        private BrokenRulesCollection _brokenRules;
        private int _processThroughPriority;

        internal ValidationRules(object target)
        {
            _target = target;
        }

        internal void SetTarget(object target)
        {
            _target = target;
        }

        internal object Target { get { return _target; } }

        private RulesList InstanceRules
        {
            get
            {
                if (_instanceRules == null)
                    _instanceRules = new RulesList();
                return _instanceRules;
            }
        }

        /// <summary>Runs AddBusinessRules once per type (under a lock) and picks up the shared rules.</summary>
        [ThreadStatic]
        private static Dictionary<Type, RulesList> _loadingOnThisThread;

        internal void LoadTypeRules(Type type, Action addBusinessRules)
        {
            RulesList rules = SharedValidationRules.Get(type);
            if (rules == null)
            {
                if (_loadingOnThisThread == null)
                    _loadingOnThisThread = new Dictionary<Type, RulesList>();
                // an object of the type made while its AddBusinessRules runs shares the list being filled
                if (_loadingOnThisThread.TryGetValue(type, out rules))
                {
                    _typeRules = rules;
                    return;
                }
                lock (SharedValidationRules.SyncRoot(type))
                {
                    rules = SharedValidationRules.Get(type);
                    if (rules == null)
                    {
                        _loadingTypeRules = new RulesList();
                        _loadingOnThisThread[type] = _loadingTypeRules;
                        try
                        {
                            addBusinessRules();
                            rules = _loadingTypeRules;
                            SharedValidationRules.Set(type, rules);
                        }
                        finally
                        {
                            _loadingTypeRules = null;
                            _loadingOnThisThread.Remove(type);
                        }
                    }
                }
            }
            _typeRules = rules;
        }

        internal void ResetInstanceRules()
        {
            _instanceRules = null;
        }

        private RulesList CurrentList
        {
            get { return _loadingTypeRules ?? InstanceRules; }
        }

        internal BrokenRulesCollection BrokenRulesList
        {
            get
            {
                if (_brokenRules == null)
                    _brokenRules = new BrokenRulesCollection();
                return _brokenRules;
            }
            set { _brokenRules = value; }
        }

        /// <summary>Rules of this priority or lower still run after an Error-severity rule broke.</summary>
        public int ProcessThroughPriority
        {
            get { return _processThroughPriority; }
            set { _processThroughPriority = value; }
        }

        public bool IsValid
        {
            get { return BrokenRulesList.ErrorCount == 0; }
        }

        public BrokenRulesCollection GetBrokenRules()
        {
            return BrokenRulesList;
        }

        #region adding rules

        private static RuleArgs Args(string propertyName) { return new RuleArgs(propertyName); }
        private static RuleArgs Args(IPropertyInfo propertyInfo) { return new RuleArgs(propertyInfo); }

        private void Add(RulesList list, Delegate handler, Func<object, RuleArgs, bool> invoker, RuleArgs args, int priority)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            list.AddRule(new RuleMethod(handler, invoker, args, priority, _target));
        }

        private static Func<object, RuleArgs, bool> Invoker(RuleHandler handler)
        {
            return (target, e) => handler(target, e);
        }

        private static Func<object, RuleArgs, bool> Invoker<T, R>(RuleHandler<T, R> handler) where R : RuleArgs
        {
            return (target, e) => handler((T)target, (R)e);
        }

        public void AddRule(RuleHandler handler, string propertyName) { AddRule(handler, Args(propertyName), 0); }
        public void AddRule(RuleHandler handler, string propertyName, int priority) { AddRule(handler, Args(propertyName), priority); }
        public void AddRule(RuleHandler handler, IPropertyInfo propertyInfo) { AddRule(handler, Args(propertyInfo), 0); }
        public void AddRule(RuleHandler handler, IPropertyInfo propertyInfo, int priority) { AddRule(handler, Args(propertyInfo), priority); }
        public void AddRule(RuleHandler handler, RuleArgs args) { AddRule(handler, args, 0); }
        public void AddRule(RuleHandler handler, RuleArgs args, int priority) { Add(CurrentList, handler, Invoker(handler), args, priority); }

        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName) { AddRule<T, RuleArgs>(handler, Args(propertyName), 0); }
        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName, int priority) { AddRule<T, RuleArgs>(handler, Args(propertyName), priority); }
        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo) { AddRule<T, RuleArgs>(handler, Args(propertyInfo), 0); }
        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo, int priority) { AddRule<T, RuleArgs>(handler, Args(propertyInfo), priority); }
        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, RuleArgs args) { AddRule<T, RuleArgs>(handler, args, 0); }
        public void AddRule<T>(RuleHandler<T, RuleArgs> handler, RuleArgs args, int priority) { AddRule<T, RuleArgs>(handler, args, priority); }
        public void AddRule<T, R>(RuleHandler<T, R> handler, R args) where R : RuleArgs { AddRule<T, R>(handler, args, 0); }
        public void AddRule<T, R>(RuleHandler<T, R> handler, R args, int priority) where R : RuleArgs { Add(CurrentList, handler, Invoker(handler), args, priority); }

        public void AddInstanceRule(RuleHandler handler, string propertyName) { AddInstanceRule(handler, Args(propertyName), 0); }
        public void AddInstanceRule(RuleHandler handler, string propertyName, int priority) { AddInstanceRule(handler, Args(propertyName), priority); }
        public void AddInstanceRule(RuleHandler handler, IPropertyInfo propertyInfo) { AddInstanceRule(handler, Args(propertyInfo), 0); }
        public void AddInstanceRule(RuleHandler handler, IPropertyInfo propertyInfo, int priority) { AddInstanceRule(handler, Args(propertyInfo), priority); }
        public void AddInstanceRule(RuleHandler handler, RuleArgs args) { AddInstanceRule(handler, args, 0); }
        public void AddInstanceRule(RuleHandler handler, RuleArgs args, int priority) { Add(InstanceRules, handler, Invoker(handler), args, priority); }

        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName) { AddInstanceRule<T, RuleArgs>(handler, Args(propertyName), 0); }
        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, string propertyName, int priority) { AddInstanceRule<T, RuleArgs>(handler, Args(propertyName), priority); }
        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo) { AddInstanceRule<T, RuleArgs>(handler, Args(propertyInfo), 0); }
        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, IPropertyInfo propertyInfo, int priority) { AddInstanceRule<T, RuleArgs>(handler, Args(propertyInfo), priority); }
        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, RuleArgs args) { AddInstanceRule<T, RuleArgs>(handler, args, 0); }
        public void AddInstanceRule<T>(RuleHandler<T, RuleArgs> handler, RuleArgs args, int priority) { AddInstanceRule<T, RuleArgs>(handler, args, priority); }
        public void AddInstanceRule<T, R>(RuleHandler<T, R> handler, R args) where R : RuleArgs { AddInstanceRule<T, R>(handler, args, 0); }
        public void AddInstanceRule<T, R>(RuleHandler<T, R> handler, R args, int priority) where R : RuleArgs { Add(InstanceRules, handler, Invoker(handler), args, priority); }

        /// <summary>When propertyName's rules run, dependentPropertyName's rules run as well.</summary>
        public void AddDependentProperty(string propertyName, string dependentPropertyName)
        {
            CurrentList.AddDependentProperty(propertyName, dependentPropertyName);
        }

        public void AddDependentProperty(string propertyName, string dependentPropertyName, bool isBidirectional)
        {
            CurrentList.AddDependentProperty(propertyName, dependentPropertyName);
            if (isBidirectional)
                CurrentList.AddDependentProperty(dependentPropertyName, propertyName);
        }

        public void AddDependentProperty(IPropertyInfo propertyInfo, IPropertyInfo dependentPropertyInfo)
        {
            AddDependentProperty(propertyInfo.Name, dependentPropertyInfo.Name);
        }

        public void AddDependentProperty(IPropertyInfo propertyInfo, IPropertyInfo dependentPropertyInfo, bool isBidirectional)
        {
            AddDependentProperty(propertyInfo.Name, dependentPropertyInfo.Name, isBidirectional);
        }

        public void AddInstanceDependentProperty(string propertyName, string dependentPropertyName)
        {
            InstanceRules.AddDependentProperty(propertyName, dependentPropertyName);
        }

        public void AddInstanceDependentProperty(string propertyName, string dependentPropertyName, bool isBidirectional)
        {
            InstanceRules.AddDependentProperty(propertyName, dependentPropertyName);
            if (isBidirectional)
                InstanceRules.AddDependentProperty(dependentPropertyName, propertyName);
        }

        public void AddInstanceDependentProperty(IPropertyInfo propertyInfo, IPropertyInfo dependentPropertyInfo)
        {
            AddInstanceDependentProperty(propertyInfo.Name, dependentPropertyInfo.Name);
        }

        #endregion

        #region checking rules

        private List<RuleMethod> GetRules(string propertyName)
        {
            List<RuleMethod> typeRules = _typeRules == null ? null : _typeRules.GetRules(propertyName);
            List<RuleMethod> instanceRules = _instanceRules == null ? null : _instanceRules.GetRules(propertyName);
            if (instanceRules == null)
                return typeRules;
            if (typeRules == null)
                return instanceRules;
            List<RuleMethod> result = new List<RuleMethod>(typeRules);
            foreach (RuleMethod rule in instanceRules)
            {
                int index = result.Count;
                while (index > 0 && result[index - 1].Priority > rule.Priority)
                    index--;
                result.Insert(index, rule);
            }
            return result;
        }

        private List<string> GetDependents(string propertyName)
        {
            List<string> result = new List<string>();
            if (_typeRules != null && _typeRules.GetDependents(propertyName) != null)
                result.AddRange(_typeRules.GetDependents(propertyName));
            if (_instanceRules != null && _instanceRules.GetDependents(propertyName) != null)
                foreach (string name in _instanceRules.GetDependents(propertyName))
                    if (!result.Contains(name))
                        result.Add(name);
            return result;
        }

        private void CheckRules(List<RuleMethod> list)
        {
            if (list == null)
                return;
            bool previousRuleBroken = false;
            bool shortCircuited = false;
            foreach (RuleMethod rule in list)
            {
                if (shortCircuited || (previousRuleBroken && rule.Priority > _processThroughPriority))
                {
                    BrokenRulesList.Remove(rule);
                    continue;
                }
                bool result;
                try
                {
                    result = rule.Invoke(_target);
                }
                catch (Exception ex)
                {
                    throw new ValidationException(string.Format(Properties.Resources.ValidationRulesException, rule.RuleName, rule.RuleArgs.PropertyName), ex);
                }
                if (result)
                {
                    BrokenRulesList.Remove(rule);
                }
                else
                {
                    BrokenRulesList.Add(rule);
                    if (rule.RuleArgs.Severity == RuleSeverity.Error)
                        previousRuleBroken = true;
                    if (rule.RuleArgs.StopProcessing)
                        shortCircuited = true;
                }
            }
        }

        /// <summary>Runs the property's rules, then its dependent properties' rules; returns the names checked.</summary>
        public string[] CheckRules(string propertyName)
        {
            List<string> checkedNames = new List<string>();
            checkedNames.Add(propertyName);
            CheckRules(GetRules(propertyName));
            foreach (string dependent in GetDependents(propertyName))
            {
                if (checkedNames.Contains(dependent))
                    continue;
                checkedNames.Add(dependent);
                CheckRules(GetRules(dependent));
            }
            return checkedNames.ToArray();
        }

        public string[] CheckRules(IPropertyInfo propertyInfo)
        {
            return CheckRules(propertyInfo.Name);
        }

        /// <summary>Runs every rule of every property.</summary>
        public void CheckRules()
        {
            List<string> names = new List<string>();
            if (_typeRules != null)
                names.AddRange(_typeRules.Properties);
            if (_instanceRules != null)
                foreach (string name in _instanceRules.Properties)
                    if (!names.Contains(name))
                        names.Add(name);
            foreach (string name in names)
                CheckRules(GetRules(name));
        }

        #endregion
    }
}
