/*
 * Registers the validation rules that decide whether one bin line can be issued, and implements
 * many of them as static rule methods. Each method reads the line's bin station, inventory item,
 * serial, lot and manager, and returns false with a Description and Severity when it finds a
 * problem. Several rules also write back to the line: Action, LotNo, ReturnToCribBin, ErrorMessage
 * and the cached usage station. Rule priorities and dependent properties set when each check runs
 * and which property changes re-run it, so the order of registration matters.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Core;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Managers.IssueManager;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    public partial class IssueBin : TransactionableObject<IssueBin>, IContainsComponent<STATION>
    {
        /// <summary>
        /// Runs the base rules first and then attaches this line's checks; within one property,
        /// lower priority numbers run first, and a rule that sets StopProcessing keeps later rules
        /// on that property from running.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();

            // Permission check keyed on the CribBin property, with the permission name passed in
            // the rule arguments.
            ValidationRules.AddRule<IssueBin>(IssuePermissionRequiredExceptOnATR, new CribBinPermissionRuleArgs("CribBin", "Transaction:Issue Items"));
            ValidationRules.AddRule<IssueBin>(IssueBin.StopIssueCheck, "CribBin", 0);
            ValidationRules.AddRule<IssueBin>(IssueBin.WarnIfTemporaryBin, "CribBin", 0);
            ValidationRules.AddRule<IssueBin>(IssueBin.BlockIssueFromOtherCribsOptionCheck, "CribBin", 0);
            // Priority 0 so ValidItemNumber runs before every other ItemNumber rule; when it fails
            // it stops the access, time-limit, duplicate, repeat and limit checks that depend on a
            // loaded item.
            ValidationRules.AddRule<IssueBin>(ValidItemNumber, "ItemNumber", 0);
            ValidationRules.AddRule<IssueBin>(ItemAccessCheck, "ItemNumber", 1);
            ValidationRules.AddRule<IssueBin>(AllowOverrideTimeLimit, "ItemNumber", 2);
            // NonZeroValue comes first on Quantity so the stock and reservation checks never run
            // with a zero quantity.
            ValidationRules.AddRule(CustomRules.NonZeroValue, "Quantity", 1);
            ValidationRules.AddRule<IssueBin>(IssueBin.BinQuantityCheck, "Quantity", 2);
            ValidationRules.AddRule<IssueBin>(IssueBin.CheckReservedQuantity, "Quantity", 3);
            // ValidSerialIDRequired may change Action to Reissue or IssueIt, and the later
            // SerialID rules run only if it did not report an error.
            ValidationRules.AddRule<IssueBin>(ValidSerialIDRequired, "SerialID", 3);
            ValidationRules.AddRule<IssueBin>(GaugeCalibrationDue, "SerialID", 4);
            ValidationRules.AddRule<IssueBin>(ReturnReworkableToNewBinRule, "CribBin", 5);
            ValidationRules.AddRule<IssueBin>(ReturnDurableToConsignmentBinRule, "CribBin", 6);
            ValidationRules.AddRule<IssueBin>(ReturnDurableToReturnCribRule, "CribBin", 7);
            ValidationRules.AddRule<IssueBin>(UnlockedCertifiedSystem, "SerialID", 8);
            ValidationRules.AddRule<IssueBin>(IssueRestrictedToHomeCrib, "SerialID", 9);
            ValidationRules.AddRule<IssueBin>(AssemblyStatusWarning, "SerialID", 10);
            ValidationRules.AddRule<IssueBin>(WarnExpiredSerialID, "SerialID", 11);
            ValidationRules.AddRule<IssueBin>(CalculateProjectedCalibrationDate, "SerialID", 12);
            ValidationRules.AddRule<IssueBin>(IssueBin.LotNumberRequired, "ItemNumber");
            ValidationRules.AddRule<IssueBin>(IssueBin.WarningLotNumberExpired, "LotNo");
            // Changing LotNo re-runs the ItemNumber rules, including LotNumberRequired.
            ValidationRules.AddDependentProperty("LotNo", "ItemNumber");
            ValidationRules.AddRule<IssueBin>(IssueBin.WarningLotNumberInsufficientQuantity, "LotNo");
            ValidationRules.AddDependentProperty("Quantity", "LotNo");
            ValidationRules.AddRule<IssueBin>(UsageCribBinRequired, "UsageCribBin");
            // Bidirectional, so changing either UsageType or UsageCribBin re-runs
            // UsageCribBinRequired.
            ValidationRules.AddDependentProperty("UsageType", "UsageCribBin", true);
            // Action is written by ValidSerialIDRequired, and changes to it re-run the SerialID
            // and Quantity rules, so BinQuantityCheck sees the new action.
            ValidationRules.AddDependentProperty("Action", "SerialID");
            ValidationRules.AddDependentProperty("Action", "Quantity");
            // Shares priority 11 with WarnExpiredSerialID on SerialID.
            ValidationRules.AddRule<IssueBin>(BlockIssueIfSerialIDTransfers, "SerialID", 11);
            ValidationRules.AddRule<IssueBin>(WarnIfDuplicatePartsCheckedOut, "ItemNumber", 12);
            ValidationRules.AddRule<IssueBin>(WarnIfRepeatingRecentSimilarIssue, "ItemNumber", 13);
            ValidationRules.AddRule<IssueBin>(IssueBin.CheckItemLimits, "ItemNumber", 14);
            ValidationRules.AddRule<IssueBin>(IssueBin.CheckDeficientAssemblyItems, "SerialID", 15);
            ValidationRules.AddRule<IssueBin>(IssueBin.OverdueCheckoutItems, "CribBin", 16);
            ValidationRules.AddDependentProperty("Quantity", "ItemNumber");
            ValidationRules.AddDependentProperty("ItemLimitOverride", "ItemNumber");
            ValidationRules.AddRule<IssueBin>(CheckListRequired, "RequiresCheckList");
            ValidationRules.AddDependentProperty("CheckListComplete", "RequiresCheckList");
            ValidationRules.AddRule<IssueBin>(MessageIndicator, "Quantity");
            // The Quantity, Flags and ErrorMessage links are bidirectional so setting Flags or
            // ErrorMessage re-runs MessageIndicator, which is registered on Quantity.
            ValidationRules.AddDependentProperty("Quantity", "Flags", true);
            ValidationRules.AddDependentProperty("Quantity", "ErrorMessage", true);
            ValidationRules.AddRule<IssueBin>(CheckRFIDLotNumber, "RFIDNo");
            ValidationRules.AddRule<IssueBin>(MaxCheckoutTimeLimit, "CheckoutTimeLimit");
            // The same reservation check is attached to both Quantity and SerialID so that a
            // change to either one re-runs it.
            ValidationRules.AddRule<IssueBin>(IssueBin.CheckReservedTimeblock, "Quantity", 4);
            ValidationRules.AddRule<IssueBin>(IssueBin.CheckReservedTimeblock, "SerialID", 16);
        }

        /// <summary>
        /// Flags an assembly serial whose assembly status is not Completed, putting the status text
        /// in the message; a null AssemblyStatus is looked up as key 0.
        /// </summary>
        protected static bool AssemblyStatusWarning(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.ItemSerialObject != null && target.ItemType == ItemTypes.Assembly)
            {
                if (!target.ItemSerialObject.IsAssemblyStatus(ItemSerial.AssemblyStatuses.Completed))
                {
                    e.Description = string.Format(Resources.IDS_KITASSEMBLYINCOMPLETE,
                        target.SerialID, AssemblyStatusList.GetList()[target.ItemSerialObject.AssemblyStatus ?? 0].Value);

                    // The WarnIssueIncompleteKit option, default true, decides whether the broken
                    // rule is a Warning or only Information; the rule is broken either way.
                    if (GlobalSettingsCache.Get("Options", "WarnIssueIncompleteKit", true))
                    {
                        e.Severity = RuleSeverity.Warning;
                    }
                    else
                    {
                        e.Severity = RuleSeverity.Information;
                    }

                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Compares the item's access code with the issuing employee;
        /// GlobalSettingsCache.UseExtendedItemAccessCodes chooses AccessCodeEx over AccessCode.
        /// </summary>
        protected static bool ItemAccessCheck(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.Manager != null &&
                target.ItemIsValid)
            {
                INVENTRY item = target.StationObject.InventoryItem;
                string accessCode = GlobalSettingsCache.UseExtendedItemAccessCodes ? item.AccessCodeEx : item.AccessCode;

                // With no employee, only an item with an empty code or the code "-" passes; any
                // other code fails.
                if (target.Manager.Employee == null)
                {
                    if (!string.IsNullOrEmpty(accessCode) && accessCode != "-")
                    {
                        isValid = false;
                    }
                }
                else
                {
                    if (!target.Manager.Employee.CanAccessItem(accessCode))
                    {
                        isValid = false;
                    }
                }

                if (!isValid)
                {
                    // The message shows the IDS_UNKNOWN text in place of an id when no employee is
                    // set.
                    string employeeId = target.Manager.Employee == null ?
                        Resources.IDS_UNKNOWN :
                        target.Manager.Employee.Id;

                    e.Description = string.Format(Resources.IDS_EMPLOYEE_0_DOESNOTHAVETHEREQUIREDACCESSCODE_1_FORITEM_2,
                        employeeId, accessCode, item.ItemNumber);
                }
            }

            return isValid;
        }

        /// <summary>
        /// Breaks whenever the manager's employee has any overdue checked-out parts;
        /// IssueManager.OverdueOption only sets how severe that is.
        /// </summary>
        protected static bool OverdueCheckoutItems(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.Manager != null &&
                target.ItemIsValid &&
                target.Manager.Employee != null)
            {
                INVENTRY item = target.StationObject.InventoryItem;
                int overdueItemCount = target.Manager.Employee.OverduePartCount;

                if (overdueItemCount > 0)
                {
                    e.Description = string.Format(Resources.IDS_MSG_EMPLOYEE_0_HAS_1_OVERDUEITEMSCHECKEDOUT,
                        target.Manager.EmployeeID, overdueItemCount);

                    switch (IssueManager.OverdueOption)
                    {
                        case IssueManager.OverdueOptionType.Ignore:
                            e.Severity = RuleSeverity.Information;
                            break;

                        case IssueManager.OverdueOptionType.Warn:
                            e.Severity = RuleSeverity.Warning;
                            break;

                        case IssueManager.OverdueOptionType.Block:
                            // In Block mode the severity comes from the ItemRestrictionOption of
                            // the first ITEMCLASS matching the bin station's ItemClass.
                            STATION station = STATION.Get(target.CribBin);

                            ITEMCLASS itemClass = ITEMCLASS.GetFirst(
                                "ItemClass={0}", "", station.ItemClass);

                            byte? itemRestrictionOption = itemClass?.ItemRestrictionOption;

                            // The byte? becomes an int?; a missing class or option gives null, the
                            // comparison is false, and the result is Error. A value of 3 gives
                            // Information.
                            int? itemRestrictionCount = itemRestrictionOption;

                            if (itemRestrictionCount > 0)
                            {
                                e.Severity = RuleSeverity.Information;
                            }
                            else
                            {
                                e.Severity = RuleSeverity.Error;
                            }

                            break;
                    }

                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Fails when the loaded bin station has StopIssue set; a null StopIssue counts as false,
        /// and a line with no station passes this check.
        /// </summary>
        protected static bool StopIssueCheck(IssueBin target, RuleArgs e)
        {
            var stopIssue = target._station != null && target._station.StopIssue.GetValueOrDefault(false);

            if (stopIssue)
            {
                e.Description = string.Format(Resources.IDS_MSG_STOPISSUEFORCRIBBIN, target.CribBin);
            }

            return !stopIssue;
        }

        /// <summary>
        /// Applies only when IssueOtherCribs is false (default true) and a bin is entered; it
        /// compares the bin's crib with Crib.CurrentCribNo through Crib.InSameArea.
        /// </summary>
        protected static bool BlockIssueFromOtherCribsOptionCheck(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (!string.IsNullOrEmpty(target.CribBin) && !GlobalSettingsCache.Get("Options", "IssueOtherCribs", true))
            {
                var cribOfBin = STATION.CribOf(target.CribBin);
                var currentCrib = Crib.CurrentCribNo;

                if (!Crib.InSameArea(currentCrib, cribOfBin))
                {
                    e.Description = string.Format(Resources.IDS_BINISCRIBITEMCANNOTBEISSUED, target.CribBin, cribOfBin, currentCrib);

                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Only for UsageType.OtherCribBin: resolves UsageCribBin to a STATION and keeps it in
        /// _usageStation, fetching again only when the entered bin differs from the cached
        /// station's CribBin.
        /// </summary>
        protected static bool UsageCribBinRequired(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (target.UsageType == UsageType.OtherCribBin)
            {
                if (!string.IsNullOrEmpty(target.UsageCribBin))
                {
                    if (target._usageStation == null || !target.UsageCribBin.Equals(target._usageStation.CribBin))
                    {
                        target._usageStation = STATION.Get(target.UsageCribBin);
                    }
                }
                else
                {
                    // An empty bin code clears the cache, so the null check below reports the
                    // missing usage bin.
                    target._usageStation = null;
                }

                if (target._usageStation == null)
                {
                    e.Description = string.Format(Resources.IDS_MSG_NOCRIBBINFORUSAGE, target.UsageCribBin);

                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Applies only when Action is Issue; a missing station counts as insufficient and a null
        /// BinQuantity counts as 0. For example, BinQuantity 3 and Quantity 5 breaks the rule,
        /// while Reissue and IssueIt lines skip it.
        /// </summary>
        protected static bool BinQuantityCheck(IssueBin target, RuleArgs e)
        {
            bool isValid;

            if (target.Action == Actions.Issue &&
                (target._station == null || target._station.BinQuantity.GetValueOrDefault() < target.Quantity))
            {
                e.Description = Resources.IDS_ERRORINSUFFICIENTQUANTITYAVAILABLE;

                isValid = false;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// StopProcessing here keeps the later ItemNumber rules, which read
        /// StationObject.InventoryItem, from running on an unknown item.
        /// </summary>
        protected static bool ValidItemNumber(IssueBin target, RuleArgs e)
        {
            bool isValid;

            if (!target.ItemIsValid)
            {
                e.Description = string.Format(Resources.IDS_INVALIDITEMNUMBER_0, target.ItemNumber);
                e.StopProcessing = true;

                isValid = false;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Only items with Serialized == 1 need a serial; the outcome also sets Action to Reissue
        /// or IssueIt depending on the serial's current status.
        /// </summary>
        protected static bool ValidSerialIDRequired(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            // if the item number is valid
            if (target.ItemIsValid)
            {
                if (target._station.InventoryItem.Serialized == 1)
                {
                    // if there hasn't been a serial id entered
                    if (string.IsNullOrEmpty(target.SerialID))
                    {
                        e.Description = string.Format(Resources.IDS_SERIALIDREQUIREDFORSERIALIZEDITEMS, target.ItemNumber);
                        e.Severity = RuleSeverity.Error;

                        isValid = false;
                    }
                    else if (target.ItemSerialObject == null)
                    {
                        e.Description = string.Format(Resources.IDS_MSG_INVALIDSERIALID, target.SerialID);
                        e.Severity = RuleSeverity.Error;

                        isValid = false;
                    }
                    else
                    {
                        // A serial that is already checked out becomes a Reissue with a Warning
                        // when EnableSerialIDReissue (default false) is on; otherwise it is
                        // reported with its status, and the severity is left as the args already
                        // hold it.
                        if (target.ItemSerialObject.IsStatus(GaugeStatuses.CheckedOut))
                        {
                            if (GlobalSettingsCache.Get("Options", "EnableSerialIDReissue", false))
                            {
                                target.Action = Actions.Reissue;

                                e.Description = string.Format(
                                    Resources.IDS_SERIALID_0_CURRENTLYCHECKEDOUTTOEMPLOYEE_1_ANDWILLBEREISSUEDTOEMPLOYEE_2,
                                    target.ItemSerialObject.SerialID,
                                    target.ItemSerialObject.SerialIDEmployee,
                                    target.Manager.EmployeeID);

                                e.Severity = RuleSeverity.Warning;
                            }
                            else
                            {
                                e.Description = string.Format(Resources.IDS_MSG_CHECKOUTSERIALIDSTATUS, target.SerialID, target.ItemSerialObject.GetStatusDescription());
                            }

                            isValid = false;
                        }
                        else
                        {
                            // Check to see if there is a issue transition
                            if (SerialStatusTransition.GetStatusTransition(target.ItemSerialObject.Status.Value, (int)GaugeStatuses.CheckedOut) != null)
                            {
                                target.Action = Actions.IssueIt;
                            }
                            else
                            {
                                e.Description = string.Format(Resources.IDS_MSG_CHECKOUTSERIALIDSTATUS, target.SerialID, SerialStatusList.GetList()[target.ItemSerialObject.Status.Value].Value);
                                e.Severity = RuleSeverity.Error;

                                isValid = false;
                            }
                        }
                    }
                }
            }

            // StopProcessing is set both ways, so only an error stops the later SerialID rules,
            // while the reissue warning still lets calibration, lock and home-crib checks run.
            if (!isValid && e.Severity == RuleSeverity.Error)
            {
                e.StopProcessing = true;
            }
            else
            {
                e.StopProcessing = false;
            }

            return isValid;
        }

        /// <summary>
        /// For lot-tracked items a LotNo of 0 means no lot was chosen and breaks the rule with the
        /// default severity.
        /// </summary>
        protected static bool LotNumberRequired(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (target.ItemIsValid &&
                target._station.InventoryItem.TrackLotNumber &&
                target.LotNo == 0)
            {
                valid = false;
                e.Description = string.Format(Resources.IDS_LOTNUMBERREQUIREDISSSUETOSELECT, target.ItemNumber);
            }

            return valid;
        }

        /// <summary>
        /// Warns, without blocking, when the selected lot's LotExpirationDate is earlier than
        /// DateTimeHelper.Now.
        /// </summary>
        protected static bool WarningLotNumberExpired(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (target.ItemIsValid && target._station.InventoryItem.TrackLotNumber && target.LotNumberObject != null)
            {
                if (target.LotNumberObject.LotExpirationDate < DateTimeHelper.Now)
                {
                    valid = false;
                    e.Severity = RuleSeverity.Warning;
                    e.Description =
                        string.Format(Resources.IDS_MSG_LOTEXPIRED, target.LotNumberObject.LotNumberMember, target.LotNumberObject.LotExpirationDate);
                }
            }

            return valid;
        }

        /// <summary>
        /// Warns when the lot's LotTotalQuantity is below the issue quantity. For example, a lot
        /// total of 4 with Quantity 6 gives a message ending in "exceeds remaining lot quantity 4";
        /// a null total makes the comparison false, so there is no warning.
        /// </summary>
        protected static bool WarningLotNumberInsufficientQuantity(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (target.ItemIsValid && target._station.InventoryItem.TrackLotNumber && target.LotNumberObject != null)
            {
                if ((target.LotNumberObject.LotTotalQuantity) < target.Quantity)
                {
                    valid = false;
                    e.Severity = RuleSeverity.Warning;
                    // This message is built in place, not read from Resources.
                    e.Description = "Issue quantity of " + target.Quantity +
                                    " for Lot #" + target.LotNumberObject.LotNumberMember + "[" +
                                    target.LotNumberObject.LotNo + "] exceeds remaining lot quantity " +
                                    (target.LotNumberObject.LotTotalQuantity ?? 0);

                }
            }

            return valid;
        }

        /// <summary>
        /// Always passes; it only copies a nonzero lot number from the RFID record into LotNo for
        /// lot-tracked items, and an RFID lot of 0 or null leaves LotNo as it is.
        /// </summary>
        protected static bool CheckRFIDLotNumber(IssueBin target, RuleArgs e)
        {
            bool valid = true;

            if (target.RFIDObject != null && target.ItemIsValid && target._station.InventoryItem.TrackLotNumber)
            {
                if (target.RFIDObject.LotNo.GetValueOrDefault(0) != 0)
                {
                    target.LotNo = target.RFIDObject.LotNo.GetValueOrDefault(0);
                }
            }

            return valid;
        }

        /// <summary>
        /// Only for instrument items with a serial; SerialItemManager.CanIssueGauge returns whether
        /// the gauge may go out, plus a message.
        /// </summary>
        protected static bool GaugeCalibrationDue(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.ItemIsValid && target.ItemSerialObject != null && target._station.InventoryItem.IsItemType(ItemTypes.Instrument))
            {
                if (target.ItemSerialObject.Gauge != null)
                {
                    string ruleString;
                    bool rule = SerialItemManager.SerialItemManager.CanIssueGauge(target.ItemSerialObject.Gauge, out ruleString);

                    // false from CanIssueGauge gives an Error; true with a message gives a Warning
                    // carrying that message; true with no message passes.
                    if (!rule || !string.IsNullOrEmpty(ruleString))
                    {
                        isValid = false;
                        e.Description = ruleString;
                        e.Severity = rule ? RuleSeverity.Warning : RuleSeverity.Error;
                    }
                }
                else
                {
                    // A serial with no Gauge record cannot be checked, so it is an Error.
                    isValid = false;
                    e.Description = string.Format(Resources.IDS_GAUGERECORDISMISSINGFORSERIALID_0, target.ItemSerialObject.SerialID);
                    e.Severity = RuleSeverity.Error;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Skips certified-system items, whose expiry is checked in UnlockedCertifiedSystem; for
        /// other items an ExpirationDate before DateTimeHelper.CurrentTime is only a Warning.
        /// </summary>
        protected static bool WarnExpiredSerialID(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.ItemIsValid && target.ItemSerialObject != null && !target._station.InventoryItem.IsCertifiedSystem)
            {
                if (target.ItemSerialObject.ExpirationDate.HasValue && target.ItemSerialObject.ExpirationDate < DateTimeHelper.CurrentTime)
                {
                    e.Description = string.Format(Resources.IDS_SERIALIDEXPIREDON, target.SerialID, target.ItemSerialObject.ExpirationDate.Value.ToShortDateString());
                    isValid = false;
                    e.Severity = RuleSeverity.Warning;
                }
            }

            return isValid;
        }

        /// <summary>
        /// A certified-system serial fails when Locked is null or 0, or when its ExpirationDate has
        /// passed; the severity comes from CheckBatchErrorTolerance at Medium.
        /// </summary>
        protected static bool UnlockedCertifiedSystem(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.ItemIsValid && target.ItemSerialObject != null && target._station.InventoryItem.IsCertifiedSystem)
            {
                if ((target.ItemSerialObject.Locked ?? 0) == 0 || (target.ItemSerialObject.ExpirationDate.HasValue && target.ItemSerialObject.ExpirationDate.Value < DateTimeHelper.CurrentTime))
                {
                    e.Description = string.Format(Resources.IDS_MSG_INVALIDSTATUSFORCERTIFIEDKIT, target.SerialID, target.ItemSerialObject.GetStatusDescription());
                    e.Severity = target.CheckBatchErrorTolerance(BatchManager.ErrorTolerance.Medium);
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Applies only to serials with a HomeCrib whose return option is Home or None; it compares
        /// the crib of the serial's current CribBin with the home crib through Crib.InSameArea.
        /// </summary>
        protected static bool IssueRestrictedToHomeCrib(IssueBin target, RuleArgs e)
        {
            bool isValid = true;

            if (target.ItemIsValid && target.ItemSerialObject != null)
            {
                if (target.ItemSerialObject.HomeCrib.HasValue)
                {
                    var returnOption = target.GetSerialIDReturnOption();

                    if (returnOption == ItemSerial.ReturnOptions.Home || returnOption == ItemSerial.ReturnOptions.None)
                    {
                        int currentCrib = STATION.CribOf(target.ItemSerialObject.CribBin);

                        if (!Crib.InSameArea(currentCrib, target.ItemSerialObject.HomeCrib.Value))
                        {
                            e.Description = string.Format(Resources.IDS_MSG_HOMECRIBDIFFERENTTHANISSUECRIB, target.SerialID, target.ItemSerialObject.HomeCrib.Value, currentCrib);
                            e.Severity = target.CheckBatchErrorTolerance(BatchManager.ErrorTolerance.Medium);
                            isValid = false;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Shows line state as a message on Quantity: a Committed flag overwrites ErrorMessage with
        /// the success text at Information, and any other non-empty ErrorMessage is shown as an
        /// Error.
        /// </summary>
        protected static bool MessageIndicator(IssueBin target, RuleArgs e)
        {
            bool isValid;

            if ((target.Flags & IssueBinFlags.Committed) == IssueBinFlags.Committed)
            {
                // The Committed check comes before the ErrorMessage check, so a committed line
                // never shows an earlier error text.
                target.ErrorMessage = Resources.IDS_ITEMISSUEDSUCCESSFULLY;

                e.Description = target.ErrorMessage;
                e.Severity = RuleSeverity.Information;
                isValid = false;
            }
            else if (!string.IsNullOrEmpty(target.ErrorMessage))
            {
                e.Severity = RuleSeverity.Error;
                e.Description = target.ErrorMessage;
                isValid = false;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// The ReworkConsignment option (default 0) turns this on for every bin when it is 2, and
        /// only for consignment bins when it is 1; it picks a non-consignment bin in the return
        /// crib, where a ReturnToCrib of 0 means the station's own crib.
        /// </summary>
        protected static bool ReturnReworkableToNewBinRule(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (target.ItemIsValid && target._station.InventoryItem.IsNewReworkableItem())
            {
                var newItemType = GlobalSettingsCache.Get("Options", "ReworkConsignment", 0);

                if (newItemType == 2 || (newItemType == 1 && target._station.IsConsignment))
                {
                    var stationCrib = target.ReturnToCrib == 0 ? target._station.Crib : target.ReturnToCrib;

                    STATION objTemp = null;

                    // In mode 1 the same item number is tried first; only when no such bin exists
                    // does the search fall through to ReworkedItemNumber.
                    if (newItemType == 1)
                    {
                        objTemp = STATION.GetFirst("ITEM={0} AND CRIB={1} AND (CONSIGNMENT IS null OR CONSIGNMENT = 0)", "CRIBBIN", target.ItemNumber, stationCrib);
                    }

                    if (newItemType == 2 || objTemp == null)
                    {
                        //see if the assigned item exists as a non-consignment bin in the same crib
                        objTemp = STATION.GetFirst("ITEM={0} AND CRIB={1} AND (CONSIGNMENT IS null OR CONSIGNMENT = 0)", "CRIBBIN", target._station.InventoryItem.ReworkedItemNumber, stationCrib);

                        // Without a target bin the line cannot be issued, so StopProcessing ends
                        // the later CribBin rules, including the durable consignment checks.
                        if (objTemp == null)
                        {
                            valid = false;
                            e.Description = string.Format(Resources.IDS_MSG_ISSUECONSIGNMENT, target.CribBin);
                            e.StopProcessing = true;
                        }
                    }

                    // ReturnToCribBin is always rewritten when the rule applies: the found bin on
                    // success and empty on failure, so a stale target from an earlier bin does not
                    // remain.
                    if (valid)
                    {
                        target.ReturnToCribBin = objTemp.CribBin;
                    }
                    else
                    {
                        target.ReturnToCribBin = string.Empty;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// When DurableConsignment is 0 (the default), a durable item issued from a consignment bin
        /// needs a non-consignment bin for the same item in the return crib, which becomes
        /// ReturnToCribBin; with none found the rule fails and stops the later CribBin rules.
        /// </summary>
        protected static bool ReturnDurableToConsignmentBinRule(IssueBin target, RuleArgs e)
        {
            var valid = true;

            if (target.ItemIsValid && target._station.IsConsignment && target._station.InventoryItem.IsItemType(ItemTypes.Durable)
                && GlobalSettingsCache.Get("Options", "DurableConsignment", 0) == 0)
            {
                var stationCrib = target.ReturnToCrib == 0 ? target._station.Crib : target.ReturnToCrib;

                var objTemp = STATION.GetFirst("ITEM={0} AND CRIB={1} AND (CONSIGNMENT IS null OR CONSIGNMENT = 0)", "CRIBBIN", target.ItemNumber, stationCrib);

                if (objTemp == null)
                {
                    valid = false;
                    e.Description = string.Format(Resources.IDS_MSG_ISSUECONSIGNMENT, target.CribBin);
                    e.StopProcessing = true;
                }

                if (valid)
                {
                    target.ReturnToCribBin = objTemp.CribBin;
                }
                else
                {
                    target.ReturnToCribBin = string.Empty;
                }
            }

            return valid;
        }
    }
}
