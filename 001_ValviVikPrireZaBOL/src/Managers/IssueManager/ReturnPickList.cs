/*
 * Holds the bins picked for a return, one entry per checkout record and return action, or per crib
 * bin for new-item returns, and reports commit and FOD state across them. Checkout adds size a new
 * bin from what the checkout still has unpicked, while crib-bin adds bump the quantity of an
 * existing matching bin. Any add, delete or reset of the list makes an enclosing ReturnManager, if
 * there is one, re-run its FOD rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Csla;
using Csla.WORMapper;
using Csla.WORMapper.Internals;
using ValviVik.PrireZa.Data;

namespace ValviVik.PrireZa.BOL.Managers.IssueManager
{
    [Serializable()]
    public class ReturnPickList : ManagedRootList<ReturnBin>
    {
        public ReturnPickList()
        {
            // Must stay on, or OnListChanged is not raised and the owning manager never re-checks
            // FOD rules after adds or removals.
            this.RaiseListChangedEvents = true;
        }

        /// <summary>
        /// True for an empty list, because the loop has nothing to reject.
        /// </summary>
        public bool AllItemsCommitted
        {
            get
            {
                foreach (ReturnBin bin in this)
                {
                    if (!bin.IsCommitted)
                        return false;
                }
                return true;
            }
        }

        public void RemoveCommittedItems()
        {
            // Walks from the end so that RemoveAt does not shift the items still to be checked.
            for (int tIdx = this.Count -1; tIdx >= 0; tIdx--)
            {
                if (this[tIdx].IsCommitted)
                    RemoveAt(tIdx);
            }
        }

        public int CommittedItemCount
        {
            get
            {
                int result = 0;
                foreach (ReturnBin bin in this)
                {
                    if (bin.IsCommitted)
                        result++;
                }
                return result;
            }
        }

        public bool IsAnyFOD
        {
            get
            {
                foreach (ReturnBin item in this)
                {
                    if (item.IsFODControl)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Add a checkout item to the pick list
        /// </summary>
        public ReturnBin Add(CHECKOUT co, ReturnCodes action)
        {
            // Same as the three-argument overload with the bin marked as not scanned.
            return Add(co, action, false);
        }

        /// <summary>
        /// Add a checkout item to the pick list
        /// </summary>
        public ReturnBin Add(CHECKOUT co, ReturnCodes action, bool bIsScanned)
        {
            // see if there already is a pick bin
            ReturnBin picked = FindCribBin(co, action);

            // An existing bin for this checkout and action is returned unchanged: its quantity and
            // IsScanned are not updated.
            if (picked == null)
            {
                // it does not already exist, so create it based on the remaining qty
                int qty = RemainingQuantity(co);
                // Nothing is added when the checkout is already fully picked, so callers get null
                // back in that case.
                if (qty > 0)
                {
                    picked = new ReturnBin(co, qty, action);
                    picked.IsScanned = bIsScanned;
                    Add(picked);
                }
            }
            return picked;
        }

        /// <summary>
        /// Add a new crib bin to the pick list
        /// </summary>
        public ReturnBin Add(STATION co)
        {
            // see if there already is a pick bin
            ReturnBin picked = FindCribBin(co, ReturnCodes.ReturnNew);

            // New-item returns count units per crib bin, so a repeat add raises the quantity
            // instead of creating a second bin.
            if (picked == null)
            {
                picked = new ReturnBin(co, 1);
                Add(picked);
            }
            else
                picked.Quantity++;
            return picked;
        }

        public int RemainingQuantity(CHECKOUT co)
        {
            // A null checkout quantity counts as 0. For example, a checkout of 5 with bins
            // totalling 3 gives 2; bins totalling 7 would give -2, which is clamped to 0.
            int qty = co.Quantity.GetValueOrDefault(0) - TotalPickQuantity(co);
            if (qty < 0) qty = 0;
            return qty;
        }

        public int TotalPickQuantity(CHECKOUT co)
        {
            int qty = 0;
            foreach (ReturnBin target in this)
            {
                // Sums across all actions, so bins for the same checkout under different return
                // codes all reduce what remains.
                if (target.CheckoutRecordId == co.Id)
                    qty += target.Quantity;
            }
            return qty;
        }

        public ReturnBin FindCribBin(STATION co, ReturnCodes action)
        {
            foreach (ReturnBin target in this)
            {
                // Matches on crib bin and action only, so checkouts from the same crib bin share
                // one bin.
                if (target.CribBin == co.CribBin && target.Action == action)
                    return target;
            }
            return null;
        }

        public ReturnBin FindCribBin(CHECKOUT co, ReturnCodes action)
        {
            foreach (ReturnBin target in this)
            {
                if (target.CheckoutRecordId == co.Id && target.Action == action)
                    return target;
            }
            return null;
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);

            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset)
            {
                // Only acts when an ancestor of this list is a ReturnManager; a standalone list
                // skips the FOD check.
                if (CslaHelper.GetAncestor(this, typeof(ReturnManager)) is ReturnManager manager)
                    manager.CheckFODRules();
            }
        }
    }
}
