/*
 * Adds two validation rules to ItemSerial objects, one on assembly status and one on locking, and
 * plugs them in through static hooks on ItemSerial. The constructor registers the instance as
 * ItemSerial.AdditionalRulesProxy and installs a status-setter factory. The nested Singleton's
 * static field holds the one instance, and Initialize touches it so those hooks get set.
 * AddBusinessRules attaches both rules and makes a change to AssemblyStatus recheck Locked. Each
 * rule acts only on a dirty property and, on failure, writes a formatted resource message into the
 * rule arguments.
 */
using System;
using System.Collections.Generic;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using ValviVik.PrireZa.BOL.Managers.KitManager;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.SerialItemManager
{
    [DatabaseReset("OnDatabaseReset", "")]
    public class ItemSerialRules : IAddBusinessRulesProxy
    {
        public ItemSerialRules()
        {
            // These are static hooks on ItemSerial, so each construction overwrites them; the
            // Singleton field creates only one instance.
            ItemSerial.AdditionalRulesProxy = this;
            ItemSerial.StatusSetterFactory = itemserial => StatusSetter.Create(itemserial);
        }

        class Singleton
        {
            internal static ItemSerialRules _proxy = new ItemSerialRules();
        }

        /// <summary>
        /// Reset has no body; calling it through Singleton._proxy is what forces the instance, and
        /// so the hook registration, to exist.
        /// </summary>
        private void Reset()
        {
        }

        /// <summary>
        /// databaseKey is not used; every reset reruns Initialize, which reuses the already created
        /// instance.
        /// </summary>
        public static void OnDatabaseReset(string databaseKey)
        {
            Initialize();
        }

        public static void Initialize()
        {
            Singleton._proxy.Reset();
        }

        #region IAddBusinessRulesProxy Members

        public void AddBusinessRules(Csla.Validation.ValidationRules rules)
        {
            rules.AddRule<ItemSerial>(AssemblyStatusRestrictions, "AssemblyStatus");
            rules.AddRule<ItemSerial>(BlockLockingIfIncomplete, "Locked");
            // Locking depends on completeness, so a changed AssemblyStatus must rerun the Locked
            // rule.
            rules.AddDependentProperty("AssemblyStatus", "Locked");
        }

        #endregion

        /// <summary>
        /// Runs only at the logical client location, and only when AssemblyStatus is dirty and not
        /// NotStarted. Complete requires zero transfers for this kit serial and no missing BOM
        /// components. InProgress requires at least one transfer. For example, status set to
        /// InProgress with a transfer count of 0 fails with the no-transfer message.
        /// </summary>
        protected static bool AssemblyStatusRestrictions(ItemSerial target, RuleArgs e)
        {
            var result = true;
            if (ApplicationContext.LogicalExecutionLocation == ApplicationContext.LogicalExecutionLocations.Client)
            {
                if (target.IsDirtyProperty("AssemblyStatus"))
                {
                    if (!target.IsAssemblyStatus(ItemSerial.AssemblyStatuses.NotStarted))
                    {
                        var transactionCount = Transfers.Count("KitSerialId={0}", target.SerialID);
                        if (target.IsAssemblyStatus(ItemSerial.AssemblyStatuses.Complete))
                        {
                            if (transactionCount != 0)
                            {
                                e.Description = string.Format(Properties.Resources.IDS_MSG_ASSEMBLY_TRANSFEREXISTS, target.SerialID);
                                result = false;
                            }
                            else
                            {
                                List<KitEssence> components;
                                // Only the first missing component, components[0], is named in the
                                // message.
                                if (KitBOM.GetCompleteBOM(target).HasMissingComponents(out components))
                                {
                                    e.Description = string.Format(Properties.Resources.IDS_MSG_ASSEMBLYCOMPONENTSCANNOTSETCOMPLETE,
                                        target.SerialID, ValviVik.PrireZa.Data.NameValueLists.AssemblyStatusList.GetDescription(0),
                                        components[0].KitQuantity, components[0].ItemNumber);
                                    result = false;
                                }
                            }
                        }
                        else if (target.IsAssemblyStatus(ItemSerial.AssemblyStatuses.InProgress) && transactionCount == 0)
                        {
                            e.Description = string.Format(Properties.Resources.IDS_MSG_ASSEMBLY_NOTRANSFEREXISTS, target.SerialID);
                            result = false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fires only when Locked is 1 and dirty. A status other than Complete fails, reporting the
        /// status description or the unknown text when AssemblyStatus is null. A Complete serial
        /// fails if its exploded BOM holds any expired component, and the first one is reported.
        /// </summary>
        protected static bool BlockLockingIfIncomplete(ItemSerial target, RuleArgs e)
        {
            var result = true;
            if (target.Locked == 1 &&
                target.IsDirtyProperty("Locked"))
            {
                if (!target.IsAssemblyStatus(ItemSerial.AssemblyStatuses.Complete))
                {
                    e.Description = string.Format(Properties.Resources.IDS_MSG_ASSEMBLYCANNOTLOCKINCOMPLETE, target.SerialID,
                        target.AssemblyStatus.HasValue ? ValviVik.PrireZa.Data.NameValueLists.AssemblyStatusList.GetDescription((int)target.AssemblyStatus.Value) : Properties.Resources.IDS_UNKNOWN);
                    result = false;
                }
                else
                {
                    List<KitEssence> components;
                    // Builds the BOM criteria from this serial's item number, crib-bin and serial
                    // ID, and passes 1 as the third argument.
                    var criteria = new KitBOM.Criteria(target.ItemNumber, target.CribBin, 1, target.SerialID);
                    // fAllSerialID makes the explosion cover serialized components, so their
                    // expiry can be checked.
                    criteria.ExplodeFlags = ExplodeFlags.fAllSerialID;
                    if (KitBOM.Get(criteria).HasExpiredComponents(out components))
                    {
                        e.Description = string.Format(Properties.Resources.IDS_MSG_ASSEMBLYCANNOTLOCKEXPIREDCOMPONENT, target.SerialID, components[0].SerialId);
                        result = false;
                    }
                }
            }
            return result;
        }
    }
}
