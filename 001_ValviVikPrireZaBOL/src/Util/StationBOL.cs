/*
 * Wraps a STATION bin as an editable row for filling the bin to its maximum. The row shows the
 * bin's own figures as display columns next to its own Max, SuggestedQuantity and
 * AdditionalQuantity. The list builds one row per STATION through CreateChild, and Max is loaded
 * separately from a capacity value. Validation keeps SuggestedQuantity at zero or above and no
 * larger than the computed shortfall. DoFill runs a transactional command that raises the bin's
 * forced order and syncs its manual replenishment pending order within one transaction context.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Csla;
using Csla.Core;
using Csla.Serialization;
using Csla.Validation;
using Csla.WORMapper;
using Csla.Data;
using System.Linq;
using ValviVik.PrireZa.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Properties;
using ValviVik.PrireZa.BOL.Properties;
using Data=ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;
using BOL=ValviVik.PrireZa.BOL;

namespace ValviVik.PrireZa.BOL.Util
{
	[Serializable]
    public class FillBinToMaxDetail : TransactionableObject<FillBinToMaxDetail>
    {
        /// <summary>
        /// LoadProperty sets the crib-bin text and the station itself without treating them as user
        /// edits.
        /// </summary>
        internal static FillBinToMaxDetail Create(STATION s)
        {
            var child = FillBinToMaxDetail.Create();

            child.LoadProperty(CribBinProperty, s.CribBin);
            child.LoadProperty(BinObjectProperty, s);
            return child;
        }

        /// <summary>
        /// Nulls count as zero. For example, Max 50, Quantity 20, OnOrder 10 and Additional 5 give
        /// 15, while a result of 0 or less returns null.
        /// </summary>
        public int? GetSuggestedQuantity()
        {
            var suggested = this.Max - (this.BinObject.Quantity ?? 0) - (this.BinObject.OnOrder ?? 0) - (this.AdditionalQuantity ?? 0);
            return suggested > 0 ? suggested : (int?)null;
        }

        /// <summary>
        /// The capacity is capped by the bin's Maximum when one is set, so capacity 40 with Maximum
        /// 30 loads 30.
        /// </summary>
        internal void LoadMaxFromCapacity(int nMax)
        {
            if (this.BinObject.Maximum.HasValue)
            {
                nMax = Math.Min(nMax, this.BinObject.Maximum.Value);
            }
            LoadProperty(MaxProperty, nMax);
        }

        #region Business Methods

        private static PropertyInfo<string> CribBinProperty = RegisterProperty<string>(new PropertyInfo<string>("CribBin"));
        [DisplayColumn("Crib-Bin", 0)]
        public string CribBin { get { return GetProperty(CribBinProperty); } }

        private static PropertyInfo<STATION> BinObjectProperty = RegisterProperty<STATION>(new PropertyInfo<STATION>("BinObject"));
        public STATION BinObject { get { return GetProperty(BinObjectProperty); } }

        [DisplayColumn("Item", 8)]
        public string ItemNumber { get { return this.BinObject.Item; } }

        [DisplayColumn("Description1", 9)]
        public string Description1 { get { return this.BinObject.Description1; } }

        [DisplayColumn("Description2", 10)]
        public string Description2 { get { return this.BinObject.Description2; } }

        [DisplayColumn("Bin Qty", 3)]
        public int? BinQuantity { get { return this.BinObject.BinQuantity; } }

        [DisplayColumn("Quantity", 4)]
        public int? Quantity { get { return this.BinObject.Quantity; } }

        public short? ItemType { get { return this.BinObject.ItemType; } }

        private static PropertyInfo<int> MaxProperty = RegisterProperty<int>(c => c.Max);
        [DisplayColumn("Max", 7)]
        public int Max { get { return GetProperty(MaxProperty); } }

        /// <summary>
        /// This is the user-editable suggestion, checked against the shortfall from
        /// GetSuggestedQuantity. This class never fills it in itself.
        /// </summary>
        private static PropertyInfo<int?> SuggestedQuantityProperty = RegisterProperty<int?>(c=>c.SuggestedQuantity);
        [DisplayColumn("Suggested Quantity", 2)]
        public int? SuggestedQuantity { get { return GetProperty(SuggestedQuantityProperty); } set { SetProperty(SuggestedQuantityProperty, value);} }

        [DisplayColumn("Order Now Qty", 5)]
        public int? OrderNowQuantity { get { return this.BinObject.OrderNowQuantity; } }

        [DisplayColumn("On Order", 6)]
        public int? OnOrder { get { return this.BinObject.OnOrder; } }

        [DisplayColumn("Comment", 11)]
        public string Comments { get { return this.BinObject.Comments; } }

        private static PropertyInfo<int?> AdditionalQuantityProperty = RegisterProperty<int?>(c=>c.AdditionalQuantity);
        public int? AdditionalQuantity { get { return GetProperty(AdditionalQuantityProperty); } internal set { SetProperty(AdditionalQuantityProperty, value);} }

        #endregion

        #region Validation

        protected override void AddBusinessRules()
        {
            base.AddBusinessRules();
            ValidationRules.AddRule(CustomRules.NullableMinValue<int>, new Csla.Validation.CommonRules.MinValueRuleArgs<int>(SuggestedQuantityProperty, 0));
            ValidationRules.AddRule<FillBinToMaxDetail>(SuggestedCannotExceedMaximum, SuggestedQuantityProperty);
        }

        protected static bool SuggestedCannotExceedMaximum(FillBinToMaxDetail target, RuleArgs e)
        {
            bool result = true;
            int? SuggestedQty = target.SuggestedQuantity;
            int? effectiveMax = target.GetSuggestedQuantity();
            // The rule fails only when both values are non-null and the suggestion is larger. For
            // example, shortfall 15 with suggestion 20 fails, and a null shortfall lets any
            // suggestion pass.
            if ((SuggestedQty > effectiveMax) 
                && (SuggestedQty != null) && (effectiveMax != null))
            {
                e.Description = string.Format(ValviVik.PrireZa.Data.Properties.Resource.IDS_0_MUSTBELESSTHANOREQUALTO_1, 
                    e.PropertyFriendlyName, target.GetSuggestedQuantity());
                result = false;
            }
            return result;
        }
        #endregion

		#region Data Access
		[Serializable]
		private class DoFillCommand : TransactionalCommand<DoFillCommand, FillBinToMaxDetail>
		{
			protected override void Execute(TransactionContext context)
			{
                var bin = _arg.BinObject;
                // Whether a manual replenishment pending order exists decides between adding
                // forced demand and just syncing that order's quantity.
                var pendingOrderForBin = bin.PendingOrderList.FirstOrDefault(x => x.IsPendingOrderType(PendingOrderType.Types.ManualReplenishment));

                if (pendingOrderForBin == null)
                {
                    // No order exists, generate one as required
                    if ((bin.ForceOrder ?? 0) > 0)
                    {
                        bin.ComputeOrderNeed();
                    }

                    // Only the part not covered by OrderNowQuantity is added. Suggestion 15 with
                    // OrderNowQuantity 10 adds 5 to ForceOrder, and 10 or more adds nothing.
                    var additionalQuantity = (_arg.SuggestedQuantity ?? 0) - (bin.OrderNowQuantity ?? 0);

                    if (additionalQuantity > 0)
                    {
                        bin.ForceOrder = (bin.ForceOrder ?? 0) + additionalQuantity;
                        bin.ComputeOrderNeed();

                        // IMPORTANT! the command I execute below must be executed first! bin.Update has some of the business logic to prevent exception to happend when calling pendingOrderForBin.Update below.
                        bin.Update(context);

                        // The first search found nothing, so the list is searched again after the
                        // update, and any order found takes the recomputed OrderNowQuantity.
                        pendingOrderForBin = bin.PendingOrderList.FirstOrDefault(x => x.IsPendingOrderType(PendingOrderType.Types.ManualReplenishment));
                        if (pendingOrderForBin != null)
                        {
                            pendingOrderForBin.SuggestedQuantity = bin.OrderNowQuantity;
                        }
                    }

                    // Saves any remaining changes, such as those from the earlier recompute when
                    // nothing was added, or the pending order edit above.
                    if (bin.IsDirty)
                    {
                        bin.Update(context);
                    }
                }
                else
                {
                    // With an existing order, the row's SuggestedQuantity is not applied; only the
                    // order's quantity is synced to OrderNowQuantity before saving.
                    pendingOrderForBin.SuggestedQuantity = bin.OrderNowQuantity;
                    bin.Update(context);
                }
			}
		}

        #endregion

        #region Factory Methods

        /// <summary>
        /// Runs DoFillCommand with this row as its argument and returns the command's result.
        /// </summary>
        public FillBinToMaxDetail DoFill()
        {
            return TransactionalCommand<DoFillCommand,FillBinToMaxDetail>.Execute(this);
        }
        #endregion


    }

    [Serializable]
    public class FillBinToMaxDetailList : Csla.WORMapper.TransactionalObjectBusinessList<FillBinToMaxDetailList, FillBinToMaxDetail, STATION>
    {
        /// <summary>
        /// Max is not loaded here and keeps its default until LoadMaxFromCapacity is called.
        /// </summary>
        public override FillBinToMaxDetail CreateChild(STATION source)
        {
            return FillBinToMaxDetail.Create(source);
        }
    }
}
