using System;

namespace ValviVik.PrireZa.BOL.Filtering
{
    /// <summary>
    /// Represents a date operand that allows the creation of criterion where the date is dependant 
    /// on a specific date, such as the current date, tomorrow, next week, ect. 
    /// In a filtering UI template, this class provides a means to select from the preset date options, 
    /// such as "Today", "This Week", "Next Month", instead requiring for you to specify a static date. 
    /// 
    /// Use the GetDate() method to get the date that is dependant on these option values.
    /// </summary>
    public class RelativeDateOperand : DevExpress.Data.Filtering.CriteriaOperator
    {
        /// <summary>
        /// Indicates whether this date is past(Before), Current(Now), or Future(Next).
        /// </summary>
        public RelativeDateTense DateTense { get; set; }
        
        /// <summary>
        /// Represents the time span that the DateSpanValue belongs to.
        /// </summary>
        public RelativeDateSpan DateSpan { get; set; }

        /// <summary>
        /// Represents some number of a given time span (days, months, weeks, years)
        /// The number that will be added to relative to the DateTense value
        /// </summary>
        public int DateSpanValue { get; set; }

        /// <summary>
        /// Gets the calculated date from this object's current values
        /// If the tense is past, a negative value will be added to the current date.
        /// 
        /// -- DateSpanValue -- should always be a positive integer --
        /// </summary>
        /// <returns>The calculated date from the current values</returns>
        public DateTime GetDate()
        {
            // The result keeps whatever time of day DateTimeHelper.CurrentDate carries. Both
            // tenses other than Past add the value unchanged.
            DateTime currentDate = Csla.WORMapper.Util.DateTimeHelper.CurrentDate;

            int spanValue = DateSpanValue;

            if (DateTense == RelativeDateTense.Past)
            {
                // With Past, 3 weeks becomes -3 and gives 21 days back. A negative DateSpanValue
                // would flip the direction, so the value is expected to be positive.
                spanValue = -spanValue;
            }

            switch (DateSpan) {
                case RelativeDateSpan.Days:
                    // Days and Weeks move by exact days, for example 2 weeks forward adds 14 days.
                    return currentDate.AddDays(spanValue);
                case RelativeDateSpan.Months:
                    // AddMonths clamps to the end of the month, so one month after January 31
                    // gives the last day of February.
                    return currentDate.AddMonths(spanValue);
                case RelativeDateSpan.Weeks:
                    return currentDate.AddDays(7 * spanValue);
                case RelativeDateSpan.Years:
                    return currentDate.AddYears(spanValue);
                default:
                    // Any span that is not handled here returns the current date unchanged, no
                    // matter what DateSpanValue is.
                    return currentDate;
            }
        }

        #region Command Implementation of CriteriaOperator

        /// <summary>
        /// Visiting this operand with a criteria visitor is not supported.
        /// </summary>
        /// <typeparam name="T">Return type of the visitor</typeparam>
        /// <param name="visitor">Query Visitor that will parse this query</param>
        /// <returns></returns>
        public override T Accept<T>(DevExpress.Data.Filtering.ICriteriaVisitor<T> visitor)
        {
            // Any visitor-based processing of a criteria tree that contains this operand throws,
            // so it must be replaced with a concrete date beforehand.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Non-generic version of the Accept command above.
        /// </summary>
        /// <param name="visitor"></param>
        public override void Accept(DevExpress.Data.Filtering.ICriteriaVisitor visitor)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Copying this operand is not supported.
        /// </summary>
        /// <returns></returns>
        protected override DevExpress.Data.Filtering.CriteriaOperator CloneCommon()
        {
            // Because cloning throws, any operation that copies the criteria tree will also fail
            // while this operand is still in it.
            throw new System.NotSupportedException();
        }
        #endregion
    }//END OF CLASS---------
}//END OF NAMESPACE------
