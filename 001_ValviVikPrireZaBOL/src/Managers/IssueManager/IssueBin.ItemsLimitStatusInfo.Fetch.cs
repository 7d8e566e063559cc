/*
 * Loads a read-only list of item numbers whose limit check reports any status other than None,
 * using the item numbers, employee and reset flag carried in the fetch criteria.
 */
using System;
using System.Linq;
using System.Data;
using Csla;
using Csla.Data;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers.IssueManager;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    public partial class IssueBin : TransactionableObject<IssueBin>, IContainsComponent<STATION>
    {
        #region private helper classes
        [Serializable]
        private partial class ItemsLimitStatusInfo : ReadOnlyBase<ItemsLimitStatusInfo>
        {
            #region Data access

            protected override void DataPortal_Fetch(object criteria)
            {
                // Any exception from the limit check is passed on to the caller, leaving restrictedItems
                // unassigned by this fetch.
                try
                {
                    // Null or criteria of any other type skips the check without error, so
                    // restrictedItems keeps its prior value.
                    if (criteria is Criteria)
                    {
                        var crit = criteria as Criteria;
                        var resStatus = CheckItemsLimitsStatus(crit.itemNumbers, crit._employee, crit.returnsResetItemLimits);
                        // Order of the check's results is kept; for statuses A=None and B=reached,
                        // the list is [B], and no input items give an empty list.
                        this.restrictedItems = resStatus.Where(x => x.Status != LimitReachedType.None).Select(x => x.ItemNumber).ToList();
                    }
                }
                catch (Exception) { throw; }
            }

            #endregion
        }
        #endregion
    }
}
