// Stand-in for CSLA .NET 3.x: Csla.Validation.CommonRules (the stock rule methods and their
// argument classes that this project calls).
using System;
using System.Reflection;
using Csla.Core;

namespace Csla.Validation
{
    /// <summary>Stock rules; each reads the property named in its RuleArgs from the target.</summary>
    public static class CommonRules
    {
        private static object Decoration(RuleArgs e, string key)
        {
            DecoratedRuleArgs args = e as DecoratedRuleArgs;
            if (args == null)
                throw new ArgumentException(string.Format("Rule arguments for {0} must carry {1}", e.PropertyName, key));
            return args[key];
        }

        #region StringRequired

        /// <summary>Broken when the string property is null or empty.</summary>
        public static bool StringRequired(object target, RuleArgs e)
        {
            string value = (string)PropertyReader.GetPropertyValue(target, e.PropertyName);
            if (string.IsNullOrEmpty(value))
            {
                e.Description = string.Format(Properties.Resources.StringRequiredRule, RuleArgs.GetPropertyName(e));
                return false;
            }
            return true;
        }

        #endregion

        #region StringMaxLength

        /// <summary>Broken when the string property is longer than MaxLength.</summary>
        public static bool StringMaxLength(object target, RuleArgs e)
        {
            int max = Convert.ToInt32(Decoration(e, "MaxLength"));
            object value = PropertyReader.GetPropertyValue(target, e.PropertyName);
            if (value != null && value.ToString().Length > max)
            {
                string format = Decoration(e, "Format") as string;
                e.Description = string.Format(Properties.Resources.StringMaxLengthRule, RuleArgs.GetPropertyName(e),
                    string.IsNullOrEmpty(format) ? max.ToString() : max.ToString(format));
                return false;
            }
            return true;
        }

        [Serializable]
        public class MaxLengthRuleArgs : DecoratedRuleArgs
        {
            public int MaxLength { get { return (int)this["MaxLength"]; } }

            public MaxLengthRuleArgs(string propertyName, int maxLength) : base(propertyName) { this["MaxLength"] = maxLength; this["Format"] = string.Empty; }
            public MaxLengthRuleArgs(IPropertyInfo propertyInfo, int maxLength) : base(propertyInfo) { this["MaxLength"] = maxLength; this["Format"] = string.Empty; }
            public MaxLengthRuleArgs(string propertyName, string friendlyName, int maxLength) : base(propertyName, friendlyName) { this["MaxLength"] = maxLength; this["Format"] = string.Empty; }
        }

        #endregion

        #region IntegerMinValue / IntegerMaxValue

        /// <summary>Broken when the integer property is below MinValue.</summary>
        public static bool IntegerMinValue(object target, RuleArgs e)
        {
            int min = Convert.ToInt32(Decoration(e, "MinValue"));
            object raw = PropertyReader.GetPropertyValue(target, e.PropertyName);
            int value = raw == null ? 0 : Convert.ToInt32(raw);
            if (value < min)
            {
                string format = Decoration(e, "Format") as string;
                e.Description = string.Format(Properties.Resources.MinValueRule, RuleArgs.GetPropertyName(e),
                    string.IsNullOrEmpty(format) ? min.ToString() : min.ToString(format));
                return false;
            }
            return true;
        }

        /// <summary>Broken when the integer property is above MaxValue.</summary>
        public static bool IntegerMaxValue(object target, RuleArgs e)
        {
            int max = Convert.ToInt32(Decoration(e, "MaxValue"));
            object raw = PropertyReader.GetPropertyValue(target, e.PropertyName);
            int value = raw == null ? 0 : Convert.ToInt32(raw);
            if (value > max)
            {
                string format = Decoration(e, "Format") as string;
                e.Description = string.Format(Properties.Resources.MaxValueRule, RuleArgs.GetPropertyName(e),
                    string.IsNullOrEmpty(format) ? max.ToString() : max.ToString(format));
                return false;
            }
            return true;
        }

        [Serializable]
        public class IntegerMinValueRuleArgs : DecoratedRuleArgs
        {
            public int MinValue { get { return (int)this["MinValue"]; } }

            public IntegerMinValueRuleArgs(string propertyName, int minValue) : base(propertyName) { this["MinValue"] = minValue; this["Format"] = string.Empty; }
            public IntegerMinValueRuleArgs(IPropertyInfo propertyInfo, int minValue) : base(propertyInfo) { this["MinValue"] = minValue; this["Format"] = string.Empty; }
            public IntegerMinValueRuleArgs(string propertyName, string friendlyName, int minValue) : base(propertyName, friendlyName) { this["MinValue"] = minValue; this["Format"] = string.Empty; }
        }

        [Serializable]
        public class IntegerMaxValueRuleArgs : DecoratedRuleArgs
        {
            public int MaxValue { get { return (int)this["MaxValue"]; } }

            public IntegerMaxValueRuleArgs(string propertyName, int maxValue) : base(propertyName) { this["MaxValue"] = maxValue; this["Format"] = string.Empty; }
            public IntegerMaxValueRuleArgs(IPropertyInfo propertyInfo, int maxValue) : base(propertyInfo) { this["MaxValue"] = maxValue; this["Format"] = string.Empty; }
            public IntegerMaxValueRuleArgs(string propertyName, string friendlyName, int maxValue) : base(propertyName, friendlyName) { this["MaxValue"] = maxValue; this["Format"] = string.Empty; }
        }

        #endregion

        #region MinValue / MaxValue

        /// <summary>Broken when the property is below MinValue.</summary>
        public static bool MinValue<T>(object target, RuleArgs e) where T : IComparable
        {
            T min = (T)Decoration(e, "MinValue");
            object value = PropertyReader.GetPropertyValue(target, e.PropertyName);
            if (value != null && ((T)value).CompareTo(min) < 0)
            {
                string format = Decoration(e, "Format") as string;
                e.Description = string.Format(Properties.Resources.MinValueRule, RuleArgs.GetPropertyName(e), Formatted(min, format));
                return false;
            }
            return true;
        }

        /// <summary>Broken when the property is above MaxValue.</summary>
        public static bool MaxValue<T>(object target, RuleArgs e) where T : IComparable
        {
            T max = (T)Decoration(e, "MaxValue");
            object value = PropertyReader.GetPropertyValue(target, e.PropertyName);
            if (value != null && ((T)value).CompareTo(max) > 0)
            {
                string format = Decoration(e, "Format") as string;
                e.Description = string.Format(Properties.Resources.MaxValueRule, RuleArgs.GetPropertyName(e), Formatted(max, format));
                return false;
            }
            return true;
        }

        private static string Formatted(object value, string format)
        {
            IFormattable formattable = value as IFormattable;
            if (!string.IsNullOrEmpty(format) && formattable != null)
                return formattable.ToString(format, null);
            return Convert.ToString(value);
        }

        [Serializable]
        public class MinValueRuleArgs<T> : DecoratedRuleArgs
        {
            public T MinValue { get { return (T)this["MinValue"]; } }

            public MinValueRuleArgs(string propertyName, T minValue) : base(propertyName) { this["MinValue"] = minValue; this["Format"] = string.Empty; }
            public MinValueRuleArgs(IPropertyInfo propertyInfo, T minValue) : base(propertyInfo) { this["MinValue"] = minValue; this["Format"] = string.Empty; }
            public MinValueRuleArgs(string propertyName, string friendlyName, T minValue) : base(propertyName, friendlyName) { this["MinValue"] = minValue; this["Format"] = string.Empty; }
            public MinValueRuleArgs(string propertyName, T minValue, string format) : base(propertyName) { this["MinValue"] = minValue; this["Format"] = format; }
        }

        [Serializable]
        public class MaxValueRuleArgs<T> : DecoratedRuleArgs
        {
            public T MaxValue { get { return (T)this["MaxValue"]; } }

            public MaxValueRuleArgs(string propertyName, T maxValue) : base(propertyName) { this["MaxValue"] = maxValue; this["Format"] = string.Empty; }
            public MaxValueRuleArgs(IPropertyInfo propertyInfo, T maxValue) : base(propertyInfo) { this["MaxValue"] = maxValue; this["Format"] = string.Empty; }
            public MaxValueRuleArgs(string propertyName, string friendlyName, T maxValue) : base(propertyName, friendlyName) { this["MaxValue"] = maxValue; this["Format"] = string.Empty; }
            public MaxValueRuleArgs(string propertyName, T maxValue, string format) : base(propertyName) { this["MaxValue"] = maxValue; this["Format"] = format; }
        }

        #endregion
    }
}
