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
    }
}
