using System;
using System.Text;
using Csla.Validation;
using DevExpress.XtraEditors.DXErrorProvider;

namespace PrireZa.ImportManager.Data
{
    /// <summary>
    /// Fills a DXErrorProvider ErrorInfo from an object's broken rules (TransactionableObject's
    /// IDXDataErrorInfo members): the descriptions of the rules broken for one property, or for
    /// the whole object, with the kind of the most severe of them.
    /// </summary>
    public static class DXDataErrorInfo
    {
        public static void GetPropertyError(BrokenRulesCollection rules, string propertyName, ErrorInfo info)
        {
            Fill(rules, propertyName, info);
        }

        public static void GetError(BrokenRulesCollection rules, ErrorInfo info)
        {
            Fill(rules, null, info);
        }

        private static void Fill(BrokenRulesCollection rules, string propertyName, ErrorInfo info)
        {
            if (info == null) return;
            StringBuilder text = new StringBuilder();
            ErrorType type = ErrorType.None;
            if (rules != null)
            {
                foreach (BrokenRule rule in rules)
                {
                    if (propertyName != null && !string.Equals(rule.Property, propertyName, StringComparison.Ordinal))
                        continue;
                    if (text.Length > 0) text.Append(Environment.NewLine);
                    text.Append(rule.Description);
                    ErrorType t = ToErrorType(rule.Severity);
                    if (t > type) type = t;
                }
            }
            info.ErrorText = text.ToString();
            info.ErrorType = type;
        }

        private static ErrorType ToErrorType(RuleSeverity severity)
        {
            switch (severity)
            {
                case RuleSeverity.Error: return ErrorType.Critical;
                case RuleSeverity.Warning: return ErrorType.Warning;
                default: return ErrorType.Information;
            }
        }
    }
}
