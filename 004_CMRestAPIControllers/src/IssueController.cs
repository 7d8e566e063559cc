/*
 * Exposes HTTP endpoints that check and record issue transactions, in which quantities are taken
 * from station bins and charged to an employee. Each endpoint reads the CMApiSession stored in the
 * request properties and fills empty user-field values from crib and employee defaults. Validate
 * and IssueTrans also drop bins whose station cannot be loaded before doing their own work.
 * Validate builds a business-layer issue manager through InitializeBins and returns its broken
 * rules as ValidationResult lists; IssueTrans either publishes an MQTT message to a remote crib or
 * saves one transaction per bin; BatchSubmit maps user-field local ids to record ids and writes
 * every bin to the batch log for a queued server job. The request model is changed in place by
 * these helpers, so the order of calls inside each endpoint matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Web.Http;
using CMRestAPI.Filters;
using CMRestBase;
using CMRestBase.Models;
using CMRestBase.Results;
using Csla.Validation;
using CMRestAPI.Models;
using ValviVik.PrireZa.BOL.API;
using ValviVik.PrireZa.BOL.ATR;
using ValviVik.PrireZa.BOL.Managers.IssueManager;
using ValviVik.PrireZa.BOL.MqttMessaging.Models;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using IssueBin = CMRestAPI.Models.IssueBin;
using IssueManager = CMRestAPI.Models.IssueManager;
using WORMapper = Csla.WORMapper;
using Resources = CMRestBase.Resources;
using Crib = ValviVik.PrireZa.Data.Crib;

namespace CMRestAPI.Controllers
{
    /// <summary>
    /// Validate and Submit Issue Transactions
    /// </summary>
    [CmAuthorize]
    [RoutePrefix("api/v1")]
    public class IssueController : BaseController
    {
        /// <summary>
        /// Validate Issue
        /// </summary>
        /// <remarks>
        /// employeeid - Employee ID to receive the issue
        /// siteguid - Station a.k.a. site of site enabled crib
        /// siteid - Station id of site
        /// remotecribcode - GUID of the remote crib to issue from (retrieve from the crib/vending endpoint)
        /// user1 - expected User 1 field (leave null or blank to use default value)
        /// user2 - expected User 2 field (leave null or blank to use default value)
        /// user3 - expected User 3 field (leave null or blank to use default value)
        /// user4 - expected User 4 field (leave null or blank to use default value)
        /// user5 - expected User 5 field (leave null or blank to use default value)
        /// user6 - expected User 6 field (leave null or blank to use default value)
        /// 
        /// cribbin - Station bin number
        /// quantity - number to issue
        /// 
        /// </remarks>
        /// <param name="issueManager"></param>
        /// <returns></returns>
        [Route("mobile/issue/validate")] 
        [Route("vending/issue/validate")] //DEPRECATED BUT RETAINED
        [Swashbuckle.Swagger.Annotations.SwaggerResponse(HttpStatusCode.OK, "ValidationResult", typeof(List<ValidationResult>))]
        [Swashbuckle.Swagger.Annotations.SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        [HttpPost, CmAuthorize]
        public IHttpActionResult Validate([FromBody]IssueManager issueManager)
        {
            // The session is read from the request properties under the key CmSession and cast
            // directly; each endpoint relies on it for crib, device, user and app id.
            var session = (CMApiSession)ActionContext.Request.Properties["CmSession"];
            // do not allow UDF defaults to be overridden
            TryAssignUDFDefaults(issueManager, session);
                        
            // Holds either one error entry per rejected bin or a single entry summarizing the
            // merged rules; the response carries this list with an OK status in both cases.
            List<ValidationResult> validationResults = new List<ValidationResult>();

            List<string> badBinList = new List<string>();

            // HasValidBins also removes rejected bins from the request, so if any bin is bad the
            // manager validation is skipped and only the bad-bin errors are returned. Example:
            // bins A, B, C with B unknown yields one Bad_Bin result keyed by B.
            if (HasValidBins(issueManager, badBinList) == false)
            {
                foreach (var badBin in badBinList)
                {
                    var result = new ValidationResult(badBin);
                    result.AddError("Bad_Bin", "Invalid Bin Location");
                    validationResults.Add(result);
                }
            }
            else
            {
                // Only reached when every bin resolved to a station, which InitializeBins depends
                // on because it uses each loaded station without a null check.
                var mgr = ValviVik.PrireZa.BOL.Managers.IssueManager.IssueManager.Create();
                // InitializeBins may add serial-id errors to the list; any such error ends the
                // request here, before broken rules are gathered.
                InitializeBins(issueManager, mgr, session.AppId, ref validationResults);

                if (validationResults.Count > 0)
                    return Ok(validationResults);

                var brokenRules = mgr.BrokenRulesCollection;
                // Manager-level rules and each bin's rules are merged into one collection, tagged
                // IssueManager or IssueBin:<cribbin> so the client can tell which bin a rule came
                // from.
                var collapsedRules = BrokenRulesCollection.CreateCollection();
                collapsedRules.Merge("IssueManager", mgr.BrokenRulesCollection);

                // Bin rules are merged in BinList order, which follows the request bins because
                // InitializeBins adds one manager bin per request bin.
                foreach (var bin in mgr.BinList)
                {
                    collapsedRules.Merge($"IssueBin:{bin.CribBin}",bin.BrokenRulesCollection);
                }

                // Rules whose name contains the block-issue-from-other-cribs check are removed
                // before reporting, so they neither reach the client nor count as errors in
                // AllWarningsCheck below.
                var blockIssueFromOtherCribsRules =
                    collapsedRules.Where(b => b.RuleName.Contains(
                        "BlockIssueFromOtherCribsOptionCheck"))
                        .ToList();

                if (blockIssueFromOtherCribsRules != null && blockIssueFromOtherCribsRules.Count > 0)
                {
                    foreach (var blockIssueFromOtherCribsRule in blockIssueFromOtherCribsRules)
                    {
                        // Each match is found again by IndexOf in the merged collection and
                        // removed there; the loop walks the separate ToList copy, so removing from
                        // collapsedRules does not disturb the iteration.
                        var blockIssueFromOtherCribsRuleIndex = collapsedRules.IndexOf(blockIssueFromOtherCribsRule);
                        collapsedRules.RemoveAtDirect(blockIssueFromOtherCribsRuleIndex);
                    }
                }

                // When the manager is invalid, the flag sent with the rules comes from
                // AllWarningsCheck, so a manager broken only by warning-severity rules, or only by
                // the removed block rules, is still reported with true.
                if (mgr.IsValid)
                    validationResults.Add(new ValidationResult(collapsedRules, mgr.IsValid));
                else
                    validationResults.Add(new ValidationResult(collapsedRules, AllWarningsCheck(collapsedRules)));
            }

            return Ok(validationResults);
        }

        /// <summary>
        /// Returns false as soon as one rule has Error severity; an empty collection, or one
        /// holding only other severities, returns true.
        /// </summary>
        private static bool AllWarningsCheck(BrokenRulesCollection brokenRules)
        {
            if (brokenRules.Count == 0)
                return true;

            foreach (var rule in brokenRules)
            {
                if (rule.Severity == RuleSeverity.Error)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Walks the request bins from last to first so RemoveAt(i) only shifts entries already
        /// visited. A bin is rejected when its cribbin does not load a station: the cribbin goes
        /// into badBins and the bin leaves the request. Example: bins A, B, C with B unknown: i=2
        /// keeps C, i=1 removes B, i=0 keeps A, and the result is false with badBins holding B. Bad
        /// bins are appended in reverse request order.
        /// </summary>
        private static bool HasValidBins(IssueManager issueManager, List<string> badBins)
        {
            for (int i = issueManager.bins.Count - 1;i >= 0;i--)
            {
                var issueBin = issueManager.bins[i];
                if (WORMapper.WORMapperBusinessBase<STATION>.Get(issueBin.cribbin) == null)
                {
                    badBins.Add(issueBin.cribbin);
                    issueManager.bins.RemoveAt(i);
                }
            }

            // The result is based on the list's total count, so callers pass a fresh empty list.
            return badBins.Count <= 0;
        }

        /// <summary>
        /// Fills each of the six user fields that is empty in the request and marked as used in the
        /// Employee context, taking the slot's configured default value when it has one and
        /// otherwise the employee's own matching User value. Values the caller sent are kept.
        /// </summary>
        private static void TryAssignUDFDefaults(CMRestAPI.Models.IssueManager issueManager, CMApiSession session)
        {
            // Falls back to Crib.CurrentCribNo when the session carries no crib.
            var crib = session.Crib.GetValueOrDefault(Crib.CurrentCribNo);
            
            var udfList = Crib.GetUserTableInfo(crib);
            var emp = WORMapper.WORMapperBusinessBase<EMPLOYEE>.Get(issueManager.employeeid);

            // Without the user-table information or an existing employee record nothing is
            // assigned and the request keeps its values as sent.
            if (udfList == null || emp == null)
            {
                StaticLogger<APILogger>.LogDebug("Defaults could not be assigned using null Crib '{0}' UserTableInfo or Employee '{1}'", crib, issueManager.employeeid);
                return;
            }


            // Slots are read by fixed index 0 through 5 for user1 through user6. Example: if slot
            // 2 is used for employees, user3 is empty and the slot default is blank, user3 becomes
            // the employee's User3.
            try
            {
                if (udfList[0].IsUsed(UserTableInfo.context.Employee) && string.IsNullOrEmpty(issueManager.user1))
                {
                    issueManager.user1 = string.IsNullOrEmpty(udfList[0].DefaultValue) ? emp.User1: udfList[0].DefaultValue;
                }
                if (udfList[1].IsUsed(UserTableInfo.context.Employee) && string.IsNullOrEmpty(issueManager.user2))
                {
                    issueManager.user2 = string.IsNullOrEmpty(udfList[1].DefaultValue) ? emp.User2 : udfList[1].DefaultValue;
                }
                if (udfList[2].IsUsed(UserTableInfo.context.Employee) && string.IsNullOrEmpty(issueManager.user3))
                {
                    issueManager.user3 = string.IsNullOrEmpty(udfList[2].DefaultValue) ? emp.User3 : udfList[2].DefaultValue;
                }
                if (udfList[3].IsUsed(UserTableInfo.context.Employee) && string.IsNullOrEmpty(issueManager.user4))
                {
                    issueManager.user4 = string.IsNullOrEmpty(udfList[3].DefaultValue) ? emp.User4 : udfList[3].DefaultValue;
                }
                if (udfList[4].IsUsed(UserTableInfo.context.Employee) && string.IsNullOrEmpty(issueManager.user5))
                {
                    issueManager.user5 = string.IsNullOrEmpty(udfList[4].DefaultValue) ? emp.User5 : udfList[4].DefaultValue;
                }
                if (udfList[5].IsUsed(UserTableInfo.context.Employee) && string.IsNullOrEmpty(issueManager.user6))
                {
                    issueManager.user6 = string.IsNullOrEmpty(udfList[5].DefaultValue) ? emp.User6 : udfList[5].DefaultValue;
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining slots but is only logged; fields assigned
                // before it keep their new values and the calling endpoint continues.
                StaticLogger<APILogger>.LogErrorException("Defaults could not be assigned because of error", ex);
            }
        }


        /// <summary>
        /// Submit Issue
        /// </summary>
        /// <remarks>
        /// employeeid - Employee ID to receive the issue
        /// siteguid - Station a.k.a. site of site enabled crib
        /// siteid - Station id of site
        /// user1 - expected User 1 field (leave null or blank to use default value)
        /// user2 - expected User 2 field (leave null or blank to use default value)
        /// user3 - expected User 3 field (leave null or blank to use default value)
        /// user4 - expected User 4 field (leave null or blank to use default value)
        /// user5 - expected User 5 field (leave null or blank to use default value)
        /// user6 - expected User 6 field (leave null or blank to use default value)
        /// remotecribcode - GUID of the Remote Crib in which to issue ON
        /// cribbin - Station bin number in station or site
        /// quantity - number to issue
        /// transtime - [optional] Override the default transaction time 
        /// </remarks>
        /// <param name="issueManager"></param>
        [Route("mobile/issue/submit")]
        [Route("vending/issue/submit")] //DEPRECATED BUT RETAINED        
        [Swashbuckle.Swagger.Annotations.SwaggerResponse(HttpStatusCode.OK)]
        [Swashbuckle.Swagger.Annotations.SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        [HttpPost, CmAuthorize]
        public async Task<IHttpActionResult> IssueTrans([FromBody]IssueManager issueManager)
        {
            var session = (CMApiSession)ActionContext.Request.Properties["CmSession"];
            // do not allow UDF defaults to be overridden
            TryAssignUDFDefaults(issueManager, session);

            // Bad bins are logged and dropped from the request but do not stop the submission; the
            // remaining bins are still issued.
            List<string> badBinList = new List<string>();

            if (HasValidBins(issueManager, badBinList) == false)
            {
                foreach (var badBin in badBinList)
                {
                    // Each rejected bin becomes one batch-log entry carrying the error text.
                    // EmployeeID and IssuedTo follow the same rule as the saved transactions
                    // below: with no issuedto the session user is the employee and employeeid the
                    // recipient, otherwise employeeid is the employee and issuedto the recipient.
                    var batchError = new BatchLogHelper()
                    {
                        type = ATRTransType.Issue,
                        Crib = session.Crib ?? 0,
                        DeviceId = session.DeviceId,
                        EmployeeID = string.IsNullOrEmpty(issueManager.issuedto) ? session.UserId : issueManager.employeeid,
                        IssuedTo =  string.IsNullOrEmpty(issueManager.issuedto) ? issueManager.employeeid : issueManager.issuedto,
                        TransDate = Csla.WORMapper.Util.DateTimeHelper.CurrentTime,
                        ErrorMessage = $"Bad Bins For IssueManager: {badBin}"
                    };

                    ApiBatchHandler.WriteToBatchLog(batchError);
                }
            }

            
            // A non-empty remotecribcode selects remote vending over MQTT; an empty one saves
            // transactions locally in the else branch.
            if (!String.IsNullOrEmpty(issueManager.remotecribcode))
            {
                var emp = WORMapper.WORMapperBusinessBase<EMPLOYEE>.Get(issueManager.employeeid);
                if (emp == null)
                {
                    // An unknown employee ends the request before any crib access or MQTT work.
                    return BadRequest($"Employee {issueManager.employeeid} not found");
                }
                // Gathers the distinct crib numbers of the remaining bins so vending access is
                // checked once per crib; the first crib without access ends the request with
                // BadRequest.
                var cribList = new List<int>();
                foreach (var item in issueManager.bins)
                {
                    if (!cribList.Contains(STATION.CribOf(item.cribbin)))
                    {
                        cribList.Add(STATION.CribOf(item.cribbin)); 
                    }
                }
                foreach (var crib in cribList)
                {
                    if (!emp.HasVendingAccess(crib))
                    {
                        return BadRequest(string.Format(Resources.ApiKeywords.user_0_DoesNotHaveAccessToCrib_1, emp.Id, crib));
                    }
                }
                // remote issue
                bool mqttSuccess = false;
                try
                {

                    // The connection check and the published message use the session crib, or -1
                    // when the session has none, not the cribs of the bins.
                    int crib = session.Crib ?? -1;
                    var isConnected = await MqttHelpers.IsATRConnected(crib);
                    if (isConnected)
                    {


                        // The crib GUID is lower-cased before publishing, and the recipient is
                        // issuedto when given, otherwise employeeid; each bin contributes only its
                        // cribbin and quantity, so lot and serial values are not sent.
                        var msg = new AtrIssueMsg()
                        {
                            Crib = crib,
                            CribGuid = issueManager.remotecribcode.ToLower(),
                            IssueToEmp = string.IsNullOrEmpty(issueManager.issuedto) ? issueManager.employeeid : issueManager.issuedto,
                            User1 = issueManager.user1,
                            User2 = issueManager.user2,
                            User3 = issueManager.user3,
                            User4 = issueManager.user4,
                            User5 = issueManager.user5,
                            User6 = issueManager.user6,
                            IssueBins = new List<AtrIssueMsg.IssueBin>()
                        };
                        foreach (var bin in issueManager.bins)
                        {
                            var issueBin = new AtrIssueMsg.IssueBin()
                            {
                                CribBin = bin.cribbin,
                                Qty = bin.quantity
                            };
                            msg.IssueBins.Add(issueBin);
                        }

                        // The publish result decides the response; an exception anywhere in this
                        // block, including the connection check, is logged and reported as a
                        // failed vend rather than rethrown.
                        mqttSuccess = MqttHelpers.PublishMessage(msg);
                    }
                    else
                    {
                        return BadRequest($"Unable to remotely vend - Crib {crib} is not connected");
                    }
                }
                catch (Exception e)
                {
                    StaticLogger<APILogger>.LogErrorException("Remote Issue error", e);
                    mqttSuccess = false;
                }
                if (mqttSuccess)
                {
                    return Ok("Success");
                }
                else
                {
                    return BadRequest("Unable to remotely vend");
                }
            }
            else
            {

                // CORE ISSUE by bins
                var tset = ATRTransactionSet.Create();
                tset.CheckForDuplicates = false;
                tset.DeviceID = session.DeviceId;

                // Builds one Issue transaction per remaining bin; bins were already filtered by
                // HasValidBins, so the station lookup below finds a record for each.
                foreach (var itm in issueManager.bins)
                {
                    var tran = tset.TransactionList.AddNew();

                    var binItem = WORMapper.WORMapperBusinessBase<STATION>.Get(itm.cribbin);
                    // For the app id compared here, a bin whose station has exactly one serial id
                    // and item type 3 gets that serial id written into the request bin, replacing
                    // any value sent, before it is copied to the transaction.
                    if (session.AppId.Equals("Vend_ValueLine") && binItem.SerialIDCollection != null && binItem.SerialIDCollection.Count == 1)
                    {
                        //For ValueLine apps, serialID will be auto-populated for serialized items even if not passed as issue machine requires a serialID 
                        if (binItem.ItemType.GetValueOrDefault() == 3)
                        {
                            itm.serialid = binItem.SerialIDCollection[0].SerialID;
                        }
                    }
                    int crib = STATION.CribOf(itm.cribbin, false);
                    if (crib == 0)
                    {
                        // if no crib provided, use the session crib.  Other Api endpoints may not have an issue here, but
                        // this endpoint accepts a blank crib in the json data
                        tran.Crib = session.Crib ?? 0;
                    }
                    else
                    {
                        tran.Crib = crib;

                    }

                    // transtime is parsed with Convert.ToDateTime under the current culture, so an
                    // unparsable value throws; when transtime is absent, each transaction reads
                    // the current time separately.
                    if (!String.IsNullOrEmpty(issueManager.transtime)) {
                        tran.TransDate = Convert.ToDateTime(issueManager.transtime);
                    } else {
                        tran.TransDate = Csla.WORMapper.Util.DateTimeHelper.Now;
                    }

                    tran.TransType = ATRTransType.Issue;

                    // if this is a vending machine, not an agent with rights, then
                    // the employee is the machine user, the issuedto is as specified
                    tran.EmployeeID = String.IsNullOrEmpty(issueManager.issuedto) ? session.UserId : issueManager.employeeid;
                    // Example: employeeid E1 with no issuedto gives EmployeeID = session user and
                    // IssuedTo = E1; employeeid E1 with issuedto E2 gives EmployeeID = E1 and
                    // IssuedTo = E2.
                    tran.IssuedTo   = String.IsNullOrEmpty(issueManager.issuedto) ? issueManager.employeeid : issueManager.issuedto;

                    tran.User1 = issueManager.user1;
                    tran.User2 = issueManager.user2;
                    tran.User3 = issueManager.user3;
                    tran.User4 = issueManager.user4;
                    tran.User5 = issueManager.user5;
                    tran.User6 = issueManager.user6;

                    tran.CribBin = itm.cribbin;
                    tran.Quantity = itm.quantity;
                    tran.LotNo = itm.lotno;
                    tran.SerialID = itm.serialid;
                }

                // Save is only called when at least one transaction was added; the endpoint
                // answers Success either way, including when every bin was rejected.
                if (tset.TransactionList.Count > 0) 
                {
                    tset = tset.Save();
                }

                return Ok("Success");
            }
        }

        /// <summary>
        /// Submit issues in batches
        /// </summary>
        /// <remarks>
        /// Values to send:
        /// employeeid - Employee receiving the issue
        /// userlocalid1 - User 1 value
        /// userlocalid2 - User 2 value
        /// userlocalid3 - User 3 value
        /// userlocalid4 - User 4 value
        /// userlocalid5 - User 5 value
        /// userlocalid6 - User 6 value
        /// 
        /// itemnumber - Item number to issue
        /// cribnumber - Station to issue from
        /// quantity - Amount
        /// 
        /// transtime - [optional] Transaction time of issue
        /// </remarks>
        /// <param name="issueManager"></param>
        [Route("mobile/issue/batchsubmit")]
        [Swashbuckle.Swagger.Annotations.SwaggerResponse(HttpStatusCode.OK)]
        [Swashbuckle.Swagger.Annotations.SwaggerOperationFilter(typeof(TokenHeaderParameter))]
        [HttpPost, CmAuthorize]
        public async Task<IHttpActionResult> BatchSubmit([FromBody]IssueManager issueManager)
        {
            var session = (CMApiSession)ActionContext.Request.Properties["CmSession"];
            // Stays null until the first batch-log write returns an id.
            int? id = null;

            // Resolves each of the six user fields from a local id to a record id, skipping slots
            // whose table is the employee table (compared lower-cased and trimmed).
            for (int i = 0;i < 6;i++)
            {
                DependentItem dependentItem = new DependentItem();
                dependentItem.employee = issueManager.employeeid;

                if (UserTableInfoList.GlobalList[i].Table.ToLower().Trim() != "employee")
                {
                    // Page 0 with page size int.MaxValue loads the whole record list for the slot,
                    // filtered by siteid and by the employee set in dependentItem.
                    var searchCriteria = new Criteria();
                    searchCriteria.pageindex = 0;
                    searchCriteria.pagesize = int.MaxValue;

                    // The slot number passed is i + 1, so slots 1 to 6 line up with user1 to user6
                    // in the switch below.
                    var list = UDFsController.CostCentersList(i + 1, searchCriteria, false, issueManager.siteid, dependentItem)
                        .Cast<ValviVik.PrireZa.Data.Util.IUserTableData>()
                        .Select(q => new UDFRecord().ConvertFrom(q));

                    IEnumerable<UDFRecord> records;

                    switch (i + 1)
                    {
                        case 1:
                            if (!string.IsNullOrEmpty(issueManager.user1))
                            {
                                // Matching is case-insensitive and ignores surrounding whitespace,
                                // and the first match wins; with no match the sent value stays.
                                // Example: user1 " ab " matches a record whose userlocalid is "AB"
                                // and is replaced by that record's id.
                                records = list.Where(a => !string.IsNullOrEmpty(a.userlocalid) && a.userlocalid.ToLower().Trim() == issueManager.user1.ToLower().Trim());
                                if (records != null && records.ToList().Count > 0)
                                {
                                    issueManager.user1 = records.ToList()[0].id;
                                }
                            }
                            break;
                        case 2:
                            if (!string.IsNullOrEmpty(issueManager.user2))
                            {
                                records = list.Where(a => !string.IsNullOrEmpty(a.userlocalid) && a.userlocalid.ToLower().Trim() == issueManager.user2.ToLower().Trim());
                                if (records != null && records.ToList().Count > 0)
                                {
                                    issueManager.user2 = records.ToList()[0].id;
                                }
                            }

                            break;
                        case 3:
                            if (!string.IsNullOrEmpty(issueManager.user3))
                            {
                                records = list.Where(a => !string.IsNullOrEmpty(a.userlocalid) && a.userlocalid.ToLower().Trim() == issueManager.user3.ToLower().Trim());
                                if (records != null && records.ToList().Count > 0)
                                {
                                    issueManager.user3 = records.ToList()[0].id;
                                }
                            }
                            break;
                        case 4:
                            if (!string.IsNullOrEmpty(issueManager.user4))
                            {
                                records = list.Where(a => !string.IsNullOrEmpty(a.userlocalid) && a.userlocalid.ToLower().Trim() == issueManager.user4.ToLower().Trim());
                                if (records != null && records.ToList().Count > 0)
                                {
                                    issueManager.user4 = records.ToList()[0].id;
                                }
                            }
                            break;
                        case 5:
                            if (!string.IsNullOrEmpty(issueManager.user5))
                            {
                                records = list.Where(a => !string.IsNullOrEmpty(a.userlocalid) && a.userlocalid.ToLower().Trim() == issueManager.user5.ToLower().Trim());
                                if (records != null && records.ToList().Count > 0)
                                {
                                    issueManager.user5 = records.ToList()[0].id;
                                }
                            }
                            break;
                        case 6:
                            if (!string.IsNullOrEmpty(issueManager.user6))
                            {
                                records = list.Where(a => !string.IsNullOrEmpty(a.userlocalid) && a.userlocalid.ToLower().Trim() == issueManager.user6.ToLower().Trim());
                                if (records != null && records.ToList().Count > 0)
                                {
                                    issueManager.user6 = records.ToList()[0].id;
                                }
                            }
                            break;
                    }
                }            
            }

            // Defaults are applied after the mapping, so only fields still empty get defaults, and
            // those defaults do not go through the local-id lookup above.
            TryAssignUDFDefaults(issueManager, session);

            // An empty bin list stops the request here, so the loop below writes at least one
            // batch-log entry.
            if (issueManager == null || issueManager.bins == null || issueManager.bins.Count == 0)
            {
                return BadRequest(Resources.ApiKeywords.noTransactionsToProcess);
            }

            foreach (var issue in issueManager.bins)
            {
                // Each bin becomes one batch-log entry flagged for agent processing. The crib
                // comes from cribnumber when cribbin is empty, otherwise from
                // STATION.CribOf(cribbin, false); the employee and recipient follow the same
                // issuedto rule as IssueTrans.
                var tranId = ApiBatchHandler.WriteToBatchLog(new BatchLogHelper()
                {
                    Crib = string.IsNullOrEmpty(issue.cribbin) ? issue.cribnumber : STATION.CribOf(issue.cribbin, false),
                    ItemNumber = issue.itemnumber,
                    DeviceId = session.DeviceId,
                    type = ATRTransType.Issue,
                    EmployeeID = string.IsNullOrEmpty(issueManager.issuedto) ? session.UserId : issueManager.employeeid,
                    IssuedTo = string.IsNullOrEmpty(issueManager.issuedto) ? issueManager.employeeid : issueManager.issuedto,
                    User1 = issueManager.user1,
                    User2 = issueManager.user2,
                    User3 = issueManager.user3,
                    User4 = issueManager.user4,
                    User5 = issueManager.user5,
                    User6 = issueManager.user6,
                    CribBin = issue.cribbin,
                    Quantity = issue.quantity,
                    TransDate = String.IsNullOrEmpty(issueManager.transtime) ? Csla.WORMapper.Util.DateTimeHelper.Now : Convert.ToDateTime(issueManager.transtime),
                    UseCMAgentProcessing = true
                }, id);
                
                // The id returned by the first write is kept and passed to every later write, and
                // it is also the id handed to the server job below.
                if(!id.HasValue)
                {
                    id = tranId;
                }
            }

            // One server job is created for the whole batch with that id; GetValueOrDefault yields
            // 0 if no id was ever returned.
            var xmlJob = ServerJobXMLRequest.Create(ProcessingCodes.DownloadATRTask, id.GetValueOrDefault());
            xmlJob.Save();

            // The reply reports the number of bins written to the batch log.
            return Ok(string.Format(Resources.ApiKeywords.processed_0_Records, issueManager.bins.Count));
        }

        /// <summary>
        /// Set fields of issue bins not using the manager
        /// </summary>
        private static void InitializeBins(IssueManager issueManager, ValviVik.PrireZa.BOL.Managers.IssueManager.IssueManager mgr, string appId, ref List<ValidationResult> results)
        {
            //The mgr is not the "employee" the real employee is the issueManager.issuedto if supplied (but mgr has no issuedto properties)
            //If this is a vending machine, not an agent with rights, then the employee is the machine user, the issuedto is as specified
            mgr.EmployeeID = issueManager.employeeid;
            // The user fields are copied as they stand after TryAssignUDFDefaults, so they include
            // any defaults filled in there.
            mgr.User1 = issueManager.user1;
            mgr.User2 = issueManager.user2;
            mgr.User3 = issueManager.user3;
            mgr.User4 = issueManager.user4;
            mgr.User5 = issueManager.user5;
            mgr.User6 = issueManager.user6;

            foreach (var issueBin in issueManager.bins)
            {
                // The station is loaded again for each bin; callers must filter bins through
                // HasValidBins first, since binItem is used below without a null check.
                var binItem = WORMapper.WORMapperBusinessBase<STATION>.Get(issueBin.cribbin);
                
                var mgrBin = mgr.BinList.AddNew();
                // Each manager bin is initialized from the station with its effective default
                // quantity, then the request's serial id, quantity and lot number are assigned
                // over it.
                mgrBin.Initialize(binItem, binItem.EffectiveDefaultQty, IssueBinFlags.Default, Actions.Undetermined);

                mgrBin.SerialID = issueBin.serialid;
                mgrBin.Quantity = issueBin.quantity;
                mgrBin.LotNo = issueBin.lotno;
                // For the app id compared here and item type 3, the station's serial ids decide
                // the outcome: exactly one replaces the requested serial id, while none or several
                // add a SerialID_Error result for the bin, which makes Validate return early.
                if (appId.Equals("Vend_ValueLine"))
                {
                    if (binItem.ItemType.GetValueOrDefault() == 3)
                    {
                         if (binItem.SerialIDCollection != null && binItem.SerialIDCollection.Count == 1)
                        {
                            mgrBin.SerialID = binItem.SerialIDCollection[0].SerialID;
                        }
                        else if (binItem.SerialIDCollection == null || binItem.SerialIDCollection.Count == 0)
                        {
                            var result = new ValidationResult(issueBin.cribbin);
                            result.AddError("SerialID_Error", "No serialID associated with the item");
                            results.Add(result);
                        } else if (binItem.SerialIDCollection != null && binItem.SerialIDCollection.Count > 1)
                        {
                            var result = new ValidationResult(issueBin.cribbin);
                            result.AddError("SerialID_Error", "More than one serialID associated with the item");
                            results.Add(result);
                        }
                    }
                }
            }
        }
    }
}
