#define PRIREZA_CORE_8_10_9
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using Csla;
using Csla.WORMapper;

using Csla.WORMapper.Util;
using DevExpress.XtraPrinting.Native;
#if !PRIREZA_CORE_8_10_9
using ValviVik.Lib.Logger;
#endif

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    public partial class IssueBin : TransactionableObject<IssueBin>, IContainsComponent<STATION>
    {
        #region Item Limit Models
        private partial class ItemsLimitStatusInfo : ReadOnlyBase<ItemsLimitStatusInfo>
        {
            private static string ParameterPlaceholders(int count)
            {
                return string.Join(",", Enumerable.Range(0, count).Select(n => "{" + n + "}"));
            }

            private static List<ItemsLimitStatus> CheckItemsLimitsStatus(List<string> itemNumber, string employee, bool returnsResetItemLimits)
            {
                List<ItemsLimitStatus> returnList = new List<ItemsLimitStatus>();
                SQLFilterBuilder filter = new SQLFilterBuilder();

                string item = string.Join(",", itemNumber.Select(x => x));
                var itemsLimitsAreRestrictions = GlobalSettingsCache.Get("Options", "ItemLimitsAreRestrictions", false);

                itemNumber.ForEach(x => returnList.Add(new ItemsLimitStatus(x)));

                if (!string.IsNullOrWhiteSpace(item) && !string.IsNullOrWhiteSpace(employee) && GlobalSettingsCache.Get("Options", "EnableItemLimits", false))
                {
                    filter.AppendFormat($"ITEMNUMBER in ({ParameterPlaceholders(itemNumber.Count)})", itemNumber.Cast<object>().ToArray());
                    filter.AppendFormat(" AND EXISTS (SELECT * FROM EMPLOYEECRAFT WHERE EMPLOYEEID={0} AND EMPLOYEECRAFT.CRAFTCODE = ITEMLIMIT.CRAFTCODE)", employee);
                    var limits = ITEMLIMIT.GetList(filter.GetFilterString(), string.Empty, filter.Parameters);

                    var currentDate = DateTimeHelper.CurrentDate;

                    if (limits.Any()) //Normal Item Limits
                    {
                        var groupItems = new HashSet<string>();

                        foreach (var x in returnList.Where(x => limits.Any(y => y.ItemNumber == x.ItemNumber)))
                        {
                            var k = limits.Where(y => y.ItemNumber == x.ItemNumber);

                            x.LimitFound = true;

                            foreach (var y in k)
                            {
                                var start = currentDate;

                                if (y.ItemLimitInterval > 1)
                                {
                                    start = start.AddDays(-(y.ItemLimitInterval.Value - 1));
                                }

                                bool isItemGroup;
                                if (y.ItemLimitOption == 1)
                                {
                                    isItemGroup = true;

                                    groupItems.Add(x.ItemNumber);
                                }
                                else
                                {
                                    isItemGroup = false;
                                }

                                x.LimitItems.Add(new ItemsLimitStatus.LimitItem(isItemGroup, start, y.ItemLimit.GetValueOrDefault()));
                            }
                        }

                        filter.Clear();

                        if (groupItems.Any())
                        {
                            filter.AppendFormat($"ItemNumber in ({ParameterPlaceholders(groupItems.Count)})", groupItems.Cast<object>().ToArray());

                            var otherItemsFromGroups = INVENTRY.GetList(filter.GetFilterString(), string.Empty, filter.Parameters);

                            otherItemsFromGroups
                                .Where(z => !string.IsNullOrWhiteSpace(z.ItemClass))
                                .GroupBy(z => z.ItemNumber)
                                .ToDictionary(g => g.Key, g => g.First().ItemClass)
                                .ForEach(x =>
                                {
                                    returnList.Where(y => y.ItemNumber == x.Key)
                                        .ForEach(y => y.ItemGroup = x.Value);
                                });
                        }

                        SQLFilterBuilder filterBuilder1 = new SQLFilterBuilder();
                        SQLFilterBuilder filterBuilder2 = new SQLFilterBuilder();
                        filterBuilder1.AppendFormat("(trans.TYPEDESCRIPTION <> 'SCRPR' AND trans.TYPEDESCRIPTION <> 'RTOPN' and trans.IssuedTo = {0}) and (", employee);
                        filterBuilder2.AppendFormat("(trans.TYPEDESCRIPTION <> 'SCRPR' AND trans.TYPEDESCRIPTION <> 'RTOPN' and trans.IssuedTo = {0}) and (", employee);

                        bool existsItemGroup = false;
                        bool existsItem = false;

                        foreach (var i in returnList.Where(x => x.LimitItems.Any()))
                        {
                            foreach (var k in i.LimitItems)
                            {
                                if (k.BInitGroup)
                                {
                                    existsItemGroup = true;
                                    filterBuilder1.AppendFormat("(inventry.ItemClass = {0} and trans.Transdate > {1}) or", i.ItemGroup, k.Start);
                                }
                                else
                                {
                                    existsItem = true;
                                    filterBuilder2.AppendFormat("(trans.Item = {0} and trans.Transdate > {1}) or", i.ItemNumber, k.Start);
                                }
                            }
                        }

                        if (existsItemGroup)
                        {
                            filterBuilder1.Remove(filterBuilder1.Length - 3, 3);
                            filterBuilder1.Append(")");

                            var transactionsItemGroup = TRANS.GetList(filterBuilder1.GetFilterString(), String.Empty, filterBuilder1.Parameters);

                            foreach (var i in returnList.Where(x => x.LimitItems.Any()))
                            {
                                foreach (var k in i.LimitItems.Where(y => y.BInitGroup))
                                {
                                    var _fltr01 = transactionsItemGroup.Where(x => x.ItemClass == i.ItemGroup &&
                                                                                   x.Transdate > k.Start);

                                    if (!returnsResetItemLimits)
                                    {
                                        _fltr01 = _fltr01.Where(x => x.Quantity > 0);
                                    }

                                    var transSum = _fltr01.Sum(x => x.Quantity);
                                    if (transSum + 1 > k.ItemLimit)
                                    {
                                        i.Ok = false;
                                        i.Status = ItemLimitStatus.Exceeded;

                                        if (itemsLimitsAreRestrictions)
                                        {
                                            break;
                                        }
                                        else continue;

                                    }
                                    else
                                    {
                                        i.Ok = true;
                                        i.Status = ItemLimitStatus.Allowed;

                                        if (itemsLimitsAreRestrictions)
                                        {
                                            continue;
                                        }
                                        else break;
                                    }
                                }
                            }
                        }

                        if (existsItem)
                        {
                            filterBuilder2.Remove(filterBuilder2.Length - 3, 3);
                            filterBuilder2.Append(")");

                            var transactionsItem = TRANS.GetList(filterBuilder2.GetFilterString(), String.Empty, filterBuilder2.Parameters);

                            foreach (var i in returnList.Where(x => x.LimitItems.Any()))
                            {
                                foreach (var k in i.LimitItems.Where(y => !y.BInitGroup))
                                {
                                    var _fltr02 = transactionsItem.Where(x => x.Item == i.ItemNumber &&
                                                                                   x.Transdate > k.Start);
                                    
                                    if (!returnsResetItemLimits)
                                    {
                                        _fltr02 = _fltr02.Where(x => x.Quantity > 0);
                                    }

                                    var transSum = _fltr02.Sum(x => x.Quantity);
                                    
                                    if (transSum + 1 > k.ItemLimit)
                                    {
                                        i.Ok = false;
                                        i.Status = ItemLimitStatus.Exceeded;

                                        if (itemsLimitsAreRestrictions)
                                        {
                                            break;
                                        }
                                        else continue;
                                    }
                                    else
                                    {
                                        i.Ok = true;
                                        i.Status = ItemLimitStatus.Allowed;

                                        if (itemsLimitsAreRestrictions)
                                        {
                                            continue;
                                        }
                                        else break;
                                    }
                                }
                            }
                        }
                    }

                    var itemsWithLimits = new HashSet<string>(returnList.Where(x => !x.LimitItems.Any() || (itemsLimitsAreRestrictions && x.Ok)).Select(y => y.ItemNumber));

                    filter.Clear();
                    if (itemsWithLimits.Any())
                    {
                        filter.AppendFormat($"ITEMNUMBER in ({ParameterPlaceholders(itemsWithLimits.Count)})", itemsWithLimits.Cast<object>().ToArray());

                        if (GlobalSettingsCache.EnableSiteFiltering)
                        {
                            var siteId = SiteProfile.GetSiteIDForCrib(Crib.CurrentCribNo);
                            filter.AppendFormat(" and siteid = {0}", siteId);
                        }

                        filter.AppendFormat(" AND EXISTS (SELECT * FROM EMPLOYEECRAFT WHERE EMPLOYEEID={0} AND EMPLOYEECRAFT.CRAFTCODE = VGRPITEMLIMIT.CRAFTCODE)", employee);

                        var groupLimits =  VGrpItemLimit.GetList(filter.GetFilterString(),string.Empty, filter.Parameters) ;
                   
                        if (groupLimits.Any()) //Group Item Limits
                        {
                            foreach (var groupMatched in returnList.Where(x => groupLimits.Any(y => y.ItemNumber == x.ItemNumber)))
                            {
                                groupMatched.LimitFound = true;

                                var innerGroup = groupLimits.Where(y => y.ItemNumber == groupMatched.ItemNumber);

                                foreach (var limit in innerGroup)
                                {
                                    var start = currentDate;

                                    if (limit.ItemLimitInterval > 1)
                                    {
                                        start = start.AddDays(-(limit.ItemLimitInterval.Value - 1));
                                    }

                                    groupMatched.GroupLimitItems.Add(new ItemsLimitStatus.LimitItem(start, limit.ItemLimitGrpNo, limit.ItemLimit.GetValueOrDefault()));
                                }
                            }

                            filter.Clear();

                            filter.AppendFormat("(trans.TYPEDESCRIPTION <> 'SCRPR' AND trans.TYPEDESCRIPTION <> 'RTOPN' and trans.IssuedTo = {0}) and ", employee);
                            
                            filter.Append("(");

                            bool existsItemGroup = false;

                            foreach (var i in returnList.Where(x => x.GroupLimitItems.Any()))
                            {
                                foreach (var k in i.GroupLimitItems)
                                {
                                    existsItemGroup = true;
                                    filter.AppendFormat("(ITEMLIMITGRPEXT.ITEMLIMITGRPNO = {0} and trans.Transdate > {1}) or", k.GroupNumber, k.Start);
                                }
                            }

                            filter.Remove(filter.Length - 3, 3);
                            filter.Append(")");

                            if (existsItemGroup)
                            {
                                var transLimitedGroup = TransGroupLimits.GetList(filter.GetFilterString(), string.Empty, filter.Parameters);

                                foreach (var i in returnList.Where(x => x.GroupLimitItems.Any()))
                                {
                                    foreach (var k in i.GroupLimitItems)
                                    {
                                        var groupTrans = transLimitedGroup.Where(x => x.ItemLimitGrpNo == k.GroupNumber &&
                                                                                      x.TransDate > k.Start);

                                        if (!returnsResetItemLimits)
                                        {
                                            groupTrans = groupTrans.Where(x => x.Quantity > 0);
                                        }

                                        if (groupTrans.Sum(x => x.Quantity) + 1 > k.ItemLimit)
                                        {
                                            i.Ok = false;
                                            i.Status = ItemLimitStatus.Exceeded;

                                            if (itemsLimitsAreRestrictions)
                                            {
                                                break;
                                            }
                                            else continue;
                                        }
                                        else
                                        {
                                            i.Ok = true;
                                            i.Status = ItemLimitStatus.Allowed;

                                            if (itemsLimitsAreRestrictions)
                                            {
                                                continue;
                                            }
                                            else break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (returnList.Any(x => x.LimitFound == false)) //Legacy Item Limits
                    {
                        if (itemsLimitsAreRestrictions)
                        {
                            returnList.Where(x => x.LimitFound == false)
                                      .ForEach(x => x.Ok = true);
                        }
                        else
                        {
                            List<string> itemsThatCanBeEntered;

                            if (LegacyItemLimits(returnList.Where(x => x.LimitFound == false).Select(x => x.ItemNumber).ToList(), out itemsThatCanBeEntered))
                            {
                                returnList.Where(x => x.LimitFound == false && itemsThatCanBeEntered.Contains(x.ItemNumber))
                                          .ForEach(x => x.Ok = true);
                            }

                            var useLegacyItemLimits = GlobalSettingsCache.Get("Options", "EnableLegacyItemLimits", false);

                            if (useLegacyItemLimits && EmployeeCraft.Count("EMPLOYEEID={0}", employee) > 0)
                            {
                                returnList.Where(x => x.LimitFound == false)
                                    .ForEach(x => x.Ok = true);
                            }

                            if (returnList.Any(x => x.Ok == false && x.LimitFound == false) &&  GlobalSettingsCache.EnableSiteFiltering)
                            {
                                var cribInfo = Crib.CurrentCrib;

                                if (cribInfo != null)
                                {
                                    var useParentSiteItemLimit = returnList.Where(x => x.Ok == false && x.LimitFound == false)
                                        .Select(x => x.ItemNumber).ToList();
                                    
                                    filter.Clear();
                                    filter.AppendFormat($"ITEMNUMBER in ({ParameterPlaceholders(useParentSiteItemLimit.Count)})", useParentSiteItemLimit.Cast<object>().ToArray());
                                    filter.Append(" and exists (select * from employee inner join EmployeeCraft on ID = EMPLOYEEID WHERE ITEMLIMIT.CRAFTCODE=EMPLOYEECRAFT.CRAFTCODE");
                                    
                                    if (String.IsNullOrWhiteSpace(cribInfo.SiteProfile.ParentSiteID))
                                    {
                                        filter.AppendFormat(" and employeesiteId = {0})", cribInfo.SiteID);
                                    }
                                    else
                                    {
                                        filter.AppendFormat(" and (employeesiteid = {0} or employeesiteid = {1}))", cribInfo.SiteID, cribInfo.SiteProfile.ParentSiteID);
                                    }
                                    
                                    var anyLimit = ITEMLIMIT.GetList(filter.GetFilterString(),string.Empty, filter.Parameters).Select(x => x.ItemNumber);

                                    returnList.Where(x => x.Ok == false && x.LimitFound == false && !anyLimit.Contains(x.ItemNumber))
                                              .ForEach(x => x.Ok = true);

                                }
                            }
                        }
                    }

                    returnList.Where(x => x.Status == ItemLimitStatus.Allowed)
                              .ForEach(x => x.ErrorCode = (int)IssueBins.ResultCount);

                    returnList.Where(x => x.Status == ItemLimitStatus.WarningOnly)
                              .ForEach(x => x.ErrorCode = (int)IssueBins.ItemLimitExceededDispatchError);
                }

                return returnList;
            }
        }
        #endregion
    }
}
