/*
 * Decides whether issuing a quantity of an item to an employee stays within configured item
 * limits. CheckItemLimitsStatus checks per-item limits tied to the employee's crafts first, then
 * limit groups, then rules for when no limit applies. The ItemLimitsAreRestrictions option changes
 * those steps from "the first passing limit allows" to "every limit must pass". Usage is summed
 * from TRANS rows inside each limit's day window. The status is returned, and a formatted reason
 * goes out through failMessage. Nothing is checked unless item limits are enabled and both item
 * and employee are non-empty.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;
using Csla;
using Csla.Data;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using Csla.Serialization;
using Csla.WORMapper;
using Csla.WORMapper.Util;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    public partial class IssueBin
    {
        public enum ItemLimitStatus { Allowed, Exceeded, NoMatchingCraft, WarningOnly };
        

        private partial class ItemLimitStatusInfo : ReadOnlyBase<ItemLimitStatusInfo>
        {

            /// <summary>
            /// Carries the same six inputs as CheckItemLimitsStatus in one serializable object.
            /// </summary>
            [Serializable]
            public class Criteria
            {
                public string _itemNumber;
                public string _employee;
                public int _issueQty;
                public int _additionalQty;
                public int _additionalGroupQty;
                public bool _returnsResetItemLimits;

                public Criteria(string itemNumber, string employee, int issueQty, int additionalQty, int additionalGroupQty, bool returnsResetItemLimits)
                {
                    _itemNumber = itemNumber;
                    _employee = employee;
                    _issueQty = issueQty;
                    _additionalQty = additionalQty;
                    _additionalGroupQty = additionalGroupQty;
                    _returnsResetItemLimits = returnsResetItemLimits;
                }
            }

            /// <summary>
            /// issueQty is the amount being issued now. additionalQty is added on top in per-item
            /// checks, and additionalGroupQty in item-class and group checks. When
            /// returnsResetItemLimits is false, negative rows stop lowering the usage sums.
            /// </summary>
            public static ItemLimitStatus CheckItemLimitsStatus(string itemNumber, string employee, int issueQty, int additionalQty, int additionalGroupQty, out string failMessage, bool returnsResetItemLimits = true)
            {
                failMessage = string.Empty;
                bool foundMatch = true;
                ItemLimitStatus status = ItemLimitStatus.Allowed;
                // Caches the item's class so INVENTRY is read at most once across all limits in
                // the loop.
                bool fetchedClass = false;
                string itemClass = string.Empty;

                // When limits are disabled or either input is empty, Allowed is returned with an
                // empty failMessage.
                if (!string.IsNullOrEmpty(itemNumber) && !string.IsNullOrEmpty(employee) && GlobalSettingsCache.Get("Options", "EnableItemLimits", false))
                {
                    // This is appended to every usage query. With it, only rows with a quantity
                    // above zero are summed, so returned quantities no longer reduce usage.
                    string returnsExcluded = returnsResetItemLimits ? "" : " and quantity > '0'";

                    // From here on, foundMatch means that some step allowed the issue. It must end
                    // up true for the final result to be forced to Allowed.
                    foundMatch = false;
                    bool foundItemLimit = false;
                    //From these two lists, find limits that apply to this bin 
                    WORMapperReadOnlyListBase<ITEMLIMIT> itemLimits = ITEMLIMIT.GetReadOnlyList("ITEMNUMBER={0} AND EXISTS (SELECT * FROM EMPLOYEECRAFT WHERE EMPLOYEEID={1} AND EMPLOYEECRAFT.CRAFTCODE = ITEMLIMIT.CRAFTCODE)",
                        string.Empty, itemNumber, employee);

                    // Only limits whose craft code is one of this employee's crafts were fetched,
                    // so an empty list means no per-item limit applies to this employee.
                    if (itemLimits.Count > 0)
                    {
                        //For each item limit you find figure out if this bin exceeds it.
                        foundItemLimit = true;
                        int itemLimitTotal;
                        int totalWithNewIssued;
                        foreach (ITEMLIMIT itemLimit in itemLimits)
                        {
                            //Start date is always today's date unless a cycle is specified.
                            DateTime startDate = DateTimeHelper.CurrentDate;

                            //If cycle is specified then set start date back from today according to the cycle
                            if (itemLimit.ItemLimitInterval.GetValueOrDefault() > 1)
                            {
                                //Back off a cycle of days from now
                                int cycleStart = -(itemLimit.ItemLimitInterval.Value - 1);
                                // Example: an interval of 7 moves the start back 6 days, while an
                                // interval of 0 or 1 keeps today.
                                startDate = startDate.AddDays(cycleStart);
                            }
                            //Find usage by item class if specified
                            int itemLimitUsageQty = 0;
                            // Option 1 triggers the one-time class lookup. Other nonzero options
                            // only use a class that an earlier option-1 limit already fetched.
                            if (itemLimit.ItemLimitOption.GetValueOrDefault(0) == 1 && !fetchedClass)
                            {
                                itemClass = INVENTRY.GetField<string>("ITEMCLASS", itemNumber);
                                fetchedClass = true;
                            }
                            // Any nonzero option with a known class sums usage over every item in
                            // that class. Otherwise usage falls back to this item number alone.
                            if (itemLimit.ItemLimitOption.GetValueOrDefault(0) != 0 && !string.IsNullOrEmpty(itemClass))
                            {
                                itemLimitUsageQty = (int)SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT SUM(QUANTITY) FROM TRANS LEFT JOIN INVENTRY ON TRANS.ITEM=INVENTRY.ITEMNUMBER " +
                                    "WHERE ISSUEDTO={0} AND ITEMCLASS={1} AND TRANSDATE > {2} AND TYPEDESCRIPTION <> 'SCRPR' AND TYPEDESCRIPTION <> 'RTOPN' " + returnsExcluded,
                                    employee,
                                    itemClass,
                                    startDate);

                                //What about the new issue if any?
                                itemLimitTotal = issueQty + additionalGroupQty;
                                totalWithNewIssued = itemLimitUsageQty + additionalGroupQty;

                            }
                            else
                            {
                                //Find usage by item number
                                itemLimitUsageQty = TRANS.Sum<int>
                                ("quantity", "ISSUEDTO={0} AND ITEM={1} AND TRANSDATE > {2} AND TYPEDESCRIPTION <> 'SCRPR' AND TYPEDESCRIPTION <> 'RTOPN' " + returnsExcluded,
                                employee,
                                itemNumber,
                                startDate);
                                // itemLimitTotal is the new amount added to past usage for the
                                // comparison. totalWithNewIssued is only shown in the message.
                                itemLimitTotal = issueQty + additionalQty;
                                totalWithNewIssued = itemLimitUsageQty + additionalQty;
                            }

                            //Is already issued + new issue more than the limit?
                            if (itemLimitUsageQty + itemLimitTotal > itemLimit.ItemLimit.GetValueOrDefault(0))
                            {
                                // Example: usage 3, issueQty 2 and additionalQty 1 against a limit
                                // of 5 gives 3 + 3 = 6 > 5, which is exceeded. A missing limit
                                // counts as 0, so any positive total exceeds it.
                                status = ItemLimitStatus.Exceeded;

                                // Each exceeded limit overwrites failMessage, so it describes the
                                // last one checked. The final argument is today plus the interval,
                                // in the current culture's short date form.
                                failMessage = string.Format(Properties.Resources.IDS_ISSUEOFITEMSSWOULDEXCEEDSLIMITOFDPERDDAYSFOREMPLOYEES, itemNumber, itemLimit.CraftCode
                                    , itemLimit.ItemLimit.GetValueOrDefault(), itemLimit.ItemLimitInterval.GetValueOrDefault(), employee, totalWithNewIssued, itemLimit.ItemLimitInterval.GetValueOrDefault(),
                                    DateTimeHelper.Now.AddDays(itemLimit.ItemLimitInterval.GetValueOrDefault())
                                        .ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern));
                                // In restriction mode, one exceeded limit ends the loop.
                                // foundMatch stays false, so Exceeded survives to the end.
                                if (GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false))
                                {
                                    foundMatch = false;
                                    break;
                                }
                            }
                            else
                            {
                                // Outside restriction mode, the first limit that is not exceeded
                                // allows the issue and ends the loop. failMessage from an earlier
                                // exceeded limit is kept. In restriction mode the loop continues,
                                // and a later exceeded limit can still reverse this.
                                status = ItemLimitStatus.Allowed;
                                foundMatch = true;
                                if (!GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false))
                                    break;
                            }


                        }
                    }

                    // Group limits are checked when no per-item limit matched the employee, or in
                    // restriction mode when every per-item limit passed. In that case a group can
                    // still turn the pass into Exceeded.
                    if (!foundItemLimit || (foundMatch && GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false)))
                    {
                        SQLFilterBuilder criteria = new SQLFilterBuilder();
                        criteria.AppendFormat("ITEMNUMBER={0}", itemNumber);

                        // With site filtering, only groups for the current crib's site are
                        // considered.
                        if (GlobalSettingsCache.EnableSiteFiltering)
                        {
                            string siteID = SiteProfile.GetSiteIDForCrib(Crib.CurrentCribNo);
                            criteria.AppendFormat(" AND SITEID={0}", siteID);
                        }

                        criteria.AppendFormat(" AND EXISTS (SELECT * FROM EMPLOYEECRAFT WHERE EMPLOYEEID={0} AND EMPLOYEECRAFT.CRAFTCODE = VGRPITEMLIMIT.CRAFTCODE)", employee);
                        // Groups are also limited to the employee's crafts, just as per-item
                        // limits are.
                        var itemLimitGroups = VGrpItemLimit.GetList(criteria.GetFilterString(), string.Empty, criteria.Parameters);
                        
                        if (itemLimitGroups.Count > 0)
                        {
                            //For each item limit you find figure out if this bin exceeds it.
                            foundItemLimit = true;
                            int itemLimitTotal;
                            int totalWithNewIssued;
                            foreach (VGrpItemLimit itemLimit in itemLimitGroups)
                            {
                                //Start date is always today's date unless a cycle is specified.
                                DateTime startDate = DateTimeHelper.CurrentDate;

                                //If cycle is specified then set start date back from today according to the cycle
                                if (itemLimit.ItemLimitInterval.GetValueOrDefault() > 1)
                                {
                                    //Back off a cycle of days from now
                                    int cycleStart = -(itemLimit.ItemLimitInterval.Value - 1);
                                    startDate = startDate.AddDays(cycleStart);
                                }

                                //Find usage by item limit group
                                int itemLimitUsageQty = (int)SQLCommandScalarParamsEx<int>.ExecuteScalar("SELECT SUM(QUANTITY) FROM TRANS INNER JOIN ITEMLIMITGRPEXT ON TRANS.ITEM=ITEMLIMITGRPEXT.ITEMNUMBER " +
                                    "WHERE ISSUEDTO={0} AND ITEMLIMITGRPNO={1} AND TRANSDATE > {2} AND TYPEDESCRIPTION <> 'SCRPR' AND TYPEDESCRIPTION <> 'RTOPN' " + returnsExcluded,
                                    employee,
                                    itemLimit.ItemLimitGrpNo,
                                    startDate);

                                //What about the new issue if any? Add to calculation
                                itemLimitTotal = issueQty + additionalGroupQty;
                                // Group usage sums transactions for every item in the group. The
                                // pending amount uses additionalGroupQty, and the comparison below
                                // works like the per-item one.
                                totalWithNewIssued = itemLimitUsageQty + additionalGroupQty;

                                //Is already issued + new issue more than the limit?
                                if (itemLimitUsageQty + itemLimitTotal > itemLimit.ItemLimit.GetValueOrDefault(0))
                                {
                                    status = ItemLimitStatus.Exceeded;

                                    // Unlike the per-item message, no date argument is passed
                                    // here.
                                    failMessage = string.Format(Properties.Resources.IDS_ISSUEOFITEMSSWOULDEXCEEDSLIMITOFDPERDDAYSFOREMPLOYEES, itemNumber, itemLimit.CraftCode
                                        , itemLimit.ItemLimit.GetValueOrDefault(), itemLimit.ItemLimitInterval.GetValueOrDefault(), employee, totalWithNewIssued, itemLimit.ItemLimitInterval.GetValueOrDefault());
                                    if (GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false))
                                    {
                                        foundMatch = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    status = ItemLimitStatus.Allowed;
                                    foundMatch = true;
                                    // Outside restriction mode, the first group limit that is not
                                    // exceeded ends the loop.
                                    if (!GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false))
                                        break;
                                }
                            }
                        }
                    }

                    // Reached only when neither per-item nor group limits matched the employee's
                    // crafts. This decides whether that absence allows the issue.
                    if (!foundItemLimit)
                    {
                        // In restriction mode, having no applicable limit means no restriction.
                        if (GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false))
                        {
                            foundMatch = true;
                        }
                        else if (ITEMLIMIT.Count("ITEMNUMBER = {0}", itemNumber) == 0)
                        {
                            // An item with no ITEMLIMIT rows at all is unrestricted.
                            foundMatch = true;
                        }
                        else if (GlobalSettingsCache.Get("Options", "EnableLegacyItemLimits", false) && EmployeeCraft.Count("EMPLOYEEID={0}", employee) > 0)
                        {
                            // With legacy limits on, an employee who has at least one craft is let
                            // through.
                            foundMatch = true;
                        }
                        else
                        {
                            //RFC2160: History changes: No limit but one defined with site limit
                            //Are there item limits that don't match the employee sites?
                            //Is there an item limit with no craft that belongs to another site?
                            if (GlobalSettingsCache.EnableSiteFiltering)
                            {
                                Crib crib = Crib.CurrentCrib;
                                if (crib != null)
                                {
                                    // Looks for a limit on this item whose craft is held by an
                                    // employee of the crib's site, or of its parent site when one
                                    // is set. Finding none allows the issue. Finding one leaves
                                    // foundMatch false.
                                    SQLFilterBuilder filter = new SQLFilterBuilder("ITEMNUMBER={0} AND EXISTS (SELECT * FROM EMPLOYEE INNER JOIN EmployeeCraft ON ID=EMPLOYEEID WHERE ITEMLIMIT.CRAFTCODE=EMPLOYEECRAFT.CRAFTCODE ", itemNumber);
                                    if (string.IsNullOrEmpty(crib.SiteProfile.ParentSiteID))
                                        filter.AppendFormat("AND EMPLOYEESITEID={0})", crib.SiteID);
                                    else
                                        filter.AppendFormat("AND (EMPLOYEESITEID={0} OR EMPLOYEESITEID={1}))", crib.SiteID, crib.SiteProfile.ParentSiteID);
                                    var limit = ITEMLIMIT.GetFirst(filter.GetFilterString(), string.Empty, filter.Parameters);
                                    if (limit == null) //Didn't find any - which is good
                                        foundMatch = true;                                    
                                }
                            }
                            if (!foundMatch)
                            {
                                // The item carries limits, but none of them is for a craft this
                                // employee holds.
                                status = ItemLimitStatus.NoMatchingCraft;
                                failMessage =
                                    string.Format(
                                        Properties.Resources
                                            .IDS_ITEMSISLIMITEDBYQUANTITYANDNOLIMITHASBEENASSIGENEDFOREMPLOYEEFORS,
                                        itemNumber, employee);
                            }

                        }
                    }
                    if (foundMatch)
                    {
                        // failMessage is not cleared here, so Allowed can be returned alongside
                        // text from an earlier exceeded limit.
                        status = ItemLimitStatus.Allowed;
                    }
                }
                return status;
            }
        }
    }
}
