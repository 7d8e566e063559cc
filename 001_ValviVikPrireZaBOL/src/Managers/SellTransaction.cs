/*
 * Sells, or reverses the sale of, a quantity from one bin and brings the bin's consignment status
 * and pending price records into line, and uses that to close out recovery bills. Create builds an
 * instance with its rules checked. Update, called with a TransactionContext, may write a SELL
 * transaction, works out a remainder from the flags InventoryManager returns for the bin, adjusts
 * the first pending price or switches consignment, and saves the station through the same context.
 * Of two nested commands, one sells a single bill detail line. The other sells every unsold line
 * of a bill and, once none is left unsold, stamps it as invoiced and moves it to WorkingFinal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csla;
using Csla.Validation;
using Csla.WORMapper;
using Csla.WORMapper.Util;
using Csla.WORMapper.Validation;
using ValviVik.PrireZa.BOL.Properties;
using ValviVik.PrireZa.BOL.WxUser;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using static ValviVik.PrireZa.Data.Util.AverageCostComputers;
using log4net;
using CommonResources.Util;
using CommonResources.EntityClasses;
using ValviVik.PrireZa.Data.NameValueLists;
using ValviVik.PrireZa.Util;
using Csla.Core;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// TransNo is filled in by Update only when GenerateTransaction is true and a SELL record is
    /// written.
    /// </summary>
    [Serializable]
    public class SellTransaction : TransactionableObject<SellTransaction>
    {
        #region Constructors

        /// <summary>
        /// Private constructor prevents direct object instantiation
        /// </summary>
        protected SellTransaction()
        {
            // Turns off CSLA's IEditableObject handling, so BeginEdit and CancelEdit from data
            // binding do nothing here.
            this.DisableIEditableObject = true;
        }

        #endregion

        #region Factory Methods

        public static SellTransaction Create(string CribBin, int nQuantity)
        {
            // LoadProperty sets values without running rules, so the rules run once, after all
            // three values are in place, rather than judging CribBin against the default Quantity
            // of 0.
            SellTransaction transaction = DataPortal.Create<SellTransaction>();
            transaction.LoadProperty(CribBinProperty, CribBin);
            transaction.LoadProperty(QuantityProperty, nQuantity);
            // GenerateTransaction starts true, so Update writes a SELL record unless a caller
            // clears it.
            transaction.LoadProperty(GenerateTransactionProperty, true);
            transaction.ValidationRules.CheckRules();
            return transaction;
        }

        #endregion

        #region Business Methods

        /// <summary>
        /// Gets or sets the value of CribBin.
        /// </summary>
        public string CribBin
        {
            get
            {
                return GetProperty(CribBinProperty);
            }
            set
            {
                SetProperty(CribBinProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the value of Quantity.
        /// </summary>
        public int Quantity
        {
            get
            {
                return GetProperty(QuantityProperty);
            }
            set
            {
                SetProperty(QuantityProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the value of Price.
        /// </summary>
        public decimal? Price
        {
            get
            {
                return GetProperty(PriceProperty);
            }
            set
            {
                SetProperty(PriceProperty, value);
            }
        }
        /// <summary>
        /// Gets the value of TransNo.
        /// </summary>
        public int? TransNo
        {
            get
            {
                return GetProperty(TransNoProperty);
            }
            set
            {
                SetProperty(TransNoProperty, value);
            }
        }
        /// <summary>
        /// Gets or sets the value of GenerateTransaction.
        /// </summary>
        public bool GenerateTransaction
        {
            get
            {
                return GetProperty(GenerateTransactionProperty);
            }
            set
            {
                SetProperty(GenerateTransactionProperty, value);
            }
        }
        /// <summary>
        /// Gets STATION.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public STATION StationObject
        {
            get
            {
                // Looks up the STATION for CribBin through the dependency property. Every rule
                // here that reads StationObject passes when it is null, leaving a missing bin to
                // the key-exists rule.
                return this.GetDependencyProperty<STATION, string>(STATIONObjectProperty,
                    this.CribBin);
            }
        }

        /// <summary>
        /// Generates system transaction that sells specified quantity from bin. If bin is consigned and
        /// sold count exceeds on-hand balance, bin consigned status is switched
        /// </summary>
        /// <param name="transaction"></param>
        public override void Update(TransactionContext transaction)
        {
            if (!this.IsValid) // during Io silent save need to call again since rules could be unchecked
            {
                // A broken rule stops the update before anything is written, and the exception
                // carries this object.
                throw new Csla.WORMapper.Validation.ValidationExceptionEx(this);
            }

            STATION station = this.StationObject;
            int Quantity = this.Quantity;
            // The sign of Quantity picks the multiplier: 5 gives 1 and -5 gives -1. Zero would
            // give -1, but NonZeroValue already rejects it.
            int Multiplier = Quantity > 0 ? 1 : -1;
            // Null flags mean the bin's consignment setup does not allow this move, which ends in
            // the InvalidOperationException in the else branch.
            InventoryManager.FRBFlag flags = InventoryManager.GetFRBFlags(station, Multiplier);
            if (flags != null)
            {
                // An explicit Price takes precedence; otherwise the station's IssuePrice is used,
                // both for the SELL cost and for the average-cost updates below.
                decimal localPrice = this.Price ?? station.IssuePrice;
                if (this.GenerateTransaction)
                {
                    TRANS transObj = TRANS.Create(station, "SELL");
                    transObj.Quantity = Quantity;
                    // Cost is the line total: a price of 2.50 and a quantity of 4 give 10.00, and
                    // a negative quantity gives a negative cost.
                    transObj.Cost = localPrice * Quantity;
                    transObj.Consignment = 1;
                    transObj.UsageType = (byte)UsageType.NormalUsage;
                    // Saved through the same TransactionContext that the station update uses at
                    // the end of this method.
                    transObj.Update(transaction);
                    this.TransNo = transObj.Transnumber;
                }

                // remainder is the change applied to the pending quantity. With _bFuture set it
                // keeps Quantity's sign; otherwise it is negated, so selling 5 gives -5.
                int remainder = flags._bFuture ? Quantity : -Quantity;
                // consign starts from the station's current consignment state and is forced to 1
                // on the consigned path when the remainder is not the whole bin.
                int consign = station.IsConsignment ? 1 : 0;
                PendingPrice pp;
                InventoryManager.CountFlags CurrentFlags = flags._fActions;
                if ((CurrentFlags & InventoryManager.CountFlags.fConsigned) != 0)
                {
                    // When the remainder equals the whole bin quantity, the flags are replaced by
                    // fSwitch alone, which drops fAdjustPP and every other action. BinQuantity is
                    // nullable, so a null bin quantity never matches here and counts as 0 in the
                    // subtraction below.
                    if (remainder == station.BinQuantity)
                    {
                        CurrentFlags = InventoryManager.CountFlags.fSwitch;
                    }
                    else
                    {
                        consign = 1;
                        // Otherwise the pending price is forced to consigned and takes the bin
                        // quantity less the reversed quantity. This path is only reached by a
                        // reversal, so Quantity is negative: BinQuantity 10 and Quantity -4 give
                        // remainder 6.
                        remainder = (station.BinQuantity ?? 0) - remainder;
                    }
                }
                // Only the first pending price is read or changed here; any later entries in the
                // list are left as they are.
                if (station.PendingPriceList.Count == 0)
                {
                    pp = null;
                }
                else
                {
                    pp = station.PendingPriceList[0];
                }

                // With fAdjustPP, a missing pending price is created from the station's current
                // price, its price type and the consign value worked out above. Its quantity then
                // starts at the remainder.
                if ((CurrentFlags & InventoryManager.CountFlags.fAdjustPP) != 0)
                {
                    if (pp == null)
                    {
                        pp = station.PendingPriceList.AddNew();
                        pp.IssuePrice = station.IssuePrice;
                        pp.PriceType = station.PriceType;
                        pp.Consignment = consign;
                    }
                    else if (remainder > 0)
                    {
                        // A positive remainder blends localPrice into an average cost: into the
                        // pending price itself under fAdjustPPPrice, otherwise into the station's
                        // OverrideIssuePrice. Both calls pass the pending quantity before and
                        // after the change, so a pending 4 with a remainder of 6 passes 4 and 10.
                        if ((CurrentFlags & InventoryManager.CountFlags.fAdjustPPPrice) != 0)
                        {
                            pp.IssuePrice = AverageCostComputers.ComputeNewAverageCost(
                                pp.IssuePrice ?? decimal.Zero, pp.Quantity ?? 0, (pp.Quantity ?? 0) + remainder, localPrice);
                        }
                        else
                        {
                            station.OverrideIssuePrice = AverageCostComputers.ComputeNewAverageCost(
                                station.OverrideIssuePrice ?? decimal.Zero, pp.Quantity ?? 0, (pp.Quantity ?? 0) + remainder, localPrice);
                        }
                    }
                    // Applied in every fAdjustPP case, including a new record and a negative
                    // remainder, which can bring the pending quantity to 0 for the check below.
                    pp.Quantity = (pp.Quantity ?? 0) + remainder;
                }

                // This test reads CurrentFlags, so a switch chosen by the exact-quantity case
                // above is seen here.
                if ((CurrentFlags & InventoryManager.CountFlags.fSwitch) != 0)
                {   // we switch the consigned status since entire bin will be eviscerated
                    // The consignment flag flips between 0 and 1, and the override price becomes
                    // localPrice, whatever pending price exists.
                    station.Consignment = station.IsConsignment ? 0 : 1;
                    station.OverrideIssuePrice = localPrice;
                }
                else if (pp != null && remainder < 0)
                {
                    // When a reduction leaves the pending price at quantity 0, its consignment,
                    // price and price type move onto the station and the record is removed. A null
                    // pending IssuePrice clears both the override price and the price type.
                    if (pp.Quantity == 0)
                    {
                        station.Consignment = (pp.Consignment != null) ? pp.Consignment : null;
                        if (pp.IssuePrice != null)
                        {
                            station.OverrideIssuePrice = pp.IssuePrice;
                            station.PriceType = (pp.PriceType != null) ? ((short)pp.PriceType) : (short)0;
                        }
                        else
                        {
                            station.OverrideIssuePrice = null;
                            station.PriceType = null;
                        }
                        station.PendingPriceList.Remove(pp);
                    }
                }
                // The plant quantity is reset before the station is saved through the same context
                // as the SELL record.
                station.ResetPlantQuantity();
                station.Update(transaction);
            }
            else
            {
                throw new InvalidOperationException("Current configuration of recovery managed bin does not allow this operation");
            }
        }

        #region Inherited Methods

        /// <summary>
        /// Add rules for validation
        /// </summary>
        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            // Rules on CribBin: the user needs the "Recovery Bill:Close" permission for the bin,
            // the bin must be named, and scheduled price changes must be enabled. After those, at
            // priorities 1 and 2, the bin status and the consigned quantity are checked.
            ValidationRules.AddRule(CustomRules.CribBinPermissionRequired,
                new CribBinPermissionRuleArgs(SellTransaction.CribBinProperty.Name, "Recovery Bill:Close"));
            ValidationRules.AddRule(Csla.Validation.CommonRules.StringRequired, CribBinProperty);
            ValidationRules.AddRule<SellTransaction>(ScheduledPriceChangeMustBeEnabled, CribBinProperty);
            ValidationRules.AddRule<SellTransaction>(BinStatusAllowsSale, CribBinProperty, 1);
            ValidationRules.AddRule<SellTransaction>(CheckConsignedQuantity, CribBinProperty, 2);
            // Quantity must not be zero. Because Quantity is a dependent of CribBin, changing it
            // re-runs the CribBin rules, whose results depend on the quantity's sign and size.
            ValidationRules.AddRule(CustomRules.NonZeroValue, QuantityProperty);
            ValidationRules.AddDependentProperty(SellTransaction.QuantityProperty.Name, SellTransaction.CribBinProperty.Name);
            ValidationRules.AddRule(Csla.WORMapper.Validation.CommonRules.DependencyPropertyKeyValueExists,
                new Csla.WORMapper.Validation.CommonRules.DependencyRuleArgs(CribBinProperty, STATIONObjectProperty));
        }
        protected static bool ScheduledPriceChangeMustBeEnabled(SellTransaction target, RuleArgs e)
        {
            bool bResult = true;
            // This reads a global setting, so every sale fails validation while scheduled price
            // changes are off, whatever the bin.
            if (!GlobalSettingsCache.EnableScheduledPriceChange)
            {
                e.Description = "Scheduled price change support has not been enabled";
                bResult = false;
            }
            return bResult;
        }
        protected static bool BinStatusAllowsSale(SellTransaction target, RuleArgs e)
        {
            bool bResult = true;
            if (target.StationObject != null)
            {
                // Calls the same GetFRBFlags lookup with the same sign test as Update, so this
                // rule breaks whenever Update would find no flags for the station as it stands.
                int multiplier = target.Quantity > 0 ? 1 : -1;
                if (InventoryManager.GetFRBFlags(target.StationObject, multiplier) == null)
                {
                    e.Description = String.Format("Consignment status of bin '{0}' does not permit SELL of {1} items",
                        target.CribBin, target.Quantity);
                    bResult = false;
                }
            }
            return bResult;
        }
        protected static bool CheckConsignedQuantity(SellTransaction target, RuleArgs e)
        {
            bool bResult = true;
            if (target.StationObject != null)
            {
                // A null consigned count is taken as 0, so selling 1 from such a bin fails, while
                // a reversal of -3 passes against a count of 0.
                if (target.Quantity > (target.StationObject.ConsignedQuantity ?? 0))
                {
                    e.Description = string.Format("Bin '{0}' does not contain {1} consigned items",
                        target.CribBin, target.Quantity);
                    bResult = false;
                }
            }
            return bResult;
        }

        #endregion

        /// <summary>
        /// Process single line in Recovery Bill and returns it
        /// </summary>
        /// <param name="rbd"></param>
        /// <returns></returns>
        public static RecoveryBillDetail ProcessRecoveryBillDetail(RecoveryBillDetail rbd)
        {
            // Sells one detail line inside a TransactionalCommand and returns the
            // RecoveryBillDetail the command yields.
            return TransactionalCommand< SellRecoveryBillDetailCommand, RecoveryBillDetail>.Execute(rbd);
        }

        /// <summary>
        /// Process entire recovery bill
        /// </summary>
        /// <param name="rbd"></param>
        /// <returns></returns>
        public static RecoveryBill ProcessRecoveryBill(RecoveryBill rbd)
        {
            // Sells a whole bill inside a TransactionalCommand and returns the RecoveryBill the
            // command yields.
            return TransactionalCommand<SellRecoveryBillCommand, RecoveryBill>.Execute(rbd);
        }

        [Serializable]
        class SellRecoveryBillDetailCommand : TransactionalCommand< SellRecoveryBillDetailCommand, RecoveryBillDetail >
        {
            /// <summary>
            /// The detail is sold as given, whatever its current RecBillTransNo or its bill's
            /// status. A null RecoveryQuantity becomes 0, which NonZeroValue rejects, so Update
            /// throws.
            /// </summary>
            protected override void Execute(TransactionContext context)
            {
                // The detail's RecoveryPrice is passed, as on the whole-bill path.
                SellTransaction transaction = SellTransaction.Create(_arg.RecBillCribBin, _arg.RecoveryQuantity ?? 0);
                transaction.Price = _arg.RecoveryPrice;
                transaction.Update(context);
                // The new transaction number is stored on the detail and the detail is saved in
                // the same context, so the whole-bill command later skips this line.
                _arg.RecBillTransNo = transaction.TransNo;
                _arg.Update(context);
            }
        }

        [Serializable]
        class SellRecoveryBillCommand : TransactionalCommand< SellRecoveryBillCommand, RecoveryBill >
        {
            protected override void Execute(TransactionContext context)
            {
                // Bills in Pending, WorkingDraft or WorkingFinal are refused, and a Final bill
                // also needs "Recovery Bill:Approve" access. Because a completed run ends in
                // WorkingFinal, running the command again on the same bill is refused here.
                if (_arg.IsStatus(RecoveryBillStatus.Pending)
                    || _arg.IsStatus(RecoveryBillStatus.WorkingDraft)
                    || _arg.IsStatus(RecoveryBillStatus.WorkingFinal)
                    || (_arg.IsStatus(RecoveryBillStatus.Final) && !WxUser.SecurityManager.Global.CurrentUserHasAccessTo("Recovery Bill:Approve")))
                {
                    throw new WxException(
                        String.Format("Recovery Bill #{0} [{1}] cannot be processed while in status '{2}'", 
                        _arg.RecoveryBillNo,
                        string.IsNullOrEmpty(_arg.RecBillNumber) ? Resources.IDS_NONE : _arg.RecBillNumber, 
                        RecoveryBillStatusList.GetDescription(_arg.RecBillStatusNo.Value)));
                }
                foreach (RecoveryBillDetail rbd in _arg.RecoveryBillDetailList)
                {
                    // Lines that already hold a transaction number, or have no positive quantity,
                    // are skipped, so a line whose RecBillTransNo is set is not sold again.
                    if ((rbd.RecBillTransNo ?? 0) == 0 && (rbd.RecoveryQuantity ?? 0) > 0 )
                    {
                        SellTransaction transaction = SellTransaction.Create(rbd.RecBillCribBin, rbd.RecoveryQuantity ?? 0);
                        transaction.Price = rbd.RecoveryPrice;
                        transaction.Update(context);
                        rbd.RecBillTransNo = transaction.TransNo;
                    }
                }
                // The bill is complete when every line is sold or has zero quantity. With
                // quantities 5, 0 and 2, all three count after the sale and the bill moves on. A
                // line with a negative quantity is neither sold nor counted, so such a bill keeps
                // its status.
                if (_arg.RecoveryBillDetailList.Count == _arg.RecoveryBillDetailList.Count(x => (x.RecBillTransNo ?? 0) != 0 || (x.RecoveryQuantity ?? 0) == 0))
                {
                    _arg.RecBillInvoicedByID = EMPLOYEE.GetCurrentUserId();
                    _arg.RecBillInvoiceDate = DateTimeHelper.Now;
                    _arg.RecBillStatusNo = (byte)RecoveryBillStatus.WorkingFinal;
                    // Only this branch saves the bill, after stamping the current employee and
                    // time as the invoicer and the invoice date.
                    _arg.Update(context);
                }
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// CribBin property definition.
        /// </summary>
        private static PropertyInfo<string> CribBinProperty =
            RegisterProperty(
            new PropertyInfo<string>("CribBin"));
        /// <summary>
        /// Quantity property definition.
        /// </summary>
        private static PropertyInfo<int> QuantityProperty =
            RegisterProperty(
            new PropertyInfo<int>("Quantity"));
        /// <summary>
        /// Price property definition.
        /// </summary>
        private static PropertyInfo<decimal?> PriceProperty =
            RegisterProperty(
            new PropertyInfo<decimal?>("Price"));
        /// <summary>
        /// TransNo property definition.
        /// </summary>
        private static PropertyInfo<int?> TransNoProperty =
            RegisterProperty(
            new PropertyInfo<int?>("TransNo"));
        /// <summary>
        /// GenerateTransaction property definition.
        /// </summary>
        private static PropertyInfo<bool> GenerateTransactionProperty =
            RegisterProperty(
            new PropertyInfo<bool>("GenerateTransaction"));
        /// <summary>
        /// STATIONObject property definition.
        /// </summary>
        private static DependencyPropertyInfo<STATION, string> STATIONObjectProperty =
            RegisterProperty(
            new DependencyPropertyInfo<STATION, string>("StationObject"));

        #endregion
    }
}
