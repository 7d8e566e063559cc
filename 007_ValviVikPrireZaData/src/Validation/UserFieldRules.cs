using System;

using Csla.Validation;

using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.Data.Validation
{
    /// <summary>
    /// Rules for a record's user fields (User1..User6) in the given places. No user-table check is
    /// configured in this data layer yet, so these add no rule and name no dependency.
    /// </summary>
    public static class UserFieldRules
    {
        public static void AddValidationRules(object target, ValidationRules rules, UserTableInfo.context usedIn, Action<string> addDependency)
        {
        }

        /// <summary>As AddValidationRules, without a dependency callback.</summary>
        public static void AddValidationRules(object target, ValidationRules rules, UserTableInfo.context usedIn)
        {
            AddValidationRules(target, rules, usedIn, null);
        }

        /// <summary>
        /// The rule of one user field (UserFieldRuleArgs): a value is required where the field is
        /// required in the args' context; a value of a table-entry field must be a row of its user
        /// table, and a row that is inactive breaks the rule with InactiveSeverity.
        /// </summary>
        public static bool ValidateUserField(object target, RuleArgs e)
        {
            UserFieldRuleArgs args = e as UserFieldRuleArgs;
            if (args == null || args.FieldInfo == null || !args.FieldInfo.IsUsed(args.Context))
            {
                return true;
            }
            System.Reflection.PropertyInfo p = target.GetType().GetProperty(e.PropertyName);
            object value = p == null ? null : p.GetValue(target, null);
            string text = value == null ? null : value.ToString();
            if (string.IsNullOrEmpty(text))
            {
                if (args.FieldInfo.IsRequired(args.Context))
                {
                    e.Description = string.Format("{0} required", args.FieldInfo.MenuItemText);
                    return false;
                }
                return true;
            }
            if (!args.FieldInfo.IsTableEntry)
            {
                return true;
            }
            object row = args.FieldInfo.GetObject(text);
            if (row == null)
            {
                e.Description = string.Format("{0} '{1}' does not exist", args.FieldInfo.MenuItemText, text);
                return false;
            }
            IActiveRecord active = row as IActiveRecord;
            if (active != null && !active.IsActiveRecord)
            {
                e.Description = string.Format("{0} '{1}' is inactive", args.FieldInfo.MenuItemText, text);
                e.Severity = args.InactiveSeverity;
                return false;
            }
            return true;
        }

        public static void AddDynamicFilteringValidationRules(object target, ValidationRules rules, UserTableInfo.context usedIn, string keyProperty)
        {
        }
    }
}

namespace ValviVik.PrireZa.Data.Util
{
    /// <summary>Rule arguments of a user field: its UserTableInfo and the place it is checked in.</summary>
    public class UserFieldRuleArgs : RuleArgs
    {
        public UserFieldRuleArgs(string propertyName, UserTableInfo fieldInfo, UserTableInfo.context context)
            : base(propertyName)
        {
            FieldInfo = fieldInfo;
            Context = context;
            InactiveSeverity = RuleSeverity.Warning;
        }

        public UserTableInfo FieldInfo { get; private set; }

        public UserTableInfo.context Context { get; private set; }

        /// <summary>The severity of the broken rule when the row named is inactive.</summary>
        public RuleSeverity InactiveSeverity { get; set; }
    }
}
