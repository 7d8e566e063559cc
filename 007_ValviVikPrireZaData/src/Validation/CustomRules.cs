using System;

using Csla;
using Csla.Validation;

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>
    /// Rules for nullable properties: a null value passes, a value must meet the bound.
    /// </summary>
    public static class CustomRules
    {
        private static object Value(object target, string propertyName)
        {
            System.Reflection.PropertyInfo p = target.GetType().GetProperty(propertyName);
            return p == null ? null : p.GetValue(target, null);
        }

        public static bool NullableMinValue<T>(object target, RuleArgs e) where T : IComparable
        {
            CommonRules.MinValueRuleArgs<T> args = (CommonRules.MinValueRuleArgs<T>)e;
            object v = Value(target, e.PropertyName);
            if (v != null && ((IComparable)Convert.ChangeType(v, typeof(T))).CompareTo(args.MinValue) < 0)
            {
                e.Description = string.Format("{0} can not be less than {1}", e.PropertyName, args.MinValue);
                return false;
            }
            return true;
        }

        public static bool NullableMaxValue<T>(object target, RuleArgs e) where T : IComparable
        {
            CommonRules.MaxValueRuleArgs<T> args = (CommonRules.MaxValueRuleArgs<T>)e;
            object v = Value(target, e.PropertyName);
            if (v != null && ((IComparable)Convert.ChangeType(v, typeof(T))).CompareTo(args.MaxValue) > 0)
            {
                e.Description = string.Format("{0} can not exceed {1}", e.PropertyName, args.MaxValue);
                return false;
            }
            return true;
        }
            /// <summary>
        /// The integer rules for nullable (or loosely typed) properties: a null value, or one that
        /// is not an integer, passes; an integer must not be below IntegerMinValueRuleArgs.MinValue.
        /// </summary>
        public static bool NullableIntegerMinValue<T>(object target, RuleArgs e)
        {
            CommonRules.IntegerMinValueRuleArgs args = (CommonRules.IntegerMinValueRuleArgs)e;
            object v = Value(target, e.PropertyName);
            long n;
            if (v != null && long.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), out n) && n < args.MinValue)
            {
                e.Description = string.Format("{0} can not be less than {1}", RuleArgs.GetPropertyName(e), args.MinValue);
                return false;
            }
            return true;
        }

        /// <summary>As NullableIntegerMinValue, for IntegerMaxValueRuleArgs.MaxValue.</summary>
        public static bool NullableIntegerMaxValue<T>(object target, RuleArgs e)
        {
            CommonRules.IntegerMaxValueRuleArgs args = (CommonRules.IntegerMaxValueRuleArgs)e;
            object v = Value(target, e.PropertyName);
            long n;
            if (v != null && long.TryParse(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture), out n) && n > args.MaxValue)
            {
                e.Description = string.Format("{0} can not exceed {1}", RuleArgs.GetPropertyName(e), args.MaxValue);
                return false;
            }
            return true;
        }

        private static bool IsEmpty(object v)
        {
            return v == null || (v is string && ((string)v).Length == 0);
        }

        /// <summary>Fails when the property's numeric value is 0 (a null value passes).</summary>
        public static bool NonZeroValue(object target, RuleArgs e)
        {
            object v = Value(target, e.PropertyName);
            if (v != null && !(v is string) && Convert.ToDecimal(v) == 0)
            {
                e.Description = string.Format("{0} can not be zero", RuleArgs.GetPropertyName(e));
                return false;
            }
            return true;
        }

        /// <summary>Fails when the nullable property has no value.</summary>
        public static bool ValueRequiredForNullableField<T>(object target, RuleArgs e)
        {
            if (IsEmpty(Value(target, e.PropertyName)))
            {
                e.Description = string.Format("{0} required", RuleArgs.GetPropertyName(e));
                return false;
            }
            return true;
        }

        /// <summary>Fails when the nullable property has no value; the message names the operation.</summary>
        public static bool OperationRequiresValueForNullableField<T>(object target, RuleArgs e)
        {
            if (IsEmpty(Value(target, e.PropertyName)))
            {
                OperationRuleArgs args = e as OperationRuleArgs;
                e.Description = args == null || string.IsNullOrEmpty(args.Operation)
                    ? string.Format("{0} required", RuleArgs.GetPropertyName(e))
                    : string.Format("{0} required to {1}", RuleArgs.GetPropertyName(e), args.Operation);
                return false;
            }
            return true;
        }

        /// <summary>Fails when the property holds a crib number with no CRIB row (null passes).</summary>
        public static bool CribExists(object target, RuleArgs e)
        {
            object v = Value(target, e.PropertyName);
            if (IsEmpty(v))
            {
                return true;
            }
            if (!Crib.Exists(Convert.ToInt32(v)))
            {
                e.Description = string.Format("Crib {0} does not exist", v);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails when the signed-in user lacks the function of the CribBinPermissionRuleArgs in
        /// the crib of the crib bin the property holds (an empty crib bin passes).
        /// </summary>
        public static bool CribBinPermissionRequired(object target, RuleArgs e)
        {
            object v = Value(target, e.PropertyName);
            CribBinPermissionRuleArgs args = e as CribBinPermissionRuleArgs;
            if (IsEmpty(v) || args == null || string.IsNullOrEmpty(args.FunctionName))
            {
                return true;
            }
            ValviVik.PrireZa.Data.Security.ICurrentUserPermissions mgr = ValviVik.PrireZa.Data.Security.SecurityMgrProxy.SecurityMgr;
            if (mgr == null || !mgr.CurrentUserHasAccessTo(args.FunctionName, STATION.CribOf(v.ToString())))
            {
                e.Description = string.Format("You do not have permission for {0} in crib bin {1}", args.FunctionName, v);
                return false;
            }
            return true;
        }
    }

    /// <summary>Rule arguments naming the operation that needs the value.</summary>
    public class OperationRuleArgs : RuleArgs
    {
        public OperationRuleArgs(string propertyName, string operation)
            : base(propertyName)
        {
            Operation = operation;
        }

        public string Operation { get; private set; }
    }

    /// <summary>Rule arguments naming the security function needed in the crib bin's crib.</summary>
    public class CribBinPermissionRuleArgs : RuleArgs
    {
        public CribBinPermissionRuleArgs(string propertyName, string functionName)
            : base(propertyName)
        {
            FunctionName = functionName;
        }

        public string FunctionName { get; private set; }
    }
}
