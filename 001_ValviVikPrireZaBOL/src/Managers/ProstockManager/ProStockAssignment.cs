/*
 * Holds one CSLA child row that assigns an item to bins, with quantity, slot size and MIN/MAX
 * settings, and a read-only percentage of bins assigned. When IsReconfiguring is true, the psItem
 * and psBinsToFind setters record a pending change before storing the new value. A changed bin
 * count is passed to the ReconfigurationAction, and a changed item becomes an ItemSwapAction. Two
 * Information-severity rules then fail on purpose, so the pending change shows as a message on
 * that property rather than as an error.
 */
using System;
using System.ComponentModel;
using Csla;
using Csla.Validation;
using ValviVik.PrireZa.Util;

using ValviVik.PrireZa.BOL.Managers.BinManager.MachineConfiguration;
using ValviVik.PrireZa.BOL.Properties;

namespace ValviVik.PrireZa.BOL.Managers.ProstockManager
{
	[Serializable]
	public class ProStockAssignment  : ValviVik.PrireZa.Data.Util.TransactionableObject<ProStockAssignment>
	{
		#region properties
		[DisplayColumn("Item", 0)]
		public string psItem
		{
			get
			{
				return GetProperty<string>(psItemProperty);
			}
			set
			{
				// The swap is recorded before SetProperty, so ReplaceItem still reads the old
				// psItem when it captures the original item.
				if(IsReconfiguring && psItem != value)
				{
					ReplaceItem(value);
				}
				SetProperty<string>(psItemProperty, value);
			}
		}

		[DisplayColumn("Qty Per bin", 1)]
		public int psQtyPerBin
		{
			get
			{
				return GetProperty<int>(psQtyPerBinProperty);
			}
			set
			{
				SetProperty<int>(psQtyPerBinProperty, value);
			}
		}

		[DisplayColumn("Total Bins to Create", 2)]
		public int psBinsToFind
		{
			get
			{
				return GetProperty<int>(psBinsToFindProperty);
			}
			set
			{
				// Reconfiguration must already hold an object, for example from
				// SetReconfigurationBaseQty, because SetReconfiguration calls into it without a
				// null check.
				if(IsReconfiguring && psBinsToFind != value)
				{
					SetReconfiguration(value);
				}
				SetProperty<int>(psBinsToFindProperty, value);
			}
		}

		[DisplayColumn("Slot Size", 3)]
		public int psSlotSize
		{
			get
			{
				return GetProperty<int>(psSlotSizeProperty);
			}
			set
			{
				SetProperty<int>(psSlotSizeProperty, value);
			}
		}

		[DisplayColumn("MIN", 4)]
		public int psMIN
		{
			get
			{
				return GetProperty<int>(psMINProperty);
			}
			set
			{
				SetProperty<int>(psMINProperty, value);
			}
		}
		
		[DisplayColumn("MAX", 5)]
		public int psMAX
		{
			get
			{
				return GetProperty<int>(psMAXProperty);
			}
			set
			{
				SetProperty<int>(psMAXProperty, value);
			}
		}
		private int attemptsToFindCount
		{
			get;
			set;
		}

		public bool firstRun 
		{ 
			get; 
			set; 
		}

		public int totalItemsAssigned
		{
			get;
			set;
		}

		[ReadOnly(true)]
		[DisplayColumn("% Assigned", 6)]
		public string PostAssignmentPct
		{
			// Ratio of totalItemsAssigned to psBinsToFind in "P2" format. For example, 3 of 4 bins
			// formats as 75.00 % in the current culture. A bin count of 0 returns 0 formatted the
			// same way instead of dividing.
			get
			{
				if (psBinsToFind == 0)
					return 0.ToString("P2");
				return (((double)totalItemsAssigned / (double)psBinsToFind)).ToString("P2");
			}
		}

        private static PropertyInfo<string> psItemProperty = RegisterProperty<string>(new PropertyInfo<string>("psItem", "Item"));
        private static PropertyInfo<int> psQtyPerBinProperty = RegisterProperty<int>(new PropertyInfo<int>("psQtyPerBin", "Qty Per bin"));
        private static PropertyInfo<int> psBinsToFindProperty = RegisterProperty<int>(new PropertyInfo<int>("psBinsToFind", "Total Bins to Find"));
        private static PropertyInfo<int> psSlotSizeProperty = RegisterProperty<int>(new PropertyInfo<int>("psSlotSize", "Slot Size"));
        private static PropertyInfo<int> psMINProperty = RegisterProperty<int>(new PropertyInfo<int>("psMIN", "MIN"));
        private static PropertyInfo<int> psMAXProperty = RegisterProperty<int>(new PropertyInfo<int>("psMAX", "MAX"));

        private static PropertyInfo<ReconfigurationAction> ReconfigurationProperty =
			RegisterProperty<ReconfigurationAction>(new PropertyInfo<ReconfigurationAction>("Reconfiguration"));
		public ReconfigurationAction Reconfiguration
		{
			get
			{
				return GetProperty<ReconfigurationAction>(ReconfigurationProperty);
			}
			set
			{
				SetProperty<ReconfigurationAction>(ReconfigurationProperty, value);
			}
		}

		//Only in reconfiguration scenarios
		public bool IsReconfiguring { get; set; }

		#endregion
		private void SetReconfiguration(int newValue)
		{
			Reconfiguration.SetReconfigurationMode(newValue);
		}

		/// <summary>
		/// Starts a new ReconfigurationAction from the current bin count, giving later bin-count
		/// changes a baseline to compare against.
		/// </summary>
		public void SetReconfigurationBaseQty()
		{
			Reconfiguration = new ReconfigurationAction(psBinsToFind);
		}

		
		/// <summary>
		/// Item held before the first swap in a session. It is kept across further edits so that
		/// the swap always starts from it.
		/// </summary>
		private string originalItem = string.Empty;
		public bool IsSwappingItem;
		private static PropertyInfo<ItemSwapAction> SwapItemProperty = RegisterProperty<ItemSwapAction>(new PropertyInfo<ItemSwapAction>("SwapItem"));
		public ItemSwapAction SwapItem
		{
			get
			{
				return GetProperty<ItemSwapAction>(SwapItemProperty);
			}
			set
			{
				SetProperty<ItemSwapAction>(SwapItemProperty, value);
			}
		}

		private void ReplaceItem(string newItem)
		{
			// Only the first change captures the original. A later edit reuses it: with A changed
			// to B and then to C, the swap is A to C.
			if(SwapItem == null)
			{
				originalItem = psItem;
			}

			// Setting the item back to its original cancels the swap. For example, A to B and then
			// back to A clears SwapItem and IsSwappingItem.
			if(SwapItem != null && newItem == originalItem)
			{
				IsSwappingItem = false;
				SwapItem = null;
				return;
			}

			IsSwappingItem = true;
			SwapItem = new ItemSwapAction();
			SwapItem.NewItem = newItem;
			SwapItem.CurrentItem = originalItem;
		}
        /// <summary>
        /// The defaults of 1 pass the minimum-value rules for quantity and slot size.
        /// IsReconfiguring is still false here, so these setters record no swap or reconfiguration.
        /// </summary>
        public ProStockAssignment()
		{
			firstRun = true;
			attemptsToFindCount = 0;
			psBinsToFind = 1;
			psSlotSize = 1;
            psQtyPerBin = 1;
			MarkAsChild();
		}

		#region busiess rules

		/// <summary>
		/// Sets minimum values of 1 for quantity and slot size and 0 for bins, MIN and MAX, and
		/// requires an item. It also adds the two informational rules.
		/// </summary>
		protected override void AddBusinessRules()
		{
			base.AddBusinessRules();
			ValidationRules.AddRule(CommonRules.StringRequired, psItemProperty);
			ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(psQtyPerBinProperty,1));
			ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(psBinsToFindProperty,0));
			ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(psSlotSizeProperty,1));
			ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(psMINProperty,0));
			ValidationRules.AddRule(CommonRules.IntegerMinValue, new CommonRules.IntegerMinValueRuleArgs(psMAXProperty,0));
			ValidationRules.AddRule<ProStockAssignment>(ReconfigurationWillOccur, psBinsToFindProperty);
			ValidationRules.AddRule<ProStockAssignment>(ItemSwapWillOccur, psItemProperty);
		}
		/// <summary>
		/// Returns false whenever a quantity change is pending during reconfiguration. Its
		/// Information severity turns ReconfigurationInformation into a message on psBinsToFind.
		/// </summary>
		private static bool ReconfigurationWillOccur(ProStockAssignment target, RuleArgs e)
		{
			bool returnValue = true;
			if(target.IsReconfiguring
				&& target.Reconfiguration.ReconfigureQtyPending)
			{
				e.Severity = RuleSeverity.Information;
				e.Description = target.Reconfiguration.ReconfigurationInformation;
				returnValue = false;
			}

			return returnValue;
		}
		/// <summary>
		/// Fails with Information severity while a swap is pending, showing SwapDescription on
		/// psItem. SwapItem is expected to be set whenever IsSwappingItem is true.
		/// </summary>
		private static bool ItemSwapWillOccur(ProStockAssignment target, RuleArgs e)
		{
			bool returnValue = true;
			if(target.IsSwappingItem)
			{
				e.Severity = RuleSeverity.Information;
				e.Description = target.SwapItem.SwapDescription;
				returnValue = false;
			}

			return returnValue;

		}
		#endregion


	}
	/// <summary>
	/// Pairs the item being replaced with its replacement. SwapDescription builds the user-facing
	/// message for the swap rule from these two values.
	/// </summary>
	[Serializable]
	public class ItemSwapAction
	{
		public string CurrentItem { get; set; }
		public string NewItem { get; set; }
		public string SwapDescription
		{
			get
			{
				return string.Format("Locations with Item \"{0}\" will be replaced with Item \"{1}\"", CurrentItem, NewItem);
			}
		}
	}
}
