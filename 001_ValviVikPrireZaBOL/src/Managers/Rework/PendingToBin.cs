/*
 * Moves a chosen quantity of rework from a station bin's pending-rework count into its bin
 * quantity. The bin is picked by CribBin, and StationObject is looked up from it. Validation
 * requires an existing bin with a reworkable item and a quantity from 1 up to the bin's pending
 * rework. Update then changes the station, writes a "PNTBN" transaction in the same transaction
 * context, and queues a delayed bin update.
 */
using System;
using System.Linq;
using System.ComponentModel;

using Csla;
using ValviVik.PrireZa.BOL.Managers;
using ValviVik.PrireZa.Data.Util;
using ValviVik.PrireZa.Data;
using Csla.WORMapper.Util;
using Csla.Validation;

namespace ValviVik.PrireZa.BOL.Managers.Rework
{
    [Serializable]
    public class PendingToBin : TransactionableObject<PendingToBin>
    {
        /// <summary>
        /// Prevents use of new.  Let Csla create the object.
        /// </summary>
        protected PendingToBin()
        {
            DisableIEditableObject = true;
        }

        /// <summary>
        /// This method can be used to enter default values.
        /// </summary>
        [Csla.RunLocalAttribute()]
        protected override void DataPortal_Create()
        {
            // Rules are checked right away, so a new object with an empty CribBin starts out
            // invalid.
            Quantity = 1;
            ValidationRules.CheckRules();
        }

        public static PendingToBin Create()
        {
            PendingToBin tmp = DataPortal.Create<PendingToBin>();
            return tmp;
        }

        /// <summary>
        /// Crib Bin of the bin to put rework from
        /// </summary>
        public string CribBin
        {
            get { return GetProperty<string>(PendingToBin.CribBinProperty); }
            set { SetProperty<string>(CribBinProperty, value); }
        }

        [Browsable(false)]
        public STATION StationObject
        {
            // The station is fetched as a dependency keyed by CribBin; it is null when no station
            // matches, and the properties below handle that case.
            get { return GetDependencyProperty<STATION, string>(STATIONObjectProperty, CribBin); }
        }

        public int Quantity
        {
            get { return GetProperty<int>(QuantityProperty); }
            set { SetProperty<int>(QuantityProperty, value); }
        }

        /// <summary>
        /// The pending rework quantity of the bin
        /// </summary>
        public int? PendingRework
        {
            get
            {
                // Null here means no station matches CribBin, not zero pending rework.
                if (StationObject == null) { return null; }
                return StationObject.PendingRework;
            }
        }

        public string ItemNumber
        {
            get
            {
                if (StationObject == null) { return string.Empty; }
                return StationObject.Item;
            }
        }

        public string ItemDescription
        {
            get
            {
                if (this.StationObject == null) { return string.Empty; }
                return StationObject.Description1;
            }
        }

        public override void Update(Csla.WORMapper.TransactionContext transaction)
        {
            // With no station for CribBin the method does nothing, so nothing is moved, recorded
            // or queued.
            STATION thisStation = this.StationObject;

            if (thisStation != null)
            {
                // The quantity is clamped again at save time: with 5 pending and a quantity of 8,
                // only 5 is moved. If PendingRework is null the quantity becomes 0.
                if (this.Quantity > (thisStation.PendingRework ?? 0)) { this.Quantity = thisStation.PendingRework ?? 0; }

                decimal price = thisStation.IssuePrice;
                int consignment;
                TRANS trans = TRANS.Create("PNTBN", DateTimeHelper.CurrentTime);
                // With bin 10, pending 5 and quantity 3, the bin becomes 13 and pending becomes 2.
                // A null PendingRework stays null, because lifted subtraction on null yields null.
                thisStation.BinQuantity = thisStation.BinQuantity + this.Quantity;
                thisStation.PendingRework = thisStation.PendingRework - this.Quantity;
                // A missing consignment value is recorded on the transaction as 0.
                consignment = thisStation.Consignment ?? 0;
                thisStation.Update(transaction);
                // These fields are filled after the station update, so Binqty holds the new bin
                // quantity, 13 in the example, and Cost is the issue price times the quantity
                // moved.
                trans.Crib = thisStation.Crib;
                trans.Bin = thisStation.Bin;
                trans.Item = thisStation.Item;
                trans.Quantity = this.Quantity;
                trans.Binqty = thisStation.BinQuantity;
                trans.Type = "B";
                trans.Consignment = consignment;
                trans.Cost = price * this.Quantity;
                trans.Update(transaction);

                // A bin-quantity change and a pending-rework transaction are queued for the same
                // quantity that was just moved; with no station found nothing is moved or queued.
                MarkProcessingNeededFunctions.DelayedUpdateBin(thisStation.CribBin, this.Quantity,
                        DelayedUpdateFlags.ChangeBinQuantity | DelayedUpdateFlags.AddPendingReworkTransaction);
            }
        }

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule(CommonRules.StringRequired, CribBinProperty);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty, STATIONObjectProperty));
            // The item-type rule is attached to ItemNumber, and the dependency below re-runs it
            // whenever CribBin changes.
            ValidationRules.AddRule<PendingToBin>(ReworkItemType, "ItemNumber");
            ValidationRules.AddDependentProperty("CribBin", "ItemNumber");
            ValidationRules.AddRule(Csla.Validation.CommonRules.IntegerMinValue,
                new Csla.Validation.CommonRules.IntegerMinValueRuleArgs(QuantityProperty, 1));
            // The args only supply the Quantity property; the upper limit actually checked is the
            // station's pending rework, not the 1 passed here.
            ValidationRules.AddRule<PendingToBin>(QuantityCheck,
                new Csla.Validation.CommonRules.IntegerMaxValueRuleArgs(QuantityProperty, 1));
            // Changing the bin re-checks Quantity against the new bin's pending rework.
            ValidationRules.AddDependentProperty(CribBinProperty, QuantityProperty);
        }

        protected static bool ReworkItemType(PendingToBin target, RuleArgs e)
        {
            bool result = true;

            // A null station passes this rule, because the dependency-existence rule on CribBin
            // already reports a missing station.
            if (target.StationObject != null && !target.StationObject.ItemIsType(ItemTypes.RW))
            {
                e.Severity = RuleSeverity.Error;
                e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_ITEMISNOTREWORKABLE, target.ItemNumber);
                result = false;
            }

            return result;
        }

        private static bool QuantityCheck(PendingToBin target, RuleArgs e)
        {
            bool result = true;

            if (target.StationObject != null)
            {
                // A null pending rework counts as 0, so any quantity of 1 or more fails here.
                if (target.Quantity > (target.StationObject.PendingRework ?? 0))
                {
                    e.Description = string.Format(ValviVik.PrireZa.BOL.Properties.Resources.IDS_MAXVALUEEXCEEDED,
                        RuleArgs.GetPropertyName(target, e), target.StationObject.PendingRework ?? 0);
                    // StopProcessing stops the remaining rules for Quantity once this rule has
                    // failed.
                    e.StopProcessing = true;
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a filter expression that keeps only bins with some pending rework, which matches
        /// the quantity limit enforced above.
        /// </summary>
        public static string GetPendingFilter()
        {
            return "PendingRework > 0";
        }

        #region Properties --------------------------------------------------

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(p => p.CribBin);
        /// <summary>
        /// The name "StationObject" passed here has to match the StationObject property that reads
        /// this dependency.
        /// </summary>
        private static Csla.WORMapper.DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (Csla.WORMapper.DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new Csla.WORMapper.DependencyPropertyInfo<STATION, string>("StationObject"));
        private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(p => p.Quantity);

        #endregion
    }
}
