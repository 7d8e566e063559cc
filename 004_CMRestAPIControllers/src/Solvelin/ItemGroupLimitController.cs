/*
 * Exposes endpoints that create or update an item limit group, keyed by group name and site ID,
 * and that delete one. The POST handler loads or creates the group and copies the header fields.
 * It then reconciles two child lists against the request: item numbers and per-craft-code limits.
 * For each list it sorts the existing and requested entries and passes them to a SimpleMergeEngine
 * subclass nested here, which sorts the differences into Added, Removed and, for limits, Modified.
 * The handler applies those lists to the group's child collections and saves the group. The DELETE
 * handler marks the matching group deleted and saves it.
 */
using CMRestAPI.Filters.Solvelin;
using CMRestAPI.Models.Solvelin;
using CMRestBase;
using Csla;
using Csla.Security;
using Newtonsoft.Json;
using Swashbuckle.Swagger.Annotations;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Results;
using System.Web.Security;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;
using WOR = Csla.WORMapper;

namespace CMRestAPI.Controllers.Solvelin
{
    /// <summary>
    /// REST service controller to manage items
    /// </summary>
    [SolvelinAuthorization]
    [SwaggerOperationFilter(typeof(SolvelinAPIKeyParameter))]
    [RoutePrefix("api/v1")]
    public class ItemGroupLimitController : BaseController
    {
       

        /// <summary>
        /// Adds a new item limit group
        /// </summary>
        /// <param name="itemlimitGroupModel">ItemLimitGroupModel object</param>
        /// <returns>ItemLimitGroup object</returns>
        [Route("solvelin/itemlimitgroup/")]
        [HttpPost]
        public IHttpActionResult AddItemLimitGroup(ItemLimitGroupModel itemlimitGroupModel)
        {
            // Lookup is by the pair GRPNAME and SITEID, so posting an existing name at the same
            // site updates that group instead of adding a second one, while the same name at
            // another site yields a separate group.
            var newObject = WOR.WORMapperBusinessBase<ItemLimitGrp>.GetFirst("GRPNAME={0} AND SITEID={1}", string.Empty, itemlimitGroupModel.GroupName, itemlimitGroupModel.SiteID);
            if (newObject == null)
            {
                newObject = WOR.WORMapperBusinessBase<ItemLimitGrp>.Create();
            }

            newObject.SiteID = itemlimitGroupModel.SiteID;
            newObject.GrpName = itemlimitGroupModel.GroupName;
            newObject.GrpDescription = itemlimitGroupModel.GroupDescription;
            newObject.GrpComments = itemlimitGroupModel.GroupComments;
            newObject.GrpInactive = itemlimitGroupModel.GroupInactive;

            // A newly created group is saved before its child lists are touched, while an existing
            // group is saved only at the end. CSLA's Save returns a new object, which is why the
            // result replaces newObject.
            if (newObject.IsNew)
                newObject = newObject.Save();

            // Existing item numbers are sorted so both sides reach the merge engine in the order
            // the comparer below uses.
            var currentItemList=newObject.ItemLimitGrpExtList.Select(x=>x.ItemNumber).ToList().OrderBy(x=>x);

            var requestedItemList = itemlimitGroupModel.ItemNumbers.OrderBy(x => x);

            // Existing items are the left side and requested items the right side. Example:
            // existing A, B and requested B, C gives Added = C and Removed = A, and B matches and
            // is left alone.
            var itemMergeEngine = SimpleMergeEngine<string, string>.CreateMergeEngine<ItemListMerger>(
                currentItemList,
                requestedItemList,
                (x, y) => { return x.CompareTo(y); },
                (x, y) => { x.Equals(y, StringComparison.OrdinalIgnoreCase); }
                );

            itemMergeEngine.DoMerge();

            // Each added item becomes a new child row carrying the group's ItemLimitGrpNo.
            foreach (string newItem in itemMergeEngine.Added)
            {
                var newLimitGroupExt = WOR.WORMapperBusinessBase<ItemLimitGrpExt>.Create();
                newLimitGroupExt.ItemNumber = newItem;
                newLimitGroupExt.ItemLimitGrpNo = newObject.ItemLimitGrpNo;
                newObject.ItemLimitGrpExtList.Add(newLimitGroupExt);
            }
            foreach (string deletedItem in itemMergeEngine.Removed)
            {                
                // The item to remove is found case-insensitively, and a name with no match is
                // skipped rather than raising an error.
                var itemToRemove=newObject.ItemLimitGrpExtList.FirstOrDefault(x => x.ItemNumber.Equals(deletedItem, StringComparison.OrdinalIgnoreCase));
                if (itemToRemove != null)
                {                
                  newObject.ItemLimitGrpExtList.Remove(itemToRemove);
                }                              
            }

            // Limits are matched by craft code, compared in upper case so that codes differing
            // only in case count as the same limit.
            var limitMergeEngine = SimpleMergeEngine<ItemLimitGrpLimit, ItemLimitGroupLimitModel>.CreateMergeEngine<ItemLimitListMerger>(
                              newObject.ItemLimitGrpLimitList.OrderBy(x => x.CraftCode),
                              itemlimitGroupModel.Limits.OrderBy(x => x.CraftCode),
                              (x, y) => { return x.CraftCode.ToUpper().CompareTo(y.CraftCode.ToUpper()); },
                              (x, y) => { x.CraftCode.ToUpper().Equals(y.CraftCode.ToUpper()); }
                              );

            limitMergeEngine.DoMerge();

            foreach (ItemLimitGroupLimitModel added in limitMergeEngine.Added)
            {
                //make sure the craft code is created first
                if (WOR.WORMapperBusinessBase<CraftCode>.Get(added.CraftCode) == null)
                {
                    CraftCode code = WOR.WORMapperBusinessBase<CraftCode>.Create();
                    code.CraftCodeMember = added.CraftCode;
                    code.CraftCodeSiteID = newObject.SiteID;
                    code.Save();
                }
                // The new limit is only added to the group's limit list here and is not saved on
                // its own, unlike the craft code above.
                var newLimit = WOR.WORMapperBusinessBase<ItemLimitGrpLimit>.Create();
                newLimit.CraftCode = added.CraftCode;
                newLimit.ItemLimit = added.ItemLimit;
                newLimit.ItemLimitInterval = added.ItemLimitInterval;
                newObject.ItemLimitGrpLimitList.Add(newLimit);
            }
            // Existing limits whose craft code is absent from the request are dropped only when
            // the caller sets DeleteMissingCraftCodes, and otherwise stay as they are. Example:
            // with existing X and Z and a request for X only, Z is removed only when the flag is
            // set.
            if (itemlimitGroupModel.DeleteMissingCraftCodes)
            {
                foreach (string removedLimit in limitMergeEngine.Removed)
                {
                    var limitToRemove = newObject.ItemLimitGrpLimitList.FirstOrDefault(x => x.CraftCode.Equals(removedLimit, StringComparison.OrdinalIgnoreCase));
                    if (limitToRemove != null)
                    {
                        newObject.ItemLimitGrpLimitList.Remove(limitToRemove);
                    }
                }
            }

            // Modified holds request entries whose craft code matched an existing limit but whose
            // ItemLimit or ItemLimitInterval differed, and only those two values are copied onto
            // the existing limit.
            foreach (ItemLimitGroupLimitModel modified in limitMergeEngine.Modified)
            {
                var limitToModify = newObject.ItemLimitGrpLimitList.FirstOrDefault(x => x.CraftCode.Equals(modified.CraftCode, StringComparison.OrdinalIgnoreCase));
                if (limitToModify != null)
                {
                    limitToModify.ItemLimit = modified.ItemLimit;
                    limitToModify.ItemLimitInterval = modified.ItemLimitInterval;
                }
            }

            // This save covers the header fields and every child addition, removal and change made
            // above.
            newObject = newObject.Save();

             return Ok();
        }

        /// <summary>
        /// Records differences between existing (left) and requested (right) item numbers. A
        /// matched pair falls through to the base behavior and is recorded in neither list.
        /// </summary>
        public class ItemListMerger : SimpleMergeEngine<string, string>
        {
            public List<string> Added { get; private set; }
            public List<string> Removed { get; private set; }
            public ItemListMerger() : base()
            {
                Added = new System.Collections.Generic.List<string>();
                Removed = new System.Collections.Generic.List<string>();
            }

            protected override AdvanceFlag UnmatchedLeftItem(string leftItem)
            {
                Removed.Add(leftItem);
                return base.UnmatchedLeftItem(leftItem);
            }

            protected override AdvanceFlag UnmatchedRightItem(string rightItem)
            {
                Added.Add(rightItem);
                return base.UnmatchedRightItem(rightItem);
            }
        }

        /// <summary>
        /// Splits limits the same way as ItemListMerger, keyed by craft code. Removed keeps only
        /// the craft code of an existing limit, while Added and Modified keep the request models so
        /// that their limit values can be copied.
        /// </summary>
        public class ItemLimitListMerger : SimpleMergeEngine<ItemLimitGrpLimit, ItemLimitGroupLimitModel>
        {
            public List<ItemLimitGroupLimitModel> Added { get; private set; }
            public List<string> Removed { get; private set; }
            public List<ItemLimitGroupLimitModel> Modified { get; set; }

            public ItemLimitListMerger() : base()
            {
                Added = new System.Collections.Generic.List<ItemLimitGroupLimitModel>();
                Removed = new System.Collections.Generic.List<string>();
                Modified = new List<ItemLimitGroupLimitModel>();
            }

            protected override AdvanceFlag UnmatchedLeftItem(ItemLimitGrpLimit leftItem)
            {
                Removed.Add(leftItem.CraftCode);
                return base.UnmatchedLeftItem(leftItem);
            }

            protected override AdvanceFlag UnmatchedRightItem(ItemLimitGroupLimitModel rightItem)
            {
                Added.Add(rightItem);
                return base.UnmatchedRightItem(rightItem);
            }

            protected override AdvanceFlag MatchedItem(ItemLimitGrpLimit leftItem, ItemLimitGroupLimitModel rightItem)
            {
                // Example: an existing limit of 5 against a request of 10 with the same interval
                // differs in ItemLimit, so the request entry lands in Modified, and identical
                // values record nothing.
                if (leftItem.ItemLimit != rightItem.ItemLimit || leftItem.ItemLimitInterval != rightItem.ItemLimitInterval)
                {
                    Modified.Add(rightItem);
                }

                return base.MatchedItem(leftItem, rightItem);
            }
        }

        /// <summary>
        /// Delete an item group (not the child records). 
        /// </summary>
        /// <param name="groupname">Item group name</param>
        /// <param name="siteid">Site ID</param>
        [Route("solvelin/itemlimitgroup/")]
        [HttpDelete]
        public IHttpActionResult DeleteItemLimitGroup(string groupname, string siteid)
        {
            // This uses the same name-and-site lookup as the POST handler, and an unknown pair
            // answers 400 with a message.
            var newObject = WOR.WORMapperBusinessBase<ItemLimitGrp>.GetFirst("GRPNAME={0} AND SITEID={1}", string.Empty, groupname, siteid);
            if (newObject == null)
            {
                return BadRequest(string.Format("Record with GRPName '{0}', SiteID '{1}'does not exist", groupname, siteid));
            }
            // Delete only marks the object, and the Save that follows performs the removal.
            newObject.Delete();
            newObject.Save();

            return Ok();
        }

    }
}
