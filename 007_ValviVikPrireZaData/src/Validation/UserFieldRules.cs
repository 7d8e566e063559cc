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

        public static void AddDynamicFilteringValidationRules(object target, ValidationRules rules, UserTableInfo.context usedIn, string keyProperty)
        {
        }
    }
}
