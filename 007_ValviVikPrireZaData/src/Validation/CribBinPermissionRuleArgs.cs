using System;

using Csla.Validation;

namespace ValviVik.PrireZa.Data.Validation
{
    /// <summary>
    /// Arguments of a rule that requires the current user to hold a function (permission) on the
    /// crib of the crib bin held by the property.
    /// </summary>
    public class CribBinPermissionRuleArgs : RuleArgs
    {
        private string _functionName;

        public CribBinPermissionRuleArgs(string propertyName, string functionName)
            : base(propertyName)
        {
            _functionName = functionName;
        }

        /// <summary>
        /// The security function name ("Transaction:Issue Items", ...) the rule checks.
        /// </summary>
        public string FunctionName
        {
            get { return _functionName; }
        }

        public override string ToString()
        {
            return base.ToString() + "?functionName=" + _functionName;
        }
    }
}
