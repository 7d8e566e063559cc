/*
 * Purges either a single bin or a primary bin together with its secondary bins. The bin, serial
 * and primary-bin options decide how stock, serial IDs, custom fields and the STATION record are
 * handled. Update drives the work: for a single bin it refreshes the station, purges serial IDs,
 * zeroes the quantity, then saves, clears or deletes the record and logs an event. For the group
 * options it commits the transaction, saves one clone per secondary and then saves itself as a
 * single purge, finally rewriting STATION rows by SQL. The rules registered in AddBusinessRules
 * gate each save, and ErrorChecking rebuilds an explanation when a bin cannot be removed.
 */
using System;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Managers.SerialItemManager;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using Csla.WORMapper.Validation;
using SystemMessages = ValviVik.PrireZa.BOL.Properties.Resources;

namespace ValviVik.PrireZa.BOL.Managers.BinManager
{
    [Serializable]
    public class BinPurgeObject : TransactionableObject<BinPurgeObject>
    {
        private BinPurgeObject()
        {
            // No parameters to prevent direct object creation.
        }

        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();

            // All three options start at 0, and the BinOption and SerialOption rules run at once,
            // so a new object already shows whether option 0 is allowed for the current user.
            BinOption = default(int);
            SerialOption = default(int);
            PrimaryBinOption = default(int);
            ValidationRules.CheckRules("BinOption");
            ValidationRules.CheckRules("SerialOption");
        }

        private static PropertyInfo<string> CribBinProperty = RegisterProperty(new PropertyInfo<string>("CribBin"));
        /// <summary>
        /// Gets or and sets CribBin which is the 
        /// primary key for STATION.
        /// </summary>
        /// <value>CribBin</value>
        public string CribBin
        {
            get
            {
                return GetProperty(CribBinProperty);
            }
            set { SetProperty(CribBinProperty, value); }
        }

        /// <summary>
        /// The getter looks up the STATION whose key is the current CribBin; the setter is given
        /// CribBinProperty as its key property, which is how the secondary clones below are pointed
        /// at their bins.
        /// </summary>
        private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("StationObject"));
        /// <summary>
        /// <see cref="STATION"/>
        /// </summary>
        [Browsable(false)]
        public STATION StationObject
        {
            get
            {
                return GetDependencyProperty(STATIONObjectProperty, CribBin);
            }
            set
            {
                SetDependencyProperty(STATIONObjectProperty, value, CribBinProperty);
            }
        }

        /// <summary>
        /// Returns the item number of the card
        /// that should be purged.
        /// </summary>
        public string ItemNumber
        {
            get
            {
                // With true as the second argument, CanReadProperty throws when the current user
                // may not read the property instead of returning false.
                CanReadProperty("ItemNumber", true);
                // An unset or unknown bin yields an empty string rather than null.
                if (StationObject != null)
                    return StationObject.Item;
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the description for the item
        /// referenced in the location.
        /// </summary>
        public string Description
        {
            get
            {
                CanReadProperty("Description", true);
                if (StationObject != null)
                    return StationObject.Description1;
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the item is serialized.
        /// </summary>
        public bool IsSerialized
        {
            // False when no station is loaded, so the serialized-only rules and the serial purge
            // are skipped for a bin without a record.
            get { return StationObject != null && StationObject.IsSerialized; }
        }

        private static PropertyInfo<int> BinOptionProperty = RegisterProperty(new PropertyInfo<int>("BinOption"));
        /// <summary>
        /// gets or sets the BinOption, must be called from ValidOption or set to valid values
        /// </summary>
        /// <value>0,1, or 2</value>
        public int BinOption
        {
            get { return GetProperty(BinOptionProperty); }
            set
            {
                SetProperty(BinOptionProperty, value);
            }
        }

        private static PropertyInfo<int> PrimaryBinOptionProperty = RegisterProperty(new PropertyInfo<int>("PrimaryBinOption"));
        /// <summary>
        /// gets or sets the PrimaryBinOption, must be called from ValidOption or set to valid values
        /// </summary>
        /// <value>0,1, or 2</value>
        public int PrimaryBinOption
        {
            get
            {
                return GetProperty(PrimaryBinOptionProperty);
            }
            set
            {
                SetProperty(PrimaryBinOptionProperty, value);
            }
        }

        private static PropertyInfo<string> NewItemProperty = RegisterProperty(new PropertyInfo<string>("NewItem"));
        /// <summary>
        /// gets or sets the NewItem that replaces the item of the primary and its secondary bins
        /// </summary>
        /// <value>Item number</value>
        public string NewItem
        {
            get
            {
                return GetProperty(NewItemProperty);
            }
            set
            {
                SetProperty(NewItemProperty, value);
            }
        }

        private static PropertyInfo<int> SerialOptionProperty = RegisterProperty(new PropertyInfo<int>("SerialOption"));
        public int SerialOption
        {
            get { return GetProperty(SerialOptionProperty); }
            set
            {
                SetProperty(SerialOptionProperty, value);
            }
        }

        private static PropertyInfo<string> ReasonCodeProperty = RegisterProperty(new PropertyInfo<string>("ReasonCode"));
        public string ReasonCode
        {
            get { return GetProperty(ReasonCodeProperty); }
            set
            {
                SetProperty(ReasonCodeProperty, value);
            }
        }

        // For Dynamic Fields
        private static PropertyInfo<bool> ClearCustomFieldsProperty = RegisterProperty(new PropertyInfo<bool>("ClearCustomFields"));
        public bool ClearCustomFields
        {
            get { return GetProperty(ClearCustomFieldsProperty); }
            set
            {
                SetProperty(ClearCustomFieldsProperty, value);
            }
        }

        public bool CanEditItemType
        {
            get
            {
                // Builds names such as "Gauge:Edit Gauge" when the category is Gauge; the Delete
                // variant below follows the same pattern.
                string permissionName = string.Format("{0}:Edit {0}", GetPermissionCategory());
                return Global.CurrentUserHasAccessTo(permissionName);
            }
        }

        public bool CanDeleteItemType
        {
            get
            {
                string permissionName = string.Format("{0}:Delete {0}", GetPermissionCategory());
                return Global.CurrentUserHasAccessTo(permissionName);
            }
        }

        private string GetPermissionCategory()
        {
            // Falls back to the Gauge category unless the item is a gauge with an inventory gauge
            // record, which then supplies its own category; StationObject must be loaded, since it
            // is dereferenced first.
            if (!StationObject.ItemIsType(ItemTypes.Gauge) ||
                StationObject.InventoryItem == null ||
                StationObject.InventoryItem.InventoryGauge == null)
            {
                return "Gauge";
            }
            else
            {
                return StationObject.InventoryItem.InventoryGauge.GetPermissionCategory();
            }
        }

        protected bool IsReasonCodeRequired()
        {
            // A missing ReasonCode_ADJUST setting counts as not required.
            return GlobalSettingsCache.Get("Options", "ReasonCode_ADJUST", false);
        }

        protected string GetDefaultReasonCode()
        {
            // Empty when unset, in which case ReasonCodeRequired reports an error instead of
            // filling in a code.
            return GlobalSettingsCache.Get("Options", "ReasonCode_ADJUST_Def", string.Empty);
        }

        #region ManageTransaction

        /// <summary>
        /// Wraps PurgeSerialIDs as a transactional command that purges the serials of the argument
        /// object's station inside the command's context.
        /// </summary>
        [Serializable]
        private class PurgeSerialIDCommand : TransactionalCommand<PurgeSerialIDCommand, BinPurgeObject>
        {
            protected override void Execute(TransactionContext context)
            {
                _arg.PurgeSerialIDs(context, _arg.StationObject);
            }
        }

        /// <summary>
        /// Handles each ItemSerial in the bin according to SerialOption. Keep and Delete first
        /// return the serial to Available through a crib retrieval with the primary bypass flag,
        /// and Delete then removes the serial if its key can be deleted; Remove marks it Removed;
        /// any other value leaves serials untouched. Returns false at the first failed status
        /// change or undeletable serial, with earlier serials already changed; a null station
        /// counts as success.
        /// </summary>
        private bool PurgeSerialIDs(TransactionContext transaction, STATION station)
        {
            bool success = true;

            if (station == null) return success;

            WORMapperBusinessListBase<ItemSerial> itemSerialList = ItemSerial.GetList("CribBin = {0}", string.Empty, station.CribBin);
            if (itemSerialList != null)
            {
                foreach (ItemSerial itemSerial in itemSerialList)
                {
                    if (SerialOption == (int)PurgeBinSerialOption.Keep || SerialOption == (int)PurgeBinSerialOption.Delete)
                    {
                        StatusSetter statusSetter = SerialItemManager.SerialItemManager.SetStatus(itemSerial.SerialID, GaugeStatuses.Available, null, -1, null, TransferTypes.CribRetrieval, SerialStatusTransitionFlags.PrimaryByPass);
                        // A status change must be both saved and valid, otherwise the purge stops
                        // here.
                        if (!statusSetter.IsSaved() || !statusSetter.IsValid)
                            return false;
                        if (SerialOption == (int)PurgeBinSerialOption.Delete)
                        {
                            if (ItemSerial.CanDeleteKey(transaction, itemSerial.SerialID))
                            {
                                itemSerial.Delete(transaction);
                            }
                            else return false;
                        }
                    }
                    else if (SerialOption == (int)PurgeBinSerialOption.Remove)
                    {
                        StatusSetter statusSetter = SerialItemManager.SerialItemManager.SetStatus(itemSerial.SerialID, GaugeStatuses.Removed);
                        if (!statusSetter.IsSaved() || !statusSetter.IsValid)
                            return false;
                    }
                }
            }

            return success;
        }

        public override void Update(TransactionContext transaction)
        {
            // Nothing is written unless a property changed or ForceUpdate is set.
            if (!IsDirty && !ForceUpdate)
            {
                return;
            }

            // SinglePrimary purges this bin alone; every other PrimaryBinOption goes through
            // ReplaceOrRemoveItemNumber, which saves clones and this object as SinglePrimary, so
            // those saves come back into this branch.
            if (PrimaryBinOption == (int)PurgePrimaryBinItems.SinglePrimary)
            {
                // Reloads the station so decisions use its current database state rather than the
                // state loaded when the options were chosen.
                StationObject = StationObject.Refresh();
                STATION station = StationObject;
                // Captured before the record is cleared or deleted; it decides whether the event
                // log names an item or IDS_NONE.
                string itemNumber = ItemNumber;

                // For serialized item, purge the Item Serials first if any
                if (IsSerialized)
                {
                    // Recomputes the plant quantity before Quantity is read, so the serial purge
                    // runs only when serials are actually counted in the bin.
                    station.ResetPlantQuantity();
                    if (station.Quantity.HasValue && station.Quantity.Value > 0)
                    {
                        if (!PurgeSerialIDs(transaction, station))
                        {
                            throw new System.Exception(string.Format("Could not purge the serial IDs in bin '{0}'.", CribBin));
                        }
                    }

                    // Serial status changes alter the station, so it is reloaded, its quantity
                    // recomputed and the CribBin rule re-run; CheckBinIsInActiveUse only examines
                    // a serialized bin once its quantity is 0, so it can break here.
                    StationObject = StationObject.Refresh();
                    station = StationObject;

                    station.ResetPlantQuantity();
                    ValidationRules.CheckRules(CribBinProperty);
                }

                // Any broken error rule, including one raised just above, aborts the update before
                // stock or the record is touched.
                if (!IsValid)
                {
                    throw new ValidationExceptionEx(this);
                }

                BinQuantityChanger binQuantityChanger = null;
                // Non-serialized stock is zeroed through BinQuantityChanger as a purge cycle count
                // carrying the chosen reason code, without updating the last count; only the Purge
                // option also feeds usage. The station is reloaded afterwards so later steps work
                // on the zeroed row.
                if (!IsSerialized && station.BinQuantity > 0)
                {
                    binQuantityChanger = BinQuantityChanger.Create(station);
                    binQuantityChanger.UpdateLastCount = false;
                    binQuantityChanger.CountOptions = InventoryManager.CountFlags.fPurgeCycleCount;
                    binQuantityChanger.ReasonCode = ReasonCode;
                    binQuantityChanger.NewBinQuantity = 0;
                    if (BinOption == (int)PurgeBinOption.Purge)
                        binQuantityChanger.CountOptions |= InventoryManager.CountFlags.fUpdateUsage;
                    binQuantityChanger.Update(transaction);
                    StationObject = StationObject.Refresh();
                    station = StationObject;
                }

                // Clear Custom Fields
                if (BinOption != (int)PurgeBinOption.Delete && ClearCustomFields)
                {
                    foreach (CustomField dr in station.FieldList)
                    {
                        dr.Value = null;
                    }
                }

                // Purge saves the station as it now stands, keeping its item.
                if (BinOption == (int)PurgeBinOption.Purge)
                {
                    station.Update(transaction);
                }
                else if (BinOption == (int)PurgeBinOption.Transfer)
                {
                    // For recovery-managed bins the consignment option is cleared and saved before
                    // ClearRecord wipes the row.
                    if (station.IsRecoveryManaged)
                    {
                        station.ConsignmentOption = null; // Clear consignment option for non transfered.
                        station.Update(transaction);
                    }

                    // ClearRecord empties the row, then the key fields are rebuilt from CribBin,
                    // so the same bin stays on file without an item.
                    station.ClearRecord();
                    station.CribBin = CribBin;
                    station.Crib = (short)STATION.CribOf(CribBin);
                    station.Bin = STATION.BinOf(CribBin);
                    station.Update(transaction);
                }
                else if (BinOption == (int)PurgeBinOption.Delete)
                {
                    station.Delete(transaction);
                }

                //Save an event
                EventLog.LogAnEvent("Bin '{0}' containing item '{1}' purged ({2}, {3})", EventLogTypes.RemoveFromCrib, "Purge", CribBin, CribBin,
                    (string.IsNullOrEmpty(itemNumber) ? SystemMessages.IDS_NONE : ItemNumber), ((PurgeBinOption)BinOption).ToString(), ((PurgeBinSerialOption)SerialOption).ToString());
            }
            else
            {
                ReplaceOrRemoveItemNumber(transaction);
            }
        }
        #endregion ManageTransaction

        #region Validation

        /// <summary>
        /// Returns true with a null error when the bin has no key, is serialized and still holds
        /// quantity, or has a deletable key. Otherwise the error starts with "Bin is in active use"
        /// and the result is the onlyRecoveryRuleFailed flag as the scans leave it. StationObject
        /// must be loaded.
        /// </summary>
        public bool ErrorChecking(out string error)
        {
            error = null;
            if (!string.IsNullOrEmpty(StationObject.CribBin) &&
                (!StationObject.IsSerialized || StationObject.Quantity.GetValueOrDefault(0) == 0) &&
                !STATION.CanDeleteKey(StationObject.CribBin))
            {
                bool onlyRecoveryRuleFailed = false;
                StringBuilder builder = new StringBuilder();
                builder.AppendLine("Bin is in active use");
                foreach (ForeignKeyReference reference in StationObject.GetReferenceList())
                {
                    // A required reference blocks the purge when it is the STATION.PrimaryCribbin
                    // link under SinglePrimary, or belongs to neither the STATION table nor a
                    // PrimaryCribbin column. The first such reference is written out and the scan
                    // stops. Every other required reference sets the flag instead, for example a
                    // STATION.PrimaryCribbin link when a whole primary group is being purged.
                    if (reference.IsRequired)
                    {
                        if ((PrimaryBinOption == (int)PurgePrimaryBinItems.SinglePrimary &&
                            reference.Table.Equals("STATION", StringComparison.OrdinalIgnoreCase)
                            && reference.RelatedColumn.Equals("PrimaryCribbin", StringComparison.OrdinalIgnoreCase))
                            || (!reference.Table.Equals("STATION", StringComparison.OrdinalIgnoreCase)
                            && !reference.RelatedColumn.Equals("PrimaryCribbin", StringComparison.OrdinalIgnoreCase)))
                        {
                            builder.AppendLine(string.Format("{0}: ({1}:{2} - {3}.{4}) ",
                            StationObject.CribBin, reference.KeyName, reference.KeyValue, reference.Table, reference.RelatedColumn));
                            break;
                        }
                        else
                        {
                            onlyRecoveryRuleFailed = true;  //We need this to follow a different reporting path
                        }
                    }
                }
                // For group options, each secondary whose key cannot be deleted lists all its
                // required references and resets the flag, so one blocked secondary always makes
                // the result false.
                if (PrimaryBinOption != (int)PurgePrimaryBinItems.SinglePrimary)
                {
                    foreach (STATION station in STATION.GetList("PrimaryCribBin={0}", "CribBin", StationObject.CribBin))
                    {
                        if (!STATION.CanDeleteKey(station.CribBin))
                        {
                            foreach (ForeignKeyReference reference in station.GetReferenceList())
                            {
                                if (reference.IsRequired)
                                {
                                    builder.AppendLine(string.Format("{0}: ({1}:{2} - {3}.{4}) ",
                                    station.CribBin, reference.KeyName, reference.KeyValue, reference.Table, reference.RelatedColumn));
                                }
                            }
                            onlyRecoveryRuleFailed = false;
                        }
                    }
                }
                error = builder.ToString();
                return onlyRecoveryRuleFailed;
            }
            return true;
        }
        #endregion Validation

        /// <summary>
        /// Replaces the Item Number referenced by the primary bin.
        /// </summary>
        /// <param name="transaction">Transaction context to use.</param>
        private void ReplaceOrRemoveItemNumber(TransactionContext transaction)
        {
            // Local copy of the caller's option, needed because this.PrimaryBinOption is switched
            // to SinglePrimary before the primary is saved, while the branches at the end must
            // still see the original choice.
            int PrimaryBinOption = this.PrimaryBinOption;
            // Secondaries are the bins whose PrimaryCribBin points at this bin, ordered by CribBin
            // and read before the commit.
            WORMapperBusinessListBase<STATION> secondaryStations = STATION.GetList("PrimaryCribBin={0}", "CribBin", StationObject.CribBin);

            // Commits the incoming transaction before any bin is purged; the per-bin purges that
            // follow are separate Save calls, and the failure handling at the end works on the
            // bins they already changed.
            transaction.Commit();

            bool isSecondariesPurgeSuceess = true;
            bool isPrimaryPurgeSuceess = true;
            StringBuilder failedBins = new StringBuilder("");
            StringBuilder purgedBins = new StringBuilder("");
            string reason = "";

            // Purge all secondary bins
            foreach (STATION station in secondaryStations)
            {
                // Each secondary is purged through a clone of this object set to a single
                // Transfer, so saving it runs the SinglePrimary branch of Update on that bin.
                BinPurgeObject bpo = this.CloneForCreate();
                try
                {
                    bpo.StationObject = station;
                    bpo.BinOption = (int)PurgeBinOption.Transfer;
                    bpo.PrimaryBinOption = (int)PurgePrimaryBinItems.SinglePrimary;
                    bpo = bpo.Save();
                    // Successful bins are quoted with any single quote doubled, ready for the SQL
                    // IN list; for example A'1 becomes 'A''1'.
                    purgedBins.Append("'" + station.CribBin.Replace("'", "''") + "'");
                    purgedBins.Append(',');
                }
                catch (Exception)
                {
                    // A failed secondary is recorded, and the loop goes on with the next one.
                    isSecondariesPurgeSuceess = false;
                    failedBins.Append(station.CribBin);
                    failedBins.Append(',');
                }
            }

            //Only do it when all secondaries are purged
            if (isSecondariesPurgeSuceess)
            {
                try
                {
                    // Purge the primary bin
                    this.BinOption = (int)PurgeBinOption.Transfer;
                    // The primary is then purged as a single Transfer, re-entering Update through
                    // Save.
                    this.PrimaryBinOption = (int)PurgePrimaryBinItems.SinglePrimary;
                    this.Save();
                }
                catch (Exception)
                {
                    //Let's find out why, may be the bin was purged by another user
                    string Errors = "";
                    // ErrorChecking's message becomes the reason given in the primary failure
                    // message; its return value is ignored.
                    ErrorChecking(out Errors);
                    isPrimaryPurgeSuceess = false; //Primary purge failed
                    reason = Errors;
                    failedBins.Append(StationObject.CribBin);
                    failedBins.Append(',');
                }
            }

            // post process exception
            if (failedBins.Length > 0)
            {
                // Drops the trailing comma, so "'A','B'," becomes "'A','B'".
                failedBins.Length--;
            }
            if (purgedBins.Length > 0)
            {
                purgedBins.Length--;
            }
            // At most one of the two failures can occur, since the primary is tried only after
            // every secondary succeeded. AllPrimarys only reports the failure; PrimaryBinOption
            // values other than the two handled here end with no further step.
            if (PrimaryBinOption == (int)PurgePrimaryBinItems.AllPrimarys)
            {
                if (!isSecondariesPurgeSuceess || !isPrimaryPurgeSuceess)
                {
                    if (isSecondariesPurgeSuceess)
                        throw new System.Exception(string.Format("Could not process request due to failure for the primary bin: {0}, Reason: {1}. Please try again or manually purge the primary bin.", StationObject.CribBin, reason));
                    throw new System.Exception(string.Format("Could not process request due to failure in the following secondary bins: {0}. Please try again or manually purge these failed secondary bin.", failedBins.ToString()));
                }
            }
            else if (PrimaryBinOption == (int)PurgePrimaryBinItems.ReplacePrimaryItems)
            {
                if (!isSecondariesPurgeSuceess || !isPrimaryPurgeSuceess)
                {
                    // On failure, secondaries already transferred are pointed back at this primary
                    // with its current item and BinType 3 before the exception is raised.
                    SQLFilterBuilder whatIfFail = "UPDATE STATION SET ";
                    whatIfFail.AppendFormat("PrimaryCribBin = {0}, Item = {1} , BinType = 3 ", StationObject.CribBin, StationObject.Item);
                    whatIfFail.Append("WHERE CribBin IN (" + purgedBins.ToString() + ")");
                    // Runs only when at least one bin was purged, since an empty IN list is not
                    // valid SQL.
                    if (purgedBins.Length > 0)
                        SQLCommandParams.Execute(whatIfFail.GetFilterString(), "Base", whatIfFail.Parameters);

                    if (isSecondariesPurgeSuceess)
                        throw new System.Exception(string.Format("Could not process request due to failure for the primary bin: {0}, Reason: {1}. Please try again or manually purge the primary bin.", StationObject.CribBin, reason));
                    else throw new System.Exception(string.Format("Could not process request due to failure in the following secondary bins: {0}. Please try again or manually purge these failed secondary bin.", failedBins.ToString()));
                }
                // On success the primary takes NewItem with BinType 2, and every purged secondary
                // is linked back to it with NewItem and BinType 3.
                SQLCommandParams.Execute("UPDATE STATION SET Item = {0} , BinType = 2 WHERE CribBin = {1}", "Base", NewItem, StationObject.CribBin);

                SQLFilterBuilder filter = "UPDATE STATION SET ";
                filter.AppendFormat("PrimaryCribBin = {0}, Item = {1}, BinType = 3  ", StationObject.CribBin, NewItem);
                filter.Append("WHERE CribBin IN (" + purgedBins.ToString() + ")");
                if (purgedBins.Length > 0)
                    SQLCommandParams.Execute(filter.GetFilterString(), "Base", filter.Parameters);
            }
        }

        #region AddBusinessRules

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // The dependent-property pairs make a change to CribBin re-run the SerialOption and
            // ReasonCode rules, and a change to PrimaryBinOption re-run the CribBin and NewItem
            // rules, since those rules read the station or the primary option.
            ValidationRules.AddRule<BinPurgeObject>(CheckBinIsInActiveUse, CribBinProperty);
            ValidationRules.AddRule<BinPurgeObject>(ValidBinOption, BinOptionProperty);
            ValidationRules.AddRule<BinPurgeObject>(ValidSerialOption, SerialOptionProperty);
            ValidationRules.AddRule<BinPurgeObject>(ConfirmSerialOption, SerialOptionProperty);
            ValidationRules.AddDependentProperty(CribBinProperty, SerialOptionProperty);
            ValidationRules.AddRule<BinPurgeObject>(ReasonCodeRequired, ReasonCodeProperty);
            ValidationRules.AddDependentProperty(CribBinProperty, ReasonCodeProperty);
            ValidationRules.AddRule<BinPurgeObject>(CurrentCribIsInvalid, BinOptionProperty);
            ValidationRules.AddRule<BinPurgeObject>(CheckBinQuantities, PrimaryBinOptionProperty);
            ValidationRules.AddRule<BinPurgeObject>(CheckNewItemSelected, NewItemProperty);
            ValidationRules.AddDependentProperty(PrimaryBinOptionProperty, CribBinProperty);
            ValidationRules.AddDependentProperty(PrimaryBinOptionProperty, NewItemProperty);
        }

        /// <summary>
        /// Same test as the start of ErrorChecking, but applied only under SinglePrimary; for group
        /// options each clone meets this rule when it is saved. An empty CribBin, or a serialized
        /// bin that still holds quantity, passes.
        /// </summary>
        protected static bool CheckBinIsInActiveUse(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (!string.IsNullOrEmpty(target.CribBin) &&
                (!target.IsSerialized || target.StationObject.Quantity.GetValueOrDefault(0) == 0) &&
                !STATION.CanDeleteKey(target.CribBin) && target.PrimaryBinOption == (int)PurgePrimaryBinItems.SinglePrimary)
            {
                e.Description = "Bin is in active use";
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Accepts 0 to 2. Transfer needs the Crib/Bin edit right and Delete the Crib/Bin delete
        /// right, while Purge needs neither. StopProcessing keeps later BinOption rules, such as
        /// CurrentCribIsInvalid, from running once this rule fails.
        /// </summary>
        protected static bool ValidBinOption(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (target.BinOption < 0 || target.BinOption > 2)
            {
                e.Description = "Invalid Bin Option was selected";
                e.StopProcessing = true;
                ret = false;
            }
            else if (target.BinOption == (int)PurgeBinOption.Transfer && !Global.CurrentUserHasAccessTo("Crib/Bin:Edit Crib/Bin") ||
                target.BinOption == (int)PurgeBinOption.Delete && !Global.CurrentUserHasAccessTo("Crib/Bin:Delete Crib/Bin"))
            {
                e.Description = "You do not have sufficient privileges to perform the selected option.";
                e.StopProcessing = true;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Replacing the item for the whole group needs a NewItem; other options ignore it.
        /// </summary>
        protected static bool CheckNewItemSelected(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (target.PrimaryBinOption == (int)PurgePrimaryBinItems.ReplacePrimaryItems && string.IsNullOrEmpty(target.NewItem))
            {
                e.Severity = RuleSeverity.Error;
                e.Description = "You have to select a new item if you want to replace the item for all bins";
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// For group options, a warning is raised when the primary or any of its secondaries still
        /// holds quantity; for example, a secondary with BinQuantity 3 triggers it. StationObject
        /// must be loaded here.
        /// </summary>
        protected static bool CheckBinQuantities(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (target.PrimaryBinOption != (int)PurgePrimaryBinItems.SinglePrimary)
            {
                Collection<STATION> stations = STATION.GetList("PrimaryCribBin={0} AND BinQuantity > 0", "CribBin", target.StationObject.CribBin);
                ret = (stations.Count == 0 && target.StationObject.BinQuantity == 0);
                if (!ret)
                {
                    e.Severity = RuleSeverity.Warning; // Just show it as a warning
                    e.Description = "Bins with quantity will be set to zero, continue?";
                }
            }
            return ret;
        }

        /// <summary>
        /// Checks serialized bins only. SerialOption must be 0 to 2; Keep needs the item type's
        /// edit right, Remove needs the Scrap Items right, and Delete fails only when the delete
        /// right is missing and the item is not of gauge type.
        /// </summary>
        protected static bool ValidSerialOption(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (target.IsSerialized)
            {
                if (target.SerialOption < 0 || target.SerialOption > 2)
                {
                    e.Description = "Invalid Serialized Inventory Option was selected.";
                    e.StopProcessing = true;
                    ret = false;
                }
                else if (target.SerialOption == (int)PurgeBinSerialOption.Keep && !target.CanEditItemType ||
                    target.SerialOption == (int)PurgeBinSerialOption.Remove && !Global.CurrentUserHasAccessTo("Transaction:Scrap Items") ||
                    (target.SerialOption == (int)PurgeBinSerialOption.Delete && !target.CanDeleteItemType && !target.StationObject.ItemIsType(ItemTypes.Gauge)))
                {
                    e.Description = "You do not have sufficient privileges to perform the selected option.";
                    e.StopProcessing = true;
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Warns that serial IDs will be purged; a serialized bin with Quantity 4, for example,
        /// gets the confirmation text filled with its CribBin and 4.
        /// </summary>
        protected static bool ConfirmSerialOption(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;

            if (target.IsSerialized && target.StationObject.Quantity.HasValue && target.StationObject.Quantity.Value > 0)
            {
                e.Severity = RuleSeverity.Warning;
                e.Description = string.Format(SystemMessages.IDS_MSG_CONFIRMSERIALIDPURGE, target.CribBin, target.StationObject.Quantity.Value);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Applies when no reason code is set and there is no station, or the bin is serialized or
        /// holds stock. If the setting demands a code, the configured default is filled in, and
        /// only when no default exists is the rule broken.
        /// </summary>
        protected static bool ReasonCodeRequired(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (string.IsNullOrEmpty(target.ReasonCode) &&
                    ((target.StationObject == null ||
                        (target.StationObject.IsSerialized || target.StationObject.BinQuantity > 0))))
            {
                if (target.IsReasonCodeRequired())
                {
                    string reasonCode = target.GetDefaultReasonCode();

                    if (!string.IsNullOrEmpty(reasonCode))
                    {
                        target.ReasonCode = reasonCode;
                    }
                    else
                    {
                        e.Description = SystemMessages.IDS_REASONCODEREQUIRED;
                        ret = false; //No ReasonCode is required return
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Transfer and Delete, or any option numbered above Purge, need a valid current crib;
        /// Purge does not.
        /// </summary>
        protected static bool CurrentCribIsInvalid(BinPurgeObject target, RuleArgs e)
        {
            bool ret = true;
            if (Crib.CurrentCrib == null && target.BinOption > (int)PurgeBinOption.Purge)
            {
                ret = false;
                e.Severity = RuleSeverity.Error;
                e.Description = string.Format("The current Crib Value '{0}' is invalid. Purge operation cannot continue until a valid Crib value is provided.", Crib.CurrentCribNo);
            }
            return ret;
        }

        #endregion AddBusinessRules
    }
}
