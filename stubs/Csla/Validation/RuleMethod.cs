// Stand-in for CSLA .NET 3.x: one registered validation rule (Csla.Validation).
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Csla.Validation
{
    /// <summary>One registered rule: the method, its arguments and priority.</summary>
    internal class RuleMethod
    {
        private readonly Delegate _handler;
        private readonly Func<object, RuleArgs, bool> _invoker;
        private readonly RuleArgs _args;
        private readonly int _priority;
        private readonly string _ruleName;
        private readonly bool _initialStopProcessing;
        // the rule was given as an instance method of the object that registered it: call it on
        // whichever object is being checked
        private readonly bool _bindToTarget;

        internal RuleMethod(Delegate handler, Func<object, RuleArgs, bool> invoker, RuleArgs args, int priority, object registeringObject)
        {
            _handler = handler;
            _invoker = invoker;
            _args = args;
            _priority = priority;
            _initialStopProcessing = args.StopProcessing;
            _bindToTarget = registeringObject != null && ReferenceEquals(handler.Target, registeringObject);
            _ruleName = string.Format("rule://{0}/{1}", handler.Method.Name, args.ToString());
        }

        public RuleArgs RuleArgs { get { return _args; } }
        public int Priority { get { return _priority; } }
        public string RuleName { get { return _ruleName; } }

        public bool Invoke(object target)
        {
            _args.StopProcessing = _initialStopProcessing;
            if (_bindToTarget)
            {
                try
                {
                    return (bool)_handler.Method.Invoke(target, new object[] { target, _args });
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }
            }
            return _invoker(target, _args);
        }
    }
}
