/*
 * Defines the static lists of option entries for the options tree, one array per category
 * (configuration, ordering, PM, performance and CNS), and the CSLA validation rules that those
 * entries attach to themselves. Each OptionInfo pairs flags and a label resource ID with a section
 * and key, and some entries add delegates. AddInstanceRulesHandler registers rules on the
 * OptionTreeObject built for the entry, and ValueChanged rechecks a sibling's rules.
 * GetExecuteCommand builds a TransactionalCommand from the entry's value, and OnSaved pushes a
 * saved value into process-wide state. GetOptionList gives callers the array for a CategoryType.
 * Several rules and commands find siblings by LabelResourceID, so those labels must stay present
 * and unique within their array.
 */
using System;
using System.Linq;
using Csla.Validation;
using Csla.WORMapper;
using static ValviVik.PrireZa.BOL.WxUser.SecurityManager;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.BOL.Ranger;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Options
{
    /// <summary>
    /// Every member is static, so the class holds no instance state. The arrays are static fields,
    /// built once when the type is first used, so each OptionInfo and each delegate it holds is
    /// shared by every caller in the process. The rule methods are protected, so derived classes
    /// can reach them as well as the lambdas in the arrays.
    /// </summary>
    public class OptionManager
    {
        #region Constants
        /// <summary>
        /// Only the Settings/DefaultPrecision entry in the gauge group uses this constant. Changing
        /// it affects that one entry and nothing else in this class.
        /// </summary>
        private const int WX_DEFAULT_PRECISION = 4;
        /// <summary>
        /// Only the Options/BatchTransGracePeriod entry in the batch transaction group uses this
        /// constant, so it changes only that entry.
        /// </summary>
        private const int DEFAULTGRACEPERIOD = 7;
        /// <summary>
        /// This constant is reused far beyond the status group. It is the value for
        /// ATRStatus/RefreshInterval, MaxLoginIdlePeriod, CMServerInterval, ATR IdleThreshold, ATR
        /// NetStatInterval and Cache PCTimeCacheDuration. It is also the minimum in the
        /// MaxLoginIdlePeriod rule and the maximum in the CMServerInterval rule. Changing it moves
        /// all of these together, including those rule bounds.
        /// </summary>
        private const int ATRSTATUS_DEFAULT_REFRESH_INTERVAL = 60;
        /// <summary>
        /// Only ATRStatus/ReportingLimit uses this constant.
        /// </summary>
        private const int ATRSTATUS_DEFAULT_REPORTING_LIMIT = 1200;
        /// <summary>
        /// Only Camera/MaximumStoredImages uses this constant.
        /// </summary>
        private const int CAMERA_DEFAULT_MAXSTORE = 14;
        /// <summary>
        /// This is a composite format string with two placeholders, used as the value for the
        /// MV/LocationURLMask entry. With string.Format, argument {0} lands in the host position
        /// and argument {1} after the searchValue parameter. The mask itself escapes nothing, so
        /// whatever fills {1} goes into the query string exactly as given.
        /// </summary>
        private const string MV_LOCATION_URL_MASK = @"http://{0}/asset-manager-web/pages/accessServlet?screenId=locator&searchValue={1}&hideTopMenu=true";
        #endregion

        #region Database Option Nodes (config, ordering & PM)


        /// <summary>
        /// Every non-header entry here uses the "CNS" section. Header entries (OIF_GROUP) pass null
        /// for both section and key. The three LinkItemNumberOption radios share one section/key
        /// pair, and so do the two SequenceType radios. Keeping these runs next to each other under
        /// their header is what groups them. No entry in this array registers rules, commands or
        /// save handlers, so each value is taken as entered.
        /// </summary>
        private static OptionInfo[] _cnsOptions = {
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_GENERAL", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_ENABLEGROUPS", "CNS", "EnableGroupSupport", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_UPPERCASEID", "CNS", "UpperCaseID", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_UPPERCASEDESC1", "CNS", "UpperCaseDescription1"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_UPPERCASEDESC2", "CNS", "UpperCaseDescription2"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_UPPERCASEVALUES", "CNS", "UpperCaseValues", true),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNSDUPATTR_BLOCK", "CNS", "DuplicateAttributesOption", false),
            new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_CNS_PERMITEDITING", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_EDITNUMBER", "CNS", "EditItemNumber", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_EDITDESCRIPTION1", "CNS", "EditDescription1", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_EDITDESCRIPTION2", "CNS", "EditDescription2", true),
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_CNS_DESCRGENOPTION", null, null, false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CNS_CLASSFORMATSTRING", "CNS", "ClassFormatString", false), 
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CNS_SEPARATOR", "CNS", "SeparatorChar", false), 
			// link Options
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_CNS_DESCLINKOPTN", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CNS_LINKMINIMAL", "CNS", "LinkItemNumberOption", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CNS_LINKITEMONLY", "CNS", "LinkItemNumberOption", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CNS_LINKITEMANDDESC", "CNS", "LinkItemNumberOption", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CNS_ENABLEPERITEMLINKCTRL", "CNS", "EnableLinkControl", false),
			// sequence ID gen options
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_CNS_DESCSEQIDGENOPTN", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CNS_GENSEQIDPERCLASS", "CNS", "SequenceType",0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CNS_GENSEQIDGLOBAL", "CNS", "SequenceType", 0),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CNS_GENSEQIDPREFIX", "CNS", "SeqIDPrefix", ""), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_CNS_GENSEQIDMINDIGITS", "CNS", "MinSeqDigits", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_CNS_GENSEQIDNEXTNUM", "CNS", "NextSeqID", false)
        };

        /// <summary>
        /// This is the largest catalogue, split by inline comments into general, autopurchase,
        /// backup, issue, pricing, print, gauge, batch, receive, password, login, server, paths,
        /// status, camera, lock, advanced and integration sections. Some labels occur twice with
        /// different keys, such as IDS_RETURNSIDTOSAMECRIB under the SerialID and gauge return
        /// groups. So a label alone does not identify an entry, and the sibling lookups here only
        /// use labels that occur once. The Station entry validates through CheckCrib and, once
        /// saved, sets ContextHelper.CurrentCrib from the saved value through Convert.ToInt32.
        /// </summary>
        private static OptionInfo[] _configurationOptions = {
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_GENERAL", null, null, false),

			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_CRIBNUMBER", "Station", "Station", 1)
            {
                AddInstanceRulesHandler = x => 
                    x.AddInstanceRule<OptionTreeObject>(CheckCrib, "OptionValue"), 
                OnSaved = s => 
                    ContextHelper.CurrentCrib = Convert.ToInt32(s.OptionValue)
            },
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SHOWWARNINGS", "Options", "Warnings", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_LOGEXCEPTIONS", "Options", "LogExceptions", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_AUTOCLOSERPTDIALOG", "Options", "CloseReportDialog", false),

			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CRIBSECURITY", "Options", "CribSecurity", false, "Misc:Security")
            {
                AddInstanceRulesHandler = x => 
                    x.AddInstanceRule<OptionTreeObject>(ChangePerCribSecurityWarning, "OptionValue"), 
                GetExecuteCommand = x =>
                {
                    // This finds the site-filtering sibling by its label. The cast needs
                    // ParentList to implement IQueryable<OptionTreeObject>, or an
                    // InvalidCastException is thrown. If no sibling has this label, FirstOrDefault
                    // returns null and reading OptionValue in the command below throws
                    // NullReferenceException.
                    var siteFiltering = ((IQueryable<OptionTreeObject>)x.ParentList).FirstOrDefault(y => "IDS_OPTIONS_ENABLESITEFILTERS".Equals(y.NodeData.LabelResourceID));
                    // This looks up the security-compatibility sibling the same way and has the
                    // same null rule. Both lookups run each time the command is requested, so they
                    // read whatever values the tree holds at that moment.
                    var securityCompatibility = ((IQueryable<OptionTreeObject>)x.ParentList).FirstOrDefault(y => "IDS_OPTIONS_ENFORCESECURITYCOMPATIBILITY".Equals(y.NodeData.LabelResourceID));
                    // The command gets three bools in a fixed order: this entry's own value, then
                    // site filtering, then compatibility. "Base" is the last argument, as in every
                    // other GetExecuteCommand in this class. Each (bool) cast unboxes, so a null,
                    // an int or a string in any of the three OptionValue properties throws
                    // InvalidCastException or NullReferenceException here.
                    return TransactionalCommand<InitializeNPAccessCommand, bool, bool, bool>.CreateCommand(
                        (bool)x.OptionValue,
                        (bool)siteFiltering.OptionValue,
                        (bool)securityCompatibility.OptionValue,
                        "Base");
                }
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ATRTRANSPERMISSION", "Options", "ATRTransSecurity", false, "Misc:Security"), 
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENFORCESECURITYCOMPATIBILITY", "Options", "LegacySecurityCompatibility", false, "Misc:Security")
            {
                AddInstanceRulesHandler = x => 
                    x.AddInstanceRule<OptionTreeObject>(AllowChangePerCribSecurityCompatibility, "OptionValue")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_LARGECRITICALALERT", "Options", "LargeAlerts", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_SMALLCRITICALALERTMESSAGEINCLUDESITEMNUMBER", "Options", "SmallAlertsItemNumber", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLECNS", "CNS", "Enable", false, "Database Utilities:Protected Options") { AddInstanceRulesHandler = x => { x.AddInstanceRule<OptionTreeObject>(SQLQueryTimeoutRestartRequired, "OptionValue"); } },
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CONFIRMBEFORESAVINGAFTERCLOSING", "Options", "ConfirmBeforeAutoSaving", true, "Misc:Security"),

			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_ENABLE_CRIB_GROUPS", "Options", "EnableCribGroups", false, "Misc:Security")
            {
                AddInstanceRulesHandler = x => { x.AddInstanceRule<OptionTreeObject>(DisableCribGroupsWarning, "OptionValue"); },
                GetExecuteCommand = x => TransactionalCommand<EnableCribGroupsCommand, bool>.CreateCommand((bool)x.OptionValue, "Base")
            },
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_CRIBGROUP_ENFORCEUSERINGROUP", "Options", "CribGroupsEnforceUserInGroup", false),

            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_ENABLEWH", "Options", "EnableDataWarehouse", false, "Database Utilities:Protected Options") { AddInstanceRulesHandler = x => { x.AddInstanceRule<OptionTreeObject>(SQLQueryTimeoutRestartRequired, "OptionValue"); } },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ENABLESITEFILTERS", "Options", "EnableSiteFiltering", false, "Database Utilities:Protected Options")
            {
                ValueChanged = x => x.RecheckOptionBusinessRules("IDS_OPTIONS_ENFORCESECURITYCOMPATIBILITY")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLERECOVERYBILLING", "Options", "EnableRecoveryBilling", false, "Database Utilities:Protected Options")
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(RecoveryBillingRequiresScheduledPriceChange, "OptionValue"), 
                ValueChanged = x => x.RecheckOptionBusinessRules("IDS_OPTIONS_SCHEDULEPRICECHANGE")
            },

			// Autopurchase Options.
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_AUTOPURCHASE", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PURCH_MANUAL", "Options", "AutoPurchase", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PURCH_SELECTED", "Options", "AutoPurchase", false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PURCH_ALL", "Options", "AutoPurchase", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_NOSATURDAYAUTOPURCHASE", "Options", "NoSaturdayAuto", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_NOSUNDAYAUTOPURCHASE", "Options", "NoSundayAuto", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_PURCH_ALLOWMANUALOVROFAUTOPURCHASEDAYS", "Options", "AutoPurchaseManualOverride", false),
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_AUTOPURCHASESTARTHOUR_TITLE", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_USELOCALSETTING", "Advanced", "UseGlobalStartHour", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT | OptionFlags.OIF_LOCAL, "IDS_AUTOPURCHASESTARTHOUR", "Options", "HourToStart", 0),
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_USEGLOBALOPTION", "Advanced", "UseGlobalStartHour", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT, "IDS_AUTOPURCHASESTARTHOUR_GLOBAL", "Options", "HourToStart", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_PURCH_AUTOPRINT", "Options", "AutoPrintFaxEMail", false),

			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTOPURCHASEREVIEWITEMS", "Purchasing", "AutoPurchaseReviewedItems", false, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_DB_ACCESS | OptionFlags.OIF_DB_MSSQL, "IDS_OPTIONS_BACKUP", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTOBACKUP", "Options", "AutoBackup", false, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_7DAY", "Options", "SevenDays", false, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_BACKUP_PATH", "Options", "BackupPath", false, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_ISSUE", null, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SCHEDULEPRICECHANGE", "Options", "SchedulePriceChange", false, "Inventory:Cost Information")
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(ScheduledPriceChangeRequired, "OptionValue"),
                ValueChanged = x => x.RecheckOptionBusinessRules("IDS_OPTIONS_ENABLERECOVERYBILLING")
            },
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_ISSUE_CONFIRMQTY", "Options", "ConfirmQty", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_BULK", "Options", "IssueBulk", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_OTHERCRIBS", "Options", "IssueOtherCribs", true, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ITEMSTOBERESERVED", "Options", "ItemsToBeReserved", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_RESERVED", "Options", "IssueReserved", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_VERIFYZERO", "Options", "VerifyZeroCount", true),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_ISSUE_RECENTTIMELIMIT", "Options", "PrevIssueTime", 30),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_WARNSIMILAR", "Options", "SimiliarIssue", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ISSUE_SIMILARDAYS", "Options", "SimiliarDays", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ISSUE_WARNDUPLICATES", "Options", "DuplicateCheckOut", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_REMOTESECURITY", "Options", "RemoteSecurity", false, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_REQUIREFODBADGESCAN", "Options", "RequireFODBadgeScan", true, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ALLOWDIRECTFODSERIALIDRETURN", "Options", "AllowDirectSerialIDFODReturn", false, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_TOOLBAG", "Options", "IssueToolbag", false),
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_CONSIGMENTISSUE", null, null),
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_ISSUE_CONSIGNMENTREWORK", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_RETURNREWORK0", "Options", "ReworkConsignment", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_RETURNREWORK1", "Options", "ReworkConsignment", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_RETURNREWORK2", "Options", "ReworkConsignment", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ISSUE_RETURNCONSIGMENTDURABLE", "Options", "DurableConsignment", true),
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_REASON_CODES", null, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_REASON_RETN", "Options", "ReasonCode_RETN", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_REASON_RETN_DEF", "Options", "ReasonCode_RETN_Def", false)
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule(TransReason.KeyValueExists, "OptionValue")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_REASON_ADJUST", "Options", "ReasonCode_ADJUST", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_REASON_ADJUST_DEF", "Options", "ReasonCode_ADJUST_Def", false)
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule(TransReason.KeyValueExists, "OptionValue")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_REASON_COUNT", "Options", "ReasonCode_COUNT", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_REASON_COUNT_DEF", "Options", "ReasonCode_COUNT_Def", false)
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule(TransReason.KeyValueExists, "OptionValue")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_REASON_SCRPR", "Options", "ReasonCode_SCRPR", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_REASON_SCRAP_DEF", "Options", "ReasonCode_SCRAP_Def", false)
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule(TransReason.KeyValueExists, "OptionValue")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_REASON_RETNUNUSABLE", "Options", "ReasonCode_RETNUNUSABLE", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_REASON_DELETETRANSFER", "Options", "ReasonCode_DLTFR", false),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_ISSUE_OVERDUE", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_OVERDUE_NONE", "Options", "OverdueItems", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_OVERDUE_WARN", "Options", "OverdueItems", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_OVERDUE_STOP", "Options", "OverdueItems", 0),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_ISSUE_OVERDUE_LIMIT", "Options", "OverdueLimit", 0),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_ISSUE_OVERDUE_LIMIT_OFFSET", "Options", "OverdueLimitOffset", 0),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_ISSUE_OVERDUE_LIMIT_MAX", "Options", "OverdueLimitMax", 0),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ITEMLIMITS", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLELIMITS", "Options", "EnableItemLimits", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ITEMLIMITSARESTRICTIONS", "Options", "ItemLimitsAreRestrictions", 0),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_DEFAULTLIMITINTERVAL", "Options", "DefaultLimitInterval", 1),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_ENABLELIMITTRANSSTATUS", "Options", "AllowReasonCodeForLimitOverrides", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTION_ENABLEREDFLAGLIMITS", "Options", "EnableRedFlagLimits", 0),

            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTION_TRANSCOUNTMESSAGE", null, null),
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_TRANSCOUNTLIMIT_NONE", "Options", "TransLimitMsg", 1, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_TRANSCOUNTLIMIT_WARN", "Options", "TransLimitMsg", 1, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_TRANSCOUNTLIMIT_BLOCK", "Options", "TransLimitMsg", 1, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTION_TRANSCOUNTLIMIT", "Options", "TransCountLimit", 10, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_RETURNTOALTCRIBBIN_TITLE", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_RETURNTOALTCRIBBIN_YES", "Options", "ReturnToAltLocationOption", 2, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_RETURNTOALTCRIBBIN_LIMITED", "Options", "ReturnToAltLocationOption", 2, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_RETURNTOALTCRIBBIN_NO", "Options", "ReturnToAltLocationOption", 2, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ISSUE_LABELS", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_LABELS_NONE", "Options", "IssueLabels", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_LABELS_ALL", "Options", "IssueLabels", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_LABELS_SELECTED", "Options", "IssueLabels", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ISSUE_LABELS_EXPENDABLE", "Options", "IssueLabelType0", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_LABELS_REWORKABLE", "Options", "IssueLabelType1", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_LABELS_DURABLE", "Options", "IssueLabelType2", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_LABELS_GAUGE", "Options", "IssueLabelType3", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_LABELS_KIT", "Options", "IssueLabelType4", false),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTION_LOTNUMBERS", null, null, false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_ENFORCELOTTRANSACTIONQUANTITY", "Options", "EnforceLotQuantity", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_ENFORCEONELOTPERBIN", "Options", "EnforceOneLotperBin", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_LOTACTIVATION", "Options", "LotActivation", false),

			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTION_LOTINACTIVATION", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_LOTINACTIVATION_NEVER", "Options", "LotInactivation", 1), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_LOTINACTIVATION_ZERO", "Options", "LotInactivation", 1),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_LOTINACTIVATION_ZEROORLESS", "Options", "LotInactivation", 1),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_ISSUE_ADVANCED_ALTSCANCODE", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_PULLRESERVATIONFROMALTSCANCODE", "Options", "PullReservationFromAltScanCode", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ISSUE_MESSAGENOTCHECKEDIN", "Options", "MsgNotCheckedIn", string.Empty),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_ISSUE_MESSAGEMULTIPLERESERVATIONS", "Options", "MsgMultipleApproved", string.Empty),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_ISSUE_MESSAGEALREADYCHECKEDOUT", "Options", "MsgAlreadyCheckedOut", string.Empty),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_ISSUE_MESSAGENOAPPROVEDRESERVATION", "Options", "MsgNoApprovedReservation", string.Empty),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_BYPASSSUCCESSSOUND", "Options", "PullReservationSkipGoodSound", false),

			// pricing options
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_PRICING", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_COSTRATIO", "Options", "GlobalCostRatio", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_USESUPPLIERCOST", "Options", "UseSupplierCost", true),
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_FIFO", null, null), 
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_FIFO_ENABLE", "FIFO", "Enabled", false, "Inventory:Cost Information")
            {
                AddInstanceRulesHandler = x =>
                {
                    // When FIFO is being switched off, DisableFIFOWarning counts the stations
                    // still using FIFO pricing or FIFO tracking and warns if there are any. The
                    // command that follows passes only the new bool to EnableFIFOCommand.
                    x.AddInstanceRule<OptionTreeObject>(DisableFIFOWarning, "OptionValue");
                },
                GetExecuteCommand = x => TransactionalCommand<EnableFIFOCommand, bool>.CreateCommand((bool)x.OptionValue, "Base")
            }, 
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_FIFO_PURGEZERO", "FIFO", "PurgeDepleted", false, "Inventory:Cost Information"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_FIFO_RETAINDATE", "FIFO", "RetainDate", false, "Inventory:Cost Information"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_FIFO_RETURNCREDIT", "FIFO", "RETN_Credit", 0, "Inventory:Cost Information"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_FIFO_RTOPNCREDIT", "FIFO", "RTOPN_Credit", 0, "Inventory:Cost Information"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_PRINT", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_PRINTPREVIEW", "Options", "PrintPreview", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_ISSUE_AUTOPRINT", "Options", "AutoPrint", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_RESERVE_AUTOPRINT", "Options", "AutoPrintReserve", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_RESERVEAPPROVE_AUTOPRINT", "Options", "AutoPrintReserveApprove", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_RETURNRECEIPT", "Options", "ReturnReceipt", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_PURCH_AUTORECEIVE", "Options", "AutoReceiveReport", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTOTRANSFER", "Options", "AutoTransfer", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_ENTERPRISE, "IDS_AUTOMATICALLYPRINTTRANSFERLABEL", "Options", "PrintTransferLabel", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_ENTERPRISE, "IDS_AUTOMATICALLYPRINTTRANSFERSHEET", "Options", "PrintTransferSheet", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_PRINTCHECKLISTONISSUE", "Options", "CheckOutReportIssue", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT | OptionFlags.OIF_LOCAL, "IDS_PRINTFORFODEMPLOYEEONLY", "Options", "CORptIssueFODOnly", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_PRINTCHECKLISTONRETURN", "Options", "CheckOutReportReturn", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT | OptionFlags.OIF_LOCAL, "IDS_PRINTFORFODEMPLOYEEONLY", "Options", "CORptReturnFODOnly", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_LOCAL, "IDS_OPTION_INCOMPLETEASSEMBLYREPORT", "Options", "IssueIncompleteKitReport", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTION_GAUGESTATUSCHANGEREPORT", "Options", "AutoGaugeStatusChangeReport", false),//Re-Activation/Activation

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_RFID_PRINTER_OPTIONS", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_RFIDPRINTER_EPCPREFIX", "RFIDPrinter", "EPCPrefix", string.Empty)
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule(RangerBO.ValidRFIDPrefixValue, "OptionValue")
            }, 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_RFIDPRINTER_PREVENTCHANGEPREFIX", "RFIDPrinter", "PreventPrefixChanges", false),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_GAUGE", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_PASTDUEGAUGE", "Options", "IssuePastDueGauge", true, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_INACTIVEGAUGE", "Options", "IssueInactiveGauge", false, "Gauge:Edit Gauge"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLESERIALIDREISSUE", "Options", "EnableSerialIDReissue", false, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_REISSUERESETDUEDATE", "Options", "SerialIDReissueResetDate", false, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_DEFAULTPRECISION", "Settings", "DefaultPrecision", WX_DEFAULT_PRECISION),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_LOCKCALIBRATIONRECORDS", "Options", "LockCalibrationRecords", false, "Misc:Security"),
            // SerialID item options
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_LOCALNEXTSERIALID", "Options", "NextSerialID", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_DISABLEAUTOSERIALIDGENERATION", "Options", "DisableKeyGen_ITEMSERIAL", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_RECEIVETOCALIBRATION", "Options", "ReceiveToCalibration", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_RETNPROMPTIFMULTIPLEBINS", "Options", "RETNPromptSelectBin", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_OPTION_SHOWUSERNONSERIALIDVIEW", "Options", "ShowUserNonSerialIDView", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_ALLOWGAUGEREASSIGNMENT", "Options", "AllowGaugeReassignment", false), 
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_ENABLERFIDLASTSEENNETWORK", null, null, false), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ENABLERFIDLASTSEEN_DISABLED", "Options", "EnableRFIDLastSeenTracking", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ENABLERFIDLASTSEEN_SERIALIZED", "Options", "EnableRFIDLastSeenTracking", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ENABLERFIDLASTSEEN_ALL", "Options", "EnableRFIDLastSeenTracking", 0),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTION_AUTOSELECTSERIALIDHEADER", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTION_AUTOSELECTSERIALID_ENABLE", "Options", "AutoSelectSerialID", true),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_AUTOSELECTSERIALID_NOCHOICE", "Options", "AutoSelectSIDType", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_AUTOSELECTSERIALID_LASTISSUE", "Options", "AutoSelectSIDType", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_AUTOSELECTSERIALID_EXPIRATION", "Options", "AutoSelectSIDType", 0, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_INACTIVEHEADER", null, null, false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_INACTIVE_ALLOWALWAYS", "Options", "RestrictInactiveStatus", false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_INACTIVE_ALLOWIFUNUSED", "Options", "RestrictInactiveStatus", false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_INACTIVE_ALLOWONLYINCALIBRATION", "Options", "RestrictInactiveStatus", false, "Misc:Security"), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_PROMPTFORSTATUSRC", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_SERIALSTATUS0", "Options", "PromptForStatusRC0", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS1", "Options", "PromptForStatusRC1", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS2", "Options", "PromptForStatusRC2", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS3", "Options", "PromptForStatusRC3", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS4", "Options", "PromptForStatusRC4", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS5", "Options", "PromptForStatusRC5", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS6", "Options", "PromptForStatusRC6", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS7", "Options", "PromptForStatusRC7", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_DEFAULTSTATUSREASONCODE_INCALIBRATION", "Options", "StatusReasonCode_InCal", false, "Gauge:Edit Gauge")
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(SQLFilterInCalReasonCodes, "OptionValue")
            }, 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_SERIALSTATUS8", "Options", "PromptForStatusRC8", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS9", "Options", "PromptForStatusRC9", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS10", "Options", "PromptForStatusRC10", false, "Gauge:Edit Gauge"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SERIALSTATUS11", "Options", "PromptForStatusRC11", false, "Gauge:Edit Gauge"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_RETURNSIDOPTHEADER", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_RETURNSIDTOSAMECRIB", "Options", "SIDReturnState", 0, null, "1"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_RETURNSIDANYWHEREBUTISSUED", "Options", "SIDReturnState", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_RETURNSIDANYWHERE", "Options", "SIDReturnState", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_RETURNSIDANYWHERENOUNIQUEBIN", "Options", "SIDReturnIfNoBin", false, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_MAINTAINBINASSOCIATIONFORINREPAIR", "Options", "MaintainBinForInRepair", false, null) { AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(OptionManager.SQLQueryTimeoutRestartRequired, "OptionValue") },

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_RETURNOPTHEADERGAUGE", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_RETURNSIDTOSAMECRIB", "Options", "GaugeReturnState", 0, null, "1"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_RETURNSIDANYWHEREBUTISSUED", "Options", "GaugeReturnState", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_RETURNSIDANYWHERE", "Options", "GaugeReturnState", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_RETURNSIDANYWHERENOUNIQUEBIN", "Options", "GaugeReturnIfNoBin", false, null),

            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTION_REASSIGNHOMECRIBONTRANSFER", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_REASSIGNHOMECRIB_YES", "Options", "TransferReassignHomeCrib", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_REASSIGNHOMECRIB_PROMPT", "Options", "TransferReassignHomeCrib", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_REASSIGNHOMECRIB_NO", "Options", "TransferReassignHomeCrib", 0, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_GAUGE_DISPLAYSTATUS", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_DONTDISPLAYGAUGESTATUSONISSUE", "Options", "ShowGaugeStatusOnIssue", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_DISPLAYGAUGESTATUSONISSUE", "Options", "ShowGaugeStatusOnIssue", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_DISPLAYGAUGESTATUSONACTIVATION", "Options", "ShowGaugeStatusOnIssue", 0, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_GAUGECALSCHEDCALC", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ALLOWUSAGEDAYRECALCULATION", "Options", "AllowGaugeUsageRecalc", true, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_GAUGECALSCHEDCALC_NOHOLIDAYS", "Options", "IgnoreHolidaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),

			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_GAUGECALSCHEDCALC_WEEKDAYS", null, null),

			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT | OptionFlags.OIF_FLAGSVALUE, "IDS_SUNDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_FLAGSVALUE, "IDS_MONDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_FLAGSVALUE, "IDS_TUESDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_FLAGSVALUE, "IDS_WEDNESDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_FLAGSVALUE, "IDS_THURSDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_FLAGSVALUE, "IDS_FRIDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_FLAGSVALUE, "IDS_SATURDAY", "Options", "IgnoreWeekdaysWhenCalcingCalDate", false, "Gauge:Edit Calibration Schedule"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_NO", "Options", "IssueEditCF", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_ALL", "Options", "IssueEditCF", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_SELECTED", "Options", "IssueEditCF", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_DURABLE", "Options", "IssueEditCFType2", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_GAUGE", "Options", "IssueEditCFType3", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ISSUE_EDIT_CUSTOMFIELDS_KIT", "Options", "IssueEditCFType4", false),

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_KITASSEMBLY", null, null, false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_VERIFYKIT", "Options", "VerifyKit", true),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ALLOWISSUEINCOMPLETEASSEMBLY", "Options", "WarnIssueIncompleteKit", 1), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WARNISSUEINCOMPLETEASSEMBLY", "Options", "WarnIssueIncompleteKit", 1),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PREVENTISSUEINCOMPLETEASSEMBLY", "Options", "WarnIssueIncompleteKit", 1),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_AUTOVERIFICATIONREQUIRED", "Options", "AutoVerificationRequired", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_ALLOWLOCKKITBOM", "Options", "AllowLockKitBOM", false),

			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_ADVANCEDKITDISPLAY", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_KITDONOTSHOW", "Options", "AdvancedKitPage", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_KITSHOWIFAPPLICABLE", "Options", "AdvancedKitPage", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_SHOWALWAYS", "Options", "AdvancedKitPage", 0), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ASSTRANS", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ASSTRANS_GAUGE", "Options", "AssemblyTransGauge", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ASSTRANS_DURABLES", "Options", "AssemblyTransSerialized", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ASSTRANS_INSPECTEDTOOLS", "Options", "AssemblyTransInspected", 0),

			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_ASSEMBLYTRANSMISSINGGROUP", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ASSEMBLYTRANSMISSINGOPTION", "Options", "AssemblyTransIncludeMissing", 1),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ASSEMBLYTRANSUNUSABLEOPTION", "Options", "AssemblyTransAllowUnusable", 0),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_RETOVERDUEASSEMGAUGES", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_OVDGAUGEDONOTSHOW", "Options", "OverdueAssemGaugesToCal", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_OVDGAUGEAUTO", "Options", "OverdueAssemGaugesToCal", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_OVDGAUGESHOW", "Options", "OverdueAssemGaugesToCal", 0), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_ENTERPRISE, "IDS_COPYKITCFTOSERIALIDCF", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_COPYKITCFTOSERIALIDCF_NO", "Options", "CopyKitCFtoSIDCFOnIssue", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_COPYKITCFTOSERIALIDCF_YES", "Options", "CopyKitCFtoSIDCFOnIssue", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_COPYKITCFTOSERIALIDCF_REVIEW", "Options", "CopyKitCFtoSIDCFOnIssue", 0), 

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_BATCHTRANSACTIONS", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTOMATICBATCHTRANSACTIONS", "Options", "AutomaticBatchTransactions", true), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_IGNOREBATCHFILEDATETIME", "Options", "IgnoreBatchDateTime", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_BATCHSYNCBASEDONPDTTIME", "Options", "SyncBatchTrans", false),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_COUNTOPTIONREJECTTRANS", "Options", "TranCountState", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_COUNTOPTIONRECORDTRANS", "Options", "TranCountState", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_COUNTOPTIONREJECTTRANSWITHREASON", "Options", "TranCountState", 0), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_COUNTOPTIONWITHADJ", "Options", "TranCountStateSub1_ReasonCode", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_COUNTOPTIONWITHNOADJ", "Options", "TranCountStateSub2_ReasonCode", false), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_COUNTOPTIONACCEPTTRANWITHCURDATE", "Options", "TranCountState", 0), 

			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_GRACEPERIOD", "Options", "BatchTransGracePeriod", DEFAULTGRACEPERIOD), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_BATCHERRORTOLERANCEHEADER", null, null, false), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_BATCHERRORTOLERANCELOW", "Options", "BatchErrorTolerance", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_BATCHERRORTOLERANCEMEDIUM", "Options", "BatchErrorTolerance", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_BATCHERRORTOLERANCEHIGH", "Options", "BatchErrorTolerance", 0),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_BATCHASSUMEISSUERETURN", "Options", "BatchAssumeIssueReturn", false),

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_RECEIVEOPTIONS", null, null), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_CONFIRMOVERRECEIVESANDUNDERRECEIVES", "Options", "ConfirmReceives", false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_PERCENTTOLERANCEFORRECEIVEDIFFERENCES", "Options", "ReceiveTolerance", 0, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_UNRECEIVETIMELIMITINDAYS", "Options", "UnreceiveTimeLimit", 0, "Misc:Security"),

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_PASSWORD", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_REQUIREPASSWORD", "Database", "RequirePassword", false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_EXPIRECHANGEDPASSWORDIMMEDIATELY", "Database", "ExpireChangedPassword", false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_NUMERICONLYPASSWORD", "Database", "NumericOnlyPassword", false, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_PASSWORDEXPIRATION", "Database", "PasswordExpirationInterval", 0, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_MINIMUMPASSWORDLENGTH", "Database", "MinPasswordLength", 0, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTION_PASSWORDCOMPLEXITYREGEX", "Database", "PasswordRegex", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTION_PASSWORDCOMPLEXITYMESSAGE", "Database", "PasswordRegexMsg", false, "Misc:Security"),

			// login/logout options.
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_LOGIN", null, null),
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_DISABLELOGINAUDITING", "Options", "EnableLoginAuditing", 0, "Misc:Security")
            {
                GetExecuteCommand = x => TransactionalCommand<LoginManager.ActivateLoginDisablingCommand, bool>.CreateCommand(false, "Base")
            },
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ENABLELOGINAUDITING", "Options", "EnableLoginAuditing", 0, "Misc:Security")
            {
                GetExecuteCommand = x => TransactionalCommand<LoginManager.ActivateLoginDisablingCommand, bool>.CreateCommand(true, "Base")
            },
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT, "IDS_OPTIONS_MAXLOGINATTEMPTS", "Options", "MaxFailedLoginAttempts", 3, "Misc:Security") { AddInstanceRulesHandler = x => { x.AddInstanceRule(CustomRules.NullableIntegerMinValue<int>, new CommonRules.IntegerMinValueRuleArgs("OptionValue", 3)); } },
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_LOGINLOCKOUTPERIOD", "Options", "LoginLockoutPeriod", 10, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_MAXLOGINIDLEPERIOD", "Options", "MaxLoginIdlePeriod", ATRSTATUS_DEFAULT_REFRESH_INTERVAL, "Misc:Security")
            {
                AddInstanceRulesHandler = x =>
                {
                    // This registers an inline rule instead of the plain minimum rule, so that -1
                    // can bypass the minimum of ATRSTATUS_DEFAULT_REFRESH_INTERVAL (60). The same
                    // IntegerMinValueRuleArgs, naming OptionValue and carrying 60, is passed into
                    // the shared rule below, so any failure message comes from that rule.
                    x.AddInstanceRule(
                        (target, args) =>
                        {
                            // The value starts as valid. It becomes invalid only if the value
                            // parses as an integer other than -1 and then fails the shared minimum
                            // check.
                            var isValid = true;
                            // Worked cases: "30" parses to 30, which is not -1, so the minimum
                            // rule runs and fails because 30 < 60. "-1" parses but skips the check
                            // and passes. "abc" does not parse and passes. "120" runs the check
                            // and passes. OptionValue has ToString called on it directly, so the
                            // value is expected to be non-null here.
                            if (int.TryParse(((OptionTreeObject)target).OptionValue.ToString(), out var val) && val != -1)
                            {
                                // This hands off to the shared nullable-minimum rule with the same
                                // target and args. Its result, and any description it sets on
                                // args, become this rule's outcome.
                                isValid = CustomRules.NullableIntegerMinValue<int>(target, args);
                            }
                            // This returns true unless the shared minimum rule ran and rejected
                            // the value.
                            return isValid;
                        }
                        , new CommonRules.IntegerMinValueRuleArgs("OptionValue", ATRSTATUS_DEFAULT_REFRESH_INTERVAL));
                }
            },

            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ACTIVATELOGINDISABLING", "Options", "ActivateLoginDisabling", false, "Misc:Security") { AddInstanceRulesHandler = x => { x.AddInstanceRule<OptionTreeObject>(ValidDateRequired, "OptionValue"); } },

			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_DAYSTOPREVENTPASSWD", "Options", "DaysToPreventPasswdReuse", 30, "Misc:Security"),

			// Login status/notification options.
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTION_PRIORLOGINNOTIFICATION", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_PRIORLOGINDONOTSHOW", "Options", "ShowLoginStatus", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_PRIORLOGINSHOWUNSUCCESFULONLY", "Options", "ShowLoginStatus", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_PRIORLOGINSHOWALWAYS", "Options", "ShowLoginStatus", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_LOGINSTATUSMESSAGE", "Options", "LoginStatusMessage", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_INACTIVITYLOGOUTTHRESHOLD", "Options", "InactivityLogoutThreshold", 0, "Misc:Security")
            {
                AddInstanceRulesHandler = x =>
			    {
                    // Any change to InactivityLogoutThreshold raises the restart warning from
                    // SQLQueryTimeoutRestartRequired. Despite its name, that rule is attached to
                    // many entries that have nothing to do with query timeouts, such as EnableCNS,
                    // EnableDataWarehouse, MaintainBinForInRepair, UseDatabaseTime and
                    // DatabaseTimeOffset.
                    x.AddInstanceRule<OptionTreeObject>(SQLQueryTimeoutRestartRequired, "OptionValue");
			    }
            },

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_PRIREZASERVER", null, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_DISABLECMSERVERAUTOLAUNCH", "Options", "NoAutoStartServer", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_AUTOPRINTUNPRINTEDPOS", "Advanced", "PrintUnPrinted", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_USECMPRINT", "Advanced", "UseCmPrint", false),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_DEPRECATED, "IDS_MAXCMPRINT", "Advanced", "MaxCmPrintReports", 5, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_COPYREGSETTING", "Options", "CopytheRegistry", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_DISABLESERVERFAX", "Advanced", "DisableServerFax", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_DISABLESERVEREMAIL", "Advanced", "DisableServerEMail", false, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_ENABLEREMOTELOGSERVER", "Advanced", "CMServerIPC", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_CMSERVERODBCQUERYTIMEOUT", "Advanced", "CMServerODBCQueryTimeout", -1, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_CMSERVERMONITORINTERVAL", "Advanced", "CMServerInterval", ATRSTATUS_DEFAULT_REFRESH_INTERVAL, "Database Utilities:Protected Options")
            {
				AddInstanceRulesHandler = x =>
				{
					// Sets the lower bound for CMServerInterval at 5. A value of 3 breaks this
					// rule.
					x.AddInstanceRule(CustomRules.NullableIntegerMinValue<int>, new CommonRules.IntegerMinValueRuleArgs("OptionValue", 5));
					// Sets the upper bound at ATRSTATUS_DEFAULT_REFRESH_INTERVAL, which is also
					// this entry's value, so the value sits at the top of the allowed span. A
					// value of 90 breaks this rule. Both rules are registered on OptionValue and
					// checked on their own, so a value can break only one of them at a time.
					x.AddInstanceRule(CustomRules.NullableIntegerMaxValue<int>, new CommonRules.IntegerMaxValueRuleArgs("OptionValue", ATRSTATUS_DEFAULT_REFRESH_INTERVAL));
				}
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTOPOPULATEDASHBOARDTABLES", "Advanced", "AutoDashboardTables", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_SENDATRDOWNALERTS", "Advanced", "SendDownMachineAlerts", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_INTERVALFORLPRCHECK", "Advanced", "LPRAlertInterval", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CMSERVEREMPLOYEE", "Advanced", "CMServerEmployee", false, "Database Utilities:Protected Options") { AddInstanceRulesHandler = x => x.AddInstanceRule(TransReason.KeyValueExists, "EMPLOYEE") }, 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_CMSERVERAUDITING", "Advanced", "EnableCMServerAuditing", false),

			// Paths
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE, "IDS_OPTIONS_PATHS_TITLE", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_UPDATEPATH", "Options", "UpdatePath"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_DATAPATH", "Options", "DataPath"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_CUSTOMPATH", "Options", "CustomPath"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_IMPORTPATH", "Options", "ImportPath"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_IMAGEPATH", "Options", "ImagePath"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_LOGPATH", "Options", "LogPath"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DB_MSSQL | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_PATH, "IDS_OPTIONS_DROPBOXPATH", "Options", "DropBoxPath"),


			//ATR Status options
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCALONLY, "IDS_ATR_STATUS_GROUP", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_ATR_REFRESH_INTERVAL", "ATRStatus", "RefreshInterval", ATRSTATUS_DEFAULT_REFRESH_INTERVAL),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_ATR_REPORTING_LIMIT", "ATRStatus", "ReportingLimit", ATRSTATUS_DEFAULT_REPORTING_LIMIT),

            //CMProxy Options
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCALONLY | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_GROUP", null, null),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_BANNER1", "CMProxy", "AuthenticationBanner1", false),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_BANNER2", "CMProxy", "AuthenticationBanner2", false),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_HANDSHAKE_FREQUENCY", "CMProxy", "HandShakeFrequency", 0),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_IDLE_TERMINATION", "CMProxy", "IdleTermination", 0),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_MAX_CONNECTION_TIME", "CMProxy", "MaxConnectionTime", 0),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_DEPRECATED, "IDS_CMPROXY_SWEEP_FREQUENCY", "CMProxy", "SweepFrequency", 0),

			// Camera Options
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_CAMERA_GROUP", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_CAMERA_MAXSTORE", "Camera", "MaximumStoredImages", CAMERA_DEFAULT_MAXSTORE),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_CAMERA_SNAPISSUE", "Camera", "SnapISSUE", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_CAMERA_SNAPRETURN", "Camera", "SnapRETURN", 0),

			// CM Lock Options
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_CMLOCK", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CMLOCK_APIKEY", "Options", "CMLockAPIKey"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CMLOCK_ENDPOINT", "Options", "CMLockEndpoint"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_CMLOCK_ALERTINTERVAL", "Options", "CMLockAlertInterval"),

			// Advanced options
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_ADVANCED", null, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_TRUNCCHARFIELDS", "Advanced", "TruncateCharFields", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_SQLEXECDIRECT", "Advanced", "SQLExecDirect", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_MAXTEXTLENGTH", "Advanced", "MaxTextLength", 255, "Database Utilities:Protected Options"),

			// Other Options.
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_BARCODEOPTIONS", null, null, false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_BARCODETIMEOUT", "Settings", "BarcodeTimeout", 500), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_ENABLERFIDBARCODESUPPORT", "Settings", "BarCodeEnableRFID", true), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_ENABLEUNICODEKEYBOARDMESSAGESUPPORT", "Settings", "BarCodeEnableUnicode", false), 

            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_VIRTUALLIST", "Settings", "VirtualList", true),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_ARRANGECOLUMNS", "Settings", "ArrangeColumns", true), 

            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_GRIDLINES", "Settings", "GridLines", false),

            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DB_ACCESS | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_OPTIMISTICLOCKING", "Advanced", "OptimisticLocking", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_DB_ACCESS | OptionFlags.OIF_DB_ORACLE | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_PRINTUSER", "Options", "DBPrintUserName", false),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_CESOFTWAREUPDATEPATH", "Options", "CEUpgradePath", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_DISABLEUPGRADE", "Options", "DisableDatabaseUpgrade", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_USEEXTITEMACCESSCODES", "Options", "UseExtendedItemAccessCodes", false, "Database Utilities:Protected Options")
            {
                AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(ExtendItemAccessCodesWarning, "OptionValue"),
                GetExecuteCommand = x => TransactionalCommand<ExtendItemAccessCodesCommand, bool>.CreateCommand((bool)x.OptionValue, "Base")
            },
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_EMAILATTACHMENT", "Advanced", "MaxAttachmentSize", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_DISABLEFPEXCEPTIONS", "Advanced", "DisableFPExceptions", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_PROTECTBADGENUMBER", "Options", "HideBadgeNumber", false, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_SIGNONEMPLOYEELOOKUP", "Advanced", "DisableSignOnEmployeeSearch", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_CRIBTRACKING", "Options", "CribTracking", false, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTION_PROMPTFORTRACKING", "Options", "CribTrackingPrompt", false, "Misc:Security"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_FILLANDKILL", "Options", "FillAndKill", false, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_TRANSFERADJUSTMENTREASONCODE", "Options", "ReasonCode_TransferAdjust_Def", false) { AddInstanceRulesHandler = x => x.AddInstanceRule(TransReason.KeyValueExists, "OptionValue") },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_DISPLAYCONFIRMTRANSFERPROMPT", "Options", "DisplayTransferConfirmation", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_RETRYCONNECTION", "Options", "RetryConnectAtStart", false, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTORESERVESELFAPPROVAL", "Options", "AutoApproveReservations", false, "Misc:Security"), 

            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_USEDATABASETIME", "Options", "UseDatabaseTime", false, "Database Utilities:Protected Options") { AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(OptionManager.SQLQueryTimeoutRestartRequired, "OptionValue") },
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_DATABASETIMEOFFSET", "Options", "DatabaseTimeOffset", 0) { AddInstanceRulesHandler = x => { x.AddInstanceRule(CustomRules.NullableIntegerMinValue<int>, new CommonRules.IntegerMinValueRuleArgs("OptionValue", -24)); x.AddInstanceRule(CustomRules.NullableIntegerMaxValue<int>, new CommonRules.IntegerMaxValueRuleArgs("OptionValue", 24)); x.AddInstanceRule<OptionTreeObject>(OptionManager.SQLQueryTimeoutRestartRequired, "OptionValue"); } },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_COMPUTELOCALTRANSTIME", "Options", "ComputeLocalTransTime", false, "Database Utilities:Protected Options"),

            #region Advanced Options
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ENABLEPICKITEMS", "Advanced", "EnablePickItems", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLERESTOCKTRANSFERS", "Advanced", "EnableRestockTransfers", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_USEDIALUP", "Options", "UseDialUpToConnectToInternet", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLEPODETAILREASONCODEEDITING", "Options", "EnablePODetailReasonCodeEditing", false),
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_INDENT, "IDS_OPTIONS_PODETAILREASONCODEEDITINGDEFAULT", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_POEDITALL", "Options", "PODetailReasonCodeEditingDefault", 2),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_POEDITONE", "Options", "PODetailReasonCodeEditingDefault", 2),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_POEDITNONE", "Options", "PODetailReasonCodeEditingDefault", 2),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_DAYSTORETAINDROPBOXFILES", "Options", "DaysToRetainEmailDropBoxFiles", 7, "Misc:Security") { AddInstanceRulesHandler = x => x.AddInstanceRule(CustomRules.NullableIntegerMinValue<int>, new CommonRules.IntegerMinValueRuleArgs("OptionValue", 0)) },
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_DOMAINSALLOWEDFORRESTRICTEDREPORTS", "Options", "DomainsAllowedForRestrictedRpts", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_MINCMVERSION", "Options", "MinCMVersion", string.Empty, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_CUSTOMBADGERESOLVER", "Advanced", "CustomBadgeResolverSP", false, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_REQUIRERENAMECONFIRMATION", "Advanced", "RequireRenameConfirmation", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ENABLEBINAPPROXIMATEQTY", "Advanced", "EnableBinApproximateQty", false)
            {
                GetExecuteCommand = x => TransactionalCommand<EnableBinApproximateQtyCommand, bool>.CreateCommand((bool)x.OptionValue, "Base")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_CRIBOUTOFSTOCK", "Options", "EnableCribOutOfStock", false),

            // dtb message exception options
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_DBEXCEPTIONDISPLAY", null, null), 
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_MAXDBERRORMSGLENGTH", "Options", "MaxDBErrorMsgLength", 0)
            {
				AddInstanceRulesHandler = x => x.AddInstanceRule(CustomRules.NullableIntegerMaxValue<int>, new CommonRules.IntegerMaxValueRuleArgs("OptionValue", 4096))
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_TRUNCATEERRMSGBEFORECHARSEQ", "Options", "TruncateErrMsgBeforeCharSeq", false), 

            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_TRUNCATECHARSEQCRLN", "Options", "TruncateCharSeq", 0), 
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_TRUNCATECHARSEQCUSTOM", "Options", "TruncateCharSeq", 0), 
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_CUSTOMTRUNCATECHARSEQ", "Options", "CustomTruncateCharSeq", false), 
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_DEPRECATED, "IDS_OPTIONS_OCCURRENCESBEFORETRUNCATION", "Options", "TruncateSeqsBeforeTruncation", 1), 
            #endregion
			// views technology integration options
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_VTOPTIONS", null, null), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_ENABLEVIEWTECHNOLOGYINTERFACE", "VT", "EnableInterface", 0) { GetExecuteCommand = x => TransactionalCommand<EnableViewTechnologyCommand, bool>.CreateCommand((bool)x.OptionValue, "Base") }, 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_VTHOST", "VT", "Host", string.Empty), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_VTUSER", "VT", "User", string.Empty), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_VTPASSWORD", "VT", "Password", string.Empty),
			// mobile view integration options
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_MVOPTIONS", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_ENABLEMOBILEVIEWINTERFACE", "MV", "EnableInterface", 0)
            {
			    AddInstanceRulesHandler = x => { x.AddInstanceRule<OptionTreeObject>(EnableMobileViewWarning, "OptionValue"); x.AddInstanceRule<OptionTreeObject>(EnableMobileLicenseCheck, "OptionValue"); },
			    GetExecuteCommand = x => TransactionalCommand<EnableMobileViewCommand, bool>.CreateCommand((bool)x.OptionValue, "Base")
            }, 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_MVHOST", "MV", "Host", string.Empty), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_MVPORT", "MV", "Port", 80),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_MVUSER", "MV", "User", string.Empty), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_MVPASSWORD", "MV", "Password", string.Empty),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_MVUSESECURECONN", "MV", "UseSecureConn", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_MVLOCATIONURLMASK", "MV", "LocationURLMask", MV_LOCATION_URL_MASK),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_MVEMPLOYEE", "MV", "Employee", string.Empty),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_MVHISTORYSIZE", "MV", "HistorySize", 100),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_MVMAPREFRESHRATE", "MV", "MapRefreshRate", 1)
        };


        /// <summary>
        /// Purchasing catalogue. Most entries use the "Purchasing" section, and the FLOAT entries
        /// pass decimal literals such as 5.000M and 0.25M. SalesTax is checked by WarnSalesTaxRate.
        /// RequestFilter is checked by running it as an inventory query in ValidateRequestFilter.
        /// ContractItemNumber must exist as an INVENTRY key through CheckItemNumber. After it is
        /// saved, NotifyFillableReservations calls ReservationManager.OnReservationOptionsChanged.
        /// The four DefaultWOOrderOption entries are GROUP|CHECKBOX items sharing one key, while
        /// DefaultReservationOrderOption uses plain radios.
        /// </summary>
        private static OptionInfo[] _orderOptions = {
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_GENERAL", null, null, false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_SALESTAX", "Options", "SalesTax", 5.000M) { AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(WarnSalesTaxRate, "OptionValue") }, 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_DEFAULTPONUMBER", "Purchasing", "NextPONumber", ""), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_ADJUSTUSAGE", "Purchasing", "AdjustUsage", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_AUTOREQUIRED", "Purchasing", "AutoRequired", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_AUTOPROMISED", "Purchasing", "AutoPromised", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_DURABLEBYBINQTY", "Purchasing", "DurableByBinQuantity", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_EXCLUDEUNUSABLEFROMPLANTQTY", "Purchasing", "ExcludeUnusableFromPlantQty", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_TRANSFERSURPLUS", "Purchasing", "TransferSurplus", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_AUTOUPDATESATELLITETRANSFERQTY", "Purchasing", "AutoUpdateSatelliteTransfQty", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_EXCESSIGNORESORDERSANDINCOMING", "Purchasing", "ExcessIgnoreIncoming", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_AUTOTRANSFERCASESIZE", "Purchasing", "AutoTransferCaseSize", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_AUTODELETESYSTRANSFERS", "Purchasing", "AutoDeleteSysTransfers", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ORDER_PREVENTORDERINGEXPIREDITEMS", "Purchasing", "PreventOrderingExpiredItems", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_RECALCALLBINS", "Purchasing", "RecalcAllBins", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_LIMITPURCHASEBINTOAREA", "Purchasing", "LimitDefaultBinToArea", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_DAYSMORETHANLEADTIME", "Purchasing", "MoreLeadDays", 0), 
            new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_POSTATUSONORDER", null, null), 
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_WAITINGFORQUOTEISONORDER", "Purchasing", "QuotesAreOrders", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_REQUESTEDISONORDER", "Purchasing", "RequestsAreOrders", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_ERRORISONORDER", "Purchasing", "ErrorsAreOrders", false),  
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_PURCHASEREQUESTS", null, null, false), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PURCHASEREQUESTS_NONE", "Purchasing", "RequestType", 1), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PURCHASEREQUESTS_SIMPLE", "Purchasing", "RequestType", 1), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_PURCHASEREQUESTS_ENHANCED", "Purchasing", "RequestType", 1), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_PURCHASEREQUESTS_FILTER", "Purchasing", "RequestFilter", null) { AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(ValidateRequestFilter, "OptionValue") }, 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_PURCHASEREQUESTS_AUTOCLOSE", "Purchasing", "AutoCloseRequestOnReceive", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTION_SPECIALCONTRACTITEMNUMBER", "Purchasing", "ContractItemNumber", null) { AddInstanceRulesHandler = x => x.AddInstanceRule<OptionTreeObject>(CheckItemNumber, "OptionValue") },
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_REQUIREAPPROVERONREQUEST", "Purchasing", "RequestRequireApprover", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_REQUIRECRIBONREQUEST", "Purchasing", "RequestRequireCrib", true), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_REQUIRERESEARCHERONREQUEST", "Purchasing", "RequestRequireResearcher", true),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_RECEIVETOALTCRIBBIN_TITLE", null, null, false), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_RECEIVETOALTCRIBBIN_YES", "Purchasing", "ReceiveToAltLocationOption", 0, null, "0"), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_RECEIVETOALTCRIBBIN_LIMITED", "Purchasing", "ReceiveToAltLocationOption", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_RECEIVETOALTCRIBBIN_NO", "Purchasing", "ReceiveToAltLocationOption", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_RECEIVETOALTCRIBBIN_EMPTY", "Purchasing", "ReceiveToAltLocationEmpty", 1),

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_ORDERINGPARAMETERS", null, null, false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_COSTOFORDERING", "Purchasing", "CostOfOrder", 2.00M), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_COSTOFTRANSFER", "Purchasing", "CostOfTransfer", 2.50M), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_CARRYINGCOST", "Purchasing", "CarryCost", 0.25M), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_AVERAGEUSAGEMONTHS", "Purchasing", "UsageMonths", 12), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_DEFAULTLEADTIME", "Purchasing", "LeadTime", 7), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_DEFAULTLEADTIMETRANSFERS", "Purchasing", "LeadTimeTransfer", 3), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ADDSHORTFALL", "Purchasing", "AddShortFall", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_MAXMONTHSSUPPLY", "Purchasing", "MaxMonthsSupply", 12), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_MONTHSTOEXCESSFLOOR", "Purchasing", "MonthsToExcessFloor", 2.00M), 

			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_SAFETY_TITLE", null, null, false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_SAFETYSTOCKRATIO", "Purchasing", "SafetyStock", 0.70M), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_FLOAT, "IDS_OPTIONS_SAFETYSTOCKRATIOCRITICAL", "Purchasing", "SafetyStockCritical", 0.70M),
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_SAFETYSTOCKFORMULA_TITLE", null, null, false), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_SAFETYSTOCKFOMULA1", "Purchasing", "SafetyStockFormula", 0, null, "0"), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_SAFETYSTOCKFOMULA2", "Purchasing", "SafetyStockFormula", 0, null, "0"), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_SAFETYSTOCKFOMULA3", "Purchasing", "SafetyStockFormula", 0, null, "0"), 

            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_WO", null, null), 
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_COMPUTEWONEEDS", "Purchasing", "CheckWONeeds", true), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_ENTERPRISE, "IDS_MAINTENANCECRIB", "Purchasing", "MaintenanceCrib", 0), 

            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_ENTERPRISE, "IDS_DEFAULTWOORDEROPTION", null, null, false),
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_ORDEROPTIONDEFAULT", "Purchasing", "DefaultWOOrderOption", 0), 
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_ORDEROPTIONADDITIONAL", "Purchasing", "DefaultWOOrderOption", 0), 
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_ORDEROPTIONMINIMUM", "Purchasing", "DefaultWOOrderOption", 0), 
            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_ORDEROPTIONNONE", "Purchasing", "DefaultWOOrderOption", 0), 

            new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDR_RESERVATIONS", null, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_NOTIFYRESERVATIONWHENAVAILABLE", "Options", "NotifyFillableReservations", false) { OnSaved = x => ReservationManager.OnReservationOptionsChanged(x) }, 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_COMPUTERESERVATIONNEEDSDAILY", "Purchasing", "ReservationsUseLeadTime", true),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RESERVATIONDUEDAYS", "Options", "ReservationDueDays", 0),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_ORDERFOROPENRESERVATIONS", "Purchasing", "OrderForOpenReservations", false),
            new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_DEFAULTRESERVATIONORDEROPTION", null, null, false),
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_ORDEROPTIONADDITIONAL", "Purchasing", "DefaultReservationOrderOption", 0, null, "1"), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_ORDEROPTIONMINIMUM", "Purchasing", "DefaultReservationOrderOption", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_ORDEROPTIONNONE", "Purchasing", "DefaultReservationOrderOption", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTION_AUTOMATICALLYCLOSEUNFILLEDRESERVATIONS", "Purchasing", "AutoCloseReservations", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT, "IDS_OPTIONS_RESERVATIONEXPIRYINTERVAL", "Purchasing", "ReservationExpiryInterval", 0),

            new OptionInfo(OptionFlags.OIF_GROUP, "IDS_SUPPLIERPOBUILDTIME", null, null, false),
            new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_BUILDTIMETOADDTOLEADTIMECOMPUTATIONS", null, null), 
            new OptionInfo(OptionFlags.OIF_RADIO, "IDS_NONE", "Purchasing", "AddBuildTime", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_ONEHALF", "Purchasing", "AddBuildTime", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_ALL", "Purchasing", "AddBuildTime", 0), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_OUTDENT, "IDS_BUILDTIMETOUSEUNTIL", "Purchasing", "BuildTime", 7), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_MAXIMUMORDERTOUSEINCOMPUTAIONOFBUILDTIME", "Purchasing", "BuildOrders", 6), 

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_PROPHET21", null, null), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_PROPHET21", "Options", "EnableProphet21Interface", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_PROPHET21_SERVER", "Options", "EnableServerToMoveProphet21File", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_USEASN_PRICING", "Prophet21", "UseASNPriceForPODItem", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_AUTOPOPULATE", "Prophet21", "EnableASNAutoPopulateOnRecv", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_EMAILONASNFAIL", "Prophet21", "SendEmailonFailedASN", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ASNALERTEMAILADDRESS", "Prophet21", "ASNEMailAddress", false), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_POINTEGRATION", null, null), 
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_P21TRADINGPARTNERINTERFACE", null, null), 
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_P21FTPOUTGOINGOPTIONS", null, null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_ADDRESS", "Prophet21", "OUTFTPLocation", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_USERNAME", "Prophet21", "OUTFTPUserName", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_PASSWORD", "Prophet21", "OUTFTPPassword", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_PATH", "Prophet21", "OUTFTPSubDir", false), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_P21FTPINCOMINGOPTIONS", null, null), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_ADDRESS", "Prophet21", "INFTPLocation", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_USERNAME", "Prophet21", "INFTPUserName", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_PASSWORD", "Prophet21", "INFTPPassword", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_PATH", "Prophet21", "INFTPSubDir", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_OUTDENT, "IDS_COMPANYID", "Prophet21", "CompanyID", false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_CONFIGURATIONID", "Prophet21", "ConfigurationID", false), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_P21EXPORT", null, null), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_SITEIDENTIFICATION", "Options", "SiteID", false), 
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_P21EXPORT_PULLCODEFROM", null, null), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_SUPPLIERITEMNUMBER", "Options", "UseDescription2", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_DESCRIPTION1", "Options", "UseDescription2", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_DESCRIPTION2", "Options", "UseDescription2", 0), 

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_ADVANCED", null, null), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_IGNOREZEROUSAGE", "Purchasing", "IgnoreZeroUsage", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_SETPOTOORDEREDWHENPRINTED", "Purchasing", "SetPOToOrderedWhenPrinted", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_IGNORESUPPLIERFORLEADTIME", "Purchasing", "IgnoreSupplierForLeadTime", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_INCLUDEFODCHECKOUTSINQTY", "Purchasing", "IncludeFODCheckoutsInQty", false)
		};

        /// <summary>
        /// Work-order catalogue. The Default_Keys entries carry text values, with "WO000001" for
        /// WOPREVENTIVE and null for the other three. The seven ScheduleWOWeekDays entries share
        /// one key, each has OIF_FLAGSVALUE, and each passes 0x7F. That value has exactly its seven
        /// low bits set, matching the count of entries sharing the key. The two WONumberGeneration
        /// radios and the two WOSchedReset radios each share one key.
        /// </summary>
        private static OptionInfo[] _pmOptions = {
			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_PM_GENERATION", null, null, false), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_PM_PREVENTIVE", "Default_Keys", "WOPREVENTIVE", "WO000001"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_PM_SERVICEREQUEST", "Default_Keys", "WOSVCREQ", null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_PM_EMERGENCY", "Default_Keys", "WOEMERGENCY", null),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT, "IDS_OPTIONS_PM_MANUFACTURING", "Default_Keys", "WOMANUFACT", null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ALLOWWOIDENTRY", "Options", "WONumberGeneration", 0, "Work Order:Edit"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOGENWOID", "Options", "WONumberGeneration", 0, "Work Order:Edit"), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_GENERAL", null, null, false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOREQUIRECRAFT", "Options", "WORequireCraft", false, "Work Order:Edit"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOAUTOASSIGNCRAFT", "Options", "WOAutoAssignCraftCode",true, "Work Order:Edit"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_WOAPPENDLINKS", "Options", "WOAppendLinks", true),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_WOAUTOPRINT", "Options", "WOAutoPrint", false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_WODUEDAYS", "Options", "WODueDays", 7),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_REQUIREASSETONSERVICEREQUEST", "Options", "WORequireAssetSR", false),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_REQUIREWOCLOSECOMMENT", "Options", "WORequireCloseComment", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ALLOWOTASKQUANTITYCHANGE", "Options", "WOAllowTaskItemQuantityChange", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTION_REQUIREWOLABORTOCLOSE", "Options", "WORequireLaborToClose", false),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_DEFAULTWOTYPE", null, null),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_DEFAULTWOTYPENONE", "Options", "DefaultWOtype", 1),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_DEFAULTWOTYPE0", "Options", "DefaultWOtype", 1),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_DEFAULTWOTYPE1", "Options", "DefaultWOtype", 1),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_DEFAULTWOTYPE2", "Options", "DefaultWOtype", 1),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTION_DEFAULTWOTYPE3", "Options", "DefaultWOtype", 1),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT, "IDS_OPTIONS_AUTOWOSCHEDULEHEADER", null, null),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_AUTOGENERATEWO", "Options", "AutoCreateScheduledWO", false, "WO Schedule:Edit"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOAUTOASSIGNTOOWNER", "Options", "AutoAssignWOToOwner", false, "WO Schedule:Edit"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE,  "IDS_OPTIONS_AUTOWOSCHEDULEHOLIDAYS", "Options", "ScheduleWOHolidays", false, "WO Schedule:Edit"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_AUTOWOSCHEDULEWEEKDAYSHDR", null, null),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY1", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY2", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY3", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY4", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY5", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"),
            new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY6", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE | OptionFlags.OIF_FLAGSVALUE, "IDS_OPTIONS_WOWEEKDAY7", "Options", "ScheduleWOWeekDays", 0x7F, "WO Schedule:Edit"), 

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTION_NEWWOINTOREQUESTEDSTATUS", null, null), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOSTATUS0", "Options", "NewServiceRequestStatus", false), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOSTATUS8", "Options", "NewServiceRequestStatus", false), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_WOISSUESTATUS", null, null), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOISSUEALL", "Options", "WOIssueStatusOption", 0),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOISSUESPECIFICSTATUS", "Options", "WOIssueStatusOption", 0),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT, "IDS_OPTIONS_WOSTATUS0", "Options", "WOIssueStatus0", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS1", "Options", "WOIssueStatus1", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS2", "Options", "WOIssueStatus2", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS3", "Options", "WOIssueStatus3", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS4", "Options", "WOIssueStatus4", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS5", "Options", "WOIssueStatus5", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS6", "Options", "WOIssueStatus6", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS7", "Options", "WOIssueStatus7", false),
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_WOSTATUS8", "Options", "WOIssueStatus8", false), 

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_ADVANCED", null, null),
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_WOSCHEDRESET", null, null, false, "Work Order:Edit"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOATSCHED", "Options", "WOSchedReset", 0), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_WOATCLOSE", "Options", "WOSchedReset", 0)
        };

        /// <summary>
        /// Performance and maintenance catalogue. Local entries use the verbatim section
        /// @"Options\Performance", whose backslash is part of the section name. ODBCQueryTimeout
        /// warns about a restart on change. After saving, ForceUpperCase rereads the stored value
        /// from LocalSettingsCache into SQLHelper.ForceUpperCaseSearch instead of using the tree
        /// value. The two SQL change-tracking entries each read the other's value by label when
        /// building their command. So saving either one sends both values: enabled true with
        /// retention 3 gives (true, 3, "Base").
        /// </summary>
        private static OptionInfo[] _performanceOptions = {
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCALONLY, "IDS_OPTIONS_GENERAL", null, null, false),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_LOCAL, "IDS_OPTION_SQLQUERYTIMEOUT", @"Options\Performance", "ODBCQueryTimeout", 15)
            {
				AddInstanceRulesHandler = x =>
					x.AddInstanceRule<OptionTreeObject>(SQLQueryTimeoutRestartRequired, "OptionValue")
            },
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_FASTTRANSFERSCREEN", @"Options\Performance", "FastTransfers", false), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_FORCETEXTSEARCHTOUPPERCASE", @"Options\Performance", "ForceUpperCase", false)
            {
                OnSaved = x => SQLHelper.ForceUpperCaseSearch = LocalSettingsCache.Get(@"Options\Performance", "ForceUpperCase", false)
            }, 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_AUTOMATICALLYSORTLISTS", @"Options\Performance", "DefaultSort", true), 

            new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_DATARETENTION", null, null, false),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETENTIONPERIOD", "Options", "MonthsToRetain", 36, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINPURCHASING", "Options", "MonthsToRetainPurchasing", 0, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINEVENTS", "Options", "MonthsToRetainEvents", 4, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINCONNECTS", "Options", "MonthsToRetainConnects", 1, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINAUDIT", "Options", "MonthsToRetainAudit", 12, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINRESERVATIONS", "Options", "MonthsToRetainReservations", 3, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINASN", "Options", "MonthsToRetainASN", 3, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_RETAINWOS", "Options", "MonthsToRetainWOs", 0, "Misc:Security"),  
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_PROCESSUSAGE_FOR_DASHBOARD", "Options", "MonthsToProcessUsageForDashboard", 0, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_RETAINLOGINHISTORY", "Options", "MonthsToRetainLoginHist", 3, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_RETAINLOGINPASSWD", "Options", "MonthsToRetainLoginPasswds", 3, "Misc:Security"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_MONTHSTORETAINCOMPLETEDBATCHTRANS", "Options", "MonthsToRetainBatchTrans", 3, "Misc:Security"), 

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_SETTINGSCACHE", null, null, false),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CACHENONE", "Cache", "CacheOption", 1, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CACHETEMP", "Cache", "CacheOption", 1, "Misc:Security"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_CACHEPERM", "Cache", "CacheOption", 1, "Misc:Security"),

			new OptionInfo(OptionFlags.OIF_GROUP, "IDS_OPTIONS_ATRDATATRANSFEROPTIMIZATIONS", null, null, false), 
            new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_OPTIONS_ATRPINGDISCONNECTED", "ATR", "PingOnlyDisconnected",true, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_OPTIONS_ATRIDLETHRESHOLD", "ATR", "IdleThreshold", ATRSTATUS_DEFAULT_REFRESH_INTERVAL, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_SUBGROUP, "IDS_OPTIONS_ATRNETSTATFREQUENCY", null, null), 
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ATRNETSTATFREQUENCY_LOCAL", "ATR", "NetStatFrequencyType", 1, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_RADIO, "IDS_OPTIONS_ATRNETSTATFREQUENCY_GLOBAL", "ATR", "NetStatFrequencyType", 1, "Database Utilities:Protected Options"),
            new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_INDENT, "IDS_OPTIONS_ATRNETSTATINTERVAL", "ATR", "NetStatInterval", ATRSTATUS_DEFAULT_REFRESH_INTERVAL, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT, "IDS_OPTIONS_ATRNETSTATFREQUENCY_LIMITED", "ATR", "NetStatFrequencyType", 1, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT | OptionFlags.OIF_DB_MSSQL, "IDS_SQLCHANGETRACKINGOPTIONS", null, null), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX, "IDS_ENABLESQLCHANGETRACKING", "SQLCHANGETRACKING", "EnableInterface", 0)
            {
				AddInstanceRulesHandler = x => { x.AddInstanceRule<OptionTreeObject>(SQLChangeTrackingCompatibilityCheck, "OptionValue"); },
				GetExecuteCommand = x => TransactionalCommand<EnableSQLChangeTrackingViewCommand, bool, int>.CreateCommand(
					(bool) x.OptionValue, 
					Convert.ToInt32(((IQueryable<OptionTreeObject>)x.ParentList)
                        .FirstOrDefault(q => "IDS_SQLCHANGETRACKINGRETENTIONDAYS".Equals(q.NodeData.LabelResourceID)).OptionValue),
                    "Base")
            },
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER, "IDS_SQLCHANGETRACKINGRETENTIONDAYS", "SQLCHANGETRACKING", "RetentionDays", 3)
            {
				GetExecuteCommand = x => TransactionalCommand<EnableSQLChangeTrackingViewCommand, bool, int>.CreateCommand(
					Convert.ToBoolean(((IQueryable<OptionTreeObject>)x.ParentList)
                        .FirstOrDefault(q => "IDS_ENABLESQLCHANGETRACKING".Equals(q.NodeData.LabelResourceID)).OptionValue),
					Convert.ToInt32(x.OptionValue),
                    "Base")
            },
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_LOCALONLY | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_ADVANCED", null, null), 
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_LOCAL | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_AUTOSYNCINTERSITETRANSFERS", "Advanced", "AutoSyncSiteTransfer", true, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL | OptionFlags.OIF_ENTERPRISE, "IDS_OPTION_LOCALDBTIMECACHEINTERVAL", "Cache", "PCTimeCacheDuration", ATRSTATUS_DEFAULT_REFRESH_INTERVAL, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_LOCAL | OptionFlags.OIF_DB_ORACLE, "IDS_OPTIONS_LISTHINT", "Advanced", "ListOptimizerHint", 0, "Database Utilities:Protected Options", "FIRST_ROWS"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_ENABLEDELTAUPDATES", "Advanced", "EnableDeltaUpdates", false, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANSACTIONISOLATION", null, null), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANS_READUNCOMMITED", "Advanced", "TransactionIsolation", 1, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANS_READCOMMITTED", "Advanced", "TransactionIsolation", 1, "Database Utilities:Protected Options"),

			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_LOCAL, "IDS_OPTIONS_TRANSACTIONDURATION", null, null), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_USELOCALSETTING", "Advanced", "TransactionDurationGlobal", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT | OptionFlags.OIF_LOCAL | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANSACTION_ENABLE", "Advanced", "EnableMaxTransDuration", false, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_LOCAL | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANSACTION_LIMIT", "Advanced", "MaxTransDurationLimit", 180, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_OUTDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_USEGLOBALOPTION", "Advanced", "TransactionDurationGlobal", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_INDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANSACTION_ENABLE_GLOBAL", "Advanced", "EnableMaxTransDuration", false, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_INTEGER | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRANSACTION_LIMIT_GLOBAL", "Advanced", "MaxTransDurationLimit", 180, "Database Utilities:Protected Options"), 

			// triggermode
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_VALUE | OptionFlags.OIF_RESETINDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRIGGERMODE_GROUP", null, null), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRIGGERMODE_OFF", "Advanced", "TriggerMode", 0, "Database Utilities:Protected Options"),
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRIGGERMODE_TRIGGERTABLESONLY", "Advanced", "TriggerMode", 0, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRIGGERMODE_ON", "Advanced", "TriggerMode", 0, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_GROUP | OptionFlags.OIF_CHECKBOX | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRIGGERMODE_USELIST", "Advanced", "TriggerMode", 0, "Database Utilities:Protected Options"), 
			new OptionInfo(OptionFlags.OIF_VALUE | OptionFlags.OIF_TEXT | OptionFlags.OIF_INDENT | OptionFlags.OIF_ENTERPRISE, "IDS_OPTIONS_TRIGGERMODE_LIST", "Advanced", "TriggerTableList", 0, "Database Utilities:Protected Options") 
		};



        #endregion

        #region Properties
        /// <summary>
        /// Each of these getters returns the static array itself, not a copy. A caller that writes
        /// into a slot changes what every later caller and GetOptionList see for the rest of the
        /// process.
        /// </summary>
        public static OptionInfo[] CNSOptions
        {
            get { return _cnsOptions; }
        }

        public static OptionInfo[] ConfigurationOptions
        {
            get { return _configurationOptions; }
        }

        public static OptionInfo[] OrderingOptions
        {
            get { return _orderOptions; }
        }

        public static OptionInfo[] PMOptions
        {
            get { return _pmOptions; }
        }

        /// <summary>
        /// This getter returns the same shared array that GetOptionList gives for
        /// CategoryType.Performance.
        /// </summary>
        public static OptionInfo[] PerformanceOptions
        {
            get { return _performanceOptions; }
        }
        #endregion

        // Methods
        /// <summary>
        /// Returns the array of option info belonging to the specified CategoryType.
        /// </summary>
        /// <param name="type">The desired configuration, ordering, or pm option category type.</param>
        /// <returns>An array of OptionInfo instances.</returns>
        public static OptionInfo[] GetOptionList(CategoryType type)
        {
            // Each named category maps to exactly one array. CategoryType.Local has no case and
            // falls to the default branch.
            switch (type)
            {
                case CategoryType.Configuration:
                    return ConfigurationOptions;
                case CategoryType.Ordering:
                    return OrderingOptions;
                case CategoryType.PM:
                    return PMOptions;
                case CategoryType.Performance:
                    return PerformanceOptions;
                case CategoryType.CNS:
                    return CNSOptions;
                // Both CategoryType.Local and any integer cast to CategoryType outside the
                // declared members end up here.
                default:
                    // The ArgumentException carries no message or parameter name, so callers only
                    // learn that the category has no option list.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Attached to the Station entry in the configuration array. The check has two steps: the
        /// value must first exist as a Crib key, and then the signed-in employee must have access
        /// to that crib. The first step decides whether the second runs at all.
        /// </summary>
        protected static bool CheckCrib(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            // This checks the entered value against Crib keys. If it fails, its result is returned
            // directly and the permission test is skipped.
            var ret = WORMapperBusinessBase<Crib>.KeyValueExists(target, e);
            // Reached only when the crib exists, so the permission message below never covers a
            // missing crib.
            if (ret)
            {
                // With no current employee, this fails. Otherwise the value is converted with
                // Convert.ToInt32, so "12" or a boxed 12 both become 12, and it is passed to
                // HasAnyPermission.
                ret = (Global.CurrentEmployee != null && Global.CurrentEmployee.HasAnyPermission(Convert.ToInt32(target.OptionValue)));
                if (!ret)
                {
                    // Only the permission failure sets a description here. It formats the resource
                    // text with the raw value, so the message shows exactly what the user entered.
                    e.Description = string.Format(Resources.IDS_NEEDCRIBACCESSTOSIGNON, target.OptionValue);
                }
            }
            // This is true only when the crib exists and the current employee has access to it.
            return ret;
        }

        /// <summary>
        /// Attached to the CribSecurity checkbox. It raises a Warning, not an Error, only when the
        /// option is being turned on. In CSLA a Warning-severity broken rule does not make the
        /// object invalid, so saving is not blocked.
        /// </summary>
        protected static bool ChangePerCribSecurityWarning(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // An entry that has not been edited never warns, even if its stored value is already
            // true.
            if (target.IsDirty)
            {
                // true.Equals matches only a boxed bool true. A string "True" or an int 1 does not
                // match and produces no warning. IsChanged() must also hold, so the warning
                // appears only while the value differs in this way.
                if (true.Equals(target.OptionValue) && target.IsChanged())
                {
                    // This uses a localized resource text. The Warning severity set next is what
                    // keeps the rule from being treated as an error.
                    e.Description = Resources.IDS_MSG_CRIBSECURITYMUSTGRANTNPADMINACCESS;
                    e.Severity = Csla.Validation.RuleSeverity.Warning;
                    ret = false;
                }
            }
            // This returns false only in the warning case, so the CSLA rule engine records the
            // warning against OptionValue.
            return ret;
        }

        /// <summary>
        /// Attached to the LegacySecurityCompatibility checkbox, and rerun through ValueChanged
        /// whenever site filtering changes. Nothing is checked while the option is off. When it is
        /// on, site filtering must be off. On an actual change, the data must also already fit the
        /// compatibility rules: no global employees, every crib link primary, and every site link
        /// secondary.
        /// </summary>
        protected static bool AllowChangePerCribSecurityCompatibility(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // Only a boxed bool true enables the checks, so false, null or other types pass at
            // once.
            if (true.Equals(target.OptionValue))
            {
                // This looks up the site-filtering sibling by label. If no sibling has that label,
                // FirstOrDefault returns null and the next line throws NullReferenceException.
                var siteFiltering = ((IQueryable<OptionTreeObject>)target.ParentList).FirstOrDefault(x => "IDS_OPTIONS_ENABLESITEFILTERS".Equals(x.NodeData.LabelResourceID));
                // This conflict is checked even when this entry is not dirty, so turning site
                // filtering on while compatibility is already on breaks this rule on the
                // compatibility entry.
                if (true.Equals(siteFiltering.OptionValue))
                {
                    // No severity is set here, so the rule keeps whatever severity e already had.
                    e.Description = Resources.IDS_MSG_COMPATIBILITYNOSITEFILTERING;
                    ret = false;
                }
                else if (target.IsDirty && target.IsChanged())
                {
                    // This counts employees whose access level equals the global employee access
                    // type. The checks below run only when this entry has been edited and changed.
                    var ctr = WORMapperBusinessBase<EMPLOYEE>.Count("EMPLOYEEACCESSLEVEL={0}", (int)Employee.AccessType.AT_GLOBALEMPLOYEE);
                    // The checks stop at the first failure. The crib and site counts below run
                    // only when no global employee exists, and the variable ctr is reused to hold
                    // each count.
                    if (ctr > 0)
                    {
                        // The message includes the count. For example, with 2 global employees the
                        // resource text is formatted with 2.
                        e.Description = string.Format(Resources.IDS_MSG_COMPATIBILITYGLOBALNOTALLOWED, ctr);
                        ret = false;
                    }
                    else if (0 < (ctr = EmployeeCrib.Count("CRIBACCESSOPTION IS NULL OR CRIBACCESSOPTION<>{0}", (byte)EmployeeCrib.CribAccessOptionValue.PrimaryCrib)))
                    {
                        // The count also includes crib links whose access option is NULL, because
                        // of the IS NULL clause, so rows with no value block compatibility as
                        // well.
                        e.Description = string.Format(Resources.IDS_MSG_COMPATIBILITYCRIBACCESSMUSTBEPRIMARY, ctr);
                        ret = false;
                    }
                    else if (0 < (ctr = EmployeeSite.Count("SITEACCESSOPTION IS NULL OR SITEACCESSOPTION<>{0}", (byte)EmployeeSite.SiteAccessOptionValue.Secondary)))
                    {
                        // As with cribs, site links with a NULL access option are counted along
                        // with any value other than Secondary.
                        e.Description = string.Format(Resources.IDS_MSG_COMPATIBILITYSITEACCESSMUSTBESECONDARY, ctr);
                        ret = false;
                    }
                }
            }
            // This is true when the option is off, or when it is on and no check failed.
            return ret;
        }

        /// <summary>
        /// Attached to EnableCribGroups, whose change also runs EnableCribGroupsCommand. Any edit
        /// produces one warning: turning the option off gets the disable warning, and every other
        /// edit gets a restart notice. Turning it on, or editing it back to its stored value,
        /// counts as another edit.
        /// </summary>
        protected static bool DisableCribGroupsWarning(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // Entries that have not been edited pass without a message.
            if (target.IsDirty)
            {
                // Only a boxed bool false together with IsChanged() selects the disable warning.
                if (false.Equals(target.OptionValue) && target.IsChanged())
                {
                    // The disable text comes from a resource, while the restart notice below is a
                    // literal English string.
                    e.Description = Resources.IDS_MSG_WARNDISABLECRIBGROUPS;
                    e.Severity = Csla.Validation.RuleSeverity.Warning;
                    ret = false;
                }
                else
                {
                    // This branch also covers a dirty entry whose value is back to what was
                    // stored, because it is only the else of the combined condition above.
                    e.Description = "Changes to this option do not take effect until the application is restarted.";
                    e.Severity = Csla.Validation.RuleSeverity.Warning;
                    ret = false;
                }
            }
            // This returns false for every dirty entry, and true only when the entry has not been
            // edited.
            return ret;
        }
        /// <summary>
        /// Attached to the FIFO Enabled checkbox. It warns only when FIFO is being turned off while
        /// stations still depend on it. A count of zero means no message.
        /// </summary>
        protected static bool DisableFIFOWarning(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // This is skipped for entries that have not been edited, so the station count query
            // never runs for them.
            if (target.IsDirty)
            {
                // Only a boxed bool false that also counts as changed triggers the station count.
                if (false.Equals(target.OptionValue) && target.IsChanged())
                {
                    // A station is counted if either condition holds: its price type is FIFO (the
                    // enum value cast to int) or its FIFO tracking option equals 1.
                    var ctr = WORMapperBusinessBase<STATION>.Count("STATION.PRICETYPE={0} OR FIFOTRACKINGOPTION=1", (int)Station.PriceType.FIFO);
                    // With 3 matching stations, the warning resource is formatted with 3. With 0,
                    // the rule passes without a message.
                    if (ctr > 0)
                    {
                        e.Description = string.Format(Resources.IDS_MSG_WARNDISABLEFIFO, ctr);
                        e.Severity = Csla.Validation.RuleSeverity.Warning;
                        ret = false;
                    }
                }
            }
            // This is false only when the warning was raised.
            return ret;
        }

        /// <summary>
        /// Attached to UseExtendedItemAccessCodes, whose change runs ExtendItemAccessCodesCommand.
        /// A change in either direction raises a Warning with different texts. The value cannot
        /// equal both true and false, so at most one of the two blocks sets a message.
        /// </summary>
        protected static bool ExtendItemAccessCodesWarning(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            if (target.IsDirty)
            {
                // This block handles turning the option off.
                if (false.Equals(target.OptionValue) && target.IsChanged())
                {
                    // string.Format with no arguments returns the text unchanged, but it throws
                    // FormatException if the resource contains unescaped braces.
                    e.Description = string.Format(Resources.IDS_MSG_WARNCANCELEXTENDITEMSACCESSCODES);
                    e.Severity = Csla.Validation.RuleSeverity.Warning;
                    ret = false;
                }
            }
            if (target.IsDirty)
            {
                // This block handles turning the option on. The same brace rule applies to its
                // resource text.
                if (true.Equals(target.OptionValue) && target.IsChanged())
                {
                    e.Description = string.Format(Resources.IDS_MSG_WARNEXTENDITEMSACCESSCODES);
                    e.Severity = Csla.Validation.RuleSeverity.Warning;
                    ret = false;
                }
            }

            // This is true when the entry has not been edited, or when its value is not a boxed
            // bool that changed.
            return ret;
        }

        /// <summary>
        /// Raises a restart warning whenever the value is true. IsDirty and IsChanged are not
        /// consulted, so an already-enabled entry warns every time rules run.
        /// </summary>
        protected static bool SqlChangeTrackingWarning(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            if (true.Equals(target.OptionValue))
            {
                // This uses a literal English string, not a resource.
                e.Description = "Application restart required";
                e.Severity = Csla.Validation.RuleSeverity.Warning;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// One of the two rules on MV EnableInterface. Like the warning above, it fires whenever
        /// the value is true, whether or not it was edited.
        /// </summary>
        protected static bool EnableMobileViewWarning(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            if (true.Equals(target.OptionValue))
            {
                // The text and Warning severity match SqlChangeTrackingWarning exactly.
                e.Description = "Application restart required";
                e.Severity = Csla.Validation.RuleSeverity.Warning;
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// The second rule on MV EnableInterface. It flags enabling the feature without a license
        /// as a Warning, not an Error, so saving is not blocked.
        /// </summary>
        protected static bool EnableMobileLicenseCheck(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // The && short-circuits, so the license check runs only when the value is a boxed bool
            // true.
            if (true.Equals(target.OptionValue) && !CMLicenseManager.IsMobileViewLicensed())
            {
                // The message comes from a localized resource, unlike the restart text in the rule
                // above.
                e.Description = Resources.IDS_MVREQUIRESLICENSE;
                e.Severity = Csla.Validation.RuleSeverity.Warning;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Attached to the ActivateLoginDisabling text entry. An edited, non-null value must parse
        /// as a date. A null value is accepted.
        /// </summary>
        protected static bool ValidDateRequired(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // An empty string is non-null and fails the parse below, so clearing the field needs a
            // null value to pass.
            if (target.IsDirty && target.OptionValue != null)
            {
                // DateTime.TryParse uses the current culture, so whether an input such as
                // "03/04/2025" is read as day-first or month-first depends on the machine. The
                // parsed dt is not used.
                ret = DateTime.TryParse(target.OptionValue.ToString(), out var dt);
                if (!ret)
                {
                    e.Description = Resources.IDS_YOUMUSTENTERAVALIDDATE;
                    // This is the Error severity, so the rule blocks saving until the text parses.
                    e.Severity = Csla.Validation.RuleSeverity.Error;
                }
            }
            return ret;
        }

        /// <summary>
        /// This is one half of a pair with ScheduledPriceChangeRequired. Each entry's ValueChanged
        /// rechecks the other, so the error moves to whichever entry was edited into conflict.
        /// Here, enabling recovery billing while scheduled price changes are off is an error.
        /// </summary>
        protected static bool RecoveryBillingRequiresScheduledPriceChange(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            if (target.IsDirty)
            {
                // Only a boxed bool true starts the sibling lookup.
                if (true.Equals(target.OptionValue))
                {
                    // This looks up the scheduled-price-change sibling by label. If the label is
                    // missing, FirstOrDefault returns null and the next line throws
                    // NullReferenceException.
                    var schedulePriceChangeSetting = ((IQueryable<OptionTreeObject>)target.ParentList).FirstOrDefault(x => "IDS_OPTIONS_SCHEDULEPRICECHANGE".Equals(x.NodeData.LabelResourceID));
                    // Any value other than a boxed bool true counts as off: false, null, or an int
                    // 1 all give the error.
                    if (!true.Equals(schedulePriceChangeSetting.OptionValue))
                    {
                        // This uses a literal string and leaves severity as it was on e.
                        e.Description = "Scheduled price change support must be enabled to support Recovery Management";
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// This is the reverse half of the pair. Turning scheduled price changes off while recovery
        /// billing is on is an error. For example, recovery on and schedule set to false makes this
        /// rule fail on the schedule entry.
        /// </summary>
        protected static bool ScheduledPriceChangeRequired(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            if (target.IsDirty)
            {
                // The sibling lookup runs for any value that is not a boxed bool true.
                if (!true.Equals(target.OptionValue))
                {
                    // If the recovery billing label is missing, FirstOrDefault returns null and
                    // the next line throws NullReferenceException.
                    var enableRecoveryBilling = ((IQueryable<OptionTreeObject>)target.ParentList).FirstOrDefault(x => "IDS_OPTIONS_ENABLERECOVERYBILLING".Equals(x.NodeData.LabelResourceID));
                    if (true.Equals(enableRecoveryBilling.OptionValue))
                    {
                        e.Description = "Scheduled price change support cannot be disabled when using Recovery Management";
                        ret = false;
                    }
                }
            }
            // This is true unless recovery billing is on and this entry is not.
            return ret;
        }

        /// <summary>
        /// Attached to SalesTax in the ordering array. The value is read as a percentage. Zero and
        /// values of 1 or more pass. Negative values are errors. Values between 0 and 1 get a
        /// warning that the decimal point may be misplaced.
        /// </summary>
        protected static bool WarnSalesTaxRate(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // This runs only for edited, changed entries, so a stored value below 1 is not flagged
            // again until it is edited.
            if (target.IsDirty && target.IsChanged())
            {
                var str = target.OptionValue.ToString();
                // decimal.TryParse uses the current culture. Text that does not parse, such as
                // "5,5" under a dot-decimal culture, falls through and passes.
                if (!string.IsNullOrEmpty(str) && decimal.TryParse(str, out var val))
                {
                    // Worked cases: 5 and 0 skip this block. 0.5 and -2 both enter it, because
                    // every negative value is below 1.
                    if (val != 0 && val < 1)
                    {
                        if (val < 0)
                        {
                            e.Description = "Sales tax percentage must be zero or greater.";
                            e.Severity = Csla.Validation.RuleSeverity.Error;
                        }
                        else
                        {
                            // For "0.5", the message reads "Sales tax of 0.5% corresponds to rate
                            // of 0.005", since val / 100 is 0.005.
                            e.Description = "Sales tax of " + str + "% corresponds to rate of " + val / 100 + ". Possible error in location of decimal point";
                            e.Severity = Csla.Validation.RuleSeverity.Warning;
                        }
                        // Both the error and the warning path return false, and the severity set
                        // on e tells them apart.
                        ret = false;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Attached to the purchase RequestFilter entry. The text is checked by actually running it
        /// against INVENTRY, and any exception counts as invalid. Only the innermost exception
        /// message is shown, which is usually the database's own error.
        /// </summary>
        protected static bool ValidateRequestFilter(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // This uses the static object.Equals. An empty string skips the check. Any other
            // value, including null, continues to the query.
            if (target.IsDirty && !Equals(string.Empty, target.OptionValue))
            {
                var exMsg = string.Empty;
                try
                {
                    // This sends the filter text as the GetFirst condition and discards the
                    // returned row. Each validation of a dirty value costs a database round trip.
                    WORMapperBusinessBase<INVENTRY>.GetFirst(target.OptionValue.ToString());
                }
                catch (Exception ex)
                {
                    // Only the innermost message is kept, so the user sees the root cause rather
                    // than any wrapping exceptions.
                    exMsg = ExceptionHelper.GetInnermostMessage(ex);
                }
                // An exception whose innermost message is empty leaves exMsg empty and is treated
                // as success.
                if (!string.IsNullOrEmpty(exMsg))
                {
                    ret = false;
                    e.Description = exMsg;
                }
            }
            return ret;
        }

        /// <summary>
        /// Shared by many entries across the arrays. It raises a Warning on any change, based only
        /// on IsChanged() and not on IsDirty, so the warning stays as long as the value differs.
        /// </summary>
        protected static bool SQLQueryTimeoutRestartRequired(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            if (target.IsChanged())
            {
                // This is a literal English string. It differs from the DisableCribGroupsWarning
                // text only by the final period.
                e.Description = "Changes to this option do not take effect until the application is restarted";
                e.Severity = Csla.Validation.RuleSeverity.Warning;
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Attached to StatusReasonCode_InCal. An edited, non-empty value must be a key in the
        /// StatusReasonCodes of the entry read by SerialStatusCache.ReadCache(7).
        /// </summary>
        protected static bool SQLFilterInCalReasonCodes(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            var ret = true;
            // Null and empty-string values skip the lookup and pass, so the field can be cleared.
            if (target.IsDirty && (target.OptionValue != null) && !string.IsNullOrEmpty(target.OptionValue.ToString()))
            {
                var sstat = SerialStatus.SerialStatusCache.ReadCache(7);
                // The match is a dictionary key lookup on the value's string form. Any comparer
                // used by that dictionary applies as given.
                ret = sstat.StatusReasonCodes.ContainsKey(target.OptionValue.ToString());
                if (!ret)
                {
                    e.Description = "Invalid Reason Code for In Calibration";
                    // This is the Error severity, so an unknown code blocks saving.
                    e.Severity = Csla.Validation.RuleSeverity.Error;
                }
            }
            return ret;
        }

        /// <summary>
        /// Attached to the SQL change-tracking enable entry. When the value changes, it reads the
        /// current database's compatibility level from sys.databases and raises an error below 100.
        /// It runs on any change, including turning the option off.
        /// </summary>
        protected static bool SQLChangeTrackingCompatibilityCheck(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            bool ret = true;
            if (target.IsChanged())
            {
                // This gets the database name for the Base schema category, the same category
                // named by the "Base" argument in the commands.
                string dbname = Cfg.GetDatabaseName(SchemaCategory.Base.ToString());
                // A null name becomes empty. Each single quote is doubled, so a name like a'b
                // becomes a''b and stays inside the string literal built below.
                string quotedDbName = (dbname ?? string.Empty).Replace("'", "''");

                // The result is unboxed straight to byte. That matches
                // sys.databases.compatibility_level, which SQL Server stores as tinyint.
                byte compatibilityLevel = (byte) SQLCommand<object, SQLCommandScalar>.Execute(string.Format("SELECT compatibility_level from sys.databases where name='{0}'", quotedDbName));

                // Worked cases: a level of 90 raises the error, while 100 or 110 passes.
                if (compatibilityLevel < 100)
                {
                    e.Description = "Change Tracking requires a minimum Database Compatibility Level set to SQL Server 2008 (100)";
                    e.Severity = Csla.Validation.RuleSeverity.Error;
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Attached to Purchasing ContractItemNumber. It passes only when the entered value exists
        /// as an INVENTRY key, and returns that lookup's result unchanged.
        /// </summary>
        protected static bool CheckItemNumber(OptionTreeObject target, Csla.Validation.RuleArgs e)
        {
            return WORMapperBusinessBase<INVENTRY>.KeyValueExists(target, e);
        }

        /// <summary>
        /// GetOptionList switches on this enum. The arrays match the first five members in order.
        /// </summary>
        public enum CategoryType
        {
            Configuration,
            Ordering,
            PM,
            Performance,
            CNS,
            /// <summary>
            /// No option array matches Local, and GetOptionList throws ArgumentException for it.
            /// </summary>
            Local
        };
    }
}
