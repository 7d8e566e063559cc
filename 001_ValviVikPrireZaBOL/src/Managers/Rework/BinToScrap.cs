/*
 * Records the scrapping of a quantity of stock at a crib bin, taken either from the bin quantity
 * or from the pending rework count, as chosen by OperationType. Create builds an instance through
 * the data portal, which sets the defaults and runs the rules, and then assigns the operation and
 * the bin. Setting CribBin resolves the station and picks an initial lot number. Update runs
 * inside a caller-supplied transaction: it deducts from the station, writes a TRANS record,
 * adjusts the lot, optionally saves a detail row, and then queues a delayed recalculation of the
 * bin.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Data;
using ValviVik.PrireZa.Data;
using System.Collections.Generic;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Properties;
using Csla.Validation;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers.Rework
{
    [Serializable]
    public class BinToScrap : TransactionableObject<BinToScrap>
    {
        public enum Operation
        {
            BinToScrap,
            PendingToScrap
        }

        protected BinToScrap()
        {
            // Turns off IEditableObject handling, so data-binding controls do not open or cancel
            // edit levels on this object.
            this.DisableIEditableObject = true;
        }

        public static BinToScrap Create(string CribBin, Operation operation)
        {
            BinToScrap btr = DataPortal.Create<BinToScrap>();
            // The operation is assigned before the bin; AvailableQuantity and the scrap rules read
            // OperationType when the bin's rules are rechecked.
            btr.OperationType = operation;
            btr.CribBin = CribBin;
            return btr;
        }
        
        #region Factory Methods
        [RunLocal]
        protected override void DataPortal_Create()
        {
            base.DataPortal_Create();
            // The defaults are to adjust usage and to scrap one unit. CheckRules then makes a new
            // object report its broken rules at once, such as the empty required CribBin.
            this.AdjustUsage = true;
            this.Quantity = 1;
            this.ValidationRules.CheckRules();
        }
        #endregion


        #region Properties

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        public string CribBin
        {
            get
            {
                return this.GetProperty<string>(CribBinProperty);
            }
            set
            {
                // The lot is re-resolved only on a real change. InitLotNumber runs after
                // SetProperty so that StationObject is looked up with the new bin as its key.
                if (!String.Equals(value, CribBin))
                {
                    this.SetProperty<string>(CribBinProperty, value);
                    InitLotNumber();
                }
            }
        }

        private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty = (DependencyPropertyInfo<STATION, string>)RegisterProperty<STATION>(new DependencyPropertyInfo<STATION, string>("StationObject"));
        [Browsable(false)]
        public STATION StationObject
        {
            get
            {
                // The station is resolved with CribBin as its key and can be null when no station
                // matches. Every reader below checks for that, except Update and
                // AvailableLotNumbers.
                return this.GetDependencyProperty<STATION, string>(STATIONObjectProperty, CribBin);
            }
        }

        private static PropertyInfo<int> QuantityProperty = RegisterProperty<int>(new PropertyInfo<int>("Quantity"));
        public int Quantity
        {
            get
            {
                return this.GetProperty<int>(QuantityProperty);
            }
            set
            {
                this.SetProperty<int>(QuantityProperty, value);
            }
        }

        private static PropertyInfo<int?> LotNoProperty = RegisterProperty<int?>(new PropertyInfo<int?>("LotNo"));
        public int? LotNo
        {
            get
            {
                return this.GetProperty<int?>(LotNoProperty);
            }
            set
            {
                this.SetProperty<int?>(LotNoProperty, value);
            }
        }

        private static DependencyPropertyInfo<LotNumber, int?> LotNumberObjectProperty = (DependencyPropertyInfo<LotNumber, int?>)RegisterProperty<LotNumber>(new DependencyPropertyInfo<LotNumber, int?>("LotNumberObject"));
        [Browsable(false)]
        public LotNumber LotNumberObject
        {
            get
            {
                // The lot object is keyed by LotNo, and the protected setter writes its key back
                // into LotNoProperty.
                return this.GetDependencyProperty<LotNumber, int?>(LotNumberObjectProperty, LotNo);
            }
            protected set
            {
                this.SetDependencyProperty<LotNumber, int?>(LotNumberObjectProperty, value, LotNoProperty);
            }
        }

        public void InitLotNumber()
        {
            // A lot is picked only when none is set yet and the station's item tracks lots. It
            // prefers the station's own non-zero lot and otherwise uses the item's singleton lot.
            // In every other case, including a LotNo that is already non-zero, the lot is cleared.
            if (this.LotNo.GetValueOrDefault() == 0 && this.StationObject != null
                && this.StationObject.InventoryItem != null && this.StationObject.InventoryItem.TrackLotNumber)
            {
                if(this.StationObject.StationLotNo.GetValueOrDefault(0) !=0)
                {
                    this.LotNumberObject = LotNumber.Get( StationObject.StationLotNo );
                }
                else
                {
                    this.LotNumberObject = LotNumber.GetSingletonLotNo( this.StationObject.InventoryItem );
                }
            }
            else
            {
                this.LotNumberObject = null;
            }
        }

        public IList<LotNumber> AvailableLotNumbers
        {
            get
            {
                // Lists the lots whose item number equals the station's Item, and needs a resolved
                // station.
                return LotNumber.GetList("LOTITEMNUMBER={0}", string.Empty, this.StationObject.Item);
            }
        }

        private static PropertyInfo<string> TransReasonCodeProperty = RegisterProperty<string>(new PropertyInfo<string>("TransReasonCode"));
        public string TransReasonCode
        {
            get
            {
                return this.GetProperty<string>(TransReasonCodeProperty);
            }
            set
            {
                this.SetProperty<string>(TransReasonCodeProperty, value);
            }
        }

        private static DependencyPropertyInfo<TransReason, string> TransReasonObjectProperty = (DependencyPropertyInfo<TransReason, string>)RegisterProperty<TransReason>(new DependencyPropertyInfo<TransReason, string>("TransReason"));
        [Browsable(false)]
        public TransReason TransReason
        {
            get
            {
                // Resolved with TransReasonCode as its key; it stays null when the code is empty
                // or matches nothing.
                return this.GetDependencyProperty<TransReason, string>(TransReasonObjectProperty, TransReasonCode);
            }
        }

        private static PropertyInfo<string> CommentsProperty = RegisterProperty<string>(new PropertyInfo<string>("Comments"));
        public string Comments
        {
            get
            {
                return this.GetProperty<string>(CommentsProperty);
            }
            set
            {
                this.SetProperty<string>(CommentsProperty, value);
            }
        }

        public string ItemNumber
        {
            get
            {
                if (this.StationObject == null)
                {
                    return string.Empty;
                }
                return this.StationObject.Item;
            }
        }

        public string ItemDescription
        {
            get
            {
                if (this.StationObject == null)
                {
                    return string.Empty;
                }
                return this.StationObject.Description1;
            }
        }

        public int AvailableQuantity
        {
            get
            {
                if (this.StationObject == null)
                {
                    return 0;
                }

                // Bin scrapping is limited by BinQuantity and pending scrapping by PendingRework.
                // A missing value counts as 0, as does an unknown operation.
                switch (this.OperationType)
                {
                    case Operation.BinToScrap:
                        return this.StationObject.BinQuantity.GetValueOrDefault();
                    case Operation.PendingToScrap:
                        return this.StationObject.PendingRework.GetValueOrDefault();
                }
                return 0;
            }
        }

        private static PropertyInfo<bool> AdjustUsageProperty = RegisterProperty<bool>(new PropertyInfo<bool>("AdjustUsage"));
        public bool AdjustUsage
        {
            get
            {
                return this.GetProperty<bool>(AdjustUsageProperty);
            }
            set
            {
                this.SetProperty<bool>(AdjustUsageProperty, value);
            }
        }


        private static PropertyInfo<BinToScrap.Operation> OperationTypeProperty = RegisterProperty<BinToScrap.Operation>(new PropertyInfo<BinToScrap.Operation>("OperationType"));
        public BinToScrap.Operation OperationType
        {
            get
            {
                return this.GetProperty<BinToScrap.Operation>(OperationTypeProperty);
            }
            set
            {
                this.SetProperty<BinToScrap.Operation>(OperationTypeProperty, value);
            }
        }
        #endregion

        #region UpdateData
        public override void Update(TransactionContext transaction)
        {
            STATION station = this.StationObject;
            // The issue price is read before the station is changed and is used below for the
            // transaction cost.
            decimal issuePrice = station.IssuePrice;

            TRANS trans = TRANS.Create(station, string.Empty);
            if (this.AdjustUsage)
            {
                // With usage adjustment on, the scrapped units also come off the station total and
                // this month's usage. For example, Quantity 5 takes a total of 20 down to 15 and
                // usage of 8 down to 3.
                station.Quantity = station.Quantity.GetValueOrDefault() - this.Quantity;
                station.UsageThisMonth = station.UsageThisMonth.GetValueOrDefault() - this.Quantity;
                trans.UsageType = (byte)1;
            }
            else
            {
                trans.UsageType = (byte)0;
            }

            // Only the source that matches the operation is reduced. Pending scrapping also sets
            // transaction type "8".
            switch (this.OperationType)
            {
                case Operation.BinToScrap:
                    station.BinQuantity = station.BinQuantity.GetValueOrDefault() - this.Quantity;
                    trans.TypeDescription = "SCRAP";
                    break;
                case Operation.PendingToScrap:
                    station.PendingRework = station.PendingRework.GetValueOrDefault() - this.Quantity;
                    trans.Type = "8";
                    trans.TypeDescription = "PNSCP"; //Pending Rework Scrap
                    break;
            }

            trans.Quantity = this.Quantity;
            // Cost is the unit issue price times the quantity, for example 2.50 × 4 = 10.00.
            trans.Cost = issuePrice * this.Quantity;

            // The station is saved first. The lot adjustment is given the unsaved trans, so
            // whatever it sets on trans is stored by trans.Update.
            station.Update(transaction);
            if (this.LotNumberObject != null)
            {
                this.LotNumberObject.AdjustLotNumber(trans);
            }
            trans.Update(transaction);

            // A detail row is written when a reason resolves or comments are present. Non-empty
            // comments take precedence over the reason description as its text.
            if (this.TransReason != null || !string.IsNullOrEmpty(Comments))
            {
                TRANSDETAIL.CreateAndSave(transaction, trans, this.TransReasonCode,
                    !string.IsNullOrEmpty(Comments) ? Comments : TransReason.TransReasonDescription);
            }

            // Queues a recalculation of the bin's quantity, pending quantity and cost, flagged as
            // caused by a transaction.
            MarkProcessingNeededFunctions.DelayedUpdateBin(StationObject.CribBin, 0, (DelayedUpdateFlags.BinUpdateBinQty 
                | DelayedUpdateFlags.BinUpdatePendingQty
                | DelayedUpdateFlags.BinUpdateCostOfABin
                | DelayedUpdateFlags.BinCalledByTransaction));
        }
        #endregion

        #region Validation

        /// <summary>
        /// The numbers are rule priorities. QuantityCheck at priority 1 sets StopProcessing, so
        /// IntegerMinValue at priority 2 does not run once the available quantity is exceeded. A
        /// change of bin rechecks the item, quantity, lot and reason rules, because each of them
        /// reads the station. A change of operation rechecks the bin and quantity rules.
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // CribBin
            this.ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, CribBinProperty);
            this.ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty, STATIONObjectProperty));

            this.ValidationRules.AddRule<BinToScrap>(ItemAllowsScrap, "ItemNumber", 0);
            this.ValidationRules.AddRule<BinToScrap>(QuantityCheck, QuantityProperty, 1);
            this.ValidationRules.AddRule(Csla.Validation.CommonRules.IntegerMinValue, new Csla.Validation.CommonRules.IntegerMinValueRuleArgs(QuantityProperty, 1), 2);
            this.ValidationRules.AddRule<BinToScrap>(LotNumberRequired, LotNoProperty);
            this.ValidationRules.AddRule<BinToScrap>(TransReasonCodeRequired, TransReasonCodeProperty);
            this.ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists, new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(TransReasonCodeProperty, TransReasonObjectProperty));

            this.ValidationRules.AddDependentProperty(CribBinProperty.Name, "ItemNumber");
            this.ValidationRules.AddDependentProperty(CribBinProperty, QuantityProperty);
            this.ValidationRules.AddDependentProperty(CribBinProperty, LotNoProperty);
            this.ValidationRules.AddDependentProperty(CribBinProperty, TransReasonCodeProperty);
            this.ValidationRules.AddDependentProperty(OperationTypeProperty, CribBinProperty);
            this.ValidationRules.AddDependentProperty(OperationTypeProperty, QuantityProperty);
        }

        private static bool QuantityCheck(BinToScrap target, RuleArgs e)
        {
            bool b = true;
            // With no station the rule passes, and the bin-exists rule reports that case instead.
            // For example, 3 available with Quantity 5 fails with a message giving a maximum of 3.
            if (target.StationObject != null)
            {
                if (target.Quantity > target.AvailableQuantity)
                {
                    e.Description = (String.Format(Resources.IDS_MAXVALUEEXCEEDED, RuleArgs.GetPropertyName(target, e), target.AvailableQuantity));
                    e.StopProcessing = true;
                    b = false;
                }
            }
            return b;
        }

        protected static bool ItemAllowsScrap(BinToScrap target, RuleArgs e)
        {
            bool ret = true;
            // Scrapping is refused when the station's item is missing or serialized, and, for
            // pending scrapping, when the item is not of MATERIAL type.
            if ((target.StationObject != null && (target.StationObject.InventoryItem == null || target.StationObject.InventoryItem.IsSerialized))
                || target.OperationType == Operation.PendingToScrap && target.StationObject != null && !target.StationObject.ItemIsType(ItemTypes.MATERIAL))
            {
                e.Severity = RuleSeverity.Error;
                e.Description = (String.Format(Resources.IDS_MSG_SCRAPNOTALLOWED, target.ItemNumber));
                ret = false;
            }
            return ret;
        }

        private static bool LotNumberRequired(BinToScrap target, RuleArgs e)
        {
            // For a lot-tracked item at a resolved station, a lot must be chosen.
            if (target.LotNumberObject == null && target.StationObject != null
                && target.StationObject.InventoryItem != null && target.StationObject.InventoryItem.TrackLotNumber)
            {
                e.Description = (string.Format(Resources.IDS_LOTNUMBERREQUIRED, target.StationObject.Item));
                e.StopProcessing = true;
                return false;
            }
            return true;
        }

        private static bool TransReasonCodeRequired(BinToScrap target, RuleArgs e)
        {
            // The reason code is required only while the global setting Options/ReasonCode_SCRPR
            // reads non-zero.
            if (GlobalSettingsCache.Get("Options", "ReasonCode_SCRPR", 0) != 0 && string.IsNullOrEmpty(target.TransReasonCode))
            {
                e.Description = Resources.IDS_REASONCODEREQUIRED;
                return false;
            }
            return true;
        }
        #endregion
    }
}
