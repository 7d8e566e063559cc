using System;
using System.Collections.Generic;
using Csla;
using Csla.WORMapper;
using ValviVik.PrireZa.BOL.Util;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Data.Util;

namespace ValviVik.PrireZa.BOL.Managers
{
    /// <summary>
    /// Selects the pending orders (rows of VPENDINGWITHALTVENDOR, each with its alternate vendor)
    /// that a purchasing action works on: the selection settings (cribs, buyers, PO type, batch,
    /// automatic purchases) make the filter, and the list is read once until it is reset.
    /// </summary>
    [Serializable]
    public abstract class PendingWithAltVendorSelectorBase<T, C> : TransactionableObject<T>, IPendingOrderSelector
        where T : PendingWithAltVendorSelectorBase<T, C>
        where C : Csla.BusinessBase<C>
    {
        private PurchaseActionType _action;
        private bool _allBuyers;
        private bool _automaticMode;
        private bool _includeAutoPurchase;
        private bool _autoPrintPOs;
        private int _purchaseCrib;
        private int? _batchId;
        private PendingOrder.SelectionFlags _selectionFlags;
        private PoType.Types _poType = PoType.Types.Purchase;

        [NonSerialized, NotUndoable]
        private IList<C> _pendingOrders;

        protected PendingWithAltVendorSelectorBase(PurchaseActionType action)
        {
            _action = action;
        }

        /// <summary>The action taken on the selected pending orders.</summary>
        public PurchaseActionType Action
        {
            get { return _action; }
            protected set
            {
                if (_action != value)
                {
                    _action = value;
                    PropertyHasChanged("Action");
                }
            }
        }

        /// <summary>True: pending orders of every buyer; false: only the signed-in user's buyer groups.</summary>
        public bool AllBuyers
        {
            get { return _allBuyers; }
            set
            {
                if (_allBuyers != value)
                {
                    _allBuyers = value;
                    PropertyHasChanged("AllBuyers");
                }
            }
        }

        /// <summary>Running without a user (automatic purchasing).</summary>
        public bool AutomaticMode
        {
            get { return _automaticMode; }
            set
            {
                if (_automaticMode != value)
                {
                    _automaticMode = value;
                    PropertyHasChanged("AutomaticMode");
                }
            }
        }

        /// <summary>Whether pending orders of bins that purchase automatically are selected too.</summary>
        public bool IncludeAutoPurchase
        {
            get { return _includeAutoPurchase; }
            set
            {
                if (_includeAutoPurchase != value)
                {
                    _includeAutoPurchase = value;
                    PropertyHasChanged("IncludeAutoPurchase");
                }
            }
        }

        /// <summary>Whether the purchase orders made are queued for printing.</summary>
        public bool AutoPrintPOs
        {
            get { return _autoPrintPOs; }
            set
            {
                if (_autoPrintPOs != value)
                {
                    _autoPrintPOs = value;
                    PropertyHasChanged("AutoPrintPOs");
                }
            }
        }

        /// <summary>The crib whose pending orders are selected (SelectionFlags UseCrib or currentCribNeeds).</summary>
        public int PurchaseCrib
        {
            get { return _purchaseCrib; }
            set
            {
                if (_purchaseCrib != value)
                {
                    _purchaseCrib = value;
                    PropertyHasChanged("PurchaseCrib");
                }
            }
        }

        /// <summary>The pending order batch selected; null or 0 selects every batch.</summary>
        public int? BatchId
        {
            get { return _batchId; }
            set
            {
                if (_batchId != value)
                {
                    _batchId = value;
                    PropertyHasChanged("BatchId");
                }
            }
        }

        /// <summary>Which pending orders are selected.</summary>
        public PendingOrder.SelectionFlags SelectionFlags
        {
            get { return _selectionFlags; }
            set
            {
                if (_selectionFlags != value)
                {
                    _selectionFlags = value;
                    PropertyHasChanged("SelectionFlags");
                }
            }
        }

        /// <summary>The type of the purchase orders made, and of the pending orders selected.</summary>
        public PoType.Types POType
        {
            get { return _poType; }
            set
            {
                if (_poType != value)
                {
                    _poType = value;
                    PropertyHasChanged("POType");
                }
            }
        }

        /// <summary>The selected pending orders, read on first use.</summary>
        public IList<C> PendingOrders
        {
            get
            {
                if (_pendingOrders == null)
                {
                    _pendingOrders = GetPendingOrders(GetItemFilter());
                }
                return _pendingOrders;
            }
        }

        /// <summary>Reads the pending orders of the filter.</summary>
        protected abstract IList<C> GetPendingOrders(SQLFilterBuilder filter);

        /// <summary>Makes the next use of PendingOrders read them again.</summary>
        protected void ResetPendingOrderList()
        {
            _pendingOrders = null;
        }

        /// <summary>
        /// The filter on VPENDINGWITHALTVENDOR of the selection: pending orders still needing a
        /// purchase (no transfer made for them), of the PO type, of the crib (or its area), of the
        /// user's buyer groups unless AllBuyers, of the batch, and without the automatically
        /// purchased bins unless IncludeAutoPurchase.
        /// </summary>
        public virtual SQLFilterBuilder GetItemFilter()
        {
            SQLFilterBuilder filter = new SQLFilterBuilder();

            filter.AppendWhereSQL("AND", "(PENDINGORDERTYPE IS NULL OR PENDINGORDERTYPE = {0} OR PENDINGORDERTYPE = {1})",
                (int)PendingOrderType.Types.NORMAL_NEED_REQUEST, (int)PendingOrderType.Types.PRINT_PURCHASE_NEED);

            if (POType == PoType.Types.Purchase)
            {
                filter.AppendWhereSQL("AND", "(TYPE IS NULL OR TYPE = {0})", (int)PendingOrder.PendingOrderTypes.Inventory);
            }
            else
            {
                filter.AppendWhereSQL("AND", "TYPE = {0}", (int)POType);
            }

            if ((SelectionFlags & PendingOrder.SelectionFlags.AllCribs) == 0)
            {
                if ((SelectionFlags & PendingOrder.SelectionFlags.UseCrib) != 0)
                {
                    filter.AppendWhereSQL("AND", "CRIB = {0}", PurchaseCrib);
                }
                else if ((SelectionFlags & PendingOrder.SelectionFlags.currentCribNeeds) != 0)
                {
                    Crib crib = Crib.Get(PurchaseCrib);
                    if (crib != null)
                    {
                        filter.AppendWhereSQL("AND", crib.GetAreaFilter("CRIB"));
                    }
                    else
                    {
                        filter.AppendWhereSQL("AND", "CRIB = {0}", PurchaseCrib);
                    }
                }
            }

            if (!AllBuyers && !AutomaticMode)
            {
                filter.AppendWhereSQL("AND", "BUYERGROUPID IN (SELECT BUYERGROUPID FROM EMPLOYEEBUYERGROUP WHERE EMPLOYEEID = {0})",
                    EMPLOYEE.GetCurrentUserId());
            }

            if (BatchId.HasValue && BatchId.Value != 0)
            {
                filter.AppendWhereSQL("AND", "PENDINGORDERBATCHID = {0}", BatchId.Value);
            }

            if (!IncludeAutoPurchase)
            {
                filter.AppendWhereSQL("AND", "(STATIONAUTOPURCHASE IS NULL OR STATIONAUTOPURCHASE = {0})", false);
            }

            return filter;
        }
    }
}
