/*
 * A read-only CSLA object that, when fetched through the data portal with a Criteria, runs the
 * item-limit check for one item, employee and quantity set, then exposes the resulting status and
 * its failure message through the two read-only properties.
 */
using Csla;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    public partial class IssueBin
    {
        [System.Serializable]
        private partial class ItemLimitStatusInfo : ReadOnlyBase<ItemLimitStatusInfo>
        {
            private string _failMessage;

            private ItemLimitStatus _status;

            protected override void DataPortal_Fetch(object criteria)
            {
                // Any other criteria type skips the check, leaving Status at its default value and
                // FailMessage null.
                if (criteria is Criteria)
                {
                    Criteria selectionCriteria = (Criteria)criteria;
                    _status = CheckItemLimitsStatus(selectionCriteria._itemNumber, selectionCriteria._employee, selectionCriteria._issueQty, selectionCriteria._additionalQty, selectionCriteria._additionalGroupQty, out _failMessage, selectionCriteria._returnsResetItemLimits);
                }
            }

            public string FailMessage
            {
                get { return _failMessage; }
            }

            public ItemLimitStatus Status
            {
                get { return _status; }
            }
        }
    }
}
